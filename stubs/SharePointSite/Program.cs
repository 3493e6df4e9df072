// Stand-in SharePoint site for tests and tries: the command line. Usage: SharePointSite <folder> [port]
using System;
using System.Threading;

namespace SharePointSite
{
    /// <summary>Serves a folder as a SharePoint site on 127.0.0.1 until Ctrl+C.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || args.Length > 2)
            {
                Console.Error.WriteLine("Usage: SharePointSite <folder> [port]   (port 8080 when not given)");
                return 2;
            }

            using StandInSite site = new StandInSite(args[0], args.Length > 1 ? int.Parse(args[1]) : 8080);
            Console.WriteLine("Stand-in SharePoint site for " + site.Folder + " at " + site.Url + "/ (also its login URL). Ctrl+C stops it.");
            ManualResetEventSlim stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            stop.Wait();
            return 0;
        }
    }
}
