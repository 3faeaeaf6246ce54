using System;
using System.Diagnostics;
using System.Linq;
using System.Text.Json;
using System.Windows.Forms;
using App.Services;
using BRALADOR;
using BRALADOR.Class;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;

namespace NPL.Popup
{
    /// <summary>
    /// 좌석 메뉴의 웹 팝업 (메시지 보내기, 서비스시간 지급, 차감내역, 요금제 판매, 회원정보 ...)
    /// </summary>
    public class FrmWebViewPopup : FrmBasePopup, AlvafenPayHandler
    {
        private readonly FrmMain _mainForm;
        private readonly WebView2 _webView;
        private string _postData;
        private bool _messageQueueStarted;

        // 웹 페이지가 로드 완료(MSG_NPL_WEB_PAGE_LOAD_COMPLETE)를 알렸는지
        public bool isWebViewLoaded { get; set; }

        // 주소의 6번째 조각 (메시지 보내기: 좌석번호)
        public string ProcessNo { get; private set; }

        public FrmWebViewPopup(FrmMain mainForm, string caption, string url, string postData)
        {
            _mainForm = mainForm;
            Tag = caption;
            _webView = new WebView2 { Dock = DockStyle.Fill };
            Controls.Add(_webView);
            _webView.EnsureCoreWebView2Async();
            _webView.WebMessageReceived += OnWebMessageReceived;
            Reload(url, postData);
        }

        public WebView2 WebView => _webView;

        /// <summary>
        /// 다른 대상으로 다시 연다 (로드가 끝나면 postData를 보낸다)
        /// </summary>
        public void Reload(string url, string postData)
        {
            _postData = postData;
            string[] parts = (url ?? "").Split('/');
            ProcessNo = parts.Length > 5 && int.TryParse(parts[5], out _) ? parts[5] : "0";
            Name = "FrmWebViewPopup/" + ProcessNo;
            if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
            {
                isWebViewLoaded = false;
                _webView.Source = uri;
            }
            else if (isWebViewLoaded)
            {
                Send_PostData(Convert.ToString(Tag));
            }
        }

        private void OnWebMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs e)
        {
            try
            {
                var req = JsonSerializer.Deserialize<NplWebApi.WebMessageReqHeader<JsonElement>>(e.WebMessageAsJson);
                NplWebApi.HandleWebMessage(_mainForm, this, ProcessNo, _webView, req);
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// 창을 열 때 받은 자료(JSON)를 웹으로 보낸다
        /// </summary>
        public void Send_PostData(string caption)
        {
            if (!string.IsNullOrEmpty(_postData) && isWebViewLoaded)
                _webView.CoreWebView2.PostWebMessageAsJson(_postData);
        }

        /// <summary>
        /// 메시지 보내기: 로드가 끝난 뒤부터 받은 대화를 웹으로 넘긴다
        /// </summary>
        public void StartMessageQueue()
        {
            _messageQueueStarted = true;
            Send_PostData(Convert.ToString(Tag));
        }

        public bool IsMessageQueueStarted => _messageQueueStarted;

        public void UpdateOrderList(string oid)
        {
            NplWebApi.SendGoodsOrderListSale(_webView, oid, 2);
        }

        /// <summary>
        /// 프로세스 탈부착: 창이 있는 다른 프로그램 "프로세스명|창제목|클래스명" (없으면 "")
        /// </summary>
        public string GetClassName()
        {
            int current = Process.GetCurrentProcess().Id;
            Process process = Process.GetProcesses().FirstOrDefault(p =>
            {
                try { return p.Id != current && p.MainWindowHandle != IntPtr.Zero && p.MainWindowTitle != ""; }
                catch (InvalidOperationException) { return false; }
            });
            return process == null ? "" : process.ProcessName + "|" + process.MainWindowTitle + "|";
        }

        public void MsgAlvafenPayApproval(string applNo, string barcode)
        {
            NplWebApi.SendJsonToJavaScriptAlvafenPayApprovalResp(_webView, new NplWebApi.AlvafenPayApprovalResp { ApplNo = applNo, Barcode = barcode });
        }

        public void MsgAlvafenPayApprovalComplete(int amount, string applNo, string oid)
        {
            NplWebApi.SendJsonToJavaScriptAlvafenPayApprovalCompleteResp(_webView, new NplWebApi.AlvafenPayApprovalCompleteReq { Amount = amount, ApplNo = applNo, Oid = oid });
        }
    }
}
