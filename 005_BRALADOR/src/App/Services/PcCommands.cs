namespace App.Services
{
    /// <summary>
    /// 좌석 명령의 종류 (서버로 보내는 State/Type 값: 서버의 CounterPcStateSet, CounterAdminLogin, CounterPause가 읽는 값)
    /// </summary>
    public static class PcCommands
    {
        public enum PcStateSet
        {
            NONE = 0,
            PCTROUBLE_ON = 0,       // 점검중
            PCTROUBLE_OFF = 1,      // 점검중 해제
            PCRESERVE_ON = 2,       // 예약석
            PCRESERVE_OFF = 3,      // 예약석 해제
            SEATCLEAR_ALL = 5       // 좌석 일괄정리
        }

        public enum PcCounterAdminLogin
        {
            NONE = 0,
            PCADMINLOGIN_ON = 0,
            PCADMINLOGIN_OFF = 1
        }

        public enum PcPause
        {
            NONE = 0,
            PCPAUSE_ON = 0,
            PCPAUSE_OFF = 1
        }
    }
}
