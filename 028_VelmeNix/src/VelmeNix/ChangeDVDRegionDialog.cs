/*
 * Provides a modal dialog that reads a DVD drive's region state through the DVDDriveControlLib COM
 * class and lets the user choose a new region. Init must be called before the dialog is shown. It
 * sets the localized texts, cuts the path down to its root and queries the drive. The query fills
 * the combo box with allowed regions, shows the current region and the remaining reset count, and
 * locks the controls when no resets remain. OK writes the chosen region and closes with OK or
 * Abort; Cancel closes with Cancel.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;

using CommonUIManaged.Utility;
using ComboBox = System.Windows.Forms.ComboBox;
using Font = System.Drawing.Font;

#pragma warning disable 108
namespace VelmeNix.Controls
{
	/// <summary>
	/// Dialog for changing the region code of a DVD drive.
	/// </summary>
	public class ChangeDVDRegionDialog : System.Windows.Forms.Form, IModalForm
	{
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// True disables both the OK button and the combo box; the null checks let it run before
		/// the controls exist.
		/// </summary>
		private bool RegionLock
		{
			set
			{
				if ( button1 != null )
				{
					button1.Enabled = !value;
				}
				if (comboBox1 != null)
				{
					comboBox1.Enabled = !value;
				}
			}
		}
		private string m_path = null;
		/// <summary>
		/// Holds region numbers in the same order as the combo box items, so combo index i maps to
		/// the region at position i.
		/// </summary>
		private ArrayList m_nValidRegionArray = null;
		/// <summary>
		/// Stays 0 when the drive could not be read; InitDVDRegion then shows the region as not
		/// available.
		/// </summary>
		private uint currentDriveRegion = 0;
		private System.ComponentModel.Container components = null;

		public ChangeDVDRegionDialog()
		{
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			m_nValidRegionArray =  new ArrayList();

		}

		public void Init(string path)
		{
			label1.Text = ResourceManager.theResourceManager.GetString(0,"region.dvd.code.text");
			button1.Text = ResourceManager.theResourceManager.GetString(0, "button.ok");
			button2.Text = ResourceManager.theResourceManager.GetString(0, "button.cancel");

			m_path = path;
			//get it's root path
			int endIndex = path.IndexOf("\\");
			if(-1 != endIndex)
			{
				m_path = m_path.Substring(0, endIndex);
			}
			InitDVDRegion();
		}

		private void LoadValidDiscRegion(uint discRegionCode)
		{
			m_nValidRegionArray.Clear();
			if ( comboBox1 != null )
			{
				// a set bit marks a region the drive may not be switched to
				if ( ( discRegionCode & 0x000000001 ) == 0x00000000)
				{
					m_nValidRegionArray.Add(1);
				}
				if ( ( discRegionCode & 0x000000002 ) == 0x00000000 )
				{
					m_nValidRegionArray.Add(2);
				}
				if ( ( discRegionCode & 0x000000004 ) == 0x00000000)
				{
					m_nValidRegionArray.Add(3);
				}
				if ( ( discRegionCode & 0x000000008 ) == 0x00000000)
				{
					m_nValidRegionArray.Add(4);
				}
				if ( ( discRegionCode & 0x000000010 ) == 0x00000000)
				{
					m_nValidRegionArray.Add(5);
				}
				if ( ( discRegionCode & 0x000000020 ) == 0x00000000)
				{
					m_nValidRegionArray.Add(6);
				}
				// Bit 0x40 is not tested, so region 7 is never offered; bit 0x80 maps to region 8.
				// For example, a code of 0xFD has only bit 0x02 clear, so region 2 is the only
				// entry.
				if ( ( discRegionCode & 0x000000080 ) == 0x00000000)
				{
					m_nValidRegionArray.Add(8);
				}
			}

			string strResID = "region.{0}.title";
			for ( int index = 0; index < m_nValidRegionArray.Count; ++index )
			{
				// Region n is looked up as resource key "region.n.title", so region 3 uses
				// "region.3.title".
				string strTmpRes = string.Format( strResID, m_nValidRegionArray[index]);
				comboBox1.Items.Add( ResourceManager.theResourceManager.GetString( 0, strTmpRes) );
			}

			// The first allowed region is preselected; with none allowed, nothing is selected.
			if (m_nValidRegionArray.Count > 0)
			{
				comboBox1.SelectedIndex = 0;
			}
		}

		private void InitDVDRegion()
		{
			uint driveResetCount = 0;
			DVDDriveControlLib.DriveControlClass driveControl = null;
			// Failures to create the COM object or read the drive are swallowed. Afterwards the
			// current region stays 0 and the reset count stays 0, which locks the controls.
			try
			{
				driveControl = new DVDDriveControlLib.DriveControlClass();
				DVDDriveControlLib.DVDRegion region = driveControl.GetDVDDriveRegion(m_path);
				LoadValidDiscRegion( region.RegionData );
				driveResetCount = region.ResetCount;
				currentDriveRegion = (uint)region.SystemRegion;
			}
			catch (Exception )
			{
			}
			finally
			{
				// Released in finally so the COM object is freed whether or not the read
				// succeeded.
				if (driveControl != null)
				{
					Marshal.ReleaseComObject(driveControl);
				}
			}
			if (currentDriveRegion == 0  )
			{
				label3.Text = string.Format(ResourceManager.theResourceManager.GetString(0, "region.current.drive.code"), ResourceManager.theResourceManager.GetString(0, "region.not.avaliable"));
			}
			else
			{
				label3.Text = string.Format(ResourceManager.theResourceManager.GetString(0, "region.current.drive.code"), currentDriveRegion.ToString());
			}

			label2.Text = string.Format(ResourceManager.theResourceManager.GetString(0, "region.change.warning"),driveResetCount);
			// Locks the dialog when no resets remain, or when the count could not be read.
			RegionLock = ( driveResetCount == 0);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			//
			// comboBox1
			//
			this.comboBox1.Location = new System.Drawing.Point(40, 80);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.TabIndex = 4;
			this.comboBox1.Size = new System.Drawing.Size(264, 21);
			this.comboBox1.DropDown += new System.EventHandler(this.AdjustWidthComboBox_DropDown);
			//
			// label2
			//
			this.label2.Location = new System.Drawing.Point(40, 176);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(256, 64);
			this.label2.TabIndex = 3;
			//
			// label3
			//
			this.label3.Location = new System.Drawing.Point(40, 120);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(256, 32);
			this.label3.TabIndex = 2;
			//
			// button1
			//
			this.button1.Location = new System.Drawing.Point(64, 264);
			this.button1.Name = "button1";
			this.button1.TabIndex = 1;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			//
			// button2
			//
			this.button2.Location = new System.Drawing.Point(200, 264);
			this.button2.Name = "button2";
			this.button2.TabIndex = 0;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			//
			// label1
			//
			this.label1.Location = new System.Drawing.Point(40, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(248, 32);
			this.label1.TabIndex = 5;
			//
			// ChangeDVDRegionDialog
			//
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(346, 312);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.comboBox1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChangeDVDRegionDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = ResourceManager.theResourceManager.GetString(0, "region.change.caption");
			this.Load += new System.EventHandler(this.ChangeDVDRegionDialog_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void ChangeDVDRegionDialog_Load(object sender, System.EventArgs e)
		{

		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			// Maps the combo selection back to a region number through the parallel array.
			int regionCode  = (int)m_nValidRegionArray[this.comboBox1.SelectedIndex];
			DVDDriveControlLib.DriveControlClass driveControl = null;
			bool bSetDVDRegionSuccess = true;
			try
			{
				driveControl = new DVDDriveControlLib.DriveControlClass();
				driveControl.SetDVDDriveRegion(m_path, regionCode);
			}
			catch
			{
				// Any exception from creating the COM object or setting the region becomes
				// DialogResult.Abort instead of propagating.
				bSetDVDRegionSuccess = false;
			}
			finally
			{
				if (driveControl != null)
				{
					Marshal.ReleaseComObject(driveControl);
				}
			}
			if(bSetDVDRegionSuccess)
			{
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			}
			else
			{
				this.DialogResult = System.Windows.Forms.DialogResult.Abort;
			}
			this.Close();
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}

        /// <summary>
        /// Widens the drop-down to the widest item measured in the combo's font. The scroll bar
        /// width is added when the items exceed MaxDropDownItems, so 10 items with a limit of 8 add
        /// one scroll bar width.
        /// </summary>
        private void AdjustWidthComboBox_DropDown(object sender, System.EventArgs e)
        {
            ComboBox senderComboBox = (ComboBox)sender;
            if (senderComboBox.Items.Count < 1 )
            {
                return;
            }
            int width = 0;
            Graphics g = senderComboBox.CreateGraphics();
            Font font = senderComboBox.Font;
            
            int vertScrollBarWidth = (senderComboBox.Items.Count > senderComboBox.MaxDropDownItems) ? SystemInformation.VerticalScrollBarWidth : 0;
            int newWidth;
            foreach (string s in ((ComboBox)sender).Items)
            {
                newWidth = (int)g.MeasureString(s, font).Width + vertScrollBarWidth;
                if (width < newWidth)
                {
                    width = newWidth;
                }
            }
            senderComboBox.DropDownWidth = width;
        }

		#region IModalForm
		/// <summary>
		/// Returns null; the outcome is carried only by DialogResult.
		/// </summary>
		public string[] Result
		{
            get 
            {
                return null;
            }
		}

		/// <summary>
		/// Forwards the explicit interface call to Form.ShowDialog.
		/// </summary>
		System.Windows.Forms.DialogResult IModalForm.ShowDialog(System.Windows.Forms.IWin32Window owner)
		{
			return this.ShowDialog(owner);
		}

		#endregion
	}
}
#pragma warning restore 108
