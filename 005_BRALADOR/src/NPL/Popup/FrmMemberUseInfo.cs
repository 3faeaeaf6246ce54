/*
 * List popup titled for usage history; its tabs are filled through FrmListPopup.SetList.
 */
namespace NPL.Popup
{
    /// <summary>
    /// 이용내역
    /// </summary>
    public class FrmMemberUseInfo : FrmListPopup
    {
        public FrmMemberUseInfo()
        {
            Text = "이용내역";
        }
    }
}
