using System;
using System.Collections;
using System.Collections.Specialized;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// A list of names (artists, genres, play lists, the tracks of a device): one button per name, made from the
	/// list's "text" child; a click on one is told through TextClicked with the button as sender.
	/// </summary>
	public class TextList : BackAbleList
	{
		public EventHandler TextClicked;

		private StringCollection mContent = new StringCollection();

		public TextList(UIObject parent, System.Xml.XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}

		public void Receive(StringCollection content)
		{
			mContentIsChanged = true;
			mContent = content == null ? new StringCollection() : content;
		}

		protected override void CreateContent()
		{
			foreach (string s in mContent)
			{
				Button b = this.CreateChild("text") as Button;
				b.Name = s;
				b.Click += new EventHandler(OnTextClick);
			}
		}

		private void OnTextClick(object sender, EventArgs e)
		{
			if (TextClicked != null)
				TextClicked(sender, e);
		}

		protected override void DefaultSort()
		{
			SortName(true);
		}

		public void SortName(bool isAscending)
		{
			Sort(new NameComparer(), isAscending);
		}
	}

	/// <summary>Orders the buttons of a list by their text (natural order).</summary>
	public class NameComparer : IComparer
	{
		public int Compare(object x, object y)
		{
			return new CommonUIManaged.Engine.StringComparer().Compare(((Button)x).Name, ((Button)y).Name);
		}
	}

	/// <summary>Tool tips of a list's buttons; m_nReturnButton tells the derived tips there is no item to describe.</summary>
	public class BackAbleListToolTips : CommonUIManaged.Engine.ITipsGenerator
	{
		protected bool m_nReturnButton;

		public virtual void Generate(int assembly, Button button, out string title, out string contents)
		{
			m_nReturnButton = button == null;
			title = m_nReturnButton ? "" : button.Name;
			contents = "";
		}
	}

	/// <summary>Tips of a text list: the name.</summary>
	public class TextListTips : BackAbleListToolTips
	{
	}

	/// <summary>Tips of a text list: the name, also as the contents (for names longer than the button).</summary>
	public class TextListTipsWithContents : TextListTips
	{
		public override void Generate(int assembly, Button button, out string title, out string contents)
		{
			base.Generate(assembly, button, out title, out contents);
			contents = title;
		}
	}
}
