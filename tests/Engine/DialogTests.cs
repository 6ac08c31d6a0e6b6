/*
 * Exercises the engine's message box, combo box and wizard on skins built from in-memory XML files
 * keyed by file name. Each test starts a TestSkin app and makes Home.xml the active pane before
 * acting. Because MessageBox.Show blocks until it is answered, the message box tests answer it
 * from a WinForms Timer polling Application.OpenForms. That timer runs on the same thread, inside
 * the box's modal loop, and stops itself once it finds the box.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using Xunit;
using Button = CommonUIManaged.UIObjects.Button;
using ComboBox = CommonUIManaged.UIObjects.ComboBox;
using MessageBox = CommonUIManaged.UIObjects.MessageBox;

namespace Program.Tests.Engine
{
	[Collection("DMX engine")]
	public class DialogTests
	{
		/// <summary>
		/// A bare 640x480 pane with one button, used as the active pane and, in the wizard test, as
		/// the home pane the finished wizard returns to.
		/// </summary>
		private const string HomeXml = "<Pane id=\"home\" width=\"640\" height=\"480\"><Button id=\"go\" offsetLeft=\"10\" offsetTop=\"10\" width=\"50\" height=\"20\"/></Pane>";

		[Fact]
		public void MessageBoxReturnsTheButtonPressed()
		{
			using (TestSkin skin = new TestSkin(new Dictionary<string, string> {
				{ "Strings.ENU.xml", "<Strings><String id=\"OK\">OK</String><String id=\"Cancel\">Cancel</String><String id=\"Yes\">Yes</String><String id=\"No\">No</String></Strings>" },
				{ "Home.xml", HomeXml } }))
			{
				TestSkin.App app = skin.Start();
				app.SetActivePane("Home.xml");
				string[] shown = null;
				// Show below does not return until a button is pressed, so this timer, ticking
				// inside the modal loop, is what presses it.
				Timer press = new Timer();
				press.Interval = 50;
				press.Tick += delegate
				{
					MessageBoxEx box = Application.OpenForms.OfType<MessageBoxEx>().FirstOrDefault();
					if (box == null)
						return;
					// Stopped before acting so a later tick cannot press a second box or press
					// this one twice.
					press.Stop();
					List<EventLabel> buttons = new List<EventLabel>();
					// The EventLabel buttons sit one level down, inside the box's child controls,
					// so only grandchildren are gathered.
					foreach (Control c in box.Controls)
						buttons.AddRange(c.Controls.OfType<EventLabel>());
					// Sorted so the check does not depend on layout order; YesNoCancel with the
					// skin's strings gives Cancel, No, Yes.
					shown = buttons.Select(b => b.Text).OrderBy(t => t).ToArray();
					EventLabel no = buttons.First(b => b.DialogResultValue == DialogResult.No);
					// OnMouseDown is protected, hence reflection; the result asserted below shows
					// the label answers on mouse down.
					typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
						.Invoke(no, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0) });
				};
				press.Start();

				DialogResult result = MessageBox.Show("Delete it?", "Title", MessageBox.DMXMessageBoxButtons.YesNoCancel, 0);

				Assert.Equal(DialogResult.No, result);
				Assert.Equal(new[] { "Cancel", "No", "Yes" }, shown);
				// Show must have closed the box before returning.
				Assert.Empty(Application.OpenForms.OfType<MessageBoxEx>());
			}
		}

		[Fact]
		public void EscapeAnswersNoInABoxWithoutCancel()
		{
			using (TestSkin skin = new TestSkin(new Dictionary<string, string> { { "Home.xml", HomeXml } }))
			{
				skin.Start().SetActivePane("Home.xml");
				Timer escape = new Timer();
				escape.Interval = 50;
				escape.Tick += delegate
				{
					MessageBoxEx box = Application.OpenForms.OfType<MessageBoxEx>().FirstOrDefault();
					if (box == null)
						return;
					escape.Stop();
					// Escape goes through the form's protected OnKeyDown. OKYesNo has no Cancel
					// button, and the expected result is No.
					typeof(Form).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new KeyEventArgs(Keys.Escape) });
				};
				escape.Start();

				// My Pictures' delete box: OK "Yes", Yes "Yes, don't ask again", No
				Assert.Equal(DialogResult.No, MessageBox.Show("Delete it?", "Title", MessageBox.DMXMessageBoxButtons.OKYesNo, 0));
			}
		}

		[Fact]
		public void ComboBoxStepsOverGrayedChoices()
		{
			using (TestSkin skin = new TestSkin(new Dictionary<string, string> {
				{ "Home.xml", "<Pane id=\"home\" width=\"640\" height=\"480\">" +
					"<ComboBox id=\"combo\" offsetLeft=\"10\" offsetTop=\"10\" width=\"300\" height=\"30\">" +
					"<Button id=\"minus.button\" width=\"30\" height=\"30\"/>" +
					"<Text id=\"combo.text\" offsetLeft=\"30\" width=\"240\" height=\"30\" font=\"normal\"/>" +
					"<Button id=\"plus.button\" offsetLeft=\"270\" width=\"30\" height=\"30\"/>" +
					"</ComboBox></Pane>" } }))
			{
				TestSkin.App app = skin.Start();
				Pane home = app.SetActivePane("Home.xml");
				ComboBox combo = (ComboBox)home["combo"];
				combo.AddElement("480p");
				combo.AddElement("720p");
				combo.AddElement("1080p");
				// Index 1 ("720p") is grayed and must be stepped over.
				combo.GrayElement(1);
				int changes = 0;
				combo.SelectionChanged += delegate { changes++; };

				// From index 0, one press of plus skips grayed 1 and lands on 2, "1080p", which
				// the text child then shows.
				Rectangle plus = combo["plus.button"].ItemRect;	// by mouse, as by the Right key
				app.ClickAt(new Point(plus.X + plus.Width / 2, plus.Y + plus.Height / 2));
				Assert.Equal(2, combo.SelectedIndex);
				Assert.Equal("1080p", ((Text)combo["combo.text"]).Name);

				// Plus from the last index wraps to 0, and minus from 0 wraps back to 2. That
				// makes three changes, none for the grayed entry.
				TestSkin.Click(combo["plus.button"]);
				Assert.Equal(0, combo.SelectedIndex);
				TestSkin.Click(combo["minus.button"]);
				Assert.Equal("1080p", combo.SelectedItemText);
				Assert.Equal(3, changes);
			}
		}

		/// <summary>
		/// A wizard frame with instruction and subtitle texts, a page slot and back, cancel and
		/// next buttons.
		/// </summary>
		private const string WizardXml =
			"<Wizard id=\"wizard\" width=\"640\" height=\"480\">" +
			"<Text id=\"instruction.text\" offsetLeft=\"10\" offsetTop=\"10\" width=\"300\" height=\"20\" font=\"normal\"/>" +
			"<Text id=\"subtitle.text\" offsetLeft=\"10\" offsetTop=\"40\" width=\"300\" height=\"20\" font=\"normal\"/>" +
			"<WizardPage id=\"step.page\" offsetTop=\"80\" width=\"640\" height=\"300\"/>" +
			"<Button id=\"back.button\" offsetLeft=\"300\" offsetTop=\"420\" width=\"100\" height=\"30\"/>" +
			"<Button id=\"cancel.button\" offsetLeft=\"410\" offsetTop=\"420\" width=\"100\" height=\"30\"/>" +
			"<Button id=\"next.button\" offsetLeft=\"520\" offsetTop=\"420\" width=\"100\" height=\"30\"/>" +
			"</Wizard>";

		[Fact]
		public void WizardStepsForwardAndBackAndFinishesWithItsResult()
		{
			using (TestSkin skin = new TestSkin(new Dictionary<string, string> {
				{ "Strings.ENU.xml", "<Strings><String id=\"step.text\"> - step [s] of [t]</String><String id=\"button.next\">Next</String><String id=\"button.finish\">Finish</String></Strings>" },
				{ "Home.xml", HomeXml },
				{ "Wizard.xml", WizardXml },
				{ "Step1.xml", "<WizardPage id=\"step1\" offsetTop=\"80\" width=\"640\" height=\"300\"/>" },
				{ "Step2.xml", "<WizardPage id=\"step2\" offsetTop=\"80\" width=\"640\" height=\"300\"/>" } }))
			{
				TestSkin.App app = skin.Start();
				Pane home = app.SetActivePane("Home.xml");
				Wizard wizard = Wizard.GetWizard(0);
				WizardSession session = new WizardSession();
				// The home pane is where the view goes back to once the wizard finishes.
				session.HomePane = home;
				wizard.SetSession(session);
				bool? finished = null;
				wizard.OnWizardFinished += delegate(Wizard w, bool extra) { finished = extra; };
				// Two steps. The next button reads Next on step 1 and Finish on the last step, as
				// the strings table supplies.
				wizard.AddSteps(new StringCollection { "Step1.xml", "Step2.xml" }, 0);
				Button next = (Button)wizard["next.button"];
				Assert.Equal(1, wizard.TestCurrentPage.Step);
				Assert.Equal("Next", next.Name);

				TestSkin.Click(next);
				Assert.Equal(2, wizard.TestCurrentPage.Step);
				Assert.Equal("Finish", next.Name);

				TestSkin.Click(wizard["back.button"]);
				Assert.Equal(1, wizard.TestCurrentPage.Step);
				Assert.True(wizard.TestCurrentPage.Visible);

				// The first click returns to step 2 and the second is Finish. The handler receives
				// false, the view is on home again, and no back actions remain.
				TestSkin.Click(next);
				TestSkin.Click(next);

				Assert.Equal(false, finished);
				Assert.Same(home, app.View.CurrentPane);
				Assert.Equal(0, BackManager.theBackManager.GetActionCount());
			}
		}
	}
}
