/*
 * Builds a customer's goods order history for a shop. It binds one set of Dapper parameters,
 * chooses a member or guest query by grade number, runs it, and maps each dynamic row into a
 * ResultGoodsOrderList. The guest query gets a registration-date range only when the search type
 * is 1.
 */
using System.Collections.Generic;
using System.Security.Policy;
using System.Dynamic;
using Newtonsoft.Json;
using VallaVia.Core.SQL;

namespace VallaVia.Service
{
    public partial class MainService
    {
        /// <summary>
        /// Desc:예약내역 불러오기
        /// </summary>
        /// <param name="shopNo">사업장번호</param>
        /// <param name="visitKey">고객별 접근키 </param>
        /// <param name="memNo">멤버(회원)번호</param>
        /// <param name="gradeNo">회원구분</param>
        /// <param name="startDate">예약시작날짜</param>
        /// <param name="endDate">예약종료날짜</param>
        /// <param name="searchType">검색기준</param>
        /// <returns>List<ResultGoodsOrderList></returns>
        public List<ResultGoodsOrderList> GetGoodsOrderList(int shopNo, string visitKey, int memNo, int gradeNo, string startDate, string endDate, int searchType)
        {
            List<ResultGoodsOrderList> order = new List<ResultGoodsOrderList>();
            DbConnection dbCon = new DbConnection();
            QueryManager queryManager = new QueryManager();

            //쿼리 및 쿼리 PARMETER 정리
            string sql;
            // Every parameter is added before the branch, so either query can reference any of
            // them; GuestGradeNo is fixed at 1 rather than taken from gradeNo.
            Dapper.DynamicParameters parmeters = new Dapper.DynamicParameters();
            parmeters.Add("ShopNo", shopNo);
            parmeters.Add("VisitKey", visitKey);
            parmeters.Add("MemNo", memNo);
            parmeters.Add("GuestGradeNo", 1);
            parmeters.Add("StartDate", startDate);
            parmeters.Add("EndDate", endDate);
            parmeters.Add("Cate_PrePay", "2");
            parmeters.Add("Cate_FixPay", "7");
            parmeters.Add("Cate_Refund", "5");
            parmeters.Add("BeforeSale", 0);
            parmeters.Add("SaleComplete", 1);
            parmeters.Add("Stanby", 3);

            // Any grade above 1 uses the member query with no extra conditions. For example,
            // gradeNo 2 selects the member query, while 1, 0 or a negative value falls to the
            // guest query.
            if (gradeNo > 1)
            {
                sql = queryManager.GetQuery(GoodsSql.SelectMemberGoodsLog, null, null);
            }
            else
            {
                List<string> whereConditions = new List<string>();

                // 검색기준이 예약일 경우 + 전체기간일 경우는 검색기간 없음.
                if (searchType == 1)
                {
                    // The dates are bound through @StartDate and @EndDate rather than
                    // concatenated, and BETWEEN includes both ends. For any other searchType the
                    // condition list stays empty, so no period filter is applied.
                    whereConditions.Add(" O.RegDate BETWEEN @StartDate AND @EndDate ");
                }

                sql = queryManager.GetQuery(GoodsSql.SelectGuestGoodsLog, whereConditions, null);
            }

            // A null query skips the database call, so the caller gets an empty list.
            if (sql != null)
            {
                foreach (dynamic item in dbCon.Query<dynamic>(sql, parmeters))
                {
                    // Columns are read by name from the dynamic row, with a fallback per column.
                    // State is 1 only when OrderStatus equals 1, so OrderStatus 3 gives 0.
                    // IsOption is true for any nonzero OptionParentGoodsNo.
                    ResultGoodsOrderList resultOrders = new ResultGoodsOrderList
                    {
                        // 주문번호
                        Oid = HelperCommon.NullVal(item.Oid, ""),

                        // 주문일련번호
                        OrderIdx = HelperCommon.NullVal(item.OrderIdx, 0),

                        // 상품번호
                        GoodsNo = HelperCommon.NullVal(item.GoodsNo, 0),

                        // 상품명
                        GoodsName = HelperCommon.NullVal(item.GoodsName, ""),

                        // 단품 금액
                        GoodsMoney = HelperCommon.NullVal(item.GoodsMoney, 0),

                        // 수량
                        GoodsCount = HelperCommon.NullVal(item.GoodsCount, 0),

                        // 상태(1:완납,0:미납)
                        State = HelperCommon.NullVal(item.OrderStatus, 0) == 1 ? 1 : 0,

                        // 옵션 여부
                        IsOption = HelperCommon.NullVal(item.OptionParentGoodsNo, 0) == 0 ? false : true,

                        // 예약일자
                        RegDate = HelperCommon.NullVal(item.RegDate, "")
                    };
                    order.Add(resultOrders);
                }
            }
            // The list is returned even when no rows matched, so it is never null.
            return order;
        }
    }
}
