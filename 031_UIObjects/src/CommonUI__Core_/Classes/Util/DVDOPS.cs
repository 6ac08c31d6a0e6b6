namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// The user operations a DVD forbids at a point of the disc (its UOP bits, as the DVD-Video
	/// specification numbers them); a set bit disables the operation.
	/// </summary>
	public enum DVDOPS : uint
	{
		UOP_SEEKTIME_DISABLE = 0x00000001,		// time play / time search
		UOP_SEEKTITLE_DISABLE = 0x00000004,		// title play
		UOP_STOP_DISABLE = 0x00000008,
		UOP_PREV_DISABLE = 0x00000040,			// previous program
		UOP_NEXT_DISABLE = 0x00000080,			// next program
		UOP_FF_DISABLE = 0x00000100,			// forward scan
		UOP_RR_DISABLE = 0x00000200,			// backward scan
		UOP_MENUCALL_TITLE = 0x00000400,
		UOP_MENUCALL_ROOT = 0x00000800,
		UOP_MENUCALL_SUBPICTURE = 0x00001000,
		UOP_MENUCALL_AUDIO = 0x00002000,
		UOP_MENUCALL_ANGLE = 0x00004000,
		UOP_MENUCALL_CHAPTER = 0x00008000,
		UOP_PLAY_DISABLE = 0x00010000,			// resume
		UOP_PAUSE_DISABLE = 0x00080000,			// pause on
		UOP_AUDIO_CHANGE = 0x00100000,
		UOP_SUBPICTURE_CHANGE = 0x00200000,
		UOP_ANGLE_CHANGE = 0x00400000
	}
}
