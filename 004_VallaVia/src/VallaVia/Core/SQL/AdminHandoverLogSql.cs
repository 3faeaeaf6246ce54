/*
 * Holds MySQL query text, exposed as static read-only properties, for recording and reviewing a
 * shop's shift handovers. The queries read the latest handover, total report-log and kiosk cash
 * over a time window, find the neighbouring handover numbers, and insert a handover row plus a
 * per-goods snapshot. Each property returns a literal with @-named parameters that the caller
 * binds, and every query filters on @ShopNo so shops never mix. Most windows are half-open
 * (EndTime > start and <= end), so a row stamped exactly at a boundary counts only in the earlier
 * window. Two queries carry a {0} slot that the caller must fill before execution.
 */
namespace VallaVia.Core.SQL
{
    public static class AdminHandoverLogSql
    {
        #region 관리자 인수인계

        /// <summary>
        /// Returns at most one row: the handover with the highest SeqNo for the shop, so the most
        /// recently inserted row wins whatever its HandoverNo. TotMoney adds five report totals
        /// stored at insert time, while the three KioskOutMoney columns come back separately. Dates
        /// are formatted with DATE_FORMAT, so callers receive strings rather than DATETIME values.
        /// A shop with no handover yet gets no row.
        /// </summary>
        public static string SelectRecentHandoverInfo
        {
            get {
                return @"
                SELECT HandoverNo, FromAdmin, ToAdmin
					, DATE_FORMAT(StartDate, '%Y-%m-%d %H:%i:%S') AS StartDate
					, DATE_FORMAT(RegDate, '%Y-%m-%d %H:%i:%S') AS RegDate
					, InsuMoney, NextMoney, LossMoney
					, (PcMoney + RefundPcMoney + GoodsMoney + RefundGoodsMoney + ChargeMoney) AS TotMoney
					, KioskOutMoney, KioskOutMoney2, KioskOutMoney3
				FROM bralador_admin_handover_log
				WHERE ShopNo = @ShopNo
				ORDER BY SeqNo DESC
				LIMIT 1
            ";
            }
        }

        public static string SelectBankMoney
        {
            get {
                return @"
                SELECT IFNULL(SUM(Cash), 0) AS BankMoney
				FROM bralador_report_log
				WHERE ShopNo = @ShopNo
					AND Cate IN (10101, 10102, 10104, 10301, 10302, 10304, 10505, 10506, 10405)
					AND EndTime > @ChangeDate
					AND EndTime <= NOW()
					AND (KioskNo IS NULL OR KioskNo = 0)
            ";
            }
        }

        /// <summary>
        /// Lists the shop's non-deleted kiosks ordered by KioskNo, and each KioskNo can feed the
        /// per-kiosk queries below.
        /// </summary>
        public static string SelectKioskInfo
        {
            get {
                return @"
                SELECT 
					KioskNo, KioskType, KioskName, KioskUniqueCode, CashInOutCheck 
					, DATE_FORMAT(RegDate, '%Y-%m-%d %H:%i:%S') AS RegDate
				FROM bralador_kiosk_info 
				WHERE ShopNo = @ShopNo AND IsDelete = 0 
				ORDER BY KioskNo
            ";
            }
        }

        /// <summary>
        /// Adds the three safe columns of one kiosk's newest safe-log row (highest SeqNo). With no
        /// row nothing is returned, not 0, so the caller must handle an empty result.
        /// </summary>
        public static string SelectRecentKioskSafeMoney
        {
            get {
                return @"
                SELECT (DepositSafe + PaperSafe + CoinSafe) AS Money 
				FROM bralador_kiosk_safe_log 
				WHERE ShopNo = @ShopNo AND KioskNo = @KioskNo
				ORDER BY SeqNo DESC
				LIMIT 1
            ";
            }
        }

        public static string SelectKioskWithdrawMoney
        {
            get {
                return @"
                SELECT IFNULL(SUM(WithdrawMoney), 0) AS WithdrawMoney, IFNULL(SUM(LossMoney), 0) AS LossMoney
				FROM bralador_kiosk_withdraw_log
				WHERE ShopNo = @ShopNo
					AND EndTime > @StartDate
					AND EndTime <= @EndDate
					AND KioskNo = @KioskNo
            ";
            }
        }

        public static string SelectRecentKioskWithdrawInfo
        {
            get {
                return @"
                SELECT DATE_FORMAT(EndTime, '%Y-%m-%d %H:%i:%S') AS EndTime, NextMoney
				FROM bralador_kiosk_withdraw_log
				WHERE ShopNo = @ShopNo
					AND EndTime <= @ChangeDate
					AND KioskNo = @KioskNo
				ORDER BY SeqNo DESC
				LIMIT 1
            ";
            }
        }

