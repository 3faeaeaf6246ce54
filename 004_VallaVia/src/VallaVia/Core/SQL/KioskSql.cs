/*
 * Holds the MySQL text for kiosk records, each exposed as a static string property, with values
 * passed in as @-named parameters rather than spliced into the text. The queries cover kiosk
 * details and change settings, the safe log of note and coin counts, the withdraw log, and sale,
 * contents and refund totals. Almost every statement is limited to one @ShopNo and @KioskNo. The
 * totals are taken over a range, either between two kiosk transaction ids or between two
 * registration times, and the withdraw log stores MaxKioskTid and StartTime/EndTime columns of the
 * same kind.
 */
namespace VallaVia.Core.SQL
{
    /// <summary>
    /// Has no state; each getter returns the same literal text on every call, so the class only
    /// supplies SQL and runs nothing itself.
    /// </summary>
    public class KioskSql
    {
        /// <summary>
        /// Returns at most one row for the kiosk, skipping rows whose IsDelete flag is set; RegDate
        /// comes back as year-month-day hour:minute:second text, not as a date value.
        /// </summary>
        public static string SelectKioskInfo
        {
            get
            {
                return @"
                SELECT KioskNo, KioskType, KioskName, KioskUniqueCode, CashInOutCheck
                    , DATE_FORMAT(RegDate, '%Y-%m-%d %H:%i:%S') AS RegDate
				FROM bralador_kiosk_info 
				WHERE ShopNo = @ShopNo AND KioskNo = @KioskNo AND IsDelete = 0 
            ";
            }
        }

        /// <summary>
        /// Returns the kiosk's change settings row without an IsDelete filter, so matching on
        /// ShopNo and KioskNo is the only condition.
        /// </summary>
        public static string SelectKioskChangeSet
        {
            get
            {
                return @"
                SELECT PaperChangeA, PaperChangeB, PaperChangeC, Use500, Use100, LackNotice
                    , Alert10000, Alert5000, Alert1000, Alert500, Alert100, AlertUse, AlertUseLimit
                    , CoinSafeUse, CoinOutUse 
				FROM bralador_kiosk_change_set 
				WHERE ShopNo = @ShopNo AND KioskNo = @KioskNo 
            ";
            }
        }

        /// <summary>
        /// Changes only LackNotice and leaves every other setting column untouched; if no row
        /// matches the shop and kiosk, nothing is updated.
        /// </summary>
        public static string UpdateKioskChangeSetLackNotice
        {
            get
            {
                return @"
                UPDATE bralador_kiosk_change_set 
				SET 
					LackNotice = @LackNotice
				WHERE ShopNo = @ShopNo AND KioskNo = @KioskNo 
            ";
            }
        }

        /// <summary>
        /// The {0} after the Cate condition is a format slot, so the text must be filled, for
        /// example by string.Format, before it is sent; a literal {0} is not valid SQL. Without a
        /// GROUP BY the query always returns one row, and with no matching rows every SUM is NULL.
        /// </summary>
        public static string SelectKioskSafeInfo
        {
            get
            {
                return @"
				SELECT 
                    SUM(Insert50000Cnt) Insert50000Cnt, SUM(Insert10000Cnt) Insert10000Cnt, SUM(Insert5000Cnt) Insert5000Cnt
                    , SUM(Insert1000Cnt) Insert1000Cnt, SUM(Insert500Cnt) Insert500Cnt, SUM(Insert100Cnt) Insert100Cnt
                    , SUM(Change10000Cnt) Change10000Cnt, SUM(Change5000Cnt) Change5000Cnt
                    , SUM(Change1000Cnt) Change1000Cnt, SUM(Change500Cnt) Change500Cnt, SUM(Change100Cnt) Change100Cnt
				FROM bralador_kiosk_safe_log
				WHERE ShopNo = @ShopNo
					AND KioskNo = @KioskNo
                    And Cate < 3
                    {0}
            ";
            }
        }

