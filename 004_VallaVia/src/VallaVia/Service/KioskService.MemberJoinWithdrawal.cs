/*
 * Handles kiosk member sign-up, ID availability checks and cash settlement for a shop. Each method
 * returns a ResultParameter whose "ResponseData" entry carries the kiosk number, a result code and
 * a message. Sign-up and the ID check share one duplicate test: the trimmed ID is upper-cased,
 * encoded with HelperCommon.GetEncMemberID and counted through MemberService.GetMemIDCheck.
 * Sign-up then reads a member number, inserts the member row and writes a system log entry. Both
 * settlement entry points load the kiosk's info and hand off to a withdrawal routine chosen by
 * KioskType.
 */
using Dapper;
using VallaVia.Core;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System;
using System.Collections.Generic;
using System.Transactions;

namespace VallaVia.Service
{    
    public partial class KioskService
    {
        /// <summary>
        /// Holds no state, so an instance carries nothing between calls; each method builds its own
        /// service and database helpers.
        /// </summary>
        public KioskService()
        {

        }

        /// <summary>
        /// 키오스크 회원가입
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveData"></param>
        /// <returns></returns>
        public ResultParameter KioskMemberJoin(int shopNo, ReceiveKioskMemberJoin receiveData)
        {
            ResultParameter rtnMsg = new ResultParameter();
            ResultKiosk resultData = new ResultKiosk();

            CommonService commonService = new CommonService();

            int kioskNo = receiveData.KioskNo;
            // A null ID, name or password becomes an empty string and is then trimmed.
            string memID = HelperCommon.NullVal(receiveData.MemID, "").Trim();
            string memName = HelperCommon.NullVal(receiveData.MemName, "").Trim();
            string memPassword = HelperCommon.NullVal(receiveData.Pwd, "").Trim();
            int memNo = 0;
            // Fixed grade for kiosk sign-ups; the same value goes into the member row and into the
            // system log call.
            int memGrade = 3;

            // Upper-casing before encoding makes the lookup key case-insensitive: "abc" and "ABC"
            // give the same Search_MemID, so they count as one ID. This runs before the try, so an
            // exception here reaches the caller instead of producing code 800.
            string searchMemID = HelperCommon.GetEncMemberID(memID.ToUpper(),true);

            try
            {
                // The stored MemID keeps the caller's original casing; only Search_MemID is
                // upper-cased.
                memID = HelperCommon.GetEncMemberID(memID,true);
                // The password is upper-cased before MD5, so "Pass" and "PASS" produce the same
                // hash.
                memPassword = HelperCommon.MD5Encode(memPassword.ToUpper());
                // Sex and age group are fixed values for every kiosk sign-up, not taken from the
                // request.
                string memSex = HelperCommon.MemberInfos("2", true);
                int memAgeGroup = 5;

                DbConnection dbRcd = new DbConnection();
                QueryManager queryManager = new QueryManager();

                string sql;

                DynamicParameters param = new DynamicParameters();
                // ShopNo is the only bound parameter, and the member number query runs with it.
                param.Add("ShopNo", shopNo);

                MemberService memberService = new MemberService();
                
                //2021-02-16 (중복가입 체크)
                int chkDupMemID = memberService.GetMemIDCheck(shopNo, searchMemID);
                // A count above zero ends the call with code 1 before anything is written.
                if(chkDupMemID > 0)
                {
                    resultData.KioskNo = kioskNo;
                    resultData.ResultCode = 1;
                    resultData.ResultMsg = "이미 가입된 아이디 입니다.";

                    rtnMsg.AddProperty("ResponseData", resultData);
                    return rtnMsg;
                }

                //2021-01-13 회원번호 구하기
                sql = queryManager.GetQuery(MemberSql.SelectMaxMemNo, null, null);
                // If the query text is not found, memNo stays 0, and 0 is used for the new row and
                // the log text.
                if (sql != null)
                {
                    // The returned scalar becomes the new member's MemNo unchanged.
                    memNo = dbRcd.ExecuteScalarQuery<int>(sql, param);
                }

                // IsTemp 2 and IsPrivacyAgree 1 are fixed for kiosk sign-ups; the agreement time
                // is the server's local clock formatted as yyyy-MM-dd HH:mm:ss.
                Member member = new Member()
                {
                    ShopNo = shopNo,
                    MemNo = memNo,
                    MemName = memName,
                    MemID = memID,
                    MemPassword = memPassword,
                    MemAgeGroup = memAgeGroup,
                    MemGrade = memGrade,
                    MemSex = memSex,
                    IsTemp = 2,
                    Search_MemID = searchMemID,
                    IsPrivacyAgree = 1,
                    PrivacyAgreeDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                };

                // Dapper binds the Member object's properties to the query's named parameters.
                sql = queryManager.GetQuery(MemberSql.InsertMemberKiosk, null, null);
                if (sql != null)
                {
                    //2021-01-13 회원가입 키오스크에서 진행
                    dbRcd.Execute(sql, member);
                }

                //2021-01-13 카운터 중앙 접근권한 조회
                string accessAdmin = commonService.GetMainCounterAccessAdmin(shopNo);

                //2021-01-13 로그등록
                string description = string.Format("[{0}]({1}) 회원가입 완료", memName, memNo);

                // The log call gets 0 as its second argument and the access value fetched above;
                // its result is returned under "SystemLog".
                SystemLogService systemLogService = new SystemLogService();
                ResultSystemLog rsl = systemLogService.SetSystemLog(shopNo, 0, SystemLogCateEnum.MEMBER_REG, description, memNo, memName, memGrade, accessAdmin);

                resultData.KioskNo = kioskNo;
                resultData.ResultCode = 0;
                resultData.ResultMsg = "회원가입이 완료 되었습니다.";

                rtnMsg.AddProperty("ResponseData", resultData);
                // Sign-up adds its single log result with AddListProperty, while the settlement
                // methods add a whole list with AddProperty.
                rtnMsg.AddListProperty("SystemLog", rsl);
            }
            catch
            {
                // Any failure after the ID encoding, database errors included, is reported as code
                // 800 with no log entry. A row already inserted before the failure is not removed
                // here.
                resultData.KioskNo = kioskNo;
                resultData.ResultCode = 800;
                resultData.ResultMsg = "알수 없는 오류로 회원가입에 실패 했습니다. 카운터에 문의 하세요";

                rtnMsg.AddProperty("ResponseData", resultData);
            }

            return rtnMsg;
        }

