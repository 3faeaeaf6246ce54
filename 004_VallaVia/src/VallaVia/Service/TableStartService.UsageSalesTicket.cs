/*
 * Expires a seat user's lapsed tickets, then loads one active ticket for that user and marks it in
 * use. A GradeNo above 1 selects the member queries, which take MemNo; otherwise the guest queries
 * are used, which take VisitKey. Each expired row is updated to status 1 and gets a sales report
 * log written through CommonService. The first active row fills the out SalesTicket, and then
 * follow-up updates run. Returns true only when an active row was read.
 */
using VallaVia.Core.SQL;
using VallaVia.Model;
using Dapper;
using System;

namespace VallaVia.Service
{
    public partial class TableStartService
    {
        /// <summary>
        /// 정량제 이용권 정보 조회
        /// </summary>
        public bool GetUsageSalesTicketInfo(int shopNo, int pcNo, PcInfoDetail pcUseInfo, string regAdmin, out SalesTicket salesTicketInfo)
        {
            // Stays false unless the active-ticket query returns at least one row, so a false
            // return always comes with an empty salesTicketInfo.
            bool result = false;

            CommonService clsC = new CommonService();

            // Assigned before any early return so the out parameter is always set.
            salesTicketInfo = new SalesTicket();

            DbConnection dbC = new DbConnection();
            QueryManager qm = new QueryManager();
            string query;

            // This parameter set is shared by the expired select, the active select and the later
            // updates. GuestGradeNo is always the constant 1.
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("ShopNo", shopNo);
            parameters.Add("MemNo", pcUseInfo.MemNo);
            parameters.Add("GradeNo", pcUseInfo.GradeNo);
            parameters.Add("VisitKey", pcUseInfo.VisitKey);
            parameters.Add("GuestGradeNo", 1);

            /* 만료된 이용권 조회 */
            if (pcUseInfo.GradeNo > 1)
                query = qm.GetQuery(SalesTicketSql.SelectExpiredSalesTicketMember);
            else
                query = qm.GetQuery(SalesTicketSql.SelectExpiredSalesTicketGuest);

            // When no expiry query is found, expiry is skipped but the active-ticket lookup below
            // still runs.
            if (query != null)
            {
                var expiredInfoList = dbC.Query<dynamic>(query, parameters);

                foreach (var expiredInfo in expiredInfoList)
                {
                    string ticketKey = HelperCommon.NullVal(expiredInfo.TicketKey, "");
                    int ticketNo = HelperCommon.NullVal(expiredInfo.TicketNo, 0);
                    string productName = HelperCommon.NullVal(expiredInfo.TicketName, "");
                    int remainTime = HelperCommon.NullVal(expiredInfo.RemainTime, 0);
                    // The selling shop name is looked up only when PayType is 1; any other pay
                    // type logs an empty name.
                    string salesShopName = pcUseInfo.PayType == 1 ? clsC.GetSalesTicketShopName(shopNo, ticketKey) : ""; 

                    // The time left on the ticket is put into the log detail text through
                    // SimpleTime.
                    string detail = productName + " 유효기간 만료(" + HelperCommon.SimpleTime(remainTime) + ")";

                    //이용권 상태 변경 - 만료
                    if (pcUseInfo.GradeNo > 1)
                        query = qm.GetQuery(SalesTicketSql.UpdateExpiredSalesTicketMember);
                    else
                        query = qm.GetQuery(SalesTicketSql.UpdateExpiredSalesTicketGuest);

                    if (query != null)
                    {
                        // A fresh parameter object carries this row's TicketKey, so the shared
                        // parameters are not changed inside the loop.
                        dbC.Execute(query, new DynamicParameters(new 
                        {
                            ShopNo = shopNo,
                            VisitKey = pcUseInfo.VisitKey,
                            TicketKey = ticketKey,
                            MemNo = pcUseInfo.MemNo,
                            Status = 1,
                        }));
                    }

                    //매출이력 추가
                    ReportLog reportLog = new ReportLog
                    {
                        ShopNo = shopNo, //매장번호 
                        PcNo = pcNo, //사용좌석
                        VisitKey = pcUseInfo.VisitKey, //매장방문KEY
                        TicketKey = ticketKey, //이용권KEY
                        MemNo = pcUseInfo.MemNo,   //회원번호
                        MemName = pcUseInfo.MemName,     //회원이름
                        MemSex = pcUseInfo.Sex,  //회원성별
                        MemAge = pcUseInfo.Age,   //회원나이
                        GradeNo = pcUseInfo.GradeNo, //회원등급번호
                        GradeName = pcUseInfo.GradeName, //회원등급이름
                        Cate = int.Parse("10101"), //매출분류   
                        PayType = pcUseInfo.PayType, //결제방법
                        TicketNo = ticketNo,  //이용권번호
                        ProductName = productName, //상품명
                        StartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), //시작시간
                        EndTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), //종료시간
                        UseTime = 0,     //이용시간(초)    
                        PauseTime = 0,  //정지시간(초)
                        GameMoney = 0, //유료게임금액    
                        PaidGameDeductTime = 0, //게임차감시간
                        SeatDeductTime = 0,     //좌석차감시간
                        DayDeductTime = 0,     //기간차감시간
                        SalesShopName = salesShopName,  //매출처매장명
                        Detail = detail,       //상세내용
                        RegDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), //등록일
                        RegAdmin = regAdmin //등록관리자
                    };

