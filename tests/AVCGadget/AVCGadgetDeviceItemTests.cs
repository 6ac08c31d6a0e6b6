/*
 * Builds gadget device items from middle-layer device descriptions and checks how the connected
 * flag drives them: a zero flag gives a removable, enabled item in the disconnected state, a later
 * nonzero flag moves it to idle, and an item already in progress keeps that state.
 */
extern alias avcwpf;
using AVCMidLayerInterfacesLib;
using avcwpf::UIBind;
using Xunit;

namespace Program.Tests
{
	// The gadget's device items (002 UIBind DeviceModeData), as ModeList.UpdateMode builds them from the middle layer's
	// device descriptions when a device connects or goes away.
	public class AVCGadgetDeviceItemTests
	{
		/// <summary>
		/// Only the connected flag differs between calls, so each Update sees the same drive and
		/// device IDs.
		/// </summary>
		static FML_DeviceDesc Desc(int connected)
		{
			return new FML_DeviceDesc { bConnected = connected, bszDeviceID = "E:\\", bszDeviceID2 = "USB#E", bszFriendlyName = "Player" };
		}

		[Fact]
		public void DisconnectedDeviceCanBeRemovedAndBecomesIdleWhenItReconnects()
		{
			DeviceModeData item = new DeviceModeData(Desc(0));
			Assert.Equal(eMode.M_DEVICE, item.Mode);
			Assert.Equal("E:\\", item.ModeID);
			Assert.Equal("USB#E", item.DeviceID);
			Assert.Equal(eModeState.MS_DISCONNECT, item.ModeState);
			Assert.True(item.CanRemove);
			Assert.True(item.IsEnable);

			item.Update(Desc(1));
			Assert.Equal(eModeState.MS_IDLE, item.ModeState);
			Assert.False(item.CanRemove);
		}

		[Fact]
		public void ConnectedReportDoesNotResetABusyDevice()
		{
			DeviceModeData item = new DeviceModeData(Desc(1));
			item.ModeState = eModeState.MS_PROGRESSING;
			item.Update(Desc(1));
			Assert.Equal(eModeState.MS_PROGRESSING, item.ModeState);
			item.Update(Desc(2));
			Assert.Equal(eModeState.MS_PROGRESSING, item.ModeState);
		}
	}
}
