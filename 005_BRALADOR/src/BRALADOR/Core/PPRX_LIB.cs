namespace BRALADOR.Core
{
    /// <summary>
    /// pmNPLProxy 연결 종류 (FrmMain.ProxyConnectionInfo.Type)
    /// </summary>
    public static class PPRX_LIB
    {
        public const int PPRX_CONNECTION_TYPE_SERVER = 0;   // 로그인한 매장(메인) 연결
        public const int PPRX_CONNECTION_TYPE_SUB = 1;      // 보조 매장 연결
    }
}
