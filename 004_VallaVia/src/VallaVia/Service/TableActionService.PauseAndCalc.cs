/*
 * Handles three counter requests for one seat: pausing or restarting it, listing alerts before
 * settlement, and ending its use with settlement. Each method trims the admin and counter fields
 * and rejects a non-positive seat number. It then checks the stored seat state through
 * CommonService, and only after that calls PcUseInfoService to change or read the seat. Results
 * travel in a ResultParameter bag under named keys. ResponseData carries a code and message on
 * every returned result, while PcUseInfo, SystemLog, NotifyList and similar keys are added only on
 * success. Any exception inside a main try block becomes code 800.
 */
using VallaVia.Model;
using System;
using System.Collections.Generic;

namespace VallaVia.Service
{
    public partial class TableActionService
    {
        /// <summary>
        /// Holds no fields; each method below builds its own service objects on every call, so
        /// calls share no state through this class.
        /// </summary>
        public TableActionService()
        {
        }    

        /// <summary>
        /// Pauses the seat when Type is 0 and restarts it for any other Type. Validation mixes two
        /// sources: UseState and Trouble come from the stored seat state, while the reservation,
        /// prepaid-end-wait and screen-lock flags are read from the PcUseInfo the client sent.
        /// </summary>
        public ResultParameter CounterPause(int shopNo, ReceiveCounterPause receiveData)
        {
            ResultParameter resData = new ResultParameter();
            ResultCounter result = new ResultCounter();
            List<ResultSystemLog> logList = new List<ResultSystemLog>();
            CommonService comService = new CommonService();
            List<ResultNotify> notifyList = new List<ResultNotify>();

            string AdminName = receiveData.AdminName.Trim();
            int CounterNo = receiveData.CounterNo;
            string CounterIP = receiveData.CounterIP.Trim();
            int PauseType = receiveData.Type;

            int PcNo = receiveData.PcNo;
            PcInfoDetail pcUseInfo = receiveData.PcUseInfo;
            List<PaidGameUseInfo> paidGameUseList = receiveData.PaidGameUseList;
            // Round-trips the clock through a seconds-only string, which drops the fraction:
            // 12:30:45.678 becomes 12:30:45. Times handed to PauseStart or PauseEnd therefore
            // carry whole seconds.
            DateTime nowTime = DateTime.Parse(string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));

            if (PcNo <= 0)
            {
                result.ResCode = 797;
                result.ResMsg = "잘못된 데이터 입니다.";
                resData.AddProperty("ResponseData", result);
                return resData;
            }


            // This lookup and the checks before it sit outside the try, so an exception here is
            // not turned into code 800.
            PcInfoState state = comService.GetPcInfoState(shopNo, PcNo);
            // A free seat, or one flagged with trouble, ends the request with code 1 before any
            // pause or restart logic runs.
            if ((state.UseState == PcUseState.PCUFREE) || (state.Trouble == true))
            {
                result.ResCode = 1;
                result.ResMsg = "사용이 종료된 좌석입니다.";
                resData.AddProperty("ResponseData", result);
                return resData;
            }

