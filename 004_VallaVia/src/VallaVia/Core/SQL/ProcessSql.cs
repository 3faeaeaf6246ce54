/*
 * Holds the MySQL statement texts, exposed as read-only static string properties, that a data
 * layer binds with @-named parameters to match running processes against per-shop rule tables and
 * to record program and game usage. The Select...Check queries take a process name plus the window
 * caption and class name and return at most one matching rule row. Usage rows live in
 * npl_program_use_info, npl_game_use_list and npl_paid_game_use_list while active (UseFlag = 1).
 * They are closed by setting UseFlag = 0 and EndTime, then copied into a log or calc table by
 * INSERT ... SELECT and removed by a DELETE with the same filter, so each copy must run before its
 * delete. Texts containing {0} must have an SQL fragment, possibly empty, substituted before they
 * are executed.
 */
namespace VallaVia.Core.SQL
{
    /// <summary>
    /// Every getter returns a new verbatim string literal and nothing is cached, so the class holds
    /// no state and needs no setup.
    /// </summary>
    public static class ProcessSql
    {
        /// <summary>
        /// Matches a block rule either by process name alone or by exact caption. The
        /// Length(Caption) &gt; 0 guard stops a row with an empty stored caption from matching a
        /// window whose caption is also empty. With several matches, ORDER BY SeqNo with LIMIT 1
        /// returns the lowest SeqNo, so a row with SeqNo 3 wins over one with SeqNo 8.
        /// </summary>
        public static string SelectProgramBlockCheck
        {
            get
            {
                return @"
                SELECT SeqNo, MetricID, ProgramName, CaptionUseType
				FROM npl_program_block
				WHERE ShopNo = @ShopNo
					AND ( ProcessName = @ProcessName OR (Caption = @Caption AND Length(Caption) > 0) )
				ORDER BY SeqNo	
				LIMIT 1
            ";
            }
        }

        public static string SelectGameRatingCheck
        {
            get
            {
                // In the substring branches the stored caption is the pattern, so a stored
                // 'Launcher' matches @Caption 'Game Launcher v2'. An empty stored caption becomes
                // '%%' and matches any non-null caption, and % or _ inside the stored caption act
                // as wildcards. A NULL stored caption makes CONCAT return NULL, so that branch
                // fails.
                return @"
				SELECT GameID, ProgramName, AgeLevel
				FROM npl_game_rating
				WHERE ShopNo = @ShopNo
						AND ProcessName = @ProcessName
						AND (
							CheckType = '100' 
							OR (CASE 
									WHEN CheckType = '110' AND Caption = @Caption THEN 1
									WHEN CheckType = '120' AND @Caption LIKE CONCAT('%', Caption, '%') THEN 1
									WHEN CheckType = '101' AND CN = @ClassName THEN 1
									WHEN CheckType = '111' AND Caption = @Caption AND CN = @ClassName THEN 1
									WHEN CheckType = '121' AND @Caption LIKE CONCAT('%', Caption, '%') AND CN = @ClassName THEN 1
									ELSE 0
								END = 1) 
						)
				ORDER BY GameID	
				LIMIT 1
            ";
            }
        }

        /// <summary>
        /// Applies the same six-code rule to the NewCheckType column of npl_dis_metric and returns
        /// the lowest matching ID.
        /// </summary>
        public static string SelectDisMetricCheck
        {
            get
            {
                return @"
                SELECT ID, ProgramName
				FROM npl_dis_metric
				WHERE ShopNo = @ShopNo
					AND ProcessName = @ProcessName
					AND (
						NewCheckType = '100' 
						OR (CASE 
								WHEN NewCheckType = '110' AND Caption = @Caption THEN 1
								WHEN NewCheckType = '120' AND @Caption LIKE CONCAT('%', Caption, '%') THEN 1
								WHEN NewCheckType = '101' AND CN = @ClassName THEN 1
								WHEN NewCheckType = '111' AND Caption = @Caption AND CN = @ClassName THEN 1
								WHEN NewCheckType = '121' AND @Caption LIKE CONCAT('%', Caption, '%') AND CN = @ClassName THEN 1
								ELSE 0
							END = 1) 
					)
				ORDER BY ID	
				LIMIT 1
            ";
            }
        }

        /// <summary>
        /// Uses the same NewCheckType rule against npl_metric, but ORDER BY ID DESC returns the
        /// highest matching ID, so ID 40 wins over ID 12. PU and PMT are aliased so the result
        /// columns are named PopupUrl and PopupMinTime.
        /// </summary>
        public static string SelectMetricCheck
        {
            get
            {
                return @"
                SELECT ID, ProgramName, PU AS PopupUrl, PMT AS PopupMinTime
				FROM npl_metric
				WHERE ShopNo = @ShopNo
					AND ProcessName = @ProcessName
					AND (
						NewCheckType = '100' 
						OR (CASE 
								WHEN NewCheckType = '110' AND Caption = @Caption THEN 1
								WHEN NewCheckType = '120' AND @Caption LIKE CONCAT('%', Caption, '%') THEN 1
								WHEN NewCheckType = '101' AND CN = @ClassName THEN 1
								WHEN NewCheckType = '111' AND Caption = @Caption AND CN = @ClassName THEN 1
								WHEN NewCheckType = '121' AND @Caption LIKE CONCAT('%', Caption, '%') AND CN = @ClassName THEN 1
								ELSE 0
							END = 1) 
					)
				ORDER BY ID DESC
				LIMIT 1
            ";
            }
        }

