using System;
using System.Windows.Forms;

namespace MiveRo
{
    static class Program
    {
        /// <summary>
        /// MiveRo.exe 매장번호 시간요금(-1: 남은 시간을 요금제 금액 비율로)
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            string sMsg = "";
            if (args.Length < 2 || !ClsMyDBConn.getInstance.DbConnection(ref sMsg))
            {
                Console.Error.WriteLine(args.Length < 2 ? "usage: MiveRo.exe <shopNo> <timeMoney>" : sMsg);
                return 1;
            }
            FrmConvertProcess frmProcess = new FrmConvertProcess();
            frmProcess.m_nShopNo = int.Parse(args[0]);
            frmProcess.m_nTimeMoney = int.Parse(args[1]);
            ClsCommon.getInstance.SetProcessForm(frmProcess);
            Application.Run(frmProcess);
            Console.WriteLine(frmProcess.m_sMsg == "" ? "NPL DB 변환 완료." : frmProcess.m_sMsg);
            return frmProcess.m_sMsg == "" ? 0 : 1;
        }
    }
}
