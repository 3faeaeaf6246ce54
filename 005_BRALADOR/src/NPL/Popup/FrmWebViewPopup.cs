using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;
using System.Windows.Forms;
using App.Services;
using BRALADOR;
using BRALADOR.Class;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using static BRALADOR.Core.Win32Api;

namespace NPL.Popup
{
    /// <summary>
    /// 좌석 메뉴의 웹 팝업 (메시지 보내기, 서비스시간 지급, 차감내역, 요금제 판매, 회원정보 ...)
    /// </summary>
    public class FrmWebViewPopup : FrmBasePopup, AlvafenPayHandler
    {
        private const string ChattingCaption = "메시지 보내기";
        private static readonly JsonSerializerOptions FieldOptions = new JsonSerializerOptions { IncludeFields = true };

        private readonly FrmMain _mainForm;
        private readonly string _caption;
        private readonly WebView2 _webView;
        private readonly Queue<string> _messages = new Queue<string>();
        private string _postData;
        private bool _isWebViewLoaded;
        private bool _messageQueueStarted;

        // 웹 페이지가 로드 완료(MSG_NPL_WEB_PAGE_LOAD_COMPLETE)를 알렸는지: 메시지 보내기 창은 이때부터 대화를 넘긴다
        public bool isWebViewLoaded
        {
            get => _isWebViewLoaded;
            // Only the chatting window starts its queue on load. Any other caption keeps queued
            // messages until StartMessageQueue is called.
            set
            {
                _isWebViewLoaded = value;
                if (value && _caption == ChattingCaption)
                    StartMessageQueue();
            }
        }

        // 주소의 마지막 조각이 좌석번호면 그 번호 (메시지 보내기: 대화 상대 PC), 아니면 "0"
        public string ProcessNo { get; private set; }

        public FrmWebViewPopup(FrmMain mainForm, string caption, string url, string postData)
        {
            _mainForm = mainForm;
            _caption = caption;
            Tag = caption;
            _webView = new WebView2 { Dock = DockStyle.Fill };
            Controls.Add(_webView);
            // This is not awaited. CoreWebView2 stays null until it finishes, which is why every
            // post below waits for the page's load message.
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
            // For example, ".../seat/12/" gives "12" and ".../member" gives "0". A null url gives
            // "0" and leaves Source unchanged.
            string last = (url ?? "").TrimEnd('/').Split('/').Last();
            ProcessNo = int.TryParse(last, out _) ? last : "0";
            Name = "FrmWebViewPopup/" + ProcessNo;
            if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri))
            {
                // This reset happens before navigating, so messages queued for the previous target
                // are dropped and the new page must report loading again before anything is sent.
                _isWebViewLoaded = false;
                _messageQueueStarted = false;
                _messages.Clear();
                _webView.Source = uri;
            }
        }

        private void OnWebMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs e)
        {
            try
            {
                // A malformed message or a failing handler is logged and dropped, so the exception
                // never reaches the WebView2 event.
                var req = JsonSerializer.Deserialize<NplWebApi.WebMessageReqHeader<JsonElement>>(e.WebMessageAsJson);
                NplWebApi.HandleWebMessage(_mainForm, this, ProcessNo, _webView, req);
            }
            catch (Exception ex)
            {
                Logger.Write(ex, LogLevel.Error);
            }
        }

        /// <summary>
        /// 창 이름(caption)이면 창을 열 때 받은 자료를 웹으로 보내고,
        /// 그 밖에는 새로 온 대화(서버 메시지)로 보고 차례대로 웹에 넘긴다
        /// </summary>
        public void Send_PostData(string data)
        {
            // Data equal to the caption is a resend signal, not a chat message. It is ignored
            // until the page has loaded.
            if (data == _caption)
            {
                if (!string.IsNullOrEmpty(_postData) && _isWebViewLoaded)
                    _webView.CoreWebView2.PostWebMessageAsJson(_postData);
                return;
            }
            _messages.Enqueue(data);
            FlushMessages();
        }

        /// <summary>
        /// 메시지 보내기: 창을 연 대화부터 웹으로 넘기기 시작한다
        /// </summary>
        public void StartMessageQueue()
        {
            // The message that opened the window is sent once, ahead of anything queued. The flag
            // stops a second call from sending it again.
            if (!_messageQueueStarted && !string.IsNullOrEmpty(_postData))
                _webView.CoreWebView2.PostWebMessageAsJson(ToWebChatMessage(_postData));
            _messageQueueStarted = true;
            FlushMessages();
        }

        private void FlushMessages()
        {
            // Messages leave in arrival order, and only once both the queue has started and the
            // page has loaded.
            while (_messageQueueStarted && _isWebViewLoaded && _messages.Count > 0)
                _webView.CoreWebView2.PostWebMessageAsJson(ToWebChatMessage(_messages.Dequeue()));
        }

        // 서버의 대화 알림 -> 웹의 대화 메시지 (MSG_NPL_WEB_CHAT_MESSAGE)
        private static string ToWebChatMessage(string json)
        {
            // IncludeFields lets public fields of the notify type be filled, not only its
            // properties.
            var notify = JsonSerializer.Deserialize<NPL_MESSAGE_CHATTING_MESSAGE_NOTIFY>(json, FieldOptions);
            return JsonSerializer.Serialize(new NplWebApi.WebMessageResHeader<NplWebApi.ChatMessage>
            {
                MsgID = NplWebApi.MSG_NPL_WEB_CHAT_MESSAGE,
                ResCode = 1000,
                ResMessage = "Success",
                Data = new NplWebApi.ChatMessage { PcNo = notify.PcNo, MemNo = notify.MemNo, MemName = notify.SenderName, Message = notify.Message, RegDate = notify.RegDate }
            });
        }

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
                // A process that has exited throws InvalidOperationException when its window is
                // read, and it is skipped.
                try { return p.Id != current && p.MainWindowHandle != IntPtr.Zero && p.MainWindowTitle != ""; }
                catch (InvalidOperationException) { return false; }
            });
            // This picks the first match in enumeration order, not the foreground window. The
            // result is an empty string when no match is found.
            return process == null ? "" : process.ProcessName + "|" + process.MainWindowTitle + "|" + WindowClassName(process.MainWindowHandle);
        }

        [DllImport("user32.dll", EntryPoint = "GetClassNameW", CharSet = CharSet.Unicode)]
        private static extern int NativeGetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        private static string WindowClassName(IntPtr hWnd)
        {
            // Class names longer than 255 characters are cut off. A return of 0 means the call
            // failed and gives "".
            var sb = new StringBuilder(256);
            return NativeGetClassName(hWnd, sb, sb.Capacity) > 0 ? sb.ToString() : "";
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
