using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VallaVia;
using VallaVia.Model;
using VallaVia.Service;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Class fixture shared by every test in ServerCounterJobsTests. It opens the test schema under
    /// the product key and migrates it once, before the first test runs.
    /// </summary>
    public class ServerCounterJobsDatabase : SchemaDatabase
    {
        public const string ProductKey = "COUNTER-TEST-KEY";

        public ServerCounterJobsDatabase() : base("npl_db_counter_test", ProductKey)
        {
            Migrate(ProductKey);
        }
    }

    /// <summary>
    /// BRALADORManager.Cmd with the JSON the counter sends, through the services, against MariaDB.
    /// </summary>
    [Collection("Database")]
    public class ServerCounterJobsTests : IClassFixture<ServerCounterJobsDatabase>, IDisposable
    {
        /// <summary>
        /// Shop numbers start at 101 and go up by one for each test instance. xUnit builds a new
        /// instance per test, so every test writes and reads under its own ShopNo in the shared
        /// fixture database, and rows left by other tests never match its queries.
        /// </summary>
        static int lastShopNo = 100;

        readonly ServerCounterJobsDatabase db;
        readonly string savedConnection;
        readonly BRALADORManager manager = new BRALADORManager();
        readonly int shopNo = ++lastShopNo;

        public ServerCounterJobsTests(ServerCounterJobsDatabase db)
        {
            this.db = db;
            // The previous value is kept so Dispose can put it back. If it was unset, it stays
            // null.
            savedConnection = Environment.GetEnvironmentVariable("NPL_DB_CONNECTION");
            Environment.SetEnvironmentVariable("NPL_DB_CONNECTION", db.ConnectionString);
        }

        public void Dispose()
        {
            // Setting null removes the variable again. This leaves the process as it was before
            // this test.
            Environment.SetEnvironmentVariable("NPL_DB_CONNECTION", savedConnection);
        }

        JObject Cmd(int cmd, object message)
        {
            // A string message is sent exactly as written, so the tests can send "" and truncated
            // JSON. Any other object is serialized with Newtonsoft first. The reply is always
            // parsed as one JSON object.
            return JObject.Parse(manager.Cmd(cmd, shopNo, message as string ?? JsonConvert.SerializeObject(message)));
        }

        void Sql(string sql)
        {
            // @Shop is replaced as plain text with the shop number, not bound as a SQL parameter.
            // Any other "@Shop" in a statement would be replaced too.
            ServerCounterJobsDatabase.Run(db.ConnectionString, sql.Replace("@Shop", shopNo.ToString()));
        }

        string Scalar(string sql)
        {
            return ServerCounterJobsDatabase.Scalar(db.ConnectionString, sql.Replace("@Shop", shopNo.ToString()));
        }

        /// <summary>
        /// A seat in use since startedMinutesAgo: the seat row and its use info rows.
        /// </summary>
        PcInfoDetail SeatInUse(int pcNo, int startedMinutesAgo, PcUseState state = PcUseState.PCUSING)
        {
            // The seat row is inserted before its use info rows are written.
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
            // The use info is stored as key/value rows in bralador_pc_info_detail, which UseState
            // and the other checks read.
            new PcUseInfoService().InsertDB_PcUseInfo(shopNo, pcNo, pcUseInfo);
            return pcUseInfo;
        }

        string UseState(int pcNo)
        {
            // Use details are key/value rows, so UseState comes back as the enum's number in text.
            return Scalar($"SELECT sValue FROM bralador_pc_info_detail WHERE ShopNo = @Shop AND PcNo = {pcNo} AND sKey = 'UseState'");
        }

        [Fact]
        public void Cmd_refuses_empty_json_and_unknown_commands_with_797_and_reports_exceptions_with_800()
        {
            // An empty message is refused with 797 for a command that needs JSON.
            JObject empty = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_PAUSE, "");
            Assert.Equal(797, (int)empty["ResultCode"]);

            JObject unknown = Cmd(99999, "{}");
            Assert.Equal(797, (int)unknown["ResultCode"]);
            Assert.Equal("Invalid Cmd", (string)unknown["ResultMsg"]);

            // JSON that fails to parse surfaces as 800, with the exception text after the "실패: "
            // prefix.
            JObject broken = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_PAUSE, "{\"PcNo\":");
            Assert.Equal(800, (int)broken["ResultCode"]);
            Assert.StartsWith("실패: ", (string)broken["ResultMsg"]);

            // the main info commands need no JSON
            Assert.Equal(0, (int)Cmd(NPLCMD.BRALADOR_CMD_COUNTER_MONEY, "")["ResultCode"]);
        }

        [Fact]
        public void Counter_pause_pauses_a_seat_in_use_and_resumes_it_and_only_a_free_seat_goes_under_inspection()
        {
            PcInfoDetail pcUseInfo = SeatInUse(3, 30);

            JObject pause = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_PAUSE, new { PcNo = 3, Type = 0, AdminName = "관리자", PcUseInfo = pcUseInfo });
            Assert.Equal(0, (int)pause["ResponseData"]["ResCode"]);
            Assert.Equal(((int)PcUseState.PCPAUSE).ToString(), UseState(3));

            JObject again = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_PAUSE, new { PcNo = 3, Type = 0, PcUseInfo = pcUseInfo });
            // Pausing a seat that is already paused is refused with 33.
            Assert.Equal(33, (int)again["ResponseData"]["ResCode"]);

            JObject resume = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_PAUSE, new { PcNo = 3, Type = 1, AdminName = "관리자", PcUseInfo = pcUseInfo });
            Assert.Equal(0, (int)resume["ResponseData"]["ResCode"]);
            Assert.Equal(((int)PcUseState.PCUSING).ToString(), UseState(3));

            // a seat in use cannot be put under inspection, a free one can
            Assert.Equal(1, (int)Cmd(NPLCMD.BRALADOR_CMD_COUNTER_PC_STATE_SET, new { PcNo = 3, State = 0 })["ResponseData"]["ResCode"]);
            Sql("INSERT INTO bralador_pc_info (ShopNo, PcNo) VALUES (@Shop, 9)");
            Assert.Equal(0, (int)Cmd(NPLCMD.BRALADOR_CMD_COUNTER_PC_STATE_SET, new { PcNo = 9, State = 0 })["ResponseData"]["ResCode"]);
            // Trouble 1 is how the inspection state is stored on the seat row.
            Assert.Equal("1", Scalar("SELECT Trouble FROM bralador_pc_info WHERE ShopNo = @Shop AND PcNo = 9"));
        }

        [Fact]
        public void Goods_sale_is_refused_on_a_seat_whose_usage_has_ended()
        {
            // A seat row with no use info counts as a seat whose usage has ended.
            Sql("INSERT INTO bralador_pc_info (ShopNo, PcNo) VALUES (@Shop, 4)");

            JObject sale = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_GOODS_SALE, new { PcNo = 4, TotOrderMoney = 3000, Cash = 3000 });

            Assert.Equal(1, (int)sale["ResponseData"]["ResCode"]);
            Assert.Equal("사용이 종료된 좌석입니다.", (string)sale["ResponseData"]["ResMsg"]);
        }
        [Fact]
        public void Wait_members_are_added_listed_and_deleted()
        {
            Sql("INSERT INTO bralador_member (ShopNo, MemNo, MemID, MemName, MemGrade, MemStatus, IsDelete) VALUES (@Shop, 501, 'KIM', '김손님', 2, 1, 0)");

            JObject add = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_WAIT_MEMBER_ADD, new { RegAdmin = "관리자", WaitList = new[] { new { MemNo = 501 } } });
            Assert.Equal("대기손님으로 등록되었습니다.", (string)add["ResponseData"]["ResMsg"]);

            JObject again = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_WAIT_MEMBER_ADD, new { RegAdmin = "관리자", WaitList = new[] { new { MemNo = 501 } } });
            // Adding the same member to the wait list twice is refused.
            Assert.Equal("대기창에 이미 등록된 회원입니다.", (string)again["ResponseData"]["ResMsg"]);

            JObject list = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_WAIT_MEMBER, "");
            Assert.Equal("김손님", (string)list["ResponseData"]["List"].Single()["MemName"]);
            // The main info data carries the same wait list under this key.
            Assert.Equal(501, (int)Cmd(NPLCMD.BRALADOR_CMD_COUNTER_MAIN_INFO_DATA, "")["WaitMemeberList"].Single()["MemNo"]);

            JObject del = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_WAIT_MEMBER_DEL, new { AdminName = "관리자", MemberType = 2, MemberNo = 501 });
            Assert.Equal(0, (int)del["ResponseData"]["ResCode"]);
            Assert.Empty(Cmd(NPLCMD.BRALADOR_CMD_COUNTER_WAIT_MEMBER, "")["ResponseData"]["List"]);
        }

        [Fact]
        public void Wait_member_start_demotes_a_member_absent_for_the_grades_days_and_the_basic_grade_uses_the_seat_free()
        {
            Sql("INSERT INTO bralador_pc_info (ShopNo, PcNo) VALUES (@Shop, 16)");
            Sql("INSERT INTO npl_member_grade (ShopNo, GradeNo, GradeName, DemoteDay, DemoteGrade) VALUES (@Shop, 2, '일반', 0, 0), (@Shop, 3, '단골', 30, 2)");
            // The last visit is exactly 30 days ago, which equals grade 3's DemoteDay. Reaching
            // the limit already counts as absent.
            Sql("INSERT INTO bralador_member (ShopNo, MemNo, MemID, MemName, MemGrade, MemStatus, IsDelete, MemRecentVisit) VALUES (@Shop, 516, 'PARK', '박손님', 3, 1, 0, DATE_SUB(NOW(), INTERVAL 30 DAY))");
            // The member has to be on the wait list before a wait member start.
            Cmd(NPLCMD.BRALADOR_CMD_COUNTER_WAIT_MEMBER_ADD, new { RegAdmin = "관리자", WaitList = new[] { new { MemNo = 516 } } });

            JObject start = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_WAIT_MEMBER_START, new { AdminName = "관리자", PcNo = 16, MemberNo = 516, MemberName = "박손님", GradeNo = 3 });

            Assert.Equal(0, (int)start["ResponseData"]["ResCode"]);
            // Grade 3 falls to its DemoteGrade 2. Grade 2 has DemoteDay 0, so it stays there.
            Assert.Equal("2", Scalar("SELECT MemGrade FROM bralador_member WHERE ShopNo = @Shop AND MemNo = 516"));
            Assert.Equal(((int)PcUseState.PCUSING).ToString(), UseState(16));
            // Grade 2 starts the seat with the prefree pay type.
            Assert.Equal(((int)PcPayType.PAYPREFREE).ToString(), Scalar("SELECT sValue FROM bralador_pc_info_detail WHERE ShopNo = @Shop AND PcNo = 16 AND sKey = 'PayType'"));
        }

        [Fact]
        public void Calc_info_gives_the_remaining_time_and_calc_end_frees_the_seat_into_the_calc_member_list()
        {
            PcInfoDetail pcUseInfo = SeatInUse(5, 90);
            pcUseInfo.MemNo = 705;
            pcUseInfo.TicketRemainTime = 120;
            // Writes the use info again for the same seat, now with the member and the ticket time
            // that the calc commands check.
            new PcUseInfoService().InsertDB_PcUseInfo(shopNo, 5, pcUseInfo);

            JObject info = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_CALC_INFO, new { PcNo = 5, MemNo = 705, GradeNo = 1, PcUseInfo = pcUseInfo });
            Assert.Equal(0, (int)info["ResponseData"]["ResCode"]);
            // 120 ticket minutes minus 90 minutes in use leaves 30.
            Assert.Equal(30, (int)info["ResponseData"]["AlertList"][0]["RemainTime"]);

            JObject wrongMember = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_CALC_END, new { PcNo = 5, MemNo = 999, GradeNo = 1, CalcTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), PcUseInfo = pcUseInfo });
            // Calc end for a member other than the seat's is refused with 39 and leaves the seat
            // in use.
            Assert.Equal(39, (int)wrongMember["ResponseData"]["ResCode"]);

            JObject end = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_CALC_END, new { PcNo = 5, MemNo = 705, GradeNo = 1, AdminName = "관리자", CalcTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), PcUseInfo = pcUseInfo });
            Assert.Equal(0, (int)end["ResponseData"]["ResCode"]);
            Assert.Equal(0, (int)end["PcUseInfo"]["UseState"]);
            Assert.Equal(705, (int)end["CalcMemberList"].Single()["MemNo"]);
            Assert.Equal(705, (int)Cmd(NPLCMD.BRALADOR_CMD_COUNTER_CALC_MEMBER, "")["ResponseData"]["List"].Single()["MemNo"]);
            // No UseState row of '1' (in use) may remain for the freed seat.
            Assert.Equal("0", Scalar("SELECT COUNT(1) FROM bralador_pc_info_detail WHERE ShopNo = @Shop AND PcNo = 5 AND sKey = 'UseState' AND sValue = '1'"));
        }

        [Fact]
        public void Calc_end_promotes_a_member_whose_use_time_reached_the_grades_promotion_time()
        {
            PcInfoDetail pcUseInfo = SeatInUse(7, 30);
            pcUseInfo.MemNo = 707;
            pcUseInfo.GradeNo = 3;
            new PcUseInfoService().InsertDB_PcUseInfo(shopNo, 7, pcUseInfo);
            Sql("INSERT INTO npl_member_grade (ShopNo, GradeNo, GradeName, PromoteTime, PromoteGrade) VALUES (@Shop, 3, '단골', 600, 4), (@Shop, 4, 'VIP', 0, 0)");
            // GradeUseTime already equals PromoteTime 600. Equality is enough for the promotion to
            // grade 4 on calc end.
            Sql("INSERT INTO bralador_member (ShopNo, MemNo, MemID, MemName, MemGrade, MemStatus, IsDelete, GradeUseTime) VALUES (@Shop, 707, 'CHOI', '최손님', 3, 1, 0, 600)");

            JObject end = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_CALC_END, new { PcNo = 7, MemNo = 707, GradeNo = 3, AdminName = "관리자", CalcTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), PcUseInfo = pcUseInfo });

            Assert.Equal(0, (int)end["ResponseData"]["ResCode"]);
            Assert.Equal("4", Scalar("SELECT MemGrade FROM bralador_member WHERE ShopNo = @Shop AND MemNo = 707"));
        }

        [Fact]
        public void Calc_info_takes_the_seat_deduction_from_the_ticket_time()
        {
            PcInfoDetail pcUseInfo = SeatInUse(6, 90);
            pcUseInfo.MemNo = 706;
            pcUseInfo.TicketRemainTime = 300;
            new PcUseInfoService().InsertDB_PcUseInfo(shopNo, 6, pcUseInfo);
            // 1,300 won for 60 minutes; the seat adds 650 won an hour: 90 minutes = 975 won, up to the 100 won unit 1,000 won = 46.2 -> 47 minutes
            Sql($"INSERT INTO bralador_sales_ticket (ShopNo, TicketKey, VisitKey, TicketType, TicketMoney, AvailTime) VALUES (@Shop, '{pcUseInfo.TicketKey}', '{pcUseInfo.VisitKey}', 1, 1300, 60)");
            Sql($"INSERT INTO bralador_pc_deduct_info (ShopNo, PcNo, AddPcNo, VisitKey, TicketKey, StartTime, EndTime, SeatMoney, DeductInfo, DeductUnit, UseFlag, CalcFlag) VALUES (@Shop, 6, 6, '{pcUseInfo.VisitKey}', '{pcUseInfo.TicketKey}', '{pcUseInfo.StartTime}', NOW(), 650, 0, 100, 1, 1)");

            JObject info = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_CALC_INFO, new { PcNo = 6, MemNo = 706, GradeNo = 1, PcUseInfo = pcUseInfo });

            JToken alert = info["ResponseData"]["AlertList"][0];
            Assert.Equal(47, (int)alert["DeductTime"]);
            // The 300 ticket minutes lose the 90 minutes used and the 47 deducted, which leaves
            // 163.
            Assert.Equal(300 - 90 - 47, (int)alert["RemainTime"]);
        }

        [Fact]
        public void Handover_is_saved_when_the_money_adds_up_and_found_again()
        {
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // OutMoney 100 with nothing carried over or lost does not add up, so this first save
            // is refused.
            var handover = new { AdminName = "관리자", FromAdmin = "김인계", ToAdmin = "이인수", StartDate = "2025-01-01 00:00:00", RegDate = now, OutMoney = 100, NextMoney = 0, LossMoney = 0 };

            JObject wrong = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_HANDOVER_SAVE, handover);
            Assert.Equal("금액을 정확하게 입력해 주세요.", (string)wrong["ResponseData"]["ResMsg"]);

            JObject save = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_HANDOVER_SAVE, new { handover.AdminName, handover.FromAdmin, handover.ToAdmin, handover.StartDate, RegDate = now, OutMoney = 0, NextMoney = 0, LossMoney = 0 });
            Assert.Equal(0, (int)save["ResponseData"]["ResCode"]);
            // The reply names the admin taking over.
            Assert.Equal("이인수", (string)save["ResponseData"]["AdminName"]);

            // The highest handover number for this shop is the one just saved.
            int handoverNo = int.Parse(Scalar("SELECT MAX(HandoverNo) FROM bralador_admin_handover_log WHERE ShopNo = @Shop"));
            JObject found = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_HANDOVER_INFO_SEARCH, new { HandoverNo = handoverNo });
            Assert.Equal("김인계", (string)found["ResponseData"]["FromAdmin"]);
            // RegDate comes back in the same "yyyy-MM-dd HH:mm:ss" form it was sent in.
            Assert.Equal(now, (string)found["ResponseData"]["RegDate"]);
        }

        [Fact]
        public void Handover_counts_the_kiosk_cash_from_its_last_withdrawal_on()
        {
            // the kiosk sold 10,000 in cash, 4,000 was withdrawn and 6,000 left in it, then the last handover
            Sql("INSERT INTO bralador_kiosk_info (ShopNo, KioskNo, KioskName) VALUES (@Shop, 1, '키오스크');" +
                "INSERT INTO bralador_report_log (ShopNo, Cate, Amount, Cash, KioskNo, EndTime) VALUES (@Shop, 10301, 10000, 10000, 1, NOW() - INTERVAL 2 HOUR);" +
                "INSERT INTO bralador_kiosk_withdraw_log (ShopNo, KioskNo, WithdrawMoney, NextMoney, EndTime) VALUES (@Shop, 1, 4000, 6000, NOW() - INTERVAL 1 HOUR);" +
                "INSERT INTO bralador_admin_handover_log (ShopNo, HandoverNo, FromAdmin, ToAdmin, RegDate) VALUES (@Shop, 1, '김인계', '이인수', NOW() - INTERVAL 30 MINUTE);");

            // HandoverNo 0 with the two admin names asks for the data of a handover not saved yet.
            JObject info = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_HANDOVER_INFO_SEARCH, new { HandoverNo = 0, FromAdminName = "이인수", ToAdminName = "김인계" });
            // 6,000 is the NextMoney left in the kiosk at its last withdrawal. The 10,000 sale
            // before that withdrawal is not counted again.
            Assert.Equal(6000, (long)info["ResponseData"]["KioskBankMoney"]);

            // StartDate and RegDate are taken from the search result so the save covers the same
            // period.
            JObject save = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_HANDOVER_SAVE, new { AdminName = "관리자", FromAdmin = "이인수", ToAdmin = "김인계", StartDate = (string)info["ResponseData"]["StartDate"], RegDate = (string)info["ResponseData"]["RegDate"] });
            Assert.Equal(0, (int)save["ResponseData"]["ResCode"]);
            // The seeded handover holds number 1, so the one saved here is 2. It stores the same
            // 6,000 as KioskInsuMoney.
            Assert.Equal("6000", Scalar("SELECT KioskInsuMoney FROM bralador_admin_handover_log WHERE ShopNo = @Shop AND HandoverNo = 2"));
        }

        [Fact]
        public void Pc_move_moves_the_use_info_to_the_other_seat()
        {
            PcInfoDetail pcUseInfo = SeatInUse(11, 30);
            pcUseInfo.MemNo = 711;
            new PcUseInfoService().InsertDB_PcUseInfo(shopNo, 11, pcUseInfo);
            Sql("INSERT INTO bralador_pc_info (ShopNo, PcNo) VALUES (@Shop, 12)");

            JObject move = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_PC_MOVE, new { AdminName = "관리자", FromPcNo = 11, FromMemNo = 711, FromGradeNo = 1, ToPcNo = 12 });

            Assert.Equal(0, (int)move["ResponseData"]["ResCode"]);
            Assert.Equal(pcUseInfo.VisitKey, (string)move["ToPcUseInfo"]["VisitKey"]);
            Assert.Equal(pcUseInfo.VisitKey, Scalar("SELECT sValue FROM bralador_pc_info_detail WHERE ShopNo = @Shop AND PcNo = 12 AND sKey = 'VisitKey'"));
            // The source seat keeps its VisitKey row, but the value is emptied.
            Assert.Equal("", Scalar("SELECT sValue FROM bralador_pc_info_detail WHERE ShopNo = @Shop AND PcNo = 11 AND sKey = 'VisitKey'"));
        }
        [Fact]
        public void Pc_use_info_and_its_refresh_give_the_use_and_remaining_time_from_the_sales_tickets()
        {
            PcInfoDetail pcUseInfo = SeatInUse(21, 30);
            pcUseInfo.TicketRemainTime = 120;
            new PcUseInfoService().InsertDB_PcUseInfo(shopNo, 21, pcUseInfo);
            // A 60 minute ticket with 120 minutes remaining, on a seat started 30 minutes ago.
            // That gives a use time of 30 and a remaining time of 120 - 30 = 90.
            Sql($"INSERT INTO bralador_sales_ticket (ShopNo, TicketKey, VisitKey, TicketType, TicketMoney, AvailTime, RemainTime, Status, Buyable) VALUES (@Shop, '{pcUseInfo.TicketKey}', '{pcUseInfo.VisitKey}', 1, 1000, 60, 120, 1, 1)");

            JObject info = Cmd(NPLCMD.BRALADOR_CMD_GET_PC_USE_INFO, new { PcNo = 21 });
            Assert.Equal(pcUseInfo.VisitKey, (string)info["PcUseInfo"]["VisitKey"]);
            Assert.Equal(30, (int)info["PcUseInfo"]["UseTime"]);
            Assert.Equal(90, (int)info["PcUseInfo"]["RemainTime"]);

            JObject refresh = Cmd(NPLCMD.BRALADOR_CMD_GET_PC_USE_INFO_REFRESH, new { PcNo = 21, PcUseInfo = pcUseInfo });
            Assert.Equal(30, (int)refresh["UseTime"]);
            Assert.Equal(90, (int)refresh["RemainTime"]);
        }

        [Fact]
        public void Goods_sale_init_gives_the_order_money_the_remaining_ticket_time_buys()
        {
            PcInfoDetail pcUseInfo = SeatInUse(22, 30);
            pcUseInfo.MemNo = 722;
            pcUseInfo.TicketRemainTime = 120;
            new PcUseInfoService().InsertDB_PcUseInfo(shopNo, 22, pcUseInfo);
            Sql($"INSERT INTO bralador_sales_ticket (ShopNo, TicketKey, VisitKey, TicketType, TicketMoney, AvailTime, RemainTime, Status, Buyable) VALUES (@Shop, '{pcUseInfo.TicketKey}', '{pcUseInfo.VisitKey}', 1, 1050, 60, 120, 1, 1)");
            // With this default set, goods can be paid from ticket time.
            Sql("INSERT INTO npl_goods_order_default (ShopNo, sKey, sValue) VALUES (@Shop, 'TicketPayDeductInfo', '1')");

            JObject init = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_GOODS_SALE_INIT, new { PcNo = 22, PcUseInfo = pcUseInfo });

            // 90 minutes left, 30 kept back: 60 minutes of a 1,050 won / 60 minute ticket, down to the 100 won unit
            Assert.Equal(0, (int)init["ResponseData"]["ResCode"]);
            Assert.Equal(60, (int)init["ResponseData"]["AvailableTime"]);
            // 60 minutes of a 1,050 won per 60 minute ticket is 1,050 won. Cut down to the 100 won
            // unit, that is 1,000.
            Assert.Equal(1000, (int)init["ResponseData"]["AvailableAmount"]);
        }
        [Fact]
        public void Goods_sale_takes_the_stock_and_writes_the_payment_and_payment_cancel_gives_it_back()
        {
            PcInfoDetail pcUseInfo = SeatInUse(31, 30);
            pcUseInfo.MemNo = 731;
            new PcUseInfoService().InsertDB_PcUseInfo(shopNo, 31, pcUseInfo);
            Sql("INSERT INTO bralador_goods (ShopNo, GoodsNo, GoodsName, GoodsType, GoodsMoney, GoodsCount, DisplayCount, IsStockCheck, IsSale, IsDelete) VALUES (@Shop, 31, '콜라', 1, 1500, 10, 10, 1, 1, 0)");
            Sql("INSERT INTO bralador_pcbang_config (ShopNo, sKey, sValue) VALUES (@Shop, 'IsGoodsMinusStock', '0')");
            var goods = new[] { new { GoodsNo = 31, GoodsName = "콜라", GoodsCount = 2, GoodsMoney = 1500 } };

            // Two colas at 1,500 won cost 3,000 won, so an order total of 2,000 is refused.
            JObject wrongMoney = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_GOODS_SALE, new { PcNo = 31, MemNo = 731, GradeNo = 1, Type = 0, TotOrderMoney = 2000, Cash = 2000, GoodsOrderList = goods, PcUseInfo = pcUseInfo });
            Assert.Equal("결제금액이 맞지 않습니다.", (string)wrongMoney["ResponseData"]["ResMsg"]);

            JObject sale = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_GOODS_SALE, new { PcNo = 31, MemNo = 731, GradeNo = 1, Type = 1, AdminName = "관리자", TotOrderMoney = 3000, PaymentType = 0, Cash = 3000, GoodsOrderList = goods, PcUseInfo = pcUseInfo });
            Assert.Equal(0, (int)sale["ResponseData"]["ResCode"]);
            string oid = (string)sale["ResponseData"]["Oid"];
            // 10 displayed minus the 2 sold leaves 8.
            Assert.Equal("8", Scalar("SELECT DisplayCount FROM bralador_goods WHERE ShopNo = @Shop AND GoodsNo = 31"));
            Assert.Equal("3000", Scalar($"SELECT Amount FROM bralador_payment_list WHERE ShopNo = @Shop AND Oid = '{oid}'"));

            var cancel = new { AdminName = "관리자", ViewType = 0, CancelType = 0, OID = oid, PaymentType = 0, Amount = 3000, CancelReason = "단순변심" };
            Assert.Equal(0, (int)Cmd(NPLCMD.BRALADOR_CMD_COUNTER_PAYMENT_CANCEL, cancel)["ResponseData"]["ResCode"]);
            // Cancel runs in two steps: CancelType 0, then CancelType 1 with the same order.
            JObject done = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_PAYMENT_CANCEL, new { cancel.AdminName, cancel.ViewType, CancelType = 1, cancel.OID, cancel.PaymentType, cancel.Amount, cancel.CancelReason });
            Assert.Equal(0, (int)done["ResponseData"]["ResCode"]);

            Assert.Equal("2", Scalar($"SELECT Status FROM bralador_payment_list WHERE ShopNo = @Shop AND Oid = '{oid}'"));
            // Status 2 marks the cancelled payment, and the two colas go back to the display count
            // of 10.
            Assert.Equal("10", Scalar("SELECT DisplayCount FROM bralador_goods WHERE ShopNo = @Shop AND GoodsNo = 31"));
            // The cancel writes a goods log row with a negative count, and its cash is the negated
            // 3,000.
            Assert.Equal("{Cash:-3000,CardMoney:0,TicketMoney:0,AlvafenOrder:0,AlvafenPay:0,RenlarenPay:0,KakaoPay:0}",
                Scalar($"SELECT PaymentInfo FROM bralador_goods_log WHERE ShopNo = @Shop AND Oid = '{oid}' AND GoodsCount < 0"));
            // Repeating the first cancel step on a finished cancel is refused.
            Assert.Equal("이미 승인취소 된 내역입니다.", (string)Cmd(NPLCMD.BRALADOR_CMD_COUNTER_PAYMENT_CANCEL, cancel)["ResponseData"]["ResMsg"]);
        }
        [Fact]
        public void Payment_cancel_of_a_cash_goods_sale_without_receipt_on_a_seat_in_use_succeeds()
        {
            PcInfoDetail pcUseInfo = SeatInUse(32, 30);
            Sql("INSERT INTO bralador_goods (ShopNo, GoodsNo, GoodsName, GoodsType, GoodsMoney, GoodsCount, DisplayCount, IsStockCheck, IsSale, IsDelete) VALUES (@Shop, 32, '콜라', 1, 1500, 10, 10, 0, 1, 0)");
            JObject sale = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_GOODS_SALE, new { PcNo = 32, GradeNo = 1, Type = 1, AdminName = "관리자", TotOrderMoney = 1500, PaymentType = 0, Cash = 1500, GoodsOrderList = new[] { new { GoodsNo = 32, GoodsName = "콜라", GoodsCount = 1, GoodsMoney = 1500 } }, PcUseInfo = pcUseInfo });
            string oid = (string)sale["ResponseData"]["Oid"];
            int cashNoneReceipt = (int)EnumManager.CounterPaymentSubType.CashNoneReceipt;
            // The sale stores PaymentType 0. The row is rewritten here so the cancel meets a cash
            // payment without receipt.
            Sql($"UPDATE bralador_payment_list SET PaymentType = {cashNoneReceipt} WHERE ShopNo = @Shop AND Oid = '{oid}'");

            var cancel = new { AdminName = "관리자", ViewType = 0, CancelType = 0, OID = oid, PaymentType = cashNoneReceipt, Amount = 1500, CancelReason = "단순변심" };
            Assert.Equal(0, (int)Cmd(NPLCMD.BRALADOR_CMD_COUNTER_PAYMENT_CANCEL, cancel)["ResponseData"]["ResCode"]);
            JObject done = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_PAYMENT_CANCEL, new { cancel.AdminName, cancel.ViewType, CancelType = 1, cancel.OID, cancel.PaymentType, cancel.Amount, cancel.CancelReason });

            Assert.Equal(0, (int)done["ResponseData"]["ResCode"]);
            // The finished cancel reports the seat the sale was made on.
            Assert.Equal(32, (int)done["PcNo"]);
        }

        [Fact]
        public void Pc_use_info_leaves_the_paused_time_out_of_the_use_time_of_a_used_up_ticket()
        {
            PcInfoDetail pcUseInfo = SeatInUse(23, 90);
            pcUseInfo.TicketRemainTime = 60;
            new PcUseInfoService().InsertDB_PcUseInfo(shopNo, 23, pcUseInfo);
            Sql($"INSERT INTO bralador_sales_ticket (ShopNo, TicketKey, VisitKey, TicketType, TicketMoney, AvailTime, RemainTime, Status, Buyable) VALUES (@Shop, '{pcUseInfo.TicketKey}', '{pcUseInfo.VisitKey}', 1, 1000, 60, 60, 1, 1)");
            // A 30 minute pause inside the 90 minutes since start. The used up 60 minute ticket
            // then shows 90 - 30 = 60 minutes of use.
            Sql($"INSERT INTO npl_pause_info (ShopNo, PcNo, VisitKey, PauseFlag, StartTime, EndTime) VALUES (@Shop, 23, '{pcUseInfo.VisitKey}', 0, NOW() - INTERVAL 60 MINUTE, NOW() - INTERVAL 30 MINUTE)");

            JObject info = Cmd(NPLCMD.BRALADOR_CMD_GET_PC_USE_INFO, new { PcNo = 23 });

            Assert.Equal(60, (int)info["PcUseInfo"]["UseTime"]);
        }

        [Fact]
        public void Pc_use_info_refresh_moves_a_used_up_seat_onto_its_next_ticket_with_that_tickets_money()
        {
            PcInfoDetail pcUseInfo = SeatInUse(24, 60);
            pcUseInfo.TicketRemainTime = 60;
            new PcUseInfoService().InsertDB_PcUseInfo(shopNo, 24, pcUseInfo);
            Sql($"INSERT INTO bralador_sales_ticket (ShopNo, TicketKey, VisitKey, TicketType, TicketMoney, AvailTime, RemainTime, Status, Buyable) VALUES (@Shop, '{pcUseInfo.TicketKey}', '{pcUseInfo.VisitKey}', 1, 1000, 60, 60, 1, 1)");
            // The next ticket is not started yet (Status 0). It carries 10,000 won TicketMoney but
            // a 5,000 won PropDeductMoney.
            Sql($"INSERT INTO bralador_sales_ticket (ShopNo, TicketKey, VisitKey, TicketType, TicketMoney, PropDeductMoney, AvailTime, RemainTime, Status, Buyable) VALUES (@Shop, 'NEXT24', '{pcUseInfo.VisitKey}', 2, 10000, 5000, 300, 300, 0, 1)");

            Cmd(NPLCMD.BRALADOR_CMD_GET_PC_USE_INFO_REFRESH, new { PcNo = 24, PcUseInfo = pcUseInfo });

            Assert.Equal("NEXT24", Scalar("SELECT sValue FROM bralador_pc_info_detail WHERE ShopNo = @Shop AND PcNo = 24 AND sKey = 'TicketKey'"));
            // The seat takes the 5,000 PropDeductMoney as its TicketMoney, not the 10,000.
            Assert.Equal("5000", Scalar("SELECT sValue FROM bralador_pc_info_detail WHERE ShopNo = @Shop AND PcNo = 24 AND sKey = 'TicketMoney'"));
        }

        [Fact]
        public void Counter_money_counts_the_cash_sales_of_a_kiosk_listed_after_one_with_a_safe()
        {
            Sql("INSERT INTO bralador_kiosk_info (ShopNo, KioskNo, KioskType, KioskName) VALUES (@Shop, 1, 2, '무인1'), (@Shop, 2, 1, '키오스크2');" +
                "INSERT INTO bralador_kiosk_safe_log (ShopNo, KioskNo, DepositSafe) VALUES (@Shop, 1, 5000);" +
                "INSERT INTO bralador_report_log (ShopNo, Cate, Amount, Cash, KioskNo, EndTime) VALUES (@Shop, 10301, 3000, 3000, 2, NOW() - INTERVAL 1 HOUR);");

            JObject money = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_MONEY, "");

            // Kiosk 1's 5,000 safe deposit plus kiosk 2's 3,000 cash sale gives 8,000. The second
            // kiosk must be counted even though it comes after the one with a safe.
            Assert.Equal(8000, (long)money["ResponseData"]["KioskSafeMoney"]);
        }

        [Fact]
        public void Start_time_edit_moves_the_start_of_the_seat_and_logs_the_change()
        {
            PcInfoDetail pcUseInfo = SeatInUse(13, 60);
            pcUseInfo.MemNo = 713;
            new PcUseInfoService().InsertDB_PcUseInfo(shopNo, 13, pcUseInfo);
            string before = pcUseInfo.StartTime;
            // The new start is 20 minutes later than the stored one.
            string after = DateTime.Parse(before).AddMinutes(20).ToString("yyyy-MM-dd HH:mm:ss");

            JObject edit = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_START_TIME_EDIT, new { PcNo = 13, MemNo = 713, GradeNo = 1, FixType = 0, StartTime = after, AdminName = "관리자", PcUseInfo = pcUseInfo });

            Assert.Equal(0, (int)edit["ResponseData"]["ResCode"]);
            Assert.Equal(after, Scalar("SELECT sValue FROM bralador_pc_info_detail WHERE ShopNo = @Shop AND PcNo = 13 AND sKey = 'StartTime'"));
            // The log keeps both times, formatted to match the "yyyy-MM-dd HH:mm:ss" strings.
            Assert.Equal(before + "|" + after, Scalar("SELECT CONCAT(DATE_FORMAT(BeforeStartTime, '%Y-%m-%d %H:%i:%S'), '|', DATE_FORMAT(AfterStartTime, '%Y-%m-%d %H:%i:%S')) FROM bralador_starttime_log WHERE ShopNo = @Shop"));
        }
        [Fact]
        public void Pc_start_starts_a_free_seat_on_the_guest_ticket_sold_at_the_counter()
        {
            Sql("INSERT INTO bralador_pc_info (ShopNo, PcNo) VALUES (@Shop, 14)");
            Sql("INSERT INTO bralador_sales_ticket (ShopNo, TicketKey, VisitKey, TicketNo, TicketType, TicketName, TicketMoney, AvailTime, RemainTime, Status, Buyable, MemNo, GradeNo, MemName, ExpireDate) " +
                "VALUES (@Shop, 'T14', 'V14', 1, 1, '1시간', 1000, 60, 60, 0, 1, 714, 1, '손님', DATE_ADD(NOW(), INTERVAL 30 DAY))");

            JObject start = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_PC_START, new { PcNo = 14, MemberYN = 0, MemNo = 714, TicketKey = "T14", RegAdmin = "관리자" });

            Assert.Equal(0, (int)start["ResponseData"]["ResCode"]);
            Assert.Equal("V14", (string)start["PcUseInfo"]["VisitKey"]);
            Assert.Equal(((int)PcUseState.PCUSING).ToString(), UseState(14));
            // Starting the seat moves the ticket from Status 0 to 1.
            Assert.Equal("1", Scalar("SELECT Status FROM bralador_sales_ticket WHERE ShopNo = @Shop AND TicketKey = 'T14'"));

            // The same ticket on another seat is refused with the number of the seat already using
            // it.
            JObject again = Cmd(NPLCMD.BRALADOR_CMD_COUNTER_PC_START, new { PcNo = 15, MemberYN = 0, MemNo = 714, TicketKey = "T14", RegAdmin = "관리자" });
            Assert.Equal("14번 자리에서 사용중입니다.", (string)again["ResponseData"]["ResMsg"]);
        }
    }
}
