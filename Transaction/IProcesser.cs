/*
 * Channel-based start, stop and connection-string contract; Start and Stop return strings.
 */
namespace Transaction
{
    public interface IProcesser
    {
        string Start(int channel, string database);
        string Stop();
        void ConnectionString(string connString);
    }
}
