/*
 * A button bound to a media track that shows the track's title and duration in child text objects,
 * and switches to a warning label while the track is unavailable. Setting Track looks up those
 * children, fills them in, subscribes to the track's status event and then calls the handler once,
 * so the current state shows at once.
 */
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System.Xml;
using System.Windows.Forms;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Utility;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Summary description for TrackButton.
	/// </summary>
	public class TrackButton : Button
	{
		MediaTrack		m_track = null;
		Text			mTitle;
		Text			mWarningTitle;

		public TrackButton(UIObject parent, XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
		}

		public MediaTrack Track
		{
			get { return m_track; }
			set 
			{
				m_track = value;
				mTitle = this["text"] as Text;
				mWarningTitle = this["unavailable.text"] as Text;
				Text mTime = this["time"] as Text;

				// A child named "text" must exist, since mTitle is used without a null check.
				mTitle.Name = m_track.Title;

				if (mTime != null)
					mTime.Name = m_track.Duration;

				m_track.OnMediaTrackStatusChanged += new MediaTrack.MediaTrackStatusChangeHandler(OnMediaTrackStatusChanged);
				OnMediaTrackStatusChanged(m_track.IsAvailable);
			}
		}

		public override string GetItemSelectString()
		{
			return m_track.FileName;
		}

		private void OnMediaTrackStatusChanged(bool isAvailable)
		{
			if (isAvailable)
			{
				mTitle.Visible = true;
				if (mWarningTitle != null)
					mWarningTitle.Visible = false;
			}
			else
			{
				// Without an "unavailable.text" child, an unavailable track leaves the title shown
				// as it was.
				if (mWarningTitle != null)
				{
					mTitle.Visible = false;
					mWarningTitle.Name = "! " + m_track.Title + " (" + ResourceManager.theResourceManager.GetString(Assembly, "error.track.unavailable") + ")";
					mWarningTitle.Visible = true;
				}
			}
		}
	}
}
