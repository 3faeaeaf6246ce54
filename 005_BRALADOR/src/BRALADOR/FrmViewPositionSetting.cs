using System.Windows.Forms;

namespace BRALADOR
{
    /// <summary>
    /// 좌석배치 설정 화면 (FrmMain.4가 using static 으로 가져온다)
    /// </summary>
    public class FrmViewPositionSetting : Form
    {
    }
}
