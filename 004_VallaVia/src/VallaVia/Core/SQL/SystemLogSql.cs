/*
 * Holds the parameterized SQL text for the shop's system log and notification log: one query lists
 * a shop's system log entries, and two statements insert rows into the system log and notification
 * log tables. Callers bind the @-named parameters.
 */
namespace VallaVia.Core.SQL
{
    /// <summary>
    /// 시스템 로그(OK)
    /// </summary>
    public static class SystemLogSql
    {
        /// <summary>
        /// The {0} slot must be filled, for example by string.Format, with extra conditions (empty
        /// or starting with AND) before the query runs. A blank MemName shows as '-'. A blank
        /// KioskNo shows the counter label; otherwise KioskName comes from the left join and is
        /// NULL when no kiosk matches. Rows come newest first.
        /// </summary>
        public static string SelectSystemLogList
        {
            get
            {
                return @"
                SELECT SL.CategoryNo, SL.CategoryName
					, IFNULL(SL.Content, '') AS Content, SL.PcNo
					, (CASE WHEN IFNULL(SL.MemName, '') = '' THEN '-' ELSE SL.MemName END) MemName  
					, (CASE WHEN IFNULL(SL.KioskNo, '') = '' THEN '카운터' ELSE KI.KioskName END) Device
					, DATE_FORMAT(SL.RegDate, '%Y-%m-%d %H:%i:%S') AS RegDate
					, SL.PaymentType, SL.RegAdmin  
				FROM npl_system_log SL
					LEFT OUTER JOIN npl_kiosk_info KI ON SL.ShopNo = KI.ShopNo AND SL.KioskNo = KI.KioskNo
				WHERE SL.ShopNo = @ShopNo
					{0}
				ORDER BY SL.RegDate Desc
            ";
            }
        }

        public static string InsertSystemLog
        {
            get
            {
                return @"
                INSERT INTO npl_system_log (
					ShopNo, PcNo, CategoryNo, CategoryName, Content
					, MemNo, MemName, GradeNo, PaymentType
					, RegAdmin, RegDate, CounterNo, CounterIP
					, KioskNo, VisitKey, TicketKey, CancelReason, MoveRequest
				) VALUES (
					@ShopNo, @PcNo, @CategoryNo, @CategoryName, @Content
					, @MemNo, @MemName, @GradeNo, @PaymentType
					, @RegAdmin, Now(), @CounterNo, @CounterIP
					, @KioskNo, @VisitKey, @TicketKey, @CancelReason, @MoveRequest
				)
            ";
            }
        }

        /// <summary>
        /// IsDelete is always inserted as 0. RegDate comes from the caller, unlike the system log
        /// insert.
        /// </summary>
        public static string InsertNotificationLog
        {
            get
            {
                return @"
                INSERT INTO npl_notification_log (
                    ShopNo, Cate, Contents, LinkUrl, IsDelete, RegDate
				) VALUES (
                    @ShopNo, @Cate, @Contents, @LinkUrl, 0, @RegDate
				)
            ";
            }
        }
    }
}
