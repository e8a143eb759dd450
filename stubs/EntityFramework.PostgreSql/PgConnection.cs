// Part of the stand-in for SQL Server's Entity Framework 6 provider: the ADO.NET connection,
// factory and transaction that EF sees. They hand on to Npgsql; the wrapping exists so that
// commands created here can translate T-SQL and take SqlClient parameters (PgCommand).
namespace EntityFramework.PostgreSql
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Data.Entity.Infrastructure;
    using System.Threading;
    using System.Threading.Tasks;
    using Npgsql;

    /// <summary>
    /// Exposes Npgsql's connection, transaction and connection-string builder under EF's ADO.NET
    /// types, and makes every command a PgCommand. PgDbConfiguration registers the factory and the
    /// provider services under one invariant name and sets the default connection factory.
    /// </summary>
    public sealed class PgProviderFactory : DbProviderFactory
    {
        public const string InvariantName = "EntityFramework.PostgreSql";
        public static readonly PgProviderFactory Instance = new PgProviderFactory();

        public override DbConnection CreateConnection() => new PgConnection();
        public override DbCommand CreateCommand() => new PgCommand();
        /// <summary>
        /// Gives an NpgsqlParameter, where SqlClient's factory gives a SqlParameter.
        /// </summary>
        public override DbParameter CreateParameter() => new NpgsqlParameter();
        public override DbConnectionStringBuilder CreateConnectionStringBuilder() => new NpgsqlConnectionStringBuilder();
    }

    public sealed class PgConnection : DbConnection
    {
        string _connectionString = "";

        public PgConnection() { Inner = new NpgsqlConnection(); Inner.StateChange += (s, e) => OnStateChange(e); }
        public PgConnection(string connectionString) : this() { ConnectionString = connectionString; }

        public NpgsqlConnection Inner { get; }

        public override string ConnectionString
        {
            get => _connectionString;
            set { _connectionString = value ?? ""; Inner.ConnectionString = _connectionString; }
        }

        public override string Database => Inner.Database;
        public override string DataSource => Inner.Host;
        public override string ServerVersion => Inner.ServerVersion;
        public override ConnectionState State => Inner.State;
        public override int ConnectionTimeout => Inner.ConnectionTimeout;
        protected override DbProviderFactory DbProviderFactory => PgProviderFactory.Instance;

        public override void Open() => Inner.Open();
        public override Task OpenAsync(CancellationToken cancellationToken) => Inner.OpenAsync(cancellationToken);
        public override void Close() => Inner.Close();
        public override void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);
        public override void EnlistTransaction(System.Transactions.Transaction transaction) => Inner.EnlistTransaction(transaction);

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) =>
            new PgTransaction(this, Inner.BeginTransaction(isolationLevel));

        protected override DbCommand CreateDbCommand() => new PgCommand { Connection = this };

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class PgTransaction : DbTransaction
    {
        readonly PgConnection _connection;

        internal PgTransaction(PgConnection connection, NpgsqlTransaction inner) { _connection = connection; Inner = inner; }

        public NpgsqlTransaction Inner { get; }
        protected override DbConnection DbConnection => _connection;
        public override IsolationLevel IsolationLevel => Inner.IsolationLevel;
        public override void Commit() => Inner.Commit();
        public override void Rollback() => Inner.Rollback();

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Default connection factory: a plain connection string, or a bare name taken as the database
    /// name on the base connection string.
    /// </summary>
    public sealed class PgConnectionFactory : IDbConnectionFactory
    {
        public const string DefaultConnectionString = "Host=127.0.0.1;Database=bimlflex;Username=backend;Password=backend";
        readonly string _baseConnectionString;

        public PgConnectionFactory() : this(DefaultConnectionString) { }
        public PgConnectionFactory(string baseConnectionString) { _baseConnectionString = baseConnectionString; }

        public DbConnection CreateConnection(string nameOrConnectionString)
        {
            if (nameOrConnectionString.Contains("="))
                return new PgConnection(nameOrConnectionString);
            var builder = new NpgsqlConnectionStringBuilder(_baseConnectionString) { Database = nameOrConnectionString };
            return new PgConnection(builder.ConnectionString);
        }
    }

    /// <summary>
    /// Code-based configuration: registers the provider under <see cref="PgProviderFactory.InvariantName"/>
    /// and makes it the default connection factory.
    /// </summary>
    public class PgDbConfiguration : System.Data.Entity.DbConfiguration
    {
        public PgDbConfiguration()
        {
            SetProviderFactory(PgProviderFactory.InvariantName, PgProviderFactory.Instance);
            SetProviderServices(PgProviderFactory.InvariantName, PgProviderServices.Instance);
            SetDefaultConnectionFactory(new PgConnectionFactory());
        }
    }
}
