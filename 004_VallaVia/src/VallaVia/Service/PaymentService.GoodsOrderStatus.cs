/*
 * Reads and updates goods-order records through Dapper. Each method builds its own DbConnection
 * and QueryManager and looks up a named SQL text, skipping the database call when that lookup
 * returns null. One method builds a display title from an order's line items. The others each make
 * a single Execute call keyed by shop number and order id, or by ticket key. Update methods
 * rethrow failures to the caller, while the title lookup swallows them.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class PaymentService
    {
        #region 품목명 조회
        /// <summary>
        /// Builds a title from the first item's name, plus a suffix counting the other items when
        /// there is more than one. The detail output gets every item as name(count), joined by
        /// commas. Example: rows A×2, B×1, C×3 give "A 외 2건" and detail "A(2), B(1), C(3)".
        /// </summary>
        public string GetGoodsOrderTitle(int shopNo, string oid, out string detail)                                                                                                                                                                            
        {
            int orderCount = 0;
            string result = "";
            // detail is assigned before the try so the out parameter is set even when the query
            // throws.
            detail = "";            
            try
            {
                var db = new DbConnection();
                var query = new QueryManager();

                var param = new DynamicParameters();
                param.Add("ShopNo", shopNo);
                param.Add("Oid", oid);

                var sql = query.GetQuery(GoodsSql.SelectGoodsOrderDetail);
                if (sql != null)
                {
                    foreach (dynamic info in db.Query (sql, param))
                    {
                        orderCount += 1;
                        string goodsName = HelperCommon.NullVal(info.GoodsName, "");
                        int goodsCount = HelperCommon.NullVal(info.GoodsCount, 0);
                        // Only the first row supplies the title, so the row order returned by the
                        // query decides which item is named.
                        if (orderCount == 1)
                            result = goodsName;
                        detail += (detail.Length > 0 ? ", " : "") + goodsName + "(" + goodsCount.ToString() + ")";
                    }
                    // The suffix counts items beyond the first: three rows give 2, and a single
                    // row gets no suffix.
                    if (orderCount > 1)
                        result += " 외 " + (orderCount - 1).ToString() + "건";
                }
            }
            catch
            {
            }
            // With no rows, a null SQL lookup or an exception, this returns "". An exception
            // partway through can leave the title without its suffix and detail only partly built.
            return result;
        }

        #endregion

        #region 주문상태 변경
        /// <summary>
        /// Stores orderStatus together with regDate and regAdmin as the modification stamp. If the
        /// SQL lookup returns null, nothing is written and no error is raised.
        /// </summary>
        public void SetGoodsOrderStatus(int shopNo, string oid, int orderStatus, string regDate, string regAdmin)                       
        {
            try
            {
                var db = new DbConnection();
                var query = new QueryManager();

                var param = new DynamicParameters();
                param.Add("ShopNo", shopNo);
                param.Add("Oid", oid);
                param.Add("Status", orderStatus);
                param.Add("ModDate", regDate);
                param.Add("ModAdmin", regAdmin);

                var sql = query.GetQuery(GoodsSql.UpdateGoodsOrderStatus);
                if (sql != null)
                {
                    db.Execute(sql, param);
                }
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region 조리상태 변경
        /// <summary>
        /// Same pattern as the status update, but writes cookState. regDate is passed as ModDate.
        /// </summary>
        public void SetGoodsOrderCookState(int shopNo, string oid, int cookState, string regDate, string regAdmin)                       
        {
            try
            {
                var db = new DbConnection();
                var query = new QueryManager();

                var param = new DynamicParameters();
                param.Add("ShopNo", shopNo);
                param.Add("Oid", oid);
                param.Add("CookState", cookState);
                param.Add("ModDate", regDate);
                param.Add("ModAdmin", regAdmin);

                var sql = query.GetQuery(GoodsSql.UpdateGoodsOrderCookState);
                if (sql != null)
                {
                    db.Execute(sql, param);
                }
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region 결제취소(결제)
        /// <summary>
        /// Takes no status from the caller; it always passes 2 for both Status and CookState, so
        /// both change in the same call.
        /// </summary>
        public void SetGoodsOrderCancel(int shopNo, string oid, string regDate, string regAdmin)
        {
            try
            {
                var db = new DbConnection();
                var query = new QueryManager();

                var param = new DynamicParameters();
                param.Add("ShopNo", shopNo);
                param.Add("Oid", oid);
                param.Add("Status", 2);
                param.Add("CookState", 2);
                param.Add("ModDate", regDate);
                param.Add("ModAdmin", regAdmin);

                var sql = query.GetQuery(GoodsSql.UpdateGoodsOrderCancel);
                if (sql != null)
                {
                    db.Execute(sql, param);
                }
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region 판매권 미배출분 환불
        /// <summary>
        /// Identifies the ticket by shop number and ticket key only; no date or admin is passed,
        /// unlike the order updates above.
        /// </summary>
        public void SetSalesTicketRefund(int shopNo, string ticketKey)
        {
            try
            {
                var db = new DbConnection();
                var query = new QueryManager();

                var param = new DynamicParameters();
                param.Add("ShopNo", shopNo);
                param.Add("TicketKey", ticketKey);

                var sql = query.GetQuery(SalesTicketSql.UpdateSalesTicketRefund);
                if (sql != null)
                {
                    db.Execute(sql, param);
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion

    }
}
