/*
 * Holds the MySQL text, each as a static string property, for the member waiting list, member
 * lookup, sign-up and profile updates, unpaid-balance totals, grade lookups and grade-change
 * logging. Callers bind the @-named parameters, and each statement filters or stamps its rows by
 * @ShopNo, so one shop's data never mixes with another's. The select, delete and update of a
 * single waiting entry share one CASE filter on grade, which selects either the guest grade
 * exactly or any grade above it. SelectWaitMemberList is a template, and its {0} slot must be
 * filled before it is sent.
 */
namespace VallaVia.Core.SQL
{
    public static class MemberSql
    {
        /// <summary>
        /// Lists a shop's waiting members, newest RegDate first. The {0} slot after the shop filter
        /// has to be replaced, for example with string.Format, by further AND conditions or by an
        /// empty string; left in place, the braces reach MySQL as text. A TicketNo of -1 shows '-'
        /// as the ticket name. The LEFT JOIN keeps entries whose grade has no row, with GradeName
        /// as ''.
        /// </summary>
        public static string SelectWaitMemberList
        {
            get
            {
                return @"
                SELECT 
					W.ShopNo, W.VisitKey, W.TicketKey, W.MemNo, W.MemName, W.GradeNo, W.TicketNo
					, (CASE WHEN W.TicketNo = -1 THEN '-' ELSE W.TicketName END) AS TicketName
					, IFNULL(G.GradeName, '') AS GradeName
					, DATE_FORMAT(W.RegDate, '%Y-%m-%d %H:%i:%S') AS RegDate
				FROM npl_wait_member W
					LEFT OUTER JOIN npl_member_grade G ON W.ShopNo = G.ShopNo AND W.GradeNo = G.GradeNo
				WHERE W.ShopNo = @ShopNo
                    {0}
                ORDER BY W.RegDate DESC
            ";
            }
        }

        public static string SelectWaitMember
        {
            get
            {
                return @"
                SELECT 
                    ShopNo, VisitKey, MemNo, MemName, GradeNo
                    , TicketNo, IFNULL(TicketKey, '') AS TicketKey, IFNULL(TicketName, '') AS TicketName
				FROM npl_wait_member
				WHERE ShopNo = @ShopNo
					AND MemNo = @MemNo
					AND (CASE WHEN @GuestGradeNo = @GradeNo THEN GradeNo = @GradeNo ELSE GradeNo > @GuestGradeNo END)
            ";
            }
        }

        /// <summary>
        /// Finds a waiting entry by visit key alone, with no member or grade filter. Unlike
        /// SelectWaitMember, it does not return MemName.
        /// </summary>
        public static string SelectWaitMemberVisitKey
        {
            get
            {
                return @"
                SELECT ShopNo, VisitKey, MemNo, GradeNo, TicketNo, IFNULL(TicketKey, '') AS TicketKey, IFNULL(TicketName, '') AS TicketName
				FROM npl_wait_member
				WHERE ShopNo = @ShopNo
					AND VisitKey = @VisitKey
            ";
            }
        }

        /// <summary>
        /// Uses the same member and grade rule as SelectWaitMember, narrowed by VisitKey, so only
        /// that visit's entry is removed.
        /// </summary>
        public static string DeleteWaitMember
        {
            get
            {
                return @"
                DELETE FROM npl_wait_member
				WHERE ShopNo = @ShopNo
  					AND VisitKey = @VisitKey
					AND MemNo = @MemNo
					AND (CASE WHEN @GuestGradeNo = @GradeNo THEN GradeNo = @GradeNo ELSE GradeNo > @GuestGradeNo END)
            ";
            }
        }

