using System;
using System.Collections;
using System.Drawing;

using System.Drawing.Imaging;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

using System.Windows.Forms;
using System.Xml;

using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;

namespace VelmeNix.Controls
{
	/// <summary>
	/// Summary description for SettingGroupList.
	/// </summary>
	public class SettingGroupList : ListBoxWS
	{
		private int      m_nStartIndex = 0;
		private int      m_nSeparate = 0;
		private bool      bCreateComplete = false;	
		/// <summary>
		/// Group heads are stored as strings and matched against child IDs. Paging walks this list
		/// by position and takes the last head not past an index, so heads must be added in
		/// ascending order.
		/// </summary>
		private ArrayList m_GroupHeadList = null;
		public SettingGroupList(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
			XmlAttributeCollection attributes = node.Attributes;
			
			XmlNode n = null;
			
			// The "separate" attribute is optional and stays 0 when absent. A non-numeric value
			// makes Convert.ToInt32 throw a FormatException.
			n = attributes.GetNamedItem("separate");
			if(n != null)
			{
				m_nSeparate = Convert.ToInt32(n.Value);
			}
			
			m_GroupHeadList = new ArrayList();
		}
		public event EventHandler PageChangeEvent;
				
		public int StartIndex
		{
			// PageChangeEvent is raised on every assignment, even when the value is unchanged.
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
				// This is true while items remain past the last shown row. For example, start 3
				// with 4 shown out of 10 gives 7 < 10.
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
		/// <summary>
		/// Add the group head 
		/// </summary>
		/// <param name="item"></param>
		public void AddGroupHead(string item)
		{
			if(m_GroupHeadList != null)
				m_GroupHeadList.Add(item);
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
			
			// The layout runs before the StartIndex assignment below. That way PageChangeEvent
			// listeners read an up-to-date visible count.
			bCreateComplete = true;
			RefreshThumb();
			
			//set the page selected index 
			StartIndex = 0;
			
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
			
			// Every child is shifted by the same amount so the start item lands on the list's top
			// edge. The shift is relative, so once aligned, later calls move nothing until the
			// start index changes.
			int OriginalY = this[m_nStartIndex].OriginalRect.Y;
			int lastVisableIndex = 0;
			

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
					
					// Child IDs are their indices as strings, and this conversion relies on that.
					lastVisableIndex = System.Convert.ToInt32(CurrentObject.ID);
				}
				else
					CurrentObject.Visible = false;
			}
			
			//if this is not the last item
			if(lastVisableIndex < ChildrenCount -1)
			{
				//make the tail partial group item truncated
				int nMoveUp ;
				int group_id ;
				string groupID ;
				UIObject tailObj;
				
				// This hides a trailing partial group. It walks back from the last shown item and
				// hides each one until the item after it is a group head. With heads 0, 3 and 6
				// and items 0..4 shown, items 4 and 3 are hidden and 0..2 remain.
				for(nMoveUp = lastVisableIndex ; nMoveUp >= 0 ; nMoveUp --)
				{
					group_id = nMoveUp + 1;
					groupID = group_id.ToString();
					if(m_GroupHeadList.Contains(groupID))	//found the group head 
						break;
					tailObj = this[nMoveUp];
					tailObj.Visible = false;
					//remove it from the display list
					m_visibleButtons.Remove(tailObj.ID);
					
				}

			}
			
		}
		public override void RenderChildren(Device device)
		{
			// The list's own client area is drawn even before EndCreate. Children are laid out and
			// drawn only afterwards.
			RenderClient(device);
			
			if(!bCreateComplete)
				return;
				
			// The layout is redone every frame from the start index.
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
			// A negative delta moves the selection down and a positive one moves it up. Zero does
			// nothing.
			if(e.Delta < 0)
				SelectIndexDown();
			else if(e.Delta > 0)
				SelectIndexUp();
		}
		
		
		/// <summary>
		/// Function used to set the selection of the children of the lb... makes it easier to do
		/// 
		/// for setting the disable
		/// </summary>
		/// <param name="nIndex"></param>
		public override void SwapSelection(int nIndex)
		{
			UIObject child = m_children[nIndex.ToString()] as UIObject;
			// Disabled children cannot take the selection. An index with no child falls through to
			// the base.
			if(child != null && !child.Enabled )
			{
				return ;
			}
			
			base.SwapSelection (nIndex);
		}
		
		public override void SetFocus()
		{
			base.SetFocus ();
		}

		/// <summary>
		/// PageUp Button Handler
		/// </summary>
		public void PageUp()
		{
			if(m_nStartIndex > 0)
			{
				// The start only moves when it is a group head past the first one, but the event
				// fires either way.
				StartIndex = validPrevIndex(m_nStartIndex) ;
			}
		}
		
