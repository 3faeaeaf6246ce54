using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AlraTec;
using App.Services;
using BRALADOR;
using BRALADOR.CustomControl;
using BRALADOR.Popup;
using Microsoft.Win32;
using NPL.Popup;
using NplServer;
using Van;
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
        /// <summary>
        /// Deleted with its values in Dispose.
        /// </summary>
        const string ShopKey = FrmMain.CounterRegistryPath + @"\PROXY-TEST";
        /// <summary>
        /// The NPL host and the registry share this token. StartCounter with another token is
        /// refused.
        /// </summary>
        const string CounterToken = "PROXY-TEST-TOKEN";
        readonly ServerCounterJobsDatabase db;
        /// <summary>
        /// AppSettings is one instance for the whole process. These values are saved here and put
        /// back in Dispose.
        /// </summary>
        readonly int savedReaderType = AppSettings.getInstance.CardReaderInfo.ReaderType;
        /// <summary>
        /// A copy, because tests set elements of PrinterUse in place.
        /// </summary>
        readonly bool[] savedPrinterUse = (bool[])AppSettings.getInstance.PrinterUse.Clone();
        readonly string savedConnection;
        readonly NplHost host;
        Thread counterThread;
        FrmMain mainForm;
        FrmLogin login;
        Exception failure;

        public ProxyTests(ServerCounterJobsDatabase db)
        {
            this.db = db;
            savedConnection = Environment.GetEnvironmentVariable("NPL_DB_CONNECTION");
            Environment.SetEnvironmentVariable("NPL_DB_CONNECTION", db.ConnectionString);
            // The fixture's database is shared by the class, so shop 1 is reset for every test:
            // one admin with an MD5 password, two PCs and two unused guest cards.
            ServerCounterJobsDatabase.Run(db.ConnectionString,
                "DELETE FROM bralador_admin WHERE ShopNo = 1; DELETE FROM bralador_pc_info WHERE ShopNo = 1; DELETE FROM bralador_pc_info_detail WHERE ShopNo = 1; DELETE FROM npl_guest_info WHERE ShopNo = 1;" +
                "INSERT INTO bralador_admin (ShopNo, AdminNo, AdminName, AdminGradeNo, Pwd) VALUES (1, 1, 'admin', 1, MD5('pass1234'));" +
                "INSERT INTO bralador_pc_info (ShopNo, PcNo, IP) VALUES (1, 1, '127.0.0.11'), (1, 2, '127.0.0.12');" +
                "INSERT INTO npl_guest_info (ShopNo, MemNo, IsUse) VALUES (1, 1, 0), (1, 2, 0);");

            // Mono looks for libpmNPLProxy.so beside BRALADOR.exe (or on LD_LIBRARY_PATH); the test host runs a shadow copy of it
            string library = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/pmNPLProxy/libpmNPLProxy.so"));
            // Copied only when missing, never overwritten.
            string besideCounter = Path.Combine(Path.GetDirectoryName(typeof(FrmMain).Assembly.Location), "libpmNPLProxy.so");
            if (File.Exists(library) && !File.Exists(besideCounter))
                File.Copy(library, besideCounter);

            host = new NplHost(0, 1, "", "", CounterToken);
            // The port is taken from the host once it has started.
            host.Start();
            Environment.SetEnvironmentVariable("NPL_SERVER_ADDRESS", "127.0.0.1");
            Environment.SetEnvironmentVariable("NPL_SERVER_PORT", host.Port.ToString());
        }

        // AppCore.Startup.Main without its single-instance mutex, which another test of this process holds, with the shop
        // registered as the README says
        void StartCounter(string token = CounterToken)
        {
            // Written before the counter thread starts, so the counter finds the shop when it
            // starts.
            using (RegistryKey shop = Registry.CurrentUser.CreateSubKey(ShopKey))
            {
                shop.SetValue("ShopName", "test");
                shop.SetValue("Token", token);
            }
            counterThread = new Thread(() =>
            {
                try
                {
                    // Created on the counter thread, so that thread owns the handles, and Invoke
                    // from the test runs there.
                    mainForm = new FrmMain();
                    login = new FrmLogin(mainForm, "");
                    Application.Run(login);
                    // The main window runs only after an authenticated login.
                    if (login.IsAuthenticated)
                        Application.Run(mainForm);
                }
                catch (Exception ex) { failure = ex; }
            });
            counterThread.SetApartmentState(ApartmentState.STA);
            counterThread.Start();
        }

        // Ends the counter: the windows it still has open closed from the topmost down, each once the one above it has gone (as
        // Click waits for a dialog), then its login and main windows, so that its thread ends before the next test starts one.
        public void Dispose()
        {
            Control counter;
            // Goes on while the thread lives and one of its two windows has a handle to Invoke
            // through.
            while (counterThread != null && counterThread.IsAlive && (counter = new Form[] { mainForm, login }.FirstOrDefault(form => form != null && form.IsHandleCreated)) != null)
            {
                // Evaluated on the counter thread: the last open form there, other than the login
                // and main windows, is the topmost one.
                Form top = (Form)counter.Invoke(new Func<Form>(() => Application.OpenForms.Cast<Form>().LastOrDefault(form => form != login && form != mainForm && !form.InvokeRequired)));
                if (top == null)
                    break;
                // BeginInvoke, so the test does not wait on a form whose own loop is still
                // running. The next form is taken only after this one's handle is gone.
                top.BeginInvoke(new Action(top.Close));
                WaitFor(() => !top.IsHandleCreated);
            }
            // IsAlive is checked again because the thread may already have ended.
            foreach (Form form in new Form[] { login, mainForm }.Where(form => form != null && form.IsHandleCreated && !form.IsDisposed && counterThread.IsAlive))
                form.BeginInvoke(new Action(form.Close));
            counterThread?.Join(20000);
            host.Stop();
            // false: no exception if the key is already gone.
            Registry.CurrentUser.DeleteSubKeyTree(ShopKey, false);
            Environment.SetEnvironmentVariable("NPL_SERVER_ADDRESS", null);
            Environment.SetEnvironmentVariable("NPL_SERVER_PORT", null);
            Environment.SetEnvironmentVariable("NPL_DB_CONNECTION", savedConnection);
            AppSettings.getInstance.CardReaderInfo.ReaderType = savedReaderType;
            AppSettings.getInstance.PrinterUse = savedPrinterUse;
        }

        T WaitFor<T>(Func<T> get)
        {
            // 300 tries of 100 ms, about 30 seconds. A counter failure is thrown at once with its
            // exception inside.
            for (int i = 0; i < 300; i++)
            {
                if (failure != null)
                    throw new InvalidOperationException("the counter stopped", failure);
                T value = get();
                // default(T) (null, false or 0) means "not yet". A wait for such a value must be
                // phrased as a true condition.
                if (!EqualityComparer<T>.Default.Equals(value, default(T)))
                    return value;
                Thread.Sleep(100);
            }
            throw new TimeoutException();
        }

        T Shown<T>(Func<T, bool> match = null) where T : Form =>
            WaitFor(() => Application.OpenForms.OfType<T>().FirstOrDefault(form => form.Visible && (match == null || match(form))));

        // A click that closes a dialog returns once the dialog has gone: its loop ends only at the counter's next window message,
        // and a window closed before that, by Invoke as here, lets that loop take the quit of the counter's Application.Run.
        void Click(Form form, string text)
        {
            // Only the form's own buttons are searched, by their text, and the click runs on the
            // counter thread.
            form.Invoke(new Action(() => form.Controls.OfType<Button>().First(button => button.Text == text).PerformClick()));
            // Only a modal form with a DialogResult set is going away.
            if (form.Modal && form.DialogResult != DialogResult.None)
                WaitFor(() => !form.IsHandleCreated);
        }

        /// <summary>
        /// Depth-first: the parent's own controls first, then their descendants. null when none
        /// match.
        /// </summary>
        static T Find<T>(Control parent) where T : Control =>
            parent.Controls.OfType<T>().Concat(parent.Controls.Cast<Control>().Select(Find<T>)).FirstOrDefault(control => control != null);

        // Waits for the shop list to show the shop's seats (31315), picks the shop, waits for the server's admin list and
        // sends the admin's password.
        void SendLogin(string password)
        {
            StartCounter();
            WaitFor(() => login != null && login.IsHandleCreated && login.Visible);
            // A label reading "2" on the shop item means both seeded PCs are listed.
            WaitFor(() => (bool)login.Invoke(new Func<bool>(() => Find<ctrlLoginShopItem>(login)?.Controls.OfType<Label>().Any(label => label.Text == "2") == true)));
            PickShopAndSendLogin(password);
        }

        void PickShopAndSendLogin(string password)
        {
            // The first proxy connection is the only shop registered.
            login.Invoke(new Action(() => mainForm.ShopConnection(mainForm.proxyConnections.Keys.First())));
            // A visible combo with items means the server's admin list has arrived.
            WaitFor(() => (bool)login.Invoke(new Func<bool>(() => Find<ComboBox>(login).Visible && Find<ComboBox>(login).Items.Count > 0)));
            login.Invoke(new Action(() =>
            {
                Find<TextBox>(login).Text = password;
                login.Login();
            }));
        }

        /// <summary>
        /// Both seeded PCs must be on the seat map of a visible main window.
        /// </summary>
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
            Click(box, "확인");

            // A second try on the same login window, after the refusal box has closed.
            login.Invoke(new Action(() =>
            {
                Find<TextBox>(login).Text = "pass1234";
                login.Login();
            }));
            WaitForSeatMap();
            Assert.Null(failure);
            Assert.Equal("admin", mainForm.AdminName);
            // TpcInfoList is looked up by PC number: PC 2 was seeded with 127.0.0.12.
            Assert.Equal("127.0.0.12", mainForm.TpcInfoList[2].IP);
        }

        // Web menus opened on the counter's thread as its menu buttons open them; a message posted there as their page posts it.
        FrmWebView[] OpenMenus(params string[] names) => (FrmWebView[])mainForm.Invoke(new Func<FrmWebView[]>(() => names.Select(name =>
        {
            // Text is set to the menu's name.
            var web = new FrmWebView(mainForm, name, "http://127.0.0.1/" + name) { Text = name };
            web.Show();
            return web;
        }).ToArray()));

        /// <summary>
        /// BeginInvoke, because a page message can open a modal box that would block Invoke.
        /// </summary>
        static void PostFromPage(FrmWebView web, string json) => web.BeginInvoke(new Action(() => web.WebView.PostWebMessageFromPage(json)));

        [Fact]
        public void After_a_logout_from_a_web_menu_the_shop_asks_the_server_for_its_admins_again_and_the_admin_logs_in_again()
        {
            LogIn();
            FrmWebView shop = OpenMenus("매장").Single();
            // Message 1032 brings the login window back and disposes the menu.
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

            // Every open menu is disposed and the admin change window is hidden.
            WaitFor(() => menus.All(menu => menu.IsDisposed) && !change.Visible);
            Assert.True(mainForm.Visible);
            Assert.Null(failure);
        }

        [Fact]
        public void A_shop_registered_with_a_wrong_counter_token_is_refused_on_the_login_window()
        {
            StartCounter("WRONG-TOKEN");
            FrmMessageBox box = WaitFor(() => Application.OpenForms.OfType<FrmMessageBox>().FirstOrDefault(form => form.Visible));
            Assert.Equal("test 매장의 카운터 인증토큰이 유효하지 않아 접속할 수 없습니다.", MessageBoxText(box));
            Click(box, "확인");
            Assert.False(login.IsAuthenticated);
            Assert.Null(failure);
        }

        [Fact]
        public void Free_login_of_two_seats_from_the_counters_sender_starts_each_on_a_guest_card_of_its_own_in_the_database_and_on_the_seat_map()
        {
            LogIn();
            mainForm.Invoke(new Action(() => mainForm.serverMessenger.SendFreeLogin(mainForm.connectionHandle, mainForm.adminName, new List<NPL_MESSAGE_PCNO> { new NPL_MESSAGE_PCNO { PcNo = 1 }, new NPL_MESSAGE_PCNO { PcNo = 2 } }, 60)));

            // Waits for PC 1 to get a member, then takes PC 2's. 0 means not yet.
            int memNo = WaitFor(() => (int)mainForm.Invoke(new Func<int>(() => mainForm.TpcInfoList[1].MemNo > 0 ? mainForm.TpcInfoList[2].MemNo : 0)));
            Assert.Equal(memNo.ToString(), Scalar("SELECT sValue FROM bralador_pc_info_detail WHERE ShopNo = 1 AND PcNo = 2 AND sKey = 'MemNo'"));
            // each seat takes a guest card of its own, marked in use
            Assert.NotEqual(memNo, mainForm.TpcInfoList[1].MemNo);
            // Both seeded guest cards are now in use.
            Assert.Equal("2", Scalar("SELECT COUNT(*) FROM npl_guest_info WHERE ShopNo = 1 AND IsUse = 1"));
            Assert.Null(failure);
        }
    
        // Seat 1 in use by member 501 on a two-hour ticket.
        void SeatOneInUse()
        {
            // Started 30 minutes ago on a 120-minute ticket.
            var seat = new PcInfoDetail
            {
                VisitKey = "V501", TicketKey = "T501", MemNo = 501, MemID = "KIM", MemName = "김손님", GradeNo = 2, UseState = (int)PcUseState.PCUSING, TicketRemainTime = 120,
                StartTime = DateTime.Now.AddMinutes(-30).ToString("yyyy-MM-dd HH:mm:ss"), LoginTime = DateTime.Now.AddMinutes(-30).ToString("yyyy-MM-dd HH:mm:ss")
            };
            new PcUseInfoService().InsertDB_PcUseInfo(1, 1, seat);
            // The member and ticket rows match the seat: RemainTime 120, expiring 30 days ahead.
            ServerCounterJobsDatabase.Run(db.ConnectionString,
                "DELETE FROM bralador_member WHERE ShopNo = 1; DELETE FROM bralador_sales_ticket WHERE ShopNo = 1; DELETE FROM bralador_goods WHERE ShopNo = 1; DELETE FROM bralador_payment_list WHERE ShopNo = 1;" +
                "INSERT INTO bralador_member (ShopNo, MemNo, MemID, MemName, MemGrade, MemStatus, IsDelete) VALUES (1, 501, 'KIM', '김손님', 2, 1, 0);" +
                "INSERT INTO bralador_sales_ticket (ShopNo, TicketKey, VisitKey, TicketNo, TicketType, TicketName, TicketMoney, AvailTime, RemainTime, Status, Buyable, MemNo, GradeNo, MemName, ExpireDate) " +
                "VALUES (1, 'T501', 'V501', 1, 1, '2시간', 2000, 120, 120, 1, 1, 501, 2, '김손님', DATE_ADD(NOW(), INTERVAL 30 DAY));");
        }

        string Scalar(string sql) => ServerCounterJobsDatabase.Scalar(db.ConnectionString, sql);

        string MessageBoxText(FrmMessageBox box) => (string)box.Invoke(new Func<string>(() => Find<Label>(box).Text));

        // Seat 1 in use, a cola on sale at the counter, the counter's terminal printing orders, and the goods sale window
        // opened for seat 1 by the cola's barcode (the 31290 that the barcode reader sends through SendGoodsSaleRequest)
        FrmGoodsSale OpenGoodsSale()
        {
            SeatOneInUse();
            // REPLACE keeps a single config row. Stock and display count both start at 10.
            ServerCounterJobsDatabase.Run(db.ConnectionString, "REPLACE INTO bralador_pcbang_config (ShopNo, sKey, sValue) VALUES (1, 'IsGoodsMinusStock', '0');" +
                "INSERT INTO bralador_goods (ShopNo, GoodsNo, GoodsName, GoodsType, GoodsMoney, GoodsCount, DisplayCount, IsStockCheck, Barcode, IsPOSPrinter, IsSale, IsSaleCounter, IsDelete) " +
                "VALUES (1, 31, '콜라', 1, 1500, 10, 10, 1, '8801031', 1, 1, 1, 0)");
            // Both are restored in Dispose.
            AppSettings.getInstance.CardReaderInfo.ReaderType = 1;
            AppSettings.getInstance.PrinterUse[(int)PRINTER_KIND.SERVER_PRINTER] = true;
            LogIn();
            mainForm.Invoke(new Action(() => mainForm.serverMessenger.SendGoodsListAll(mainForm.connectionHandle, mainForm.adminName, 1, "8801031")));
            return Shown<FrmGoodsSale>();
        }

        string ColaStock() => Scalar("SELECT DisplayCount FROM bralador_goods WHERE ShopNo = 1 AND GoodsNo = 31");

        [Fact]
        public void Goods_sold_from_the_sale_window_are_checked_recorded_and_printed_and_the_counters_payment_cancel_gives_them_back()
        {
            FrmGoodsSale sale = OpenGoodsSale();
            // The terminal created for this sale window.
            CALLEMEXPayDevice terminal = CALLEMEXPayDevice.Last;
            Click(sale, "현금결제");    // the barcode put one cola in the cart

            WaitFor(() => !sale.Visible);
            // One cola sold: 10 goes to 9.
            Assert.Equal("9", ColaStock());
            Assert.Contains("1.콜라[1]개", WaitFor(() => terminal.Printed.LastOrDefault()));
            // Status 1 is paid. After the cancel it is 2 and the stock is back at 10.
            string oid = Scalar("SELECT Oid FROM bralador_payment_list WHERE ShopNo = 1 AND PcNo = 1 AND Amount = 1500 AND Status = 1");

            // the counter asks first (CancelType 0) and, on the server's yes, cancels (CancelType 1)
            mainForm.Invoke(new Action(() => mainForm.SendNplServer_MSG_NPL_PAYMENT_CANCEL(0, 0, oid, 0, null, 1500, "단순변심", "", "", 0)));
            FrmMessageBox box = Shown<FrmMessageBox>();
            Assert.Equal("결제가 취소되었습니다.\n주문번호 : " + oid, MessageBoxText(box));
            Click(box, "확인");
            Assert.Equal("2", Scalar($"SELECT Status FROM bralador_payment_list WHERE ShopNo = 1 AND Oid = '{oid}'"));
            Assert.Equal("10", ColaStock());
            Assert.Null(failure);
        }

        [Fact]
        public void A_card_sale_is_recorded_only_once_the_terminal_approves_the_card()
        {
            FrmGoodsSale sale = OpenGoodsSale();
            Click(sale, "카드결제");
            FrmCardApproval approval = Shown<FrmCardApproval>();
            Click(approval, "승인요청");     // no card on the reader
            WaitFor(() => (bool)approval.Invoke(new Func<bool>(() => approval.Controls.OfType<Label>().Any(label => label.Text == "카드를 읽지 못했습니다"))));
            // A refused card records no payment and leaves the stock at 10.
            Assert.Equal("0", Scalar("SELECT COUNT(*) FROM bralador_payment_list WHERE ShopNo = 1"));
            Assert.Equal("10", ColaStock());

            // Static for every terminal. It is reset in finally so later tests see no card, even
            // if this one fails.
            CALLEMEXPayDevice.CardPresented = true;
            try
            {
                Click(approval, "승인요청");
                WaitFor(() => !sale.Visible);
            }
            finally
            {
                CALLEMEXPayDevice.CardPresented = false;
            }
            // The terminal's approval number ties the recorded detail to this card sale.
            // PaymentType 1 is expected for it.
            string applNo = CALLEMEXPayDevice.Last.GetResultByName("APPLNO");
            Assert.Equal("1", Scalar($"SELECT P.PaymentType FROM bralador_payment_list P JOIN bralador_payment_detail D ON D.ShopNo = P.ShopNo AND D.Oid = P.Oid WHERE P.ShopNo = 1 AND D.ApplNo = '{applNo}'"));
            Assert.Equal("9", ColaStock());
            Assert.Null(failure);
        }

        [Fact]
        public void Handover_takes_both_passwords_as_the_counter_sends_them_and_hands_the_shifts_cash_on()
        {
            // A second admin to hand over to, and 1500 of cash sales one minute ago in this shift.
            ServerCounterJobsDatabase.Run(db.ConnectionString,
                "INSERT INTO bralador_admin (ShopNo, AdminNo, AdminName, AdminGradeNo, Pwd) VALUES (1, 2, 'staff', 1, MD5('staff1234'));" +
                "DELETE FROM bralador_admin_handover_log WHERE ShopNo = 1; DELETE FROM bralador_report_log WHERE ShopNo = 1;" +
                "INSERT INTO bralador_report_log (ShopNo, Cate, Amount, Cash, EndTime) VALUES (1, 10301, 1500, 1500, NOW() - INTERVAL 1 MINUTE);");   // a cola sold for cash
            LogIn();

            mainForm.Invoke(new Action(() => mainForm.serverMessenger.SendBaseInfoRequest(mainForm.connectionHandle, mainForm.adminName)));
            // The prompts come in order: current admin's password, next admin's name, then next
            // admin's password.
            foreach (string answer in new[] { "pass1234", "staff", "staff1234" })
            {
                // Message boxes share the title, so they are left out.
                Form prompt = Shown<Form>(form => form.Text == "인수인계" && !(form is FrmMessageBox));
                prompt.Invoke(new Action(() => Find<TextBox>(prompt).Text = answer));
                Click(prompt, "확인");
                WaitFor(() => prompt.IsDisposed);
            }
            FrmMessageBox box = Shown<FrmMessageBox>();
            Assert.Contains("상품 : 1,500 원", MessageBoxText(box));
            Assert.Contains("다음 시재 : 1,500 원", MessageBoxText(box));
            box.Invoke(new Action(() => ((Button)box.AcceptButton).PerformClick()));

            // The completion box is a different form from the summary box.
            FrmMessageBox done = Shown<FrmMessageBox>(form => form != box);
            Assert.Equal("인수인계가 완료되었습니다.\n관리자 : staff", MessageBoxText(done));
            Click(done, "확인");
            Assert.Equal("1500", Scalar("SELECT NextMoney FROM bralador_admin_handover_log WHERE ShopNo = 1"));
            Assert.Null(failure);
        }

        [Fact]
        public void A_seat_ended_at_the_counter_is_found_by_the_cancel_check_and_the_confirmed_cancel_puts_the_member_back_on_the_seat()
        {
            SeatOneInUse();
            LogIn();
            Assert.Equal(501, mainForm.TpcInfoList[1].MemNo);

            // Ending seat 1 at the counter clears its member.
            mainForm.Invoke(new Action(() => mainForm.SendCalcEnd(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), new List<NPL_MESSAGE_CACL_END> { new NPL_MESSAGE_CACL_END { PcNo = 1, MemNo = 501, GradeNo = 2 } })));
            WaitFor(() => (int)mainForm.Invoke(new Func<int>(() => mainForm.TpcInfoList[1].MemNo)) == 0);

            mainForm.Invoke(new Action(() => mainForm.serverMessenger.SendCalcMemberCancelCheck(mainForm.connectionHandle, mainForm.adminName, 2, 501, "김손님", 1, 1)));
            FrmMessageBox box = WaitFor(() => Application.OpenForms.OfType<FrmMessageBox>().FirstOrDefault(form => form.Visible));
            Assert.Equal("김손님 님의 사용종료를 취소하시겠습니까?", MessageBoxText(box));
            // Accepting the question confirms the cancel.
            box.Invoke(new Action(() => ((Button)box.AcceptButton).PerformClick()));

            Assert.Equal(501, WaitFor(() => (int)mainForm.Invoke(new Func<int>(() => mainForm.TpcInfoList[1].MemNo))));
            Assert.Equal(((int)PcUseState.PCUSING).ToString(), Scalar("SELECT sValue FROM bralador_pc_info_detail WHERE ShopNo = 1 AND PcNo = 1 AND sKey = 'UseState'"));
            Assert.Null(failure);
        }

        [Fact]
        public void A_seat_right_clicked_on_the_seat_map_shows_its_detail_and_its_menus_pause_reaches_the_database_with_the_admins_authority()
        {
            SeatOneInUse();
            // the seat map shows the seats of a zone in use
            ServerCounterJobsDatabase.Run(db.ConnectionString, "DELETE FROM bralador_zone WHERE ShopNo = 1; DELETE FROM bralador_admin_grade_authority WHERE ShopNo = 1 AND AuthorityCode = 'M01-003';" +
                "INSERT INTO bralador_zone (ShopNo, ZoneNo, ZoneName, IsUse, StartPcNo, EndPcNo) VALUES (1, 1, 'A', 1, 1, 2);" +
                "INSERT INTO bralador_admin_grade_authority (ShopNo, AdminGradeNo, AuthorityCode) VALUES (1, 1, 'M01-003');");
            LogIn();

            // as a user's right click and menu click (BeginInvoke: a refused command's message box would block Invoke)
            mainForm.BeginInvoke(new Action(() =>
            {
                PcTableViewPanel seatMap = Find<PcTableViewPanel>(mainForm);
                // (20, 20) is expected to fall on seat 1.
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(seatMap, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 20, 20, 0) });
                seatMap.ContextMenuStrip.Show(seatMap, new Point(20, 20));
                seatMap.ContextMenuStrip.Items.OfType<ToolStripMenuItem>().First(item => item.Text == "일시정지").PerformClick();
            }));

            WaitFor(() => (int)mainForm.Invoke(new Func<int>(() => mainForm.TpcInfoList[1].UseState)) == (int)PcUseState.PCPAUSE);
            Assert.Equal(((int)PcUseState.PCPAUSE).ToString(), Scalar("SELECT sValue FROM bralador_pc_info_detail WHERE ShopNo = 1 AND PcNo = 1 AND sKey = 'UseState'"));
            // the seat's detail (31110) fills the main window's seat detail
            Assert.Equal("1", (string)mainForm.Invoke(new Func<string>(() => mainForm.Controls.Find("lblDetailPcNo", true)[0].Text)));
            // The start time is filled in after the PC number, so it is waited for.
            WaitFor(() => (string)mainForm.Invoke(new Func<string>(() => mainForm.Controls.Find("lblDetailStartTime", true)[0].Text)) != "");
            Assert.Null(failure);
        }

        [Fact]
        public void A_wait_member_dropped_on_a_seat_of_the_seat_map_starts_on_that_seat()
        {
            ServerCounterJobsDatabase.Run(db.ConnectionString, "DELETE FROM bralador_zone WHERE ShopNo = 1; DELETE FROM bralador_member WHERE ShopNo = 1; DELETE FROM npl_wait_member WHERE ShopNo = 1;" +
                "INSERT INTO bralador_zone (ShopNo, ZoneNo, ZoneName, IsUse, StartPcNo, EndPcNo) VALUES (1, 1, 'A', 1, 1, 2);" +
                "INSERT INTO bralador_member (ShopNo, MemNo, MemID, MemName, MemGrade, MemStatus, IsDelete) VALUES (1, 502, 'LEE', '이손님', 2, 1, 0);" +
                "INSERT INTO npl_wait_member (ShopNo, VisitKey, TicketKey, MemNo, MemName, GradeNo, TicketNo, TicketName, RegDate) VALUES (1, 'V502', '', 502, '이손님', 2, 0, '', NOW());");
            LogIn();

            // as the wait list's drag (OnGridMouseMove) drops it on seat 1
            mainForm.BeginInvoke(new Action(() =>
            {
                PcTableViewPanel seatMap = Find<PcTableViewPanel>(mainForm);
                Point seat = seatMap.PointToScreen(new Point(20, 20));
                // DragEventArgs carries screen coordinates, so the seat point is converted. The
                // data string is in the wait list's drag format.
                typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(seatMap,
                    new object[] { new DragEventArgs(new DataObject("1|이손님|502|2|-"), 0, seat.X, seat.Y, DragDropEffects.Move, DragDropEffects.Move) });
            }));

            Assert.Equal(502, WaitFor(() => (int)mainForm.Invoke(new Func<int>(() => mainForm.TpcInfoList[1].MemNo))));
            // The started member leaves the wait list.
            Assert.Equal("0", Scalar("SELECT COUNT(*) FROM npl_wait_member WHERE ShopNo = 1"));
            Assert.Null(failure);
        }

        // Seat 1 in use on the seat map of zone A (seats 1 and 2) after a login
        PcTableViewPanel SeatMapWithSeatOneInUse()
        {
            SeatOneInUse();
            // Seat 2 is put at Left 100, apart from seat 1, so the drag's start and end fall on
            // different seats.
            ServerCounterJobsDatabase.Run(db.ConnectionString, "DELETE FROM bralador_zone WHERE ShopNo = 1; UPDATE bralador_pc_info SET `Left` = 100 WHERE ShopNo = 1 AND PcNo = 2;" +
                "INSERT INTO bralador_zone (ShopNo, ZoneNo, ZoneName, IsUse, StartPcNo, EndPcNo) VALUES (1, 1, 'A', 1, 1, 2);");
            LogIn();
            return (PcTableViewPanel)mainForm.Invoke(new Func<PcTableViewPanel>(() => Find<PcTableViewPanel>(mainForm)));
        }

        static void Mouse(PcTableViewPanel seatMap, string handler, MouseButtons button, int pcNo)
        {
            // 5 px inside the top-left corner of the seat's rectangle.
            var seat = (Rectangle)typeof(PcTableViewPanel).GetMethod("NodeRect", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(seatMap, new object[] { pcNo });
            typeof(PcTableViewPanel).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(seatMap, new object[] { new MouseEventArgs(button, 1, seat.X + 5, seat.Y + 5, 0) });
        }

        [Fact]
        public void A_seat_in_use_dragged_onto_another_seat_moves_its_user_there()
        {
            PcTableViewPanel seatMap = SeatMapWithSeatOneInUse();
            seatMap.BeginInvoke(new Action(() =>
            {
                Mouse(seatMap, "OnMouseDown", MouseButtons.Left, 1);
                Mouse(seatMap, "OnMouseUp", MouseButtons.Left, 2);
            }));

            Assert.Equal(501, WaitFor(() => (int)mainForm.Invoke(new Func<int>(() => mainForm.TpcInfoList[2].MemNo))));
            Assert.Equal("501", Scalar("SELECT sValue FROM bralador_pc_info_detail WHERE ShopNo = 1 AND PcNo = 2 AND sKey = 'MemNo'"));
            // Seat 1 is left empty.
            Assert.Equal(0, (int)mainForm.Invoke(new Func<int>(() => mainForm.TpcInfoList[1].MemNo)));
            Assert.Null(failure);
        }

        [Fact]
        public void Use_history_from_the_seat_menu_shows_the_seat_users_tickets()
        {
            // M01-006 is granted here; the next test removes it.
            ServerCounterJobsDatabase.Run(db.ConnectionString, "DELETE FROM bralador_admin_grade_authority WHERE ShopNo = 1 AND AuthorityCode = 'M01-006';" +
                "INSERT INTO bralador_admin_grade_authority (ShopNo, AdminGradeNo, AuthorityCode) VALUES (1, 1, 'M01-006');");
            ClickUseHistory(SeatMapWithSeatOneInUse());

            FrmMemberUseInfo useInfo = Shown<FrmMemberUseInfo>();
            // The tab has a single list, and its first row is the seated member's ticket.
            ListView tickets = (ListView)useInfo.Invoke(new Func<ListView>(() => Find<TabControl>(useInfo).TabPages["요금"].Controls.OfType<ListView>().Single()));
            Assert.Equal("2시간", (string)useInfo.Invoke(new Func<string>(() => tickets.Items[0].Text)));
            Assert.Null(failure);
        }

        [Fact]
        public void Use_history_from_the_seat_menu_is_refused_without_its_authority()
        {
            ServerCounterJobsDatabase.Run(db.ConnectionString, "DELETE FROM bralador_admin_grade_authority WHERE ShopNo = 1 AND AuthorityCode = 'M01-006';");
            ClickUseHistory(SeatMapWithSeatOneInUse());

            FrmMessageBox box = Shown<FrmMessageBox>();
            Assert.Equal("권한이 없습니다.", MessageBoxText(box));
            Click(box, "확인");
            Assert.Null(failure);
        }

        static void ClickUseHistory(PcTableViewPanel seatMap)
        {
            seatMap.BeginInvoke(new Action(() =>
            {
                Mouse(seatMap, "OnMouseDown", MouseButtons.Right, 1);
                seatMap.ContextMenuStrip.Show(seatMap, new Point(20, 20));
                seatMap.ContextMenuStrip.Items.OfType<ToolStripMenuItem>().First(item => item.Text == "이용내역").PerformClick();
            }));
        }

        [Fact]
        public void A_pages_cancel_of_a_kakao_pay_payment_sends_the_kakao_cancel_to_the_van_and_shows_its_refusal()
        {
            SeatOneInUse();
            // The payment and its detail are PaymentType 6, with the barcode and approval number
            // the cancel must carry.
            ServerCounterJobsDatabase.Run(db.ConnectionString, "REPLACE INTO bralador_pcbang_config (ShopNo, sKey, sValue) VALUES (1, 'KakaoPayStoreCode', 'KAKAO01');" +
                "INSERT INTO bralador_payment_list (ShopNo, Oid, PcNo, VisitKey, MemNo, MemGradeNo, PaymentType, TotalAmount, Amount, Status, ConfirmDate) VALUES (1, 'K501', 1, 'V501', 501, 2, 6, 5000, 5000, 1, NOW());" +
                "INSERT INTO bralador_payment_detail (ShopNo, Oid, Amount, Status, PaymentType, PaymentTypeKind, Barcode, ApplNo, ApplDate) VALUES (1, 'K501', 5000, 1, 6, 1, '281000123', '40001234', '20261210');");
            // Records each telegram it receives.
            var van = new VanServer(31218);
            van.Start();
            try
            {
                LogIn();
                // The order history page's message 1017 cancels K501.
                PostFromPage(OpenMenus("주문내역").Single(), "{\"MsgID\":1017,\"Data\":{\"TotalAmount\":5000,\"Oid\":\"K501\",\"PaymentType\":6,\"ApplNo\":\"40001234\",\"ApplDate\":\"20261210\",\"CancelReason\":\"단순변심\",\"Status\":1}}");

                FrmMessageBox box = Shown<FrmMessageBox>();
                Assert.StartsWith("카카오페이 승인취소 실패", MessageBoxText(box));
                Click(box, "확인");
                Assert.Contains("KKPY\u001cKAKAO01\u001c1\u001c281000123\u001c000000005000\u001c40001234", van.Telegrams.Single());
                // After the refusal the payment stays at Status 1.
                Assert.Equal("1", Scalar("SELECT Status FROM bralador_payment_list WHERE ShopNo = 1 AND Oid = 'K501'"));
                Assert.Null(failure);
            }
            finally
            {
                // Stopped in finally, so the port is freed even when an assertion fails.
                van.Stop();
            }
        }
}
}
