/*
 * Reads the cash figures used when closing a kiosk handover and performs two handover-time writes:
 * deleting goods orders and stamping admin and counter access dates. Each method builds its own
 * DbConnection and QueryManager, binds Dapper parameters, and looks up SQL text by key, skipping a
 * statement when the lookup returns null. The read methods keep the values of the last row
 * returned and report 0 when no row comes back. The write methods run two statements in a fixed
 * order and swallow any exception.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VallaVia.Core;
using VallaVia.Core.SQL;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Security.Principal;

namespace VallaVia.Service
{
    public partial class MainService
    {
        #region 마감 관련 정보 취득
        /// <summary>
        /// safeCount works as a found flag: it is 1 when the query returns at least one row and
        /// stays 0 otherwise. The returned amount is that row's Money value, with a null column
        /// mapped to 0 by NullVal.
        /// </summary>
        public long GetRecentKioskSafeMoeny(int shopNo, int kioskNo, out int safeCount)
        {
            int returnValue = 0;
            safeCount = 0;
            DbConnection db = new DbConnection();
            QueryManager q = new QueryManager();

            Dapper.DynamicParameters parameters = new Dapper.DynamicParameters();
            parameters.Add("ShopNo", shopNo);
            parameters.Add("KioskNo", kioskNo);

            // When no SQL is found for the key, the database is never queried, and the caller gets
            // 0 with safeCount 0.
            string query = q.GetQuery(AdminHandoverLogSql.SelectRecentKioskSafeMoney);
            if (query != null)
            {
                foreach (var item in db.Query<dynamic>(query, parameters))
                {
                    safeCount = 1;
                    returnValue = HelperCommon.NullVal(item.Money, 0);
                }
            }

            return returnValue;
        }
        #endregion

        #region 키오스크 판매 내역
        /// <summary>
        /// Adds the results of two separate queries over the same shop, kiosk and date range. For
        /// example, 30000 in kiosk sale cash plus 5000 in contents sale cash returns 35000; either
        /// part is 0 if its query returns nothing.
        /// </summary>
        public long GetKioskSaleCash(int shopNo, int kioskNo, string startDate, string endDate)
        {
            int saleCash = 0;
            int contentsSaleCash = 0;

            DbConnection db = new DbConnection();
            QueryManager q = new QueryManager();

            Dapper.DynamicParameters parameters = new Dapper.DynamicParameters();
            parameters.Add("ShopNo", shopNo);
            parameters.Add("KioskNo", kioskNo);
            parameters.Add("StartDate", startDate);
            parameters.Add("EndDate", endDate);

            string query = q.GetQuery(AdminHandoverLogSql.SelectKioskSaleInfo);
            if (query != null)
            {
                foreach (var item in db.Query<dynamic>(query, parameters))
                {
                    saleCash = HelperCommon.NullVal(item.KioskSaleCash, 0);
                }
            }

            // The condition text KioskNo = @KioskNo is handed to GetQuery and binds to the KioskNo
            // value already in parameters, so one parameter set serves both queries.
            query = q.GetQuery(AdminHandoverLogSql.SelectKioskContentsSaleInfo, new List<string> { "KioskNo = @KioskNo" });
            if (query != null)
            {
                foreach (var item in db.Query<dynamic>(query, parameters))
                {
                    contentsSaleCash = HelperCommon.NullVal(item.KioskContentsSaleCash, 0);
                }
            }
            return saleCash + contentsSaleCash;
        }
        #endregion

        #region 계수기 회수 내역
        /// <summary>
        /// Both the withdrawn amount and lossMoney come from the same row, so they stay consistent
        /// with each other. Both are 0 when the query is missing or returns no rows.
        /// </summary>
        public long GetKioskWithdrawMoney(int shopNo, int kioskNo, string startDate, string endDate, out int lossMoney)
        {
            int returnValue = 0;
            lossMoney = 0;
            DbConnection db = new DbConnection();
            QueryManager q = new QueryManager();

            Dapper.DynamicParameters parameters = new Dapper.DynamicParameters();
            parameters.Add("ShopNo", shopNo);
            parameters.Add("KioskNo", kioskNo);
            parameters.Add("StartDate", startDate);
            parameters.Add("EndDate", endDate);

            string query = q.GetQuery(AdminHandoverLogSql.SelectKioskWithdrawMoney);
            if (query != null)
            {
                foreach (var item in db.Query<dynamic>(query, parameters))
                {
                    returnValue = HelperCommon.NullVal(item.WithdrawMoney, 0);
                    lossMoney = HelperCommon.NullVal(item.LossMoney, 0);
                }
            }

            return returnValue;
        }
        #endregion

        /// <summary>
        /// Detail rows are deleted before list rows, and both statements receive the same shop
        /// number and the two order status values.
        /// </summary>
        public void SetGoodsOrderDelete(int shopNo)
        {
            try
            {
                // 굿즈 판매 데이터 처리
                DbConnection db = new DbConnection();
                QueryManager q = new QueryManager();

                Dapper.DynamicParameters p = new Dapper.DynamicParameters();
                p.Add("ShopNo", shopNo);
                p.Add("SaleComplete", GoodsOrderStatus.SaleComplete);
                p.Add("SaleCancel", GoodsOrderStatus.SaleCancel);

                string query = q.GetQuery(GoodsSql.DeleteGoodsOrderDetailOnHandover);
                if (query != null)
                {
                    db.Execute(query, p);
                }

                query = q.GetQuery(GoodsSql.DeleteGoodsOrderListOnHandover);
                if (query != null)
                {
                    db.Execute(query, p);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Updates the admin access date first and then the counter access date, binding the same
        /// four parameters to both statements.
        /// </summary>
        public void SetAdminAccessDate(int shopNo, string adminName, int adminGradeNo, int counterNo)
        {
            try
            {
                DbConnection db = new DbConnection();
                QueryManager q = new QueryManager();

                Dapper.DynamicParameters p = new Dapper.DynamicParameters();
                p.Add("ShopNo", shopNo);
                p.Add("AdminName", adminName);
                p.Add("AdminGradeNo", adminGradeNo);
                p.Add("CounterNo", counterNo);

                string query = q.GetQuery(AdminSql.UpdateAdminAccessDate);
                if (query != null)
                {
                    db.Execute(query, p);
                }

                query = q.GetQuery(AdminSql.UpdateCounterAccessDate);
                if (query != null)
                {
                    db.Execute(query, p);
                }
            }
            catch
            { }
        }
    }
}
