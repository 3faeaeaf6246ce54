/*
 * Builds the sales ticket log for one shop, visit and member within a date range. It picks a
 * member or guest query by grade, runs it with named parameters, and maps each returned row into a
 * ResultPcMoneyList, using defaults for null columns.
 */
using Dapper;
using MySqlX.XDevAPI.Common;
using VallaVia.Common;
using VallaVia.Core.SQL;
using System.Collections.Generic;
using System.Net.Http;

namespace VallaVia.Service
{
    public partial class MainService
    {

        /// <summary>
        /// gradeNo only decides which query runs and is not passed to the query itself. If GetQuery
        /// returns null, an empty list is returned.
        /// </summary>
        public List<ResultPcMoneyList> GetSalesTicketList(int shopNo, string visitKey, int memNo, int gradeNo,string startDate,string endDate)
        {
            List<ResultPcMoneyList> pcMoenyDataList = new List<ResultPcMoneyList>();

            DbConnection _dbConnection = new DbConnection();
            QueryManager _queryDbManager = new QueryManager();
            string sql;

            
            DynamicParameters parameters = new DynamicParameters();
            parameters.Add("ShopNo", shopNo);
            parameters.Add("VisitKey", visitKey);
            parameters.Add("MemNo", memNo);
            // GuestGradeNo is always sent as 1, whichever query is chosen.
            parameters.Add("GuestGradeNo", 1);
            parameters.Add("StartDate", startDate);
            parameters.Add("EndDate", endDate);


            // A grade of 1 or below, including zero or negative values, uses the guest query.
            if (gradeNo > 1)
            {
                sql = _queryDbManager.GetQuery(SalesTicketSql.SelectMemberSalesTicketLog);
            }
            else
            {
                sql = _queryDbManager.GetQuery(SalesTicketSql.SelectGuestSalesTicketLog);
            }


            if (sql!=null)
            {            
            var list = _dbConnection.Query<dynamic>(sql, parameters);

                foreach (var item in list)
                {
                    // Null columns become an empty string or zero instead of null.
                    var pcMemberPcMoney = new ResultPcMoneyList()
                    {
                        TicketName = HelperCommon.NullVal(item.TicketName, ""),
                        AvailTime = HelperCommon.NullVal(item.AvailTime, 0),
                        TicketMoney = HelperCommon.NullVal(item.TicketMoney, 0),
                        Status = HelperCommon.NullVal(item.Status, 0),
                        RegDate = HelperCommon.NullVal(item.RegDate, "")
                    };

                    pcMoenyDataList.Add(pcMemberPcMoney);
                }
            }
        
            return pcMoenyDataList;
        }
    }
}
