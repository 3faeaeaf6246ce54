/*
 * Carries out seat operations asked for by the shop counter (start-time check and edit, lock flag,
 * move request, seat move) and by a seat's own client (end preview, end, pause). Most methods
 * follow one path: reject a PC number of zero or below with 797, read the seat's current state
 * with CommonService.GetPcInfoState, refuse ended or troubled seats, then do the work in a try
 * block where any exception becomes 800. Writes go through PcUseInfoService, CommonService,
 * SeatChangeCounter or, for the lock flag, a direct Dapper update. After writing, several methods
 * re-read the seat so the response shows what was stored. Replies are a ResultParameter with a
 * result object under ResponseData, where 0 means success, plus keys such as PcUseInfo, SystemLog
 * and NotifyList for the caller to apply.
 */
using Dapper;
using VallaVia.Core;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VallaVia.Service
{
    public partial class TableActionService
    {
        /// <summary>
        /// Counter - 시작시간 수정 체크
        /// </summary>
        /// <param name="shopNo">매장 번호</param>
        /// <param name="receiveData">수신 데이터</param>
        /// <returns>ResultParameter Model</returns>
        public ResultParameter CounterStartTimeInfo(int shopNo, ReceiveCounterPc receiveData)
        {
            // A read-only precheck made before a start-time edit. It writes nothing: it only
            // validates the request and echoes the seat's current member and start time back from
            // the PcUseInfo the client sent.
            ResultParameter resultParam = new ResultParameter();
            ResultCounterStartTime counterParam = new ResultCounterStartTime();
            CommonService comService = new CommonService();

            //수신 데이터
            int pcNo = receiveData.PcNo;
            PcInfoDetail pcUseInfo = receiveData.PcUseInfo;

            // A PC number of zero or below is rejected with 797 before any lookup, so
            // GetPcInfoState is never called with it.
            if (pcNo <= 0)
            {
                counterParam.ResCode = 797;
                counterParam.ResMsg = "잘못된 데이터 입니다.";
                resultParam.AddProperty("ResponseData", counterParam);
                return resultParam;
            }

            //Pc 상태정보
            PcInfoState pcInfoState = comService.GetPcInfoState(shopNo, pcNo);
            // Seat state comes from the server side through GetPcInfoState, not from the payload.
            // An unused seat or one flagged as in trouble answers with code 1 rather than 797.
            if (pcInfoState.UseState == PcUseState.PCNOUSE || pcInfoState.Trouble)
            {
                counterParam.ResCode = 1;
                counterParam.ResMsg = "사용이 종료된 좌석입니다.";
                resultParam.AddProperty("ResponseData", counterParam);
                return resultParam;
            }

            // A MemNo of 0 in the sent PcUseInfo means no member is attached to the session, and
            // it is treated as bad input.
            if (pcUseInfo.MemNo == 0)
            {
                counterParam.ResCode = 797;
                counterParam.ResMsg = "잘못된 데이터 입니다.";
                resultParam.AddProperty("ResponseData", counterParam);
                return resultParam;
            }

            try
            {
                //예약좌석 체크
                if (pcInfoState.UseState == PcUseState.PCUSING && pcUseInfo.UnionMemID != "" && pcUseInfo.JallaFenAppReserveType == (int)CommonEnums.JallaFenAppReservationType.Reserve)
                {
                    counterParam.ResCode = 1;
                    counterParam.ResMsg = "예약된 좌석은 시작시간 수정이 불가능 합니다.";
                    resultParam.AddProperty("ResponseData", counterParam);
                    return resultParam;
                }


                // Success copies the member and start-time fields straight from the sent
                // PcUseInfo. Nothing is re-read from storage, so the counter gets back exactly the
                // values it sent.
                counterParam.ResCode = 0;
                counterParam.ResMsg = "성공";
                counterParam.PcNo = pcNo;
                counterParam.MemNo = pcUseInfo.MemNo;
                counterParam.MemName = pcUseInfo.MemName;
                counterParam.GradeNo = pcUseInfo.GradeNo;
                counterParam.StartTime = pcUseInfo.StartTime;

                resultParam.AddProperty("ResponseData", counterParam);
                // The whole sent PcUseInfo is also returned under its own key, next to the
                // summary.
                resultParam.AddProperty("PcUseInfo", pcUseInfo);
            }
            catch
            {
                // Any exception inside the try becomes 800. ResponseData is still set, so the
                // caller can read it on every path.
                counterParam.ResCode = 800;
                counterParam.ResMsg = "실패";
                resultParam.AddProperty("ResponseData", counterParam);
            }

            return resultParam;
        }

        /// <summary>
        /// Counter - 시작시간 수정
        /// </summary>
        /// <param name="shopNo">매장 번호</param>
        /// <param name="receiveData">수신 데이터</param>
        /// <returns>ResultParameter Model</returns>
        public ResultParameter CounterStartTimeEdit(int shopNo, ReceiveCounterStartTimeEdit receiveData)
        {
            // Checks the requested start time and the user, lets PcUseInfoService.StartTimeEdit
            // apply the change, then re-reads the seat and its remaining ticket time for the
            // response.
            ResultParameter resultParam = new ResultParameter();
            ResultCounter counterParam = new ResultCounter();
            List<ResultSystemLog> systemLog = new List<ResultSystemLog>();
            CommonService comService = new CommonService();

            //수신 데이터
            string adminName = receiveData.AdminName.Trim();
            int counterNo = receiveData.CounterNo;
            string counterIP = receiveData.CounterIP.Trim();
            int pcNo = receiveData.PcNo;
            int memNo = receiveData.MemNo;
            int gradeNo = receiveData.GradeNo;
            int fixType = receiveData.FixType;
            // This is the default start time. It stays as it is whenever FixType is nonzero,
            // because only FixType 0 parses a requested time.
            DateTime startTime = DateTime.Now;

            PcInfoDetail pcUseInfo = receiveData.PcUseInfo;
            List<PaidGameUseInfo> paidGameUseList = receiveData.PaidGameUseList;
            // Formatting the current time to whole seconds and parsing it back drops the
            // fractional part. For example, 14:05:09.731 becomes 14:05:09, so later comparisons
            // work at second precision.
            DateTime regDate = DateTime.Parse(string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));

            if (pcNo <= 0)
            {
                counterParam.ResCode = 797;
                counterParam.ResMsg = "잘못된 데이터 입니다.";
                resultParam.AddProperty("ResponseData", counterParam);
                return resultParam;
            }

            // Only FixType 0 takes a time supplied by the caller. Any other value skips the
            // StartTime text entirely and passes DateTime.Now from above to StartTimeEdit together
            // with the FixType.
            if (fixType == 0)
            {
                if (string.IsNullOrEmpty(receiveData.StartTime.Trim()))
                {
                    counterParam.ResCode = 797;
                    counterParam.ResMsg = "잘못된 데이터 입니다.";
                    resultParam.AddProperty("ResponseData", counterParam);
                    return resultParam;
                }

                try
                {
                    // StartTime is a string, so the format specifier in string.Format has no
                    // effect and the text reaches DateTime.Parse unchanged. Any text that Parse
                    // rejects lands in the catch below as 797.
                    startTime = DateTime.Parse(string.Format("{0:yyyy-MM-dd HH:mm:ss}", receiveData.StartTime));
                }
                catch
                {
                    counterParam.ResCode = 797;
                    counterParam.ResMsg = "잘못된 데이터 입니다.";
                    resultParam.AddProperty("ResponseData", counterParam);
                    return resultParam;
                }

                // A start time later than now is refused, while one equal to regDate is allowed.
                // Example: with regDate 14:05:09, a request for 14:05:10 gives code 1 and a
                // request for 14:05:09 passes.
                if (regDate < startTime)
                {
                    counterParam.ResCode = 1;
                    counterParam.ResMsg = "시작시간을 현재시간 이전으로 설정하여 주시기 바랍니다.";
                    resultParam.AddProperty("ResponseData", counterParam);
                    return resultParam;
                }
            }

            //Pc 상태정보
            PcInfoState pcInfoState = comService.GetPcInfoState(shopNo, pcNo);
            // The seat-state check runs after the time checks, so a bad time is reported even for
            // a seat whose use has ended.
            if (pcInfoState.UseState == PcUseState.PCNOUSE || pcInfoState.Trouble)
            {
                counterParam.ResCode = 1;
                counterParam.ResMsg = "사용이 종료된 좌석입니다.";
                resultParam.AddProperty("ResponseData", counterParam);
                return resultParam;
            }

            if (pcUseInfo.MemNo == 0)
            {
                counterParam.ResCode = 797;
                counterParam.ResMsg = "잘못된 데이터 입니다.";
                resultParam.AddProperty("ResponseData", counterParam);
                return resultParam;
            }

            try
            {
                //사용자 정보체크
                bool checkIsUser = false;
                // A guest must match both member number and grade exactly against the sent
                // PcUseInfo. A member must match the number, and the stored grade only has to be
                // above Guest. The requested grade is not compared with the stored one in that
                // case, so any member grade on either side passes.
                if (gradeNo == (int)MemberGradeEnum.Guest)
                {
                    //Ghost || 비회원
                    if (memNo == pcUseInfo.MemNo && gradeNo == pcUseInfo.GradeNo)
                    {
                        checkIsUser = true;
                    }
                }
                else
                {
                    //회원
                    if (memNo == pcUseInfo.MemNo && pcUseInfo.GradeNo > (int)MemberGradeEnum.Guest)
                    {
                        checkIsUser = true;
                    }
                }

                // A mismatch returns 39 before anything is written.
                if (!checkIsUser)
                {
                    counterParam.ResCode = 39;
                    counterParam.ResMsg = "사용자 정보가 맞지 않습니다.";
                    resultParam.AddProperty("ResponseData", counterParam);
                    return resultParam;
                }

                // StartTimeEdit is given the sent PcUseInfo, the FixType and the resolved start
                // time. It performs the edit and returns the log entries that are passed back
                // under SystemLog.
                PcUseInfoService pcUseInfoService = new PcUseInfoService();
                //1. 수정
                systemLog = pcUseInfoService.StartTimeEdit(shopNo, pcNo, pcUseInfo, fixType, startTime, adminName, counterNo, counterIP);

                //2. PC잔여시간 확인
                PcInfoDetail resPcUseInfo = pcUseInfoService.GetPcUseInfo(shopNo, pcNo);
                // The seat is re-read after the edit, and the remaining ticket time is computed
                // from that stored copy at regDate. endDate and endDayUseTime are required out
                // arguments of that call, but they are not returned.
                DateTime endDate;
                DayUseTime endDayUseTime;
                int ticketRemainTime = pcUseInfoService.GetPcUseInfoRemainTime(shopNo, pcNo, resPcUseInfo, paidGameUseList, regDate, out endDate, out endDayUseTime);

                counterParam.ResCode = 0;
                counterParam.ResMsg = "성공";

                resultParam.AddProperty("ResponseData", counterParam);
                resultParam.AddProperty("PcUseInfo", resPcUseInfo);
                resultParam.AddProperty("SystemLog", systemLog);
                // TicketRemainTime is the value computed from the seat record as it stands after
                // the edit.
                resultParam.AddProperty("TicketRemainTime", ticketRemainTime);
            }
            catch
            {
                // If the edit or the re-read throws, the reply is 800. Log entries that
                // StartTimeEdit may already have produced are not returned in that case.
                counterParam.ResCode = 800;
                counterParam.ResMsg = "실패";
                resultParam.AddProperty("ResponseData", counterParam);
            }

            return resultParam;
        }

        /// <summary>
        /// Counter - 반입 / 반출
        /// </summary>
        /// <param name="shopNo">매장 번호</param>
        /// <param name="receiveData">수신 데이터</param>
        /// <returns>ResultParameter Model</returns>
        public ResultParameter CounterPcControl(int shopNo, ReceiveCounterPcControl receiveData)
        {
            // Sets the PcControlLock key for a batch of PCs with one SQL update. It does not read
            // seat state or user data.
            ResultParameter resultParam = new ResultParameter();
            ResultCounter counterParam = new ResultCounter();

            //수신 데이터
            string adminName = receiveData.AdminName.Trim();
            int counterNo = receiveData.CounterNo;
            string counterIP = receiveData.CounterIP.Trim();
            int controlType = receiveData.ControlType;//반입 : 4, 반출 : 5

            // Control types other than the two lock values are acknowledged as success, and
            // nothing is changed.
            if (controlType != (int)CommonEnums.ControlType.PcControlLock_4 && controlType != (int)CommonEnums.ControlType.PcControlLock_5)
            {
                counterParam.ResCode = 0;
                counterParam.ResMsg = "성공";
                resultParam.AddProperty("ResponseData", counterParam);
                return resultParam;
            }

            try
            {
                // A null or empty PC list also returns success without touching the database.
                if (receiveData.PcNoList == null || !receiveData.PcNoList.Any())
                {
                    counterParam.ResCode = 0;
                    counterParam.ResMsg = "성공";
                    resultParam.AddProperty("ResponseData", counterParam);
                    return resultParam;
                }

                // Only PcNo is taken from each entry, and repeated numbers are passed through as
                // they are.
                List<int> pcNoList = receiveData.PcNoList.Select(x => x.PcNo).ToList();

                // Type 4 stores 0 and type 5 stores 1 as the lock value. The starting 1 is the
                // value for type 5, the only other type that reaches this point.
                int sValue = 1;
                if (controlType == (int)CommonEnums.ControlType.PcControlLock_4)
                {
                    sValue = 0;
                }
                else if (controlType == (int)CommonEnums.ControlType.PcControlLock_5)
                {
                    sValue = 1;
                }

                //DB연결
                DbConnection dbCon = new DbConnection();
                QueryManager qm = new QueryManager();

                var param = new DynamicParameters();
                param.Add("ShopNo", shopNo);
                // Dapper expands an enumerable parameter such as this list into one parameter per
                // item, which lets a single statement cover every listed PC.
                param.Add("PcNoList", pcNoList);
                param.Add("sKey", "PcControlLock");
                param.Add("sValue", sValue);
                // If no query text is found for UpdatePcInfoDetailKey, the update is skipped but
                // the response still reports success.
                string sql = qm.GetQuery(PcUseInfoSql.UpdatePcInfoDetailKey);
                if (sql != null)
                {
                    dbCon.Execute(sql, param);
                }

                counterParam.ResCode = 0;
                counterParam.ResMsg = "성공";

                resultParam.AddProperty("ResponseData", counterParam);
            }
            catch
            {
                counterParam.ResCode = 800;
                counterParam.ResMsg = "실패";
                resultParam.AddProperty("ResponseData", counterParam);
            }

            return resultParam;
        }

        /// <summary>
        /// Counter - 이동 선택
        /// </summary>
        /// <param name="shopNo">매장 번호</param>
        /// <param name="receiveData">수신 데이터</param>
        /// <returns>ResultParameter Model</returns>
        public ResultParameter CounterPcMoveRequest(int shopNo, ReceiveCounterPcMoveRequest receiveData)
        {
            // Sets or clears the seat's MoveRequest flag and returns the seat as re-read from
            // storage.
            ResultParameter resultParam = new ResultParameter();
            ResultCounter counterParam = new ResultCounter();
            CommonService comService = new CommonService();

            //수신 데이터
            string adminName = receiveData.AdminName.Trim();
            int counterNo = receiveData.CounterNo;
            string counterIP = receiveData.CounterIP.Trim();
            int pcNo = receiveData.PcNo;
            int requestType = receiveData.Type;
            PcInfoDetail pcUseInfo = receiveData.PcUseInfo;
            List<PaidGameUseInfo> paidGameUseList = receiveData.PaidGameUseList;

            if (pcNo <= 0)
            {
                counterParam.ResCode = 797;
                counterParam.ResMsg = "잘못된 데이터 입니다.";
                resultParam.AddProperty("ResponseData", counterParam);
                return resultParam;
            }

            //Pc 상태정보
            PcInfoState pcInfoState = comService.GetPcInfoState(shopNo, pcNo);
            if (pcInfoState.UseState == PcUseState.PCNOUSE || pcInfoState.Trouble)
            {
                counterParam.ResCode = 1;
                counterParam.ResMsg = "사용이 종료된 좌석입니다.";
                resultParam.AddProperty("ResponseData", counterParam);
                return resultParam;
            }

            if (pcUseInfo.MemNo == 0)
            {
                counterParam.ResCode = 797;
                counterParam.ResMsg = "잘못된 데이터 입니다.";
                resultParam.AddProperty("ResponseData", counterParam);
                return resultParam;
            }

            try
            {
                PcUseInfoService pcUseInfoService = new PcUseInfoService();

                // Only the Request type maps to the Request detail value. Every other Type value,
                // including unknown ones, sets NoRequest. The sent PcUseInfo is changed in place
                // before it is written.
                pcUseInfo.MoveRequest = requestType == (int)CommonEnums.SeatMoveRequestType.Request ? (int)CommonEnums.SeatMoveRequestDetailType.Request : (int)CommonEnums.SeatMoveRequestDetailType.NoRequest;
                // Only the MoveRequest field is written, addressed by shop, PC, VisitKey and MemNo
                // from the sent data, with the number passed as text.
                pcUseInfoService.UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "MoveRequest", pcUseInfo.MoveRequest.ToString());

                // Re-reading returns the stored row, so the response shows what the update saved
                // rather than the object that was sent.
                PcInfoDetail resPcUseInfo = pcUseInfoService.GetPcUseInfo(shopNo, pcNo);
                DateTime endDate;
                DayUseTime endDayUseTime;
                // Remaining time is computed for the re-read record at the current moment. The
                // returned count is not kept.
                pcUseInfoService.GetPcUseInfoRemainTime(shopNo, pcNo, resPcUseInfo, paidGameUseList, DateTime.Now, out endDate, out endDayUseTime);

                counterParam.ResCode = 0;
                counterParam.ResMsg = "성공";

                resultParam.AddProperty("ResponseData", counterParam);
                resultParam.AddProperty("PcUseInfo", resPcUseInfo);
            }
            catch
            {
                counterParam.ResCode = 800;
                counterParam.ResMsg = "실패";
                resultParam.AddProperty("ResponseData", counterParam);
            }

            return resultParam;
        }

        /// <summary>
        /// Counter - 자리이동
        /// </summary>
        /// <param name="shopNo">매장 번호</param>
        /// <param name="receiveData">수신 데이터</param>
        /// <returns>ResultParameter Model</returns>
        public ResultParameter CounterPcMove(int shopNo, ReceiveCounterPcMove receiveData)
        {
            // Checks both seats and both users, asks SeatChangeCounter to move the session, then
            // gathers both seats' records, paid game lists, pending goods orders and reserve marks
            // for the counter.
            ResultParameter resultParam = new ResultParameter();
            ResultCounter counterParam = new ResultCounter();
            List<ResultSystemLog> systemLog = new List<ResultSystemLog>();
            List<ResultNotify> notifyList = new List<ResultNotify>();
            CommonService comService = new CommonService();

            //수신 데이터
            string adminName = receiveData.AdminName.Trim();
            int counterNo = receiveData.CounterNo;
            string counterIP = receiveData.CounterIP.Trim();
            int fromPcNo = receiveData.FromPcNo;
            int fromMemNo = receiveData.FromMemNo;
            int fromGrade = receiveData.FromGradeNo;
            int toPcNo = receiveData.ToPcNo;
            int toMemNo = receiveData.ToMemNo;
            int toGradeNo = receiveData.ToGradeNo;

            // Both PC numbers must be positive before either seat is looked up.
            if (fromPcNo <= 0 || toPcNo <= 0)
            {
                counterParam.ResCode = 797;
                counterParam.ResMsg = "잘못된 데이터 입니다.";
                resultParam.AddProperty("ResponseData", counterParam);
                return resultParam;
            }

            //fromPc지정 확인
            PcInfoState fromPcInfoState = comService.GetPcInfoState(shopNo, fromPcNo);
            // When an admin is logged in on the source seat, the ended, trouble and reservation
            // checks for that seat are all skipped.
            if (!fromPcInfoState.AdminLogin)
            {
                if (fromPcInfoState.UseState == PcUseState.PCNOUSE || fromPcInfoState.Trouble)
                {
                    counterParam.ResCode = 1;
                    counterParam.ResMsg = "사용이 종료된 좌석입니다.";
                    resultParam.AddProperty("ResponseData", counterParam);
                    return resultParam;
                }

                // Reserve here is the seat-level flag from GetPcInfoState. It is separate from the
                // app reservation type, which is checked later from GetPcUseInfoCheck.
                if (fromPcInfoState.Reserve)
                {
                    counterParam.ResCode = 35;
                    counterParam.ResMsg = "예약된 좌석입니다.";
                    resultParam.AddProperty("ResponseData", counterParam);
                    return resultParam;
                }
            }

            //toPc지정 확인
            PcInfoState toPcInfoState = comService.GetPcInfoState(shopNo, toPcNo);
            // The target may be unused, since that is an empty seat to move into. Only trouble
            // (32) or a reservation (35) blocks it, and both checks are skipped when an admin is
            // logged in on the target.
            if (!toPcInfoState.AdminLogin)
            {
                if (toPcInfoState.Trouble)
                {
                    counterParam.ResCode = 32;
                    counterParam.ResMsg = "점검중인 좌석입니다.";
                    resultParam.AddProperty("ResponseData", counterParam);
                    return resultParam;
                }

                if (toPcInfoState.Reserve)
                {
                    counterParam.ResCode = 35;
                    counterParam.ResMsg = "예약된 좌석입니다.";
                    resultParam.AddProperty("ResponseData", counterParam);
                    return resultParam;
                }
            }

            //자리이동 가능여부
            try
            {
                // The user checks from here on compare the counter's numbers with server-side data
                // from GetPcUseInfoCheck, not with a PcUseInfo from the payload.
                PcInfoDetailCheck fromPcUseInfoChk = comService.GetPcUseInfoCheck(shopNo, fromPcNo);

                bool checkIsUser = false;
                // This is the same rule as in the start-time edit. Guests match number and grade,
                // while members match number and need a stored grade above Guest.
                if (fromGrade == (int)MemberGradeEnum.Guest)
                {
                    //Ghost || 비회원
                    if (fromMemNo == fromPcUseInfoChk.MemNo && fromGrade == fromPcUseInfoChk.GradeNo)
                    {
                        checkIsUser = true;
                    }
                }
                else
                {
                    //회원
                    if (fromMemNo == fromPcUseInfoChk.MemNo && fromPcUseInfoChk.GradeNo > (int)MemberGradeEnum.Guest)
                    {
                        checkIsUser = true;
                    }
                }

                if (!checkIsUser)
                {
                    counterParam.ResCode = 39;
                    counterParam.ResMsg = "사용자 정보가 맞지 않습니다.";
                    resultParam.AddProperty("ResponseData", counterParam);
                    return resultParam;
                }

                // An app reservation blocks the move only when the session also has a positive
                // UnionMemNo.
                if (fromPcUseInfoChk.UnionMemNo > 0 && fromPcUseInfoChk.JallaFenAppReserveType == (int)CommonEnums.JallaFenAppReservationType.Reserve)
                {
                    counterParam.ResCode = 1;
                    counterParam.ResMsg = "예약좌석은 자리이동이 불가능합니다.";
                    resultParam.AddProperty("ResponseData", counterParam);
                    return resultParam;
                }

                // A flag value of exactly 1 means the screen lock is set. Any other value lets the
                // move continue.
                if (fromPcUseInfoChk.ScreenLockUseFlag == 1)
                {
                    counterParam.ResCode = 1;
                    counterParam.ResMsg = "화면잠금 설정된 PC는\n자리이동을 할 수 없습니다.";
                    resultParam.AddProperty("ResponseData", counterParam);
                    return resultParam;
                }

                // When the target seat is in use, its user goes through the same three checks, so
                // two live sessions are involved. When the target is unused, these checks are
                // skipped and ToMemNo and ToGradeNo are never read.
                if (toPcInfoState.UseState != PcUseState.PCNOUSE)
                {
                    PcInfoDetailCheck toPcUseInfoChk = comService.GetPcUseInfoCheck(shopNo, toPcNo);

                    checkIsUser = false;
                    if (toGradeNo == (int)MemberGradeEnum.Guest)
                    {
                        //Ghost || 비회원
                        if (toMemNo == toPcUseInfoChk.MemNo && toGradeNo == toPcUseInfoChk.GradeNo)
                        {
                            checkIsUser = true;
                        }
                    }
                    else
                    {
                        //회원
                        if (toMemNo == toPcUseInfoChk.MemNo && toPcUseInfoChk.GradeNo > (int)MemberGradeEnum.Guest)
                        {
                            checkIsUser = true;
                        }
                    }

                    if (!checkIsUser)
                    {
                        counterParam.ResCode = 39;
                        counterParam.ResMsg = "사용자 정보가 맞지 않습니다.";
                        resultParam.AddProperty("ResponseData", counterParam);
                        return resultParam;
                    }

                    if (toPcUseInfoChk.UnionMemNo > 0 && toPcUseInfoChk.JallaFenAppReserveType == (int)CommonEnums.JallaFenAppReservationType.Reserve)
                    {
                        counterParam.ResCode = 1;
                        counterParam.ResMsg = "예약좌석은 자리이동이 불가능합니다.";
                        resultParam.AddProperty("ResponseData", counterParam);
                        return resultParam;
                    }

                    if (toPcUseInfoChk.ScreenLockUseFlag == 1)
                    {
                        counterParam.ResCode = 1;
                        counterParam.ResMsg = "화면잠금 설정된 PC는\n자리이동을 할 수 없습니다.";
                        resultParam.AddProperty("ResponseData", counterParam);
                        return resultParam;
                    }
                }

                //자리이동
                PcInfoDetail fromPcUseInfo;
                PcInfoDetail toPcUseInfo;

                // SeatChangeCounter does the move and fills in both seats' records after the move,
                // plus the log. Only a SeatChange result is treated as success.
                SeatChangeCheckType isChange = SeatChangeCounter(shopNo, fromPcNo, toPcNo, adminName, counterNo, counterIP, out fromPcUseInfo, out toPcUseInfo, out systemLog);
                if (isChange == SeatChangeCheckType.SeatChange)
                {
                    // The popup notice goes only to the target PC, carrying the message type
                    // number as text.
                    notifyList.Add(new ResultNotify()
                    {
                        PcNo = toPcNo,
                        PositionType = (int)CommonEnums.PositionType.Active,
                        NotiType = (int)CommonEnums.NotificationType.Popup,
                        NotiMsg = ((int)CommonEnums.NotificationMessageType.SeatChange).ToString()
                    });

                    PcUseInfoService pcUseInfoService = new PcUseInfoService();
                    // The paid game lists are read after the move, so each one belongs to whoever
                    // occupies that seat now.
                    List<PaidGameUseInfo> fromPaidGameUseList = pcUseInfoService.GetPaidGameUseList(shopNo, fromPcNo);
                    List<PaidGameUseInfo> toPaidGameUseList = pcUseInfoService.GetPaidGameUseList(shopNo, toPcNo);

                    List<string> GoodsOidList = new List<string>();
                    // An empty VisitKey marks a seat left with no session after the move, for
                    // example the source seat when the target was empty. Such a seat gets no
                    // remaining-time calculation and no goods lookup.
                    if (fromPcUseInfo.VisitKey.Length > 0)
                    {
                        DateTime endDate;
                        DayUseTime endDayUseTime;
                        pcUseInfoService.GetPcUseInfoRemainTime(shopNo, fromPcNo, fromPcUseInfo, fromPaidGameUseList, DateTime.Now, out endDate, out endDayUseTime);

                        // Waiting goods order ids from both seats are merged into one list. When
                        // both seats have orders, the source seat's ids come first.
                        List<string> fromGoodsOidList = comService.GetGoodsSaleWaitingList(shopNo, fromPcNo, fromPcUseInfo.VisitKey);
                        if (fromGoodsOidList.Count > 0)
                        {
                            GoodsOidList.AddRange(fromGoodsOidList);
                        }
                    }

                    if (toPcUseInfo.VisitKey.Length > 0)
                    {
                        DateTime endDate;
                        DayUseTime endDayUseTime;
                        pcUseInfoService.GetPcUseInfoRemainTime(shopNo, toPcNo, toPcUseInfo, toPaidGameUseList, DateTime.Now, out endDate, out endDayUseTime);

                        List<string> toGoodsOidList = comService.GetGoodsSaleWaitingList(shopNo, toPcNo, toPcUseInfo.VisitKey);
                        if (toGoodsOidList.Count > 0)
                        {
                            GoodsOidList.AddRange(toGoodsOidList);
                        }
                    }

                    pcUseInfoService = null;

                    // The flags are crossed: the From values are taken from the target seat's
                    // state read before the move, and the To values from the source seat's state.
                    bool _fromAdminLogin = toPcInfoState.AdminLogin;
                    bool _fromReserveType = toPcInfoState.ReserveType;
                    int _fromReserve = 0;

                    bool _toAdminLogin = fromPcInfoState.AdminLogin;
                    bool _toReserveType = fromPcInfoState.ReserveType;
                    int _toReserve = 0;

                    // Only a seat left unused by the move has its reserve mark rewritten, using
                    // the crossed ReserveType. Otherwise FromReserve and ToReserve stay 0.
                    // Example: moving from PC 3 to an empty PC 7 whose state had ReserveType true
                    // leaves PC 3 unused, marks it Reserve, and returns FromReserve as Reserve.
                    if (fromPcUseInfo.UseState == (int)PcUseState.PCNOUSE)
                    {
                        _fromReserve = _fromReserveType ? (int)PcReserveType.Reserve : (int)PcReserveType.None;
                        comService.SetPcInfoReserve(shopNo, fromPcNo, _fromReserve);
                    }

                    if (toPcUseInfo.UseState == (int)PcUseState.PCNOUSE)
                    {
                        _toReserve = _toReserveType ? (int)PcReserveType.Reserve : (int)PcReserveType.None;
                        comService.SetPcInfoReserve(shopNo, toPcNo, _toReserve);
                    }

                    counterParam.ResCode = 0;
                    counterParam.ResMsg = "성공";

                    // The reply carries both seats' records after the move, their paid game lists,
                    // admin flags as 1 or 0 and reserve values, plus the log, the notices and the
                    // merged goods ids.
                    resultParam.AddProperty("ResponseData", counterParam);

                    resultParam.AddProperty("FromPcNo", fromPcNo);
                    resultParam.AddProperty("FromPcUseInfo", fromPcUseInfo);
                    resultParam.AddProperty("FromPaidGameUseList", fromPaidGameUseList);
                    resultParam.AddProperty("FromAdminLogin", _fromAdminLogin ? 1 : 0);
                    resultParam.AddProperty("FromReserve", _fromReserve);

                    resultParam.AddProperty("ToPcNo", toPcNo);
                    resultParam.AddProperty("ToPcUseInfo", toPcUseInfo);
                    resultParam.AddProperty("ToAdminLogin", _toAdminLogin ? 1 : 0);
                    resultParam.AddProperty("ToPaidGameUseList", toPaidGameUseList);
                    resultParam.AddProperty("ToReserve", _toReserve);

                    resultParam.AddProperty("SystemLog", systemLog);
                    resultParam.AddProperty("NotifyList", notifyList);
                    resultParam.AddProperty("GoodsOidList", GoodsOidList);
                }
                else
                {
                    // Any result other than SeatChange reports 800 with no extra keys, so neither
                    // seat's record is returned.
                    counterParam.ResCode = 800;
                    counterParam.ResMsg = "실패";
                    resultParam.AddProperty("ResponseData", counterParam);
                }
            }
            catch
            {
                counterParam.ResCode = 800;
                counterParam.ResMsg = "실패";
                resultParam.AddProperty("ResponseData", counterParam);
            }

            return resultParam;
        }

        /// <summary>
        /// Client - 예상정산
        /// </summary>
        /// <param name="shopNo">매장 번호</param>
        /// <param name="receiveData">수신 데이터</param>
        /// <returns>ResultParameter Model</returns>
        public ResultParameter ClientEndUsageRemainTime(int shopNo, ReceiveClient receiveData)
        {
            // Previews the end of a session without writing anything. It checks for pending
            // orders, then computes the remaining time and the deduction to show the user.
            ResultParameter resultParam = new ResultParameter();
            ResultClientEndUsageRemainTime clientParam = new ResultClientEndUsageRemainTime();
            CommonService comService = new CommonService();

            //수신 데이터
            int pcNo = receiveData.PcNo;
            PcInfoDetail pcUseInfo = receiveData.PcUseInfo;
            List<PaidGameUseInfo> paidGameUseList = receiveData.PaidGameUseList;
            DateTime regDate = DateTime.Parse(string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));

            // Client replies use a numeric Result with an optional Message. The early refusals
            // here set only Result.
            if (pcNo <= 0)
            {
                clientParam.Result = 797;
                resultParam.AddProperty("ResponseData", clientParam);
                return resultParam;
            }

            //Pc 상태정보
            PcInfoState pcInfoState = comService.GetPcInfoState(shopNo, pcNo);
            // The codes differ from the counter methods: 53 for an ended or troubled seat, and 1
            // for a missing member.
            if (pcInfoState.UseState == PcUseState.PCNOUSE || pcInfoState.Trouble)
            {
                clientParam.Result = 53;
                resultParam.AddProperty("ResponseData", clientParam);
                return resultParam;
            }

            if (pcUseInfo.MemNo == 0)
            {
                clientParam.Result = 1;
                resultParam.AddProperty("ResponseData", clientParam);
                return resultParam;
            }

            try
            {
                // Pending goods orders for this visit block the end with code 66 and a message
                // telling the user to ask at the counter.
                if (comService.GetGoodsSaleWaitingCount(shopNo, pcNo, pcUseInfo.VisitKey) > 0)
                {
                    clientParam.Result = 66;
                    clientParam.Message = "상품주문 내역이 있습니다.\r\n사용종료를 원하시면 카운터에 문의주세요.";
                    resultParam.AddProperty("ResponseData", clientParam);
                    return resultParam;
                }

                SalesTicket salesTicket;
                // The ticket tied to the session must be found, because its IsAccum decides the
                // message below. Without it the preview fails with 800.
                if (!GetSalesTicketInfo(shopNo, pcUseInfo.TicketKey, out salesTicket))
                {
                    clientParam.Result = 800;
                    clientParam.Message = "실패";
                    resultParam.AddProperty("ResponseData", clientParam);
                    return resultParam;
                }

                PaidDefault paidDefault = comService.GetConfigPaid(shopNo);

                PcUseInfoService pcUseInfoService = new PcUseInfoService();
                DateTime endDate;
                DayUseTime endDayUseTime;
                // Remaining time is computed at regDate, cut to whole seconds, from the sent
                // PcUseInfo and paid game list.
                int remainTime = pcUseInfoService.GetPcUseInfoRemainTime(shopNo, pcNo, pcUseInfo, paidGameUseList, regDate, out endDate, out endDayUseTime);

                int deductionTime = 0;
                // A deduction applies only while UseTime is below a positive DeductTime. It is the
                // shortfall up to DeductTime, capped by what remains. Example with DeductTime 60
                // and UseTime 20: remainTime 30 gives 30, because 20+30 is under 60; remainTime
                // 100 gives 60-20 = 40. A UseTime of 60 or more, or a DeductTime of 0, gives 0.
                if (paidDefault.DeductTime > 0 && pcUseInfo.UseTime < paidDefault.DeductTime)
                {
                    if (pcUseInfo.UseTime + remainTime < paidDefault.DeductTime)
                    {
                        deductionTime = remainTime;
                    }
                    else
                    {
                        deductionTime = paidDefault.DeductTime - pcUseInfo.UseTime;
                    }
                }

                string clientMsg = "남은 시간은 사라지게 됩니다.";
                // Grades 2 and below always get the message that remaining time is lost. Above 2,
                // the ticket's IsAccum decides: 0 means the time is lost and any other value means
                // it is accumulated.
                if (pcUseInfo.GradeNo > 2)
                {
                    if (salesTicket.IsAccum == 0)
                    {
                        clientMsg = "남은 시간은 사라지게 됩니다.";
                    }
                    else
                    {
                        clientMsg = "남은 시간은 적립됩니다.";
                    }
                }

                clientParam.Result = 0;
                clientParam.Message = clientMsg;
                // When DeductNotice is 0, the deduction is hidden by reporting 0 even if one was
                // computed.
                clientParam.DeductionTime = paidDefault.DeductNotice == 0 ? 0 : deductionTime;
                resultParam.AddProperty("ResponseData", clientParam);
            }
            catch
            {
                clientParam.Result = 800;
                clientParam.Message = "실패";
                resultParam.AddProperty("ResponseData", clientParam);
            }

            return resultParam;
        }

        /// <summary>
        /// Client - 사용종료
        /// </summary>
        /// <param name="shopNo">매장 번호</param>
        /// <param name="receiveData">수신 데이터</param>
        /// <returns>ResultParameter Model</returns>
        public ResultParameter ClientEndUsage(int shopNo, ReceiveClient receiveData)
        {
            // Ends the session at the client's request after the same pending-order check, then
            // returns a blank seat, the member calculation list and notices.
            ResultParameter resultParam = new ResultParameter();
            ResultClient clientParam = new ResultClient();
            List<ResultSystemLog> systemLog = new List<ResultSystemLog>();
            CommonService comService = new CommonService();
            PcUseInfoService pcUseInfoService = new PcUseInfoService();

            //수신 데이터
            int pcNo = receiveData.PcNo;
            PcInfoDetail pcUseInfo = receiveData.PcUseInfo;
            List<PaidGameUseInfo> paidGameUseList = receiveData.PaidGameUseList;
            DateTime regDate = DateTime.Parse(string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));

            // The main counter's admin is looked up before any validation runs, and the result is
            // passed to UsageEnd.
            string mainCounterAdmin = comService.GetMainCounterAccessAdmin(shopNo);

            if (pcNo <= 0)
            {
                clientParam.Result = 797;
                resultParam.AddProperty("ResponseData", clientParam);
                return resultParam;
            }

            //Pc 상태정보
            PcInfoState pcInfoState = comService.GetPcInfoState(shopNo, pcNo);
            // Unlike the preview, an ended or troubled seat returns 1 here, the same code used for
            // a missing member.
            if (pcInfoState.UseState == PcUseState.PCNOUSE || pcInfoState.Trouble)
            {
                clientParam.Result = 1;
                resultParam.AddProperty("ResponseData", clientParam);
                return resultParam;
            }

            if (pcUseInfo.MemNo == 0)
            {
                clientParam.Result = 1;
                resultParam.AddProperty("ResponseData", clientParam);
                return resultParam;
            }

            try
            {
                if (comService.GetGoodsSaleWaitingCount(shopNo, pcNo, pcUseInfo.VisitKey) > 0)
                {
                    clientParam.Result = 66;
                    clientParam.Message = "상품주문 내역이 있습니다.\r\n사용종료를 원하시면 카운터에 문의주세요.";
                    resultParam.AddProperty("ResponseData", clientParam);
                    return resultParam;
                }

                // UsageEnd receives the sent PcUseInfo and paid game list, with regDate as the
                // moment of ending. It returns the log entries that are sent back under SystemLog.
                systemLog = pcUseInfoService.UsageEnd(shopNo, pcNo, pcUseInfo, paidGameUseList, regDate, null, mainCounterAdmin, 0, null);

                // The seat is not re-read. The response instead uses a fresh PcInfoDetail marked
                // unused and an empty paid game list to describe the now-empty seat.
                pcUseInfo = new PcInfoDetail();
                pcUseInfo.UseState = (int)PcUseState.PCNOUSE;

                MainService mainService = new MainService();
                // The member calculation list is fetched after the session has ended and is
                // returned under CalcMemberList.
                List<ResultCalcMember> calcMemberList = mainService.GetCalcMemberList(shopNo);

                clientParam.Result = 0;
                clientParam.Message = "성공";

                resultParam.AddProperty("ResponseData", clientParam);
                resultParam.AddProperty("PcUseInfo", pcUseInfo);
                resultParam.AddProperty("PaidGameUseList", new List<PaidGameUseInfo>());
                resultParam.AddProperty("SystemLog", systemLog);
                resultParam.AddProperty("CalcMemberList", calcMemberList);

                // The seat's reserve mark is reset from the ReserveType in the state read before
                // the end, and the same value is returned under Reserve.
                comService.SetPcInfoReserve(shopNo, pcNo, pcInfoState.ReserveType ? (int)PcReserveType.Reserve : (int)PcReserveType.None);
                resultParam.AddProperty("Reserve", pcInfoState.ReserveType ? (int)PcReserveType.Reserve : (int)PcReserveType.None);

                // Two popups are queued for the same PC: the usage-end notice at the Active
                // position and a paid-ticket change notice at Notice_Me.
                List<ResultNotify> notifyList = new List<ResultNotify>()
                {
                    new ResultNotify()
                    {
                        PcNo = pcNo,
                        PositionType = (int)CommonEnums.PositionType.Active,
                        NotiType = (int)CommonEnums.NotificationType.Popup,
                        NotiMsg = ((int)CommonEnums.NotificationMessageType.UsageEnd).ToString()
                    },
                    new ResultNotify()
                    {
                        PcNo = pcNo,
                        PositionType = (int)CommonEnums.PositionType.Notice_Me,
                        NotiType = (int)CommonEnums.NotificationType.Popup,
                        NotiMsg = ((int)CommonEnums.NotificationMessageType.ChangePaidTicket).ToString()
                    }
                };

                resultParam.AddProperty("NotifyList", notifyList);
            }
            catch
            {
                clientParam.Result = 800;
                clientParam.Message = "실패";
                resultParam.AddProperty("ResponseData", clientParam);
            }

            return resultParam;
        }

        /// <summary>
        /// Client - 일시정지
        /// </summary>
        /// <param name="shopNo">매장 번호</param>
        /// <param name="receiveData">수신 데이터</param>
        /// <returns>ResultParameter Model</returns>
        public ResultParameter ClientPause(int shopNo, ReceiveClient receiveData)
        {
            // Puts a running session into pause through PauseStart and returns the seat as re-read
            // from storage.
            ResultParameter resultParam = new ResultParameter();
            ResultClient clientParam = new ResultClient();
            List<ResultSystemLog> systemLog = new List<ResultSystemLog>();
            CommonService comService = new CommonService();

            //수신 데이터
            int pcNo = receiveData.PcNo;
            PcInfoDetail pcUseInfo = receiveData.PcUseInfo;
            List<PaidGameUseInfo> paidGameUseList = receiveData.PaidGameUseList;
            DateTime regDate = DateTime.Parse(string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));

            string mainCounterAdmin = comService.GetMainCounterAccessAdmin(shopNo);

            if (pcNo <= 0)
            {
                clientParam.Result = 797;
                resultParam.AddProperty("ResponseData", clientParam);
                return resultParam;
            }

            //Pc 상태정보
            PcInfoState pcInfoState = comService.GetPcInfoState(shopNo, pcNo);
            // Unused or troubled seats stop here with 53, so the unused case never reaches the
            // state checks below.
            if (pcInfoState.UseState == PcUseState.PCNOUSE || pcInfoState.Trouble)
            {
                clientParam.Result = 53;
                resultParam.AddProperty("ResponseData", clientParam);
                return resultParam;
            }

            try
            {
                // The order of checks matters: an already paused seat gets 33, any other state
                // that is not running gets 34, and a running seat already waiting for payment end
                // gets 36. That last case is read from PaymentEndWaitStart equal to 1 in the sent
                // data.
                if (pcInfoState.UseState == PcUseState.PCPAUSE)
                {
                    clientParam.Result = 33;// 이미 일시정지 상태입니다.
                    resultParam.AddProperty("ResponseData", clientParam);
                    return resultParam;
                }
                else if (pcInfoState.UseState != PcUseState.PCUSING)
                {
                    clientParam.Result = 34;// 사용중이지 않습니다.
                    resultParam.AddProperty("ResponseData", clientParam);
                    return resultParam;
                }
                else
                {
                    if(pcUseInfo.PaymentEndWaitStart == 1)
                    {
                        clientParam.Result = 36;// 이미 사용 종료 중입니다.
                        resultParam.AddProperty("ResponseData", clientParam);
                        return resultParam;
                    }
                }

                PcUseInfoService pcUseInfoService = new PcUseInfoService();

                // PauseStart receives the sent PcUseInfo and paid game list, regDate and the main
                // counter admin, and returns the log entries.
                systemLog = pcUseInfoService.PauseStart(shopNo, pcNo, pcUseInfo, paidGameUseList, regDate, mainCounterAdmin, 0, null);

                //일시정지중인 PC정보
                PcInfoDetail resPcUseInfo = pcUseInfoService.GetPcUseInfo(shopNo, pcNo);
                // The seat re-read just above reflects the paused state. Remaining time is then
                // computed for it at the current moment, and the returned count is not kept.
                DateTime endDate;
                DayUseTime endDayUseTime;
                pcUseInfoService.GetPcUseInfoRemainTime(shopNo, pcNo, resPcUseInfo, paidGameUseList, DateTime.Now, out endDate, out endDayUseTime);

                List<ResultNotify> notifyList = new List<ResultNotify>()
                {
                    new ResultNotify()
                    {
                        PcNo = pcNo,
                        PositionType = (int)CommonEnums.PositionType.Active,
                        NotiType = (int)CommonEnums.NotificationType.Popup,
                        NotiMsg = ((int)CommonEnums.NotificationMessageType.UsagePause).ToString()
                    }
                };

                clientParam.Result = 0;
                clientParam.Message = "성공";
                resultParam.AddProperty("ResponseData", clientParam);
                resultParam.AddProperty("PcUseInfo", resPcUseInfo);
                // The paid game list returned here is the one the client sent, not a copy re-read
                // from storage.
                resultParam.AddProperty("PaidGameUseList", paidGameUseList);
                resultParam.AddProperty("SystemLog", systemLog);
                resultParam.AddProperty("NotifyList", notifyList);
            }
            catch
            {
                // Any exception, including one from PauseStart, reports 800 with no log or notice
                // attached.
                clientParam.Result = 800;
                clientParam.Message = "실패";
                resultParam.AddProperty("ResponseData", clientParam);
            }

            return resultParam;
        }
    }
}
