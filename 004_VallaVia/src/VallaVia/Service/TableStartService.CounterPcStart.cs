/*
 * Handles counter-side seat requests: queuing selected members as waiting guests, starting a seat
 * on a member's sales ticket, toggling a seat's trouble and reserve flags, switching admin login
 * mode, and starting a seat for free use on a shop guest card. Each method builds a ResultCounter
 * with a code and message, stores it under ResponseData in a ResultParameter, and returns early on
 * each rejected case. Every seat method reads the seat's PcInfoState through CommonService first
 * and uses its UseState, Trouble, AdminLogin and Reserve flags to decide whether to write. Seat
 * starts that cannot go ahead queue the member on the waiting list instead, and successful starts
 * also return the inserted PcInfoDetail, system logs and blink notifications.
 */
using System.Collections.Generic;
using Google.Protobuf;
using MySql.Data.MySqlClient;
using VallaVia.Core;
using VallaVia.Model;
using MySqlParameter = Dapper.DynamicParameters;
using Newtonsoft.Json;

namespace VallaVia.Service
{
    /// <summary>
    /// 1003. 좌석등록 컨트롤 담당
    /// </summary>
    public partial class TableStartService
    {
        /// <summary>
        /// 1030. 키오스크에서 대기등록 후 PC 카운터 에서 대기 손님 리스트 있는지 요청
        /// </summary>>
        /// <param name="shopNo"></param>
        /// <param name="receiveData"></param>
        public ResultParameter CounterWaitMemberAdd(int shopNo, ReceiveCounterWaitMemberAdd receiveData)
        {
            // Builds one response for the whole batch: the member loop only tallies outcomes, and
            // the message is chosen afterwards from those tallies.
            ResultParameter result = new ResultParameter();
            ResultCounter resCounter = new ResultCounter();
            CommonService cs = new CommonService();

            string regAdmin = receiveData.RegAdmin.Trim();
            int counterNo = receiveData.CounterNo;

            // waitCount is the number of members requested; useCount counts members already
            // seated, existingCount those already waiting, and succeedCount those inserted. A
            // member whose info lookup returns 0 is skipped without being counted in any tally.
            int waitCount = receiveData.WaitList.Count;
            int useCount = 0;
            int existingCount = 0;
            int succeedCount = 0;

            // An empty list returns code 797 at once, with no member lookups and no waiting list
            // attached to the response.
            if (waitCount == 0)
            {
                resCounter.ResCode = 797;
                resCounter.ResMsg = "회원을 선택해주세요.";
                result.AddProperty(HelperCommon.ResponseData, resCounter);

                return result;
            }

            string addResult;

            // 대기손님 추가
            try
            {
                MySqlParameter parameterAdd = new MySqlParameter();
                parameterAdd.Add("ShopNo", shopNo);
                parameterAdd.Add("GuestGradeNo", 1);

                foreach (ReceiveMemNo item in receiveData.WaitList)
                {
                    int memNo = item.MemNo;

                    // A new visit key is made for each member, before any check, so each inserted
                    // waiting row gets its own key.
                    string visitKey = HelperCommon.GetVisitKey(KeyType.MEM_NO);

                    Member member;

                    // A return of 0 means no member record, so the member is skipped silently and
                    // does not affect the message.
                    int ret = cs.GetMemberInfo(shopNo, memNo, out member);
                    if (ret == 0)
                    {
                        continue;
                    }

                    // A positive return means the member is already on a seat; such members are
                    // counted and left out of the waiting list.
                    if (cs.IsUsePc(shopNo, memNo, 3) > 0)
                    {
                        useCount++;
                        continue;
                    }

                    // A non-empty string means the member is already waiting, so inserting again
                    // would duplicate the entry.
                    if (cs.GetWaitMemberCheck(shopNo, memNo, member.MemGrade) != "")
                    {
                        existingCount++;
                        continue;
                    }

                    SalesTicket saleTicket;

                    // When a usable sales ticket is found for the member, the waiting row is built
                    // from that ticket; otherwise a bare row with the member's name and grade and
                    // a -1 value is inserted.
                    if (GetUsageSalesTicketInfo(shopNo, 0, member, visitKey, regAdmin, out saleTicket))
                    {
                        SetWaitMemberInsert(shopNo, saleTicket);
                    }
                    else
                    {
                        SetWaitMemberInsert(shopNo, visitKey, "", memNo, member.MemName, member.MemGrade, -1, "");
                    }
                    // Counted as added on either branch. If an exception is thrown, the empty
                    // catch ends the loop, and the tallies reached so far still decide the
                    // message.
                    succeedCount++;
                }
            }
            catch
            {
            }

            // Example: 3 selected, 2 added, 1 already waiting, none seated. succeedCount is not
            // equal to waitCount, but existingCount > 0 and useCount == 0, so the "excluding
            // members already waiting" wording is chosen.
            if (succeedCount > 0)
            {
                if (waitCount == succeedCount)
                {
                    addResult = "대기손님으로 등록되었습니다.";
                }
                else if (existingCount > 0 && useCount == 0)
                {
                    addResult = "이미 대기손님으로 등록된 회원 제외하고\n대기손님으로 등록되었습니다.";
                }
                else
                {
                    // Any other partial success takes the "excluding members already in use"
                    // wording.
                    addResult = "이미 이용 중인 회원 제외하고\n대기손님으로 등록되었습니다.";
                }
            }
            else
            {
                // With nothing added, the checks go from most to least specific: all waiting, then
                // all seated, then a mix of the two. Only when neither tally is positive does the
                // generic failure text apply.
                if (waitCount == existingCount) // 모두 이미 대기에 있는 회원
                {
                    addResult = "대기창에 이미 등록된 회원입니다.";
                }
                else if (waitCount == useCount)  // 모두 이미 이용 중인 회원
                {
                    addResult = "이미 이용 중인 회원입니다.";
                }
                else if (existingCount > 0 || useCount > 0) // 이미 대기 있거나 이용 중인 회원
                {
                    addResult = "이미 대기창에 등록된 회원 또는 이용 중인 회원입니다.";
                }
                else
                {
                    // This case is reached when every member was skipped by the lookup, or when
                    // the loop threw before any insert.
                    addResult = "대기손님 추가에 실패 하였습니다.";
                }
            }

            MainService ms = new MainService();
            resCounter.ResCode = COD.SUCCESS;
            resCounter.ResMsg = addResult;
            result.AddProperty(HelperCommon.ResponseData, resCounter);
            // The code is SUCCESS even when nobody was added, and the current waiting list is
            // always attached so the counter can refresh.
            result.AddProperty(HelperCommon.WaitMemeberList, ms.GetWaitMemberList(shopNo));

            return result;
        }

