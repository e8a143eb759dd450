using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Xml.Linq;
using BimlFlex.Server;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Server.Tests
{
    [TestClass]
    public class StartTests
    {
        [TestMethod]
        public void MetadataListsEveryEntitySetAndTheDataSourceFunctions()
        {
            using (new App("http://127.0.0.1:18080/"))
            using (var client = new HttpClient())
            {
                var metadata = XDocument.Parse(client.GetStringAsync("http://127.0.0.1:18080/odata/$metadata").Result);
                var names = metadata.Descendants().Where(e => e.Name.LocalName == "EntitySet").Select(e => (string)e.Attribute("Name")).ToList();
                var dbSets = typeof(BimlFlex.Data.Context.AppDbContext).GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(System.Data.Entity.DbSet<>)).Select(p => p.Name);
                CollectionAssert.AreEquivalent(dbSets.ToList(), names);
                var functions = metadata.Descendants().Where(e => e.Name.LocalName == "Function").Select(e => (string)e.Attribute("Name")).ToList();
                CollectionAssert.IsSubsetOf(new[] { "GetSchema", "GetWorld", "GetVersion", "GetDatabaseList" }, functions);
            }
        }

        [TestMethod]
        public void DbOptionStoresTheConnectionStringInTheProgramsConfig()
        {
            var config = Run("-db \"Host=127.0.0.1;Database=other\"", out _);
            Assert.AreEqual("Host=127.0.0.1;Database=other", config.ConnectionStrings.ConnectionStrings["DBConnection"].ConnectionString);
        }

        [TestMethod]
        public void UnknownOptionWithoutAUserEndsTheProgramWithAnError()
        {
            Run("-unknown x", out var exitCode);
            Assert.AreEqual(1, exitCode);
        }

        /// <summary>Runs a copy of the server program with no user present and returns its config.</summary>
        static System.Configuration.Configuration Run(string arguments, out int exitCode)
        {
            var source = Path.GetDirectoryName(typeof(App).Assembly.Location);
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            foreach (var file in Directory.GetFiles(source))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            var exe = Path.Combine(folder, "BimlFlex.Server.exe");
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
            using (var process = Process.Start(start))
            {
                process.StandardInput.Close();
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                exitCode = process.ExitCode;
            }
            return ConfigurationManager.OpenExeConfiguration(exe);
        }
    }
}
