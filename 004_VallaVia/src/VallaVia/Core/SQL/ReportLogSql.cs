/*
 * Holds parameterized SQL text as static string properties for a report log table, its "_fc"
 * counterpart, a goods log and a daily summary table. Callers bind @-named parameters whose names
 * must match the placeholders. The two cancel statements share one WHERE filter, so
 * InsertReportLogFcCancel must run before DeleteReportCalcCancel; in the reverse order the copy
 * finds no rows. SelectGoodsLogOidList is a format template whose {0} slot must be filled before
 * it is sent to the database.
 */
namespace VallaVia.Core.SQL
{
    /// <summary>
    /// Has only expression-bodied getters and no fields, so there is no state to share or
    /// initialize.
    /// </summary>
    public static class ReportLogSql
    {
        #region npl_report_log

        /// <summary>
        /// The column list and the VALUES list match by position, so a new column has to be added
        /// to both lists at the same place. The caller must bind every @ name, CancelReason
        /// included.
        /// </summary>
        public static string InsertReportLog => @"
                INSERT INTO npl_report_log (
					ShopNo, VisitKey, TicketKey, PcNo, MemNo, MemName, MemSex, MemAge, GradeNo, GradeName
					, Cate, PayType, TicketNo, StartTime, EndTime, UseTime, PauseTime, ServiceTime
					, GameMoney, PaidGameDeductTime, SeatDeductTime, DayDeductTime
                    , PaymentType, ProductName, TotalAmount, Amount, Cash, DischargeMoney, DiscountMoney, Oid, PaymentInfo
                    , KioskNo, KioskTid, SalesShopName, FixPayMoney
					, JallaFenEventNo, RegAdmin, Detail, RegDate, RegTime, RegWeek, CancelReason
				) VALUES (
					@ShopNo, @VisitKey, @TicketKey, @PcNo, @MemNo, @MemName, @MemSex, @MemAge, @GradeNo, @GradeName
					, @Cate, @PayType, @TicketNo, @StartTime, @EndTime, @UseTime, @PauseTime, @ServiceTime
					, @GameMoney, @PaidGameDeductTime, @SeatDeductTime, @DayDeductTime
                    , @PaymentType, @ProductName, @TotalAmount, @Amount, @Cash, @DischargeMoney, @DiscountMoney, @Oid, @PaymentInfo
                    , @KioskNo, @KioskTid, @SalesShopName, @FixPayMoney
					, @JallaFenEventNo, @RegAdmin, @Detail, @RegDate, @RegTime, @RegWeek, @CancelReason
				);
            ";

        /// <summary>
        /// Uses the same columns as InsertReportLog, with SendYN and TmpIdx added just before
        /// CancelReason. Callers that reuse a report-log parameter set must also supply these two
        /// values.
        /// </summary>
        public static string InsertReportLogFc => @"
                INSERT INTO npl_report_log_fc (
					ShopNo, VisitKey, TicketKey, PcNo, MemNo, MemName, MemSex, MemAge, GradeNo, GradeName
					, Cate, PayType, TicketNo, StartTime, EndTime, UseTime, PauseTime, ServiceTime
					, GameMoney, PaidGameDeductTime, SeatDeductTime, DayDeductTime
                    , PaymentType, ProductName, TotalAmount, Amount, Cash, DischargeMoney, DiscountMoney, Oid, PaymentInfo
                    , KioskNo, KioskTid, SalesShopName, FixPayMoney
					, JallaFenEventNo, RegAdmin, Detail, RegDate, RegTime, RegWeek, SendYN, TmpIdx, CancelReason
				) VALUES (
					@ShopNo, @VisitKey, @TicketKey, @PcNo, @MemNo, @MemName, @MemSex, @MemAge, @GradeNo, @GradeName
					, @Cate, @PayType, @TicketNo, @StartTime, @EndTime, @UseTime, @PauseTime, @ServiceTime
					, @GameMoney, @PaidGameDeductTime, @SeatDeductTime, @DayDeductTime
                    , @PaymentType, @ProductName, @TotalAmount, @Amount, @Cash, @DischargeMoney, @DiscountMoney, @Oid, @PaymentInfo
                    , @KioskNo, @KioskTid, @SalesShopName, @FixPayMoney
					, @JallaFenEventNo, @RegAdmin, @Detail, @RegDate, @RegTime, @RegWeek, @SendYN, @TmpIdx, @CancelReason
				);
            ";

        #endregion

        #region npl_goods_log

        public static string InsertGoodsLog => @"
                INSERT INTO npl_goods_log (
                    ShopNo, GoodsNo, GoodsName, GoodsType, CategoryName
                    , VisitKey, TicketKey, PcNo, MemNo, MemName, MemSex, MemAge, GradeNo, GradeName
                    , Cate, GoodsMoney, GoodsCount, TotalAmount, Amount, Cash, DiscountMoney, DischargeMoney
                    , GoodsMemo, RegDate, RegAdmin
                    , Oid, OrderType, OrderRequest, PaymentType, TicketPayMoney, TicketPayTime
                    , JallaFenEventNo, KioskNo, KioskTid, OrderIdx, SetParentGoodsNo, OptionParentGoodsNo, PaymentInfo
				) VALUES (
                    @ShopNo, @GoodsNo, @GoodsName, @GoodsType, @CategoryName
                    , @VisitKey, @TicketKey, @PcNo, @MemNo, @MemName, @MemSex, @MemAge, @GradeNo, @GradeName
                    , @Cate, @GoodsMoney, @GoodsCount, @TotalAmount, @Amount, @Cash, @DiscountMoney, @DischargeMoney
                    , @GoodsMemo, @RegDate, @RegAdmin
                    , @Oid, @OrderType, @OrderRequest, @PaymentType, @TicketPayMoney, @TicketPayTime
                    , @JallaFenEventNo, @KioskNo, @KioskTid, @OrderIdx, @SetParentGoodsNo, @OptionParentGoodsNo, @PaymentInfo
				)
            ";