        /// <summary>
        /// 7000. PC 카운터 시작
        /// </summary>>
        /// <param name="shopNo"></param>
        /// <param name="receiveData"></param>
        public ResultParameter CounterPcStart(int shopNo, ReceiveCounterPcStart receiveData)
        {
            // Starts a seat for a member whose sales ticket is given by ticketKey. The checks run
            // in a fixed order: input, ticket, ownership, member already seated, seat state. Only
            // then does the code write the seat usage row, log it and build the notifications.
            ResultParameter result = new ResultParameter();
            ResultCounter resCounter = new ResultCounter();
            PcInfoDetail pcInfoDetail = new PcInfoDetail();
            List<ResultSystemLog> resultSystemLogs = new List<ResultSystemLog>();
            List<ResultNotify> resultNotifyList = new List<ResultNotify>();
            CommonService cs = new CommonService();
            SystemLogService ssl = new SystemLogService();
            PcDeductService pds = new PcDeductService();

            int pcNo = receiveData.PcNo;
            int memberYN = receiveData.MemberYN;    // 0: 비회원, 1: 스톱워치 비회원, 2: 회원
            int memNo = receiveData.MemNo;
            string ticketKey = receiveData.TicketKey.Trim();
            string regAdmin = receiveData.RegAdmin.Trim();

            if (pcNo <= 0)
            {
                resCounter.ResCode = 797;
                resCounter.ResMsg = "잘못된 데이터 입니다.";
                result.AddProperty(HelperCommon.ResponseData, resCounter);

                return result;
            }
            // Value 1 is rejected with code 41 before any lookup. Only values 0 and 2 go on.
            if (memberYN == 1)
            {
                resCounter.ResCode = 41;
                resCounter.ResMsg = "회원은 빈자리에서 시작할 수 없습니다.";
                result.AddProperty(HelperCommon.ResponseData, resCounter);
                return result;
            }
            // The grade is fixed at 1, so only tickets recorded with GradeNo 1 pass the ownership
            // check below.
            int memGrade = 1; // 일반회원

            // 먼저 좌석 정보 점검 중, 예약, 관리자 확인
            PcInfoState pcInfoState = cs.GetPcInfoState(shopNo, pcNo); // 기기 정보 가져오기
            CounterConfig configCounter = cs.GetConfigCounter(shopNo);
            SalesTicket saleTicket = null;

            // The ticket is looked up by key alone. If no ticket is found, nothing has been
            // written and code 31 is returned.
            if (!GetSalesTicketInfo(shopNo, ticketKey, out saleTicket))
            {
                resCounter.ResCode = 31;
                resCounter.ResMsg = "이용 가능한 요금제가 없습니다.";
                result.AddProperty(HelperCommon.ResponseData, resCounter);

                return result;
            }
            // The ticket must belong to the requesting memNo and carry grade 1. A mismatch returns
            // 42 before the seat is touched.
            if (memNo != saleTicket.MemNo || memGrade != saleTicket.GradeNo)
            {
                resCounter.ResCode = 42;
                resCounter.ResMsg = "판매 정보가 잘못되었습니다.";
                result.AddProperty(HelperCommon.ResponseData, resCounter);

                return result;
            }

            // 이미 PC에서 이용중인 회원
            int ret = cs.IsUsePc(shopNo, memNo, memGrade);
            // A positive result is a seat number, which the message shows. The member is not
            // queued in this case, unlike the seat-state cases below.
            if (ret > 0)
            {
                resCounter.ResCode = 1;
                resCounter.ResMsg = ret + "번 자리에서 사용중입니다.";
                result.AddProperty(HelperCommon.ResponseData, resCounter);
                return result;
            }

            // 이미 사용중 이면 pass / 점검중, 관리자 로그인 중 이면 pass
            // 이미 이용 중인 좌석이므로 대기손님으로 회원 추가
            if (pcInfoState.UseState != 0)
            {
                // The seat is busy, so the member is queued as a waiting guest from the already
                // validated ticket. The code is ALREADY_USE_SEAT, and the refreshed waiting list
                // is returned with it.
                SetWaitMemberInsert(shopNo, saleTicket);

                resCounter.ResCode = COD.ALREADY_USE_SEAT;
                resCounter.ResMsg = "이미 이용 중인 좌석이므로 대기손님으로 회원 추가 됩니다.";
                result.AddProperty(HelperCommon.ResponseData, resCounter);

                MainService ms = new MainService();
                result.AddProperty(HelperCommon.WaitMemeberList, ms.GetWaitMemberList(shopNo));

                return result;
            }
            else
            {
                // The seat is idle but under trouble or admin login, so the member is queued the
                // same way under CANT_START_SEAT.
                if (pcInfoState.Trouble || pcInfoState.AdminLogin)
                {
                    SetWaitMemberInsert(shopNo, saleTicket);

                    resCounter.ResCode = COD.CANT_START_SEAT;
                    resCounter.ResMsg = "사용을 시작할 수 없는 좌석이므로 대기손님으로 회원 추가 됩니다.";
                    result.AddProperty(HelperCommon.ResponseData, resCounter);

                    MainService ms = new MainService();
                    result.AddProperty(HelperCommon.WaitMemeberList, ms.GetWaitMemberList(shopNo));

                    return result;
                }
            }

            // PC auto start
            try
            {
                PcUseInfoService pus = new PcUseInfoService();

                // Fills the seat's base usage data for this member with grade 1 before the ticket
                // fields are copied in.
                pus.Initialize_PcUseInfo(pcInfoDetail, shopNo, pcNo, memNo, 1, null);  // 기기 기초정보 설정
                // The visit key must be set before the next call, because that call receives
                // pcInfoDetail.
                pcInfoDetail.VisitKey = saleTicket.VisitKey;    // 기기 방문키는 요금제 방문키로 저장해준다.

                // saleTicket is replaced here by the usage ticket this call returns. Every field
                // copied below comes from that ticket, not from the one found by key.
                if (!GetUsageSalesTicketInfo(shopNo, pcNo, pcInfoDetail, regAdmin, out saleTicket))
                {
                    resCounter.ResCode = 31;
                    resCounter.ResMsg = "이용 가능한 요금제가 없습니다.";
                    result.AddProperty(HelperCommon.ResponseData, resCounter);

                    return result;
                }
                pcInfoDetail.TicketKey = saleTicket.TicketKey;
                pcInfoDetail.TicketNo = saleTicket.TicketNo;
                pcInfoDetail.TicketName = saleTicket.TicketName;
                pcInfoDetail.TicketType = saleTicket.TicketType;
                pcInfoDetail.TicketAvailTime = saleTicket.AvailTime;
                pcInfoDetail.TicketRemainTime = saleTicket.RemainTime;
                // Seat-type tickets carry their own TicketMoney. For any other type, the per-use
                // deduction amount PropDeductMoney is stored instead.
                pcInfoDetail.TicketMoney = (saleTicket.TicketType == COD.TICKET_TYPE_SEAT) ? saleTicket.TicketMoney : saleTicket.PropDeductMoney;
                pcInfoDetail.TicketUseUsage = saleTicket.UseUsage;
                pcInfoDetail.TicketUsePaidGameDeduct = 1;
                pcInfoDetail.UseState = COD.SEAT_USE_STATE_IN_USE;
                pcInfoDetail.PayType = PROC.PC_AUTO_START;
                
                // The end time is set only for tickets whose UseUsage is USE_TRUE. Otherwise
                // EndTime keeps whatever the initializer set.
                if (pcInfoDetail.TicketUseUsage == COD.USE_TRUE)
                {
                    pcInfoDetail.EndTime = saleTicket.TicketEndTime;
                }

                
                // PC에 사용 정보 입력
                pus.InsertDB_PcUseInfo(shopNo, pcNo, pcInfoDetail);
                
                // 좌석추가차감 SystemLog
                if (pds.PcDeductInfoStart(shopNo, pcNo, pcInfoDetail.VisitKey, pcInfoDetail.TicketKey, pcInfoDetail.MemNo, pcInfoDetail.GradeNo))
                {
                    // The extra-deduction start log is written only when PcDeductInfoStart returns
                    // true. For grades above COD.MEMBER, the member number is appended to the name
                    // in the message.
                    string str = pcInfoDetail.MemName;
                    if (pcInfoDetail.GradeNo > COD.MEMBER)
                    {
                        str += "(" + pcInfoDetail.MemNo + ")";
                    }
                    
                    string sysMsg = string.Format("{0}이(가) 좌석추가차감 좌석에서 사용시작", str);
                    ResultSystemLog resSystemLog = ssl.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.SEAT_DEDUCT_START, sysMsg, pcInfoDetail.MemNo, pcInfoDetail.MemName, pcInfoDetail.GradeNo, regAdmin,
                        0, null, pcInfoDetail.VisitKey, pcInfoDetail.TicketKey);
                    resultSystemLogs.Add(resSystemLog);
                }
                
                // 총잔여시간
                int totalRemainTime = cs.GetSalesTicketTotalRemainTime(shopNo, pcInfoDetail.VisitKey, out int useTime);
                
                // A negative total remaining time is clamped to 0 before it is stored. useTime
                // comes from the same call and becomes ServiceTime.
                if (totalRemainTime < 0)
                {
                    totalRemainTime = 0;
                }

                pcInfoDetail.RemainTime = totalRemainTime;
                pcInfoDetail.ServiceTime = useTime;
            }
            catch
            {
                // Any exception in the start block, including one thrown after the usage row was
                // inserted, takes this path: the member is queued as waiting and CANT_START_SEAT
                // is returned.
                SetWaitMemberInsert(shopNo, saleTicket);

                resCounter.ResCode = COD.CANT_START_SEAT;
                resCounter.ResMsg = "사용을 시작할 수 없는 좌석이므로 대기손님으로 회원 추가 됩니다.";
                result.AddProperty(HelperCommon.ResponseData, resCounter);

                MainService ms = new MainService();
                result.AddProperty(HelperCommon.WaitMemeberList, ms.GetWaitMemberList(shopNo));

                return result;
            }

