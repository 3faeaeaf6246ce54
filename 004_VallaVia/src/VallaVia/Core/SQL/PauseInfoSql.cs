/*
 * Holds the MySQL text for pause records of a shop's PCs. Live rows sit in npl_pause_info, and the
 * bulk end updates act on rows whose PauseFlag is 1. InsertPauseInfoCalc copies a PC's rows into
 * npl_pause_info_calc and DeletePauseInfoPcNo clears them from the live table, so the copy has to
 * run first. InsertPauseInfoCalcCancel copies a visit's archived rows back under a given PC, and
 * DeletePauseInfoCalcTicketKey then removes them from the archive. The two log queries merge both
 * tables for a date range.
 */
namespace VallaVia.Core.SQL
{
    public static class PauseInfoSql
    {
        public static string SelectMemberPauseInfoLog
        {
            get
            {
                return @"
                SELECT X.*
                FROM
                (
                    SELECT 
                        DATE_FORMAT(StartTime, '%Y-%m-%d %H:%i:%S') AS StartTime
                        , DATE_FORMAT(EndTime, '%Y-%m-%d %H:%i:%S') AS EndTime
                        , PauseFlag, RegAdmin
                    FROM npl_pause_info
                    WHERE ShopNo = @ShopNo
			            AND PcNo = @PcNo
                        AND MemNo = @MemNo
			            AND GradeNo > @GuestGradeNo
			            AND RegDate BETWEEN @StartDate AND @EndDate
                    UNION ALL
                    SELECT 
                        DATE_FORMAT(StartTime, '%Y-%m-%d %H:%i:%S') AS StartTime
                        , DATE_FORMAT(EndTime, '%Y-%m-%d %H:%i:%S') AS EndTime
                        , PauseFlag, RegAdmin
                    FROM npl_pause_info_calc
                    WHERE ShopNo = @ShopNo
                        AND RegDate BETWEEN @StartDate AND @EndDate
			            AND MemNo = @MemNo
			            AND GradeNo > @GuestGradeNo			            
                ) X
                ORDER BY StartTime
            ";
            }
        }

        /// <summary>
        /// Matches by VisitKey in both halves instead of PcNo, and only rows whose GradeNo equals
        /// the guest grade.
        /// </summary>
        public static string SelectGuestPauseInfoLog
        {
            get
            {
                return @"
				SELECT X.*
                FROM
                (
                    SELECT 
                        DATE_FORMAT(StartTime, '%Y-%m-%d %H:%i:%S') AS StartTime
                        , DATE_FORMAT(EndTime, '%Y-%m-%d %H:%i:%S') AS EndTime
                        , PauseFlag, RegAdmin
                    FROM npl_pause_info
                    WHERE ShopNo = @ShopNo
			            AND VisitKey = @VisitKey
			            AND MemNo = @MemNo
			            AND GradeNo = @GuestGradeNo
			            AND RegDate BETWEEN @StartDate AND @EndDate
                    UNION ALL
                    SELECT 
                        DATE_FORMAT(StartTime, '%Y-%m-%d %H:%i:%S') AS StartTime
                        , DATE_FORMAT(EndTime, '%Y-%m-%d %H:%i:%S') AS EndTime
                        , PauseFlag, RegAdmin
                    FROM npl_pause_info_calc
                    WHERE ShopNo = @ShopNo
			            AND VisitKey = @VisitKey
			            AND MemNo = @MemNo
			            AND GradeNo = @GuestGradeNo
			            AND RegDate BETWEEN @StartDate AND @EndDate
                ) X
                ORDER BY StartTime
            ";
            }
        }

        /// <summary>
        /// Returns every live pause row of the PC, in SeqNo order.
        /// </summary>
        public static string SelectPauseInfoList
        {
            get
            {
                return @"
                SELECT SeqNo, ShopNo, VisitKey, PcNo, PauseFlag
					, DATE_FORMAT(StartTime, '%Y-%m-%d %H:%i:%S') AS StartTime
					, DATE_FORMAT(EndTime, '%Y-%m-%d %H:%i:%S') AS EndTime
					, DATE_FORMAT(RegDate, '%Y-%m-%d %H:%i:%S') AS RegDate 
				FROM npl_pause_info 
				WHERE ShopNo = @ShopNo
					AND PcNo = @PcNo
				ORDER BY SeqNo
            ";
            }
        }

        /// <summary>
        /// Returns the most recent row with the given flag, which is the one with the highest
        /// SeqNo. The result is empty when none exists.
        /// </summary>
        public static string SelectPauseInfoUse
        {
            get
            {
                return @"
                SELECT SeqNo, ShopNo, VisitKey, PcNo, PauseFlag
					, DATE_FORMAT(StartTime, '%Y-%m-%d %H:%i:%S') AS StartTime
					, DATE_FORMAT(EndTime, '%Y-%m-%d %H:%i:%S') AS EndTime
					, DATE_FORMAT(RegDate, '%Y-%m-%d %H:%i:%S') AS RegDate 
				FROM npl_pause_info 
				WHERE ShopNo = @ShopNo
					AND PcNo = @PcNo
					AND PauseFlag = @PauseFlag
				ORDER BY SeqNo DESC
				LIMIT 1
            ";
            }
        }

