/*
 * Looks up a member's waiting-reservation record for a shop by running a Dapper query whose SQL
 * text QueryManager supplies by key, and copies the first returned row into a WaitMember. Fields
 * with no row to fill them keep their default values. Any exception is caught and ignored, so
 * callers get the WaitMember either way and cannot tell a failure from no match.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    /// <summary>
    /// 서비스 공용 클래스
    /// <br />Date : 2025-06-01
    /// <br />Description : 서버로직에서 사용되는 서비스 공용 클래스
    /// </summary>
    public partial class CommonService
    {
        /// <summary>
        /// 매장번호, 회원번호, 등급번호에 따른 대기예약 조회
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="memNo"></param>
        /// <param name="gradeNo"></param>
        /// <returns></returns>
        public WaitMember GetWaitMemberInfo(int shopNo, int memNo, int gradeNo)
        {
            WaitMember wait = new WaitMember();

            try
            {
                DbConnection conn = new DbConnection();
                QueryManager query = new QueryManager();
                var param = new DynamicParameters();
                param.Add("ShopNo", shopNo);
                param.Add("MemNo", memNo);
                param.Add("GradeNo", gradeNo);
                // GuestGradeNo is fixed at 1 and sent alongside the caller's grade; how it is used
                // depends on the SelectWaitMember SQL text.
                param.Add("GuestGradeNo", 1);

                string SelectWaitMemberQuery = query.GetQuery(MemberSql.SelectWaitMember);

                // If no query text is found, the database is never called and an empty WaitMember
                // is returned.
                if (SelectWaitMemberQuery != null)
                {
                    foreach (var item in conn.Query(SelectWaitMemberQuery, param))
                    {
                        // NullVal puts the given default in place of a null column; note that
                        // TicketNo falls back to -1 and GradeNo to 1.
                        wait.ShopNo = (int)HelperCommon.NullVal(item.ShopNo, 0);
                        wait.VisitKey = (string)HelperCommon.NullVal(item.VisitKey, "");
                        wait.TicketNo = (int)HelperCommon.NullVal(item.TicketNo, -1);
                        wait.TicketKey = (string)HelperCommon.NullVal(item.TicketKey, "");
                        wait.TicketName = (string)HelperCommon.NullVal(item.TicketName, "");
                        wait.MemNo = (int)HelperCommon.NullVal(item.MemNo, 0);
                        wait.MemName = (string)HelperCommon.NullVal(item.MemName, "");
                        wait.GradeNo = (int)HelperCommon.NullVal(item.GradeNo, 1);
                        // Only the first row is used; any further rows are ignored.
                        break;
                    }
                }
            }
            catch
            {

            }

            return wait;
        }
    }
}
