/*
 * A label that works as a two-state check box. Each click flips Selected and swaps the label's
 * Image between CheckedUpImage and UncheckedUpImage. OnPaint draws the Content text over whatever
 * the base label painted. Setting Selected directly leaves Image as it was, so a caller that sets
 * it must also set the matching image.
 */
using System;
using System.Drawing;

namespace CommonUIManaged.UIObjects
{
    public class CheckBox : System.Windows.Forms.Label
    {
        private Font txtFont = new Font(new FontFamily("Tahoma"), 12f, FontStyle.Bold, GraphicsUnit.Pixel);

        public CheckBox()
        {
            this.Click += new EventHandler(CheckBox_Click);
        }

        private bool selected = false;
        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        private Image checkedup = null;
        public Image CheckedUpImage
        {
            get { return checkedup; }
            set { checkedup = value; }
        }

        private Image checkeddisabled = null;
        public Image CheckedDisabledImage
        {
            get { return checkeddisabled; }
            set { checkeddisabled = value; }
        }

        private Image uncheckedup = null;
        public Image UncheckedUpImage
        {
            get { return uncheckedup; }
            set { uncheckedup = value; }
        }

        private Image uncheckeddisabled = null;
        public Image UncheckedDisabledImage
        {
            get { return uncheckeddisabled; }
            set { uncheckeddisabled = value; }
        }

        private string content = null;
        public string Content
        {
            get { return content; }
            set { content = value; }
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            // Content is drawn in black 12-pixel bold Tahoma, 19 pixels right of and 3 pixels
            // below the clip rectangle's corner, which leaves room on the left for the check
            // image.
            e.Graphics.DrawString(Content, txtFont, Brushes.Black, new Point(e.ClipRectangle.X+19, e.ClipRectangle.Y+3));
        }

        private void CheckBox_Click(object sender, EventArgs e)
        {
            if (!Selected)
            {
                Selected = true;
                // If the matching image was never set, Image becomes null and no check glyph
                // shows.
                this.Image = CheckedUpImage;
            }
            else
            {
                Selected = false;
                this.Image = UncheckedUpImage;
            }
        }
    }
}
