using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App.Services;
using BRALADOR;
using BRALADOR.CustomControl;
using NPL.Popup;
using Xunit;
using static BRALADOR.Core.Win32Api;

namespace Enterprise.Tests
{
    public class CounterRulesTests
    {
        [Fact]
        public void AuthorityListGrantsOnlyTheCodesTheServerSent()
        {
            var authority = new AuthorityMap();
            // An unknown code such as "X99-999" is ignored rather than refused.
            authority.SetAuthorityList(new List<NPL_MESSAGE_AUTHORITY> { new NPL_MESSAGE_AUTHORITY { AuthCode = "M01-004" }, new NPL_MESSAGE_AUTHORITY { AuthCode = "X99-999" } });
            Assert.True(authority.IsAuthorityFromName("메인-상품판매"));
            Assert.False(authority.IsAuthorityFromName("메인-사용종료"));

            // A new list replaces the earlier grants, so "M01-004" is no longer granted.
            authority.SetAuthorityList(new List<NPL_MESSAGE_AUTHORITY> { new NPL_MESSAGE_AUTHORITY { AuthCode = "M01-001" } });
            Assert.False(authority.IsAuthorityFromName("메인-상품판매"));
            Assert.True(authority.lsAuthorityFromCode("M01-001"));
            // SetAuthority returns false for a code the map does not know.
            Assert.False(authority.SetAuthority("X99-999", true));
        }

        [Theory]
        [InlineData("%$abc!@", "true", "ABC", "true")]   // 완성된 바코드
        [InlineData("%$ab", "false", "0", "true")]       // 아직 읽는 중
        [InlineData("%Xab!@", "true", "%XAB", "false")]  // 값은 읽지만 리더기 바코드(%$)는 아님
        [InlineData("abc", "false", "0", "false")]
        public void BarcodeCheckAcceptsOnlyFlaggedReaderInput(string input, string ok, string value, string isBarcode)
        {
            // Index 1 of the result is not checked here; 0 is the complete flag, 2 the upper-cased
            // value ("0" while incomplete), and 3 whether the "%$" reader prefix was present.
            string[] result = BarcodeParser.BarcodeCheck(input);
            Assert.Equal(new[] { ok, value, isBarcode }, new[] { result[0], result[2], result[3] });
        }

        [Fact]
        public void BarcodeLongerThan64IsRefused()
        {
            // The payload is 70 characters, over the 64 limit, so it is refused even though "!@"
            // ends it.
            Assert.Equal("false", BarcodeParser.BarcodeCheck("%$" + new string('A', 70) + "!@")[0]);
        }

        [Fact]
        public void SentLogMasksPasswordsAndTokens()
        {
            // MaskSecrets is private and found by name; if it is renamed, mask is null and the
            // test fails at Invoke.
            MethodInfo mask = typeof(NplServerSender).GetMethod("MaskSecrets", BindingFlags.NonPublic | BindingFlags.Static);
            // The password holds an escaped quote, p\"w, and the whole value must still become ***
            // without cutting the JSON short.
            string masked = (string)mask.Invoke(null, new object[] { "{\"AdminName\":\"kim\",\"Password\":\"p\\\"w\",\"CToken\":\"abc\",\"FromAdminPW\":\"1\"}" });
            Assert.Equal("{\"AdminName\":\"kim\",\"Password\":\"***\",\"CToken\":\"***\",\"FromAdminPW\":\"***\"}", masked);
        }

