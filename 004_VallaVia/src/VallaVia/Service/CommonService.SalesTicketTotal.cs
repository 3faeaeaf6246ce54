/*
 * Three lookups for a shop's visit or ticket read sales figures from the database. Each builds
 * Dapper parameters, asks QueryManager for the SQL text stored under a SalesTicketSql key and runs
 * it on a new DbConnection created for that call, so no state is shared between them. A null
 * query, an empty result or any exception leaves the method's starting default in place.
 */
using Dapper;
using VallaVia.Core.SQL;

namespace VallaVia.Service
{
    public partial class CommonService
    {
        #region Sales

        /// <summary>
        /// 매출 - 사용시간
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="visitKey"></param>
        /// <returns></returns>
        public int GetSalesTicketTotalRemainTime(int shopNo, string visitKey, out int serviceTime)
        {
            int iResult = 0;
            // The out value is assigned before the try, so callers get 0 even when an exception is
            // thrown.
            serviceTime = 0;
            try
            {
                DbConnection STDBOpen = new DbConnection();
                QueryManager queryManager = new QueryManager();
                DynamicParameters Mparameters = new DynamicParameters();

                Mparameters.Add("ShopNo", shopNo);
                Mparameters.Add("VisitKey", visitKey);



                string strQuery = queryManager.GetQuery(SalesTicketSql.SelectSalesTicketTotalRemainTime);

                if (strQuery != null)
                {
                    // The query is only run when the key resolved to SQL text; otherwise both
                    // values stay 0.
                    var data = STDBOpen.Query<dynamic>(strQuery, Mparameters);

                    // Each row overwrites both values, so the last row wins: rows with RemainTime
                    // 30 then 45 return 45, and no rows return 0.
                    foreach (var v in data)
                    {
                        // HelperCommon.NullVal is given 0 as the fallback for the column before
                        // the cast to int.
                        iResult = (int)(HelperCommon.NullVal(v.RemainTime, 0));
                        serviceTime = (int)(HelperCommon.NullVal(v.ServiceTime, 0));
                    }
                }
            }
            catch
            {

            }
            // If an exception is thrown midway through the loop, the values from earlier rows are
            // kept.
            return iResult;
        }

        /// <summary>
        /// 매출 - 매장명 
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="ticketKey"></param>
        /// <returns></returns>
        public string GetSalesTicketShopName(int shopNo, string ticketKey)
        {
            string sResult = "";
            try
            {
                DbConnection STDBOpen = new DbConnection();
                QueryManager queryManager = new QueryManager();
                DynamicParameters Mparameters = new DynamicParameters();

                Mparameters.Add("ShopNo", shopNo);
                Mparameters.Add("TicketKey", ticketKey);



                string strQuery = queryManager.GetQuery(SalesTicketSql.SelectSalesTicketShopName);

                if (strQuery != null)
                {
                    var data = STDBOpen.Query<dynamic>(strQuery, Mparameters);

                    foreach (var v in data)
                    {
                        sResult = (string)(HelperCommon.NullVal(v.SalesShopName, ""));
                        // Only the first row is read, unlike the remain-time lookup, which keeps
                        // the last row.
                        break;
                    }
                }
            }
            catch
            {

            }
            return sResult;
        }


        /// <summary>
        /// 매출 - 이용금액 계산 
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="visitKey"></param>
        /// <returns></returns>
        public int GetSalesTicketTotalAmount(int shopNo, string visitKey)
        {
            int iResult = 0;
            try
            {
                DbConnection STDBOpen = new DbConnection();
                QueryManager queryManager = new QueryManager();
                DynamicParameters Mparameters = new DynamicParameters();

                Mparameters.Add("ShopNo", shopNo);
                Mparameters.Add("VisitKey", visitKey);

                string strQuery = queryManager.GetQuery(SalesTicketSql.SelectCalcSalesTicketTotalAmount);
                if (strQuery != null)
                {
                    // The scalar result becomes the amount; if no query text is found or an
                    // exception is thrown, the method returns 0.
                    iResult = STDBOpen.ExecuteScalarQuery<int>(strQuery, Mparameters);
                }
            }
            catch
            {

            }


            return iResult;
        }


        #endregion
    }
}
