/*
 * Loads a visit's online tickets. It picks the member or guest query by grade number and runs it
 * through Dapper with named parameters. Each dynamic row is then mapped into a SalesTicket, with a
 * fallback for every null column through HelperCommon.NullVal.
 */
using System.Collections.Generic;
using Dapper;
using VallaVia.Core;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class CommonService
    {

        /// <summary>
        /// 온라인 이용권 조회 
        /// </summary>
        /// <param name="shopNo">매장번호</param>
        /// <param name="visitKey">방문번호</param>
        /// <param name="memNo">회원번호</param>
        /// <param name="gradeNo">회원 등급번호</param>
        public List<SalesTicket> GetSalesTicketList(int shopNo, string visitKey, int memNo, int gradeNo)
        {
            // The list is created before any lookup, so callers get an empty list rather than null
            // when no query text is found or no rows match.
            List<SalesTicket> ticketList = new List<SalesTicket>();
            DbConnection dbConnection = new DbConnection();
            QueryManager query = new QueryManager();
            string SelectSql;


            DynamicParameters queryParam = new DynamicParameters();
            queryParam.Add("ShopNo", shopNo);
            queryParam.Add("VisitKey", visitKey);
            queryParam.Add("MemNo", memNo);
            queryParam.Add("GradeNo", gradeNo);
            // A fixed value of 1 matches the threshold below: a grade number of 1 or lower is
            // treated as a guest.
            queryParam.Add("GuestGradeNo", 1);

            // A gradeNo of 3 selects the member query, while 1 or 0 selects the guest query; both
            // receive the same parameter set.
            SelectSql = (gradeNo > 1) ? query.GetQuery(SalesTicketSql.SelectMemberSalesTicketList) : query.GetQuery(SalesTicketSql.SelectGuestSalesTicketList);
            if (SelectSql != null)
            {
                // 회원 OR 게스트의 이용권 대상 데이터 가져옴 
                var queryList = dbConnection.Query<dynamic>(SelectSql, queryParam);
                // The rows are dynamic, so each tickInfo property read below resolves at run time
                // and depends on the query's column names.
                foreach (var tickInfo in queryList)
                {
                    SalesTicket ticket = new SalesTicket();

                    // 필수컬럼 
                    ticket.ShopNo = HelperCommon.NullVal(tickInfo.ShopNo, 0);                   // 매장번호
                    ticket.TicketKey = HelperCommon.NullVal(tickInfo.TicketKey, "");            // 이용권 고유번호
                    ticket.VisitKey = HelperCommon.NullVal(tickInfo.VisitKey, "");              // 방문고유번호
                    ticket.TicketNo = HelperCommon.NullVal(tickInfo.TicketNo, 0);               // 이용권 번호
                    ticket.TicketName = HelperCommon.NullVal(tickInfo.TicketName, "");          // 이용권명 
                    // A null type falls back to 1, a count-based ticket, while the other numeric
                    // columns fall back to 0.
                    ticket.TicketType = HelperCommon.NullVal(tickInfo.TicketType, 1);           // 이용권 구분 ( 0: 기간권, 1: 횟수권 ) 
                    ticket.MemNo = HelperCommon.NullVal(tickInfo.MemNo, 0);                     // 회원번호     
                    ticket.MemName = HelperCommon.NullVal(tickInfo.MemName, "");                // 회원명       
                    ticket.GradeNo = HelperCommon.NullVal(tickInfo.GradeNo, 0);                 // 등급번호
                    ticket.GradeName = HelperCommon.NullVal(tickInfo.GradeName, "");            // 등급명
                    ticket.AvailTime = HelperCommon.NullVal(tickInfo.AvailTime, 0);             // 구매시간 
                    ticket.RemainTime = HelperCommon.NullVal(tickInfo.RemainTime, 0);           // 잔여시간 
                    ticket.TicketMoney = HelperCommon.NullVal(tickInfo.TicketMoney, 0);         // 이용권 원가
                    ticket.DiscountMoney = HelperCommon.NullVal(tickInfo.DiscountMoney, 0);     // 할인금액
                    ticket.DischargeMoney = HelperCommon.NullVal(tickInfo.DischargeMoney, 0);   // 결제금액 (buy_money - discount_money)    
                    ticket.UseGoods = HelperCommon.NullVal(tickInfo.UseGoods, 0);               // 사용가능한 제품개수 
                    ticket.Oid = HelperCommon.NullVal(tickInfo.Oid, "");                        // 재입장 가능여부  
                    ticket.Status = HelperCommon.NullVal(tickInfo.Status, 0);                   // 이뵹권 상태 
                    ticket.PaymentType = HelperCommon.NullVal(tickInfo.PaymentType, 0);         // 사전결제 여부  
                    
                    // Rows are added in the order the query returns them, so any sorting comes
                    // from the SQL itself.
                    ticketList.Add(ticket);
                }
            }
                       
            // The result may be empty but is never null.
            return ticketList;
        }
    }
}
