using System;
using System.Collections;
using System.Drawing;

using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;

using System.Drawing.Imaging;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

using System.Windows.Forms;
using System.Xml;
namespace VelmeNix.Controls
{
	/// <summary>
	/// Summary description for SettingItemList.
	/// </summary>
	public class SettingItemList : ListBoxWS
	{
		private int      m_nStartIndex = 0;
		private int      m_nSeparate = 0;
		private bool      bCreateComplete = false;
		public SettingItemList(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
			XmlAttributeCollection attributes = node.Attributes;
			
			XmlNode n = null;
			n = attributes.GetNamedItem("separate");

			if(n != null)
			{
				m_nSeparate = Convert.ToInt32(n.Value);
			}
		}
		public event EventHandler PageChangeEvent;
		
		
		private int StartIndex
		{
			set
			{
				m_nStartIndex = value;
				if(PageChangeEvent != null)
					PageChangeEvent(this, new EventArgs());
			}
		}
		public int Separate
		{
			get
			{
				return m_nSeparate;
			}
		}
		public bool PageUpEnable
		{
			
			get
			{				
				return m_nStartIndex > 0;
			}
		}

		public bool PageDownEnable
		{
			get
			{
				return ( (m_nStartIndex + m_visibleButtons.Count) < Count );
			}
		}
		public bool PageButtonVisible
		{
			get
			{
				return m_visibleButtons.Count < Count;
			}
		}

		public override void Loaded()
		{
			base.Loaded ();

			base.SelectedIndexChanged += new EventHandler( this.OnSelectedItemChanged );
		}

		public void BeginCreate()
		{
			//reset the flag
			bCreateComplete = false;
		}

		public void EndCreate()
		{
			
			bCreateComplete = true;
			// The layout runs first so PageChangeEvent listeners see the current visible count.
			RefreshThumb();
			StartIndex = 0;
			//set the page selected index 
			
		}
		/// <summary>
		/// According to the select item , check the valid thumb item 
		/// that should be displayed 
		/// </summary>
		private void RefreshThumb()
		{
			
			if(ChildrenCount < 1)
				return ;
			
			m_visibleButtons.Clear();
			
			// The start item is aligned to the top edge by a uniform relative shift. Only items
			// lying wholly inside the list are shown.
			int OriginalY = this[m_nStartIndex].OriginalRect.Y;

			//to set the visible flag according to this display area.
			for(int i = 0 ; i < ChildrenCount ; i ++ )
			{
				UIObject CurrentObject = this[i];
				Rectangle CurRect = CurrentObject.OriginalRect;
				CurRect.Y += OriginalRect.Y - OriginalY;
				CurrentObject.OriginalRect = CurRect;
				if(OriginalRect.Contains(CurRect))
				{
					CurrentObject.Visible = true;
					m_visibleButtons.Add(CurrentObject.ID,CurrentObject);
				}
				else
					CurrentObject.Visible = false;
			}
		}
		public override void RenderChildren(Device device)
		{
			RenderClient(device);
			
			if(!bCreateComplete)
				return;
				
			RefreshThumb();
			foreach(DictionaryEntry entry in m_visibleButtons)
			{
				UIObject child = entry.Value as UIObject;
				if(child != null)
				{
					child.AcquireUIResource();

					child.RenderBackground(device);
					child.RenderClient(device);
					child.RenderChildren(device);
				}
			}
		}
		
		/// <summary>
		/// when mouse wheel , we make the list switch the current item
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void OnMouseWheel(object sender, MouseEventArgs e)
		{
			if(e.Delta < 0)
				SelectIndexDown();
			else if(e.Delta > 0)
				SelectIndexUp();
		}
		protected override void OnMouseMove(object sender, MouseEventArgs e)
		{
			// Hovering takes focus, which the wheel and arrow handlers require.
			base.OnMouseMove (sender, e);
			SetFocus();
		}
		
		/// <summary>
		/// this margin replace the focus function.
		/// 
		/// the default implementation should be replace to racing else 
		/// there might be a accident happened when there find a null pointer
		/// while the button find a list box could NOT be selected !!!
		/// 
		/// </summary>
		public override void SetFocus ()
		{
			base.SetFocus();
			
			
			// Focus goes to the selected item only if it is enabled. Otherwise the selection moves
			// to the next enabled item after it, or stays where it is when there is none.
			if( (m_selectedItem != null ) && m_selectedItem.Enabled )
			{
				m_selectedItem.SetFocus();
			}
			else
			{
				int anIndex = validNextIndex(SelectedIndex) ;
				SwapSelection(anIndex);
			}
		}
		/// <summary>
		/// PageUp Button Handler
		/// </summary>
		public void PageUp()
		{
			if(m_nStartIndex > 0)
			{
				// This targets the nearest enabled item above the last shown row and lays out
				// upward from it.
				int nNewSelect = validPrevIndex(m_nStartIndex + m_visibleButtons.Count -1) ;
				
				StartIndex = GetStartIndex(nNewSelect,true);
				
			}
		}
		
