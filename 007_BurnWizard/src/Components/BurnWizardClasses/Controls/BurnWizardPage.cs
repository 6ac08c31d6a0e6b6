using System;
using System.Collections.Specialized;
using System.Text;
using System.Xml;
using System.Threading;

using CommonUIManaged;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;
using CommonUIManaged.Engine;

using DialogResult = System.Windows.Forms.DialogResult;

namespace BurnWizard.Controls
{
    /******************************************************************
	 * Class: 	BurnWizardPage
	 * Description:	This class acts as a base class for burn wizard page.
	 * Note:	
	 ******************************************************************/
    public class BurnWizardPage : WizardPage
    {
        /******************************************************************
		 * Data Members:
		 * Note:
		 ******************************************************************/
        public Burner theBurner;
        /// <summary>
        /// Options may be null, in which case IsDVDProject reports a DVD project.
        /// </summary>
        public BurnOptions Options;

        //to receive information from file choosing page
        public StringCollection theSelectedList;

        /// <summary>
        /// Holds the last duration read by GetSelectedTimeSize.
        /// </summary>
        protected double SelectedTimeSize;
        /// <summary>
        /// When set, it is raised if the user cancels the insert-disc prompt in Next.
        /// </summary>
        public EventHandler CancelHandler = null;
        /// <summary>
        /// Set by the final page when the user asks for another copy.
        /// </summary>
        public bool MakeAnotherCopy = false;

        /// <summary>
        /// May be null. Every bit-budget method then returns false, meaning the selection does not
        /// fit.
        /// </summary>
        BitBudget m_bitBudget;

        /******************************************************************
		 * Function: 	BurnWizardPage
		 * Description:	Constructor. Called when instantiate the class
		 * Input: 		parent - parent UI object, node - configuration node, iAssembly - the resource assembly
		 * Output:	None
		 * Note:
		 ******************************************************************/
        public BurnWizardPage(UIObject parent, XmlNode node, int iAssembly)
            : base(parent, node, iAssembly)
        { }

        /******************************************************************
		 * Function: 	Destroy
		 * Description:	Release resource, called when the app close
		 * Input: 		None
		 * Output:	None
		 * Note:
		 ******************************************************************/
        protected override void Destroy()
        {
            // Only drops the reference. The burner itself is not cancelled here.
            theBurner = null;
            base.Destroy();
        }

        /******************************************************************
		 * Function: 	Loaded
		 * Description:	Inherit from UIObject. Called when all UI Objects are
		 *                      loaded. Do some initialization here
		 * Input: 		None
		 * Output:	None
		 * Note:
		 ******************************************************************/
        public override void Loaded()
        {
            base.Loaded();

            m_bitBudget = this["bit.budget"] as BitBudget;
        }

        /******************************************************************
		 * Function: 	Update
		 * Description:	Inherit from UIObject. To refresh the UI.
		 * Input: 		None
		 * Output:	None
		 * Note:
		 ******************************************************************/
        public override void Update()
        {
            // Tells listeners to redraw. With none attached, nothing happens.
            if (RefreshNotify != null)
            {
                RefreshNotify(this, null);
            }
        }

