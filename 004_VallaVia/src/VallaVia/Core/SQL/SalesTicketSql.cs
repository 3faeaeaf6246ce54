/*
 * Holds the MySQL statement texts for sold tickets: reading, listing, counting, status and
 * remaining-time updates, refunds, expiry handling, and copying catalog data into a new sale. Each
 * property returns a fixed string whose @-names are bound as command parameters by the caller. A
 * sale is inserted with CalcVisitKey equal to VisitKey, and several sums test CalcVisitKey =
 * VisitKey to count only tickets bought during the visit being settled. Reads and updates mostly
 * keep rows with Status below 2. The open-ticket reads compare the current moment, packed as
 * weekday and time, against per-ticket usage windows.
 */
namespace VallaVia.Core.SQL
{
    /// <summary>
    /// Every member is a read-only property with no state, so statements can be fetched in any
    /// order. Properties whose text contains {0} must have that slot filled before execution; the
    /// texts hold no other braces.
    /// </summary>
    public static class SalesTicketSql
    {
        /// <summary>
        /// Returns a member's open, unexpired tickets that still have time left. The usage-time
        /// join packs the current moment as DAYOFWEEK * 1000000 + HHMMSS; for example Tuesday (3)
        /// at 14:05:09 gives 3140509. A row matches when that value lies inside [StartUsageTime,
        /// EndUsageTime], or, for a window whose start is greater than its end, when it is at or
        /// after the start or at or before the end. For example, start 7220000 and end 1060000
        /// match Sunday 03:00 (1030000). UseIndex is 1 for tickets with a matching window and 2
        /// otherwise, so those come first, then SeqNo order. TicketEndTime is the next date whose
        /// weekday equals EndWeekday, joined with EndTime; from Thursday (5) with EndWeekday 2 it
        /// adds 2 - 5 + 7 = 4 days.
        /// </summary>
        public static string SelectSalesTicketByMemNo
        {
            get
            {
                return @"
                SELECT S.TicketKey, S.VisitKey, S.TicketNo, S.TicketName, S.TicketType, S.MemNo, S.MemName, S.GradeNo
					, S.AvailTime, S.RemainTime, S.TicketMoney
					, S.PropDeductMoney, S.Buyable, S.UseGoods, S.Status, S.UseUsage
					, (CASE WHEN T.ShopNo IS NOT NULL THEN 1 ELSE 2 END) AS UseIndex
					, (
						CASE 
							WHEN T.ShopNo IS NOT NULL THEN 
								CONCAT(DATE(
									CASE 
										WHEN DAYOFWEEK(NOW()) = T.EndWeekday THEN NOW()
										WHEN DAYOFWEEK(NOW()) < T.EndWeekday THEN DATE_ADD(NOW(), INTERVAL (T.EndWeekday - DAYOFWEEK(NOW())) DAY)
										ELSE DATE_ADD(NOW(), INTERVAL (T.EndWeekday - DAYOFWEEK(NOW()) + 7) DAY)
									END), ' ', TIME_FORMAT(T.EndTime, '%H:%i:%s'))
							ELSE NULL 
						END) AS TicketEndTime
				FROM npl_sales_ticket S
					LEFT OUTER JOIN npl_sales_ticket_usage_time T 
						ON S.ShopNo = T.ShopNo 
							AND S.TicketKey = T.TicketKey
							AND 
							(
								(
									T.StartUsageTime <= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
									AND T.EndUsageTime >= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
								)
								OR
								(
									T.StartUsageTime > T.EndUsageTime
									AND (
										(DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) >= T.StartUsageTime
										OR (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) <= T.EndUsageTime
									)
								)
							)
				WHERE S.ShopNo = @ShopNo 
					AND S.MemNo = @MemNo 
					AND (CASE WHEN @GuestGradeNo = @GradeNo THEN S.GradeNo = @GradeNo ELSE S.GradeNo > @GuestGradeNo END)
					AND S.Status < 2 
					AND S.ExpireDate >= NOW() 
					AND S.RemainTime > 0
					AND (S.UseUsage = 0 OR (S.UseUsage = 1 AND T.TicketKey IS NOT NULL))	
				ORDER BY UseIndex, S.SeqNo
            ";
            }
        }

