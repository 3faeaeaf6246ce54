/*
 * Holds the SQL used when a PC's use starts. It sets single flag columns on a PC, counts free-use
 * PCs, and picks or claims guest numbers through IsUse. It also finds an existing session to move
 * by guest number or by member login, and re-points a PC's detail rows and VisitKey-linked records
 * to another PcNo. The move queries read PC state from npl_pc_info_detail, which stores one
 * sKey/sValue row per attribute, and rebuild one row per PC.
 */
namespace VallaVia.Core.SQL
{
    /// <summary>
    /// 이용시작(OK)
    /// </summary>
    public static class TableStartSql
    {
        /// <summary>
        /// This statement and the next two each set one column of a single PC row, keyed by ShopNo
        /// and PcNo.
        /// </summary>
        public static string UpdatePcInfoTrouble
        {
            get
            {
                return @"
                UPDATE npl_pc_info 
				SET Trouble = @Trouble
				WHERE ShopNo = @ShopNo AND PcNo = @PcNo
            ";
            }
        }

        public static string UpdatePcInfoReserve
        {
            get
            {
                return @"
                UPDATE npl_pc_info 
				SET Reserve = @Reserve
				WHERE ShopNo = @ShopNo AND PcNo = @PcNo
            ";
            }
        }

        public static string UpdatePcInfoAdminLogin
        {
            get
            {
                return @"
                UPDATE npl_pc_info 
				SET AdminLogin = @AdminLogin
				WHERE ShopNo = @ShopNo AND PcNo = @PcNo
            ";
            }
        }

        /// <summary>
        /// FreeUseCount counts PCs whose PayType detail is '7' or '8'. A PC with no PayType row
        /// still joins and adds 0. With PayTypes 7, 8 and 2, the result is 2. The second join
        /// repeats each PC once per npl_paid_default row for the shop, which multiplies the count.
        /// MaxFreeStart is 0 when no default row exists.
        /// </summary>
        public static string SelectFreeCount
        {
            get
            {
                return @"
                SELECT 
					IFNULL(SUM(CASE WHEN PID.sValue IN ('7', '8') THEN 1 ELSE 0 END), 0) AS FreeUseCount
					, IFNULL(MIN(PD.MaxFreeStart), 0) AS MaxFreeStart
				FROM npl_pc_info PI
					LEFT OUTER JOIN npl_pc_info_detail PID ON PI.ShopNo = PID.ShopNo AND PI.PcNo = PID.PcNo AND PID.sKey = 'PayType'
					LEFT OUTER JOIN npl_paid_default PD ON PI.ShopNo = PD.ShopNo
				WHERE PI.ShopNo = @ShopNo
            ";
            }
        }

        /// <summary>
        /// Returns the lowest MemNo with IsUse = 0, or 0 when none is free, so 0 means no guest
        /// number is available.
        /// </summary>
        public static string SelectGuestInfoMin
        {
            get
            {
                return @"
                SELECT IFNULL(MIN(MemNo), 0) AS MemNo 
				FROM npl_guest_info 
				WHERE ShopNo = @ShopNo AND IsUse = 0 
            ";
            }
        }

        /// <summary>
        /// Same as the minimum query but returns the highest free MemNo, again 0 when none.
        /// </summary>
        public static string SelectGuestInfoMax
        {
            get
            {
                return @"
                SELECT IFNULL(MAX(MemNo), 0) AS MemNo 
				FROM npl_guest_info 
				WHERE ShopNo = @ShopNo AND IsUse = 0 
            ";
            }
        }

        public static string UpdateGuestInfo
        {
            get
            {
                return @"
                UPDATE npl_guest_info 
				SET IsUse = @IsUseNew
				WHERE ShopNo = @ShopNo AND IsUse = @IsUse AND MemNo = @MemNo
            ";
            }
        }

        /// <summary>
        /// The inner query pivots detail rows into one row per PcNo with MIN(CASE ...). Missing
        /// keys default to GradeNo 1, 0 or ''. The outer filter keeps PCs whose MemNo matches and
        /// whose GradeNo equals the guest grade.
        /// </summary>
        public static string SelectMoveGuest
        {
            get
            {
                return @"
                SELECT X.PcNo, X.VisitKey, X.MoveRequest, X.MoveRequestMsg, X.UnionMemNo, X.JallaFenAppReserveType, X.ScreenLockUseFlag
				FROM
				(
					SELECT ShopNo, PcNo, VisitKey, MemNo
						, IFNULL(MIN(CASE WHEN sKey = 'MemID' THEN UPPER(sValue) END), '') AS MemID
  						, IFNULL(MIN(CASE WHEN sKey = 'GradeNo' THEN sValue END), 1) AS GradeNo
  						, IFNULL(MIN(CASE WHEN sKey = 'MoveRequest' THEN sValue END), 0) AS MoveRequest 
						, IFNULL(MIN(CASE WHEN sKey = 'MoveRequestMsg' THEN sValue END), '') AS MoveRequestMsg
						, IFNULL(MIN(CASE WHEN sKey = 'UnionMemNo' THEN sValue END), 0) AS UnionMemNo 
						, IFNULL(MIN(CASE WHEN sKey = 'JallaFenAppReserveType' THEN sValue END), 0) AS JallaFenAppReserveType 
                        , IFNULL(MIN(CASE WHEN sKey = 'ScreenLockUseFlag' THEN sValue END), 0) AS ScreenLockUseFlag 
					FROM npl_pc_info_detail
					WHERE ShopNo = @ShopNo
  						AND sKey IN ('MemID', 'GradeNo', 'MoveRequest', 'MoveRequestMsg', 'UnionMemNo', 'JallaFenAppReserveType', 'ScreenLockUseFlag')
					GROUP BY PcNo
				) X 
				WHERE X.MemNo = @MemNo AND X.GradeNo = @GuestGradeNo
            ";
            }
        }

