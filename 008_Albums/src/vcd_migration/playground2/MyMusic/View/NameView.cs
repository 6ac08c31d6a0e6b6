/*
 * Wraps a TextList of names, such as artists, for the MusicView base: Receive stores a name list,
 * Refresh loads it into the control and rebuilds it, and a click on a text entry raises EnterName
 * with that button's Name.
 */
using System;
using System.Collections.Specialized;

using CommonUIManaged.UIObjects;

namespace MyMusic.View
{
	public class NameView : MusicView
	{
		public delegate void EnterNameHandler(string name);
		public EnterNameHandler EnterName;

		private StringCollection mLastNames;

		private TextList mTextList;

		public NameView(TextList list) : base(list)
		{
			// The control is read back through the base's mList rather than the constructor
			// argument, so it is only as set as the base makes it.
			mTextList = mList as TextList;
		}

		protected override void RegisterEvent()
		{
			mTextList.TextClicked += new EventHandler(OnEnterName);
		}

		protected override void ClearEvent()
		{
			mTextList.TextClicked -= new EventHandler(OnEnterName);
		}

		public override void Refresh()
		{
			// Shows the list given to the most recent Receive call.
			mTextList.Receive(mLastNames);
			mTextList.Create();
		}

		public void Receive(StringCollection artistList)
		{
			mLastNames = artistList;
		}

		public void SortName(bool isAscending)
		{
			mTextList.SortName(isAscending);
		}

		private void OnEnterName(object sender, EventArgs e)
		{
			if(EnterName != null)
			{
				Button button = sender as Button;

				EnterName(button.Name);
			}
		}

		public void SetTipsGenerator(TextListTips tips)
		{
			mTextList.SetTipsGenerator(tips);
		}
	}//class
}