        /// <summary>
        /// Each inner branch is an aggregate without GROUP BY, so each yields exactly one row;
        /// UNION ALL stacks the two rows and the outer SUM folds them into one. The first branch
        /// splits sale cash into PC and goods parts. The second counts Cate 10505 only when
        /// KioskTid is non-empty and puts that total into both KioskSaleCash and KioskCashInMoney.
        /// Example: PC cash 3000, goods cash 2000 and 10505 cash 5000 give KioskSaleCash 10000,
        /// KioskPcCash 3000, KioskGoodsCash 2000 and KioskCashInMoney 5000.
        /// </summary>
        public static string SelectKioskSaleInfo
        {
            get {
                return @"
				SELECT IFNULL(SUM(KioskSaleCash), 0) AS KioskSaleCash
					, IFNULL(SUM(KioskPcCash), 0) AS KioskPcCash
					, IFNULL(SUM(KioskGoodsCash), 0) AS KioskGoodsCash
					, IFNULL(SUM(KioskCashInMoney), 0) AS KioskCashInMoney
				FROM
				(
					SELECT IFNULL(SUM(Cash), 0) AS KioskSaleCash
						, IFNULL(SUM(CASE WHEN Cate IN (10101, 10102, 10104) THEN Cash ELSE 0 END ), 0) AS KioskPcCash
						, IFNULL(SUM(CASE WHEN Cate IN (10301, 10302, 10304) THEN Cash ELSE 0 END ), 0) AS KioskGoodsCash
						, 0 AS KioskCashInMoney
					FROM bralador_report_log
					WHERE ShopNo = @ShopNo
						AND Cate IN (10101, 10102, 10104, 10301, 10302, 10304)
						AND EndTime > @StartDate
						AND EndTime <= @EndDate
						AND KioskNo = @KioskNo
					UNION ALL
					SELECT IFNULL(SUM(Cash), 0) AS KioskSaleCash
						, 0 AS KioskPcCash
						, 0 AS KioskGoodsCash
						, IFNULL(SUM(Cash), 0) AS KioskCashInMoney
					FROM bralador_report_log
					WHERE ShopNo = @ShopNo
						AND Cate IN (10505)
						AND EndTime > @StartDate
						AND EndTime <= @EndDate
						AND KioskNo = @KioskNo
						AND KioskTid IS NOT NULL AND LENGTH(KioskTid) > 0
				) X
            ";
            }
        }

        public static string SelectKioskContentsSaleInfo
        {
            get {
                return @"
				SELECT IFNULL(SUM(Amount), 0) AS KioskContentsSaleMoney
					, IFNULL(SUM(Cash), 0) AS KioskContentsSaleCash
				FROM bralador_kiosk_contents_sale_log
				WHERE ShopNo = @ShopNo
					AND SaleDate > @StartDate
					AND SaleDate <= @EndDate
					{0}
            ";
            }
        }

        /// <summary>
        /// Computes every report total for a handover window in one pass over the report log, using
        /// conditional SUMs to route each Cate into its own column. The Amount columns keep sales
        /// and refunds apart (PcMoney versus RefundPcMoney), while the Cash columns merge them per
        /// group. The kiosk columns repeat these splits only for KioskNo &gt; 0, and the kiosk
        /// cash-in and cash-out sums also require a non-empty KioskTid. IFNULL on each column makes
        /// an empty window yield one row of zeros.
        /// </summary>
        public static string SelectHandoverReportInfo
        {
            get {
                return @"
				SELECT 
					IFNULL(SUM(CASE WHEN Cate IN (10101, 10102) THEN Amount ELSE 0 END ), 0) AS PcMoney
					, IFNULL(SUM(CASE WHEN Cate = 10104 THEN Amount ELSE 0 END ), 0) AS RefundPcMoney
					, IFNULL(SUM(CASE WHEN Cate IN (10301, 10302) THEN Amount ELSE 0 END ), 0) AS GoodsMoney
					, IFNULL(SUM(CASE WHEN Cate = 10304 THEN Amount ELSE 0 END ), 0) AS RefundGoodsMoney
					, IFNULL(SUM(CASE WHEN Cate = 10405 THEN Amount ELSE 0 END ), 0) AS ChargeMoney
					
					, IFNULL(SUM(CASE WHEN Cate IN (10101, 10102, 10104) THEN Cash ELSE 0 END ), 0) AS PcCash
					, IFNULL(SUM(CASE WHEN Cate IN (10301, 10302, 10304) THEN Cash ELSE 0 END ), 0) AS GoodsCash
					, IFNULL(SUM(CASE WHEN Cate = 10405 THEN Cash ELSE 0 END ), 0) AS ChargeCash	
					, IFNULL(SUM(CASE WHEN Cate = 10505 THEN Cash ELSE 0 END ), 0) AS CashInMoney
					, IFNULL(SUM(CASE WHEN Cate = 10506 THEN Cash ELSE 0 END ), 0) AS CashOutMoney
					
					, IFNULL(SUM(CASE WHEN Cate IN (10101, 10102, 10104) AND KioskNo > 0 THEN Amount ELSE 0 END ), 0) AS KioskPcMoney
					, IFNULL(SUM(CASE WHEN Cate IN (10301, 10302, 10304) AND KioskNo > 0 THEN Amount ELSE 0 END ), 0) AS KioskGoodsMoney					
					, IFNULL(SUM(CASE WHEN Cate IN (10101, 10102, 10104) AND KioskNo > 0 THEN Cash ELSE 0 END ), 0) AS KioskPcCash
					, IFNULL(SUM(CASE WHEN Cate IN (10301, 10302, 10304) AND KioskNo > 0 THEN Cash ELSE 0 END ), 0) AS KioskGoodsCash
					, IFNULL(SUM(CASE WHEN Cate = 10505 AND KioskNo > 0 AND KioskTid IS NOT NULL AND LENGTH(KioskTid) > 0 THEN Cash ELSE 0 END ), 0) AS KioskCashInMoney
					, IFNULL(SUM(CASE WHEN Cate = 10506 AND KioskNo > 0 AND KioskTid IS NOT NULL AND LENGTH(KioskTid) > 0 THEN Cash ELSE 0 END ), 0) AS KioskCashOutMoney
					
					, IFNULL(SUM(DischargeMoney), 0) AS DischargeMoney
				FROM bralador_report_log
				WHERE ShopNo = @ShopNo
					AND Cate IN (10101, 10102, 10104, 10301, 10302, 10304, 10505, 10506, 10405)
					AND EndTime > @StartDate
					AND EndTime <= @EndDate
            ";
            }
        }

