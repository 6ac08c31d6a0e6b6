/*
 * A pane that serves as one page of a wizard. Its Back, Next, Cancel and Skip flags are kept here,
 * and each real change fires RefreshNotify, which also fires once after loading, so a host can
 * redraw its buttons; BackEnabled is also copied to D3DApp.theApp. Next, Cancel and PreviousPane
 * return true unless overridden, and hidden pages take no hit tests. HTMLWizardPage hosts an
 * "HTMLBrowserPane" child, hides its parent while alive and forwards enlarge and shrink to the
 * browser.
 */
using System;
using System.Reflection;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;
using CommonUIManaged.Engine;
using CommonUIManaged.Utility;

namespace CommonUIManaged.UIObjects
{
	public class WizardPage : Pane
	{
		/// <summary>
		/// Public event fields assigned by the host; AutoNextEvent and JumpToAddtionPageNotify are
		/// not raised in this class.
		/// </summary>
		public EventHandler AutoNextEvent;
		public EventHandler JumpToAddtionPageNotify;
		public EventHandler RefreshNotify;

		public int Step = 0;
		public string NextPage;

		protected string m_strInstruction;
		protected string m_strSubTitle;
		protected bool m_bNeedStepString = true;
		protected bool mExtraAction = false;
		
		public WizardPage(UIObject parent, XmlNode node, int iAssembly) : 
			base(parent, node, iAssembly)
		{
		}

		public override void Loaded()
		{
			base.Loaded ();
			//--refresh
			if (RefreshNotify != null)
				RefreshNotify(this, null);
		}

		public override UIObject FindObjectHit(Point p)
		{
			// A hidden page returns null, so hit tests pass over it.
			if (!Visible)
				return null;
			return base.FindObjectHit (p);
		}

		public override UIObject DeeplyFindObjectHit(Point p)
		{
			if (!Visible)
				return null;
			return base.DeeplyFindObjectHit (p);
		}

		

		/// <summary>
		/// Default answers are true; subclasses override them.
		/// </summary>
		public override bool PreviousPane()
		{
			return true;
		}

		public virtual bool Next()
		{
			return true;
		}

		public virtual bool Cancel()
		{
			return true;
		}

		#region Public Properties
		/// <summary>
		/// Instruction string
		/// </summary>
		public string Instruction
		{
			get {return m_strInstruction;}
		}

		public string SubTitle
		{
			get {return m_strSubTitle;}
		}

		private bool m_bBack = true;
		private bool m_bCancel = true;
		private bool m_bNext = true;
		private bool m_bCancelVisible = true;
		private bool m_bSkipVisible = false;

		public bool NextEnabled
		{
			get {return m_bNext;}
			set 
			{
				// Each setter returns early when the value is unchanged, so RefreshNotify fires
				// only on real changes, with null event args.
				if (m_bNext == value)
					return;
				m_bNext = value;
				if (RefreshNotify != null)
					RefreshNotify(this, null);
			}
		}

		public bool SkipVisible
		{
			get {return m_bSkipVisible;}
			set 
			{
				if (m_bSkipVisible == value)
					return;
				m_bSkipVisible = value;
				if (RefreshNotify != null)
					RefreshNotify(this, null);
			}
		}

		public bool CancelVisible
		{
			get {return m_bCancelVisible ;}
			set
			{
				if (m_bCancelVisible == value)
					return;
				m_bCancelVisible = value;
				if (RefreshNotify != null)
					RefreshNotify(this, null);
			}
		}

        public bool CancelEnabled
        {
            get { return m_bCancel; }
            set
            {
                if (m_bCancel == value)
                    return;
                m_bCancel = value;
                if (RefreshNotify != null)
                    RefreshNotify(this, null);
            }
        }

		public bool BackEnabled
		{
			get {return m_bBack;}
			set
			{
				if (m_bBack == value)
					return;
				m_bBack = value;
				// Back state is also mirrored to D3DApp.theApp.BackEnabled.
				D3DApp.theApp.BackEnabled = m_bBack;
				if (RefreshNotify != null)
					RefreshNotify(this, null);
			}
		}

		public bool ExtraAction
		{
			get {return mExtraAction;}
		}
		#endregion

		#region Public Methods
		protected void SetInstruction(string strID)
		{
			// strID is a resource ID resolved in this page's Assembly.
			m_strInstruction = ResourceManager.theResourceManager.GetString(Assembly, strID);
		}

		protected void SetSubTitle(string strID)
		{
			m_strSubTitle = ResourceManager.theResourceManager.GetString(Assembly, strID);
		}

		public bool NeedStepString
		{
			get {return m_bNeedStepString;}
		}

		public virtual void ReceiveSession(WizardSession session)
		{
			
		}

		public virtual void Update()
		{
		}
		#endregion
	}

	public class HTMLWizardPage : WizardPage
	{
		#region Protected data members
		public BrowserPane browserObj=null;
		#endregion

		public HTMLWizardPage(UIObject parent, XmlNode node, int iAssembly)
			: base (parent, node, iAssembly)
		{
		}

		public override void Loaded()
		{
			base.Loaded ();

			// Back is disabled and the parent hidden so the browser page stands alone; Destroy
			// makes the parent visible again.
			this.browserObj = m_children["HTMLBrowserPane"] as BrowserPane;
			this.BackEnabled = false;
			this.UIParent.Visible = false;
			Visible = true;
		}

		protected override void Destroy()
		{
			this.UIParent.Visible = true;
			base.Destroy ();
		}

		public override void Enlarge(Rectangle rect)
		{
			// Only the browser child is resized; without one the call does nothing.
			if (this.browserObj != null)
				this.browserObj.Enlarge(rect);
		}

		public override void Shrink(Rectangle rect)
		{
			if (this.browserObj != null)
				this.browserObj.Shrink(rect);
		}
	}
}
