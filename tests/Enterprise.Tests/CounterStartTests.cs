using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Starts the counter as a user would and checks what it reads and shows before and after a
    /// login.
    /// </summary>
    public class CounterStartTests
    {
        // AppCore.Startup.Main: creates FrmMain, shows the login window and opens the main window only after a login
        [Fact]
        public void StartShowsTheLoginWindowAndNoMainWindowWithoutLogin()
        {
            Type frmMainType = typeof(BRALADOR.FrmMain);
            // AppCore.Startup is reached by name through FrmMain's assembly, and Main may be
            // public or not, so both binding flags are given.
            MethodInfo main = frmMainType.Assembly.GetType("AppCore.Startup").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            Exception failure = null;
            // Main runs on a thread of its own so the test thread stays free to poll. An exception
            // there is kept in failure and asserted here, because left unhandled on that thread it
            // would end the test process.
            var thread = new Thread(() =>
            {
                try { main.Invoke(null, null); }
                catch (Exception ex) { failure = ex; }
            });
            // Windows Forms windows need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();

            Form login = null;
            bool mainShown = false;
            // Polls every 100 ms, up to 200 times (about 20 seconds), and stops at the first
            // visible login window. mainShown comes from the same snapshot as the last poll.
            for (int i = 0; i < 200 && login == null; i++)
            {
                Thread.Sleep(100);
                // A copy of OpenForms, so that each poll looks at one set of forms while the
                // counter thread opens others.
                Form[] forms = Application.OpenForms.Cast<Form>().ToArray();
                login = forms.FirstOrDefault(f => f is BRALADOR.FrmLogin && f.Visible);
                mainShown = forms.Any(f => f.GetType() == frmMainType && f.Visible);
            }

            // Checked first, so that a start that threw shows its exception rather than a missing
            // login window.
            Assert.Null(failure);
            Assert.NotNull(login);
            Assert.Equal("로그인", login.Text);
            Assert.False(mainShown);

            // Close must run on the thread that owns the window. Closing it without a login should
            // let Main return without ever showing the main window.
            login.Invoke(new Action(login.Close));
            // A false Join after 20 seconds means Main kept running.
            Assert.True(thread.Join(20000));
            Assert.Null(failure);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.GetType() == frmMainType && f.Visible);
        }
        // FrmMain.NplRecvData: server messages count only once an admin is logged in; sales show only with the sales authority
        [Fact]
        public void MoneyNotifyIsIgnoredBeforeLoginAndMaskedWithoutTheSalesAuthority()
        {
            using (var main = new BRALADOR.FrmMain())
            {
                BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
                MethodInfo recv = typeof(BRALADOR.FrmMain).GetMethod("NplRecvData", flags);
                var total = (Label)typeof(BRALADOR.FrmMain).GetField("TotalSalesLabel", flags).GetValue(main);
                var authority = (App.Services.AuthorityMap)typeof(BRALADOR.FrmMain).GetField("authority", flags).GetValue(main);
                // NplRecvData's arguments in order: the command as an int, IntPtr.Zero and 0u for
                // the next two parameters, then the JSON body.
                object[] money = { (int)BRALADOR.Core.Win32Api.NPL_COMMAND.NPL_MSG_MAIN_INFO_DATA_MONEY_RECV, IntPtr.Zero, 0u,
                    "{\"ShopNo\":1,\"InsuMoney\":12000,\"BankMoney\":3000,\"KioskSafeMoney\":500,\"TotalMoney\":15500}" };
                string before = total.Text;

                // adminName is still unset, so the message is ignored and the label keeps its
                // text.
                recv.Invoke(main, money);
                Assert.Equal(before, total.Text);

                // A login is simulated by setting adminName. With no authority granted yet, the
                // amount is masked.
                main.adminName = "admin";
                recv.Invoke(main, money);
                Assert.Equal("***,*** 원", total.Text);

                // With M01-026 the label shows InsuMoney (12000), not TotalMoney (15500). N0
                // follows the current culture, so the expected text is built the same way.
                authority.SetAuthorityList(new System.Collections.Generic.List<BRALADOR.Core.Win32Api.NPL_MESSAGE_AUTHORITY>
                    { new BRALADOR.Core.Win32Api.NPL_MESSAGE_AUTHORITY { AuthCode = "M01-026" } });
                recv.Invoke(main, money);
                Assert.Equal(12000.ToString("N0") + " 원", total.Text);
            }
        }
    }
}
