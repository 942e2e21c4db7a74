using System;
using Transaction;

namespace BackEndHost
{
    /// <summary>
    /// Does the host's part: starts Commander on the database named by the first argument (with the
    /// connection string of the second, when given), sends each standard input line of the form
    /// Method TAB channel TAB data as a Command, prints each reply, and stops at the end of input.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            ICommander commander = new Commander();
            if (args.Length > 1)
                commander.ConnectionString(args[1]);
            Console.WriteLine(commander.Start(args.Length > 0 ? args[0] : "SQLite"));

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] fields = line.Split(new[] { '\t' }, 3);
                int channel = fields.Length > 1 ? int.Parse(fields[1]) : 0;
                Console.WriteLine(commander.Command(fields[0], channel, fields.Length > 2 ? fields[2] : ""));
            }
            Console.WriteLine(commander.Stop());
        }
    }
}
