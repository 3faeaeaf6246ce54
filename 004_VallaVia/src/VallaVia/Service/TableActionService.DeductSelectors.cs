/*
 * Turns dynamic query rows into ResultCounterDeduct records that describe time deductions, each
 * stamped with a fixed type code and a Korean display label. ToPurchaseDeduct builds type 4
 * records entirely from the row. ToSeatDeduct builds type 2 records and also reads the
 * PcDeductContext fields, so pcUseInfo and pcDeductCalcList must be set before it is called.
 */
using Microsoft.CSharp.RuntimeBinder;
using MySql.Data.MySqlClient;
using VallaVia.Model;
using System.Collections.Generic;
using System.Dynamic;

namespace VallaVia.Service
{
    public partial class TableActionService
    {
        private sealed partial class Selectors
        {
            internal ResultCounterDeduct ToPurchaseDeduct(dynamic a)
            {
                ResultCounterDeduct ResultCounterDeduct = new ResultCounterDeduct();
                ResultCounterDeduct obj = ResultCounterDeduct;
                // NullVal swaps a null member for the given fallback. A row's IsCurrent value
                // becomes IsEnabled here.
                int isEnabled = HelperCommon.NullVal(a.IsCurrent, 0);
                obj.IsEnabled = isEnabled;
                ResultCounterDeduct obj2 = ResultCounterDeduct;
                int calcFlag = HelperCommon.NullVal(a.CalcFlag, 0);
                obj2.CalcFlag = calcFlag;
                ResultCounterDeduct obj3 = ResultCounterDeduct;
                string useTicket = HelperCommon.NullVal(a.TicketName, "");
                obj3.UseTicket = useTicket;
                ResultCounterDeduct.DeductType = 4;
                ResultCounterDeduct.DeductTypeName = "상품구매차감";
                ResultCounterDeduct obj4 = ResultCounterDeduct;
                // StartTime, EndTime and UseTime are converted with no fallback. A null UseTime
                // cannot convert to int, so the runtime binder throws.
                string startTime = a.StartTime;
                obj4.StartTime = startTime;
                ResultCounterDeduct obj5 = ResultCounterDeduct;
                string endTime = a.EndTime;
                obj5.EndTime = endTime;
                ResultCounterDeduct obj6 = ResultCounterDeduct;
                int useTime = a.UseTime;
                obj6.UseTime = useTime;
                ResultCounterDeduct obj7 = ResultCounterDeduct;
                int deductTime = HelperCommon.NullVal(a.DeductTime, 0);
                obj7.DeductTime = deductTime;
                // A purchase record always counts as one entry, unlike seat records.
                ResultCounterDeduct.MergeCount = 1;
                return ResultCounterDeduct;
            }
            internal int GetPcNo(ReceivePcNo a)
            {
                return a.PcNo;
            }
        }
        private sealed partial class PcDeductContext
        {
            /// <summary>
            /// Shared state read by ToSeatDeduct; the other two lists are not read in this code.
            /// </summary>
            public PcInfoDetail pcUseInfo;
            public List<dynamic> pcDeductCalcList;
            public List<dynamic> dayDeductCalcList;
            public List<dynamic> paidGameCalcList;
            public PcDeductContext()
            {
            }
            internal ResultCounterDeduct ToSeatDeduct(dynamic a)
            {
                ResultCounterDeduct ResultCounterDeduct = new ResultCounterDeduct();
                // Seat records are always created disabled, whatever the row holds.
                ResultCounterDeduct.IsEnabled = 0;
                ResultCounterDeduct obj = ResultCounterDeduct;
                int calcFlag = HelperCommon.NullVal(a.CalcFlag, 0);
                obj.CalcFlag = calcFlag;
                ResultCounterDeduct obj2 = ResultCounterDeduct;
                string useTicket = HelperCommon.NullVal(a.TicketName, "");
                obj2.UseTicket = useTicket;
                ResultCounterDeduct.DeductType = 2;
                ResultCounterDeduct.DeductTypeName = "좌석추가차감";
                ResultCounterDeduct obj3 = ResultCounterDeduct;
                string startTime = a.StartTime;
                obj3.StartTime = startTime;
                ResultCounterDeduct obj4 = ResultCounterDeduct;
                string endTime = a.EndTime;
                obj4.EndTime = endTime;
                ResultCounterDeduct obj5 = ResultCounterDeduct;
                int useTime = a.UseTime;
                obj5.UseTime = useTime;
                // The deduction time comes from the context's usage info, not from the row.
                ResultCounterDeduct.DeductTime = pcUseInfo.PrevSeatDeductTime;
                // MergeCount is the size of the context's deduction list, so three rows give 3.
                ResultCounterDeduct.MergeCount = pcDeductCalcList.Count;
                return ResultCounterDeduct;
            }
        }
    }
}
