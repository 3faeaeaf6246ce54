/*
 * Reads kiosk withdrawal totals for a range of kiosk transaction ids and writes withdrawal log
 * rows. Each method creates its own DbConnection and QueryManager and fetches its SQL text by a
 * KioskSql key. The two read methods bind the same four parameters: shop, kiosk, start transaction
 * id and max transaction id. Every method swallows exceptions and returns its defaults, so a
 * failed query looks the same as a zero total.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class KioskService
    {
        /// <summary>
        /// Fills four totals from two separate queries run with one shared parameter set. A total
        /// stays 0 when its query text is missing, when its query returns no rows, or when it
        /// throws.
        /// </summary>
        public void GetKioskWithdrawSaleData(int shopNo, int kioskNo, string startKioskTid, string maxKioskTid, out int pcAmount, out int goodsAmount, out int cashInMoney, out int contentsSaleAmount)
        {
            // These are assigned before the try block because the empty catch leaves the method
            // without touching them, and C# requires out parameters to be assigned on every path.
            pcAmount = 0;
            goodsAmount = 0;
            cashInMoney = 0;
            contentsSaleAmount = 0;

            try
            {
                DbConnection db = new DbConnection();
                QueryManager querym = new QueryManager();
                string sql = "";
                DynamicParameters dynamicParameters = new DynamicParameters();

                #region 공통
                dynamicParameters.Add("ShopNo", shopNo);
                dynamicParameters.Add("KioskNo", kioskNo);
                dynamicParameters.Add("StartKioskTid", startKioskTid);
                dynamicParameters.Add("MaxKioskTid", maxKioskTid);
                #endregion

                #region 파친코 계수기, 경품 계수기, 현금 = 투입금 - 환불금
                sql = querym.GetQuery(KioskSql.SelectKioskWithdrawSaleData);
                if (sql != null)
                {
                    var result = db.Query<dynamic>(sql, dynamicParameters);

                    foreach (var row in result)
                    {
                        // Only the first row is used, and the break below skips any further rows.
                        pcAmount = HelperCommon.NullVal(row.PcAmount, 0);
                        goodsAmount = HelperCommon.NullVal(row.GoodsAmount, 0);
                        cashInMoney = HelperCommon.NullVal(row.CashInMoney, 0);

                        break;
                    }
                }
                #endregion
                #region 보류현금 = 컨텐츠 충전 금액
                // This query runs only if the first one did not throw; otherwise
                // contentsSaleAmount stays 0.
                sql = querym.GetQuery(KioskSql.SelectKioskContentsWithdrawSaleData);
                if (sql != null)
                {
                    var result = db.Query<dynamic>(sql, dynamicParameters);

                    foreach (var row in result)
                    {
                        contentsSaleAmount = HelperCommon.NullVal(row.ContentsSaleCash, 0);

                        break;
                    }
                }
                #endregion
            }
            catch { }
        }

        /// <summary>
        /// Returns the refund total as a single scalar, or 0 when the query text is missing or the
        /// call throws.
        /// </summary>
        public int GetKioskWithdrawRefundData(int shopNo, int kioskNo, string startKioskTid, string maxKioskTid)
        {
            int resultInt = 0;

            try
            {
                DbConnection db = new DbConnection();
                QueryManager querym = new QueryManager();
                string sql = "";
                DynamicParameters dynamicParameters = new DynamicParameters();

                #region 공통
                dynamicParameters.Add("ShopNo", shopNo);
                dynamicParameters.Add("KioskNo", kioskNo);
                dynamicParameters.Add("StartKioskTid", startKioskTid);
                dynamicParameters.Add("MaxKioskTid", maxKioskTid);
                #endregion

                #region 환불 금액
                sql = querym.GetQuery(KioskSql.SelectKioskWithdrawRefundData);
                if (sql != null)
                {
                    resultInt = db.ExecuteScalarQuery<int>(sql, dynamicParameters);
                }
                #endregion

            }
            catch { }

            return resultInt;
        }

        /// <summary>
        /// Returns false only when an exception occurs, so it still returns true when no query text
        /// is found and nothing is executed.
        /// </summary>
        public bool SetKioskWithdrawLogInsert(KioskWithdrawInfo kioskWithdrawInfo)
        {
            bool result = false;

            try
            {
                DbConnection db = new DbConnection();
                QueryManager querym = new QueryManager();
                string sql = "";

                #region 교환일지 기록
                sql = querym.GetQuery(KioskSql.InsertKioskWithdrawLog);
                if (sql != null)
                {
                    db.Execute(sql, kioskWithdrawInfo);
                }
                #endregion

                result = true;
            }
            catch { }

            return result;
        }
    }
}
