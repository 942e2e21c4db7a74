using System.Collections.Generic;

namespace Constant
{
    /// <summary>How the host program signs in to its server.</summary>
    public class Credential
    {
        public string Domain { get; set; }
        public ushort Port { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool SSLEnable { get; set; }
    }

    /// <summary>A stream the user asked for instead of the camera's own.</summary>
    public class CustomStreamSetting
    {
        public bool Enable { get; set; }
        public ushort StreamId { get; set; }
        public Resolution Resolution { get; set; }
        public Compression Compression { get; set; }
        public int Quality { get; set; }
        public Bitrate Bitrate { get; set; }
        public int Framerate { get; set; }
    }

    public class ServerSetting
    {
        /// <summary>The server's offset from UTC in seconds.</summary>
        public int TimeZone { get; set; }
    }

    public class ServerConfigure
    {
        public TitleFormat TitleFormat { get; set; }
    }

    /// <summary>The viewer's title bar; colours are "#RRGGBB".</summary>
    public class TitleFormat
    {
        public string BgColor { get; set; }
        public string FontColor { get; set; }
        public string FontName { get; set; }
        public float FontSize { get; set; }
    }

    /// <summary>A camera's streams: the one shown live, the one recorded, and each by its id.</summary>
    public class Profile
    {
        public string DewarpType { get; set; }
        public ushort StreamId { get; set; }
        public ushort RecordStreamId { get; set; }
        public Dictionary<ushort, StreamConfig> StreamConfigs { get; set; }
    }

    public class StreamConfig
    {
        public Resolution Resolution { get; set; }
    }

    public class Model
    {
        public bool IsSupportPTZ { get; set; }
    }
}
