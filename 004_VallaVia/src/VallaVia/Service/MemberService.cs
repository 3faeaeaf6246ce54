/*
 * Handles client requests about shop members: recording a successful identity check, completing or
 * updating a member's profile, and reporting whether a member must reset their password. Each
 * method returns a ResultParameter whose "ResponseData" entry holds a result code and a Korean
 * message. The first two methods also add a system log entry under "SystemLog" when they succeed.
 * Input fields are defaulted when null and trimmed. Personal values are passed through
 * HelperCommon.MemberInfos before Dapper writes them, using SQL text fetched from QueryManager.
 * When QueryManager returns null for a query, that step is skipped without any error.
 */
using Dapper;
using VallaVia.Core.SQL;

namespace VallaVia.Service
{
    public partial class MemberService
    {
        // 일반회원 인증 성공
        public ResultParameter ClientCertSuccess(int shopNo
                                                        , ReceiveClientCertSuccess receiveData)
        {
            // On every path, resultParam carries one "ResponseData" entry: the missing-CI result,
            // the unknown-member result, success, or the catch-all failure.
            ResultParameter resultParam = new ResultParameter();
            ResultClient result = new ResultClient();

            CommonService commonService = new CommonService();

            int pcNo = receiveData.PcNo;
            string memID = HelperCommon.NullVal(receiveData.Id, "").Trim();
            string memName = HelperCommon.NullVal(receiveData.Name, "").Trim();
            string birthDate = HelperCommon.NullVal(receiveData.BirthDate, "").Trim();
            // A null Sex falls back to the Unknown gender value, stored as its integer string.
            string sex = HelperCommon.NullVal(receiveData.Sex, (int)EnumMemberGender.Unknown).ToString();
            string phoneNumber = HelperCommon.NullVal(receiveData.PhoneNumber, "").Trim();
            string memCertInfo = HelperCommon.NullVal(receiveData.CI, "").Trim();

            int memNumber = (int)MemberNoEnum.NOT_MEMBER;
            int memGrade = (int)MemberGradeEnum.BASIC;

            // The member lookup below uses the upper-cased ID, so the search matches the ID
            // regardless of the case the client typed.
            string encMemID = HelperCommon.GetEncMemberID(memID.ToUpper());

            string memHp1 = "";
            string memHp2 = "";

            int memCertType = (int)MemberCertTypeEnum.NORMAL;

            int memBirthYear = 0;

            // Only a phone number with exactly three dash-separated parts yields search fragments,
            // for example "010-1234-5678" gives memHp1 "1234" and memHp2 "5678". Any other shape
            // leaves both fragments empty.
            if (phoneNumber != "")
            {
                try
                {
                    string[] aTempHP = phoneNumber.Split('-');
                    if (aTempHP.Length == 3)
                    {
                        memHp1 = aTempHP[1].Trim();
                        memHp2 = aTempHP[2].Trim();
                    }
                }
                catch
                {
                }
            }

            // The year is the text before the first dash, so "1990-05-12" gives 1990. If parsing
            // fails, memBirthYear stays 0.
            if (birthDate != "")
            {
                HelperCommon.GetAge(birthDate);

                try
                {
                    memBirthYear = int.Parse(birthDate.Split('-')[0].Trim());
                }
                catch { }
            }

            // The cert type becomes CI whenever a CI value is present. Because the next check
            // returns when CI is empty, a member saved by this method always has cert type CI.
            if (memCertInfo != "")
            {
                memCertType = (int)MemberCertTypeEnum.CI;
            }

            // This check runs before any database access, so a request without CI never touches
            // the database.
            if (memCertInfo == "")
            {
                result.Result = (int)EventResultEnum.CLIENT_MEMBER_CERTFAIL_NOCERT;
                result.Message = "본인인증 정보가 없습니다.";
                resultParam.AddProperty("ResponseData", result);
                return resultParam;
            }

            try
            {
                DbConnection dbCon = new DbConnection();
                QueryManager queryManager = new QueryManager();
                string query;

                DynamicParameters parameters = new DynamicParameters();
                parameters.Add("ShopNo", shopNo);
                parameters.Add("Search_MemID", encMemID);

                // These conversions run after encMemID has been added to the search parameters, so
                // the lookup uses the upper-cased form while later steps see the converted values.
                memID = HelperCommon.GetEncMemberID(memID);
                birthDate = HelperCommon.MemberInfos(birthDate);
                sex = HelperCommon.MemberInfos(sex);
                phoneNumber = HelperCommon.MemberInfos(phoneNumber);
                memHp1 = HelperCommon.MemberInfos(memHp1);
                memHp2 = HelperCommon.MemberInfos(memHp2);

                query = queryManager.GetQuery(MemberSql.SelectIdCheck);
                if (query != null)
                {
                    // If several rows come back, the last one wins. If there are no rows, or the
                    // query is null, memNumber stays NOT_MEMBER and the request is rejected below.
                    foreach (var item in dbCon.Query<dynamic>(query, parameters))
                    {
                        //회원번호
                        memNumber = HelperCommon.NullVal(item.MemNo, (int)MemberNoEnum.NOT_MEMBER);
                        memGrade = HelperCommon.NullVal(item.MemGrade, (int)MemberGradeEnum.BASIC);
                    }
                }

                if (memNumber == (int)MemberNoEnum.NOT_MEMBER)
                {
                    result.Result = (int)EventResultEnum.CLIENT_MEMBERINFO_INCORRECT;
                    result.Message = "회원정보를 잘못 입력하였습니다.\n확인 후 재시도 해주세요.";
                    resultParam.AddProperty("ResponseData", result);
                    return resultParam;
                }

                // Only certification, birth, sex and phone fields are set here. UpdateMemberCert
                // is expected to bind just these properties.
                VallaVia.Model.Member tempMember = new VallaVia.Model.Member();
                tempMember.ShopNo = shopNo;
                tempMember.MemNo = memNumber;
                tempMember.MemName = memName;
                tempMember.MemCert = memCertType;
                tempMember.MemCertInfo = memCertInfo;
                tempMember.MemBirth = birthDate;
                tempMember.MemBirthYear = memBirthYear;
                tempMember.MemSex = sex;
                tempMember.MemHP = phoneNumber;
                tempMember.Search_MemHp1 = memHp1;
                tempMember.Search_MemHp2 = memHp2;

                query = queryManager.GetQuery(MemberSql.UpdateMemberCert);
                if (query != null)
                {
                    dbCon.Execute(query, tempMember);
                }

                // The counter admin value, member number, name and grade are passed to
                // SetSystemLog so the edit is logged against this member. The log object it
                // returns is sent back to the caller.
                string memAccessAmdin = commonService.GetMainCounterAccessAdmin(shopNo);

                string logContent = string.Format("[{0}]({1}) 회원수정", memName, memNumber);
                SystemLogService systemLogService = new SystemLogService();

                ResultSystemLog systemLog = systemLogService.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.MEMBER_EDIT, logContent, memNumber, memName, memGrade, memAccessAmdin);

                result.Result = (int)EventResultEnum.EVENT_SUCCESS;
                result.Message = "성공";
                resultParam.AddProperty("ResponseData", result);
                resultParam.AddListProperty("SystemLog", systemLog);
            }
            catch
            {
                result.Result = (int)EventResultEnum.CLIENT_MEMBER_INFOMODIFY_NOTTRY;
                result.Message = "회원정보 수정을 하지 못했습니다.";
                resultParam.AddProperty("ResponseData", result);
            }

