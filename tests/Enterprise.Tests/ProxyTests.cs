using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BRALADOR;
using BRALADOR.CustomControl;
using BRALADOR.Popup;
using NPL.Popup;
using NplServer;
using VallaVia;
using VallaVia.Model;
using VallaVia.Service;
using Xunit;
using static BRALADOR.Core.Win32Api;

namespace Enterprise.Tests
{
    /// <summary>
    /// The counter as started by AppCore.Startup.Main, through the pmNPLProxy stand-in (window message 1199) and the
    /// NPL server stand-in to BRALADORManager and MariaDB (shop 1 of the ServerCounterJobsDatabase).
    /// </summary>
    [Collection("Database")]
    public class ProxyTests : IClassFixture<ServerCounterJobsDatabase>, IDisposable
    {
        readonly ServerCounterJobsDatabase db;
        readonly string savedConnection;
        readonly NplHost host;
        readonly Thread counterThread;
        FrmMain mainForm;
        FrmLogin login;
        Exception failure;

        public ProxyTests(ServerCounterJobsDatabase db)
        {
            this.db = db;
            savedConnection = Environment.GetEnvironmentVariable("NPL_DB_CONNECTION");
            Environment.SetEnvironmentVariable("NPL_DB_CONNECTION", db.ConnectionString);
            ServerCounterJobsDatabase.Run(db.ConnectionString,
                "DELETE FROM bralador_admin WHERE ShopNo = 1; DELETE FROM bralador_pc_info WHERE ShopNo = 1; DELETE FROM bralador_pc_info_detail WHERE ShopNo = 1; DELETE FROM npl_guest_info WHERE ShopNo = 1;" +
                "INSERT INTO bralador_admin (ShopNo, AdminNo, AdminName, AdminGradeNo, Pwd) VALUES (1, 1, 'admin', 1, 'pass1234');" +
                "INSERT INTO bralador_pc_info (ShopNo, PcNo, IP) VALUES (1, 1, '127.0.0.11'), (1, 2, '127.0.0.12');" +
                "INSERT INTO npl_guest_info (ShopNo, MemNo, IsUse) VALUES (1, 1, 0), (1, 2, 0);");

            // Mono looks for libpmNPLProxy.so beside BRALADOR.exe (or on LD_LIBRARY_PATH); the test host runs a shadow copy of it
            string library = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/pmNPLProxy/libpmNPLProxy.so"));
            string besideCounter = Path.Combine(Path.GetDirectoryName(typeof(FrmMain).Assembly.Location), "libpmNPLProxy.so");
            if (File.Exists(library) && !File.Exists(besideCounter))
                File.Copy(library, besideCounter);

            host = new NplHost(0, 1, "", "");
            host.Start();
            Environment.SetEnvironmentVariable("NPL_SERVER_ADDRESS", "127.0.0.1");
            Environment.SetEnvironmentVariable("NPL_SERVER_PORT", host.Port.ToString());

            // AppCore.Startup.Main without its single-instance mutex, which another test of this process holds
            counterThread = new Thread(() =>
            {
                try
                {
                    mainForm = new FrmMain();
                    login = new FrmLogin(mainForm, "");
                    Application.Run(login);
                    if (login.IsAuthenticated)
                        Application.Run(mainForm);
                }
                catch (Exception ex) { failure = ex; }
            });
            counterThread.SetApartmentState(ApartmentState.STA);
            counterThread.Start();
        }

        public void Dispose()
        {
            foreach (Form form in new Form[] { login, mainForm }.Where(form => form != null && form.IsHandleCreated && !form.IsDisposed && counterThread.IsAlive))
                form.BeginInvoke(new Action(form.Close));
            counterThread.Join(20000);
            host.Stop();
            Environment.SetEnvironmentVariable("NPL_SERVER_ADDRESS", null);
            Environment.SetEnvironmentVariable("NPL_SERVER_PORT", null);
            Environment.SetEnvironmentVariable("NPL_DB_CONNECTION", savedConnection);
        }

