/*
 * Looks up one sales ticket by shop number and ticket key, copies the first returned row into a
 * SalesTicket and tells the caller whether any row matched.
 */
using Dapper;
using MySql.Data.MySqlClient;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class TableActionService
    {
        
        /// <summary>
        /// 전표 정보 조회
        /// </summary>
        public bool GetSalesTicketInfo(int shopNo, string ticketKey, out SalesTicket salesTicketInfo)
        {
            bool isExists = false;
            // The out value is always a fresh object, so a false result still hands back a
            // SalesTicket with default fields rather than null.
            salesTicketInfo = new SalesTicket();

            DbConnection Connection = new DbConnection();
            QueryManager Query = new QueryManager();

            DynamicParameters param = new DynamicParameters();
            // Dapper binds these by name, so ShopNo and TicketKey must match the placeholders in
            // the SelectSalesTicketInfo query.
            param.Add("ShopNo", shopNo);
            param.Add("TicketKey", ticketKey);

            var sql = Query.GetQuery(SalesTicketSql.SelectSalesTicketInfo, null, null);
            // When no query text comes back, the lookup is skipped and false is returned.
            if (sql != null)
            {
                foreach(var item in Connection.Query<dynamic>(sql, param))
                {
                    isExists = true;
                    // Each column is passed to HelperCommon.NullVal with an empty string or 0 as
                    // the fallback value.
                    salesTicketInfo.VisitKey = HelperCommon.NullVal(item.VisitKey, "");
                    salesTicketInfo.TicketKey = HelperCommon.NullVal(item.TicketKey, "");
                    salesTicketInfo.TicketNo = HelperCommon.NullVal(item.TicketNo, 0);
                    salesTicketInfo.TicketName = HelperCommon.NullVal(item.TicketName, "");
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

                    // Only the first row is used, and any further rows are ignored.
                    break;
                }
            }

            return isExists;
        }
    }
}
