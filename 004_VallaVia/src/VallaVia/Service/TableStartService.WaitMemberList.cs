/*
 * Loads waiting-member rows for a shop, optionally narrowed by member number and grade, and maps
 * each row into a WaitMember. QueryManager builds the SQL from a template plus the conditions, and
 * Dapper binds the parameters.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System.Collections.Generic;

namespace VallaVia.Service
{
    public partial class TableStartService
    {
        public List<WaitMember> GetWaitMemberList(int shopNo, int memberType, int memNo)
        {
            List<WaitMember> resultList = new List<WaitMember>();

            DbConnection cn = new DbConnection();
            QueryManager qm = new QueryManager();

            List<string> whereList = new List<string>();
            // Type 1 keeps memNo's rows whose grade equals the guest grade. Type 2 keeps that
            // member's rows with a higher grade. Any other value adds no condition.
            if (memberType == 1)
            {
                whereList.Add("W.MemNo = @MemNo AND W.GradeNo = @GuestGradeNo");
            }
            else if (memberType == 2)
            {
                whereList.Add("W.MemNo = @MemNo AND W.GradeNo > @GuestGradeNo");
            }

            DynamicParameters dp = new DynamicParameters();
            dp.Add("@ShopNo", shopNo);
            dp.Add("@MemNo", memNo);
            // With 1 bound here, type 1 matches GradeNo = 1 and type 2 matches GradeNo greater
            // than 1.
            dp.Add("@GuestGradeNo", 1);

            var sql = qm.GetQuery(MemberSql.SelectWaitMemberList, whereList, null);
            // A null query skips the database call and returns the empty list.
            if(sql != null)
            {
                var result = cn.Query<dynamic>(sql, dp);
                foreach (var item in result)
                {
                    // Each column passes through HelperCommon.NullVal with an empty-string or zero
                    // fallback.
                    WaitMember wm = new WaitMember()
                    {
                        VisitKey = HelperCommon.NullVal(item.VisitKey, ""),
                        TicketKey = HelperCommon.NullVal(item.TicketKey, ""),
                        MemNo = HelperCommon.NullVal(item.MemNo, 0),
                        MemName = HelperCommon.NullVal(item.MemName, ""),
                        GradeNo = HelperCommon.NullVal(item.GradeNo, 0),
                        TicketNo = HelperCommon.NullVal(item.TicketNo, 0),
                        TicketName = HelperCommon.NullVal(item.TicketName, ""),
                        RegDate = HelperCommon.NullVal(item.RegDate, ""),
                    };
                    resultList.Add(wm);
                }
            }


            return resultList;
        }
    }
}
