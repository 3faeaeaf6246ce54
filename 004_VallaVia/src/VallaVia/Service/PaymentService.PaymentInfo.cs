/*
 * Looks up one payment for a shop number and order id and copies its columns into a PaymentInfo,
 * replacing database nulls with 0 or empty-string defaults. The SQL text comes from QueryManager
 * under PaymentSql.SelectPaymentInfo and runs through DbConnection with named Dapper parameters.
 */
using VallaVia.Core;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class PaymentService
    {
        public PaymentInfo GetPaymentInfo(int shopNo, string oid)
        {
            // Created before the query, so a missing row or missing query text yields this freshly
            // constructed model rather than null.
            var model = new PaymentInfo();
            try
            {
                DbConnection db = new DbConnection();
                QueryManager que = new QueryManager();

                Dapper.DynamicParameters dpam = new Dapper.DynamicParameters();

                // Names are bound to matching placeholders in the stored SQL, so renaming either
                // side breaks the lookup.
                dpam.Add("ShopNo", shopNo);
                dpam.Add("Oid", oid);

                var query = que.GetQuery(PaymentSql.SelectPaymentInfo, null, null);

                // When no query text is found, nothing runs and the empty model is returned.
                if (query != null)
                {
                    foreach (dynamic dy in db.Query<dynamic>(query, dpam))
                    {
                        model.ShopNo = HelperCommon.NullVal(dy.ShopNo, 0);
                        model.Oid = HelperCommon.NullVal(dy.Oid, "");
                        model.PcNo = HelperCommon.NullVal(dy.PcNo, 0);
                        model.VisitKey = HelperCommon.NullVal(dy.VisitKey, "");
                        model.TicketKey = HelperCommon.NullVal(dy.TicketKey, "");
                        model.Cate = HelperCommon.NullVal(dy.Cate, 0);
                        model.MemNo = HelperCommon.NullVal(dy.MemNo, 0);
                        model.MemName = HelperCommon.NullVal(dy.MemName, "");
                        // Column names differ here: MemGradeNo and MemGradeName feed GradeNo and
                        // GradeName.
                        model.GradeNo = HelperCommon.NullVal(dy.MemGradeNo, 0);
                        model.GradeName = HelperCommon.NullVal(dy.MemGradeName, "");
                        model.PaymentType = HelperCommon.NullVal(dy.PaymentType, 0);
                        model.TotalAmount = HelperCommon.NullVal(dy.TotalAmount, 0);
                        model.Amount = HelperCommon.NullVal(dy.Amount, 0);
                        model.Status = HelperCommon.NullVal(dy.Status, 0);
                        model.ConfirmDate = HelperCommon.NullVal(dy.ConfirmDate, "");
                        model.ApplNo = HelperCommon.NullVal(dy.ApplNo, "");
                        model.ApplDate = HelperCommon.NullVal(dy.ApplDate, "");
                        model.KioskNo = HelperCommon.NullVal(dy.KioskNo, 0);

                        // Only the first row is used; further rows are ignored.
                        break;
                    }
                }
            }
            catch
            {
                // Rethrowing keeps the original stack, so database errors reach the caller
                // unchanged.
                throw;
            }

            return model;
        }
    }
}
