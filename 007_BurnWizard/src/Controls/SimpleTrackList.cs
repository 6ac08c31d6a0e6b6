using System;
using System.IO;
using System.Collections;
using System.Collections.Specialized;
using System.Xml;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;

namespace BurnWizard.Controls
{
	#region SimpleTrackList Class
	/// <summary>
	/// SimpleTrackList creates a simple track list display. The order of the track is the order of the input track list.
	/// </summary>
	public class SimpleTrackList : ListBoxWS
	{
		public SimpleTrackList(UIObject parent, XmlNode node,int iAssembly)
            : base(parent, node, iAssembly)
		{}

		public void CreateTrackList(CDCollection tracklist)
		{
			// Clearing first means a null or empty list leaves the display empty.
			Clear();
			if (tracklist == null || tracklist.Count <=0)
				return;

			for (int i=0; i<tracklist.Count; i++)
			{
				MediaTrack track = tracklist[i];
				ThumbButton b = CreateChild("track.button") as ThumbButton;
				b.FileInfo = new System.IO.FileInfo(track.FileName);
				b.Name = track.Title;
				// Every track starts selected, keyed by its absolute path; lookups in the other
				// methods use FullName too.
				selectstring.Add(b.FileInfo.FullName);
				SetItemSelectState(b);
			}
			CreateScrbar("List.scrollbar");
		}


		/// <summary>
		/// Gets the total size of files selected.
		/// </summary>
		/// <returns>returns the total size.</returns>
		public long GetSelectedFilesSize()
		{
			// Sums FileInfo.Length over the first GetSelectedCount() entries of SelectItemlist;
			// this throws if a file no longer exists.
			long totalsize=0;
			int selected=GetSelectedCount();
			for (int i=0;i<selected;i++)
			{
				ThumbButton temp = SelectItemlist[i] as ThumbButton;
				if (temp!=null)
					totalsize+=temp.FileInfo.Length;
			}
			return totalsize;
		}

		/// <summary>
		/// Sets only the items in the given list be shown as selected.
		/// </summary>
		/// <param name="list">The list contains the item need to be selected.</param>
		public void SetSelectItems(StringCollection list)
		{
			// A null list leaves the selection unchanged.
			if (list == null)
				return;

			// This only deselects; items in the list that are currently unselected stay
			// unselected.
			foreach (DictionaryEntry de in this.m_children)
			{
				ThumbButton b = de.Value as ThumbButton;
				if (b != null && !list.Contains(b.FileInfo.FullName))
				{
					selectstring.Remove(b.FileInfo.FullName);
					SelectItemlist.Remove(b);
					b.Selected = false;
				}
			}
		}

		/// <summary>
		/// SelectAll all of the items in the list.
		/// </summary>
		public void SelectAll()
		{
			foreach (DictionaryEntry de in this.m_children)
			{
				ThumbButton b = de.Value as ThumbButton;
				// Already selected items are skipped, so selectstring and SelectItemlist get no
				// duplicates.
				if (b != null && !selectstring.Contains(b.FileInfo.FullName))
				{
					selectstring.Add(b.FileInfo.FullName);
					SelectItemlist.Add(b);
					b.Selected = true;
				}
			}
		}

		public void DeselectAll()
		{
			foreach (DictionaryEntry de in this.m_children)
			{
				ThumbButton b = de.Value as ThumbButton;
				if (b != null && selectstring.Contains(b.FileInfo.FullName))
				{
					selectstring.Remove(b.FileInfo.FullName);
					SelectItemlist.Remove(b);
					b.Selected = false;
				}
			}
		}	
	}



	#endregion
}
