/*
 * Exposes two HelperCommon field-name constants under second names; both hold the same strings.
 */
namespace VallaVia
{
    /// <summary>
    /// ResultParameter 필드명
    /// </summary>
    public static class CommonValueManager
    {
        public const string FieldNameResponse = HelperCommon.ResponseData;
        public const string FieldNameSystemLog = HelperCommon.SystemLog;
    }
}
