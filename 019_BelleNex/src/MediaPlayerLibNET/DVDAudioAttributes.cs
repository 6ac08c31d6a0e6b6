/*
 * A native audio attributes struct whose fields are laid out in declared order and packed to at
 * most four-byte alignment.
 */
using System.Runtime.InteropServices;
namespace BelleNex
{
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct DVDAudioAttributes
    {
        public int Language;
        public byte bNumberOfChannels;
        public DVD_AUDIOFORMAT format;
    }
}