        /// <summary>
        /// 키오스크 아이디 중복 확인
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveData"></param>
        /// <returns></returns>
        public ResultParameter KioskIDCheck(int shopNo, ReceiveKioskIDCheck receiveData)
        {
            ResultParameter rtnMsg = new ResultParameter();
            ResultKiosk resultData = new ResultKiosk();
                        
            int kioskNo = receiveData.KioskNo;
            string memID = HelperCommon.NullVal(receiveData.MemId, "").Trim();

            try
            {
                //암호화
                string searchMemID = HelperCommon.GetEncMemberID(memID.ToUpper(), true);

                MemberService memberService = new MemberService();

                //2021-02-16 (중복가입 체크)
                int chkDupMemID = memberService.GetMemIDCheck(shopNo, searchMemID);
                if (chkDupMemID > 0)
                {
                    resultData.KioskNo = kioskNo;
                    resultData.ResultCode = 1;
                    resultData.ResultMsg = "이미 가입된 아이디 입니다.";

                    rtnMsg.AddProperty("ResponseData", resultData);
                    return rtnMsg;
                }

                // Code 0 only means the ID was free when checked; KioskMemberJoin repeats the
                // check before inserting.
                resultData.KioskNo = kioskNo;
                resultData.ResultCode = 0;
                resultData.ResultMsg = "회원 가입이 가능한 아이디 입니다.";

                rtnMsg.AddProperty("ResponseData", resultData);
            }
            catch
            {
                // Here the encoding runs inside the try, so its exceptions also yield code 800.
                resultData.KioskNo = kioskNo;
                resultData.ResultCode = 800;
                resultData.ResultMsg = "알수 없는 오류로 인해 중복확인에 실패 했습니다\n 카운터에 문의 하십시오.";

                rtnMsg.AddProperty("ResponseData", resultData);
            }

            return rtnMsg;
        }

