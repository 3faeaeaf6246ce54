/*
 * Serves counter requests: a seat's usage history, a seat's detail and the list of waiting
 * members. The two counter methods run the same checks in the same order: seat number, then the
 * seat's current state from CommonService.GetPcInfoState, then a member on the reported usage.
 * Only then do they query. Queries are loaded by QueryManager.GetQuery and run with Dapper on a
 * DbConnection. Each counter reply is a ResultParameter holding the result object under
 * "ResponseData", and failures inside the main try become code 800.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Dapper;
using VallaVia.Common;
using VallaVia.Core;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class MainService
    {
        /// <summary>
        /// 카운터 총 이용내역
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveData"></param>
        /// <returns></returns>
        public ResultParameter CounterUseInfoList(int shopNo, ReceiveCounterUseInfoList receiveData)
        {
            // Every return path, including early rejections, adds resultData under "ResponseData"
            // first, so callers always find that key.
            ResultParameter result = new ResultParameter();
            ResultCounterUseInfoList resultData = new ResultCounterUseInfoList();
            CommonService oCommonService = new CommonService();

            string adminId = receiveData.AdminName.Trim();
            // 카운터 키값 | 0 (수동로그인시) like: 051
            int counterNo = receiveData.CounterNo;
            // 카운터 IP
            string counterIp = receiveData.CounterIP.Trim();
            int pcNo = receiveData.PcNo;
            int memberNo = receiveData.MemNo;
            int gradeNo = receiveData.GradeNo;
            int searchType = receiveData.SearchType;

            // Formatting DateTime.Now as yyyy-MM-dd and parsing it back gives today at midnight,
            // so both bounds default to today unless searchType is 1.
            DateTime startDate = DateTime.Parse(string.Format("{0:yyyy-MM-dd}", DateTime.Now));
            DateTime endDate = DateTime.Parse(string.Format("{0:yyyy-MM-dd}", DateTime.Now));

            // The usage details come from the request rather than the database; their MemNo,
            // GradeNo, VisitKey and LoginTime drive the checks and all queries below.
            PcInfoDetail pcInfoDetail = receiveData.PcUseInfo;

            // Rejected before any database work.
            if (pcNo <= 0)
            {
                resultData.ResCode = 797;
                resultData.ResMsg = "잘못된 데이터 입니다.";
                result.AddProperty("ResponseData", resultData);
                return result;
            }

            // For searchType 1 the range comes from the request; a parse failure returns code 797
            // instead of throwing.
            if (searchType == 1)
            {
                try
                {
                    startDate = DateTime.Parse(string.Format("{0:yyyy-MM-dd}", receiveData.StartDate));
                    endDate = DateTime.Parse(string.Format("{0:yyyy-MM-dd}", receiveData.EndDate));
                }
                catch
                {
                    resultData.ResCode = 797;
                    resultData.ResMsg = "잘못된 데이터 입니다.";
                    result.AddProperty("ResponseData", resultData);
                    return result;
                }
            }

            // The live seat state is read from the server, so an ended or faulted seat returns
            // code 1 before any member check.
            PcInfoState pcInfoState = oCommonService.GetPcInfoState(shopNo, pcNo);
            if (pcInfoState.UseState == PcUseState.PCEND || pcInfoState.Trouble)
            {
                resultData.ResCode = 1;
                resultData.ResMsg = "사용이 종료된 좌석입니다.";
                result.AddProperty("ResponseData", resultData);
                return result;
            }

            // A MemNo of 0 in the reported usage means no member is on the seat.
            if (pcInfoDetail.MemNo == 0)
            {
                resultData.ResCode = 797;
                resultData.ResMsg = "잘못된 데이터 입니다.";
                result.AddProperty("ResponseData", resultData);
                return result;
            }

            try
            {
                // A requested grade of 1 must match the seat's grade exactly, while any other
                // requested grade matches any seat grade above 1. For example, with the same
                // MemNo, request 3 with seat grade 2 matches, but request 1 with seat grade 2 does
                // not.
                bool isUsersInfo = false;
                if (gradeNo == 1)
                {
                    if (memberNo == pcInfoDetail.MemNo && gradeNo == pcInfoDetail.GradeNo)
                    {
                        isUsersInfo = true;
                    }
                }
                else
                {
                    if (memberNo == pcInfoDetail.MemNo && pcInfoDetail.GradeNo > 1)
                    {
                        isUsersInfo = true;
                    }
                }

                if (!isUsersInfo)
                {
                    resultData.ResCode = 39;
                    resultData.ResMsg = "사용자 정보가 맞지 않습니다.";
                    result.AddProperty("ResponseData", resultData);
                    return result;
                }

                // The bounds cover whole days: a single day yields 00:00:00 to 23:59:59 of that
                // day.
                string sSTime = startDate.ToString("yyyy-MM-dd 00:00:00");
                string sETime = endDate.ToString("yyyy-MM-dd 23:59:59");

                // searchType 0 replaces the start with the seat's login time, so the range runs
                // from login to the end of today.
                if (searchType == 0)
                {
                    sSTime = pcInfoDetail.LoginTime;
                }

                resultData.ResCode = 0;
                resultData.ResMsg = "성공";

                resultData.MemNo = memberNo;
                resultData.GradeNo = gradeNo;
                resultData.SearchType = searchType;
                // Both strings begin with yyyy-MM-dd, so the first ten characters are the date. A
                // LoginTime shorter than ten characters throws here and ends as code 800.
                resultData.StartDate = sSTime.Substring(0, 10);
                resultData.EndDate = sETime.Substring(0, 10);

                // searchType 0 lists time used in the session. Any other value lists ticket
                // purchases, so values other than 0 and 1 list purchases for today only.
                if (searchType == 0)
                {
                    // 시간권 이용정보 조회
                    resultData.PcMoneyList = GetSalesUseTicketList(shopNo, pcInfoDetail.VisitKey, memberNo, gradeNo, sSTime, sETime);
                }
                else
                {
                    // 시간권 구매내역 조회
                    resultData.PcMoneyList = GetSalesTicketList(shopNo, pcInfoDetail.VisitKey, memberNo, gradeNo, sSTime, sETime);
                }

                // 유료게임 구매내역 조회
                resultData.GameUseList = GetGameUseList(shopNo, pcNo, pcInfoDetail.VisitKey, memberNo, gradeNo, sSTime, sETime);
                // 시작/연장 내역 조회
                resultData.StartTimeList = GetStartTimeList(shopNo, pcInfoDetail.VisitKey, memberNo, gradeNo, sSTime, sETime);
                // 이용정지 내역 조회
                resultData.PauseInfoList = GetPauseInfoList(shopNo, pcNo, pcInfoDetail.VisitKey, memberNo, gradeNo, sSTime, sETime);
                // 상품주문 내역 조회
                resultData.GoodsOrderList = GetGoodsOrderList(shopNo, pcInfoDetail.VisitKey, memberNo, gradeNo, sSTime, sETime, searchType);

                // Added only after all five lookups finish. If one throws, the catch overwrites
                // code 0 with 800, and lists filled before the failure stay on the object.
                result.AddProperty("ResponseData", resultData);
            }
            catch
            {
                resultData.ResCode = 800;
                resultData.ResMsg = "실패";
                result.AddProperty("ResponseData", resultData);
            }

            return result;
        }

        /// <summary>
        /// 카운터 좌석정보상세
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveData"></param>
        /// <returns></returns>
        public ResultParameter CounterPcInfoDetail(int shopNo, ReceiveCounterPc receiveData)
        {
            // Runs the same validation sequence as the history request, without a search range.
            ResultParameter result = new ResultParameter();
            ResultCounterPcInfoDetail resultData = new ResultCounterPcInfoDetail();
            CommonService oCommonService = new CommonService();

            string adminId = receiveData.AdminName.Trim();
            // 카운터 키값 | 0 (수동로그인시) like: 051
            int counterNo = receiveData.CounterNo;
            // 카운터 IP
            string counterIp = receiveData.CounterIP.Trim();
            int pcNo = receiveData.PcNo;

            PcInfoDetail pcInfoDetail = receiveData.PcUseInfo;

            if (pcNo <= 0)
            {
                resultData.ResCode = 797;
                resultData.ResMsg = "잘못된 데이터 입니다.";
                result.AddProperty("ResponseData", resultData);
                return result;
            }

            PcInfoState pcInfoState = oCommonService.GetPcInfoState(shopNo, pcNo);
            if (pcInfoState.UseState == PcUseState.PCEND || pcInfoState.Trouble)
            {
                resultData.ResCode = 1;
                resultData.ResMsg = "사용이 종료된 좌석입니다.";
                result.AddProperty("ResponseData", resultData);
                return result;
            }

            if (pcInfoDetail.MemNo == 0)
            {
                resultData.ResCode = 797;
                resultData.ResMsg = "잘못된 데이터 입니다.";
                result.AddProperty("ResponseData", resultData);
                return result;
            }

            try
            {
                // Four fixed rows, in this order, carry the deduction times reported in the
                // request; nothing here reads them from the database.
                List<ResultCounterPcInfoDetailDeduct> DeductList = new List<ResultCounterPcInfoDetailDeduct>() {
                    new ResultCounterPcInfoDetailDeduct{ Type = "유료게임차감", DeductTime = pcInfoDetail.PaidGameDeductTime},
                    new ResultCounterPcInfoDetailDeduct{ Type = "상품구매차감", DeductTime = pcInfoDetail.GoodsDeductTime},
                    new ResultCounterPcInfoDetailDeduct{ Type = "요일차감", DeductTime = pcInfoDetail.DayDeductTime},
                    new ResultCounterPcInfoDetailDeduct{ Type = "좌석차감", DeductTime = pcInfoDetail.SeatDeductTime},
                };

                // Starts empty, so a missing query yields an empty list rather than null.
                List<ResultCounterPcInfoDetailFeeGame> FeeGameList = new List<ResultCounterPcInfoDetailFeeGame>();
                DbConnection mDB = new DbConnection();
                QueryManager qm = new QueryManager();
                DynamicParameters parameters = new DynamicParameters();
                parameters.Add("ShopNo", shopNo);
                parameters.Add("PcNo", pcNo);
                parameters.Add("VisitKey", pcInfoDetail.VisitKey);

                string query = qm.GetQuery(PcUseInfoSql.SelectPaidGameLog);

                // When GetQuery returns null, the fee-game query is skipped and the reply still
                // succeeds with no fee-game rows.
                if (query != null)
                {
                    FeeGameList = mDB.Query<ResultCounterPcInfoDetailFeeGame>(query, parameters).ToList();
                }

                resultData.ResCode = 0;
                resultData.ResMsg = "성공";

                resultData.PcNo = pcNo;
                // Start, remaining, service and pause times are echoed from the request's usage
                // details.
                resultData.StartTime = pcInfoDetail.LoginTime; //시작시간
                resultData.RemainTime = pcInfoDetail.RemainTime;
                resultData.ServiceTime = pcInfoDetail.ServiceTime;
                resultData.PauseTime = pcInfoDetail.PauseTime;

                resultData.DeductList = DeductList;
                resultData.FeeGameList = FeeGameList;

                resultData.Memo = pcInfoDetail.Memo;

                result.AddProperty("ResponseData", resultData);
            }
            catch
            {
                // A failed fee-game query lands here, so no partial detail is reported as success.
                resultData.ResCode = 800;
                resultData.ResMsg = "실패";
                result.AddProperty("ResponseData", resultData);
            }

            return result;
        }

        /// <summary>
        /// 대기회원정보조회
        /// </summary>
        /// <param name="shopNo"></param>
        /// <returns></returns>
        public List<ResultWaitMember> GetWaitMemberList(int shopNo)
        {
            // There is no try block, so database exceptions reach the caller. A missing query or
            // no rows gives an empty list.
            List<ResultWaitMember> result = new List<ResultWaitMember>();
            DbConnection mDB = new DbConnection();
            QueryManager qm = new QueryManager();
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("ShopNo", shopNo);

            string query = qm.GetQuery(MemberSql.SelectWaitMemberList);

            if (query != null)
            {
                // Rows are read as dynamic, and each column goes through HelperCommon.NullVal with
                // 0 for numeric fields and an empty string for text fields as the second argument.
                foreach (var item in mDB.Query<dynamic>(query, parameters))
                {
                    ResultWaitMember row = new ResultWaitMember
                    {
                        MemNo = HelperCommon.NullVal(item.MemNo, 0),
                        MemName = HelperCommon.NullVal(item.MemName, ""),
                        GradeNo = HelperCommon.NullVal(item.GradeNo, 0),
                        GradeName = HelperCommon.NullVal(item.GradeName, ""),
                        TicketName = HelperCommon.NullVal(item.TicketName, "")
                    };
                    // Rows are added in the order the query returns them.
                    result.Add(row);
                }
            }
            return result;
        }

    }
}
