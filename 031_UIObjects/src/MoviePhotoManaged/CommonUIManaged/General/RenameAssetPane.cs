/*
 * A pane that renames a file. Init splits the path into directory, base name and extension and
 * fills the current-name and new-name boxes. OK moves the file within the same directory, using
 * the edited base name and the original extension. OK and Cancel both raise NameChanged and return
 * to the previous pane, so listeners read NewFullPath for the result, which equals the old path
 * after a cancel.
 */
using System;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;

namespace CommonUIManaged.UIObjects
{
	public class RenameAssetPane : PaneWithTips
	{
		public EventHandler NameChanged;

		/// <summary>
		/// Base name used by NewFullPath. It changes only when a rename is attempted and is reset
		/// on cancel or error.
		/// </summary>
		private string mNewNameText;
		
		protected string mFullPath;        //the path of orginal asset
		protected string mDirectory;		//the directory of orginal asset
		protected string mExt;				// the extend name of orginal asset

		protected Edit  mCurrentName;		// show the current name
		protected Edit  mNewName;			//set the new asset name
		protected UpDownButton mUpDownButton;
		protected Bitmap mRemoteControl = null;

		public RenameAssetPane(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}
		
		#region General functon
		public override void Loaded()
		{
			base.Loaded ();

			Button okBtn = this["ok.button"] as Button;
			okBtn.Click += new EventHandler(OnOK);
			
			Button cancelBtn = this["cancel.button"] as Button;
			cancelBtn.Click += new EventHandler(OnCancel);

			mRemoteControl = this["remote.control"] as Bitmap;
			mRemoteControl.Visible = false;

			mCurrentName = this["current.name"] as Edit;
			mCurrentName.Enabled = false;
			mNewName = this["new.name"] as Edit;
			// Limits the new name to 260 characters.
			mNewName.MaxChar = 260;

			base.Loaded ();
		}

		public void Init(string fullPath) 
		{ 
			mFullPath = fullPath;
			mDirectory = FilePathUtil.ExtractDirectory(mFullPath);
			mExt = FilePathUtil.ExtractExtension(mFullPath);
			mCurrentName.Name = FilePathUtil.ExtractBaseName(mFullPath);
			mNewNameText = mCurrentName.Name;
			mNewName.Name = mCurrentName.Name;
			try
			{
				// A failed thumbnail is treated as a missing file: the user is told and the pane
				// closes.
				ShowThumb();
			}
			catch
			{
				NoFileExist(mFullPath);
				D3DApp.theApp.ShowPreviousPane();
			}
		}
		#endregion
		#region event handler
		protected void OnOK(object o, EventArgs e)
		{
			try
			{
				// Only leading whitespace is removed; trailing spaces stay in the name.
				string newName = mNewName.Name.TrimStart();

				// An all-blank name is refused, and the box is reset to the current name with the
				// caret at its end.
				if ( newName == "" )
				{
					string nosaveText = ResourceManager.theResourceManager.GetString(Assembly, "rename.invalid.name.text");
					string nosaveCap = ResourceManager.theResourceManager.GetString(Assembly, "rename.invalid.name.caption");
					MessageBox.Show(nosaveText, nosaveCap, MessageBox.DMXMessageBoxButtons.OK,0);

					mNewName.CurChar = mCurrentName.Name.Length;
					mNewName.Name = mCurrentName.Name;
					return;
				}
				
				// An unchanged name skips the move but still raises NameChanged and closes the
				// pane.
				if (false == newName.Equals(mCurrentName.Name))
				{
					// Set before MoveTo because NewFullPath reads it to build the target.
					this.mNewNameText = newName;
					FileInfo fi = new FileInfo(this.mFullPath);
					fi.MoveTo(NewFullPath);
				}
				if ( NameChanged != null )
				{
					NameChanged(this, null);
				}
				D3DApp.theApp.ShowPreviousPane();
			}
			catch (FileNotFoundException)
			{
				NoFileExist(mFullPath);
				D3DApp.theApp.ShowPreviousPane();
			}
			catch (Exception e1) when (e1 is IOException || e1 is ArgumentException || e1 is NotSupportedException || e1 is UnauthorizedAccessException)
			{
				// Path and permission errors keep the pane open and restore the old name for
				// NewFullPath; other exception types are not caught here.
				ErrorMessageBox.ShowError(e1);
				mNewNameText = mCurrentName.Name;
				return;
			}
		}

		protected void NoFileExist(string path)
		{
			string message = string.Format(ResourceManager.theResourceManager.GetString(0, "title.no.file.exist"), path);
			MessageBox.Show(message, null, MessageBox.DMXMessageBoxButtons.OK,0);
		}

		protected void OnCancel(object o, EventArgs e)
		{
			// Resetting the name makes NewFullPath equal the original path for listeners.
			mNewNameText = mCurrentName.Name;

			if ( NameChanged != null )
			{
				NameChanged(this, null);
			}
			D3DApp.theApp.ShowPreviousPane();
		}
		
		protected virtual void ShowThumb()
		{
			GenericThumb thumbRenderer = new GenericThumb();
			Bitmap bitmap = this["thumb"] as Bitmap;
			thumbRenderer.Path = mFullPath;
			thumbRenderer.event_complete += new EventHandler(OnComplete);
			thumbRenderer.Render(bitmap);
		}
		
		private void OnComplete(object sender, EventArgs e)
		{
			RenderThumbArgments args = e as RenderThumbArgments;
			DirectUITexture texture = new DirectUITexture(args.Path, args.Image);
			args.Surface.Texture = texture;
		}

		private void OnShowRemoteControl(object sender, EventArgs e)
		{
			mRemoteControl.Visible = true;
		}

		private void OnHideRemoteControl(object sender, EventArgs e)
		{
			mRemoteControl.Visible = false;
		}
		#endregion
		public string NewFullPath 
		{ 
			get
			{
				// Rebuilt on every read from the stored directory, the current mNewNameText and
				// the original extension, so a rename never changes the extension.
				return mDirectory + Path.DirectorySeparatorChar + mNewNameText + mExt;
			}
		}
	}
}
