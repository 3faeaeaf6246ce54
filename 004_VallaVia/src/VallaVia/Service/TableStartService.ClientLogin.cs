/*
 * Handles a login request from a seat client and returns a ResultParameter bag of named entries,
 * with "ResponseData" always set and the other entries depending on the path taken. It first
 * rejects seats that are busy, under inspection or out of range, then applies the integration
 * gate. After that it branches on login type: online members only have their credentials verified,
 * a guest is given a new card number, and store-card or member logins go through SeatChange. When
 * SeatChange reports no seat move, a PcInfoDetail record is built, backed by a usage ticket unless
 * the member is grade 2, and saved with InsertDB_PcUseInfo. The rest of the path collects system
 * log entries, goods order ids and counter or seat notifications for the caller to deliver.
 */
using System;
using System.Collections.Generic;
using VallaVia.Core.SQL;
using VallaVia.Model;

using Dapper;
using MySql.Data.MySqlClient;


namespace VallaVia.Service
{
    public partial class TableStartService
    {
        #region [ClientLogin]
        /// <summary>
        /// 좌석에서 로그인
        /// </summary>
        public ResultParameter ClientLogin(int shopNo, ReceiveClientLogin receiveData)
        {
            // The ResultParameter is the only return value, and every early exit adds at least
            // "ResponseData" to it before returning.
            ResultParameter resultParameter = new ResultParameter();
            ResultClientLogin resultData = new ResultClientLogin();
            PcInfoDetail pcUseInfo = new PcInfoDetail();
            // Filled by SetSystemLog calls along the way and returned under "SystemLog";
            // SeatChange replaces this list through its out parameter.
            List<ResultSystemLog> systemLogList = new List<ResultSystemLog>();
            List<ResultNotify> notifyList = new List<ResultNotify>();

            var commonService = new CommonService();
            var systemLogService = new SystemLogService();

            var pcUseInfoService = new PcUseInfoService();

            int pcNo = receiveData.PcNo;                        //좌석번호
            int loginType = receiveData.LoginType;              //로그인타입(1:회원번호, 2:QR코드, 3:회원바코드, 4:매장카드, 5:온라인회원, 6:네이버QR)
            // These Trim calls run before the try block, so an exception raised here reaches the
            // caller directly instead of becoming result 800.
            string id = receiveData.Id.Trim();                  //온라인회원 아이디
            string password = receiveData.Password.Trim();      //온라인회원 비밀번호
            string guestNumber = receiveData.GuestNumber.Trim();//매장카드 번호
            int isIgnoreIntegration = receiveData.IsIgnoreIntegration;      //PracaPlay 통합회원으로 로그인

            // LoginType is echoed back on every response, including the early rejections below.
            resultData.LoginType = loginType;

            // The uppercased id is passed through HelperCommon.GetEncMemberID, and the resulting
            // memID is what every member lookup and the type 5 query use.
            string memID = HelperCommon.GetEncMemberID(id.ToUpper(), true);
            // Formatting to whole seconds and parsing back drops the fractional part, so
            // 12:34:56.789 becomes 12:34:56.000. This trimmed value is what the remaining-time
            // calculations for a seat move receive.
            DateTime systemTime = DateTime.Parse(String.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));
            // Looked up once and passed to every SetSystemLog and ticket call in this method.
            string mainCounterAdmin = commonService.GetMainCounterAccessAdmin(shopNo);

            // These stay at their defaults unless a branch below assigns them, so isTicketOnSale
            // is still 1 when the sale lookups fail or are skipped.
            int memberNo = 0;
            int grade = 0;
            int duplicateLogin = 0;
            bool isChange = false;
            int isTicketOnSale = 1;
            bool isNewMember = false;

            bool isCommunication = true;

            // The query parameters are only used by the SelectMoveMember lookup in the online
            // member branch.
            DbConnection db = new DbConnection();
            QueryManager queryManager = new QueryManager();
            string query;
            DynamicParameters param = new DynamicParameters();
            param.Add("ShopNo", shopNo);
            param.Add("PcNo", pcNo);
            param.Add("MemID", memID);
            param.Add("MemPassword", password);
            param.Add("GuestGradeNo", 1);

            // The seat must be in the PCEND state before anything else is checked; any other state
            // ends the call with result 52.
            PcInfoState pcInfo = commonService.GetPcInfoState(shopNo, pcNo);

            if (pcInfo.UseState != PcUseState.PCEND)
            {
                resultData.Result = 52;
                resultData.Message = "이미 사용중인 좌석입니다.";
                resultParameter.AddProperty<ResultClientLogin>("ResponseData", resultData);
                return resultParameter;
            }

            // A seat flagged as Trouble is refused with result 32 before any credentials are
            // checked.
            if (pcInfo.Trouble == true)
            {
                resultData.Result = 32;
                resultData.Message = "점검중인 좌석입니다.";
                resultParameter.AddProperty<ResultClientLogin>("ResponseData", resultData);
                return resultParameter;
            }

            // The client, counter and payment settings are all read per shop, and later steps use
            // them for the seat count, the seat-change message, the blink effects and the
            // integration gate.
            ClientConfig confingClient = commonService.GetConfigClient(shopNo); //전역 설정값 가져오기
            CounterConfig confingCounter = commonService.GetConfigCounter(shopNo); //전역 설정값 가져오기
            VallaVia.Model.PaymentConfig confingPayment = commonService.GetConfigPayment(shopNo);

            // Valid seat numbers run from 1 to PcCount, so with PcCount 40 both 0 and 41 return
            // 797.
            if (pcNo <= 0 || pcNo > confingClient.PcCount)
            {
                resultData.Result = 797;
                resultData.Message = "잘못된 데이터 입니다.";
                resultParameter.AddProperty<ResultClientLogin>("ResponseData", resultData);
                return resultParameter;
            }

