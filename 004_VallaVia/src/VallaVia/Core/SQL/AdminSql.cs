namespace VallaVia.Core.SQL
{
    /// <summary>
    /// Admin 관련 SQL 쿼리 모음 (MySQL)
    /// </summary>
    public static class AdminSql
    {
        /// <summary>
        /// 관리자 목록 조회 SQL
        /// </summary>
        public static string SelectAdminList
        {
            get
            {
                // {0} is a string.Format slot for extra conditions, which should begin with AND.
                // The caller must fill it, with an empty string for none, or the braces reach
                // MySQL unreplaced.
                return @"
                SELECT AdminNo, AdminName, AdminGradeNo, AdminType
                FROM bralador_admin
                WHERE ShopNo = @ShopNo 
                    AND IsDelete = 0
                    {0}
                ORDER BY AdminNo
            ";
            }
        }

        /// <summary>
        /// 관리자 인증 확인 SQL
        /// </summary>
        public static string SelectAdminCheck
        {
            get
            {
                // Returns one CNT row. A value of 0 means no undeleted admin of this shop matches
                // both AdminName and Pwd.
                return @"
                SELECT COUNT(0) AS CNT
                FROM bralador_admin
                WHERE ShopNo = @ShopNo
                    AND AdminName = @AdminName
                    AND Pwd = @Pwd
                    AND IsDelete = 0
            ";
            }
        }

        /// <summary>
        /// 관리자 최근 접속 일시 갱신 SQL
        /// </summary>
        public static string UpdateAdminAccessDate
        {
            get
            {
                // NOW() reads the database server's clock, not the application's, so
                // LastAccessDate follows the server's time zone.
                return @"
                UPDATE bralador_admin
                SET LastAccessDate = NOW()
                WHERE ShopNo = @ShopNo AND AdminName = @AdminName
            ";
            }
        }

        /// <summary>
        /// 카운터 마지막 관리자 정보 갱신 SQL
        /// </summary>
        public static string UpdateCounterAccessDate
        {
            get
            {
                // If no counter row matches ShopNo and CounterNo, zero rows change and MySQL
                // raises no error.
                return @"
                UPDATE bralador_counter
                SET AccessAdmin = @AdminName, AccessAdminGradeNo = @AdminGradeNo, AccessDate = NOW()
                WHERE ShopNo = @ShopNo AND CounterNo = @CounterNo
            ";
            }
        }
    }
}
