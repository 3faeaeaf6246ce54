/*
 * List popup titled for connection problems; its tabs are filled through FrmListPopup.SetList.
 */
namespace NPL.Popup
{
    /// <summary>
    /// 연결이상
    /// </summary>
    public class FrmWrongConnectList : FrmListPopup
    {
        public FrmWrongConnectList()
        {
            Text = "연결이상";
        }
    }
}