        /// <summary>
        /// Same columns, window test and ordering as the member query. It selects by visit instead
        /// of member and applies no grade rule. A ticket with UseUsage = 1 and no window covering
        /// the current moment is left out.
        /// </summary>
        public static string SelectSalesTicketByVisitKey
        {
            get
            {
                return @"
                SELECT S.TicketKey, S.VisitKey, S.TicketNo, S.TicketName, S.TicketType, S.MemNo, S.MemName, S.GradeNo
					, S.AvailTime, S.RemainTime, S.TicketMoney
					, S.PropDeductMoney, S.Buyable, S.UseGoods, S.Status, S.UseUsage
					, (CASE WHEN T.ShopNo IS NOT NULL THEN 1 ELSE 2 END) AS UseIndex
					, (
						CASE 
							WHEN T.ShopNo IS NOT NULL THEN 
								CONCAT(DATE(
									CASE 
										WHEN DAYOFWEEK(NOW()) = T.EndWeekday THEN NOW()
										WHEN DAYOFWEEK(NOW()) < T.EndWeekday THEN DATE_ADD(NOW(), INTERVAL (T.EndWeekday - DAYOFWEEK(NOW())) DAY)
										ELSE DATE_ADD(NOW(), INTERVAL (T.EndWeekday - DAYOFWEEK(NOW()) + 7) DAY)
									END), ' ', TIME_FORMAT(T.EndTime, '%H:%i:%s'))
							ELSE NULL 
						END) AS TicketEndTime
				FROM npl_sales_ticket S
					LEFT OUTER JOIN npl_sales_ticket_usage_time T 
						ON S.ShopNo = T.ShopNo 
							AND S.TicketKey = T.TicketKey
							AND 
							(
								(
									T.StartUsageTime <= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
									AND T.EndUsageTime >= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
								)
								OR
								(
									T.StartUsageTime > T.EndUsageTime
									AND (
										(DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) >= T.StartUsageTime
										OR (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) <= T.EndUsageTime
									)
								)
							)
				WHERE S.ShopNo = @ShopNo 
					AND S.VisitKey = @VisitKey 
					AND S.Status < 2 
					AND S.ExpireDate >= NOW() 
					AND S.RemainTime > 0
					AND (S.UseUsage = 0 OR (S.UseUsage = 1 AND T.TicketKey IS NOT NULL))	
				ORDER BY UseIndex, S.SeqNo
            ";
            }
        }

        public static string UpdateSalesTicketVisitKey
        {
            get
            {
                return @"
                UPDATE npl_sales_ticket 
				SET 
					VisitKey = @VisitKey, ModDate = NOW() 
				WHERE ShopNo = @ShopNo 
					AND MemNo = @MemNo 
					AND GradeNo > @GuestGradeNo
					AND Status < 2 
					AND ExpireDate >= NOW() 
					AND RemainTime > 0
            ";
            }
        }

        /// <summary>
        /// Sets Status to 1 only when both the ticket key and the visit key match, so a ticket
        /// attached to another visit is not changed.
        /// </summary>
        public static string UpdateSalesTicketStatusUse
        {
            get
            {
                return @"
                UPDATE npl_sales_ticket 
				SET 
					Status = 1, ModDate = NOW() 
				WHERE ShopNo = @ShopNo
					AND TicketKey = @TicketKey
					AND VisitKey = @VisitKey
            ";
            }
        }

        /// <summary>
        /// Sets Status to 2 and zeroes RemainTime for one ticket, whatever its visit or current
        /// status.
        /// </summary>
        public static string UpdateSalesTicketStatusEnd
        {
            get
            {
                return @"
                UPDATE npl_sales_ticket 
				SET 
					Status = 2, RemainTime = 0, ModDate = NOW() 
				WHERE ShopNo = @ShopNo
					AND TicketKey = @TicketKey 
            ";
            }
        }

        /// <summary>
        /// Sets Status to 2 on every IsAccum = 0 ticket of this member and visit that is still
        /// below 2. RemainTime is kept.
        /// </summary>
        public static string UpdateSalesTicketNotAccumEnd
        {
            get
            {
                return @"
                UPDATE npl_sales_ticket 
				SET 
					Status = 2, ModDate = NOW() 
				WHERE ShopNo = @ShopNo
					And MemNo = @MemNo
					AND VisitKey = @VisitKey
					AND IsAccum = 0
					AND Status < 2
            ";
            }
        }

        /// <summary>
        /// Writes the remaining time and moves Status from 0 to 1. Any other status, including 2 or
        /// 3, is left as it is.
        /// </summary>
        public static string UpdateSalesTicketRemainTime
        {
            get
            {
                return @"
                UPDATE npl_sales_ticket 
				SET 
					RemainTime = @RemainTime, ModDate = NOW(), Status = (CASE WHEN Status = 0 THEN 1 ELSE Status END) 
				WHERE ShopNo = @ShopNo
					AND TicketKey = @TicketKey 
            ";
            }
        }

        /// <summary>
        /// Rewrites the status of every ticket on the visit, with no status filter. The WHEN
        /// branches are tested in order, so the named ticket gets 1 even if its RemainTime is 0.
        /// Other tickets with no time left get 2, and the rest get 0.
        /// </summary>
        public static string UpdateSalesTicketCalcCancel
        {
            get
            {
                return @"
                UPDATE npl_sales_ticket 
				SET 
					Status = (CASE WHEN TicketKey = @TicketKey THEN 1 WHEN RemainTime = 0 THEN 2 ELSE 0 END), ModDate = NOW() 
				WHERE ShopNo = @ShopNo
					AND VisitKey = @VisitKey 
            ";
            }
        }

