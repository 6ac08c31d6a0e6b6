using System.Drawing;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// A playing pane that can shrink into a corner of the screen ("follow me") while the user goes on to
	/// other screens, and come back to full screen.
	/// </summary>
	public interface IDMXFollowMe
	{
		Pane GetAttachedPane();
		bool IsFollowMeEnabled();
		bool IsFollowMeMode();
		void SetToFollowMe();
		void SetToNormal();
		void SetCallerPane(Pane pane);
		Pane GetCallerPane();
		string GetID();
		void AdjustPosition(Rectangle rect);
		void MakePause();
		void MakePlay();
		void StopPlaying();
	}
}
