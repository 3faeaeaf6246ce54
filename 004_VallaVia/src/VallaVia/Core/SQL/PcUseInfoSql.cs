/*
 * Holds the MySQL statement text for a PC-use and billing-deduction module as read-only string
 * properties, which callers run with their own values for @ShopNo, @PcNo, @VisitKey and the other
 * named parameters. Most areas pair a live table with a matching _calc table. INSERT … SELECT
 * statements copy a PC's live rows into the _calc table, and InsertPcDeductInfoCalcCancel copies
 * rows back, putting @PcNo in place of the stored PC number. Because the copy filters on the same
 * ShopNo and PcNo that DeletePcInfoDetailPcNo and DeletePcDeductInfoPcNo remove, the copy has to
 * run before those deletes or it finds no rows.
 */
namespace VallaVia.Core.SQL
{
    public static class PcUseInfoSql
    {
        #region [PcInfoDetail]
        /// <summary>
        /// PC정보상세 조회
        /// </summary>
        public static string SelectPcInfoDetail => @"
                SELECT sKey, sValue 
				FROM bralador_pc_info_detail
				WHERE ShopNo = @ShopNo 
				  AND PcNo = @PcNo
				  AND (sKey IS NOT NULL OR sKey <> '')
				Order By sKey
            ";
        #endregion

        #region [Program]

        /// <summary>
        /// Returns every paid-game use row for one shop and PC, earliest start first. The ORDER BY
        /// refers to the raw U.StartTime column, not the formatted alias, so ordering follows the
        /// stored value. The column list matches SelectPaidGameUseInfoByUid, which narrows the same
        /// table by Uid. Keep the two lists in step so that both results map to the same row shape.
        /// </summary>
        public static string SelectPaidGameUseList => @"
                SELECT U.ProgramName, U.IDX, U.Uid, U.Hwnd, U.GameID, U.PaidMoney, U.UseFlag, U.CalcFlag
					, DATE_FORMAT(U.StartTime, '%Y-%m-%d %H:%i:%S') AS StartTime
					, DATE_FORMAT(U.EndTime, '%Y-%m-%d %H:%i:%S') AS EndTime
					, U.DeductInfo, U.DeductUnit, U.DeductOnlyOne
					, U.GroupNo, U.GroupDeductOnlyOne
				FROM bralador_paid_game_use_list U
				WHERE U.ShopNo = @ShopNo 
					AND U.PcNo = @PcNo 
				ORDER BY U.StartTime
            ";

        /// <summary>
        /// 업종실 게임정보 조회
        /// </summary>
        public static string SelectMetricUseList => @"
                SELECT U.ProgramName, U.Uid, U.Hwnd, U.MetricID
                    , DATE_FORMAT(U.StartTime, '%Y-%m-%d %H:%i:%S') AS StartTime
				    , DATE_FORMAT(U.EndTime, '%Y-%m-%d %H:%i:%S') AS EndTime
				    , IFNULL(G.PMT, 2) AS EndingMinTime, IFNULL(G.PU, '') AS EndingUrl
				    , U.MemNo, U.MemName, U.MemSex, U.MemAge, U.GradeNo, U.GradeName
				    , IFNULL(M.UnionMemNo, 0) AS UnionMemNo
				FROM bralador_program_use_info U
                    LEFT OUTER JOIN bralador_metric G ON U.ShopNo = G.ShopNo AND U.MetricID = G.ID
	                LEFT OUTER JOIN bralador_member M ON U.ShopNo = M.ShopNo AND U.MemNo = M.MemNo AND U.GradeNo > @GuestGradeNo
				WHERE U.ShopNo = @ShopNo 
					AND U.PcNo = @PcNo 
                    AND U.MetricID > 0
				ORDER BY U.StartTime
            ";

        /// <summary>
        /// 업종프로그램사용정보 조회
        /// </summary>
        public static string SelectProgramUseList => @"
                SELECT U.Uid, U.Hwnd
				    , DATE_FORMAT(U.StartTime, '%Y-%m-%d %H:%i:%S') AS StartTime
				    , DATE_FORMAT(U.EndTime, '%Y-%m-%d %H:%i:%S') AS EndTime
				    , U.ProcessName, U.Dir, U.Caption, U.ClassName
                    , U.MemNo, U.MemName, U.MemSex, U.MemAge, U.GradeNo, U.GradeName
				    , IFNULL(M.UnionMemNo, 0) AS UnionMemNo
				FROM bralador_program_use_info U
                    LEFT OUTER JOIN bralador_member M ON U.ShopNo = M.ShopNo AND U.MemNo = M.MemNo AND U.GradeNo > @GuestGradeNo
				WHERE U.ShopNo = @ShopNo 
					AND U.PcNo = @PcNo 
				ORDER BY U.StartTime
            ";
        #endregion

        #region [Add_Deduct]
        /// <summary>
        /// PC추가차감 정보 조회
        /// </summary>
        public static string SelectPcAddDeduct => @"
                SELECT SeatMoney, DeductInfo, DeductUnit, IsUse
				FROM bralador_deduct_seat  
				WHERE ShopNo = @ShopNo
					AND PcNo = @PcNo
					AND IsDelete = 0
            ";