            return resultParam;
        }

        // 일반회원 가입 및 수정
        public ResultParameter ClientAddMemberInfo(int shopNo
                                                        , ReceiveClientAddMemberInfo receiveData)
        {
            ResultParameter resultParam = new ResultParameter();
            ResultClient result = new ResultClient();

            CommonService commonService = new CommonService();

            int pcNo = receiveData.PcNo;
            // A missing member number defaults to 0. That 0 is passed to GetMemberInfo, and a
            // not-found result is rejected below.
            int memNumber = HelperCommon.NullVal(receiveData.MemberNumber, 0);    // 회원번호
            string memID = HelperCommon.NullVal(receiveData.Id, "").Trim();
            string encMemID = HelperCommon.GetEncMemberID(memID.ToUpper());
            string memName = HelperCommon.NullVal(receiveData.Name, "").Trim();
            string memPassword = HelperCommon.NullVal(receiveData.Password, "").Trim();
            string birthDate = HelperCommon.NullVal(receiveData.BirthDate, "").Trim();
            string sex = HelperCommon.NullVal(receiveData.Sex, (int)EnumMemberGender.Unknown).ToString();
            string phoneNumber = HelperCommon.NullVal(receiveData.PhoneNumber, "").Trim();
            string parentPhoneNumber = HelperCommon.NullVal(receiveData.ParentPhoneNumber, "").Trim();
            string memAddress1 = HelperCommon.NullVal(receiveData.Address1, "").Trim();
            string memAddress2 = HelperCommon.NullVal(receiveData.Address2, "").Trim();
            string memAddress3 = HelperCommon.NullVal(receiveData.Address3, "").Trim();
            int memSms = HelperCommon.NullVal(receiveData.IsSmsConsent, (int)SmsFlagEnum.No);
            string memCertInfo = HelperCommon.NullVal(receiveData.CI, "").Trim();

            int memGrade = (int)MemberGradeEnum.BASIC;
            string memGradeName = "일반회원";

            string memHp1 = "";
            string memHp2 = "";
            // -1 marks an unknown age. It stays -1 when no birth date is given and is passed as-is
            // to GetAgeGroup.
            int memAge = -1;
            int memCert = (int)MemberCertTypeEnum.NORMAL;

            int memBirthYear = 0;
            if (phoneNumber != "")
            {
                try
                {
                    string[] aTempHP = phoneNumber.Split('-');
                    if (aTempHP.Length == 3)
                    {
                        memHp1 = aTempHP[1].Trim();
                        memHp2 = aTempHP[2].Trim();
                    }
                }
                catch
                {
                }
            }

            if (birthDate != "")
            {
                // Unlike ClientCertSuccess, this method keeps the computed age, because it drives
                // the grade choice for members aged 18 or younger.
                memAge = HelperCommon.GetAge(birthDate);

                try
                {
                    memBirthYear = int.Parse(birthDate.Split('-')[0].Trim());
                }
                catch { }
            }

            // A supplied CI upgrades the cert type to CI. Without CI, memCert stays NORMAL unless
            // the shop requires certification, in which case the member's stored type is reused
            // below.
            if (memCertInfo != "")
            {
                memCert = (int)MemberCertTypeEnum.CI;
            }

            try
            {

                bool bIsCert = false;
                int defaultMemGrade = 0;

                birthDate = HelperCommon.MemberInfos(birthDate);
                sex = HelperCommon.MemberInfos(sex);
                phoneNumber = HelperCommon.MemberInfos(phoneNumber);
                memHp1 = HelperCommon.MemberInfos(memHp1);
                memHp2 = HelperCommon.MemberInfos(memHp2);
                parentPhoneNumber = HelperCommon.MemberInfos(parentPhoneNumber);

                Model.Member tempOldMember;
                // A return value of 0 means no stored member was found for this shop and number.
                // In that case tempOldMember is not used.
                int tempResult = commonService.GetMemberInfo(shopNo, memNumber, out tempOldMember);

                if (tempResult == 0)
                {
                    result.Result = (int)EventResultEnum.CLIENT_MEMBERINFO_NOT;
                    result.Message = "입력하신 정보가 맞지 않습니다.";
                    resultParam.AddProperty("ResponseData", result);
                    return resultParam;
                }

                // The stored ID is compared with the trimmed, unconverted ID the client sent. Any
                // difference, including letter case, is rejected with the same message as the
                // not-found case.
                if (tempOldMember.MemID != memID)
                {
                    result.Result = (int)EventResultEnum.CLIENT_MEMBERINFO_MISMATCH;
                    result.Message = "입력하신 정보가 맞지 않습니다.";
                    resultParam.AddProperty("ResponseData", result);
                    return resultParam;
                }

                // The password check comes after the identity checks and before the shop config is
                // read, so an empty password never reaches the update.
                if (string.IsNullOrWhiteSpace(memPassword))
                {
                    result.Result = (int)EventResultEnum.CLIENT_MEMBERINFO_MISMATCH;
                    result.Message = "비밀번호를 입력해 주세요.";
                    resultParam.AddProperty("ResponseData", result);
                    return resultParam;
                }

                DbConnection dbCon = new DbConnection();
                QueryManager queryManager = new QueryManager();
                string query;

                query = queryManager.GetQuery(PcbangConfigSql.SelectPcbangConfigMember);
                if (query != null)
                {
                    // Shop settings decide whether certification is required and which grade is
                    // the default. With no rows, bIsCert stays false and defaultMemGrade stays 0,
                    // which skips both rules below.
                    foreach (var item in dbCon.Query<dynamic>(query, new DynamicParameters(new { ShopNo = shopNo })))
                    {
                        bIsCert = (HelperCommon.NullVal(item.IsCert, (int)UseType.NotUse) == (int)UseType.Use);
                        defaultMemGrade = HelperCommon.NullVal(item.DefaultGrade, (int)MemberGradeEnum.NOT_MEMBER_GRADE);
                    }
                }

                // When the shop requires certification but no CI was sent, the member must already
                // hold a stored cert type other than NO. That stored type is then carried over
                // instead of NORMAL.
                if (bIsCert && memCertInfo == "")
                {
                    if (tempOldMember.MemCert == (int)MemberCertTypeEnum.NO)
                    {
                        result.Result = (int)EventResultEnum.CLIENT_MEMBER_CERTFAIL_NOCERT;
                        result.Message = "본인인증 정보가 없습니다.";
                        resultParam.AddProperty("ResponseData", result);
                        return resultParam;
                    }

                    memCert = tempOldMember.MemCert;
                }

                // A member whose stored IsTemp is Yes keeps their existing grade and grade name.
                // Only a member who is not temporary can be given the shop's default grade.
                if (tempOldMember.IsTemp == (int)MemberTempEnum.Yes)
                {
                    memGrade = tempOldMember.MemGrade;
                    memGradeName = tempOldMember.MemGradeName;
                }
                else
                {
                    if (defaultMemGrade != 0)
                    {
                        bool bResult = false;
                        int resultGrade = defaultMemGrade;
                        string sGradeName = "";

                        // GetMemGradeCheck reports whether the shop's default grade is usable and
                        // returns its name. If it is not usable, the fallback is the basic grade.
                        // For example, with default grade 3 valid and age 15, the member gets
                        // grade 3. At age 25, the member stays basic.
                        GetMemGradeCheck(shopNo, resultGrade, out bResult, out sGradeName);
                        if (bResult == false)
                        {
                            resultGrade = (int)MemberGradeEnum.BASIC;
                            sGradeName = "일반회원";
                        }

                        // 생년월일 값이 있으면서 18세 이하가 일반회원 등급으로 가입하는 경우, PC방의 기본 회원 등급으로
                        if (birthDate != "" && memAge <= 18)
                        {
                            memGrade = resultGrade;
                            memGradeName = sGradeName;
                        }
                    }
                }

                // IsTemp is written as No, so after this update the member is no longer temporary.
                // On a later call, the grade branch above treats them as a regular member.
                Model.Member tempMember = new Model.Member();
                tempMember.ShopNo = shopNo;
                tempMember.MemNo = memNumber;
                tempMember.MemName = memName;
                tempMember.MemPassword = memPassword;
                tempMember.MemAgeGroup = HelperCommon.GetAgeGroup(memAge);
                tempMember.MemGrade = memGrade;
                tempMember.MemCert = memCert;
                tempMember.MemCertInfo = memCertInfo;
                tempMember.MemBirth = birthDate;
                tempMember.MemBirthYear = memBirthYear;
                tempMember.MemSex = sex;
                tempMember.MemHP = phoneNumber;
                tempMember.ParentHP = parentPhoneNumber;
                tempMember.MemAddr1 = memAddress1;
                tempMember.MemAddr2 = memAddress2;
                tempMember.MemAddr3 = memAddress3;
                tempMember.MemSms = memSms;
                tempMember.IsTemp = (int)MemberTempEnum.No;
                tempMember.Search_MemHp1 = memHp1;
                tempMember.Search_MemHp2 = memHp2;

                // The full profile, including password, address and SMS consent, is written in one
                // statement, using the values converted above for birth, sex and phone numbers.
                query = queryManager.GetQuery(MemberSql.UpdateTempMember);
                if (query != null)
                {
                    dbCon.Execute(query, tempMember);
                }


                string memAccessAmdin = commonService.GetMainCounterAccessAdmin(shopNo);

                // The format string uses only the name and member number, so the grade name
                // argument does not appear in the log text.
                string logContent = string.Format("[{0}]({1}) 회원수정", memName, memNumber, memGradeName);
                SystemLogService systemLogService = new SystemLogService();


                ResultSystemLog systemLog = systemLogService.SetSystemLog(shopNo, pcNo, SystemLogCateEnum.MEMBER_EDIT, logContent, memNumber, memName, memGrade, memAccessAmdin);


                result.Result = (int)EventResultEnum.EVENT_SUCCESS;
                result.Message = "성공";
                resultParam.AddProperty("ResponseData", result);
                resultParam.AddListProperty("SystemLog", systemLog);
            }
            catch
            {
                // The failure message here says the member info could not be added, but it uses
                // the same result code as the modify failure in ClientCertSuccess.
                result.Result = (int)EventResultEnum.CLIENT_MEMBER_INFOMODIFY_NOTTRY;
                result.Message = "회원정보 추가를 하지 못했습니다.";
                resultParam.AddProperty("ResponseData", result);
            }

            return resultParam;
        }