        /// <summary>
        /// StartTime, EndTime and PauseFlag come from the caller, while RegDate comes from the
        /// server clock.
        /// </summary>
        public static string InsertPauseInfo
        {
            get
            {
                return @"
                INSERT INTO npl_pause_info (
                    ShopNo, PcNo, VisitKey, TicketKey, MemNo, GradeNo
                    , StartTime, EndTime, PauseFlag, RegDate, RegAdmin
                ) VALUES (
                    @ShopNo, @PcNo, @VisitKey, @TicketKey, @MemNo, @GradeNo
                    , @StartTime, @EndTime, @PauseFlag, Now(), @RegAdmin
                )
            ";
            }
        }

        /// <summary>
        /// Closes one pause by SeqNo. PcNo is also in the filter, so a SeqNo that belongs to
        /// another PC is not touched.
        /// </summary>
        public static string UpdatePauseInfoEnd
        {
            get
            {
                return @"
                UPDATE npl_pause_info 
				SET PauseFlag = @PauseFlag, EndTime = @EndTime
				WHERE ShopNo = @ShopNo AND PcNo = @PcNo AND SeqNo = @SeqNo
            ";
            }
        }

        public static string UpdatePauseInfoEndAll
        {
            get
            {
                return @"
                UPDATE npl_pause_info 
				SET PauseFlag = @PauseFlag
				WHERE ShopNo = @ShopNo AND PcNo = @PcNo AND PauseFlag = 1
            ";
            }
        }

        public static string UpdatePauseInfoEndAll_EndTime
        {
            get
            {
                return @"
                UPDATE npl_pause_info 
				SET PauseFlag = @PauseFlag, EndTime = @EndTime
				WHERE ShopNo = @ShopNo AND PcNo = @PcNo AND PauseFlag = 1
            ";
            }
        }

        /// <summary>
        /// Copies all of the PC's live rows, whatever their flag, into the archive. SeqNo is not
        /// copied.
        /// </summary>
        public static string InsertPauseInfoCalc
        {
            get
            {
                return @"
                INSERT INTO npl_pause_info_calc (
                    ShopNo, PcNo, VisitKey, TicketKey, MemNo, GradeNo
                    , StartTime, EndTime, PauseFlag, RegDate, RegAdmin
                )
				SELECT 
                    ShopNo, PcNo, VisitKey, TicketKey, MemNo, GradeNo
                    , StartTime, EndTime, PauseFlag, RegDate, RegAdmin
				FROM npl_pause_info
				WHERE ShopNo = @ShopNo AND PcNo = @PcNo
            ";
            }
        }

        /// <summary>
        /// Clears the PC's live rows. Running it before InsertPauseInfoCalc would leave nothing to
        /// archive.
        /// </summary>
        public static string DeletePauseInfoPcNo
        {
            get
            {
                return @"
                DELETE FROM npl_pause_info
				WHERE ShopNo = @ShopNo AND PcNo = @PcNo
            ";
            }
        }

        /// <summary>
        /// Clears live rows by visit, across all PCs of the shop.
        /// </summary>
        public static string DeletePauseInfoVisitKey
        {
            get
            {
                return @"
                DELETE FROM npl_pause_info
				WHERE ShopNo = @ShopNo AND VisitKey = @VisitKey
            ";
            }
        }

        /// <summary>
        /// Removes archived rows for one ticket of a visit. Rows of the same visit under other
        /// tickets remain.
        /// </summary>
        public static string DeletePauseInfoCalcTicketKey
        {
            get
            {
                return @"
                DELETE FROM npl_pause_info_calc
				WHERE ShopNo = @ShopNo AND VisitKey = @VisitKey AND TicketKey = @TicketKey
            ";
            }
        }

        public static string InsertPauseInfoCalcCancel
        {
            get
            {
                return @"
                INSERT INTO npl_pause_info (
                    ShopNo, PcNo, VisitKey, TicketKey, MemNo, GradeNo
                    , StartTime, EndTime, PauseFlag, RegDate, RegAdmin
                )
				SELECT 
                    ShopNo, @PcNo, VisitKey, TicketKey, MemNo, GradeNo
                    , StartTime, EndTime, PauseFlag, RegDate, RegAdmin
				FROM npl_pause_info_calc
				WHERE ShopNo = @ShopNo 
                    AND VisitKey = @VisitKey 
                    AND TicketKey = @TicketKey
            ";
            }
        }
    }
}
