using System;
using System.Configuration;
using System.Windows.Forms;
using MySqlConnector;

namespace MiveRo
{
    /// <summary>
    /// 공통 기능 (변환 진행 폼, 값 변환, DB 암호, 개인정보 암복호화, 시간 표시)
    /// </summary>
    public class ClsCommon
    {
        private static ClsCommon _instance;
        public static ClsCommon getInstance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ClsCommon();
                }
                return _instance;
            }
        }

        private static FrmConvertProcess m_oProcessForm;

        public ClsCommon()
        {
        }

        /// <summary>
        /// 변환 진행 폼 등록
        /// </summary>
        public void SetProcessForm(FrmConvertProcess oForm)
        {
            m_oProcessForm = oForm;
        }

        /// <summary>
        /// 변환 진행 폼
        /// </summary>
        public FrmConvertProcess GetProcessForm()
        {
            return m_oProcessForm;
        }

        public T NullVal<T>(object oValue, T tDefault)
        {
            return oValue.NullVal(tDefault);
        }

        public string QStr(string sValue)
        {
            return sValue.Qstr();
        }

        /// <summary>
        /// NPL DB(MariaDB) root 암호: 환경변수 NPL_DB_CONNECTION, 없으면 app.config 의 connectionStrings npl_db
        /// </summary>
        public string GetAddress(int nKey, int nLength)
        {
            string sConnect = Environment.GetEnvironmentVariable("NPL_DB_CONNECTION");
            if (string.IsNullOrEmpty(sConnect))
            {
                sConnect = ConfigurationManager.ConnectionStrings["npl_db"]?.ConnectionString;
            }
            if (string.IsNullOrEmpty(sConnect))
            {
                return "";
            }
            return new MySqlConnectionStringBuilder(sConnect).Password;
        }

        /// <summary>
        /// ALVAFENLive DB(MS SQL) alvafen 암호: 환경변수 ALVAFEN_DB_PASSWORD, 없으면 app.config 의 appSettings AlvafenDbPassword
        /// </summary>
        public string GetText(int nKey, int nLength)
        {
            string sPassword = Environment.GetEnvironmentVariable("ALVAFEN_DB_PASSWORD");
            if (string.IsNullOrEmpty(sPassword))
            {
                sPassword = ConfigurationManager.AppSettings["AlvafenDbPassword"];
            }
            return sPassword ?? "";
        }

        /// <summary>
        /// 개인정보(생일, 아이디) 암호화(true) / 복호화(false): NPL 서버가 읽는 것과 같은 VallaVia.HelperCommon.MemberInfos
        /// (app.config 의 appSettings MemberInfoKey). 키가 없거나 암호문이 아니면 그대로 돌려준다.
        /// </summary>
        public string MemberInfos(string sValue, bool bEncrypt)
        {
            return VallaVia.HelperCommon.MemberInfos(sValue, bEncrypt);
        }

        /// <summary>
        /// 고정 길이(char) 문자열 정리: 읽을 때(false) 뒤의 공백, NUL 제거
        /// </summary>
        public string StringInfo(string sValue, bool bEncode)
        {
            if (bEncode)
            {
                return sValue ?? "";
            }
            return (sValue ?? "").TrimEnd(' ', '\0');
        }

        /// <summary>
        /// 분 -> "HH:mm" (bSecond 이면 "HH:mm:ss")
        /// </summary>
        public string SimpleTime(int nMinute, bool bSecond)
        {
            string sTime = string.Format("{0:00}:{1:00}", nMinute / 60, nMinute % 60);
            if (bSecond)
            {
                sTime += ":00";
            }
            return sTime;
        }

        /// <summary>
        /// 분 -> "N시간 M분"
        /// </summary>
        public string LongTime(int nMinute)
        {
            if (nMinute >= 60)
            {
                return string.Format("{0}시간 {1}분", nMinute / 60, nMinute % 60);
            }
            return nMinute + "분";
        }

        public string AddComma(int nValue)
        {
            return nValue.ToString("N0");
        }

        public void MsgBox(string sMsg)
        {
            MessageBox.Show(sMsg, "MiveRo");
        }
    }
}