        // 일반회원 임시비밀번호 여부 확인
        public ResultParameter ClientIsPasswordReset(int shopNo
                                                        , ReceiveClientMemberCheck receiveData)
        {
            ResultParameter resultParam = new ResultParameter();
            ResultClientIsPasswordReset result = new ResultClientIsPasswordReset();

            int pcNo = receiveData.PcNo;
            string memID = HelperCommon.NullVal(receiveData.Id, "").Trim();
            string memPass = HelperCommon.NullVal(receiveData.Password, "").Trim();

            try
            {
                // The ID is upper-cased before it is passed to GetMemberInfo with the plain
                // password, matching how ClientCertSuccess builds its search ID.
                string encMemID = HelperCommon.GetEncMemberID(memID.ToUpper());

                Model.Member memberInfo = GetMemberInfo(shopNo, encMemID, memPass);

                // A lookup that does not match a member returns MemNo NOT_MEMBER. The caller then
                // gets the same incorrect-info message used in ClientCertSuccess.
                if (memberInfo.MemNo == (int)MemberNoEnum.NOT_MEMBER)
                {
                    result.Result = (int)EventResultEnum.CLIENT_MEMBERINFO_INCORRECT;
                    result.Message = "회원정보를 잘못 입력하였습니다.\n확인 후 재시도 해주세요.";
                    resultParam.AddProperty("ResponseData", result);
                    return resultParam;
                }

                // 임시회원이 아니고 비밀번호초기화여부가 '0'이면 초기화 안함
                result.Result = (int)EventResultEnum.EVENT_SUCCESS;
                result.Message = "성공";
                // CURRENT is reported only when the member is not temporary and their stored reset
                // flag is CURRENT. For example, a temporary member with flag CURRENT still gets
                // RESET, as does a regular member whose flag is anything else.
                result.IsMemPasswordReset = (memberInfo.IsTemp == (int)MemberTempEnum.No && memberInfo.IsMemPasswordReset == (int)ResetPasswordEnum.CURRENT) ? (int)ResetPasswordEnum.CURRENT : (int)ResetPasswordEnum.RESET;
                resultParam.AddProperty("ResponseData", result);
            }
            catch
            {
                // An exception during the ID conversion or the lookup is reported with the
                // modify-failed code and a plain failure message, with no reset flag set.
                result.Result = (int)EventResultEnum.CLIENT_MEMBER_INFOMODIFY_NOTTRY;
                result.Message = "실패";
                resultParam.AddProperty("ResponseData", result);
            }

            return resultParam;
        }

    }
}
