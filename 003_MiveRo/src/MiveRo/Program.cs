/*
 * Parses a shop number and a time charge, opens the database, and runs the conversion form until
 * it closes. Returns 0 if the form's m_sMsg stays empty, else 1.
 */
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
            // The || chain stops at the first failure, so the database is opened only after both
            // numbers parse; a failed parse leaves sMsg empty, which selects the usage line.
            if (args.Length < 2 || !int.TryParse(args[0], out int nShopNo) || !int.TryParse(args[1], out int nTimeMoney)
                || !ClsMyDBConn.getInstance.DbConnection(ref sMsg))
            {
                Console.Error.WriteLine(sMsg == "" ? "usage: MiveRo.exe <shopNo> <timeMoney>" : sMsg);
                return 1;
            }
            FrmConvertProcess frmProcess = new FrmConvertProcess();
            frmProcess.m_nShopNo = nShopNo;
            frmProcess.m_nTimeMoney = nTimeMoney;
            ClsCommon.getInstance.SetProcessForm(frmProcess);
            Application.Run(frmProcess);
            Console.WriteLine(frmProcess.m_sMsg == "" ? "NPL DB 변환 완료." : frmProcess.m_sMsg);
            return frmProcess.m_sMsg == "" ? 0 : 1;
        }
    }
}
