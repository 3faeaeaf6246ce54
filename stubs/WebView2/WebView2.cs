// Stand-in for Microsoft.Web.WebView2 (WinForms control and CoreWebView2), which needs the Edge WebView2
// runtime and cannot run under Mono. No page loads: the page side is driven with PostWebMessageFromPage,
// which raises WebMessageReceived with the posted JSON, and what the host posts back is recorded.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.Core
{
    public class CoreWebView2WebMessageReceivedEventArgs : EventArgs
    {
        public CoreWebView2WebMessageReceivedEventArgs(string source, string webMessageAsJson)
        {
            Source = source;
            WebMessageAsJson = webMessageAsJson;
        }

        public string Source { get; }
        public string WebMessageAsJson { get; }
    }

    public class CoreWebView2
    {
        internal CoreWebView2(WinForms.WebView2 owner)
        {
            this.owner = owner;
        }

        private readonly WinForms.WebView2 owner;

        // Messages the host posted to the page, oldest first.
        public List<string> PostedMessages { get; } = new List<string>();

        public string Source => owner.Source?.ToString() ?? "";

        public event EventHandler<CoreWebView2WebMessageReceivedEventArgs> WebMessageReceived;

        public void PostWebMessageAsJson(string webMessageAsJson)
        {
            PostedMessages.Add(webMessageAsJson);
        }

        public void Navigate(string uri)
        {
            owner.Source = new Uri(uri);
        }

        public void Reload()
        {
        }

        internal void OnWebMessageReceived(CoreWebView2WebMessageReceivedEventArgs e)
        {
            WebMessageReceived?.Invoke(owner, e);
        }
    }
}

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : Control
    {
        public CoreWebView2 CoreWebView2 { get; private set; }

        public Uri Source { get; set; }

        public event EventHandler<CoreWebView2WebMessageReceivedEventArgs> WebMessageReceived;

        public Task EnsureCoreWebView2Async()
        {
            if (CoreWebView2 == null)
            {
                CoreWebView2 = new CoreWebView2(this);
            }
            return Task.FromResult(0);
        }

        // What the page would do with window.chrome.webview.postMessage(json).
        public void PostWebMessageFromPage(string webMessageAsJson)
        {
            EnsureCoreWebView2Async();
            var e = new CoreWebView2WebMessageReceivedEventArgs(Source?.ToString() ?? "", webMessageAsJson);
            CoreWebView2.OnWebMessageReceived(e);
            WebMessageReceived?.Invoke(this, e);
        }
    }
}