        /// <summary>
        /// Visit-based open-ticket read like SelectSalesTicketByVisitKey, but it also returns
        /// CalcVisitKey and has no ExpireDate test. The {0} slot sits before ORDER BY for extra AND
        /// conditions.
        /// </summary>
        public static string SelectSalesTicketUsage
        {
            get
            {
                return @"
                SELECT S.TicketKey, S.VisitKey, S.TicketNo, S.TicketName, S.TicketType, S.MemNo, S.MemName, S.GradeNo
					, S.AvailTime, S.RemainTime, S.TicketMoney, S.PropDeductMoney
					, S.Buyable, S.UseGoods, S.Status, S.UseUsage, S.CalcVisitKey
					, (CASE WHEN T.ShopNo IS NOT NULL THEN 1 ELSE 2 END) AS UseIndex
					, (
						CASE 
							WHEN T.ShopNo IS NOT NULL THEN 
								CONCAT(DATE(
									CASE 
										WHEN DAYOFWEEK(NOW()) = T.EndWeekday THEN NOW()
										WHEN DAYOFWEEK(NOW()) < T.EndWeekday THEN DATE_ADD(NOW(), INTERVAL (T.EndWeekday - DAYOFWEEK(NOW())) DAY)
										ELSE DATE_ADD(NOW(), INTERVAL (T.EndWeekday - DAYOFWEEK(NOW()) + 7) DAY)
									END), ' ', TIME_FORMAT(T.EndTime, '%H:%i:%s'))
							ELSE NULL 
						END) AS TicketEndTime
				FROM npl_sales_ticket S
					LEFT OUTER JOIN npl_sales_ticket_usage_time T 
						ON S.ShopNo = T.ShopNo 
							AND S.TicketKey = T.TicketKey
							AND 
							(
								(
									T.StartUsageTime <= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
									AND T.EndUsageTime >= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
								)
								OR
								(
									T.StartUsageTime > T.EndUsageTime
									AND (
										(DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) >= T.StartUsageTime
										OR (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) <= T.EndUsageTime
									)
								)
							)
				WHERE S.ShopNo = @ShopNo 
					AND S.VisitKey = @VisitKey
					AND (S.UseUsage = 0 OR (S.UseUsage = 1 AND T.TicketKey IS NOT NULL))
					AND S.Status < 2 
					AND S.RemainTime > 0
                    {0}
                ORDER BY UseIndex, S.SeqNo
            ";
            }
        }

        /// <summary>
        /// Returns all tickets of the visit with no status or remaining-time filter. The usage-time
        /// join here only drops UseUsage = 1 tickets outside their window. There is no ORDER BY, so
        /// row order is not fixed.
        /// </summary>
        public static string SelectCalcMemberSalesTicket
        {
            get
            {
                return @"
                SELECT S.TicketKey, S.VisitKey, S.TicketNo, S.TicketName, S.TicketType, S.AvailTime, S.RemainTime, S.TicketMoney
					, S.Buyable, S.UseGoods, S.Status, S.UseUsage, S.CalcVisitKey
				FROM npl_sales_ticket S
					LEFT OUTER JOIN npl_sales_ticket_usage_time T 
						ON S.ShopNo = T.ShopNo 
							AND S.TicketKey = T.TicketKey
							AND 
							(
								(
									T.StartUsageTime <= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
									AND T.EndUsageTime >= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
								)
								OR
								(
									T.StartUsageTime > T.EndUsageTime
									AND (
										(DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) >= T.StartUsageTime
										OR (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) <= T.EndUsageTime
									)
								)
							)
				WHERE S.ShopNo = @ShopNo 
					AND S.VisitKey = @VisitKey
					AND (S.UseUsage = 0 OR (S.UseUsage = 1 AND T.TicketKey IS NOT NULL))
            ";
            }
        }

        /// <summary>
        /// RemainTime sums only rows below Status 2. ServiceTime sums AvailTime of type 2 tickets
        /// bought in this visit, including Status 2 rows, because the outer filter is Status &lt;
        /// 3. IFNULL turns an empty match into 0 instead of NULL. The {0} slot adds conditions to
        /// both sums.
        /// </summary>
        public static string SelectSalesTicketTotalRemainTime
        {
            get
            {
                return @"
				SELECT 
					IFNULL(SUM(CASE WHEN Status < 2 THEN RemainTime ELSE 0 END), 0) AS RemainTime
					, IFNULL(SUM(CASE WHEN TicketType = 2 AND CalcVisitKey = VisitKey THEN AvailTime ELSE 0 END), 0) AS ServiceTime
				FROM npl_sales_ticket
				WHERE ShopNo = @ShopNo
					AND VisitKey = @VisitKey
					AND STATUS < 3 
					{0}
            ";
            }
        }

        /// <summary>
        /// Net amount of tickets bought in this visit, with no status filter. For example, 10000 -
        /// 1000 - 500 gives 8500 for one row. Rows where any of the three money columns is NULL
        /// give NULL, and SUM skips them.
        /// </summary>
        public static string SelectCalcSalesTicketTotalAmount
        {
            get
            {
                return @"
                SELECT IFNULL(SUM(TicketMoney - DiscountMoney - DischargeMoney), 0) AS Amount
				FROM npl_sales_ticket
				WHERE ShopNo = @ShopNo
					AND VisitKey = @VisitKey
					AND CalcVisitKey = VisitKey
            ";
            }
        }

