/*
 * A pane that shows one picture at a time, lets the user rotate it in 90-degree steps and writes
 * the rotation back to the file before moving to another picture or leaving. The pending rotation
 * lives only in m_nRotateAngle: every load of the current file applies it to a fresh copy for
 * display, and CommitModify applies it once more to save and then clears it. Delete and rename
 * first load the file so a missing file is reported and dropped from the list. RemoveModifyList
 * keeps the list and the application's file state in step.
 */
namespace MyPictures
{
    using System;
    using System.Drawing;
    using System.Xml;
    using System.IO;
    using System.Drawing.Imaging;
    using CommonUIManaged;
    using CommonUIManaged.Engine;
    using static CommonUIManaged.Engine.Category;
    using CommonUIManaged.UIObjects;
    using CommonUIManaged.Utility;

    using D3DApp = CommonUIManaged.D3DApp;
    using Image = System.Drawing.Image;
    using Bitmap = System.Drawing.Bitmap;
    using Rectangle = System.Drawing.Rectangle;
    using Encoder = System.Drawing.Imaging.Encoder;
    using KeyEventArgs = System.Windows.Forms.KeyEventArgs;
    using MessageBox = CommonUIManaged.UIObjects.MessageBox;

    public class ModifyPicturePane : VelmeNix.Controls.DMXModifyAssetPane
    {
        RenamePicturePane m_nRenamePicturePane;
        protected RotateType m_nRotateType = RotateType.None;

        /// <summary>
        /// Pending clockwise rotation in degrees, always 0, 90, 180 or 270; it is cleared after a
        /// commit attempt, a failed load or a removal from the list.
        /// </summary>
        private int m_nRotateAngle = 0;

