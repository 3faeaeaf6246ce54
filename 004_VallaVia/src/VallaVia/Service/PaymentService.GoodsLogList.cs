/*
 * Loads goods log rows for a shop's order and turns each row into a GoodsLog. The method binds its
 * four arguments as Dapper parameters and adds an OrderIdx condition only when a set parent goods
 * number is given. It then asks QueryManager to build the SQL from
 * ReportLogSql.SelectGoodsLogOidList and runs it, mapping columns through HelperCommon.NullVal
 * with fallback values. Every exception is swallowed, so callers always get a list, which may be
 * empty or partial.
 */
using System.Collections.Generic;

using Dapper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using VallaVia.Core.SQL;

using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class PaymentService
    {
        public List<GoodsLog> GetGoodsLogList(int shopNo, string oid, int setParentGoodsNo, int orderIdx)
        {
            // The list is created before the try block and never reassigned, so the method cannot
            // return null.
            List<GoodsLog> list = new List<GoodsLog>();

            try
            {
                DbConnection db = new DbConnection();
                QueryManager qm = new QueryManager();

                // All four values are bound whether or not the built query refers to them.
                DynamicParameters parms = new DynamicParameters();
                parms.Add("ShopNo", shopNo);
                parms.Add("Oid", oid);
                parms.Add("SetParentGoodsNo", setParentGoodsNo);
                parms.Add("OrderIdx", orderIdx);

                List<string> whereQuery = new List<string>();

                // Example: setParentGoodsNo = 0 (or negative) adds no filter, while 5 restricts
                // rows to the given orderIdx.
                if (setParentGoodsNo > 0)
                {
                    whereQuery.Add(" OrderIdx = @OrderIdx ");
                }

                string sql = qm.GetQuery(ReportLogSql.SelectGoodsLogOidList, whereQuery, null);
                // A null query skips the database call and yields an empty list.
                if (sql != null)
                {
                    IEnumerable<dynamic> dataSet = db.Query<dynamic>(sql, parms);

                    foreach (var row in dataSet)
                    {
                        // GoodsType falls back to 1, while other numeric fields fall back to 0 and
                        // text fields to an empty string.
                        GoodsLog item = new GoodsLog()
                        {
                            PcNo = HelperCommon.NullVal(row.PcNo, 0),
                            GoodsNo = HelperCommon.NullVal(row.GoodsNo, 0),
                            GoodsName = HelperCommon.NullVal(row.GoodsName, ""),
                            GoodsType = HelperCommon.NullVal(row.GoodsType, 1),
                            CategoryName = HelperCommon.NullVal(row.CategoryName, ""),

                            OrderType = HelperCommon.NullVal(row.OrderType, 0),
                            GoodsMoney = HelperCommon.NullVal(row.GoodsMoney, 0),
                            GoodsCount = HelperCommon.NullVal(row.GoodsCount, 0),
                            TotalAmount = HelperCommon.NullVal(row.TotalAmount, 0),
                            Amount = HelperCommon.NullVal(row.Amount, 0),
                            Cash = HelperCommon.NullVal(row.Cash, 0),
                            DiscountMoney = HelperCommon.NullVal(row.DiscountMoney, 0),
                            TicketPayMoney = HelperCommon.NullVal(row.TicketPayMoney, 0),
                            TicketPayTime = HelperCommon.NullVal(row.TicketPayTime, 0),
                            OrderIdx = HelperCommon.NullVal(row.OrderIdx, 0),

                            OptionParentGoodsNo = HelperCommon.NullVal(row.OptionParentGoodsNo, 0),

                            JallaFenEventNo = HelperCommon.NullVal(row.JallaFenEventNo, 0),
                            PaymentInfo = HelperCommon.NullVal(row.PaymentInfo, "")
                        };

                        list.Add(item);
                    }
                }
            }
            catch { }

            // If a row fails while being mapped, the rows mapped before it are still returned.
            return list;
        }
    }
}
