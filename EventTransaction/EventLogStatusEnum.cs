/*
 * Both enums start at 1, so the default value 0 names no member.
 */
namespace EventTransaction
{
    public enum EventLogType
    {
        NVR=1,
        System=2
    }

    public enum EventLevel
    {
        Information = 1,
        Warning = 2,
        Error = 3,
        Critical = 4
    }

}