        /// <summary>
        /// 키오스크 정산 (카운터에서)
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveData"></param>
        /// <returns></returns>
        public ResultParameter KioskCashWithdrawalByCounter(int shopNo, ReceiveKioskCashWithdrawal receiveData)
        {
            ResultParameter rtnMsg = new ResultParameter();
            ResultKioskTid resultData = new ResultKioskTid();
            // Starts empty and stays empty when no branch below runs; each withdrawal routine
            // replaces it through its out parameter.
            List<ResultSystemLog> listSystemLog = new List<ResultSystemLog>();            

            CommonService commonService = new CommonService();            

            int kioskNo = receiveData.KioskNo;
            string kioskTid = receiveData.KioskTid;

            try
            {
                //2021-02-15
                KioskInfo kioskInfo = commonService.GetKioskInfo(shopNo, kioskNo);

                bool isRtn = false;

                // KioskType values other than 2, 3 and 4 leave isRtn false, so the response is
                // code 1 with no withdrawal attempt. If kioskInfo is null, reading KioskType
                // throws and the catch reports 800.
                if (kioskInfo.KioskType == 2)
                {   //대형 키오스크
                    isRtn = KioskWithdrawal(shopNo, receiveData, kioskInfo, out listSystemLog);
                }
                else if (kioskInfo.KioskType == 3)
                {   //소형 초박형 키오스크
                    isRtn = KioskWithdrawal_Lite(shopNo, receiveData, kioskInfo, out listSystemLog);
                }
                else if(kioskInfo.KioskType == 4)
                {   //코인교환기
                    isRtn = KioskWithdrawal_Coin(shopNo, receiveData, kioskInfo, out listSystemLog);
                }

                // The routine's bool picks code 0 or code 1; its log list is returned either way.
                if (isRtn)
                {
                    resultData.ResultCode = 0;
                    resultData.ResultMsg = "성공";
                }
                else
                {
                    resultData.ResultCode = 1;
                    resultData.ResultMsg = "실패";
                }

                resultData.KioskNo = kioskNo;
                resultData.KioskTid = kioskTid;

                rtnMsg.AddProperty("ResponseData", resultData);
                rtnMsg.AddProperty("SystemLog", listSystemLog);
            }
            catch
            {
                // The exception path leaves KioskTid unset and adds no "SystemLog" entry.
                resultData.KioskNo = kioskNo;
                resultData.ResultCode = 800;
                resultData.ResultMsg = "실패";

                rtnMsg.AddProperty("ResponseData", resultData);
            }

            return rtnMsg;
        }

        /// <summary>
        /// 키오스크 정산 (키오스크에서)
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveData"></param>
        /// <returns></returns>
        public ResultParameter KioskCashWithdrawalByKiosk(int shopNo, ReceiveKioskCashWithdrawal receiveData)
        {
            // Has the same steps as KioskCashWithdrawalByCounter: kiosk lookup, dispatch by type
            // and result codes; only the entry point differs, so a change to one needs the same
            // change in the other.
            ResultParameter rtnMsg = new ResultParameter();
            ResultKioskTid resultData = new ResultKioskTid();
            List<ResultSystemLog> listSystemLog = new List<ResultSystemLog>();

            CommonService commonService = new CommonService();

            int kioskNo = receiveData.KioskNo;
            string kioskTid = receiveData.KioskTid;

            try
            {
                //2021-02-15
                KioskInfo kioskInfo = commonService.GetKioskInfo(shopNo, kioskNo);

                bool isRtn = false;

                if (kioskInfo.KioskType == 2)
                {   //대형 키오스크
                    isRtn = KioskWithdrawal(shopNo, receiveData, kioskInfo, out listSystemLog);
                }
                else if(kioskInfo.KioskType == 3)
                {   //소형 초박형 키오스크
                    isRtn = KioskWithdrawal_Lite(shopNo, receiveData, kioskInfo, out listSystemLog);
                }
                else if(kioskInfo.KioskType == 4)
                {   //코인교환기
                    isRtn = KioskWithdrawal_Coin(shopNo, receiveData, kioskInfo, out listSystemLog);
                }

                if (isRtn)
                {
                    resultData.ResultCode = 0;
                    resultData.ResultMsg = "성공";
                }
                else
                {
                    resultData.ResultCode = 1;
                    resultData.ResultMsg = "실패";
                }

                resultData.KioskNo = kioskNo;
                resultData.KioskTid = kioskTid;
                
                rtnMsg.AddProperty("ResponseData", resultData);
                // The log list from the chosen routine is returned whole, including when it is
                // empty.
                rtnMsg.AddProperty("SystemLog", listSystemLog);
            }
            catch
            {
                // As on the counter side, an exception yields code 800 without KioskTid or a log
                // list.
                resultData.KioskNo = kioskNo;
                resultData.ResultCode = 800;
                resultData.ResultMsg = "실패";

                rtnMsg.AddProperty("ResponseData", resultData);
            }

            return rtnMsg;
        }

     }
}
