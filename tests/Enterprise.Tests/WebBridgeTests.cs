using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using AlraTec;
using App.Services;
using BRALADOR;
using BRALADOR.Popup;
using NPL.Popup;
using NPL.Popup.Auth;
using Van;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The web admin pages' bridge (NplWebApi): messages posted as a page posts them through the WebView2 stand-in,
    /// dialogs answered through their own buttons, replies read from what the counter posted back; the card terminal
    /// stand-in behind the counter's AxCALLEMEXPayOcx, the NPL server's end of the proxy, the VAN behind CALLEMEXMsgEncDec.
    /// </summary>
    public class WebBridgeTests : IDisposable
    {
        /// <summary>
        /// Dispose puts this back after each test, because NewCounter overwrites it in settings
        /// that every test shares.
        /// </summary>
        readonly int savedReaderType = AppSettings.getInstance.CardReaderInfo.ReaderType;
        /// <summary>
        /// This is cloned because NewCounter writes into this same array in place, so a saved
        /// reference would see the change and restore nothing.
        /// </summary>
        readonly bool[] savedPrinterUse = (bool[])AppSettings.getInstance.PrinterUse.Clone();

        public void Dispose()
        {
            AppSettings.getInstance.CardReaderInfo.ReaderType = savedReaderType;
            AppSettings.getInstance.PrinterUse = savedPrinterUse;
        }

        /// <summary>
        /// goodsCount 2 with goodsMoney 4500 is what makes the reprint test expect one receipt line
        /// per unit, "1.라면[1]개" and "2.라면[1]개".
        /// </summary>
        const string Order = "{\"posOrderNo\":5,\"oid\":\"O-1\",\"pcNo\":3,\"memName\":\"kim\",\"status\":1,\"orderType\":0,\"totalAmount\":4500,\"paymentType\":0,\"kioskNo\":0,"
            + "\"orderRequest\":\"덜 맵게\",\"regDate\":\"2026-12-10 10:00:00\",\"orderList\":[{\"goodsNo\":1,\"goodsName\":\"라면\",\"goodsCount\":2,\"goodsMoney\":4500,\"orderOptionList\":[]}]}";

        // Answers the first dialog of type T that shows up (a modal dialog runs its own message loop, so a timer ticks
        // in it); one left open after 10 s is closed, so that a broken answer fails the test instead of hanging the run
        static void WhenShown<T>(Action<T> answer) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            int ticks = 0;
            T dialog = null;
            timer.Tick += (s, e) =>
            {
                // The dialog is looked up only until one is found, so answer runs at most once per
                // call.
                if (dialog == null && (dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible)) != null)
                    answer(dialog);
                // 200 ticks of 50 ms make the 10 s limit.
                if (++ticks > 200)
                    (dialog ?? Application.OpenForms.OfType<T>().FirstOrDefault())?.Close();
                // Once the answered dialog is hidden the timer stops, so a later dialog of the
                // same type needs another WhenShown.
                if (ticks > 200 || dialog != null && !dialog.Visible)
                    timer.Dispose();
            };
            timer.Start();
        }

        static void Click(Form form, string buttonText)
        {
            // First throws when no button has that text, which fails the test.
            form.Controls.OfType<Button>().First(b => b.Text == buttonText).PerformClick();
        }

        // Runs the counter's messages (proxy window messages, print queue) until done or 10 s have passed
        static void PumpUntil(Func<bool> done)
        {
            // 200 rounds of 50 ms make 10 s. This never fails by itself; callers assert on the
            // state afterwards.
            for (int i = 0; i < 200 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        // FrmMain with the card terminal (reader type 1) and the order printer on, as the shop's Setting.ini sets them
        static FrmMain NewCounter()
        {
            AppSettings.getInstance.CardReaderInfo.ReaderType = 1;
            AppSettings.getInstance.PrinterUse[(int)PRINTER_KIND.SERVER_PRINTER] = true;
            return new FrmMain { adminName = "admin" };
        }

        [Fact]
        public void CardApprovalDialogsResultIsPostedBackToThePage()
        {
            // This is static, so it is reset in finally to keep a presented card from leaking into
            // other tests.
            CALLEMEXPayDevice.CardPresented = true;
            try
            {
                using (var web = new FrmWebView(null, "결제", "http://127.0.0.1/payment"))
                {
                    WhenShown<FrmCardApproval>(dialog => Click(dialog, "승인요청"));
                    // The asserts follow with no pumping, so they rely on this call returning only
                    // after the modal card dialog was answered and closed.
                    web.WebView.PostWebMessageFromPage("{\"MsgID\":1005,\"Data\":{\"Amount\":11000}}");

                    CALLEMEXPayDevice terminal = CALLEMEXPayDevice.Last;
                    Assert.Equal("D1 AMOUNT=11000", terminal.Jobs.Last());
                    string reply = web.WebView.CoreWebView2.PostedMessages.Single();
                    Assert.Contains("\"MsgID\":1005", reply);
                    // 11000 includes 10% tax, so 11000 / 11 = 1000.
                    Assert.Contains("\"Amount\":11000,\"TaxAmount\":1000", reply);
                    Assert.Contains("\"ApplNo\":\"" + terminal.GetResultByName("APPLNO") + "\"", reply);
                }
            }
            finally
            {
                CALLEMEXPayDevice.CardPresented = false;
            }
        }

        [Fact]
        public void KioskDepositReportGoesToTheNplServerAndItsAnswerToThePage()
        {
            // Port 0 lets the OS pick a free port, which is read back below.
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            int port = ((IPEndPoint)server.LocalEndpoint).Port;
            // the NPL server's end of the proxy: frames of {uint32 size, uint16 type, uint16 id, uint32 relay token} + JSON
            Task<string> deposit = Task.Run(() =>
            {
                using (TcpClient counter = server.AcceptTcpClient())
                {
                    NetworkStream stream = counter.GetStream();
                    // Without a timeout, a frame that never comes would block this task for good
                    // instead of ending it.
                    stream.ReadTimeout = 10000;
                    while (true)
                    {
                        byte[] header = ReadFully(stream, 12);
                        string json = Encoding.UTF8.GetString(ReadFully(stream, BitConverter.ToInt32(header, 0)));
                        // Frames of any other kind that the counter sends are read in full and
                        // skipped.
                        if (BitConverter.ToUInt16(header, 6) != BRALADOR.Core.Win32Api.MSG_NPL_MAIN_KIOSK_DEPOSIT)
                            continue;
                        byte[] answer = Encoding.UTF8.GetBytes("{\"ResCode\":0,\"ResMsg\":\"\",\"KioskNo\":2,\"KioskTid\":\"K-7\",\"In1000Cnt\":3,\"In10000Cnt\":1}");
                        // Only the size field is replaced; type, id and relay token go back
                        // exactly as received.
                        Array.Copy(BitConverter.GetBytes(answer.Length), header, 4);
                        stream.Write(header, 0, 12);
                        stream.Write(answer, 0, answer.Length);
                        return json;
                    }
                }
            });
            try
            {
                using (FrmMain main = NewCounter())
                using (var web = new FrmWebView(main, "더보기", "http://127.0.0.1/more") { Text = "더보기" })
                {
                    web.Show();
                    main.proxyConnections["WEB-TEST"] = new FrmMain.ProxyConnectionInfo { Handle = new IntPtr(-1), ServerIp = "127.0.0.1", ServerPort = port, ProductKey = "WEB-TEST", ShopName = "test" };
                    main.ConnectToServer("127.0.0.1", port, "WEB-TEST", true);

                    web.WebView.PostWebMessageFromPage("{\"MsgID\":1023,\"Data\":{\"KioskNo\":2,\"In1000Cnt\":3,\"In10000Cnt\":1}}");
                    var posted = web.WebView.CoreWebView2.PostedMessages;
                    // The answer reaches the page through a window message, which is only
                    // dispatched while messages are pumped.
                    PumpUntil(() => posted.Count > 0);
                    // IsCompleted is checked first, so a timeout fails with a message instead of
                    // blocking on Result.
                    Assert.True(deposit.IsCompleted, "no kiosk deposit reached the server");
                    string sent = deposit.Result;
                    Assert.Contains("\"AdminName\":\"admin\"", sent);
                    // The page sent no In100Cnt, so this checks that the counter adds it as 0.
                    Assert.Contains("\"In10000Cnt\":1,\"In1000Cnt\":3,\"In100Cnt\":0", sent);
                    Assert.Contains("\"KioskNo\":2", sent);
                    // the server's answer goes back to the page through the counter's proxy window message
                    Assert.Contains("\"MsgID\":1023", posted.Single());
                    Assert.Contains("\"KioskNo\":2,\"KioskTid\":\"K-7\"", posted.Single());
                }
            }
            finally
            {
                server.Stop();
            }
        }

        static byte[] ReadFully(NetworkStream stream, int size)
        {
            var buffer = new byte[size];
            // Read may return fewer bytes than asked for. A return of 0 means the peer closed,
            // which ends in EndOfStreamException.
            for (int done = 0, n; done < size; done += n)
                if ((n = stream.Read(buffer, done, size - done)) <= 0)
                    throw new EndOfStreamException();
            return buffer;
        }

        [Fact]
        public void OrderReceiptReprintReachesTheTerminalsPrinter()
        {
            using (FrmMain main = NewCounter())
            using (var web = new FrmWebView(main, "주문내역", "http://127.0.0.1/order"))
            {
                // This is taken after NewCounter, so it is the device the counter created.
                CALLEMEXPayDevice printer = CALLEMEXPayDevice.Last;
                web.WebView.PostWebMessageFromPage("{\"MsgID\":1018,\"Data\":" + Order + "}");
                PumpUntil(() => printer.Printed.Count > 0);

                string receipt = printer.Printed.Single();
                Assert.Contains("PC번호 : 3번", receipt);
                Assert.Contains("주문번호 5", receipt);
                Assert.Contains("1.라면[1]개\n2.라면[1]개\n", receipt);   // 한 개에 한 줄
                Assert.Contains("계산금액 : 4,500", receipt);
                Assert.Contains("요청사항 : 덜 맵게", receipt);
            }
        }

        [Fact]
        public void LogOutClosesTheMenusAndAsksForALoginAgain()
        {
            // There are no using blocks here, because logging out must dispose both forms, as the
            // asserts check.
            FrmMain main = NewCounter();
            var web = new FrmWebView(main, "매장", "http://127.0.0.1/shop");
            web.Show();
            bool loginAsked = false;
            WhenShown<FrmLogin>(login => { loginAsked = true; login.Close(); });   // 로그인하지 않고 닫으면 카운터가 끝난다

            web.WebView.PostWebMessageFromPage("{\"MsgID\":1032,\"Data\":null}");

            Assert.True(loginAsked);
            Assert.True(web.IsDisposed);
            Assert.Equal("", main.AdminName);
            Assert.True(main.IsDisposed);
        }

        [Fact]
        public void NaverPayAuthFromThePageIsRefusedByTheVanAndOnlyAnApprovalGivesThePageTheNumbers()
        {
            var van = new VanServer(31218);
            van.Start();
            try
            {
                using (var web = new FrmWebView(null, "더보기", "http://127.0.0.1/more"))
                {
                    string refusal = null;
                    Action<FrmRenlarenPayAuth> fillIn = auth =>
                    {
                        TextBox[] inputs = auth.Controls.OfType<TextBox>().ToArray();
                        inputs[0].Text = "1234567890";
                        inputs[1].Text = "CAT01";
                        Click(auth, "확인");
                    };
                    // Both answers are set up before the message is posted, since the refusal box
                    // shows while the auth dialog is still open.
                    WhenShown<FrmMessageBox>(box => { refusal = box.Controls.OfType<Label>().Single().Text; box.Close(); });
                    WhenShown<FrmRenlarenPayAuth>(auth => { fillIn(auth); Click(auth, "취소"); });   // a refused auth leaves the dialog open
                    web.WebView.PostWebMessageFromPage("{\"MsgID\":1030,\"Data\":null}");

                    Assert.Equal("네이버페이 인증에 실패하였습니다.\nDECLINED\nthe VAN stand-in approves nothing", refusal);
                    // A refused auth posts null numbers to the page.
                    Assert.Contains("\"Data\":{\"BusinessNo\":null,\"TerminalNo\":null}", web.WebView.CoreWebView2.PostedMessages.Last());
                    // The telegram has a 4-digit length prefix, fields split by 0x1C, and ends
                    // with CR.
                    Assert.Matches("^(\\d{4})POS0200\\d{6}90NMDW\u001cCAT01\u001c1234567890\u001c\\d{8}\u001c\\d{6}\u001c\r$", van.Telegrams.Single());
                    // The prefix counts only the characters after itself.
                    Assert.Equal(van.Telegrams[0].Length - 4, int.Parse(van.Telegrams[0].Substring(0, 4)));

                    van.Approve = true;
                    // The earlier answer timers have stopped, so the second dialog needs its own.
                    WhenShown(fillIn);
                    web.WebView.PostWebMessageFromPage("{\"MsgID\":1030,\"Data\":null}");
                    Assert.Contains("\"Data\":{\"BusinessNo\":\"1234567890\",\"TerminalNo\":\"CAT01\"}", web.WebView.CoreWebView2.PostedMessages.Last());
                }
            }
            finally
            {
                van.Stop();
            }
        }

        [Fact]
        public void FileSendOfAMissingFileSaysSoAndOpensNoSendState()
        {
            using (var send = new FrmFileExecuteAndSend(null, "/tmp", new System.Collections.Generic.List<int> { 3 }))
            {
                send.Show();
                send.Controls.OfType<TextBox>().First().Text = "/tmp/no-such-file.bin";
                string said = null;
                WhenShown<FrmMessageBox>(box => { said = box.Controls.OfType<Label>().Single().Text; box.Close(); });
                Click(send, "전송");

                Assert.Equal("파일을 전송하지 못하였습니다.\n/tmp/no-such-file.bin", said);
                Assert.Empty(Application.OpenForms.OfType<FrmFileSendState>());
            }
        }

        [Fact]
        public void RenlarenPayCancelTelegramCarriesAmountAndTaxAndTheVanAnswerComesBack()
        {
            var van = new VanServer(31218) { Approve = true };
            van.Start();
            try
            {
                string response = "";
                // 11000 appears in the telegram as the 12-digit 000000011000, and its tax 11000 /
                // 11 = 1000 as the 8-digit 00001000.
                Assert.True(RenlarenPayGateway.SendRenlarenPayCancelData("000124", "CAT01", "OTC9", "30001234", "261210", 11000, ref response), response);
                Assert.Equal("00", response.Split('\u001c')[2]);   // the code the payment cancel checks
                string body = "POS0420000124" + "11NMDW\u001cCAT01\u001c02\u001cOTC9\u001c00\u001c000000011000\u001c00000000\u001c00001000\u001c30001234\u001c261210\u001c"
                    + new string(' ', 16) + "\u001c\r";
                Assert.Equal(body.Length.ToString("D4") + body, van.Telegrams.Single());
            }
            finally
            {
                van.Stop();
            }

            string refused = "";
            Assert.False(RenlarenPayGateway.SendRenlarenPayCancelData("000125", "CAT01", "OTC9", "30001234", "261210", 11000, ref refused));   // VAN이 받지 않으면
            Assert.StartsWith("ERROR (", refused);
        }
    }
}
