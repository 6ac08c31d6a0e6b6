// Stands in for Managed DirectX (Microsoft.DirectX.Direct3D): the enumerations the program uses, with Direct3D 9's values.
using System;

namespace Microsoft.DirectX.Direct3DX
{
	// The program imports this namespace; nothing of it is used.
	internal static class NamespaceMarker { }
}

namespace Microsoft.DirectX.DirectDraw
{
	// The program imports this namespace; nothing of it is used.
	internal static class NamespaceMarker { }
}

namespace Microsoft.DirectX.Direct3D
{
	public enum DeviceType { Hardware = 1, Reference = 2, Software = 3 }

	[Flags]
	public enum CreateFlags { FpuPreserve = 0x2, MultiThreaded = 0x4, SoftwareVertexProcessing = 0x20, HardwareVertexProcessing = 0x40, MixedVertexProcessing = 0x80 }

	public enum SwapEffect { Discard = 1, Flip = 2, Copy = 3 }

	public enum PresentInterval { Default = 0, One = 1, Immediate = unchecked((int)0x80000000) }

	[Flags]
	public enum ClearFlags { Target = 1, ZBuffer = 2, Stencil = 4 }

	public enum Format { Unknown = 0, R8G8B8 = 20, A8R8G8B8 = 21, X8R8G8B8 = 22, R5G6B5 = 23, X1R5G5B5 = 24 }

	public enum Pool { Default = 0, Managed = 1, SystemMemory = 2, Scratch = 3 }

	[Flags]
	public enum Usage { None = 0, RenderTarget = 0x1, WriteOnly = 0x8, Dynamic = 0x200 }

	[Flags]
	public enum LockFlags { None = 0, ReadOnly = 0x10, NoOverwrite = 0x1000, Discard = 0x2000 }

	public enum Blend { Zero = 1, One = 2, SourceColor = 3, InvSourceColor = 4, SourceAlpha = 5, InvSourceAlpha = 6, DestinationAlpha = 7, InvDestinationAlpha = 8, DestinationColor = 9, InvDestinationColor = 10 }

	public enum TextureFilter { None = 0, Point = 1, Linear = 2, Anisotropic = 3 }

	public enum TextureOperation { Disable = 1, SelectArg1 = 2, SelectArg2 = 3, Modulate = 4, Modulate2X = 5, Modulate4X = 6, Add = 7, BlendDiffuseAlpha = 12, BlendTextureAlpha = 13, BlendFactorAlpha = 14 }

	public enum TextureArgument { Diffuse = 0, Current = 1, Texture = 2, TFactor = 3 }

	public enum TextureStageStates { ColorOperation = 1, ColorArg1 = 2, ColorArg2 = 3, AlphaOperation = 4, AlphaArg1 = 5, AlphaArg2 = 6 }

	public enum PrimitiveType { PointList = 1, LineList = 2, LineStrip = 3, TriangleList = 4, TriangleStrip = 5, TriangleFan = 6 }

	public enum MultiSampleType { None = 0 }

	public enum ImageFileFormat { Bmp = 0, Jpg = 1, Tga = 2, Png = 3 }

	[Flags]
	public enum Filter { None = 1, Point = 2, Linear = 3, Triangle = 4, Box = 5 }

	[Flags]
	public enum VertexFormats { None = 0, Transformed = 0x4, Diffuse = 0x40, Texture1 = 0x100 }

	[Flags]
	public enum DrawTextFormat { Top = 0, Left = 0, Center = 0x1, Right = 0x2, VerticalCenter = 0x4, Bottom = 0x8, WordBreak = 0x10, SingleLine = 0x20, ExpandTabs = 0x40, NoClip = 0x100, CalculateRect = 0x400, EndEllipsis = 0x8000 }

	public enum FontWeight { DoNotCare = 0, Thin = 100, Light = 300, Regular = 400, Normal = 400, Medium = 500, SemiBold = 600, Bold = 700, Heavy = 900 }

	public enum FontQuality { Default = 0, Draft = 1, Proof = 2, NonAntiAliased = 3, AntiAliased = 4, ClearType = 5 }
}