        /// <summary>
        /// 요일추가차감 정보 조회
        /// </summary>
        public static string SelectDayAddDeduct => @"
                SELECT IsUse, DeductInfo, DeductUnit, Day1, Day2, Day3, Day4, Day5, Day6, Day7
				FROM bralador_deduct_weekday 
				WHERE ShopNo = @ShopNo
					AND GradeNo = @GradeNo
            ";
        #endregion

        #region [PcInfoDetail]
        /// <summary>
        /// PC번호 조회
        /// </summary>
        public static string SelectPcInfoDetailPcNoByVisitKey => @"
                SELECT PcNo
				FROM bralador_pc_info_detail
				WHERE ShopNo = @ShopNo AND VisitKey = @VisitKey
                LIMIT 1
            ";

        /// <summary>
        /// 방문키에 대한 건수 조회
        /// </summary>
        public static string SelectPcInfoDetailVisitKeyCnt => @"
                SELECT COUNT(0) AS CNT
				FROM bralador_pc_info_detail
				WHERE ShopNo = @ShopNo AND VisitKey = @VisitKey
            ";

        //------------------------------

        /// <summary>
        /// PC에 대한 PC정보상세 삭제
        /// </summary>
        public static string DeletePcInfoDetailPcNo => @"
                DELETE FROM bralador_pc_info_detail
				WHERE ShopNo = @ShopNo AND PcNo = @PcNo
            ";

        /// <summary>
        /// 방문키에 대한 PC정보상세 삭제
        /// </summary>
        public static string DeletePcInfoDetailVisitKey => @"
                DELETE FROM bralador_pc_info_detail
				WHERE ShopNo = @ShopNo AND VisitKey = @VisitKey
            ";

        //------------------------------

        /// <summary>
        /// PC정보상세 저장
        /// </summary>
        public static string InsertPcInfoDetail => @"
                INSERT INTO bralador_pc_info_detail (ShopNo, PcNo, VisitKey, MemNo, sKey, sValue, Kind, RegDate)
				VALUES (@ShopNo, @PcNo, @VisitKey, @MemNo, @sKey, @sValue, @Kind, Now())
            ";

        /// <summary>
        /// PC정보상세 수정
        /// </summary>
        public static string UpdatePcInfoDetail => @"
                INSERT INTO bralador_pc_info_detail (ShopNo, PcNo, VisitKey, MemNo, sKey, sValue, Kind, RegDate)
				VALUES (@ShopNo, @PcNo, @VisitKey, @MemNo, @sKey, @sValue, @Kind, Now())
				ON DUPLICATE KEY UPDATE sValue = @sValue
            ";

        /// <summary>
        /// PC정보상세 수정(sKey에 대해 수정)
        /// </summary>
        public static string UpdatePcInfoDetailKey => @"
                UPDATE bralador_pc_info_detail 
				SET sValue = @sValue
                WHERE ShopNo = @ShopNo 
	                AND sKey = @sKey
	                AND PcNo IN @PcNoList
            ";
        #endregion

        #region [PcInfoDetailCalc]
        /// <summary>
        /// PC정보상세정산 조회
        /// </summary>
        public static string SelectPcInfoDetailCalc => @"
                SELECT sKey, sValue 
				FROM bralador_pc_info_detail_calc
				WHERE ShopNo = @ShopNo 
				  AND VisitKey = @VisitKey
				  AND (sKey IS NOT NULL OR sKey <> '')
				Order By sKey
            ";

        /// <summary>
        /// 회원등급에 대한 PC정보상세정산 방문키 조회
        /// </summary>
        public static string SelectPcInfoDetailCalcVisitKey => @"
                SELECT VisitKey
				FROM bralador_pc_info_detail_calc
				WHERE ShopNo = @ShopNo
					AND MemNo = @MemNo
					AND sKey = 'GradeNo' 
					And (CASE WHEN @GuestGradeNo = @GradeNo THEN sValue = @GradeNo ELSE sValue > @GuestGradeNo END)
            ";

        //-------------------------------

        /// <summary>
        /// 회원정산PC정보상세정산 삭제
        /// (변경사항에 대한 원복을 위하여 정산했던 정보는 모두 삭제)
        /// </summary>
        public static string DeletePcInfoDetailCalcMemNo => @"
                DELETE FROM bralador_pc_info_detail_calc
				WHERE ShopNo = @ShopNo 
					AND VisitKey IN (
						SELECT VisitKey
						FROM bralador_pc_info_detail_calc
						WHERE ShopNo = @ShopNo 
							AND MemNo = @MemNo
							AND sKey = 'GradeNo' 
							And (CASE WHEN @GuestGradeNo = @GradeNo THEN sValue = @GradeNo ELSE sValue > @GuestGradeNo END)
					) 
            ";

