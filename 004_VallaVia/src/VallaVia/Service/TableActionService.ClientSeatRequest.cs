/*
 * Handles client-seat requests for one shop seat: ending a pause, reading, filing and cancelling a
 * seat-move request, querying the time available for a screen lock, starting a screen lock, and
 * unlocking the screen. Each method first rejects a nonpositive seat number, then reads the seat's
 * live state through CommonService and stops if the seat is unused or marked as in trouble. Only
 * after that does it enter a try block for the state-specific checks. Accepted changes are written
 * field by field through PcUseInfoService. The seat record is then read back from that service and
 * its remaining time recalculated. Every outcome goes into a ResultParameter under "ResponseData";
 * on success, some methods also add "PcUseInfo", "SystemLog" and "NotifyList".
 */
using VallaVia.Model;
using System;
using System.Collections.Generic;
namespace VallaVia.Service
{
    public partial class TableActionService
    {
        #region ClientPauseEnd
        /// <summary>
        /// Resumes a paused seat after checking who is asking. A guest must give the seat's member
        /// number; a member must give the stored ID plus a password that passes the member check,
        /// and must pass the time-of-day login limits. Only then is PauseEnd called. Any exception
        /// inside the try block becomes FAIL_Exception, but the trims, ID encryption and seat-state
        /// lookup run before the try block, so their exceptions leave the method.
        /// </summary>
        public ResultParameter ClientPauseEnd(int shopNo, ReceiveClientPauseEnd receiveData)
        {
            ResultParameter result = new ResultParameter();
            ResultClient resultData = new ResultClient();
            // Stays empty unless a login-limit branch adds a log entry; on success it is replaced
            // by the list PauseEnd returns.
            List<ResultSystemLog> resultLogData = new List<ResultSystemLog>();
            CommonService commonService = new CommonService();
            SystemLogService systemLogService = new SystemLogService();

            int pcNo = receiveData.PcNo;
            string id = receiveData.Id.Trim();
            string password = receiveData.Password.Trim();
            string guestNumber = receiveData.GuestNumber.Trim();
            PcInfoDetail pcUseInfo = receiveData.PcUseInfo;
            List<PaidGameUseInfo> paidGameUseList = receiveData.PaidGameUseList;
            // Drops sub-second precision by formatting the current time to whole seconds and
            // parsing it back, so 12:34:56.789 becomes 12:34:56; this is the registration time
            // handed to PauseEnd.
            DateTime regTime = DateTime.Parse(string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));

            string adminName = commonService.GetMainCounterAccessAdmin(shopNo);
            // The member ID is upper-cased before encryption, so the password check below ignores
            // the case of the entered ID.
            string encMemberId = HelperCommon.GetEncMemberID(id.ToUpper(), true);

            // A nonpositive seat number is answered with FAIL_DbError before any lookup, with no
            // message set.
            if (pcNo <= 0)
            {
                resultData.Result = (int)PcUseProcResult.FAIL_DbError;
                result.AddProperty("ResponseData", resultData);
                return result;
            }

