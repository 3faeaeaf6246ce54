/*
 * Registers another shop's server on this counter. It validates the typed shop name, product key
 * and port, builds a proxy connection entry, persists it under the current user's registry, and
 * stores it in the main form's connection map keyed by product key.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using App.Services;
using NPL.Dao;
using BRALADOR;
using Microsoft.Win32;

namespace NPL.Popup.Auth
{
    /// <summary>
    /// 매장 추가: 다른 매장 서버의 주소와 제품키
    /// </summary>
    public class FrmShopAddAuth : FrmBasePopup
    {
        public FrmMain.ProxyConnectionInfo resProxyConnectionInfo { get; private set; }

        public FrmShopAddAuth(FrmMain mainForm)
        {
            Text = "매장 추가";
            TextBox txtShopName = AddInputRow("매장명", 16);
            TextBox txtProductKey = AddInputRow("제품키", 46);
            TextBox txtServerIp = AddInputRow("서버 주소", 76, "127.0.0.1");
            TextBox txtServerPort = AddInputRow("서버 포트", 106);
            TextBox txtToken = AddInputRow("인증토큰", 136);
            AddOkCancelButtons(172, () =>
            {
                // The port must parse as an integer above zero, so "0", "-5" or "abc" keep the
                // dialog open; the server address itself is not checked.
                if (txtShopName.Text.Trim() == "" || txtProductKey.Text.Trim() == "" || !int.TryParse(txtServerPort.Text, out int port) || port <= 0)
                    return false;
                // RegDate is local time as text in year-month-day, 24-hour form, and it is written
                // to the registry in that same form.
                resProxyConnectionInfo = new FrmMain.ProxyConnectionInfo
                {
                    Handle = new IntPtr(-1),
                    Type = 1,
                    ShopName = txtShopName.Text.Trim(),
                    ProductKey = txtProductKey.Text.Trim(),
                    ServerIp = txtServerIp.Text.Trim(),
                    ServerPort = port,
                    Token = txtToken.Text.Trim(),
                    RegDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                };
                // 매장 목록(레지스트리, 하위 키 = ProductKey)에 등록: 다음 실행에도 읽힌다
                RegistryHelper.SetRegistryValues(Registry.CurrentUser, FrmMain.CounterRegistryPath + "\\" + resProxyConnectionInfo.ProductKey, new Dictionary<string, object>
                {
                    { "ServerIp", resProxyConnectionInfo.ServerIp },
                    { "ServerPort", port.ToString() },
                    { "ShopName", resProxyConnectionInfo.ShopName },
                    { "Token", resProxyConnectionInfo.Token },
                    { "RegDate", resProxyConnectionInfo.RegDate }
                });
                // This runs only after the registry write returns. The indexer replaces any entry
                // already stored for the same product key instead of adding a second one.
                mainForm.proxyConnections[resProxyConnectionInfo.ProductKey] = resProxyConnectionInfo;
                return true;
            });
        }
    }
}
