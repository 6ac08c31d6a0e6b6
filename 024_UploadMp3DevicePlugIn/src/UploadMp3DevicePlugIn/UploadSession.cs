/*
 * Abstract wizard session shared by the pages. It provides the selected-tracks handler, the device
 * handler and UploadFileList, which ArrangeTracksPage.Next fills and UploadingPage writes.
 */
using System.Collections.Specialized;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using CommonUIManaged.PlugIn;

namespace UploadMp3Device
{
	/// <summary>
	/// Summary description for UploadSession.
	/// </summary>
	public abstract class UploadSession : WizardSession
	{
		public abstract bool Validate();
		public abstract TaltaRoMediaHandler GetTaltaRoMediaHandler();
		public abstract TrackMediaHandler GetMediaHandler();
		public StringCollection UploadFileList;
	}
}
