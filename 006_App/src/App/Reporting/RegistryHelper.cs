/*
 * Wraps two registry operations under HKEY_CURRENT_USER behind a lazily created shared instance:
 * reading one value from a server key and deleting a named subtree under a counter key. Both
 * methods swallow every exception, so a failure shows up only as an empty string or as nothing
 * happening.
 */
using Microsoft.Win32;

namespace App.Reporting
{
    class RegistryHelper
    {
        private AppConfig m_oAdo = AppConfig.getInstance;

        private static RegistryHelper m_InstanceF;
        public static RegistryHelper GetInstance
        {
            get
            {
                if (m_InstanceF == null)
                {
                    m_InstanceF = new RegistryHelper();
                }
                return m_InstanceF;
            }
        }

        public RegistryHelper()
        {

        }

        // 레지스트리에 시리얼 서버 IP출력
        public string GetServerPathValue(string sKey)
        {
            string str = "";
            try
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey("Software\\Quarera\\AlvafenAI\\Server", true);
                if (rk == null)
                {
                    return "";
                }
                // For a missing value GetValue returns null, so ToString throws and the catch
                // returns an empty string.
                str = rk.GetValue(sKey).ToString();
                rk.Close();
            }
            catch
            {
                return "";
            }
            return str;
        }

        public void DeleteCounterValue(string sKey)
        {

            try
            {
                RegistryKey rk = Registry.CurrentUser.OpenSubKey("Software\\ALVAFENLive\\Counter", true);
                if (rk == null)
                {
                    return;
                }
                // Removes sKey together with all its subkeys. A missing sKey throws, and that is
                // ignored like any other error.
                rk.DeleteSubKeyTree(sKey);
                rk.Close();

            }
            catch
            {
                return;
            }
        }
    }
}
