using Serilog;
using System.Diagnostics;
using System.Security.Principal;

namespace System.Http
{
    public static class HttpAcl
    {
        // Add a port reservation for the current user
        public static void AddUrlAcl(string address)
        {
            var account = WindowsIdentity.GetCurrent().Name;
            RunNetshCommand("http add urlacl url=\"" + StripQuotes(address) + "\" user=\"" + StripQuotes(account) + "\" listen=yes delegate=yes");
        }

        // Add a port reservation for the specified  user
        public static void AddUrlAcl(string address, string domain, string user)
        {
            RunNetshCommand("http add urlacl url=\"" + StripQuotes(address) + "\" user=\"" + StripQuotes(domain) + "\\" + StripQuotes(user) + "\" listen=yes delegate=yes");
        }

        // Delete an existing port reservation for the specified url
        public static void DeleteUrlAcl(string address)
        {
            RunNetshCommand("http delete urlacl url=\"" + StripQuotes(address) + "\"");
        }


        // Change an existing port reservation for the specified url
        public static void ChangeUrlAcl(string address)
        {
            // Delete runs before add so the new reservation replaces the old one. A failed delete
            // is only logged, so the add still runs.
            DeleteUrlAcl(address);
            AddUrlAcl(address);
        }

        // Change an existing port reservation for the specified url
        public static void ChangeUrlAcl(string address, string domain, string user)
        {
            DeleteUrlAcl(address);
            AddUrlAcl(address, domain, user);
        }

        // Keep a value inside its quoted argument
        static string StripQuotes(string value)
        {
            // Quotes are removed so a value cannot close its quoted netsh argument early and add
            // more parameters; null passes through unchanged.
            return value == null ? null : value.Replace("\"", string.Empty);
        }
        
        // Run commandline command
        static void RunNetshCommand(string args)
        {
            Log.Logger.Information("netsh " + args);
            
            using (var process = new System.Diagnostics.Process()) {

                process.StartInfo = new System.Diagnostics.ProcessStartInfo("netsh", args) { RedirectStandardOutput = true, CreateNoWindow = true, UseShellExecute = false };

                process.Start();

                // All output is read before WaitForExit, so a full output pipe cannot stall netsh
                // while we wait for it to exit.
                var output = process.StandardOutput.ReadToEnd().Trim(new[] { '\r', '\n' });

                // Failure is detected only by the word "failed" in the output. The exit code is
                // not checked and nothing is thrown, so callers never see an error.
                if (output.IndexOf("failed", StringComparison.InvariantCultureIgnoreCase) != -1) {
                    Log.Logger.Error(output);
                } else {
                    Log.Logger.Information(output);
                }

                process.WaitForExit();
            }
        }
    }
}
