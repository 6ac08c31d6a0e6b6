/*
 * Extends the engine's file browser so that each file button's thumbnail comes from a ThumbCache,
 * looked up by the file's full path. The cache is created in the constructor. Releasing and
 * recovering resources stop and restart thumbnail drawing, and Destroy aborts a thread that is
 * still running before the base teardown.
 */
using System;
using System.IO;
using System.Xml;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;

using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using Bitmap = CommonUIManaged.UIObjects.Bitmap;

namespace PrintWizard.Controls
{
    /// <summary>
    /// write for override the Dmx FileBrowser
    /// </summary>
    public class FileList : FileBrowser
    {
        private DrawThumbThread drawThread;
        private Thread thread;
        private ThumbCache cache = null;

        public FileList(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {
            if (null == cache)
            {
                cache = new ThumbCache();
            }
            this.Type = FILE_TYPE_SUPPORTED.NONE;
        }
        public override void Loaded()
        {
            base.Loaded();
            // Assigned after base.Loaded(), so this FileBrowserTips instance is what the field
            // holds once loading finishes.
            m_nTipsGenerator = new FileBrowserTips();
        }
        protected override bool IsNeedUpWard()
        {
            return false;
        }
        protected override void Destroy()
        {
            if (null != thread)
            {
                if (thread.IsAlive)
                {
                    // Aborted before base.Destroy(), so the thread is not left running while the
                    // browser is torn down.
                    thread.Abort();
                }
                thread = null;
            }
            base.Destroy();
        }
        public override void ReleaseAllResource()
        {
            this.StopDrawThumb();
        }
        public override void RecoverResource()
        {
            this.StartDrawThumb();
        }
        public override void GetBtnResource(ThumbButton b)
        {
            DirectUITexture texture;
            Bitmap untargetedBitmap = b["thumb"] as Bitmap;

            string m_nPath = b.FileInfo.FullName;

            System.Drawing.Bitmap bitmap = cache.GetCacheThumb(m_nPath);
            // On a cache miss the button keeps whatever texture it already had; on a hit the
            // bitmap is wrapped in a new texture named after the path.
            if (null != bitmap)
            {
                texture = new DirectUITexture(b.FileInfo.FullName, bitmap);
                untargetedBitmap.Texture = texture;
            }
        }
    }
}