        /// <summary>
        /// 회원정산PC정보상세정산 삭제
        /// (변경사항에 대한 원복을 위하여 정산했던 정보는 모두 삭제)
        /// </summary>
        public static string DeletePcInfoDetailCalcVisitKey => @"
                DELETE FROM bralador_pc_info_detail_calc
				WHERE ShopNo = @ShopNo AND VisitKey = @VisitKey
            ";

        /// <summary>
        /// 회원정산PC정보상세정산 전체 삭제
        /// </summary>
        public static string DeletePcInfoDetailCalcAll => @"
                DELETE FROM bralador_pc_info_detail_calc
				WHERE ShopNo = @ShopNo
            ";

        /// <summary>
        /// 회원정산PC정보상세정산 정보 등록
        /// </summary>
        public static string InsertPcInfoDetailCalc => @"
                INSERT INTO bralador_pc_info_detail_calc (ShopNo, PcNo, VisitKey, MemNo, sKey, sValue, Kind, RegDate)
				SELECT ShopNo, PcNo, VisitKey, MemNo, sKey, sValue, Kind, RegDate
				FROM bralador_pc_info_detail
				WHERE ShopNo = @ShopNo AND PcNo = @PcNo
            ";

        /// <summary>
        /// PC정보상세정산 수정
        /// </summary>
        public static string UpdatePcInfoDetailCalc => @"
                UPDATE bralador_pc_info_detail_calc 
				SET sValue = @sValue
				WHERE ShopNo = @ShopNo AND VisitKey = @VisitKey AND sKey = 'EndTime'
            ";
        #endregion

        #region [StartTimeLog]
        /// <summary>
        /// 회원시작시간로그 등록
        /// </summary>
        /// <remarks>시간수정 로그 인서트</remarks>
        public static string InsertStartTimeLog => @"
                INSERT INTO bralador_starttime_log (
                    ShopNo, PcNo, VisitKey, TicketKey, MemNo, GradeNo
                    , BeforeStartTime, AfterStartTime, RegAdmin, RegDate
                ) VALUES (
                    @ShopNo, @PcNo, @VisitKey, @TicketKey, @MemNo, @GradeNo
                    , @BeforeStartTime, @AfterStartTime, @RegAdmin, Now()
                )
            ";
        #endregion

        #region [PcDeductInfo][좌석추가차감]
        /// <summary>
        /// 좌석추가차감정보 등록
        /// </summary>
        public static string InsertPcDeductInfo => @"
                INSERT INTO bralador_pc_deduct_info (
                    ShopNo, PcNo, AddPcNo, VisitKey, TicketKey, MemNo, GradeNo
                    , StartTime, EndTime, SeatMoney, DeductInfo, DeductUnit, UseFlag, CalcFlag
                )
				VALUES (
                    @ShopNo, @PcNo, @AddPcNo, @VisitKey, @TicketKey, @MemNo, @GradeNo
                    , @StartTime, @EndTime, @SeatMoney, @DeductInfo, @DeductUnit, @UseFlag, @CalcFlag
                )
            ";

        /// <summary>
        /// 좌석추가차감정보 사용 종료처리
        /// 해당 PC에 대한 사용중인 항목의 사용여부와 종료시간을 수정한다.
        /// </summary>
        public static string UpdatePcDeductInfoEnd => @"
                UPDATE bralador_pc_deduct_info 
				SET UseFlag = @UseFlag, EndTime = @EndTime
				WHERE ShopNo = @ShopNo AND PcNo = @PcNo AND UseFlag = 1
            ";

        /// <summary>
        /// PC추가차감 시작시간,종료시간 수정 
        /// </summary>
        public static string UpdatePcDeductInfoStartTime => @"
                UPDATE bralador_pc_deduct_info 
				SET StartTime = @StartTime, EndTime = @EndTime
				WHERE ShopNo = @ShopNo AND PcNo = @PcNo AND UseFlag = 1
            ";

        //------------------------------

        /// <summary>
        /// PC추가차감 정산테이블에 등록
        /// </summary>
        public static string InsertPcDeductInfoCalc => @"
                INSERT INTO bralador_pc_deduct_info_calc (
                    ShopNo, PcNo, AddPcNo, VisitKey, TicketKey, MemNo, GradeNo
                    , StartTime, EndTime, SeatMoney, DeductInfo, DeductUnit, UseFlag, CalcFlag
                )
				SELECT 
                    ShopNo, PcNo, AddPcNo, VisitKey, TicketKey, MemNo, GradeNo
                    , StartTime, EndTime, SeatMoney, DeductInfo, DeductUnit, UseFlag, CalcFlag
				FROM bralador_pc_deduct_info
				WHERE ShopNo = @ShopNo AND PcNo = @PcNo
            ";

        /// <summary>
        /// PC에 대한 추가차감 정보가 존재하는 이전 PC추가차감 정보 삭제(DeleteOldPcDeductInfo)
        /// </summary>
        public static string DeletePcDeductInfoPcNo => @"
                DELETE FROM bralador_pc_deduct_info
				WHERE ShopNo = @ShopNo AND PcNo = @PcNo
            ";

