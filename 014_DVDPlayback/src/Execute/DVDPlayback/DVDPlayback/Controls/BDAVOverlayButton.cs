/*
 * A thumbnail button whose ButtonThumb setter takes any image, rescales it to the original size of
 * its "thumb" bitmap child, and installs the result as that child's texture.
 */
using System.Xml;
using CommonUIManaged.UIObjects;
using System.Drawing;
using CommonUIManaged.Engine;

namespace DVDPlayback.Controls {
    public class BDAVOverlayButton : ThumbButton{

        public Image ButtonThumb
        {
            set 
            { 
                CommonUIManaged.UIObjects.Bitmap itemThumb = this["thumb"] as CommonUIManaged.UIObjects.Bitmap;
                // Scaling to OriginalRect makes the texture match the layout slot, whatever size
                // the source image has.
                System.Drawing.Bitmap thumb = new System.Drawing.Bitmap( value, itemThumb.OriginalRect.Width, itemThumb.OriginalRect.Height ); 
                DirectUITexture texture = new DirectUITexture("kk", thumb);
                itemThumb.Texture = texture;
            }
        }

        public BDAVOverlayButton(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
        {
        
        }

        public override void Loaded()
        {
            base.Loaded ();
        }
    }    
}
