/*
 * Each method creates its own connection and query manager, fills a Dapper parameter set, fetches
 * a named SQL statement through GetQuery and runs it with Execute only when a statement comes
 * back. The methods share no state and need no call order among themselves. They run the
 * wait-member delete and insert statements, the guest sales ticket refund update and the goods
 * order visit key update, each keyed by shop number. When GetQuery returns null, the method
 * returns silently and nothing is written.
 */
using VallaVia.Common;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    /// <summary>
    /// 테이블 이용/회원리스트/근무원 조회 비즈니스 로직
    /// </summary>
    public partial class TableStartService
    {

        /// <summary>
        /// tb_waitmember 삭제
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="memNo"></param>
        /// <param name="gradeNo"></param>
        /// <param name="visitKey"></param>
        public void SetWaitMemberDelete(int shopNo, int memNo, int gradeNo, string visitKey)
        {
            // Both objects are made fresh on every call, so the service keeps nothing between
            // calls and each method stands alone.
            DbConnection db = new DbConnection();
            QueryManager q = new QueryManager();

            Dapper.DynamicParameters param = new Dapper.DynamicParameters();
            param.Add("ShopNo", shopNo);
            param.Add("VisitKey", visitKey);
            param.Add("MemNo", memNo);
            param.Add("GradeNo", gradeNo);
            // GuestGradeNo is always bound as 1, whatever gradeNo the caller passes;
            // SetGuestSalesTicketRefund binds the same fixed value.
            param.Add("GuestGradeNo", 1);

            string strSql = q.GetQuery(MemberSql.DeleteWaitMember, null, null);

            // A null query skips the delete with no exception or return value, so the caller
            // cannot tell whether anything ran.
            if (strSql != null)
            {
                db.Execute(strSql, param);
            }
        }

        /// <summary>
        /// 회원 리스트 삽입
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="salesTicketInfo"></param>
        public void SetWaitMemberInsert(int shopNo, SalesTicket salesTicketInfo)
        {
            // salesTicketInfo is read property by property with no null check, so a null argument
            // throws a NullReferenceException before any query is fetched.
            DbConnection db = new DbConnection();
            QueryManager q = new QueryManager();

            Dapper.DynamicParameters param = new Dapper.DynamicParameters();
            param.Add("ShopNo", shopNo);
            // These parameter names match the other overload one for one, because both bind the
            // same InsertWaitMember statement.
            param.Add("VisitKey", salesTicketInfo.VisitKey);
            param.Add("TicketKey", salesTicketInfo.TicketKey);
            param.Add("MemNo", salesTicketInfo.MemNo);
            param.Add("MemName", salesTicketInfo.MemName);
            param.Add("GradeNo", salesTicketInfo.GradeNo);
            param.Add("TicketNo", salesTicketInfo.TicketNo);
            param.Add("TicketName", salesTicketInfo.TicketName);

            string strSql = q.GetQuery(MemberSql.InsertWaitMember, null, null);

            if (strSql != null)
            {
                db.Execute(strSql, param);
            }
        }
        /// <summary>
        /// 회원 리스트 삽입
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="visitKey"></param>
        /// <param name="ticketKey"></param>
        /// <param name="memNo"></param>
        /// <param name="memName"></param>
        /// <param name="gradeNo"></param>
        /// <param name="ticketNo"></param>
        /// <param name="ticketName"></param>
        public void SetWaitMemberInsert(int shopNo, string visitKey, string ticketKey, int memNo, string memName, int gradeNo, int ticketNo, string ticketName)
        {
            // This overload does the same work as the SalesTicket version, with each field passed
            // separately. If the insert query gains or loses a parameter, both overloads must
            // change together.
            DbConnection db = new DbConnection();
            QueryManager q = new QueryManager();

            Dapper.DynamicParameters param = new Dapper.DynamicParameters();
            param.Add("ShopNo", shopNo);
            param.Add("VisitKey", visitKey);
            param.Add("TicketKey", ticketKey);
            param.Add("MemNo", memNo);
            param.Add("MemName", memName);
            param.Add("GradeNo", gradeNo);
            param.Add("TicketNo", ticketNo);
            param.Add("TicketName", ticketName);

            string strSql = q.GetQuery(MemberSql.InsertWaitMember, null, null);

            if (strSql != null)
            {
                db.Execute(strSql, param);
            }
        }

        /// <summary>
        /// 시작 테이블 환불 처리
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="visitKey"></param>
        /// <param name="memNo"></param>
        public void SetGuestSalesTicketRefund(int shopNo, string visitKey, int memNo)
        {
            DbConnection db = new DbConnection();
            QueryManager q = new QueryManager();

            Dapper.DynamicParameters param = new Dapper.DynamicParameters();
            param.Add("ShopNo", shopNo);
            param.Add("VisitKey", visitKey);
            param.Add("MemNo", memNo);
            // This method binds the guest grade as 1, the same fixed value used in
            // SetWaitMemberDelete.
            param.Add("GuestGradeNo", 1);

            string strSql = q.GetQuery(SalesTicketSql.UpdateGuestSalesTicketRefund, null, null);

            // As in the other methods, a null statement means the update is skipped silently.
            if (strSql != null)
            {
                db.Execute(strSql, param);
            }
        }

        /// <summary>
        /// 상품 주문 리스트 visitkey 수정
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="visitKey"></param>
        /// <param name="pcNo"></param>
        public void SetGoodsOrderListVisitKeyUpdate(int shopNo, string visitKey, int pcNo)
        {
            DbConnection db = new DbConnection();
            QueryManager q = new QueryManager();

            Dapper.DynamicParameters param = new Dapper.DynamicParameters();
            param.Add("ShopNo", shopNo);
            param.Add("VisitKey", visitKey);
            // Only ShopNo, VisitKey and PcNo are bound, so the UpdateGoodsOrderListVisitKey
            // statement can reference no other named parameter.
            param.Add("PcNo", pcNo);

            string strSql = q.GetQuery(TableStartSql.UpdateGoodsOrderListVisitKey, null, null);

            // If GetQuery returns null, no rows are changed and no error is raised.
            if (strSql != null)
            {
                db.Execute(strSql, param);
            }
        }
    }
}