        /// <summary>
        /// RegDate is taken from the server clock, and SelectWaitMemberList orders by it.
        /// </summary>
        public static string InsertWaitMember
        {
            get
            {
                return @"
                INSERT INTO npl_wait_member (
					ShopNo, VisitKey, TicketKey, MemNo, MemName, GradeNo, TicketNo, TicketName, RegDate
				) VALUES (
					@ShopNo, @VisitKey, @TicketKey, @MemNo, @MemName, @GradeNo, @TicketNo, @TicketName, Now()
				)
            ";
            }
        }

        /// <summary>
        /// Replaces only the three ticket columns. It uses the same key and grade rule as
        /// DeleteWaitMember, so no row changes when no entry matches.
        /// </summary>
        public static string UpdateWaitMemberTicket
        {
            get
            {
                return @"
				UPDATE npl_wait_member 
				SET 
					TicketKey = @TicketKey
                    , TicketNo = @TicketNo
                    , TicketName = @TicketName
				WHERE ShopNo = @ShopNo
  					AND VisitKey = @VisitKey
					AND MemNo = @MemNo
					AND (CASE WHEN @GuestGradeNo = @GradeNo THEN GradeNo = @GradeNo ELSE GradeNo > @GuestGradeNo END)
            ";
            }
        }

        /// <summary>
        /// Matches a non-deleted member by Search_MemID and MemPassword together. When several rows
        /// match, ORDER BY MemNo DESC with LIMIT 1 returns the highest MemNo. Nullable flags and
        /// totals come back as 0, and a missing grade row gives MemGradeName ''. MemRecentVisit
        /// falls back to MemRegDate when it is NULL, formatted as 'yyyy-mm-dd hh:mm:ss'.
        /// </summary>
        public static string SelectMemberCheck
        {
            get
            {
                return @"
                SELECT M.MemNo, M.MemID, M.MemName, M.MemStatus, M.MemCert, M.IsTemp, M.MemBirth, M.MemSex, M.MemAgeGroup, M.MemGrade
					, M.MemRegular, M.MemMemo, IFNULL(M.IsBlackList, 0) AS IsBlackList, IFNULL(M.UnionMemNo, 0) AS UnionMemNo
					, IFNULL(MG.GradeName, '') AS MemGradeName
					, IFNULL(M.IsPrivacyAgree, 0) AS IsPrivacyAgree, IFNULL(M.IsJallaFenAgree, 0) AS IsJallaFenAgree
					, IFNULL(M.IsMemPasswordReset, 0) AS IsMemPasswordReset
                    , IFNULL(M.TotUseTime, 0) AS TotUseTime, IFNULL(M.TotUseMoney, 0) AS TotUseMoney, IFNULL(M.TotGoodsMoney, 0) AS TotGoodsMoney
                    , IFNULL(M.GradeUseTime, 0) AS GradeUseTime, IFNULL(M.GradeUseMoney, 0) AS GradeUseMoney, IFNULL(M.GradeGoodsMoney, 0) AS GradeGoodsMoney
                    , DATE_FORMAT(IFNULL(M.MemRecentVisit, M.MemRegDate), '%Y-%m-%d %H:%i:%S') AS MemRecentVisit
                    , IFNULL(M.TotVisitCount, 0) AS TotVisitCount
				FROM npl_member M
					LEFT OUTER JOIN npl_member_grade MG ON M.ShopNo = MG.ShopNo AND M.MemGrade = MG.GradeNo
				WHERE M.ShopNo = @ShopNo					
					AND M.Search_MemID = @Search_MemID
					AND M.MemPassword = @MemPassword
					AND M.IsDelete = 0
                ORDER BY MemNo DESC
                LIMIT 1
            ";
            }
        }