		/// <summary>
		/// PageDown Button Handler
		/// </summary>
		public void PageDown()
		{
			if( (m_nStartIndex + m_visibleButtons.Count) < Count )
			{
				// This targets the nearest enabled item past the last shown row, so its bottom
				// meets the list's bottom.
				int nNewSelect = validNextIndex(m_nStartIndex + m_visibleButtons.Count - 1) ;
				
				StartIndex = GetStartIndex(nNewSelect,false);
				
			}
		}
		/// <summary>
		/// select index uop
		/// </summary>
		private void SelectIndexUp()
		{
			if(!m_bFocus)
				return;

			int nKeySelection = validPrevIndex(SelectedIndex) ;
			if(this[nKeySelection].Visible)
			{
				SwapSelection(nKeySelection);
			}
			else
			{
				StartIndex = GetStartIndex(nKeySelection,true);
				RefreshThumb();
				SwapSelection(nKeySelection);
			}

		}
		/// <summary>
		/// select index down
		/// </summary>
		private void SelectIndexDown()
		{
			if(!m_bFocus)
				return;

			int nKeySelection = validNextIndex(SelectedIndex);
			if(this[nKeySelection].Visible)
			{

				SwapSelection(nKeySelection);
			}
			else
			{
				StartIndex = GetStartIndex(nKeySelection,false);
				RefreshThumb();
				SwapSelection(nKeySelection);
			}
		}

		/// <summary>
		/// Called when our event mapper receives KeyUp
		/// </summary>
		/// 
		public override void OnUpArrow(Object sender, KeyEventArgs e) 
		{
			string sz = m_szID + ": listbox OnDownArrow";
			SelectIndexUp();
		}
		/// <summary>
		/// Called when our event mapper receives KeyDown
		/// </summary>
		///
		public override void OnDownArrow(Object sender, KeyEventArgs e)
		{
			string sz = m_szID + ": listbox OnDownArrow";
			SelectIndexDown();
		}

		/// <summary>
		/// according to next to be focused one , see how to calculate the appropriate
		/// start index
		/// 
		/// smartly !!!
		/// </summary>
		/// <returns></returns>
		private int GetStartIndex(int currentIndex ,bool bPrevDirect)
		{
			int startIndex = 0;
			
			if(m_visibleButtons.Count == 0 )
				return startIndex ;
			
			//the move distance offset
			int nOffset = 0 ;
			

			if(bPrevDirect && this[currentIndex].OriginalRect.Top < OriginalRect.Top)
				return currentIndex;	// moving up onto a row above the view: it becomes the first row
			if(bPrevDirect)
			{
				nOffset = this[currentIndex].OriginalRect.Top - OriginalRect.Top;
				
			}
			else
			{
				// Going down, a window the list's size is shifted so its bottom meets the target's
				// bottom. Example: a list at Y 100 with height 300 and a target spanning 400 to
				// 450 gives an offset of -50 and a window from 150 to 450.
				nOffset = OriginalRect.Bottom - this[currentIndex].OriginalRect.Bottom;
			}

			Rectangle  r = new Rectangle(OriginalRect.X, OriginalRect.Y - nOffset, OriginalRect.Width, OriginalRect.Height);
			// The first item wholly inside the window becomes the start. Only items up to the
			// target are searched, and if none fits, the start is 0.
			for (int i= 0; i<= currentIndex; i++)
			{
				if (r.Contains( this[i].OriginalRect))
				{
					startIndex = i;
					break;
				}
			}
		
			return startIndex;
		}

		/// <summary>
		/// Automatically update the previous index ,smartly 
		/// while the item is disabled
		/// </summary>
		/// <param name="index">index eq Selectedindex</param>
		/// <returns></returns>
		private int validPrevIndex (int index )
		{
			int nPrevIndex = index;
			if(nPrevIndex == 0)
				return nPrevIndex;
		
			//if the selected item is disabled , swap the focus to the 
			//first enabled item ....
			for(int i = index - 1  ; i >= 0 ; i --)
			{
				if(this[i].Enabled)
				{
					nPrevIndex = i ;
					break;
				}
			}
			return nPrevIndex;
		}
		/// <summary>
		/// determine the next index to be swapped
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		private int validNextIndex(int index)
		{
			int nNextIndex = index;

			if(nNextIndex >= Count - 1)
				return nNextIndex;

			// This picks the nearest enabled item below. If there is none, the index is returned
			// unchanged.
			for(int i = index + 1 ; i < Count ; i ++)
			{
				if(this[i].Enabled)
				{
					nNextIndex = i;
					break;
				}
			}
			return nNextIndex;
		}

		
	}
}