        /// <summary>
        /// Same filter and {0} slot as SelectKioskSafeInfo, but only the change-count sums are
        /// returned.
        /// </summary>
        public static string SelectKioskChangeSafeInfo
        {
            get
            {
                return @"
				SELECT SUM(Change10000Cnt) Change10000Cnt, SUM(Change5000Cnt) Change5000Cnt
                    , SUM(Change1000Cnt) Change1000Cnt, SUM(Change500Cnt) Change500Cnt, SUM(Change100Cnt) Change100Cnt
				FROM bralador_kiosk_safe_log
				WHERE ShopNo = @ShopNo
					AND KioskNo = @KioskNo
                    And Cate < 3
                    {0}
            ";
            }
        }

        /// <summary>
        /// Same filter and {0} slot as SelectKioskSafeInfo, but only the insert-count sums are
        /// returned.
        /// </summary>
        public static string SelectKioskDepositSafeInfo
        {
            get
            {
                return @"
				SELECT SUM(Insert50000Cnt) Insert50000Cnt, SUM(Insert10000Cnt) Insert10000Cnt, SUM(Insert5000Cnt) Insert5000Cnt
                    , SUM(Insert1000Cnt) Insert1000Cnt, SUM(Insert500Cnt) Insert500Cnt, SUM(Insert100Cnt) Insert100Cnt
				FROM bralador_kiosk_safe_log
				WHERE ShopNo = @ShopNo
					AND KioskNo = @KioskNo
                    And Cate < 3
                    {0}
            ";
            }
        }

        public static string SelectKioskWithdrawSafeInfo
        {
            get
            {
                return @"
                SELECT 
	                IFNULL(SUM(Insert50000Cnt), 0) Insert50000Cnt
	                , IFNULL(SUM(Insert10000Cnt), 0) Insert10000Cnt
	                , IFNULL(SUM(Insert5000Cnt), 0) Insert5000Cnt
	                , IFNULL(SUM(Insert1000Cnt), 0) Insert1000Cnt
	                , IFNULL(SUM(Insert500Cnt), 0) Insert500Cnt
	                , IFNULL(SUM(Insert100Cnt), 0) Insert100Cnt	
	                , IFNULL(SUM(Change10000Cnt), 0) Change10000Cnt
	                , IFNULL(SUM(Change5000Cnt), 0) Change5000Cnt
	                , IFNULL(SUM(Change1000Cnt), 0) Change1000Cnt
                    , IFNULL(SUM(Change500Cnt), 0) Change500Cnt
                    , IFNULL(SUM(Change100Cnt), 0) Change100Cnt
                FROM
                (
				    SELECT 
	                    SUM(Insert50000Cnt) AS Insert50000Cnt
	                    , SUM(Insert10000Cnt) AS Insert10000Cnt
	                    , SUM(Insert5000Cnt) AS Insert5000Cnt
                        , SUM(Insert1000Cnt) AS Insert1000Cnt
	                    , SUM(Insert500Cnt) AS Insert500Cnt
	                    , SUM(Insert100Cnt) AS Insert100Cnt
	                    , 0 AS Change10000Cnt
	                    , 0 AS Change5000Cnt
	                    , 0 AS Change1000Cnt
                        , 0 AS Change500Cnt
	                    , 0 AS Change100Cnt
                    FROM bralador_kiosk_safe_log
                    WHERE ShopNo = @ShopNo
	                    AND KioskNo = @KioskNo
                        And Cate = 1
	                    And RegDate > @StartTime And RegDate <= @RegDate
                    UNION ALL
                    SELECT 
	                    0 AS Insert50000Cnt
	                    , 0 AS Insert10000Cnt
	                    , 0 AS Insert5000Cnt
                        , 0 AS Insert1000Cnt
	                    , 0 AS Insert500Cnt
	                    , 0 AS Insert100Cnt
	                    , SUM(Change10000Cnt) AS Change10000Cnt
	                    , SUM(Change5000Cnt) AS Change5000Cnt
                        , SUM(Change1000Cnt) AS Change1000Cnt
                        , SUM(Change500Cnt) AS Change500Cnt
	                    , SUM(Change100Cnt) AS Change100Cnt
                    FROM bralador_kiosk_safe_log
                    WHERE ShopNo = @ShopNo
	                    AND KioskNo = @KioskNo
                        And Cate < 3
	                    And RegDate > @StartTime And RegDate <= @RegDate
                ) X
            ";
            }
        }