        /// <summary>
        /// Returns the same columns as SelectMemberCheck but is keyed by MemNo. It has no LIMIT, so
        /// every non-deleted row with that MemNo in the shop is returned.
        /// </summary>
        public static string SelectMemberInfo
        {
            get
            {
                return @"
                SELECT M.MemNo, M.MemID, M.MemName, M.MemStatus, M.MemCert, M.IsTemp, M.MemBirth, M.MemSex, M.MemAgeGroup, M.MemGrade
					, M.MemRegular, M.MemMemo, IFNULL(M.IsBlackList, 0) AS IsBlackList, IFNULL(M.UnionMemNo, 0) AS UnionMemNo
					, IFNULL(MG.GradeName, '') AS MemGradeName
					, IFNULL(M.IsPrivacyAgree, 0) AS IsPrivacyAgree, IFNULL(M.IsJallaFenAgree, 0) AS IsJallaFenAgree
					, IFNULL(M.IsMemPasswordReset, 0) AS IsMemPasswordReset
                    , IFNULL(M.TotUseTime, 0) AS TotUseTime, IFNULL(M.TotUseMoney, 0) AS TotUseMoney, IFNULL(M.TotGoodsMoney, 0) AS TotGoodsMoney
                    , IFNULL(M.GradeUseTime, 0) AS GradeUseTime, IFNULL(M.GradeUseMoney, 0) AS GradeUseMoney, IFNULL(M.GradeGoodsMoney, 0) AS GradeGoodsMoney
                    , DATE_FORMAT(IFNULL(M.MemRecentVisit, M.MemRegDate), '%Y-%m-%d %H:%i:%S') AS MemRecentVisit
                    , IFNULL(M.TotVisitCount, 0) AS TotVisitCount
				FROM npl_member M
					LEFT OUTER JOIN npl_member_grade MG ON M.ShopNo = MG.ShopNo AND M.MemGrade = MG.GradeNo
				WHERE M.ShopNo = @ShopNo					
					AND M.MemNo = @MemNo
					AND M.IsDelete = 0
            ";
            }
        }

        /// <summary>
        /// Returns the SelectMemberInfo columns plus MemHP (NULL becomes ''), keyed by UnionMemNo.
        /// When several members share that number, the highest MemNo wins.
        /// </summary>
        public static string SelectMemberInfoJallaFen
        {
            get
            {
                return @"
                SELECT M.MemNo, M.MemID, M.MemName, M.MemStatus, M.MemCert, M.IsTemp, M.MemBirth, M.MemSex, M.MemAgeGroup, M.MemGrade
					, M.MemRegular, M.MemMemo, IFNULL(M.IsBlackList, 0) AS IsBlackList, IFNULL(M.UnionMemNo, 0) AS UnionMemNo
					, IFNULL(MG.GradeName, '') AS MemGradeName
					, IFNULL(M.IsPrivacyAgree, 0) AS IsPrivacyAgree, IFNULL(M.IsJallaFenAgree, 0) AS IsJallaFenAgree
					, IFNULL(M.IsMemPasswordReset, 0) AS IsMemPasswordReset
                    , IFNULL(M.MemHP, '') AS MemHP
                    , IFNULL(M.TotUseTime, 0) AS TotUseTime, IFNULL(M.TotUseMoney, 0) AS TotUseMoney, IFNULL(M.TotGoodsMoney, 0) AS TotGoodsMoney
                    , IFNULL(M.GradeUseTime, 0) AS GradeUseTime, IFNULL(M.GradeUseMoney, 0) AS GradeUseMoney, IFNULL(M.GradeGoodsMoney, 0) AS GradeGoodsMoney
                    , DATE_FORMAT(IFNULL(M.MemRecentVisit, M.MemRegDate), '%Y-%m-%d %H:%i:%S') AS MemRecentVisit
                    , IFNULL(M.TotVisitCount, 0) AS TotVisitCount
				FROM npl_member M
					LEFT OUTER JOIN npl_member_grade MG ON M.ShopNo = MG.ShopNo AND M.MemGrade = MG.GradeNo
				WHERE M.ShopNo = @ShopNo					
					AND M.UnionMemNo = @UnionMemNo
					AND M.IsDelete = 0
                ORDER BY MemNo DESC
                LIMIT 1
            ";
            }
        }

