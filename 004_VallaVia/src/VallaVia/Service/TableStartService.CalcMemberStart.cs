/*
 * Cancels the end of a member's finished visit and puts the member back on a seat as in use. The
 * request is first checked against the target seat's state, before any transaction opens. Inside
 * one transaction scope the method then loads the ended visit by member and grade and applies the
 * cancel rules. It restores the ticket, re-inserts the use record and reverses the rows written
 * when the visit ended: reports, pauses, paid games and deductions. Member grade, use time and
 * visit count are rolled back, deductions are restarted, and logs plus a refreshed member list are
 * returned in a ResultParameter.
 */
using Google.Protobuf;
using Dapper;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Transactions;
using VallaVia.Core;
using VallaVia.Core.SQL;
using VallaVia.Model;
using VallaVia;

namespace VallaVia.Service
{
    public partial class TableStartService
    {
        /// <summary>
        /// The "ResponseData" entry is added on every path, while "PcUseInfo", "SystemLog" and
        /// "CalcMemberList" are added only on success. Only StartPcNo is used as the target seat;
        /// EndPcNo is copied into the result and not otherwise read.
        /// </summary>
        public ResultParameter CounterCalcMemberStart(int shopNo, ReceiveCounterCalcMemberCancel receiveData)
        {
            ResultParameter resultParameter = new ResultParameter();
            ResultCounterCalcMemberStart result = new ResultCounterCalcMemberStart();
            List<ResultSystemLog> systemLogList = new List<ResultSystemLog>();
            CommonService commonService = new CommonService();
            SystemLogService systemLogService = new SystemLogService();
            PcUseInfoService pcUseInfoService = new PcUseInfoService();
            SalesTicketService salesTicketService = new SalesTicketService();

            // Config is read up front because its CancelTime later limits how long after the visit
            // ended a cancel is still allowed.
            var paidDefault = commonService.GetConfigPaid(shopNo);
            string adminName = receiveData.AdminName.Trim();
            int counterNo = receiveData.CounterNo;
            string counterIP = receiveData.CounterIP.Trim();
            int gradeNo = receiveData.GradeNo;
            int memberNo = receiveData.MemberNo;
            int endPcNo = receiveData.EndPcNo;
            int startPcNo = receiveData.StartPcNo;            
            DateTime nowTime = DateTime.Now;

            // Request keys are echoed into the result before validation, so every response,
            // including early rejections, carries them.
            result.GradeNo = gradeNo;
            result.MemberNo = memberNo;
            result.EndPcNo = endPcNo;
            result.StartPcNo = startPcNo;

            // Seat numbers of zero or below are rejected before any lookup is made.
            if (startPcNo <= 0)
            {
                result.ResCode = 797;
                result.ResMsg = "잘못된 데이터 입니다.";
                resultParameter.AddProperty("ResponseData", result);
                return resultParameter;
            }

            // Seat checks run in a fixed order and the first match decides the code: PcNo 0 from
            // the lookup means a deleted seat, then an occupied seat, trouble, admin login and
            // reservation.
            PcInfoState pcInfo = commonService.GetPcInfoState(shopNo, startPcNo);
            if (pcInfo.PcNo == 0)
            {
                result.ResCode = 700;
                result.ResMsg = "현재 삭제된 좌석입니다.";                
                resultParameter.AddProperty("ResponseData", result);
                return resultParameter;
            }
            else if (pcInfo.UseState != 0)
            {
                result.ResCode = 24;
                result.ResMsg = "해당 좌석에 다른 손님이 이용 중입니다.";
                resultParameter.AddProperty("ResponseData", result);
                return resultParameter;
            }
            else if (pcInfo.Trouble == true)
            {
                result.ResCode = 32;
                result.ResMsg = "점검중인 좌석입니다.";                
                resultParameter.AddProperty("ResponseData", result);
                return resultParameter;
            }
            else if (pcInfo.AdminLogin == true)
            {
                result.ResCode = 25;
                result.ResMsg = "관리자로그인 좌석입니다.";                
                resultParameter.AddProperty("ResponseData", result);
                return resultParameter;
            }
            else if (pcInfo.Reserve == true)
            {
                result.ResCode = 35;
                result.ResMsg = "예약된 좌석입니다.";                
                resultParameter.AddProperty("ResponseData", result);
                return resultParameter;
            }

            // Complete is called only at the end of the success path. Disposing a TransactionScope
            // without it rolls the transaction back, so an exception after the writes begin leaves
            // none of them committed.
            try
            {
                using TransactionScope scope = DbConnection.BeginTransaction();
                // The visit key is looked up from member and grade, then the full record is
                // loaded; an empty VisitKey in that record means there is no ended visit to
                // restore.
                string visitKey = pcUseInfoService.GetCalcPcUseInfoVisitKey(shopNo, memberNo, gradeNo);
                PcInfoDetail pcInfoDetail = pcUseInfoService.GetCalcPcUseInfo(shopNo, visitKey);
                if (pcInfoDetail.VisitKey == "")
                {
                    result.ResCode = 700;
                    result.ResMsg = "사용종료 정보가 없습니다.";
                    resultParameter.AddProperty("ResponseData", result);
                    return resultParameter;
                }

                result.MemberName = pcInfoDetail.MemName;
                // Time used in the visit being cancelled, e.g. UseTime 150 and PrevUseTime 90 give
                // 60; it feeds the ticket check and the member use-time rollback.
                int useTime = pcInfoDetail.UseTime - pcInfoDetail.PrevUseTime;
                // Union members with app reserve type 1 are refused outright. Otherwise, when the
                // admin name differs from the fixed string and CancelTime is positive, the
                // DateDiff "N" gap between the visit's EndTime and now must not exceed CancelTime;
                // a CancelTime of 0 turns the limit off.
                if (pcInfoDetail.UnionMemNo > 0 && pcInfoDetail.JallaFenAppReserveType == 1)
                {
                    result.ResCode = 1;
                    result.ResMsg = "피카플레이 APP에서 예약 후 사용시작 전\r\n계산된 좌석은 종료취소가 불가합니다.";                    
                    resultParameter.AddProperty("ResponseData", result);
                    return resultParameter;
                }
                else if (adminName != "사장님" && paidDefault.CancelTime > 0)
                {
                    if (HelperCommon.DateDiff("N", DateTime.Parse(pcInfoDetail.EndTime), nowTime) > paidDefault.CancelTime)
                    {
                        result.ResCode = 1;
                        result.ResMsg = "종료취소 가능 시간이 초과되어 취소할 수 없습니다.";
                        resultParameter.AddProperty("ResponseData", result);
                        return resultParameter;
                    }
                }

                // Each remaining rule returns code 1, and they are tried in this order: pay types
                // 7 and 8 are refused, then a member already on a seat (IsUsePc above 0), then one
                // in the wait list (non-empty VisitKey), then one whose ticket fails the check
                // with its remaining time and useTime.
                if (pcInfoDetail.PayType == 8 || pcInfoDetail.PayType == 7)
                {
                    result.ResCode = 1;
                    result.ResMsg = "무료사용 손님은 종료취소를 할 수 없습니다.";                    
                    resultParameter.AddProperty("ResponseData", result);
                    return resultParameter;
                }
                else if (commonService.IsUsePc(shopNo, memberNo, gradeNo) > 0)
                {
                    string msg = "동일한 손님이 이용중에 있습니다.";
                    // For grade 1 the message is rebuilt to include the member's name.
                    if(gradeNo == 1)
                    {
                        msg = "동일한 " + pcInfoDetail.MemName + "이 이용중에 있어\n종료취소를 할 수 없습니다.";
                    }

                    result.ResCode = 1;
                    result.ResMsg = msg;                    
                    resultParameter.AddProperty("ResponseData", result);
                    return resultParameter;
                }
                else if (commonService.GetWaitMemberInfo(shopNo, memberNo, gradeNo).VisitKey != "")
                {
                    result.ResCode = 1;
                    result.ResMsg = "현재 대기창에 동일한 손님이 존재합니다.";                    
                    resultParameter.AddProperty("ResponseData", result);
                    return resultParameter;
                }
                else if (salesTicketService.GetCalcMemberSalesTicketCheck(shopNo, pcInfoDetail.VisitKey, pcInfoDetail.TicketKey, pcInfoDetail.TicketRemainTime, useTime) == false)
                {
                    result.ResCode = 1;
                    result.ResMsg = "보유 중인 요금제가 없어 종료취소를 할 수 없습니다.";                    
                    resultParameter.AddProperty("ResponseData", result);
                    return resultParameter;
                }

                // Writes begin here: the ticket's remaining time is restored and its end
                // settlement is cancelled before the use record is re-created.
                salesTicketService.SetSalesTicketRemainTime(shopNo, pcInfoDetail.TicketKey, pcInfoDetail.TicketRemainTime);
                salesTicketService.SetSalesTicketCalcCancel(shopNo, pcInfoDetail.VisitKey, pcInfoDetail.TicketKey);

                DbConnection db = new DbConnection();
                QueryManager queryManager = new QueryManager();

                // Dapper stores each value when it is added, so these parameters keep the original
                // TicketKey and EndTime even if the loop below replaces them on pcInfoDetail.
                // Every later statement that takes parameters therefore targets the ticket held
                // before the loop.
                DynamicParameters parameters = new DynamicParameters();
                parameters.Add("ShopNo", shopNo);
                parameters.Add("PcNo", startPcNo);
                parameters.Add("VisitKey", pcInfoDetail.VisitKey);
                parameters.Add("TicketKey", pcInfoDetail.TicketKey);
                parameters.Add("EndTime", pcInfoDetail.EndTime);
                parameters.Add("Cate", int.Parse("10104"));

                var salesTicketUsage = queryManager.GetQuery(SalesTicketSql.SelectSalesTicketUsage);
                if (salesTicketUsage != null)
                {
                    // Only the first returned row is examined, since both branches break. If its
                    // TicketKey matches the current one nothing changes; otherwise its ticket
                    // fields and TicketEndTime are copied into pcInfoDetail, so the restored
                    // session runs on that ticket.
                    foreach (var cmd in db.Query<dynamic>(salesTicketUsage.ToString(), parameters))
                    {
                        if (HelperCommon.NullVal(cmd.TicketKey, "") == pcInfoDetail.TicketKey)
                        {
                            break;
                        }

                        pcInfoDetail.TicketKey = HelperCommon.NullVal(cmd.TicketKey, "");
                        pcInfoDetail.TicketNo = HelperCommon.NullVal(cmd.TicketNo, 0);
                        pcInfoDetail.TicketName = HelperCommon.NullVal(cmd.TicketName, "");
                        // Null columns fall back to the NullVal defaults, such as type 1 here, and
                        // a switched ticket always gets paid-game deduction set to 1.
                        pcInfoDetail.TicketType = HelperCommon.NullVal(cmd.TicketType, 1);
                        pcInfoDetail.TicketAvailTime = HelperCommon.NullVal(cmd.AvailTime, 0);
                        pcInfoDetail.TicketRemainTime = HelperCommon.NullVal(cmd.RemainTime, 0);
                        pcInfoDetail.TicketMoney = HelperCommon.NullVal(cmd.TicketMoney, 0);
                        pcInfoDetail.TicketUseUsage = HelperCommon.NullVal(cmd.UseUsage, 0);
                        pcInfoDetail.TicketUsePaidGameDeduct = 1;
                        pcInfoDetail.EndTime = HelperCommon.NullVal(cmd.TicketEndTime, "");
                        break;
                    }
                }

                // The record is marked as in use before it is inserted on the start seat, and only
                // then is the ended visit's record removed.
                pcInfoDetail.UseState = (int)PcUseState.PCUSING;
                pcUseInfoService.InsertDB_PcUseInfo(shopNo, startPcNo, pcInfoDetail);
                pcUseInfoService.SetPcInfoDetailCalcDelete(shopNo, pcInfoDetail.VisitKey, pcInfoDetail.MemNo, pcInfoDetail.GradeNo);

                // Grade 1 records are passed to SetGuestInfo with state ING rather than going
                // through the member updates below.
                if (pcInfoDetail.GradeNo == 1)
                {
                    commonService.SetGuestInfo(shopNo, pcInfoDetail.MemNo, 0, (int)GuestUseStateType.ING);
                }

                // The FC cancel report row is inserted only when the FC config equals UseType.Use,
                // and its scalar result is not read.
                var configFC = commonService.GetConfigFc(shopNo);
                if (configFC.FC == (int)UseType.Use)
                {
                    var fcCan = queryManager.GetQuery(ReportLogSql.InsertReportLogFcCancel);
                    if (fcCan != null)
                    {
                        var result2 = db.ExecuteScalarQuery<int>(fcCan.ToString(), parameters);
                    }
                }

                // Each statement below runs only when QueryManager returns a query for it, so a
                // null lookup skips that step with no error. For pauses, paid games and
                // deductions, cancel data is inserted first and rows for the ticket key are then
                // deleted.
                var report = queryManager.GetQuery(ReportLogSql.DeleteReportCalcCancel);
                if (report != null)
                {
                    var result2 = db.Execute(report.ToString(), parameters);
                }

                var pause = queryManager.GetQuery(PauseInfoSql.InsertPauseInfoCalcCancel);
                if (pause != null)
                {
                    var result2 = db.Execute(pause.ToString(), parameters);
                }

                // The span from the visit's EndTime, which may now be the switched ticket's end
                // time, up to now is written as a pause row with PauseFlag 0 and the acting
                // admin's name.
                PauseInfo pauseInfo = new PauseInfo()
                {
                    ShopNo = shopNo,
                    PcNo = startPcNo,
                    VisitKey = pcInfoDetail.VisitKey,
                    TicketKey = pcInfoDetail.TicketKey,
                    MemNo = pcInfoDetail.MemNo,
                    GradeNo = pcInfoDetail.GradeNo,
                    StartTime = pcInfoDetail.EndTime,
                    EndTime = nowTime.ToString("yyyy-MM-dd HH:mm:ss"),
                    PauseFlag = 0,
                    RegAdmin = adminName
                };

                var pause2 = queryManager.GetQuery(PauseInfoSql.InsertPauseInfo);
                if (pause2 != null)
                {
                    var result2 = db.Execute(pause2.ToString(), pauseInfo);
                }

                var pause3 = queryManager.GetQuery(PauseInfoSql.DeletePauseInfoCalcTicketKey);
                if (pause3 != null)
                {
                    var result2 = db.Execute(pause3.ToString(), parameters);
                }

                var process = queryManager.GetQuery(ProcessSql.InsertPaidGameCalcCancel);
                if (process != null)
                {
                    var result2 = db.Execute(process.ToString(), parameters);
                }

                var process2 = queryManager.GetQuery(ProcessSql.DeletePaidGameCalcTicketKey);
                if (process2 != null)
                {
                    var result2 = db.Execute(process2.ToString(), parameters);
                }

                var info = queryManager.GetQuery(PcUseInfoSql.InsertPcDeductInfoCalcCancel);
                if (info != null)
                {
                    var result2 = db.Execute(info.ToString(), parameters);
                }

                var info2 = queryManager.GetQuery(PcUseInfoSql.DeletePcDeductInfoCalcTicketKey);
                if (info2 != null)
                {
                    var result2 = db.Execute(info2.ToString(), parameters);
                }

                var info3 = queryManager.GetQuery(PcUseInfoSql.DeleteDayDeductInfoCalcTicketKey);
                if (info3 != null)
                {
                    var result2 = db.Execute(info3.ToString(), parameters);
                }
                
                // Members above grade 1 are rolled back. A grade change is reverted only above
                // grade 2, when GetMemberInfo returns 1 and the current and last grades are both
                // positive and differ; each reversal adds a system log entry.
                if (pcInfoDetail.GradeNo > 1)
                {
                    if (pcInfoDetail.GradeNo > 2)
                    {
                        Member member;
                        if (commonService.GetMemberInfo(shopNo, memberNo, out member) == 1)
                        {
                            if (member.MemGrade > 0 && member.LastGradeNo > 0)
                            {
                                if (member.MemGrade != member.LastGradeNo)
                                {
                                    string lastGradeName = commonService.GetMemGradeCheck(shopNo, member.LastGradeNo).GradeName;
                                    commonService.SetMemberGradeUpCancel(shopNo, member.MemNo, member.MemGrade, member.MemGradeName, member.LastGradeNo, lastGradeName, (int)MemberGradeUpReasonType.USAGE_CANCEL, member.LastGradeUseTime, member.LastGradeUseMoney, member.LastGradeGoodsMoney);
                                    var logMsg = string.Format("사용종료 취소로 인한 {0} → {1}으로 변경", member.MemGradeName, lastGradeName);
                                    var gradeLog = systemLogService.SetSystemLog(shopNo, startPcNo, SystemLogCateEnum.MEMBER_GRADE_CHANGE, logMsg, member.MemNo, member.MemName, member.MemGrade, adminName);
                                    systemLogList.Add(gradeLog);
                                }
                            }
                        }
                    }


                    // Use time is taken back by useTime unless the ticket is TIME_USAGE, while the
                    // visit count drops by one for every member above grade 1.
                    if (pcInfoDetail.TicketType != (int)TicketType.TIME_USAGE)
                    {
                        commonService.SetMemberUseTime(shopNo, pcInfoDetail.MemNo, useTime, true);
                    }

                    commonService.SetMemberVisitCount(shopNo, pcInfoDetail.MemNo, -1, nowTime);
                }

                // 회원 PC할인
                PcDeductService pcDeductService = new PcDeductService();
                // Deductions restart on the start seat with the ticket key as it stands after the
                // usage loop.
                pcDeductService.PcDeductInfoStart(shopNo, startPcNo, pcInfoDetail.VisitKey, pcInfoDetail.TicketKey, pcInfoDetail.MemNo, pcInfoDetail.GradeNo);

                // 종료 취소후 남은시간 재계산을 위한 유료게임 리스트 추출
                var paidGameUseList = pcUseInfoService.GetPaidGameUseList(shopNo, startPcNo);
                
                // 남은시간 계산 (좌석에 시간을 표시 해야 하므로)
                DateTime endTime;
                DayUseTime dayUseTime;
                // The remaining time is recomputed from the paid-game list just read for the seat,
                // against the clock at this call rather than nowTime.
                pcUseInfoService.GetPcUseInfoRemainTime(shopNo, startPcNo, pcInfoDetail, paidGameUseList, DateTime.Now, out endTime, out dayUseTime);

                var memberName = pcInfoDetail.MemName;
                // Members above grade 1 get their number appended in the log text, e.g. name "X"
                // with MemNo 42 gives "X(42)".
                if (pcInfoDetail.GradeNo > 1)
                {
                    memberName = memberName + "(" + pcInfoDetail.MemNo.ToString() + ")";
                }

                var cancelMsg = string.Format("{0} 사용종료 취소", memberName);
                ResultSystemLog resultSystemLog = systemLogService.SetSystemLog(shopNo, startPcNo, SystemLogCateEnum.USAGE_END_CANCEL, cancelMsg, pcInfoDetail.MemNo, pcInfoDetail.MemName, pcInfoDetail.GradeNo, adminName, counterNo, counterIP, pcInfoDetail.VisitKey, pcInfoDetail.TicketKey);
                systemLogList.Add(resultSystemLog);

                MainService mainService = new MainService();

                // 계산 좌석 리스트
                List<ResultCalcMember> calcMemberList = mainService.GetCalcMemberList(shopNo);

                // Completion comes only after every write, log and the member-list reload have
                // succeeded.
                scope.Complete();
                result.ResCode = 0;
                result.ResMsg = "성공";
                resultParameter.AddProperty("ResponseData", result);
                resultParameter.AddProperty("PcUseInfo", pcInfoDetail);
                resultParameter.AddProperty("SystemLog", systemLogList);
                resultParameter.AddProperty("CalcMemberList", calcMemberList);
            }
            catch
            {
                // Any exception lands here with code 800 and only ResponseData; the scope has
                // already been disposed without Complete by then.
                result.ResCode = 800;
                result.ResMsg = "실패";
                resultParameter.AddProperty("ResponseData", result);
            }

            return resultParameter;
        }
    }
}
