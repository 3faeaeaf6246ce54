/*
 * Looks up one goods record by shop and goods number and maps its columns onto a Goods object,
 * returning defaults when there is no query text or no row.
 */
using Dapper;
using MySql.Data.MySqlClient;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    /// <summary>
    /// PaymentService.cs
    /// 결제 구조로 보낼 dto 데이터 조합
    /// </summary>
    public partial class PaymentService
    {
        /// <summary>
        /// 바코드에 있는 상품 정보
        /// </summary>
        public Goods GetGoodsInfo(int shopNo, int goodsNo)
        {
            // Created before the query so callers get a default Goods rather than null when
            // nothing matches.
            Goods goods = new Goods();
            try
            {
                DbConnection connection = new DbConnection();
                QueryManager queryManager = new QueryManager();
                DynamicParameters parameters = new DynamicParameters();
                // These names must match the placeholders in the SQL named by
                // GoodsSql.SelectGoodsInfo.
                parameters.Add("ShopNo", shopNo);
                parameters.Add("GoodsNo", goodsNo);
                var query = queryManager.GetQuery(GoodsSql.SelectGoodsInfo, null, null);
                // Without query text the database is skipped and the default Goods is returned.
                if (query != null)
                {
                    var result = connection.Query<dynamic>(query, parameters);
                    foreach (var row in result)
                    {
                        // Each column passes through NullVal with a fallback of 0 or an empty
                        // string before its cast.
                        goods.GoodsNo = (int)HelperCommon.NullVal(row.GoodsNo, 0);
                        goods.GoodsName = (string)HelperCommon.NullVal(row.GoodsName, "");
                        goods.CategoryNo = (int)HelperCommon.NullVal(row.CategoryNo, 0);
                        goods.CategoryName = (string)HelperCommon.NullVal(row.CategoryName, "");
                        goods.GoodsType = (int)HelperCommon.NullVal(row.GoodsType, 0);
                        goods.GoodsMoney = (int)HelperCommon.NullVal(row.GoodsMoney, 0);
                        goods.DiscountMoney = (int)HelperCommon.NullVal(row.DiscountMoney, 0);
                        goods.IsOption = (int)HelperCommon.NullVal(row.IsOption, 0);
                        goods.IsSoldOut = (int)HelperCommon.NullVal(row.IsSoldOut, 0);
                        goods.TicketNo = (int)HelperCommon.NullVal(row.TicketNo, 0);
                        // Only the first row is mapped; further rows are ignored.
                        break;
                    }
                }                
            }
            catch
            {
                // Rethrown unchanged, keeping the stack trace, so the caller handles database
                // errors.
                throw;
            }
            return goods;
        }
    }
}
