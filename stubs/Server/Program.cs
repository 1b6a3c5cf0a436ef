// Stand-in for the company's cloud service (the user.aspx API), used for runs and tests.
// It is not the real service. Usage: Server.exe [port] [data file]
using System;
using System.IO;
using System.Threading;

namespace Server
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 18080;
            string dataFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json");
            StandInServer server = new StandInServer(port, dataFile);
            server.Start();
            Console.WriteLine("Stand-in server listening on http://127.0.0.1:" + port + "/user.aspx, data file " + server.DataFile);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
