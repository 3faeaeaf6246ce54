/*
 * Reads one visitor's ticket-use log for a shop and date range. It picks a member or guest SQL
 * statement from QueryManager by grade number, runs it through DbConnection with Dapper
 * parameters, and copies each row into a ResultPcMoneyList.
 */
using Dapper;
using VallaVia.Common;
using VallaVia.Core.SQL;
using MySql.Data.MySqlClient;
using System.Collections.Generic;

namespace VallaVia.Service
{
    public partial class MainService
    {
        #region [회원/입장권]

        #region [회원이용권 현황]
        public List<ResultPcMoneyList> GetSalesUseTicketList(int shopNo, string visitKey, int memNo, int gradeNo, string startDate, string endDate)
        {
            List<ResultPcMoneyList> returnValue = new List<ResultPcMoneyList>();

            DbConnection _dbConn = new DbConnection();
            QueryManager _queryManager = new QueryManager();

            string query;

            // Every parameter is bound whichever query runs. GuestGradeNo is fixed at 1, the same
            // grade the branch below treats as a guest.
            DynamicParameters param = new DynamicParameters();
            param.Add("ShopNo", shopNo);
            param.Add("VisitKey", visitKey);
            param.Add("MemNo", memNo);
            param.Add("GuestGradeNo", 1);
            param.Add("StartDate", startDate);
            param.Add("EndDate", endDate);

            // Only grades above 1 use the member query, so a grade of 1, 0 or a negative number
            // takes the guest query.
            if (gradeNo > 1) /// 회원
            {
                query = _queryManager.GetQuery(SalesTicketSql.SelectMemberSalesUseTicketLog);
            }
            else  /// 비회원
            {
                query = _queryManager.GetQuery(SalesTicketSql.SelectGuestSalesUseTicketLog);
            }

            /// 공통
            if (query != null)
            {
                // If GetQuery returned null, this block is skipped and the caller gets an empty
                // list rather than null.
                var r = _dbConn.Query<dynamic>(query, param);

                foreach (var i in r)
                {
                    // Each column passes through HelperCommon.NullVal, with "" or 0 as the second
                    // argument.
                    var returnValue2 = new ResultPcMoneyList
                    {
                        TicketName = HelperCommon.NullVal(i.TicketName, ""),
                        AvailTime = HelperCommon.NullVal(i.AvailTime, 0),
                        TicketMoney = HelperCommon.NullVal(i.TicketMoney, 0),
                        Status = HelperCommon.NullVal(i.Status, 0),
                        RegDate = HelperCommon.NullVal(i.RegDate, ""),
                    };

                    returnValue.Add(returnValue2);
                }

            }

            return returnValue;
        }
        #endregion        
        #endregion
    }
}