        #endregion

        #region 통계

        public static string DeleteReportCalcCancel => @"
                DELETE FROM npl_report_log
                WHERE ShopNo = @ShopNo
                    AND VisitKey = @VisitKey
                    AND Cate IN ('10101', '10102')
	                AND PaymentType = -1
                    AND EndTime = @EndTime
            ";

        public static string InsertReportLogFcCancel => @"
                INSERT INTO npl_report_log_fc (
					ShopNo, VisitKey, TicketKey, PcNo, MemNo, MemName, MemSex, MemAge, GradeNo, GradeName
					, Cate, PayType, TicketNo, StartTime, EndTime, UseTime, PauseTime, ServiceTime
					, GameMoney, PaidGameDeductTime, SeatDeductTime, DayDeductTime
                    , PaymentType, ProductName, TotalAmount, Amount, Cash, DischargeMoney, DiscountMoney, Oid, PaymentInfo
                    , KioskNo, KioskTid, SalesShopName, FixPayMoney
					, JallaFenEventNo, RegAdmin, Detail, RegDate, RegTime, RegWeek, SendYN, TmpIdx
				)
                SELECT ShopNo, VisitKey, TicketKey, PcNo, MemNo, MemName, MemSex, MemAge, GradeNo, GradeName
					, @Cate, PayType, TicketNo, StartTime, EndTime, -UseTime, -PauseTime, -ServiceTime
					, -GameMoney, -PaidGameDeductTime, -SeatDeductTime, -DayDeductTime
                    , PaymentType, ProductName, -TotalAmount, -Amount, -Cash, -DischargeMoney, -DiscountMoney, Oid, PaymentInfo
                    , KioskNo, KioskTid, SalesShopName, -FixPayMoney
					, JallaFenEventNo, RegAdmin, Detail, RegDate, RegTime, RegWeek, 0, 0
				FROM npl_report_log
				WHERE ShopNo = @ShopNo
                    AND VisitKey = @VisitKey
                    AND Cate IN ('10101', '10102')
	                AND PaymentType = -1
                    AND EndTime = @EndTime
            ";

        #endregion

        #region 매출

        /// <summary>
        /// Reads the payment rows for one Oid in one Cate. PaymentType &gt; -1 excludes the -1 rows
        /// that the cancel statements work on.
        /// </summary>
        public static string SelectReportPaymentInfo => @"
                SELECT VisitKey, TotalAmount, Amount, Cash, DiscountMoney, PaymentInfo
				FROM npl_report_log
				WHERE ShopNo = @ShopNo
                    AND Cate = @Cate
					AND Oid = @Oid
                    AND PaymentType > -1
            ";

        #endregion

        #region 상품내역

        /// <summary>
        /// {0} must be replaced with string formatting, either by an extra clause that starts with
        /// AND or by nothing. The template has no other braces, so formatting changes only that
        /// slot. Cate is compared here with the numbers 2 and 7, not with quoted strings. Rows come
        /// back in SeqNo order.
        /// </summary>
        public static string SelectGoodsLogOidList => @"
                SELECT PcNo, GoodsNo, GoodsName, GoodsType, CategoryName, OrderType
                    , GoodsMoney, GoodsCount, TotalAmount, Amount, Cash, DiscountMoney, TicketPayMoney, TicketPayTime
                    , OrderIdx, OptionParentGoodsNo, JallaFenEventNo, PaymentInfo
				FROM npl_goods_log
				WHERE ShopNo = @ShopNo
                    AND Oid = @Oid
                    AND SetParentGoodsNo = @SetParentGoodsNo
                    AND Cate IN (2, 7)
                    {0}
                ORDER BY SeqNo
            ";

        #endregion

        #region 일보

        /// <summary>
        /// Inserts one summary row per call, with parameters bound by name. Aggregates such as
        /// PcUseRate and the member counts must be computed by the caller beforehand.
        /// </summary>
        public static string InsertReportList => @"
                INSERT INTO npl_report_list (
					ShopNo, MaxPC, VisitCnt, UseTime, PcUseRate, Member, MemberMale, MemberFeMale
                    , PcMoney, GoodsMoney, DischargeMoney, CashMoney, AlvafenCashMoney
                    , GuestCnt, LocalMemberCnt, JallaFenMemberCnt, RegDate
				) VALUES (
					@ShopNo, @MaxPC, @VisitCnt, @UseTime, @PcUseRate, @Member, @MemberMale, @MemberFeMale
                    , @PcMoney, @GoodsMoney, @DischargeMoney, @CashMoney, @AlvafenCashMoney
                    , @GuestCnt, @LocalMemberCnt, @JallaFenMemberCnt, @RegDate
				)
            ";

        #endregion
    }
}
