using System;
using System.IO;
using System.Linq;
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
        /// <summary>
        /// The product key the test database is made with. DbMigration gets the same key, and any
        /// other key fails.
        /// </summary>
        const string ProductKey = "TEST-PRODUCT-KEY";

        class TestDatabase : SchemaDatabase
        {
            public TestDatabase() : base("npl_db_test", ProductKey)
            {
            }
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets a database of its own.
        /// </summary>
        readonly TestDatabase database = new TestDatabase();
        readonly string savedConnection;

        public DatabaseTests()
        {
            // The variable is process-wide: it is saved here and restored in Dispose. This is also
            // why the collection runs these tests one at a time.
            savedConnection = Environment.GetEnvironmentVariable("NPL_DB_CONNECTION");
            Environment.SetEnvironmentVariable("NPL_DB_CONNECTION", database.ConnectionString);
        }

        public void Dispose()
        {
            // It is restored before the database goes. A saved null removes the variable again.
            Environment.SetEnvironmentVariable("NPL_DB_CONNECTION", savedConnection);
            database.Dispose();
        }

        [Fact]
        public void DbMigration_applies_the_registered_migrations_once_and_records_the_version()
        {
            var manager = new BRALADORManager();

            // 0 is success.
            Assert.Equal(0, manager.DbMigration(ProductKey));

            // The recorded version is the highest registered Version, not the number of
            // migrations.
            int last = DbMigrations.All.Max(m => m.Version);
            Assert.Equal(last.ToString(), Scalar("SELECT sValue FROM bralador_pcbang_config WHERE ShopNo = 1 AND sKey = 'AlvafenDbVer'"));
            // a column added by a migration, read under the npl_ name as well
            Assert.Equal("0", Scalar("SELECT COUNT(ModDate) FROM npl_sales_ticket"));
            Assert.Equal("1", Scalar("SELECT COUNT(1) FROM bralador_system_log_category WHERE ShopNo = 1 AND CategoryNo = 250020"));

            // The migration's row is removed and the migrations run again. Because the version is
            // already recorded, nothing is re-applied: the row stays gone and there is still a
            // single version row.
            Scalar("DELETE FROM bralador_system_log_category WHERE ShopNo = 1 AND CategoryNo = 250020");
            Assert.Equal(0, manager.DbMigration(ProductKey));

            Assert.Equal("0", Scalar("SELECT COUNT(1) FROM bralador_system_log_category WHERE ShopNo = 1 AND CategoryNo = 250020"));
            Assert.Equal("1", Scalar("SELECT COUNT(1) FROM bralador_pcbang_config WHERE sKey = 'AlvafenDbVer'"));
        }

        [Fact]
        public void DbMigration_of_an_unknown_product_key_fails_and_records_nothing()
        {
            // 1 for an unknown key, and bralador_pcbang_config stays empty.
            Assert.Equal(1, new BRALADORManager().DbMigration("UNKNOWN-KEY"));
            Assert.Equal("0", Scalar("SELECT COUNT(1) FROM bralador_pcbang_config"));
        }

        [Fact]
        public void SetData_and_GetData_round_trip_a_row()
        {
            var manager = new BRALADORManager();

            // Written under the npl_ name and read back under the bralador_ name. The test expects
            // both names to reach the same rows.
            var set = JObject.Parse(manager.SetData("INSERT INTO npl_zone (ShopNo, ZoneNo, ZoneName, StartPcNo, EndPcNo) VALUES (1, 3, 'VIP', 41, 60)"));
            Assert.Equal(0, (int)set["ResultCode"]);
            Assert.Equal(1, (int)set["Count"]);

            var get = JObject.Parse(manager.GetData("SELECT ZoneName, EndPcNo FROM bralador_zone WHERE ShopNo = 1 AND ZoneNo = 3"));
            Assert.Equal(0, (int)get["ResultCode"]);
            Assert.Equal("VIP", (string)get["DataValue"][0]["ZoneName"]);
            Assert.Equal(60, (int)get["DataValue"][0]["EndPcNo"]);

            // GetScalarData returns an object that holds the JSON text. DataValue is the count.
            var scalar = JObject.Parse((string)manager.GetScalarData("SELECT COUNT(1) FROM npl_zone"));
            Assert.Equal(1, (int)scalar["DataValue"]);
        }

        [Fact]
        public void SetData_reports_an_SQL_error()
        {
            // A missing column gives ResultCode 1, and ResultMsg carries the column's name.
            var set = JObject.Parse(new BRALADORManager().SetData("UPDATE npl_zone SET NoSuchColumn = 1"));

            Assert.Equal(1, (int)set["ResultCode"]);
            Assert.Contains("NoSuchColumn", (string)set["ResultMsg"]);
        }

        string Scalar(string sql) => SchemaDatabase.Scalar(database.ConnectionString, sql);
    }
}
