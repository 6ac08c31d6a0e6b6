using System;
using Microsoft.DirectX.Direct3D;
using CommonUIManaged.Engine;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Fills and draws the overlap list of a VideoPlaybackPane (the disc's playlists/programs/chapters shown over the video).
	/// </summary>
	public interface OverlapListHandler
	{
		void RegisterList(OverlapList list);
		void UnRegisterList();
		bool NeedOverlap();
		void FillList(BasicPlayer player);
		void DrawList(PlayerBase player, Device device);
	}
}
