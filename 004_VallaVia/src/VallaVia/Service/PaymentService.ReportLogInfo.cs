/*
 * Looks up one report payment record for a shop, category and order id using a stored query, and
 * copies its columns into a ReportLog.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System;

namespace VallaVia.Service
{
    public partial class PaymentService
    {
        public ReportLog GetReportLogInfo(int shopNo, int cate, string oid)
        {
            var result = new ReportLog();
            try
            {
                DbConnection conn = new DbConnection();
                QueryManager queryManager = new QueryManager();

                DynamicParameters param = new DynamicParameters();
                param.Add("ShopNo", shopNo);
                param.Add("Cate", cate);
                param.Add("Oid", oid);
                // The SQL text is fetched by key; when it comes back null, no query runs and an
                // empty ReportLog is returned.
                string qry = queryManager.GetQuery(ReportLogSql.SelectReportPaymentInfo);
                if (qry != null)
                {
                    // Only the first row is used, because the loop breaks after copying it, so
                    // later rows for the same keys are ignored.
                    foreach (var item in conn.Query<dynamic>(qry, param))
                    {
                        result.VisitKey   = HelperCommon.NullVal(item.VisitKey, "");
                        result.TotalAmount  = HelperCommon.NullVal(item.TotalAmount, 0);
                        result.Amount       = HelperCommon.NullVal(item.Amount, 0);
                        result.Cash         = HelperCommon.NullVal(item.Cash, 0);
                        result.DiscountMoney = HelperCommon.NullVal(item.DiscountMoney, 0);
                        result.PaymentInfo   = HelperCommon.NullVal(item.PaymentInfo, "");
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
            }
            // Exceptions are swallowed above, so the caller cannot tell failure from no match and
            // gets whatever fields were set before the error.
            return result;
        }
    }
}
