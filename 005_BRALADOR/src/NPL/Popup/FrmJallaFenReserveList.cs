/*
 * List popup titled for reservations; its tabs are filled through FrmListPopup.SetList.
 */
namespace NPL.Popup
{
    /// <summary>
    /// 예약내역
    /// </summary>
    public class FrmJallaFenReserveList : FrmListPopup
    {
        public FrmJallaFenReserveList()
        {
            Text = "예약내역";
        }
    }
}