        /// <summary>
        /// PC추가차감 리스트 방문키로 삭제 (MemberEnd)
        /// </summary>
        public static string DeletePcDeductInfoVisitKey => @"
                DELETE FROM bralador_pc_deduct_info
				WHERE ShopNo = @ShopNo AND VisitKey = @VisitKey
            ";

        /// <summary>
        /// 정산테이블에 등록된 PC추가차감 취소
        /// </summary>
        /// <remarks>
        /// PC추가차감 리스트에 등록
        /// </remarks>
        public static string InsertPcDeductInfoCalcCancel => @"
                INSERT INTO bralador_pc_deduct_info (
                    ShopNo, PcNo, AddPcNo, VisitKey, TicketKey, MemNo, GradeNo
                    , StartTime, EndTime, SeatMoney, DeductInfo, DeductUnit, UseFlag, CalcFlag
                )
				SELECT 
                    ShopNo, @PcNo, AddPcNo, VisitKey, TicketKey, MemNo, GradeNo
                    , StartTime, EndTime, SeatMoney, DeductInfo, DeductUnit, UseFlag, CalcFlag
				FROM bralador_pc_deduct_info_calc
				WHERE ShopNo = @ShopNo AND VisitKey = @VisitKey AND TicketKey = @TicketKey
            ";

        /// <summary>
        /// 정산테이블에 등록된  PC추가차감 한건 취소(CancelCalcComputerCharge)
        /// </summary>
        public static string DeletePcDeductInfoCalcTicketKey => @"
                DELETE FROM bralador_pc_deduct_info_calc
				WHERE ShopNo = @ShopNo AND VisitKey = @VisitKey AND TicketKey = @TicketKey
            ";

        /// <summary>
        /// 정산테이블에 등록된 PC추가차감 삭제
        /// </summary>
        /// <remarks>
        /// 변경사항에 대해 원복은 오래된 정산정보를 삭제해야한다!!!
        /// </remarks>
        public static string DeletePcDeductInfoCalcVisitKey => @"
                DELETE FROM bralador_pc_deduct_info_calc
				WHERE ShopNo = @ShopNo AND VisitKey = @VisitKey
            ";

        /// <summary>
        /// 정산테이블에 등록된 PC추가차감 전체 삭제
        /// </summary>
        public static string DeletePcDeductInfoCalcAll => @"
                DELETE FROM bralador_pc_deduct_info_calc
				WHERE ShopNo = @ShopNo
            ";

        //------------------------------

        /// <summary>
        /// 해당 PC에 대한 PC추가차감 리스트 반환
        /// </summary>
        public static string SelectPcDeductInfoList => @"
                SELECT DI.AddPcNo, DI.VisitKey, DI.TicketKey
				    , DATE_FORMAT(DI.StartTime, '%Y-%m-%d %H:%i:%S') AS StartTime
				    , DATE_FORMAT(DI.EndTime, '%Y-%m-%d %H:%i:%S') AS EndTime
				    , DI.SeatMoney, DI.DeductInfo, DI.DeductUnit, DI.UseFlag, DI.CalcFlag
				    , IFNULL(CASE WHEN ST.TicketType = 1 THEN ST.TicketMoney ELSE ST.PropDeductMoney END, 0) AS TicketMoney
                    , IFNULL(ST.AvailTime, 0) AS TicketTime
                FROM bralador_pc_deduct_info DI
	                LEFT OUTER JOIN bralador_sales_ticket ST ON DI.ShopNo = ST.ShopNo AND DI.TicketKey = ST.TicketKey
                WHERE DI.ShopNo = @ShopNo
				    AND DI.PcNo = @PcNo
                ORDER BY DI.StartTime
            ";
        #endregion

        #region [DayDeductInfo][요일추가차감]
        /// <summary>
        /// 요일추가차감정보 등록
        /// </summary>
        public static string InsertDayDeductInfoCalc => @"
                INSERT INTO bralador_day_deduct_info_calc (
                    ShopNo, PcNo, VisitKey, TicketKey, MemNo, GradeNo
                    , StartTime, EndTime, WeekDay, DayMoney, DeductInfo, DeductUnit, UseTime, CalcFlag
                )
				VALUES (
                    @ShopNo, @PcNo, @VisitKey, @TicketKey, @MemNo, @GradeNo
                    , @StartTime, @EndTime, @WeekDay, @DayMoney, @DeductInfo, @DeductUnit, @UseTime, @CalcFlag
                )
            ";

        /// <summary>
        /// 정산테이블에 등록된 요일추가차감 한건 삭제
        /// </summary>
        public static string DeleteDayDeductInfoCalcTicketKey => @"
                DELETE FROM bralador_day_deduct_info_calc
				WHERE ShopNo = @ShopNo AND VisitKey = @VisitKey AND TicketKey = @TicketKey
            ";

        /// <summary>
        /// 정산테이블에 등록된 요일추가차감 삭제
        /// </summary>
        public static string DeleteDayDeductInfoCalcVisitKey => @"
                DELETE FROM bralador_day_deduct_info_calc
				WHERE ShopNo = @ShopNo AND VisitKey = @VisitKey
            ";

