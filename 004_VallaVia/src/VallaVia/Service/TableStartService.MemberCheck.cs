/*
 * Checks a member's ID and password against one shop by running a configured query through Dapper,
 * returning 1 and filling the out values when a row matches, otherwise 0.
 */
using Dapper;
using MySql.Data.MySqlClient;
using VallaVia.Core;
using VallaVia.Core.SQL;
using static Dapper.SqlMapper;
namespace VallaVia.Service
{
    public partial class TableStartService 
    {
        /// <summary>
        /// 멤버체크
        /// </summary>
        public int GetMemberCheck(int shopNo, string searchMemID, string memPassword, out int memNo, out int memGrade, out int unionMemNo, out bool isJallaFenAgree)
        {
            int resultMemberCheck = 0;
            // Out values must be assigned before returning, so these defaults are what callers get
            // when nothing matches.
            memNo = 0;
            memGrade = 0;
            unionMemNo = 0;
            isJallaFenAgree = false;

            DbConnection dbConn = new DbConnection();
            QueryManager queryManager = new QueryManager();
            /** Request Parameter 세팅*/
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("ShopNo", shopNo);
            parameters.Add("Search_MemID", searchMemID);
            parameters.Add("MemPassword", memPassword);
            string selectMemberCheck = queryManager.GetQuery(MemberSql.SelectMemberCheck);

            // When the query text is null, no database call is made and the result stays 0.
            if (selectMemberCheck != null)
            {
                var member = dbConn.Query<dynamic>(selectMemberCheck, parameters);
                // If several rows match, each overwrites the out values, so the last row wins.
                foreach (var item in member)
                {
                    resultMemberCheck = 1;
                    memNo = HelperCommon.NullVal(item.MemNo, 1);
                    memGrade = HelperCommon.NullVal(item.MemGrade, 0);
                    unionMemNo = HelperCommon.NullVal(item.UnionMemNo, 0);
                    // The flag is true only when the value equals 1, so 0 or 2 both give false.
                    isJallaFenAgree = HelperCommon.NullVal(item.IsJallaFenAgree, 0) == 1;
                }
            }

            return resultMemberCheck;
        }
    }
}
