namespace VelmeNix.Controls
{
	/// <summary>
	/// Messages the volume controls post to the DMX window; DMXApp.WndProc answers 1058 (as it does the mixer's own
	/// line/control change messages 976/977) by refreshing the volume buttons.
	/// </summary>
	public enum SystemMessage : uint
	{
		VolumeChange = 1058,
		VolumeReload = 1058,
	}
}