        /// <summary>
        /// Same purchase-visit set as the amount query, minus type 2 tickets, newest first. RegDate
        /// comes back as text, with %S giving two-digit seconds.
        /// </summary>
        public static string SelectCalcSalesTicketList
        {
            get
            {
                return @"
                SELECT 
					DATE_FORMAT(RegDate, '%Y-%m-%d %H:%i:%S') AS RegDate
					, TicketName, TicketMoney, DiscountMoney, DischargeMoney, PaymentType
				FROM npl_sales_ticket
				WHERE ShopNo = @ShopNo
					AND VisitKey = @VisitKey
					AND CalcVisitKey = VisitKey
					AND TicketType <> 2
				ORDER BY SeqNo DESC
            ";
            }
        }

        /// <summary>
        /// Gives '' when the name is NULL; a missing ticket key gives no row at all.
        /// </summary>
        public static string SelectSalesTicketShopName
        {
            get
            {
                return @"
                SELECT IFNULL(SalesShopName, '') AS SalesShopName
				FROM npl_sales_ticket
				WHERE ShopNo = @ShopNo
					AND TicketKey = @TicketKey
            ";
            }
        }

        /// <summary>
        /// Reads one ticket by key whatever its status, with ExpireDate formatted as text.
        /// </summary>
        public static string SelectSalesTicketInfo
        {
            get
            {
                return @"
                SELECT TicketKey, VisitKey, TicketNo, TicketName, TicketType, MemNo, MemName, GradeNo
					, AvailTime, RemainTime, TicketMoney, Buyable, UseGoods, Status, UseUsage
					, IsAccum, Oid
					, Cash, DiscountMoney, DischargeMoney
					, DATE_FORMAT(ExpireDate, '%Y-%m-%d %H:%i:%S') AS ExpireDate
					, IFNULL(SalesShopName, '') AS SalesShopName
				FROM npl_sales_ticket
				WHERE ShopNo = @ShopNo
					AND TicketKey = @TicketKey
            ";
            }
        }

        public static string SelectSalesTicketInfoWithOid
        {
            get
            {
                return @"
                SELECT TicketKey, VisitKey, TicketNo, TicketName, MemNo, MemName, GradeNo
					, AvailTime, RemainTime, TicketMoney, Buyable, UseGoods, Status, UseUsage
					, IsAccum, Oid
					, Cash, DiscountMoney, DischargeMoney
					, DATE_FORMAT(ExpireDate, '%Y-%m-%d %H:%i:%S') AS ExpireDate
					, PaymentType
					, IFNULL(KioskNo, 0) AS KioskNo, IFNULL(KioskTid, '') AS KioskTid
				FROM npl_sales_ticket
				WHERE ShopNo = @ShopNo
					AND MemNo = @MemNo
					AND (CASE WHEN @GuestGradeNo = @GradeNo THEN GradeNo = @GradeNo ELSE GradeNo > @GuestGradeNo END)
					AND Oid = @Oid
					AND TicketType = @TicketType
            ";
            }
        }

        /// <summary>
        /// Reads the shop's default settings row; a shop with no row yields an empty result.
        /// </summary>
        public static string SelectPaidDefault
        {
            get
            {
                return @"
                SELECT DeductTime, DeductNotice, MaxServiceTime, MaxFreeStart, CancelTime, PrePaidExpire
				FROM npl_paid_default
				WHERE ShopNo = @ShopNo 
            ";
            }
        }

        /// <summary>
        /// Counts a member's non-guest tickets below Status 2 across all visits. There is no expiry
        /// test here, and {0} takes extra conditions.
        /// </summary>
        public static string SelectMemberSalesTicketCnt
        {
            get
            {
                return @"
                SELECT COUNT(0) AS CNT
				FROM npl_sales_ticket
				WHERE ShopNo = @ShopNo
					AND MemNo = @MemNo
					AND GradeNo > @GuestGradeNo
					AND Status < 2 
					{0}
            ";
            }
        }

        /// <summary>
        /// Same row set as the member count without its {0} slot, in SeqNo order.
        /// </summary>
        public static string SelectMemberSalesTicketList
        {
            get
            {
                return @"
                SELECT ShopNo, TicketKey, VisitKey, TicketNo, TicketType, TicketName, MemNo, MemName, GradeNo, GradeName
					, AvailTime, RemainTime, TicketMoney, DiscountMoney, DischargeMoney
					, Buyable, UseGoods, Status, UseUsage, Oid, PaymentType
				FROM npl_sales_ticket
				WHERE ShopNo = @ShopNo
					AND MemNo = @MemNo
					AND GradeNo > @GuestGradeNo
					AND Status < 2 
				ORDER BY SeqNo
            ";
            }
        }

