// Stand-in (not the real thing) for the Windows Core Audio endpoint API.
// One shared default device per process keeps a master volume (0..1) and
// reports changes; no audio is measured, so the peak meter reads 0.
namespace CoreAudioApi
{
    /// <summary>
    /// Every endpoint request, whatever its flow and role, returns one shared device, unlike
    /// Windows, which gives render and capture separate endpoints; out-of-range volume levels are
    /// clamped here, where Windows rejects them with an error.
    /// </summary>
    public enum EDataFlow { eRender, eCapture, eAll }

    public enum ERole { eConsole, eMultimedia, eCommunications }

    public delegate void AudioEndpointVolumeNotificationDelegate(AudioVolumeNotificationData data);

    public class MMDeviceEnumerator
    {
        private static readonly MMDevice defaultDevice = new MMDevice();

        public MMDevice GetDefaultAudioEndpoint(EDataFlow dataFlow, ERole role)
        {
            return defaultDevice;
        }
    }

    public class MMDevice
    {
        private readonly AudioEndpointVolume volume = new AudioEndpointVolume();
        private readonly AudioMeterInformation meter = new AudioMeterInformation();

        internal MMDevice() { }

        public AudioEndpointVolume AudioEndpointVolume
        {
            get { return volume; }
        }

        public AudioMeterInformation AudioMeterInformation
        {
            get { return meter; }
        }
    }

    public class AudioEndpointVolume
    {
        private float level = 1.0f;

        internal AudioEndpointVolume() { }

        public event AudioEndpointVolumeNotificationDelegate OnVolumeNotification;

        public float MasterVolumeLevelScalar
        {
            get { return level; }
            set
            {
                float v = value;
                if (float.IsNaN(v) || v < 0f) v = 0f;
                if (v > 1f) v = 1f;
                level = v;
                AudioEndpointVolumeNotificationDelegate handler = OnVolumeNotification;
                if (handler != null)
                    handler(new AudioVolumeNotificationData(level));
            }
        }
    }

    public class AudioVolumeNotificationData
    {
        private readonly float masterVolume;

        public AudioVolumeNotificationData(float masterVolume)
        {
            this.masterVolume = masterVolume;
        }

        public float MasterVolume
        {
            get { return masterVolume; }
        }
    }

    public class AudioMeterInformation
    {
        internal AudioMeterInformation() { }

        public float MasterPeakValue
        {
            get { return 0f; }
        }
    }
}
