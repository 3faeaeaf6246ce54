/*
 * Looks up one gift-voucher order by shop number and order id. It returns the order as a
 * GoodsOrder and passes the payment sequence, payment status, approval number and ticket key back
 * through out parameters. The query text comes from QueryManager and runs through Dapper, and only
 * the first returned row is mapped.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;
using VallaVia.Service;

namespace VallaVia.Service
{
    public partial class PaymentService
    {
        /// <summary>
        /// 상품권 주문 정보 조회
        /// </summary>
        public GoodsOrder GetGoodsOrderInfo(int shopNo, string oid, out int paymentSeqNo, out int paymentStatus, out string applNo, out string ticketKey)
        {
            // An empty GoodsOrder is returned when no row matches, when no query text is found, or
            // when an exception occurs.
            GoodsOrder orderInfo = new GoodsOrder();
            // Out parameters get zero or empty-string defaults first, so every exit path leaves
            // them assigned.
            paymentSeqNo = 0;
            paymentStatus = 0;
            applNo = "";
            ticketKey = "";

            try
            {
                DbConnection db = new DbConnection();
                QueryManager QM = new QueryManager();
                DynamicParameters param = new DynamicParameters();
                // The names ShopNo and Oid must match the placeholders in the SelectGoodsOrderInfo
                // query text.
                param.Add("ShopNo", shopNo);
                param.Add("Oid", oid);

                // If GetQuery yields null, nothing runs and all defaults are returned.
                string query = QM.GetQuery(GoodsSql.SelectGoodsOrderInfo, null);
                if (query != null)
                {
                    var result = db.Query<dynamic>(query, param);
                    foreach (dynamic row in result)
                    {
                        // Each column goes through HelperCommon.NullVal, with 0 or an empty string
                        // as the fallback argument.
                        orderInfo.ShopNo = HelperCommon.NullVal(row.ShopNo, 0);
                        orderInfo.Oid = HelperCommon.NullVal(row.Oid, "");
                        orderInfo.VisitKey = HelperCommon.NullVal(row.VisitKey, "");
                        orderInfo.PcNo = HelperCommon.NullVal(row.PcNo, 0);
                        orderInfo.PcNo2 = HelperCommon.NullVal(row.PcNo2, 0);
                        orderInfo.MemNo = HelperCommon.NullVal(row.MemNo, 0);
                        orderInfo.MemName = HelperCommon.NullVal(row.MemName, "");
                        orderInfo.GradeNo = HelperCommon.NullVal(row.GradeNo, 0);
                        orderInfo.GradeName = HelperCommon.NullVal(row.GradeName, "");
                        orderInfo.Status = HelperCommon.NullVal(row.Status, 0);
                        orderInfo.TotalAmount = HelperCommon.NullVal(row.TotalAmount, 0);
                        orderInfo.PaymentType = HelperCommon.NullVal(row.PaymentType, 0);
                        orderInfo.OrderType = HelperCommon.NullVal(row.OrderType, 0);
                        orderInfo.OrderRequest = HelperCommon.NullVal(row.OrderRequest, "");
                        orderInfo.RegDate = HelperCommon.NullVal(row.RegDate, "");
                        orderInfo.MoneyToPay = HelperCommon.NullVal(row.MoneyToPay, 0);

                        // 페이 정보
                        paymentSeqNo = HelperCommon.NullVal(row.Payment_SeqNo, 0);
                        paymentStatus = HelperCommon.NullVal(row.Payment_Status, 0);
                        applNo = HelperCommon.NullVal(row.ApplNo, "");

                        // 상품권 정보
                        ticketKey = HelperCommon.NullVal(row.TicketKey, "");

                        // Only the first row is read, and any further rows are ignored.
                        break; 
                    }
                }
            }
            catch { }
            // Because the catch block above is empty, an exception partway through mapping leaves
            // the order only partly filled.
            return orderInfo;
        }
    }
}
