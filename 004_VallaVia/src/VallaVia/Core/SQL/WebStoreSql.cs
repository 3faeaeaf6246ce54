/*
 * Holds MySQL query texts for one shop's sales, usage, member and handover reports, each exposed
 * as a static read-only property that returns a verbatim literal. Every query is scoped by
 * @ShopNo, and most also by an @StartDate/@EndDate window. These are named parameters the caller
 * binds when executing. Several texts contain {0} slots, and one also has {1}; these are
 * composite-format placeholders the caller must fill with extra SQL before running. The class
 * keeps no state and needs no call order. Figures from different properties agree only while the
 * category-code lists in their filters match.
 */
using System.Data.SqlTypes;

namespace VallaVia.Core.SQL
{
    /// <summary>
    /// mysql관련 쿼리 모음
    /// </summary>
    public static class WebStoreSql
    {
        /// <summary>
        /// 좌석 사용수 구하기
        /// </summary>
        public static string SelectPcUseCount
        {
            get
            {
                // The inner query collapses the detail rows to one row per PcNo, and the outer
                // COUNT counts those groups, so a shop with ten detail rows spread over four PCs
                // yields 4. Rows with a NULL PcNo form one extra group and add 1.
                return @"
				SELECT COUNT(0) AS CNT
				FROM
				(
					SELECT PcNo
					FROM bralador_pc_info_detail 
					WHERE ShopNo = @ShopNo
					GROUP BY PcNo
				) X	
			";
            }
        }

        /// <summary>
        /// 선불/후불 구하기
        /// </summary>
        public static string SelectPayTypeCount
        {
            get
            {
                // sValue is compared as text: '1' and '8' add to PrePayCount, '7' adds to
                // LastPayCount, and any other value adds to neither. IFNULL turns the NULL that
                // SUM gives over zero rows into 0, so a shop without PayType rows still returns
                // one row of zeros.
                return @"
				SELECT 
					IFNULL(SUM(CASE WHEN sValue IN ('1', '8') THEN 1 ELSE 0 END), 0) AS PrePayCount
					, IFNULL(SUM(CASE WHEN sValue IN ('7') THEN 1 ELSE 0 END), 0) AS LastPayCount
				FROM bralador_pc_info_detail 
				WHERE ShopNo = @ShopNo AND sKey = 'PayType'
			";
            }
        }

        /// <summary>
        /// 매출 현황
        /// </summary>
        public static string SelectSalesStatus
        {
            // TotalMoney sums Amount over every admitted code, including 10308, which none of the
            // grouped columns covers. TotalMoney can therefore exceed PcMoney + GoodsMoney +
            // ChargeMoney + CashInOutMoney: with 5000 under PcMoney codes and 1000 under 10308,
            // PcMoney is 5000 but TotalMoney is 6000. BETWEEN is inclusive at both ends of the
            // RegDate window.
            get
            {
                // UseStartCnt counts only rows whose StartTime also falls inside the window, while
                // UseCalcCnt counts every matching row. A session that started before @StartDate
                // but was logged inside the window adds 1 to UseCalcCnt and 0 to UseStartCnt.
                // UseTime sums PayType 1 rows, and FreeUseTime sums PayType 7 or 8 rows.
                return @"
				SELECT 
					IFNULL(SUM(CASE WHEN Cate IN (10101, 10102, 10104) THEN Amount ELSE 0 END ), 0) AS PcMoney
					, IFNULL(SUM(CASE WHEN Cate IN (10301, 10302, 10304) THEN Amount ELSE 0 END ), 0) AS GoodsMoney
					, IFNULL(SUM(CASE WHEN Cate = 10405 THEN Amount ELSE 0 END ), 0) AS ChargeMoney
					, IFNULL(SUM(CASE WHEN Cate IN (10505, 10506) THEN Amount ELSE 0 END ), 0) AS CashInOutMoney
					, IFNULL(SUM(Amount), 0) TotalMoney  

					, IFNULL(SUM(CASE WHEN Cate = 10101 THEN Amount ELSE 0 END ), 0) AS PcMoney01
					, IFNULL(SUM(CASE WHEN Cate = 10301 THEN Amount ELSE 0 END ), 0) AS GoodsMoney01
					, IFNULL(SUM(CASE WHEN Cate = 10104 THEN Amount ELSE 0 END ), 0) AS RefundPcMoney
					, IFNULL(SUM(CASE WHEN Cate = 10304 THEN Amount ELSE 0 END ), 0) AS RefundGoodsMoney
					, IFNULL(SUM(CASE WHEN Cate IN (10101, 10102, 10104) THEN DiscountMoney ELSE 0 END ), 0) AS PcDiscountMoney
					, IFNULL(SUM(CASE WHEN Cate IN (10301, 10302, 10304) THEN DiscountMoney ELSE 0 END ), 0) AS GoodsDiscountMoney

					, IFNULL(SUM(CASE WHEN Cate IN (10101, 10102) AND StartTime Between @StartDate And @EndDate THEN 1 ELSE 0 END), 0) UseStartCnt
					, IFNULL(SUM(CASE WHEN Cate IN (10101, 10102) THEN 1 ELSE 0 END), 0) UseCalcCnt

					, IFNULL(SUM(DischargeMoney), 0) DischargeMoney
					, IFNULL(SUM(CASE WHEN Cate = 10505 THEN Amount ELSE 0 END ), 0) AS CashInMoney
					, IFNULL(SUM(CASE WHEN Cate = 10506 THEN Amount ELSE 0 END ), 0) AS CashOutMoney

					, IFNULL(SUM(CASE WHEN PayType = 1 THEN UseTime ELSE 0 END), 0) UseTime
					, IFNULL(SUM(CASE WHEN PayType IN (7, 8) THEN UseTime ELSE 0 END), 0) FreeUseTime
					, IFNULL(SUM(PauseTime), 0) PauseTime
					, IFNULL(SUM(ServiceTime), 0) ServiceTime
				FROM bralador_report_log
				WHERE ShopNo = @ShopNo
					AND RegDate BETWEEN @StartDate AND @EndDate
					AND Cate IN (10101, 10102, 10104, 10301, 10302, 10304, 10308, 10505, 10506, 10405)
			";
            }
        }