        /******************************************************************
		 * Function: 	Next
		 * Description:	Inherit from WizardPage. Go to next page. Waits until
		 *                      a disc is ready in the drive, or the user cancels
		 * Input: 		None
		 * Output:	true - success; false - fail
		 * Note:
		 ******************************************************************/
        public override bool Next()
        {
            bool bResult = base.Next();

            // Without a burner, the media check is skipped and the base result is returned.
            if (bResult && theBurner != null)
            {
                bool dialog = true;
                // Loops until media is ready. Only Cancel leaves with false, and any other answer
                // retries.
                while (dialog)
                {
                    if (theBurner.CheckIfMediaReady() == false)
                    {
                        string title = "";
                        string text = "";

                        //call from music wizard
                        if (Options != null &&
                            Options.WizardType == BurnOptions.WIZARD_TYPE.MUSICWIZARD)
                        {
                            title = ResourceManager.theResourceManager.GetString(Assembly, "music.error.nodisc.caption");
                            text = ResourceManager.theResourceManager.GetString(Assembly, "music.error.nodisc.content");
                        }
                        else
                        {
                            title = ResourceManager.theResourceManager.GetString(Assembly, "error.nodisc.caption");
                            text = ResourceManager.theResourceManager.GetString(Assembly, "error.nodisc.content");
                            string disctype = "";
                            if (IsDVDProject)
                            {
                                disctype = ResourceManager.theResourceManager.GetString(Assembly, "text.dvd");
                            }
                            else
                            {
                                disctype = ResourceManager.theResourceManager.GetString(Assembly, "text.cd");
                            }
                            text = text.Replace("[disc]", disctype);
                        }

                        // [app] stays in the text when AppName is empty.
                        if (D3DApp.theApp.AppName != "")
                        {
                            text = text.Replace("[app]", D3DApp.theApp.AppName);
                        }

                        DialogResult result = MessageBox.Show(text, title, MessageBox.DMXMessageBoxButtons.ButtonRetryCancel);

                        if (DialogResult.Cancel == result)
                        {
                            // CancelHandler, when set, is raised before returning false.
                            if (CancelHandler == null)
                            {
                                return false;
                            }
                            else
                            {
                                CancelHandler(this, null);
                                return false;
                            }
                        }
                        // Pumps pending events and waits 500 ms before polling the drive again, so
                        // the UI keeps responding between checks.
                        D3DApp.GoEvents();
                        System.Threading.Thread.Sleep(500);
                    }
                    else
                    {
                        dialog = false;
                    }
                }
            }
            return bResult;
        }


        /******************************************************************
		 * Function: 	IsDVDProject
		 * Description:	whether the project is burned to a DVD; true when
		 *                      no options are set
		 * Input: 		None
		 * Output:	true - DVD project
		 * Note:
		 ******************************************************************/
        public bool IsDVDProject
        {
            get
            {
                return Options == null ? true : Options.IsDVDProject;
            }
        }


        /******************************************************************
		 * Function: 	GetSelectedSize
		 * Description:	calculate selected file size
		 * Input: 		None
		 * Output:	file selection size(byte) of the project
		 * Note:
		 ******************************************************************/
        protected UInt64 GetSelectedSize()
        {
            // No burner counts as an empty selection of 0 bytes.
            if (theBurner != null)
            {
                return theBurner.EstimatedByteSize;
            }
            else
            {
                return 0;
            }
        }

        /******************************************************************
		 * Function: 	CheckForErase
		 * Description: ask user whether he/she is sure to erase the present
		 *		disc content
		 * Input: 		None
		 * Output:	whether the user wants to erase the present content and continue
		 * Note:
		 ******************************************************************/
        protected bool CheckForErase()
        {
            if (theBurner == null)
            {
                return false;
            }

            // Once both prompts have been accepted, later calls skip them.
            if (theBurner.HasCheckedForErase == true)
            {
                return true;
            }

            bool bResult = true;
            // Blank media skips the erase prompt, but the double-layer check below still runs.
            if (theBurner.IsMediaBlank == false)
            {
                string warning = ResourceManager.theResourceManager.GetString(Assembly, "warning");
                string prompt = ResourceManager.theResourceManager.GetString(Assembly, "erase.prompt.text");
                DialogResult result = MessageBox.Show(prompt, warning, MessageBox.DMXMessageBoxButtons.ButtonOKCancel);

                // No and Cancel both stop here. The flag stays unset, so the prompt returns next
                // time.
                if (result == DialogResult.No || result == DialogResult.Cancel)
                {
                    return false;
                }
                else
                {
                    theBurner.HasCheckedForErase = true;
                }
            }

            // double layer media, need give a warning
            bool bDLLogExists = false;
            // A dl.log file in the current working directory triggers the double-layer warning
            // even when the media does not report double layer.
            string idlFilePath = Environment.CurrentDirectory + "\\dl.log";
            System.IO.FileInfo fi = new System.IO.FileInfo(idlFilePath);
            if (fi.Exists)
            {
                bDLLogExists = true;
            }
            if (theBurner.IsMediaDoubleLayer || bDLLogExists)
            {
                string text = ResourceManager.theResourceManager.GetString(Assembly, "double.layer.warning");

                if (D3DApp.theApp.AppName != "")
                {
                    text = text.Replace("[app]", D3DApp.theApp.AppName);
                }

                string title = ResourceManager.theResourceManager.GetString(Assembly, "warning");
                string btncontinue = ResourceManager.theResourceManager.GetString(Assembly, "process.dialog.continue");
                MessageBox mb = new MessageBox(text, title, MessageBox.DMXMessageBoxButtons.ButtonYESNO, null, 0);
                mb.SetButtonText(MessageBox.DMXMessageBoxButtons.ButtonYES, btncontinue);
                DialogResult result = mb.Show();

                // Declining clears the flag again, so both prompts come back on the next attempt
                // even if the erase was accepted.
                if (DialogResult.Yes != result)
                {
                    bResult = false;
                    theBurner.HasCheckedForErase = false;
                }
                else
                {
                    theBurner.HasCheckedForErase = true;
                }
            }
            return bResult;
        }