        /// <summary>
        /// Uses the same time window and Cate &lt; 3 filter for both insert and change coins,
        /// unlike the Cate = 1 insert rule above; plain SUM with no IFNULL returns NULL columns
        /// when nothing matches.
        /// </summary>
        public static string SelectKioskWithdrawSafeInfo_Coin
        {
            get
            {
                return @"
				SELECT 
	                SUM(Insert500Cnt) AS Insert500Cnt
	                , SUM(Insert100Cnt) AS Insert100Cnt
	                , SUM(Change500Cnt) AS Change500Cnt
	                , SUM(Change100Cnt) AS Change100Cnt
                FROM bralador_kiosk_safe_log
                WHERE ShopNo = @ShopNo
	                AND KioskNo = @KioskNo
                    And Cate < 3
	                And RegDate > @StartTime And RegDate <= @RegDate
            ";
            }
        }

        /// <summary>
        /// Has no Cate filter and returns one row per Cate found in the window, so a Cate with no
        /// rows in that time range is absent from the result instead of showing zeros.
        /// </summary>
        public static string SelectKioskWithdrawSafeInfo2
        {
            get
            {
                return @"
				SELECT Cate
	                , SUM(Insert50000Cnt) AS Insert50000Cnt
	                , SUM(Insert10000Cnt) AS Insert10000Cnt
	                , SUM(Insert5000Cnt) AS Insert5000Cnt
                    , SUM(Insert1000Cnt) AS Insert1000Cnt
	                , SUM(Insert500Cnt) AS Insert500Cnt
	                , SUM(Insert100Cnt) AS Insert100Cnt
	                , SUM(Change10000Cnt) AS Change10000Cnt
	                , SUM(Change5000Cnt) AS Change5000Cnt
                    , SUM(Change1000Cnt) AS Change1000Cnt
	                , SUM(Change500Cnt) AS Change500Cnt
	                , SUM(Change100Cnt) AS Change100Cnt
                FROM bralador_kiosk_safe_log
                WHERE ShopNo = @ShopNo
	                AND KioskNo = @KioskNo
                    And RegDate > @StartTime And RegDate <= @RegDate
                GROUP BY Cate
            ";
            }
        }

        /// <summary>
        /// Picks the single withdraw log row with the highest SeqNo for the kiosk, and returns no
        /// row if none exists. Its MaxKioskTid, NextMoney and per-note counts are the values
        /// recorded on that row.
        /// </summary>
        public static string SelectKioskWithdrawInfo
        {
            get
            {
                return @"
                SELECT KioskNo
                    , DATE_FORMAT(StartTime, '%Y-%m-%d %H:%i:%S') AS StartTime
                    , DATE_FORMAT(EndTime, '%Y-%m-%d %H:%i:%S') AS EndTime
                    , MaxKioskTid, NextMoney
	                , transfer10000Cnt, transfer5000Cnt, transfer1000Cnt, transfer500Cnt, transfer100Cnt	
	                , Deposit10000Cnt, Deposit5000Cnt, Deposit1000Cnt , Deposit50000Cnt, Deposit500Cnt, Deposit100Cnt 
                FROM bralador_kiosk_withdraw_log
                WHERE ShopNo = @ShopNo 
	                AND KioskNo = @KioskNo
                ORDER BY SeqNo DESC
                LIMIT 1
            ";
            }
        }

