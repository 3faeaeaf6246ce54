/*
 * Builds one paid-game deduction result from a dynamic paid-game row, the PC's previous deduction
 * time and the size of the list being merged, filling missing text and flag fields with defaults.
 */
using Dapper;
using VallaVia.Common;
using VallaVia.Model;
using System.Collections.Generic;

namespace VallaVia.Service
{
    /// <summary>
    /// 테이블 동작 처리 서비스
    /// </summary>
    public partial class TableActionService : DbConnection
    {
        /// <summary>
        /// 유료 게임 요금 차감 결과 생성
        /// </summary>
        /// <param name="paidGame">차감 대상 항목</param>
        /// <param name="pcUseInfo">PC 정보</param>
        /// <param name="paidGameCalcList">차감 대상 목록</param>
        /// <returns>차감 결과</returns>
        private static ResultCounterDeduct CreatePaidGameDeduct(dynamic paidGame, PcInfoDetail pcUseInfo, List<object> paidGameCalcList)
        {

            ResultCounterDeduct result = new ResultCounterDeduct
            {
                IsEnabled = 0
            };

            // A null CalcFlag on the row becomes 0 here.
            result.CalcFlag        = HelperCommon.NullVal(paidGame.CalcFlag, 0);


            result.UseTicket       = HelperCommon.NullVal(paidGame.TicketName, "");
            // The type code 1 and its label are fixed for every paid-game result.
            result.DeductType      = 1;
            result.DeductTypeName  = "유료게임";
            result.GameGroupName   = HelperCommon.NullVal(paidGame.GameGroupName, ""); 
            result.GameName        = HelperCommon.NullVal(paidGame.ProgramName, "");
            result.StartTime       = paidGame.StartTime;
            result.EndTime         = paidGame.EndTime;


            result.UseTime         = HelperCommon.DateDiff("N", paidGame.StartTime, paidGame.EndTime);
            // Taken from the PC info, not the paid-game row.
            result.DeductTime      = pcUseInfo.PrevPaidGameDeductTime;




            // Only the list's size is used, so an empty list gives 0.
            result.MergeCount      = paidGameCalcList.Count;

            return result;
        }
    }
}
