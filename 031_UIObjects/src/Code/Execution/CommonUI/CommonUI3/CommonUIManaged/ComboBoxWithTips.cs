/*
 * Shows tooltip text for a combo box on a PaneWithTips. The default title and content come from
 * the "tipstitle" and "tipscontent" XML attributes. Optional per-item lists keyed by SelectedIndex
 * replace those defaults once they hold entries: Tips supplies the title and Titles supplies the
 * content. ShowTips runs on focus, when a child gains focus and on minus/plus clicks, and
 * KillFocus clears the pane. Each string is first looked up as a resource key, and the key itself
 * is shown when the lookup fails.
 */
using System;
using System.Xml ;
using System.Windows.Forms ;
using System.Collections.Specialized ;
using CommonUIManaged.Utility ;
using CommonUIManaged.Engine;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// This class derived from ComboBox to overriding all virtual funs about displaying tips
	/// </summary>
	public class ComboBoxWithTips : ComboBox
	{
		protected string Tips_Title = "";
		protected string Tips_Content = "";
		protected StringCollection Tips = new StringCollection();
		protected StringCollection Titles = new StringCollection();
		/// <summary>
		/// Stays null until Loaded or SetTipsPane runs, and ShowTips does nothing while it is null.
		/// </summary>
		private PaneWithTips tipsParent = null;
		public ComboBoxWithTips(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
			XmlAttributeCollection attrs = node.Attributes;
			XmlNode childNode;

			childNode = attrs.GetNamedItem("tipstitle");
			if (childNode != null)
			{
				Tips_Title = childNode.Value;
			}

			childNode = attrs.GetNamedItem("tipscontent");
			if (childNode != null)
			{
				Tips_Content = childNode.Value;
			}

		}
		public override void Loaded()
		{
			base.Loaded();
			// A later SetTipsPane call can replace this pane.
			tipsParent = UIParent as PaneWithTips;
		}

		public void SetTipsPane(PaneWithTips pane)
		{
			tipsParent = pane;
		}

		public void SetTitle(string title)
		{
			Tips_Title = title;
		}

		/// <summary>
		/// A collection whose count differs from ElementCount is ignored, and the previous list
		/// stays in use.
		/// </summary>
		public void SetTips(StringCollection tips)
		{
			if(tips.Count!=ElementCount)
				return;
			Tips = tips;
		}

		public void SetTitles(StringCollection title)
		{
			if(title.Count!=ElementCount)
				return;
			Titles = title;
		}

		/// <summary>
		/// Appends with no count check, unlike SetTitles.
		/// </summary>
		public void AddTipsTitleItem(string titleContents)
		{
			Titles.Add(titleContents);
		}
		/// <summary>
		/// Looks up the "combo.listbox" child, then its child keyed by the index as a string (2
		/// gives "2"), and returns that button's Name. Returns "" if either lookup fails.
		/// </summary>
		public string GetItemText(int nIndex)
		{
			string label="";
			ComboListBox list  = m_children["combo.listbox"] as ComboListBox;
			if (list != null)
			{
				string id = nIndex.ToString();
				Button button = list.Children[id] as Button;
				if (button != null)
				{
					label = button.Name;
				}
			}
			return label;
		}

		protected override void OnSetFocus(Object o, EventArgs e)
		{
			base.OnSetFocus(o,e);
			ShowTips();
		}
	
		public override void KillFocus()
		{
			// Clears UIParent rather than tipsParent, so a pane given through SetTipsPane is not
			// cleared here.
			PaneWithTips parent = UIParent as PaneWithTips;
			if (parent != null)
			{
				parent.SetTooltip("","");
			}
			base.KillFocus();
		}	 
		
		
		public override void OnChildNotifyGainFocus(UIObject child, UIObject initiator)
		{

			base.OnChildNotifyGainFocus(child, initiator);
			if(Visible)ShowTips();
		}


		protected override void OnMinusClick(object sender, EventArgs e)
		{
			base.OnMinusClick(sender, e);
			if(Visible)ShowTips();
		}

		protected override void OnPlusClick(object sender, EventArgs e)
		{
			base.OnPlusClick(sender, e);
			if(Visible)ShowTips();
		}


        public override bool IsTipSensitive
		{
			get 
			{ 
				return true;
			}
		}

		public override void ShowTips()
		{
			if(tipsParent!=null)
			{
				string tiptitle="";
				if(Tips.Count==0)
				{

					tiptitle = GetToolTipsText(Tips_Title);
				}
				else
				{
					// The per-item list is indexed by the current SelectedIndex.
					tiptitle =  GetToolTipsText(Tips[SelectedIndex]);
				}

				string tipcontent="";
				if(Titles.Count==0)
				{

					tipcontent =GetToolTipsText(Tips_Content);
				}
				else
				{
					tipcontent = GetToolTipsText(Titles[SelectedIndex]);
				}

				tipsParent.SetTooltip(tiptitle, tipcontent);
			}
		}
		/// <summary>
		/// A null from the resource manager means the key is missing, so the key is returned as
		/// literal text: an absent key "abc" yields "abc".
		/// </summary>
		private string GetToolTipsText(string name)
		{
			string tips;

			tips = ResourceManager.theResourceManager.GetString(this.Assembly, name);
			if(null == tips)
			{
				tips = name;
			}
			return tips;
		}
	}
}
