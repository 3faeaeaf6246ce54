using System;
using System.Text;

namespace App.Services
{
    /// <summary>
    /// 카카오페이 결제취소 전문 (VAN 서버와는 CALLEMEXMsgEncDec 의 CALLEMEXTransaction 으로 주고받는다)
    /// </summary>
    class KakaoPayGateway
    {
        private const int servPort = 31218;

        public class APPROVAL_CANCEL_RES
        {
            public string sResCode;
            public string sResMsg;
        }

        /// <summary>
        /// 취소 요청을 보내고 응답 전문을 pReceive에 담는다. 0 = 통신 성공, 그 외 = 통신 오류 코드
        /// </summary>
        public static int KakaoPayPaymentCancel(string terminalNo, int amount, string barcode, string applNo, string applDate, int payType, StringBuilder pReceive)
        {
            string sData = "POS" + "0420" + DateTime.Now.ToString("HHmmss") + "KKPY";
            sData += '\x1c' + terminalNo;
            sData += '\x1c' + payType.ToString();
            sData += '\x1c' + barcode;
            sData += '\x1c' + amount.ToString("D12");
            sData += '\x1c' + applNo;
            sData += '\x1c' + applDate;
            sData += '\x1c';
            sData += '\x0D';
            string sSend = sData.Length.ToString("D4") + sData;

            byte[] byRecv = new byte[4096];
            int nRetStatus = RenlarenPayGateway.CALLEMEXTransaction(BRALADOR.Class.ClsEnvironmentHelper.GetRenlarenPayVanServerIP(), servPort, sSend, sSend.Length, byRecv);
            if (nRetStatus <= 0)
                return nRetStatus == 0 ? -1 : nRetStatus;

            pReceive.Append(Encoding.Default.GetString(byRecv, 0, Math.Min(nRetStatus, byRecv.Length)));
            return 0;
        }

        /// <summary>
        /// 응답 전문: 헤더 FS 응답코드 FS 응답메시지 FS ...
        /// </summary>
        public static APPROVAL_CANCEL_RES StringToStructCancel(string received)
        {
            string[] fields = received.Split('\x1c');
            return new APPROVAL_CANCEL_RES
            {
                sResCode = fields.Length > 1 ? fields[1].Trim() : "9999",
                sResMsg = fields.Length > 2 ? fields[2].Trim('\0', ' ', '\r') : received
            };
        }
    }
}