        /// <summary>
        /// Applies the NewCheckType rule to the P columns. The LEFT OUTER JOIN to npl_metric on
        /// ShopNo and ID supplies ProgramName_Metric. When no metric row exists, IFNULL falls back
        /// to the recommend row's own ProgramName, so the column is NULL only when both names are.
        /// </summary>
        public static string SelectMetricGameCheck
        {
            get
            {
                return @"
                SELECT P.ID, P.ProgramName, IFNULL(M.ProgramName, P.ProgramName) AS ProgramName_Metric
				FROM npl_paid_game_recommend P
					LEFT OUTER JOIN npl_metric M ON P.ShopNo = M.ShopNo AND P.ID = M.ID
				WHERE P.ShopNo = @ShopNo
					AND P.ProcessName = @ProcessName
					AND (
						P.NewCheckType = '100' 
						OR (CASE 
								WHEN P.NewCheckType = '110' AND P.Caption = @Caption THEN 1
								WHEN P.NewCheckType = '120' AND @Caption LIKE CONCAT('%', P.Caption, '%') THEN 1
								WHEN P.NewCheckType = '101' AND P.CN = @ClassName THEN 1
								WHEN P.NewCheckType = '111' AND P.Caption = @Caption AND P.CN = @ClassName THEN 1
								WHEN P.NewCheckType = '121' AND @Caption LIKE CONCAT('%', P.Caption, '%') AND P.CN = @ClassName THEN 1
								ELSE 0
							END = 1) 
					)
				ORDER BY ID DESC
				LIMIT 1
            ";
            }
        }

        public static string SelectPaidGameCheck
        {
            get
            {
                // Because of the INNER JOIN to npl_paid_game_default, a shop without a default row
                // gets no result even when a game matches. The group filters sit in the ON clause,
                // so a deleted or unused group still returns the game, with GroupNo 0 and
                // GroupName ''. The highest matching GameID wins.
                return @"
                SELECT P.GameID, P.ProgramName, P.PaidMoney, P.DeductInfo, P.DeductUnit, P.DuplExeCount, P.DeductOnlyOne
					, D.DeductType, D.ExceptSameGame, D.AnotherGameCount, D.IsDenyMessage
					, IFNULL(G.GroupNo, 0) AS GroupNo, IFNULL(G.GroupName, '') AS GroupName
					, IFNULL(G.DuplExeCount, 0) AS GroupDuplExeCount, IFNULL(G.DeductOnlyOne, 0) AS GroupDeductOnlyOne
					, IFNULL(M.ProgramName, P.ProgramName) AS ProgramName_Metric
				FROM npl_paid_game P
					INNER JOIN npl_paid_game_default D ON P.ShopNo = D.ShopNo
					LEFT OUTER JOIN npl_paid_game_group G ON P.ShopNo = G.ShopNo AND P.GroupNo = G.GroupNo AND G.IsDelete = 0 AND G.IsUse = 1
					LEFT OUTER JOIN npl_metric M ON P.ShopNo = M.ShopNo AND P.GameID = M.ID
				WHERE P.ShopNo = @ShopNo
					AND P.ProcessName = @ProcessName
					AND (
						(P.CaptionUseType = 0 AND P.CNUseType = 0)
						OR (CASE 
								WHEN P.CaptionUseType = 1 AND P.CNUseType = 0 AND P.Caption = @Caption THEN 1
								WHEN P.CaptionUseType = 2 AND P.CNUseType = 0 AND @Caption LIKE CONCAT('%', P.Caption, '%') THEN 1
								WHEN P.CaptionUseType = 0 AND P.CNUseType = 1 AND P.CN = @ClassName THEN 1
								WHEN P.CaptionUseType = 1 AND P.CNUseType = 1 AND P.Caption = @Caption AND P.CN = @ClassName THEN 1
								WHEN P.CaptionUseType = 2 AND P.CNUseType = 1 AND @Caption LIKE CONCAT('%', P.Caption, '%') AND P.CN = @ClassName THEN 1
								ELSE 0
							END = 1) 
					)
				ORDER BY P.GameID DESC
				LIMIT 1
            ";
            }
        }

        /// <summary>
        /// RegDate comes from the database server clock through Now(), while ProgramActionTime is
        /// supplied by the caller, so the two can differ.
        /// </summary>
        public static string InsertProgramBlockLog
        {
            get
            {
                return @"
                INSERT INTO npl_program_block_log (
					ShopNo, PcNo, VisitKey, TicketKey, MemNo, MemName, GradeNo, GradeName
					, MetricID, ProgramName, ProcessName, Hwnd, ProgramActionTime, RegDate, RegAdmin
				) VALUES (
					@ShopNo, @PcNo, @VisitKey, @TicketKey, @MemNo, @MemName, @GradeNo, @GradeName
					, @MetricID, @ProgramName, @ProcessName, @Hwnd, @ProgramActionTime, Now(), @RegAdmin
				)
            ";
            }
        }

