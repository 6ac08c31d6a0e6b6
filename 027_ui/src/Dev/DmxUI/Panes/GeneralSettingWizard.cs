/*
 * A settings pane whose return button restarts the start-up wizard. Loaded finds the button among
 * its children by key and wires its Click to OnReturnButtonClick. That handler sends a PgmDown
 * remote key, to the player's parent pane when a player exists or else to the current pane, and
 * then passes the wizard to StartWizard. StartWizard gives the wizard a fresh session, attaches
 * the finish callback and builds the page list. The finish callback switches on the view's
 * register state.
 */
namespace DMX.Panes
{
	using System;
	using System.Xml;
	using CommonUIManaged.Engine;
	using CommonUIManaged.UIObjects;
	using VelmeNix.App;
	
	public class GeneralSettingWizard : VelmeNix.Panes.SettingItemPane
	{
		#region private class and data
		private CommonUIManaged.UIObjects.ButtonWithTip ReturnButton = null;
		#endregion
        /// Constructor
		public GeneralSettingWizard(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}
		#region Pane members
		//Invoked when end of loading pane.
		public override void Loaded()
		{
			//Button
			ReturnButton = (m_children[@"setting.dvdaudio.btn.setting"] as ButtonWithTip);
			// The button is wired before base.Loaded runs. If the key matched no ButtonWithTip,
			// ReturnButton is null and no handler is attached.
			RegisterButton();
			base.Loaded();
		}
		#endregion

		#region EventHandle
		protected void RegisterButton()
		{
			if (null != ReturnButton)
			{
				ReturnButton.Click += new System.EventHandler(this.OnReturnButtonClick);
			}
		}

		public void OnReturnButtonClick(object o, EventArgs e)
		{
			// Nothing happens when GetWizard returns no wizard for this assembly.
			VelmeNix.Panes.StartUpWizard startUpWizard = VelmeNix.Panes.StartUpWizard.GetWizard(Assembly);
			if (null != startUpWizard)
			{
				//close the player if fullscreen is playing
				if (null != DMXApp.theApp.player)
				{
					DMXApp.theApp.View.RaiseRemoteControlEvent(DMXApp.theApp.player.UIParent, RemoteKeys.PgmDown);
				}
				else
				{
					DMXApp.theApp.View.RaiseRemoteControlEvent(DMXApp.theApp.View.CurrentPane, RemoteKeys.PgmDown);
				}
				StartWizard(startUpWizard, Assembly, new CommonUIManaged.UIObjects.Wizard.WizardFinishHandler(this.FinishStartUpWizard));
			}
		}

		/// <summary>Starts the opened start-up wizard at its first step (also the first run's, DMXApp.LaunchStartUpWizard); onFinished ends it.</summary>
		public static void StartWizard(VelmeNix.Panes.StartUpWizard startUpWizard, int Assembly, CommonUIManaged.UIObjects.Wizard.WizardFinishHandler onFinished)
		{
			{
				//create a new wizard session
				VelmeNix.Panes.StartUpSession session = new VelmeNix.Panes.StartUpSession();
				// A new StartUpSession is created on every call, so each run of the wizard starts
				// from an empty session rather than the previous one.
				startUpWizard.SetSession(session);
				//prepare for entering this wizard
				DMXApp.theDMXApp.PrepareForStartUpWizard();
				startUpWizard.OnWizardFinished += onFinished;
				//add pages to this wizard
				System.Collections.Specialized.StringCollection wizardPages = new System.Collections.Specialized.StringCollection();
				// The page list always starts with StartUpWizard4 and ends with StartUpWizard6.
				// StartUpWizard3 is inserted only when recorders exist, so the wizard gets two or
				// three steps.
				wizardPages.Add("StartUpWizard4.xml");
				if (startUpWizard.bHaveRecorders())
				{
					wizardPages.Add("StartUpWizard3.xml");
				}
				wizardPages.Add("StartUpWizard6.xml");
				startUpWizard.AddSteps(wizardPages, Assembly);
			}
		}

		protected void FinishStartUpWizard(CommonUIManaged.UIObjects.Wizard wizard, bool extraAction)
		{
			VelmeNix.App.DMXView view = DMXApp.theDMXApp.View as VelmeNix.App.DMXView;
			// The cast result is used without a null check, so the view is expected to be a
			// DMXView.
			view.SetRegisterViewState(true);
		}
		#endregion
	}
}
