/*
 * A check button built on ButtonWithTip. Each click flips Selected, swaps the tooltip text between
 * a checked text and an unchecked text, and raises SelectionChanged. The checked text comes from
 * the XML "checkedcontent" attribute. The unchecked text is whatever Tips_Content holds once
 * Loaded has run.
 */
using System;
using System.Xml;

namespace CommonUIManaged.UIObjects
{
	public class CheckButton : ButtonWithTip
	{
        public event EventHandler SelectionChanged;
        private string m_nCheckTipsContent = "";
        private string m_nNoCheckTipsConetnt = "";

		public CheckButton(UIObject parent, XmlNode node, int iAssembly ) : base( parent, node, iAssembly )
		{
            Click += new EventHandler(OnClick);

            XmlAttributeCollection attriCol = node.Attributes;
            // If the attribute is absent, the checked tooltip stays empty.
            XmlNode nd = attriCol.GetNamedItem("checkedcontent");
            if (null != nd)
            {
                m_nCheckTipsContent = nd.Value;
            }
        }

        override public void Loaded()
        {
            base.Loaded();
            // This is read after base.Loaded(), so the default tip has already been set up by
            // then.
            m_nNoCheckTipsConetnt = Tips_Content;
        }

        protected void OnClick(object sender, EventArgs e)
        {
            Selected = !Selected;
            SwitchTipsContent();
            if (SelectionChanged != null)
            {
                EventArgs eSelf = new EventArgs();
                SelectionChanged(this, eSelf);
            }
        }

        /// <summary>
        /// This fires SelectionChanged even when bSelected equals the current state.
        /// </summary>
        public void SetSelectionState(bool bSelected)
        {
            Selected = bSelected;
            SwitchTipsContent();
            if (SelectionChanged != null)
            {
                EventArgs eSelf = new EventArgs();
                SelectionChanged(this, eSelf);
            }
        }

        public bool GetSelectionState()
        {
            return Selected;
        }

        void SwitchTipsContent()
        {
            if (Selected)
            {
                Tips_Content = m_nCheckTipsContent;
            }
            else
            {
                Tips_Content = m_nNoCheckTipsConetnt;
            }

            ShowTips();
        }
    }
}