        T WaitFor<T>(Func<T> get)
        {
            for (int i = 0; i < 300; i++)
            {
                if (failure != null)
                    throw new InvalidOperationException("the counter stopped", failure);
                T value = get();
                if (!EqualityComparer<T>.Default.Equals(value, default(T)))
                    return value;
                Thread.Sleep(100);
            }
            throw new TimeoutException();
        }

        static T Find<T>(Control parent) where T : Control =>
            parent.Controls.OfType<T>().Concat(parent.Controls.Cast<Control>().Select(Find<T>)).FirstOrDefault(control => control != null);

        // Waits for the shop list to show the shop's seats (31315), picks the shop, waits for the server's admin list and
        // sends the admin's password.
        void SendLogin(string password)
        {
            WaitFor(() => login != null && login.IsHandleCreated && login.Visible);
            WaitFor(() => (bool)login.Invoke(new Func<bool>(() => Find<ctrlLoginShopItem>(login)?.Controls.OfType<Label>().Any(label => label.Text == "2") == true)));
            PickShopAndSendLogin(password);
        }

        void PickShopAndSendLogin(string password)
        {
            login.Invoke(new Action(() => mainForm.ShopConnection(mainForm.proxyConnections.Keys.First())));
            WaitFor(() => (bool)login.Invoke(new Func<bool>(() => Find<ComboBox>(login).Visible && Find<ComboBox>(login).Items.Count > 0)));
            login.Invoke(new Action(() =>
            {
                Find<TextBox>(login).Text = password;
                login.Login();
            }));
        }

        void WaitForSeatMap() =>
            WaitFor(() => mainForm.IsHandleCreated && (int)mainForm.Invoke(new Func<int>(() => mainForm.Visible ? mainForm.TpcInfoList.Count : 0)) == 2);

        void LogIn()
        {
            SendLogin("pass1234");
            WaitForSeatMap();
        }

        [Fact]
        public void Login_with_a_wrong_password_is_refused_with_the_servers_reason_and_the_right_one_opens_the_seat_map()
        {
            SendLogin("wrong");
            FrmMessageBox box = WaitFor(() => Application.OpenForms.OfType<FrmMessageBox>().FirstOrDefault(form => form.Visible));
            Assert.Equal("관리자 이름 또는 비밀번호가 일치하지 않습니다.", MessageBoxText(box));
            Assert.False(mainForm.Visible);
            box.Invoke(new Action(box.Close));

            login.Invoke(new Action(() =>
            {
                Find<TextBox>(login).Text = "pass1234";
                login.Login();
            }));
            WaitForSeatMap();
            Assert.Null(failure);
            Assert.Equal("admin", mainForm.AdminName);
            Assert.Equal("127.0.0.12", mainForm.TpcInfoList[2].IP);
        }

        // Web menus opened on the counter's thread as its menu buttons open them; a message posted there as their page posts it.
        FrmWebView[] OpenMenus(params string[] names) => (FrmWebView[])mainForm.Invoke(new Func<FrmWebView[]>(() => names.Select(name =>
        {
            var web = new FrmWebView(mainForm, name, "http://127.0.0.1/" + name) { Text = name };
            web.Show();
            return web;
        }).ToArray()));

        static void PostFromPage(FrmWebView web, string json) => web.BeginInvoke(new Action(() => web.WebView.PostWebMessageFromPage(json)));

        [Fact]
        public void After_a_logout_from_a_web_menu_the_shop_asks_the_server_for_its_admins_again_and_the_admin_logs_in_again()
        {
            LogIn();
            FrmWebView shop = OpenMenus("매장").Single();
            PostFromPage(shop, "{\"MsgID\":1032,\"Data\":null}");
            login = WaitFor(() => Application.OpenForms.OfType<FrmLogin>().FirstOrDefault(form => form.Visible));
            Assert.True(shop.IsDisposed);

            PickShopAndSendLogin("pass1234");   // the shop stays connected: only an admin list asked for again opens the login input
            WaitFor(() => (bool)mainForm.Invoke(new Func<bool>(() => mainForm.Visible)));
            Assert.Equal("admin", mainForm.AdminName);
            Assert.Null(failure);
        }