        /// <summary>
        /// 정산테이블에 등록된 요일추가차감 전체 삭제
        /// </summary>
        public static string DeleteDayDeductInfoCalcAll => @"
                DELETE FROM bralador_day_deduct_info_calc
				WHERE ShopNo = @ShopNo
            ";
        #endregion

        #region [체팅 메시지]
        /// <summary>
        /// 체팅 메시지 삭제
        /// </summary>
        public static string DeleteChattingLogVisitKey => @"
                DELETE FROM bralador_chatting_log
				WHERE ShopNo = @ShopNo AND VisitKey = @VisitKey
            ";
        #endregion

        #region [시간정산(CalcInfo)]
        /// <summary>
        /// 회원시간정산 시간수정내역 조회
        /// </summary>
        public static string SelectMemberStartTimeLog => @"
				SELECT 
                    DATE_FORMAT(RegDate, '%Y-%m-%d %H:%i:%S') AS RegDate
	                , DATE_FORMAT(BeforeStartTime, '%Y-%m-%d %H:%i:%S') AS BeforeStartTime
	                , DATE_FORMAT(AfterStartTime, '%Y-%m-%d %H:%i:%S') AS AfterStartTime
	                , RegAdmin
                FROM bralador_starttime_log
                WHERE ShopNo = @ShopNo
                    AND RegDate BETWEEN @StartDate AND @EndDate
				    AND MemNo = @MemNo
				    AND GradeNo > @GuestGradeNo
                ORDER BY SeqNo
            ";

        /// <summary>
        /// 비회원시간정산 시간수정내역 조회
        /// </summary>
        public static string SelectGuestStartTimeLog => @"
				SELECT 
                    DATE_FORMAT(RegDate, '%Y-%m-%d %H:%i:%S') AS RegDate
	                , DATE_FORMAT(BeforeStartTime, '%Y-%m-%d %H:%i:%S') AS BeforeStartTime
	                , DATE_FORMAT(AfterStartTime, '%Y-%m-%d %H:%i:%S') AS AfterStartTime
	                , RegAdmin
                FROM bralador_starttime_log
                WHERE ShopNo = @ShopNo
                    AND RegDate BETWEEN @StartDate AND @EndDate
				    AND VisitKey = @VisitKey
			        AND MemNo = @MemNo
			        AND GradeNo = @GuestGradeNo
                ORDER BY SeqNo
            ";

        /// <summary>
        /// 회원시간정산 게임로그 조회
        /// </summary>
        public static string SelectMemberGameLog => @"
                SELECT X.*
                FROM
                (
                    SELECT ProgramName, UseFlag
                        , DATE_FORMAT(StartTime, '%Y-%m-%d %H:%i:%S') AS StartTime
                        , DATE_FORMAT(EndTime, '%Y-%m-%d %H:%i:%S') AS EndTime
                    FROM bralador_game_use_list
                    WHERE ShopNo = @ShopNo
                        AND PcNo = @PcNo
				        AND MemNo = @MemNo
				        AND GradeNo > @GuestGradeNo
				        AND RegDate BETWEEN @StartDate AND @EndDate
                    UNION ALL
                    SELECT ProgramName, UseFlag
                        , DATE_FORMAT(StartTime, '%Y-%m-%d %H:%i:%S') AS StartTime
                        , DATE_FORMAT(EndTime, '%Y-%m-%d %H:%i:%S') AS EndTime		
                    FROM bralador_game_log
                    WHERE ShopNo = @ShopNo
                        AND RegDate BETWEEN @StartDate AND @EndDate
				        AND MemNo = @MemNo
				        AND GradeNo > @GuestGradeNo				        
                ) X
                ORDER BY StartTime
            ";

        /// <summary>
        /// 비회원시간정산 게임로그 조회
        /// </summary>
        public static string SelectGuestGameLog => @"
                SELECT X.*
                FROM
                (
                    SELECT ProgramName, UseFlag
                        , DATE_FORMAT(StartTime, '%Y-%m-%d %H:%i:%S') AS StartTime
                        , DATE_FORMAT(EndTime, '%Y-%m-%d %H:%i:%S') AS EndTime
                    FROM bralador_game_use_list
                    WHERE ShopNo = @ShopNo
				        AND PcNo = @PcNo
                        AND VisitKey = @VisitKey
			            AND MemNo = @MemNo
			            AND GradeNo = @GuestGradeNo
				        AND RegDate BETWEEN @StartDate AND @EndDate
                    UNION ALL
                    SELECT ProgramName, UseFlag
                        , DATE_FORMAT(StartTime, '%Y-%m-%d %H:%i:%S') AS StartTime
                        , DATE_FORMAT(EndTime, '%Y-%m-%d %H:%i:%S') AS EndTime		
                    FROM bralador_game_log
                    WHERE ShopNo = @ShopNo
                        AND RegDate BETWEEN @StartDate AND @EndDate
				        AND VisitKey = @VisitKey
			            AND MemNo = @MemNo
			            AND GradeNo = @GuestGradeNo				        
                ) X
                ORDER BY StartTime
            ";