            // The gate applies only when both id and password are non-empty and the shop has
            // IsJallaFenIntegrated set to 1. Otherwise the login continues on the local path.
            if (id != "" && password != "" && confingPayment.IsJallaFenIntegrated == 1) // 이 매장에 피카플레이 서비스를 제공하느냐
            {
                // For types 2, 3 and 6 the gate returns result 70 with no message and without
                // touching the local member tables.
                if (loginType == 2 || loginType == 3 || loginType == 6)
                {
                    if (!isCommunication)
                    {
                        resultData.Result = 71;
                        resultData.Message = "피카플레이 서비스 점검중";
                        resultParameter.AddProperty<ResultClientLogin>("ResponseData", resultData);
                        return resultParameter;
                    }
                    resultData.Result = 70;
                    resultParameter.AddProperty<ResultClientLogin>("ResponseData", resultData);
                    return resultParameter;
                }
                else if (loginType == 1) // 계정 로그인
                {
                    bool isIntegration;
                    // GetMemberCheck returns 0 when no account matches, and on a match it fills
                    // memberNo, grade, duplicateLogin and isIntegration.
                    int result = GetMemberCheck(shopNo, memID, password, out memberNo, out grade, out duplicateLogin, out isIntegration);

                    // A failed match returns result 51 with the longer hint message when the
                    // integration flag is 1, and 28 otherwise.
                    if (result == 0)
                    {
                        if (confingPayment.IsJallaFenIntegrated == 1)
                        {
                            resultData.Result = 51;
                            resultData.Message = "아이디 또는 비밀번호가 일치하지 않습니다.\r\n(피카플레이 회원은 로그인창 상단의 피카플레이 탭을 선택해주세요.)";
                        }
                        else
                        {
                            resultData.Result = 28;
                            resultData.Message = "아이디 또는 비밀번호가 일치하지 않습니다.";
                        }
                        resultParameter.AddProperty<ResultClientLogin>("ResponseData", resultData);
                        return resultParameter;
                    }

                    // An account that is neither integrated nor marked as a duplicate login is
                    // answered with 70, unless the request set IsIgnoreIntegration. When the
                    // request did set it, the login falls through to the local path.
                    if (isIntegration == false && duplicateLogin == 0 && isIgnoreIntegration == 0)
                    {
                        if (isCommunication)
                        {
                            resultData.Result = 70;
                            resultParameter.AddProperty<ResultClientLogin>("ResponseData", resultData);
                            return resultParameter;
                        }
                    }
                }
            }

            // Any exception thrown inside this block becomes result 800, and only ResponseData is
            // returned. Log and notification entries gathered so far are dropped, and database
            // writes already made are not undone here.
            try
            {
                // Online members (type 5) only have their credentials verified here. No seat
                // record is created and the method returns before SeatChange.
                if (loginType == 5) //온라인회원 MEMBER_OLMEMBER = 5
                {
                    if (id == "" || password == "")
                    {
                        resultData.Result = 28;
                        resultData.Message = "아이디 또는 비밀번호를 입력해주세요.";
                        resultParameter.AddProperty<ResultClientLogin>("ResponseData", resultData);
                        return resultParameter;
                    }

                    // If SelectMoveMember yields several rows, the last row's PcNo wins because
                    // the loop overwrites usingPcNo. If GetQuery returns null, the check is
                    // skipped and usingPcNo stays 0.
                    int usingPcNo = 0;
                    query = queryManager.GetQuery(TableStartSql.SelectMoveMember, null, null);
                    if (query != null)
                    {
                        foreach (dynamic row in db.Query<dynamic>(query, param))
                        {
                            usingPcNo = HelperCommon.NullVal(row.PcNo, 0);
                        }
                    }

                    // A PcNo above 0 means the member is already seated elsewhere, and result 59
                    // is returned.
                    if (usingPcNo > 0)
                    {
                        resultData.Result = 59;
                        resultData.Message = "이미 이용 중인 회원입니다.";
                        resultParameter.AddProperty<ResultClientLogin>("ResponseData", resultData);
                        return resultParameter;
                    }

                    Member member;
                    // GetMemberInfo returns a MemberLoginCheckType whose positive values carry a
                    // loaded member. Zero or negative values are answered with result 28.
                    if ((int)GetMemberInfo(shopNo, memID, password, out member, out isTicketOnSale) > 0)
                    {
                        resultData.MemberNumber = member.MemNo;
                        resultData.Name = member.MemName;
                        resultData.MemberGrade = member.MemGrade;
                        resultData.JallaFenMemberNumber = member.UnionMemNo;
                        resultData.IsTicketOnSale = isTicketOnSale;
                    }
                    else
                    {
                        resultData.Result = 28;
                        resultData.Message = "아이디 또는 비밀번호가 일치하지 않습니다.";
                        resultParameter.AddProperty<ResultClientLogin>("ResponseData", resultData);
                        return resultParameter;
                    }

                    // Success for an online member fills only the member fields of ResponseData.
                    resultData.Result = 0;
                    resultData.Message = "성공";
                    resultParameter.AddProperty<ResultClientLogin>("ResponseData", resultData);
                    return resultParameter;
                }

                // Type 7 is handled by taking the number from GetGuestInfoMax, registering it with
                // SetGuestInfo and returning that number as the guest identity, with no seat
                // record created.
                if (loginType == 7)
                {
                    int limitTime;
                    // When GetTimeLimit reports the shop's limit window is active, the login is
                    // blocked with result 57. The log entry is written before a guest number is
                    // picked, so it records member 0 and the name "손님(0)".
                    if (commonService.GetTimeLimit(shopNo, 2, out limitTime))
                    {
                        ResultSystemLog guestLog = systemLogService.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.GUEST_LIMIT, "비회원 출입제한 시간으로 로그인 차단", memberNo, "손님(" + memberNo.ToString() + ")", 1, mainCounterAdmin);
                        systemLogList.Add(guestLog);

                        resultData.Result = 57;
                        resultData.Message = "비회원 출입제한 시간입니다.\n카운터에 문의해주세요.";
                        resultParameter.AddProperty<ResultClientLogin>("ResponseData", resultData);
                        resultParameter.AddProperty<List<ResultSystemLog>>("SystemLog", systemLogList);
                        return resultParameter;
                    }

                    // A number of 0 or less means no card number is available, and result 17 is
                    // returned.
                    memberNo = commonService.GetGuestInfoMax(shopNo);
                    if (memberNo <= 0)
                    {
                        resultData.Result = 17;
                        resultData.Message = "사용 할 수 있는 매장카드가 없습니다.\n카운터에 문의해주세요.";
                        resultParameter.AddProperty<ResultClientLogin>("ResponseData", resultData);
                        return resultParameter;
                    }

                    // A return of 0 from SetGuestInfo is treated as a failed card issue and
                    // produces result 72, so the client can retry.
                    if (commonService.SetGuestInfo(shopNo, memberNo, 0, 1) == 0)
                    {
                        resultData.Result = 72;
                        resultData.Message = "매장카드 발급이 실패하였습니다.\n재시도 해주세요.";
                        resultParameter.AddProperty<ResultClientLogin>("ResponseData", resultData);
                        return resultParameter;
                    }

                    // A failure while looking up ticket sales is ignored, and isTicketOnSale keeps
                    // its default of 1.
                    try
                    {
                        isTicketOnSale = commonService.IsTicketOnSale(shopNo, 1);
                    }
                    catch { }

                    // The guest name is built as "손님(" plus the number plus ")", so number 12
                    // becomes "손님(12)" at grade 1.
                    resultData.MemberNumber = memberNo;
                    resultData.Name = "손님(" + memberNo.ToString() + ")";
                    resultData.MemberGrade = 1;
                    resultData.IsTicketOnSale = isTicketOnSale;
                    resultData.Result = 0;
                    resultData.Message = "성공";
                    resultParameter.AddProperty<ResultClientLogin>("ResponseData", resultData);
                    return resultParameter;
                }

