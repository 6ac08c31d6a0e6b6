/*
 * Supplies the per-media constants for the import wizard: the file type the browser filters on and
 * the string ID lists that the panes index by Step. Each method builds a new collection on every
 * call. The panes rely on the order of the lists. Instruction entries 0 and 1 serve steps 1 and 2,
 * entries 2 and 3 are the finished and play texts, and entries 4 and 5 are the two radio-button
 * labels; each of the three subtitles serves one step.
 */
using System.Collections.Specialized;

using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;

namespace FileImport
{
    /// <summary>
    /// Music imports; the browser gets the MUSIC type.
    /// </summary>
    class MusicOption : FileImportOption
    {
        public FILE_TYPE_SUPPORTED GetSupportedFileType()
        {
            return FILE_TYPE_SUPPORTED.MUSIC;
        }
        /// <summary>
        /// Six entries. The copying pane reads up to index Step + 2, so a shorter list makes that
        /// StringCollection lookup throw.
        /// </summary>
        public StringCollection  GetInstructionIDList()
        {
            StringCollection  collection = new StringCollection();
            collection.Add("music.preference.instruction" );
            collection.Add("music.copying.instruction");
            collection.Add("music.finished.instruction");
            collection.Add("music.play.instruction");
            collection.Add("music.button.play.text");
            collection.Add("music.button.return.text");
            return collection;
        }
        /// <summary>
        /// Three subtitles, one per wizard step, including the finish screen.
        /// </summary>
        public StringCollection GetSubTitleIDList()
        {
            StringCollection  collection = new StringCollection();
            collection.Add("music.step1");
            collection.Add("music.step2");
            collection.Add("music.step3");
            return collection;
        }
    }

    /// <summary>
    /// Same layout as MusicOption, with picture IDs and the PICTURE type.
    /// </summary>
    class PictureOption : FileImportOption
    {
        public FILE_TYPE_SUPPORTED GetSupportedFileType()
        {
            return FILE_TYPE_SUPPORTED.PICTURE;
        }
        public StringCollection  GetInstructionIDList()
        {
            StringCollection  collection = new StringCollection();
            collection.Add("picture.preference.instruction");
            collection.Add("picture.copying.instruction");
            collection.Add("picture.finished.instruction");
            collection.Add("picture.play.instruction");
            collection.Add("picture.button.play.text");
            collection.Add("picture.button.return.text");
            return collection;
        }
        public StringCollection GetSubTitleIDList()
        {
            StringCollection  collection = new StringCollection();
            collection.Add("picture.step1");
            collection.Add("picture.step2");
            collection.Add("picture.step3");
            return collection;
        }
    }

    /// <summary>
    /// Same layout, with movie IDs; the type returned is VIDEO.
    /// </summary>
    class MovieOption : FileImportOption
    {
        public FILE_TYPE_SUPPORTED GetSupportedFileType()
        {
            return FILE_TYPE_SUPPORTED.VIDEO;
        }
        public StringCollection  GetInstructionIDList()
        {
            StringCollection  collection = new StringCollection();
            collection.Add("movie.preference.instruction");
            collection.Add("movie.copying.instruction");
            collection.Add("movie.finished.instruction");
            collection.Add("movie.play.instruction");
            collection.Add("movie.button.play.text");
            collection.Add("movie.button.return.text");
            return collection;
        }
        public StringCollection GetSubTitleIDList()
        {
            StringCollection collection = new StringCollection();
            collection.Add("movie.step1");
            collection.Add("movie.step2");
            collection.Add("movie.step3");
            return collection;
        }
    }
}