            // 좌석 상태 체크
            PcInfoState pcInfo = commonService.GetPcInfoState(shopNo, pcNo);
            // A seat with no session, or one flagged as in trouble, cannot be resumed; this check
            // runs outside the try block.
            if (pcInfo.UseState == PcUseState.PCNONE || pcInfo.Trouble)
            {
                resultData.Result = (int)PcUseProcResult.FAIL_NotUsingPc;
                result.AddProperty("ResponseData", resultData);
                return result;
            }
            try
            {
                // Only a seat that is actually in the paused state can be resumed; any other live
                // state returns NoPCPause.
                if (pcInfo.UseState != PcUseState.PCPAUSE)
                {
                    resultData.Result = (int)PcUseProcResult.NoPCPause;
                    result.AddProperty("ResponseData", resultData);
                    return result;
                }

                // 게스트, 회원 체크
                if (pcUseInfo.GradeNo == (int)MemberGradeEnum.Guest)
                {
                    // Guests are matched only on their member number, compared as text against the
                    // entered guest number; the guest path skips the password check and the
                    // login-limit checks.
                    if (pcUseInfo.MemNo.ToString() != guestNumber)
                    {
                        // 저장한 값이 달라요
                        resultData.Result = (int)PcUseProcResult.NoPCPause;
                        resultData.Message = "입력하신 정보가 맞지 않습니다.";
                        result.AddProperty("ResponseData", resultData);
                        return result;
                    }
                }
                else
                {
                    // 카카오로그인 할때와 general로 하는것과 ID로 체크하는 부분이 같음
                    if (pcUseInfo.MemID.ToUpper() != id.ToUpper())
                    {
                        // 저장한 값이 달라요
                        resultData.Result = (int)PcUseProcResult.NoPCPause;
                        // The ID match is case-insensitive because both sides are upper-cased, so
                        // "abc" matches a stored "ABC".
                        resultData.Message = "입력하신 정보가 맞지 않습니다.";
                        result.AddProperty("ResponseData", resultData);
                        return result;
                    }

                    // 회원 아이디를 이용한 체크
                    if (commonService.GetMemberCheck(shopNo, encMemberId, password) == 0)
                    {
                        resultData.Result = (int)PcUseProcResult.NoPCPause;
                        // A zero from GetMemberCheck means the encrypted ID and password pair was
                        // not accepted; a wrong password gives the same result code and message as
                        // a wrong ID.
                        resultData.Message = "입력하신 정보가 맞지 않습니다.";
                        result.AddProperty("ResponseData", resultData);
                        return result;
                    }

                    // 일반회원 제한 체크
                    MemberLoginCheckType memberLoginCheck = commonService.GetMemberLoginLimitCheck(shopNo, pcUseInfo.AgeLevel, pcUseInfo.MemRegular);
                    // The limit check uses the age level and regular-customer flag from the
                    // client-sent seat record, not from the database. Each blocked case writes one
                    // system log entry and sets FAIL_InputNoCorrect. The Normal case falls through
                    // to the resume step.
                    switch (memberLoginCheck)
                    {
                        case MemberLoginCheckType.MinorLoginLimit:
                            ResultSystemLog minorResult = systemLogService.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.MINOR_LIMIT, "미성년자 출입제한 시간으로 로그인 차단", pcUseInfo.MemNo, pcUseInfo.MemName, pcUseInfo.GradeNo, pcUseInfo.VisitKey, pcUseInfo.TicketKey, null, adminName);                            
                            resultLogData.Add(minorResult);
                            resultData.Result = (int)PcUseProcResult.FAIL_InputNoCorrect;
                            resultData.Message = "미성년자 출입제한 시간입니다.\n" + "카운터에 문의해주세요.";
                            break;
                        case MemberLoginCheckType.NomalLoginLimit:
                            ResultSystemLog normalResult = systemLogService.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.MINOR_LIMIT, "일반회원 출입제한 시간으로 로그인 차단", pcUseInfo.MemNo, pcUseInfo.MemName, pcUseInfo.GradeNo, pcUseInfo.VisitKey, pcUseInfo.TicketKey, null, adminName);                            
                            resultLogData.Add(normalResult);
                            resultData.Result = (int)PcUseProcResult.FAIL_InputNoCorrect;
                            resultData.Message = "단골손님 외에 로그인이 제한된 시간입니다.\n" + "카운터에 문의해주세요.";
                            break;
                        case MemberLoginCheckType.Normal:
                            break;
                    }

                    // A blocked login returns both the response and the log entry just created, so
                    // the caller can forward the log.
                    if (memberLoginCheck != MemberLoginCheckType.Normal)
                    {
                        result.AddProperty("ResponseData", resultData);
                        result.AddProperty("SystemLog", resultLogData);
                        return result;
                    }
                }

                PcUseInfoService pcUseInfoService = new PcUseInfoService();
                // PauseEnd gets the client-sent seat record and paid-game list, the whole-second
                // registration time and the counter admin name; its returned log list replaces the
                // local one.
                resultLogData = pcUseInfoService.PauseEnd(shopNo, pcNo, pcUseInfo, paidGameUseList, regTime, adminName);
                // The seat record is read back after PauseEnd, so the response carries the stored
                // state rather than the record the client sent.
                PcInfoDetail newPcUseInfo = pcUseInfoService.GetPcUseInfo(shopNo, pcNo);
                DateTime useEndTime;
                DayUseTime dayUseTime;
                // Remaining time is recalculated on the fresh record at the current time;
                // useEndTime and dayUseTime are not used further in this method.
                pcUseInfoService.GetPcUseInfoRemainTime(shopNo, pcNo, newPcUseInfo, paidGameUseList, DateTime.Now, out useEndTime, out dayUseTime);

                // A single notification is built for this seat, carrying the ExtendUsage
                // presentation type as its message text.
                List<ResultNotify> resultNotifyList = new List<ResultNotify>();
                ResultNotify resultNotify = new ResultNotify();
                resultNotify.PcNo = pcNo;
                resultNotify.PositionType = 0;
                resultNotify.NotiType = 1;      // 1:  서버  env
                resultNotify.NotiMsg = ((int)PresentationType.ExtendUsage).ToString();
                resultNotifyList.Add(resultNotify);

