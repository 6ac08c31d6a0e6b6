/*
 * Base pane for stepping through a list of files one at a time, showing each file's name and
 * thumbnail and offering rename, delete, previous, next and done buttons. Setting ModifyList or
 * calling RefreshModifyList sorts the paths into sortedList and selects one through
 * ShowingFileIndex. The ShowingFileIndex setter updates the name text, the enabled state of the
 * navigation and edit buttons, and the thumbnail. Loaded wires the buttons to handlers that call
 * virtual methods, so subclasses supply renaming, list removal and going back. DeleteFile can ask
 * for confirmation and remembers a "don't ask again" choice in the current user's registry.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;

namespace CommonUIManaged.UIObjects
{
	// this pane is used to be common class of ModifyPhotoPane ModifyVideoPane and MoveMusicPane
	public class ModifyAssertPane:Pane
	{
		/// <summary>
		/// modifyList holds the paths as supplied, and sortedList holds a sorted copy rebuilt by
		/// SortModfiyList. The shown index refers to sortedList.
		/// </summary>
		protected StringCollection modifyList;
		protected StringCollection sortedList;
		protected string mFullPath = null;
		protected int m_nShowingIndex = 0;
		/// <summary>
		/// True when the shown file is read-only; it is set through ModifyButtonState.
		/// </summary>
		protected bool m_nReadOnly = false;
		/// <summary>
		/// Subkey under the current user's registry hive that holds the DeletePrompt value.
		/// </summary>
		protected string RegistryPath = null;

		public ModifyAssertPane(UIObject parent, XmlNode node, int iAssembly) : 
				base(parent, node, iAssembly )
		{
			modifyList = new StringCollection();
			sortedList = new StringCollection();
		}

		protected StringCollection ModifyList
		{
			set
			{
				modifyList = value;
				RefreshModifyList(null);
			}
		}
		
		protected string PictureName
		{
			set
			{
				mFullPath = value;
				// Shows only the part after the last backslash, e.g. dir\a.jpg shows a.jpg. With
				// no backslash, LastIndexOf gives -1 and the whole string is kept.
				int i = mFullPath.LastIndexOf("\\");
				string annot = mFullPath.Substring(i+1);
				Text thumbName = this["thumb.name"] as Text;
				if ( thumbName != null )
				{
					thumbName.Name = annot;
				}
			}
		}

		protected bool PreviousButtonState
		{
			set
			{
				Button previousButton = this["previous.file"] as Button;
				if ( previousButton != null )
				{
					previousButton.Enabled = value;
				}
			}
		}

		protected bool NextButtonState
		{
			set
			{
				Button nextButton = this["next.file"] as Button;
				if ( nextButton != null )
				{
					nextButton.Enabled = value;
				}
			}
		}

		protected bool ModifyButtonState
		{
			set
			{   
				// Enabled edit buttons mean the file is writable, so the read-only flag is the
				// inverse.
				m_nReadOnly = !value;
				Button ccwButton = this["rotate.left.button"] as Button;
				if ( ccwButton != null )
				{
					ccwButton.Enabled = value;
				}

				Button cwButton = this["rotate.right.button"] as Button;
				if ( cwButton != null )
				{
					cwButton.Enabled = value;
				}

				Button renameFile = this["rename.file"] as Button;
				if ( renameFile != null )
				{
					renameFile.Enabled = value;
				}

				Button deleteFile = this["delete.file"] as Button;
				if ( deleteFile != null )
				{
					deleteFile.Enabled = value;
				}
			}
		}

		protected int ShowingFileIndex
		{
			get
			{
				return m_nShowingIndex;
			}
			set
			{
				// -1 (name not found, or a step before the first file) and Count (a step past the
				// last) are ignored, so the current file stays shown.
				if ( value == -1 || value == sortedList.Count)
				{
					return;
				}
				
				m_nShowingIndex = value;
				PictureName = sortedList[m_nShowingIndex];
				FileInfo fi= new FileInfo(mFullPath);

				// The edit buttons follow the file's read-only attribute as read from disk.
				ModifyButtonState = NotReadOnly(fi.Attributes);
				PreviousButtonState = (m_nShowingIndex>0);
				NextButtonState = (m_nShowingIndex<modifyList.Count-1);
				ShowThumb();
			}
		}

		public override void Loaded()
		{
			base.Loaded ();
			RegisterButton();
		}

		protected virtual void RemoveModifyList(string mFullPath)
		{

		}

		protected void SortModfiyList()
		{
			string[] sortstring = new string[modifyList.Count];
			modifyList.CopyTo(sortstring, 0);
			Array.Sort(sortstring);
			sortedList.Clear();
			sortedList.AddRange(sortstring);
		}

		protected void RefreshModifyList(string name)
		{
			// An empty list leaves the pane through Back.
			if (modifyList.Count == 0)
			{
				Back();
				return;
			}
			if (name == null)
			{
				// With no name given, the last path in the unsorted list is selected after
				// sorting.
				name = modifyList[modifyList.Count-1];
			}
			SortModfiyList();
			ShowingFileIndex = sortedList.IndexOf(name);
		}

		protected virtual void RegisterButton()
		{
			Button button = this["rename.file"] as Button;
			if (button != null)
			{
				button.Click +=new EventHandler(OnRenameFile);
			}

			button = this["delete.file"] as Button;
			if (button != null)
			{
				button.Click +=new EventHandler(OnDeleteFile);
			}

			button = this["previous.file"] as Button;
			if (button != null)
			{
				button.Click +=new EventHandler(OnPreviousFile);
			}

			button = this["next.file"] as Button;
			if (button != null)
			{
				button.Click +=new EventHandler(OnNextFile);
			}

			button = this["done.edit.button"] as Button;
			if (button != null)
			{
				button.Click +=new EventHandler(OnBack);
			}
		}

		protected virtual void ShowThumb()
		{
			GenericThumb thumbRenderer = new GenericThumb();
			Bitmap bitmap = this["thumb"] as Bitmap;
			thumbRenderer.Path = mFullPath;
			thumbRenderer.event_complete += new EventHandler(OnComplete);
			thumbRenderer.Render(bitmap);
		}
		
		#region event handler
		private void OnComplete(object sender, EventArgs e)
		{
			RenderThumbArgments args = e as RenderThumbArgments;
			DirectUITexture texture = new DirectUITexture(args.Path, args.Image);
			args.Surface.Texture = texture;
		}

		protected bool NotReadOnly(System.IO.FileAttributes fileAttr)
		{
			// If ReadOnly is set, ReadOnly minus the masked value is 0 and false is returned;
			// otherwise the difference is nonzero and true is returned.
			System.IO.FileAttributes readOnlyMask = System.IO.FileAttributes.ReadOnly;
			int cmpRst;
			bool retVal;
			readOnlyMask = readOnlyMask & fileAttr;
			cmpRst = (int)System.IO.FileAttributes.ReadOnly;
			cmpRst = cmpRst - (int)readOnlyMask;
			if (cmpRst == 0)
			{
				retVal = false;
			}
			else 
			{
				retVal = true;
			}
			return retVal;
		}
		
		protected void OnRenameFile(object o, EventArgs e)
		{
			RenameFile();
		}

		protected void OnDeleteFile(object o, EventArgs e)
		{
			DeleteFile();
		}

		protected void OnPreviousFile(object o, EventArgs e)
		{
			PreviousFile();
		}

		protected void OnNextFile(object o, EventArgs e)
		{
			NextFile();
		}

		protected void OnBack(object o, EventArgs e)
		{
			Back();
		}

		protected void OnKeyRenameFile(object o, KeyEventArgs e)
		{
			RenameFile();
		}

		protected void OnKeyDeleteFile(object o, KeyEventArgs e)
		{
			DeleteFile();
		}

		protected void OnKeyPreviousFile(object o, KeyEventArgs e)
		{
			PreviousFile();
		}

		protected void OnKeyNextFile(object o, KeyEventArgs e)
		{
			NextFile();
		}

		protected void OnKeyBack(object o, KeyEventArgs e)
		{
			Back();
		}

		protected virtual void RenameFile()
		{
		}

		protected virtual void DeleteFile()
		{
			try
			{
				bool bDisplayDeleteConfirmation = true;
				// CreateSubKey opens the subkey or creates it if absent.
				Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(RegistryPath);
				if( rk != null )
				{
					// if deleteprompt = 0, we don't need display the delete confirmation message box
					string promptKeyValue = rk.GetValue("DeletePrompt") as string;
					// Only the string "0" turns the prompt off; a missing value or any other value
					// keeps it.
					if (promptKeyValue != null && promptKeyValue.CompareTo("0") == 0)
						bDisplayDeleteConfirmation = false;
				}

				if (bDisplayDeleteConfirmation == true)
				{	
					// ask the user if he'd really like to delete...
					string nosaveText = ResourceManager.theResourceManager.GetString(Assembly, "delete.file.text");
					string nosaveCap = ResourceManager.theResourceManager.GetString(Assembly, "delete.file.caption");
					string yesOK = ResourceManager.theResourceManager.GetString(Assembly, "delete.yes");
					string yesNotAgain = ResourceManager.theResourceManager.GetString(Assembly, "delete.yes.notagain");
					string noBtn = ResourceManager.theResourceManager.GetString(Assembly, "delete.no");
					// Three choices: OK deletes, Yes deletes and stops future prompts, No cancels.
					MessageBox mb=new MessageBox(nosaveText, nosaveCap, MessageBox.DMXMessageBoxButtons.OKYesNo, null,0);
					mb.SetButtonText(MessageBox.DMXMessageBoxButtons.OK, yesOK);
					mb.SetButtonText(MessageBox.DMXMessageBoxButtons.Yes, yesNotAgain);
					mb.SetButtonText(MessageBox.DMXMessageBoxButtons.No, noBtn);
					DialogResult dr = mb.Show();
					
					if( DialogResult.No == dr )
						return;
        
					// Yes stores DeletePrompt as "0", so later deletes skip the question.
					if (DialogResult.Yes == dr && rk != null)
						rk.SetValue("DeletePrompt", "0");
				}
				FileInfo fi = new FileInfo(mFullPath);
				fi.Delete();
				// Subclasses remove the deleted path from their list here; the base does nothing.
				RemoveModifyList(mFullPath);
			}
			catch
			{
				// Any failure while reading the registry, prompting or deleting ends here with one
				// generic message.
				string deleteText = ResourceManager.theResourceManager.GetString(Assembly, "exception.no.delete");
				MessageBox.Show(deleteText, null, MessageBox.DMXMessageBoxButtons.OK,0);
			}
		}
		
		protected virtual void PreviousFile()
		{
			// Steps outside the list are dropped by the ShowingFileIndex setter.
			ShowingFileIndex = ShowingFileIndex - 1;
		}

		protected virtual void NextFile()
		{
			ShowingFileIndex = ShowingFileIndex + 1;
		}

		protected virtual void Back()
		{
		}

		protected virtual bool CommitModify()
		{
			return true;
		}
		#endregion
	}
}
