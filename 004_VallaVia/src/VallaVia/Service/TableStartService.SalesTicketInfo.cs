/*
 * Looks up one sales ticket by shop number and ticket key and copies the first returned row into a
 * SalesTicket model. The SQL text comes from QueryManager and runs through DbConnection with
 * Dapper parameters, and the boolean result tells whether a row was found.
 */
using VallaVia;
namespace VallaVia.Service
{
    public partial class TableStartService
    {
        public bool GetSalesTicketInfo(int shopNo, string ticketKey, out Model.SalesTicket salesTicketInfo)
        {
            bool result = false;
            // Assigned before any lookup, so the caller always gets a non-null model, with default
            // fields, even when false is returned.
            salesTicketInfo = new Model.SalesTicket();
            DbConnection dbConnection = new DbConnection();
            QueryManager queryManager = new QueryManager();
            Dapper.DynamicParameters dynamicParameters = new Dapper.DynamicParameters();
            // These parameter names must match the placeholders in the SelectSalesTicketInfo SQL.
            dynamicParameters.Add("ShopNo", shopNo);
            dynamicParameters.Add("TicketKey", ticketKey);
            string query = queryManager.GetQuery(Core.SQL.SalesTicketSql.SelectSalesTicketInfo, null, null);
            // When no query text is returned, nothing runs and the method returns false.
            if (query != null)
            {
                // Only the first row is used; the break skips any further rows.
                foreach (dynamic item in dbConnection.Query<object>(query, dynamicParameters))
                {
                    result = true;
                    salesTicketInfo.VisitKey = HelperCommon.NullVal(item.VisitKey, "");
                    salesTicketInfo.TicketKey = HelperCommon.NullVal(item.TicketKey, "");
                    salesTicketInfo.TicketNo = HelperCommon.NullVal(item.TicketNo, 0);
                    salesTicketInfo.TicketName = HelperCommon.NullVal(item.TicketName, "");
                    // TicketType falls back to 1, unlike the other numeric fields, which fall back
                    // to 0.
                    salesTicketInfo.TicketType = HelperCommon.NullVal(item.TicketType, 1);
                    salesTicketInfo.MemNo = HelperCommon.NullVal(item.MemNo, 0);
                    salesTicketInfo.MemName = HelperCommon.NullVal(item.MemName, "");
                    salesTicketInfo.GradeNo = HelperCommon.NullVal(item.GradeNo, 0);
                    salesTicketInfo.AvailTime = HelperCommon.NullVal(item.AvailTime, 0);
                    salesTicketInfo.RemainTime = HelperCommon.NullVal(item.RemainTime, 0);
                    salesTicketInfo.TicketMoney = HelperCommon.NullVal(item.TicketMoney, 0);
                    salesTicketInfo.Status = HelperCommon.NullVal(item.Status, 0);
                    salesTicketInfo.UseUsage = HelperCommon.NullVal(item.UseUsage, 0);
                    salesTicketInfo.TicketEndTime = HelperCommon.NullVal(item.TicketEndTime, "");
                    salesTicketInfo.IsAccum = HelperCommon.NullVal(item.IsAccum, 0);
                    break;
                }
            }
            // This is true only when the query returned at least one row.
            return result;
        }
    }
}