            try
            {
                if (PauseType == 0)
                {
                    // The order of checks matters: already-paused (33) is tested before not-in-use
                    // (34), so a paused seat gets the more specific code.
                    if (state.UseState == PcUseState.PCPAUSE)
                    {
                        result.ResCode = 33;
                        result.ResMsg = "이미 일시정지된 좌석입니다.";
                        resData.AddProperty("ResponseData", result);
                        return resData;
                    }

                    if (state.UseState != PcUseState.PCUSING)
                    {
                        result.ResCode = 34;
                        result.ResMsg = "일시정지가 불가능한 좌석입니다.";
                        resData.AddProperty("ResponseData", result);
                        return resData;
                    }
                    // Blocks the pause only when the client data carries a nonempty UnionMemID and
                    // reserve type 1; either condition alone passes.
                    if ((pcUseInfo.UnionMemID != "") && (pcUseInfo.JallaFenAppReserveType == 1))
                    {
                        result.ResCode = 35;
                        result.ResMsg = "예약좌석은 일시정지가 불가능 합니다.";
                        resData.AddProperty("ResponseData", result);
                        return resData;
                    }
                    if (pcUseInfo.PaymentEndWaitStart == 1)
                    {
                        result.ResCode = 36;
                        result.ResMsg = "선불 사용종료 대기 좌석입니다.";
                        resData.AddProperty("ResponseData", result);
                        return resData;
                    }
                    if (pcUseInfo.ScreenLockUseFlag == 1)
                    {
                        result.ResCode = 1;
                        result.ResMsg = "화면잠금 설정된 좌석입니다.";
                        resData.AddProperty("ResponseData", result);
                        return resData;
                    }


                    PcUseInfoService pcUseInfoService = new PcUseInfoService();

                    // PauseStart returns the log entries that are later sent back under SystemLog.
                    logList = pcUseInfoService.PauseStart(shopNo, PcNo,
                         pcUseInfo,
                        paidGameUseList,
                        nowTime, AdminName, CounterNo, CounterIP);

                    // Reloads the seat after the pause, so the response reflects the stored record
                    // rather than the client's copy.
                    PcInfoDetail data_pcUseInfo = pcUseInfoService.GetPcUseInfo(shopNo, PcNo);

                    DateTime NextPayTime;
                    DayUseTime dayUseTime;
                    // Runs with the untruncated DateTime.Now rather than nowTime; its out values
                    // are not placed in the response.
                    pcUseInfoService.GetPcUseInfoRemainTime(shopNo, PcNo, data_pcUseInfo, paidGameUseList, DateTime.Now, out NextPayTime, out dayUseTime);
                   
                    // Sends one notification to the seat itself (position 0), carrying the STOP
                    // state as its numeric string.
                    notifyList.Add(new ResultNotify { PcNo = PcNo, PositionType = 0, NotiType = 1, NotiMsg = ((int)PcManageState.STOP).ToString() });



                    resData.AddProperty("PcUseInfo", data_pcUseInfo);
                    resData.AddProperty("PaidGameUseList", paidGameUseList);

                }
                else
                {
                    // A restart is allowed under either of two conditions: the stored state is
                    // paused, or the client's screen-lock flag is set. When both hold, the
                    // PauseEnd path is taken and the screen-lock fields are left untouched.
                    if ((state.UseState == PcUseState.PCPAUSE)||(pcUseInfo.ScreenLockUseFlag == 1))
                    {

                        PcUseInfoService pcUseInfoService = new PcUseInfoService();

                        if (state.UseState == PcUseState.PCPAUSE)
                        {
                            logList = pcUseInfoService.PauseEnd(shopNo, PcNo,
                                pcUseInfo,
                                paidGameUseList,
                                nowTime, AdminName, CounterNo, CounterIP);
                        }
                        else
                        {
                            // Clears the screen lock in memory first, then writes each of the
                            // three fields to storage one at a time by field name. The start time
                            // is reset to the seat's StartTime. In this path logList stays empty.
                            pcUseInfo.ScreenLockUseFlag = 0;
                            pcUseInfo.ScreenLockStartTime = pcUseInfo.StartTime;
                            pcUseInfo.ScreenLockTime = 0;
                            pcUseInfoService.UpdateDB_PcUseInfo(shopNo, PcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "ScreenLockUseFlag", pcUseInfo.ScreenLockUseFlag.ToString());
                            pcUseInfoService.UpdateDB_PcUseInfo(shopNo, PcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "ScreenLockStartTime", pcUseInfo.ScreenLockStartTime);
                            pcUseInfoService.UpdateDB_PcUseInfo(shopNo, PcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "ScreenLockTime", pcUseInfo.ScreenLockTime.ToString());
                        }
                        PcInfoDetail data_pcUseInfo = pcUseInfoService.GetPcUseInfo(shopNo, PcNo);
                        DateTime NextPayTime;
                        DayUseTime dayUseTime;
                        pcUseInfoService.GetPcUseInfoRemainTime(shopNo, PcNo, data_pcUseInfo, paidGameUseList, DateTime.Now, out NextPayTime, out dayUseTime);
                        // Unlike the pause branch, the restart response does not add
                        // PaidGameUseList.
                        resData.AddProperty("PcUseInfo", data_pcUseInfo);
                        pcUseInfoService = null;

                        // Notifies the seat with the RESTART state, the counterpart of the STOP
                        // message sent on pause.
                        notifyList.Add(new ResultNotify { PcNo = PcNo, PositionType = 0, NotiType = 1, NotiMsg = ((int)PcManageState.RESTART).ToString() });


                    }
                    else
                    {
                        // Code 37 is returned when the seat is neither paused nor screen-locked.
                        result.ResCode = 37;
                        result.ResMsg = "재시작 좌석이 아닙니다.";
                        resData.AddProperty("ResponseData", result);
                        return resData;
                    }
                }

                // Reached only when a branch has completed; the early returns above leave
                // SystemLog and NotifyList out of the response.
                result.ResCode = 0;
                result.ResMsg = "성공";
                resData.AddProperty("ResponseData", result);
                resData.AddProperty("SystemLog", logList);
                resData.AddProperty("NotifyList", notifyList);
            }
            catch (Exception)
            {
                result.ResCode = 800;
                result.ResMsg = "실패";
                resData.AddProperty("ResponseData", result);
            }

