/*
 * Reads one shop's payment settings from the database by shop number. It copies the first returned
 * row into a PaymentConfig, one property per column, with 0 or empty-string fallbacks passed to
 * HelperCommon.NullVal. Any exception is absorbed, and whatever has been filled so far is
 * returned.
 */
using Dapper;
using Microsoft.SqlServer.Server;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System.Data.SqlClient;
using System.Dynamic;

namespace VallaVia.Service
{
    public partial class CommonService
    {

        #region 샵 설정

        /// <summary>
        /// The result is never null. It keeps its initial values when there is no query text or no
        /// row, and holds only the fields set before any exception.
        /// </summary>
        public PaymentConfig GetConfigPayment(int shopNo)
        {
            var result  = new PaymentConfig();
            try
            {
                var db = new DbConnection();
                QueryManager queryManager = new QueryManager();

                DynamicParameters param = new DynamicParameters();
                // Dapper binds this value by the name ShopNo, so the query text must use that same
                // parameter name.
                param.Add("ShopNo", shopNo);

                var sql = queryManager.GetQuery(PcbangConfigSql.SelectPcbangConfigPayment);
                // A null query text skips the lookup, so the unchanged new object is returned.
                if (sql != null)
                {
                    // Rows come back as dynamic, so each column read below is resolved by name at
                    // run time.
                    dynamic payConfigurations = db.Query<dynamic>(sql, param);

                    foreach (var payConfiguration in payConfigurations)
                    {

                        // 피카플레이 연동 여부
                        result.IsJallaFenIntegrated = HelperCommon.NullVal(payConfiguration.IsJallaFenIntegrated, 0);

                        // 피카페이 사용 여부
                        result.IsAlvafenPayEnabled = HelperCommon.NullVal(payConfiguration.IsAlvafenPayEnabled, 0);

                        // 피카캐시 사용 여부
                        result.IsAlvafenCashEnabled = HelperCommon.NullVal(payConfiguration.IsAlvafenCashEnabled, 0);

                        // 카카오페이 사용 여부
                        result.IsKakaoPayEnabled = HelperCommon.NullVal(payConfiguration.IsKakaoPayEnabled, 0);

                        // 카카오페이 가맹점 고유 번호
                        result.KakaoPayStoreCode = HelperCommon.NullVal(payConfiguration.KakaoPayStoreCode, "");

                        // 카카오페이 사업자 등록번호
                        result.KakaoPayBusinessNum = HelperCommon.NullVal(payConfiguration.KakaoPayBusinessNum, "");

                        // 카카오페이 시리얼넘버
                        result.KakaoPaySerialNum = HelperCommon.NullVal(payConfiguration.KakaoPaySerialNum, "");

                        // 네이버페이 사용 여부
                        result.IsRenlarenPayEnabled = HelperCommon.NullVal(payConfiguration.IsRenlarenPayEnabled, 0);

                        // 네이버페이 가맹점 고유번호
                        result.RenlarenPayStoreCode = HelperCommon.NullVal(payConfiguration.RenlarenPayStoreCode, "");

                        // 네이버페이 사업자 등록번호
                        result.RenlarenPayBusinessNum = HelperCommon.NullVal(payConfiguration.RenlarenPayBusinessNum, "");

                        //Payco 진행여부
                        result.IsPaycoEnabled = HelperCommon.NullVal(payConfiguration.IsPaycoEnabled, 0);

                        // Only the first row is used. Any further rows for the shop are ignored.
                        break;
                    }
                }
            }
            catch { }
            // Reached on every path, including after an exception, because the empty catch does
            // not rethrow.
            return result;
        }
        #endregion
    }
}
