using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// A choice among texts: the selected text shows in its "combo.text" child; "minus.button" and
	/// "plus.button" (and the Left/Right keys) step through the choices that are not grayed; its
	/// "combo.listbox" (a ComboListBox) holds one "combo.item" button per choice, clicking one selects it.
	/// </summary>
	public class ComboBox : UIObject
	{
		/// <summary>One choice of the combo box.</summary>
		public class ComboBoxElement
		{
			private readonly string m_text;
			internal bool m_bGrayed;

			public ComboBoxElement(string text) { m_text = text; }
			public string ItemText { get { return m_text; } }
			public bool Grayed { get { return m_bGrayed; } }
		}

		public event EventHandler SelectionChanged;

		private readonly ArrayList m_elements = new ArrayList();
		private int m_nSelected = -1;
		private bool m_bChosen = false;

		public ComboBox(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
			m_szStyle = "Comboboxes";
			RegisterForMouseMessages();
			RegisterForNavigationMessages();
			RegisterForKeyboardMessages();
		}

		public override void Loaded()
		{
			Button minus = m_children["minus.button"] as Button;
			if (minus != null)
				minus.Click += new EventHandler(OnMinusClick);
			Button plus = m_children["plus.button"] as Button;
			if (plus != null)
				plus.Click += new EventHandler(OnPlusClick);
			ListBox list = List;
			if (list != null)
				list.ItemClicked += new EventHandler(OnItemClicked);
			base.Loaded();
			UpdateAppearance();
		}

		private ListBox List { get { return m_children["combo.listbox"] as ListBox; } }

		public int ElementCount { get { return m_elements.Count; } }

		public int SelectedIndex
		{
			get { return m_nSelected; }
			set
			{
				if (value < -1 || value >= m_elements.Count || (value == m_nSelected && m_bChosen))
					return;
				m_bChosen = true;	// the first choice a caller sets is raised even where AddElement preselected it
				m_nSelected = value;
				UpdateAppearance();
				if (SelectionChanged != null)
					SelectionChanged(this, EventArgs.Empty);
			}
		}

		public string SelectedItemText
		{
			get { return m_nSelected >= 0 ? ((ComboBoxElement)m_elements[m_nSelected]).ItemText : ""; }
		}

		public ComboBoxElement AddElement(string text)
		{
			ComboBoxElement element = new ComboBoxElement(text);
			m_elements.Add(element);
			ListBox list = List;
			if (list != null)
			{
				Button item = list.CreateChild("combo.item") as Button;
				if (item != null)
					item.Name = text;
			}
			if (m_nSelected < 0)
			{
				m_nSelected = 0;
				m_bChosen = false;
			}
			UpdateAppearance();
			return element;
		}

		public void ClearElements()
		{
			m_elements.Clear();
			if (List != null)
				List.Clear();
			m_nSelected = -1;
			UpdateAppearance();
		}

		/// <summary>Makes a choice unselectable (its list item disabled).</summary>
		public void GrayElement(int index)
		{
			if (index < 0 || index >= m_elements.Count)
				return;
			((ComboBoxElement)m_elements[index]).m_bGrayed = true;
			if (List != null && List[index] != null)
				List[index].Enabled = false;
		}

		/// <summary>Whether the selected choice is one the user may have (not grayed); the caller tells the user otherwise.</summary>
		public bool Validate()
		{
			return m_nSelected < 0 || !((ComboBoxElement)m_elements[m_nSelected]).Grayed;
		}

		private void Step(int delta)
		{
			int n = m_elements.Count;
			for (int i = 1; i <= n; i++)
			{
				int index = ((m_nSelected < 0 ? 0 : m_nSelected) + delta * i + n * n) % n;
				if (!((ComboBoxElement)m_elements[index]).Grayed)
				{
					SelectedIndex = index;
					return;
				}
			}
		}

		protected virtual void OnMinusClick(object sender, EventArgs e)
		{
			if (Enabled)
				Step(-1);
		}

		protected virtual void OnPlusClick(object sender, EventArgs e)
		{
			if (Enabled)
				Step(1);
		}

		private void OnItemClicked(object sender, EventArgs e)
		{
			UIObject item = sender as UIObject;
			if (item != null && Enabled)
			{
				int index = Convert.ToInt32(item.ID);
				if (index < m_elements.Count && !((ComboBoxElement)m_elements[index]).Grayed)
					SelectedIndex = index;
			}
		}

		// the mouse goes on to the minus/plus button under it (the button captures it till it is released)
		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			UIObject hit = FindObjectHit(new System.Drawing.Point(e.X, e.Y));
			if (hit != null && hit != this)
				RaiseMouseDownEvent(hit, e);
		}

		public override void OnLeftArrow(object sender, KeyEventArgs e)
		{
			OnMinusClick(this, e);
			e.Handled = true;
		}

		public override void OnRightArrow(object sender, KeyEventArgs e)
		{
			OnPlusClick(this, e);
			e.Handled = true;
		}

		public override void OnSelectionKey(object sender, KeyEventArgs e)
		{
			RaiseClickEvent(this, e);
			e.Handled = true;
		}

		/// <summary>Shows the selected text and the focus/normal/disabled look.</summary>
		public void UpdateAppearance()
		{
			Text text = m_children["combo.text"] as Text;
			if (text != null)
				text.Name = SelectedItemText;
			if (!Enabled)
				SetState("disabled");
			else if (HasFocus)
				SetStateFocus();
			else
				SetStateNormal();
		}
	}
}
