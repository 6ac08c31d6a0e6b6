using System;
using System.Xml;
using System.Drawing;
using Microsoft.DirectX.Direct3D;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;

namespace CommonUIManaged.UIObjects
{
    // Draw bit budget image.
    public partial class BitBudget : UIObject
    {
        /// <summary>
        /// The project size has no getter, and m_uProjectSize is read only through RemainingSize.
        /// m_fLastPercent and m_vertexes persist between renders so the pie vertexes are rebuilt
        /// only when the percentage changes.
        /// </summary>
        private Bitmap m_imgEmpty = null;
        private DirectUITexture m_filler = null;
        private Text m_txtSize = null;
        private UInt64 m_uMediaSize = 0;
        private UInt64 m_uProjectSize = 0;
        private float m_fLastPercent = 0.0F;
        private bool m_isDVDProject = false;
        private string m_strText = null;

        private string m_strDiscType = null;

        private String m_strLastRemainingSize;
        private String m_strMBRemaining;
        private String m_strGBRemaining;
        private String m_strMBFormat;
        private String m_strGBFormat;

        private bool m_bRedrawing = false;
        private bool m_bRecovered = false;

        private VertexBuffer m_vertexes = null;
		
		public BitBudget( UIObject parent, XmlNode node, int iAssembly ) : base( parent, node, iAssembly )
		{
			m_szStyle = "BitBudget";
		}
		
		// Override UIObject::Loaded
		public override void Loaded()
		{
			// Call base method first.
			base.Loaded();

            // Load images.
            m_imgEmpty = this[ "empty.image" ] as Bitmap;

            m_strMBRemaining = ResourceManager.theResourceManager.GetString( Assembly, "mb.remaining" );
            m_strGBRemaining = ResourceManager.theResourceManager.GetString( Assembly, "gb.remaining" );
            m_strMBFormat = ResourceManager.theResourceManager.GetString( Assembly, "mb.format" );
            m_strGBFormat = ResourceManager.theResourceManager.GetString( Assembly, "gb.format" );

            // Text display.
            m_txtSize = this[ "size.text" ] as Text;
            if (m_txtSize != null)
            {
                // Until the first UpdateText, the label shows the unformatted "mb.remaining"
                // resource string.
                m_txtSize.Name = m_strMBRemaining;
            }

			// Nothing is enabled.
			Enabled = false;
		}

        // Release my vertexes.
        protected override void Destroy()
        {
			if (m_filler != null)
			{
				ResourceManager.theResourceManager.ReleaseImage(Assembly, m_filler.ID);
			}

            if(m_vertexes != null && !m_vertexes.Disposed)
            {
                m_vertexes.Dispose();
            }

			// Call base method.
			base.Destroy();
        }

        // Return the size in a string with proper unit.
        public string GetSizeText(ulong sizeInBytes)
        {
            String strSize = "";

            double dThousand = 0;
            if (m_isDVDProject)
            {
                // Using 1K == 1000 Byte in DVD.
                dThousand = Math.Pow(10.0, 6);
            }
            else
            {
                // Tackle MB/GM in a traditional 1k= 1024Byte.
                dThousand = Math.Pow(2.0, 20);
            }
            // DVD projects divide by 10^6 and others by 2^20. For example, 4,700,000,000 bytes on
            // a DVD gives 4700, which is shown as 4.7 GB.
            double dNumber = (double)sizeInBytes / dThousand;

            // The GB step is always a further division by 1000, even in binary mode. For example,
            // 2,147,483,648 bytes / 2^20 = 2048, which is shown as 2.048 GB.
            if (dNumber < 1000)
            {
                strSize = dNumber.ToString(m_strMBFormat) + " MB";
            }
            else
            {
                dNumber = dNumber / 1000.0;
                strSize = dNumber.ToString(m_strGBFormat) + " GB";
            }

            return strSize;
        }

        // set a text to display
        public void SetText(string text)
        {
            m_strText = text;
        }

