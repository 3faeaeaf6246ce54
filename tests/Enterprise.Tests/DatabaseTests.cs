using System;
using System.IO;
using System.Linq;
using MySql.Data.MySqlClient;
using Newtonsoft.Json.Linq;
using VallaVia;
using Xunit;

namespace Enterprise.Tests
{
    // NPL_DB_CONNECTION is pointed at a database of its own while these run, so nothing runs beside them.
    [CollectionDefinition("Database", DisableParallelization = true)]
    public class DatabaseCollection { }

    /// <summary>
    /// BRALADORManager on a fresh copy of 004_VallaVia/db/schema.sql, in its own database, reached by a user
    /// that sees only that database (the migrations look columns up in INFORMATION_SCHEMA by table name only).
    /// </summary>
    [Collection("Database")]
    public class DatabaseTests : IDisposable
    {
        const string Database = "npl_db_test";
        const string User = "npl_db_test";
        const string ProductKey = "TEST-PRODUCT-KEY";

        readonly string rootConnection;
        readonly string savedConnection;

        public DatabaseTests()
        {
            savedConnection = Environment.GetEnvironmentVariable("NPL_DB_CONNECTION");
            rootConnection = savedConnection
                ?? "Server=127.0.0.1;Port=23306;Database=npl_db;Uid=root;Pwd=;SslMode=None;AllowUserVariables=True;CharSet=utf8mb4";

            string schema = File.ReadAllText(FindSchema());
            Run(rootConnection,
                $"DROP DATABASE IF EXISTS {Database}; CREATE DATABASE {Database} CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;" +
                $"CREATE USER IF NOT EXISTS '{User}'@'%'; GRANT ALL ON {Database}.* TO '{User}'@'%';");

            var test = new MySqlConnectionStringBuilder(rootConnection) { Database = Database, UserID = User, Password = "" };
            Run(test.ConnectionString, schema);
            Run(test.ConnectionString, $"INSERT INTO bralador_nstore (ShopNo, ShopName, PKey) VALUES (1, 'test', HEX('{ProductKey}'))");
            Environment.SetEnvironmentVariable("NPL_DB_CONNECTION", test.ConnectionString);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("NPL_DB_CONNECTION", savedConnection);
            Run(rootConnection, $"DROP DATABASE IF EXISTS {Database}");
        }

        [Fact]
        public void DbMigration_applies_the_registered_migrations_once_and_records_the_version()
        {
            var manager = new BRALADORManager();

            Assert.Equal(0, manager.DbMigration(ProductKey));

            int last = DbMigrations.All.Max(m => m.Version);
            Assert.Equal(last.ToString(), Scalar("SELECT sValue FROM bralador_pcbang_config WHERE ShopNo = 1 AND sKey = 'AlvafenDbVer'"));
            // a column added by a migration, read under the npl_ name as well
            Assert.Equal("0", Scalar("SELECT COUNT(ModDate) FROM npl_sales_ticket"));
            Assert.Equal("1", Scalar("SELECT COUNT(1) FROM bralador_system_log_category WHERE ShopNo = 1 AND CategoryNo = 250020"));

            Scalar("DELETE FROM bralador_system_log_category WHERE ShopNo = 1 AND CategoryNo = 250020");
            Assert.Equal(0, manager.DbMigration(ProductKey));

            Assert.Equal("0", Scalar("SELECT COUNT(1) FROM bralador_system_log_category WHERE ShopNo = 1 AND CategoryNo = 250020"));
            Assert.Equal("1", Scalar("SELECT COUNT(1) FROM bralador_pcbang_config WHERE sKey = 'AlvafenDbVer'"));
        }

        [Fact]
        public void DbMigration_of_an_unknown_product_key_fails_and_records_nothing()
        {
            Assert.Equal(1, new BRALADORManager().DbMigration("UNKNOWN-KEY"));
            Assert.Equal("0", Scalar("SELECT COUNT(1) FROM bralador_pcbang_config"));
        }

        [Fact]
        public void SetData_and_GetData_round_trip_a_row()
        {
            var manager = new BRALADORManager();

            var set = JObject.Parse(manager.SetData("INSERT INTO npl_zone (ShopNo, ZoneNo, ZoneName, StartPcNo, EndPcNo) VALUES (1, 3, 'VIP', 41, 60)"));
            Assert.Equal(0, (int)set["ResultCode"]);
            Assert.Equal(1, (int)set["Count"]);

            var get = JObject.Parse(manager.GetData("SELECT ZoneName, EndPcNo FROM bralador_zone WHERE ShopNo = 1 AND ZoneNo = 3"));
            Assert.Equal(0, (int)get["ResultCode"]);
            Assert.Equal("VIP", (string)get["DataValue"][0]["ZoneName"]);
            Assert.Equal(60, (int)get["DataValue"][0]["EndPcNo"]);

            var scalar = JObject.Parse((string)manager.GetScalarData("SELECT COUNT(1) FROM npl_zone"));
            Assert.Equal(1, (int)scalar["DataValue"]);
        }

        [Fact]
        public void SetData_reports_an_SQL_error()
        {
            var set = JObject.Parse(new BRALADORManager().SetData("UPDATE npl_zone SET NoSuchColumn = 1"));

            Assert.Equal(1, (int)set["ResultCode"]);
            Assert.Contains("NoSuchColumn", (string)set["ResultMsg"]);
        }

        string Scalar(string sql)
        {
            using (var connection = new MySqlConnection(Environment.GetEnvironmentVariable("NPL_DB_CONNECTION")))
            {
                connection.Open();
                return Convert.ToString(new MySqlCommand(sql, connection).ExecuteScalar());
            }
        }

        static void Run(string connectionString, string sql)
        {
            using (var connection = new MySqlConnection(connectionString))
            {
                connection.Open();
                new MySqlCommand(sql, connection).ExecuteNonQuery();
            }
        }

        static string FindSchema()
        {
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string path = Path.Combine(dir.FullName, "004_VallaVia", "db", "schema.sql");
                if (File.Exists(path)) return path;
            }
            throw new FileNotFoundException("004_VallaVia/db/schema.sql");
        }
    }
}
