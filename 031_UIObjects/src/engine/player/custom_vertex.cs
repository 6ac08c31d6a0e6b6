namespace CommonUIManaged.Engine
{
	/// <summary>A corner of the quad a player draws its video frame on: screen position, texture position and colour.</summary>
	public class custom_vertex
	{
		public float X;
		public float Y;
		public float Z;
		public float Tu;
		public float Tv;
		public int Color;
	}
}