        /// <summary>
        /// DATE_FORMAT returns StartTime and EndTime as text shaped yyyy-MM-dd HH:mm:ss, so readers
        /// receive strings rather than date values, and a NULL EndTime stays NULL. If ShopNo, PcNo
        /// and Uid match several rows, the earliest StartTime wins.
        /// </summary>
        public static string SelectProgramUseInfo
        {
            get
            {
                return @"
				SELECT U.Uid, U.ProcessName, U.Dir, U.Caption, U.ClassName, U.Hwnd
					, DATE_FORMAT(U.StartTime, '%Y-%m-%d %H:%i:%S') AS StartTime
					, DATE_FORMAT(U.EndTime, '%Y-%m-%d %H:%i:%S') AS EndTime
					, U.MemNo, U.MemName, U.MemSex, U.MemAge, U.GradeNo, U.GradeName 
					, U.MetricID
				FROM npl_program_use_info U
				WHERE U.ShopNo = @ShopNo 
					AND U.PcNo = @PcNo 
					AND U.Uid = @Uid
				ORDER BY U.StartTime
				LIMIT 1
            ";
            }
        }

        /// <summary>
        /// Creates the live usage row. The update, log-copy and delete statements later find it
        /// again by ShopNo, PcNo and Uid, so all of them must receive the same Uid value.
        /// </summary>
        public static string InsertProgramUseInfo
        {
            get
            {
                return @"
                INSERT INTO npl_program_use_info (
					ShopNo, PcNo, VisitKey, TicketKey, MemNo, MemName, MemSex, MemAge, GradeNo, GradeName
					, ProgramName, ProcessName, Caption, ClassName, Uid, Hwnd, Dir
					, StartTime, EndTime, UseFlag, RegDate, RegAdmin, MetricID
				) VALUES (
					@ShopNo, @PcNo, @VisitKey, @TicketKey, @MemNo, @MemName, @MemSex, @MemAge, @GradeNo, @GradeName
					, @ProgramName, @ProcessName, @Caption, @ClassName, @Uid, @Hwnd, @Dir
					, @StartTime, @EndTime, @UseFlag, Now(), @RegAdmin, @MetricID
				)
            ";
            }
        }

        /// <summary>
        /// An empty {0} fragment updates every row with that Uid on the PC. A fragment starting
        /// with AND narrows the match further.
        /// </summary>
        public static string UpdateProgramUseInfo
        {
            get
            {
                return @"
                UPDATE npl_program_use_info 
				SET 
					UseFlag = @UseFlag
					, EndTime = @EndTime 
				WHERE ShopNo = @ShopNo 
					AND PcNo = @PcNo 
					AND Uid = @Uid
					{0}
            ";
            }
        }

        /// <summary>
        /// Removes the same ShopNo, PcNo and Uid rows that InsertProgramUseLog copies. If it runs
        /// before that copy, the rows are gone with no log entry.
        /// </summary>
        public static string DeleteProgramUseInfo
        {
            get
            {
                return @"
                DELETE FROM npl_program_use_info 
				WHERE ShopNo = @ShopNo 
					AND PcNo = @PcNo 
					AND Uid = @Uid
            ";
            }
        }

        /// <summary>
        /// Copies every column, RegDate included, from the live row, so the log keeps the original
        /// registration time rather than the time of archiving. If the Uid has no live row, nothing
        /// is inserted.
        /// </summary>
        public static string InsertProgramUseLog
        {
            get
            {
                return @"
                INSERT INTO npl_program_use_log 
				(
					ShopNo, PcNo, VisitKey, TicketKey, MemNo, MemName, MemSex, MemAge, GradeNo, GradeName
					, ProgramName, ProcessName, Caption, ClassName, Uid, Hwnd, Dir
					, StartTime, EndTime, UseFlag, RegDate, RegAdmin, MetricID
				) 
				SELECT 
					ShopNo, PcNo, VisitKey, TicketKey, MemNo, MemName, MemSex, MemAge, GradeNo, GradeName
					, ProgramName, ProcessName, Caption, ClassName, Uid, Hwnd, Dir
					, StartTime, EndTime, UseFlag, RegDate, RegAdmin, MetricID 
				FROM npl_program_use_info
				WHERE ShopNo = @ShopNo 
					AND PcNo = @PcNo
					AND Uid = @Uid
            ";
            }
        }

        public static string UpdateProgramUseInfoEndAll
        {
            get
            {
                return @"
                UPDATE npl_program_use_info 
				SET 
					UseFlag = 0
					, EndTime = @EndTime 
				WHERE ShopNo = @ShopNo 
					AND PcNo = @PcNo 
					AND UseFlag = 1
            ";
            }
        }

        /// <summary>
        /// Deletes only closed rows, so rows still at UseFlag = 1 stay in place. Its filter is the
        /// same as InsertProgramUseLogAll's, so every deleted row was copied, as long as no row
        /// changes state between the two statements.
        /// </summary>
        public static string DeleteProgramUseInfoEndAll
        {
            get
            {
                return @"
                DELETE FROM npl_program_use_info 
				WHERE ShopNo = @ShopNo 
					AND PcNo = @PcNo 
					AND UseFlag = 0
            ";
            }
        }

