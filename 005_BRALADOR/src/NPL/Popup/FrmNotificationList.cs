/*
 * List popup titled for notifications; its tabs are filled through FrmListPopup.SetList.
 */
namespace NPL.Popup
{
    /// <summary>
    /// 알림
    /// </summary>
    public class FrmNotificationList : FrmListPopup
    {
        public FrmNotificationList()
        {
            Text = "알림";
        }
    }
}
