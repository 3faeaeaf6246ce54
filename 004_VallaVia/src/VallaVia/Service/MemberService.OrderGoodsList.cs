/*
 * Reads one customer's goods-order history for a shop, PC and visit key. The shop, PC and visit
 * key, plus the Client and Kiosk order types, are bound as Dapper parameters, and the SQL text for
 * GoodsSql.SelectGoodsOrderList comes from QueryManager. Each returned row is mapped into a
 * ResultClientOrderGoods, with its GoodsList JSON column parsed into the item list. Errors never
 * reach the caller.
 */
using Dapper;
using VallaVia.Common;
using VallaVia.Core.SQL;
using Google.Protobuf.WellKnownTypes;
using MySql.Data.MySqlClient;
using System.Collections.Generic;
using System.IO.Compression;
using Microsoft.Win32;
using Newtonsoft.Json;
using System.Security.Cryptography;

namespace VallaVia.Service
{
    public partial class MemberService
    {
        /// <summary>
        /// 고객 주문정보 리스트 조회.
        /// </summary>
        /// <param name="shopNo">매장번호</param>
        /// <param name="pcNo">PCNO</param>
        /// <param name="visitKey">SHA 256해시</param>
        /// <returns></returns>
        public List<ResultClientOrderGoods> GetClientOrderGoodsHistory(int shopNo, int pcNo,  string visitKey)
        {
            // Created before the try so the success path and the catch return the same list, which
            // stays empty if nothing was read.
            var result = new List<ResultClientOrderGoods>();
            try
            {
                var db = new DbConnection();
                QueryManager querymanager = new QueryManager();
                var parameter = new DynamicParameters();
                parameter.Add("ShopNo", shopNo);
                parameter.Add("PcNo", pcNo);
                parameter.Add("VisitKey", visitKey);
                parameter.Add("Client", GoodsOrderType.Client);
                parameter.Add("Kiosk", GoodsOrderType.Kiosk);
                var query = querymanager.GetQuery(GoodsSql.SelectGoodsOrderList, null, null);
                // When no SQL text is found, the empty list is returned without running a query.
                if (query != null)
                {
                    foreach (dynamic item in db.Query(query, parameter))
                    {
                        // A null or malformed GoodsList value makes JsonConvert throw, so the
                        // catch returns only the rows mapped before it.
                        ResultClientOrderGoods rst = new ResultClientOrderGoods()
                        {
                            OrderDateTime = HelperCommon.NullVal(item.OrderDateTime, ""),
                            OrderAmount = HelperCommon.NullVal(item.OrderAmount, 0),
                            Requirements = HelperCommon.NullVal(item.Requirements, ""),
                            OrderState = HelperCommon.NullVal(item.OrderState, 2),
                            PaymentMethod = HelperCommon.NullVal(item.PaymentMethod, 0),
                            Status = HelperCommon.NullVal(item.Status, 0),
                            GoodsList = JsonConvert.DeserializeObject<List<ResultClientOrderGoodsInfo>>(item.GoodsList)
                        };
                        result.Add(rst);
                    }
                }
                return result;
            }
            catch
            {
                // Swallowing every exception means a database or parsing error looks like an empty
                // or shorter history to the caller.
                return result;
            }
        }
    }
}
