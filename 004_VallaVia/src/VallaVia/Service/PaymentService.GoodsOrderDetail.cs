/*
 * Reads the goods line items of one order for one shop: it looks up a stored SQL text, runs it
 * through Dapper with the shop number and order id, and copies each returned row into a
 * GoodsOrderDetail.
 */
using Dapper;
using Newtonsoft.Json.Linq;
using VallaVia.Core;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System.Collections.Generic;


namespace VallaVia.Service
{
    public partial class PaymentService
    {
        public List<GoodsOrderDetail> GetGoodsOrderDetail(int shopNo, string oid)
        {
            List<GoodsOrderDetail> goodsOrderDetails = new List<GoodsOrderDetail>();

            DbConnection dbConnection = new DbConnection();
            QueryManager query = new QueryManager();

            // The names ShopNo and Oid must match the parameter names used in the SQL text behind
            // GoodsSql.SelectGoodsOrderDetail.
            DynamicParameters parmDic = new DynamicParameters();

            parmDic.Add("ShopNo", shopNo);
            parmDic.Add("Oid", oid);

            string queryString = query.GetQuery(GoodsSql.SelectGoodsOrderDetail);

            // When no SQL text is found, the query is skipped and an empty list is returned.
            if (queryString != null)
            {
                var Info = dbConnection.Query<dynamic>(queryString, parmDic);

                foreach (var item in Info)
                {
                    // Each column goes through HelperCommon.NullVal, with 0 as the fallback for
                    // numbers and "" for the name.
                    GoodsOrderDetail goodsDetail = new GoodsOrderDetail()
                    {
                        OrderIdx = HelperCommon.NullVal(item.OrderIdx, 0),
                        GoodsNo = HelperCommon.NullVal(item.GoodsNo, 0),
                        GoodsName = HelperCommon.NullVal(item.GoodsName, ""),
                        GoodsMoney = HelperCommon.NullVal(item.GoodsMoney, 0),
                        GoodsCount = HelperCommon.NullVal(item.GoodsCount, 0),
                        OptionParentGoodsNo = HelperCommon.NullVal(item.OptionParentGoodsNo, 0),
                        JallaFenEventNo = HelperCommon.NullVal(item.JallaFenEventNo, 0)
                    };

                    goodsOrderDetails.Add(goodsDetail);
                }
            }

            // The list is never null, and it is empty when no rows match.
            return goodsOrderDetails;
        }
    }
}
