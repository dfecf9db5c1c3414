// Stand-in for the program's web servers (licence, plan prices, notifications, runtime lookups,
// offer service, link pages, signature database update), on this machine.
// Start: mono ServiceStandIn.exe [port [notification log file]]
using System;

namespace ServiceStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            using (StandInServer server = new StandInServer(port, StandInServer.DefaultDataFolder, args.Length > 1 ? args[1] : null))
            {
                server.Start();
                Console.WriteLine("Service stand-in on http://127.0.0.1:{0}/ - Enter stops it.", port);
                Console.ReadLine();
            }
        }
    }
}