                // On success the response, the fresh seat record, the logs from PauseEnd and the
                // notification list are all returned together.
                resultData.Result = (int)PcUseProcResult.Success;
                resultData.Message = "성공";
                result.AddProperty("ResponseData", resultData);
                result.AddProperty("PcUseInfo", newPcUseInfo);
                result.AddProperty("SystemLog", resultLogData);
                result.AddProperty("NotifyList", resultNotifyList);
            }
            catch
            {
                // Any exception inside the try block, including one from PauseEnd or the
                // remaining-time calculation, is reported only as FAIL_Exception; there is no log
                // entry or notification.
                resultData.Result = (int)PcUseProcResult.FAIL_Exception;
                resultData.Message = "실패";
                result.AddProperty("ResponseData", resultData);
            }

            return result;
        }
        #endregion

        #region ClientMoveRequestInfo
        /// <summary>
        /// Reports a pending seat-move request for an in-use seat, read from the client-sent
        /// record. MoveRequestMsg is stored as "type,reason" and split on its first comma. When
        /// MoveRequest is 0, or the message has no comma, type 1 with an empty reason is returned.
        /// Nothing is written here.
        /// </summary>
        public ResultParameter ClientMoveRequestInfo(int shopNo, ReceiveClientMoveRequestInfo receiveData)
        {
            ResultParameter result = new ResultParameter();
            ResultClientMoveRequest resultData = new ResultClientMoveRequest();
            CommonService commonService = new CommonService();
            int pcNo = receiveData.PcNo;
            PcInfoDetail pcUseInfo = receiveData.PcUseInfo;

            if (pcNo <= 0)
            {
                resultData.Result = (int)PcUseProcResult.FAIL_DbError;
                result.AddProperty("ResponseData", resultData);
                return result;
            }

            // 좌석 상태 체크
            PcInfoState pcInfo = commonService.GetPcInfoState(shopNo, pcNo);
            // Unlike ClientMoveRequest, this check also sets a message for a seat that is unused
            // or in trouble.
            if (pcInfo.UseState == PcUseState.PCNONE || pcInfo.Trouble)
            {
                resultData.Result = (int)PcUseProcResult.FAIL_NotUsingPc;
                resultData.Message = "사용이 종료된 좌석입니다.";
                result.AddProperty("ResponseData", resultData);
                return result;
            }
            try
            {
                // A move can only be discussed for a seat in the using state; a paused seat, for
                // example, gets FAIL_InProcessing.
                if (pcInfo.UseState != PcUseState.PCUSING)
                {
                    resultData.Result = (int)PcUseProcResult.FAIL_InProcessing;
                    resultData.Message = "자리이동이 불가능한 좌석입니다.";
                    result.AddProperty("ResponseData", resultData);
                    return result;
                }
                // 선불 사용종료대기 대기
                if (pcUseInfo.PaymentEndWaitStart == 1)
                {
                    resultData.Result = (int)PcUseProcResult.FAIL_InProcessing;
                    resultData.Message = "선불 사용종료 대기 좌석입니다.";
                    result.AddProperty("ResponseData", resultData);
                    return result;
                }

                // With no pending request the defaults are returned: type 1 and an empty reason.
                if (pcUseInfo.MoveRequest == 0)
                {
                    resultData.MoveSeatType = 1;
                    resultData.Reason = "";
                }
                else
                {
                    // Splits on the first comma only, so a message of "2,near window, please"
                    // gives type 2 and reason "near window, please".
                    int index = pcUseInfo.MoveRequestMsg.IndexOf(',');
                    int moveSeatType = 1;
                    string reason = "";
                    if (index >= 0)
                    {
                        // int.Parse throws on a non-numeric prefix such as "x,reason"; the catch
                        // turns this into FAIL_Exception. A message with no comma keeps type 1 and
                        // an empty reason even though MoveRequest is set.
                        moveSeatType = int.Parse(pcUseInfo.MoveRequestMsg.Substring(0, index));
                        reason = pcUseInfo.MoveRequestMsg.Substring(index + 1);
                    }

                    resultData.MoveSeatType = moveSeatType;
                    resultData.Reason = reason;
                }

                resultData.Result = (int)PcUseProcResult.Success;
                resultData.Message = "성공";
                result.AddProperty("ResponseData", resultData);
            }
            catch
            {
                resultData.Result = (int)PcUseProcResult.FAIL_Exception;
                resultData.Message = "실패";
                result.AddProperty("ResponseData", resultData);
            }

            return result;
        }
        #endregion

        #region ClientMoveRequest
        /// <summary>
        /// Records a seat-move request after the same seat checks, then applies the shop's client
        /// settings. Moves can be switched off entirely, or blocked while an order for this visit
        /// is waiting. A move type and reason can also be required. The flag and message are
        /// written to the database, and the stored record is read back for the response.
        /// </summary>
        public ResultParameter ClientMoveRequest(int shopNo, ReceiveClientMoveRequest receiveData)
        {
            ResultParameter result = new ResultParameter();
            ResultClient resultData = new ResultClient();
            CommonService commonService = new CommonService();
            int pcNo = receiveData.PcNo;
            int moveSeatType = receiveData.MoveSeatType;
            // Trim runs before the try block, so a null reason throws out of the method rather
            // than being caught.
            string reason = receiveData.Reason.Trim();
            PcInfoDetail pcUseInfo = receiveData.PcUseInfo;

            if (pcNo <= 0)
            {
                resultData.Result = (int)PcUseProcResult.FAIL_DbError;
                result.AddProperty("ResponseData", resultData);
                return result;
            }

            // 좌석 상태 체크
            PcInfoState pcInfo = commonService.GetPcInfoState(shopNo, pcNo);
            if (pcInfo.UseState == PcUseState.PCNONE || pcInfo.Trouble)
            {
                resultData.Result = (int)PcUseProcResult.FAIL_NotUsingPc;
                result.AddProperty("ResponseData", resultData);
                return result;
            }
            try
            {
                if (pcInfo.UseState != PcUseState.PCUSING)
                {
                    resultData.Result = (int)PcUseProcResult.FAIL_InProcessing;
                    result.AddProperty("ResponseData", resultData);
                    return result;
                }
                // 선불 사용종료대기 대기
                if (pcUseInfo.PaymentEndWaitStart == 1)
                {
                    resultData.Result = (int)PcUseProcResult.FAIL_InProcessing;
                    result.AddProperty("ResponseData", resultData);
                    return result;
                }

                ClientConfig clientConfig = commonService.GetConfigClient(shopNo);
                // A SeatChange setting of 0 blocks every move request for the shop.
                if (clientConfig.SeatChange == 0)
                {
                    resultData.Result = (int)PcUseProcResult.FAIL_InProcessing;
                    resultData.Message = "자리이동이 불가능 합니다.";
                    result.AddProperty("ResponseData", resultData);
                    return result;
                }
                // When this setting is 1, any goods sale still waiting for this seat and visit key
                // blocks the move until it is handed over.
                if (clientConfig.GoodsOrderNotSeatChange == 1)
                {
                    if (commonService.GetGoodsSaleWaitingCount(shopNo, pcNo, pcUseInfo.VisitKey) > 0)
                    {
                        resultData.Result = (int)PcUseProcResult.FAIL_InProcessing;
                        resultData.Message = "주문하신 상품을 받으신 후\n자리이동이 가능합니다.";
                        result.AddProperty("ResponseData", resultData);
                        return result;
                    }
                }
                if (clientConfig.SeatChangeReason == 1) // 1이면 체크
                {
                    // With reasons required, type 1 (the default reported by
                    // ClientMoveRequestInfo) or lower is refused. Types 2 and 4 also need
                    // non-empty text after trimming. Other types pass with an empty reason; for
                    // example, type 3 with no text is stored as "3,".
                    if (moveSeatType <= 1)
                    {
                        resultData.Result = (int)PcUseProcResult.FAIL_InProcessing;
                        resultData.Message = "자리이동 사유를 입력해주세요.";
                        result.AddProperty("ResponseData", resultData);
                        return result;
                    }
                    else if (moveSeatType == 2 || moveSeatType == 4)
                    {
                        if (reason.Length == 0)
                        {
                            resultData.Result = (int)PcUseProcResult.FAIL_InProcessing;
                            resultData.Message = "자리이동 사유를 입력해주세요.";
                            result.AddProperty("ResponseData", resultData);
                            return result;
                        }
                    }
                    // The message is only rebuilt when reasons are required; otherwise the
                    // MoveRequestMsg already on the client-sent record is written as it stands.
                    pcUseInfo.MoveRequestMsg = (moveSeatType).ToString() + "," + reason;
                }
                // The flag is set even when the same seat already has a request pending, so a
                // repeat call overwrites the stored message.
                pcUseInfo.MoveRequest = 1;

                PcUseInfoService pcUseInfoService = new PcUseInfoService();
                // MoveRequest is written first and MoveRequestMsg second, as two separate updates
                // keyed by shop, seat, visit key and member number.
                pcUseInfoService.UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "MoveRequest", pcUseInfo.MoveRequest.ToString());
                pcUseInfoService.UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "MoveRequestMsg", pcUseInfo.MoveRequestMsg);
                // The record and the paid-game list are read from the database here, because this
                // request does not carry a paid-game list from the client.
                PcInfoDetail newPcUseInfo = pcUseInfoService.GetPcUseInfo(shopNo, pcNo);
                List<PaidGameUseInfo> paidGameUseList = pcUseInfoService.GetPaidGameUseList(shopNo, pcNo);

                DateTime useEndTime;
                DayUseTime dayUseTime;
                // Remaining time is recalculated at the current time on the freshly read record
                // before it is returned.
                pcUseInfoService.GetPcUseInfoRemainTime(shopNo, pcNo, newPcUseInfo, paidGameUseList, DateTime.Now, out useEndTime, out dayUseTime);

                resultData.Result = (int)PcUseProcResult.Success;
                resultData.Message = "성공";
                result.AddProperty("ResponseData", resultData);
                result.AddProperty("PcUseInfo", newPcUseInfo);
            }
            catch
            {
                resultData.Result = (int)PcUseProcResult.FAIL_Exception;
                resultData.Message = "실패";
                result.AddProperty("ResponseData", resultData);
            }

            return result;
        }
        #endregion

        #region ClientMoveRequestCancel
        /// <summary>
        /// Withdraws a pending seat-move request. It uses the same request type as
        /// ClientMoveRequestInfo and the same seat checks. A request is cleared by writing
        /// MoveRequest 0 and an empty MoveRequestMsg. A seat with no pending request still gets
        /// Success and its current stored record.
        /// </summary>
        public ResultParameter ClientMoveRequestCancel(int shopNo, ReceiveClientMoveRequestInfo receiveData)
        {
            ResultParameter result = new ResultParameter();
            ResultClient resultData = new ResultClient();
            CommonService commonService = new CommonService();
            int pcNo = receiveData.PcNo;
            PcInfoDetail pcUseInfo = receiveData.PcUseInfo;

            if (pcNo <= 0)
            {
                resultData.Result = (int)PcUseProcResult.FAIL_DbError;
                result.AddProperty("ResponseData", resultData);
                return result;
            }

            // 좌석 상태 체크
            PcInfoState pcInfo = commonService.GetPcInfoState(shopNo, pcNo);
            if (pcInfo.UseState == PcUseState.PCNONE || pcInfo.Trouble)
            {
                resultData.Result = (int)PcUseProcResult.FAIL_NotUsingPc;
                resultData.Message = "사용이 종료된 좌석입니다.";
                result.AddProperty("ResponseData", resultData);
                return result;
            }
            try
            {
                if (pcInfo.UseState != PcUseState.PCUSING)
                {
                    resultData.Result = (int)PcUseProcResult.FAIL_InProcessing;
                    resultData.Message = "자리이동이 불가능한 좌석입니다.";
                    result.AddProperty("ResponseData", resultData);
                    return result;
                }
                // 선불 사용종료대기 대기
                if (pcUseInfo.PaymentEndWaitStart == 1)
                {
                    resultData.Result = (int)PcUseProcResult.FAIL_InProcessing;
                    resultData.Message = "선불 사용종료 대기 좌석입니다.";
                    result.AddProperty("ResponseData", resultData);
                    return result;
                }

                PcUseInfoService pcUseInfoService = new PcUseInfoService();
                // 자리요청 취소
                if (pcUseInfo.MoveRequest == 1)
                {
                    pcUseInfo.MoveRequest = 0;
                    pcUseInfo.MoveRequestMsg = "";
                    // Both fields are reset together, so ClientMoveRequestInfo then reports the
                    // defaults of type 1 and an empty reason.
                    pcUseInfoService.UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "MoveRequest", pcUseInfo.MoveRequest.ToString());
                    pcUseInfoService.UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "MoveRequestMsg", pcUseInfo.MoveRequestMsg);
                }
                PcInfoDetail newPcUseInfo = pcUseInfoService.GetPcUseInfo(shopNo, pcNo);
                List<PaidGameUseInfo> paidGameUseList = pcUseInfoService.GetPaidGameUseList(shopNo, pcNo);

                DateTime useEndTime;
                DayUseTime dayUseTime;
                // Remaining time is recalculated on the freshly read record, as in the other
                // update paths, before the response is built.
                pcUseInfoService.GetPcUseInfoRemainTime(shopNo, pcNo, newPcUseInfo, paidGameUseList, DateTime.Now, out useEndTime, out dayUseTime);
                pcUseInfoService = null;

                resultData.Result = (int)PcUseProcResult.Success;
                resultData.Message = "성공";
                result.AddProperty("ResponseData", resultData);
                result.AddProperty("PcUseInfo", newPcUseInfo);
            }
            catch
            {
                resultData.Result = (int)PcUseProcResult.FAIL_Exception;
                resultData.Message = "실패";
                result.AddProperty("ResponseData", resultData);
            }

            return result;
        }
        #endregion

        #region ClientAvailableScreenLockTime
        /// <summary>
        /// Reports how much time a member seat has for a screen lock. Remaining time is calculated
        /// from the client-sent record and paid-game list at the whole-second request time. The
        /// method then returns that record's RemainTime. Nothing is written to the database.
        /// </summary>
        public ResultParameter ClientAvailableScreenLockTime(int shopNo, ReceiveClient receiveData)
        {
            ResultParameter result = new ResultParameter();
            ResultClientAvailableScreenLockTime resultData = new ResultClientAvailableScreenLockTime();
            CommonService commonService = new CommonService();

            int pcNo = receiveData.PcNo;
            PcInfoDetail pcUseInfo = receiveData.PcUseInfo;
            List<PaidGameUseInfo> paidGameUseList = receiveData.PaidGameUseList;
            // The current time is truncated to whole seconds, as in ClientPauseEnd, and used as
            // the reference time for the calculation.
            DateTime regTime = DateTime.Parse(string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));

            if (pcNo <= 0)
            {
                resultData.Result = (int)PcUseProcResult.FAIL_DbError;
                result.AddProperty("ResponseData", resultData);
                return result;
            }

            // 좌석 상태 체크
            PcInfoState pcInfo = commonService.GetPcInfoState(shopNo, pcNo);
            if (pcInfo.UseState == PcUseState.PCNONE || pcInfo.Trouble)
            {
                resultData.Result = (int)PcUseProcResult.FAIL_NotUsingPc;
                result.AddProperty("ResponseData", resultData);
                return result;
            }

            // A member number of zero is refused before the try block, with no message set.
            if (pcUseInfo.MemNo == 0)
            {
                resultData.Result = (int)PcUseProcResult.FAIL_InProcessing;
                result.AddProperty("ResponseData", resultData);
                return result;
            }

            try
            {
                // Screen lock is only offered for a seat in the using state.
                if (pcInfo.UseState != PcUseState.PCUSING)
                {
                    resultData.Result = (int)PcUseProcResult.FAIL_InProcessing;
                    resultData.Message = "화면잠금이 불가능한 좌석입니다.";
                    result.AddProperty("ResponseData", resultData);
                    return result;
                }
                // 선불 사용종료대기 대기
                if (pcUseInfo.PaymentEndWaitStart == 1)
                {
                    resultData.Result = (int)PcUseProcResult.FAIL_InProcessing;
                    resultData.Message = "선불 사용종료 대기 좌석입니다.";
                    result.AddProperty("ResponseData", resultData);
                    return result;
                }

                PcUseInfoService pcUseInfoService = new PcUseInfoService();
                DateTime useEndTime;
                DayUseTime dayUseTime;
                // The calculation runs on the same client-sent pcUseInfo object whose RemainTime
                // is returned below, not on a record read back from the database.
                pcUseInfoService.GetPcUseInfoRemainTime(shopNo, pcNo, pcUseInfo, paidGameUseList, regTime, out useEndTime, out dayUseTime);

                resultData.Result = (int)PcUseProcResult.Success;
                resultData.Message = "성공";
                // The value is copied from RemainTime as it stands after the call above; this
                // method does not convert or check it.
                resultData.AvailableScreenLockTime = pcUseInfo.RemainTime;                
                result.AddProperty("ResponseData", resultData);
            }
            catch
            {
                resultData.Result = (int)PcUseProcResult.FAIL_Exception;
                resultData.Message = "실패";
                result.AddProperty("ResponseData", resultData);
            }

            return result;
        }
        #endregion

        #region ClientScreenLockTime
        /// <summary>
        /// Starts a screen lock for a member seat in the using state. The lock flag, start time and
        /// duration are stored, the record is read back, and one log entry marks the reserved end
        /// of use. One notification tells the client to show the lock start. A seat that is already
        /// locked is refused, so a lock cannot be restarted or extended this way.
        /// </summary>
        public ResultParameter ClientScreenLockTime(int shopNo, ReceiveClientScreenLockTime receiveData)
        {
            ResultParameter result = new ResultParameter();
            ResultClient resultData = new ResultClient();
            CommonService commonService = new CommonService();

            int pcNo = receiveData.PcNo;
            // The lock duration is used as minutes in the log text below and is stored without any
            // range check; zero or a negative value is accepted.
            int screenLockTime = receiveData.ScreenLockTime;
            PcInfoDetail pcUseInfo = receiveData.PcUseInfo;

            if (pcNo <= 0)
            {
                resultData.Result = (int)PcUseProcResult.FAIL_DbError;
                result.AddProperty("ResponseData", resultData);
                return result;
            }

            // 좌석 상태 체크
            PcInfoState pcInfo = commonService.GetPcInfoState(shopNo, pcNo);
            if (pcInfo.UseState == PcUseState.PCNONE || pcInfo.Trouble)
            {
                resultData.Result = (int)PcUseProcResult.FAIL_NotUsingPc;
                resultData.Message = "사용이 종료된 좌석입니다.";
                result.AddProperty("ResponseData", resultData);
                return result;
            }

            // A member number of zero is refused before the try block, as in
            // ClientAvailableScreenLockTime.
            if (pcUseInfo.MemNo == 0)
            {
                resultData.Result = (int)PcUseProcResult.FAIL_InProcessing;
                result.AddProperty("ResponseData", resultData);
                return result;
            }

            try
            {
                if (pcInfo.UseState != PcUseState.PCUSING)
                {
                    resultData.Result = (int)PcUseProcResult.FAIL_InProcessing;
                    resultData.Message = "화면잠금이 불가능한 좌석입니다.";
                    result.AddProperty("ResponseData", resultData);
                    return result;
                }
                // 선불 사용종료대기 대기
                if (pcUseInfo.PaymentEndWaitStart == 1)
                {
                    resultData.Result = (int)PcUseProcResult.FAIL_InProcessing;
                    resultData.Message = "선불 사용종료 대기 좌석입니다.";
                    result.AddProperty("ResponseData", resultData);
                    return result;
                }
                // 이미 화면잠금 사용중
                if (pcUseInfo.ScreenLockUseFlag == 1)
                {
                    resultData.Result = (int)PcUseProcResult.FAIL_InProcessing;
                    resultData.Message = "이미 화면잠금 좌석입니다.";
                    result.AddProperty("ResponseData", resultData);
                    return result;
                }

                pcUseInfo.ScreenLockUseFlag = 1;
                // The start time is stored as a "yyyy-MM-dd HH:mm:ss" string.
                pcUseInfo.ScreenLockStartTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                pcUseInfo.ScreenLockTime = screenLockTime;

                PcUseInfoService pcUseInfoService = new PcUseInfoService();
                // The three lock fields are written as separate updates. An exception partway
                // through leaves the earlier fields written and is then reported as
                // FAIL_Exception.
                pcUseInfoService.UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "ScreenLockUseFlag", pcUseInfo.ScreenLockUseFlag.ToString());
                pcUseInfoService.UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "ScreenLockStartTime", pcUseInfo.ScreenLockStartTime);
                pcUseInfoService.UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "ScreenLockTime", pcUseInfo.ScreenLockTime.ToString());
                PcInfoDetail newPcUseInfo = pcUseInfoService.GetPcUseInfo(shopNo, pcNo);
                List<PaidGameUseInfo> paidGameUseList = pcUseInfoService.GetPaidGameUseList(shopNo, pcNo);

                DateTime useEndTime;
                DayUseTime dayUseTime;
                // Remaining time is recalculated on the record read back after the three writes,
                // at the current time.
                pcUseInfoService.GetPcUseInfoRemainTime(shopNo, pcNo, newPcUseInfo, paidGameUseList, DateTime.Now, out useEndTime, out dayUseTime);
                string adminName = commonService.GetMainCounterAccessAdmin(shopNo);

                // The log text holds the duration from HelperCommon.SimpleTime and the reserved
                // end time, which is now plus the lock minutes truncated to the minute. For
                // example, 30 minutes requested at 14:10:45 gives 14:40.
                string logText = string.Format("[{0}] 인 후 [{1}]에 사용종료 예약되었습니다.", HelperCommon.SimpleTime(pcUseInfo.ScreenLockTime, false), DateTime.Parse(string.Format("{0:yyyy-MM-dd HH:mm}", DateTime.Now.AddMinutes(pcUseInfo.ScreenLockTime))));
                SystemLogService cmd = new SystemLogService();
                // This entry is logged under the reserved end-of-use wait category with the
                // counter admin name; it is the only system log entry this method writes.
                ResultSystemLog resultSystemLog = cmd.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.USAGE_END_WAIT_RESERVE, logText,
                                                                                    pcUseInfo.MemNo, pcUseInfo.MemName, pcUseInfo.GradeNo, pcUseInfo.VisitKey,
                                                                                    pcUseInfo.TicketKey, null, adminName);

                List<ResultNotify> resultNotify = new List<ResultNotify>();
                // NotiType 1 follows the same server-side convention as the ClientPauseEnd
                // notification, and the message carries the ScreenLockStart presentation type.
                resultNotify.Add(new ResultNotify
                {
                    PcNo = pcNo,
                    PositionType = 0,
                    NotiType = 1,      // 1:  서버  env
                    NotiMsg = ((int)PresentationType.ScreenLockStart).ToString()
                });

                resultData.Result = (int)PcUseProcResult.Success;
                resultData.Message = "성공";
                result.AddProperty("ResponseData", resultData);
                result.AddProperty("PcUseInfo", newPcUseInfo);
                // The single log entry is passed to AddListProperty instead of being wrapped in a
                // list here, unlike the log list in ClientPauseEnd.
                result.AddListProperty("SystemLog", resultSystemLog);
                result.AddProperty("NotifyList", resultNotify);
            }
            catch
            {
                resultData.Result = (int)PcUseProcResult.FAIL_Exception;
                resultData.Message = "실패";
                result.AddProperty("ResponseData", resultData);
            }

            return result;
        }
        #endregion
        #region ClientUnlockScreen
        /// <summary>
        /// Ends a screen lock after checking the member's ID and password in the same way as
        /// ClientPauseEnd. The lock fields are reset in the database and the stored record is
        /// returned. Credentials are checked before the lock flag, so wrong credentials on an
        /// unlocked seat report a mismatch rather than "not locked".
        /// </summary>
        public ResultParameter ClientUnlockScreen(int shopNo, ReceiveClientUnlockScreen receiveData)
        {
            ResultParameter result = new ResultParameter();
            ResultClient resultData = new ResultClient();
            CommonService commonService = new CommonService();

            int pcNo = receiveData.PcNo;
            string id = receiveData.Id.Trim();
            string password = receiveData.Password.Trim();
            PcInfoDetail pcUseInfo = receiveData.PcUseInfo;
            // The ID is upper-cased before encryption, so the password check ignores the case of
            // the ID; this runs before the try block.
            string encMemberId = HelperCommon.GetEncMemberID(id.ToUpper(), true);

            if (pcNo <= 0)
            {
                resultData.Result = (int)PcUseProcResult.FAIL_DbError;
                result.AddProperty("ResponseData", resultData);
                return result;
            }

            // 좌석 상태 체크
            PcInfoState pcInfo = commonService.GetPcInfoState(shopNo, pcNo);
            if (pcInfo.UseState == PcUseState.PCNONE || pcInfo.Trouble)
            {
                resultData.Result = (int)PcUseProcResult.FAIL_NotUsingPc;
                result.AddProperty("ResponseData", resultData);
                return result;
            }

            // A member number of zero is refused before the try block, the same guard used by the
            // other screen-lock methods.
            if (pcUseInfo.MemNo == 0)
            {
                resultData.Result = (int)PcUseProcResult.FAIL_InProcessing;
                result.AddProperty("ResponseData", resultData);
                return result;
            }

            try
            {
                // A seat that is no longer in the using state is refused without a message.
                if (pcInfo.UseState != PcUseState.PCUSING)
                {
                    resultData.Result = (int)PcUseProcResult.FAIL_InProcessing;
                    result.AddProperty("ResponseData", resultData);
                    return result;
                }

                // 카카오로그인 할때와 general로 하는것과 ID로 체크하는 부분이 같음
                if (pcUseInfo.MemID.ToUpper() != id.ToUpper())
                {
                    // 저장한 값이 달라요
                    resultData.Result = (int)PcUseProcResult.FAIL_InProcessing;
                    resultData.Message = "입력하신 정보가 맞지 않습니다.";
                    result.AddProperty("ResponseData", resultData);
                    return result;
                }					
                
                // 회원 아이디를 이용한 체크
                if (commonService.GetMemberCheck(shopNo, encMemberId, password) == 0)
                {
                    resultData.Result = (int)PcUseProcResult.FAIL_InProcessing;
                    resultData.Message = "입력하신 정보가 맞지 않습니다.";
                    result.AddProperty("ResponseData", resultData);
                    return result;
                }

                // Unlocking a seat whose flag is 0 is refused, so a repeated unlock call fails
                // instead of rewriting the fields.
                if (pcUseInfo.ScreenLockUseFlag == 0)
                {
                    resultData.Result = (int)PcUseProcResult.FAIL_InProcessing;
                    resultData.Message = "화면잠금 좌석이 아닙니다.";
                    result.AddProperty("ResponseData", resultData);
                    return result;
                }

                // Resetting the lock sets the flag to 0 and the duration to 0, and moves the start
                // time back to the session's StartTime instead of clearing it.
                pcUseInfo.ScreenLockUseFlag = 0;
                pcUseInfo.ScreenLockStartTime = pcUseInfo.StartTime;
                pcUseInfo.ScreenLockTime = 0;

                PcUseInfoService pcUseInfoService = new PcUseInfoService();
                // These writes mirror the three written by ClientScreenLockTime, in the same
                // order: flag, start time, duration.
                pcUseInfoService.UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "ScreenLockUseFlag", pcUseInfo.ScreenLockUseFlag.ToString());
                pcUseInfoService.UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "ScreenLockStartTime", pcUseInfo.ScreenLockStartTime);
                pcUseInfoService.UpdateDB_PcUseInfo(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.MemNo, "ScreenLockTime", pcUseInfo.ScreenLockTime.ToString());

                PcInfoDetail newPcUseInfo = pcUseInfoService.GetPcUseInfo(shopNo, pcNo);
                List<PaidGameUseInfo> paidGameUseList = pcUseInfoService.GetPaidGameUseList(shopNo, pcNo);

                DateTime useEndTime;
                DayUseTime dayUseTime;
                // Remaining time is recalculated on the freshly read record so the response
                // reflects the seat after the unlock.
                pcUseInfoService.GetPcUseInfoRemainTime(shopNo, pcNo, newPcUseInfo, paidGameUseList, DateTime.Now, out useEndTime, out dayUseTime);

                resultData.Result = (int)PcUseProcResult.Success;
                resultData.Message = "성공";
                result.AddProperty("ResponseData", resultData);
                result.AddProperty("PcUseInfo", newPcUseInfo);
            }
            catch
            {
                resultData.Result = (int)PcUseProcResult.FAIL_Exception;
                resultData.Message = "실패";
                result.AddProperty("ResponseData", resultData);
            }

            return result;
        }
        #endregion
    }
}
