// Part of the stand-in for SQL Server's Entity Framework 6 provider: the DbProviderServices that EF
// finds under the invariant name "EntityFramework.PostgreSql". It builds commands from command
// trees (SqlGenerator) and writes the schema of a model as PostgreSQL DDL (DdlBuilder).
namespace EntityFramework.PostgreSql
{
    using System;
    using System.Data.Common;
    using System.Data.Entity.Core.Common;
    using System.Data.Entity.Core.Common.CommandTrees;
    using System.Data.Entity.Core.Metadata.Edm;
    using System.Linq;

    public sealed class PgProviderServices : DbProviderServices
    {
        public static readonly PgProviderServices Instance = new PgProviderServices();
        // Created on first use: building a manifest needs the DbConfiguration this instance is part of.
        static readonly Lazy<PgProviderManifest> Manifest = new Lazy<PgProviderManifest>(() => new PgProviderManifest());

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree) =>
            CreateCommandDefinition(SqlGenerator.Generate(commandTree));

        protected override string GetDbProviderManifestToken(DbConnection connection) => PgProviderManifest.Token;

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken) => Manifest.Value;

        protected override void SetDbParameterValue(DbParameter parameter, TypeUsage parameterType, object value) =>
            parameter.Value = PgTypes.ToStore(value);

        /// <summary>The database itself must exist; this creates the model's schemas and tables in it.</summary>
        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection) =>
            Execute(connection, commandTimeout, DdlBuilder.Build(storeItemCollection));

        /// <summary>True when the model's first table exists.</summary>
        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            var set = Sets(storeItemCollection).FirstOrDefault();
            if (set == null) return true;
            return Execute(connection, commandTimeout, "SELECT to_regclass(@name) IS NOT NULL", SqlGenerator.Table(set)) is true;
        }

        static System.Collections.Generic.IEnumerable<EntitySet> Sets(StoreItemCollection items) =>
            items.GetItems<EntityContainer>().SelectMany(c => c.BaseEntitySets.OfType<EntitySet>()).Where(s => s.DefiningQuery == null);

        /// <summary>With a name, the scalar of the query that takes it as parameter @name.</summary>
        static object Execute(DbConnection connection, int? timeout, string sql, string name = null)
        {
            var pg = connection as PgConnection ?? new PgConnection(connection.ConnectionString);
            bool open = pg.State != System.Data.ConnectionState.Open;
            if (open) pg.Open();
            try
            {
                using (var cmd = new Npgsql.NpgsqlCommand(sql, pg.Inner))
                {
                    if (timeout.HasValue) cmd.CommandTimeout = timeout.Value;
                    if (name == null) return cmd.ExecuteNonQuery();
                    cmd.Parameters.AddWithValue("name", name);
                    return cmd.ExecuteScalar();
                }
            }
            finally
            {
                if (open) pg.Close();
            }
        }
    }
}
