using System;
using System.Collections;

namespace CommonUIManaged.HTML_SDK
{
	/// <summary>
	/// The Media Center object HTML applications script (window.external.MediaCenter); DMXState implements it.
	/// </summary>
	public interface IMediaCenter
	{
		int CreateDesktopShortcut(string sTitle, string sUrl);
		bool CreateEntryPointShortcut(string shortcutGuid, string entryPointGuid, string category, string name, string description, string context, string thumbnailUrl);
		void CreateMCL(string Name, string Url, string StartImageUrl, string ThumbnailUrl, Int32 Category, Int32 Type, Int32 Capabilities, string Description, string CompanyName);
		void DeleteEntryPointShortcut(string shortcutId, string entrypointId, string category);
		int Dialog(string text, string caption, Int32 nType, Int32 timeout, bool modal);
		int DialogEx(string text, string caption, IEnumerable buttons, Int32 timeout, bool modal, string imagePath, string onClose);
		int DialogNotification(string text, IEnumerable buttons, Int32 nTimeout, string sImagePath, string onClose);
		bool DoesMCLExist(Int32 Category, string Url);
		bool IsApplicationActive(string appGuid);
		bool IsEntryPointRegistered(string entryPointId);
		bool IsForegroundApplication(string entryPointId);
		int NavigateToPage(string pageId, string param);
		bool PlayMediaEx(int mediaType, string mediaLocation, bool addToQueue);
		int RegisterApplication(string sXMLAppInfo, bool fUnRegister, bool fAllUsers);
		void ReturnToApplication();
		void ScheduleRecording(string sXML);
		AudioMixer AudioMixer { get; }
		Capabilities Capabilities { get; }
		CustomViewPort CustomViewPort { get; }
		Experience Experience { get; }
		SharedViewPort SharedViewPort { get; }
		MediaContext MediaContext { get; }
		ParentalControlSelector ParentalControl { get; }
		bool IsMCEEnabled();
	}

	/// <summary>The Media Center events an HTML application's host passes on (DMXState receives them).</summary>
	public interface IMediaCenterEventSink
	{
		void onAPMResume();
		void onReturnFromMediaCenter();
		void onTVRecordStateChange(string TunerID, bool RecordingFlag);
		void ReEnterDirectXExclusiveMode();
		void onPlayStateChange();
		bool onRemoteEvent(int keyCode);
		void onScaleEvent(float ScaleAmount);
	}

	/// <summary>Media types of PlayMediaEx and Experience.Type.</summary>
	public class DMX_Browser_MediaType
	{
		public const int DMX_Browser_MediaType_Audio = 1;
		public const int DMX_Browser_MediaType_Video = 2;
	}

	/// <summary>What Dialog returns to the script (the Windows dialog result numbers).</summary>
	public enum DMX_Browser_MessageBoxResult
	{
		IDOK = 1,
		IDCANCEL = 2,
		IDRETRY = 4,
		IDCONTINUE = 11,
		IDTIMEOUT = 32000
	}

	/// <summary>The sound level and mute the HTML application and the remote change.</summary>
	public class AudioMixer : CommonUIManaged.Engine.VolumeControl
	{
		private const int Step = 5;

		/// <summary>The level in percent of the program's sound level (D3DApp.Volume is this mixer).</summary>
		public int Volume
		{
			get { return (int)Math.Round(100.0 * (GetVolume() - GetMinVolume()) / (GetMaxVolume() - GetMinVolume())); }
			set { SetVolumeValue(value); }
		}
		public bool Mute { get { return GetMute(); } set { SetMute(value); } }
		public void VolumeUp() { Volume = Volume + Step; SetMute(false); }
		public void VolumeDown() { Volume = Volume - Step; }
	}

	/// <summary>What the host lets HTML applications do.</summary>
	public class Capabilities
	{
	}

	/// <summary>
	/// The place an HTML application gives to a playing pane inside its page: the pane shown there, its rectangle and visibility.
	/// </summary>
	public class CustomViewPort
	{
		private Rectangle m_rect = new Rectangle(0, 0, 0, 0);
		private CommonUIManaged.UIObjects.Pane m_pane;
		private bool m_visible;

		public Rectangle Rectangle
		{
			get { return m_rect; }
			set
			{
				m_rect = value;
				if (m_pane != null)
					m_pane.OriginalRect = m_rect.ToDotNetRectangle();
			}
		}

		public System.Drawing.Rectangle CurrentRect
		{
			get { return m_rect.ToDotNetRectangle(); }
			set { Rectangle = new Rectangle(value.Left, value.Top, value.Width, value.Height); }
		}

		public CommonUIManaged.UIObjects.Pane Pane
		{
			get { return m_pane; }
			set
			{
				m_pane = value;
				if (m_pane != null)
				{
					m_pane.CurrentMode = CommonUIManaged.UIObjects.Pane.Mode.CustomViewport;
					m_pane.OriginalRect = m_rect.ToDotNetRectangle();
				}
			}
		}

		public bool Visible
		{
			get { return m_visible; }
			set
			{
				m_visible = value;
				if (!m_visible)
					m_pane = null;
			}
		}
	}
}
