/*
 * Looks up one pending payment record for a shop, terminal id and merchant order id, and returns
 * it as a PendingPaymentInfo. It fills a named query with these keys plus a fixed payment type,
 * runs it through Dapper, and copies the first row's columns into the result.
 */
using VallaVia;
using VallaVia.Model;
using Dapper;
using VallaVia.Core.SQL;

namespace VallaVia.Service
{
    public partial class PaymentService
    {
        public PendingPaymentInfo GetRenlarenPayPaymentInfo(int shopNo, string tid, string merchantOrderId)
        {
            // The result is created before the try block, so callers get a non-null object. It
            // keeps default values when there is no row, no query or any exception.
            PendingPaymentInfo info = new PendingPaymentInfo();
            try
            {
                DbConnection dbConn = new DbConnection();
                QueryManager qm = new QueryManager();
                var dparam = new DynamicParameters();
                dparam.Add("ShopNo", shopNo);
                dparam.Add("Tid", tid);
                dparam.Add("MerchantOrderId", merchantOrderId);
                // The payment type is always 5; callers cannot choose it.
                dparam.Add("PaymentType", 5);

                string query = qm.GetQuery(PaymentSql.SelectRenlarenPayPaymentInfo, null, null);

                // A null query from GetQuery skips the database call.
                if (query != null)
                {
                    var dataList = dbConn.Query<dynamic>(query, dparam);
                    foreach (var item in dataList)
                    {
                        // Each column goes through HelperCommon.NullVal with a fallback of 0 or an
                        // empty string.
                        info.ShopNo = HelperCommon.NullVal(item.ShopNo, 0);
                        info.Oid = HelperCommon.NullVal(item.Oid, "");
                        info.PcNo = HelperCommon.NullVal(item.PcNo, 0);
                        info.VisitKey = HelperCommon.NullVal(item.VisitKey, "");
                        info.TicketKey = HelperCommon.NullVal(item.TicketKey, "");
                        info.Cate = HelperCommon.NullVal(item.Cate, 0);
                        info.MemNo = HelperCommon.NullVal(item.MemNo, 0);
                        info.MemName = HelperCommon.NullVal(item.MemName, "");
                        // The MemGradeNo and MemGradeName columns fill GradeNo and GradeName.
                        info.GradeNo = HelperCommon.NullVal(item.MemGradeNo, 0);
                        info.GradeName = HelperCommon.NullVal(item.MemGradeName, "");
                        info.PaymentType = HelperCommon.NullVal(item.PaymentType, 0);
                        info.TotalAmount = HelperCommon.NullVal(item.TotalAmount, 0);
                        info.Amount = HelperCommon.NullVal(item.Amount, 0);
                        info.KioskNo = HelperCommon.NullVal(item.KioskNo, 0);
                        info.KioskTid = HelperCommon.NullVal(item.KioskTid, "");

                        // Only the first row is mapped, and any later rows are ignored.
                        break;
                    }

                }
            }
            catch
            {

            }

            return info;
        }

    }
}