        /// <summary>
        /// Totals the still-open balance of a member: rows with Dstatus 0 and a positive
        /// RemainMoney. SUM over no rows gives NULL, which IFNULL turns into 0.
        /// </summary>
        public static string SelectMemberDischargeMoney
        {
            get
            {
                return @"
                SELECT IFNULL(SUM(RemainMoney), 0) AS RemainMoney 
				FROM npl_discharge
				WHERE ShopNo = @ShopNo AND Dstatus = 0 AND MemNo = @MemNo AND RemainMoney > 0
            ";
            }
        }

        /// <summary>
        /// Returns every non-deleted member in the shop with that search ID, together with the
        /// stored MemPassword. The result is empty when no such member exists.
        /// </summary>
        public static string SelectIdCheck
        {
            get
            {
                return @"
                SELECT MemNo, MemID, MemName, MemPassword, MemGrade, MemRegular, MemAgeGroup
				FROM npl_member 
				WHERE ShopNo = @ShopNo
					AND IsDelete = 0
					AND Search_MemID = @Search_MemID
            ";
            }
        }

        /// <summary>
        /// Matches name and password together and can return more than one row.
        /// </summary>
        public static string SelectNamePwCheck
        {
            get
            {
                return @"
                SELECT MemID, MemName, MemPassword
				FROM npl_member 
				WHERE ShopNo = @ShopNo
					AND IsDelete = 0
					AND MemName = @MemName
					AND MemPassword = @MemPassword
            ";
            }
        }

        public static string SelectMemCertCheck
        {
            get
            {
                return @"
                SELECT MemID, MemName, MemPassword
				FROM npl_member 
				WHERE ShopNo = @ShopNo
					AND IsDelete = 0
					AND MemCert = 1
					AND MemCertInfo = @MemCertInfo
            ";
            }
        }

        /// <summary>
        /// Loads one non-deleted grade and resolves its promotion and demotion targets through two
        /// self-joins on the same table. When a target grade is missing or deleted, its number
        /// comes back as 0 and its name as ''.
        /// </summary>
        public static string SelectMemGradeCheck
        {
            get
            {
                return @"
                SELECT G.GradeNo, G.GradeName
                    , G.PromoteTime, G.PromoteAmount, IFNULL(G1.GradeNo, 0) AS PromoteGrade, IFNULL(G1.GradeName, '') AS PromoteGradeName
                    , G.DemoteDay, IFNULL(G2.GradeNo, 0) AS DemoteGrade, IFNULL(G2.GradeName, '') AS DemoteGradeName
                    , G.IsAlertPopup
                FROM npl_member_grade G
	                LEFT OUTER JOIN npl_member_grade G1 ON G.ShopNo = G1.ShopNo AND G.PromoteGrade = G1.GradeNo AND G1.IsDelete = 0
	                LEFT OUTER JOIN npl_member_grade G2 ON G.ShopNo = G2.ShopNo AND G.DemoteGrade = G2.GradeNo AND G2.IsDelete = 0
				WHERE G.ShopNo = @ShopNo
					AND G.GradeNo = @GradeNo
					AND G.IsDelete = 0
            ";
            }
        }

        /// <summary>
        /// Computes the next member number within the shop as max + 1. With MemNo values up to 57
        /// it yields 58. For a shop with no members, MAX gives NULL, so IFNULL(NULL, 0) + 1 = 1.
        /// </summary>
        public static string SelectMaxMemNo
        {
            get
            {
                return @"
                SELECT IFNULL(MAX(MemNo), 0) + 1 AS MemNo 
				FROM npl_member 
				WHERE ShopNo = @ShopNo
            ";
            }
        }

