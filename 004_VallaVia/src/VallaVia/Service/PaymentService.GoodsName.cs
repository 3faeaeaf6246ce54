/*
 * Fetches a goods name by shop and goods number through a Dapper query built from stored SQL text,
 * taking only the first matching row.
 */
using Dapper;
using VallaVia.Core.SQL;

namespace VallaVia.Service
{
    public partial class PaymentService
    {
        public string GetGoodsName(int shopNo, int goodsNo)
        {
            // Stays empty when the query text is missing, no row matches, or any exception is
            // thrown, so callers get an empty string rather than null.
            var goodsName = "";

            try
            {
                DbConnection db = new DbConnection();
                QueryManager manager = new QueryManager();

                // 파라미터 설정
                DynamicParameters queryParameters = new DynamicParameters();
                queryParameters.Add("ShopNo", shopNo);
                queryParameters.Add("GoodsNo", goodsNo);

                // SQL 쿼리 실행
                var goodsQuery = manager.GetQuery(GoodsSql.SelectGoodsInfo);
                if (goodsQuery != null)
                {
                    var result = db.Query<dynamic>(goodsQuery, queryParameters);

                    foreach (var row in result)
                    {
                        // Passes GoodsName through NullVal with an empty fallback before stopping
                        // at the first row.
                        goodsName = HelperCommon.NullVal(row.GoodsName, "");
                        break; // 첫 번째 결과만 사용
                    }
                }
            }
            catch
            {
            }

            // 결과 리턴
            return goodsName;
        }
    }
}
