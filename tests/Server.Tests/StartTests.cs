/*
 * Checks how the server program starts and what it exposes. An App on port 18080 must publish
 * metadata listing every entity set and the data-source functions. The command line is run as a
 * separate mono process on a temporary copy of the build output. The service wrapper and the
 * worker role are each checked by whether their address answers while they run and stops answering
 * after they stop.
 */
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
            // The App and the client are both disposed at the end of the block, which frees port
            // 18080 again.
            using (new App("http://127.0.0.1:18080/"))
            using (var client = new HttpClient())
            {
                var metadata = XDocument.Parse(client.GetStringAsync("http://127.0.0.1:18080/odata/$metadata").Result);
                var names = metadata.Descendants().Where(e => e.Name.LocalName == "EntitySet").Select(e => (string)e.Attribute("Name")).ToList();
                // Reflection collects every property typed DbSet<T>. The entity sets must equal
                // that list as a set, so a set missing from either side fails the test.
                var dbSets = typeof(BimlFlex.Data.Context.AppDbContext).GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(System.Data.Entity.DbSet<>)).Select(p => p.Name);
                CollectionAssert.AreEquivalent(dbSets.ToList(), names);
                var functions = metadata.Descendants().Where(e => e.Name.LocalName == "Function").Select(e => (string)e.Attribute("Name")).ToList();
                CollectionAssert.IsSubsetOf(new[] { "GetSchema", "GetWorld", "GetVersion", "GetDatabaseList" }, functions);
            }
        }

        [TestMethod]
        public void DbOptionStoresTheConnectionStringInTheProgramsConfig()
        {
            // Runs against a copy of the program, so -db rewrites the copy's config file and not
            // the one next to the test's build output.
            var config = Run("-db \"Host=127.0.0.1;Database=other\"", out _);
            Assert.AreEqual("Host=127.0.0.1;Database=other", config.ConnectionStrings.ConnectionStrings["DBConnection"].ConnectionString);
        }

        [TestMethod]
        public void UnknownOptionWithoutAUserEndsTheProgramWithAnError()
        {
            // With standard input closed, the program cannot ask anyone about the unknown option,
            // and it must end with exit code 1.
            Run("-unknown x", out var exitCode);
            Assert.AreEqual(1, exitCode);
        }

        /// <summary>Does the service host's part: start and stop.</summary>
        class HostedService : BimlFlex.Service<App>
        {
            /// <summary>
            /// Lets the test call OnStart with no arguments and OnStop directly, in the order a
            /// service host would.
            /// </summary>
            public void Start() => OnStart(new string[0]);
            public void Stop() => OnStop();
        }

        [TestMethod]
        public void TheServiceServesTheConfiguredAddressBetweenStartAndStop()
        {
            var service = new HostedService();
            service.Start();
            // The service is given no address in code; the test expects it on 8080 while started
            // and on nothing once stopped.
            Assert.IsTrue(Answers("http://127.0.0.1:8080/odata/Customers"));
            service.Stop();
            Assert.IsFalse(Answers("http://127.0.0.1:8080/odata/Customers"));
        }

        [TestMethod]
        public void TheWorkerRoleServesItsEndpointWhileItRuns()
        {
            // OnStart must report success. Run blocks, so it goes on its own thread while the
            // endpoint on 8081 is probed.
            var role = new CT.WorkerRole();
            Assert.IsTrue(role.OnStart());
            var run = new System.Threading.Thread(role.Run);
            run.Start();
            Assert.IsTrue(Answers("http://127.0.0.1:8081/odata/Customers"));
            role.OnStop();
            Assert.IsTrue(run.Join(5000), "Run ends once OnStop cancels it");
            Assert.IsFalse(Answers("http://127.0.0.1:8081/odata/Customers"));
        }

        /// <summary>
        /// A refused connection surfaces from .Result as an AggregateException and counts as not
        /// answering. A non-success status also gives false.
        /// </summary>
        static bool Answers(string url)
        {
            try { using (var client = new HttpClient()) return client.GetAsync(url).Result.IsSuccessStatusCode; }
            catch (System.AggregateException) { return false; }
        }

        /// <summary>Runs a copy of the server program with no user present and returns its config.</summary>
        static System.Configuration.Configuration Run(string arguments, out int exitCode)
        {
            // Copies every file of the build folder into a new temporary folder, so the run and
            // any config change stay in that copy.
            var source = Path.GetDirectoryName(typeof(App).Assembly.Location);
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            foreach (var file in Directory.GetFiles(source))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            var exe = Path.Combine(folder, "BimlFlex.Server.exe");
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
            using (var process = Process.Start(start))
            {
                // Standard input is closed at once so the program sees no user. Output is read to
                // the end before WaitForExit, so a full pipe cannot leave the child blocked.
                process.StandardInput.Close();
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                exitCode = process.ExitCode;
            }
            // Reads the exe.config that sits next to the copied program, including whatever the
            // run wrote into it.
            return ConfigurationManager.OpenExeConfiguration(exe);
        }
    }
}
