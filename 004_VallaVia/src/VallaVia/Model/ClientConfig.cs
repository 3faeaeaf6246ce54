/*
 * Holds a flat set of integer settings whose names all reappear in PcbangConfig. Here every
 * property starts at 0, whereas PcbangConfig gives several of them non-zero defaults, such as
 * SeatChange 1, UsingOfflineTime 3 and PcCount 56. An unset value therefore reads differently
 * depending on which class it came from.
 */
namespace VallaVia.Model
{
    public class ClientConfig
    {
        #region 좌석관리
        public int PcCount { get; set; }
        public int SeatChange { get; set; }
        public int GoodsOrderNotSeatChange { get; set; }
        public int SeatChangeReason { get; set; }
        public int TicketEndNotify { get; set; }
        #endregion

        #region 요금/게임 설정
        public int TicketEndWait { get; set; }
        public int TicketEndWaitCloseTime { get; set; }
        public int UsingOfflineEndWait { get; set; }
        public int UsingOfflineTime { get; set; }
        public int YouthLimitTimeShutdown { get; set; }
        #endregion

        #region 장애/긴급알림
        public int AlramMemberMemo { get; set; }
        public int AlramCreditMember { get; set; }
        public int GuestGameBlock { get; set; }
        #endregion

        public int MinorLimitRegularOnlyLogin { get; set; }
        public int GuestLimitRegularOnlyLogin { get; set; }
    }
}
