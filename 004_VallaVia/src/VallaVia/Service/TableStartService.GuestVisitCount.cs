/*
 * Counts a guest's records for one shop and visit key. Each method fills Dapper parameters, gets
 * stored SQL text from QueryManager (the sales-ticket counts add an extra SQL condition), and runs
 * it as a scalar count on a new DbConnection. When no query text comes back, the database is not
 * called and the method returns 0.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System.Collections.Generic;

namespace VallaVia.Service
{
    #region Class : TableStartService

    /// <summary>
    /// Title   : 관리자 테이블관리 서비스 클래스
    /// Summary : 관리자 테이블관리 데이터 조회 쿼리 실행 결과를 반환하는 관리
    ///          데이터 조회가 필요한 매소드 작성
    /// </summary>
    public partial class TableStartService
    {
        /// <summary>
        /// Counts PC-use detail rows tied to the visit key. A result of 0 can mean either that
        /// there were no rows or that the query text was not found.
        /// </summary>
        public int GetGuestPcInfoDetailCnt(int shopNo, string visitKey)
        {
            int cnt = 0;
            DbConnection dbConnection = new DbConnection();
            QueryManager queryManager = new QueryManager();
            DynamicParameters parameters = new DynamicParameters();

            parameters.Add("ShopNo", shopNo);
            parameters.Add("VisitKey", visitKey);

            string query = queryManager.GetQuery(PcUseInfoSql.SelectPcInfoDetailVisitKeyCnt);

            if (query != null)
            {
                cnt = dbConnection.ExecuteScalarQuery<int>(query, parameters);
            }

            return cnt;
        }

        public int GetGuestSalesTicketKioskCnt(int shopNo, string visitKey, int memNo)
        {
            int cnt = 0;
            DbConnection dbConnection = new DbConnection();
            QueryManager queryManager = new QueryManager();
            string query;
            DynamicParameters parameters = new DynamicParameters();

            parameters.Add("ShopNo", shopNo);
            parameters.Add("VisitKey", visitKey);
            parameters.Add("MemNo", memNo);
            parameters.Add("GuestGradeNo", 1);

            // Uses the same base query as the non-cash count. Only this condition differs: it
            // limits the count to tickets with a positive KioskNo, so a null or 0 KioskNo is
            // excluded.
            query = queryManager.GetQuery(SalesTicketSql.SelectGuestSalesTicketCnt
                , new List<string>
                {
                    "KioskNo IS NOT NULL AND KioskNo > 0"
                }
            );

            if (query != null)
            {
                cnt = dbConnection.ExecuteScalarQuery<int>(query, parameters);
            }

            return cnt;
        }

        public int GetGuestSalesTicketNonCashCnt(int shopNo, string visitKey, int memNo)
        {
            int cnt = 0;
            DbConnection dbConnection = new DbConnection();
            QueryManager queryManager = new QueryManager();
            DynamicParameters parameters = new DynamicParameters();

            parameters.Add("ShopNo", shopNo);
            parameters.Add("VisitKey", visitKey);
            parameters.Add("MemNo", memNo);
            parameters.Add("GuestGradeNo", 1);
            parameters.Add("PaymentType", PaymentMethod.Cash);

            // The condition compares the payment type against PaymentMethod.Cash. Cash and any
            // type whose value is at or below it are excluded, and only types with higher values
            // are counted.
            string query = queryManager.GetQuery(SalesTicketSql.SelectGuestSalesTicketCnt
                , new List<string>
                {
                    "PaymentType > @PaymentType"
                }
            );

            if (query != null)
            {
                cnt = dbConnection.ExecuteScalarQuery<int>(query, parameters);
            }

            return cnt;
        }
    }

    #endregion
}
