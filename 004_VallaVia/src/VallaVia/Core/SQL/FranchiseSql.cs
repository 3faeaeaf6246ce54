/*
 * Holds one parameterized MySQL query, exposed as a static string property, that ranks a shop's
 * goods by units sold within a date range; callers bind @ShopNo, @StartDate and @EndDate.
 */
namespace VallaVia.Core.SQL
{
    /// <summary>
    /// 프랜차이즈 관련 SQL 쿼리를 관리하는 정적 클래스입니다.
    /// </summary>
    public static class FranchiseSql
    {
        /// <summary>
        /// 프랜차이즈 상품 순위를 조회하는 SQL 쿼리
        /// @ShopNo: 매장 번호
        /// @StartDate: 시작일시
        /// @EndDate: 종료일시
        /// </summary>
        public static string SelectFcGoodsRank { get {
            // Both subqueries apply the same filters (inclusive date range, SetParentGoodsNo = 0,
            // categories 2, 3, 4, 5 and 7), so each item's count and the single cross-joined total
            // cover the same rows. SaleRate is the item's share in percent, e.g. 30 of 120 units
            // gives 25.00. Equal counts are ranked by goods name, and items with a zero count are
            // dropped.
            return @"
				SELECT 
					G.GoodsNo, 
					G.GoodsName,
					X.SaleMoney, 
					X.SaleCount,
					ROUND(X.SaleCount / T.TotalSaleCount * 100, 2) AS SaleRate, 
					ROW_NUMBER() OVER(ORDER BY X.SaleCount DESC, G.GoodsName) AS GoodsRank
				FROM bralador_goods G
					INNER JOIN (
						SELECT ShopNo, GoodsNo, IFNULL(SUM(Amount), 0) AS SaleMoney, IFNULL(SUM(GoodsCount), 0) AS SaleCount
						FROM bralador_goods_log 
						WHERE ShopNo = @ShopNo
							AND RegDate BETWEEN @StartDate AND @EndDate
							AND SetParentGoodsNo = 0
							AND (Cate = 2 OR Cate = 3 OR Cate = 4 OR Cate = 5 OR Cate = 7)
						GROUP BY ShopNo, GoodsNo
					) X ON G.ShopNo = X.ShopNo AND G.GoodsNo = X.GoodsNo
					CROSS JOIN (
						SELECT IFNULL(SUM(GoodsCount), 0) AS TotalSaleCount
						FROM bralador_goods_log 
						WHERE ShopNo = @ShopNo
							AND RegDate BETWEEN @StartDate AND @EndDate
							AND SetParentGoodsNo = 0
							AND (Cate = 2 OR Cate = 3 OR Cate = 4 OR Cate = 5 OR Cate = 7)
					) T
				WHERE G.ShopNo = @ShopNo
					AND X.SaleCount != 0
			"; } }
    }

}
