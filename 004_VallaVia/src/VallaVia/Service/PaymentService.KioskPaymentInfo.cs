/*
 * Looks up one kiosk payment by shop number, kiosk number and kiosk terminal id, and copies the
 * first returned row onto a PaymentInfo. The SQL text is fetched from QueryManager by a PaymentSql
 * key and run through Dapper with named parameters. Each column goes through HelperCommon.NullVal
 * with a fallback of 0 or "".
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;
using VallaVia.Service;

namespace VallaVia.Service
{
    // 프로젝트 전체에서 쓸 DB Service
    public partial class PaymentService
    {
        #region CropPayment
        public PaymentInfo GetKioskPaymentInfo(int shopNo, int kioskNo, string kioskTid)
        {
            // Created before the try block, so a value is returned even when the query throws or
            // yields no rows; it then keeps its initial property values.
            PaymentInfo paymentInfo = new PaymentInfo();
            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager qm = new QueryManager();
                DynamicParameters param = new DynamicParameters();
                // Dapper binds these by name to the parameters in the query text.
                param.Add("ShopNo", shopNo);
                param.Add("KioskNo", kioskNo);
                param.Add("KioskTid", kioskTid);
                string query = qm.GetQuery(PaymentSql.SelectKioskPaymentInfo);
                // When no SQL text is found for the key, no query runs and the empty PaymentInfo
                // is returned.
                if(query != null)
                {
                    foreach (var result in dbConnection.Query<dynamic>(query, param))
                    {
                        paymentInfo.ShopNo = HelperCommon.NullVal(result.ShopNo, 0);
                        paymentInfo.Oid = HelperCommon.NullVal(result.Oid, "");
                        paymentInfo.PcNo = HelperCommon.NullVal(result.PcNo, 0);
                        paymentInfo.VisitKey = HelperCommon.NullVal(result.VisitKey, "");
                        paymentInfo.TicketKey = HelperCommon.NullVal(result.TicketKey, "");
                        paymentInfo.Cate = HelperCommon.NullVal(result.Cate, 0);
                        paymentInfo.MemNo = HelperCommon.NullVal(result.MemNo, 0);
                        paymentInfo.MemName = HelperCommon.NullVal(result.MemName, "");
                        // The member grade columns MemGradeNo and MemGradeName fill the GradeNo
                        // and GradeName properties.
                        paymentInfo.GradeNo = HelperCommon.NullVal(result.MemGradeNo, 0);
                        paymentInfo.GradeName = HelperCommon.NullVal(result.MemGradeName, "");
                        paymentInfo.PaymentType = HelperCommon.NullVal(result.PaymentType, 0);
                        paymentInfo.TotalAmount = HelperCommon.NullVal(result.TotalAmount, 0);
                        paymentInfo.Amount = HelperCommon.NullVal(result.Amount, 0);
                        paymentInfo.Status = HelperCommon.NullVal(result.Status, 0);
                        paymentInfo.ConfirmDate = HelperCommon.NullVal(result.ConfirmDate, "");
                        paymentInfo.KioskNo = HelperCommon.NullVal(result.KioskNo, 0);
                        break; // 첫 번째 결과만 처리
                    }
                }
                
            }
            catch
            {
            }

            return paymentInfo;
        }
        #endregion
    }
}