        /// <summary>
        /// Copies the closed rows of one PC. It must run after the update that closes them, or the
        /// active rows are skipped.
        /// </summary>
        public static string InsertProgramUseLogAll
        {
            get
            {
                return @"
                INSERT INTO npl_program_use_log 
				(
					ShopNo, PcNo, VisitKey, TicketKey, MemNo, MemName, MemSex, MemAge, GradeNo, GradeName
					, ProgramName, ProcessName, Caption, ClassName, Uid, Hwnd, Dir
					, StartTime, EndTime, UseFlag, RegDate, RegAdmin, MetricID
				) 
				SELECT 
					ShopNo, PcNo, VisitKey, TicketKey, MemNo, MemName, MemSex, MemAge, GradeNo, GradeName
					, ProgramName, ProcessName, Caption, ClassName, Uid, Hwnd, Dir
					, StartTime, EndTime, UseFlag, RegDate, RegAdmin, MetricID 
				FROM npl_program_use_info
				WHERE ShopNo = @ShopNo 
					AND PcNo = @PcNo
					AND UseFlag = 0
            ";
            }
        }

        /// <summary>
        /// Runs the same close step as UpdateProgramUseInfoEndAll without a PcNo filter, so it
        /// closes the active rows of every PC in the shop.
        /// </summary>
        public static string UpdateProgramUseInfoEndAllPc
        {
            get
            {
                return @"
                UPDATE npl_program_use_info 
				SET 
					UseFlag = 0
					, EndTime = @EndTime 
				WHERE ShopNo = @ShopNo 
					AND UseFlag = 1
            ";
            }
        }

        /// <summary>
        /// Uses the shop-wide counterpart of DeleteProgramUseInfoEndAll and must run after
        /// InsertProgramUseLogAllPc.
        /// </summary>
        public static string DeleteProgramUseInfoEndAllPc
        {
            get
            {
                return @"
                DELETE FROM npl_program_use_info 
				WHERE ShopNo = @ShopNo 
					AND UseFlag = 0
            ";
            }
        }

        /// <summary>
        /// Copies closed rows of every PC in the shop, matching the filter of
        /// DeleteProgramUseInfoEndAllPc.
        /// </summary>
        public static string InsertProgramUseLogAllPc
        {
            get
            {
                return @"
                INSERT INTO npl_program_use_log 
				(
					ShopNo, PcNo, VisitKey, TicketKey, MemNo, MemName, MemSex, MemAge, GradeNo, GradeName
					, ProgramName, ProcessName, Caption, ClassName, Uid, Hwnd, Dir
					, StartTime, EndTime, UseFlag, RegDate, RegAdmin, MetricID
				) 
				SELECT 
					ShopNo, PcNo, VisitKey, TicketKey, MemNo, MemName, MemSex, MemAge, GradeNo, GradeName
					, ProgramName, ProcessName, Caption, ClassName, Uid, Hwnd, Dir
					, StartTime, EndTime, UseFlag, RegDate, RegAdmin, MetricID 
				FROM npl_program_use_info
				WHERE ShopNo = @ShopNo 
					AND UseFlag = 0
            ";
            }
        }

        public static string SelectPaidGameUseCnt
        {
            get
            {
                // For example, if a visit has active rows for games 7, 7 and 9 and both @GameID
                // and @NotGameID are 7, the query gives TotalUseCnt 3, EqualUseCnt 2 and
                // AnotherUseCnt 1. COUNT always yields a row, so an empty visit returns zeros.
                return @"
                SELECT 
					IFNULL(SUM(CASE WHEN X.TP = 1 THEN X.CNT ELSE 0 END), 0) AS UseCnt
					, IFNULL(SUM(CASE WHEN X.TP = 2 THEN X.CNT ELSE 0 END), 0) AS TotalCnt
					, IFNULL(SUM(CASE WHEN X.TP = 3 THEN X.CNT ELSE 0 END), 0) AS TotalUseCnt
					, IFNULL(SUM(CASE WHEN X.TP = 4 THEN X.CNT ELSE 0 END), 0) AS EqualUseCnt
					, IFNULL(SUM(CASE WHEN X.TP = 5 THEN X.CNT ELSE 0 END), 0) AS AnotherUseCnt
				FROM 
				(
					SELECT 1 AS TP, COUNT(0) AS CNT 
					FROM npl_paid_game_use_list
					WHERE ShopNo = @ShopNo AND VisitKey = @VisitKey AND PcNo = @PcNo AND Uid = @Uid
					
					UNION ALL
					
					SELECT 2 AS TP, COUNT(0) AS CNT 
					FROM npl_paid_game_use_list
					WHERE ShopNo = @ShopNo AND VisitKey = @VisitKey 
					
					UNION ALL
					
					SELECT 3 AS TP, COUNT(0) AS CNT 
					FROM npl_paid_game_use_list
					WHERE ShopNo = @ShopNo AND VisitKey = @VisitKey AND UseFlag = 1
					
					UNION ALL
					
					SELECT 4 AS TP, COUNT(0) AS CNT 
					FROM npl_paid_game_use_list
					WHERE ShopNo = @ShopNo AND VisitKey = @VisitKey AND UseFlag = 1	AND GameID = @GameID
					
					UNION ALL
					
					SELECT 5 AS TP, COUNT(DISTINCT GameID) AS CNT 
					FROM npl_paid_game_use_list
					WHERE ShopNo = @ShopNo AND VisitKey = @VisitKey AND UseFlag = 1 AND GameID NOT IN (@NotGameID)
				) X
            ";
            }
        }