        /// <summary>
        /// 이용자전송 유료 게임 조회
        /// </summary>
        public static string SelectPaidGameLog => @"
                SELECT ProgramName AS FeeGameName, IFNULL(SUM(X.UseTime), 0) AS GameUseTime
                FROM
                (
                    SELECT ProgramName
                        , TIMESTAMPDIFF( MINUTE
							            , DATE_FORMAT(StartTime, '%Y-%m-%d %H:%i:00')
							            , (CASE 
                                            WHEN UseFlag = 1 THEN DATE_FORMAT(NOW(), '%Y-%m-%d %H:%i:00') 
                                            ELSE DATE_FORMAT(EndTime, '%Y-%m-%d %H:%i:00') END) ) AS UseTime
                    FROM bralador_game_use_list
                    WHERE ShopNo = @ShopNo
				        AND PcNo = @PcNo
                        AND VisitKey = @VisitKey
			            AND GameType = 1
                    UNION ALL
                    SELECT ProgramName
                        , TIMESTAMPDIFF( MINUTE
							            , DATE_FORMAT(StartTime, '%Y-%m-%d %H:%i:00')
                                        , DATE_FORMAT(EndTime, '%Y-%m-%d %H:%i:00') ) AS UseTime

                    FROM bralador_game_log
                    WHERE ShopNo = @ShopNo
				        AND VisitKey = @VisitKey
			            AND GameType = 1
                ) X
                GROUP BY ProgramName
                ORDER BY ProgramName
            ";

        /// <summary>
        /// 유료게임 인원차감 차감정보
        /// </summary>
        public static string SelectPaidGameDeductCalcList => @"
                SELECT 1 AS DeductType, '유료게임' AS DeductTypeName
                    , DATE_FORMAT(U.StartTime, '%Y-%m-%d %H:%i:%S') AS StartTime
                    , DATE_FORMAT(U.EndTime, '%Y-%m-%d %H:%i:%S') AS EndTime
                    , TIMESTAMPDIFF( MINUTE
				   	                , DATE_FORMAT(U.StartTime, '%Y-%m-%d %H:%i:00')
                	                , DATE_FORMAT(U.EndTime, '%Y-%m-%d %H:%i:00') ) AS UseTime
                    , U.CalcFlag
                    , IFNULL(ST.TicketName, '') AS TicketName
                    , IFNULL(G.GroupName, '') AS GroupName
                    , U.ProgramName
                FROM bralador_paid_game_calc_list U
                    LEFT OUTER JOIN bralador_paid_game_group G ON U.ShopNo = G.ShopNo AND U.GroupNo = G.GroupNo
                    LEFT OUTER JOIN bralador_sales_ticket ST ON U.ShopNo = ST.ShopNo AND U.TicketKey = ST.TicketKey
                WHERE U.ShopNo = @ShopNo
                    AND U.VisitKey = @VisitKey
                ORDER BY StartTime DESC
            ";

        /// <summary>
        /// PC추가차감 차감정보
        /// </summary>
        public static string SelectPcDeductCalcList => @"
                SELECT 2 AS DeductType, '좌석추가차감' AS DeductTypeName
                    , DATE_FORMAT(DI.StartTime, '%Y-%m-%d %H:%i:%S') AS StartTime
                    , DATE_FORMAT(DI.EndTime, '%Y-%m-%d %H:%i:%S') AS EndTime
                    , TIMESTAMPDIFF( MINUTE
			                , DATE_FORMAT(DI.StartTime, '%Y-%m-%d %H:%i:00')
                	                , DATE_FORMAT(DI.EndTime, '%Y-%m-%d %H:%i:00') ) AS UseTime    
                    , DI.CalcFlag
                    , IFNULL(ST.TicketName, '') AS TicketName
                FROM bralador_pc_deduct_info_calc DI
                    LEFT OUTER JOIN bralador_sales_ticket ST ON DI.ShopNo = ST.ShopNo AND DI.TicketKey = ST.TicketKey
                WHERE DI.ShopNo = @ShopNo
                    AND DI.VisitKey = @VisitKey
                ORDER BY StartTime DESC
            ";

        /// <summary>
        /// 요일추가차감 차감정보
        /// </summary>
        public static string SelectDayDeductCalcList => @"
                SELECT 3 AS DeductType, '요일추가차감' AS DeductTypeName
                    , MIN(DATE_FORMAT(DI.StartTime, '%Y-%m-%d %H:%i:%S')) AS StartTime
                    , MIN(DATE_FORMAT(DI.EndTime, '%Y-%m-%d %H:%i:%S')) AS EndTime
                    , SUM(DI.UseTime) AS UseTime
                    , DI.CalcFlag
                    , MIN(IFNULL(ST.TicketName, '')) AS TicketName
                FROM bralador_day_deduct_info_calc DI
                    LEFT OUTER JOIN bralador_sales_ticket ST ON DI.ShopNo = ST.ShopNo AND DI.TicketKey = ST.TicketKey
                WHERE DI.ShopNo = @ShopNo
                    AND DI.VisitKey = @VisitKey
                    AND DI.DayMoney > 0
                GROUP BY DI.VisitKey, DI.TicketKey, DI.CalcFlag
                ORDER BY StartTime DESC
            ";

