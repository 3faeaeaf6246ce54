using System;
using System.Globalization;

namespace MiveRo
{
    /// <summary>
    /// SQL 문자열, DB 값 변환용 확장 메서드
    /// </summary>
    public static class ExtensionMethod
    {
        /// <summary>
        /// SQL 문자열 리터럴 ('...', 작은따옴표는 두 번)
        /// </summary>
        public static string Qstr(this string sValue)
        {
            return "'" + (sValue ?? "").Replace("'", "''") + "'";
        }

        /// <summary>
        /// null, DBNull 이거나 T 로 바꿀 수 없으면 기본값
        /// </summary>
        public static T NullVal<T>(this object oValue, T tDefault)
        {
            if (oValue == null || oValue == DBNull.Value)
            {
                return tDefault;
            }
            try
            {
                return (T)Convert.ChangeType(oValue, typeof(T), CultureInfo.InvariantCulture);
            }
            catch
            {
                return tDefault;
            }
        }
    }
}