        public static string SelectKioskWithdrawSaleData
        {
            get
            {
                return @"
                SELECT IFNULL(SUM(Amount), 0) AS Amount
					, IFNULL(SUM(CASE WHEN Cate IN (10101, 10102, 10104) THEN Amount ELSE 0 END ), 0) AS PcAmount
					, IFNULL(SUM(CASE WHEN Cate IN (10301, 10302, 10304) THEN Amount ELSE 0 END ), 0) AS GoodsAmount
					, IFNULL(SUM(CASE WHEN Cate = 10505 THEN Amount ELSE 0 END ), 0) AS CashInMoney
				FROM bralador_report_log
				WHERE ShopNo = @ShopNo
                    AND KioskNo = @KioskNo
                    And KioskTid > @StartKioskTid AND KioskTid <= @MaxKioskTid
					AND Cate IN (10101, 10102, 10104, 10301, 10302, 10304, 10505)
            ";
            }
        }

        /// <summary>
        /// Uses the same open-closed KioskTid range as the sale query, with Amount and Cash summed
        /// separately; IFNULL turns an empty range into 0.
        /// </summary>
        public static string SelectKioskContentsWithdrawSaleData
        {
            get
            {
                return @"
				SELECT IFNULL(SUM(Amount), 0) AS ContentsSaleMoney
					, IFNULL(SUM(Cash), 0) AS ContentsSaleCash
				FROM bralador_kiosk_contents_sale_log
				WHERE ShopNo = @ShopNo
					AND KioskNo = @KioskNo
                    And KioskTid > @StartKioskTid AND KioskTid <= @MaxKioskTid
            ";
            }
        }

        /// <summary>
        /// Only rows with positive Money are summed, so zero and negative entries in the range
        /// never change RefundMoney; an empty range gives 0.
        /// </summary>
        public static string SelectKioskWithdrawRefundData
        {
            get
            {
                return @"
				SELECT IFNULL(SUM(Money), 0) AS RefundMoney
				FROM bralador_cash_in_out
				WHERE ShopNo = @ShopNo
					AND KioskNo = @KioskNo
                    AND KioskTid > @StartKioskTid AND KioskTid <= @MaxKioskTid
                    AND Money > 0
            ";
            }
        }

        /// <summary>
        /// Matches one transaction id and safe sequence number; if several rows match, the one with
        /// the latest RegDate is returned.
        /// </summary>
        public static string SelectKioskSafeLogCheck
        {
            get
            {
                return @"
				SELECT KioskTid, DepositSafe, PaperSafe, CoinSafe, PaperSafe_Coin, CoinSafe_Coin
				FROM bralador_kiosk_safe_log
				WHERE ShopNo = @ShopNo
					AND KioskNo = @KioskNo
                    AND KioskTid = @KioskTid
                    AND SafeSeqNo = @SafeSeqNo
                ORDER BY RegDate Desc
                LIMIT 1
            ";
            }
        }

        /// <summary>
        /// Same columns as SelectKioskSafeLogCheck, but takes the newest row for the kiosk by
        /// RegDate regardless of transaction id.
        /// </summary>
        public static string SelectLastKioskSafeLog
        {
            get
            {
                return @"
				SELECT KioskTid, DepositSafe, PaperSafe, CoinSafe, PaperSafe_Coin, CoinSafe_Coin
				FROM bralador_kiosk_safe_log
				WHERE ShopNo = @ShopNo
					AND KioskNo = @KioskNo
                ORDER BY RegDate Desc
                LIMIT 1
            ";
            }
        }