                // These are filled by SeatChange in either branch below and decide whether this
                // call is a fresh login, a seat move or a refusal.
                SeatChangeCheckType seatState;
                int movePcNo;
                PcInfoDetail movePcInfo;

                // Store-card logins (type 4) use the typed card number as the member number at
                // grade 1.
                if (loginType == 4)
                {
                    memberNo = 0;
                    try
                    {
                        // Convert.ToInt32 throws on an empty string, on text such as "12a" and on
                        // values beyond the int range such as "99999999999"; the catch turns all
                        // of these into result 797.
                        memberNo = Convert.ToInt32(guestNumber);
                    }
                    catch
                    {
                        resultData.Result = 797;
                        resultData.Message = "번호 확인 후 다시 입력해주세요.";
                        resultParameter.AddProperty<ResultClientLogin>("ResponseData", resultData);
                        return resultParameter;
                    }

                    // Seats with MemberType 1 are limited by member grade, so a grade 1 card is
                    // refused when grade 1 may not use this seat.
                    if (pcInfo.MemberType == 1 && !commonService.IsPcAvailableForMemberGrade(shopNo, pcNo, 1))
                    {
                        resultData.Result = 1;
                        resultData.Message = "이용이 불가능한 좌석입니다.\n카운터에 문의해주세요.";
                        resultParameter.AddProperty<ResultClientLogin>("ResponseData", resultData);
                        return resultParameter;
                    }

                    // The guest identity is written into ResponseData before SeatChange runs, so a
                    // refusal from SeatChange still reports the card number.
                    resultData.MemberNumber = memberNo;
                    resultData.Name = "손님(" + memberNo.ToString() + ")";
                    resultData.MemberGrade = 1;

                    // The boolean passed to SeatChange is false for store cards and true for the
                    // account path below.
                    seatState = SeatChange(shopNo, pcNo, memberNo, id, password, false, out pcUseInfo, out movePcNo, out movePcInfo, out systemLogList);
                }
                else
                {
                    // Every type other than 4, 5 and 7 reaches this branch and needs both an id
                    // and a password.
                    if (id == "" || password == "")
                    {
                        resultData.Result = 28;
                        resultData.Message = "아이디 또는 비밀번호를 입력해주세요.";
                        resultParameter.AddProperty<ResultClientLogin>("ResponseData", resultData);
                        return resultParameter;
                    }

                    // On grade-restricted seats the account is checked first so that the grade is
                    // known. On other seats memberNo stays 0 when it is passed to SeatChange.
                    if (pcInfo.MemberType == 1)
                    {
                        bool isIntegration;
                        // A failed match here always returns result 28, without the integration
                        // hint used in the gate above.
                        if (GetMemberCheck(shopNo, memID, password, out memberNo, out grade, out duplicateLogin, out isIntegration) == 0)
                        {
                            resultData.Result = 28;
                            resultData.Message = "아이디 또는 비밀번호가 일치하지 않습니다.";
                            resultParameter.AddProperty<ResultClientLogin>("ResponseData", resultData);
                            return resultParameter;
                        }

                        // The grade returned by GetMemberCheck decides seat access, and a refusal
                        // gives result 1.
                        if (!commonService.IsPcAvailableForMemberGrade(shopNo, pcNo, grade))
                        {
                            resultData.Result = 1;
                            resultData.Message = "이용이 불가능한 좌석입니다.\n카운터에 문의해주세요.";
                            resultParameter.AddProperty<ResultClientLogin>("ResponseData", resultData);
                            return resultParameter;
                        }
                    }

                    // SeatChange also returns pcUseInfo, the other seat's number and record, and
                    // its own system log list.
                    seatState = SeatChange(shopNo, pcNo, memberNo, id, password, true, out pcUseInfo, out movePcNo, out movePcInfo, out systemLogList);
                }

                // The switch only fills the refusal messages. The SeatChange case is not listed
                // here and is handled after the switch, and NoSeatChange leaves resultData
                // untouched.
                switch (seatState)
                {
                    case SeatChangeCheckType.SeatReserve:
                        resultData.Result = 1;
                        resultData.Message = "예약좌석은 자리이동이 불가능합니다.";
                        break;

                    case SeatChangeCheckType.ScreenLock:
                        resultData.Result = 1;
                        resultData.Message = "화면잠금 설정된 좌석은\n자리이동이 불가능합니다.";
                        break;

                    case SeatChangeCheckType.GoodsSaleWaiting:
                        resultData.Result = 1;
                        resultData.Message = "주문하신 상품을 받으신 후\n자리이동이 가능합니다.";
                        break;

                    // SeatUsing gives 55 for a store card and 59 for a member. The member message
                    // asks the user to start the move from the old seat only when SeatChangeReason
                    // is non-zero.
                    case SeatChangeCheckType.SeatUsing: // 이미 이용중
                        if (loginType == 4)
                        {
                            resultData.Result = 55;
                            resultData.Message = "이미 사용중인 번호 입니다.";
                        }
                        else
                        {
                            resultData.Result = 59;

                            if (confingClient.SeatChangeReason == 0)
                            {
                                resultData.Message = "이미 이용 중인 회원입니다.";
                            }
                            else
                            {
                                resultData.Message = "이미 이용 중인 회원입니다.\n자리이동을 원하는 경우\n기존 자리에서 자리이동을 클릭해 주세요.";
                            }
                        }
                        break;

                    // NoSeatChange is the only state that continues to the normal login steps
                    // below.
                    case SeatChangeCheckType.NoSeatChange: // 정상적으로 이용
                        {
                            break;
                        }
                }

