namespace CommonUIManaged.UIObjects
{
	/// <summary>How a disc is to be played when a pane starts it on its own.</summary>
	public enum PlayType
	{
		START = 0,
		Open = 1,
		TitleRequested = 2,
		PT_PROTECT = 3
	}

	/// <summary>A pane that can start a DVD it is handed (autoplay, command line).</summary>
	public interface IAutoPlaybackDVD
	{
		void AutoPlaybackDVD(string path);
		void AutoPlaybackDVD(string path, PlayType playtype);
	}

	/// <summary>State of the control pane's Play button as the current pane wants it.</summary>
	public enum ButtonState
	{
		Disable = 0,
		DISABLE = 0,
		Disabled = 0,
		Enable = 1,
		Enabled = 1,
		NORMAL = 1,
		Normal = 1,
		normal = 1,
		Exclusive = 2,
		Hide = 3
	}

	/// <summary>A pane that tells the control pane how its Play button should look.</summary>
	public interface IControlPaneStateControl
	{
		ButtonState GetControlPanePlayButtonState();
	}
}
