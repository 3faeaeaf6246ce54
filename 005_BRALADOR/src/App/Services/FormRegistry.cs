using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace App.Services
{
    /// <summary>
    /// 열린 창 찾기 (창 제목 = Text) 와 공용 변환 함수
    /// </summary>
    static class FormRegistry
    {
        private static readonly Random _random = new Random();

        public static string AssemblyDescriptionVersion
        {
            get
            {
                var attribute = Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyDescriptionAttribute>();
                return "Ver : " + (attribute != null && attribute.Description != "" ? attribute.Description : Assembly.GetExecutingAssembly().GetName().Version.ToString());
            }
        }

        /// <summary>
        /// 제목이 text인 열린 창 (없으면 null)
        /// </summary>
        public static Form GetForm(string text)
        {
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => !f.IsDisposed && f.Text == text);
        }

        public static Form FindForm(string text) => GetForm(text);

        public static Form GetActiveFormByName(string text) => GetForm(text);

        public static Form cbl(string text) => GetForm(text);

        public static Form IsFormOpen(string text) => GetForm(text);

        /// <summary>
        /// 제목이 text인 (text가 ""이면 아무) 창이 열려 있는지, modalOnly면 모달 창만
        /// </summary>
        public static bool cbl(string text, bool modalOnly)
        {
            return Application.OpenForms.Cast<Form>().Any(f => !f.IsDisposed && (text == "" || f.Text == text) && (!modalOnly || f.Modal));
        }

        /// <summary>
        /// 그런 창이 없어 카운터가 다른 작업 중이 아닌지
        /// </summary>
        public static bool IsFormOpen(string text, bool modalOnly) => !cbl(text, modalOnly);

        /// <summary>
        /// 다른 작업 창(anyForm이면 모든 창, 아니면 모달 창)이 없는지, 관리자 목록을 기다리는 로그인 창은 세지 않는다
        /// </summary>
        public static bool IsIdle(string text, bool anyForm) => !Application.OpenForms.Cast<Form>().Any(f => !f.IsDisposed && !(f is BRALADOR.FrmLogin) && (text == "" || f.Text == text) && (anyForm || f.Modal));

        /// <summary>
        /// 같은 제목의 창이 이미 떠 있으면 앞으로 가져오고 true
        /// </summary>
        public static bool IsKeyInput(string text, bool activate)
        {
            Form form = GetForm(text);
            if (form == null)
                return false;
            if (activate)
                form.Activate();
            return true;
        }

        /// <summary>
        /// 같은 제목, 같은 대상(창 이름 끝의 "/번호")의 창이 이미 떠 있으면 앞으로 가져와 돌려준다
        /// </summary>
        public static Form CheckIntInput(string text, string key)
        {
            Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !f.IsDisposed && f.Text == text && f.Name.EndsWith("/" + key));
            form?.Activate();
            return form;
        }

        public static void CloseFormByName(string text)
        {
            GetForm(text)?.Close();
        }

        public static string GetLocalIPAddress()
        {
            try
            {
                foreach (IPAddress ip in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
                {
                    if (ip.AddressFamily == AddressFamily.InterNetwork)
                        return ip.ToString();
                }
            }
            catch (SocketException)
            {
            }
            return "127.0.0.1";
        }

        public static string GetMemberAgeLevelName(int ageLevel)
        {
            switch (ageLevel)
            {
                case 1: return "성인";
                case 2: return "청소년";
                case 3: return "어린이";
                default: return "";
            }
        }

        public static string GetRandomKey(int length)
        {
            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            var sb = new StringBuilder();
            lock (_random)
            {
                for (int i = 0; i < length; i++)
                    sb.Append(chars[_random.Next(chars.Length)]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 분 -> "H:mm:ss"
        /// </summary>
        public static string GetTime_Hmmss(int minutes)
        {
            TimeSpan time = TimeSpan.FromMinutes(minutes);
            return ((int)time.TotalHours).ToString() + ":" + time.Minutes.ToString("D2") + ":" + time.Seconds.ToString("D2");
        }

        public static void convertMin(int minutes, ref int hour, ref int min)
        {
            hour = minutes / 60;
            min = minutes % 60;
        }

        /// <summary>
        /// 영수증 프린터로 보낼 바이트 (한글 완성형)
        /// </summary>
        public static byte[] convertToPrintData(string printData)
        {
            try
            {
                return Encoding.GetEncoding(949).GetBytes(printData);
            }
            catch (Exception)
            {
                return Encoding.Default.GetBytes(printData);
            }
        }

        /// <summary>
        /// 비밀번호 MD5 (소문자 16진수)
        /// </summary>
        public static string MD5Encode(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }

        /// <summary>
        /// 인증키 MD5 (대문자 16진수)
        /// </summary>
        public static string MD5EncodeFull(string text)
        {
            return MD5Encode(text).ToUpperInvariant();
        }
    }
}
