namespace VallaVia.Core.SQL
{
    /// <summary>
    /// 공통 SQL 구문을 관리하는 정적 클래스입니다.
    /// </summary>
    public static class CommonSql
    {
        /// <summary>
        /// 매장 정보를 조회하는 SQL 구문입니다.
        /// @ShopNo: 매장 번호
        /// </summary>
        public static string SelectPcbangInfo { get { return @"SELECT ShopName FROM bralador_nstore WHERE ShopNo = @ShopNo"; } }

        /// <summary>
        /// 메인 카운터 정보를 조회하는 SQL 구문입니다.
        /// @ShopNo: 매장 번호
        /// </summary>
        public static string SelectMainCounterAccessAdmin { get {
            // Only the first non-deleted counter of type 1 is read. A NULL AccessAdmin comes back
            // as '', and no row comes back when no counter exists.
            return @"
				SELECT IFNULL(AccessAdmin, '') AS AccessAdmin
				FROM bralador_counter
				WHERE ShopNo = @ShopNo
					AND IsDelete = 0
					AND CounterType = 1
				LIMIT 1
			"; } }

        /// <summary>
        /// PC 상태 정보를 조회하는 SQL 구문입니다.
        /// @ShopNo: 매장 번호
        /// @PcNo: PC 번호
        /// </summary>
        public static string SelectPcInfoState { get {
            // The sKey filter sits in the ON clause so the PC row survives when no UseState detail
            // exists. UseState is then '0'.
            return @"
                SELECT PI.PcNo, PI.Trouble, PI.Reserve, PI.AdminLogin, PI.IsReserveSeat, PI.ReserveType
                    , PI.MemberType, IFNULL(PID.sValue, '0') AS UseState
				FROM bralador_pc_info PI
					LEFT OUTER JOIN bralador_pc_info_detail PID ON PI.ShopNo = PID.ShopNo AND PI.PcNo = PID.PcNo AND PID.sKey = 'UseState'
				WHERE PI.ShopNo = @ShopNo 
					AND PI.PcNo = @PcNo
            "; } }
        
        
        /// <summary>
        /// PC 회원 등급 정보를 조회하는 SQL 구문입니다.
        /// @ShopNo: 매장 번호
        /// @PcNo: PC 번호
        /// @GradeNo: 회원 등급 번호
        /// </summary>
        public static string SelectPcInfoMemberGrade { get {
            // COUNT always returns one row. 0 means the PC has no entry for that grade.
            return @"
                SELECT COUNT(0) AS CNT
                FROM bralador_pc_info_member_grade
                WHERE ShopNo = @ShopNo AND PcNo = @PcNo AND MemGradeNo = @GradeNo
            "; } }

        /// <summary>
        /// PC 사용 정보를 조회하는 SQL 구문입니다.
        /// @ShopNo: 매장 번호
        /// @PcNo: PC 번호
        /// </summary>
        public static string SelectPcUseInfo { get {
            // This is an aggregate with no GROUP BY, so it yields one row per call even when the
            // PC has no detail rows. The pivot columns then hold their defaults: GradeNo 1,
            // PayType 1, Sex 2, and 0 or '' elsewhere.
            return @"
                SELECT ShopNo, PcNo, VisitKey, MemNo					
					, IFNULL(MIN(CASE WHEN sKey = 'MemID' THEN sValue END), '') AS MemID
					, IFNULL(MIN(CASE WHEN sKey = 'MemName' THEN sValue END), '') AS MemName
					, IFNULL(MIN(CASE WHEN sKey = 'GradeNo' THEN sValue END), 1) AS GradeNo
					, IFNULL(MIN(CASE WHEN sKey = 'GradeName' THEN sValue END), '') AS GradeName
					, IFNULL(MIN(CASE WHEN sKey = 'PayType' THEN sValue END), 1) AS PayType	
					, IFNULL(MIN(CASE WHEN sKey = 'TicketKey' THEN sValue END), 0) AS TicketKey 
					, IFNULL(MIN(CASE WHEN sKey = 'UnionMemNo' THEN sValue END), 0) AS UnionMemNo
					, IFNULL(MIN(CASE WHEN sKey = 'UnionMemID' THEN sValue END), '') AS UnionMemID
					, IFNULL(MIN(CASE WHEN sKey = 'Sex' THEN sValue END), 2) AS Sex
					, IFNULL(MIN(CASE WHEN sKey = 'Age' THEN sValue END), 0) AS Age
					, IFNULL(MIN(CASE WHEN sKey = 'UseState' THEN sValue END), 0) AS UseState
					, IFNULL(MIN(CASE WHEN sKey = 'ScreenLockUseFlag' THEN sValue END), 0) AS ScreenLockUseFlag
					, IFNULL(MIN(CASE WHEN sKey = 'JallaFenAppReserveType' THEN sValue END), 0) AS JallaFenAppReserveType
				FROM bralador_pc_info_detail
				WHERE ShopNo = @ShopNo
					AND PcNo = @PcNo
					AND sKey IN ( 'MemID', 'MemName', 'GradeNo', 'GradeName', 'PayType', 'TicketKey'
									, 'UnionMemNo', 'UnionMemID', 'Sex', 'Age', 'UseState', 'ScreenLockUseFlag', 'JallaFenAppReserveType' ) 
            "; } }

        /// <summary>
        /// 비회원 PC 사용 정보를 조회하는 SQL 구문입니다.
        /// @ShopNo: 매장 번호
        /// @MemNo: 회원 번호
        /// @GuestGradeNo: 비회원 등급 번호
        /// </summary>
        public static string SelectPcUseInfoGuest { get {
            // Pivots the key-value detail rows into one row per PC of the shop, then keeps PCs
            // whose member matches and whose grade equals the guest grade. A missing GradeNo
            // counts as 1. Several PCs can match.
            return @"
                SELECT X.PcNo, X.VisitKey, X.MoveRequest, X.UnionMemNo, X.JallaFenAppReserveType, X.ScreenLockUseFlag
				FROM
				(
					SELECT ShopNo, PcNo, VisitKey, MemNo
  						, IFNULL(MIN(CASE WHEN sKey = 'MemID' THEN UPPER(sValue) END), '') AS MemID
						, IFNULL(MIN(CASE WHEN sKey = 'GradeNo' THEN sValue END), 1) AS GradeNo
						, IFNULL(MIN(CASE WHEN sKey = 'MoveRequest' THEN sValue END), 0) AS MoveRequest 
						, IFNULL(MIN(CASE WHEN sKey = 'UnionMemNo' THEN sValue END), 0) AS UnionMemNo 
						, IFNULL(MIN(CASE WHEN sKey = 'JallaFenAppReserveType' THEN sValue END), 0) AS JallaFenAppReserveType 
                        , IFNULL(MIN(CASE WHEN sKey = 'ScreenLockUseFlag' THEN sValue END), 0) AS ScreenLockUseFlag 
					FROM bralador_pc_info_detail
					WHERE ShopNo = @ShopNo
						AND sKey IN ('MemID', 'GradeNo', 'MoveRequest', 'UnionMemNo', 'JallaFenAppReserveType', 'ScreenLockUseFlag')
					GROUP BY PcNo
				) X 
				WHERE X.MemNo = @MemNo AND X.GradeNo = @GuestGradeNo
            "; } }

        /// <summary>
        /// 회원 PC 사용 정보를 조회하는 SQL 구문입니다.
        /// @ShopNo: 매장 번호
        /// @MemNo: 회원 번호
        /// @GuestGradeNo: 비회원 등급 번호
        /// </summary>
        public static string SelectPcUseInfoMember { get { 
            // Same pivot as SelectPcUseInfoGuest, but it keeps grades above the guest grade, so
            // guest and member sessions never overlap.
            return @"
                SELECT X.PcNo, X.VisitKey, X.MoveRequest, X.UnionMemNo, X.JallaFenAppReserveType, X.ScreenLockUseFlag
				FROM
				(
					SELECT ShopNo, PcNo, VisitKey, MemNo
  						, IFNULL(MIN(CASE WHEN sKey = 'MemID' THEN UPPER(sValue) END), '') AS MemID
						, IFNULL(MIN(CASE WHEN sKey = 'GradeNo' THEN sValue END), 1) AS GradeNo
						, IFNULL(MIN(CASE WHEN sKey = 'MoveRequest' THEN sValue END), 0) AS MoveRequest
						, IFNULL(MIN(CASE WHEN sKey = 'UnionMemNo' THEN sValue END), 0) AS UnionMemNo 
						, IFNULL(MIN(CASE WHEN sKey = 'JallaFenAppReserveType' THEN sValue END), 0) AS JallaFenAppReserveType 
                        , IFNULL(MIN(CASE WHEN sKey = 'ScreenLockUseFlag' THEN sValue END), 0) AS ScreenLockUseFlag 
					FROM bralador_pc_info_detail
					WHERE ShopNo = @ShopNo
  						AND sKey IN ('MemID', 'GradeNo', 'MoveRequest', 'UnionMemNo', 'JallaFenAppReserveType', 'ScreenLockUseFlag')
					GROUP BY PcNo
				) X 
				WHERE X.MemNo = @MemNo AND X.GradeNo > @GuestGradeNo
            "; } }

        /// <summary>
        /// 현재 피크 시간대에 해당하는지 조회하는 SQL 구문입니다.
        /// </summary>
        public static string SelectTimeLimit { get {
            // A StartDate time later than EndDate means the window wraps past midnight. Example
            // 22:00 to 06:00: 23:00 and 05:59 give 1, 06:00 gives 0. Start is inclusive and end
            // exclusive. Equal start and end always gives 0. No row comes back when nothing is
            // configured.
            return @"
                SELECT
                    CASE
                        WHEN CAST(StartDate AS TIME) > CAST(EndDate AS TIME) THEN
                            CASE
                                WHEN CURRENT_TIME >= CAST(StartDate AS TIME) 
                                     OR CURRENT_TIME < CAST(EndDate AS TIME) THEN 1
                                ELSE 0
                            END
                        ELSE
                            CASE
                                WHEN CURRENT_TIME >= CAST(StartDate AS TIME) 
                                     AND CURRENT_TIME < CAST(EndDate AS TIME) THEN 1
                                ELSE 0
                            END
                    END AS IsTimeLimit
                FROM bralador_pcbang_time_limit
                WHERE ShopNo = @ShopNo AND Type = @Type AND IsUse = 1
                LIMIT 1
            "; } }

        /// <summary>
        /// Peak 시간대 시작까지 남은 시간(분)을 조회하는 SQL 구문입니다.
        /// </summary>
        public static string SelectTimeUntilLimit { get {
            // Returns 0 while inside the window, otherwise minutes until the next StartDate.
            // Example with 22:00 to 06:00: at 23:30 the result is 0; at 10:00 the next start is
            // today 22:00, so 720. No row comes back when the shop has no active limit of @Type.
            return @"
                SELECT 
                    (CASE 
                        WHEN IsLimited  THEN 0
                        ELSE TIMESTAMPDIFF(MINUTE, NOW(), NextStartDate)
                    END) AS TimeUntilLimit 
                FROM 
                (
                    SELECT
                        # 현재시간이 구간 안에 있는지 확인
                        (CASE
                            WHEN STR_TO_DATE(StartDate, '%H:%i:%s') < STR_TO_DATE(EndDate, '%H:%i:%s')
                                THEN TIME(NOW()) BETWEEN STR_TO_DATE(StartDate, '%H:%i:%s') 
                                                     AND STR_TO_DATE(EndDate, '%H:%i:%s')
                            ELSE
                                TIME(NOW()) >= STR_TO_DATE(StartDate, '%H:%i:%s')
                                OR TIME(NOW()) <= STR_TO_DATE(EndDate, '%H:%i:%s')
                        END) AS IsLimited ,
                        # 다음 시작시간 계산 (자정 넘는 구간 포함)
                        (CASE
                            WHEN CONCAT(CURDATE(), ' ', StartDate) > NOW()
                                THEN CONCAT(CURDATE(), ' ', StartDate)
                                ELSE CONCAT(DATE_ADD(CURDATE(), INTERVAL 1 DAY), ' ', StartDate)
                        END) AS NextStartDate
                    FROM bralador_pcbang_time_limit
                    WHERE ShopNo = @ShopNo AND Type = @Type AND IsUse = 1
                ) AS X
                WHERE IsLimited = 1 OR NextStartDate IS NOT NULL
                ORDER BY IsLimited DESC, NextStartDate
                LIMIT 1;
            "; } }


        /// <summary>
        /// 이용권 목록을 조회하는 SQL 구문입니다.
        /// @ShopNo: 매장 번호
        /// </summary>
        public static string SelectTicketList { get {
            // Usage times compare as DAYOFWEEK * 1000000 + HHMMSS, with Sunday as 1. Tuesday
            // 14:30:05 becomes 3143005. The second branch covers ranges where Start is greater
            // than End, which wrap past Saturday. DISTINCT collapses rows multiplied by the grade
            // join and by several matching usage rows. {0} is a string.Format slot, so any literal
            // brace added here must be doubled.
            return @"
                SELECT DISTINCT A.TicketNo, A.TicketType, A.TicketName, A.AvailTime, A.TicketMoney, A.DiscountMoney
					, A.ExpirePeriod, A.IsAccum, A.Buyable, A.PropDeductMoney, A.UseGoods, A.UseUsage
					, (CASE WHEN A.ExpirePeriod > 0 THEN DATE_ADD(NOW(), INTERVAL A.ExpirePeriod DAY) ELSE '' END) AS ExpireDate
				FROM bralador_ticket A
					LEFT OUTER JOIN bralador_ticket_member_grade B ON A.ShopNo = B.ShopNo AND A.TicketNo = B.TicketNo
					LEFT OUTER JOIN (
						SELECT TicketNo
						FROM bralador_ticket_usage_time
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
					AND A.IsDelete = 0
					AND A.TicketType = 1
					AND (A.UseUsage = 0 OR (A.UseUsage = 1 AND C.TicketNo IS NOT NULL))	
                    {0}
                ORDER BY A.OrderBy DESC, A.SeqNo
            "; } }

        /// <summary>
        /// (키오스크용) 이용권 목록을 조회하는 SQL 구문입니다.
        /// @ShopNo: 매장 번호
        /// </summary>
        public static string SelectKioskTicketList { get {
            // Same filters and day-time encoding as SelectTicketList, and the same {0} format
            // slot. When UseGoods or UseUsage is 1 but no matching child rows exist, JSON_ARRAYAGG
            // yields NULL rather than an empty array.
            return @"
                SELECT DISTINCT A.TicketNo, A.TicketType, A.TicketName, A.AvailTime, A.TicketMoney, A.DiscountMoney
					, A.ExpirePeriod, A.IsAccum, A.Buyable, A.PropDeductMoney, A.UseGoods, A.UseUsage
					, (CASE WHEN A.ExpirePeriod > 0 THEN DATE_ADD(NOW(), INTERVAL A.ExpirePeriod DAY) ELSE '' END) AS ExpireDate
					, A.KioskPayMethod
					, (CASE 
						WHEN A.UseGoods = 1 THEN (
							SELECT JSON_ARRAYAGG(
								JSON_OBJECT(
									'GoodsNo', TG.GoodsNo, 'GoodsName', TG.GoodsName, 'GoodsPrice', TG.SaleMoney
								)
								ORDER BY TG.SeqNo
							)
							FROM bralador_ticket_goods TG
							WHERE TG.ShopNo = A.ShopNo AND TG.TicketNo = A.TicketNo AND TG.IsDelete = 0				
						)
						ELSE JSON_ARRAY()
					END) AS ServiceGoods					
					, (CASE 
						WHEN A.UseUsage = 1 THEN (
							SELECT JSON_ARRAYAGG(
								JSON_OBJECT(
									'StartDay', TT.StartWeekday, 'EndDay', TT.EndWeekday,
									'StartTime', TT.StartTime, 'EndTime', TT.EndTime
								)
								ORDER BY TT.SeqNo
							)
							FROM bralador_ticket_usage_time TT
							WHERE TT.ShopNo = A.ShopNo AND TT.TicketNo = A.TicketNo
						)
						ELSE JSON_ARRAY()
					END) AS AvailableTime
				FROM bralador_ticket A
					LEFT OUTER JOIN bralador_ticket_member_grade B ON A.ShopNo = B.ShopNo AND A.TicketNo = B.TicketNo
					LEFT OUTER JOIN (
						SELECT TicketNo
						FROM bralador_ticket_usage_time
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
					AND A.IsDelete = 0
					AND A.TicketType = 1
					AND (A.UseUsage = 0 OR (A.UseUsage = 1 AND C.TicketNo IS NOT NULL))	
                    {0}
                ORDER BY A.OrderBy DESC, A.SeqNo
            "; } }
        
        /// <summary>
        /// 회원 이용 정보를 업데이트하는 SQL 구문입니다.
        /// @ShopNo: 매장 번호
        /// @MemNo: 회원 번호
        /// @UseMoney: 사용 금액
        /// </summary>
        public static string UpdateMemberUseMoney { get {
            return @"
                UPDATE bralador_member
				SET 
					TotUseMoney = TotUseMoney + @UseMoney
					, GradeUseMoney = GradeUseMoney + @UseMoney
				WHERE ShopNo = @ShopNo AND MemNo = @MemNo
            "; } }

        /// <summary>
        /// 회원 상품 정보를 업데이트하는 SQL 구문입니다.
        /// @ShopNo: 매장 번호
        /// @MemNo: 회원 번호
        /// @UseMoney: 사용 금액
        /// </summary>
        public static string UpdateMemberGoodsMoney { get {
            // Goods spending also counts toward the total use money, in both the lifetime totals
            // and the current-grade totals.
            return @"
                UPDATE bralador_member
				SET 
					TotUseMoney = TotUseMoney + @UseMoney
					, TotGoodsMoney = TotGoodsMoney + @UseMoney
					, GradeUseMoney = GradeUseMoney + @UseMoney
					, GradeGoodsMoney = GradeGoodsMoney + @UseMoney
				WHERE ShopNo = @ShopNo AND MemNo = @MemNo
            "; } }

        /// <summary>
        /// 회원 시간 정보를 업데이트하는 SQL 구문입니다.
        /// @ShopNo: 매장 번호
        /// @MemNo: 회원 번호
        /// @UseTime: 사용 시간
        /// </summary>
        public static string UpdateMemberUseTime { get {
            return @"
                UPDATE bralador_member
				SET 
					TotUseTime = TotUseTime + @UseTime
					, GradeUseTime = GradeUseTime + @UseTime
				WHERE ShopNo = @ShopNo AND MemNo = @MemNo
            "; } }

        /// <summary>
        /// 회원 시간 사용 취소 정보를 업데이트하는 SQL 구문입니다.
        /// @ShopNo: 매장 번호
        /// @MemNo: 회원 번호
        /// @UseTime: 사용 시간
        /// </summary>
        public static string UpdateMemberUseTimeCancel { get {
            return @"
                UPDATE bralador_member
				SET 
					TotUseTime = TotUseTime - @UseTime
					, GradeUseTime = GradeUseTime - @UseTime
				WHERE ShopNo = @ShopNo AND MemNo = @MemNo
            "; } }

        /// <summary>
        /// 회원 방문 횟수 정보를 업데이트하는 SQL 구문입니다.
        /// @ShopNo: 매장 번호
        /// @MemNo: 회원 번호
        /// @VisitCount: 방문 횟수
        /// @MemRecentVisit: 최근 방문일시
        /// </summary>
        public static string UpdateMemberVisitCount { get {
            return @"
                UPDATE bralador_member
				SET 
					TotVisitCount = TotVisitCount + @VisitCount
					, MemRecentVisit = @MemRecentVisit
				WHERE ShopNo = @ShopNo AND MemNo = @MemNo
            "; } }

        /// <summary>
        /// 회원 방문 횟수 취소 정보를 업데이트하는 SQL 구문입니다.
        /// @ShopNo: 매장 번호
        /// @MemNo: 회원 번호
        /// @VisitCount: 방문 횟수
        /// </summary>
        public static string UpdateMemberVisitCountCancel { get {
            // Adds @VisitCount as given. Unlike UpdateMemberUseTimeCancel, the direction of the
            // change comes from the caller's sign.
            return @"
                UPDATE bralador_member
				SET TotVisitCount = TotVisitCount + @VisitCount
				WHERE ShopNo = @ShopNo AND MemNo = @MemNo
            "; } }

        /// <summary>
        /// 회원 메모를 업데이트하는 SQL 구문입니다.
        /// @ShopNo: 매장 번호
        /// @MemNo: 회원 번호
        /// @MemMemo: 회원 메모
        /// </summary>
        public static string UpdateMemberMemo { get {
            return @"
                UPDATE bralador_member
				SET MemMemo = @MemMemo
				WHERE ShopNo = @ShopNo AND MemNo = @MemNo
            "; } }

        /// <summary>
        /// 회원 등급 다운을 업데이트하는 SQL 구문입니다.
        /// @ShopNo: 매장 번호
        /// @MemNo: 회원 번호
        /// @MemGrade: 회원 등급
        /// </summary>
        public static string UpdateMemberGradeDown { get {
            // Clears both the current-grade counters and the Last* counters.
            return @"
                UPDATE bralador_member
				SET 
                    MemGrade = @MemGrade, GradeUseTime = 0, GradeUseMoney = 0, GradeGoodsMoney = 0
                    , LastGradeNo = MemGrade, LastGradeUseTime = 0, LastGradeUseMoney = 0, LastGradeGoodsMoney = 0
				WHERE ShopNo = @ShopNo AND MemNo = @MemNo
            "; } }

        /// <summary>
        /// 회원 등급 업을 업데이트하는 SQL 구문입니다.
        /// @ShopNo: 매장 번호
        /// @MemNo: 회원 번호
        /// @MemGrade: 회원 등급
        /// </summary>
        public static string UpdateMemberGradeUp { get {
            // MySQL applies single-table SET assignments left to right. The Last* snapshot must
            // therefore come before MemGrade and the Grade* counters are overwritten, or the
            // snapshot would copy the new values.
            return @"
                UPDATE bralador_member
				SET 
                    LastGradeNo = MemGrade
                    , LastGradeUseTime = GradeUseTime
                    , LastGradeUseMoney = GradeUseMoney
                    , LastGradeGoodsMoney = GradeGoodsMoney
                    , MemGrade = @MemGrade
                    , GradeUseTime = 0
                    , GradeUseMoney = 0
                    , GradeGoodsMoney = 0
				WHERE ShopNo = @ShopNo AND MemNo = @MemNo
            "; } }


        /// <summary>
        /// 회원 등급 업그레이드 취소를 업데이트하는 SQL 구문입니다.
        /// @ShopNo: 매장 번호
        /// @MemNo: 회원 번호
        /// </summary>
        public static string UpdateMemberGradeUpCancel { get {
            // Restores the snapshot written by UpdateMemberGradeUp. The Last* columns are left as
            // they are, so running it twice restores the same values.
            return @"
                UPDATE bralador_member
				SET MemGrade = LastGradeNo
                    , GradeUseTime = LastGradeUseTime
                    , GradeUseMoney = LastGradeUseMoney
                    , GradeGoodsMoney = LastGradeGoodsMoney
				WHERE ShopNo = @ShopNo AND MemNo = @MemNo
            "; } }

        /// <summary>
        /// JallaFen 예약 사용 정보를 저장하는 SQL 구문입니다.
        /// @ShopNo: Shop No
        /// @PcNo: PC No
        /// @MemNo: Member No
        /// @MemName: Member Name
        /// @Birth: Member Birth
        /// @Age: Member Age
        /// @Mobile: Member Mobile
        /// @UseFlag: Use flag
        /// @ReserveKey: Reserve key       
        /// </summary>
        public static string InsertJallaFenReserveUse { get {
            // RegDate takes the database server's clock, not the client's.
            return @"
                INSERT INTO bralador_reserve_use_list (
					ShopNo, PcNo, MemNo, MemName, Birth, Age
					, Mobile, UseFlag, ReserveKey, RegDate
				) VALUES (
					@ShopNo, @PcNo, @MemNo, @MemName, @Birth, @Age
					, @Mobile, @UseFlag, @ReserveKey, Now()
				)
            "; } }


        /// <summary>
        /// JallaFen 예약 사용 정보를 업데이트하는 SQL 구문입니다.
        /// @ShopNo: Shop No
        /// @MemNo: Member No       
        /// @UseFlag: Use flag
        /// @ReserveKey: Reserve key       
        /// </summary>
        public static string UpdateJallaFenReserveUse { get {
            // Matches on member and reserve key, not PcNo, so every row sharing that key for the
            // member is updated.
            return @"
                UPDATE bralador_reserve_use_list
				SET UseFlag = @UseFlag
				WHERE ShopNo = @ShopNo AND MemNo = @MemNo AND ReserveKey = @ReserveKey
            "; } }

    }

}