        /// <summary>
        /// Loads one stored handover by shop and HandoverNo. Refund amounts are added into PcMoney
        /// and GoodsMoney here, although InsertHandoverLog stores them in separate columns.
        /// KioskBankMoney adds the three stored kiosk out amounts.
        /// </summary>
        public static string SelectHandoverInfo
        {
            get {
                return @"
				SELECT FromAdmin, ToAdmin
					, DATE_FORMAT(StartDate, '%Y-%m-%d %H:%i:%S') AS StartDate
					, DATE_FORMAT(RegDate, '%Y-%m-%d %H:%i:%S') AS RegDate
					, InsuMoney, (PcMoney + RefundPcMoney) PcMoney, (GoodsMoney + RefundGoodsMoney) GoodsMoney, ChargeMoney
					, CashInMoney, CashOutMoney
					, BankMoney, OutMoney, NextMoney, LossMoney
					, (KioskOutMoney + KioskOutMoney2 + KioskOutMoney3) AS KioskBankMoney
					, KioskSaleMoney, KioskContentsMoney, KioskCashInOutMoney, KioskLossMoney 
					, Memo
				FROM bralador_admin_handover_log
				WHERE ShopNo = @ShopNo 
					AND HandoverNo = @HandoverNo
            ";
            }
        }

        public static string SelectHandoverInfoNo
        {
            get {
                return @"
                SELECT SUM(CASE WHEN TP = 1 THEN HandoverNo ELSE 0 END) PrevHandoverNo, 
					SUM(CASE WHEN TP = 2 THEN HandoverNo ELSE 0 END) NextHandoverNo 
				FROM 
				( 
					SELECT 1 TP, IFNULL(MAX(HandoverNo), 0) HandoverNo 
					From bralador_admin_handover_log Where ShopNo = @ShopNo And HandoverNo < @HandoverNo
					UNION ALL
					SELECT 2 TP, IFNULL(MIN(HandoverNo), 0) HandoverNo 
					From bralador_admin_handover_log Where ShopNo = @ShopNo And HandoverNo > @HandoverNo
				) X
            ";
            }
        }
            