        /// <summary>
        /// Counts active rows of a visit by the group each game is currently assigned to in
        /// npl_paid_game, not by the GroupNo stored on the use row. Only groups with IsDelete = 0
        /// count, and the IsUse flag is not checked.
        /// </summary>
        public static string SelectPaidGameGroupUseCnt
        {
            get
            {
                return @"
                SELECT COUNT(0) AS UseCnt 
				FROM npl_paid_game_use_list U
					INNER JOIN npl_paid_game P ON U.ShopNo = P.ShopNo AND U.GameID = P.GameID
					INNER JOIN npl_paid_game_group G ON P.ShopNo = G.ShopNo AND P.GroupNo = G.GroupNo
				WHERE U.ShopNo = @ShopNo
					AND U.VisitKey = @VisitKey
					AND U.UseFlag = 1
					AND G.GroupNo = @GroupNo
					AND G.IsDelete = 0
            ";
            }
        }

        /// <summary>
        /// Filters by VisitKey and Uid but not PcNo, so it finds the row whichever PC recorded it.
        /// If several rows match, the earliest StartTime wins.
        /// </summary>
        public static string SelectPaidGameUseInfo
        {
            get
            {
                return @"
                SELECT U.ProgramName, U.IDX, U.Uid, U.Hwnd, U.GameID, U.PaidMoney, U.UseFlag, U.CalcFlag
					, DATE_FORMAT(U.StartTime, '%Y-%m-%d %H:%i:%S') AS StartTime
					, DATE_FORMAT(U.EndTime, '%Y-%m-%d %H:%i:%S') AS EndTime
					, U.DeductInfo, U.DeductUnit, U.DeductOnlyOne
					, U.GroupNo, U.GroupDeductOnlyOne
				FROM npl_paid_game_use_list U
				WHERE U.ShopNo = @ShopNo 
					AND U.VisitKey = @VisitKey 
					AND U.Uid = @Uid
				ORDER BY U.StartTime
				LIMIT 1
            ";
            }
        }

        /// <summary>
        /// The deduction and group settings are written onto the row itself, so later reads of the
        /// row return the values given at insert time, not current rule values.
        /// </summary>
        public static string InsertPaidGameUseList
        {
            get
            {
                return @"
                INSERT INTO npl_paid_game_use_list (
					ShopNo, PcNo, IDX, VisitKey, TicketKey, MemNo, GradeNo
					, Uid, Hwnd, GameID, ProgramName, PaidMoney, DeductInfo, DeductUnit, DeductOnlyOne
					, GroupNo, GroupDeductOnlyOne
					, StartTime, EndTime, UseFlag, CalcFlag, AutoType
				) VALUES (
					@ShopNo, @PcNo, @IDX, @VisitKey, @TicketKey, @MemNo, @GradeNo
					, @Uid, @Hwnd, @GameID, @ProgramName, @PaidMoney, @DeductInfo, @DeductUnit, @DeductOnlyOne
					, @GroupNo, @GroupDeductOnlyOne
					, @StartTime, @EndTime, @UseFlag, @CalcFlag, @AutoType
				)
            ";
            }
        }

        /// <summary>
        /// Unlike SelectPaidGameUseInfo, this statement selects rows by PcNo and Uid rather than
        /// VisitKey. The {0} fragment can narrow the match further.
        /// </summary>
        public static string UpdatePaidGameUseList
        {
            get
            {
                return @"
                UPDATE npl_paid_game_use_list 
				SET 
					UseFlag = @UseFlag
					, EndTime = @EndTime
				WHERE ShopNo = @ShopNo 
					AND PcNo = @PcNo 
					AND Uid = @Uid
					{0}
            ";
            }
        }

        /// <summary>
        /// Always returns exactly one row. A count of 0 means the PC has no game row for that Uid.
        /// </summary>
        public static string SelectGameUseListCnt
        {
            get
            {
                return @"
                SELECT COUNT(0) AS CNT
				FROM npl_game_use_list
				WHERE ShopNo = @ShopNo 
					AND PcNo = @PcNo 
					AND Uid = @Uid
            ";
            }
        }

        /// <summary>
        /// RegTime stores the server hour (0-23) and RegWeek stores MySQL DAYOFWEEK, where 1 is
        /// Sunday and 7 is Saturday. Both are taken at insert time.
        /// </summary>
        public static string InsertGameUseList
        {
            get
            {
                return @"
                INSERT INTO npl_game_use_list (
					ShopNo, VisitKey, TicketKey, PcNo, MemNo, MemName, MemSex, MemAge, GradeNo, GradeName
					, GameID, ProgramName, ProcessName, Caption, ClassName, Uid, Hwnd
					, GameType, GameMoney, UseTime, StartTime, EndTime, UseFlag
					, RegAdmin, RegDate, RegTime, RegWeek
				) VALUES (
					@ShopNo, @VisitKey, @TicketKey, @PcNo, @MemNo, @MemName, @MemSex, @MemAge, @GradeNo, @GradeName
					, @GameID, @ProgramName, @ProcessName, @Caption, @ClassName, @Uid, @Hwnd
					, @GameType, @GameMoney, @UseTime, @StartTime, @EndTime, @UseFlag
					, @RegAdmin, Now(), HOUR(NOW()), DAYOFWEEK(NOW())
				)
            ";
            }
        }

