/*
 * Looks up one goods order by shop number and order id with Dapper and copies the first returned
 * row onto a GoodsOrder. The SQL text comes from QueryManager for GoodsSql.SelectGoodsOrderInfo2.
 * Each column is passed through HelperCommon.NullVal with a 0 or empty-string second argument.
 */
using Dapper;
using VallaVia.Core.SQL;

namespace VallaVia.Service
{
    /// <summary>
    /// 결제 관련 조회
    /// </summary>
    public partial class PaymentService
    {
        /// <summary>
        /// 주문 정보 조회
        /// </summary>
        /// <param name="shopNo">매장번호</param>
        /// <param name="oid">주문번호</param>
        /// <returns></returns>
        public Model.GoodsOrder GetGoodsOrderInfo(int shopNo, string oid)
        {
            // The method never returns null. When no row comes back, or the query text is null,
            // the caller gets this default-constructed order.
            Model.GoodsOrder rtn = new Model.GoodsOrder();
            try
            {
                DbConnection dbConn = new DbConnection();
                QueryManager qm = new QueryManager();
                DynamicParameters parms = new DynamicParameters();
                // These parameter names must match the placeholders in the SQL text, so renaming
                // one here breaks the binding.
                parms.Add("ShopNo", shopNo);
                parms.Add("Oid", oid);

                string query = qm.GetQuery(GoodsSql.SelectGoodsOrderInfo2, null, null);

                // If GetQuery yields null, the database is not queried and the empty order is
                // returned.
                if (query != null)
                {
                    foreach (dynamic info in dbConn.Query<dynamic>(query, parms))
                    {
                        rtn.ShopNo = HelperCommon.NullVal(info.ShopNo, 0);
                        rtn.Oid = HelperCommon.NullVal(info.Oid, "");
                        rtn.VisitKey = HelperCommon.NullVal(info.VisitKey, "");
                        rtn.PcNo = HelperCommon.NullVal(info.PcNo, 0);
                        rtn.PcNo2 = HelperCommon.NullVal(info.PcNo2, 0);
                        rtn.MemNo = HelperCommon.NullVal(info.MemNo, 0);
                        rtn.MemName = HelperCommon.NullVal(info.MemName, "");
                        rtn.GradeNo = HelperCommon.NullVal(info.GradeNo, 0);
                        rtn.GradeName = HelperCommon.NullVal(info.GradeName, "");
                        rtn.Status = HelperCommon.NullVal(info.Status, 0);
                        rtn.TotalAmount = HelperCommon.NullVal(info.TotalAmount, 0);
                        rtn.PaymentType = HelperCommon.NullVal(info.PaymentType, 0);
                        rtn.OrderType = HelperCommon.NullVal(info.OrderType, 0);
                        rtn.OrderRequest = HelperCommon.NullVal(info.OrderRequest, "");
                        rtn.RegDate = HelperCommon.NullVal(info.RegDate, "");
                        rtn.KioskNo = HelperCommon.NullVal(info.KioskNo, 0);

                        // Only the first row is mapped, and the break means any further rows are
                        // never read.
                        break;
                    }
                }
            }
            catch
            {
                // A bare throw rethrows with the original stack trace, so database errors reach
                // the caller unchanged.
                throw;
            }
            return rtn;
        }
    }
}