		/// <summary>
		/// PageDown Button Handler
		/// </summary>
		public void PageDown()
		{
			if( (m_nStartIndex + m_visibleButtons.Count) < Count )
			{
				StartIndex = validNextIndex(m_nStartIndex) ;
			}
		}
		/// <summary>
		/// select index uop
		/// </summary>
		private void SelectIndexUp()
		{
			if(!m_bFocus)
				return;

			int nKeySelection = validPrevFocus(SelectedIndex) ;
			if(this[nKeySelection].Visible)
			{
				SwapSelection(nKeySelection);
			}
			else
			{
				// The layout is rebuilt at once so the new start applies before the selection
				// moves, rather than at the next frame.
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

			int nKeySelection = validNextFocus(SelectedIndex);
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
		/// get the earliest valid start index for the visible button
		/// group by the group head 
		/// </summary>
		/// <returns></returns>
		private int GetStartIndex(int currentIndex ,bool bPrevDirect)
		{
			int startIndex = 0;
			
			if(m_visibleButtons.Count == 0 )
				return startIndex ;
			// This is the current start's position among the heads, or -1 when the start is not a
			// head.
			int GroupIndex = m_GroupHeadList.IndexOf(m_nStartIndex.ToString());
			int TargetGroup = 0;
			// This finds the last head at or before the target.
			for(int i = 0 ; i < m_GroupHeadList.Count ; i ++)
			{
				if(System.Convert.ToInt32(m_GroupHeadList[i]) <= currentIndex)
					TargetGroup = i;
			}
			
			if(bPrevDirect || currentIndex < m_nStartIndex)
			{
				// When going up, or to an item above the current start, the view begins at the
				// target's own group head.
				startIndex = System.Convert.ToInt32(m_GroupHeadList[TargetGroup]);
			}
			else
			{
				// When going down, the start steps one group past the current start; a start that
				// is not a head gives the first head. It then keeps stepping while the span from
				// the start's top to the target group's last item is taller than the list.
				// Example: with heads 0, 4 and 8, start 0 and target 9, the start becomes 4, then
				// 8 if items 4 to the end do not fit.
				if(GroupIndex < m_GroupHeadList.Count - 1)
					startIndex = System.Convert.ToInt32(m_GroupHeadList[ GroupIndex + 1 ]);
				else
					startIndex = System.Convert.ToInt32(m_GroupHeadList[m_GroupHeadList.Count-1]);
				// on down a group at a time until the target's whole group shows
				int nTargetEnd = (TargetGroup < m_GroupHeadList.Count - 1) ? System.Convert.ToInt32(m_GroupHeadList[TargetGroup + 1]) - 1 : ChildrenCount - 1;
				for(int g = m_GroupHeadList.IndexOf(startIndex.ToString()) ; g < TargetGroup && this[nTargetEnd].OriginalRect.Bottom - this[startIndex].OriginalRect.Top > OriginalRect.Height ; g ++)
					startIndex = System.Convert.ToInt32(m_GroupHeadList[g + 1]);
			}

			return startIndex;
		}

		/// <summary>
		/// current item up , if it is in the group head , find the prev group head
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		private int validPrevIndex(int index)
		{
			int nIndex = index;

			if(nIndex == 0)
				return nIndex;

			string groupID = index.ToString();
			int groupHeadIndex = m_GroupHeadList.IndexOf(groupID);
			
			if(groupHeadIndex > 0 )
				nIndex = System.Convert.ToInt32(m_GroupHeadList[groupHeadIndex-1]);
			
			return nIndex;
		}
		/// <summary>
		///  current item push down action , if current is a group head, find the next 
		///  group head 
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		private int validNextIndex(int index)
		{
			int nIndex = index;

			// The index stays put when the last shown row is already the last item.
			if(nIndex + m_visibleButtons.Count -1 >= Count - 1)
				return nIndex;

			string groupID = index.ToString();
			int groupHeadIndex = m_GroupHeadList.IndexOf(groupID);
			
			if(groupHeadIndex < m_GroupHeadList.Count - 1 )
				nIndex = System.Convert.ToInt32(m_GroupHeadList[groupHeadIndex + 1]);

			return nIndex;
		}
		
		private int validPrevFocus(int index)
		{
			int nIndex = index;

			if(nIndex == 0)
				return nIndex;

			
			// This picks the nearest enabled item above. If there is none, the index is returned
			// unchanged.
			for(int i = index - 1  ; i >= 0 ; i --)
			{
				if(this[i].Enabled)
				{
					nIndex = i ;
					break;
				}
			}
			return nIndex;
		}
		private int validNextFocus(int index)
		{
			int nIndex = index;

			if(nIndex >= Count - 1)
				return nIndex;
			
			for(int i = index + 1 ; i < Count ; i ++)
			{
				if(this[i].Enabled)
				{
					nIndex = i;
					break;
				}
			}

			return nIndex;
		}

		/// <summary>
		/// Clicks are ignored here, and the base click handling does not run.
		/// </summary>
		protected override void OnClick(object sender, EventArgs e)
		{
			
		}
	}
}