            return resData;
        }

        /// <summary>
        /// Pre-settlement step. After the same seat checks as the other methods, it confirms the
        /// caller matches the seat's member and returns the alerts from GetCalcInfoAlert in
        /// AlertList.
        /// </summary>
        public ResultParameter CounterCalcInfo(int shopNo, ReceiveCounterPcInfo receiveData)
        {
            ResultParameter resData = new ResultParameter();
            ResultCounterCalcInfo result = new ResultCounterCalcInfo();
            CommonService comService = new CommonService();

            string AdminName = receiveData.AdminName.Trim();
            int CounterNo = receiveData.CounterNo;
            string CounterIP = receiveData.CounterIP.Trim();
             
            int PcNo = receiveData.PcNo;
            int MemNo = receiveData.MemNo;
            int GradeNo = receiveData.GradeNo;
            PcInfoDetail pcUseInfo = receiveData.PcUseInfo;
            List<PaidGameUseInfo> paidGameUseList = receiveData.PaidGameUseList;
            // Truncated to whole seconds, as in CounterPause, before being passed to
            // GetCalcInfoAlert.
            DateTime nowTime = DateTime.Parse(string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));

            if (PcNo <= 0)
            {
                result.ResCode = 797;
                result.ResMsg = "잘못된 데이터 입니다.";
                resData.AddProperty("ResponseData", result);
                return resData;
            }


            PcInfoState state = comService.GetPcInfoState(shopNo, PcNo);
            if ((state.UseState == PcUseState.PCUFREE) || (state.Trouble == true))
            {
                result.ResCode = 1;
                result.ResMsg = "사용이 종료된 좌석입니다.";
                resData.AddProperty("ResponseData", result);
                return resData;
            }

            // A client record with MemNo 0 is rejected as bad data, so the member match below
            // never compares against 0.
            if(pcUseInfo.MemNo == 0)
            {
                result.ResCode = 797;
                result.ResMsg = "잘못된 데이터 입니다.";
                resData.AddProperty("ResponseData", result);
                return resData;
            }


