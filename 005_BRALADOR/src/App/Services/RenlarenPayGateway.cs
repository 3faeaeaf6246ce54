/*
 * Builds fixed-layout request messages for a payment authorisation and a cancellation, and sends
 * them through functions of a native DLL. Each request is built as text, with fields separated by
 * the 0x1C character and ended by a carriage return. It is then prefixed with its character count
 * as four digits. The server address comes from ClsEnvironmentHelper, whose registry flag picks
 * the test or live server, and the port is the static servPort. Both senders return success as a
 * bool and pass either the decoded reply or an error text back through the ref parameter.
 */
using System;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Text;

namespace App.Services
{
    class RenlarenPayGateway
    {
        private static string servIP_1 = "203.0.113.11";
        private static string servIP_2 = "203.0.113.12";
        private static int servPort = 31218;

        /// <summary>
        /// With the ANSI charset, .NET strings are marshalled to the native side in the system ANSI
        /// code page. The reply is written into the byte buffer the caller supplies.
        /// </summary>
        [DllImport(@"CALLEMEXMsgEncDec.dll", CharSet = CharSet.Ansi, EntryPoint = "CALLEMEXMsgEncDec")]
        public static extern int CALLEMEXMsgEncDec(int nType, String strSndData, int nSndLen, byte[] strOutData);

        [DllImport(@"CALLEMEXMsgEncDec.dll", CharSet = CharSet.Ansi, EntryPoint = "CALLEMEXTransaction")]
        public static extern int CALLEMEXTransaction(string strIP, int nPort, String strSnd, int nSndLen, byte[] strOutData);

        [DllImport(@"CALLEMEXMsgEncDec.dll", CharSet = CharSet.Ansi, EntryPoint = "CALLEMEXLogPathSet")]
        public static extern void CALLEMEXLogPathSet(String strPath);

        /// <summary>
        /// 네이버페이 인증 요청 전문
        /// </summary>
        public static bool SendRenlarenPayAuth(string sManagementNo, string sSmartroCATID, string sBusinessNo, ref string sResponseMsg)
        {
            bool bReturn = false;
            string sSend = "0000";
            string sData="";
            DateTime dtNow = DateTime.Now;
            #region 전문 설정
            // Date and time come from a single DateTime.Now reading, so the two fields always
            // describe the same instant.
            string sTransactionTime = dtNow.ToString("HHmmss");
            string sTransactionDate = dtNow.ToString("yyyyMMdd");
            
            //전체 전문 길이
            sSend = "0000";

            //tcp/ip 헤더 
            sData = "POS";
            //전문 구분 요청구분 + 거래구분
            sData += "0200";
            //전문일련번호
            sData += sManagementNo;
            //거래 요청구분
            sData += "90";
            //공급자구분
            sData += "NMDW";
            //실연동 구분자 POS
            sData += '\x1c';
            //스마트로 단말기 식별 ID

            sData += sSmartroCATID;
            sData += '\x1c';
            //사업자번호
            sData += sBusinessNo;
            sData += '\x1c';
            //TransactionDate
            sData += sTransactionDate;
            sData += '\x1c';
            //TransactionTime
            sData += sTransactionTime;
            sData += '\x1c';
            #endregion

            sData = sData ?? "";
            sData += '\x0D';
            
            //길이를 네 자리 숫자로 표기 한 후 
            var dataLength = sData.Length;
            // The prefix counts the characters of the body, including the final carriage return,
            // padded to four digits; an 87-character body gives "0087".
            sSend = dataLength.ToString("D4");
            //데이터

            sSend += sData;

            #region 송신 전 로그 저장

            // Sets the folder where the native library writes its log, before the transaction
            // call.
            CALLEMEXLogPathSet(@"D:\Log\CALLEMEXMsgEncDec\CALLEMEXMsgEncDec");
            #endregion

            byte[] byRecv = new byte[4096];
            int nRetStatus = 0;

            FormRegistry.GetLocalIPAddress();

            // A positive return counts as success. Zero or a negative code is reported as "ERROR
            // (n)" text with a false result.
            nRetStatus = CALLEMEXTransaction(BRALADOR.Class.ClsEnvironmentHelper.GetRenlarenPayVanServerIP(), servPort, sSend, sSend.Length, byRecv);
            string sRecvData = "";
            if (nRetStatus > 0)
            {
                //문자열로 변경
                sRecvData = Encoding.Default.GetString(byRecv);
                bReturn = true;
            }
            else
            {
                sRecvData = string.Format("ERROR ({0})", nRetStatus);
                bReturn = false;
            }
            sResponseMsg = sRecvData;

            return bReturn;
        }
        /// <summary>
        /// 네이버페이 취소 요청 전문
        /// </summary>
        public static bool SendRenlarenPayCancelData(string sManagementNo, string sSmartroCATID, string sRenlarenOTC, string sAppNo, string sAppDate, int nTotalMoney, ref string sResponseMsg)
        {
            bool bReturn = false;
            string sSend = "0000";

            // The VAT is the part of the tax-inclusive total above total / 1.1, rounded to a whole
            // number. A total of 11000 gives 11000 - 10000 = 1000, which is sent as "00001000".
            int nVat = int.Parse(Math.Round((nTotalMoney - nTotalMoney / 1.1),0).ToString());


            #region 전문 설정

            //전체 전문 길이
            sSend = "0000";

            //tcp/ip 헤더 
            string sData = "POS";
            //전문 구분 요청구분 + 거래구분
            sData += "0420";
            //전문일련번호
            sData += sManagementNo;
            //거래 요청구분
            sData += "11";
            //공급자구분
            sData += "NMDW";
            //실연동 구분자 POS
            sData += '\x1c';
            //스마트로 단말기 식별 ID

            sData += sSmartroCATID;
            sData += '\x1c';
            //취소구분
            sData += "0";
            sData += "2";
            //Renlaren OTC
            sData += '\x1c';
            sData += sRenlarenOTC;
            sData += '\x1c';
            //		strFiller 00 2  Filler  
            sData += "00";
            sData += '\x1c';
            //client check obj : 거래금액
            sData += nTotalMoney.ToString("D12");
            sData += '\x1c';
            //client check obj : 봉사료
            sData += "00000000";
            sData += '\x1c';
            //client check obj : 부가세
            sData += nVat.ToString("D8");
            sData += '\x1c';
            //client check obj : 거래번호 -> 승인번호
            sData += sAppNo;
            sData += '\x1c';
            //client check obj : 원거래일자
            
            sData += sAppDate;
            sData += '\x1c';
            //client check obj : 인증값
            sData += "                ";
            sData += '\x1c';
            #endregion
            sData = sData ?? "";
            sData += '\x0D';

            //길이를 네 자리 숫자로 표기 한 후 
            var dataLength = sData.Length;
            sSend = dataLength.ToString("D4");
                                               //데이터

            sSend += sData;

            byte[] byRecv = new byte[4096];
            int nRetStatus = 0;


            FormRegistry.GetLocalIPAddress();

            // Uses the same transport, success test and reply decoding as the authorisation
            // request.
            nRetStatus = CALLEMEXTransaction(BRALADOR.Class.ClsEnvironmentHelper.GetRenlarenPayVanServerIP(), servPort, sSend, sSend.Length, byRecv);
            string sRecvData = "";
            if (nRetStatus > 0)
            {

                sRecvData = Encoding.Default.GetString(byRecv);

                bReturn = true;
            }
            else
            {
                sRecvData = string.Format("ERROR ({0})", nRetStatus);
                bReturn = false;
            }
            sResponseMsg = sRecvData;


            return bReturn;
        }
    }
}