        [Fact]
        public void Admin_change_from_a_web_menu_logs_the_admin_in_again_and_closes_the_open_menus()
        {
            LogIn();
            FrmWebView[] menus = OpenMenus("매장", "결제", "주문내역", "더보기");
            PostFromPage(menus[0], "{\"MsgID\":1035,\"Data\":null}");
            FrmAdminChange change = WaitFor(() => Application.OpenForms.OfType<FrmAdminChange>().FirstOrDefault(form => form.Visible));
            change.Invoke(new Action(() =>
            {
                Find<TextBox>(change).Text = "pass1234";
                ((Button)change.AcceptButton).PerformClick();
            }));

            WaitFor(() => menus.All(menu => menu.IsDisposed) && !change.Visible);
            Assert.True(mainForm.Visible);
            Assert.Null(failure);
        }

        [Fact]
        public void Free_login_of_a_seat_from_the_counters_sender_starts_the_seat_in_the_database_and_on_the_seat_map()
        {
            LogIn();
            mainForm.Invoke(new Action(() => mainForm.serverMessenger.SendFreeLogin(mainForm.connectionHandle, mainForm.adminName, new List<NPL_MESSAGE_PCNO> { new NPL_MESSAGE_PCNO { PcNo = 2 } }, 60)));

            int memNo = WaitFor(() => (int)mainForm.Invoke(new Func<int>(() => mainForm.TpcInfoList[2].MemNo)));
            Assert.Equal(memNo.ToString(), Scalar("SELECT sValue FROM bralador_pc_info_detail WHERE ShopNo = 1 AND PcNo = 2 AND sKey = 'MemNo'"));
            Assert.Equal(0, mainForm.TpcInfoList[1].MemNo);
            Assert.Null(failure);
        }
    
        // Seat 1 in use by member 501 on a two-hour ticket.
        void SeatOneInUse()
        {
            var seat = new PcInfoDetail
            {
                VisitKey = "V501", TicketKey = "T501", MemNo = 501, MemID = "KIM", MemName = "김손님", GradeNo = 2, UseState = (int)PcUseState.PCUSING, TicketRemainTime = 120,
                StartTime = DateTime.Now.AddMinutes(-30).ToString("yyyy-MM-dd HH:mm:ss"), LoginTime = DateTime.Now.AddMinutes(-30).ToString("yyyy-MM-dd HH:mm:ss")
            };
            new PcUseInfoService().InsertDB_PcUseInfo(1, 1, seat);
            ServerCounterJobsDatabase.Run(db.ConnectionString,
                "DELETE FROM bralador_member WHERE ShopNo = 1; DELETE FROM bralador_sales_ticket WHERE ShopNo = 1; DELETE FROM bralador_goods WHERE ShopNo = 1; DELETE FROM bralador_payment_list WHERE ShopNo = 1;" +
                "INSERT INTO bralador_member (ShopNo, MemNo, MemID, MemName, MemGrade, MemStatus, IsDelete) VALUES (1, 501, 'KIM', '김손님', 2, 1, 0);" +
                "INSERT INTO bralador_sales_ticket (ShopNo, TicketKey, VisitKey, TicketNo, TicketType, TicketName, TicketMoney, AvailTime, RemainTime, Status, Buyable, MemNo, GradeNo, MemName, ExpireDate) " +
                "VALUES (1, 'T501', 'V501', 1, 1, '2시간', 2000, 120, 120, 1, 1, 501, 2, '김손님', DATE_ADD(NOW(), INTERVAL 30 DAY));");
        }

        string Scalar(string sql) => ServerCounterJobsDatabase.Scalar(db.ConnectionString, sql);

        string MessageBoxText(FrmMessageBox box) => (string)box.Invoke(new Func<string>(() => Find<Label>(box).Text));