        /******************************************************************
		 * Function: 	UpdateBitBudget
		 * Description:	update file selection size / disc capacity information
		 *                      on a progress bar
		 * Input: 		None
		 * Output:	        whether the selection fits on the disc
		 * Note:
		 ******************************************************************/
        protected virtual bool UpdateBitBudget()
        {
            if (m_bitBudget == null)
            {
                return false;
            }

            UInt64 selectedSize = GetSelectedSize();
            UInt64 mediaSize = theBurner.MediaSize;

            // A media size of 0 is treated as unknown and always fits.
            if (selectedSize > mediaSize && mediaSize > 0)
            {
                // The error box appears only after CheckForErase has passed.
                if (theBurner.HasCheckedForErase)
                {
                    ShowOversizeError();
                }

                m_bitBudget.SetText("");
                // An oversized selection is drawn as a full bar. For example, 5,000 against 4,700
                // shows 4,700 of 4,700 and returns false.
                m_bitBudget.UpdateMediaSize(mediaSize, mediaSize, IsDVDProject);
                return false;
            }
            else
            {
                m_bitBudget.SetText("");
                m_bitBudget.UpdateMediaSize(selectedSize, mediaSize, IsDVDProject);
                return true;
            }
        }


        /******************************************************************
		 * Function: 	SetStylePreview
		 * Description:	to update the menu style preview thumbnail
		 * Input: 		style index
		 * Output:	None
		 * Note:
		 ******************************************************************/
        protected void SetStylePreview(int styleIndex)
        {
            // Update bitmap
            Bitmap bm = this["styls.preview.thumb"] as Bitmap;
            if (bm != null)
            {
                // The thumbnail is requested at the bitmap's original width and height.
                bm.Texture = theBurner.GetStyleThumb(styleIndex, (ushort)(bm.OriginalRect.Width), (ushort)(bm.OriginalRect.Height));
            }
        }


        /******************************************************************
		 * Function: 	UpdateTimeBitBudget
		 * Description:	update selection duration / available duration information
		 *                      on the progress bar (for music dvd / audio dvd)
		 * Input: 		None
		 * Output:	whether the selection fits on the disc
		 * Note:
		 ******************************************************************/
        protected bool UpdateTimeBitBudget()
        {
            if (m_bitBudget == null)
            {
                return false;
            }

            double selectedSize = GetSelectedTimeSize();
            // Both values are durations, and the text below treats them as seconds.
            double mediaSize = theBurner.MediaTimeCapacity;

            if (selectedSize > mediaSize && mediaSize > 0)
            {
                if (theBurner.HasCheckedForErase)
                {
                    ShowOversizeError();
                }

                string strMinuteFormat = ResourceManager.theResourceManager.GetString(Assembly, "minutes.format");
                string strTimeFormat = ResourceManager.theResourceManager.GetString(Assembly, "min.time.bit.budget");
                if (strTimeFormat != null)
                {
                    // Over capacity, the remaining time reads as "0" minutes.
                    strTimeFormat = string.Format(strTimeFormat, "0");
                }

                // Convert.ToUInt64 rounds to the nearest whole number with halves going to even,
                // so 90.5 becomes 90.
                m_bitBudget.UpdateMediaSize(Convert.ToUInt64(mediaSize), Convert.ToUInt64(mediaSize), false);  //not use projectsize param in bitbudget at all
                m_bitBudget.SetText(strTimeFormat);
                return false;
            }
            else
            {
                // Remaining time, never below 0.
                double remind = mediaSize > selectedSize ? mediaSize - selectedSize : 0;
                string strFormat, strTimeFormat;
                // More than a minute, or nothing left, is shown in minutes: 150 s gives 2.5 in the
                // minutes format. 45 s stays in seconds.
                if (remind > 60 || remind <= 0)
                {
                    strFormat = ResourceManager.theResourceManager.GetString(Assembly, "minutes.format");
                    strTimeFormat = ResourceManager.theResourceManager.GetString(Assembly, "min.time.bit.budget");
                    remind = remind / 60;
                }
                else
                {
                    strFormat = ResourceManager.theResourceManager.GetString(Assembly, "seconds.format");
                    strTimeFormat = ResourceManager.theResourceManager.GetString(Assembly, "sec.time.bit.budget");
                }

                if (strTimeFormat != null)
                {
                    strTimeFormat = string.Format(strTimeFormat, remind.ToString(strFormat));
                }

                m_bitBudget.SetText(strTimeFormat);
                m_bitBudget.UpdateMediaSize(Convert.ToUInt64(selectedSize), Convert.ToUInt64(mediaSize), false);    //not use projectsize param in bitbudget at all
                return true;
            }
        }