        /// <summary>
        /// Counts guest-grade tickets of one member within one visit that are below Status 2. {0}
        /// takes extra conditions.
        /// </summary>
        public static string SelectGuestSalesTicketCnt
        {
            get
            {
                return @"
                SELECT COUNT(0) AS CNT
				FROM npl_sales_ticket
				WHERE ShopNo = @ShopNo
					AND VisitKey = @VisitKey
					AND MemNo = @MemNo
					AND GradeNo = @GuestGradeNo
					AND Status < 2 
					{0}
            ";
            }
        }

        /// <summary>
        /// Same row set as the guest count without its {0} slot, in SeqNo order.
        /// </summary>
        public static string SelectGuestSalesTicketList
        {
            get
            {
                return @"
                SELECT ShopNo, TicketKey, VisitKey, TicketNo, TicketType, TicketName, MemNo, MemName, GradeNo, GradeName
					, AvailTime, RemainTime, TicketMoney, DiscountMoney, DischargeMoney
					, Buyable, UseGoods, Status, UseUsage, Oid, PaymentType
				FROM npl_sales_ticket
				WHERE ShopNo = @ShopNo
					AND VisitKey = @VisitKey
					AND MemNo = @MemNo
					AND GradeNo = @GuestGradeNo
					AND Status < 2 
				ORDER BY SeqNo
            ";
            }
        }

        /// <summary>
        /// Sets Status 3 on every guest ticket of the visit still below 2. Rows already at 2 or 3
        /// are untouched.
        /// </summary>
        public static string UpdateGuestSalesTicketRefund
        {
            get
            {
                return @"
                UPDATE npl_sales_ticket 
				SET 
					Status = 3, ModDate = NOW() 
				WHERE ShopNo = @ShopNo
					AND VisitKey = @VisitKey
					AND MemNo = @MemNo
					AND GradeNo = @GuestGradeNo
					AND Status < 2 
            ";
            }
        }

        /// <summary>
        /// Sets Status 3 on one ticket with no check of its current status.
        /// </summary>
        public static string UpdateSalesTicketRefund
        {
            get
            {
                return @"
                UPDATE npl_sales_ticket 
				SET 
					Status = 3, ModDate = NOW() 
				WHERE ShopNo = @ShopNo
					AND TicketKey = @TicketKey
            ";
            }
        }

        /// <summary>
        /// Differs from UpdateSalesTicketRemainTime only in the letter case of the name. This one
        /// writes RemainTime without touching Status.
        /// </summary>
        public static string UpdateSalesTicketRemaintime
        {
            get
            {
                return @"
                UPDATE npl_sales_ticket 
				SET 
					RemainTime = @RemainTime, ModDate = NOW() 
				WHERE ShopNo = @ShopNo
					AND TicketKey = @TicketKey
            ";
            }
        }

        /// <summary>
        /// Sums a member's remaining time over all visits, counting only open, unexpired non-guest
        /// tickets; 0 when none match.
        /// </summary>
        public static string SelectMemberTicketTotalRemainTime
        {
            get
            {
                return @"
                SELECT IFNULL(SUM(RemainTime), 0) AS RemainTime
				FROM npl_sales_ticket
				WHERE ShopNo = @ShopNo
					AND MemNo = @MemNo
					AND GradeNo > @GuestGradeNo
					AND Status < 2
					AND ExpireDate >= NOW() 
            ";
            }
        }