        /// <summary>
        /// UseTime is computed after truncating both times to whole minutes. For example, start
        /// 10:05:50 and end 10:07:10 become 10:05:00 and 10:07:00 and give 2 minutes, though only
        /// 80 seconds passed. An end within the same minute as the start gives 0.
        /// </summary>
        public static string UpdateGameUseAll
        {
            get
            {
                return @"
                UPDATE npl_game_use_list 
				SET 
					UseFlag = @UseFlag					
					, EndTime = @EndTime 
					, UseTime = TIMESTAMPDIFF(MINUTE, DATE_FORMAT(StartTime, '%Y-%m-%d %H:%i:00'), DATE_FORMAT(@EndTime, '%Y-%m-%d %H:%i:00') )
				WHERE ShopNo = @ShopNo 
					AND PcNo = @PcNo 
					AND UseFlag = 1
            ";
            }
        }

        /// <summary>
        /// Applies the same minute-truncated close as UpdateGameUseAll to the active rows of every
        /// PC in the shop.
        /// </summary>
        public static string UpdateGameUseAllPc
        {
            get
            {
                return @"
                UPDATE npl_game_use_list 
				SET 
					UseFlag = @UseFlag
					, EndTime = @EndTime
					, UseTime = TIMESTAMPDIFF(MINUTE, DATE_FORMAT(StartTime, '%Y-%m-%d %H:%i:00'), DATE_FORMAT(@EndTime, '%Y-%m-%d %H:%i:00') )
				WHERE ShopNo = @ShopNo 
					AND UseFlag = 1
            ";
            }
        }

        /// <summary>
        /// Uses the same UseTime rule, limited to one Uid on the PC. The {0} fragment can narrow
        /// the match further.
        /// </summary>
        public static string UpdateGameUseListUid
        {
            get
            {
                return @"
                UPDATE npl_game_use_list 
				SET 
					UseFlag = @UseFlag					
					, EndTime = @EndTime 
					, UseTime = TIMESTAMPDIFF(MINUTE, DATE_FORMAT(StartTime, '%Y-%m-%d %H:%i:00'), DATE_FORMAT(@EndTime, '%Y-%m-%d %H:%i:00') )
				WHERE ShopNo = @ShopNo 
					AND PcNo = @PcNo 
					AND Uid = @Uid
					{0}
            ";
            }
        }

        /// <summary>
        /// Removes every game row of the PC whatever its UseFlag, matching the filter of
        /// InsertGameLog. It must run after that copy.
        /// </summary>
        public static string DeleteGameUseList
        {
            get
            {
                return @"
                DELETE FROM npl_game_use_list 
				WHERE ShopNo = @ShopNo 
					AND PcNo = @PcNo
            ";
            }
        }

        /// <summary>
        /// Must follow InsertGameLogUid, which copies the same ShopNo, PcNo and Uid rows.
        /// </summary>
        public static string DeleteGameUseListUid
        {
            get
            {
                return @"
                DELETE FROM npl_game_use_list 
				WHERE ShopNo = @ShopNo 
					AND PcNo = @PcNo 
					AND Uid = @Uid
            ";
            }
        }

        /// <summary>
        /// Has no UseFlag filter, so rows that are still active are logged with their current
        /// UseFlag and EndTime unless a close statement runs first.
        /// </summary>
        public static string InsertGameLog
        {
            get
            {
                return @"
                INSERT INTO npl_game_log (
					ShopNo, VisitKey, TicketKey, PcNo, MemNo, MemName, MemSex, MemAge, GradeNo, GradeName
					, GameID, ProgramName, ProcessName, Caption, ClassName, Uid, Hwnd
					, GameType, GameMoney, UseTime, StartTime, EndTime, UseFlag
					, RegAdmin, RegDate, RegTime, RegWeek
				) 
				SELECT 
					ShopNo, VisitKey, TicketKey, PcNo, MemNo, MemName, MemSex, MemAge, GradeNo, GradeName
					, GameID, ProgramName, ProcessName, Caption, ClassName, Uid, Hwnd
					, GameType, GameMoney, UseTime, StartTime, EndTime, UseFlag
					, RegAdmin, RegDate, RegTime, RegWeek
				FROM npl_game_use_list
				WHERE ShopNo = @ShopNo 
					AND PcNo = @PcNo 
            ";
            }
        }