        /// <summary>
        /// Every @-named value in the VALUES list must be bound before execution, because the
        /// column and value lists line up one to one, 43 of each.
        /// </summary>
        public static string InsertKioskWithdrawLog
        {
            get
            {
                return @"
                INSERT INTO bralador_kiosk_withdraw_log (
					ShopNo, KioskNo, StartTime, EndTime, RegAdmin, MaxKioskTid
                    , PcCharge, GoodsCharge, ContentsCharge, WithdrawMoney, LossMoney, DepositMoney, InsuMoney, NextMoney
                    , transfer10000Cnt, transfer5000Cnt, transfer1000Cnt, transfer500Cnt, transfer100Cnt
                    , Deposit50000Cnt, Deposit10000Cnt, Deposit5000Cnt, Deposit1000Cnt, Deposit500Cnt, Deposit100Cnt
                    , DepositCheck, PaperCheck, CoinCheck
                    , DepositSafe, PaperSafe, CoinSafe
                    , TotInsertMoney, TotChangeMoney, CashInOutCheck
                    , RefundMoney, PaperSafeCheck, PaperSafe_Coin, CoinSafeCheck, CoinSafe_Coin
				) VALUES (
					@ShopNo, @KioskNo, @StartTime, @EndTime, @RegAdmin, @MaxKioskTid
                    , @PcCharge, @GoodsCharge, @ContentsCharge, @WithdrawMoney, @LossMoney, @DepositMoney, @InsuMoney, @NextMoney
                    , @transfer10000Cnt, @transfer5000Cnt, @transfer1000Cnt, @transfer500Cnt, @transfer100Cnt
                    , @Deposit50000Cnt, @Deposit10000Cnt, @Deposit5000Cnt, @Deposit1000Cnt, @Deposit500Cnt, @Deposit100Cnt
                    , @DepositCheck, @PaperCheck, @CoinCheck
                    , @DepositSafe, @PaperSafe, @CoinSafe
                    , @TotInsertMoney, @TotChangeMoney, @CashInOutCheck
                    , @RefundMoney, @PaperSafeCheck, @PaperSafe_Coin, @CoinSafeCheck, @CoinSafe_Coin
				)
            ";
            }
        }

        public static string InsertKioskSafeLog
        {
            get
            {
                return @"
                INSERT INTO bralador_kiosk_safe_log (
					ShopNo, KioskNo, KioskTid, RegDate, Cate
                    , DepositSafe, PaperSafe, CoinSafe, PaperSafe_Coin, CoinSafe_Coin
                    , Insert50000Cnt, Insert10000Cnt, Insert5000Cnt, Insert1000Cnt, Insert500Cnt, Insert100Cnt
                    , Change10000Cnt, Change5000Cnt, Change1000Cnt, Change500Cnt, Change100Cnt
                    , ChangeB10000Cnt, ChangeB5000Cnt, ChangeB1000Cnt, ChangeC10000Cnt, ChangeC5000Cnt, ChangeC1000Cnt
                    , SafeSeqNo, Memo
				) VALUES (
					@ShopNo, @KioskNo, @KioskTid, @RegDate, @Cate
                    , @DepositSafe, @PaperSafe, @CoinSafe, @PaperSafe_Coin, @CoinSafe_Coin
                    , @Insert50000Cnt, @Insert10000Cnt, @Insert5000Cnt, @Insert1000Cnt, @Insert500Cnt, @Insert100Cnt
                    , @Change10000Cnt, @Change5000Cnt, @Change1000Cnt, @Change500Cnt, @Change100Cnt
                    , 0, 0, 0, 0, 0, 0
                    , @SafeSeqNo, @Memo
				)
            ";
            }
        }

        public static string SelectKioskContentsSaleInfoTid
        {
            get
            {
                return @"

                SELECT ContentsType, ContentsName
				FROM bralador_kiosk_contents_sale_log
				WHERE ShopNo = @ShopNo
					AND KioskNo = @KioskNo
                    AND KioskTid = @KioskTid
                    AND Status = @Status
            ";
            }
        }

        /// <summary>
        /// Inserts one contents sale row; its KioskTid, Amount and Cash are the values that
        /// SelectKioskContentsWithdrawSaleData later totals over a KioskTid range.
        /// </summary>
        public static string InsertKioskContentsSaleLog
        {
            get
            {
                return @"
                INSERT INTO bralador_kiosk_contents_sale_log (
					ShopNo, KioskNo, SaleDate, KioskTid, ContentsType, ContentsName
                    , RegAdmin, Amount, Cash, Oid, Status, Detail
				) VALUES (
					@ShopNo, @KioskNo, @SaleDate, @KioskTid, @ContentsType, @ContentsName
                    , @RegAdmin, @Amount, @Cash, @Oid, @Status, @Detail
				)
            ";
            }
        }
    }
}