                // For a move, the caller gets both seats' records and paid-game lists together
                // with the log, notify and goods entries, but the new usage record is not inserted
                // in this method.
                if (seatState == SeatChangeCheckType.SeatChange)
                {
                    // Paid-game lists are read for both the current seat and movePcNo, and are
                    // returned under separate keys.
                    List<PaidGameUseInfo> paidGameUseList = pcUseInfoService.GetPaidGameUseList(shopNo, pcNo);
                    List<PaidGameUseInfo> moveGameUseList = pcUseInfoService.GetPaidGameUseList(shopNo, movePcNo);

                    List<string> goodsOidList = new List<string>();
                    // Remaining time and waiting goods are only looked up for a side that has a
                    // non-empty VisitKey. Goods ids from both seats are merged into one list.
                    if (pcUseInfo.VisitKey.Length > 0)
                    {
                        DateTime endTime;
                        DayUseTime dayUseTime;
                        pcUseInfoService.GetPcUseInfoRemainTime(shopNo, pcNo, pcUseInfo, paidGameUseList, systemTime, out endTime, out dayUseTime);

                        List<string> goodsList = commonService.GetGoodsSaleWaitingList(shopNo, pcNo, pcUseInfo.VisitKey);
                        if (goodsList.Count > 0)
                        {
                            goodsOidList.AddRange(goodsList);
                        }
                    }

                    if (movePcInfo.VisitKey.Length > 0)
                    {
                        DateTime endTime;
                        DayUseTime dayUseTime;
                        pcUseInfoService.GetPcUseInfoRemainTime(shopNo, movePcNo, movePcInfo, moveGameUseList, systemTime, out endTime, out dayUseTime);

                        List<string> goodsList = commonService.GetGoodsSaleWaitingList(shopNo, movePcNo, movePcInfo.VisitKey);
                        if (goodsList.Count > 0)
                        {
                            goodsOidList.AddRange(goodsList);
                        }
                    }

                    // GetHashCode on these enums gives their numeric values, and the usage-change
                    // start code is sent as text in NotiMsg.
                    notifyList.Add(new ResultNotify { PcNo = pcNo, PositionType = NOTIFY_POSITION.CHOCE.GetHashCode(), NotiType = NOTIFY_TYPE.NOTIFY.GetHashCode(), NotiMsg = NOTIFY_USECHANGE.USECHANG_START.GetHashCode().ToString() });

                    // The blink effect is added only when BlinkTableChange is 1, and it lasts
                    // BlinkTableChangeTime.
                    if (confingCounter.BlinkTableChange == 1)
                    {
                        notifyList.Add(new ResultNotify { PcNo = pcNo, PositionType = NOTIFY_POSITION.CHOCE.GetHashCode(), NotiType = NOTIFY_TYPE.TABLEEFFECT.GetHashCode(), TableEffect = confingCounter.BlinkTableChangeTime });
                    }

                    // These keys are only present for a seat move, and clients should read
                    // MovePcNo and the Move* entries together.
                    resultParameter.AddProperty<PcInfoDetail>("PcUseInfo", pcUseInfo);
                    resultParameter.AddProperty<List<PaidGameUseInfo>>("PaidGameUseList", paidGameUseList);
                    resultParameter.AddProperty<int>("MovePcNo", movePcNo);
                    resultParameter.AddProperty<PcInfoDetail>("MovePcUseInfo", movePcInfo);
                    resultParameter.AddProperty<List<PaidGameUseInfo>>("MovePaidGameUseList", moveGameUseList);
                    resultParameter.AddProperty<List<ResultSystemLog>>("SystemLog", systemLogList);
                    resultParameter.AddProperty<List<ResultNotify>>("NotifyList", notifyList);
                    resultParameter.AddProperty<List<string>>("GoodsOidList", goodsOidList);
                }

                // Every state except NoSeatChange ends here. That includes SeatChange, whose
                // ResponseData result is whatever the ResultClientLogin constructor set.
                if (seatState != SeatChangeCheckType.NoSeatChange)
                {
                    resultParameter.AddProperty<ResultClientLogin>("ResponseData", resultData);
                    return resultParameter;
                }

                // A store card can only start if it is on the waiting list. GetWaitMemberCheck
                // returns that entry's visit key, and an empty string gives result 56.
                if (loginType == 4)
                {
                    string waitVisitKey = commonService.GetWaitMemberCheck(shopNo, memberNo, 1);
                    if (waitVisitKey == "")
                    {
                        resultData.Result = 56;
                        resultData.Message = "대기자 목록에 카드번호가 없습니다.";
                        resultParameter.AddProperty<ResultClientLogin>("ResponseData", resultData);
                        return resultParameter;
                    }

                    // isChange makes the final steps move the waiting entry's goods orders onto
                    // this seat and remove the waiting entry.
                    isChange = true;

                    int limitTime;
                    // The limit window is checked again for store cards, and here the log names
                    // the real card number.
                    if (commonService.GetTimeLimit(shopNo, 2, out limitTime))
                    {
                        ResultSystemLog guestLog = systemLogService.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.GUEST_LIMIT, "비회원 출입제한 시간으로 로그인 차단", memberNo, "손님(" + memberNo.ToString() + ")", 1, mainCounterAdmin);
                        systemLogList.Add(guestLog);

                        resultData.Result = 57;
                        resultData.Message = "비회원 출입제한 시간입니다.\n카운터에 문의해주세요.";
                        resultParameter.AddProperty<ResultClientLogin>("ResponseData", resultData);
                        resultParameter.AddProperty<List<ResultSystemLog>>("SystemLog", systemLogList);
                        return resultParameter;
                    }

