// Stand-in for the CoreAudioApi wrapper of Windows Core Audio, a device these machines lack. It has
// only the members VolumeControl calls: each data flow has one default endpoint in this process,
// which keeps its volume and mute and raises OnVolumeNotification when its volume changes.
using System.Collections.Generic;

namespace CoreAudioApi
{
    public enum EDataFlow
    {
        eRender,
        eCapture
    }

    public enum ERole
    {
        eConsole,
        eMultimedia
    }

    public delegate void AudioEndpointVolumeNotificationDelegate(AudioVolumeNotificationData data);

    public class AudioVolumeNotificationData
    {
        public float MasterVolume { get; private set; }

        public AudioVolumeNotificationData(float masterVolume)
        {
            MasterVolume = masterVolume;
        }
    }

    public class MMDeviceEnumerator
    {
        static readonly Dictionary<EDataFlow, MMDevice> DefaultEndpoints = new Dictionary<EDataFlow, MMDevice>();

        /// <summary>The default endpoint of the data flow; this stand-in has one endpoint for every role.</summary>
        public MMDevice GetDefaultAudioEndpoint(EDataFlow dataFlow, ERole role)
        {
            lock (DefaultEndpoints)
            {
                MMDevice device;
                if (!DefaultEndpoints.TryGetValue(dataFlow, out device))
                    DefaultEndpoints[dataFlow] = device = new MMDevice();
                return device;
            }
        }
    }

    public class MMDevice
    {
        public AudioEndpointVolume AudioEndpointVolume { get; } = new AudioEndpointVolume();
    }

    public class AudioEndpointVolume
    {
        float _masterVolume = 0.5f;

        public event AudioEndpointVolumeNotificationDelegate OnVolumeNotification;

        /// <summary>The volume from 0 to 1.</summary>
        public float MasterVolumeLevelScalar
        {
            get { return _masterVolume; }
            set
            {
                if (_masterVolume == value)
                    return;
                _masterVolume = value;
                OnVolumeNotification?.Invoke(new AudioVolumeNotificationData(value));
            }
        }

        public bool Mute { get; set; }
    }
}