        [Fact]
        public void LoginShowsTheServersAdminsAndRefusesAnEmptyPassword()
        {
            // With no main form and an empty second argument, an empty password must fail before
            // anything is sent.
            using (var login = new FrmLogin(null, ""))
            {
                // Setting the list fills cboAdmin and selects its first entry.
                login.AdminList = new List<NPL_MESSAGE_LOGIN_ADMIN_LIST> { new NPL_MESSAGE_LOGIN_ADMIN_LIST { AdminNo = 1, AdminName = "관리자" } };
                var admins = (ComboBox)typeof(FrmLogin).GetField("cboAdmin", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(login);
                Assert.Equal("관리자", admins.SelectedItem);
                Assert.False(login.Login());   // 비밀번호가 비면 서버로 보내지 않는다 (FrmMain 없이도)
                Assert.False(login.IsAuthenticated);
            }
        }

        [Fact]
        public void WebMenuAsksCardReaderTypeAndStockWindowCloseIsConfirmed()
        {
            using (var web = new FrmWebView(null, "상품", "http://127.0.0.1/goods"))
            {
                var posted = web.WebView.CoreWebView2.PostedMessages;
                web.WebView.PostWebMessageFromPage("{\"MsgID\":1012,\"Data\":null}");
                Assert.Contains("\"MsgID\":1012", posted.Last());
                Assert.Contains("\"Type\":" + AppSettings.getInstance.CardReaderInfo.ReaderType, posted.Last());

                // Until 1010 has opened the purchase window, 1037 gets no answer, so only the 1012
                // reply is posted.
                web.WebView.PostWebMessageFromPage("{\"MsgID\":1037,\"Data\":null}");   // 구매내역창이 없으면 답하지 않는다
                Assert.Single(posted);
                web.WebView.PostWebMessageFromPage("{\"MsgID\":1010,\"Data\":null}");
                web.WebView.PostWebMessageFromPage("{\"MsgID\":1037,\"Data\":null}");
                Assert.Contains("\"MsgID\":1037", posted.Last());
                // The 1010 and 1037 messages add two posts in all, and the last answers 1037.
                Assert.Equal(3, posted.Count);
            }
        }

        [Fact]
        public void SeatMapSelectsAcrossZonesAndSelectAllStaysInTheZone()
        {
            AppSettings settings = AppSettings.getInstance;
            // AppSettings is one shared instance; the view layout is saved here and put back at
            // the end so other tests see the original.
            var saved = (settings.TotalPcCount, settings.DisplayType, settings.ZoneInfoList, settings.PcPositionList, settings.BlockPositionList);
            AppSettings.getInstance.UpdateViewInfo(20, 1,
                new List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_PCZONEINFO>
                {
                    new NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_PCZONEINFO { ZoneNo = 1, ZoneName = "A", IsUse = 1, StartPcNo = 1, EndPcNo = 10 },
                    new NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_PCZONEINFO { ZoneNo = 2, ZoneName = "B", IsUse = 1, StartPcNo = 11, EndPcNo = 20 }
                },
                new List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_PCPOSITIONLIST>(), new List<NPL_MESSAGE_MAIN_INFO_SETTING_NOTIFY_BLOCKPOSITIONLIST>());
            using (var view = new MainTableView(false, null))
            {
                // Seat 15 lies in zone B; selecting it works while the zones differ.
                view.ApplyPanelIndex(15);
                Assert.Equal(new[] { 15 }, view.GetSelectedPcs());
                view.SelectZone(1);
                Assert.Empty(view.GetSelectedPcs());
                view.ApplyPanelIndex(99);   // 없는 좌석
                Assert.Empty(view.GetSelectedPcs());
                // Index 0 stands for Ctrl+A and selects only the seats of the current zone, 1 to
                // 10 here.
                view.ApplyPanelIndex(0);    // Ctrl+A: 지금 구역의 모든 좌석
                Assert.Equal(Enumerable.Range(1, 10), view.GetSelectedPcs());
            }
            settings.UpdateViewInfo(saved.TotalPcCount, saved.DisplayType, saved.ZoneInfoList, saved.PcPositionList, saved.BlockPositionList);
        }
        [Fact]
        public void ChatPopupHoldsServerMessagesUntilThePageHasLoaded()
        {
            string Chat(string text) => "{\"PcNo\":5,\"MemNo\":7,\"SenderName\":\"kim\",\"Message\":\"" + text + "\",\"RegDate\":\"2026-01-01\"}";
            using (var chat = new FrmWebViewPopup(null, "메시지 보내기", "https://shop.example/popup/chatting/5", Chat("first")))
            {
                chat.Tag = 5;
                var posted = chat.WebView.CoreWebView2.PostedMessages;
                // Before the page reports it has loaded, messages are held, not posted.
                chat.Send_PostData(Chat("second"));
                Assert.Empty(posted);

                // Message 1016 sends the held messages in order, with the constructor's message
                // first; SenderName goes out as MemName under MsgID 1003.
                chat.WebView.PostWebMessageFromPage("{\"MsgID\":1016,\"Data\":null}");   // 페이지 로드 완료
                Assert.Equal(2, posted.Count);
                Assert.Contains("\"MsgID\":1003", posted[0]);
                Assert.Contains("\"MemName\":\"kim\"", posted[0]);
                Assert.Contains("first", posted[0]);
                Assert.Contains("second", posted[1]);
                Assert.Equal("5", chat.ProcessNo);
            }
        }
    }
}
