/*
 * Looks up one customer's purchased ticket by order id and copies it into a SalesTicket. The
 * lookup takes the query text that QueryManager returns for
 * SalesTicketSql.SelectSalesTicketInfoWithOid, runs it through DbConnection with named parameters,
 * and maps the first returned row field by field. The bool result tells whether any row was found,
 * and the out value is filled only in that case.
 */
using Dapper;
using Newtonsoft.Json;
using VallaVia.Core;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class CommonService
    {
        /// <summary>
        /// 고객 구매 Ticket 정보
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="memNo"></param>
        /// <param name="gradeNo"></param>
        /// <param name="oid"></param>
        /// <param name="ticketType"></param>
        /// <param name="salesTicketInfo">고객 구매 Ticket 정보</param>
        /// <returns></returns>
        public bool GetSalesTicketInfo(int shopNo, int memNo, int gradeNo, string oid, int ticketType, out SalesTicket salesTicketInfo)
        {
            // Stays false unless the loop below reads at least one row, so both an empty result
            // and a missing query give false.
            bool isOk = false;
            // The out value is always a new object, even on failure, so callers get empty defaults
            // rather than null when false is returned.
            salesTicketInfo = new SalesTicket();
            var dbConn = new DbConnection();
            var queryManager = new QueryManager();

            DynamicParameters dynamicParameters = new DynamicParameters();
            dynamicParameters.Add(name: "ShopNo", value: shopNo);
            dynamicParameters.Add(name: "MemNo", value: memNo);
            dynamicParameters.Add(name: "GradeNo", value: gradeNo);
            // GuestGradeNo is fixed at 1 for every call and is not taken from the caller.
            dynamicParameters.Add(name: "GuestGradeNo", value: 1);
            dynamicParameters.Add(name: "Oid", value: oid);
            dynamicParameters.Add(name: "TicketType", value: ticketType);

            string strQuery = queryManager.GetQuery(SalesTicketSql.SelectSalesTicketInfoWithOid);
            // When no query text is returned, the database is never called and the method returns
            // false.
            if (strQuery != null)
            {
                foreach (var item in dbConn.Query<dynamic>(strQuery, dynamicParameters))
                {
                    isOk = true;

                    // Each column goes through HelperCommon.NullVal with a default that matches
                    // its type, "" for text fields and 0 for numeric ones.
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
                    salesTicketInfo.Buyable = HelperCommon.NullVal(item.Buyable, 0);
                    salesTicketInfo.UseGoods = HelperCommon.NullVal(item.UseGoods, 0);
                    salesTicketInfo.UseUsage = HelperCommon.NullVal(item.UseUsage, 0);
                    salesTicketInfo.IsAccum = HelperCommon.NullVal(item.IsAccum, 0);
                    salesTicketInfo.Oid = HelperCommon.NullVal(item.Oid, "");
                    salesTicketInfo.Cash = HelperCommon.NullVal(item.Cash, 0);
                    salesTicketInfo.DiscountMoney = HelperCommon.NullVal(item.DiscountMoney, 0);
                    salesTicketInfo.DischargeMoney = HelperCommon.NullVal(item.DischargeMoney, 0);
                    // ExpireDate is read with a string default, so it is kept as text.
                    salesTicketInfo.ExpireDate = HelperCommon.NullVal(item.ExpireDate, "");
                    salesTicketInfo.PaymentType = HelperCommon.NullVal(item.PaymentType, 0);
                    salesTicketInfo.KioskNo = HelperCommon.NullVal(item.KioskNo, 0);
                    salesTicketInfo.KioskTid = HelperCommon.NullVal(item.KioskTid, "");

                    // Only the first row is used, so if the query returns several tickets, any
                    // later rows are ignored.
                    break;
                }
            }

            // A true result means salesTicketInfo holds the mapped row, and false means it holds
            // only the defaults set at the start.
            return isOk;
        }
    }
}
