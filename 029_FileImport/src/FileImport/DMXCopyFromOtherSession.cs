/*
 * Implements the per-file copy that the worker loop calls. It picks a destination name inside
 * DestinationDirectory and streams the bytes across in 32 KiB chunks, reporting overall progress.
 * It stops early when mCanceled is set. Open failures and read or write errors set mCanceled, so
 * the worker loop stops after this file.
 */
using System;

using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;

namespace FileImport
{
    public class DMXCopyFromOtherSession: CopyFromOtherSession
    {

        private void ReportProgress(double progress)
        {
            if (OnCopyProgress != null)
            {
                OnCopyProgress(progress);
            }
        }

        protected override string Copy(string source, int index)
        {
  			// this specifically for interactivity purposes.
			System.Threading.Thread.Sleep(0);

            // A source already inside the destination folder maps to itself and is not copied. Its
            // progress jumps straight to the end of its slot; for example, file index 1 of 4
            // reports 0.5.
            string dest = DestinationDirectory + "\\" + FilePathUtil.ExtractFileName(source);
            if (source != dest)
            {
                System.IO.FileInfo di;
                di = new System.IO.FileInfo(dest);
                // When the name is taken, the name with the mCopyOf prefix is tried first. If that
                // also exists, mCopyNumOf is formatted with 2, 3 and so on until a free name is
                // found, with the file name appended after the prefix.
                if (di.Exists)
                {
                    string szFileName = di.Name;
                    string szDir = di.DirectoryName + "\\";
                    dest = szDir + mCopyOf + szFileName;
                    di = new System.IO.FileInfo(dest);
                    int counter = 1;
                    while (di.Exists)
                    {
                        counter++;
                        dest = szDir + String.Format(mCopyNumOf, counter);
                        dest += szFileName;
                        di = new System.IO.FileInfo(dest);
                    }
                }
            }
            else
            {
                ReportProgress((index+1.0) / SourceFileList.Count);
                return dest;
            }

            // Both streams are opened before copying starts. A failure on either closes whichever
            // one opened and returns dest with mCanceled set. An access error shows a message box,
            // and other IO errors go to OnCopyError.
            System.IO.FileStream srcFile = null, destFile = null;
            try
            {
                srcFile = new System.IO.FileStream(source, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                destFile = new System.IO.FileStream(dest, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            }
            catch (System.UnauthorizedAccessException ex)
            {
                MessageBox.Show(ex.Message, null, MessageBox.DMXMessageBoxButtons.Ok, null, 0);
                mCanceled  = true;
                if (srcFile != null)
                {
                    srcFile.Close();
                }
                if (destFile != null)
                {
                    destFile.Close();
                }
                return dest; 
            }
            catch(System.IO.IOException ex)
            {
                mCanceled = true;
                if (srcFile != null)
                {
                    srcFile.Close();
                }
                if (destFile != null)
                {
                    destFile.Close();
                }
                OnCopyError(ex.Message);
                return dest;
            }

            // Progress is (index + copied / size) / count; halfway through file index 1 of 4 gives
            // (1 + 0.5) / 4 = 0.375. An empty source reads 0 bytes at once and breaks before any
            // division.
            long copiedSize = 0, srcSize = srcFile.Length;

            int bufferLength = 32 * 1024;
            Byte[] buffer = new Byte[bufferLength];
            // The loop also ends when Cancel sets mCanceled from another thread. The partial
            // file's path is still returned and recorded, so Cancel deletes it afterwards.
            while (!mCanceled)
            {
                int bytes = 0;
                try
                {
                    bytes = srcFile.Read(buffer, 0, bufferLength);
                    if (bytes == 0)
                    {
                        break;
                    }
                    destFile.Write(buffer, 0, bytes);
                }
                catch(System.IO.IOException ex)
                {
                    mCanceled = true;
                    srcFile.Close();
                    destFile.Close();
                    if (OnCopyError != null)
                    {
                        OnCopyError(ex.Message);
                    }
                    return dest;
                }

                copiedSize       += bytes;

                ReportProgress((index + (double)copiedSize / srcSize) / SourceFileList.Count);
            }
            srcFile.Close();
            destFile.Close();
            return dest;
        }

        /// <summary>
        /// Deletes one path that Work recorded; Cancel calls it for each such path.
        /// </summary>
        protected override void Delete(string file)
        {
            System.IO.FileInfo destInfo = new System.IO.FileInfo(file);
            destInfo.Delete();
        }
    }
}
