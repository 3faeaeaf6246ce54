/*
 * Checks a string of typed key characters for barcode markers and returns the outcome, with the
 * stripped value, as a four-slot string array.
 */
using System;

namespace App.Services
{
    class BarcodeParser
    {
        private const string BARCODE_UNIQUE_FLAG = "!@";
        private const string BARCODE_UNIQUE_FLAG2 = "%$";
        /// <summary>
        /// 바코드 유효성 체크
        /// </summary>
        /// <param name="sKeyChar"></param>
        /// <returns>
        /// status,count,value,isBarcode
        /// </returns>
        public static string[] BarcodeCheck(string sKeyChar)
        {
            // The slots are status, count, value and isBarcode. Every early return hands back
            // these defaults, except that slot 3 may already be "true" by then.
            string[] result = { "false", "0", "0", "false" };


            // 예외 1, 문자열이 없는 경우 
            if (sKeyChar.Trim().Length <= 0)
            {
                return result;
            }

            // 예외 2, 문자열이 %로 시작하지 않는경우 바코드 검출 안함. 
            if (sKeyChar.Substring(0, 1) != "%")
            {
                return result;
            }

            if (sKeyChar.Substring(0, 1) == "%")
            {
                result[3] = "true";
            }


            // isBarcode stays "true" when the text starts with "%$", and also for a lone "%"
            // because the length test fails. Input such as "%A..." sets it back to "false", but
            // parsing still continues.
            if (sKeyChar.ToString().Length >= 2 && sKeyChar.Substring(0, 2) != "%$")
            {
                result[3] = "false";
            }

            // 예외 4, 문자열이 64자 이상인 경우 
            if (sKeyChar.ToString().Length > 64)
            {
                return result;
            }

            sKeyChar = sKeyChar.ToUpper();

            // 예외 5, 기준문자열이 없는 경우 
            if (sKeyChar.IndexOf(BARCODE_UNIQUE_FLAG) <= 0)
            {
                return result;
            }

            // Both markers are removed wherever they occur and the uppercased rest is kept. For
            // example, "%$abc!@" becomes "ABC" and the method returns {"true","1","ABC","true"}.
            sKeyChar = sKeyChar.Replace("%$", "");
            sKeyChar = sKeyChar.Replace(BARCODE_UNIQUE_FLAG, "");

            if (sKeyChar.Length <= 0)
            {
                return result;
            }

            result[0] = "true";
            result[1] = "1";
            result[2] = sKeyChar;

            return result;
        }
    }
}
