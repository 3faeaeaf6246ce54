using System;
using System.IO;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VallaVia;
using VallaVia.Model;
using VallaVia.Service;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Loads 004_VallaVia/db/schema.sql into a database of its own once and runs the migrations; each test then
    /// works in a shop number of its own, so the rows of one test do not meet another's.
    /// </summary>
    public class ServerCounterJobsDatabase : IDisposable
    {
        const string Database = "npl_db_counter_test";
        public const string ProductKey = "COUNTER-TEST-KEY";

        readonly string rootConnection;
        public readonly string ConnectionString;

        public ServerCounterJobsDatabase()
        {
            rootConnection = Environment.GetEnvironmentVariable("NPL_DB_CONNECTION")
                ?? "Server=127.0.0.1;Port=23306;Database=npl_db;Uid=root;Pwd=;SslMode=None;AllowUserVariables=True;CharSet=utf8mb4";
            ConnectionString = new MySqlConnectionStringBuilder(rootConnection) { Database = Database }.ConnectionString;

            Run(rootConnection, $"DROP DATABASE IF EXISTS {Database}; CREATE DATABASE {Database} CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;");
            Run(ConnectionString, File.ReadAllText(FindSchema()));
            Run(ConnectionString, $"INSERT INTO bralador_nstore (ShopNo, ShopName, PKey) VALUES (1, 'test', HEX('{ProductKey}'))");
        }

        public void Dispose()
        {
            Run(rootConnection, $"DROP DATABASE IF EXISTS {Database}");
        }

        public static void Run(string connectionString, string sql)
        {
            using (var connection = new MySqlConnection(connectionString))
            {
                connection.Open();
                new MySqlCommand(sql, connection) { CommandTimeout = 300 }.ExecuteNonQuery();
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

    /// <summary>
    /// BRALADORManager.Cmd with the JSON the counter sends, through the services, against MariaDB.
    /// </summary>
    [Collection("Database")]
    public class ServerCounterJobsTests : IClassFixture<ServerCounterJobsDatabase>, IDisposable
    {
        static int lastShopNo = 100;
        static bool migrated;

        readonly ServerCounterJobsDatabase db;
        readonly string savedConnection;
        readonly BRALADORManager manager = new BRALADORManager();
        readonly int shopNo = ++lastShopNo;

        public ServerCounterJobsTests(ServerCounterJobsDatabase db)
        {
            this.db = db;
            savedConnection = Environment.GetEnvironmentVariable("NPL_DB_CONNECTION");
            Environment.SetEnvironmentVariable("NPL_DB_CONNECTION", db.ConnectionString);
            if (!migrated)
            {
                Assert.Equal(0, manager.DbMigration(ServerCounterJobsDatabase.ProductKey));
                migrated = true;
            }
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("NPL_DB_CONNECTION", savedConnection);
        }

        JObject Cmd(int cmd, object message)
        {
            return JObject.Parse(manager.Cmd(cmd, shopNo, message as string ?? JsonConvert.SerializeObject(message)));
        }

        void Sql(string sql)
        {
            ServerCounterJobsDatabase.Run(db.ConnectionString, sql.Replace("@Shop", shopNo.ToString()));
        }

        string Scalar(string sql)
        {
            using (var connection = new MySqlConnection(db.ConnectionString))
            {
                connection.Open();
                return Convert.ToString(new MySqlCommand(sql.Replace("@Shop", shopNo.ToString()), connection).ExecuteScalar());
            }
        }

        /// <summary>
        /// A seat in use since startedMinutesAgo: the seat row and its use info rows.
        /// </summary>
        PcInfoDetail SeatInUse(int pcNo, int startedMinutesAgo, PcUseState state = PcUseState.PCUSING)
        {
            Sql($"INSERT INTO bralador_pc_info (ShopNo, PcNo) VALUES (@Shop, {pcNo})");
            var pcUseInfo = new PcInfoDetail
            {
                VisitKey = HelperCommon.GetVisitKey(pcNo),
                TicketKey = HelperCommon.GetTicketKey(pcNo),
                MemName = "손님" + pcNo,
                UseState = (int)state,
                StartTime = DateTime.Now.AddMinutes(-startedMinutesAgo).ToString("yyyy-MM-dd HH:mm:ss"),
                LoginTime = DateTime.Now.AddMinutes(-startedMinutesAgo).ToString("yyyy-MM-dd HH:mm:ss"),
            };
            new PcUseInfoService().InsertDB_PcUseInfo(shopNo, pcNo, pcUseInfo);
            return pcUseInfo;
        }

        string UseState(int pcNo)
        {
            return Scalar($"SELECT sValue FROM bralador_pc_info_detail WHERE ShopNo = @Shop AND PcNo = {pcNo} AND sKey = 'UseState'");
        }

        [Fact]
        public void Cmd_refuses_empty_json_and_unknown_commands_with_797_and_reports_exceptions_with_800()
        {
            JObject empty = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_PAUSE, "");
            Assert.Equal(797, (int)empty["ResultCode"]);

            JObject unknown = Cmd(99999, "{}");
            Assert.Equal(797, (int)unknown["ResultCode"]);
            Assert.Equal("Invalid Cmd", (string)unknown["ResultMsg"]);

            JObject broken = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_PAUSE, "{\"PcNo\":");
            Assert.Equal(800, (int)broken["ResultCode"]);
            Assert.StartsWith("실패: ", (string)broken["ResultMsg"]);

            // the main info commands need no JSON
            Assert.Equal(0, (int)Cmd(NPLCMD.BRALADOR_CMD_COUNTER_MONEY, "")["ResultCode"]);
        }

        [Fact]
        public void Counter_pause_pauses_a_seat_in_use_and_resumes_it()
        {
            PcInfoDetail pcUseInfo = SeatInUse(3, 30);

            JObject pause = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_PAUSE, new { PcNo = 3, Type = 0, AdminName = "관리자", PcUseInfo = pcUseInfo });
            Assert.Equal(0, (int)pause["ResponseData"]["ResCode"]);
            Assert.Equal(((int)PcUseState.PCPAUSE).ToString(), UseState(3));

            JObject again = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_PAUSE, new { PcNo = 3, Type = 0, PcUseInfo = pcUseInfo });
            Assert.Equal(33, (int)again["ResponseData"]["ResCode"]);

            JObject resume = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_PAUSE, new { PcNo = 3, Type = 1, AdminName = "관리자", PcUseInfo = pcUseInfo });
            Assert.Equal(0, (int)resume["ResponseData"]["ResCode"]);
            Assert.Equal(((int)PcUseState.PCUSING).ToString(), UseState(3));
        }

        [Fact]
        public void Goods_sale_is_refused_on_a_seat_whose_usage_has_ended()
        {
            Sql("INSERT INTO bralador_pc_info (ShopNo, PcNo) VALUES (@Shop, 4)");

            JObject sale = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_GOODS_SALE, new { PcNo = 4, TotOrderMoney = 3000, Cash = 3000 });

            Assert.Equal(1, (int)sale["ResponseData"]["ResCode"]);
            Assert.Equal("사용이 종료된 좌석입니다.", (string)sale["ResponseData"]["ResMsg"]);
        }
    }
}
