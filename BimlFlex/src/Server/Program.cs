using System;
using System.ServiceProcess;
using BimlFlex.Server.Configuration;
using Serilog;

namespace BimlFlex.Server
{
    static class Program
    {
        /// <summary>
        /// Whether a user is present. Mono always answers false to Environment.UserInteractive, so a
        /// console input counts too.
        /// </summary>
        internal static bool UserInteractive => Environment.UserInteractive || !Console.IsInputRedirected;

        /// <summary>
        /// Stores the command line's settings, then runs the server until Enter is pressed, or as
        /// a service when no user is present.
        /// </summary>
        static void Main(string[] args)
        {
            Log.Logger = new LoggerConfiguration().WriteTo.Console().CreateLogger();
            CommandLine.Process(args);
            if (UserInteractive)
            {
                using (new App())
                {
                    Console.WriteLine("Press Enter to stop.");
                    Console.ReadLine();
                }
            }
            else
            {
                ServiceBase.Run(new Service<App>());
            }
        }
    }
}
