using System.Windows.Forms;

namespace BRALADOR
{
    /// <summary>
    /// 대기 안내 화면 (FrmMain.4가 using static 으로 가져온다)
    /// </summary>
    public class WaitingNotice : Form
    {
    }
}