        /// <summary>
        /// Copies only the rows of one Uid on the PC. It is paired with DeleteGameUseListUid.
        /// </summary>
        public static string InsertGameLogUid
        {
            get
            {
                return @"
                INSERT INTO npl_game_log (
					ShopNo, VisitKey, TicketKey, PcNo, MemNo, MemName, MemSex, MemAge, GradeNo, GradeName
					, GameID, ProgramName, ProcessName, Caption, ClassName, Uid, Hwnd
					, GameType, GameMoney, UseTime, StartTime, EndTime, UseFlag
					, RegAdmin, RegDate, RegTime, RegWeek
				) 
				SELECT 
					ShopNo, VisitKey, TicketKey, PcNo, MemNo, MemName, MemSex, MemAge, GradeNo, GradeName
					, GameID, ProgramName, ProcessName, Caption, ClassName, Uid, Hwnd
					, GameType, GameMoney, UseTime, StartTime, EndTime, UseFlag
					, RegAdmin, RegDate, RegTime, RegWeek
				FROM npl_game_use_list
				WHERE ShopNo = @ShopNo 
					AND PcNo = @PcNo 
					AND Uid = @Uid
            ";
            }
        }

        /// <summary>
        /// Copies every paid row of the PC into the calc list. Rows already closed keep their
        /// EndTime. Rows still active receive the server's NOW() as EndTime. Both branches of the
        /// UseFlag CASE yield 0, so every copied row is stored closed.
        /// </summary>
        public static string InsertPaidGameCalcList
        {
            get
            {
                return @"
                INSERT INTO npl_paid_game_calc_list (
					ShopNo, PcNo, IDX, VisitKey, TicketKey, MemNo, GradeNo
					, Uid, Hwnd, GameID, ProgramName, PaidMoney, DeductInfo, DeductUnit, DeductOnlyOne
					, GroupNo, GroupDeductOnlyOne
					, StartTime, EndTime, UseFlag, CalcFlag, AutoType
				)
				SELECT ShopNo, PcNo, IDX, VisitKey, TicketKey, MemNo, GradeNo
					, Uid, Hwnd, GameID, ProgramName, PaidMoney, DeductInfo, DeductUnit, DeductOnlyOne
					, GroupNo, GroupDeductOnlyOne
					, StartTime
                    , (CASE WHEN UseFlag = 0 THEN EndTime ELSE NOW() END) AS EndTime
                    ,  (CASE WHEN UseFlag = 0 THEN UseFlag ELSE 0 END) AS UseFlag, CalcFlag, AutoType
				FROM npl_paid_game_use_list
				WHERE ShopNo = @ShopNo AND PcNo = @PcNo
            ";
            }
        }

        /// <summary>
        /// Clears all paid rows of the PC, active ones included, matching the filter of
        /// InsertPaidGameCalcList.
        /// </summary>
        public static string DeletePaidGameUseListPcNo
        {
            get
            {
                return @"
                DELETE FROM npl_paid_game_use_list
				WHERE ShopNo = @ShopNo AND PcNo = @PcNo
            ";
            }
        }

        /// <summary>
        /// Clears every paid row of the visit across all PCs.
        /// </summary>
        public static string DeletePaidGameUseListVisitKey
        {
            get
            {
                return @"
                DELETE FROM npl_paid_game_use_list
				WHERE ShopNo = @ShopNo AND VisitKey = @VisitKey
            ";
            }
        }

        /// <summary>
        /// Keeps active rows and removes only the closed rows of the PC.
        /// </summary>
        public static string DeletePaidGameUseListEndPcNo
        {
            get
            {
                return @"
                DELETE FROM npl_paid_game_use_list
				WHERE ShopNo = @ShopNo AND PcNo = @PcNo AND UseFlag = 0
            ";
            }
        }

        /// <summary>
        /// Keeps active rows and removes only the closed rows of the visit.
        /// </summary>
        public static string DeletePaidGameUseListEndVisitKey
        {
            get
            {
                return @"
                DELETE FROM npl_paid_game_use_list
				WHERE ShopNo = @ShopNo AND VisitKey = @VisitKey AND UseFlag = 0
            ";
            }
        }

        public static string SelectPaidGameUseListIDX
        {
            get
            {
                return @"
                SELECT IDX
				FROM npl_paid_game_use_list
				WHERE ShopNo = @ShopNo AND PcNo = @PcNo AND UseFlag = 1
            ";
            }
        }

        public static string UpdatePaidGameUseListIDX
        {
            get
            {
                return @"
                UPDATE npl_paid_game_use_list 
				SET IDX = @NEWIDX, StartTime = @StartTime, EndTime = @EndTime
				WHERE ShopNo = @ShopNo AND PcNo = @PcNo AND UseFlag = 1 AND IDX = @IDX
            ";
            }
        }

        /// <summary>
        /// The {0} fragment can narrow which of the PC's active rows are closed. An empty fragment
        /// closes them all.
        /// </summary>
        public static string UpdatePaidGameUseAll
        {
            get
            {
                return @"
                UPDATE npl_paid_game_use_list 
				SET 
					UseFlag = @UseFlag
					, EndTime = @EndTime
				WHERE ShopNo = @ShopNo 
					AND PcNo = @PcNo 
					AND UseFlag = 1
					{0}
            ";
            }
        }

        /// <summary>
        /// Closes the active paid rows of every PC in the shop.
        /// </summary>
        public static string UpdatePaidGameUseAllPc
        {
            get
            {
                return @"
                UPDATE npl_paid_game_use_list 
				SET 
					UseFlag = @UseFlag
					, EndTime = @EndTime
				WHERE ShopNo = @ShopNo 
					AND UseFlag = 1
            ";
            }
        }

