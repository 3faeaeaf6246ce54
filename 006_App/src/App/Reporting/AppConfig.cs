namespace App.Reporting
{
    class AppConfig
    {
        private static AppConfig m_Instance;
        public static AppConfig getInstance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new AppConfig();
                }
                return m_Instance;
            }
        }
    }
}
