/*
 * Records a kiosk payment that arrives with its approval number, approval date and payment id,
 * under a store code set in the shop's payment config. The method checks the kiosk and the
 * requested PC, works out which PC session and member the payment belongs to, then builds one
 * payment header and one detail row and saves them through SetPaymentInsert. Member fields start
 * as guest defaults and are overwritten by the active PC session or the waiting-member record, and
 * for registered grades by the member table. Each rejection sets a code and a message on a
 * ResultKiosk and returns it under the "ResponseData" property.
 */
using System;
using System.Collections.Generic;
using VallaVia.Model;
namespace VallaVia.Service
{
    public partial class PaymentService
    {
        /// <summary>
        /// Every return path wraps a ResultKiosk in the result under the same "ResponseData" key,
        /// so callers read the outcome from that property and not from the return type.
        /// </summary>
        public ResultParameter KioskPaymentRenlarenPay(int shopNo, ReceiveKioskPaymentRenlarenPay receiveData)
        {

            var result = new ResultParameter();
            var resultKiosk = new ResultKiosk();
            var commonService = new CommonService();


            var kioskNo = receiveData.KioskNo;
            var kioskTid = receiveData.KioskTid;
            var pcNo = receiveData.PcNo;
            var memberNo = receiveData.MemberNo;
            var gradeNo = receiveData.MemberGrade;
            // These Trim calls run before the try block, so a null field in the request throws to
            // the caller instead of producing a result code.
            var merchantOrderId = receiveData.MerchantOrderId.Trim();
            var paymentId = receiveData.PaymentId.Trim();
            var authPrice = receiveData.AuthPrice;
            var applNo = receiveData.AuthNo.Trim();
            var applDate = receiveData.AuthDate.Trim();
            var otc = receiveData.OTC.Trim();
            // The same type value goes into both the PaymentMember and the PaymentDetail, so the
            // header and the detail row agree.
            var paymentType = 5;

            string oid = string.Empty;
            string visitKey = string.Empty;
            string ticketKey = string.Empty;
            // Guest defaults used when no session or member record replaces them; for example
            // memberNo 42 gives the name "손님(42)".
            string memName = "손님(" + memberNo.ToString() + ")";
            string gradeName = "비회원";
            int sex = (int)EnumMemberGender.Unknown;
            int age = 0;

            // Taken once at the start, so the saved payment carries the time of the request and
            // not the time of the insert.
            var regDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // Recorded as RegAdmin on the payment, because a kiosk payment has no counter operator
            // of its own.
            var masterAdmin = commonService.GetMainCounterAccessAdmin(shopNo);

            var paymentConfigInfo = commonService.GetConfigPayment(shopNo);

            if (kioskNo == 0)
            {
                // Several failures share code 797, and the number in the message tells them apart:
                // (1) kiosk or PC checks, (2) settlement wait or missing store code, (3) amount,
                // (4) insert failure.
                resultKiosk.ResultCode = ResultMessageCode.PaymentApprovalInvalid; //797
                resultKiosk.ResultMsg = "네이버페이 결제에 실패 했습니다.(1)";
                result.AddProperty("ResponseData", resultKiosk);
                return result;
            }

            // A PC number of 0 means the kiosk named no PC, so the member's active PC, if any, is
            // looked up instead.
            if(pcNo == 0)
            {
                // A positive return is the number of the PC this member is using now; 0 or less
                // means none.
                int usePcNo = commonService.IsUsePc(shopNo, memberNo, gradeNo);

                if (usePcNo > 0) //사용중인 경우
                {
                    var pcUseCheckInfo = commonService.GetPcUseInfoCheck(shopNo, usePcNo);

                    // A session that is waiting for settlement cannot take a new payment.
                    if (pcUseCheckInfo.UseState == PcUseState.PCCALCWAIT)
                    {
                        resultKiosk.ResultCode = ResultMessageCode.PaymentApprovalInvalid; //797
                        resultKiosk.ResultMsg = "네이버페이 결제에 실패 했습니다.(2)";
                        result.AddProperty("ResponseData", resultKiosk);
                        return result;
                    }

                    // The session's own PC and identity replace the values from the request, so
                    // the payment is booked to the session as it stands.
                    pcNo = usePcNo;
                    visitKey = pcUseCheckInfo.VisitKey;
                    ticketKey = pcUseCheckInfo.TicketKey;

                    memberNo = pcUseCheckInfo.MemNo;
                    memName = pcUseCheckInfo.MemName;
                    gradeNo = pcUseCheckInfo.GradeNo;
                    gradeName = pcUseCheckInfo.GradeName;
                    sex = pcUseCheckInfo.Sex;
                    age = pcUseCheckInfo.Age;
                }
                else //사용 중이 아닌 경우
                {
                    var member = new WaitMember();

                    member = commonService.GetWaitMemberInfo(shopNo, memberNo, gradeNo);

                    // An empty VisitKey means no waiting record exists, and fresh keys are made;
                    // pcNo is still 0 on this path, so the keys are made from 0.
                    if(member.VisitKey != "")
                    {
                        visitKey = member.VisitKey;
                        ticketKey = member.TicketKey;
                        memName = member.MemName;
                    }
                    else
                    {
                        visitKey = HelperCommon.GetVisitKey(pcNo);
                        ticketKey = HelperCommon.GetTicketKey(pcNo);
                    }
                }
                                
            }
            else
            {
                // When a PC is named, a member who is active on a different PC is rejected, so a
                // payment cannot be booked to a PC the member is not using.
                int usePcNo = commonService.IsUsePc(shopNo, memberNo, gradeNo);

                if(usePcNo > 0)
                {
                    if(pcNo != usePcNo)
                    {
                        resultKiosk.ResultCode = ResultMessageCode.PaymentApprovalInvalid; //797
                        resultKiosk.ResultMsg = "네이버페이 결제에 실패 했습니다.(1)";
                        result.AddProperty("ResponseData", resultKiosk);
                        return result;
                    }
                }

                var pcInfoState = commonService.GetPcInfoState(shopNo, pcNo);

                // A paused PC or a PC waiting for settlement cannot take a payment, whoever is
                // asking.
                if (pcInfoState.UseState == PcUseState.PCPAUSE || pcInfoState.UseState == PcUseState.PCCALCWAIT)  //전달 받은 PC가 일시중지 또는 정산대기면
                {
                    resultKiosk.ResultCode = ResultMessageCode.PaymentApprovalInvalid; //797
                    resultKiosk.ResultMsg = "네이버페이 결제에 실패 했습니다.(1)";
                    result.AddProperty("ResponseData", resultKiosk);
                    return result;
                }
                else if (pcInfoState.UseState == PcUseState.PCUSING) //사용중
                {
                    var isSearch = false;
                    var pcUseCheckInfo = commonService.GetPcUseInfoCheck(shopNo, pcNo);
                    // Grade 1 counts as a non-member and must match both number and grade. For a
                    // member, any session grade above 1 is enough: a request with member 7 and
                    // grade 3 matches a session with member 7 and grade 2.
                    if(gradeNo == 1) //비회원
                    {
                        if(memberNo == pcUseCheckInfo.MemNo && gradeNo == pcUseCheckInfo.GradeNo)
                        {
                            isSearch = true;
                        }
                    }
                    else //회원
                    {
                        if(memberNo == pcUseCheckInfo.MemNo && pcUseCheckInfo.GradeNo > 1)
                        {
                            isSearch = true;
                        }
                    }

                    if (!isSearch)
                    {
                        resultKiosk.ResultCode = ResultMessageCode.UserInformationMismatch; //39
                        resultKiosk.ResultMsg = "사용자 정보가 맞지 않습니다.";
                        result.AddProperty("ResponseData", resultKiosk);
                        return result;
                    }


                    // After a match, the session's identity replaces the request's, as in the
                    // branch where no PC is named.
                    visitKey = pcUseCheckInfo.VisitKey;
                    ticketKey = pcUseCheckInfo.TicketKey;

                    memberNo = pcUseCheckInfo.MemNo;
                    memName = pcUseCheckInfo.MemName;
                    gradeNo = pcUseCheckInfo.GradeNo;
                    gradeName = pcUseCheckInfo.GradeName;
                    sex = pcUseCheckInfo.Sex;
                    age = pcUseCheckInfo.Age;
                }
                else
                {
                    var member = new WaitMember();

                    // The PC is free, so the keys come from the member's waiting record, or are
                    // newly made for the named PC.
                    member = commonService.GetWaitMemberInfo(shopNo, memberNo, gradeNo);

                    if (member.VisitKey != "")
                    {
                        visitKey = member.VisitKey;
                        ticketKey = member.TicketKey;
                    }
                    else
                    {
                        visitKey = HelperCommon.GetVisitKey(pcNo);
                        ticketKey = HelperCommon.GetTicketKey(pcNo);
                    }
                }
            }

            // Registered members are reloaded from the member table, which overrides any name,
            // grade, sex or age taken from a session.
            if(memberNo > 0 && gradeNo > 1)
            {
                var member = new Member();
                var cnt = commonService.GetMemberInfo(shopNo, memberNo, out member);

                if (cnt == 0)
                {
                    resultKiosk.ResultCode = ResultMessageCode.CustomerNotFound; //28
                    resultKiosk.ResultMsg = "회원을 찾을 수 없습니다.";
                    result.AddProperty("ResponseData", resultKiosk);
                    return result;
                }
                
                memName = member.MemName;
                gradeNo = member.MemGrade;
                gradeName = member.MemGradeName;
                // An empty sex field maps to Unknown; any other value must parse as an int, and a
                // value that does not parse throws outside the try block.
                sex = member.MemSex == "" ? (int)EnumMemberGender.Unknown : int.Parse(member.MemSex);
                age = HelperCommon.GetAge(member.MemBirth, (int)AeType.NON_PC_ADUT);
            }
            

            // These checks come after the member is resolved, so a missing store code or a bad
            // amount is reported only once the identity checks have passed.
            if (paymentConfigInfo.RenlarenPayStoreCode == "")
            {
                resultKiosk.ResultCode = ResultMessageCode.PaymentApprovalInvalid; //797
                resultKiosk.ResultMsg = "네이버페이 결제에 실패 했습니다.(2)";
                result.AddProperty("ResponseData", resultKiosk);
                return result;
            }
            // Zero and negative amounts are rejected; only positive amounts are recorded.
            if (authPrice <= 0)
            {
                resultKiosk.ResultCode = ResultMessageCode.PaymentApprovalInvalid; //797
                resultKiosk.ResultMsg = "네이버페이 결제에 실패 했습니다.(3)";
                result.AddProperty("ResponseData", resultKiosk);
                return result;
            }

            // From here on, any exception is logged and returned as code 800 instead of reaching
            // the caller.
            try
            {
                // The oid is assigned first, so the catch log can include it when a later step
                // fails; it stays empty if this call throws.
                oid = commonService.GetPaymentOid(shopNo, pcNo, visitKey);

                string shopName = commonService.GetShopName(shopNo);

                string goodsName = "";
                string detail = "";

                var paymentMember = new PaymentMember()
                {
                    ShopNo = shopNo,
                    PcNo = pcNo,
                    VisitKey = visitKey,
                    TicketKey = ticketKey,
                    MemNo = memberNo,
                    MemName = memName,
                    GradeNo = gradeNo,
                    GradeName = gradeName,
                    MemSex = sex,
                    MemAge = age,
                    Oid = oid,
                    PaymentType = paymentType,
                    KioskNo = kioskNo,
                    KioskTid = kioskTid,
                    ShopName = shopName,
                    RegDate = regDate,
                    RegAdmin = masterAdmin,
                    CounterNo = 0,
                    CounterIp = ""
                };

                // The header records the full amount with no discount and a success status,
                // because the approval details come in with the request.
                var cmd = new Payment()
                {
                    Cate = (int)CategoryType.USAGE,
                    GoodsName = goodsName,
                    TotalAmount = authPrice,
                    Amount = authPrice,
                    DiscountAmount = 0,
                    Status = (int)PaymentStatusType.SUCCESS,
                    Detail = detail
                };

                var paymentDetailList = new List<PaymentDetail>();

                // The single detail row keeps the external references: paymentId as Tid, the
                // approval number and date, the merchant order id and OTC.
                var item = new PaymentDetail()
                {
                    Tid = paymentId,
                    Amount = authPrice,
                    Status = (int)PaymentDetailStatusType.SUCCESS,
                    ApplNo = applNo,
                    ApplDate = applDate,
                    PaymentType = paymentType,
                    MerchantOrderId = merchantOrderId,
                    OTC = otc
                };

                paymentDetailList.Add(item);

                // A false return means the payment was not stored and is reported as a DB error,
                // code 1, with suffix (4).
                bool isSuccess = SetPaymentInsert(paymentMember, cmd, paymentDetailList);

                if (!isSuccess)
                {
                    resultKiosk.ResultCode = ResultMessageCode.DBError; //1
                    resultKiosk.ResultMsg = "네이버페이 결제에 실패 했습니다.(4)";
                    result.AddProperty("ResponseData", resultKiosk);
                    return result;
                }

                resultKiosk.ResultCode = ResultMessageCode.Success; //0
                resultKiosk.ResultMsg = "네이버페이 결제에 성공 했습니다.";
                result.AddProperty("ResponseData", resultKiosk);
                return result;

            }
            catch (Exception e)
            {
                // The log line carries shop, PC, oid and TID, so a failed payment can be traced to
                // the kiosk's payment id.
                HelperLogger.Log(LogLevel.ERROR, string.Format("KioskPaymentRenlarenPay Fail ShopNo={0}, pcNo={1}, OID={2}, TID={3}", shopNo, pcNo, oid, paymentId), "", e);

                resultKiosk.ResultCode = ResultMessageCode.UnkownError; //800
                resultKiosk.ResultMsg = "네이버페이 결제에 실패 했습니다.";
                result.AddProperty("ResponseData", resultKiosk);
                return result;
            }
        }
    }
}