        /// <summary>
        /// Sets both MemRecentVisit and MemRegDate from the server clock at insert.
        /// </summary>
        public static string InsertMember
        {
            get
            {
                return @"
                INSERT INTO npl_member (
					ShopNo, MemNo, MemName, MemID, MemPassword, MemStatus, MemAgeGroup, MemGrade
					, MemType, MemRegular, MemCert, MemCertInfo, MemRecentVisit, MemRegDate
					, MemBirth, MemBirthYear, MemSex, MemHP, MemAddr1, MemAddr2, MemAddr3, MemSms, MemMemo
					, IsTemp, IsBlackList, UnionMemNo
					, Search_MemID, Search_MemHp1, Search_MemHp2, ParentHP
					, IsPrivacyAgree, PrivacyAgreeDate, IsJallaFenAgree, JallaFenAgreeDate
				) VALUES (
					@ShopNo, @MemNo, @MemName, @MemID, @MemPassword, @MemStatus, @MemAgeGroup, @MemGrade
					, @MemType, @MemRegular, @MemCert, @MemCertInfo, Now(), Now()
					, @MemBirth, @MemBirthYear, @MemSex, @MemHP, @MemAddr1, @MemAddr2, @MemAddr3, @MemSms, @MemMemo
					, @IsTemp, @IsBlackList, @UnionMemNo
					, @Search_MemID, @Search_MemHp1, @Search_MemHp2, @ParentHP
					, @IsPrivacyAgree, @PrivacyAgreeDate, @IsJallaFenAgree, @JallaFenAgreeDate
				)
            ";
            }
        }

        /// <summary>
        /// Inserts a shorter column set than InsertMember. MemRecentVisit is not set, so the member
        /// queries show MemRegDate as the recent visit until it is filled. Columns that are not
        /// listed take the table defaults.
        /// </summary>
        public static string InsertMemberKiosk
        {
            get
            {
                return @"
                INSERT INTO npl_member (
					ShopNo, MemNo, MemName, MemID, MemPassword, MemStatus, MemAgeGroup, MemGrade
					, MemType, MemRegular, MemCert, MemRegDate
					, MemSex, MemSms, IsTemp, IsBlackList, UnionMemNo
					, Search_MemID
					, IsPrivacyAgree, PrivacyAgreeDate, IsJallaFenAgree, JallaFenAgreeDate
				) VALUES (
					@ShopNo, @MemNo, @MemName, @MemID, @MemPassword, @MemStatus, @MemAgeGroup, @MemGrade
					, @MemType, @MemRegular, @MemCert, Now()
					, @MemSex, @MemSms, @IsTemp, @IsBlackList, @UnionMemNo
					, @Search_MemID
					, @IsPrivacyAgree, @PrivacyAgreeDate, @IsJallaFenAgree, @JallaFenAgreeDate
				)
            ";
            }
        }

        /// <summary>
        /// Overwrites the profile fields and always resets IsMemPasswordReset to 0. IsTemp comes
        /// from the caller. MemID and Search_MemID are left unchanged.
        /// </summary>
        public static string UpdateTempMember
        {
            get
            {
                return @"
				UPDATE npl_member 
				SET 
					MemName = @MemName
                    , MemPassword = @MemPassword, IsMemPasswordReset = 0
                    , MemAgeGroup = @MemAgeGroup, MemGrade = @MemGrade
                    , MemCert = @MemCert, MemCertInfo = @MemCertInfo
                    , MemBirth = @MemBirth, MemBirthYear = @MemBirthYear
                    , MemSex = @MemSex
                    , MemHP = @MemHP, ParentHP = @ParentHP
                    , MemAddr1 = @MemAddr1, MemAddr2 = @MemAddr2, MemAddr3 = @MemAddr3
                    , MemSms = @MemSms, IsTemp = @IsTemp
                    , Search_MemHp1 = @Search_MemHp1, Search_MemHp2 = @Search_MemHp2
				WHERE ShopNo = @ShopNo
					AND MemNo = @MemNo
            ";
            }
        }