                    // This lookup reads GradeNo from the record SeatChange returned, because
                    // Initialize_PcUseInfo has not run yet. A failure leaves isTicketOnSale at 1
                    // and ResponseData without the value.
                    try
                    {
                        isTicketOnSale = commonService.IsTicketOnSale(shopNo, pcUseInfo.GradeNo);
                        resultData.IsTicketOnSale = isTicketOnSale;
                    }
                    catch { }

                    // The record is initialised at grade 1 with no member object.
                    pcUseInfoService.Initialize_PcUseInfo(pcUseInfo, shopNo, pcNo, memberNo, 1, null);
                    // VisitKey is assigned after Initialize_PcUseInfo, so the waiting entry's key
                    // is the one kept in the record.
                    pcUseInfo.VisitKey = waitVisitKey;

                    SalesTicket salesTicket = null;

                    // Without a usable ticket the login is refused with result 58, and no usage
                    // record is written.
                    if (!GetUsageSalesTicketInfo(shopNo, pcNo, pcUseInfo, mainCounterAdmin, out salesTicket))
                    {
                        resultData.Result = 58;
                        resultData.Message = "요금제 구매 후\n로그인 가능합니다.";

                        resultParameter.AddProperty<ResultClientLogin>("ResponseData", resultData);
                        return resultParameter;
                    }

                    pcUseInfo.TicketKey = salesTicket.TicketKey;
                    pcUseInfo.TicketNo = salesTicket.TicketNo;
                    pcUseInfo.TicketName = salesTicket.TicketName;
                    pcUseInfo.TicketType = salesTicket.TicketType;
                    pcUseInfo.TicketAvailTime = (int)salesTicket.AvailTime;
                    pcUseInfo.TicketRemainTime = (int)salesTicket.RemainTime;
                    // Coupon tickets carry their own TicketMoney, while every other type uses
                    // PropDeductMoney. The seat is then marked PCUSING with pre-paid billing.
                    pcUseInfo.TicketMoney = salesTicket.TicketType == TICKET_TYPE.COUPON ? salesTicket.TicketMoney : salesTicket.PropDeductMoney;
                    pcUseInfo.TicketUseUsage = salesTicket.UseUsage;
                    pcUseInfo.TicketUsePaidGameDeduct = TICKET_USE_STATE_DEFINE.USE_STATE_ON;
                    pcUseInfo.UseState = PcUseState.PCUSING.GetHashCode();
                    pcUseInfo.PayType = PcPayType.PAYPRE.GetHashCode();

