// Stand-in for the BDAV objects of the Sonic player engine (BelleNex.BDAVDirectoryClass, BDAVPlayListClass, BDAVPlayListsClass,
// BDAVAudioClass, BDAVMarksClass COM objects): a BDAV disc folder's BDAV/STREAM/*.m2ts recordings are its play lists, their
// audio streams are read from the transport stream's program map, and each chapter is a mark. A protected directory keeps
// its four-character PIN in BDAV\PIN (the stand-in's record of the protection the recorder wrote); it unlocks when the
// PIN given (the characters packed high byte first, as the caller packs them) matches.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace BelleNex
{
	public class BDAVDirectoryClass : IBDAVDirectory, BDAVDirectory
	{
		SonicTexturePlayerClass player;
		string pin;
		bool unlocked;
		internal BDAVDirectoryClass(SonicTexturePlayerClass player)
		{
			this.player = player;
			string file = System.IO.Path.Combine(System.IO.Path.Combine(Disc.Local(player.Path), "BDAV"), "PIN");
			if (File.Exists(file)) pin = File.ReadAllText(file).Trim();
		}

		public BDAVPlayLists AllPlayLists { get { return new BDAVPlayListsClass(player); } }
		public BDAVPlayList CurrentPlayList { get { return player.TitleCount == 0 ? null : new BDAVPlayListClass(player, player.CurrentTitleIndex); } }
		public bool HasThumbnail { get { return false; } }
		public int Thumbnail { get { return 0; } }
		public bool IsProtected { get { return pin != null; } }
		public bool IsResumeValid { get { return player.ResumeMark() != null; } }
		public bool IsUnlocked { get { return pin == null || unlocked; } }
		public int PIN
		{
			set
			{
				if (pin == null || pin.Length != 4) return;
				unlocked = value == (pin[0] << 24) + (pin[1] << 16) + (pin[2] << 8) + pin[3];
			}
		}
		public uint GetPlayListNumber(SMP_BDAV_PlayList_Type type) { return (uint)player.TitleCount; }
		public uint GetDuration(SMP_BDAV_PlayList_Type type) { double d = 0; for (int i = 0; i < player.TitleCount; i++) d += player.TitleAt(i).Length; return (uint)d; }
		public void Play(SMP_BDAV_PlayList_Type type) { if (!IsUnlocked) return; player.JumpTo(0, 0); player.Play(); }
		public void Resume() { player.RestoreBookmark(); }
		public void Replay() { player.JumpTo(player.CurrentTitleIndex, 0); }
	}

	public class BDAVPlayListsClass : IBDAVPlayLists, BDAVPlayLists, IEnumerable
	{
		List<BDAVPlayListClass> list = new List<BDAVPlayListClass>();
		internal BDAVPlayListsClass(SonicTexturePlayerClass player) { for (int i = 0; i < player.TitleCount; i++) list.Add(new BDAVPlayListClass(player, i)); }
		public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
		public object Item(object index) { return list[Convert.ToInt32(index)]; }
	}

	public class BDAVPlayListClass : IBDAVPlayList, BDAVPlayList
	{
		SonicTexturePlayerClass player;
		int index;
		DiscTitle title;
		List<int> audio;

		internal BDAVPlayListClass(SonicTexturePlayerClass player, int index)
		{
			this.player = player; this.index = index; title = player.TitleAt(index);
			audio = AudioStreamTypes(title.Chapters[0].File);
		}

		DateTime Recorded { get { return File.GetLastWriteTime(title.Chapters[0].File); } }
		public string Name { get { return title.Name; } }
		public string ChannelName { get { return ""; } }
		public uint Channel { get { return 0; } }
		public uint RecYear { get { return (uint)Recorded.Year; } }
		public uint RecMonth { get { return (uint)Recorded.Month; } }
		public uint RecDay { get { return (uint)Recorded.Day; } }
		public int AudioNumber { get { return audio.Count; } }
		public BDAVAudio CurrentAudio { set { player.Audio = ((BDAVAudioClass)value).Index; } }
		public bool HasThumbnail { get { return false; } }
		public int Thumbnail { get { return 0; } }
		public uint GetPlayItemDuration(uint playitem) { return (uint)title.Chapters[(int)playitem].Length; }
		public BDAVMarkEnum GetMarks(SMP_BDAV_MarkType type) { return new BDAVMarksClass(title); }
		public void Play() { player.JumpTo(index, 0); player.Play(); }
		public void Resume() { player.RestoreBookmark(); }
		public void StartPlayItem(uint playitem) { player.JumpTo(index, title.Chapters[(int)playitem].Start); }
		public BDAVAudio GetAudio(uint index) { return new BDAVAudioClass((int)index, audio[(int)index]); }
		public BDAVVideo GetVideo(uint index) { throw new NotSupportedException(); }
		public void SelectGroup(uint group) { }

		// Stream types of the audio streams in the program map of a BDAV transport stream (192-byte packets).
		static List<int> AudioStreamTypes(string file)
		{
			List<int> types = new List<int>();
			byte[] b = new byte[Math.Min(new FileInfo(file).Length, 192 * 4096)];
			using (FileStream fs = File.OpenRead(file)) fs.Read(b, 0, b.Length);
			for (int p = 4; p + 188 <= b.Length; p += 192)
			{
				if (b[p] != 0x47 || (b[p + 1] & 0x40) == 0) continue;          // sync byte, payload unit start
				int s = p + 4 + ((b[p + 3] & 0x20) != 0 ? 1 + b[p + 4] : 0);   // skip adaptation field
				s += 1 + b[s];                                                // pointer field
				if (s + 12 > p + 188 || b[s] != 0x02) continue;                // program map section
				int end = Math.Min(s + 3 + (((b[s + 1] & 0x0F) << 8) | b[s + 2]) - 4, p + 188);
				int e = s + 12 + (((b[s + 10] & 0x0F) << 8) | b[s + 11]);
				for (; e + 5 <= end; e += 5 + (((b[e + 3] & 0x0F) << 8) | b[e + 4]))
					if (b[e] == 0x03 || b[e] == 0x04 || b[e] == 0x0F || b[e] == 0x80 || b[e] == 0x81) types.Add(b[e]);
				break;
			}
			return types;
		}
	}

	public class BDAVAudioClass : IBDAVAudio, BDAVAudio
	{
		internal int Index;
		int type;
		internal BDAVAudioClass(int index, int type) { Index = index; this.type = type; }
		public SMP_BDAV_StreamCodingTypes CodingType { get { return (SMP_BDAV_StreamCodingTypes)type; } }
		public uint GetUniqueID() { return (uint)Index; }
	}

	// The chapter marks of a play list (BDAVMarks; GetMarks hands it out as BDAVMarkEnum).
	public class BDAVMarksClass : IBDAVMarks, BDAVMarks, BDAVMarkEnum, IEnumerable
	{
		List<DiscChapter> marks;
		internal BDAVMarksClass(DiscTitle title) { marks = title.Chapters; }
		public int Count { get { return marks.Count; } }
		public IEnumerator GetEnumerator() { return marks.GetEnumerator(); }
		public object Item(object index) { return marks[Convert.ToInt32(index)]; }
	}
}