        public static string InsertPaidGameCalcCancel
        {
            get
            {
                return @"
                INSERT INTO npl_paid_game_use_list (
					ShopNo, PcNo, IDX, VisitKey, TicketKey, MemNo, GradeNo
					, Uid, Hwnd, GameID, ProgramName, PaidMoney, DeductInfo, DeductUnit, DeductOnlyOne
					, GroupNo, GroupDeductOnlyOne
					, StartTime, EndTime, UseFlag, CalcFlag, AutoType
				)
				SELECT ShopNo, @PcNo, IDX, VisitKey, TicketKey, MemNo, GradeNo
					, Uid, Hwnd, GameID, ProgramName, PaidMoney, DeductInfo, DeductUnit, DeductOnlyOne
					, GroupNo, GroupDeductOnlyOne
					, StartTime, EndTime, UseFlag, CalcFlag, AutoType
				FROM npl_paid_game_calc_list
				WHERE ShopNo = @ShopNo 
					AND VisitKey = @VisitKey 
                    AND TicketKey = @TicketKey
            ";
            }
        }

        /// <summary>
        /// Removes the same visit and ticket rows that InsertPaidGameCalcCancel copies back.
        /// </summary>
        public static string DeletePaidGameCalcTicketKey
        {
            get
            {
                return @"
                DELETE FROM npl_paid_game_calc_list
				WHERE ShopNo = @ShopNo AND VisitKey = @VisitKey AND TicketKey = @TicketKey
            ";
            }
        }

        /// <summary>
        /// Removes calc rows of the visit for every ticket.
        /// </summary>
        public static string DeletePaidGameCalcVisitKey
        {
            get
            {
                return @"
                DELETE FROM npl_paid_game_calc_list
				WHERE ShopNo = @ShopNo AND VisitKey = @VisitKey
            ";
            }
        }

        /// <summary>
        /// Removes every calc row of the shop.
        /// </summary>
        public static string DeletePaidGameCalcAll
        {
            get
            {
                return @"
                DELETE FROM npl_paid_game_calc_list
				WHERE ShopNo = @ShopNo
            ";
            }
        }

        /// <summary>
        /// Has no LIMIT, so a shop with several default rows returns several rows, and a shop with
        /// none returns an empty result.
        /// </summary>
        public static string SelectPaidGameDefault
        {
            get
            {
                return @"
                SELECT DeductType, ExceptSameGame, DeductInfo, DeductUnit
				FROM npl_paid_game_default
				WHERE ShopNo = @ShopNo 
            ";
            }
        }

        public static string SelectRecentGameList
        {
            get
            {
                // For example, with a total of 200 minutes and 50 minutes on one game,
                // PlaytimeShare is ROUND(25) = 25. If every UseTime is 0, the division by zero
                // yields NULL. A member with no rows gets an empty result.
                return @"
                SELECT ProgramName AS RecentGameName,
					ROUND((SUM(UseTime) / TOTAL.TotalUseTime) * 100) AS PlaytimeShare
				FROM npl_game_log
					JOIN (
						SELECT SUM(UseTime) AS TotalUseTime
						FROM npl_game_log
						WHERE ShopNo = @ShopNo 
							AND RegDate >= DATE_SUB(NOW(), INTERVAL 3 MONTH)
							AND MemNo = @MemNo
							AND GradeNo > @GuestGradeNo
					) AS TOTAL
				WHERE ShopNo = @ShopNo 
					AND RegDate >= DATE_SUB(NOW(), INTERVAL 3 MONTH)
  					AND MemNo = @MemNo
					AND GradeNo > @GuestGradeNo 
				GROUP BY ProgramName
				ORDER BY MAX(EndTime) DESC
				LIMIT 3
            ";
            }
        }

        /// <summary>
        /// Sums UseTime per game over the last month for a non-guest member and returns the single
        /// largest. GameID 1498 is always excluded. Ties are returned in no defined order.
        /// </summary>
        public static string SelectTopPlayGameInfo
        {
            get
            {
                return @"
                SELECT GameID, ProgramName, SUM(UseTime) AS TotalUseTime
				FROM npl_game_log
				WHERE ShopNo = @ShopNo 
					AND RegDate >= DATE_SUB(NOW(), INTERVAL 1 MONTH)
					AND MemNo = @MemNo
					AND GradeNo > @GuestGradeNo
					AND GameID NOT IN (1498)
				GROUP BY GameID, ProgramName
				ORDER BY TotalUseTime DESC
				LIMIT 1
            ";
            }
        }

        /// <summary>
        /// Checks neither IsDelete nor IsUse, so the name of a deleted group is still returned.
        /// </summary>
        public static string SelectPaidGameGroupName
        {
            get
            {
                return @"
                SELECT GroupName FROM npl_paid_game_group
                WHERE ShopNo = @ShopNo AND GroupNo = @GroupNo
				LIMIT 1
            ";
            }
        }

        public static string SelectMetricInfo
        {
            get
            {
                return @"
				SELECT ID, ProcessName, ProgramName, Caption, CN, GameType
				FROM npl_metric
				WHERE ShopNo = @ShopNo
					AND ID = @GameID
				LIMIT 1
            ";
            }
        }
    }
}
