/*
 * Builds per-PC client responses and runs member lookups for one shop. ClientMarketingInfo sorts
 * the PC's current user into a member type and looks up their most played game and its genre.
 * ClientRecentGames returns that member's recent game list with a result code. The other methods
 * check a member ID, a name and password, certification info and a grade. Each method makes its
 * own DbConnection and QueryManager, fetches SQL text by key, binds Dapper DynamicParameters and
 * reads the rows. The client methods always put a "ResponseData" entry on the ResultParameter they
 * return, and the lookups return 0, false or "" when there is no query text or no match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VallaVia.Model;
using VallaVia.Core.SQL;
using Dapper;

namespace VallaVia.Service
{
    public partial class MemberService
    {
        /// <summary>
        /// Builds a marketing profile for the user at a PC. If pcNo is not positive, an in-use PC
        /// has MemNo 0, or anything in the try block throws, the response holds a
        /// ResultClientMarketingInfo whose fields are never assigned here.
        /// </summary>
        public ResultParameter ClientMarketingInfo(int shopNo, ReceiveClient receiveData)
        {
            ResultParameter resultParameter = new ResultParameter();
            ResultClientMarketingInfo resultClientMarketingInfo = new ResultClientMarketingInfo();

            CommonService commonService = new CommonService();

            int pcNo = receiveData.PcNo;
            PcInfoDetail pcUseInfo = receiveData.PcUseInfo;

            if (pcNo <= 0)
            {
                resultParameter.AddProperty("ResponseData", resultClientMarketingInfo);
                return resultParameter;
            }

            try
            {
                // These locals are the values written when a branch does not change them. For
                // example, a PC that is neither in use nor in admin mode reports memberType 0, sex
                // 2, age 0 and no game.
                int memberType = 0; //0 : 미사용 , 1: 회원, 2: 비회원, 3: 방문권/정액권, 4: 관리자
                int isJallaFenIntegratedMember = 0;
                int isAuthenticate = 0;
                int sex = 2;
                int age = 0;
                int mostPlayedGenre = 0;
                int mostPlayedGame = 0;

                DbConnection dbConn = new DbConnection();
                QueryManager query = new QueryManager();

                string recentData;

                // The parameter set is built once and used only by the top-play query below.
                DynamicParameters dynamicParameters = new DynamicParameters();
                dynamicParameters.Add("ShopNo",         shopNo,                     null, null, null);
                dynamicParameters.Add("MemNo",          pcUseInfo.MemNo,            null, null, null);
                dynamicParameters.Add("GuestGradeNo",   (int)MemberGradeEnum.Guest, null, null, null);

                // 사용중인지 확인, ( 관리자 모드, 정액권, 방문권 확인 )
                PcInfoState state = commonService.GetPcInfoState(shopNo, pcNo);

                // Admin login is checked before the use state. The admin branch runs no game
                // query, so mostPlayedGame and mostPlayedGenre stay 0 and memberType is 4.
                if (state.AdminLogin)
                {
                    // 관리자 로그인
                    memberType = 4;
                }
                else if (state.UseState != PcUseState.NotUse)
                {
                    // This early return happens before the fields are copied into the result, so
                    // memberType and the other values chosen here never reach the caller.
                    if (pcUseInfo.MemNo == 0)
                    {
                        resultParameter.AddProperty("ResponseData", resultClientMarketingInfo);
                        return resultParameter;
                    }
                    
                    // Only grades above Guest count as registered members. Only they get the
                    // certification flag, the integrated-member flag, sex and age.
                    if (pcUseInfo.GradeNo > (int)MemberGradeEnum.Guest)
                    {
                        memberType = 1;
                        Member member;
                        // isAuthenticate stays 0 unless GetMemberInfo returns exactly 1.
                        if(commonService.GetMemberInfo(shopNo, pcUseInfo.MemNo, out member) == 1)
                        {
                            isAuthenticate = member.MemCert;
                        }

                        // Any nonzero UnionMemNo sets the flag to 1, whatever its value.
                        isJallaFenIntegratedMember = (pcUseInfo.UnionMemNo == 0) ? 0 : 1;
                        sex = pcUseInfo.Sex;
                        age = pcUseInfo.Age;
                    }
                    else
                    {
                        // Guests paying by visit pass or fixed pass get type 3, and every other
                        // guest pay type gets 2.
                        if (pcUseInfo.PayType == (int)DefineCommon.PAY_TYPE_ENUM.VISIT || pcUseInfo.PayType == (int)DefineCommon.PAY_TYPE_ENUM.FIXED)
                        {
                            memberType = 3; // 방문권, 정액권
                        }
                        else
                        {
                            memberType = 2; //비회원
                        }
                    }

                    recentData = query.GetQuery(ProcessSql.SelectTopPlayGameInfo);
                    if (recentData != null)
                    {
                        // Only the first row is read because of the break below, so the query's
                        // own row order decides which game counts as most played. The quiz and
                        // typing game IDs are folded into the GTM game ID, so both the reported
                        // game and the genre lookup use that ID.
                        foreach (var item in dbConn.Query<dynamic>(recentData, dynamicParameters))
                        {
                            mostPlayedGame = HelperCommon.NullVal(item.GameID, 0);

                            if (mostPlayedGame == (int)DefAppInfo.LOAD_QUIZ_GAME || mostPlayedGame == (int)DefAppInfo.LOAD_TYPING_GAME)
                            {
                                mostPlayedGame = (int)DefAppInfo.LOAD_GTM_GAME;
                            }
                            break;
                        }
                    }

                    // Genre is looked up only when a positive game ID was found. With no rows or a
                    // null GameID, both stay 0.
                    if(mostPlayedGame > 0)
                    {
                        mostPlayedGenre = GetGameType(shopNo, mostPlayedGame);
                    }
                    
                }
                resultClientMarketingInfo.MemberType = memberType;
                resultClientMarketingInfo.IsJallaFenIntegratedMember = isJallaFenIntegratedMember;
                resultClientMarketingInfo.IsAuthenticate = isAuthenticate;
                resultClientMarketingInfo.Sex = sex;
                resultClientMarketingInfo.Age = age;
                resultClientMarketingInfo.MostPlayedGenre = mostPlayedGenre;
                resultClientMarketingInfo.MostPlayedGame = mostPlayedGame;

                resultParameter.AddProperty("ResponseData", resultClientMarketingInfo);
            }
            catch
            {
                // A failure returns the unfilled result object with no error flag, so callers
                // cannot tell an exception from an early return.
                resultParameter.AddProperty("ResponseData", resultClientMarketingInfo);
            }
            return resultParameter;
        }

        /// <summary>
        /// Returns a member's recent games with a result code. PCNO_ERROR covers a non-positive
        /// pcNo and a member number of 0, and NOTFOUND_PC covers a PC that is not in use or is in
        /// trouble. These checks run outside the try block, so an exception from GetPcInfoState
        /// reaches the caller.
        /// </summary>
        public ResultParameter ClientRecentGames(int shopNo, ReceiveClient receiveData)
        {
            ResultParameter resultParameter = new ResultParameter();
            ResultClientRecentGames resultClientRecentGames = new ResultClientRecentGames();
            CommonService commonService = new CommonService();

            int pcNo = receiveData.PcNo;
            PcInfoDetail pcUseInfo = receiveData.PcUseInfo;

            if (pcNo <= 0)
            {
                resultClientRecentGames.Result = (int)ERRORCODE.PCNO_ERROR;
                resultParameter.AddProperty("ResponseData", resultClientRecentGames);
                return resultParameter;
            }

            PcInfoState state = commonService.GetPcInfoState(shopNo, pcNo);
            if (state.UseState == PcUseState.NotUse || state.Trouble)
            {
                // 없는 Pc이거나 장애중이면 리턴
                resultClientRecentGames.Result = (int)ERRORCODE.NOTFOUND_PC;
                resultParameter.AddProperty("ResponseData", resultClientRecentGames);
                return resultParameter;
            }

            // MemNo 0 reuses PCNO_ERROR rather than having a code of its own.
            if (pcUseInfo.MemNo == 0)
            {
                resultClientRecentGames.Result = (int)ERRORCODE.PCNO_ERROR;
                resultParameter.AddProperty("ResponseData", resultClientRecentGames);
                return resultParameter;
            }

            try
            {
                List<ResultClientRecentGame> resultClientRecentGameList = new List<ResultClientRecentGame>();

                DbConnection dbConn = new DbConnection();
                QueryManager query = new QueryManager();
                
                DynamicParameters dynamicParameters = new DynamicParameters();
                dynamicParameters.Add("ShopNo",         shopNo,                         null, null, null);
                dynamicParameters.Add("MemNo",          pcUseInfo.MemNo,                null, null, null);
                dynamicParameters.Add("GuestGradeNo",   (int)MemberGradeEnum.Guest,   null, null, null);

                // If the query text is missing, the call still reports OK, with an empty list.
                var recentData = query.GetQuery(ProcessSql.SelectRecentGameList);
                if (recentData != null)
                {
                    resultClientRecentGameList = dbConn.Query<ResultClientRecentGame>(recentData, dynamicParameters).ToList();
                }

                resultClientRecentGames.Result = (int)ERRORCODE.OK;
                resultClientRecentGames.Message = "성공";
                resultClientRecentGames.RecentGameList = resultClientRecentGameList;

                resultParameter.AddProperty("ResponseData", resultClientRecentGames);
            }
            catch
            {
                // Any exception from the query or the mapping gives SERVER_ERROR and discards the
                // partial list.
                resultClientRecentGames.Result = (int)ERRORCODE.SERVER_ERROR;
                resultClientRecentGames.Message = "실패";
                resultParameter.AddProperty("ResponseData", resultClientRecentGames);
            }
            return resultParameter;
        }

        /// <summary>
        /// Returns the MemNo of the last row the ID query yields, using 0 as the NullVal fallback.
        /// Because each row overwrites memNo, duplicate matches give the last row's MemNo, and no
        /// match gives 0.
        /// </summary>
        public int GetMemIDCheck(int shopNo, string searchMemID)
        {
            DbConnection dbConn = new DbConnection();
            QueryManager query = new QueryManager();

            int memNo = 0;

            DynamicParameters dynamicParameters = new DynamicParameters();
            dynamicParameters.Add("ShopNo",         shopNo,         null, null, null);
            dynamicParameters.Add("Search_MemID",   searchMemID,    null, null, null);

            var memberInfo = query.GetQuery(MemberSql.SelectIdCheck);
            if (memberInfo != null)
            {
                foreach (var item in dbConn.Query<dynamic>(memberInfo, dynamicParameters))
                {
                    memNo = HelperCommon.NullVal(item.MemNo, 0);
                }
            }
            return memNo;
        }

        /// <summary>
        /// Returns true when the name and password query yields at least one row. Count() walks
        /// every row to decide this.
        /// </summary>
        public bool GetMemNamePwCheck(int shopNo, string memName, string memPassword)
        {
            DbConnection dbConn = new DbConnection();
            QueryManager query = new QueryManager();

            bool result = false;

            DynamicParameters dynamicParameters = new DynamicParameters();
            dynamicParameters.Add("ShopNo",         shopNo,         null, null, null);
            dynamicParameters.Add("MemName",        memName,        null, null, null);
            dynamicParameters.Add("MemPassword",    memPassword,    null, null, null);

            var memberInfo = query.GetQuery(MemberSql.SelectNamePwCheck);
            if (memberInfo != null && dbConn.Query<dynamic>(memberInfo, dynamicParameters).Count() > 0)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Same pattern as the name and password check, keyed on the certification info string.
        /// </summary>
        public bool GetMemCertCheck(int shopNo, string memCertInfo)
        {
            DbConnection dbConn = new DbConnection();
            QueryManager query = new QueryManager();

            bool result = false;

            DynamicParameters dynamicParameters = new DynamicParameters();
            dynamicParameters.Add("ShopNo",         shopNo,         null, null, null);
            dynamicParameters.Add("MemCertInfo",    memCertInfo,    null, null, null);

            var memberInfo = query.GetQuery(MemberSql.SelectMemCertCheck);
            if (memberInfo != null && dbConn.Query<dynamic>(memberInfo, dynamicParameters).Count() > 0)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Both outs are set first, so they have values even when the query text is missing.
        /// isCheck is true when any row exists. gradeName comes from the last row, with "" as the
        /// fallback for a null GradeName.
        /// </summary>
        public void GetMemGradeCheck(int shopNo, int gradeNo, out bool isCheck, out string gradeName)
        {
            isCheck     = false;
            gradeName   = "";

            DbConnection dbConn = new DbConnection();
            QueryManager query = new QueryManager();

            DynamicParameters dynamicParameters = new DynamicParameters();
            dynamicParameters.Add("ShopNo",     shopNo,     null, null, null);
            dynamicParameters.Add("GradeNo",    gradeNo,    null, null, null);

            var memberInfo = query.GetQuery(MemberSql.SelectMemGradeCheck);
            if (memberInfo != null)
            {
                var memberInfolist = dbConn.Query<dynamic>(memberInfo, dynamicParameters);
                if (memberInfolist.Count() > 0)
                {
                    isCheck = true;
                }

                foreach (var item in memberInfolist)
                {
                    gradeName = HelperCommon.NullVal(item.GradeName, "");
                }
            }
        }
    }
}
