// Stands in for Managed DirectX (Microsoft.DirectX): the exceptions Direct3D calls throw.
using System;

namespace Microsoft.DirectX
{
	public class DirectXException : Exception
	{
		public DirectXException(string message) : base(message) { }
	}
}

namespace Microsoft.DirectX.Direct3D
{
	public class GraphicsException : DirectXException
	{
		public GraphicsException(string message) : base(message) { }
	}

	/// <summary>
	/// TestCooperativeLevel and Present here never throw it, while Managed DirectX's do once the
	/// device is lost.
	/// </summary>
	public class DeviceLostException : GraphicsException
	{
		public DeviceLostException() : base("The device is lost.") { }
	}

	public class DeviceNotResetException : GraphicsException
	{
		public DeviceNotResetException() : base("The device is lost but can be reset.") { }
	}

	// The HRESULTs that Device.CheckCooperativeLevel hands out.
	public enum ResultCode
	{
		DeviceLost = unchecked((int)0x88760868),
		DeviceNotReset = unchecked((int)0x88760869)
	}

	public class InvalidCallException : GraphicsException
	{
		public InvalidCallException(string message) : base(message) { }
	}
}
