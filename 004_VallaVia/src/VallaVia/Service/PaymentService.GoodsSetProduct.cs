/*
 * Loads the component items of a set product for one shop and goods number: a named SQL text comes
 * from QueryManager, runs through Dapper on a new DbConnection, and each dynamic row becomes a
 * Goods object.
 */
using Dapper;
using VallaVia.Core;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System.Collections.Generic;

namespace VallaVia.Service
{
    /// <summary>  
    /// 설명: 결제 관련 비즈니스 로직을 처리하는 서비스 클래스  
    /// </summary>  
    public partial class PaymentService
    {
        /// <summary>
        /// 세트 상품 구성 목록 조회
        /// </summary>
        /// <param name="shopNo"></param> 상점번호
        /// <param name="goodsNo"></param> 상품번호
        /// <returns></returns>
        public List<Goods> GetGoodsSetProductList(int shopNo, int goodsNo)
        {
            List<Goods> goodsList = new List<Goods>();

            DbConnection db = new DbConnection();

            QueryManager managerQuery = new QueryManager();

            DynamicParameters param = new DynamicParameters();

            // Dapper binds these by name, so ShopNo and GoodsNo must match the placeholders in the
            // query text.
            param.Add("ShopNo", shopNo);
            param.Add("GoodsNo", goodsNo);

            string sql = managerQuery.GetQuery(GoodsSql.SelectGoodsSetProductList);

            // If no query text is found, the database is not called and the caller gets the empty
            // list, never null.
            if (sql != null)
            {
                var result = db.Query<dynamic>(sql, param);

                foreach (var item in result)
                {
                    // Columns are read by name from the dynamic row, each through
                    // HelperCommon.NullVal with 0 or an empty string as fallback.
                    Goods goods = new Goods
                    {
                        GoodsNo      = HelperCommon.NullVal(item.GoodsNo, 0),
                        GoodsName    = HelperCommon.NullVal(item.GoodsName, string.Empty),
                        CategoryNo   = HelperCommon.NullVal(item.CategoryNo, 0),
                        CategoryName = HelperCommon.NullVal(item.CategoryName, string.Empty),
                        GoodsType    = HelperCommon.NullVal(item.GoodsType, 0),
                        GoodsMoney   = HelperCommon.NullVal(item.GoodsMoney, 0),
                        GoodsCount   = HelperCommon.NullVal(item.GoodsCount, 0)
                    };

                    goodsList.Add(goods);
                }
            }

            return goodsList;
        }
    }
}
