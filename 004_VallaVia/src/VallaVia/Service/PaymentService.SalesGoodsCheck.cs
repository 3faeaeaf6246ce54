/*
 * Decides whether a goods item can be ordered as a gift by running one of three SQL queries,
 * chosen by the counter flag and the option parent number. It copies the first returned row into a
 * Goods object. It returns true only when that query yields at least one row.
 */
using Dapper;
using VallaVia.Core;
using VallaVia.Core.SQL;
using VallaVia.Model;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Google.Protobuf.WellKnownTypes;

namespace VallaVia.Service
{
    public partial class PaymentService
    {
        /// <summary>
        /// 선물 주문가능여부 체크
        /// </summary>
        public bool GetSalesGoodsCheck(int shopNo, int goodsNo, int saleCount, int optionParentGoodsNo, bool isCounter, out Goods goodsInfo)
        {
            // Result stays false unless a row comes back, and goodsInfo is assigned up front so
            // callers still get an empty Goods when nothing matches.
            bool result = false;
            goodsInfo = new Goods();

            DbConnection DbConnector = new DbConnection();
            QueryManager QM = new QueryManager();

            // 상품정보 조회
            string queryName;

            // All three queries get the same three parameters; optionParentGoodsNo is never passed
            // and only picks the query.
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("ShopNo", shopNo);
            parameters.Add("GoodsNo", goodsNo);
            parameters.Add("SaleCount", saleCount);

            // The counter flag wins over the option check: with isCounter false,
            // optionParentGoodsNo 0 picks the main product query, while 15 picks the option query.
            if (isCounter)
            {
                queryName = QM.GetQuery(GoodsSql.SelectCounterSalesGoodsCheck, null, null);
            }
            else
            {
                // 본상품
                if (optionParentGoodsNo == 0)
                {
                    queryName = QM.GetQuery(GoodsSql.SelectSalesGoodsCheck, null, null);
                }
                // 옵션상품
                else
                {
                    queryName = QM.GetQuery(GoodsSql.SelectSalesGoodsOptionProductCheck, null, null);
                }
            }

            // If GetQuery returns null, no query runs and the method returns false.
            if (queryName is null == false)
            {
                var list = DbConnector.Query<dynamic>(queryName, parameters);

                foreach (var i in list)
                {
                    // Any returned row counts as orderable; IsSoldOut is only copied, not tested
                    // here.
                    result = true;

                    ///상품번호
                    goodsInfo.GoodsNo = HelperCommon.NullVal(i.GoodsNo, 0);
                    ///상품명
                    goodsInfo.GoodsName = HelperCommon.NullVal(i.GoodsName, "");
                    ///카테고리번호
                    goodsInfo.CategoryNo = HelperCommon.NullVal(i.CategoryNo, 0);
                    ///카테고리명
                    goodsInfo.CategoryName = HelperCommon.NullVal(i.CategoryName, "");
                    ///상품타입(본상품)
                    goodsInfo.GoodsType = HelperCommon.NullVal(i.GoodsType, 0);
                    ///판매가
                    goodsInfo.GoodsMoney = HelperCommon.NullVal(i.GoodsMoney, 0);
                    ///할인금액
                    goodsInfo.DiscountMoney = HelperCommon.NullVal(i.DiscountMoney, 0);
                    ///옵션여부
                    goodsInfo.IsOption = HelperCommon.NullVal(i.IsOption, 0);
                    ///품절여부
                    goodsInfo.IsSoldOut = HelperCommon.NullVal(i.IsSoldOut, 0);

                    // Only the first row is used; later rows are ignored.
                    break;
                }
            }

            return result;
        }
    }
}