        /// <summary>
        /// Writes one handover row in which every column, HandoverNo included, comes from a bound
        /// parameter, so the caller must supply the number. SelectRecentHandoverInfo and
        /// SelectHandoverInfo read these values back, and the three kiosk insu/out pairs correspond
        /// to the three KioskOutMoney columns summed there.
        /// </summary>
        public static string InsertHandoverLog
        {
            get {
                return @"
                INSERT INTO bralador_admin_handover_log (
					ShopNo, HandoverNo, StartDate, RegDate, ToAdmin, FromAdmin, InsuMoney
					, PcMoney, GoodsMoney, CashInMoney, CashOutMoney, ChargeMoney, RefundPcMoney, RefundGoodsMoney
					, BankMoney,OutMoney,NextMoney, LossMoney, Memo, Flag, DischargeMoney
					, KioskInsuMoney, KioskOutMoney, KioskInsuMoney2, KioskOutMoney2, KioskInsuMoney3, KioskOutMoney3
					, KioskSaleMoney, KioskContentsMoney, KioskCashInOutMoney, KioskLossMoney
				) VALUES (
					@ShopNo, @HandoverNo, @StartDate, @RegDate, @ToAdmin, @FromAdmin, @InsuMoney
					, @PcMoney, @GoodsMoney, @CashInMoney, @CashOutMoney, @ChargeMoney, @RefundPcMoney, @RefundGoodsMoney
					, @BankMoney, @OutMoney, @NextMoney, @LossMoney, @Memo, @Flag, @DischargeMoney
					, @KioskInsuMoney, @KioskOutMoney, @KioskInsuMoney2, @KioskOutMoney2, @KioskInsuMoney3, @KioskOutMoney3
					, @KioskSaleMoney, @KioskContentsMoney, @KioskCashInOutMoney, @KioskLossMoney
				)
            ";
            }
        }

        public static string InsertHandoverGoodsLog
        {
            get {
                return @"
				INSERT INTO bralador_admin_handover_goods_log (
					ShopNo, HandoverNo, GoodsNo, GoodsName
					, IncomeCount, ReturnCount, SaleCount, RefundCount, LossCount, RestCount, StockCount, FixPayCount
					, RegDate
				)
				SELECT A.ShopNo, @HandoverNo, A.GoodsNo, A.GoodsName
					, IFNULL(SUM(A.IncomeCount), 0) AS IncomeCount
					, IFNULL(SUM(A.ReturnCount), 0) AS ReturnCount
					, (IFNULL(SUM(A.PrePayCount), 0) + IFNULL(SUM(A.RefundCount), 0) + IFNULL(SUM(A.FixPayCount), 0)) AS SaleCount
					, IFNULL(SUM(A.RefundCount), 0) AS RefundCount
					, IFNULL(SUM(A.LossCount), 0) AS LossCount
					, IFNULL(A.DisplayCount, 0) AS RestCount
					, IFNULL(A.GoodsCount, 0) AS StockCount
					, IFNULL(SUM(A.FixPayCount), 0) AS FixPayCount
					, @RegDate
				FROM
				(
					SELECT G.ShopNo, G.GoodsNo, G.GoodsName, G.GoodsCount, G.DisplayCount
						, IFNULL(GL.IncomeCount, 0) AS IncomeCount
						, IFNULL(GL.LossCount, 0) AS LossCount
						, IFNULL(GL.PrePayCount, 0) AS PrePayCount
						, IFNULL(GL.RefundCount, 0) AS RefundCount
						, IFNULL(GL.ReturnCount, 0) AS ReturnCount
						, IFNULL(GL.FixPayCount, 0) AS FixPayCount
					FROM bralador_goods G
						INNER JOIN (
								SELECT ShopNo, GoodsNo
									, SUM(CASE WHEN Cate = 0 THEN GoodsCount ELSE 0 END) AS IncomeCount
									, SUM(CASE WHEN Cate = 1 THEN GoodsCount ELSE 0 END) AS LossCount
									, SUM(CASE WHEN Cate = 2 THEN GoodsCount ELSE 0 END) AS PrePayCount
									, SUM(CASE WHEN Cate = 5 THEN GoodsCount ELSE 0 END) AS RefundCount
									, SUM(CASE WHEN Cate = 6 THEN GoodsCount ELSE 0 END) AS ReturnCount
									, SUM(CASE WHEN Cate = 7 THEN GoodsCount ELSE 0 END) AS FixPayCount
								FROM
								(
									SELECT ShopNo, GoodsNo, Cate, GoodsCount
									FROM bralador_goods_log
									WHERE ShopNo = @ShopNo
										AND RegDate BETWEEN @StartDate AND @RegDate
										AND Cate IN (0, 1, 2, 5, 6, 7)
								) X
								GROUP BY ShopNo, GoodsNo
							) GL ON G.ShopNo = GL.ShopNo AND G.GoodsNo = GL.GoodsNo	
					WHERE G.ShopNo = @ShopNo
					UNION ALL
					SELECT G.ShopNo, G.GoodsNo, G.GoodsName, G.GoodsCount, G.DisplayCount
						, 0 AS IncomeCount, 0 AS LossCount, 0 AS PrePayCount, 0 AS RefundCount
						, 0 AS ReturnCount, 0 AS FixPayCount
					FROM bralador_goods G
					WHERE G.ShopNo = @ShopNo AND G.IsDelete = 0
				) A
				GROUP BY A.ShopNo, A.GoodsNo, A.GoodsName, A.GoodsCount, A.DisplayCount
				ORDER BY A.GoodsNo
            ";
            }
        }

        #endregion
    }
}
