using System;
using System.Collections;
using System.Collections.Specialized;
using CommonUIManaged.Engine;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// A back-able list of names (artists, genres, playlists): one "text.button" per name received; clicking one raises
	/// TextClicked with that button; the names are sorted by name (natural order) unless NeedSort is off.
	/// </summary>
	public class TextList : BackAbleList
	{
		public event EventHandler TextClicked;

		private StringCollection m_names = new StringCollection();

		public TextList(UIObject parent, System.Xml.XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
			ItemClicked += new EventHandler(OnTextClicked);
		}

		/// <summary>Takes the names the list shows at the next Create().</summary>
		public void Receive(StringCollection names)
		{
			m_names = names ?? new StringCollection();
			mContentIsChanged = true;
		}

		protected override void CreateContent()
		{
			foreach (string name in m_names)
			{
				Button button = CreateChild("text.button") as Button;
				if (button != null)
					button.Name = name;
			}
			mContentIsChanged = false;
		}

		protected override void DefaultSort()
		{
			SortName(true);
		}

		public void SortName(bool isAscending)
		{
			Sort(new NameOrder(), isAscending);
		}

		private void OnTextClicked(object sender, EventArgs e)
		{
			if (TextClicked != null)
				TextClicked(sender, e);
		}

		private class NameOrder : IComparer
		{
			private readonly Engine.StringComparer m_names = new Engine.StringComparer();

			public int Compare(object x, object y)
			{
				Button a = x as Button, b = y as Button;
				return m_names.Compare(a != null ? a.Name : null, b != null ? b.Name : null);
			}
		}
	}

	/// <summary>
	/// Tool tips of back-able lists: the button that goes back up (a ThumbButton of type "parent") gets the
	/// "tips.return.title" tip and m_nReturnButton tells the derived tips to add nothing; other buttons show their name.
	/// </summary>
	public class BackAbleListToolTips : ITipsGenerator
	{
		protected bool m_nReturnButton;

		public virtual void Generate(int assembly, Button button, out string title, out string contents)
		{
			ThumbButton thumb = button as ThumbButton;
			m_nReturnButton = thumb != null && thumb.Type == "parent";
			contents = "";
			title = m_nReturnButton ? ResourceManager.theResourceManager.GetString(assembly, "tips.return.title") : button.Name;
		}
	}

	/// <summary>Tips of a TextList: the name.</summary>
	public class TextListTips : BackAbleListToolTips
	{
	}

	/// <summary>Tips of a TextList with a line under the name: the string "tips.textlist.contents" of the list's skin.</summary>
	public class TextListTipsWithContents : TextListTips
	{
		public override void Generate(int assembly, Button button, out string title, out string contents)
		{
			base.Generate(assembly, button, out title, out contents);
			if (!m_nReturnButton)
				contents = ResourceManager.theResourceManager.GetString(assembly, "tips.textlist.contents");
		}
	}
}
