using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;
using Wizard = CommonUIManaged.UIObjects.Wizard;
using CommonUIManaged.Utility;
using Program.Tests.Shell;
using VelmeNix.Plugin;
using Xunit;

namespace Program.Tests.Pictures
{
	/// <summary>My Pictures' Print button starts the print wizard plug-in (both added from just behind the licence check).</summary>
	[Collection("DMX engine")]
	public class PrintWizardJobTests : PicturesHomeFolder
	{
		public PrintWizardJobTests() : base("printpictures")
		{
		}

		/// <summary>
		/// Set by OpenWizard and compared by the tests against what the wizard took as its
		/// selection.
		/// </summary>
		private string[] m_chosen;

		// My Pictures' Print button on photo1 and photo3: the print wizard at its first page
		private Wizard OpenWizard(DMXStart dmx)
		{
			// with no printer the wizard's first page says so in a modal box: fail instead of waiting on it
			Assert.True(System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count > 0, "no printer: start cupsd and add the PDF printer as .ci/run does");
			SettingArgu.PictureSetting_General_HomeDirectory = m_home;
			dmx.AddPluginBehindLicenceCheck(MyPicturesJobTests.Descriptor(dmx, "MyPictures", "MyPictures.MyPicturesPlugIn"), Category.CategoryID.Pictures, LocationKey.Verb.Services);
			DMXPlugInDll print = MyPicturesJobTests.Descriptor(dmx, "PrintWizard", "PrintWizard.PrintWizardPlugin");
			// The print wizard is added under Create, while My Pictures is under Services. Only My
			// Pictures is loaded here; the wizard is reached through the button.
			dmx.AddPluginBehindLicenceCheck(print, Category.CategoryID.Pictures, LocationKey.Verb.Create);
			dmx.Plugins.LoadPluginDllOfType("MyPictures.MyPicturesPlugIn", "");
			dmx.Pump();
			MyPictures.MyPicturesPane pane = (MyPictures.MyPicturesPane)D3DApp.theApp.CurrentPane;

			m_chosen = new[] { Path.Combine(m_home, "photo1.jpg"), Path.Combine(m_home, "photo3.jpg") };
			StringCollection selected = new StringCollection();
			selected.AddRange(m_chosen);
			pane.SelectedThumbList = selected;
			pane.RaiseClickEvent(pane["reserved.button"], EventArgs.Empty);	// Print, the button the print wizard answers
			dmx.Pump();
			// The result is null if the button did not leave a wizard as the current pane, which
			// the first test checks.
			return D3DApp.theApp.CurrentPane as Wizard;
		}

		[Fact]
		public void PrintButtonOpensTheWizardOnTheChosenPictures()
		{
			using (DMXStart dmx = new DMXStart())
			{
				Wizard wizard = OpenWizard(dmx);
				Assert.NotNull(wizard);
				Assert.IsType<PrintWizard.ReviewPage>(wizard.TestCurrentPage);
				Assert.Equal(m_chosen, PrintWizard.PrintWizardPlugin.MyPrintWizardInformation.SelectedPicturesForPrint.Cast<string>());
			}
		}

		private static void Next(DMXStart dmx, Wizard wizard)
		{
			wizard.RaiseClickEvent(wizard["next.button"], EventArgs.Empty);
			dmx.Pump();
		}

		[Fact]
		public void WizardPrintsTwoPicturesTwoUpTwiceOnThePdfPrinter()
		{
			string outDir = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF"); // cups-pdf's Out
			Directory.CreateDirectory(outDir);
			// PDFs already there are excluded so that an older job is never taken for this one.
			string[] before = Directory.GetFiles(outDir, "*.pdf");
			string pdf = null;
			using (DMXStart dmx = new DMXStart())
			{
				Wizard wizard = OpenWizard(dmx);
				PrintWizard.PrintWizardInformation info = PrintWizard.PrintWizardPlugin.MyPrintWizardInformation;
				Next(dmx, wizard);
				Assert.IsType<PrintWizard.SelectPrinterPage>(wizard.TestCurrentPage);

				Assert.Equal(1, info.PrintCopies);	// one copy of the job: the page's copies are the prints of each picture

				Next(dmx, wizard);
				Assert.IsType<PrintWizard.PrintLayoutPage>(wizard.TestCurrentPage);
				Assert.Equal(PrintWizard.PrintWizardInformation.LayoutType.Prints5x7, info.MyLayoutType); // two 5x7 cells a sheet
				CommonUIManaged.UIObjects.ComboBox copies = (CommonUIManaged.UIObjects.ComboBox)wizard.TestCurrentPage["print.copies"];
				Assert.Equal(10, copies.ElementCount); // 1 to 10 copies of each picture
				// One step up from the single copy gives two prints of each picture, as
				// PrintNumber then shows.
				wizard.RaiseClickEvent(copies["plus.button"], EventArgs.Empty);
				Next(dmx, wizard);
				Assert.Equal(2, info.PrintNumber);
				Assert.IsType<PrintWizard.PrintingPage>(wizard.TestCurrentPage);

				// The wait is at most 600 × 100 ms, one minute.
				for (int i = 0; i < 600 && D3DApp.theApp.InProgress; i++)
				{
					System.Threading.Thread.Sleep(100);
					dmx.Pump();
				}
				Assert.False(D3DApp.theApp.InProgress, "printing did not finish");

				// the job through CUPS: one PDF, a sheet for each picture holding its two copies
				// (Finish only after it, as a user would: Finish aborts the print thread, which hands the job to CUPS after the last page)
				for (int i = 0; i < 600 && pdf == null; i++)
				{
					System.Threading.Thread.Sleep(100);
					dmx.Pump();
					// A file counts only once pdfinfo reports its pages, so a PDF still being
					// written is passed over.
					pdf = Directory.GetFiles(outDir, "*.pdf").Except(before).FirstOrDefault(f => Run("pdfinfo", f).Contains("Pages:"));
				}
				// On the printing page Next is Finish.
				Next(dmx, wizard);
			}
			Assert.NotNull(pdf);
			// Skip(2) drops the header line and the rule under it.
			string[] images = Run("pdfimages", "-list " + pdf).Split('\n').Skip(2).Where(l => l.Trim().Length > 0).ToArray();
			// pdfimages: page, num, type, width (photo1 is 64 pixels wide, photo3 192)
			Assert.Equal(new[] { "1:64", "1:64", "2:192", "2:192" }, images.Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).Select(c => c[0] + ":" + c[3]));
			File.Delete(pdf);
		}

		private static string Run(string tool, string args)
		{
			System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo(tool, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
			using (System.Diagnostics.Process p = System.Diagnostics.Process.Start(start))
			{
				// Standard output is read to its end before waiting, so the tool never blocks on a
				// full pipe.
				string output = p.StandardOutput.ReadToEnd();
				p.WaitForExit();
				return output;
			}
		}
	}
}
