/*
 * Shows the picture at mFullPath as the rename pane's thumbnail. The image is scaled to fit the
 * thumb bitmap's rectangle, keeping its aspect ratio, and centered on a blank bitmap of that size.
 * ShowThumb always builds the texture. AcquireUIResource rebuilds it only when the existing
 * texture object has lost its device texture, then lets the base class restore the rest.
 */
using System.Xml;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using Microsoft.Win32;
using System.Drawing;
using Bitmap = System.Drawing.Bitmap;
namespace MyPictures {
  /// <summary>
  /// Summary description for RenamePicturePane.
  /// </summary>
  public class RenamePicturePane : RenameAssetPane {
    public RenamePicturePane(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly) {
    }

    protected override void ShowThumb() {
      // The source image is disposed once its scaled copy is held in the texture.
      Bitmap m_srcBitmap = new Bitmap(mFullPath);
      CommonUIManaged.UIObjects.Bitmap thumbBitmap = this["thumb"] as CommonUIManaged.UIObjects.Bitmap;
      thumbBitmap.Texture = LoadTexture(m_srcBitmap, thumbBitmap.OriginalRect);

      m_srcBitmap.Dispose();
    }

    public override void AcquireUIResource() {
      Bitmap m_srcBitmap = null;
      CommonUIManaged.UIObjects.Bitmap thumbBitmap = this["thumb"] as CommonUIManaged.UIObjects.Bitmap;
      if (thumbBitmap != null)
        if (thumbBitmap.Texture != null) {
          // Rebuilds only when a texture object exists but its device texture is missing or
          // disposed.
          if (thumbBitmap.Texture.D3D_Texture == null || thumbBitmap.Texture.D3D_Texture.Disposed) {
            m_srcBitmap = new Bitmap(mFullPath);
            thumbBitmap.Texture = LoadTexture(m_srcBitmap, thumbBitmap.OriginalRect);
            m_srcBitmap.Dispose();
          }
        }
      base.AcquireUIResource();	// the other pictures of the button/pane get their textures too
    }

    /// <summary>
    /// The longer side of the image fills the rectangle and the other side shrinks in proportion,
    /// then the result is centered. For example, a 400x200 image in a 100x100 rect gets height
    /// 200*(100/400)=50 and is drawn at (0,25) with size 100x50.
    /// </summary>
    private DirectUITexture LoadTexture(Bitmap bmp, Rectangle oldThumbRect) {
      DirectUITexture tex = null;
      Rectangle newThumbRect = new Rectangle(0, 0, oldThumbRect.Width, oldThumbRect.Height);
      if (bmp.Width > bmp.Height) {
        newThumbRect.Height = (int)(bmp.Height * ((float)oldThumbRect.Width / (float)bmp.Width));
      } else if (bmp.Width <= bmp.Height) {
        newThumbRect.Width = (int)(bmp.Width * ((float)oldThumbRect.Height / (float)bmp.Height));
      }

      if (bmp != null) {
        Bitmap srcResizeBitmap = new Bitmap(oldThumbRect.Width, oldThumbRect.Height);
        Graphics g = Graphics.FromImage(srcResizeBitmap);
        newThumbRect.X = (oldThumbRect.Width - newThumbRect.Width) / 2;
        newThumbRect.Y = (oldThumbRect.Height - newThumbRect.Height) / 2;
        g.DrawImage(bmp, newThumbRect);
        tex = new DirectUITexture(mFullPath, srcResizeBitmap);
        g.Dispose();
      }

      return tex;
    }

    public override void Loaded() {
      ButtonWithTip upDownButton = this.m_children["updown.button"] as ButtonWithTip;
      if (upDownButton != null) {
        upDownButton.SetContainer(this);
      }

      base.Loaded();
    }
  }
}
