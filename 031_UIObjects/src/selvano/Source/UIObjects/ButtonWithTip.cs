/*
 * Adds tooltips to a button. The title and content come from the tipstitle and tipscontent
 * attributes or from SetButtonToolTips. They are sent to a PaneWithTips when the button gains
 * focus, and the pane's default tips come back when it loses focus. When b_Convert is set, the
 * text is looked up in the resource string table, and the raw text is used when the lookup finds
 * nothing; an empty title falls back to the button's Name. Mouse enter and leave also set and
 * clear a separate global tooltip control.
 */
using System;
using System.Text;
using System.Xml;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Button that shows tool tips.
	/// </summary>
	public class ButtonWithTip:Button
	{

        private PaneWithTips m_nContainerPane = null;

		protected string Tips_Title = "";
		protected string Tips_Content = "";

		private	string	title;
		private	string	content;

		protected bool b_Convert = true;

		/// <summary>
		/// Uses the pane passed to SetContainer; if none was passed, it uses the view's current
		/// pane at the time of the call, which gives null when that pane is not a PaneWithTips.
		/// </summary>
		protected PaneWithTips ContainerPane
		{
			get 
			{
				if((m_nContainerPane == null)&&(D3DApp.theApp.View != null))
					return D3DApp.theApp.View.CurrentPane as PaneWithTips;
				return m_nContainerPane;
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="node"></param>
		public ButtonWithTip(UIObject parent, XmlNode node, int iAssembly):base(parent, node, iAssembly)
		{
			XmlAttributeCollection attributes = node.Attributes;

			XmlNode ipath;

			if ((ipath = attributes.GetNamedItem("tipstitle"))!=null)
				Tips_Title = ipath.Value;
						
			if ((ipath = attributes.GetNamedItem("tipscontent"))!=null)
				Tips_Content = ipath.Value;
		}

		public void SetButtonToolTips(string title, string contents)
		{
			Tips_Title = title;
			Tips_Content = contents;

		}

		public void SetButtonToolTips(string title, string contents, bool convert)
		{
			b_Convert = convert;
			Tips_Title = title;
			Tips_Content = contents;

		}

		/// <summary>
		/// A pane that is not a PaneWithTips is ignored, and any container set earlier stays in
		/// place.
		/// </summary>
		public void SetContainer(Pane container)
		{
            if (container is PaneWithTips)
                m_nContainerPane = container as PaneWithTips;
		}

		public override void ShowTips()
		{
			base.ShowTips ();
			ShowToolTips();
		}

		/// <summary>
		/// Example: with Tips_Title empty and Name "Save", the title sent to the pane is "Save",
		/// and the content is empty unless Tips_Content is set.
		/// </summary>
		private void ShowToolTips()
		{
			if (ContainerPane != null)
			{
				if (Tips_Title == null || Tips_Title == "")
				{
					title = Name;
				}
				else
				{
					title = GetToolTipsText(Tips_Title);
				}

				if (Tips_Content == null || Tips_Content == "")
				{
					content = "";
				}
				else
				{
					content = GetToolTipsText(Tips_Content);
				}

				if (ContainerPane != null)
				{
					ContainerPane.SetTooltip(ID, title, content);
				}
			}

		}

		private void ClearToolTips()
		{
			if (ContainerPane != null)
			{
				ContainerPane.SetDefaultToolTips();
			}
		}

		/// <summary>
		/// Focus changes drive the pane tooltip: gaining focus shows this button's tips, and losing
		/// focus restores the pane's defaults.
		/// </summary>
		protected override void OnSetFocus(Object o,EventArgs e)
		{
			base.OnSetFocus(o,e);
			ShowTips();
		}

		protected override void OnKillFocus(Object o,EventArgs e)
		{
			base.OnKillFocus(o,e);
			ClearToolTips();
		}
		/// <summary>
		/// With b_Convert set, name is used as a resource key; when the key is not found (null
		/// result) or b_Convert is cleared, name itself is returned.
		/// </summary>
		protected string GetToolTipsText(string name)
		{
			string text = null;
			if (b_Convert)
				text = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, name);
			if (text == null)
				text = name;
			return text;
		}

		protected override void OnMouseEnter(object sender, System.EventArgs e)
		{
			base.OnMouseEnter (sender, e);

			// This lookup ignores b_Convert and the title, and always uses Tips_Content as a
			// resource key for the global tip control.
			String toolTipsString = CommonUIManaged.Engine.ResourceManager.theResourceManager.GetString(Assembly, this.Tips_Content);
			ToolTipControl.theTipControl.SetToolTip(toolTipsString);
		}

		protected override void OnMouseLeave(object sender, System.EventArgs e)
		{
			base.OnMouseLeave (sender, e);

			ToolTipControl.theTipControl.SetToolTip(null);
		}
	}
}
