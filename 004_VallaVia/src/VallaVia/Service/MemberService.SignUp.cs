/*
 * Handles three client requests against one shop: registering a new member, checking whether a
 * member ID is free, and summarising the current member's PC session. Each method builds a
 * ResultParameter whose "ResponseData" entry holds a result code and message. On early rejection
 * the method returns at once with only that entry. Sign-up and the ID check share GetMemIDCheck,
 * fed with GetEncMemberID of the upper-cased ID, so both reach the same answer for IDs differing
 * only in letter case. Sign-up reads the shop's member config, picks the next member number,
 * inserts the row, and then writes a system log. It also queues a kiosk notification. Any
 * exception inside the main try block becomes an Error_Retry response.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;

namespace VallaVia.Service
{
    public partial class MemberService
    {
        public MemberService() { }

        #region client

        /// <summary>
        /// Registers a member for shopNo. Inputs are trimmed and null-defaulted, search keys are
        /// derived, and values are passed through GetEncMemberID or MemberInfos. The request is
        /// then checked in this order: required fields, duplicate ID, identity certification,
        /// default grade. On success the response carries "ResponseData", a "SystemLog" list entry
        /// and "NotifyList".
        /// </summary>
        public ResultParameter ClientSignUp(int shopNo, ReceiveClientSignUp receiveData)
        {
            ResultParameter result = new ResultParameter();
            ResultClient resultData = new ResultClient();

            List<ResultNotify> notifyList = new List<ResultNotify>();

            CommonService commonService = new CommonService();

            // The requesting PC number is used later as the notification target and in the system
            // log.
            int receivePcNo = receiveData.PcNo;

            string receiveId = HelperCommon.NullVal(receiveData.Id, "").Trim();
            string receiveName = HelperCommon.NullVal(receiveData.Name, "").Trim();
            string receivePassword = HelperCommon.NullVal(receiveData.Password, "").Trim();
            string receiveBirth = HelperCommon.NullVal(receiveData.BirthDate, "").Trim();
            // Sex is an int defaulting to EnumMemberGender.Unknown and is stored as its numeric
            // string.
            string receiveSex = HelperCommon.NullVal(receiveData.Sex, (int)EnumMemberGender.Unknown).ToString();
            string receiveHP = HelperCommon.NullVal(receiveData.PhoneNumber, "").Trim();
            string receiveParent_HP = HelperCommon.NullVal(receiveData.ParentPhoneNumber, "").Trim();
            string receiveAddr1 = HelperCommon.NullVal(receiveData.Address1, "").Trim();
            string receiveAddr2 = HelperCommon.NullVal(receiveData.Address2, "").Trim();
            string receiveAddr3 = HelperCommon.NullVal(receiveData.Address3, "").Trim();
            int receiveSms = HelperCommon.NullVal(receiveData.IsSmsConsent, 0);
            string receiveCI = HelperCommon.NullVal(receiveData.CI, "").Trim();

            int memNo = 0;
            // Stays COMMON unless the shop's default grade is applied further down.
            int memGrade = (int)MemberGradeEnum.COMMON;

            //회원ID InDexing
            string memIdIndexing = HelperCommon.GetEncMemberID(receiveId.ToUpper());
            //전화번호 InDexing
            string memHp1 = "";
            string memHp2 = "";
            // -1 marks an unknown age when no birth date was sent, and it is passed to GetAgeGroup
            // as is.
            int memAge = -1;
            int memCert = 0;
            int memBirthYear = 0;

            // Only a three-part dashed number fills the search keys: "010-1234-5678" gives memHp1
            // "1234" and memHp2 "5678". Any other shape leaves both empty.
            if (receiveHP != "")
            {
                try
                {
                    string[] phones = receiveHP.Split('-');
                    if (phones.Length == 3)
                    {
                        memHp1 = phones[1].Trim();
                        memHp2 = phones[2].Trim();
                    }
                }
                catch
                {
                }
            }
            // Takes the year from the first dash-separated part, so "2010-03-15" gives 2010. A
            // part that does not parse leaves memBirthYear at 0.
            if (receiveBirth != "")
            {
                memAge = HelperCommon.GetAge(receiveBirth);
                try
                {
                    memBirthYear = int.Parse(receiveBirth.Split('-')[0].Trim());
                }
                catch
                {
                }
            }
            // Sending a CI value marks the member as certified through NCIS.
            if (receiveCI != "")
            {
                memCert = (int)IsCertEnum.NCIS;
            }

            try
            {
                bool isCertification = false;

                int receiveDefaultGrade = 0;

                // From here on, the ID, birth date, sex and phone fields hold transformed values.
                // The earlier search keys and memAge were taken from the untransformed inputs.
                receiveId = HelperCommon.GetEncMemberID(receiveId);
                receiveBirth = HelperCommon.MemberInfos(receiveBirth);
                receiveSex = HelperCommon.MemberInfos(receiveSex);
                receiveHP = HelperCommon.MemberInfos(receiveHP);
                memHp1 = HelperCommon.MemberInfos(memHp1);
                memHp2 = HelperCommon.MemberInfos(memHp2);
                receiveParent_HP = HelperCommon.MemberInfos(receiveParent_HP);

                DbConnection db = new DbConnection();
                QueryManager query = new QueryManager();
                string sql = "";

                DynamicParameters dynamicParameters = new DynamicParameters();
                // The same parameter set, holding only ShopNo, is reused for the max member number
                // query below.
                dynamicParameters.Add("ShopNo", shopNo);

                sql = query.GetQuery(PcbangConfigSql.SelectPcbangConfigMember);

                if (sql != null)
                {
                    IEnumerable<dynamic> rows = db.Query<dynamic>(sql, dynamicParameters);

                    // If the config query returns several rows the last one wins. With no rows,
                    // certification stays off and the default grade stays 0.
                    foreach (dynamic row in rows)
                    {
                        //인증 연령 확인
                        isCertification = (HelperCommon.NullVal(row.IsCert, 0) == 1);
                        //기본회원 등급 설정
                        receiveDefaultGrade = HelperCommon.NullVal(row.DefaultGrade, 0);
                    }
                }

                if (string.IsNullOrWhiteSpace(receiveId) || string.IsNullOrWhiteSpace(receiveName) || string.IsNullOrWhiteSpace(receivePassword))
                {
                    resultData.Result = (int)RequestResultCode.Invalid_Parameter_Values;
                    resultData.Message = "회원가입 정보를 입력해 주세요.";

                    result.AddProperty("ResponseData", resultData);
                    return result;
                }

                //IDIndexing
                if (this.GetMemIDCheck(shopNo, memIdIndexing) > 0)
                {
                    resultData.Result = (int)RequestResultCode.Duplicate_Member_ID;
                    resultData.Message = "이미 가입한 회원입니다.";

                    result.AddProperty("ResponseData", resultData);
                    return result;
                }
                //본인인증 필수 체크
                if (isCertification && receiveCI == "")
                {
                    resultData.Result = (int)RequestResultCode.CertificationProfileNo;
                    resultData.Message = "본인인증 정보가 없습니다.";

                    result.AddProperty("ResponseData", resultData);
                    return result;
                }
                //회원 기본 등급, 일반회원 아님
                if (receiveDefaultGrade != 0)
                {

                    bool isGradeValid = false;
                    int gradeIdx = receiveDefaultGrade;
                    string gradeName = "";

                    // If the configured grade is not valid for the shop, the code falls back to
                    // COMMON.
                    this.GetMemGradeCheck(shopNo, receiveDefaultGrade, out isGradeValid, out gradeName);
                    if (!isGradeValid)
                    {
                        gradeIdx = (int)MemberGradeEnum.COMMON;
                        gradeName = "일반회원";
                    }

                    //기본 등급을 18세 이하만 적용
                    if (receiveBirth != "" && memAge <= 18)
                    {
                        memGrade = gradeIdx;
                    }
                }

                sql = query.GetQuery(MemberSql.SelectMaxMemNo);

                if (sql != null)
                {
                    // The scalar from SelectMaxMemNo becomes the new MemNo unchanged and is also
                    // reused in the log message.
                    memNo = db.ExecuteScalarQuery<int>(sql, dynamicParameters);
                }

                Member createMember = new Member()
                {
                    ShopNo = shopNo,
                    MemNo = memNo,
                    MemName = receiveName,
                    MemID = receiveId,
                    MemPassword = receivePassword,
                    MemAgeGroup = HelperCommon.GetAgeGroup(memAge),
                    MemGrade = memGrade,
                    MemCert = memCert,
                    MemCertInfo = receiveCI,
                    MemBirth = receiveBirth,
                    MemBirthYear = memBirthYear,
                    MemSex = receiveSex,
                    MemHP = receiveHP,
                    MemAddr1 = receiveAddr1,
                    MemAddr2 = receiveAddr2,
                    MemAddr3 = receiveAddr3,
                    MemSms = receiveSms,
                    Search_MemID = memIdIndexing,
                    Search_MemHp1 = memHp1,
                    Search_MemHp2 = memHp2,
                    ParentHP = receiveParent_HP,

                    IsPrivacyAgree = 1,
                    PrivacyAgreeDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),


                };

                sql = query.GetQuery(MemberSql.InsertMember);
                if (sql != null)
                {
                    // The affected row count is not checked, so the code continues to the
                    // notification and log either way.
                    var rows = db.Execute(sql, createMember);
                }

                //키오스크 화면에 회원가입 완료 메시지
                notifyList.Add(new ResultNotify()
                {
                    PcNo = receivePcNo,
                    PositionType = (int)NotifyPositionEnum.KIOSK,
                    NotiType = (int)NotifyTypeEnum.SUCCESS,
                    NotiMsg = ((int)KioskReqCodeEnum.KIOSK_REQ_PC_SIGNUP).ToString()
                });

                // Passed to the system log alongside the member's number, name and grade.
                string opAdminAccessMain = commonService.GetMainCounterAccessAdmin(shopNo);

                //시스템로그 저장
                string logMsg = string.Format("[{0}]({1}) 회원가입 완료", receiveName, memNo);

                SystemLogService systemLogService = new SystemLogService();
                ResultSystemLog resultSystemLog = systemLogService.SetSystemLog(shopNo, receivePcNo, SystemLogCateEnum.MEMBER_REG, logMsg, Convert.ToInt32(memNo), receiveName, Convert.ToInt32(memGrade), opAdminAccessMain);

                resultData.Result = (int)RequestResultCode.Success;
                resultData.Message = "성공";

                result.AddProperty("ResponseData", resultData);

                // SystemLog is added with AddListProperty while the other entries use AddProperty.
                result.AddListProperty("SystemLog", resultSystemLog);
                result.AddProperty("NotifyList", notifyList);
            }
            catch
            {
                resultData.Result = (int)RequestResultCode.Error_Retry;
                resultData.Message = "회원가입을 하지 못했습니다.";

                result.AddProperty("ResponseData", resultData);
            }

            return result;
        }

        /// <summary>
        /// Answers whether a member ID is still free for the shop. It uses the same upper-cased
        /// search key and GetMemIDCheck call as ClientSignUp, so both accept or reject the same
        /// IDs.
        /// </summary>
        public ResultParameter ClientIDCheck(int shopNo, ReceiveClientIDCheck receiveData)
        {
            ResultParameter result = new ResultParameter();
            ResultClient resultData = new ResultClient();
            int receivePcNo = receiveData.PcNo;

            string receiveId = HelperCommon.NullVal(receiveData.Id, "").Trim();

            try
            {
                //회원ID InDexing
                string memIdIndexing = HelperCommon.GetEncMemberID(receiveId.ToUpper());
                if (this.GetMemIDCheck(shopNo, memIdIndexing) > 0)
                {
                    resultData.Result = (int)RequestResultCode.Duplicate_Member_ID;
                    resultData.Message = "이미 가입된 아이디 입니다.";

                    result.AddProperty("ResponseData", resultData);
                    return result;
                }

                resultData.Result = (int)RequestResultCode.Success;
                resultData.Message = "회원 가입이 가능한 아이디 입니다.";

                result.AddProperty("ResponseData", resultData);
            }
            catch
            {
                resultData.Result = (int)RequestResultCode.Error_Retry;
                resultData.Message = "아이디 찾기가 실패 하였습니다.";

                result.AddProperty("ResponseData", resultData);
            }

            return result;
        }

        /// <summary>
        /// Builds the member-info screen for a logged-in PC: elapsed and deducted times since the
        /// previous snapshot, ticket and order totals, and credit. The PC number, PC state and
        /// member number are checked before the try block, so those rejections return without a
        /// message.
        /// </summary>
        public ResultParameter ClientMemberInfo(int shopNo, ReceiveClient receiveData)
        {
            ResultParameter result = new ResultParameter();
            ResultClientMemberInfo resultData = new ResultClientMemberInfo();

            CommonService commonService = new CommonService();

            int receivePcNo = receiveData.PcNo;
            PcInfoDetail receivePcUseInfo = receiveData.PcUseInfo;             //PC 사용 정보
            List<PaidGameUseInfo> receivePaidGameUseList = receiveData.PaidGameUseList;   //유료게임 사용 정보 리스트

            // Formatting and reparsing now drops fractional seconds, so registDate is the current
            // time to the second.
            DateTime registDate = DateTime.Parse(string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now));

            if (receivePcNo <= 0)
            {
                resultData.Result = (int)RequestResultCode.Empty_Value_If_Required;

                result.AddProperty("ResponseData", resultData);
                return result;
            }

            PcInfoState pcInfoState = commonService.GetPcInfoState(shopNo, receivePcNo);
            // A PC whose session has ended or that is flagged with a trouble state is refused with
            // Server_Comm_Already_Connected.
            if (pcInfoState.UseState == PcUseState.PCEND || pcInfoState.Trouble)
            {
                resultData.Result = (int)RequestResultCode.Server_Comm_Already_Connected;

                result.AddProperty("ResponseData", resultData);
                return result;
            }

            if (receivePcUseInfo.MemNo == 0)
            {
                resultData.Result = (int)RequestResultCode.Empty_Value_If_Required;

                result.AddProperty("ResponseData", resultData);
                return result;
            }

            try
            {
                //DB에서 이용중인 시간 및 잔여시간 계산
                PcUseInfoService pcUseInfoService = new PcUseInfoService();
                // The out values are not used here. The fields read below come from
                // receivePcUseInfo after this call has received it.
                pcUseInfoService.GetPcUseInfoRemainTime(shopNo, receivePcNo, receivePcUseInfo, receivePaidGameUseList, registDate, out DateTime logEndDate, out DayUseTime dayUseTime);

                int serviceTime = receivePcUseInfo.ServiceTime;

                // Each figure is the current counter minus its previous snapshot. For example,
                // UseTime 150 and PrevUseTime 90 give 60 before formatting with SimpleTime.
                int templateTimeUsed = receivePcUseInfo.UseTime - receivePcUseInfo.PrevUseTime;

                int paidGameTimeDeduction = receivePcUseInfo.PaidGameDeductTime - receivePcUseInfo.PrevPaidGameDeductTime;
                int seatTimeDeduction = receivePcUseInfo.SeatDeductTime - receivePcUseInfo.PrevSeatDeductTime;
                int dayTimeDeduction = receivePcUseInfo.DayDeductTime - receivePcUseInfo.PrevDayDeductTime;

                //추가상품 사용시간
                int goodsTimeDeduction = receivePcUseInfo.GoodsDeductTime;

                //이용권 구매금액
                int purchaseTicketAmount = commonService.GetSalesTicketTotalAmount(shopNo, receivePcUseInfo.VisitKey);

                //주문상품 구매금액
                int orderGoodsAmount = 0;

                var goodsClientOrderHistory = this.GetClientOrderGoodsHistory(shopNo, receivePcNo, receivePcUseInfo.VisitKey);
                if (goodsClientOrderHistory != null)
                {
                    // Only orders whose category value is below COUNTER are summed by RealPrice.
                    // With a null history the total stays 0.
                    orderGoodsAmount = goodsClientOrderHistory.Where(c => c.OrderCate < (int)OrderCateEnum.COUNTER).Sum(c => c.RealPrice);
                }

                resultData.Name = receivePcUseInfo.MemName;
                resultData.MemberGrade = receivePcUseInfo.GradeName;
                resultData.StartDateTime = receivePcUseInfo.LoginTime;

                resultData.UsageTime = HelperCommon.SimpleTime(templateTimeUsed, false);
                resultData.ServiceTime = HelperCommon.SimpleTime(serviceTime, false);
                resultData.PaidGameTimeDeduction = HelperCommon.SimpleTime(paidGameTimeDeduction, false);
                resultData.SeatTimeDeduction = HelperCommon.SimpleTime(seatTimeDeduction, false);
                resultData.DayTimeDeduction = HelperCommon.SimpleTime(dayTimeDeduction, false);
                resultData.GoodsTimeDeduction = HelperCommon.SimpleTime(goodsTimeDeduction, false);

                resultData.PurchaseTicketAmount = purchaseTicketAmount;
                resultData.OrderGoodsAmount = orderGoodsAmount;
                // OnCredit is copied straight from DischargeMoney without further calculation.
                resultData.OnCredit = receivePcUseInfo.DischargeMoney;
                resultData.Result = (int)RequestResultCode.Success;
                resultData.Message = "성공";

                result.AddProperty("ResponseData", resultData);

            }
            catch
            {
                resultData.Result = (int)RequestResultCode.Error_Retry;
                resultData.Message = "실패";

                result.AddProperty("ResponseData", resultData);
            }

            return result;
        }

        #endregion
    }
}