        // Called to update size accounting parameters to render the bit budget image.
        public void UpdateMediaSize(UInt64 projectSize, UInt64 mediaCapacity, bool isDVDProject)
        {
            // The capacity is unsigned, so this branch is taken only for zero. The project size
            // and DVD flag keep their old values, and UpdatePieImage draws nothing while the
            // capacity is zero.
            if (mediaCapacity <= 0)
            {
                // We can't accurately tell how much free space on the media at this moment,
                // just reset.
                MediaCapacity = 0;
                return;
            }

            m_isDVDProject = isDVDProject;

            ProjectSize = projectSize;
            MediaCapacity = mediaCapacity;

            // Clearing the filler makes the next UpdatePieImage fetch the texture again.
            m_filler = null;
        }

        // Disc type for unformated disc
        public String DiscType
        {
            get { return m_strDiscType; }
            set { m_strDiscType = value; }
        }

        #region Override UIObject
        // Override UIObject method
        public override void RenderChildren(Device device)
        {
	        Viewport viewPort = device.Viewport;
	        System.Drawing.Rectangle rectDevice = new System.Drawing.Rectangle(viewPort.X, viewPort.Y, 
		        viewPort.Width, viewPort.Height);

	        // Rendering is skipped when the control lies outside the viewport. Otherwise the
	        // children (the empty image) draw first, then the pie over them, then the text.
	        if(!ItemRect.IntersectsWith( rectDevice ))
	        {
		        // Not visible.
		        return;
	        }

	        // Draw empty picture first.
	        base.RenderChildren(device);

	        // Update piece picture.
	        UpdatePieImage(device);

	        // Update size text. It will hide/display UpdateText if necessary.
	        UpdateText();
        }
        #endregion

        #region Private member funcitons
        // Return the media capacity in the unit of B.
        private UInt64 MediaCapacity
        {
            get { return m_uMediaSize; }
            set { m_uMediaSize = value; }
        }

        // Return the project size in the unit of B.
        private UInt64 ProjectSize
        {
            set { m_uProjectSize = value; }
        }

        private UInt64 RemainingSize
        {
            get
            {
                // This clamps to zero so the unsigned subtraction cannot wrap when the project is
                // larger than the media.
                if (m_uMediaSize <= m_uProjectSize)
                {
                    return 0;
                }
                else
                {
                    return m_uMediaSize - m_uProjectSize;
                }
            }
        }

        // Update the size text.
        private void UpdateText()
        {
            // Custom text takes precedence. Clearing the cached string forces the remaining-size
            // text to be written again once the custom text is emptied.
            if (m_strText != null && m_strText.Length > 0)
            {
                m_strLastRemainingSize = "";
                if (!m_txtSize.Name.Equals(m_strText))
                {
                    m_txtSize.Name = m_strText;
                }
            }
            else
            {
                UInt64 uSizeInBytes = RemainingSize;

                double dThousand = 0;
                if (m_isDVDProject)
                {
                    // Using 1K == 1000 Byte in DVD.
                    dThousand = Math.Pow(10.0, 6);
                }
                else
                {
                    // Tackle MB/GM in a traditional 1k= 1024Byte.
                    dThousand = Math.Pow(2.0, 20);
                }
                double dNumber = (double)uSizeInBytes / dThousand;
                String strCurrentRemainingSize;

                if (dNumber < 1000)
                {
                    strCurrentRemainingSize = string.Format(m_strMBRemaining, dNumber.ToString(m_strMBFormat));
                }
                else
                {
                    dNumber = dNumber / 1000.0;
                    strCurrentRemainingSize = string.Format(m_strGBRemaining, dNumber.ToString(m_strGBFormat));
                }

                // The label is assigned only when the formatted string has changed.
                if (!strCurrentRemainingSize.Equals(m_strLastRemainingSize))
                {
                    m_txtSize.Name = strCurrentRemainingSize;
                    m_strLastRemainingSize = strCurrentRemainingSize;
                }
            }
        }