            // 예약석이면 예약석 취소
            if (pcInfoState.Reserve)
            {
                // A reservation is cleared only after the start succeeded, and Reserve = 0 is
                // added to the response so the counter can update the seat.
                cs.SetPcInfoReserve(shopNo, pcNo, 0);

                result.AddProperty(HelperCommon.Reserve, 0);
            }

            // 기기 블링크
            resultNotifyList.Add(new ResultNotify
            {
                PcNo = pcNo,
                PositionType = 0,
                NotiType = NOTI.NOTI_TYPE_BLINK,
                NotiMsg = NOTI.NOTI_BLINK_START_USE.ToString()
            });

            // Two blink notices go to the same seat, one at position 0 (start use) and one at
            // position 1 (card sale).
            resultNotifyList.Add(new ResultNotify
            {
                PcNo = pcNo,
                PositionType = 1,
                NotiType = NOTI.NOTI_TYPE_BLINK,
                NotiMsg = NOTI.NOTI_BLINK_CARD_SALE.ToString()
            });

            // 자동시작 시 기기 블링크
            if (configCounter.BlinkLogin == COD.USE_TRUE)
            {
                // When BlinkLogin is enabled in the counter config, a third effect notice is
                // added, carrying BlinkLoginTime as its duration.
                resultNotifyList.Add(new ResultNotify
                {
                    PcNo = pcNo,
                    PositionType = 0,
                    NotiType=NOTI.NOTI_TYPE_EFFECT,
                    TableEffect=configCounter.BlinkLoginTime
                });
            }