        /******************************************************************
		 * Function: 	UpdateRequiredBitBudget
		 * Description:	update required file selection size / disc capacity information
		 *                      on the progress bar
		 * Input: 		None
		 * Output:	whether the selection fits on the disc
		 * Note:
		 ******************************************************************/
        protected bool UpdateRequiredBitBudget()
        {
            if (m_bitBudget == null)
            {
                return false;
            }

            UInt64 selectedSize = GetSelectedSize();
            UInt64 mediaSize = theBurner.MediaSize;

            if (selectedSize > mediaSize && mediaSize > 0)
            {
                if (theBurner.HasCheckedForErase)
                {
                    ShowOversizeError();
                }

                m_bitBudget.SetText(null);
                // Unlike UpdateBitBudget, the oversized bar shows the real selected size against
                // the capacity.
                m_bitBudget.UpdateMediaSize(selectedSize, mediaSize, IsDVDProject);
                return false;
            }
            else
            {
                // A blank text is set before UpdateMediaSize and then replaced by the size
                // formatted into "pictures.bit.budget". If that resource is missing, null is
                // passed.
                m_bitBudget.SetText(" ");
                m_bitBudget.UpdateMediaSize(selectedSize, mediaSize, IsDVDProject);

                string sizeText = m_bitBudget.GetSizeText(selectedSize);
                string text = ResourceManager.theResourceManager.GetString(Assembly, "pictures.bit.budget");
                if (text != null)
                {
                    text = String.Format(text, sizeText);
                }
                m_bitBudget.SetText(text);
                return true;
            }
        }


        /******************************************************************
		 * Function: 	ShowOversizeError
		 * Description:	called when the file selection size exceed disc capacity
		 * Input: 		None
		 * Output:	None
		 * Note:
		 ******************************************************************/
        void ShowOversizeError()
        {
            string error = ResourceManager.theResourceManager.GetString(Assembly, "error.over");
            // No caption is given, so only the "error.over" text is shown.
            MessageBox.Show(error, null, MessageBox.DMXMessageBoxButtons.ButtonOK);
        }


        /******************************************************************
		 * Function: 	GetSelectedTimeSize
		 * Description:	to calculate file selection audio duration
		 * Input: 		None
		 * Output:	selected duration
		 * Note:
		 ******************************************************************/
        double GetSelectedTimeSize()
        {
            if (theBurner != null)
            {
                // The value is also kept in SelectedTimeSize for derived pages.
                SelectedTimeSize = theBurner.EstimatedTimeSize;
            }
            else
            {
                SelectedTimeSize = 0;
            }
            return SelectedTimeSize;
        }


        /******************************************************************
		 * Function: 	RecoverChildRes
		 * Description:	Inherit from UIObject. called when device is reset
		 * Input: 		None
		 * Output:	None
		 * Note:
		 ******************************************************************/
        public override void RecoverChildRes(UIObject child)
        {
            // The preview is redrawn after a device reset because its texture comes from
            // GetStyleThumb. The child argument is not used, and the page must have a
            // "styles.combobox" child.
            ComboBox m_cbStyle = m_children["styles.combobox"] as ComboBox;
            int theIndex = m_cbStyle.SelectedIndex;
            SetStylePreview(theIndex);
        }


        protected override void ReleaseUIResource()
        {
            // Base resources are released first, then the bit budget's.
            base.ReleaseUIResource();
            if (m_bitBudget != null)
            {
                m_bitBudget.Release();
            }
        }
    }
}
