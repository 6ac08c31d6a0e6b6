/*
 * Wraps a file browser child and a path edit child into one pane, and forwards its own API and
 * arrow-key navigation to them. The children are looked up by name in m_children on every call:
 * "edit.current" shows the path and "test.filebrowser" is the browser itself. Setting the path
 * updates the edit's Name, so the shown text follows the stored path, while SetCurrentPath also
 * pushes the path into the browser. Most forwarding methods do nothing when the browser child is
 * absent, and the extension query returns "*.*" in that case.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using Microsoft.DirectX.Direct3D;

using CommonUIManaged.Engine;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Summary description for PaneFileBrowser.
	/// </summary>
	public class FileBrowserPane : UIObject
	{
		/// <summary>
		/// Backing field for CurrentPath; writing it directly skips the update of the path edit.
		/// </summary>
		public string m_CurrentPath;
		public string CurrentPath
		{
			get
			{
				return m_CurrentPath;
			}
			// Copies the new path into the edit child's Name, which is the text it shows. The
			// browser is not told, so use SetCurrentPath to move both.
			set
			{
				m_CurrentPath = value;
				Edit objectPath = m_children["edit.current"] as Edit;
				if ( objectPath != null) {
					objectPath.Name = m_CurrentPath;
				}
			}
		}

		/// <summary>
		/// Updates the stored path and the edit through CurrentPath, then sets the same path on the
		/// browser child.
		/// </summary>
		public void SetCurrentPath (string currentpath)
		{
			this.CurrentPath = currentpath;
			FileBrowser objectBrowser = m_children["test.filebrowser"] as FileBrowser;
			if ( objectBrowser != null ) {
				objectBrowser.CurrentPath = currentpath;
			}
		}

		/// <summary>
		/// The Need* properties and GetOrder pass straight through to the browser child without a
		/// null check, so they require that child to be present.
		/// </summary>
		public bool NeedFolder
		{
			get 
			{
				FileBrowser browser = m_children["test.filebrowser"] as FileBrowser;
				return browser.NeedFolder;
			}
			set
			{
				FileBrowser browser = m_children["test.filebrowser"] as FileBrowser;
				browser.NeedFolder = value;
			}
		}

		public bool NeedFile
		{
			get 
			{
				FileBrowser browser = m_children["test.filebrowser"] as FileBrowser;
				return browser.NeedFile;
			}
			set
			{
				FileBrowser browser = m_children["test.filebrowser"] as FileBrowser;
				browser.NeedFile = value;
			}
		}

		public bool NeedUpWard
		{
			get
			{
				FileBrowser browser = m_children["test.filebrowser"] as FileBrowser;
				return browser.NeedUpWard;
			}
			set
			{
				FileBrowser browser = m_children["test.filebrowser"] as FileBrowser;
				browser.NeedUpWard = value;
			}
		}

		public void Refresh ()
		{
			FileBrowser browser = m_children["test.filebrowser"] as FileBrowser;
			if ( browser != null ) {
				browser.Refresh();
			}
		}

		public void Redraw ()
		{
			FileBrowser browser = m_children["test.filebrowser"] as FileBrowser;
			if ( browser != null ) {
				browser.Redraw();
			}
		}

		/// <summary>
		/// Returns the browser's extension list, or "*.*" when there is no browser child.
		/// </summary>
		public string GetSupportExt ()
		{
			FileBrowser browser = m_children["test.filebrowser"] as FileBrowser;
			if ( browser != null ) {
				return browser.GetSupportExt();
			}
			return "*.*";
		}

		public void AddSupportedExt (string extension,int numb)
		{
			FileBrowser browser = m_children["test.filebrowser"] as FileBrowser;
			if ( browser != null ) {
				browser.AddSupportedExt(extension, numb);
			}
		}

		public void DeleteSupportExt (string extension, int numb)
		{
			FileBrowser browser = m_children["test.filebrowser"] as FileBrowser;
			if ( browser != null ) {
				browser.DeleteSupportExt(extension, numb);
			}
		}

		public void RemoveSupportExt ()
		{
			FileBrowser browser = m_children["test.filebrowser"] as FileBrowser;
			if ( browser != null ) {
				browser.RemoveSupportExt();
			}
		}

		public void SortAction ( FileBrowser.SortType type, bool b_Ascending)
		{
			FileBrowser browser = m_children["test.filebrowser"] as FileBrowser;
			if ( browser != null ) {
				browser.SortAction (type, b_Ascending);
			}
		}

		public bool GetOrder
		{
			get
			{
				FileBrowser browser = m_children["test.filebrowser"] as FileBrowser;
				return browser.GetOrder;
			}
		}

		/// <summary>
		/// Sets the style name used for this pane and signs up for mouse and navigation messages
		/// from the engine.
		/// </summary>
		public FileBrowserPane(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
			m_szStyle = "FileBrowser";
			RegisterForMouseMessages();
			RegisterForNavigationMessages();
		}

		/// <summary>
		/// Disables the path edit so the path can be seen but not typed into, then lets the base
		/// class finish loading.
		/// </summary>
		public override void Loaded()
		{
			Edit objectPath = m_children["edit.current"] as Edit;
			if ( objectPath != null ) {
				objectPath.Enabled = false;
			}
			base.Loaded();
		}

		/// <summary>
		/// Event-handler-shaped entry point that forwards to OnMouseEnter.
		/// </summary>
		public void Mouse_Enter (object sender, EventArgs e)
		{
			this.OnMouseEnter (sender, e );
		}
		/// <summary>
		/// Each arrow handler first gives focus to the browser child and then lets it handle the
		/// key; without a browser child the key is ignored.
		/// </summary>
		public override void OnRightArrow(object sender, KeyEventArgs e)
		{
			FileBrowser browser = m_children ["test.filebrowser"] as FileBrowser;
			if ( browser != null ) 
			{
				browser.SetFocus();
				browser.OnRightArrow (sender, e );
			}
		}

		public override void OnLeftArrow (object sender, KeyEventArgs e)
		{
			FileBrowser browser = m_children ["test.filebrowser"] as FileBrowser;
			if ( browser != null ) 
			{
				browser.SetFocus();
				browser.OnLeftArrow (sender, e );
			}
		}

		public override void OnUpArrow (object sender, KeyEventArgs e)
		{
			FileBrowser browser = m_children ["test.filebrowser"] as FileBrowser;
			if ( browser != null ) 
			{
				browser.SetFocus();
				browser.OnUpArrow (sender, e );
			}
		}

		public override void OnDownArrow (object sender, KeyEventArgs e)
		{
			FileBrowser browser = m_children ["test.filebrowser"] as FileBrowser;
			if ( browser != null ) 
			{
				browser.SetFocus();
				browser.OnDownArrow (sender, e );
			}
		}
	}
}
