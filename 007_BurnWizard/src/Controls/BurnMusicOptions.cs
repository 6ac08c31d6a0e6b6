using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;

namespace BurnWizard.Controls
{
	/// <summary>
	/// All of option settings that is needed in Audio burning.
	/// </summary>
	public class BurnMusicOptions : BurnOptions
	{
		/// <summary>
		/// The audio file list to be burned.
		/// </summary>
		private CDCollection m_trackList;

		/// <summary>
		/// Constructor
		/// </summary>
		public BurnMusicOptions(CDCollection tracklist)
		{
			this.m_trackList = tracklist;
		}

		/// <summary>
		/// Gets the audio file list to be burned.
		/// </summary>
		/// <returns>Returns the audio file list to be burned.</returns>
		public CDCollection TrackList
		{
			get
			{
				// Returns the collection given to the constructor; the audio drive page adds every
				// track in it to the burner.
				return m_trackList;
			}
		}

		
	}
}
