/*
 * Inserts payment log rows and reads the next POS order number. Each method builds its own
 * DbConnection and QueryManager, looks up its SQL by key, and swallows any exception, so failures
 * surface only as a default return value.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System;

namespace VallaVia.Service
{
    public partial class PaymentService
    {
        /// <summary>
        /// 결제 로그에 데이터 추가
        /// </summary>
        public bool SetPaymentLogInsert(PaymentLog paymentLog)
        {
            // Stays false only when an exception is caught; if the query lookup returns null,
            // nothing is executed but true is still returned.
            bool rtn = false;
            try
            {
                DbConnection db = new DbConnection();
                QueryManager qm = new QueryManager();

                string query = qm.GetQuery(PaymentSql.InsertPaymentLog);
                if (query != null)
                {
                    db.Execute(query, paymentLog);
                }
                rtn = true;
            }
            catch
            {

            }

            return rtn;
        }

        public int GetNextPosOrderNo(int shopNo)
        {
            int seqNo = 0;
            try
            {
                DbConnection db = new DbConnection();
                QueryManager qm = new QueryManager();
                DynamicParameters param = new DynamicParameters();
                param.Add("ShopNo", shopNo);
                // The local date, formatted as year-month-day text, is passed to the query as
                // RegDate alongside ShopNo.
                param.Add("RegDate", DateTime.Now.ToString("yyyy-MM-dd"));

                string query = qm.GetQuery(GoodsSql.SelectNextPosOrderNo);
                if (query != null)
                {
                    seqNo = db.ExecuteScalarQuery<int>(query, param);
                }
            }
            catch
            {

            }

            // Zero is also what callers get when the query is missing or the call throws.
            return seqNo;
        }
    }
}
