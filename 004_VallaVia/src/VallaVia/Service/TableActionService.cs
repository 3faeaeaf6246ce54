/*
 * Turns day-based extra deduction rows, read as dynamic records, into ResultCounterDeduct entries
 * marked as deduction type 3 and disabled.
 */
using MySql.Data.MySqlClient;
using VallaVia.Model;
using Dapper;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Sockets;

namespace VallaVia.Service
{
    public partial class TableActionService
    {
        private static void ApplyCounterDeduct_Test(List<ResultCounterDeduct> resultCounterDeductList, List<dynamic> dayDeductCalcList, PcInfoDetail pcUseInfo)
        {
            // Each row yields one entry; MergeCount is the total row count and DeductTime comes
            // from pcUseInfo.PrevDayDeductTime, so with three rows every entry carries MergeCount
            // 3 and the same DeductTime.
            List<ResultCounterDeduct> item = dayDeductCalcList.Select(ele =>
            {
                // A null CalcFlag falls back to 0 and a null TicketName to an empty string, but
                // UseTime is cast straight to int, so a null UseTime throws at runtime.
                return new ResultCounterDeduct
                {
                    IsEnabled = 0,
                    CalcFlag = (int)HelperCommon.NullVal(ele.CalcFlag, 0),
                    UseTicket = (string)HelperCommon.NullVal(ele.TicketName, ""),
                    DeductType = 3,
                    DeductTypeName = "요일추가차감",
                    StartTime = (string)ele.StartTime,
                    EndTime = (string)ele.EndTime,
                    UseTime = (int)ele.UseTime,
                    DeductTime = pcUseInfo.PrevDayDeductTime,
                    MergeCount = dayDeductCalcList.Count
                };
            }).ToList();
        }

        public static List<ResultCounterDeduct> Counter_Deduct_Check_Test(PcInfoDetail pcUseInfo, List<dynamic> pcTicketList)
        {
            List<ResultCounterDeduct> resultCounterDeductList = new List<ResultCounterDeduct>();

            return resultCounterDeductList;
        }
    }
}