            try
            {
                bool check_mem = false;

                // Member match: with GradeNo 1, the seat record must have the same MemNo and
                // GradeNo 1. With any other GradeNo, it needs the same MemNo and a seat grade
                // above 1. For example, a request with MemNo 7 and GradeNo 3 against a seat with
                // MemNo 7 and GradeNo 2 passes, while a request with GradeNo 1 against a seat with
                // GradeNo 2 fails with 39.
                if (GradeNo == 1)
                {
                    if ((MemNo == pcUseInfo.MemNo) && (GradeNo == pcUseInfo.GradeNo))
                    {
                        check_mem = true;
                    }
                }
                else
                {
                    if (MemNo == pcUseInfo.MemNo)
                    {
                        if(pcUseInfo.GradeNo > 1)
                        {
                            check_mem = true;
                        }
                    }
                }

                if(!check_mem)
                {
                    result.ResCode = 39;
                    result.ResMsg = "사용자 정보가 맞지 않습니다.";
                    resData.AddProperty("ResponseData", result);
                    return resData;
                }


                PcUseInfoService pcUseInfoService = new PcUseInfoService();


                result.AlertList =  pcUseInfoService.GetCalcInfoAlert(shopNo, PcNo, 
                     pcUseInfo,
                    paidGameUseList, nowTime);

                pcUseInfoService = null;


                result.ResCode = 0;
                result.ResMsg = "성공";
                resData.AddProperty("ResponseData", result);
                // Echoes the PcUseInfo the client sent rather than reloading it.
                resData.AddProperty("PcUseInfo", pcUseInfo);
            }
            catch (Exception)
            {
                result.ResCode = 800;
                result.ResMsg = "실패";
                resData.AddProperty("ResponseData", result);
            }