                    // EndTime is copied from the ticket only for time-based usage tickets.
                    if (pcUseInfo.TicketUseUsage == TICKET_USE_USAGE.USE_USAGE_TIME)
                    {
                        pcUseInfo.EndTime = salesTicket.TicketEndTime;
                    }
                }
                else
                {
                    // Member logins load the full member record. The ticket sale flag also comes
                    // back from GetMemberInfo.
                    Member member;
                    MemberLoginCheckType memberCheck = GetMemberInfo(shopNo, memID, password, out member, out isTicketOnSale);

                    // For any positive check result the member fields are written to ResponseData
                    // even when the login is refused below. A member with TotVisitCount 0 counts
                    // as new for the table color rule.
                    if ((int)memberCheck > 0)
                    {
                        resultData.MemberNumber = member.MemNo;
                        resultData.Name = member.MemName;
                        resultData.MemberGrade = member.MemGrade;
                        resultData.JallaFenMemberNumber = member.UnionMemNo;
                        resultData.IsTicketOnSale = isTicketOnSale;
                        isNewMember = member.TotVisitCount == 0;
                    }

                    // Anything other than Normal returns here with the code chosen below and any
                    // limit log that was written. Some codes carry no message, and
                    // CounterRegWithCert puts the member name in Message.
                    if (memberCheck != MemberLoginCheckType.Normal)
                    {
                        switch (memberCheck)
                        {
                            //블록
                            case MemberLoginCheckType.LoginBlock:
                                resultData.Result = 60;
                                resultData.Message = "로그인이 불가능한 계정입니다.\n카운터에 문의해주세요.";
                                break;
                            case MemberLoginCheckType.CreditLoginBlock:
                                resultData.Result = 61;
                                resultData.Message = "보유한 외상금액을\n카운터에 먼저 결제해주세요.";
                                break;
                            // Both time-limit cases write a system log entry naming the member and
                            // report result 62.
                            case MemberLoginCheckType.MinorLoginLimit:
                                ResultSystemLog minor_log = systemLogService.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.MINOR_LIMIT, "미성년자 출입제한 시간으로 로그인 차단", member.MemNo, member.MemName, member.MemGrade, mainCounterAdmin);
                                systemLogList.Add(minor_log);

                                resultData.Result = 62;
                                resultData.Message = "미성년자 출입제한 시간입니다.\n카운터에 문의해주세요.";
                                break;
                            case MemberLoginCheckType.NomalLoginLimit:
                                ResultSystemLog nomal_log = systemLogService.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.NOMAL_LIMIT, "일반회원 출입제한 시간으로 로그인 차단", member.MemNo, member.MemName, member.MemGrade, mainCounterAdmin);
                                systemLogList.Add(nomal_log);

                                resultData.Result = 62;
                                resultData.Message = "단골손님 외에 로그인이 제한된 시간입니다.\n카운터에 문의해주세요.";
                                break;
                            case MemberLoginCheckType.PasswordReset:
                                resultData.Result = 67;
                                break;
                            case MemberLoginCheckType.CertRequired:
                                resultData.Result = 65;
                                break;
                            case MemberLoginCheckType.CounterReg:
                                resultData.Result = 68;
                                break;
                            case MemberLoginCheckType.CounterRegWithCert:
                                resultData.Result = 69;
                                resultData.Message = member.MemName;
                                break;
                            case MemberLoginCheckType.KioskReg: // pc에는 이 옵션 없음
                                resultData.Result = 63;
                                break;

                            // Check results that have no case here, including non-positive ones,
                            // are reported as result 28.
                            default:
                                resultData.Result = 28;
                                resultData.Message = "아이디 또는 비밀번호가 일치하지 않습니다.";
                                break;

                        }
                        resultParameter.AddProperty<ResultClientLogin>("ResponseData", resultData);
                        resultParameter.AddProperty<List<ResultSystemLog>>("SystemLog", systemLogList);
                        return resultParameter;
                    }

                    // Only grades above 2 can be demoted automatically.
                    if (member.MemGrade > 2)
                    {
                        MemberGrade gradeInfo = commonService.GetMemGradeCheck(shopNo, member.MemGrade);
                        int noVisitDays;
                        // MemberGradeDemote decides from the grade settings and MemRecentVisit
                        // whether to demote, and it reports the number of days without a visit.
                        if (HelperCommon.MemberGradeDemote(gradeInfo, member.MemRecentVisit, out noVisitDays))
                        {
                            // The demotion is written to the database and logged before the seat
                            // check that follows. A login that is then refused still keeps the
                            // lower grade.
                            commonService.SetMemberGradeDown(shopNo, member.MemNo, member.MemGrade, member.MemGradeName, gradeInfo.DemoteGrade, gradeInfo.DemoteGradeName, 0, member.GradeUseTime, member.GradeUseMoney, member.GradeGoodsMoney, null);

                            string demoteLog = string.Format("[{0}]({1})이 {2} → {3}으로 자동 강등", member.MemName, member.MemNo, member.MemGradeName, gradeInfo.DemoteGradeName);
                            ResultSystemLog demoteHistoryLog = systemLogService.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.MEMBER_AUTO_LEVELDOWN, demoteLog, member.MemNo, member.MemName, member.MemGrade, mainCounterAdmin);
                            systemLogList.Add(demoteHistoryLog);

                            // The popup text goes to the seat itself (CURRENT position) only when
                            // the grade's IsAlertPopup is 1.
                            if (gradeInfo.IsAlertPopup == 1)
                            {
                                string demoteStr = string.Format("{0}님께서는 {1}일간 방문기록이 존재하지 않아 \n[{2}]에서 [{3}]으로 등급하락 되었습니다.", member.MemName, noVisitDays, member.MemGradeName, gradeInfo.DemoteGradeName);
                                notifyList.Add(new ResultNotify { PcNo = pcNo, PositionType = NOTIFY_POSITION.CURRENT.GetHashCode(), NotiType = NOTIFY_TYPE.MESSAGE.GetHashCode(), NotiMsg = demoteStr });
                            }

                            // The in-memory member is updated, so the seat check,
                            // Initialize_PcUseInfo and the wait-list lookup all use the demoted
                            // grade. For example, grade 5 demoted to 3 is checked as 3.
                            member.MemGrade = gradeInfo.DemoteGrade;
                            member.MemGradeName = gradeInfo.DemoteGradeName;

                            // Unlike the earlier refusals, this return also carries the demotion
                            // log and popup notice.
                            if (pcInfo.MemberType == 1 && !commonService.IsPcAvailableForMemberGrade(shopNo, pcNo, member.MemGrade))
                            {
                                resultData.Result = 1;
                                resultData.Message = "이용이 불가능한 좌석입니다.\n카운터에 문의해주세요.";
                                resultParameter.AddProperty<ResultClientLogin>("ResponseData", resultData);
                                resultParameter.AddProperty<List<ResultSystemLog>>("SystemLog", systemLogList);
                                resultParameter.AddProperty<List<ResultNotify>>("NotifyList", notifyList);
                                return resultParameter;
                            }
                        }
                    }

                    // The member object is passed in so that the record is filled from the
                    // member's data.
                    pcUseInfoService.Initialize_PcUseInfo(pcUseInfo, shopNo, pcNo
                        , member.MemNo, member.MemGrade, member);

                    // A waiting-list entry is optional for members, and when one is found its
                    // visit key replaces the one set by Initialize_PcUseInfo.
                    string waitVisitKey = commonService.GetWaitMemberCheck(shopNo, member.MemNo, member.MemGrade);
                    if (waitVisitKey != "")
                    {
                        isChange = true;
                        pcUseInfo.VisitKey = waitVisitKey;
                    }

                    // Grade 2 starts in use with PAYPREFREE billing and skips the ticket check, so
                    // no ticket fields are set.
                    if (member.MemGrade == 2)
                    {
                        pcUseInfo.UseState = PcUseState.PCUSING.GetHashCode();
                        pcUseInfo.PayType = PcPayType.PAYPREFREE.GetHashCode();
                    }
                    else
                    {
                        // 회원 보유권 체크
                        SalesTicket salesTicket;

                        // Every other grade needs a usable ticket. Failure returns 58 along with
                        // any demotion log and notices.
                        if (!GetUsageSalesTicketInfo(shopNo, pcNo, pcUseInfo, mainCounterAdmin, out salesTicket))
                        {
                            resultData.Result = 58;
                            resultData.Message = "요금제 구매 후\n로그인 가능합니다.";

                            resultParameter.AddProperty<ResultClientLogin>("ResponseData", resultData);
                            resultParameter.AddProperty<List<ResultSystemLog>>("SystemLog", systemLogList);
                            resultParameter.AddProperty<List<ResultNotify>>("NotifyList", notifyList);
                            return resultParameter;
                        }

                        pcUseInfo.TicketKey = salesTicket.TicketKey;
                        pcUseInfo.TicketNo = salesTicket.TicketNo;
                        pcUseInfo.TicketName = salesTicket.TicketName;
                        pcUseInfo.TicketType = salesTicket.TicketType;
                        pcUseInfo.TicketAvailTime = (int)salesTicket.AvailTime;
                        pcUseInfo.TicketRemainTime = (int)salesTicket.RemainTime;
                        // The same ticket copy rules apply as for store cards: coupons use
                        // TicketMoney, other types PropDeductMoney, and EndTime is set only for
                        // time-based tickets.
                        pcUseInfo.TicketMoney = salesTicket.TicketType == TICKET_TYPE.COUPON ? salesTicket.TicketMoney : salesTicket.PropDeductMoney;
                        pcUseInfo.TicketUseUsage = salesTicket.UseUsage;
                        pcUseInfo.TicketUsePaidGameDeduct = TICKET_USE_STATE_DEFINE.USE_STATE_ON;
                        pcUseInfo.UseState = PcUseState.PCUSING.GetHashCode();
                        pcUseInfo.PayType = PcPayType.PAYPRE.GetHashCode();

                        if (pcUseInfo.TicketUseUsage == TICKET_USE_USAGE.USE_USAGE_TIME)
                        {
                            pcUseInfo.EndTime = salesTicket.TicketEndTime;
                        }
                    }
                }

                //10. 초기 pucutse 정보 DB에 인서트
                pcUseInfoService.InsertDB_PcUseInfo(shopNo, pcNo, pcUseInfo);



                // The deduction start runs only for pre-paid billing and after the record has been
                // inserted. A log entry is added only when PcDeductInfoStart returns true.
                if (pcUseInfo.PayType == PcPayType.PAYPRE.GetHashCode() && new PcDeductService().PcDeductInfoStart(shopNo, pcNo, pcUseInfo.VisitKey, pcUseInfo.TicketKey, 
                    pcUseInfo.MemNo, pcUseInfo.GradeNo))
                {
                    //좌석 추가 차감권 좌석에서 사용시작 로그
                    string customer = pcUseInfo.MemName;
                    // Members (grade above 1) are shown as name plus number, such as "Name(1234)".
                    // Guests are shown by name only.
                    if (pcUseInfo.GradeNo > 1)
                    {
                        customer += "(" + pcUseInfo.MemNo + ")";
                    }

                    string log = String.Format("{0}이(가) 좌석추가차감 좌석에서 사용시작", customer);
                    ResultSystemLog historyLog = systemLogService.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.SEAT_DEDUCT_START, log, pcUseInfo.MemNo, pcUseInfo.MemName, pcUseInfo.GradeNo, pcUseInfo.VisitKey, pcUseInfo.TicketKey, null, mainCounterAdmin, null, null);
                    systemLogList.Add(historyLog);
                }


                //11. 화면에 보내기용으로 총남은시간 다시 계산 set
                
                int TotalRemainTime = commonService.GetSalesTicketTotalRemainTime(shopNo, pcUseInfo.VisitKey, out int TotalServiceTime);
                // A negative total is shown as 0, so -15 becomes 0. The service time comes back
                // through the out parameter.
                if (TotalRemainTime < 0)
                {
                    TotalRemainTime = 0;
                }
                pcUseInfo.RemainTime = TotalRemainTime;
                pcUseInfo.ServiceTime = TotalServiceTime;


                //13. 모든 판매상품 주문 확인 후 Oid 넘기기
                List<string> GoodsOidList = new List<string>();

                // When a waiting entry was consumed, its goods orders are rebound to this seat and
                // visit key before the entry is deleted. The refreshed waiting list is then
                // returned under the key "WaitMemeberList".
                if (isChange)
                {
                    SetGoodsOrderListVisitKeyUpdate(shopNo, pcUseInfo.VisitKey, pcNo);
                    SetWaitMemberDelete(shopNo, pcUseInfo.MemNo, pcUseInfo.GradeNo, pcUseInfo.VisitKey);

                    var mainservice = new MainService();
                    resultParameter.AddProperty<List<ResultWaitMember>>("WaitMemeberList", mainservice.GetWaitMemberList(shopNo));
                    mainservice = null;
                    // This assignment replaces the empty list, so the waiting-entry goods come
                    // first and the member kiosk orders are appended after them.
                    GoodsOidList = commonService.GetGoodsSaleWaitingList(shopNo, pcNo, pcUseInfo.VisitKey);

                }

                //13-1. 회원번호로 예약 상품이 있는지 확인
                if (pcUseInfo.GradeNo > 1)
                {
                    // The member's kiosk orders are read before they are assigned to this seat, so
                    // the list reflects the orders that existed before the update.
                    List<string> memberGoodsOidList = commonService.GetMemberKioskGoodsOrderList(shopNo, pcUseInfo.MemNo);
                    commonService.SetMemberKioskGoodsOrderPcNo(shopNo, pcNo, pcUseInfo.MemNo);

                    if (memberGoodsOidList.Count > 0)
                    {
                        GoodsOidList.AddRange(memberGoodsOidList);
                    }
                }

                // GoodsOidList is only added when it holds at least one id, so a missing key means
                // no pending goods.
                if (GoodsOidList.Count > 0)
                {
                    resultParameter.AddProperty<List<string>>("GoodsOidList", GoodsOidList);
                }

                // 14. 회원 팝업정보 (회원인경우에만)
                if (pcUseInfo.GradeNo > 1)
                {
                    // Members trigger a point-info notice at the CHOCE position. Non-members get
                    // the NEWLOGIN notice in the else branch instead.
                    notifyList.Add(new ResultNotify { PcNo = pcNo, PositionType = NOTIFY_POSITION.CHOCE.GetHashCode(), NotiType = NOTIFY_TYPE.NOTIFY.GetHashCode(), NotiMsg = SendPOSNotiMsg.MEMPOINTINFO.GetHashCode().ToString() });

                    // With an outstanding credit balance the counter always gets a message. The
                    // seat also gets one only when AlramCreditMember is 1.
                    if (pcUseInfo.DischargeMoney > 0)
                    {
                        string orderStr = string.Format("외상금액 [{0}] 원이 있는 \n {1} 회원이 [{2}번] 자리에 로그인 하였습니다.",
                            HelperCommon.AddComma(pcUseInfo.DischargeMoney), pcUseInfo.MemName, pcNo);

                        notifyList.Add(new ResultNotify { PcNo = pcNo, PositionType = NOTIFY_POSITION.CHOCE.GetHashCode(), NotiType = NOTIFY_TYPE.MESSAGE.GetHashCode(), NotiMsg = orderStr });

                        if (confingClient.AlramCreditMember == 1) // 회원PC단 외상알림
                        {
                            orderStr = string.Format("회원님께서는 현재 ({0})원의 외상금액이 있습니다.", HelperCommon.AddComma(pcUseInfo.DischargeMoney));
                            notifyList.Add(new ResultNotify { PcNo = pcNo, PositionType = NOTIFY_POSITION.CURRENT.GetHashCode(), NotiType = NOTIFY_TYPE.MESSAGE.GetHashCode(), NotiMsg = orderStr });
                        }
                    }

                    //블랙리스트
                    if (pcUseInfo.BlackList == 1)
                    {
                        // A member with BlackList equal to 1 triggers a counter message naming the
                        // member and the seat.
                        string blackStr = string.Format("블랙리스트 회원 [{0}]이 \n [{1}]번 PC에 로그인 하였습니다.", pcUseInfo.MemName, pcNo);
                        notifyList.Add(new ResultNotify { PcNo = pcNo, PositionType = NOTIFY_POSITION.CHOCE.GetHashCode(), NotiType = NOTIFY_TYPE.MESSAGE.GetHashCode(), NotiMsg = blackStr });
                    }

                    //회원 메모
                    if (confingClient.AlramMemberMemo == 1 && pcUseInfo.Memo.Length > 0)
                    {
                        // The member's memo is sent as a message when AlramMemberMemo is 1 and the
                        // memo is not empty.
                        notifyList.Add(new ResultNotify { PcNo = pcNo, PositionType = NOTIFY_POSITION.CHOCE.GetHashCode(), NotiType = NOTIFY_TYPE.MESSAGE.GetHashCode(), NotiMsg = pcUseInfo.Memo });
                    }


                    //12. 테이블 색변경

                    try
                    {
                        // Each table rule whose condition matches adds one color notice. Any
                        // exception in this block is swallowed, so color notices never stop a
                        // login.
                        List<CounterTableConfig> tableConfigList = commonService.GetConfigCounterTable(shopNo, 0);
                        if (tableConfigList != null && tableConfigList.Count > 0)
                        {
                            foreach (CounterTableConfig config in tableConfigList)
                            {
                                bool request = false;

                                // Rule 17 matches new members, meaning isNewMember was set from
                                // TotVisitCount 0.
                                if (config.ConditionType == 17 & isNewMember)
                                {
                                    request = true;
                                }
                                else if (config.ConditionType == 18)
                                {
                                    // Rule 18 compares today's "MM-dd" with Birth from index 5, so
                                    // a Birth of "1990-03-14" matches on "03-14".
                                    if (DateTime.Now.ToString("MM-dd") == pcUseInfo.Birth.Substring(5))
                                    {
                                        request = true;
                                    }
                                }
                                else if (config.ConditionType == 19)
                                {
                                    // Rule 19 compares the grade number as text with
                                    // ConditionValue1, so grade 3 matches "3".
                                    if (pcUseInfo.GradeNo.ToString() == config.ConditionValue1)
                                    {
                                        request = true;
                                    }
                                }

                                // A matching rule sends its color, color duration and effect in a
                                // single notice.
                                if (request == true)
                                {
                                    notifyList.Add(new ResultNotify { PcNo = pcNo, PositionType = NOTIFY_POSITION.CHOCE.GetHashCode(), NotiType = NOTIFY_TYPE.TABLECOLOR.GetHashCode(), TableColor = config.CustomColor, TableColorTime = config.TableColorTime, TableEffect = config.TableEffect });
                                }
                            }
                        }
                    }
                    catch { }
                }
                else
                {
                    // Guests get the NEWLOGIN notice at the CHOCE position instead of member
                    // pop-ups and table colors.
                    notifyList.Add(new ResultNotify { PcNo = pcNo, PositionType = NOTIFY_POSITION.CHOCE.GetHashCode(), NotiType = NOTIFY_TYPE.NOTIFY.GetHashCode(), NotiMsg = SendPOSNotiMsg.NEWLOGIN.GetHashCode().ToString() });
                }

                // Every successful login sends NEWLOGINPC to the seat and, when BlinkLogin is 1, a
                // blink effect lasting BlinkLoginTime.
                notifyList.Add(new ResultNotify { PcNo = pcNo, PositionType = NOTIFY_POSITION.CURRENT.GetHashCode(), NotiType = NOTIFY_TYPE.NOTIFY.GetHashCode(), NotiMsg = SendPOSNotiMsg.NEWLOGINPC.GetHashCode().ToString() });

                if (confingCounter.BlinkLogin == 1)
                {
                    notifyList.Add(new ResultNotify { PcNo = pcNo, PositionType = NOTIFY_POSITION.CHOCE.GetHashCode(), NotiType = NOTIFY_TYPE.TABLEEFFECT.GetHashCode(), TableEffect = confingCounter.BlinkLoginTime });
                }

                //시스템로그 남기기

                string log2;
                // The usage-start log reads "무료사용 시작" for free grade 2 use, and otherwise names
                // the ticket used.
                if (pcUseInfo.PayType == PcPayType.PAYPREFREE.GetHashCode())
                {
                    log2 = "무료사용 시작";
                }
                else
                {
                    log2 = string.Format("[{0}]으로 사용시작", pcUseInfo.TicketName);
                }

                // This entry carries the visit and ticket keys so that it can be linked to the
                // saved usage record.
                ResultSystemLog historyLog2 = systemLogService.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.PC_USAGE_START, log2, pcUseInfo.MemNo, pcUseInfo.MemName, pcUseInfo.GradeNo
                        , pcUseInfo.VisitKey, pcUseInfo.TicketKey, null, mainCounterAdmin, null, null);

                systemLogList.Add(historyLog2);

                // Only this path returns PcUseInfo along with result 0. The online member and
                // guest paths return 0 without a seat record.
                resultData.Result = 0;
                resultData.Message = "성공";

                resultParameter.AddProperty<ResultClientLogin>("ResponseData", resultData);
                resultParameter.AddProperty<PcInfoDetail>("PcUseInfo", pcUseInfo);
                resultParameter.AddProperty<List<ResultSystemLog>>("SystemLog", systemLogList);
                resultParameter.AddProperty<List<ResultNotify>>("NotifyList", notifyList);
            }
            catch
            {
                // The catch adds only ResponseData, so logs and notices built before the failure
                // are not returned.
                resultData.Result = 800;
                resultData.Message = "로그인 실패 하였습니다.";

                resultParameter.AddProperty<ResultClientLogin>("ResponseData", resultData);
            }

            return resultParameter;
        }
        #endregion

    }
}
