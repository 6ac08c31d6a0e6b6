namespace CommonUIManaged.Engine
{
	/// <summary>
	/// Keys of the remote control as the window receives them: WM_APPCOMMAND command ids
	/// (D3DApp.GetAppCommandLParam) and the eHome remote's own buttons. Names of equal meaning share a value.
	/// </summary>
	public enum RemoteKeys
	{
		Remote_UNKNOWN = 0,
		VK_BROWSER_BACK = 1,
		VK_BROWSER_FORWARD = 2,
		APPCOMMAND_VOLUME_MUTE = 8,
		VK_MUTE = 8,
		Remote_VOLUME_MUTE = 8,
		APPCOMMAND_VOLUME_DOWN = 9,
		VolumeDown = 9,
		Remote_VOLUME_DOWN = 9,
		APPCOMMAND_VOLUME_UP = 10,
		VolumeUp = 10,
		Remote_VOLUME_UP = 10,
		APPCOMMAND_MEDIA_NEXTTRACK = 11,
		VK_MEDIA_NEXT_TRACK = 11,
		APPCOMMAND_MEDIA_PREVIOUSTRACK = 12,
		VK_MEDIA_PREV_TRACK = 12,
		APPCOMMAND_MEDIA_STOP = 13,
		VK_MEDIA_STOP = 13,
		VK_PAUSE_PLAY = 14,
		APPCOMMAND_MEDIA_PLAY = 46,
		VK_MEDIA_PLAY = 46,
		APPCOMMAND_MEDIA_PAUSE = 47,
		VK_MEDIA_PAUSE = 47,
		APPCOMMAND_MEDIA_FAST_FORWARD = 49,
		SSR_KEY_FF = 49,
		APPCOMMAND_MEDIA_REWIND = 50,
		SSR_KEY_REW = 50,
		APPCOMMAND_MEDIA_CHANNEL_UP = 51,
		APPCOMMAND_MEDIA_CHANNEL_DOWN = 52,
		PgmDown = 52,
		// eHome remote buttons
		// the toolbar's Home (TransPane): a value of its own, as 13 is APPCOMMAND_MEDIA_STOP
		RemoteKeys_Home = 0x100,
		VK_MENU = 0x24,
		DVD_MENU = 0x24,
		Remote_DVD = 0x25,
		Remote_MUSIC = 0x47,
		Remote_PICTURE = 0x49,
		Remote_MOVIE = 0x4A,
		DVD_AUDIO = 0x4C,
		SGKEY_AUDIO = 0x4C,
		DVD_SUBTITLE = 0x4D,
		SETUP = 0x50,
		Remote_XBOX = 0x51
	}
}
