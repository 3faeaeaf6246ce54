/*
 * Prepares a member's ticket for a visit. It first updates each ticket that the expired-ticket
 * select returns for the member and writes a report log row for it. It then copies the first row
 * of the member-ticket select into the out parameter and stamps the visit key on that ticket. When
 * the ticket's status is 0, it also runs the status-use update. It returns true only when that
 * second select yields a row.
 */
using MySql.Data.MySqlClient;
using VallaVia.Core;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System;
using Dapper;

namespace VallaVia.Service
{
    public partial class TableStartService
    {
        public bool GetUsageSalesTicketInfo(int shopNo, int pcNo, Member memberInfo, string visitKey, string regAdmin, out SalesTicket salesTicketInfo)
        {
            bool result = false;

            CommonService service = new CommonService();
            // The out parameter is assigned before any query runs, so callers get an empty
            // SalesTicket rather than null when the method returns false.
            salesTicketInfo = new SalesTicket();

            DbConnection dbConn = new DbConnection();
            QueryManager _queryManager = new QueryManager();
            string sQuery = "";

            // One parameter set is shared by both selects and by the visit-key and status updates;
            // GuestGradeNo is fixed at 1 here.
            DynamicParameters sqlParameter = new DynamicParameters();
            sqlParameter.Add("ShopNo", shopNo);
            sqlParameter.Add("MemNo", memberInfo.MemNo);
            sqlParameter.Add("GradeNo", memberInfo.MemGrade);
            sqlParameter.Add("VisitKey", visitKey);
            sqlParameter.Add("GuestGradeNo", 1);

            // Expired tickets are processed before the lookup, so the member-ticket select runs
            // only after every expired ticket has been updated.
            sQuery = _queryManager.GetQuery(SalesTicketSql.SelectExpiredSalesTicketMember);
            if (sQuery != null)
            {
                foreach (dynamic dyExpiredTicketInfo in dbConn.Query<dynamic>(sQuery, sqlParameter))
                {
                    // NullVal returns its second argument when the column is null, so a null
                    // TicketKey becomes an empty string and the update and log still run with it.
                    string ticketKey = HelperCommon.NullVal(dyExpiredTicketInfo.TicketKey, "");
                    int ticketNo = HelperCommon.NullVal(dyExpiredTicketInfo.TicketNo, 0);
                    string productName = HelperCommon.NullVal(dyExpiredTicketInfo.TicketName, "");
                    int remainTime = HelperCommon.NullVal(dyExpiredTicketInfo.RemainTime, 0);
                    string salesShopName = service.GetSalesTicketShopName(shopNo, ticketKey);
                    // The detail text joins the product name, a fixed expiry note and the
                    // remaining time formatted by SimpleTime.
                    string detail = productName + " 유효기간 만료(" + HelperCommon.SimpleTime(remainTime) + ")";

                    // Reassigning sQuery does not affect the enumeration already started over the
                    // expired-ticket rows.
                    sQuery = _queryManager.GetQuery(SalesTicketSql.UpdateExpiredSalesTicketMember);
                    if (sQuery != null)
                    {
                        // A fresh parameter set with UseYn = 1 is built here instead of adding to
                        // sqlParameter, so the shared set reaches the lookup below unchanged.
                        dbConn.Execute(sQuery, new DynamicParameters(new { ShopNo = shopNo, VisitKey = visitKey, TicketKey = ticketKey, MemNo = memberInfo.MemNo, UseYn = 1 }));
                    }

                    ReportLog logInfo = new ReportLog();
                    logInfo.ShopNo = shopNo;
                    logInfo.PcNo = pcNo;
                    logInfo.VisitKey = visitKey;
                    logInfo.TicketKey = ticketKey; //식별키
                    logInfo.MemNo = memberInfo.MemNo;
                    logInfo.MemName = memberInfo.MemName;
                    logInfo.MemSex = HelperCommon.NullVal(memberInfo.MemSex, 2);
                    logInfo.MemAge = HelperCommon.GetAge(memberInfo.MemBirth, 1);
                    logInfo.GradeNo = memberInfo.MemGrade;
                    logInfo.GradeName = memberInfo.MemGradeName;
                    logInfo.Cate = int.Parse("10101"); //분류
                    logInfo.PayType = 1; //이용구분
                    logInfo.TicketNo = ticketNo;
                    logInfo.ProductName = productName;
                    // Start, end and registration times all take the current moment, and every
                    // time and money field is zero, so the log row records the expiry with no
                    // usage.
                    logInfo.StartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    logInfo.EndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    logInfo.UseTime = 0;
                    logInfo.PauseTime = 0;
                    logInfo.GameMoney = 0;
                    logInfo.PaidGameDeductTime = 0;
                    logInfo.SeatDeductTime = 0;
                    logInfo.DayDeductTime = 0;
                    logInfo.SalesShopName = salesShopName;
                    logInfo.Detail = detail;
                    logInfo.RegDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    logInfo.RegAdmin = regAdmin;
                    service.SetReportLog(logInfo);
                }
            }

            sQuery = _queryManager.GetQuery(SalesTicketSql.SelectSalesTicketByMemNo);
            if(sQuery != null)
            {
                // Only the first row is used: result is set and the loop breaks after copying it,
                // so any later rows are ignored.
                foreach (dynamic dyTicketInfo in dbConn.Query<dynamic>(sQuery, sqlParameter))
                {
                    result = true;

                    salesTicketInfo.VisitKey = HelperCommon.NullVal(dyTicketInfo.VisitKey, "");
                    salesTicketInfo.TicketKey = HelperCommon.NullVal(dyTicketInfo.TicketKey, "");
                    salesTicketInfo.TicketNo = HelperCommon.NullVal(dyTicketInfo.TicketNo, 0);
                    salesTicketInfo.TicketName = HelperCommon.NullVal(dyTicketInfo.TicketName, "");
                    salesTicketInfo.TicketType = HelperCommon.NullVal(dyTicketInfo.TicketType, 1);
                    salesTicketInfo.MemNo = HelperCommon.NullVal(dyTicketInfo.MemNo, 0);
                    salesTicketInfo.MemName = HelperCommon.NullVal(dyTicketInfo.MemName, "");
                    salesTicketInfo.GradeNo = HelperCommon.NullVal(dyTicketInfo.GradeNo, 0);
                    salesTicketInfo.AvailTime = HelperCommon.NullVal(dyTicketInfo.AvailTime, 0);
                    salesTicketInfo.RemainTime = HelperCommon.NullVal(dyTicketInfo.RemainTime, 0);
                    salesTicketInfo.TicketMoney = HelperCommon.NullVal(dyTicketInfo.TicketMoney, 0);
                    salesTicketInfo.Status = HelperCommon.NullVal(dyTicketInfo.Status, 0);
                    salesTicketInfo.UseUsage = HelperCommon.NullVal(dyTicketInfo.UseUsage, 0);
                    salesTicketInfo.TicketEndTime = HelperCommon.NullVal(dyTicketInfo.TicketEndTime, "");
                    salesTicketInfo.PropDeductMoney = HelperCommon.NullVal(dyTicketInfo.PropDeductMoney, 0);
                    break;
                }
            }

            if (result)
            {
                // This update reuses the shared parameters, which hold ShopNo, MemNo, GradeNo and
                // VisitKey but no TicketKey at this point.
                sQuery = _queryManager.GetQuery(SalesTicketSql.UpdateSalesTicketVisitKey);
                if (sQuery != null)
                {
                    dbConn.Execute(sQuery, sqlParameter);
                }

                if (salesTicketInfo.Status == 0)
                {
                    // TicketKey is added only after the visit-key update has run, so only the
                    // status update receives it.
                    sqlParameter.Add("TicketKey", salesTicketInfo.TicketKey);
                    sQuery = _queryManager.GetQuery(SalesTicketSql.UpdateSalesTicketStatusUse);
                    if (sQuery != null)
                    {
                        dbConn.Execute(sQuery, sqlParameter);
                    }
                }
            }

            // False means the lookup found no ticket and neither update ran, although expired
            // tickets may already have been updated and logged.
            return result;
        }
    }
}