            // System_Log
            string sysMsgAuto = string.Format("[{0}]으로 사용시작", pcInfoDetail.TicketName);
            // The usage-start log is always added after any seat-deduct log, so the list keeps
            // that order.
            ResultSystemLog resSystemLogAuto = ssl.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.PC_USAGE_START, sysMsgAuto, pcInfoDetail.MemNo, pcInfoDetail.MemName, pcInfoDetail.GradeNo, regAdmin,
                0, null, pcInfoDetail.VisitKey, pcInfoDetail.TicketKey);
            resultSystemLogs.Add(resSystemLogAuto);
            
            // The success response carries the filled PcInfoDetail, every system log and every
            // notice, all under separate keys.
            resCounter.ResCode = COD.SUCCESS;
            resCounter.ResMsg = "성공";

            result.AddProperty(HelperCommon.ResponseData, resCounter);
            result.AddProperty(HelperCommon.PcUseInfo, pcInfoDetail);
            result.AddProperty(HelperCommon.SystemLog, resultSystemLogs);
            result.AddProperty(HelperCommon.NotifyList, resultNotifyList);

            return result;
        }

        /// <summary>
        /// 9514. 카운터에서 상태필드 변경 (사용후퇴, 점검)
        /// </summary>>
        /// <param name="shopNo"></param>
        /// <param name="receiveData"></param>
        public ResultParameter CounterPcStateSet(int shopNo, ReceiveCounterStateSet receiveData)
        {
            // Sets or clears a seat's trouble or reserve flag, with State 0 to 3 choosing the
            // action. Any other State value changes nothing and still returns SUCCESS.
            ResultParameter result = new ResultParameter();
            ResultCounter resCounter = new ResultCounter();

            string adminName = receiveData.AdminName;
            int counterNo = receiveData.CounterNo;
            int stateType = receiveData.State;
            int pcNo = receiveData.PcNo;

            // A seat number of zero or below is rejected with 797 before any database access.
            if (pcNo <= 0)
            {
                resCounter.ResCode = 797;
                resCounter.ResMsg = "잘못된 데이터 입니다.";
                result.AddProperty(HelperCommon.ResponseData, resCounter);

                return result;
            }

            DbConnection dbConnection = new DbConnection();
            QueryManager qm = new QueryManager();
            string sQuery;

            // ShopNo and PcNo are shared by every branch. Each branch adds only the one flag
            // column it writes.
            MySqlParameter sqlParameter = new MySqlParameter();
            sqlParameter.Add("ShopNo", shopNo);
            sqlParameter.Add("PcNo", pcNo);

            // 이미 이용중이면 pass /  이미 사용 가능 상태로 변경하였으면 pass
            CommonService cs = new CommonService();
            // Seat state is read once, and every branch gates its write on this snapshot.
            PcInfoState pcInfoState = cs.GetPcInfoState(shopNo, pcNo);

            // Setting trouble needs an idle seat with no admin login. If the seat is already in
            // trouble, nothing is written and SUCCESS is still returned.
            if (stateType == 0) // 점검
            {
                try
                {
                    if (pcInfoState.UseState == 0 && pcInfoState.AdminLogin == false)
                    {
                        // The flag is written only when it would actually change, which avoids a
                        // redundant update.
                        if (pcInfoState.Trouble == false)
                        {
                            sqlParameter.Add("Trouble", 1);

                            sQuery = qm.GetQuery(Core.SQL.TableStartSql.UpdatePcInfoTrouble);

                            if (sQuery != null)
                            {
                                dbConnection.Execute(sQuery, sqlParameter);
                            }
                        }
                    }
                    else
                    {
                        resCounter.ResCode = 1;
                        resCounter.ResMsg = "점검중 할 수 없는 좌석입니다.";
                        result.AddProperty(HelperCommon.ResponseData, resCounter);

                        return result;
                    }
                }
                catch
                {
                }
            }
            else if (stateType == 1) // 점검 종료 (초기화)
            {
                try
                {
                    // Clearing trouble uses the same gate as setting it and writes only when the
                    // trouble flag is currently on.
                    if (pcInfoState.UseState == 0 && pcInfoState.AdminLogin == false)
                    {
                        if (pcInfoState.Trouble == true)
                        {
                            sqlParameter.Add("Trouble", 0);

                            sQuery = qm.GetQuery(Core.SQL.TableStartSql.UpdatePcInfoTrouble);

                            if (sQuery != null)
                            {
                                dbConnection.Execute(sQuery, sqlParameter);
                            }
                        }
                    }
                    else
                    {
                        resCounter.ResCode = 1;
                        resCounter.ResMsg = "점검중 할 수 없는 좌석입니다.";
                        result.AddProperty(HelperCommon.ResponseData, resCounter);

                        return result;
                    }
                }
                catch
                {
                }
            }
            else if (stateType == 2) // 예약
            {
                try
                {
                    // Reserve also requires Trouble to be off. The current Reserve value is not
                    // checked, so setting it again simply rewrites 1.
                    if (pcInfoState.UseState == 0 && pcInfoState.Trouble == false && pcInfoState.AdminLogin == false)
                    {
                        sqlParameter.Add("Reserve", 1);

                        sQuery = qm.GetQuery(Core.SQL.TableStartSql.UpdatePcInfoReserve);

                        if (sQuery != null)
                        {
                            dbConnection.Execute(sQuery, sqlParameter);
                        }
                    }
                    else
                    {
                        resCounter.ResCode = 1;
                        resCounter.ResMsg = "예약석 할 수 없는 좌석입니다.";
                        result.AddProperty(HelperCommon.ResponseData, resCounter);

                        return result;
                    }
                }
                catch
                {
                }
            }
            else if (stateType == 3) // 예약 해제
            {
                try
                {
                    // Unreserving uses the same gate as reserving and writes 0 whatever the
                    // current flag is.
                    if (pcInfoState.UseState == 0 && pcInfoState.Trouble == false && pcInfoState.AdminLogin == false)
                    {
                        sqlParameter.Add("Reserve", 0);

                        sQuery = qm.GetQuery(Core.SQL.TableStartSql.UpdatePcInfoReserve);

                        if (sQuery != null)
                        {
                            dbConnection.Execute(sQuery, sqlParameter);
                        }
                    }
                    else
                    {
                        resCounter.ResCode = 1;
                        resCounter.ResMsg = "예약석 할 수 없는 좌석입니다.";
                        result.AddProperty(HelperCommon.ResponseData, resCounter);

                        return result;
                    }
                }
                catch
                {
                }
            }

            // Reached after any successful write, a skipped write, a null query or a swallowed
            // exception, so SUCCESS does not by itself prove the flag changed.
            resCounter.ResCode = COD.SUCCESS;
            resCounter.ResMsg = "성공";
            result.AddProperty(HelperCommon.ResponseData, resCounter);

            return result;
        }

        /// <summary>
        /// 9540. 관리자 로그인 모드 
        /// </summary>>
        /// <param name="shopNo"></param>
        /// <param name="receiveData"></param>
        public ResultParameter CounterAdminLogin(int shopNo, ReceiveCounterLogin receiveData)
        {
            // Switches a seat's admin login mode on (State 0) or off (State 1). It logs the change
            // and sends a blink notice only when the flag actually flips.
            ResultParameter result = new ResultParameter();
            ResultCounter resCounter = new ResultCounter();

            string adminName = receiveData.AdminName.Trim();
            int counterNo = receiveData.CounterNo;
            string counterIp = receiveData.CounterIP.Trim();
            int stateType = receiveData.State;              // 0: 로그인시작, 1: 로그인종료
            int pcNo = receiveData.PcNo;

            if (pcNo <= 0)
            {
                resCounter.ResCode = 797;
                resCounter.ResMsg = "잘못된 데이터 입니다.";
                result.AddProperty(HelperCommon.ResponseData, resCounter);

                return result;
            }

            DbConnection dbConnection = new DbConnection();
            QueryManager qm = new QueryManager();
            string sQuery;

            MySqlParameter sqlParameter = new MySqlParameter();
            sqlParameter.Add("ShopNo", shopNo);
            sqlParameter.Add("PcNo", pcNo);

            // 이미 이용중이면 pass / 점검중이면 pass / 이미 관리자모드 상태로 변경하였으면 pass
            CommonService cs = new CommonService();
            PcInfoState pcInfoState = cs.GetPcInfoState(shopNo, pcNo);

            if (stateType == 0) // 로그인시작
            {
                try
                {
                    // Admin login can start only on an idle seat that is not in trouble. Otherwise
                    // USE_ERR_FALSE is returned.
                    if (pcInfoState.UseState == 0 && pcInfoState.Trouble == false)
                    {
                        // If admin mode is already on, nothing is written, logged or notified, and
                        // the response is plain SUCCESS.
                        if (pcInfoState.AdminLogin == false)
                        {
                            sqlParameter.Add("AdminLogin", 1);

                            sQuery = qm.GetQuery(Core.SQL.TableStartSql.UpdatePcInfoAdminLogin);

                            if (sQuery != null)
                            {
                                dbConnection.Execute(sQuery, sqlParameter);
                            }

                            // System_Log
                            string sysMsg = "관리자 로그인 시작";
                            SystemLogService ssl = new SystemLogService();
                            // The log records the admin name, counter number and counter IP, with
                            // member number 0 and an empty member name.
                            ResultSystemLog resSystemLog = ssl.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.ADMIN_LOGIN_START, sysMsg, 0, "", 0, adminName,
                                counterNo, counterIp);
                            // The log goes in through AddListProperty, while the notice list below
                            // uses AddProperty.
                            result.AddListProperty(HelperCommon.SystemLog, resSystemLog);

                            List<ResultNotify> resultNotifyList = new List<ResultNotify>
                            {
                                new ResultNotify
                                {
                                    PcNo = pcNo,
                                    PositionType = 0,
                                    NotiType = NOTI.NOTI_TYPE_BLINK,
                                    NotiMsg = NOTI.NOTI_BLINK_ADMIN_LOGIN_START.ToString()
                                }
                            };

                            // A single blink notice at position 0 tells the seat that admin login
                            // has started.
                            result.AddProperty(HelperCommon.NotifyList, resultNotifyList);
                        }
                    }
                    else
                    {
                        resCounter.ResCode = COD.USE_ERR_FALSE;
                        resCounter.ResMsg = "관리자로그인 할 수 없는 좌석입니다.";
                        result.AddProperty(HelperCommon.ResponseData, resCounter);

                        return result;
                    }
                }
                catch
                {
                }
            }
            else if (stateType == 1) // 로그인종료
            {
                try
                {
                    // Ending admin login uses the same gate and acts only when the flag is
                    // currently on. It mirrors the start branch with the end log category and
                    // blink message.
                    if (pcInfoState.UseState == 0 && pcInfoState.Trouble == false)
                    {
                        if (pcInfoState.AdminLogin == true)
                        {
                            sqlParameter.Add("AdminLogin", 0);

                            sQuery = qm.GetQuery(Core.SQL.TableStartSql.UpdatePcInfoAdminLogin);

                            if (sQuery != null)
                            {
                                dbConnection.Execute(sQuery, sqlParameter);
                            }

                            // System_Log
                            string sysMsg = "관리자 로그인 종료";
                            SystemLogService ssl = new SystemLogService();
                            ResultSystemLog resSystemLog = ssl.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.ADMIN_LOGIN_END, sysMsg, 0, "", 0, adminName,
                                counterNo, counterIp);
                            result.AddListProperty(HelperCommon.SystemLog, resSystemLog);

                            List<ResultNotify> resultNotifyList = new List<ResultNotify>
                            {
                                new ResultNotify
                                {
                                    PcNo = pcNo,
                                    PositionType = 0,
                                    NotiType = NOTI.NOTI_TYPE_BLINK,
                                    NotiMsg = NOTI.NOTI_BLINK_ADMIN_LOGIN_END.ToString()
                                }
                            };

                            result.AddProperty(HelperCommon.NotifyList, resultNotifyList);
                        }
                    }
                    else
                    {
                        resCounter.ResCode = COD.USE_ERR_FALSE;
                        resCounter.ResMsg = "관리자로그인 할 수 없는 좌석입니다.";
                        result.AddProperty(HelperCommon.ResponseData, resCounter);

                        return result;
                    }
                }
                catch
                {
                }
            }

            // Like the start branch, this is reached with nothing written when State is neither 0
            // nor 1 or when the flag is already in the requested state.
            resCounter.ResCode = COD.SUCCESS;
            resCounter.ResMsg = "성공";
            result.AddProperty(HelperCommon.ResponseData, resCounter);

            return result;
        }

        /// <summary>
        /// 9541. 사장님으로 로그인 상태에서 사장님 배열(카드 번호 0)으로 무료석 시작
        /// </summary>>
        /// <param name="shopNo"></param>
        /// <param name="receiveData"></param>
        public ResultParameter CounterFreeLogin(int shopNo, ReceiveCounterFreeLogin receiveData)
        {
            // Starts a free-use session on an idle seat, using a shop guest card in place of a
            // member. The whole body is wrapped so that any exception returns COD.FAIL.
            ResultParameter result = new ResultParameter();
            ResultCounter resCounter = new ResultCounter();
            List<ResultNotify> resultNotifyList = new List<ResultNotify>();
            CommonService cs = new CommonService();

            string adminName = receiveData.AdminName.Trim();
            int counterNo = receiveData.CounterNo;
            string counterIp = receiveData.CounterIP.Trim();
            int freeUseTime = receiveData.FreeUseTime;
            int pcNo = receiveData.PcNo;

            // No pcNo range check is made here, so the seat-state lookup below runs for any value.
            try
            {
                DbConnection dbConnection = new DbConnection();
                QueryManager qm = new QueryManager();
                string sQuery = "";

                MySqlParameter sqlParameter = new MySqlParameter();
                sqlParameter.Add("ShopNo", shopNo);
                sqlParameter.Add("PcNo", pcNo);

                // 이미 이용중이면 pass / 점검중이면 pass / 이미 관리자모드 이면 pass
                PcInfoState pcInfoState = cs.GetPcInfoState(shopNo, pcNo);

                int freePcCnt = 0;
                int NowFreeCnt = 0;
                int guestNo = 0;

                // The seat must be idle, out of trouble and free of admin login. Otherwise code 15
                // is returned before any write.
                if (pcInfoState.UseState != 0 || pcInfoState.Trouble == true || pcInfoState.AdminLogin == true)
                {
                    resCounter.ResCode = 15;
                    resCounter.ResMsg = "무료사용을 시작할 수 없는 좌석입니다.";
                    result.AddProperty(HelperCommon.ResponseData, resCounter);

                    return result;
                }

                // 사장님이 아니면 무료사용좌석수 체크
                if (adminName != "사장님")
                {
                    // The free-seat limit applies to every admin name except the literal owner
                    // title, which skips this block.
                    sQuery = qm.GetQuery(Core.SQL.TableStartSql.SelectFreeCount);

                    if (sQuery != null)
                    {
                        var res = dbConnection.Query<dynamic>(sQuery, sqlParameter);
                        // If the query returns several rows, the last row's values win. A null
                        // column becomes 0.
                        foreach (var item in res)
                        {
                            freePcCnt = HelperCommon.NullVal(item.MaxFreeStart, 0);
                            NowFreeCnt = HelperCommon.NullVal(item.FreeUseCount, 0);
                        }
                    }

                    // 무료사용좌석수 초과 및 좌석수 체크
                    if (freePcCnt > 0 && freePcCnt < NowFreeCnt + 1)
                    {
                        // A limit of 0 means no limit. Example: limit 3 with 3 seats already free
                        // gives 3 < 4, which is rejected; with 2 free seats, 3 < 3 is false, so
                        // the start is allowed.
                        resCounter.ResCode = COD.CANT_START_SEAT_COUNT;
                        resCounter.ResMsg = "무료사용좌석수를 초과할 수 없습니다.";
                        result.AddProperty(HelperCommon.ResponseData, resCounter);

                        return result;
                    }
                }

                // 카드번호가 0번인 무료석 카드 번호 가져오기
                sQuery = qm.GetQuery(Core.SQL.TableStartSql.SelectGuestInfoMax);

                if (sQuery != null)
                {
                    // Reads the guest card number used as the member number for the free session.
                    // If the query is unavailable, guestNo stays 0.
                    guestNo = dbConnection.ExecuteScalarQuery<int>(sQuery, sqlParameter);
                }

                // 카드배열 번호가 하나도 없으면 
                if (guestNo <= 0)
                {
                    // With no usable card, FAIL_NO_GUEST is returned before anything is written.
                    resCounter.ResCode = COD.FAIL_NO_GUEST;
                    resCounter.ResMsg = "사용 할 수 있는 매장카드가 없습니다.";
                    result.AddProperty(HelperCommon.ResponseData, resCounter);

                    return result;
                }

                // 무료석 시작하기
                PcInfoDetail pcInfoDetail = new PcInfoDetail();
                PcUseInfoService pus = new PcUseInfoService();

                // PC사용정보 설정
                pus.Initialize_PcUseInfo(pcInfoDetail, shopNo, pcNo, guestNo, 1, null);

                // 무료석 설정
                pcInfoDetail.MemName = "무료사용";
                // The usage row is marked in use with the FREE_SEAT pay type, ticket 0 and money
                // 0. The requested freeUseTime becomes both the available time and the remaining
                // time.
                pcInfoDetail.UseState = COD.SEAT_USE_STATE_IN_USE;
                pcInfoDetail.PayType = PROC.FREE_SEAT;
                pcInfoDetail.TicketNo = 0;
                pcInfoDetail.TicketAvailTime = freeUseTime;
                pcInfoDetail.TicketRemainTime = freeUseTime;
                pcInfoDetail.TicketMoney = 0;

                // 1. 카드번호를 0번에서 9번으로 변경해주고
                sQuery = qm.GetQuery(Core.SQL.TableStartSql.UpdateGuestInfo);

                if (sQuery != null)
                {
                    // Moves the card's IsUse value from "0" to "9" before the usage row is
                    // written. If the insert throws, the card is left at "9" and the catch returns
                    // FAIL.
                    dbConnection.Execute(sQuery, new MySqlParameter(new { ShopNo = shopNo, IsUse = "0", MemNo = guestNo, IsUseNew = "9" }));
                }

                // 2. PC 정보를 넣어주고
                pus.InsertDB_PcUseInfo(shopNo, pcNo, pcInfoDetail);

                // 3. 카드번호를 다시 9번에서 1번으로 변경하여 준다.
                sQuery = qm.GetQuery(Core.SQL.TableStartSql.UpdateGuestInfo);

                if (sQuery != null)
                {
                    // After the usage row is stored, the card moves from "9" to "1", which
                    // completes the three-step sequence.
                    dbConnection.Execute(sQuery, new MySqlParameter(new { ShopNo = shopNo, IsUse = "9", MemNo = guestNo, IsUseNew = "1" }));
                }

                // 예약석이면 예약석 취소
                if (pcInfoState.Reserve)
                {
                    // As in the paid start, a reservation is cleared only after the session is
                    // stored, and Reserve = 0 is returned.
                    cs.SetPcInfoReserve(shopNo, pcNo, 0);

                    result.AddProperty(HelperCommon.Reserve, 0);
                }

                // 기기 블링크
                resultNotifyList.Add(new ResultNotify
                {
                    PcNo = pcNo,
                    PositionType = 0,
                    NotiType = NOTI.NOTI_TYPE_BLINK,
                    NotiMsg = NOTI.NOTI_BLINK_FREE_START.ToString()
                });

                // System_Log 남기기
                string sysMsg = "무료사용 시작";
                SystemLogService ssl = new SystemLogService();
                // The log is keyed by guestNo and the name "무료사용", together with the admin's
                // counter number and IP, and the visit and ticket keys come from the initialized
                // usage row.
                ResultSystemLog resSystemLog = ssl.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.FREE_START, sysMsg, guestNo, pcInfoDetail.MemName,
                    pcInfoDetail.GradeNo, adminName, counterNo, counterIp, pcInfoDetail.VisitKey, pcInfoDetail.TicketKey);

                resCounter.ResCode = COD.SUCCESS;
                resCounter.ResMsg = "성공";

                result.AddProperty(HelperCommon.ResponseData, resCounter);
                result.AddProperty(HelperCommon.PcUseInfo, pcInfoDetail);
                result.AddListProperty(HelperCommon.SystemLog, resSystemLog);
                result.AddProperty(HelperCommon.NotifyList, resultNotifyList);
            }
            catch
            {
                // Any exception in the body, including one from a database call, replaces the
                // response with COD.FAIL. Writes already made before the exception are not undone
                // here.
                resCounter.ResCode = COD.FAIL;
                resCounter.ResMsg = "실패";
                result.AddProperty(HelperCommon.ResponseData, resCounter);
            }

            return result;
        }
    }
}
