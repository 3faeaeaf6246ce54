using System;
using System.Data;
using System.IO;
using Microsoft.Data.Sqlite;
using MiveRo;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The conversion writes to one shared npl_db and reads the process-wide MIVERO_SOURCE, so
    /// these tests run one at a time.
    /// </summary>
    [CollectionDefinition("npl_db conversion", DisableParallelization = true)]
    public class NplDbConversionCollection
    {
    }

    /// <summary>MiveRo converts a small AlvafenUltimatum source (SQLite stand-in, made here) into npl_db.</summary>
    [Collection("npl_db conversion")]
    public class MiveRoTests : IDisposable
    {
        const int ShopNo = 7;
        /// <summary>
        /// The process id in the file name keeps two test processes from sharing a source file.
        /// </summary>
        static readonly string SourceFile = Path.Combine(Path.GetTempPath(), "mivero-tests-" + System.Diagnostics.Process.GetCurrentProcess().Id + ".db");
        /// <summary>
        /// NPL_DB_CONNECTION when it is set, otherwise a local server on port 23306.
        /// </summary>
        static readonly string Target = Environment.GetEnvironmentVariable("NPL_DB_CONNECTION")
            ?? "Server=127.0.0.1;Port=23306;Database=npl_db;Uid=root;Pwd=;SslMode=None";

        /// <summary>
        /// Kim has 300 of 600 minutes left on 10000 paid. As a share of what was paid that gives
        /// 5000, and at 1200 an hour the 300 minutes give 6000. The assertions expect source grade
        /// numbers to arrive one higher (VIP, 3, becomes 4).
        /// </summary>
        const string Rows = @"
INSERT INTO CounterOption VALUES ('PcCount', '2'), ('STOREINFOTELEPHONE', '0212345678');
INSERT INTO ClientOption VALUES ('Answer', '0');
INSERT INTO PaymentOption VALUES ('NexonFeeGameDupCount', '2');
INSERT INTO FeeGameCheck VALUES (3001, 'Game', 'game.exe');
INSERT INTO PcInfo VALUES ('127.0.0.11', 1, 'A1', 0, 0, '', 0, 0, 0, 0, 0, '1.0', ''), ('127.0.0.12', 2, 'A2', 80, 0, '', 0, 0, 0, 0, 0, '1.0', '');
INSERT INTO Grade (GradeNo, GradeName) VALUES (1, '비회원'), (2, '일반회원'), (3, 'VIP');
INSERT INTO MemberInfo (MemNo, MemName, MemID, Pwd, Birth, Sex, RegDate, RecentDate, GradeNo, LoginBlock, State, AgeLevel, BirthYear)
  VALUES (1, 'Kim', 'kim01', 'pw1', '20000101', '1', '2024-01-02 10:00:00', '2024-05-01 12:00:00', 3, 0, 1, 0, '2000'),
         (2, 'Lee', 'lee02', 'pw2', '19990202', '2', '2024-01-03 10:00:00', '2024-05-02 12:00:00', 2, 0, 1, 0, '1999');
INSERT INTO CouponPublishLog VALUES (1, 3, 600, 0, 300, 10000, NULL, NULL, 0), (2, 2, 120, 60, 0, 2000, 1000, 0, 1);
INSERT INTO MemberFix VALUES (1, '10h ticket', 600, 10000, -1, 0, 0);
INSERT INTO FixPaymentGrade VALUES (1, 1, 3, 1, 3);
INSERT INTO GoodsCate VALUES (1, 'Drinks', 1);
INSERT INTO MenuGoodsInfo (GoodsNo, GoodsName, GoodsPrice, GoodsCount, RegDate, EditDate, SortNum, GoodsCate, GoodsCateName, SaleFlag,
  SetFlag, DisplayCount, MetricID, CounterSaleFlag, Character1, OptionFlag, StockCheck)
  VALUES (1, 'Cola', 1500, 10, '2024-01-02 10:00:00', '2024-01-02 10:00:00', 1, 1, 'Drinks', 1, 0, 0, 0, 0, 2, 0, 0);
INSERT INTO AdminGrade VALUES (1, 'Owner', '2024-01-02 10:00:00', '2024-01-02 10:00:00', 1);
INSERT INTO AdminInfo VALUES ('admin', 'adminpw', '2024-01-02 10:00:00', '2024-05-01 12:00:00', 1, '', '2024-01-02 10:00:00');";

        public MiveRoTests()
        {
            // Set before anything in MiveRo reads the source path.
            Environment.SetEnvironmentVariable("MIVERO_SOURCE", SourceFile);
            // Deleted first, so the schema script runs on a new file for each test.
            File.Delete(SourceFile);
            Source(File.ReadAllText(SchemaDatabase.FindFile("stubs/SqlSource/source-schema.sql")) + Rows);
            string sMsg = "";
            // The connection's message becomes the assertion message if connecting to the target
            // fails.
            Assert.True(ClsMyDBConn.getInstance.DbConnection(ref sMsg), sMsg);
            // The converter's shared instance is given a FrmConvertProcess before any conversion
            // in these tests runs.
            ClsCommon.getInstance.SetProcessForm(new FrmConvertProcess());
        }

        public void Dispose()
        {
            File.Delete(SourceFile);
        }

        static void Source(string sql)
        {
            // Pooling=False lets the file be deleted once the connection is disposed. A pooled
            // connection keeps it open.
            using (var connection = new SqliteConnection("Data Source=" + SourceFile + ";Pooling=False"))
            {
                connection.Open();
                var command = connection.CreateCommand();
                // One command holds many statements, and ExecuteNonQuery runs them all.
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        static string Scalar(string sql) => SchemaDatabase.Scalar(Target, sql);

        /// <summary>
        /// -1 for timeMoney prices remaining time as a share of what was paid. A positive value is
        /// the price of an hour.
        /// </summary>
        static bool RunConversion(int timeMoney, out string sMsg)
        {
            sMsg = "";
            return new ClsConvert { m_nShopNo = ShopNo, m_nTimeMoney = timeMoney }.ConvertStart(ref sMsg);
        }

        [Theory]
        [InlineData(-1, 5000, 3000)]    // the remaining share of what was paid (CardMoney NULL counts 0)
        [InlineData(1200, 6000, 3600)]  // remaining minutes at 1200 an hour
        public void ConversionFillsTheNplTables(int timeMoney, int kimMoney, int leeMoney)
        {
            Assert.True(RunConversion(timeMoney, out string sMsg), sMsg);

            Assert.Equal("2", Scalar($"select count(*) from npl_member where ShopNo = {ShopNo}"));
            Assert.Equal("4", Scalar("select MemGrade from npl_member where MemID = 'kim01'"));
            // The password must not be stored as the source's plain text.
            Assert.NotEqual("pw1", Scalar("select MemPassword from npl_member where MemID = 'kim01'"));
            Assert.Equal("VIP", Scalar("select GradeName from npl_member_grade where GradeNo = 4"));
            Assert.Equal("300", Scalar("select RemainTime from npl_sales_ticket where MemNo = 1"));
            Assert.Equal(kimMoney.ToString(), Scalar("select TicketMoney from npl_sales_ticket where MemNo = 1"));
            Assert.Equal(leeMoney.ToString(), Scalar("select TicketMoney from npl_sales_ticket where MemNo = 2"));
            Assert.Equal("10000", Scalar("select TicketMoney from npl_ticket where TicketName = '10h ticket'"));
            Assert.Equal("4", Scalar("select MemGradeNo from npl_ticket_member_grade where TicketNo = 1"));
            Assert.Equal("Drinks", Scalar("select CategoryName from npl_goods where GoodsName = 'Cola' and GoodsMoney = 1500"));
            Assert.Equal("1", Scalar($"select count(*) from npl_goods_category where ShopNo = {ShopNo}"));
            Assert.Equal("2", Scalar($"select count(*) from npl_pc_info where ShopNo = {ShopNo}"));
            // Zone 1 is expected to end at the source's PcCount of 2.
            Assert.Equal("2", Scalar("select EndPcNo from npl_zone where ZoneNo = 1 and IsUse = 1"));
            Assert.Equal("1", Scalar("select AdminGradeNo from npl_admin where AdminName = 'admin'"));
            // The source's ClientOption Answer arrives as the config key Inquiry.
            Assert.Equal("0", Scalar("select sValue from npl_pcbang_config where sKey = 'Inquiry'"));
            Assert.Equal("2", Scalar("select sValue from npl_pcbang_config where sKey = 'PcCount'"));
            Assert.Equal("2", Scalar("select DuplExeCount from npl_paid_game_group where GroupNo = 1"));
        }

        [Fact]
        public void NexonGamesKeepTheirOwnIdsAndPaidGamesAboveThreeThousandFindTheirSettings()
        {
            // Rows added to the source that the constructor already built, before this test's
            // conversion.
            Source("INSERT INTO PaymentOption VALUES ('NexonOption', '1');" +
                "INSERT INTO CutOffGameInfo (GameID, ProgramName, ProcessName, CheckType, AgeLevel, GameType) VALUES (5, 'Nexon5', 'n5.exe', 0, 3, 1), (6, 'Nexon6', 'n6.exe', 0, 3, 1);" +
                "INSERT INTO FeeGameInfo (GameID, ProgramName, ProcessName, CheckType, BaseTime, OnePay, OnePayCount) VALUES (3001, 'Game', 'game.exe', '100', 60, 0, 0), (3002, 'Other', 'other.exe', '100', 60, 0, 0);" +
                "INSERT INTO FeeGamePayment VALUES (3002, 1500);");

            Assert.True(RunConversion(-1, out string sMsg), sMsg);

            // Nexon games 5 and 6 are expected as 7005 and 7006, and paid games 3001 and 3002 as
            // 10001 and 10002. 3002 keeps its 1500 from FeeGamePayment.
            Assert.Equal("7005,7006", Scalar($"select group_concat(distinct GameID order by GameID) from npl_game_rating where ShopNo = {ShopNo}"));
            Assert.Equal("1", Scalar($"select GroupNo from npl_paid_game where ShopNo = {ShopNo} and GameID = 10001"));
            Assert.Equal("1500", Scalar($"select PaidMoney from npl_paid_game where ShopNo = {ShopNo} and GameID = 10002"));
        }

        [Fact]
        public void ConversionWithAMemberInfoKeyIsReadBackByTheServersFunction()
        {
            // MiveRo and the NPL server read MemberInfoKey from their own config file (MiveRo.exe.config), which Mono reads
            // once a domain: a domain of its own, given such a file, runs MiveRo's start and the server's function
            string config = SourceFile + ".config";
            File.WriteAllText(config, "<configuration><appSettings><add key=\"MemberInfoKey\" value=\"test-key\" /></appSettings></configuration>");
            // The same ApplicationBase lets the domain load the test's assemblies. Its
            // ConfigurationFile is the keyed file just written.
            AppDomain keyed = AppDomain.CreateDomain("MemberInfoKey", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            // Runs MiveRo's entry point with shop 7 and -1 for timeMoney. 0 is success.
            Assert.Equal(0, keyed.ExecuteAssembly(typeof(ClsConvert).Assembly.Location, new[] { ShopNo.ToString(), "-1" }));
            // The read-back runs inside the keyed domain, and its result comes back through the
            // domain's data slot.
            keyed.DoCallBack(ReadBackBirth);
            // The database must not hold the birth date in plain form. Only the read-back with the
            // key gives 2000-01-01.
            Assert.NotEqual("2000-01-01", Scalar("select MemBirth from npl_member where MemID = 'kim01'"));
            Assert.Equal("2000-01-01", keyed.GetData("birth"));
            // Unloaded before its config file is deleted.
            AppDomain.Unload(keyed);
            File.Delete(config);
        }

        static void ReadBackBirth()
        {
            // Runs in the keyed domain, so MemberInfos there sees MemberInfoKey.
            AppDomain.CurrentDomain.SetData("birth", VallaVia.HelperCommon.MemberInfos(Scalar("select MemBirth from npl_member where MemID = 'kim01'"), false));
        }

        [Fact]
        public void AWrongArgumentPrintsTheUsage()
        {
            var error = new StringWriter();
            TextWriter saved = Console.Error;
            Console.SetError(error);
            // "x" is not a shop number, so the entry point returns 1 and writes its usage to
            // Console.Error.
            object exitCode = typeof(ClsConvert).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "x", "-1" } });
            Console.SetError(saved);
            Assert.Equal(1, exitCode);
            Assert.StartsWith("usage: MiveRo.exe", error.ToString());
        }

        [Fact]
        public void BackupSettingsAreSavedAndReadBack()
        {
            string sMsg = "";
            // Only the path and the term are checked afterwards.
            Assert.True(new ClsDBFunc().SaveDBSetting(0, @"D:\Backup", 60, -1, 1, -1, "", ref sMsg), sMsg);
            Assert.Equal(@"D:\Backup", Scalar("select BackUpPath from npl_db_manager"));
            Assert.Equal("60", Scalar("select BackUpTerm from npl_db_manager"));
        }

        [Fact]
        public void AMissingSourceTableStopsTheConversionAndNamesIt()
        {
            // Removes one source table, so the conversion fails with a message naming its source
            // and target table.
            Source("DROP TABLE MemberInfo");
            Assert.False(RunConversion(-1, out string sMsg));
            Assert.Contains("MemberInfo => npl_member", sMsg);
        }

        [Fact]
        public void MemberPreviewListsTheMembersWithTheirRemainingTime()
        {
            DataTable dt = null;
            int nTotal = 0;
            // -1 prices remaining time as in the conversion. nTotal counts the members.
            new ClsConvert().GetMemberData(-1, ref dt, ref nTotal);
            Assert.Equal(2, nTotal);
            DataRow kim = dt.Select("ID = 'kim01'")[0];
            Assert.Equal("VIP", kim["GradeName"]);
            Assert.Equal("2000-01-01", kim["BirthDay"]);
            // Kim's 300 remaining minutes are shown as 5 hours and 0 minutes, and the money in N0
            // of the current culture.
            Assert.Equal("5시간 0분", kim["RemainTime"]);
            Assert.Equal(5000.ToString("N0") + "원", kim["RemainMoney"]);
        }
    }
}
