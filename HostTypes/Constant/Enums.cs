namespace Constant
{
    public enum PTZMode
    {
        PTZModeNone,
        PTZModeDigital,
        PTZModeMechanical,
        PTZModeMotion
    }

    /// <summary>The values are the viewer's go-to modes: 1 plays back from a time, 2 queries a time.</summary>
    public enum PlayMode
    {
        MediaPlayModeNone = -1,
        MediaPlayModeLive = 0,
        MediaPlayModePlayback = 1,
        MediaPlayModePlaybackQuery = 2
    }

    public enum NetworkStatus
    {
        Idle,
        Connecting,
        Connected,
        Streaming,
        Disconnecting,
        Reconnecting
    }

    public enum ReadyState
    {
        New,
        Ready
    }

    public enum CameraStatus
    {
        Idle,
        RecordOn
    }

    public enum Compression
    {
        H264,
        MPEG4,
        MJPEG,
        JPEG
    }

    /// <summary>Each value is its frame size, width by height.</summary>
    public enum Resolution
    {
        R160x120,
        R320x240,
        R640x480,
        R800x600,
        R1280x720,
        R1280x1024,
        R1920x1080
    }

    /// <summary>Each value is its rate in kbit/s.</summary>
    public enum Bitrate
    {
        Bitrate256K = 256,
        Bitrate512K = 512,
        Bitrate1M = 1024,
        Bitrate2M = 2048,
        Bitrate4M = 4096,
        Bitrate8M = 8192
    }

    /// <summary>One window of the host program's layout.</summary>
    public class WindowLayout
    {
    }
}
