using System.Drawing;
using System.Windows.Forms;

namespace NPL.Popup
{
    /// <summary>
    /// 이용내역
    /// </summary>
    public class FrmMemberUseInfo : FrmBasePopup
    {
        public FrmMemberUseInfo()
        {
            Text = "이용내역";
            ClientSize = new Size(640, 420);
        }
    }

    /// <summary>
    /// 알림 목록
    /// </summary>
    public class FrmNotificationList : FrmBasePopup
    {
        public FrmNotificationList()
        {
            Text = "알림";
            ClientSize = new Size(420, 520);
        }
    }

    /// <summary>
    /// 예약내역
    /// </summary>
    public class FrmJallaFenReserveList : FrmBasePopup
    {
        public FrmJallaFenReserveList()
        {
            Text = "예약내역";
            ClientSize = new Size(640, 420);
        }
    }

    /// <summary>
    /// 연결이상 목록
    /// </summary>
    public class FrmWrongConnectList : FrmBasePopup
    {
        public FrmWrongConnectList()
        {
            Text = "연결이상";
            ClientSize = new Size(640, 420);
        }
    }
}
