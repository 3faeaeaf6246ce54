/*
 * Checks whether a kiosk user may log in and, if so, returns their member details, total remaining
 * time and the tickets the kiosk may sell them. A guest first passes an entry-time check. The
 * member is then resolved either by member number or by looking up the encrypted ID. Age and
 * regular-customer login limits follow, and then a ticket query filtered by grade, kiosk
 * visibility and payment method. Every outcome is a ResultParameter holding "ResponseData", plus
 * "SystemLog" when a login was blocked and logged.
 */
using Google.Protobuf;
using MySql.Data.MySqlClient;
using Dapper;
using VallaVia.Common;
using VallaVia.Core;
using VallaVia.Core.SQL;
using VallaVia.Interface;
using VallaVia.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using static Dapper.SqlMapper;

namespace VallaVia.Service
{
    /// <summary>
    /// 키오스크 서비스 API 클래스
    /// </summary>
    public partial class KioskService
    {
        /// <summary>
        /// 로그인 체크 및 회원정보, 잔여시간, 매표 정보
        /// </summary>
        public ResultParameter KioskTicketList(int shopNo, ReceiveKioskTicketList receiveData)
        {
            // Single container returned on every path; callers read it by the keys "ResponseData"
            // and, on blocked paths only, "SystemLog".
            ResultParameter resultParameter = new ResultParameter();
            // Filled step by step; the echo fields set below, before the try, are present in every
            // response, including failures.
            ResultKioskTicketList responseResult = new ResultKioskTicketList();

            // Collects the log entries created when a login is blocked, so the caller receives
            // them with the response.
            List<ResultSystemLog> SystemLog = new List<ResultSystemLog>();

            CommonService commonService = new CommonService();
            SystemLogService systemLogService = new SystemLogService();

            int kioskNo = receiveData.KioskNo;
            string memID = receiveData.MemID;
            int isMember = receiveData.IsMember;
            int isJallafen = receiveData.IsJallafen;
            int paymentMethod = receiveData.PaymentMethod;

            // Used as given on the memNo path; the ID lookup path overwrites it with the stored
            // member number.
            int memNo = receiveData.MemNo;
            string memName = "";
            // Default grade 1 selects the non-grade ticket filter below; a lookup that finds a
            // null grade sets 0, which takes the same branch.
            int memGrade = 1;
            int memRegular = 0;
            int restRemainTime = 0;
            int memAgeGroup = 5;    //나이 기준 정보가 없을 경우에 20대가 기본

            List<ResultKioskTicketInfo> ResultTicketList = new List<ResultKioskTicketInfo>();

            // memID must be non-null: this runs before the try, so a null throws to the caller
            // instead of producing the FAIL response. Uppercasing before encoding makes the lookup
            // key the same whatever case was typed.
            string memIDEnc = HelperCommon.GetEncMemberID(memID.ToUpper(), true);
            // Fetched once and passed to every system log entry this method writes.
            string cameraAccess = commonService.GetMainCounterAccessAdmin(shopNo);

            responseResult.MemID = memID;
            responseResult.IsMember = isMember;
            responseResult.IsJallafen = isJallafen;

            try
            {
                // Created inside the try so connection or query errors end in the FAIL response
                // rather than escaping.
                DbConnection pooledDbConnection = new DbConnection();
                QueryManager queryManager = new QueryManager();

                // Only guests get the entry-time check; a guest who is not blocked falls through
                // to the same member lookup as everyone else.
                if (isMember == 0)  // 비회원
                {
                    // 출입 가능 시간 체크
                    if (commonService.GetTimeLimit(shopNo, (int)LimitType.GuestLimitTime, out int banTime))
                    {
                        ResultSystemLog result = systemLogService.SetSystemLog_Kiosk(shopNo,                       // 매장번호
                                                                                     0,                             // 회원
                                                                                     SystemLogCateEnum.GUEST_LIMIT, // 로그구분
                                                                                     "비회원 출입제한 시간으로 로그인 차단", // 결과메시지
                                                                                     memNo,                         // 회원번호
                                                                                     memName,                       // 회원명
                                                                                     memGrade,                      // 회원등급
                                                                                     kioskNo,                       // 키오스크번호
                                                                                     cameraAccess,                  // 중앙카메라 접속계정
                                                                                     null,                          // 티켓번호
                                                                                     null,                          // 티켓명
                                                                                     null                           // 시간
                                                                                     );
                        // Only blocked paths add to SystemLog, so its presence tells the caller a
                        // block was recorded.
                        SystemLog.Add(result);

                        responseResult.ResultCode = (int)KioskTicketListStatus.GUEST_LIMIT;  // 비회원 출입제한 시간
                        responseResult.ResultMsg = "비회원 출입제한 시간입니다.";

                        // Returns early with both ResponseData and SystemLog; no member lookup or
                        // ticket query runs for a blocked guest.
                        resultParameter.AddProperty("ResponseData", responseResult);
                        resultParameter.AddProperty("SystemLog", SystemLog);

                        return resultParameter;
                    }
                }

                // Stays false unless one of the two lookups below confirms a member; false leads
                // to the WRONG_MEMIFO response.
                bool isMemberCheck = false;

                #region 로그인+잔여시간정보+회원권정보
                string sql2 = string.Empty;
                // Two ways to identify the member: with IsJallafen 1 and a positive number, by
                // member number; otherwise by encrypted ID. A number of 0 or less with IsJallafen
                // 1 still uses the ID path.
                if (isJallafen == 1 && memNo > 0)
                {
                    // 피카플레이 회원번호로 회원정보 확정
                    isMemberCheck = commonService.GetMemberInfo(shopNo, memNo, out Member member) == 1;
                    if (isMemberCheck)
                    {
                        memID = member.MemID;
                        memName = member.MemName;
                        memGrade = member.MemGrade;
                        memRegular = member.MemRegular;
                        memAgeGroup = member.MemAgeGroup;
                    }
                }
                else
                {
                    // If no query text is returned, no lookup happens and the request ends as
                    // wrong member info.
                    sql2 = queryManager.GetQuery(MemberSql.SelectIdCheck);

                    if (sql2 != null)
                    {
                        // Only the first matching row is used; the break stops after it, so
                        // duplicate IDs resolve to whichever row the query returns first.
                        foreach (dynamic item in pooledDbConnection.Query<dynamic>(sql2, new
                        {
                            ShopNo = shopNo,
                            Search_MemID = memIDEnc,
                        }))
                        {
                            isMemberCheck = true;
                            // NullVal substitutes the given default for null columns, so a missing
                            // grade becomes 0 and a missing age group 0, not the initial 1 and 5.
                            memNo = HelperCommon.NullVal(item.MemNo, 0);
                            memName = HelperCommon.NullVal(item.MemName, "");
                            memGrade = HelperCommon.NullVal(item.MemGrade, 0);
                            memRegular = HelperCommon.NullVal(item.MemRegular, 0);
                            memAgeGroup = HelperCommon.NullVal(item.MemAgeGroup, 0);

                            break;
                        }
                    }
                }

                // This response carries only ResponseData; no log entry is written for a failed
                // lookup.
                if (!isMemberCheck)
                {
                    responseResult.ResultCode = (int)KioskTicketListStatus.WRONG_MEMIFO;  // 아이디 체크
                    responseResult.ResultMsg = "회원정보를 잘못 입력하였습니다.\n확인 후 재시도 해주세요.";

                    resultParameter.AddProperty("ResponseData", responseResult);

                    return resultParameter;
                }

                // 잔여시간 체크
                restRemainTime = commonService.GetMemberTicketTotalRemainTime(shopNo, memNo);

                // The limit depends on the age group and regular flag resolved above. Both limited
                // cases log under the GUEST_LIMIT category and return MEMBER_LIMIT, differing only
                // in log text and message.
                MemberLoginCheckType memberLoginCheck = commonService.GetMemberLoginLimitCheck(shopNo, memAgeGroup, memRegular);
                switch (memberLoginCheck)
                {
                    case MemberLoginCheckType.MinorLoginLimit:
                        {
                            // 미성년자인 경우 로그인 제한 체크
                            ResultSystemLog result = systemLogService.SetSystemLog_Kiosk(shopNo,                       // 매장번호
                                                                                         0,                             // 회원
                                                                                         SystemLogCateEnum.GUEST_LIMIT, // 로그구분
                                                                                         "미성년자 출입제한 시간으로 로그인 차단",  // 결과메시지
                                                                                         memNo,                         // 회원번호
                                                                                         memName,                       // 회원명
                                                                                         memGrade,                      // 회원등급
                                                                                         kioskNo,                       // 키오스크번호
                                                                                         cameraAccess,                  // 중앙카메라 접속계정
                                                                                         null,                          // 티켓번호
                                                                                         null,                          // 티켓명
                                                                                         null                           // 시간
                                                                                         );
                            SystemLog.Add(result);

                            responseResult.ResultCode = (int)KioskTicketListStatus.MEMBER_LIMIT;   // 출입제한
                            responseResult.ResultMsg = "미성년자 출입제한 시간입니다.";
                        }
                        break;
                    case MemberLoginCheckType.NomalLoginLimit:
                        {
                            // 일반회원 제한 외 로그인 제한 체크
                            ResultSystemLog result = systemLogService.SetSystemLog_Kiosk(shopNo,                       // 매장번호
                                                                                         0,                             // 회원
                                                                                         SystemLogCateEnum.GUEST_LIMIT, // 로그구분
                                                                                         "일반회원 출입제한 시간으로 로그인 차단",  // 결과메시지
                                                                                         memNo,                         // 회원번호
                                                                                         memName,                       // 회원명
                                                                                         memGrade,                      // 회원등급
                                                                                         kioskNo,                       // 키오스크번호
                                                                                         cameraAccess,                  // 중앙카메라 접속계정
                                                                                         null,                          // 티켓번호
                                                                                         null,                          // 티켓명
                                                                                         null                           // 시간
                                                                                         );
                            SystemLog.Add(result);

                            responseResult.ResultCode = (int)KioskTicketListStatus.MEMBER_LIMIT;   // 출입제한
                            responseResult.ResultMsg = "단골손님 외에 로그인이 제한된 시간입니다.";
                        }
                        break;
                    case MemberLoginCheckType.Normal:
                        {
                            //nothing..
                        }
                        break;
                }

                // Any value other than Normal returns here with the code the switch set, plus the
                // log collected so far.
                if (memberLoginCheck != MemberLoginCheckType.Normal)   // 정상 로그인이 아니라면
                {
                    resultParameter.AddProperty("ResponseData", responseResult);
                    resultParameter.AddProperty("SystemLog", SystemLog);

                    return resultParameter;
                }
                #endregion

                #region 회원권정보
                string sql = string.Empty;

                // ShopNo and GradeNo are always bound, although GradeNo is referenced only by the
                // grade filter added for grades above 1.
                DynamicParameters parameters = new DynamicParameters();
                parameters.Add("ShopNo", shopNo, null, null, null);
                parameters.Add("GradeNo", memGrade, null, null, null);

                // WHERE 조건
                List<string> wheres = new List<string>();
                // Example: grade 3 lists ticket types 0 and 1 limited to grade 0 or 3; grade 1 or
                // 0 lists types 0 and 2 with no grade restriction.
                if (memGrade > 1)
                {
                    wheres.Add(" ( A.MemberType IN (0, 1) AND B.MemGradeNo IN (0, @GradeNo) ) ");
                }
                else
                {
                    wheres.Add(" A.MemberType IN (0, 2) ");
                }

                // Substring match, so a ViewArea value containing 2 anywhere in it qualifies the
                // ticket for the kiosk.
                wheres.Add(" A.ViewArea LIKE '%2%' ");  // 키오스크 

                // 0 means card and 1 means cash; any other value adds no payment filter, so
                // tickets for every payment method are listed.
                if (paymentMethod == 0)
                {
                    wheres.Add(" A.KioskPayMethod LIKE '%1%' ");            // 카드
                }
                else if (paymentMethod == 1)
                {
                    wheres.Add(" A.KioskPayMethod LIKE '%2%' ");            // 현금
                }

                // The query manager receives the condition list together with the query key; a
                // null result leaves the ticket list empty, and the request still succeeds.
                sql = queryManager.GetQuery(CommonSql.SelectKioskTicketList, wheres);
                if (sql != null)
                {
                    foreach (dynamic item in pooledDbConnection.Query<dynamic>(sql, parameters))
                    {
                        // Column names differ from the response fields: AvailTime becomes
                        // TicketTime, TicketMoney becomes TicketPrice and Buyable becomes
                        // CanBuyGoods. ServiceGoods and AvailableTime are JSON text, so a
                        // malformed value in any row throws and turns the whole request into FAIL.
                        ResultKioskTicketInfo ticketInfo = new ResultKioskTicketInfo()
                        {
                            TicketNo = HelperCommon.NullVal(item.TicketNo, 0),
                            TicketName = HelperCommon.NullVal(item.TicketName, ""),
                            TicketTime = HelperCommon.NullVal(item.AvailTime, 0),
                            TicketPrice = HelperCommon.NullVal(item.TicketMoney, 0),
                            PayMethod = HelperCommon.NullVal(item.KioskPayMethod, ""),
                            CanBuyGoods = HelperCommon.NullVal(item.Buyable, 0),
                            IsAccum = HelperCommon.NullVal(item.IsAccum, 0),
                            ExpirePeriod = HelperCommon.NullVal(item.ExpirePeriod, 0),
                            ServiceGoods = JsonConvert.DeserializeObject<List<ResultKioskTicketServiceGoods>>(item.ServiceGoods),
                            AvailableTime = JsonConvert.DeserializeObject<List<ResultKioskTicketAvailableTime>>(item.AvailableTime)
                        };

                        ResultTicketList.Add(ticketInfo);
                    }
                }
                #endregion

                // 식사, 자율 상태값
                bool resttime = commonService.IsGoodsRestTime(shopNo, out string restTimeBeginTime, out string restTimeEndTime);
                // Only the boolean results reach the response, as 1 or 0; the begin and end times
                // returned with them are not sent.
                bool selfTime = commonService.IsGoodsSelfManage(shopNo, out string selfBeginTime, out string selfEndTime);

                #region 성공
                // Reached only after the member passed every check and the ticket query finished.
                responseResult.ResultCode = (int)KioskTicketListStatus.SUCCESS;  // 성공
                responseResult.ResultMsg = "성공";

                // Member fields are filled only here, so any early return or failure response goes
                // out without them.
                responseResult.MemNo = memNo;
                responseResult.MemID = memID;
                responseResult.MemName = memName;
                responseResult.MemberGradeNo = memGrade;
                responseResult.RemainTime = restRemainTime;
                responseResult.RestTimeStatus = resttime ? 1 : 0;
                responseResult.SelfManageTimeStatus = selfTime ? 1 : 0;
                // Always sent as an empty string by this method.
                responseResult.CraftBoxKey = "";

                responseResult.TicketList = ResultTicketList;

                // The success response carries no SystemLog entry, because nothing is logged on
                // this path.
                resultParameter.AddProperty("ResponseData", responseResult);
                #endregion
            }
            catch (Exception)
            {
                // Any exception in the try, from the database, the query manager or JSON parsing,
                // ends here. The exception itself is not kept, and no SystemLog is returned.
                responseResult.ResultCode = (int)KioskTicketListStatus.FAIL;
                responseResult.ResultMsg = "실패";
                resultParameter.AddProperty("ResponseData", responseResult);
            }

            // Reached after success or the catch; both early-return paths inside the try have
            // already returned.
            return resultParameter;
        }
    }
}