        /// <summary>
        /// Rewrites only the identity and contact fields and stamps ModifyDate with the server
        /// clock. The password and grade stay as they are.
        /// </summary>
        public static string UpdateMemberCert
        {
            get
            {
                return @"
				UPDATE npl_member 
				SET 
					MemName = @MemName
                    , MemCert = @MemCert, MemCertInfo = @MemCertInfo
                    , MemBirth = @MemBirth, MemBirthYear = @MemBirthYear
                    , MemSex = @MemSex, MemHP = @MemHP
                    , Search_MemHp1 = @Search_MemHp1, Search_MemHp2 = @Search_MemHp2
                    , ModifyDate = NOW()
				WHERE ShopNo = @ShopNo
					AND MemNo = @MemNo
            ";
            }
        }

        public static string SelectCalcMemberList
        {
            get
            {
                return @"
                SELECT ShopNo, PcNo, VisitKey, MemNo, MemName, GradeNo, EndTime, RemainTime, PayType
				FROM
				(
					SELECT ShopNo, PcNo, VisitKey, MemNo
  						, IFNULL(MIN(CASE WHEN sKey = 'MemName' THEN sValue END), '') AS MemName
  						, IFNULL(MIN(CASE WHEN sKey = 'GradeNo' THEN sValue END), 1) AS GradeNo
  						, IFNULL(MIN(CASE WHEN sKey = 'EndTime' THEN sValue END), '') AS EndTime 
                        , IFNULL(MIN(CASE WHEN sKey = 'RemainTime' THEN sValue END), 0) AS RemainTime
                        , IFNULL(MIN(CASE WHEN sKey = 'PayType' THEN sValue END), 1) AS PayType
					FROM npl_pc_info_detail_calc
					WHERE ShopNo = @ShopNo
  						AND sKey IN ('MemName', 'GradeNo', 'EndTime', 'RemainTime', 'PayType')
					GROUP BY VisitKey
				) X  
				WHERE VisitKey NOT IN (SELECT VisitKey FROM npl_pc_info_detail WHERE ShopNo = @ShopNo AND sKey = 'VisitKey')
                    AND PayType = @PayType
				ORDER BY EndTime DESC
            ";
            }
        }

        /// <summary>
        /// RepayType is fixed at 0. RegDate and RepayDate come from the caller rather than Now().
        /// Rows inserted with Dstatus 0 and RemainMoney above 0 are the ones
        /// SelectMemberDischargeMoney totals.
        /// </summary>
        public static string InsertDischarge
        {
            get
            {
                return @"
                INSERT INTO npl_discharge (
					ShopNo, MemNo, MemName, GradeNo, GradeName, VisitKey, TicketKey, AdminName
                    , TotalMoney, RepayMoney, DiscountMoney, RemainMoney, Dstatus, RepayType
                    , RegDate, RepayDate, Memo
				) VALUES (
					@ShopNo, @MemNo, @MemName, @GradeNo, @GradeName, @VisitKey, @TicketKey, @AdminName
                    , @TotalMoney, @RepayMoney, @DiscountMoney, @RemainMoney, @Dstatus, 0
                    , @RegDate, @RepayDate, @Memo
				)
            ";
            }
        }

        /// <summary>
        /// Records the grade names before and after the change, with the caller's snapshot of the
        /// grade-period totals. RegDate comes from the server clock.
        /// </summary>
        public static string InsertMemberGradeLog
        {
            get
            {
                return @"
                INSERT INTO npl_member_grade_log (
					ShopNo, MemNo, BeforeGradeName, AfterGradeName, LevelUpType
                    , GradeUseTime, GradeUseMoney, GradeGoodsMoney, RegAdmin, RegDate
				) VALUES (
					@ShopNo, @MemNo, @BeforeGradeName, @AfterGradeName, @LevelUpType
                    , @GradeUseTime, @GradeUseMoney, @GradeGoodsMoney, @RegAdmin, NOW()
				)
            ";
            }
        }
    }
}
