/*
 * Loads the payment detail rows for one shop number and order id: the SelectPaymentDetail SQL text
 * is looked up through QueryManager and run with Dapper parameters. Each returned dynamic row is
 * copied into a PaymentDetail, with every column given a fallback of 0 or an empty string through
 * HelperCommon.NullVal.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System.Collections.Generic;

namespace VallaVia.Service
{
    public partial class PaymentService
    {
        public List<PaymentDetail> GetPaymentDetail(int shopNo, string oid)
        {
            List<PaymentDetail> paymentDetails = new List<PaymentDetail>();
            try
            {
                DbConnection DBConnection = new DbConnection();
                QueryManager queryManager = new QueryManager();
                DynamicParameters Param = new DynamicParameters();
                // Dapper binds parameters by name, so ShopNo and Oid must match the placeholders
                // in the query text.
                Param.Add("ShopNo", shopNo);
                Param.Add("Oid", oid);

                string sql = queryManager.GetQuery(PaymentSql.SelectPaymentDetail);
                // When no query text is found, the database is skipped and the empty list is
                // returned rather than an error.
                if (sql != null)
                {
                    foreach (var item in DBConnection.Query<dynamic>(sql, Param))
                    {
                        // Numeric columns fall back to 0 and text columns to an empty string,
                        // while ConfirmDate and ApplDate are carried as strings.
                        var detail = new PaymentDetail
                        {
                            ShopNo = HelperCommon.NullVal(item.ShopNo, 0),
                            Oid = HelperCommon.NullVal(item.Oid, ""),
                            Tid = HelperCommon.NullVal(item.Tid, ""),
                            Amount = HelperCommon.NullVal(item.Amount, 0),
                            TaxAmount = HelperCommon.NullVal(item.TaxAmount, 0),
                            Status = HelperCommon.NullVal(item.Status, 0),
                            ConfirmDate = HelperCommon.NullVal(item.ConfirmDate, ""),
                            PaymentType = HelperCommon.NullVal(item.PaymentType, 0),
                            PaymentTypeKind = HelperCommon.NullVal(item.PaymentTypeKind, 0),
                            ApplNo = HelperCommon.NullVal(item.ApplNo, ""),
                            ApplDate = HelperCommon.NullVal(item.ApplDate, ""),
                            Barcode = HelperCommon.NullVal(item.Barcode, ""),
                            MerchantOrderId = HelperCommon.NullVal(item.MerchantOrderId, ""),
                            OTC = HelperCommon.NullVal(item.OTC, ""),
                            VanTid = HelperCommon.NullVal(item.VanTid, ""),
                            TicketPayTime = HelperCommon.NullVal(item.TicketPayTime, 0),
                        };
                        paymentDetails.Add(detail);
                    }
                }
            }
            catch
            {
                // The bare throw rethrows with the original stack trace, so a failure returns no
                // partial list.
                throw;
            }
            return paymentDetails;
        }
    }
}
