/*
 * Shows one of several Page children at a time, with up and down buttons and a page-count label.
 * Loaded anchors the label and buttons to the bottom-right corner, hooks the buttons, and then
 * runs the virtual PrepareData and PreparePages before SetPageInformation. m_PageList exists only
 * after InitPageList, which must run before AddPage or SetPageInformation.
 */
using System;
using System.Collections;
using System.Xml;
using Microsoft.DirectX.Direct3D;
using CommonUIManaged.Engine;
using System.Drawing;

namespace CommonUIManaged.UIObjects
{
	public class PageList : UIObject
	{
		/// <summary>
		/// IDs of the page children in display order; switching pages looks them up in m_children.
		/// </summary>
		protected ArrayList m_PageList;
		protected int m_CurrentPageIndex;

		public PageList(UIObject parent, XmlNode node, int iAssembly)
			: base(parent, node, iAssembly)
		{
			m_szStyle = "PageList";
		}

		public int CurrentPageIndex
		{
			get
			{
				return m_CurrentPageIndex;
			}
			set
			{
				m_CurrentPageIndex = value;
				SetPageInformation();
			}
		}

		public override void Loaded()
		{
			base.Loaded ();
			Rectangle rect = OriginalRect;
			Rectangle pageTextRect, downBtnRect, upBtnRect;

			Text pageText = m_children["page.text"] as Text;
			pageTextRect = pageText.OriginalRect;

			ListDnBtn dnBtn = m_children["down.button"] as ListDnBtn;
			downBtnRect = dnBtn.OriginalRect;

			ListUpBtn upBtn = m_children["up.button"] as ListUpBtn;
			upBtnRect = upBtn.OriginalRect;

			Rectangle rectChild = downBtnRect;
			// The down button goes to the bottom-right corner, the up button to its left, and the
			// text to the left of both. With width 300, buttons 20 wide and text 100 wide, the x
			// offsets are 280, 260 and 160, added to each child's own position.
			rectChild.Offset(rect.Width - rectChild.Width, rect.Height - rectChild.Height);
			dnBtn.OriginalRect = rectChild;

			rectChild = upBtnRect;
			rectChild.Offset(rect.Width - rectChild.Width - downBtnRect.Width, rect.Height - rectChild.Height);
			upBtn.OriginalRect = rectChild;

			rectChild = pageTextRect;
			rectChild.Offset(rect.Width - rectChild.Width - downBtnRect.Width - upBtnRect.Width, rect.Height - rectChild.Height);
			pageText.OriginalRect = rectChild;

			dnBtn.Click +=new EventHandler(OnDnBtn_Click);
			upBtn.Click +=new EventHandler(OnUpBtn_Click);

			PrepareData();
			PreparePages();
			SetPageInformation();
		}

		public void InitPageList()
		{
			m_PageList = new ArrayList();
			m_CurrentPageIndex = 0;
		}

		public void AddPage(Page item)
		{
			// Only the ID is stored, so the page must also be one of this list's children under
			// that ID.
			m_PageList.Add(item.ID);
		}

		public void SetCurrentPage(int i)
		{
			// Out-of-range requests, such as Up on the first page, are ignored.
			if (i < 0 || i >= m_PageList.Count)
				return;

			string itemId = m_PageList[m_CurrentPageIndex] as string;
			Page p = m_children[itemId] as Page;
			// The old page is hidden before the new one is shown. The index changes last, which
			// also refreshes the label and buttons.
			p.Visible = false;

			itemId = m_PageList[i] as string;
			p = m_children[itemId] as Page;
			p.Visible = true;

			CurrentPageIndex = i;
		}

		public virtual void PrepareData()
		{
		}

		public virtual void PreparePages()
		{
		}

		public virtual void SetPageInformation()
		{
			string settingsCustomizeLabel = ResourceManager.theResourceManager.GetString(0, "settings.customize.label");
			// The resource string's {0} and {1} receive the one-based page number and the page
			// count, e.g. 2 and 5.
			string pageMessage = string.Format(settingsCustomizeLabel, ((m_CurrentPageIndex + 1).ToString()), ((m_PageList.Count).ToString()));
			Text pageText = m_children["page.text"] as Text;
			pageText.Name = pageMessage;
			
			ListUpBtn upBtn = m_children["up.button"] as ListUpBtn;
			// Up is disabled on the first page and Down on the last; with a single page, both are
			// disabled.
			if (m_CurrentPageIndex == 0)
				upBtn.Enabled = false;
			else
				upBtn.Enabled = true;
			
			ListDnBtn downBtn = m_children["down.button"] as ListDnBtn;
			if (m_CurrentPageIndex == m_PageList.Count - 1)
				downBtn.Enabled = false;
			else
				downBtn.Enabled = true;
		}

		#region event handler
		protected void OnDnBtn_Click(object sender, EventArgs e)
		{
			SetCurrentPage(m_CurrentPageIndex + 1);
		}
		
		protected void OnUpBtn_Click(object sender, EventArgs e)
		{
			SetCurrentPage(m_CurrentPageIndex - 1);
		}
		#endregion
	}
}