            return resData;
        }

        /// <summary>
        /// Ends a seat's use at the settlement time the client supplies, then returns an empty seat
        /// record so the counter can clear the seat.
        /// </summary>
        public ResultParameter CounterCalcEnd(int shopNo, ReceiveCounterPcInfo receiveData)
        {
            ResultParameter resData = new ResultParameter();
            ResultCounter result = new ResultCounter();
            List<ResultSystemLog> logList = new List<ResultSystemLog>();
            CommonService comService = new CommonService();

            string AdminName = receiveData.AdminName.Trim();
            int CounterNo = receiveData.CounterNo;
            string CounterIP = receiveData.CounterIP.Trim();

            int PcNo = receiveData.PcNo;
            int MemNo = receiveData.MemNo;
            int GradeNo = receiveData.GradeNo;
            // Only a default; it is overwritten by the parsed CalcTime below, and every early
            // return discards it.
            DateTime calcTime = DateTime.Now;
            string memo = receiveData.Memo.Trim();
            PcInfoDetail pcUseInfo = receiveData.PcUseInfo;
            List<PaidGameUseInfo> paidGameUseList = receiveData.PaidGameUseList;

            if (PcNo <= 0)
            {
                result.ResCode = 797;
                result.ResMsg = "잘못된 데이터 입니다.";
                resData.AddProperty("ResponseData", result);
                return resData;
            }
            // An empty or whitespace-only CalcTime is rejected before parsing.
            if (receiveData.CalcTime.Trim() == "")
            {
                result.ResCode = 797;
                result.ResMsg = "잘못된 데이터 입니다.";
                resData.AddProperty("ResponseData", result);
                return resData;
            }
            try
            {
                // With a string argument, string.Format ignores the date format, so this parses
                // the received text as written; any text DateTime.Parse rejects returns 797.
                calcTime = DateTime.Parse(string.Format("{0:yyyy-MM-dd HH:mm:ss}", receiveData.CalcTime));
            }
            catch
            {
                result.ResCode = 797;
                result.ResMsg = "잘못된 데이터 입니다.";
                resData.AddProperty("ResponseData", result);
                return resData;
            }


            // State is read before UsageEnd, and its ReserveType is reused after the seat has
            // ended.
            PcInfoState state = comService.GetPcInfoState(shopNo, PcNo);
            if ((state.UseState == PcUseState.PCUFREE) || (state.Trouble == true))
            {
                result.ResCode = 1;
                result.ResMsg = "사용이 종료된 좌석입니다.";
                resData.AddProperty("ResponseData", result);
                return resData;
            }

            if (pcUseInfo.MemNo == 0)
            {
                result.ResCode = 797;
                result.ResMsg = "잘못된 데이터 입니다.";
                resData.AddProperty("ResponseData", result);
                return resData;
            }


            try
            {
                bool check_mem = false;

                // Same member-match rule as in CounterCalcInfo: GradeNo 1 needs an exact grade
                // match, and any other grade needs a seat grade above 1.
                if (GradeNo == 1)
                {
                    if ((MemNo == pcUseInfo.MemNo) && (GradeNo == pcUseInfo.GradeNo))
                    {
                        check_mem = true;
                    }
                }
                else
                {
                    if (MemNo == pcUseInfo.MemNo)
                    {
                        if (pcUseInfo.GradeNo > 1)
                        {
                            check_mem = true;
                        }
                    }
                }

                if (!check_mem)
                {
                    result.ResCode = 39;
                    result.ResMsg = "사용자 정보가 맞지 않습니다.";
                    resData.AddProperty("ResponseData", result);
                    return resData;
                }

                // Pending goods orders for this visit block settlement with code 40 before
                // anything is ended.
                if (comService.GetGoodsSaleWaitingCount(shopNo, PcNo, pcUseInfo.VisitKey) > 0)
                {
                    result.ResCode = 40;
                    result.ResMsg = "주문내역이 있습니다.확인 후 재시도 해주세요.";
                    resData.AddProperty("ResponseData", result);
                    return resData;
                }

                PcUseInfoService pcUseInfoService = new PcUseInfoService();

                // UsageEnd receives the parsed calcTime and the trimmed memo; its log entries go
                // out under SystemLog.
                logList = pcUseInfoService.UsageEnd(shopNo, PcNo,
                    pcUseInfo,
                    paidGameUseList,
                    calcTime, memo, AdminName, CounterNo, CounterIP);

                // Instead of reloading, the response carries a fresh record with UseState 0 and an
                // empty paid game list, which tells the client the seat is now free.
                pcUseInfo = new PcInfoDetail();
                pcUseInfo.UseState = 0;
                MainService mainService = new MainService();
                // The shop-wide list, not one limited to this seat, is returned under
                // CalcMemberList.
                List<ResultCalcMember> calcMemberList = mainService.GetCalcMemberList(shopNo);

                result.ResCode = 0;
                result.ResMsg = "성공";
                resData.AddProperty("ResponseData", result);
                resData.AddProperty("PcUseInfo", pcUseInfo);
                resData.AddProperty("PaidGameUseList", new List<PaidGameUseInfo>());
                resData.AddProperty("SystemLog", logList);
                resData.AddProperty("CalcMemberList", calcMemberList);

                // Reapplies the reservation flag captured before UsageEnd: true is stored as 1 and
                // false as 0, and the same value is returned under Reserve.
                bool reserve = state.ReserveType;
                comService.SetPcInfoReserve(shopNo, PcNo, reserve ? 1 : 0);
                resData.AddProperty("Reserve", reserve ? 1 : 0);

                // Two notifications are sent: END to the seat (position 0), and STATUS_CHANGE to
                // the counter view, which the pause and restart paths do not send.
                List<ResultNotify> notifyList = new List<ResultNotify>
                {
                    new ResultNotify
                    {
                        PcNo = PcNo,
                        PositionType = 0,
                        NotiType = 1,
                        NotiMsg = ((int)PcManageState.END).ToString()
                    },
                    new ResultNotify
                    {
                        PcNo = PcNo,
                        PositionType = (int)ViewPosition.PCROOM_COUNTER,
                        NotiType = 1,
                        NotiMsg = ((int)CounterMessageType.STATUS_CHANGE).ToString() 
                    }
                }; ;
                 

                resData.AddProperty("NotifyList", notifyList);
            }
            catch (Exception)
            {
                result.ResCode = 800;
                result.ResMsg = "실패";
                resData.AddProperty("ResponseData", result);
            }

            return resData;
        }
         
    }
}
