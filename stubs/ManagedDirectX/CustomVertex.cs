// Stands in for Managed DirectX (Microsoft.DirectX.Direct3D.CustomVertex): the screen-space vertex layouts the program fills.
namespace Microsoft.DirectX.Direct3D
{
	/// <summary>
	/// Unlike Managed DirectX's, these have no constructors, Position property or StrideSize.
	/// </summary>
	public struct CustomVertex
	{
		public struct TransformedColored
		{
			public const VertexFormats Format = VertexFormats.Transformed | VertexFormats.Diffuse;
			public float X, Y, Z, Rhw;
			public int Color;
		}

		public struct TransformedColoredTextured
		{
			public const VertexFormats Format = VertexFormats.Transformed | VertexFormats.Diffuse | VertexFormats.Texture1;
			public float X, Y, Z, Rhw;
			public int Color;
			public float Tu, Tv;
		}

		public struct TransformedTextured
		{
			public const VertexFormats Format = VertexFormats.Transformed | VertexFormats.Texture1;
			public float X, Y, Z, Rhw;
			public float Tu, Tv;
		}
	}
}
