namespace EntityFramework.PostgreSql.Tests
{
    using System;
    using System.Data;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.SqlClient;
    using System.Linq;
    using Microsoft.VisualStudio.TestTools.UnitTesting;

    [TestClass]
    public class ProviderTests
    {
        static readonly string ConnectionString =
            Environment.GetEnvironmentVariable("BIMLFLEX_TEST_PG") ?? PgConnectionFactory.DefaultConnectionString;

        static TestDbContext NewContext()
        {
            var ctx = new TestDbContext(ConnectionString);
            ctx.Database.Log = s => Console.Write(s);
            return ctx;
        }

        [ClassInitialize]
        public static void CreateSchema(TestContext _)
        {
            using (var ctx = NewContext())
            {
                var script = ((IObjectContextAdapter)ctx).ObjectContext.CreateDatabaseScript();
                ctx.Database.ExecuteSqlCommand("DROP SCHEMA IF EXISTS eftest_app CASCADE; DROP SCHEMA IF EXISTS eftest_meta CASCADE;");
                ctx.Database.ExecuteSqlCommand(script);
                ctx.Database.ExecuteSqlCommand(@"
CREATE FUNCTION eftest_app.""AddNumbers""(a integer, b integer) RETURNS integer LANGUAGE sql AS 'SELECT a + b';
CREATE FUNCTION eftest_app.""CountRows""(t jsonb, label text) RETURNS integer LANGUAGE sql AS 'SELECT jsonb_array_length(t) + length(label)';
CREATE FUNCTION eftest_app.""CustomersLike""(pattern text) RETURNS TABLE(""Name"" varchar, ""IsDeleted"" boolean)
  LANGUAGE sql AS 'SELECT ""Name"", ""IsDeleted"" FROM eftest_app.""Customers"" WHERE ""Name"" LIKE pattern ORDER BY ""Name""';");
                var acme = new Customer { Name = "Acme", Description = "first", RowLastModified = new DateTime(2020, 1, 2, 3, 4, 5) };
                var kind = new Kind { Code = "K1" };
                for (int i = 1; i <= 7; i++)
                    acme.Projects.Add(new Project
                    {
                        Name = "P" + i, Priority = (short)(i % 3), Level = i % 2 == 0 ? (byte?)i : null, Size = i * 1000000000L,
                        Amount = i * 1.25m, Ratio = i / 4.0, Notes = i == 3 ? null : " note " + i, CreatedOn = new DateTime(2021, 1, i), Kind = kind,
                    });
                ctx.Customers.Add(acme);
                ctx.Customers.Add(new Customer { Name = "Beta", IsDeleted = true });
                ctx.Customers.Add(new Customer { Name = "Gamma's" });
                ctx.SaveChanges();
            }
        }

        [TestMethod]
        public void InsertSelectUpdateDeleteWithRowVersion()
        {
            Guid uid;
            byte[] version;
            using (var ctx = NewContext())
            {
                var c = new Customer { Name = "RoundTrip", RowLastModified = DateTime.Now };
                ctx.Customers.Add(c);
                ctx.SaveChanges();
                Assert.AreNotEqual(Guid.Empty, c.UID);
                Assert.AreEqual(8, c.RowVersion.Length);
                uid = c.UID;
                version = c.RowVersion;
            }
            using (var ctx = NewContext())
            {
                var c = ctx.Customers.Find(uid);
                Assert.AreEqual("RoundTrip", c.Name);
                CollectionAssert.AreEqual(version, c.RowVersion);
                c.Description = "changed";
                ctx.SaveChanges();
                CollectionAssert.AreNotEqual(version, c.RowVersion);
            }
            using (var ctx = NewContext())
            {
                // Project.RowVersion is a [Timestamp] concurrency token: a stale version fails the update.
                var project = ctx.Projects.OrderBy(p => p.Name).First();
                var before = project.RowVersion;
                project.Ratio += 1;
                ctx.SaveChanges();
                CollectionAssert.AreNotEqual(before, project.RowVersion);
                ctx.Entry(project).Property(p => p.RowVersion).OriginalValue = before;
                project.Ratio -= 1;
                Assert.ThrowsException<DbUpdateConcurrencyException>(() => ctx.SaveChanges());
            }
            using (var ctx = NewContext())
            {
                var c = ctx.Customers.SingleOrDefault(x => x.UID == uid);
                Assert.AreEqual("changed", c.Description);
                ctx.Customers.Remove(c);
                ctx.SaveChanges();
                Assert.IsNull(ctx.Customers.SingleOrDefault(x => x.UID == uid));
            }
        }

        [TestMethod]
        public void FilterOrderSkipTakeCount()
        {
            using (var ctx = NewContext())
            {
                var names = new[] { "P2", "P3", "P4", "P5", "P6" };
                var q = ctx.Projects.Where(p => names.Contains(p.Name) && p.Customer.Name.StartsWith("Ac") && !p.Name.EndsWith("9")
                                                && p.Size > 1000000000L && p.CreatedOn < new DateTime(2022, 1, 1));
                Assert.AreEqual(5, q.Count());
                Assert.AreEqual(5L, q.LongCount());
                var page = q.OrderByDescending(p => p.Amount).ThenBy(p => p.Name).Skip(1).Take(2).Select(p => p.Name).ToList();
                CollectionAssert.AreEqual(new[] { "P5", "P4" }, page);

                Assert.AreEqual(2, ctx.Projects.Count(p => p.Notes == null || p.Notes.Trim().Length > 6 || p.Notes.ToUpper().Contains("NOTE 1")));
                Assert.AreEqual("P1", ctx.Projects.Where(p => p.Name.ToLower().IndexOf("1") == 1 && p.Name.Substring(0, 1) == "P").Select(p => p.Name + "!").Single().TrimEnd('!'));
                Assert.AreEqual(3, ctx.Projects.Count(p => p.Level != null && p.Ratio >= 0.5 && p.Priority != 7));
                Assert.IsTrue(ctx.Customers.Any(c => c.Projects.All(p => p.Amount > 0) && c.Projects.Any()));
                Assert.AreEqual(1, ctx.Customers.Count(c => c.IsDeleted == true));
                Assert.AreEqual("Gamma's", ctx.Customers.Where(c => c.Name.Contains("'")).Select(c => c.Name).FirstOrDefault());
                var byPriority = ctx.Projects.GroupBy(p => p.Priority).Select(g => new { g.Key, N = g.Count(), Sum = g.Sum(p => p.Amount) })
                                    .OrderBy(g => g.Key).ToList();
                Assert.AreEqual(3, byPriority.Count);
                Assert.AreEqual(2, byPriority[0].N);
                Assert.AreEqual(3 * 1.25m + 6 * 1.25m, byPriority[0].Sum);
                Assert.AreEqual((byte)4, ctx.Projects.Where(p => p.Name == "P4").Select(p => p.Level).Single());
            }
        }

        [TestMethod]
        public void IncludeAndProjections()
        {
            using (var ctx = NewContext())
            {
                var acme = ctx.Customers.Include(c => c.Projects.Select(p => p.Kind)).Single(c => c.Name == "Acme");
                Assert.AreEqual(7, acme.Projects.Count);
                Assert.IsTrue(acme.Projects.All(p => p.Kind.Code == "K1"));

                var shaped = ctx.Customers.OrderBy(c => c.Name).Select(c => new
                {
                    c.Name,
                    Deleted = c.IsDeleted == true ? "yes" : "no",
                    Count = c.Projects.Count(),
                    Top = c.Projects.OrderByDescending(p => p.Priority).ThenBy(p => p.Name).Take(2).Select(p => new { p.Name, p.Kind.Code }),
                    FirstNote = c.Projects.Where(p => p.Notes != null).OrderBy(p => p.Name).Select(p => p.Notes).FirstOrDefault(),
                    Stamp = (DateTime?)c.RowLastModified,
                    Id = c.UID,
                }).ToList();
                Assert.AreEqual("Acme", shaped[0].Name);
                Assert.AreEqual(7, shaped[0].Count);
                CollectionAssert.AreEqual(new[] { "P2", "P5" }, shaped[0].Top.Select(t => t.Name).ToList());
                Assert.AreEqual(" note 1", shaped[0].FirstNote);
                Assert.AreEqual(new DateTime(2020, 1, 2, 3, 4, 5), shaped[0].Stamp);
                Assert.AreEqual("yes", shaped[1].Deleted);
                Assert.AreEqual(0, shaped[1].Top.Count());

                var joined = (from p in ctx.Projects
                              join k in ctx.Kinds on p.KindId equals k.Id into ks
                              from k in ks.DefaultIfEmpty()
                              where p.Name == "P7"
                              select new { p.Name, Code = k == null ? null : k.Code, Year = p.CreatedOn.Year, p.Customer.UID }).Single();
                Assert.AreEqual("K1", joined.Code);
                Assert.AreEqual(2021, joined.Year);
                var ids = ctx.Projects.Select(p => p.Name).Concat(ctx.Customers.Where(c => c.Name != "RoundTrip").Select(c => c.Name)).Distinct().Count();
                Assert.AreEqual(10, ids);
            }
        }

        [TestMethod]
        public void ExecTranslation()
        {
            Assert.AreEqual("SELECT \"a\".\"b\" FROM \"x\" WHERE n = 'it''s [y]'",
                TSqlTranslator.Rewrite("SELECT [a].[b] FROM [x] WHERE n = N'it''s [y]'"));
            using (var ctx = NewContext())
            {
                var result = new SqlParameter { ParameterName = "@procResult", SqlDbType = SqlDbType.Int, Direction = ParameterDirection.Output };
                ctx.Database.ExecuteSqlCommand(TransactionalBehavior.DoNotEnsureTransaction, "EXEC @procResult = [eftest_app].[AddNumbers] @A, @B",
                    new SqlParameter("@A", 2), new SqlParameter { ParameterName = "@B", SqlDbType = SqlDbType.Int, Value = 3 }, result);
                Assert.AreEqual(5, (int)result.Value);

                var table = new DataTable();
                table.Columns.Add("Name", typeof(string));
                table.Columns.Add("UID", typeof(Guid));
                table.Rows.Add("x", Guid.NewGuid());
                table.Rows.Add("y", Guid.NewGuid());
                var tvp = new SqlParameter { ParameterName = "@T", SqlDbType = SqlDbType.Structured, TypeName = "dbo.Rows", Value = table };
                var label = new SqlParameter { ParameterName = "@Label", SqlDbType = SqlDbType.NVarChar, Size = 3, Value = "abcdef" };
                ctx.Database.ExecuteSqlCommand("EXEC @procResult = [eftest_app].[CountRows] @T, @Label", tvp, label, result);
                Assert.AreEqual(5, (int)result.Value);

                var rows = ctx.Database.SqlQuery<NameRow>("EXEC [eftest_app].[CustomersLike] @Pattern", new SqlParameter("@Pattern", "%e%")).ToList();
                CollectionAssert.AreEqual(new[] { "Acme", "Beta" }, rows.Select(r => r.Name).ToList());
                Assert.AreEqual(true, rows[1].IsDeleted);
                Assert.AreEqual(1, ctx.Database.SqlQuery<int>("SELECT CAST(COUNT(*) AS int) FROM [eftest_app].[Customers] WHERE [Name] = {0}", "Acme").Single());
            }
        }

        public class NameRow
        {
            public string Name { get; set; }
            public bool? IsDeleted { get; set; }
        }
    }
}
