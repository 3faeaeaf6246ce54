/*
 * Expires a PC user's out-of-date sales tickets and then loads one current sales ticket for the
 * session. Member or guest handling is chosen by GradeNo: above 1 uses the member queries,
 * otherwise the guest queries. Each expired row gets its own status update and one report log
 * entry. The first current ticket is copied into salesTicketInfo. If one is found, it is bound to
 * the visit (members only) and marked in use when its status is 0. The shared parameter set basic
 * feeds the selects and the final updates.
 */
using System;
using VallaVia.Core;
using VallaVia.Core.SQL;
using VallaVia.Model;
using Dapper;

namespace VallaVia.Service
{
    public partial class PaymentService
    {
        /// <summary>
        /// 판매 이용권 사용이력 확인
        /// </summary>
        /// <param name="shopNo">매장번호</param>
        /// <param name="pcNo">PC번호</param>
        /// <param name="pcUseInfo">PC사용정보</param>
        /// <param name="regAdmin">사용자IP</param>
        /// <param name="salesTicketInfo">판매 이용권 사용이력 객체</param>
        /// <returns>성공 : true / 실패 : false</returns>
        public bool GetUsageSalesTicketInfo(int shopNo, int pcNo, PcInfoDetail pcUseInfo, string regAdmin, out SalesTicket salesTicketInfo)
        {
            // Becomes true only when the current-ticket query returns at least one row, so the
            // expiry pass alone never makes the method succeed.
            bool result = false;
            var coms = new CommonService();
            salesTicketInfo = new SalesTicket();
            var db = new DbConnection();
            var qm = new QueryManager();
            string sql = "";
            // basic is reused for both selects and both closing updates, so anything added to it
            // later is also sent to every query that runs after that point.
            DynamicParameters basic = new DynamicParameters();
            basic.Add("ShopNo", shopNo);
            basic.Add("MemNo", pcUseInfo.MemNo);
            basic.Add("GradeNo", pcUseInfo.GradeNo);
            basic.Add("VisitKey", pcUseInfo.VisitKey);
            basic.Add("GuestGradeNo", 1);

            // GradeNo 1 or lower (for example 0) is treated as a guest, so tickets are looked up
            // by visit rather than by member.
            if (pcUseInfo.GradeNo > 1)
            {
                sql = qm.GetQuery(SalesTicketSql.SelectExpiredSalesTicketMember);
            }
            else
            {
                // 비회원 일 때
                sql = qm.GetQuery(SalesTicketSql.SelectExpiredSalesTicketGuest);
            }

            // When GetQuery returns null, the whole expiry pass is skipped and the method goes
            // straight to loading the current ticket.
            if (sql != null)
            {
                foreach (var item in db.Query<dynamic>(sql, basic))
                {
                    //판매이용권 만료 처리
                    string ticketKey = HelperCommon.NullVal(item.TicketKey, "");
                    // Missing columns fall back to NullVal defaults, so a null ticket number
                    // becomes 0 and a null name becomes an empty string in the log.
                    int ticketNo = HelperCommon.NullVal(item.TicketNo, 0);
                    string productName = HelperCommon.NullVal(item.TicketName, "");
                    int remainTime = HelperCommon.NullVal(item.RemainTime, 0);
                    // The selling shop's name is looked up only when PayType is 1; every other pay
                    // type logs an empty shop name.
                    string salesShopName = pcUseInfo.PayType == 1 ? coms.GetSalesTicketShopName(shopNo, ticketKey) : "";
                    string detail = productName + " 유효기간 만료(" + HelperCommon.SimpleTime(remainTime, false) + ")";

                    // The update query is fetched again for every expired row and overwrites sql;
                    // the select below assigns sql again, so the overwrite does not leak into it.
                    if (pcUseInfo.GradeNo > 1)
                    {
                        sql = qm.GetQuery(SalesTicketSql.UpdateExpiredSalesTicketMember);
                    }
                    else
                    {
                        // 비회원 일 때
                        sql = qm.GetQuery(SalesTicketSql.UpdateExpiredSalesTicketGuest);
                    }

                    if (sql != null)
                    {
                        // A fresh parameter object passes Status 1 and this row's TicketKey, so
                        // basic is left unchanged for the later queries.
                        db.Execute(sql, new DynamicParameters(new { ShopNo = shopNo, VisitKey = pcUseInfo.VisitKey, TicketKey = ticketKey, MemNo = pcUseInfo.MemNo, Status = 1 }));
                    }

                    // Start, end and registration times all take the current clock, and every
                    // duration and money field is zero, because an expiry event has no usage to
                    // record.
                    ReportLog report = new ReportLog
                    {
                        ShopNo = shopNo,
                        PcNo = pcNo,
                        VisitKey = pcUseInfo.VisitKey,
                        TicketKey = ticketKey,
                        MemNo = pcUseInfo.MemNo,
                        MemName = pcUseInfo.MemName,
                        MemSex = pcUseInfo.Sex,
                        MemAge = pcUseInfo.Age,
                        GradeNo = pcUseInfo.GradeNo,
                        GradeName = pcUseInfo.GradeName,
                        Cate = int.Parse("10101"),
                        PayType = pcUseInfo.PayType,
                        TicketNo = ticketNo,
                        ProductName = productName,
                        StartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                        EndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                        UseTime = 0,
                        PauseTime = 0,
                        GameMoney = 0,
                        PaidGameDeductTime = 0,
                        SeatDeductTime = 0,
                        DayDeductTime = 0,
                        SalesShopName = salesShopName,
                        Detail = detail,
                        RegDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                        RegAdmin = regAdmin
                    };

                    coms.SetReportLog(report);
                }
            }


            if (pcUseInfo.GradeNo > 1)
            {
                sql = qm.GetQuery(SalesTicketSql.SelectSalesTicketByMemNo);
            }
            else
            {
                // 비회원 일 때
                sql = qm.GetQuery(SalesTicketSql.SelectSalesTicketByVisitKey);
            }

            if (sql != null)
            {
                // The break keeps only the first returned row, so when several tickets match, the
                // query's own row order decides which one is used.
                foreach (var item in db.Query<dynamic>(sql, basic))
                {
                    result = true;
                    salesTicketInfo.VisitKey = HelperCommon.NullVal(item.VisitKey, "");
                    salesTicketInfo.TicketKey = HelperCommon.NullVal(item.TicketKey, "");
                    salesTicketInfo.TicketNo = HelperCommon.NullVal(item.TicketNo, 0);
                    salesTicketInfo.TicketName = HelperCommon.NullVal(item.TicketName, "");
                    // TicketType defaults to 1 rather than 0 when the column is null.
                    salesTicketInfo.TicketType = HelperCommon.NullVal(item.TicketType, 1);
                    salesTicketInfo.AvailTime = HelperCommon.NullVal(item.AvailTime, 0);
                    salesTicketInfo.RemainTime = HelperCommon.NullVal(item.RemainTime, 0);
                    salesTicketInfo.TicketMoney = HelperCommon.NullVal(item.TicketMoney, 0);
                    salesTicketInfo.Status = HelperCommon.NullVal(item.Status, 0);
                    salesTicketInfo.UseUsage = HelperCommon.NullVal(item.UseUsage, 0);
                    salesTicketInfo.TicketEndTime = HelperCommon.NullVal(item.TicketEndTime, "");
                    salesTicketInfo.PropDeductMoney = HelperCommon.NullVal(item.PropDeductMoney, 0);
                    break;
                }
            }

            if (result)
            {
                // Only members get the visit-key update, because guest tickets were already found
                // through their VisitKey.
                if (pcUseInfo.GradeNo > 1)
                {
                    sql = qm.GetQuery(SalesTicketSql.UpdateSalesTicketVisitKey);
                    if (sql != null)
                    {
                        db.Execute(sql, basic);
                    }
                }

                // TicketKey is added to basic only here, after every earlier query has run, so the
                // status update can target exactly the loaded ticket.
                if (salesTicketInfo.Status == 0)
                {
                    //판매 이용권으로 이용 시 
                    basic.Add("TicketKey", salesTicketInfo.TicketKey);
                    sql = qm.GetQuery(SalesTicketSql.UpdateSalesTicketStatusUse);
                    if (sql != null)
                    {
                        db.Execute(sql, basic);
                    }
                }
            }

            // When this is false, the caller receives the empty SalesTicket created at the start.
            return result;
        }
    }
}
