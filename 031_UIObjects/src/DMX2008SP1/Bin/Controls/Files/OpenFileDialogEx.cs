/*
 * Puts a multi-select OpenFileDialog behind IModalForm. Its filter list is built from localized
 * resource strings: one entry for each of three media categories, then an "all" entry that joins
 * their extensions with repeats removed. ShowDialog shows it for an owner window, and Result
 * returns every selected path.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;
using CommonUIManaged;
using CommonUIManaged.Engine;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Summary description for OpenFileDialogEx.
	/// </summary>
	public class OpenFileDialogEx : IModalForm
	{
        /// <summary>
        /// Parallel arrays of resource keys: entry i of Filter_Title names the category whose
        /// extensions come from entry i of Filter_Ext.
        /// </summary>
        private static string[] Filter_Title = { "fileselector.filter.movie.filetype.title",
                                                 "fileselector.filter.video.filetype.title",
                                                 "fileselector.filter.windows.media.filetype.title",
                                               };

        private static string[] Filter_Ext = { "fileselector.filter.movie.filetype", 
                                               "fileselector.filter.video.filetype",                                                
                                               "fileselector.filter.windows.media.filetype",
                                             };
		OpenFileDialog dlg = new OpenFileDialog();
		public OpenFileDialogEx()
		{
            int i;
            string strFilter = null;
            string strFilterExt = null;
            // Each pass appends "title(ext)|ext|" to the filter and adds the extension string to
            // strFilterExt, with a backslash between categories.
            for (i = 0; i < Filter_Ext.Length; i++)
            {
                strFilter += ResourceManager.theResourceManager.GetString(0, Filter_Title[i]);
                strFilter += "(";
                strFilter += ResourceManager.theResourceManager.GetString(0, Filter_Ext[i]);
                strFilter += ")";
                strFilter += "|";
                strFilter += ResourceManager.theResourceManager.GetString(0, Filter_Ext[i]);
                strFilter += "|";
                strFilterExt += ResourceManager.theResourceManager.GetString(0, Filter_Ext[i]);
                if (i != Filter_Ext.Length - 1)
                {
                    strFilterExt += "\\";
                }
            }
            string strAllFileType = RemoveRedundant(strFilterExt);
            strFilter += ResourceManager.theResourceManager.GetString(0, "fileselector.filter.all.filetype.title");
            strFilter += "(";
            strFilter += strAllFileType;
            strFilter += ")";
            strFilter += "|";
            strFilter += strAllFileType;

            // Backslash is a temporary separator between categories. Replacing it with ";" turns
            // the combined "all" extensions into one semicolon-separated pattern list, as the
            // filter syntax expects. The replacement runs over the whole filter, so backslashes in
            // the resource text change too.
            dlg.Filter = strFilter.Replace("\\", ";");
			// i is 3 after the loop, so FilterIndex 4 (1-based) selects the final "all" entry.
			dlg.FilterIndex = i+1;
			dlg.RestoreDirectory = true;
			dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
			dlg.FileName = null;
            dlg.Multiselect = true;
		}

        /// <summary>
        /// Splits on backslashes, nulls every later copy of a piece and rejoins the remaining
        /// pieces with backslashes. For "a\b\a", the pieces a, b, a become a, b, null, which gives
        /// "a\b\". Cutting the trailing backslash leaves "a\b".
        /// </summary>
        public string RemoveRedundant(string str)
        {
            string strRemovedRedundant = null;
            StringBuilder temp = new StringBuilder(str);
            Regex rex = new Regex(@"\\");
            string[] subStrings=rex.Split(str);
            for (int i = 0; i < subStrings.Length; i++)
            {
                if (subStrings[i] != null)
                {
                    for (int j = i + 1; j < subStrings.Length; j++)
                    {
                        if (subStrings[i] == subStrings[j])
                        {
                            subStrings[j] = null;
                        }
                    }
                }
            }
            for (int i = 0; i < subStrings.Length; i++)
            {
                if (subStrings[i] != null)
                {
                    strRemovedRedundant += subStrings[i];
                    if (i != subStrings.Length - 1)
                    {
                        strRemovedRedundant += "\\";
                    }
                }
            }
            if (strRemovedRedundant.EndsWith(@"\"))
            {
                strRemovedRedundant = strRemovedRedundant.Substring(0, strRemovedRedundant.Length - 1);
            }
            return strRemovedRedundant;
            
        }

		public DialogResult ShowDialog(IWin32Window owner)
		{
			return dlg.ShowDialog(owner);
		}

		public string[] Result
		{
			get
			{
				return dlg.FileNames;
			}
		}
	}

	public interface IModalForm
	{
		DialogResult ShowDialog(IWin32Window owner);
		string[] Result
		{
			get;
		}
	}
}