        /// <summary>
        /// 누적상품 차감정보
        /// </summary>
        public static string SelectSalesTicketDeductList => @"
                SELECT 4 AS DeductType, '상품구매차감' AS DeductTypeName
                    , DATE_FORMAT(RegDate, '%Y-%m-%d %H:%i:%S') AS StartTime
                    , DATE_FORMAT(RegDate, '%Y-%m-%d %H:%i:%S') AS EndTime
                    , TicketPayTime AS DeductTime    
                    , TicketName
                FROM bralador_sales_ticket_deduct_log
                WHERE ShopNo = @ShopNo
                    AND VisitKey = @VisitKey
                ORDER BY StartTime DESC
            ";
        #endregion

        #region [PcDeductInfo][좌석추가차감]
        /// <summary>
        /// 특정시간의 PC추가차감정보 조회
        /// </summary>
        public static string SelectPcDeductInfoStartTime => @"
                SELECT DI.AddPcNo, DI.VisitKey, DI.TicketKey
				    , DATE_FORMAT(DI.StartTime, '%Y-%m-%d %H:%i:%S') AS StartTime
				    , DATE_FORMAT(DI.EndTime, '%Y-%m-%d %H:%i:%S') AS EndTime
				    , DI.SeatMoney, DI.DeductInfo, DI.DeductUnit, DI.UseFlag, DI.CalcFlag
                FROM bralador_pc_deduct_info DI
                WHERE ShopNo = @ShopNo 
                    AND PcNo = @PcNo 
                    AND AddPcNo = @AddPcNo 
                    AND StartTime = @StartTime
            ";

        /// <summary>
        /// 좌석추가차감정보 정산여부 수정
        /// </summary>
        public static string UpdatePcDeductInfoCalcFlag => @"
                UPDATE bralador_pc_deduct_info 
				SET CalcFlag = @CalcFlag
                WHERE ShopNo = @ShopNo 
                    AND PcNo = @PcNo 
                    AND AddPcNo = @AddPcNo 
                    AND StartTime = @StartTime
            ";
        #endregion

        #region [PaidGame]
        /// <summary>
        /// 유료게임에 대한 사용리스트 조회
        /// </summary>
        public static string SelectPaidGameUseInfoByUid => @"
                SELECT U.ProgramName, U.IDX, U.Uid, U.Hwnd, U.GameID, U.PaidMoney, U.UseFlag, U.CalcFlag
					, DATE_FORMAT(U.StartTime, '%Y-%m-%d %H:%i:%S') AS StartTime
					, DATE_FORMAT(U.EndTime, '%Y-%m-%d %H:%i:%S') AS EndTime
					, U.DeductInfo, U.DeductUnit, U.DeductOnlyOne
					, U.GroupNo, U.GroupDeductOnlyOne
				FROM bralador_paid_game_use_list U
                WHERE ShopNo = @ShopNo 
					AND PcNo = @PcNo
					AND Uid = @Uid
                ORDER BY U.StartTime
            ";

        /// <summary>
        /// 유료게임차감정보 단일 수정
        /// </summary>
        public static string UpdatePaidGameCalcFlag => @"
                UPDATE bralador_paid_game_use_list 
				SET 
					CalcFlag = @CalcFlag
				WHERE ShopNo = @ShopNo 
					AND PcNo = @PcNo
					AND Uid = @Uid
            ";
        #endregion


        /// <summary>
        /// 현재 차감 VisitKey의 전체 내역 조회 (이용자PC조정, 미정산창, 단말기PC조정 에서 사용)
        /// </summary>
        public static string SelectDeductTotalList_Old => @"                
                SELECT '1' AS TP, 0 AS IsCurrent, U.VisitKey, U.TicketKey
                    , DATE_FORMAT(U.StartTime, '%Y-%m-%d %H:%i:%S') AS StartTime
                    , DATE_FORMAT(U.EndTime, '%Y-%m-%d %H:%i:%S') AS EndTime
                    , 0 AS UseTime, 0 AS DeductTime
                    , U.PaidMoney, U.DeductInfo, U.DeductUnit
                    , U.UseFlag, U.CalcFlag					
                    , IFNULL(CASE WHEN ST.TicketType = 1 THEN ST.TicketMoney ELSE ST.PropDeductMoney END, 0) AS TicketMoney
                    , IFNULL(ST.AvailTime, 0) AS TicketTime
                    , IFNULL(ST.TicketName, '') AS TicketName
                    , IFNULL(G.GroupName, '') AS GroupName
                    , U.ProgramName
                    , U.PcNo
                FROM bralador_paid_game_calc_list U
                    LEFT OUTER JOIN bralador_paid_game_group G ON U.ShopNo = G.ShopNo AND U.GroupNo = G.GroupNo
                    LEFT OUTER JOIN bralador_sales_ticket ST ON U.ShopNo = ST.ShopNo AND U.TicketKey = ST.TicketKey
                WHERE U.ShopNo = @ShopNo
                    AND U.VisitKey = @VisitKey