        [Fact]
        public void Goods_sold_at_the_counter_leave_the_stock_and_the_counters_payment_cancel_confirms_the_check_and_gives_them_back()
        {
            SeatOneInUse();
            ServerCounterJobsDatabase.Run(db.ConnectionString, "INSERT INTO bralador_goods (ShopNo, GoodsNo, GoodsName, GoodsType, GoodsMoney, GoodsCount, DisplayCount, IsStockCheck, IsSale, IsDelete) VALUES (1, 31, '콜라', 1, 1500, 10, 10, 1, 1, 0)");
            LogIn();

            mainForm.Invoke(new Action(() => mainForm.SendGoodsSaleRecord(new NPL_MESSAGE_GOODS_SALE_SEND
            {
                PcNo = 1, Type = 1, TotOrderMoney = 3000, MoneyToPay = 3000, Cash = 3000, RegDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                GoodsOrderList = new List<NPL_MESSAGE_GOODS_SALE_INFO> { new NPL_MESSAGE_GOODS_SALE_INFO { GoodsNo = 31, GoodsName = "콜라", GoodsCount = 2, GoodsMoney = 1500 } }
            })));
            WaitFor(() => Scalar("SELECT DisplayCount FROM bralador_goods WHERE ShopNo = 1 AND GoodsNo = 31") == "8");
            string oid = Scalar("SELECT Oid FROM bralador_payment_list WHERE ShopNo = 1 AND PcNo = 1 AND Amount = 3000 AND Status = 1");

            // the counter asks first (CancelType 0) and, on the server's yes, cancels (CancelType 1)
            mainForm.Invoke(new Action(() => mainForm.SendNplServer_MSG_NPL_PAYMENT_CANCEL(0, 0, oid, 0, null, 3000, "단순변심", "", "", 0)));
            FrmMessageBox box = WaitFor(() => Application.OpenForms.OfType<FrmMessageBox>().FirstOrDefault(form => form.Visible));
            Assert.Equal("결제가 취소되었습니다.\n주문번호 : " + oid, MessageBoxText(box));
            box.Invoke(new Action(box.Close));
            Assert.Equal("2", Scalar($"SELECT Status FROM bralador_payment_list WHERE ShopNo = 1 AND Oid = '{oid}'"));
            Assert.Equal("10", Scalar("SELECT DisplayCount FROM bralador_goods WHERE ShopNo = 1 AND GoodsNo = 31"));
            Assert.Null(failure);
        }

        [Fact]
        public void A_seat_ended_at_the_counter_is_found_by_the_cancel_check_and_the_confirmed_cancel_puts_the_member_back_on_the_seat()
        {
            SeatOneInUse();
            LogIn();
            Assert.Equal(501, mainForm.TpcInfoList[1].MemNo);

            mainForm.Invoke(new Action(() => mainForm.SendCalcEnd(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), new List<NPL_MESSAGE_CACL_END> { new NPL_MESSAGE_CACL_END { PcNo = 1, MemNo = 501, GradeNo = 2 } })));
            WaitFor(() => (int)mainForm.Invoke(new Func<int>(() => mainForm.TpcInfoList[1].MemNo)) == 0);

            mainForm.Invoke(new Action(() => mainForm.serverMessenger.SendCalcMemberCancelCheck(mainForm.connectionHandle, mainForm.adminName, 2, 501, "김손님", 1, 1)));
            FrmMessageBox box = WaitFor(() => Application.OpenForms.OfType<FrmMessageBox>().FirstOrDefault(form => form.Visible));
            Assert.Equal("김손님 님의 사용종료를 취소하시겠습니까?", MessageBoxText(box));
            box.Invoke(new Action(() => ((Button)box.AcceptButton).PerformClick()));

            Assert.Equal(501, WaitFor(() => (int)mainForm.Invoke(new Func<int>(() => mainForm.TpcInfoList[1].MemNo))));
            Assert.Equal(((int)PcUseState.PCUSING).ToString(), Scalar("SELECT sValue FROM bralador_pc_info_detail WHERE ShopNo = 1 AND PcNo = 1 AND sKey = 'UseState'"));
            Assert.Null(failure);
        }
}
}
