/*
 * Supplies two reporting queries as static string properties: a shop's PC usage percentage for one
 * date and a count of active members split by the two bound sex codes; each returns one row.
 */
namespace VallaVia.Core.SQL
{
    public static class BatchSql
    {
        #region [ɰ---------------------------------------------------------------------------------]
        /// <summary>
        /// Sums IP and use counts over the date's rows, then rounds UseCount * 100 / IpCount; a
        /// zero or missing IpCount yields 0. Example: 45 used of 60 gives 75.
        /// </summary>
        public static string SelectPcUseRate
        {
            get
            {
                return @"
                SELECT ROUND(IFNULL((CASE WHEN IpCount = 0 THEN 0 ELSE UseCount * 100 / IpCount END), 0)) PcUseRate
                FROM
                (
	                SELECT SUM(IpCount) IpCount, SUM(UseCount) UseCount 
	                FROM bralador_pc_use_rate
	                WHERE ShopNo = @ShopNo
		                AND UseDate = @UseDate
                ) X
            ";
            }
        }
        #endregion

        #region [ȸ - ------------------------------------------------------------------------------]
        public static string SelectMemberCount
        {
            get {
                return @"
                SELECT SUM((CASE WHEN MemSex = @Male THEN 1 ELSE 0 END)) Male
                    , SUM((CASE WHEN MemSex = @FeMale THEN 1 ELSE 0 END)) FeMale 
                FROM bralador_member
                WHERE ShopNo = @ShopNo 
                    AND IsDelete = 0 
                    AND MemSex IN (@Male, @FeMale)
            ";
            }
        }
        #endregion
    }
}
