using System;
using System.Linq;
using System.Windows.Forms;
using AlraTec;
using BRALADOR.Popup;
using NPL.Popup;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The web admin pages' bridge (NplWebApi): messages posted as a page posts them through the WebView2 stand-in,
    /// dialogs answered through their own buttons, replies read from what the counter posted back.
    /// </summary>
    public class WebBridgeTests
    {
        // Answers the first dialog of type T that shows up (a modal dialog runs its own message loop, so a timer ticks
        // in it); one left open after 10 s is closed, so that a broken answer fails the test instead of hanging the run
        static void WhenShown<T>(Action<T> answer) where T : Form
        {
            var timer = new Timer { Interval = 50 };
            int ticks = 0;
            T dialog = null;
            timer.Tick += (s, e) =>
            {
                if (dialog == null && (dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible)) != null)
                    answer(dialog);
                if (++ticks > 200)
                    (dialog ?? Application.OpenForms.OfType<T>().FirstOrDefault())?.Close();
                if (ticks > 200 || dialog != null && !dialog.Visible)
                    timer.Dispose();
            };
            timer.Start();
        }

        static void Click(Form form, string buttonText)
        {
            form.Controls.OfType<Button>().First(b => b.Text == buttonText).PerformClick();
        }

        [Fact]
        public void CardApprovalDialogsResultIsPostedBackToThePage()
        {
            using (var web = new FrmWebView(null, "결제", "http://127.0.0.1/payment"))
            {
                WhenShown<FrmCardApproval>(dialog => Click(dialog, "승인요청"));
                web.WebView.PostWebMessageFromPage("{\"MsgID\":1005,\"Data\":{\"Amount\":11000}}");

                CALLEMEXPayDevice terminal = CALLEMEXPayDevice.Last;
                Assert.Equal("D1 AMOUNT=11000", terminal.Jobs.Last());
                string reply = web.WebView.CoreWebView2.PostedMessages.Single();
                Assert.Contains("\"MsgID\":1005", reply);
                Assert.Contains("\"Amount\":11000,\"TaxAmount\":1000", reply);
                Assert.Contains("\"ApplNo\":\"" + terminal.GetResultByName("APPLNO") + "\"", reply);
            }
        }
    }
}
