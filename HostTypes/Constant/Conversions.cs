/*
 * Turns the shared enums and timecodes into numbers and text. Resolutions reads width and height
 * out of the enum name itself, Bitrates uses the enum's numeric value, and DateTimes formats a
 * millisecond timecode at a given offset from UTC.
 */
using System;
using System.Globalization;

namespace Constant
{
    public static class Resolutions
    {
        public static ushort ToWidth(Resolution resolution)
        {
            return Size(resolution, 0);
        }

        public static ushort ToHeight(Resolution resolution)
        {
            return Size(resolution, 1);
        }

        // R640x480 gives 640 and 480.
        static ushort Size(Resolution resolution, int index)
        {
            // Every Resolution name must keep the shape R, width, x, height; a name of another
            // shape makes Split's index or ushort.Parse throw.
            return ushort.Parse(resolution.ToString().Substring(1).Split('x')[index]);
        }
    }

    public static class Compressions
    {
        public static string ToString(Compression compression)
        {
            return compression.ToString();
        }
    }

    public static class Bitrates
    {
        /// <summary>The rate in kbit/s.</summary>
        public static string ToString(Bitrate bitrate)
        {
            // Bitrate1M becomes "1024"; the invariant culture keeps the digits free of any local
            // formatting.
            return ((int)bitrate).ToString(CultureInfo.InvariantCulture);
        }
    }

    public static class DateTimes
    {
        static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// A timecode in milliseconds since 1970 (UTC), shown at a time zone given in seconds from UTC.
        /// </summary>
        public static string ToDateTimeString(ulong timecode, int timeZone, string format)
        {
            // Timecode 86400000 with timeZone 3600 gives 1970-01-02 01:00:00 before formatting; a
            // result outside DateTime's range throws ArgumentOutOfRangeException.
            return Epoch.AddMilliseconds(timecode).AddSeconds(timeZone).ToString(format, CultureInfo.InvariantCulture);
        }
    }
}