        public static string SelectMoveMember
        {
            get
            {
                return @"
                SELECT X.PcNo, X.VisitKey, X.MoveRequest, X.MoveRequestMsg, X.UnionMemNo, X.JallaFenAppReserveType, X.ScreenLockUseFlag
				FROM
				(
					SELECT ShopNo, PcNo, VisitKey, MemNo
						, IFNULL(MIN(CASE WHEN sKey = 'MemID' THEN UPPER(sValue) END), '') AS MemID
  						, IFNULL(MIN(CASE WHEN sKey = 'GradeNo' THEN sValue END), 1) AS GradeNo
  						, IFNULL(MIN(CASE WHEN sKey = 'MoveRequest' THEN sValue END), 0) AS MoveRequest
                        , IFNULL(MIN(CASE WHEN sKey = 'MoveRequestMsg' THEN sValue END), '') AS MoveRequestMsg
						, IFNULL(MIN(CASE WHEN sKey = 'UnionMemNo' THEN sValue END), 0) AS UnionMemNo 
						, IFNULL(MIN(CASE WHEN sKey = 'JallaFenAppReserveType' THEN sValue END), 0) AS JallaFenAppReserveType 
                        , IFNULL(MIN(CASE WHEN sKey = 'ScreenLockUseFlag' THEN sValue END), 0) AS ScreenLockUseFlag 
					FROM npl_pc_info_detail
					WHERE ShopNo = @ShopNo
  						AND sKey IN ('MemID', 'GradeNo', 'MoveRequest', 'MoveRequestMsg', 'UnionMemNo', 'JallaFenAppReserveType', 'ScreenLockUseFlag')
					GROUP BY PcNo
				) X 
					INNER JOIN npl_member M ON X.ShopNo = M.ShopNo AND X.MemNo = M.MemNo
				WHERE X.MemID = @MemID 
					AND M.MemPassword = @MemPassword
					AND X.GradeNo > @GuestGradeNo 
            ";
            }
        }

        /// <summary>
        /// Removes every detail row of one PC.
        /// </summary>
        public static string DeletePcInfoDetailPcNo
        {
            get
            {
                return @"
                DELETE FROM npl_pc_info_detail
				WHERE ShopNo = @ShopNo AND PcNo = @PcNo
            ";
            }
        }

        public static string UpdatePcInfoDetailPcNo
        {
            get
            {
                return @"
                UPDATE npl_pc_info_detail 
				SET PcNo = @UpdatePcNo
				WHERE ShopNo = @ShopNo AND PcNo = @PcNo
            ";
            }
        }

        public static string UpdatePauseInfoVisitKey
        {
            get
            {
                return @"
                UPDATE npl_pause_info 
				SET PcNo = @PcNo
				WHERE ShopNo = @ShopNo AND VisitKey = @VisitKey
            ";
            }
        }

        public static string UpdatePcDeductInfoVisitKey
        {
            get
            {
                return @"
                UPDATE npl_pc_deduct_info 
				SET PcNo = @PcNo
				WHERE ShopNo = @ShopNo AND VisitKey = @VisitKey
            ";
            }
        }

        public static string UpdatePaidGameUseListVisitKey
        {
            get
            {
                return @"
                UPDATE npl_paid_game_use_list 
				SET PcNo = @PcNo
				WHERE ShopNo = @ShopNo AND VisitKey = @VisitKey
            ";
            }
        }

        /// <summary>
        /// The order list keeps the PC in PcNo2, so this statement updates that column and not
        /// PcNo.
        /// </summary>
        public static string UpdateGoodsOrderListVisitKey
        {
            get
            {
                return @"
                UPDATE npl_goods_order_list
				SET PcNo2 = @PcNo
				WHERE ShopNo = @ShopNo AND VisitKey = @VisitKey
            ";
            }
        }
    }
}