                    // One report row per expired ticket, with category 10101, all usage and
                    // deduction values zero, and start and end both set to now.
                    clsC.SetReportLog(reportLog);
                }
            }

            /* 기간제상품 조회 */
            if (pcUseInfo.GradeNo > 1)
                query = qm.GetQuery(SalesTicketSql.SelectSalesTicketByMemNo);
            else
                query = qm.GetQuery(SalesTicketSql.SelectSalesTicketByVisitKey);

            // A missing active query returns false with the empty ticket.
            if (query is null)
            {
                return result;
            }

            var salesTicketList = dbC.Query<dynamic>(query, parameters);

            // Only the first row is read because of the break below, so which ticket is chosen
            // depends on the row order the query returns.
            foreach (var ticketInfo in salesTicketList)
            {
                result = true;

                salesTicketInfo.VisitKey = HelperCommon.NullVal(ticketInfo.VisitKey, "");
                salesTicketInfo.TicketKey = HelperCommon.NullVal(ticketInfo.TicketKey, "");
                salesTicketInfo.TicketNo = HelperCommon.NullVal(ticketInfo.TicketNo, 0);
                salesTicketInfo.TicketName = HelperCommon.NullVal(ticketInfo.TicketName, "");
                // TicketType falls back to 1 when null, while the other numeric fields fall back
                // to 0 and text fields fall back to an empty string.
                salesTicketInfo.TicketType = HelperCommon.NullVal(ticketInfo.TicketType, 1);
                salesTicketInfo.AvailTime = HelperCommon.NullVal(ticketInfo.AvailTime, 0);
                salesTicketInfo.RemainTime = HelperCommon.NullVal(ticketInfo.RemainTime, 0);
                salesTicketInfo.TicketMoney = HelperCommon.NullVal(ticketInfo.TicketMoney, 0);
                salesTicketInfo.Status = HelperCommon.NullVal(ticketInfo.Status, 0);
                salesTicketInfo.UseUsage = HelperCommon.NullVal(ticketInfo.UseUsage, 0);
                salesTicketInfo.TicketEndTime = HelperCommon.NullVal(ticketInfo.TicketEndTime, "");

                salesTicketInfo.PropDeductMoney = HelperCommon.NullVal(ticketInfo.PropDeductMoney, 0);                
            
                break;
            }

            if (result)
            {
                //이용권 업데이트 
                if (pcUseInfo.GradeNo > 1)
                {
                    // Runs only for members (GradeNo above 1), with the shared parameters, which
                    // do not hold TicketKey yet at this point.
                    query = qm.GetQuery(SalesTicketSql.UpdateSalesTicketVisitKey);
                    if (query != null)
                    {
                        dbC.Execute(query, parameters);
                    }
                }
               
                // Only a ticket read with Status 0 is switched to in-use. A ticket with any other
                // status is returned unchanged.
                if (salesTicketInfo.Status == 0)
                {
                    // TicketKey is added only here, after the member update has run, so the status
                    // update is the one statement here that receives it.
                    parameters.Add("TicketKey", salesTicketInfo.TicketKey);

                    query = qm.GetQuery(SalesTicketSql.UpdateSalesTicketStatusUse);
                    if (query != null)
                    {
                        dbC.Execute(query, parameters);
                    }
                }
            }

            // Reports that a ticket was found even if either update query was missing and skipped.
            return result;
        }
    }
}
