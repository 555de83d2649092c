// Stand-in for the instrument's HTTP services: starts InstrumentServicesServer on 127.0.0.1.
// Usage: mono InstrumentServices.exe PORT [FILES_FOLDER [STATE]]; runs until it is stopped.
// STATE is a query string such as "appState=Running&activeRun=true" (see SetState).
using System;
using System.Threading;

namespace InstrumentServices
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var server = new InstrumentServicesServer();
            if (args.Length > 1)
            {
                server.FilesFolder = args[1];
            }
            if (args.Length > 2)
            {
                server.SetState(System.Web.HttpUtility.ParseQueryString(args[2]));
            }
            int port = int.Parse(args[0]);
            server.Start(port);
            Console.Error.WriteLine($"Instrument services stand-in on http://127.0.0.1:{port}/");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