                UNION ALL	

                SELECT '2' AS TP, 1 AS IsCurrent, DI.VisitKey, DI.TicketKey
                    , DATE_FORMAT(DI.StartTime, '%Y-%m-%d %H:%i:%S') AS StartTime
                    , DATE_FORMAT(DI.EndTime, '%Y-%m-%d %H:%i:%S') AS EndTime
                    , 0 AS UseTime, 0 AS DeductTime
                    , DI.SeatMoney AS PaidMoney, DI.DeductInfo, DI.DeductUnit
                    , DI.UseFlag, DI.CalcFlag
                    , IFNULL(CASE WHEN ST.TicketType = 1 THEN ST.TicketMoney ELSE ST.PropDeductMoney END, 0) AS TicketMoney
                    , IFNULL(ST.AvailTime, 0) AS TicketTime
                    , IFNULL(ST.TicketName, '') AS TicketName
                    , '' AS GroupName   
                    , '' AS ProgramName
                    , DI.AddPcNo AS PcNo
                FROM bralador_pc_deduct_info DI
                    LEFT OUTER JOIN bralador_sales_ticket ST ON DI.ShopNo = ST.ShopNo AND DI.TicketKey = ST.TicketKey
                WHERE DI.ShopNo = @ShopNo
                    AND DI.PcNo = @PcNo
                    AND DI.VisitKey = @VisitKey
    
                UNION ALL

                SELECT '2' AS TP, 0 AS IsCurrent, DI.VisitKey, DI.TicketKey
                    , DATE_FORMAT(DI.StartTime, '%Y-%m-%d %H:%i:%S') AS StartTime
                    , DATE_FORMAT(DI.EndTime, '%Y-%m-%d %H:%i:%S') AS EndTime
                    , 0 AS UseTime, 0 AS DeductTime
                    , DI.SeatMoney AS PaidMoney, DI.DeductInfo, DI.DeductUnit
                    , DI.UseFlag, DI.CalcFlag
                    , IFNULL(CASE WHEN ST.TicketType = 1 THEN ST.TicketMoney ELSE ST.PropDeductMoney END, 0) AS TicketMoney
                    , IFNULL(ST.AvailTime, 0) AS TicketTime
                    , IFNULL(ST.TicketName, '') AS TicketName
                    , '' AS GroupName
                    , '' AS ProgramName
                    , DI.AddPcNo AS PcNo
                FROM bralador_pc_deduct_info_calc DI
                    LEFT OUTER JOIN bralador_sales_ticket ST ON DI.ShopNo = ST.ShopNo AND DI.TicketKey = ST.TicketKey
                WHERE DI.ShopNo = @ShopNo
                    AND DI.VisitKey = @VisitKey

                UNION ALL

                SELECT '3' AS TP, 0 AS IsCurrent, DI.VisitKey, DI.TicketKey
                    , MIN(DATE_FORMAT(DI.StartTime, '%Y-%m-%d %H:%i:%S')) AS StartTime
                    , MIN(DATE_FORMAT(DI.EndTime, '%Y-%m-%d %H:%i:%S')) AS EndTime
                    , SUM(DI.UseTime) AS UseTime, 0 AS DeductTime
                    , 0 AS PaidMoney, 0 AS DeductInfo, 0 AS DeductUnit
                    , 0 AS UseFlag, 1 AS CalcFlag 
                    , 0 AS TicketMoney
                    , 0 AS TicketTime
                    , MIN(IFNULL(ST.TicketName, '')) AS TicketName
                    , '' AS GroupName
                    , '' AS ProgramName
                    , DI.PcNo
                FROM bralador_day_deduct_info_calc DI
                    LEFT OUTER JOIN bralador_sales_ticket ST ON DI.ShopNo = ST.ShopNo AND DI.TicketKey = ST.TicketKey
                WHERE DI.ShopNo = @ShopNo
                    AND DI.VisitKey = @VisitKey
                    AND DI.DayMoney > 0
                GROUP BY DI.VisitKey, DI.TicketKey
    
                UNION ALL

                SELECT '4' AS TP, 0 AS IsCurrent, VisitKey, TicketKey
                    , DATE_FORMAT(RegDate, '%Y-%m-%d %H:%i:%S') AS StartTime
                    , DATE_FORMAT(RegDate, '%Y-%m-%d %H:%i:%S') AS EndTime
                    , 0 AS UseTime, TicketPayTime AS DeductTime
                    , 0 AS PaidMoney, 0 AS DeductInfo, 0 AS DeductUnit
                    , 0 AS UseFlag, 0 AS CalcFlag
                    , 0 AS TicketMoney
                    , 0 AS TicketTime
                    , TicketName
                    , '' AS GroupName
                    , '' AS ProgramName
                    , PcNo
                FROM bralador_sales_ticket_deduct_log
                WHERE ShopNo = @ShopNo
                    AND VisitKey = @VisitKey
    
                ORDER BY StartTime DESC
            ";
    }
}
