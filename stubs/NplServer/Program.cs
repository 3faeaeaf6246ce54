// Stand-in for the native NPL server: the host that loads VallaVia.BRALADORManager and serves the counters
// through pmNPLProxy. Listens on 127.0.0.1 at the port of its setting (NPL_SERVER_PORT or App.config NplServerPort);
// accepts counters that hand over the shop's counter token (NPL_COUNTER_TOKEN or App.config CounterToken).
using System;
using System.Configuration;
using System.Threading;

namespace NplServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var host = new NplHost(int.Parse(Setting("NPL_SERVER_PORT", "NplServerPort", "23100")), int.Parse(Setting("NPL_SHOP_NO", "ShopNo", "1")),
                Setting(null, "Version", ""), Setting(null, "DownloadUrl", ""), Setting("NPL_COUNTER_TOKEN", "CounterToken", ""));
            host.Start();
            Console.WriteLine($"NPL server stand-in listening on 127.0.0.1:{host.Port} for shop {host.ShopNo}");
            Thread.Sleep(Timeout.Infinite);
        }

        private static string Setting(string environmentName, string appSettingName, string fallback)
        {
            string value = environmentName == null ? null : Environment.GetEnvironmentVariable(environmentName);
            if (string.IsNullOrEmpty(value))
                value = ConfigurationManager.AppSettings[appSettingName];
            return string.IsNullOrEmpty(value) ? fallback : value;
        }
    }
}
