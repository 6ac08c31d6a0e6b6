/*
 * Session over the tracks picked in the music pane. The selected-tracks handler exists from
 * construction, but the device handler is created only when Validate succeeds.
 * GetTaltaRoMediaHandler and Destroy therefore depend on a successful Validate.
 */
using CommonUIManaged.Engine;

namespace UploadMp3Device
{
	/// <summary>
	/// Summary description for UploadSessionImpl.
	/// </summary>
	internal class UploadSessionImpl : UploadSession
	{
		private TaltaRoMediaHandlerImpl mTaltaRoMediaHandler;
		private SelectedTracksMediaHandlerImpl mMediaHandler = null;

		public UploadSessionImpl(CDCollection allTracks)
		{
			mMediaHandler = new SelectedTracksMediaHandlerImpl(allTracks);
		}

		public override bool Validate()
		{
			bool f = mMediaHandler.Validate();
			if (f)
			{
				mTaltaRoMediaHandler = new TaltaRoMediaHandlerImpl();
			}

			return f;
		}

		public override TaltaRoMediaHandler GetTaltaRoMediaHandler()
		{
			return mTaltaRoMediaHandler;
		}

		public override TrackMediaHandler GetMediaHandler()
		{
			return mMediaHandler;
		}

		public override void Destroy()
		{
			mTaltaRoMediaHandler.Dispose();
		}
	}
}
