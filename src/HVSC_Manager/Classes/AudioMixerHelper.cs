using System;
using System.Runtime.InteropServices;

namespace HVSC_Manager.Classes
{
    /// <summary>
    /// Sets the master wave volume (0 to 65535) on both channels.
    /// </summary>
    public static class AudioMixerHelper
    {
        [DllImport("winmm.dll")]
        private static extern int waveOutSetVolume(IntPtr hwo, uint dwVolume);

        public static void SetVolume(int intVolume)
        {
            uint level = (uint)(intVolume & 0xFFFF);
            waveOutSetVolume(IntPtr.Zero, level | (level << 16));
        }
    }
}