        // Update display.
        private void UpdatePieImage(Device device)
        {
            if (m_uMediaSize <= 0)
            {
                // Not valid.
                return;
            }

            // This is the fraction of the media still free, normally 0 to 1. Example: media
            // 1,000,000,000 and project 400,000,000 give 0.6.
            float fPercent = (float)RemainingSize/(float)m_uMediaSize;

            // With no free space, no pie is drawn at all.
            if (0 == fPercent)
            {
                // do nothing
                return;
            }
            else if (fPercent > 1)
            {
                // This kind of case is not supposed to exist.
                // We should always make sure that the size of the project is not larger than the size on media
                fPercent = m_fLastPercent;
            }

            m_bRedrawing = false;
            // An unchanged percentage reuses the existing vertex buffer. After a recovery the
            // buffer is always repopulated, even if the percentage is the same.
            if (Math.Abs(fPercent - m_fLastPercent) > 0.00001 || m_bRecovered)
            {
                m_fLastPercent = fPercent;
            }
            else
            {
                m_bRedrawing = true;
            }

            // A fraction of 0.6 gives 216 degrees, and 216/45 + 0.5 = 5.3, so 5 slices of 45
            // degrees are drawn.
            float fDegree = 360.0F * fPercent;

            // Every slice is 45 degree.
            int iSlice = Convert.ToInt16(fDegree/45.0F + 0.5);

			try
			{
				if (m_filler == null)
				{
					#region Use fixed filler image.
					m_filler = ResourceManager.theResourceManager.GetTexture( Assembly, "bitbudget.filler.image" );
					#endregion
				}

				Texture fillerTexture = m_filler.D3D_Texture;
				
				#region Populate
				if (!m_bRedrawing) 
				{
					PopulateVertexBuffer(device, fDegree);
				}
				#endregion
            
				// Recovery forces only one repopulation; later frames go back to change detection.
				m_bRecovered = false;

				#region Render
				// Set texture.
				device.SetTexture(0, fillerTexture);
				// Draw vertexes.
				device.VertexFormat = CustomVertex.TransformedTextured.Format;
				device.SetStreamSource(0, m_vertexes, 0);
				// This draws iSlice triangles of a fan starting at vertex 0 of the buffer.
				device.DrawPrimitives(PrimitiveType.TriangleFan, 0, iSlice);
				#endregion
			}
			catch( Exception e )
			{
				// Display the error msg.
				ErrorMessageBox.ShowError( e );
			}
        }

		// Attempt recovery of resource.
		public override void AcquireUIResource()
		{
			base.AcquireUIResource();

			// Acquire any object texture that we own.
			if(m_imgEmpty != null && m_imgEmpty.Texture != null)
			{
				// A lost or disposed empty-image texture is fetched again under the same name and
				// assembly.
				if(m_imgEmpty.Texture.D3D_Texture == null ||
				   m_imgEmpty.Texture.D3D_Texture.Disposed == true)
				{
					// We need to re-acquire the texture.
					string szOldResourceName = m_imgEmpty.ImageName;
					int iOldResourceAssembly = m_imgEmpty.Assembly;

					m_imgEmpty.Dispose();

					// Re-acquire the resource.
					m_imgEmpty.Texture = ResourceManager.theResourceManager.GetTexture( iOldResourceAssembly, szOldResourceName);

				}
			}

			// Acquire any object texture that we own.
			if(m_filler != null && m_filler.FileName != null)
			{
				// The filler is only disposed here. It is fetched again once m_filler is null,
				// which AttemptRecovery sets.
				if(m_filler.D3D_Texture == null ||
				   m_filler.D3D_Texture.Disposed == true)
				{
					string szOldResourceName = m_filler.FileName;
					int iOldResourceAssembly = m_filler.Assembly;

                    m_filler.Dispose();
				}
			}
		}
       
        /// <summary>
        /// The next render fetches the filler again and rebuilds the vertexes, whatever the
        /// percentage.
        /// </summary>
        public override void AttemptRecovery()
        {
            base.AttemptRecovery();
            m_filler = null;
            m_bRecovered = true;
        }

        public void Release()
        {
            m_filler = null;
        }
        #endregion
	}
}
