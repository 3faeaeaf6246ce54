/*
 * Handles two counter requests about members whose PC session has already been settled.
 * CounterCalcMemberStartCheck decides whether a settled session may be reversed onto a free start
 * seat. It first checks the seat, then finds the settled record through its visit key and applies
 * the shop's cancel rules; the first failing check returns its own code and message.
 * CounterCalcMemberDel deletes settled records from four tables, either for the whole shop or for
 * one member's visit key, and returns the refreshed settled-member list. Both methods turn any
 * exception inside their try block into code 800 with the "ResponseData" entry.
 */
using Dapper;
using VallaVia.Core;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System;
using System.Collections.Generic;

namespace VallaVia.Service
{
    public partial class TableStartService
    {
        /// <summary>
        /// Code 0 means every check passed. Since each failing check returns at once, the order of
        /// the checks decides which message the counter sees when several apply.
        /// </summary>
        public ResultParameter CounterCalcMemberStartCheck(int shopNo, ReceiveCounterCalcMemberCancel receiveData)
        {
            ResultParameter resultData = new ResultParameter();
            ResultCounterCalcMemberStart Response = new ResultCounterCalcMemberStart();
            CommonService common = new CommonService();
            PcUseInfoService pcusecmd = new PcUseInfoService();
            SalesTicketService Ticketcmd = new SalesTicketService();

            // The paid configuration provides CancelTime, which limits how long after the session
            // end a cancel is still allowed.
            PaidDefault paid = common.GetConfigPaid(shopNo);

            // These reads run before the try block, so a null AdminName or CounterIP throws to the
            // caller instead of producing code 800.
            string AdminName = receiveData.AdminName.Trim();
            int CounterNo = receiveData.CounterNo;
            string CounterIP = receiveData.CounterIP.Trim();
            int GradeNo = receiveData.GradeNo;
            int MemberNo = receiveData.MemberNo;
            int EndPcNo = receiveData.EndPcNo;
            int StartPcNo = receiveData.StartPcNo;
            // The current time is taken once and later compared with the settled record's EndTime.
            DateTime time = System.DateTime.Now;
            string Membername = receiveData.MemberName;

            // The request identifiers are copied into the response before any check, so failure
            // replies also carry them.
            Response.GradeNo = GradeNo;
            Response.MemberNo = MemberNo;
            Response.MemberName = Membername;
            Response.EndPcNo = EndPcNo;
            Response.StartPcNo = StartPcNo;

            // A start seat number of zero or less is rejected before any database lookup.
            if (StartPcNo <= 0)
            {
                Response.ResCode = 797;
                Response.ResMsg = "잘못된 데이터 입니다.";
                resultData.AddProperty("ResponseData", Response);
                return resultData;
            }

            // A returned PcNo of 0 is treated as a deleted seat, so the seat-state flags below are
            // only checked for a seat that exists.
            PcInfoState pcstate = common.GetPcInfoState(shopNo, StartPcNo);
            if (pcstate.PcNo == 0)
            {
                Response.ResCode = 700;
                Response.ResMsg = "현재 삭제된 좌석입니다.";
                resultData.AddProperty("ResponseData", Response);
                return resultData;
            }
            else
            {
                // The seat must be unused and must not be under inspection, admin-logged, or
                // reserved; they are checked in that order.
                if (pcstate.UseState != 0)
                {
                    Response.ResCode = 24;
                    Response.ResMsg = "해당 좌석에 다른 손님이 이용 중입니다.";
                    resultData.AddProperty("ResponseData", Response);
                    return resultData;
                }

                if (pcstate.Trouble)
                {
                    Response.ResCode = 32;
                    Response.ResMsg = "점검중인 좌석입니다.";
                    resultData.AddProperty("ResponseData", Response);
                    return resultData;
                }

                if (pcstate.AdminLogin)
                {
                    Response.ResCode = 25;
                    Response.ResMsg = "관리자로그인 좌석입니다.";
                    resultData.AddProperty("ResponseData", Response);
                    return resultData;
                }

                if (pcstate.Reserve)
                {
                    Response.ResCode = 35;
                    Response.ResMsg = "예약된 좌석입니다.";
                    resultData.AddProperty("ResponseData", Response);
                    return resultData;
                }
            }

            try
            {
                // The visit key comes from the member number and grade, and the detail record is
                // then loaded by that key. A VisitKey of "" on the detail means no settled record
                // was found.
                string VisitKey = pcusecmd.GetCalcPcUseInfoVisitKey(shopNo, MemberNo, GradeNo);
                PcInfoDetail pcinfodetail = pcusecmd.GetCalcPcUseInfo(shopNo, VisitKey);

                if (pcinfodetail.VisitKey == "")
                {
                    Response.ResCode = 700;
                    Response.ResMsg = "사용종료 정보가 없습니다.";
                    resultData.AddProperty("ResponseData", Response);
                    return resultData;
                }

                // This is the time used since the previous use time. For example, UseTime 150 and
                // PrevUseTime 90 give 60, which goes to the ticket check below.
                int SumUseTime = pcinfodetail.UseTime - pcinfodetail.PrevUseTime;

                // A record with a union member number that was reserved through the app (reserve
                // type 1) cannot be reversed.
                if (pcinfodetail.UnionMemNo > 0 && pcinfodetail.JallaFenAppReserveType == 1)
                {
                    Response.ResCode = 1;
                    Response.ResMsg = "피카플레이 APP에서 예약 후 사용시작 전\r\n계산된 좌석은 종료취소가 불가합니다.";
                    resultData.AddProperty("ResponseData", Response);
                    return resultData;
                }

                // The cancel window applies only when AdminName differs from the fixed name
                // compared here and CancelTime is positive. With CancelTime 10, a gap of 15 is
                // rejected, but a gap of exactly 10 passes because the test is strict. An EndTime
                // that does not parse throws and ends in code 800.
                if (AdminName != "사장님" && paid.CancelTime > 0)
                {
                    // HelperCommon.DateDiff measures the gap from EndTime to now in its "N" unit,
                    // and the result is compared with CancelTime.
                    if (HelperCommon.DateDiff("N", DateTime.Parse(pcinfodetail.EndTime), time) > paid.CancelTime)
                    {
                        Response.ResCode = 1;
                        Response.ResMsg = "종료취소 가능 시간이 초과되어 취소할 수 없습니다.";
                        resultData.AddProperty("ResponseData", Response);
                        return resultData;
                    }
                }

                // Pay types 7 and 8 are rejected with the free-use message.
                if (pcinfodetail.PayType == 8 || pcinfodetail.PayType == 7)
                {
                    Response.ResCode = 1;
                    Response.ResMsg = "무료사용 손님은 종료취소를 할 수 없습니다.";
                    resultData.AddProperty("ResponseData", Response);
                    return resultData;
                }

                // A positive count means the same member is already on a seat. For GradeNo 1 the
                // message includes the record's member name.
                if (common.IsUsePc(shopNo, MemberNo, GradeNo) > 0)
                {
                    string msg = "동일한 손님이 이용중에 있습니다.";
                    if (GradeNo == 1)
                    {
                        msg = "동일한 " + pcinfodetail.MemName + "이 이용중에 있어\n종료취소를 할 수 없습니다.";
                    }
                    Response.ResCode = 1;
                    Response.ResMsg = msg;
                    resultData.AddProperty("ResponseData", Response);
                    return resultData;
                }

                // A non-empty VisitKey from the wait list means the member is already waiting, so
                // the cancel is refused.
                if (common.GetWaitMemberInfo(shopNo, MemberNo, GradeNo).VisitKey != "")
                {
                    Response.ResCode = 1;
                    Response.ResMsg = "현재 대기창에 동일한 손님이 존재합니다.";
                    resultData.AddProperty("ResponseData", Response);
                    return resultData;
                }

                // The ticket service receives the visit and ticket keys, the remaining ticket
                // time, and SumUseTime; false means no fare plan is left to resume on.
                if (!Ticketcmd.GetCalcMemberSalesTicketCheck(shopNo, pcinfodetail.VisitKey, pcinfodetail.TicketKey, pcinfodetail.TicketRemainTime, SumUseTime))
                {
                    Response.ResCode = 1;
                    Response.ResMsg = "보유 중인 요금제가 없어 종료취소를 할 수 없습니다.";
                    resultData.AddProperty("ResponseData", Response);
                    return resultData;
                }

                // Success adds the same "ResponseData" entry but does not return early, so control
                // reaches the final return.
                Response.ResCode = 0;
                Response.ResMsg = "성공";
                resultData.AddProperty("ResponseData", Response);
            }
            catch(Exception ex)
            {
                Response.ResCode = 800;
                Response.ResMsg = "실패";
                resultData.AddProperty("ResponseData", Response);
                return resultData;
            }

            return resultData;
        }

