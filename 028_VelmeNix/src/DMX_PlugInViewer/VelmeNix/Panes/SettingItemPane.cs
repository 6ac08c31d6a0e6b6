/*
 * Base pane for a single setting page: it binds an optional text label and OK/Cancel buttons from
 * its layout, and both buttons return to the previous pane. Before going back it asks its parent
 * SettingsPane to restore the breadcrumb text, so ReceiveSettingsPane must be called after the
 * pane is opened.
 */
using System;
using System.Xml;

using CommonUIManaged;
using CommonUIManaged.UIObjects;


namespace VelmeNix.Panes
{
	public class SettingItemPane : PaneWithTips
	{
        

        SettingsPane mParent = null;

        /// <summary>
        /// Reads and writes the label's text; with no "text" child, the getter returns null and the
        /// setter does nothing.
        /// </summary>
        public String DisplayText
        {
            get 
            {
                if (m_text != null)
                {
                    return m_text.Name;
                }
                return null;
            }
            set
            {
                if (m_text != null)
                {
                    m_text.Name = value;
                }
            }

        }

        protected Text m_text = null;
        protected Button m_OK = null;
        protected Button m_Cancel = null;
		
		// All derrived classes need to have this constructor
		public SettingItemPane(UIObject parent, XmlNode node, int iAssembly)
			: base(parent, node, iAssembly)
		{
		}

		public override void Loaded()
		{
            // Children are looked up before base.Loaded runs, and missing buttons are simply not
            // wired.
            m_text = this["text"] as Text;
            m_OK = this["ok.button"] as Button;
            if (m_OK != null)
            {
                m_OK.Click += new EventHandler(this.OnOK);
            }
            m_Cancel = this["cancel.button"] as Button;
            if (m_Cancel != null)
            {
                m_Cancel.Click += new EventHandler(this.OnCancel);
            }
            base.Loaded();

		}

		public void ReceiveSettingsPane(SettingsPane pane)
		{
			mParent = pane;
		}
	
        protected virtual void OnOK(Object o, EventArgs e)
        {
            D3DApp.theApp.ShowPreviousPane();
        }

        protected virtual void OnCancel(Object o, EventArgs e)
        {
            D3DApp.theApp.ShowPreviousPane();
        }

        public override Boolean PreviousPane()
		{
            // mParent is null unless ReceiveSettingsPane was called. SetText resets the breadcrumb
            // to the category level, dropping the appended item name.
            mParent.SetText();
			return base.PreviousPane ();
		}
	}
}
