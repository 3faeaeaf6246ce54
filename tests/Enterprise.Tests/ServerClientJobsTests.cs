using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VallaVia;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The schema in a database of its own, migrated once.
    /// </summary>
    public class ServerClientJobsDatabase : SchemaDatabase
    {
        const string ProductKey = "CLIENT-TEST-KEY";

        public ServerClientJobsDatabase() : base("npl_db_client_test", ProductKey)
        {
            Migrate(ProductKey);
        }
    }

    /// <summary>
    /// BRALADORManager.Cmd with the JSON the seat PC, the kiosk, the JallaFen app, PicaOrder and the web store send,
    /// through the services, against MariaDB. Each test works in a shop number of its own (9201 and up).
    /// </summary>
    [Collection("Database")]
    public class ServerClientJobsTests : IClassFixture<ServerClientJobsDatabase>, IDisposable
    {
        static int lastShopNo = 9200;

        readonly ServerClientJobsDatabase db;
        readonly string savedConnection;
        readonly BRALADORManager manager = new BRALADORManager();
        readonly int shopNo = ++lastShopNo;

        public ServerClientJobsTests(ServerClientJobsDatabase db)
        {
            this.db = db;
            savedConnection = Environment.GetEnvironmentVariable("NPL_DB_CONNECTION");
            Environment.SetEnvironmentVariable("NPL_DB_CONNECTION", db.ConnectionString);
            Sql("INSERT INTO bralador_pcbang_config (ShopNo, ConfigType, Kind, sKey, sValue) VALUES (@Shop, 1, 1, 'PcCount', '10'), (@Shop, 1, 1, 'IsGoodsMinusStock', '0')");
            Sql("INSERT INTO npl_goods_order_default (ShopNo, sKey, sValue) VALUES (@Shop, 'AddOrderCount', '5'), (@Shop, 'UseRemoteCard', '1'), (@Shop, 'UseRemoteCardAlvafenOrder', '1')");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("NPL_DB_CONNECTION", savedConnection);
        }

        JObject Cmd(int cmd, object message)
        {
            return JObject.Parse(manager.Cmd(cmd, shopNo, JsonConvert.SerializeObject(message)));
        }

        void Sql(string sql)
        {
            ServerClientJobsDatabase.Run(db.ConnectionString, sql.Replace("@Shop", shopNo.ToString()));
        }

        string Scalar(string sql)
        {
            return ServerClientJobsDatabase.Scalar(db.ConnectionString, sql.Replace("@Shop", shopNo.ToString()));
        }

        /// <summary>
        /// A member signed up from seat pcNo and logged in on it; returns the seat's use info as the client keeps it.
        /// </summary>
        JToken MemberOnSeat(int pcNo, string id)
        {
            Sql($"INSERT INTO bralador_pc_info (ShopNo, PcNo) VALUES (@Shop, {pcNo})");
            Assert.Equal(0, (int)Cmd(NPLCMD.BRALADOR_CMD_CLIENT_SIGNUP, new { PcNo = pcNo, Name = "김철수", Id = id, Password = "pw1234", BirthDate = "1990-05-01", Sex = 0 })["ResponseData"]["Result"]);
            JObject login = Cmd(NPLCMD.BRALADOR_CMD_CLIENT_LOGIN, new { PcNo = pcNo, Id = id, Password = "pw1234", LoginType = 1, GuestNumber = "" });
            Assert.Equal(0, (int)login["ResponseData"]["Result"]);
            return login["PcUseInfo"];
        }

        /// <summary>
        /// A goods item on sale at every hour (or only at hour saleHour), with displayCount on the shelf.
        /// </summary>
        void Goods(int goodsNo, string name, int money, int displayCount, int saleHour = -1)
        {
            Sql($"INSERT INTO bralador_goods (ShopNo, GoodsNo, GoodsName, CategoryNo, CategoryName, GoodsType, GoodsMoney, DisplayCount, IsStockCheck, IsSale, IsSaleClient, IsSaleKiosk, IsSaleTime) " +
                $"VALUES (@Shop, {goodsNo}, '{name}', 1, '식사', 1, {money}, {displayCount}, 1, 1, 1, 1, {(saleHour < 0 ? 0 : 1)})");
            Sql($"INSERT INTO npl_goods_saletime (ShopNo, GoodsNo, SaleType, SaleValue) VALUES (@Shop, {goodsNo}, 0, '1,2,3,4,5,6,7'), (@Shop, {goodsNo}, 1, '{(saleHour < 0 ? "" : saleHour.ToString())}')");
        }

        static object GoodsLine(int goodsNo, int price, int count)
        {
            return new { GoodsNo = goodsNo, GoodsPrice = price, GoodsCount = count, OptionGoodsList = new object[0] };
        }

        string UseState(int pcNo)
        {
            return Scalar($"SELECT sValue FROM bralador_pc_info_detail WHERE ShopNo = @Shop AND PcNo = {pcNo} AND sKey = 'UseState'");
        }

        JObject KioskGoodsPayment(string kioskTid, int checkRequest)
        {
            return Cmd(NPLCMD.BRALADOR_CMD_KIOSK_PAYMENT, new
            {
                KioskNo = 1, IsMember = 0, MemberNo = 7, PcNo = 0, TicketNo = 0, PayMethod = 4, TotalPrice = 6000, IsCheckRequest = checkRequest, KioskTid = kioskTid,
                GoodsList = new[] { new { GoodsNo = 11, GoodsPrice = 3000, Count = 2, GoodsName = "라면", OptionList = new object[0] } },
                ServiceGoods = new object[0]
            });
        }

        [Fact]
        public void Client_sign_up_checks_the_ID_and_the_new_member_logs_in_on_the_seat()
        {
            Assert.Equal(0, (int)Cmd(NPLCMD.BRALADOR_CMD_CLIENT_IDCHECK, new { PcNo = 1, Id = "kim01" })["ResponseData"]["Result"]);

            JToken pcUseInfo = MemberOnSeat(1, "kim01");

            Assert.Equal("김철수", (string)pcUseInfo["MemName"]);
            Assert.Equal("KIM01", Scalar("SELECT Search_MemID FROM bralador_member WHERE ShopNo = @Shop AND MemNo = " + (int)pcUseInfo["MemNo"]));
            Assert.Equal(((int)PcUseState.PCUSING).ToString(), UseState(1));
            Assert.Equal(4, (int)Cmd(NPLCMD.BRALADOR_CMD_CLIENT_IDCHECK, new { PcNo = 2, Id = "KIM01" })["ResponseData"]["Result"]);
        }

        [Fact]
        public void Sign_up_with_an_ID_already_taken_is_refused()
        {
            var signUp = new { PcNo = 1, Name = "김철수", Id = "kim02", Password = "pw1234" };
            Assert.Equal(0, (int)Cmd(NPLCMD.BRALADOR_CMD_CLIENT_SIGNUP, signUp)["ResponseData"]["Result"]);

            JObject again = Cmd(NPLCMD.BRALADOR_CMD_CLIENT_SIGNUP, signUp);

            Assert.Equal(4, (int)again["ResponseData"]["Result"]);
            Assert.Equal("1", Scalar("SELECT COUNT(1) FROM bralador_member WHERE ShopNo = @Shop"));
        }

        [Fact]
        public void Client_pauses_resumes_with_its_password_and_ends_its_usage()
        {
            JToken pcUseInfo = MemberOnSeat(1, "kim03");

            JObject pause = Cmd(NPLCMD.BRALADOR_CMD_CLIENT_GET_PAUSE, new { PcNo = 1, PcUseInfo = pcUseInfo });
            Assert.Equal(0, (int)pause["ResponseData"]["Result"]);
            Assert.Equal(((int)PcUseState.PCPAUSE).ToString(), UseState(1));

            JObject resume = Cmd(NPLCMD.BRALADOR_CMD_CLIENT_GET_PAUSE_END, new { PcNo = 1, Id = "kim03", Password = "pw1234", PcUseInfo = pause["PcUseInfo"] });
            Assert.Equal(0, (int)resume["ResponseData"]["Result"]);
            Assert.Equal(((int)PcUseState.PCUSING).ToString(), UseState(1));

            JObject end = Cmd(NPLCMD.BRALADOR_CMD_CLIENT_END_USAGE, new { PcNo = 1, PcUseInfo = pcUseInfo });
            Assert.Equal(0, (int)end["ResponseData"]["Result"]);
            Assert.Equal("", UseState(1));
            Assert.Equal("1", Scalar("SELECT COUNT(1) FROM bralador_report_log WHERE ShopNo = @Shop AND MemName = '김철수'"));
        }

        [Fact]
        public void Client_goods_order_is_paid_on_site_and_taken_from_the_shelf()
        {
            MemberOnSeat(1, "kim04");
            Goods(11, "라면", 3000, 5);

            Assert.Equal(0, (int)Cmd(NPLCMD.BRALADOR_CMD_CLIENT_GOODS_STOCK_CHECK, new { PcNo = 1, MemberNumber = 1, MemberGrade = 2, GoodsList = new[] { GoodsLine(11, 3000, 2) } })["ResponseData"]["Result"]);
            JObject payment = Cmd(NPLCMD.BRALADOR_CMD_CLIENT_PAYMENT_ON_SITE, new
            {
                PcNo = 1, MemberNumber = 1, MemberGrade = 2, PaymentMethod = 1, PaymentAmount = 6000, TenderedAmount = 10000, Requirements = "맵게",
                GoodsList = new[] { GoodsLine(11, 3000, 2) }
            });

            Assert.Equal(0, (int)payment["ResponseData"]["Result"]);
            string oid = (string)payment["ResponseData"]["Oid"];
            Assert.Equal("6000 맵게", Scalar($"SELECT CONCAT(TotalAmount, ' ', OrderRequest) FROM bralador_goods_order_list WHERE ShopNo = @Shop AND Oid = '{oid}'"));
            Assert.Equal("3", Scalar("SELECT DisplayCount FROM bralador_goods WHERE ShopNo = @Shop AND GoodsNo = 11"));
        }

        [Fact]
        public void Goods_order_beyond_the_stock_is_refused()
        {
            MemberOnSeat(1, "kim05");
            Goods(12, "콜라", 1500, 1);

            JObject check = Cmd(NPLCMD.BRALADOR_CMD_CLIENT_GOODS_STOCK_CHECK, new { PcNo = 1, MemberNumber = 1, MemberGrade = 2, GoodsList = new[] { GoodsLine(12, 1500, 2) } });

            Assert.Equal(1, (int)check["ResponseData"]["Result"]);
            Assert.Equal("[콜라]의 상품재고가 없습니다. 다시 구매해 주세요.", (string)check["ResponseData"]["Message"]);
        }

        [Fact]
        public void Goods_order_outside_the_goods_sale_hours_is_refused()
        {
            MemberOnSeat(1, "kim06");
            Goods(13, "치킨", 9000, 9, (DateTime.Now.Hour + 12) % 24);

            JObject payment = Cmd(NPLCMD.BRALADOR_CMD_CLIENT_PAYMENT_ON_SITE, new { PcNo = 1, MemberNumber = 1, MemberGrade = 2, PaymentMethod = 1, PaymentAmount = 9000, GoodsList = new[] { GoodsLine(13, 9000, 1) } });

            Assert.Equal(1, (int)payment["ResponseData"]["Result"]);
            Assert.Equal("[치킨]의 판매시간대가 아닙니다. 다시 구매해 주세요.", (string)payment["ResponseData"]["Message"]);
            Assert.Equal("0", Scalar("SELECT COUNT(1) FROM bralador_payment_list WHERE ShopNo = @Shop"));
        }

        [Fact]
        public void Kiosk_goods_payment_is_made_and_cancelled_back_to_the_shelf()
        {
            Goods(11, "라면", 3000, 5);

            Assert.Equal(0, (int)KioskGoodsPayment("T100", 1)["ResponseData"]["ResultCode"]);
            JObject payment = KioskGoodsPayment("T100", 0);
            Assert.Equal(0, (int)payment["ResponseData"]["ResultCode"]);
            string oid = (string)payment["ResponseData"]["Oid"];
            Assert.Equal("3", Scalar("SELECT DisplayCount FROM bralador_goods WHERE ShopNo = @Shop AND GoodsNo = 11"));

            Assert.Equal(0, (int)Cmd(NPLCMD.BRALADOR_CMD_KIOSK_PAYMENT_CANCEL_CEHCK, new { KioskNo = 1, KioskTid = "T100" })["ResponseData"]["ResultCode"]);
            JObject cancel = Cmd(NPLCMD.BRALADOR_CMD_KIOSK_PAYMENT_CANCEL, new { KioskNo = 1, KioskTid = "T100", CancelReason = "단순변심" });

            Assert.Equal(0, (int)cancel["ResponseData"]["ResultCode"]);
            Assert.Equal(oid, (string)cancel["ResponseData"]["Oid"]);
            Assert.Equal("5", Scalar("SELECT DisplayCount FROM bralador_goods WHERE ShopNo = @Shop AND GoodsNo = 11"));
            Assert.Equal("단순변심", Scalar("SELECT CancelReason FROM bralador_system_log WHERE ShopNo = @Shop AND CategoryName = '상품 주문취소'"));
        }

        [Fact]
        public void Kiosk_member_joins_and_lists_the_tickets_it_can_buy_by_its_ID()
        {
            Sql("INSERT INTO bralador_ticket (ShopNo, TicketNo, TicketType, TicketName, AvailTime, TicketMoney, Buyable, MemberType, ViewArea, KioskPayMethod) VALUES (@Shop, 3, 1, '2시간', 120, 2000, 1, '0', '1,2', '1,2')");
            Sql("INSERT INTO bralador_ticket_member_grade (ShopNo, TicketNo, MemGradeNo) VALUES (@Shop, 3, 0)");

            Assert.Equal(0, (int)Cmd(NPLCMD.BRALADOR_CMD_KIOSK_MEMBER_JOIN, new { KioskNo = 1, MemName = "박민수", MemID = "park09", Pwd = "abc" })["ResponseData"]["ResultCode"]);
            Assert.Equal(1, (int)Cmd(NPLCMD.BRALADOR_CMD_KIOSK_IDCHECK, new { KioskNo = 1, MemId = "park09" })["ResponseData"]["ResultCode"]);
            JObject list = Cmd(NPLCMD.BRALADOR_CMD_KIOSK_TICKET_LIST, new { KioskNo = 1, IsMember = 1, MemID = "park09", PaymentMethod = 1 });

            Assert.Equal(0, (int)list["ResponseData"]["ResultCode"]);
            Assert.Equal("박민수", (string)list["ResponseData"]["MemName"]);
            Assert.Equal("2시간", (string)list["ResponseData"]["TicketList"][0]["TicketName"]);
        }

        [Fact]
        public void Cancel_of_an_unknown_order_is_refused()
        {
            JObject kiosk = Cmd(NPLCMD.BRALADOR_CMD_KIOSK_PAYMENT_CANCEL, new { KioskNo = 1, KioskTid = "NO-SUCH-TID" });
            Assert.Equal(1, (int)kiosk["ResponseData"]["ResultCode"]);
            Assert.Equal("결제 정보가 없습니다.", (string)kiosk["ResponseData"]["ResultMsg"]);

            JObject picaOrder = Cmd(NPLCMD.BRALADOR_CMD_PICAORDER_PAYMENT_CANCEL, new { productkey = "PK", order_no = "NO-SUCH-ORDER", auth_no = "A1", auth_amount = "6000" });
            Assert.Equal("1", (string)picaOrder["ResponseData"]["rescode"]);
            Assert.Equal("해당 주문건을 찾을 수 없습니다.", (string)picaOrder["ResponseData"]["resmsg"]);
        }

        [Fact]
        public void Kiosk_cash_withdrawal_by_counter_and_by_kiosk_records_the_settlements()
        {
            Sql("INSERT INTO bralador_kiosk_info (ShopNo, KioskNo, KioskType, KioskName, CashInOutCheck, RegDate) VALUES (@Shop, 1, 2, '키오스크1', 1, '2026-01-01 09:00:00')");

            JObject byCounter = Cmd(NPLCMD.BRALADOR_CMD_KIOSK_CASH_WITHDRAWAL_BY_COUNTER, new { KioskNo = 1, CounterNo = 1, AdminName = "관리자", KioskTid = "W1", TotalBankMoney = 30000, DepositSafe = 30000, SafeCheckFlag = "111" });
            JObject byKiosk = Cmd(NPLCMD.BRALADOR_CMD_KIOSK_CASH_WITHDRAWAL_BY_KIOSK, new { KioskNo = 1, KioskTid = "W2", TotalBankMoney = 10000, DepositSafe = 10000, SafeCheckFlag = "100" });

            Assert.Equal(0, (int)byCounter["ResponseData"]["ResultCode"]);
            Assert.Equal("키오스크1 [30,000원] 정산", (string)byCounter["SystemLog"][0]["Content"]);
            Assert.Equal(0, (int)byKiosk["ResponseData"]["ResultCode"]);
            Assert.Equal("W1:30000,W2:10000", Scalar("SELECT GROUP_CONCAT(MaxKioskTid, ':', WithdrawMoney ORDER BY SeqNo) FROM bralador_kiosk_withdraw_log WHERE ShopNo = @Shop"));
        }

        [Fact]
        public void Kiosk_check_of_a_ticket_that_uses_goods_passes_without_service_goods()
        {
            Sql("INSERT INTO bralador_ticket (ShopNo, TicketNo, TicketType, TicketName, AvailTime, TicketMoney, Buyable, UseGoods) VALUES (@Shop, 4, 1, '1시간', 60, 1000, 1, 1)");

            JObject check = Cmd(NPLCMD.BRALADOR_CMD_KIOSK_PAYMENT, new { KioskNo = 1, IsMember = 0, MemberNo = 7, PcNo = 0, TicketNo = 4, PayMethod = 4, TotalPrice = 1000, IsCheckRequest = 1, KioskTid = "T300", GoodsList = new object[0], ServiceGoods = new object[0] });

            Assert.Equal(0, (int)check["ResponseData"]["ResultCode"]);
        }

        [Fact]
        public void Kiosk_withdrawal_by_kiosk_carries_the_100_won_coins_moved_at_the_last_withdrawal()
        {
            Sql("INSERT INTO bralador_kiosk_info (ShopNo, KioskNo, KioskType, KioskName) VALUES (@Shop, 1, 3, '키오스크1')");
            Sql("INSERT INTO bralador_kiosk_withdraw_log (ShopNo, KioskNo, MaxKioskTid, EndTime, transfer100Cnt) VALUES (@Shop, 1, 'W0', NOW() - INTERVAL 1 HOUR, 10)");

            JObject byKiosk = Cmd(NPLCMD.BRALADOR_CMD_KIOSK_CASH_WITHDRAWAL_BY_KIOSK, new { KioskNo = 1, KioskTid = "W1", TotalBankMoney = 0, DepositSafe = 0, SafeCheckFlag = "100" });

            Assert.Equal(0, (int)byKiosk["ResponseData"]["ResultCode"]);
            Assert.Equal("1000", Scalar("SELECT TotChangeMoney FROM bralador_kiosk_withdraw_log WHERE ShopNo = @Shop AND MaxKioskTid = 'W1'"));
        }

        [Fact]
        public void Web_store_member_analysis_counts_each_month_of_the_period_once()
        {
            Sql("INSERT INTO bralador_member (ShopNo, MemNo, MemName, MemID, IsDelete, MemRecentVisit) VALUES (@Shop, 1, '김', 'a1', 0, '2025-01-10 10:00:00'), (@Shop, 2, '이', 'a2', 0, '2025-02-10 10:00:00'), (@Shop, 3, '박', 'a3', 0, NULL)");

            JObject year = Cmd(NPLCMD.BRALADOR_CMD_WEBSTORE_STAT_MEMBER_ANALYSIS, new { FromDate = "2025-01-01", ToDate = "2025-12-31" });
            JObject month = Cmd(NPLCMD.BRALADOR_CMD_WEBSTORE_STAT_MEMBER_ANALYSIS, new { FromDate = "2025-01-15", ToDate = "2025-02-14" });

            Assert.Equal("1", (string)year["ResponseData"]["NoConnectCount"]);
            Assert.Equal("2", (string)month["ResponseData"]["NoConnectCount"]);
        }

        [Fact]
        public void Web_store_period_sales_of_members_only_leave_the_guest_sales_out()
        {
            Sql("INSERT INTO bralador_report_log (ShopNo, Cate, Amount, GradeNo, RegDate) VALUES (@Shop, 10301, 3000, 1, '2025-03-10 12:00:00'), (@Shop, 10301, 5000, 3, '2025-03-10 13:00:00')");

            JObject members = Cmd(NPLCMD.BRALADOR_CMD_WEBSTORE_SALE_CONDITION, new { DayKind = 0, FromDate = "2025-03-10", ToDate = "2025-03-10", MemberType = "1!0", StandardTime = "99:00" });

            Assert.StartsWith("2025-03-10!5000!", (string)members["ResponseData"]["ConditionSalesList"][0]["ConditionSalesData"]);
        }

        [Fact]
        public void Ticket_list_gives_the_tickets_its_query_finds()
        {
            Sql("INSERT INTO bralador_ticket (ShopNo, TicketNo, TicketName, RegDate) VALUES (1, 901, '1시간 요금', '2024-06-01 10:00:00')");

            ResultParameter list = new VallaVia.Service.TicketService().GetTicketList();

            Assert.Contains(((System.Collections.Generic.IEnumerable<VallaVia.Model.Ticket>)list.GetProperty("ResponseData")), t => t.TicketNo == 901);
        }

        [Fact]
        public void JallaFen_member_reserves_a_seat_and_buys_a_ticket_with_AlvafenPay()
        {
            Sql("INSERT INTO bralador_pc_info (ShopNo, PcNo) VALUES (@Shop, 2)");
            Sql("INSERT INTO bralador_member (ShopNo, MemNo, MemName, MemID, Search_MemID, MemPassword, MemGrade, MemStatus, UnionMemNo, IsJallaFenAgree, MemSex, MemBirth) VALUES (@Shop, 5, '이영희', 'lee05', 'LEE05', 'pw', 2, 1, 5001, 1, '1', '1995-01-01')");
            Sql("INSERT INTO bralador_sales_ticket (ShopNo, TicketKey, VisitKey, MemNo, MemName, GradeNo, TicketNo, TicketName, TicketType, AvailTime, RemainTime, Status, ExpireDate) VALUES (@Shop, 'TK5', 'VK5', 5, '이영희', 2, 1, '3시간', 1, 180, 120, 0, '2099-12-31 00:00:00')");
            Sql("INSERT INTO bralador_pcbang_config (ShopNo, ConfigType, Kind, sKey, sValue) VALUES (@Shop, 1, 1, 'IsJallaFenIntegrated', '1'), (@Shop, 1, 1, 'IsAlvafenPayEnabled', '1')");
            Sql("INSERT INTO bralador_ticket (ShopNo, TicketNo, TicketType, TicketName, AvailTime, TicketMoney, Buyable) VALUES (@Shop, 3, 1, '2시간', 120, 2000, 1)");

            JObject reserve = Cmd(NPLCMD.BRALADOR_CMD_JALLAFEN_RESERVE, new { PcNo = 2, UnionMemNo = 5001, UnionMemID = "lee05", CTK = "CTK1" });
            Assert.Equal(0, (int)reserve["ResponseData"]["ResCode"]);
            Assert.Equal("TK5", (string)reserve["PcUseInfo"]["TicketKey"]);
            Assert.Equal(((int)PcUseState.PCUSING).ToString(), UseState(2));

            JObject pay = Cmd(NPLCMD.BRALADOR_CMD_JALLAFEN_PAY_ALVAFEN_PAY, new
            {
                productkey = "PK1", pc_no = 2, jallafen_no = 5001, useno = "U1", ProductPaymentType = "1", PcbangSerial = "S1", Amount = 2000, Cash = 2000, LocalMemNo = 5, LocalMemGradeNo = 2,
                ProductItems = new[] { new { ProductIndex = 1, SellType = "1", ProductCode = "3", ProductName = "2시간", ProductPrice = 2000, ProductCount = 1 } },
                PcUseInfo = reserve["PcUseInfo"]
            });

            Assert.Equal("0", (string)pay["ResponseData"]["rescode"]);
            Assert.Equal(((int)PaymentMethod.AlvafenPay).ToString(), Scalar("SELECT PaymentType FROM bralador_payment_list WHERE ShopNo = @Shop AND Oid = 'S1'"));
            Assert.Equal("120", Scalar("SELECT RemainTime FROM bralador_sales_ticket WHERE ShopNo = @Shop AND MemNo = 5 AND TicketNo = 3"));
        }

        [Fact]
        public void PicaOrder_pays_a_seat_order_on_its_terminal_and_cancels_it()
        {
            MemberOnSeat(1, "kim07");
            Goods(11, "라면", 3000, 5);
            JObject order = Cmd(NPLCMD.BRALADOR_CMD_CLIENT_PAYMENT_ON_SITE, new { PcNo = 1, MemberNumber = 1, MemberGrade = 2, PaymentMethod = (int)PaymentMethod.AlvafenOrder, PaymentAmount = 6000, GoodsList = new[] { GoodsLine(11, 3000, 2) } });
            string oid = (string)order["ResponseData"]["Oid"];

            JObject pay = Cmd(NPLCMD.BRALADOR_CMD_PICAORDER_PAYMENT, new { productkey = "PK", order_no = oid, pc_no = "1", auth_code = "0000", auth_no = "A123", auth_datetime = "20261210120000", auth_amount = "6000", vat = "545", installment = "0", manager_name = "직원" });
            Assert.Equal("0", (string)pay["ResponseData"]["rescode"]);
            Assert.Equal("A123", Scalar($"SELECT ApplNo FROM bralador_payment_detail WHERE ShopNo = @Shop AND Oid = '{oid}'"));
            Assert.Equal("6000", Scalar($"SELECT SUM(Amount) FROM bralador_report_log WHERE ShopNo = @Shop AND Oid = '{oid}'"));
            Assert.Equal("A123", (string)Cmd(NPLCMD.BRALADOR_CMD_PICAORDER_PAYMENT_DETAIL, new { productkey = "PK", order_no = oid })["ResponseData"]["auth_no"]);

            JObject cancel = Cmd(NPLCMD.BRALADOR_CMD_PICAORDER_PAYMENT_CANCEL, new { productkey = "PK", order_no = oid, auth_no = "A123", auth_amount = "6000", vat = "545", installment = "0", manager_name = "직원", reason = "고객요청" });

            Assert.Equal("0", (string)cancel["ResponseData"]["rescode"]);
            Assert.Equal("5", Scalar("SELECT DisplayCount FROM bralador_goods WHERE ShopNo = @Shop AND GoodsNo = 11"));
            Assert.Equal("이미 취소된 주문내역입니다.", (string)Cmd(NPLCMD.BRALADOR_CMD_PICAORDER_TABLET_PAYMENT, new { productkey = "PK", order_no = oid })["ResponseData"]["resmsg"]);
        }

        [Fact]
        public void Web_store_sale_report_sums_the_day_goods_payments()
        {
            Goods(11, "라면", 3000, 5);
            Assert.Equal(0, (int)KioskGoodsPayment("T200", 0)["ResponseData"]["ResultCode"]);
            string today = DateTime.Now.ToString("yyyy-MM-dd");

            JObject sale = Cmd(NPLCMD.BRALADOR_CMD_WEBSTORE_SALE, new { FromDate = today, ToDate = today, SearchType = "1!1!1!1!1!1", MemberType = "0", StandardTime = "99:00" });

            Assert.Equal(6000, (int)sale["ResponseData"]["TotalSalesAmount"]);
            Assert.Equal("6000!100", (string)sale["ResponseData"]["SalesAmountGoods"]);
            Assert.Equal("0!0", (string)sale["ResponseData"]["SalesAmountPc"]);
        }

        [Fact]
        public void Seat_program_use_is_logged_from_start_to_end_and_a_blocked_program_is_closed()
        {
            JToken pcUseInfo = MemberOnSeat(1, "kim08");
            Sql("INSERT INTO npl_program_block (ShopNo, MetricID, ProgramName, ProcessName) VALUES (@Shop, 66, '토렌트', 'utorrent.exe')");
            var notepad = new { State = 1, Uid = "P1", Handle = 1001, Name = "notepad.exe", Path = "C:\\Windows", WindowName = "메모장", ClassName = "Notepad" };
            var torrent = new { State = 1, Uid = "P3", Handle = 1003, Name = "utorrent.exe", Path = "C:\\ut", WindowName = "uTorrent", ClassName = "UT" };

            JObject start = Cmd(NPLCMD.BRALADOR_CMD_CLIENT_GET_PROCESS_CONTROL, new { PcNo = 1, PcUseInfo = pcUseInfo, ProcessList = new[] { notepad, torrent } });

            Assert.Equal(5, (int)start["ResponseData"]["ProcessList"][1]["Type"]);
            Assert.Equal("notepad.exe", Scalar("SELECT ProcessName FROM bralador_program_use_info WHERE ShopNo = @Shop AND Uid = 'P1'"));
            Assert.Equal("토렌트", Scalar("SELECT ProgramName FROM npl_program_block_log WHERE ShopNo = @Shop"));

            Cmd(NPLCMD.BRALADOR_CMD_CLIENT_GET_PROCESS_CONTROL, new { PcNo = 1, PcUseInfo = pcUseInfo, ProcessList = new[] { new { State = 0, notepad.Uid, notepad.Handle, notepad.Name, notepad.Path, notepad.WindowName, notepad.ClassName } } });

            Assert.Equal("0", Scalar("SELECT COUNT(1) FROM bralador_program_use_info WHERE ShopNo = @Shop"));
            Assert.Equal("notepad.exe", Scalar("SELECT ProcessName FROM bralador_program_use_log WHERE ShopNo = @Shop AND Uid = 'P1'"));
        }
    }
}
