/*
 * Reads a database connection string from the command-line option db and writes it into the
 * executable's configuration file under the connection-string name DBConnection. If parsing fails
 * or unknown options appear, an interactive run shows help and returns, and a non-interactive run
 * exits with code 1. Defined options that were not supplied are only logged. The configuration
 * file is saved on every run that gets past these checks, even when no connection string was
 * given.
 */
using Fclp;
using Newtonsoft.Json;
using Serilog;
using System;
using System.Configuration;
using System.Linq;

namespace BimlFlex.Server.Configuration
{
    static class CommandLine
    {
        class Options
        {
            public override string ToString()
            {
                // A non-empty connection string is logged as "***"; only a null or empty value
                // appears unchanged.
                return JsonConvert.SerializeObject(new { DBConnection = string.IsNullOrEmpty(DBConnection) ? DBConnection : "***" });
            }
            public string DBConnection { get; set; }
        }
        public static void Process(string[] args)
        {


            var cmd = new FluentCommandLineParser<Options>();
            cmd.Setup(arg => arg.DBConnection)
                 .As("db")
                 .WithDescription("Database connection string");
            cmd.SetupHelp("?", "h", "help").Callback(text => Console.WriteLine(text));
            var result = cmd.Parse(args);
            if (result.HasErrors)
            {
                Log.Logger.Error("errors: " + result.ErrorText);

                if (Program.UserInteractive)
                    cmd.HelpOption.ShowHelp(cmd.Options);
                else
                    Environment.Exit(1);
                return;
            }
            if (result.AdditionalOptionsFound.Count() > 0)
            {
                Log.Logger.Error("Additional Options: " + string.Join("; ", result.AdditionalOptionsFound.Select(x => x.Key + ":" + x.Value)));
                if (Program.UserInteractive)
                    cmd.HelpOption.ShowHelp(cmd.Options);
                else
                    Environment.Exit(1);

                return;
            }
            if (result.UnMatchedOptions.Count() > 0)
                Log.Logger.Information("Unmatched Options: " + string.Join("; ", result.UnMatchedOptions.Select(x => (x.LongName ?? x.ShortName) ?? "")) + ")");

            Log.Logger.Information(cmd.Object.ToString());

            var options = cmd.Object;
            var exeConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // An empty or missing db option leaves any existing DBConnection entry as it is.
            if (!string.IsNullOrEmpty(options.DBConnection))
            {
                Log.Logger.Information("upserting");
                var setting = exeConfig.ConnectionStrings.ConnectionStrings["DBConnection"];
                if (setting == null)
                {
                    // A new entry gets the provider name EntityFramework.PostgreSql, while an
                    // existing entry keeps its provider and only its connection string changes.
                    setting = new ConnectionStringSettings("DBConnection", options.DBConnection, "EntityFramework.PostgreSql");
                    exeConfig.ConnectionStrings.ConnectionStrings.Add(setting);
                }
                else
                    setting.ConnectionString = options.DBConnection;
            }
            // Modified mode writes only the settings that changed.
            exeConfig.Save(ConfigurationSaveMode.Modified);

        }
    }
}