        /// <summary>
        /// Reads a catalog ticket and works out its sale-time values. ExpireDate is NOW() plus
        /// ExpirePeriod days; for example 30 gives 30 days from now. When ExpirePeriod is 0 or
        /// less, a fixed far date is used. IsUsage is 1 when the ticket has no usage restriction or
        /// one of its windows covers the current moment (same packing as the sold-ticket queries).
        /// DISTINCT collapses the repeats that several matching windows would produce. Deleted
        /// catalog rows are excluded.
        /// </summary>
        public static string SelectTicketInfo
        {
            get
            {
                return @"
                SELECT DISTINCT A.TicketNo, A.TicketType, A.TicketName, A.AvailTime, A.TicketMoney, A.DiscountMoney
					, A.ExpirePeriod, A.IsAccum, A.Buyable, A.PropDeductMoney, A.UseGoods, A.UseUsage
					, (CASE WHEN A.ExpirePeriod > 0 THEN DATE_ADD(NOW(), INTERVAL A.ExpirePeriod DAY) ELSE '2099-12-31 23:59:59' END) AS ExpireDate
					, A.MemberType
					, (CASE WHEN A.UseUsage = 0 OR (A.UseUsage = 1 AND C.TicketNo IS NOT NULL) THEN 1 ELSE 0 END) AS IsUsage
				FROM npl_ticket A
					LEFT OUTER JOIN (
						SELECT TicketNo
						FROM npl_ticket_usage_time
						WHERE ShopNo = @ShopNo 
							AND
							(
								(
									StartUsageTime <= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
									AND EndUsageTime >= (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s'))
								)
								OR
								(
									StartUsageTime > EndUsageTime
									AND (
										(DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) >= StartUsageTime
										OR (DAYOFWEEK(NOW()) * 1000000 + TIME_FORMAT(NOW(), '%H%i%s')) <= EndUsageTime
									)
								)
							)
					) C ON A.TicketNo = C.TicketNo
				WHERE A.ShopNo = @ShopNo 
					AND A.TicketNo = @TicketNo
					AND A.IsDelete = 0
            ";
            }
        }

        /// <summary>
        /// Lists the non-deleted goods attached to a catalog ticket, in SeqNo order.
        /// </summary>
        public static string SelectTicketGoodsList
        {
            get
            {
                return @"
                SELECT TicketNo, GoodsNo, GoodsName, GoodsMoney, DiscountMoney, SaleMoney
				FROM npl_ticket_goods
				WHERE ShopNo = @ShopNo 
					AND TicketNo = @TicketNo
					AND IsDelete = 0
				ORDER BY SeqNo
            ";
            }
        }

        /// <summary>
        /// Totals over the visit's buyable tickets below Status 2. Money takes TicketMoney for type
        /// 1 and PropDeductMoney for other types; for example a type 1 ticket at 5000 plus a type 2
        /// ticket with PropDeductMoney 2000 gives 7000. Each sum is 0 when nothing matches, and {0}
        /// narrows the set.
        /// </summary>
        public static string SelectAvailOrderTime
        {
            get
            {
                return @"
				SELECT 
					IFNULL(SUM(CASE WHEN TicketType = 1 THEN TicketMoney ELSE PropDeductMoney END), 0) AS TicketMoney
					, IFNULL(SUM(AvailTime), 0) AS AvailTime 
					, IFNULL(SUM(RemainTime), 0) AS RemainTime
				FROM npl_sales_ticket
				WHERE ShopNo = @ShopNo
					AND VisitKey = @VisitKey
					AND Status < 2 
					AND Buyable = 1
					{0}
            ";
            }
        }

        /// <summary>
        /// Per-ticket form of SelectAvailOrderTime without its {0} slot, using the same money
        /// choice by type.
        /// </summary>
        public static string SelectAvailOrderSalesTicketList
        {
            get
            {
                return @"
				SELECT TicketKey, TicketNo, TicketType, TicketName
					, (CASE WHEN TicketType = 1 THEN TicketMoney ELSE PropDeductMoney END) AS TicketMoney
					, AvailTime 
					, RemainTime
				FROM npl_sales_ticket
				WHERE ShopNo = @ShopNo
					AND VisitKey = @VisitKey
					AND Status < 2 
					AND Buyable = 1
				ORDER BY SeqNo
            ";
            }
        }

        /// <summary>
        /// IsUsed is a count, not a flag: it is the number of matching rows whose Status is not 0.
        /// For example, statuses 0, 1 and 2 give Count 3 and IsUsed 2. The grade rule is the same
        /// as in SelectSalesTicketInfoWithOid.
        /// </summary>
        public static string SelectSalesTicketCountWithOid
        {
            get
            {
                return @"
				SELECT COUNT(0) AS Count, IFNULL(SUM(CASE WHEN STATUS = 0 THEN 0 ELSE 1 END), 0) AS IsUsed
				FROM npl_sales_ticket
				WHERE ShopNo = @ShopNo
					AND MemNo = @MemNo
					AND (CASE WHEN @GuestGradeNo = @GradeNo THEN GradeNo = @GradeNo ELSE GradeNo > @GuestGradeNo END)
					AND Oid = @Oid
					AND TicketType = @TicketType
            ";
            }
        }

        /// <summary>
        /// A member's non-guest tickets registered within the inclusive date range, excluding
        /// Status 3, newest first.
        /// </summary>
        public static string SelectMemberSalesTicketLog
        {
            get
            {
                return @"
				SELECT TicketName, AvailTime, TicketMoney, Status, DATE_FORMAT(RegDate, '%Y-%m-%d %H:%i:%S') AS RegDate
				FROM npl_sales_ticket
				WHERE ShopNo = @ShopNo
					AND MemNo = @MemNo
					AND GradeNo > @GuestGradeNo
					AND RegDate BETWEEN @StartDate AND @EndDate
					AND Status < 3
				ORDER BY SeqNo DESC
            ";
            }
        }

        /// <summary>
        /// Like SelectMemberSalesTicketLog, but a ticket outside the date range is also included
        /// when npl_pc_info_detail has a row for the same shop, member and visit with sKey
        /// 'TicketKey' and sValue equal to its TicketKey.
        /// </summary>
        public static string SelectMemberSalesUseTicketLog
        {
            get
            {
                return @"
				SELECT TicketName, AvailTime, TicketMoney, Status, DATE_FORMAT(RegDate, '%Y-%m-%d %H:%i:%S') AS RegDate
				FROM npl_sales_ticket t
				WHERE ShopNo = @ShopNo
					AND MemNo = @MemNo
					AND GradeNo > @GuestGradeNo
					AND ((RegDate BETWEEN @StartDate AND @EndDate) OR
					   	EXISTS (
						   SELECT 1
						   FROM npl_pc_info_detail b
						   WHERE b.ShopNo = t.ShopNo AND b.MemNo = t.MemNo AND b.VisitKey = t.VisitKey AND (b.sKey = 'TicketKey' AND b.sValue = t.TicketKey)))
					AND Status < 3
				ORDER BY SeqNo DESC
            ";
            }
        }

        /// <summary>
        /// Guest log for one visit and member, limited to the inclusive date range and to rows
        /// below Status 3.
        /// </summary>
        public static string SelectGuestSalesTicketLog
        {
            get
            {
                return @"
				SELECT TicketName, AvailTime, TicketMoney, Status, DATE_FORMAT(RegDate, '%Y-%m-%d %H:%i:%S') AS RegDate
				FROM npl_sales_ticket
				WHERE ShopNo = @ShopNo
					AND VisitKey = @VisitKey
					AND MemNo = @MemNo
					AND GradeNo = @GuestGradeNo
					AND RegDate BETWEEN @StartDate AND @EndDate
					AND Status < 3
				ORDER BY SeqNo DESC
            ";
            }
        }

        /// <summary>
        /// Guest form of the use log: the date range or a matching npl_pc_info_detail TicketKey row
        /// admits a ticket, within the same visit and member.
        /// </summary>
        public static string SelectGuestSalesUseTicketLog
        {
            get
            {
                return @"
				SELECT TicketName, AvailTime, TicketMoney, Status, DATE_FORMAT(RegDate, '%Y-%m-%d %H:%i:%S') AS RegDate
				FROM npl_sales_ticket t
				WHERE ShopNo = @ShopNo
					AND VisitKey = @VisitKey
					AND MemNo = @MemNo
					AND GradeNo = @GuestGradeNo
					AND ((RegDate BETWEEN @StartDate AND @EndDate) OR
					   	EXISTS (
						   SELECT 1
						   FROM npl_pc_info_detail b
						   WHERE b.ShopNo = t.ShopNo AND b.MemNo = t.MemNo AND b.VisitKey = t.VisitKey AND (b.sKey = 'TicketKey' AND b.sValue = t.TicketKey)))						
					AND Status < 3
				ORDER BY SeqNo DESC
            ";
            }
        }

        public static string InsertSalesTicket
        {
            get
            {
                return @"
                INSERT INTO npl_sales_ticket (
					ShopNo, TicketKey, VisitKey, PcNo, MemNo, MemName, GradeNo, GradeName
					, TicketNo, TicketType, TicketName, AvailTime, TicketMoney, Cash, DiscountMoney
					, ExpirePeriod, RemainTime, IsAccum, Buyable, PropDeductMoney
					, UseGoods, UseUsage, Status, PaymentType, Oid
					, SalesShopNo, SalesShopName
					, RegAdmin, RegDate, ExpireDate, CalcVisitKey, KioskNo, KioskTid
				) VALUES (
					@ShopNo, @TicketKey, @VisitKey, @PcNo, @MemNo, @MemName, @GradeNo, @GradeName
					, @TicketNo, @TicketType, @TicketName, @AvailTime, @TicketMoney, @Cash, @DiscountMoney
					, @ExpirePeriod, @RemainTime, @IsAccum, @Buyable, @PropDeductMoney
					, @UseGoods, @UseUsage, @Status, @PaymentType, @Oid
					, @SalesShopNo, @SalesShopName
					, @RegAdmin, @RegDate, @ExpireDate, @VisitKey, @KioskNo, @KioskTid
				)
            ";
            }
        }

        /// <summary>
        /// Copies every usage window of the catalog ticket under the new sale's TicketKey, stamping
        /// NOW() as RegDate. A catalog ticket with no windows inserts zero rows.
        /// </summary>
        public static string InsertSalesTicketUsageTime
        {
            get
            {
                return @"
                INSERT INTO npl_sales_ticket_usage_time (
					ShopNo, TicketKey, TicketNo
					, StartWeekday, StartTime, EndWeekday, EndTime, StartUsageTime, EndUsageTime
					, RegDate
				)
				SELECT 
					ShopNo, @TicketKey AS TicketKey, TicketNo
					, StartWeekday, StartTime, EndWeekday, EndTime, StartUsageTime, EndUsageTime
					, NOW() AS RegDate
				FROM npl_ticket_usage_time
				WHERE ShopNo = @ShopNo AND TicketNo = @TicketNo
				ORDER BY SeqNo
            ";
            }
        }

        /// <summary>
        /// Copies the catalog ticket's goods under the new TicketKey. Unlike the window copy, it
        /// skips rows with IsDelete set.
        /// </summary>
        public static string InsertSalesTicketGoods
        {
            get
            {
                return @"
				INSERT INTO npl_sales_ticket_goods (
					ShopNo, TicketKey, TicketNo
					, GoodsNo, GoodsName, GoodsMoney, DiscountMoney, SaleMoney
					, RegDate
				)
				SELECT 
					ShopNo, @TicketKey AS TicketKey, TicketNo
					, GoodsNo, GoodsName, GoodsMoney, DiscountMoney, SaleMoney
					, NOW() AS RegDate
				FROM npl_ticket_goods
				WHERE ShopNo = @ShopNo AND TicketNo = @TicketNo AND IsDelete = 0
				ORDER BY SeqNo
            ";
            }
        }

        /// <summary>
        /// Each deduction log row is inserted with Status fixed at 1.
        /// </summary>
        public static string InsertSalesTicketDeductLog
        {
            get
            {
                return @"
				INSERT INTO npl_sales_ticket_deduct_log (
					ShopNo, TicketKey, TicketNo, TicketName, VisitKey, PcNo
					, MemNo, MemName, MemSex, MemAge, GradeNo, GradeName
					, Oid, TicketPayTime, RegDate, Status
				) VALUES (
					@ShopNo, @TicketKey, @TicketNo, @TicketName, @VisitKey, @PcNo
					, @MemNo, @MemName, @MemSex, @MemAge, @GradeNo, @GradeName
					, @Oid, @TicketPayTime, @RegDate, 1
				)
            ";
            }
        }

        /// <summary>
        /// Sets Status 2 on every deduction log row of the order id, member and grade rule, not
        /// just one row.
        /// </summary>
        public static string UpdateSalesTicketDeductLogStatus
        {
            get
            {
                return @"
				UPDATE npl_sales_ticket_deduct_log 
				SET 
					Status = 2
				WHERE ShopNo = @ShopNo
					AND Oid = @Oid
					AND MemNo = @MemNo
					AND (CASE WHEN @GuestGradeNo = @GradeNo THEN GradeNo = @GradeNo ELSE GradeNo > @GuestGradeNo END)
            ";
            }
        }

        /// <summary>
        /// Sums TicketPayTime for the order whatever the log Status, so rows already set to 2 still
        /// count; 0 when none match.
        /// </summary>
        public static string SelectSalesTicketPayTime
        {
            get
            {
                return @"
                SELECT IFNULL(SUM(TicketPayTime), 0) AS TicketPayTime
				FROM npl_sales_ticket_deduct_log
				WHERE ShopNo = @ShopNo
					AND Oid = @Oid
					AND MemNo = @MemNo
					AND (CASE WHEN @GuestGradeNo = @GradeNo THEN GradeNo = @GradeNo ELSE GradeNo > @GuestGradeNo END)
            ";
            }
        }

        /// <summary>
        /// Lists a member's non-guest tickets below Status 2 whose ExpireDate has passed. This is
        /// the exact complement of the ExpireDate &gt;= NOW() test in the open-ticket reads.
        /// </summary>
        public static string SelectExpiredSalesTicketMember
        {
            get
            {
                return @"
                SELECT TicketKey, TicketNo, TicketName, RemainTime, PaymentType
				FROM npl_sales_ticket
				WHERE ShopNo = @ShopNo
					AND MemNo = @MemNo
					AND GradeNo > @GuestGradeNo
					AND Status < 2 
					AND ExpireDate < NOW()
				ORDER BY SeqNo
            ";
            }
        }

        /// <summary>
        /// Guest counterpart of the member query, scoped by visit and exact guest grade.
        /// </summary>
        public static string SelectExpiredSalesTicketGuest
        {
            get
            {
                return @"
                SELECT TicketKey, TicketNo, TicketName, RemainTime, PaymentType
				FROM npl_sales_ticket
				WHERE ShopNo = @ShopNo
					AND VisitKey = @VisitKey 
					AND GradeNo = @GuestGradeNo
					AND Status < 2 
					AND ExpireDate < NOW()
				ORDER BY SeqNo
            ";
            }
        }

        /// <summary>
        /// Sets Status 2 and moves the ticket onto the given visit. It repeats the status and
        /// expiry checks, so a ticket already closed or not yet expired is untouched. RemainTime is
        /// kept.
        /// </summary>
        public static string UpdateExpiredSalesTicketMember
        {
            get
            {
                return @"
                UPDATE npl_sales_ticket 
				SET 
					VisitKey = @VisitKey, Status = 2, ModDate = NOW() 
				WHERE ShopNo = @ShopNo 
					AND TicketKey = @TicketKey
					AND MemNo = @MemNo 
					AND GradeNo > @GuestGradeNo
					AND Status < 2 
					AND ExpireDate < NOW() 
            ";
            }
        }

        /// <summary>
        /// Sets Status 2 on an expired guest ticket under the same guards, leaving VisitKey and
        /// RemainTime unchanged.
        /// </summary>
        public static string UpdateExpiredSalesTicketGuest
        {
            get
            {
                return @"
                UPDATE npl_sales_ticket 
				SET 
					Status = 2, ModDate = NOW() 
				WHERE ShopNo = @ShopNo 
					AND TicketKey = @TicketKey
					AND VisitKey = @VisitKey 
					AND GradeNo = @GuestGradeNo
					AND Status < 2 
					AND ExpireDate < NOW() 
            ";
            }
        }
    }
}
