/*
 * Looks up one sales ticket by shop number and ticket key and copies the first matching row into a
 * SalesTicket model. The SQL text comes from QueryManager, and Dapper runs it through
 * DbConnection. Each column goes through HelperCommon.NullVal with an empty-string or zero
 * argument.
 */
using VallaVia.Core;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class CommonService
    {

        /// <summary>
        /// The out ticket is always a new object, and the return value says whether any row was
        /// found to fill it.
        /// </summary>
        public bool GetSalesTicketInfo(int shopNo, string ticketKey, out SalesTicket salesTicketInfo)
        {
            bool result             = false;
            // Assigned first so the out parameter is set on every return path, even when the query
            // text is missing.
            salesTicketInfo         = new SalesTicket();

            DbConnection dbcon      = new DbConnection();
            QueryManager query      = new QueryManager();
            var param               = new Dapper.DynamicParameters();

            // Dapper binds these by name, so they must match the parameter placeholders in the
            // SelectSalesTicketInfo SQL text.
            param.Add("ShopNo"      , shopNo);
            param.Add("TicketKey"   , ticketKey);


            string queryString = query.GetQuery(SalesTicketSql.SelectSalesTicketInfo);
            // A null query string skips the database call entirely, so the method returns false
            // with an unfilled ticket.
            if (queryString != null)
            {
                var resultList                        = dbcon.Query<dynamic>(queryString, param);

                // Only the first row is used, because the break below ends the loop after one
                // copy, and any further rows are ignored.
                foreach (var row in resultList)
                {
                    result = true;

                    salesTicketInfo.VisitKey            = HelperCommon.NullVal(row.VisitKey, "");
                    salesTicketInfo.TicketKey           = HelperCommon.NullVal(row.TicketKey, "");
                    salesTicketInfo.TicketNo            = HelperCommon.NullVal(row.TicketNo, 0);
                    salesTicketInfo.TicketName          = HelperCommon.NullVal(row.TicketName, "");
                    salesTicketInfo.MemNo               = HelperCommon.NullVal(row.MemNo, 0);
                    salesTicketInfo.MemName             = HelperCommon.NullVal(row.MemName, "");
                    salesTicketInfo.GradeNo             = HelperCommon.NullVal(row.GradeNo, 0);
                    salesTicketInfo.AvailTime           = HelperCommon.NullVal(row.AvailTime, 0);
                    salesTicketInfo.RemainTime          = HelperCommon.NullVal(row.RemainTime, 0);
                    salesTicketInfo.TicketMoney         = HelperCommon.NullVal(row.TicketMoney, 0);
                    salesTicketInfo.Status              = HelperCommon.NullVal(row.Status, 0);
                    salesTicketInfo.Buyable             = HelperCommon.NullVal(row.Buyable, 0);
                    salesTicketInfo.UseUsage            = HelperCommon.NullVal(row.UseUsage, 0);
                    // TicketEndTime and ExpireDate are read with an empty-string argument, so they
                    // are handled as text rather than dates.
                    salesTicketInfo.TicketEndTime       = HelperCommon.NullVal(row.TicketEndTime, "");
                    salesTicketInfo.IsAccum             = HelperCommon.NullVal(row.IsAccum, 0);
                    salesTicketInfo.Oid                 = HelperCommon.NullVal(row.Oid, "");
                    salesTicketInfo.Cash                = HelperCommon.NullVal(row.Cash, 0);
                    salesTicketInfo.DiscountMoney       = HelperCommon.NullVal(row.DiscountMoney, 0);
                    salesTicketInfo.DischargeMoney      = HelperCommon.NullVal(row.DischargeMoney, 0);
                    salesTicketInfo.ExpireDate          = HelperCommon.NullVal(row.ExpireDate, "");
                    salesTicketInfo.SalesShopName       = HelperCommon.NullVal(row.SalesShopName, "");
                    break;
                }
            }

            // False when no query text was found or the query returned no rows.
            return result;
        }
    }
}