        public static string SelectCurrentSalesStatus
        {
            get
            {
                // Cate < '10505' drops 10505 and 10506 from TotalMoney and Cash; for these
                // equal-length codes the result is the same whether the comparison is numeric or
                // textual. Each payment column takes the text after the last occurrence of its
                // key, cuts it at the first comma, trims it and casts it to an integer. For a
                // value such as '1:5000, 2:3000', '1:' yields 5000 and '2:' yields 3000. A NULL
                // PaymentInfo yields NULL, which SUM skips. Unlike TotalMoney, the payment columns
                // are not limited by Cate < '10505'.
                return @"
				SELECT
					IFNULL(SUM(CASE WHEN Cate < '10505' THEN Amount ELSE 0 END), 0) AS TotalMoney  
					, IFNULL(SUM(CASE WHEN Cate < '10505' THEN Cash ELSE 0 END), 0) AS Cash 
					, IFNULL(SUM(CAST(TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(PaymentInfo, '1:', -1), ',', 1)) AS SIGNED)), 0) AS Card
					, IFNULL(SUM(CAST(TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(PaymentInfo, '2:', -1), ',', 1)) AS SIGNED)), 0) AS FixPay
					, IFNULL(SUM(CAST(TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(PaymentInfo, '3:', -1), ',', 1)) AS SIGNED)), 0) AS AlvafenOrder
					, IFNULL(SUM(CAST(TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(PaymentInfo, '4:', -1), ',', 1)) AS SIGNED)), 0) AS AlvafenPay
					, IFNULL(SUM(CAST(TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(PaymentInfo, '5:', -1), ',', 1)) AS SIGNED)), 0) AS RenlarenPay
					, IFNULL(SUM(CAST(TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(PaymentInfo, '6:', -1), ',', 1)) AS SIGNED)), 0) AS KakaoPay

					, IFNULL(SUM(CASE WHEN Cate IN (10101, 10102, 10104) AND (KioskNo IS NULL OR KioskNo = 0) THEN Cash ELSE 0 END ), 0) AS PcCash
					, IFNULL(SUM(CASE WHEN Cate IN (10301, 10302, 10304) AND (KioskNo IS NULL OR KioskNo = 0) THEN Cash ELSE 0 END ), 0) AS GoodsCash
					, IFNULL(SUM(CASE WHEN Cate IN (10405, 10505, 10506) THEN Cash ELSE 0 END ), 0) AS Etc

					, IFNULL(SUM(CASE WHEN Cate = 10405  AND (KioskNo IS NULL OR KioskNo = 0) THEN Amount ELSE 0 END ), 0) AS ChargeMoney	
					, IFNULL(SUM(CASE WHEN Cate IN (10505, 10506) AND (KioskNo IS NULL OR KioskNo = 0) THEN Amount ELSE 0 END ), 0) AS CashInOut	
				FROM bralador_report_log
				WHERE ShopNo = @ShopNo
					AND Cate IN (10101, 10102, 10104, 10301, 10302, 10304, 10308, 10505, 10506, 10405)
					AND EndTime > @StartDate
					AND EndTime <= @EndDate
					{0}
            ";
            }
        }

        /// <summary>
        /// 입금액
        /// </summary>
        public static string SelectBankMoney
        {
            get
            {
                // Uses the same half-open EndTime window as SelectCurrentSalesStatus, but without
                // 10308 and with no {0} slot. Only rows whose KioskNo is NULL or 0 are summed.
                return @"
                SELECT IFNULL(SUM(Cash), 0) AS BankMoney
				FROM bralador_report_log
				WHERE ShopNo = @ShopNo
					AND Cate IN (10101, 10102, 10104, 10301, 10302, 10304, 10505, 10506, 10405)
					AND EndTime > @StartDate
					AND EndTime <= @EndDate
					AND (KioskNo IS NULL OR KioskNo = 0)
            ";
            }
        }

        /// <summary>
        /// Sums Amount over an inclusive RegDate window, with no kiosk condition. With the same
        /// parameters and {0} text, this total minus SelectCounterSaleMoney equals the Amount of
        /// rows whose KioskNo is non-zero.
        /// </summary>
        public static string SelectTotalSaleMoney
        {
            get
            {
                return @"
                SELECT IFNULL(SUM(Amount), 0) AS TotalMoney
				FROM bralador_report_log
				WHERE ShopNo = @ShopNo
					AND RegDate Between @StartDate AND @EndDate
					AND Cate IN (10101, 10102, 10104, 10301, 10302, 10304, 10405)
					{0}
            ";
            }
        }

        /// <summary>
        /// Same filter as SelectTotalSaleMoney, plus the KioskNo NULL-or-0 test that keeps only
        /// rows without a kiosk number.
        /// </summary>
        public static string SelectCounterSaleMoney
        {
            get
            {
                return @"
                SELECT IFNULL(SUM(Amount), 0) AS TotalMoney
				FROM bralador_report_log
				WHERE ShopNo = @ShopNo
					AND RegDate Between @StartDate AND @EndDate
					AND Cate IN (10101, 10102, 10104, 10301, 10302, 10304, 10405)
					AND (KioskNo IS NULL OR KioskNo = 0)
					{0}
            ";
            }
        }

        public static string SelectKioskSaleMoney
        {
            get
            {
                // The correlated subquery runs once per non-deleted kiosk of the shop. IFNULL
                // inside it makes a kiosk with no matching log rows appear with 0 instead of
                // dropping out. The {0} slot sits inside the subquery, so text placed there
                // filters log rows and can refer to them through alias R. Rows come back in
                // KioskNo order.
                return @"
				SELECT KioskName, 
					(
						SELECT IFNULL(SUM(Amount), 0) AS KioskTotalMoney
						FROM bralador_report_log R
						WHERE R.ShopNo = K.ShopNo
							AND R.KioskNo = K.KioskNo
							AND R.RegDate BETWEEN @StartDate AND @EndDate
							AND R.Cate IN (10101, 10102, 10104, 10301, 10302, 10304, 10405)
							{0}
					) AS KioskTotalMoney				
				FROM bralador_kiosk_info K
				WHERE K.ShopNo = @ShopNo AND K.IsDelete = 0 
				ORDER BY K.KioskNo
            ";
            }
        }

        /// <summary>
        /// 인수인계내역
        /// </summary>
        public static string SelectHandoverList
        {
            get
            {
                // The returned PcMoney and GoodsMoney add each stored amount to its refund column,
                // and KioskBankMoney adds the three KioskOutMoney columns. Under SQL arithmetic, a
                // NULL in any of the added columns makes that sum NULL. Dates are returned as
                // formatted text, not date values. Rows come newest first by SeqNo, and the {0}
                // slot extends the WHERE clause.
                return @"
				SELECT HandoverNo, FromAdmin, ToAdmin
					, DATE_FORMAT(StartDate, '%Y-%m-%d %H:%i:%S') AS StartDate
					, DATE_FORMAT(RegDate, '%Y-%m-%d %H:%i:%S') AS RegDate
					, InsuMoney, (PcMoney + RefundPcMoney) PcMoney, (GoodsMoney + RefundGoodsMoney) GoodsMoney, ChargeMoney
					, CashInMoney, CashOutMoney, DisChargeMoney
					, BankMoney, OutMoney, NextMoney, LossMoney, Memo
					, (KioskOutMoney + KioskOutMoney2 + KioskOutMoney3) AS KioskBankMoney
					, KioskSaleMoney, KioskContentsMoney, KioskCashInOutMoney, KioskLossMoney 
				FROM bralador_admin_handover_log
				WHERE ShopNo = @ShopNo 
					{0}
				ORDER BY SeqNo DESC
            ";
            }
        }

        /// <summary>
        /// 10308 rows are admitted, so they add to TotalMoney, Cash and the payment-method sums,
        /// but they belong to none of the Pc, Goods or Etc groups. Payment columns are parsed from
        /// PaymentInfo in the same way as in SelectCurrentSalesStatus.
        /// </summary>
        public static string SelectItemPaymentSales
        {
            get
            {
                return @"
				SELECT
					IFNULL(SUM(Amount), 0) AS TotalMoney  
					, IFNULL(SUM(Cash), 0) AS Cash 
					, IFNULL(SUM(CAST(TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(PaymentInfo, '1:', -1), ',', 1)) AS SIGNED)), 0) AS Card
					, IFNULL(SUM(CAST(TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(PaymentInfo, '2:', -1), ',', 1)) AS SIGNED)), 0) AS FixPay
					, IFNULL(SUM(CAST(TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(PaymentInfo, '3:', -1), ',', 1)) AS SIGNED)), 0) AS AlvafenOrder
					, IFNULL(SUM(CAST(TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(PaymentInfo, '4:', -1), ',', 1)) AS SIGNED)), 0) AS AlvafenPay
					, IFNULL(SUM(CAST(TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(PaymentInfo, '5:', -1), ',', 1)) AS SIGNED)), 0) AS RenlarenPay
					, IFNULL(SUM(CAST(TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(PaymentInfo, '6:', -1), ',', 1)) AS SIGNED)), 0) AS KakaoPay
					, IFNULL(SUM(CASE WHEN Cate IN (10101, 10102, 10104) THEN Amount ELSE 0 END ), 0) AS Pc
					, IFNULL(SUM(CASE WHEN Cate IN (10301, 10302, 10304) THEN Amount ELSE 0 END ), 0) AS Goods
					, IFNULL(SUM(CASE WHEN Cate IN (10405, 10505, 10506) THEN Amount ELSE 0 END ), 0) AS Etc	
				FROM bralador_report_log
				WHERE ShopNo = @ShopNo
					AND RegDate Between @StartDate AND @EndDate
					AND Cate IN (10101, 10102, 10104, 10301, 10302, 10304, 10308, 10405)
					{0}
            ";
            }
        }

        /// <summary>
        /// Applies no category filter, so the count and sums cover every log row of the shop in the
        /// inclusive RegDate window, narrowed only by {0}. Its WHERE clause has the same shape as
        /// SelectReportLogList, so the count matches the list's unpaged length when both get the
        /// same {0} text.
        /// </summary>
        public static string SelectReportLogTotalCount
        {
            get
            {
                return @"
				SELECT COUNT(0) AS Cnt
					, IFNULL(SUM(Amount), 0) AS TotalMoney  
					, IFNULL(SUM(Cash), 0) AS Cash 
					, IFNULL(SUM(CAST(TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(PaymentInfo, '1:', -1), ',', 1)) AS SIGNED)), 0) AS Card
					, IFNULL(SUM(CAST(TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(PaymentInfo, '2:', -1), ',', 1)) AS SIGNED)), 0) AS FixPay
					, IFNULL(SUM(CAST(TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(PaymentInfo, '3:', -1), ',', 1)) AS SIGNED)), 0) AS AlvafenOrder
					, IFNULL(SUM(CAST(TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(PaymentInfo, '4:', -1), ',', 1)) AS SIGNED)), 0) AS AlvafenPay
					, IFNULL(SUM(CAST(TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(PaymentInfo, '5:', -1), ',', 1)) AS SIGNED)), 0) AS RenlarenPay
					, IFNULL(SUM(CAST(TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(PaymentInfo, '6:', -1), ',', 1)) AS SIGNED)), 0) AS KakaoPay	
				FROM bralador_report_log
				WHERE ShopNo = @ShopNo
					AND RegDate Between @StartDate AND @EndDate
					{0}
            ";
            }
        }

        public static string SelectReportLogList
        {
            get
            {
                // {0} extends the WHERE clause, and {1} sits between it and LIMIT, where an
                // ordering clause fits. LIMIT/OFFSET page the result: with @PageCount 20, the
                // third page needs @Offset 40. The payment columns have no IFNULL here, so a row
                // whose PaymentInfo is NULL returns NULL for each of them.
                return @"
				SELECT
					PcNo, Cate, MemNo, MemName, GradeNo, UseTime, RegAdmin, PaymentType
					, DATE_FORMAT(StartTime, '%Y-%m-%d %H:%i:%S') AS StartTime
					, DATE_FORMAT(EndTime, '%Y-%m-%d %H:%i:%S') AS EndTime
					, DATE_FORMAT(RegDate, '%Y-%m-%d %H:%i:%S') AS RegDate
					, Amount, Cash                
					, CAST(TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(PaymentInfo, '1:', -1), ',', 1)) AS SIGNED) AS Card
					, CAST(TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(PaymentInfo, '2:', -1), ',', 1)) AS SIGNED) AS FixPay
					, CAST(TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(PaymentInfo, '3:', -1), ',', 1)) AS SIGNED) AS AlvafenOrder
					, CAST(TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(PaymentInfo, '4:', -1), ',', 1)) AS SIGNED) AS AlvafenPay
					, CAST(TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(PaymentInfo, '5:', -1), ',', 1)) AS SIGNED) AS RenlarenPay
					, CAST(TRIM(SUBSTRING_INDEX(SUBSTRING_INDEX(PaymentInfo, '6:', -1), ',', 1)) AS SIGNED) AS KakaoPay
					, DischargeMoney, KioskNo, Detail
				FROM bralador_report_log
				WHERE ShopNo = @ShopNo
					AND RegDate Between @StartDate AND @EndDate
					{0}
				{1}
				LIMIT @PageCount OFFSET @Offset
            ";
            }
        }

        public static string SelectMemberStat
        {
            get
            {
                // The innermost query sums each visit (ShopNo, MemNo, VisitKey). The next level
                // counts a member's visits and totals their time and money. The join keeps only
                // non-deleted members, and members whose total money is negative are dropped.
                // Guests are excluded by GradeNo > @GuestGradeNo. TotalVisitAvg is visits per
                // member, but both TotalUseMoneyAvg and TotalUseTimeAvg are per visit. For
                // example, 3 members with 10 visits and 50000 spent give a TotalVisitAvg near 3
                // and a TotalUseMoneyAvg of 5000. The zero checks return 0 instead of dividing by
                // zero.
                return @"
				SELECT
					TotalCount, 
					CAST((CASE WHEN TotalCount = 0 THEN 0 ELSE TotalVisit / TotalCount END) AS SIGNED) TotalVisitAvg,      
					CAST((CASE WHEN TotalVisit = 0 THEN 0 ELSE TotalUseMoney / TotalVisit END) AS SIGNED) TotalUseMoneyAvg, 
					CAST((CASE WHEN TotalVisit = 0 THEN 0 ELSE TotalUseTime / TotalVisit END) AS SIGNED) TotalUseTimeAvg    
				FROM
				(
					SELECT COUNT(0) TotalCount, IFNULL(SUM(VisitCount), 0) TotalVisit,
					IFNULL(SUM(UseTime), 0) TotalUseTime, IFNULL(SUM(UseMoney), 0) TotalUseMoney
					FROM
					(
						SELECT X.VisitCount, X.UseTime, X.UseMoney
						FROM
						(
							SELECT ShopNo, MemNo, COUNT(0) VisitCount, SUM(UseTime) UseTime, SUM(UseMoney) UseMoney
							FROM
							(
								SELECT ShopNo, MemNo, VisitKey, SUM(UseTime) UseTime, SUM(Amount) UseMoney
								FROM bralador_report_log
								WHERE ShopNo = @ShopNo
									AND RegDate BETWEEN @StartDate AND @EndDate
									AND Cate IN (10101, 10102, 10104, 10301, 10302, 10304, 10308)
									AND GradeNo > @GuestGradeNo
								GROUP BY ShopNo, MemNo, VisitKey
							) X
							GROUP BY ShopNo, MemNo
						) X
						INNER JOIN bralador_member M ON X.ShopNo = M.ShopNo AND X.MemNo = M.MemNo AND M.IsDelete = 0
						WHERE X.UseMoney >= 0 
					) X
				) X
            ";
            }
        }

        public static string SelectMemberTotalCount
        {
            get
            {
                // Counts the shop's non-deleted members, with no date condition.
                return @"
				SELECT COUNT(0) AS Cnt
				FROM bralador_member 
				WHERE ShopNo = @ShopNo AND IsDelete = 0
            ";
            }
        }

        /// <summary>
        /// 판매티켓 통계
        /// </summary>
        public static string SelectSaleTicketStat
        {
            get
            {
                // Sales are grouped per TicketNo, and only positive amounts, PaymentType above -1
                // and TicketNo above 0 qualify. The LEFT JOIN keeps tickets that no longer exist
                // in bralador_ticket. In that case, or when TicketName is NULL, the name falls
                // back to the alphabetically smallest ProductName logged for that ticket. Ties on
                // SaleCount are broken by SaleMoney.
                return @"
				SELECT X.TicketNo, IFNULL(T.TicketName, X.ProductName) AS TicketName, X.SaleCount, X.SaleMoney
				FROM
				(	
					SELECT ShopNo, TicketNo, MIN(ProductName) AS ProductName, COUNT(0) AS SaleCount, SUM(Amount) AS SaleMoney
					FROM bralador_report_log
					WHERE ShopNo = @ShopNo
						AND RegDate Between @StartDate AND @EndDate
						AND Cate IN (10101, 10102, 10104) 
						AND PaymentType > -1
						AND Amount > 0
						AND TicketNo > 0
					GROUP BY ShopNo, TicketNo	
				) X
				LEFT OUTER JOIN bralador_ticket T ON X.ShopNo = T.ShopNo AND X.TicketNo = T.TicketNo	
				ORDER BY SaleCount DESC, SaleMoney DESC
            ";
            }
        }

        public static string SelectSaleGoodsStat
        {
            get
            {
                // SaleCount sums GoodsCount, so one log row for 3 units adds 3. Only rows with
                // SetParentGoodsNo equal to 0 and Cate 2, 3, 4, 5 or 7 count. The INNER JOIN drops
                // goods that have no row in bralador_goods.
                return @"
				SELECT G.GoodsNo, G.GoodsName, X.SaleCount, X.SaleMoney
				FROM
				(	
					SELECT ShopNo, GoodsNo, IFNULL(SUM(GoodsCount), 0) AS SaleCount, IFNULL(SUM(Amount), 0) AS SaleMoney
					FROM bralador_goods_log 
					WHERE ShopNo = @ShopNo
						AND RegDate BETWEEN @StartDate AND @EndDate
						AND SetParentGoodsNo = 0
						AND Cate In (2, 3, 4, 5, 7)
					GROUP BY ShopNo, GoodsNo	
				) X
				INNER JOIN bralador_goods G ON X.ShopNo = G.ShopNo AND X.GoodsNo = G.GoodsNo
				ORDER BY SaleCount DESC, SaleMoney DESC
            ";
            }
        }

        public static string SelectUseGameStat
        {
            get
            {
                // Totals UseTime per ProgramName within the inclusive RegDate window, largest
                // first.
                return @"
				SELECT ProgramName, SUM(UseTime) UseTime
				FROM bralador_game_log       
				WHERE ShopNo = @ShopNo
					AND RegDate BETWEEN @StartDate AND @EndDate
				GROUP BY ProgramName
				ORDER BY UseTime DESC
            ";
            }
        }

        public static string SelectMemberAgeGroupStat
        {
            get
            {
                // The first branch groups member sales by the member table's MemAgeGroup and
                // yields rows only for groups that have sales. The second branch has no GROUP BY,
                // so it always yields exactly one guest row under the fixed group 7, with
                // SaleMoney 0 when there are no guest sales. Rows whose GradeNo is below
                // @GuestGradeNo fall into neither branch. The final ORDER BY sorts the combined
                // UNION ALL result.
                return @"
				SELECT R.ShopNo, M.MemAgeGroup, IFNULL(SUM(Amount), 0) AS SaleMoney
				FROM bralador_report_log R
					INNER JOIN bralador_member M ON R.ShopNo = M.ShopNo AND R.MemNo = M.MemNo AND M.IsDelete = 0
				WHERE R.ShopNo = @ShopNo
					AND R.RegDate BETWEEN @StartDate AND @EndDate
					AND R.Cate IN (10101, 10102, 10104, 10301, 10302, 10304, 10308, 10405)
					AND R.GradeNo > @GuestGradeNo
				GROUP BY M.MemAgeGroup
				UNION ALL
				SELECT R.ShopNo, 7 AS MemAgeGroup, IFNULL(SUM(Amount), 0) AS SaleMoney
				FROM bralador_report_log R
				WHERE R.ShopNo = @ShopNo
					AND R.RegDate BETWEEN @StartDate AND @EndDate
					AND R.Cate IN (10101, 10102, 10104, 10301, 10302, 10304, 10308, 10405)
					AND R.GradeNo = @GuestGradeNo
				ORDER BY MemAgeGroup
            ";
            }
        }

        public static string SelectSalesDaily
        {
            get
            {
                // Each log row is assigned to a business date: a row timed before @BaseTime
                // belongs to the previous day. With a @BaseTime of 06:00, a row at 03:00 on day D
                // counts for D-1, and a row at 07:00 counts for D. The lower bound reaches two
                // days before @StartDate so that L2 and L3 have data for the first listed day. The
                // upper bound is exclusive at @BaseTime on the day after @EndDate. When @BaseDay
                // is 1, SaleAmount is the day's own sales and PrevSaleAmount is the day before.
                // When it is 0, both shift back one day. Any other value leaves both NULL, which
                // comes out as 0.
                return @"
				WITH RECURSIVE date_list AS (
					SELECT @StartDate AS BaseDate
					UNION ALL
					SELECT BaseDate + INTERVAL 1 DAY
					FROM date_list
					WHERE BaseDate + INTERVAL 1 DAY <= @EndDate
				),
				log_grouped AS (
					SELECT
						(CASE
							WHEN RegDate < DATE(RegDate) + INTERVAL TIME_FORMAT(@BaseTime, '%H:%i') HOUR_MINUTE
								THEN DATE(RegDate) - INTERVAL 1 DAY
							ELSE DATE(RegDate)
						END) AS SaleDate
						, SUM(Amount) AS SaleAmount
					FROM bralador_report_log
					WHERE ShopNo = @ShopNo
						AND RegDate >= @StartDate + INTERVAL TIME_FORMAT(@BaseTime, '%H:%i') HOUR_MINUTE - INTERVAL 2 DAY
						AND RegDate < @EndDate + INTERVAL 1 DAY + INTERVAL TIME_FORMAT(@BaseTime, '%H:%i') HOUR_MINUTE
						AND Cate IN (10101, 10102, 10104, 10301, 10302, 10304, 10308, 10405)
						{0}
					GROUP BY SaleDate
				),
				sales_with_prev AS (
					SELECT
						D.BaseDate
						, (CASE 
								WHEN @BaseDay = 1 THEN L1.SaleAmount
								WHEN @BaseDay = 0 THEN L2.SaleAmount
							END) AS SaleAmount
						, (CASE 
								WHEN @BaseDay = 1 THEN L2.SaleAmount
								WHEN @BaseDay = 0 THEN L3.SaleAmount
							END) AS PrevSaleAmount
					FROM date_list D
						LEFT JOIN log_grouped L1 ON L1.SaleDate = D.BaseDate					#today 매출
						LEFT JOIN log_grouped L2 ON L2.SaleDate = D.BaseDate - INTERVAL 1 DAY	#전일 매출
						LEFT JOIN log_grouped L3 ON L3.SaleDate = D.BaseDate - INTERVAL 2 DAY	#전전일 (yesterday 모드일 때 필요)
				)
				SELECT
					BaseDate AS Period
					, IFNULL(SaleAmount, 0) AS SaleAmount
					, IFNULL(PrevSaleAmount, 0) AS PrevSaleAmount
					, (CASE 
							WHEN IFNULL(PrevSaleAmount, 0) > 0 THEN ROUND(((IFNULL(SaleAmount, 0) - PrevSaleAmount) * 100) / PrevSaleAmount, 0)
							WHEN IFNULL(SaleAmount, 0) > 0 THEN 100
							ELSE 0
						END) AS ChangePercent
				FROM sales_with_prev
				ORDER BY BaseDate DESC
            ";
            }
        }

        public static string SelectSalesWeekly
        {
            get
            {
                // week_list starts one week before @StartDate, so the first reported week has a
                // previous week to compare with; the closing WHERE then drops that extra week.
                // Each week covers business dates WeekStart through WeekStart + 6, assigned by the
                // same @BaseTime rule as the daily query. The log window ends at the day after
                // @EndDate, so days of the last week beyond @EndDate add nothing. ChangePercent is
                // -100 when the previous week had sales and this week had none, and 100 when this
                // week had sales after a week with none. For example, 200000 followed by 150000
                // gives -25.
                return @"
				WITH RECURSIVE week_list AS (
					SELECT @StartDate - INTERVAL 7 DAY AS WeekStart
					UNION ALL
					SELECT WeekStart + INTERVAL 7 DAY
					FROM week_list
					WHERE WeekStart + INTERVAL 7 DAY <= @EndDate
				),
				##기준시간 적용된 매출 집계
				log_grouped AS (
					SELECT
						(CASE
							WHEN RegDate < DATE(RegDate) + INTERVAL TIME_FORMAT(@BaseTime, '%H:%i') HOUR_MINUTE
								THEN DATE(RegDate) - INTERVAL 1 DAY
							ELSE DATE(RegDate)
						END) AS SaleDate
						, Amount AS SaleAmount
					FROM bralador_report_log
					WHERE ShopNo = @ShopNo
						AND RegDate >= @StartDate - INTERVAL 7 DAY + INTERVAL TIME_FORMAT(@BaseTime, '%H:%i') HOUR_MINUTE
						AND RegDate <  @EndDate + INTERVAL 1 DAY + INTERVAL TIME_FORMAT(@BaseTime, '%H:%i') HOUR_MINUTE
						AND Cate IN (10101, 10102, 10104, 10301, 10302, 10304, 10308, 10405)
						{0}
				),
				##주차별 매출 집계
				weekly_sales AS (
					SELECT
						WL.WeekStart
						, WL.WeekStart + INTERVAL 6 DAY AS WeekEnd
						, IFNULL(SUM(L.SaleAmount), 0) AS SaleAmount
					FROM week_list WL
					LEFT JOIN log_grouped L
					  ON L.SaleDate BETWEEN WL.WeekStart AND WL.WeekStart + INTERVAL 6 DAY
					GROUP BY WL.WeekStart
				),
				##전주 매출과 비교
				weekly_with_prev AS (
					SELECT
						CURR.WeekStart, CURR.WeekEnd
						, CURR.SaleAmount, PREV.SaleAmount AS PrevSaleAmount
					FROM weekly_sales CURR
						LEFT JOIN weekly_sales PREV
							ON PREV.WeekStart = CURR.WeekStart - INTERVAL 7 DAY
				)
				SELECT 
					CONCAT(DATE_FORMAT(WeekStart, '%Y-%m-%d'), ' ~ ', DATE_FORMAT(WeekEnd, '%Y-%m-%d')) AS Period
					, SaleAmount
					, (CASE
							WHEN IFNULL(PrevSaleAmount, 0) > 0 THEN
								(CASE WHEN IFNULL(SaleAmount, 0) = 0 THEN -100 ELSE ROUND(((SaleAmount - PrevSaleAmount) * 100) / PrevSaleAmount, 0) END)
							ELSE
								(CASE WHEN IFNULL(SaleAmount, 0) = 0 THEN 0 ELSE 100 END)
						END) AS ChangePercent
				FROM weekly_with_prev
				WHERE WeekStart >= @StartDate
				ORDER BY WeekStart DESC
            ";
            }
        }

        public static string SelectSalesMonthly
        {
            get
            {
                // month_list runs from the first day of the month three months before @StartDate's
                // month (M-3) up to the month after @EndDate's month (N+1). The closing WHERE
                // reports only months M-2 through N, so every reported month has a previous month
                // in the list, including M-2, whose predecessor is M-3. DATE_FORMAT yields text,
                // which MySQL converts back to a date for the INTERVAL arithmetic. The log window
                // starts at @BaseTime on the first day of M-3 and ends, exclusive, at @BaseTime on
                // the day after LAST_DAY(@EndDate). ChangePercent follows the same rules as the
                // weekly query.
                return @"			
				WITH RECURSIVE month_list AS (
					SELECT DATE_FORMAT(DATE_SUB(@StartDate, INTERVAL 3 MONTH), '%Y-%m-01') AS MonthStart
					UNION ALL
					SELECT DATE_ADD(MonthStart, INTERVAL 1 MONTH)
					FROM month_list
					WHERE MonthStart < DATE_FORMAT(@EndDate, '%Y-%m-01') + INTERVAL 1 MONTH
				),
				log_grouped AS (
					SELECT
						(CASE
							WHEN RegDate < DATE(RegDate) + INTERVAL TIME_FORMAT(@BaseTime, '%H:%i') HOUR_MINUTE 
									THEN DATE(RegDate) - INTERVAL 1 DAY
							ELSE DATE(RegDate)
							END) AS SaleDate
						, Amount AS SaleAmount
					FROM bralador_report_log
					WHERE ShopNo = @ShopNo
						AND RegDate >= DATE_FORMAT(DATE_SUB(@StartDate, INTERVAL 3 MONTH), '%Y-%m-01') + INTERVAL TIME_FORMAT(@BaseTime, '%H:%i') HOUR_MINUTE
						AND RegDate <  LAST_DAY(@EndDate) + INTERVAL 1 DAY + INTERVAL TIME_FORMAT(@BaseTime, '%H:%i') HOUR_MINUTE
						AND Cate IN (10101, 10102, 10104, 10301, 10302, 10304, 10308, 10405)
						{0}
				),
				monthly_sales AS (
					SELECT
						DATE_FORMAT(ML.MonthStart, '%Y-%m') AS Period
						, ML.MonthStart
						, IFNULL(SUM(L.SaleAmount), 0) AS SaleAmount
					FROM month_list ML
						LEFT JOIN log_grouped L
							ON L.SaleDate >= ML.MonthStart AND L.SaleDate <  DATE_ADD(ML.MonthStart, INTERVAL 1 MONTH)
					GROUP BY ML.MonthStart
				),
				monthly_with_prev AS (
					SELECT
						CURR.Period
						, CURR.MonthStart
						, CURR.SaleAmount
						, PREV.SaleAmount AS PrevSaleAmount
					FROM monthly_sales CURR
						LEFT JOIN monthly_sales PREV
							ON PREV.MonthStart = DATE_SUB(CURR.MonthStart, INTERVAL 1 MONTH)
				)
				SELECT
					Period
					, SaleAmount
					, (CASE
							WHEN IFNULL(PrevSaleAmount, 0) > 0 THEN
								(CASE WHEN IFNULL(SaleAmount, 0) = 0 THEN -100 ELSE ROUND(((SaleAmount - PrevSaleAmount) * 100) / PrevSaleAmount, 0) END)
							ELSE
								(CASE WHEN IFNULL(SaleAmount, 0) = 0 THEN 0 ELSE 100 END)
						END) AS ChangePercent
				FROM monthly_with_prev
				WHERE MonthStart >= DATE_FORMAT(@StartDate, '%Y-%m-01') - INTERVAL 2 MONTH
					AND MonthStart <= DATE_FORMAT(@EndDate, '%Y-%m-01')
				ORDER BY MonthStart DESC
            ";
            }
        }

        public static string SelectPcUseRateDaily
        {
            get
            {
                // date_range holds days as compact yyyymmdd text and stops at the first day that
                // is not less than @EndDate. The same parameters also filter UseDate in the table,
                // so the range ends where expected only when they are given in that same day form.
                // A day's rate averages the hourly UseCount * 100 / IpCount, and hours with an
                // IpCount of 0 count as 0. For example, an hour with 10 of 20 used (50) and an
                // hour with IpCount 0 average to 25. Days with no rows report 0.
                return @"
				WITH RECURSIVE date_range AS (
					SELECT DATE_FORMAT(DATE(@StartDate), '%Y%m%d') AS UseDate
					UNION ALL
					SELECT DATE_FORMAT(DATE_ADD(STR_TO_DATE(UseDate, '%Y%m%d'), INTERVAL 1 DAY), '%Y%m%d')
					FROM date_range
					WHERE UseDate < @EndDate
				)
				SELECT DATE_FORMAT(D.UseDate, '%Y-%m-%d') AS Period, IFNULL(X.PcUseRate, 0) PcUseRate
				FROM date_range D
					LEFT JOIN (
						SELECT UseDate, IFNULL(ROUND(AVG(CASE WHEN IpCount = 0 Then 0 ELSE UseCount * 100 / IpCount END), 0), 0) AS PcUseRate 
						FROM
						(
							SELECT UseDate, UseHour, IFNULL(IpCount, 0) AS IpCount, IFNULL(UseCount, 0) AS UseCount
							FROM bralador_pc_use_rate
							WHERE ShopNo = @ShopNo 
								AND UseDate BETWEEN @StartDate AND @EndDate
						) X
						GROUP BY UseDate
					) X ON D.UseDate = X.UseDate
				ORDER BY Period
            ";
            }
        }

        public static string SelectPcUseRate
        {
            get
            {
                // Returns raw IpCount and UseCount totals rather than a rate. CONCAT(UseDate,
                // UseHour) is compared as text, so @StartDate and @EndDate must be in that same
                // concatenated date-and-hour form.
                return @"
 				SELECT IFNULL(SUM(IpCount), 0) AS IpCount, IFNULL(SUM(UseCount), 0) AS UseCount
 				FROM bralador_pc_use_rate
				WHERE ShopNo = @ShopNo 
					AND CONCAT(UseDate, UseHour) BETWEEN @StartDate AND @EndDate
            ";
            }
        }

        public static string SelectNewMemberCount
        {
            get
            {
                // Counts non-deleted members whose MemRegDate falls in the inclusive window.
                // COUNT(MemNo) skips NULL MemNo values.
                return @"
                SELECT COUNT(MemNo) CNT
				FROM bralador_member
				WHERE ShopNo = @ShopNo 
					AND IsDelete = 0
					AND MemRegDate Between @StartDate And @EndDate
            ";
            }
        }

        public static string SelectTotalVisitCount
        {
            get
            {
                // Each VisitKey becomes one row. MIN over the per-row flags gives 1 only when
                // every row of the visit passes that flag's grade test. A visit that mixes
                // guest-grade and member-grade rows therefore adds 1 to TotCount but 0 to both
                // GuestVisitCount and MemVisitCount. Rows with GradeNo 0 or below are excluded
                // first.
                return @"
                SELECT COUNT(0) AS TotCount
					, IFNULL(SUM(GuestVisitCount), 0) AS GuestVisitCount
					, IFNULL(SUM(MemVisitCount), 0) AS MemVisitCount
				FROM
				(
					Select VisitKey
							 , MIN(CASE WHEN GradeNo = @GuestGradeNo Then 1 ELSE 0 END) GuestVisitCount
							 , MIN(Case When GradeNo > @GuestGradeNo Then 1 ELSE 0 END) MemVisitCount
					FROM bralador_report_log 
					WHERE ShopNo = @ShopNo 
						AND RegDate Between @StartDate And @EndDate
						AND Cate IN (10101, 10102, 10104, 10301, 10302, 10304, 10308)
						AND GradeNo > 0
					GROUP BY VisitKey
				) X
            ";
            }
        }

        public static string SelectUsageStatus
        {
            get
            {
                // The inner query groups by GradeNo and labels each grade group 2 if it is above
                // @GuestGradeNo and 1 otherwise, so grades below the guest grade also count as
                // guests. No category or kiosk filter applies: UseTime covers every log row in the
                // window, while PcMoney and GoodsMoney sum only their listed codes.
                return @"
                SELECT
					IFNULL(SUM(CASE WHEN MemberType = 1 THEN PcMoney ELSE 0 END), 0) GuestPcMoney
					, IFNULL(SUM(CASE WHEN MemberType = 2 THEN PcMoney ELSE 0 END), 0) MemberPcMoney
					, IFNULL(SUM(CASE WHEN MemberType = 1 THEN GoodsMoney ELSE 0 END), 0) GuestGoodsMoney
					, IFNULL(SUM(CASE WHEN MemberType = 2 THEN GoodsMoney ELSE 0 END), 0) MemberGoodsMoney
					,IFNULL(SUM(CASE WHEN MemberType = 1 THEN UseTime ELSE 0 END), 0) GuestUseTime
					, IFNULL(SUM(CASE WHEN MemberType = 2 THEN UseTime ELSE 0 END), 0) MemberUseTime
				FROM
				(	
						SELECT (CASE WHEN GradeNo > @GuestGradeNo THEN 2 ELSE 1 END) MemberType 
							, IFNULL(SUM(CASE WHEN Cate IN (10101, 10102, 10104) THEN Amount ELSE 0 END), 0) PcMoney 
							, IFNULL(SUM(CASE WHEN Cate IN (10301, 10302, 10304, 10308) THEN Amount ELSE 0 END), 0) GoodsMoney 
							, IFNULL(SUM(UseTime), 0) UseTime 
						FROM bralador_report_log 
						WHERE ShopNo = @ShopNo 
							AND RegDate Between @StartDate And @EndDate
						GROUP BY GradeNo
				) X
            ";
            }
        }

        /// <summary>
        /// 성별 이용수
        /// ShopNo : 매장번호, StartDate : 시작일자, EndDate : 종료일자
        /// </summary>
        public static string SelectGenderUsage
        {
            get
            {
                // Each branch yields one row per distinct (VisitKey, MemNo, MemSex) combination:
                // members through the join on non-deleted members, and guests without a join.
                // MemSex is read from the log row, not the member table. TotCount counts every
                // non-NULL MemSex. A MemSex other than 0, 1 or 2 adds to TotCount but to none of
                // the three split columns.
                return @"
                SELECT COUNT(X.MemSex) TotCount 
					, IFNULL(SUM(CASE WHEN X.MemSex = 0 THEN 1 ELSE 0 END), 0) AS ManCount
					, IFNULL(SUM(CASE WHEN X.MemSex = 1 THEN 1 ELSE 0 END), 0) AS WomanCount
					, IFNULL(SUM(CASE WHEN X.MemSex = 2 THEN 1 ELSE 0 END), 0) AS EtcCount
				FROM 
				 (     
					 SELECT R.VisitKey, R.MemNo, R.MemSex 
					  FROM bralador_report_log R
	  					INNER JOIN bralador_member M ON R.ShopNo = M.ShopNo AND R.MemNo = M.MemNo AND M.IsDelete = 0
					 WHERE  R.ShopNo = @ShopNo 
	  						AND R.RegDate Between @StartDate And @EndDate
						 AND R.GradeNo > @GuestGradeNo 
					 GROUP BY R.VisitKey, R.MemNo, R.MemSex

					 UNION ALL
     
					 SELECT R.VisitKey, R.MemNo, R.MemSex 
					  FROM bralador_report_log R
					 WHERE  R.ShopNo = @ShopNo 
	  						AND R.RegDate Between @StartDate And @EndDate
						 AND R.GradeNo = @GuestGradeNo
					 GROUP BY R.VisitKey, R.MemNo, R.MemSex
				) X 
            ";
            }
        }

        public static string SelectAgeGroupUsage
        {
            get
            {
                // Works like SelectGenderUsage, but takes MemAgeGroup from the member table and
                // puts every guest visit in group 7. TotCount counts every row, so a member age
                // group other than 1–5 adds to TotCount without appearing in any AgeGroup column.
                return @"
                SELECT COUNT(X.VisitKey) TotCount 
					, IFNULL(SUM(CASE WHEN X.MemAgeGroup = 1 THEN 1 ELSE 0 END), 0) AS AgeGroup1
					, IFNULL(SUM(CASE WHEN X.MemAgeGroup = 2 THEN 1 ELSE 0 END), 0) AS AgeGroup2
					, IFNULL(SUM(CASE WHEN X.MemAgeGroup = 3 THEN 1 ELSE 0 END), 0) AS AgeGroup3
					, IFNULL(SUM(CASE WHEN X.MemAgeGroup = 4 THEN 1 ELSE 0 END), 0) AS AgeGroup4
					, IFNULL(SUM(CASE WHEN X.MemAgeGroup = 5 THEN 1 ELSE 0 END), 0) AS AgeGroup5
					, IFNULL(SUM(CASE WHEN X.MemAgeGroup = 7 THEN 1 ELSE 0 END), 0) AS AgeGroup7
				FROM 
				(     
					SELECT R.VisitKey, R.MemNo, M.MemAgeGroup 
					FROM bralador_report_log R
  					INNER JOIN bralador_member M ON R.ShopNo = M.ShopNo AND R.MemNo = M.MemNo AND M.IsDelete = 0
					WHERE  R.ShopNo = @ShopNo  
  						AND R.RegDate Between @StartDate And @EndDate
						AND R.GradeNo > @GuestGradeNo
					GROUP BY R.VisitKey, R.MemNo, M.MemAgeGroup

					UNION ALL
     
					SELECT R.VisitKey, R.MemNo, 7 MemAgeGroup 
					FROM bralador_report_log R
					WHERE  R.ShopNo = @ShopNo 
  						AND R.RegDate Between @StartDate And @EndDate
						AND R.GradeNo = @GuestGradeNo
					GROUP BY R.VisitKey, R.MemNo
				) X 
            ";
            }
        }

        public static string SelectVisitCountStat
        {
            get
            {
                // Each member's distinct VisitKey values in the window are counted, and the member
                // is placed in a bucket: 1–3 'One', 4–9 'Four', 10–19 'Ten', 20–29 'Twenty'. The
                // count is at least 1 for any member listed, so 'Thirty' collects 30 and above. A
                // member with 12 visits lands in 'Ten'. Only buckets with at least one member are
                // returned. There is no join to the member table, so deleted members still count.
                return @"
				SELECT 
					(CASE
						WHEN X.VisitCount BETWEEN 1 AND 3 THEN 'One'
						WHEN X.VisitCount BETWEEN 4 AND 9 THEN 'Four'
						WHEN X.VisitCount BETWEEN 10 AND 19 THEN 'Ten'
						WHEN X.VisitCount BETWEEN 20 AND 29 THEN 'Twenty'
						ELSE 'Thirty'
					END) AS VisitRange
					, COUNT(MemNo) AS VisitorCount
				FROM 
				(     
					SELECT MemNo, COUNT(0) AS VisitCount
					FROM 
					(
						SELECT R.VisitKey, R.MemNo
						FROM bralador_report_log R
						WHERE  R.ShopNo = @ShopNo  
						AND R.RegDate Between @StartDate And @EndDate
						AND R.GradeNo > @GuestGradeNo
						GROUP BY R.VisitKey, R.MemNo
					) X
					GROUP BY MemNo
				) X 
				GROUP BY
					(CASE   
						WHEN X.VisitCount BETWEEN 1 AND 3 THEN 'One'
						WHEN X.VisitCount BETWEEN 4 AND 9 THEN 'Four'
						WHEN X.VisitCount BETWEEN 10 AND 19 THEN 'Ten'
						WHEN x.VisitCount BETWEEN 20 AND 29 THEN 'Twenty'
						ELSE 'Thirty' 
					END)
            ";
            }
        }

        public static string SelectWorkTimePcUseRate
        {
            get
            {
                // Returns the 12 latest hourly rows whose CONCAT(UseDate, UseHour) is strictly
                // less than @WorkTimeEndDate, newest first. The comparison is textual, so
                // @WorkTimeEndDate must use that same concatenated form.
                return @"
 				SELECT CONCAT(UseDate, UseHour) AS WorkTime, IpCount, UseCount
 				FROM bralador_pc_use_rate
				WHERE ShopNo = @ShopNo 
					AND CONCAT(UseDate, UseHour) < @WorkTimeEndDate
				ORDER BY WorkTime Desc
				LIMIT 12
            ";
            }
        }

        /// <summary>
        /// Builds one summary row of member spending, visit, time, goods and age/gender figures for
        /// the window. Guests are excluded by GradeNo, and so are members whose total money is
        /// negative.
        /// </summary>
        public static string SelectStatMemberAnalysis
        {
            // RankedUsage uses RANK, so tied members share a rank and the next rank is skipped. If
            // two members tie at rank 10, both count in Top10 and the next member gets Idx 12, so
            // a tier can hold more members than its name suggests. The tiers are Top10 (1–10),
            // Top30 (11–30), Top100 (31–100), VIP (1–100) and Etc (above 100). TotalStats,
            // GoodsUseMoneyStats, UseTimeStats and AgeGenderStats are aggregates without GROUP BY.
            // Each therefore yields exactly one row even with no members, and the final CROSS JOIN
            // always returns one row.
            get
            {
                // The goods levels compare each member's GoodsUseMoney with the per-member
                // average: 0 or less is Lv1, above 0 but below the average is Lv2, and at or above
                // the average is Lv3. UseTime_Avg is a member's UseTime divided by their visits,
                // split at 120 and 300. Age is the current year minus MemBirthYear plus 1, so a
                // member born 20 years ago is 21. A birth year of 0 gives Age 0, which falls into
                // no age bucket. Visit_UseMoney_Avg and Visit_UseTime_Avg use VIP figures only.
                return @"				
				WITH MemberUsage AS (
					SELECT 
						M.MemNo, M.MemGrade, M.MemBirthYear, M.MemSex, M.MemAgeGroup
						, X.VisitCount, X.UseTime, X.UseMoney, X.PcUseMoney, X.GoodsUseMoney
					FROM
					(
						SELECT 
							ShopNo, MemNo, COUNT(0) VisitCount, SUM(UseTime) UseTime, SUM(UseMoney) UseMoney
							, SUM(PcUseMoney) PcUseMoney, SUM(GoodsUseMoney) GoodsUseMoney 
						FROM
						(
							SELECT 
								ShopNo, MemNo, VisitKey, SUM(UseTime) UseTime, SUM(Amount) UseMoney
								, IFNULL(SUM(CASE WHEN Cate IN (10101, 10102, 10104) THEN Amount ELSE 0 END ), 0) AS PcUseMoney
								, IFNULL(SUM(CASE WHEN Cate IN (10301, 10302, 10304, 10308) THEN Amount ELSE 0 END ), 0) AS GoodsUseMoney 
							FROM bralador_report_log
							WHERE ShopNo = @ShopNo
								AND RegDate BETWEEN @StartDate AND @EndDate
								AND Cate IN (10101, 10102, 10104, 10301, 10302, 10304, 10308)
								AND GradeNo > @GuestGradeNo
							GROUP BY ShopNo, MemNo, VisitKey
						) X
						GROUP BY ShopNo, MemNo
					) X
					INNER JOIN bralador_member M ON X.ShopNo = M.ShopNo AND X.MemNo = M.MemNo AND M.IsDelete = 0
					WHERE X.UseMoney >= 0
				),
				RankedUsage AS (
					SELECT *, RANK() OVER (ORDER BY UseMoney DESC) AS Idx
					FROM MemberUsage
				),
				TotalStats AS (
					SELECT
						COUNT(0) AS TotalCount
						, IFNULL(SUM(VisitCount), 0) AS TotalVisitCount
						, IFNULL(SUM(UseTime), 0) AS TotalUseTime
						, IFNULL(SUM(UseMoney), 0) AS TotalUseMoney
						, IFNULL(SUM(PcUseMoney), 0) AS TotalPcUseMoney
						, IFNULL(SUM(GoodsUseMoney), 0) AS ToalGoodsUseMoney
						, IFNULL(SUM(CASE WHEN Idx <= 100 THEN UseMoney ELSE 0 END), 0) VIP_UseMoney
						, IFNULL(SUM(CASE WHEN Idx <= 10 THEN UseMoney ELSE 0 END), 0) Top10_UseMoney
						, IFNULL(SUM(CASE WHEN Idx > 10 AND Idx <= 30 THEN UseMoney ELSE 0 END), 0) Top30_UseMoney
						, IFNULL(SUM(CASE WHEN Idx > 30 AND Idx <= 100 THEN UseMoney ELSE 0 END), 0) Top100_UseMoney
						, IFNULL(SUM(CASE WHEN Idx > 100 THEN UseMoney ELSE 0 END), 0) Etc_UseMoney
						, IFNULL(SUM(CASE WHEN Idx <= 100 THEN 1 ELSE 0 END), 0) VIP_Count
						, IFNULL(SUM(CASE WHEN Idx <= 10 THEN 1 ELSE 0 END), 0) Top10_Count
						, IFNULL(SUM(CASE WHEN Idx > 10 AND Idx <= 30 THEN 1 ELSE 0 END), 0) Top30_Count
						, IFNULL(SUM(CASE WHEN Idx > 30 AND Idx <= 100 THEN 1 ELSE 0 END), 0) Top100_Count
						, IFNULL(SUM(CASE WHEN Idx > 100 THEN 1 ELSE 0 END), 0) Etc_Count
						, IFNULL(SUM(CASE WHEN Idx <= 100 THEN VisitCount ELSE 0 END), 0) VIP_VisitCount
						, IFNULL(SUM(CASE WHEN Idx <= 100 THEN UseTime ELSE 0 END), 0) VIP_UseTime
						, IFNULL(SUM(CASE WHEN Idx > 100 THEN VisitCount ELSE 0 END), 0) Etc_VisitCount
					FROM RankedUsage
				),
				GoodsUseMoneyStats AS (	
					SELECT
						IFNULL(SUM(CASE WHEN R.GoodsUseMoney <= 0 Then 1 Else 0 End), 0) GoodsSale_Lv1 
						, IFNULL(SUM(CASE WHEN R.GoodsUseMoney > 0 And R.GoodsUseMoney < (CASE WHEN T.TotalCount = 0 THEN 0 ELSE T.ToalGoodsUseMoney / T.TotalCount END) Then 1 Else 0 End), 0) GoodsSale_Lv2
						, IFNULL(SUM(CASE WHEN R.GoodsUseMoney >= (CASE WHEN T.TotalCount = 0 THEN 0 ELSE T.ToalGoodsUseMoney / T.TotalCount END) Then 1 Else 0 End), 0) GoodsSale_Lv3 
					FROM RankedUsage R, TotalStats T
				),
				UseTimeStats AS (	
					SELECT
						IFNULL(SUM(CASE WHEN UseTime_Avg < 120 THEN 1 ELSE 0 END), 0) UseTime_Lv1
						, IFNULL(SUM(CASE WHEN UseTime_Avg >= 120 And UseTime_Avg < 300 THEN 1 ELSE 0 END), 0) UseTime_Lv2
						, IFNULL(SUM(CASE WHEN UseTime_Avg >= 300 THEN 1 ELSE 0 END), 0) UseTime_Lv3
					FROM
					(
						SELECT (Case When UseTime <= 0 Then 0 Else UseTime / VisitCount End) UseTime_Avg
						FROM RankedUsage
					) X
				),
				AgeGenderStats AS (
					SELECT
						IFNULL(SUM(Male), 0) Male
						, IFNULL(SUM(FeMale), 0) Female
						, IFNULL(SUM(CASE WHEN Age > 0 And Age < 20 And Male = 1 Then 1 Else 0 End), 0) Age10_Male
						, IFNULL(SUM(CASE WHEN Age > 0 And Age < 20 And FeMale = 1 Then 1 Else 0 End), 0) Age10_FeMale
						, IFNULL(SUM(CASE WHEN Age >= 20 And Age < 30 And Male = 1 Then 1 Else 0 End), 0) Age20_Male
						, IFNULL(SUM(CASE WHEN Age >= 20 And Age < 30 And FeMale = 1 Then 1 Else 0 End), 0) Age20_FeMale
						, IFNULL(SUM(CASE WHEN Age >= 30 And Age < 40 And Male = 1 Then 1 Else 0 End), 0) Age30_Male
						, IFNULL(SUM(CASE WHEN Age >= 30 And Age < 40 And FeMale = 1 Then 1 Else 0 End), 0) Age30_FeMale
						, IFNULL(SUM(CASE WHEN Age >= 40 And Age < 50 And Male = 1 Then 1 Else 0 End), 0) Age40_Male
						, IFNULL(SUM(CASE WHEN Age >= 40 And Age < 50 And FeMale = 1 Then 1 Else 0 End), 0) Age40_FeMale
						, IFNULL(SUM(CASE WHEN Age >= 50 And Male = 1 Then 1 Else 0 End), 0) Age50_Male
						, IFNULL(SUM(CASE WHEN Age >= 50 And FeMale = 1 Then 1 Else 0 End), 0) Age50_FeMale
						, IFNULL(SUM(CASE WHEN MemAgeGroup = 5 Then 1 Else 0 End), 0) AgeLevel_Adult
						, IFNULL(SUM(CASE WHEN MemAgeGroup < 5 Then 1 Else 0 End), 0) AgeLevel_Minor
					FROM
					(
						Select
							MemAgeGroup
							, (CASE WHEN MemSex = @Male Then 1 Else 0 End) Male
							, (CASE WHEN MemSex = @Female Then 1 Else 0 End) FeMale
							, (CASE WHEN MemBirthYear = 0 THEN 0 ELSE YEAR(CURDATE()) - MemBirthYear + 1 END) Age
						From RankedUsage
					) X
				)
				SELECT
					TotalCount, TotalVisitCount, TotalUseTime, TotalUseMoney, TotalPcUseMoney, ToalGoodsUseMoney
					, VIP_Count, Etc_Count, VIP_VisitCount, Etc_VisitCount
					, Top10_UseMoney, Top30_UseMoney, Top100_UseMoney, Etc_UseMoney

					, (CASE WHEN VIP_Count = 0 THEN 0 ELSE ROUND(VIP_UseMoney / VIP_Count, 0) END) VIP_UseMoney_Avg
					, (CASE WHEN Etc_Count = 0 THEN 0 ELSE ROUND(Etc_UseMoney / Etc_Count, 0) END) Etc_UseMoney_Avg
					, (CASE WHEN Top10_Count = 0 THEN 0 ELSE ROUND(Top10_UseMoney / Top10_Count, 0) END) Top10_UseMoney_Avg
					, (CASE WHEN Top30_Count = 0 THEN 0 ELSE ROUND(Top30_UseMoney / Top30_Count, 0) END) Top30_UseMoney_Avg
					, (CASE WHEN Top100_Count = 0 THEN 0 ELSE ROUND(Top100_UseMoney / Top100_Count, 0) END) Top100_UseMoney_Avg	 
					
					, (CASE WHEN VIP_Count = 0 THEN 0 ELSE ROUND(VIP_VisitCount / VIP_Count, 0) END) VIP_Visit_Avg
					, (CASE WHEN Etc_Count = 0 THEN 0 ELSE ROUND(Etc_VisitCount / Etc_Count, 0) END) Etc_Visit_Avg
					, (CASE WHEN VIP_VisitCount = 0 THEN 0 ELSE ROUND(VIP_UseMoney / VIP_VisitCount, 0) END) Visit_UseMoney_Avg
					, (CASE WHEN VIP_VisitCount = 0 THEN 0 ELSE ROUND(VIP_UseTime / VIP_VisitCount, 0) END) Visit_UseTime_Avg
					, (CASE WHEN TotalCount = 0 THEN 0 ELSE ROUND(ToalGoodsUseMoney / TotalCount, 0) END) GoodsUseMoney_Avg
					, (CASE WHEN TotalVisitCount = 0 THEN 0 ELSE ROUND(TotalUseTime / TotalVisitCount, 0) END) TotalUseTime_Avg

					, GoodsSale_Lv1, GoodsSale_Lv2, GoodsSale_Lv3
					, UseTime_Lv1, UseTime_Lv2, UseTime_Lv3
		
					, Male, Female
					, Age10_Male, Age10_FeMale
					, Age20_Male, Age20_FeMale
					, Age30_Male, Age30_FeMale
					, Age40_Male, Age40_FeMale
					, Age50_Male, Age50_FeMale
					, AgeLevel_Adult, AgeLevel_Minor	
				FROM TotalStats 
					CROSS JOIN GoodsUseMoneyStats
					CROSS JOIN UseTimeStats
					CROSS JOIN AgeGenderStats
            ";
            }
        }

        public static string SelectGhostMember
        {
            get
            {
                // calendar steps one month at a time from @StartDate up to @EndDate's month, and
                // month_list keeps only the two-digit month number, plus a '00' row. In the joined
                // counts, each month number holds the non-deleted members whose MemRecentVisit
                // falls in that month within the window. The '00' row holds the shop's total
                // non-deleted members, with no date condition. Months without visits show 0
                // through IFNULL, and the rows are sorted by the month text, so '00' comes first.
                return @"
 				WITH RECURSIVE calendar AS (
					SELECT DATE_FORMAT(@StartDate, '%Y-%m-%d') AS MonthStart
					UNION ALL
					SELECT DATE_ADD(MonthStart, INTERVAL 1 MONTH)
					FROM calendar 
					WHERE DATE_FORMAT(DATE_ADD(MonthStart, INTERVAL 1 MONTH), '%Y-%m') <= DATE_FORMAT(@EndDate, '%Y-%m')
				),
				month_list AS (
					SELECT DATE_FORMAT(MonthStart, '%m') AS Period
					FROM calendar
					UNION ALL
					SELECT '00' Period
				)
				SELECT
					ML.Period,
					IFNULL(X.MemCount, 0) AS MemCount
				FROM
					month_list ML
					LEFT JOIN (	    
						SELECT DATE_FORMAT(MemRecentVisit, '%m') Period, COUNT(0) MemCount
						FROM bralador_member 
						WHERE ShopNo = @ShopNo 
							AND IsDelete = 0 
							AND MemRecentVisit IS NOT NULL
							AND MemRecentVisit BETWEEN @StartDate AND @EndDate
						GROUP BY DATE_FORMAT(MemRecentVisit, '%m')
						UNION ALL
						SELECT '00' Period, COUNT(0) MemCount
						FROM bralador_member
						WHERE ShopNo = @ShopNo AND IsDelete = 0
					) X ON ML.Period = X.Period
				ORDER BY ML.Period
            ";
            }
        }

        /// <summary>
        /// 근무 시작시간, 마감시간
        /// </summary>
        public static string SelectCounterStartEndDate
        {
            get
            {
                // Returns the RegDate of the newest system-log row for @CategoryNo, chosen by the
                // highest SeqNo and formatted as text. If no row matches, the result is empty
                // rather than NULL.
                return @"
 				SELECT DATE_FORMAT(RegDate, '%Y-%m-%d %H:%i:%S') AS RegDate
				FROM bralador_system_log 
				WHERE ShopNo = @ShopNo AND CategoryNo = @CategoryNo
				ORDER BY SeqNo DESC 
				LIMIT 1
            ";
            }
        }
    }
}
