/*
 * Pane that routes tooltip text for its buttons. Loaded caches the application's shared tooltip
 * title and tip text controls. SetTooltip with an ID first lets this pane preset the text. It then
 * lets the follow-me pane preset it, if that pane is a different PaneWithTips from this one and
 * from the current pane, and finally passes the result to SetTooltipToText.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using CommonUIManaged.Utility;
using CommonUIManaged.Engine;
namespace CommonUIManaged.UIObjects
{
	public class PaneWithTips:Pane
	{
		public PaneWithTips(UIObject parent, XmlNode node, int iAssembly)
			: base(parent, node,iAssembly)
		{
		}

		private Text m_titleControl = null;
		private Text m_tipControl = null;

		public override void Loaded()
		{
			base.Loaded ();

			m_titleControl=D3DApp.theApp.TooltipTitle;
			m_tipControl=D3DApp.theApp.TooltipTip;
		}

		protected virtual void SetTooltipToText(string title,string tip)
		{
			// A DVDSetting_General_Show_Tips value of 1 blanks both strings; if reading the
			// setting throws, the strings are kept.
			bool bHideTip=false;
			try
			{
				if(SettingArgu.DVDSetting_General_Show_Tips==1)
				{
					bHideTip=true;
				}
			}
			catch
			{
			}

			if(title==null || title.Length<=0)
			{
				title="";
			}

			if(bHideTip)
			{
				title="";
				tip="";
			}
		}

		public void SetDefaultToolTips()
		{
		}
		public void SetTooltip(string title,string tip)
		{
			SetTooltipToText(title,tip);
		}
		/// <param name="ID">ObjectID</param>
		/// <param name="title">Out.resetted title</param>
		/// <param name="tip">Out.resetted tip</param>
		public void SetTooltip(string ID,string title,string tip)
		{
			//Preset tooltip before get followme's
			PreSetTooltipToText(ID,ref title,ref tip);
			//////////////////////Get followme's tips////////////////////
			GetFollowmeToolTip(ID,ref title,ref tip);
			//////////////////////Set new tooltip////////////////////////
			SetTooltipToText(title,tip);
		}
		/// <summary>
		/// Returns without change when there is no follow-me pane, when it is not a PaneWithTips,
		/// or when it is this pane or the current pane.
		/// </summary>
		private void GetFollowmeToolTip(string buttonID,ref string title,ref string tip)
		{
			//if is null
			if(D3DApp.theApp.View.DMXFollowMePane==null)
				return;
			//followme's tooltip
			PaneWithTips followme=D3DApp.theApp.View.DMXFollowMePane as PaneWithTips;
			//if is null
			if(followme==null 
				||followme.Equals(this)||followme.Equals(D3DApp.theApp.View.CurrentPane)
				)
				return;

			//let followme preset the title and tip
			followme.PreSetTooltipToText(buttonID,ref title,ref tip);
		}
		/// <summary>
		/// Only the two play button IDs get a tip, loaded as a string resource from this pane's
		/// assembly; the title, and the tip for other IDs, pass through unchanged.
		/// </summary>
		protected virtual void PreSetTooltipToText(string buttonID,ref string title,ref string tip)
		{
			//special string for play
			if(buttonID=="transport.play" || buttonID=="play.button")
			{		
				tip = ResourceManager.theResourceManager.GetString(Assembly, "tips.special.string.play.button.default.content");
			}
		}
		// Set tooltip with default content
		protected virtual void SetDefaultToolTips(out string title, out string tip)
		{
			title = "";
			tip = "";
		}
	}
}