        /// <summary>
        /// MemberType 0 clears settled records for the whole shop; any other value clears only the
        /// given member's visit, if one exists. On success it also returns "CalcMemberList".
        /// </summary>
        public ResultParameter CounterCalcMemberDel(int shopNo, ReceiveCounterWaitMemberDel receiveData)
        {
            ResultParameter resultData = new ResultParameter();
            ResultCounter Response = new ResultCounter();
            PcUseInfoService pcusecmd = new PcUseInfoService();

            // As in the check method, the trimming runs outside the try block, so a null field
            // throws to the caller.
            string AdminName = receiveData.AdminName.Trim();
            int CounterNo = receiveData.CounterNo;
            string CounterIP = receiveData.CounterIP.Trim();
            int MemberType = receiveData.MemberType;
            int MemberNo = receiveData.MemberNo;
            Int32 rt = 0;

            string deleteWaitMemberMaxUpdate = "";

            try
            {
                DbConnection dbconnection = new DbConnection();
                QueryManager querymanager = new QueryManager();

                // The shop-wide path binds only ShopNo, so each of the four delete queries runs
                // across every settled record of the shop.
                if (MemberType == 0)
                {
                    DynamicParameters parameter = new DynamicParameters();
                    parameter.Add("ShopNo", shopNo, null, null, null, null, null);

                    // Each query text is looked up by key, and a null result skips that step only.
                    // The order is detail, paid game, day deduct, then PC deduct.
                    deleteWaitMemberMaxUpdate = querymanager.GetQuery(PcUseInfoSql.DeletePcInfoDetailCalcAll);
                    if (deleteWaitMemberMaxUpdate != null)
                    {
                        rt = dbconnection.Execute(deleteWaitMemberMaxUpdate, parameter);
                    }

                    deleteWaitMemberMaxUpdate = querymanager.GetQuery(ProcessSql.DeletePaidGameCalcAll);
                    if (deleteWaitMemberMaxUpdate != null)
                    {
                        rt = dbconnection.Execute(deleteWaitMemberMaxUpdate, parameter);
                    }

                    deleteWaitMemberMaxUpdate = querymanager.GetQuery(PcUseInfoSql.DeleteDayDeductInfoCalcAll);
                    if (deleteWaitMemberMaxUpdate != null)
                    {
                        rt = dbconnection.Execute(deleteWaitMemberMaxUpdate, parameter);
                    }

                    deleteWaitMemberMaxUpdate = querymanager.GetQuery(PcUseInfoSql.DeletePcDeductInfoCalcAll);
                    if (deleteWaitMemberMaxUpdate != null)
                    {
                        rt = dbconnection.Execute(deleteWaitMemberMaxUpdate, parameter);
                    }
                }
                else
                {
                    // MemberType 1 maps to grade 1 and 2 maps to grade 3; any other non-zero value
                    // keeps the default grade 1.
                    int GradeNo = 1;
                    string VisitKey = "";
                    if (MemberType == 1)
                    {
                        GradeNo = 1;
                    }
                    else if (MemberType == 2)
                    {
                        GradeNo = 3;
                    }

                    VisitKey = pcusecmd.GetCalcPcUseInfoVisitKey(shopNo, MemberNo, GradeNo);
                    // When no visit key is found, nothing is deleted, but the method still reports
                    // success and returns the current list.
                    if (VisitKey != "")
                    {
                        // Both ShopNo and VisitKey are bound, so the four deletes below touch only
                        // that one visit.
                        DynamicParameters parameter = new DynamicParameters();
                        parameter.Add("ShopNo", shopNo, null, null, null, null, null);
                        parameter.Add("VisitKey", VisitKey, null, null, null, null, null);

                        deleteWaitMemberMaxUpdate = querymanager.GetQuery(PcUseInfoSql.DeletePcInfoDetailCalcVisitKey);
                        if (deleteWaitMemberMaxUpdate != null)
                        {
                            rt = dbconnection.Execute(deleteWaitMemberMaxUpdate, parameter);
                        }

                        deleteWaitMemberMaxUpdate = querymanager.GetQuery(ProcessSql.DeletePaidGameCalcVisitKey);
                        if (deleteWaitMemberMaxUpdate != null)
                        {
                            rt = dbconnection.Execute(deleteWaitMemberMaxUpdate, parameter);
                        }

                        deleteWaitMemberMaxUpdate = querymanager.GetQuery(PcUseInfoSql.DeleteDayDeductInfoCalcVisitKey);
                        if (deleteWaitMemberMaxUpdate != null)
                        {
                            rt = dbconnection.Execute(deleteWaitMemberMaxUpdate, parameter);
                        }

                        deleteWaitMemberMaxUpdate = querymanager.GetQuery(PcUseInfoSql.DeletePcDeductInfoCalcVisitKey);
                        if (deleteWaitMemberMaxUpdate != null)
                        {
                            rt = dbconnection.Execute(deleteWaitMemberMaxUpdate, parameter);
                        }
                    }
                }

                // The list is read after the deletes, so the counter receives the state that
                // follows the removal.
                MainService cmd = new MainService();
                List<ResultCalcMember> ResultGetCalcMemberList = cmd.GetCalcMemberList(shopNo);

                Response.ResCode = 0;
                Response.ResMsg = "성공";
                resultData.AddProperty("ResponseData", Response);
                resultData.AddProperty("CalcMemberList", ResultGetCalcMemberList);
            }
            catch(Exception ex)
            {
                Response.ResCode = 800;
                Response.ResMsg = "실패";
                resultData.AddProperty("ResponseData", Response);
                return resultData;
            }

            return resultData;
        }
    }
}
