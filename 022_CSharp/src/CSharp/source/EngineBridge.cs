/*
 * Bridges engine callbacks to managed handlers. Each class here subclasses an engine handler type
 * and keeps the managed target given at construction. On every engine call it converts the
 * arguments to managed types and forwards them: engine SonicText values become new managed
 * SonicText wrappers, integer completion codes are cast to the target's CompletionCode enum, and
 * engine devices or players become new managed wrappers. The burner, reader and player manager
 * build their progress bridges only for a non-null handler and install them with
 * SetProgressHandler.
 */
using System.Runtime.InteropServices;

// The native half of the wrapper: engine start-up and the handler objects the engine calls, each forwarding to the
// managed handler the program gave (as the C++/CLI part of SimpleBurnEngineManaged did through a GCHandle).
internal static class Module
{
    /// <summary>
    /// Starts the engine through its static InitializeEngine call.
    /// </summary>
    public static void InitializeModule()
    {
        SimpleBurnEngine.Engine.InitializeEngine();
    }
}

namespace SimpleBurnEngineManaged
{
    internal class LocalBurnProgressHandler : SimpleBurnEngine.DiscBurner.BurnProgressHandler
    {
        /// <summary>
        /// DiscBurner creates this bridge only with a non-null handler, so the forwarding calls
        /// need no null check.
        /// </summary>
        private DiscBurner.BurnProgressHandler m_Target;

        public LocalBurnProgressHandler(DiscBurner.BurnProgressHandler target)
        {
            m_Target = target;
        }

        public override void OnMessage(global::SonicText sonicText) { m_Target.OnMessage(new SonicText(sonicText)); }
        public override void OnProgress(double progress) { m_Target.OnProgress(progress); }
        /// <summary>
        /// The integer code is cast straight to CompletionCode, so the enum's values must match the
        /// engine's codes.
        /// </summary>
        public override void OnComplete(int code) { m_Target.OnComplete((DiscBurner.BurnProgressHandler.CompletionCode)code); }
        public override void OnError(global::SonicText sonicText) { m_Target.OnError(new SonicText(sonicText)); }
        public override void OnInsertMedia() { m_Target.OnInsertMedia(); }
        /// <summary>
        /// MarshalAs U1 marshals the flag as a one-byte boolean when the call crosses to or from
        /// native code.
        /// </summary>
        public override void OnCancelEnabled([MarshalAs(UnmanagedType.U1)] bool bEnable) { m_Target.OnCancelEnabled(bEnable); }
    };

    /// <summary>
    /// Adds OnBeginTrack, which passes the engine's track index on unchanged.
    /// </summary>
    internal class LocalReadProgressHandler : SimpleBurnEngine.DiscReader.ReadProgressHandler
    {
        private DiscReader.ReadProgressHandler m_Target;

        public LocalReadProgressHandler(DiscReader.ReadProgressHandler target)
        {
            m_Target = target;
        }

        public override void OnBeginTrack(int index) { m_Target.OnBeginTrack(index); }
        public override void OnMessage(global::SonicText sonicText) { m_Target.OnMessage(new SonicText(sonicText)); }
        public override void OnProgress(double progress) { m_Target.OnProgress(progress); }
        /// <summary>
        /// Uses the same cast as for burning: codes map to the reader's CompletionCode by number.
        /// </summary>
        public override void OnComplete(int code) { m_Target.OnComplete((DiscReader.ReadProgressHandler.CompletionCode)code); }
        public override void OnError(global::SonicText sonicText) { m_Target.OnError(new SonicText(sonicText)); }
        public override void OnInsertMedia() { m_Target.OnInsertMedia(); }
    };

    /// <summary>
    /// Bridges the player manager's file transfers, forwarding message, progress, completion and
    /// error.
    /// </summary>
    internal class LocalProgressHandler : SimpleBurnEngine.PortableAudioPlayerManager.ProgressHandler
    {
        private PortableAudioPlayerManager.ProgressHandler m_Target;

        public LocalProgressHandler(PortableAudioPlayerManager.ProgressHandler target)
        {
            m_Target = target;
        }

        public override void OnMessage(global::SonicText sonicText) { m_Target.OnMessage(new SonicText(sonicText)); }
        public override void OnProgress(double progress) { m_Target.OnProgress(progress); }
        public override void OnComplete(int code) { m_Target.OnComplete((PortableAudioPlayerManager.ProgressHandler.CompletionCode)code); }
        public override void OnError(global::SonicText sonicText) { m_Target.OnError(new SonicText(sonicText)); }
    };

    internal class LocalDeviceStatusHandler : SimpleBurnEngine.DeviceManager.DeviceStatusHandler
    {
        private DeviceManager.DeviceStatusHandler m_Target;

        public LocalDeviceStatusHandler(DeviceManager.DeviceStatusHandler target)
        {
            m_Target = target;
        }

        /// <summary>
        /// Each callback makes a new BurnDevice wrapper, so a handler cannot match drives by
        /// reference across events.
        /// </summary>
        public override void OnNewMedia(SimpleBurnEngine.BurnDevice device) { m_Target.OnNewMedia(new BurnDevice(device)); }
        public override void OnNoMedia(SimpleBurnEngine.BurnDevice device) { m_Target.OnNoMedia(new BurnDevice(device)); }
        public override void OnDeviceChanged(SimpleBurnEngine.BurnDevice device) { m_Target.OnDeviceChanged(new BurnDevice(device)); }
        public override void OnDriveNotAvailable(SimpleBurnEngine.BurnDevice device) { m_Target.OnDriveNotAvailable(new BurnDevice(device)); }
    };

    internal class PortableAudioPlayerStatusHandler : SimpleBurnEngine.PortableAudioPlayerManager.DeviceStatusHandler
    {
        private PortableAudioPlayerManager.DeviceStatusHandler m_Target;

        public PortableAudioPlayerStatusHandler(PortableAudioPlayerManager.DeviceStatusHandler target)
        {
            m_Target = target;
        }

        /// <summary>
        /// As with drives, every event wraps the player in a new PortableAudioPlayer.
        /// </summary>
        public override void OnDeviceArrival(SimpleBurnEngine.PortableAudioPlayer device) { m_Target.OnDeviceArrival(new PortableAudioPlayer(device)); }
        public override void OnDeviceRemoval(SimpleBurnEngine.PortableAudioPlayer device) { m_Target.OnDeviceRemoval(new PortableAudioPlayer(device)); }
        public override void OnMediaArrival(SimpleBurnEngine.PortableAudioPlayer device) { m_Target.OnMediaArrival(new PortableAudioPlayer(device)); }
        public override void OnMediaRemoval(SimpleBurnEngine.PortableAudioPlayer device) { m_Target.OnMediaRemoval(new PortableAudioPlayer(device)); }
    };
}
