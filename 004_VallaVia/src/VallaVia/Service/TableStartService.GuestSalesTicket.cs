/*
 * Loads the sales tickets for one guest visit and maps them onto SalesTicket objects. The SQL text
 * is looked up through QueryManager and run with Dapper, then each column of each returned row
 * goes through HelperCommon.NullVal with a fallback value.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System.Collections.Generic;

namespace VallaVia.Service
{
    public partial class TableStartService
    {
        /// <summary>
        /// Returns an empty list, not null, when no SQL text is found or the query returns no rows.
        /// </summary>
        public List<SalesTicket> GetGuestSalesTicketList(int shopNo, string visitKey, int memNo)
        {
            List<SalesTicket> ticketList = new List<SalesTicket>();
            DbConnection dbConnection = new DbConnection();
            QueryManager queryManager = new QueryManager();
            var param = new DynamicParameters();
            param.Add("ShopNo", shopNo);
            param.Add("VisitKey", visitKey);
            param.Add("MemNo", memNo);
            // GuestGradeNo is always 1 here; callers cannot choose it.
            param.Add("GuestGradeNo", 1);
            string query = queryManager.GetQuery(SalesTicketSql.SelectGuestSalesTicketList);
            // When GetQuery returns null, the database is never queried.
            if (query != null)
            {
                // Rows come back as dynamic, so each column name below is resolved only when it is
                // read.
                var queryResult = dbConnection.Query<dynamic>(query, param);
                foreach (var item in queryResult)
                {
                    SalesTicket ticket;
                    ticket = new SalesTicket();
                    ticket.TicketKey = HelperCommon.NullVal(item.TicketKey, "");
                    ticket.VisitKey = HelperCommon.NullVal(item.VisitKey, "");
                    ticket.TicketNo = HelperCommon.NullVal(item.TicketNo, 0);
                    ticket.TicketName = HelperCommon.NullVal(item.TicketName, "");
                    // TicketType falls back to 1, while every other numeric column falls back to
                    // 0.
                    ticket.TicketType = HelperCommon.NullVal(item.TicketType, 1);
                    ticket.MemNo = HelperCommon.NullVal(item.MemNo, 0);
                    ticket.MemName = HelperCommon.NullVal(item.MemName, "");
                    ticket.GradeNo = HelperCommon.NullVal(item.GradeNo, 0);
                    ticket.GradeName = HelperCommon.NullVal(item.GradeName, "");
                    ticket.TicketMoney = HelperCommon.NullVal(item.TicketMoney, 0);
                    ticket.DiscountMoney = HelperCommon.NullVal(item.DiscountMoney, 0);
                    ticket.DischargeMoney = HelperCommon.NullVal(item.DischargeMoney, 0);
                    ticket.UseGoods = HelperCommon.NullVal(item.UseGoods, 0);
                    ticket.Oid = HelperCommon.NullVal(item.Oid, "");
                    ticket.PaymentType = HelperCommon.NullVal(item.PaymentType, 0);
                    ticketList.Add(ticket);
                }
            }
            return ticketList;
        }
    }
}
