using System;
using System.IO;
using MySql.Data.MySqlClient;
using VallaVia;

namespace Enterprise.Tests
{
    /// <summary>
    /// Loads 004_VallaVia/db/schema.sql once into a database of its own, reached by a user that sees only that
    /// database (the migrations look columns up in INFORMATION_SCHEMA by table name only), with shop 1 keyed to the
    /// given product key; each test then works in a shop number of its own, so the rows of one test do not meet another's.
    /// </summary>
    public abstract class SchemaDatabase : IDisposable
    {
        /// <summary>
        /// Dropped again in Dispose; it is put into SQL unquoted, so it has to be a plain
        /// identifier.
        /// </summary>
        readonly string database;
        readonly string rootConnection;
        public readonly string ConnectionString;

        protected SchemaDatabase(string database, string productKey)
        {
            this.database = database;
            rootConnection = Environment.GetEnvironmentVariable("NPL_DB_CONNECTION")
                ?? "Server=127.0.0.1;Port=23306;Database=npl_db;Uid=root;Pwd=;SslMode=None;AllowUserVariables=True;CharSet=utf8mb4";
            // Same server as the root connection, but logged in as the user named after the
            // database, with no password, so the schema and migrations see no other database's
            // tables.
            ConnectionString = new MySqlConnectionStringBuilder(rootConnection) { Database = database, UserID = database, Password = "" }.ConnectionString;

            // The drop clears rows left by a run that ended before Dispose. IF NOT EXISTS keeps
            // the user from a run before, and the grant is given again either way.
            Run(rootConnection,
                $"DROP DATABASE IF EXISTS {database}; CREATE DATABASE {database} CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;" +
                $"CREATE USER IF NOT EXISTS '{database}'@'%'; GRANT ALL ON {database}.* TO '{database}'@'%';");
            // Loaded as the database's own user, the whole file in one command.
            Run(ConnectionString, File.ReadAllText(FindFile("004_VallaVia/db/schema.sql")));
            // Shop 1 keys the migrations: the product key is stored as its hex text.
            Run(ConnectionString, $"INSERT INTO bralador_nstore (ShopNo, ShopName, PKey) VALUES (1, 'test', HEX('{productKey}'))");
        }

        public void Dispose()
        {
            // Only the database goes; the user stays for the next run.
            Run(rootConnection, $"DROP DATABASE IF EXISTS {database}");
        }

        public static void Run(string connectionString, string sql)
        {
            using (var connection = new MySqlConnection(connectionString))
            {
                connection.Open();
                // The schema script goes through here too, so the timeout is 300 seconds, not the
                // default.
                new MySqlCommand(sql, connection) { CommandTimeout = 300 }.ExecuteNonQuery();
            }
        }

        public static string Scalar(string connectionString, string sql)
        {
            using (var connection = new MySqlConnection(connectionString))
            {
                connection.Open();
                // A NULL or a missing row comes back as "".
                return Convert.ToString(new MySqlCommand(sql, connection).ExecuteScalar());
            }
        }

        // Runs the migrations of the product key's shop, as the NPL server does at its start.
        protected void Migrate(string productKey)
        {
            // DbMigration is pointed at this database through NPL_DB_CONNECTION. The old value
            // goes back after, and a null removes the variable again.
            string saved = Environment.GetEnvironmentVariable("NPL_DB_CONNECTION");
            Environment.SetEnvironmentVariable("NPL_DB_CONNECTION", ConnectionString);
            int migration = new BRALADORManager().DbMigration(productKey);
            Environment.SetEnvironmentVariable("NPL_DB_CONNECTION", saved);
            // Any result but 0 is a failed migration.
            if (migration != 0) throw new InvalidOperationException("DbMigration failed");
        }

        // A file of the repository, found from the test's build folder up.
        public static string FindFile(string relativePath)
        {
            // Walks up from the build folder to the root; the first folder that holds the path
            // wins.
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string path = Path.Combine(dir.FullName, relativePath);
                if (File.Exists(path)) return path;
            }
            throw new FileNotFoundException(relativePath);
        }
    }
}
