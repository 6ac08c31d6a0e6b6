using System;
using System.Xml;
using System.Windows.Forms;
using CommonUIManaged.Utility;
using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;
using CommonUIManaged.UIObjects;

namespace WIAImport
{
	/// <summary>
	/// Page whose only own behaviour is its subtitle; picking a destination folder is handled by
	/// SelectPicturesPage.
	/// </summary>
	public class DestinationPage : WizardPage
	{
		public DestinationPage(UIObject parent, XmlNode node, int iAssembly) : base (parent, node, iAssembly)
		{
			// Sub Class initialization code goes here
			// Like, Initialization of all UI Object
			SetSubTitle("title.select.layout");
		}

		

	}
}
