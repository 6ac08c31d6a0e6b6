namespace DVDPlayback.Controls
{
    using CommonUIManaged.Engine;

    /// <summary>The string tables IAPlayer reads: Beacon (the upgrade notices) is the common table of the DMX skin, where the
    /// VelmeNix copy of IAPlayer.LaunchUpgradeApp reads the same strings.</summary>
    public class StringTable
    {
        public const ResourceManager.StringSource Beacon = ResourceManager.StringSource.UICommonString;
    }
}
