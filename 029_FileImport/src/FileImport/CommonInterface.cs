/*
 * Declares the two hooks the import wizard uses: one supplies a media kind's file type and string
 * ID lists, the other creates copy sessions.
 */
using System.Collections.Specialized;

using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;

namespace FileImport
{
    public interface FileImportOption
    {
        FILE_TYPE_SUPPORTED GetSupportedFileType();
        StringCollection    GetInstructionIDList();
        StringCollection    GetSubTitleIDList();
    }

    public interface CopyFromOtherSessionFactory
    {
        CopyFromOtherSession CreateCopyFromOtherSession();
    }
}