        public ModifyPicturePane(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {
        }
        public override void Loaded()
        {
            base.Loaded();
            // Sets the category after the base load has run.
            SetCategoryID(CategoryID.Pictures);   
        }
        /// <summary>
        /// Adds the two rotate button handlers on top of the base registration; a button that is
        /// not present is simply not wired.
        /// </summary>
        protected override void RegisterButton()
        {
            base.RegisterButton();
            Button rotateLeftButton = this["rotate.left.button"] as Button;
            if (rotateLeftButton != null)
            {
                rotateLeftButton.Click += new EventHandler(OnRotateLeftPicture);
            }

            Button rotateRightButton = this["rotate.right.button"] as Button;
            if (rotateRightButton != null)
            {
                rotateRightButton.Click += new EventHandler(OnRotateRightPicture);
            }

        }
        protected void OnRotateLeftPicture(object o, EventArgs e)
        {
            RotateLeftPicture();
        }
        protected void OnRotateRightPicture(object o, EventArgs e)
        {
            RotateRightPicture();
        }
        protected void OnKeyRotateLeftPicture(object o, KeyEventArgs e)
        {
            RotateLeftPicture();
        }
        protected void OnKeyRotateRightPicture(object o, KeyEventArgs e)
        {
            RotateRightPicture();
        }
        /// <summary>
        /// Moving to another picture first saves any pending rotation of the current one; the move
        /// happens only if CommitModify returns true.
        /// </summary>
        protected override void PreviousFile()
        {
            if (CommitModify())
            {
                base.PreviousFile();
            }
        }

        protected override void NextFile()
        {
            if (CommitModify())
            {
                base.NextFile();
            }
        }

        /// <summary>
        /// Loading first confirms the file still opens; on failure LoadCurrentBitmap has already
        /// reported it and removed it from the list. The copy is disposed before the base delete
        /// runs.
        /// </summary>
        protected override void DeleteFile()
        {
            Bitmap bm = LoadCurrentBitmap();
            if (bm != null)
            {
                bm.Dispose();
                RegistryPath = "SoftWare\\Examplesoft\\DMX\\3.0\\Picture";
                base.DeleteFile();
            }
        }
        protected override void RenameFile()
        {
            // Same existence check as DeleteFile before the rename pane is opened for the current
            // path.
            Bitmap bm = LoadCurrentBitmap();
            if (bm != null)
            {
                bm.Dispose();
                // Opens the rename pane and listens for its NameChanged event; any failure while
                // activating or initializing that pane is swallowed, so the user just stays on
                // this pane.
                try
                {
                    m_nRenamePicturePane = D3DApp.theApp.SetActivePanePlugin("RenamePicturePane.xml", Assembly) as RenamePicturePane;
                    m_nRenamePicturePane.Init(mFullPath);
                    m_nRenamePicturePane.NameChanged += new EventHandler(OnNameChanged);
                }
                catch (Exception)
                {
                }
            }
        }
        protected void RotateLeftPicture()
        {
            RotatePicture(false);
        }
        protected void RotateRightPicture()
        {
            RotatePicture(true);
        }
        protected override void Back()
        {
            D3DApp.theApp.ShowPreviousPane();
        }
        /// <summary>
        /// Saves any pending rotation before the pane is left; the result follows CommitModify.
        /// </summary>
        public override bool PreviousPane()
        {
            if (CommitModify())
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Turning left adds 270, which modulo 360 equals subtracting 90: from 0, left gives 270
        /// and a following right gives (270 + 90) % 360 = 0.
        /// </summary>
        protected void RotatePicture( bool rotateRight)
        {
            if (rotateRight) 
            {
                m_nRotateAngle = ((m_nRotateAngle + 90) % 360);
            }
            else 
            {
                m_nRotateAngle = ((m_nRotateAngle + 270) % 360);
            }

            ShowThumb();
        }

        /// <summary>
        /// The file is reloaded and rotated each time, so the thumbnail always shows the file plus
        /// the pending angle without ever changing the file on disk.
        /// </summary>
        protected override void ShowThumb()
        {
            CommonUIManaged.UIObjects.Bitmap thumb = this["thumb"] as CommonUIManaged.UIObjects.Bitmap;

            string unused = mFullPath;
            Bitmap bim = LoadCurrentBitmap();
            if (bim != null)
            {
                thumb.Texture = LoadTexture(bim, thumb.OriginalRect);
                bim.Dispose();
            }
        }

        /// <summary>
        /// Rebuilds the thumbnail only when a texture object exists but its Direct3D texture is
        /// missing or disposed; the base call then restores the pane's other textures.
        /// </summary>
        public override void AcquireUIResource()
        {
            CommonUIManaged.UIObjects.Bitmap thumb = this["thumb"] as CommonUIManaged.UIObjects.Bitmap;

            string unused = mFullPath;
            if (thumb != null && thumb.Texture != null)
            {
                if (thumb.Texture.D3D_Texture == null || thumb.Texture.D3D_Texture.Disposed)
                {
                    Bitmap bim = LoadCurrentBitmap();
                    if (bim != null)
                    {
                        thumb.Texture = LoadTexture(bim, thumb.OriginalRect);
                        bim.Dispose();
                    }
                }
            }
            base.AcquireUIResource();	// the other pictures of the button/pane get their textures too
        }

        /// <summary>
        /// Returns a rotated, in-memory copy of the current file, or null if it cannot be loaded.
        /// </summary>
        private Bitmap LoadCurrentBitmap()
        {
            Bitmap bitmap = null;
            try
            {
                using (Bitmap source = new Bitmap(mFullPath))
                {
                    // Copying inside the using block lets the file-backed bitmap be disposed, so
                    // GDI+ no longer holds the file open while the copy is used, saved over or
                    // deleted.
                    bitmap = new Bitmap(source);
                }
                RotateBitmap(bitmap);
            }
            catch
            {
                // On failure the pending rotation is dropped, the user is told the file does not
                // exist and the path is removed from the list, which also moves the pane to a
                // neighbouring picture.
                m_nRotateAngle = 0;
                string message = string.Format(ResourceManager.theResourceManager.GetString(0, "title.no.file.exist"), mFullPath);
                MessageBox.Show(message, null, MessageBox.DMXMessageBoxButtons.OK, 0L);
                RemoveModifyList(mFullPath);
            }
            return bitmap;
        }

        /// <summary>
        /// Applies m_nRotateAngle in place; angle 0 leaves the bitmap unchanged.
        /// </summary>
        private void RotateBitmap(Bitmap bitmap)
        {
            if (bitmap == null)
            {
                return;
            }
            switch (m_nRotateAngle)
            {
                case 90:
                    bitmap.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    break;

                case 180:
                    bitmap.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    break;

                case 270:
                    bitmap.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    break;
            }
        }

        /// <summary>
        /// Scales the picture to fit the thumbnail while keeping its aspect ratio, then centers it
        /// on a canvas of the thumbnail's size.
        /// </summary>
        private DirectUITexture LoadTexture(Bitmap bmp, Rectangle oldThumbRect)
        {
            DirectUITexture uiTexture = null;
            System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, oldThumbRect.Width, oldThumbRect.Height);
            // The longer side fills the thumbnail: 800x600 into 200x150 gives height 600 * 200 /
            // 800 = 150; 600x800 into 200x150 gives width 600 * 150 / 800 = 112.
            if (bmp.Width > bmp.Height)
            {
                rect.Height = (int)(bmp.Height * (float)oldThumbRect.Width / (float)bmp.Width);
            }
            else if (bmp.Width <= bmp.Height)
            {
                rect.Width = (int)(bmp.Width * (float)oldThumbRect.Height / (float)bmp.Height);
            }

            if (bmp != null)
            {
                Bitmap rt = new Bitmap(oldThumbRect.Width, oldThumbRect.Height);
                Graphics g = Graphics.FromImage(rt);
                // Centering: for the 112-wide case, X = (200 - 112) / 2 = 44 and Y = 0.
                rect.X = (oldThumbRect.Width - rect.Width) / 2;
                rect.Y = (oldThumbRect.Height - rect.Height) / 2;
                g.DrawImage(bmp, rect);
                uiTexture = new DirectUITexture(mFullPath, rt);
                g.Dispose();
            }
            return uiTexture;
        }
        /// <summary>
        /// Writes a pending rotation to the file; a read-only pane or angle 0 leaves the file
        /// untouched.
        /// </summary>
        protected override bool CommitModify()
        {
            bool bReturn = true;
            if (m_nReadOnly || m_nRotateAngle == 0)
            {
                return bReturn;
            }
            try
            {
                Bitmap bmImage = LoadCurrentBitmap();

                if (bmImage != null)
                {
                    EncoderParameters imageParams = new EncoderParameters();
                    // Quality 90 is used with the encoder that GetBitmapCodecInfo picks from the
                    // file extension.
                    imageParams.Param[0] = new EncoderParameter(Encoder.Quality, 90L);

                    bmImage.Save(mFullPath, GetBitmapCodecInfo(mFullPath), imageParams);
                }

            }
            catch (Exception ee)
            {
                // A failure while saving is reported through an error box rather than thrown to
                // the caller.
                string eStr = ee.Message;
                CommonUIManagedException ex = new CommonUIManagedException(Assembly,"exception.save.fail");
                ErrorMessageBox.ShowError(ex);
            }
            finally
            {
                // Cleared whether or not the save succeeded, so the same rotation is never applied
                // a second time.
                m_nRotateAngle = 0;
            }
            return bReturn;
        }

        /// <summary>
        /// Removes the path from the list and, at the same index, from the application's file
        /// state, then moves to a neighbour or leaves the pane when nothing remains.
        /// </summary>
        protected override void RemoveModifyList(string mFullPath)
        {
            int preIndex = modifyList.IndexOf(mFullPath);
            if (preIndex != -1)
            {
                modifyList.Remove(mFullPath);
                DMXApp.theDMXApp.CurrentState.RemoveFileItem(preIndex);
            }

            m_nRotateAngle = 0;

            if (modifyList.Count == 0)
            {
                D3DApp.theApp.ShowPreviousPane();
                return;
            }

            string fileresource = null;
            // On the last picture the previous one is shown, otherwise the next one: with 5
            // entries and index 4 it moves to entry 3.
            if (ShowingFileIndex == sortedList.Count - 1)
            {
                fileresource = sortedList[ShowingFileIndex - 1] as string;
            }
            else
            {
                fileresource = sortedList[ShowingFileIndex + 1] as string;
            }
            RefreshModifyList(fileresource);
        }

        /// <summary>
        /// Swaps the entry at the old path's index in the application's file state for the path the
        /// rename pane reports.
        /// </summary>
        protected void OnNameChanged(object o, EventArgs e)
        {
            int preIndex = modifyList.IndexOf(mFullPath);
            if (preIndex != -1)
            {
                DMXApp.theDMXApp.CurrentState.RemoveFileItem(preIndex);
                DMXApp.theDMXApp.CurrentState.AddFileItem(m_nRenamePicturePane.NewFullPath);
            }
        }

        public override void ShowPane()
        {
            base.ShowPane();
            // The list is refreshed from the application's current file state each time the pane
            // is shown.
            ModifyList = DMXApp.theDMXApp.CurrentState.DMXFileListStrings();
        }

        /// <summary>
        /// Returns the first installed encoder whose MIME type matches the extension, or null when
        /// none matches.
        /// </summary>
        private ImageCodecInfo GetBitmapCodecInfo(string path)
        {
            ImageCodecInfo foundEncoder = null;
            string mimeType = GetBitmapMIMEType(path);

            ImageCodecInfo[] imageEncoders = ImageCodecInfo.GetImageEncoders();
            foreach (ImageCodecInfo encoder in imageEncoders)
            {
                if (encoder.MimeType == mimeType)
                {
                    foundEncoder = encoder;
                    break;
                }
            }
            return foundEncoder;
        }
        private string GetBitmapMIMEType(string path)
        {
            FileInfo info = new FileInfo(path);
            // Extensions not listed here fall back to the BMP type.
            string mimetype = "image/bmp";
            switch (info.Extension.ToLower())
            {
                case ".bmp":
                    mimetype = "image/bmp";
                    break;

                case ".jpeg":
                case ".jpg":
                    mimetype = "image/jpeg";
                    break;

                case ".gif":
                    mimetype = "image/gif";
                    break;

                case ".tif":
                case ".tiff":
                    mimetype = "image/tiff";
                    break;

                case ".png":
                    mimetype = "image/png";
                    break;
            }
            return mimetype;
        }

        protected enum RotateType
        {
            None,
            RotateLeft,
            RotateRight
        }
    }
}
