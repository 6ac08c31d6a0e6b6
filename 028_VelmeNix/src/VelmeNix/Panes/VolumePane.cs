/*
 * Shows an on-screen volume indicator: a mute or speaker icon at the right edge with a percentage
 * text next to it. Both are objects owned by the application (VolumeIcon and VideoInfo). Loaded
 * loads the two textures and subscribes to the volume-change and mute events. Both events go
 * through OnVolumeChanged, which turns the raw volume into 0 to 100, or -1 when muted; ShowVolume
 * then lays out the icon and text above the control pane. Shrink repeats the layout when the icon
 * lies inside the control pane.
 */
namespace VelmeNix.Panes
{
    using System.Drawing;
    using System.Xml;

    using CommonUIManaged;
    using CommonUIManaged.Engine;
    using CommonUIManaged.UIObjects;

    using DirectX = Microsoft.DirectX;
    using Bitmap = System.Drawing.Bitmap;
    using System;

    public class VolumePane : Pane
    {
        private Bitmap[] mBitmappedImages = new Bitmap[4];
        /// <summary>
        /// Index 0 holds the mute texture and index 1 the speaker texture; ShowVolume picks between
        /// them by the sign of the level.
        /// </summary>
        private DirectUITexture[] mImages = new DirectUITexture[2];
        private CommonUIManaged.UIObjects.Bitmap mVolume;
        private Text mVolumeLevelText;

        public VolumePane(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        {
        }

        private void LoadMuteImage()
        {
            Bitmap mute = ResourceManager.theResourceManager.GetBitmappedImage(Assembly, "volume.mute");
            Bitmap on = ResourceManager.theResourceManager.GetBitmappedImage(Assembly, "volume.on");
            this.mImages[0] = new DirectUITexture("dummy1",mute);
            this.mImages[1] = new DirectUITexture("dummy2",on);
        }

        public override void Loaded()
        {
            base.Loaded();
            LoadMuteImage();
            D3DApp.theApp.Volume.OnVolumeChanged += OnVolumeChanged;
            D3DApp.theApp.Volume.OnVolumeMute += OnVolumeMute;
        }

        private void OnVolumeMute(bool isMute)
        {
            OnVolumeChanged(D3DApp.theApp.Volume.GetVolume());
        }

        /// <summary>
        /// A level of -1 means muted: the mute texture is used and the text is a single space. The
        /// text and icon objects are fetched from the application on first use and cached; if
        /// either is missing, nothing is shown.
        /// </summary>
        private void ShowVolume(int volumeLevel)
        {
            if (mVolumeLevelText == null)
            {
                mVolumeLevelText = D3DApp.theApp.VideoInfo;
                if (mVolumeLevelText == null)
                    return;
            }
            if (mVolume == null)
            {
                mVolume = D3DApp.theApp.VolumeIcon;
                if (mVolume == null)
                    return;
            }
            int imageIndex = volumeLevel < 0 ? 0 : 1;
            string text = "";
            if (volumeLevel >= 0)
                text = volumeLevel.ToString() + "%";
            else
                text = " ";
            this.mVolume.Texture = mImages[imageIndex];
            this.mVolume.Visible = true;
            
            // The mute texture's size is used for the layout of both textures.
            int imageWidth = this.mImages[0].Width;
            int imageHeight = this.mImages[0].Height;
            int marginRight = -10;

            
            int textTop = (int)D3DApp.theApp.View.ControlPaneRecF.Top;
            int textHeight = this.mVolumeLevelText.FontHeight;

            // The text row sits one text line above the top of the control pane; if that falls
            // above the screen, it moves to the bottom of the view instead.
            int textY = textTop - textHeight;
            if (textY < 0)
            {
                textY = D3DApp.theApp.View.OriginalRect.Bottom - textHeight;
            } 
            int textWidth = ResourceManager.theResourceManager.ResizeEngine.BasisRect.Width;
            int textX = 0;
            
            // The text is first laid out across the full width so BoundingRect can measure it,
            // then moved next to the icon. A negative marginRight pushes it 10 further right: with
            // width 1280, measured 40 (+5 = 45) and icon 32, textX = 1280 - 45 - 32 + 10 = 1213.
            this.mVolumeLevelText.OriginalRect = new Rectangle(textX, textY, textWidth, textHeight);
            this.mVolumeLevelText.Name = text;
            this.mVolumeLevelText.Visible = true;
            
            int margin = 5;
            textWidth = this.mVolumeLevelText.BoundingRect().Width + margin;
            textX = ResourceManager.theResourceManager.ResizeEngine.BasisRect.Width - textWidth - imageWidth - marginRight;
            this.mVolumeLevelText.OriginalRect = new Rectangle(textX, textY, textWidth, textHeight);
            

            // The icon is flush with the right edge, one text height above the text row.
            int imageX = ResourceManager.theResourceManager.ResizeEngine.BasisRect.Width - imageWidth;
            int imageY = textY - textHeight;

            this.mVolume.OriginalRect = new Rectangle(imageX, imageY, imageWidth, imageHeight); 
            D3DApp.theApp.SetTooltipBackground();
            // Records when this display started, alongside the tooltip background just set.
            D3DApp.theApp.TooltipBeginShow = DateTime.Now;
        }

        public override void Shrink(Rectangle rect)
        {
            base.Shrink (rect);
            if (mVolumeLevelText == null)
                return;
            if (this.mVolumeLevelText.Visible)
            {
                // Lays everything out again from the current volume only when the text and icon
                // are visible and the icon rectangle lies inside the control pane.
                if (D3DApp.theApp.View.ControlPaneRecF.Contains(this.mVolume.OriginalRect) &&
                    D3DApp.theApp.VolumeIcon.Visible)
                {
                    OnVolumeChanged(D3DApp.theApp.Volume.GetVolume());
                }
            }
        }

        private void OnVolumeChanged(int volume)
        {
            if (D3DApp.theApp.Volume.GetMute())
            {
                ShowVolume(-1);
                return;
            }

            int maxVol = (int)D3DApp.theApp.Volume.GetMaxVolume();
             int minVol = (int)D3DApp.theApp.Volume.GetMinVolume();

            // Scales linearly from min to max and rounds half up; with min 0, max 65535 and volume
            // 32768, the ratio is about 0.500008, giving 50.5 before the cast and 50 after.
            double temp = (double)(volume - minVol);
            temp = temp / (double)(maxVol - minVol);

            ShowVolume((int)(temp * 100 + 0.5));
        }

        protected override void Destroy()
        {
            D3DApp.theApp.Volume.OnVolumeChanged -= OnVolumeChanged;
            D3DApp.theApp.Volume.OnVolumeMute -= OnVolumeMute;
        }

        /// <summary>
        /// Maps a rectangle from view coordinates into targetClient by scaling each axis; with a
        /// 1000-wide view at 0 and a 500-wide target at 0, x 200 becomes 100. Integer division
        /// truncates.
        /// </summary>
        private Rectangle GetRelativeRect(Rectangle source, Rectangle targetClient)
        {
            Rectangle view = D3DApp.theApp.View.CurrentRect;
            int x = (source.X - view.X) * targetClient.Width / view.Width + targetClient.X;
            int width = source.Width * targetClient.Width / view.Width;
            int y = (source.Y - view.Y) * targetClient.Height / view.Height + targetClient.Y;
            int height = source.Height * targetClient.Height / view.Height;
            return new Rectangle(x, y, width, height);
        }

        public override void ProcessInitData()
        {
            base.ProcessInitData ();
            // Rebuilds the mute and speaker textures when init data is processed again.
            LoadMuteImage();
        }
    }
}
