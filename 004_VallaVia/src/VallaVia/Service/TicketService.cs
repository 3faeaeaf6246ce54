/*
 * Loads the ticket list query from an embedded XML mapper resource, binds fixed filter values,
 * runs it through a database connection and returns the rows under the "ResponseData" key.
 */
using System.Collections.Generic;
using Dapper;
using VallaVia.Core;
using VallaVia.Model;
using VallaVia.Common;
using VallaVia.Core.SQL;

namespace VallaVia.Service
{
    public class TicketService
    {
        public ResultParameter GetTicketList()
        {
            ResultParameter result = new ResultParameter();
            QueryManagerForXml qmTicket = new QueryManagerForXml("VallaVia.Resources.Mapper.Ticket.xml");

            // These names go to GetQuery together with the query id when the SQL text is built
            // from the mapper.
            List<string> sqlTicket = new List<string>();
            sqlTicket.Add("ShopNo");
            sqlTicket.Add("RegDate");
            sqlTicket.Add("TicketType");
            sqlTicket.Add("TicketName");
            sqlTicket.Add("TicketNameASC");

            // Every call binds the same shop number, date range and ticket name.
            var param = new DynamicParameters();
            param.Add("ShopNo", "1");
            param.Add("StartDate", "2024-01-01");
            param.Add("EndDate", "2024-12-31 23:59:59");
            param.Add("TicketName", "1시간");

            string selectTicket = qmTicket.GetQuery("SelectTicketList", sqlTicket);

            // A null query skips the database call, so the result comes back without ResponseData.
            if (selectTicket != null)
            {
                DbConnection dbconnection = new DbConnection();
                result.AddProperty("ResponseData", dbconnection.Query<VallaVia.Model.Ticket>(selectTicket, param));
            }
            return result;
        }
    }
}
