using Constant;

namespace Interface
{
    /// <summary>The application object of the host program.</summary>
    public interface IApp
    {
        Credential Credential { get; }
        CustomStreamSetting CustomLiveSetting { get; }
        CustomStreamSetting CustomPlaybackSetting { get; }
        int AudioOutChannelCount { get; }
    }

    /// <summary>A recording server (NVR) of the host program.</summary>
    public interface IServer
    {
        ushort Id { get; }
        ServerSetting Server { get; }
        ServerConfigure Configure { get; }
    }

    /// <summary>A camera of a server.</summary>
    public interface ICamera
    {
        ushort Id { get; }
        string Name { get; }
        IServer Server { get; }
        Profile Profile { get; }
        Model Model { get; }
        ReadyState ReadyState { get; }
        CameraStatus Status { get; }
        string VideoTrack { get; }
        bool IsAudioOut { get; }
        void StopAudioTransfer();
    }

    /// <summary>A layout of several cameras played back as one stream.</summary>
    public interface IDeviceLayout
    {
        string PlaybackGUID { get; }
    }

    /// <summary>A region of a device layout.</summary>
    public interface ISubLayout
    {
        int X { get; }
        int Y { get; }
        int Width { get; }
        int Height { get; }
        IDeviceLayout DeviceLayout { get; }
    }
}
