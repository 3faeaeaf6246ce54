/*
 * Chooses between test and live server endpoints from a single registry flag. Each getter reads
 * the flag again on every call, so a changed registry value takes effect on the next call.
 */
using System;
using Microsoft.Win32;

namespace BRALADOR.Class
{
    public static class ClsEnvironmentHelper
    {
        public static bool IsTestEnv()
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Quarera\AlvafenAI", false))
                {
                    if (key == null) return false;
                    // Only a value that converts to 1 marks the test environment. A missing key or
                    // value, or any read or conversion error, means live.
                    return Convert.ToInt32(key.GetValue("TF", 0)) == 1;
                }
            }
            catch (Exception ex)
            {
                App.Services.Logger.Write(ex, LogLevel.Error);
                return false;
            }
        }

        public static string GetRemoteControlBaseUrl()
        {
            if (IsTestEnv())
                return "http://staging.portal.example/_alvafen/newVnc/a6.jsp";
            else
                return "http://live.portal.example/_alvafen/newVnc/a6.jsp";
        }

        public static string GetRenlarenPayVanServerIP()
        {
            if (IsTestEnv())
                return "203.0.113.11";
            else
                return "203.0.113.12";
        }

        public static string GetCardReaderTimeStampBaseUrl()
        {
            if (IsTestEnv())
                return "http://staging.portal.example/_alvafen/cca/st.jsp";
            else
                return "http://live.portal.example/_alvafen/cca/st.jsp";
        }

        public static string GetCardReaderAuthBaseUrl()
        {
            if (IsTestEnv())
                return "http://staging.portal.example/_alvafen/cca/a3.jsp";
            else
                return "http://live.portal.example/_alvafen/cca/a3.jsp";
        }

        public static string GetFileSendAuthBaseUrl(string productKey)
        {
            if (IsTestEnv())
                return "http://staging.portal.example/_alvafen/ft/a.jsp";
            else
            {
                // In live mode, hosts are split by the last character of the product key: a key
                // ending in 7 gives 7 % 2 == 1 and the first host, while one ending in 4 gives the
                // second. A non-digit last character makes Convert throw and an empty key makes
                // Substring throw; neither is caught here. Test mode never reads the key.
                int productNo = Convert.ToInt16(productKey.Substring(productKey.Length - 1));
                if ((productNo % 2) == 1)
                    return "http://files1.portal.example/_alvafen/ft/a.jsp";
                else
                    return "http://files2.portal.example/_alvafen/ft/a.jsp";
            }
        }
    }

}
