/*
 * Records a RenlarenPay result against stored payments, for client payments, kiosk payments, and
 * the member tied to a payment. Each method packs its inputs into one Dapper DynamicParameters
 * set, asks QueryManager for SQL text by a PaymentSql key, and runs each statement it finds
 * through DbConnection.Execute. The two RenlarenPay methods run a list update and then a detail
 * update with the same parameter set. All three return true once their steps finish and false if
 * anything throws, because the empty catch swallows the exception.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class PaymentService
    {
        public bool SetClientRenlarenPayPaymentUpdate(Payment payment, string renlarenPayOid, string renlarenPayTid)
        {
            bool result = false;

            try
            {
                DbConnection db = new DbConnection();
                QueryManager queryManager = new QueryManager();

                // One parameter set feeds both statements, so every name either query references
                // has to be added here. renlarenPayTid is bound under Tid, and the payment's own
                // Oid stays separate from RenlarenPayOid.
                var dp = new DynamicParameters();
                dp.Add("ShopNo", payment.ShopNo);
                dp.Add("MemNo", payment.MemNo);
                dp.Add("RenlarenPayOid", renlarenPayOid);
                dp.Add("Tid", renlarenPayTid);
                dp.Add("Oid", payment.Oid);
                dp.Add("Cate", payment.Cate);
                dp.Add("Status", payment.Status);
                dp.Add("TotalAmount", payment.TotalAmount);
                dp.Add("Amount", payment.Amount);
                dp.Add("TaxAmount", payment.TaxAmount);
                dp.Add("ConfirmDate", payment.ConfirmDate);
                dp.Add("PaymentType", payment.PaymentType);
                dp.Add("GoodsName", payment.GoodsName);
                dp.Add("Detail", payment.Detail);
                dp.Add("VisitKey", payment.VisitKey);
                dp.Add("TicketKey", payment.TicketKey);

                // A null query text skips that statement without failing, so the method can still
                // return true when nothing was written.
                string query = queryManager.GetQuery(PaymentSql.UpdateClientRenlarenPayPaymentList, null, null);
                if (query != null)
                {
                    db.Execute(query, dp);
                }

                // The detail update runs only after the list update has executed. If it throws,
                // the method returns false even though the list change has already been sent.
                query = queryManager.GetQuery(PaymentSql.UpdateClientRenlarenPayPaymentDetail, null, null);
                if (query != null)
                {
                    db.Execute(query, dp);
                }

                result = true;
            }
            catch { }

            return result;
        }
        public bool SetKioskRenlarenPayPaymentUpdate(Payment payment, string renlarenPayOid, string renlarenPayTid)
        {
            bool result = false;

            try
            {
                DbConnection db = new DbConnection();
                QueryManager queryManager = new QueryManager();

                // Kiosk payments are keyed by PcNo and KioskNo instead of MemNo, and this set
                // carries no Oid or amount fields, so the kiosk queries can only use the values
                // added here.
                var dp = new DynamicParameters();
                dp.Add("ShopNo", payment.ShopNo);
                dp.Add("PcNo", payment.PcNo);
                dp.Add("KioskNo", payment.KioskNo);
                dp.Add("RenlarenPayOid", renlarenPayOid);
                dp.Add("Tid", renlarenPayTid);
                dp.Add("Status", payment.Status);
                dp.Add("ConfirmDate", payment.ConfirmDate);
                dp.Add("Cate", payment.Cate);
                dp.Add("GoodsName", payment.GoodsName);
                dp.Add("Detail", payment.Detail);
                dp.Add("VisitKey", payment.VisitKey);
                dp.Add("TicketKey", payment.TicketKey);

                string query = queryManager.GetQuery(PaymentSql.UpdateKioskRenlarenPayPaymentList, null, null);
                if (query != null)
                {
                    db.Execute(query, dp);
                }

                query = queryManager.GetQuery(PaymentSql.UpdateKioskRenlarenPayPaymentDetail, null, null);
                if (query != null)
                {
                    db.Execute(query, dp);
                }

                result = true;
            }
            catch { }

            return result;
        }
        public bool SetPaymentMemberUpdate(int shopNo, string oid, int memNo, string memName)
        {
            bool result = false;

            try
            {
                DbConnection db = new DbConnection();
                QueryManager queryManager = new QueryManager();

                // Only these four values are bound, and UpdatePaymentMember runs once, with no
                // detail step.
                var dp = new DynamicParameters();
                dp.Add("ShopNo", shopNo);
                dp.Add("Oid", oid);
                dp.Add("MemNo", memNo);
                dp.Add("MemName", memName);

                string query = queryManager.GetQuery(PaymentSql.UpdatePaymentMember, null, null);
                if (query != null)
                {
                    db.Execute(query, dp);
                }

                result = true;
            }
            catch { }

            return result;
        }
    }
}
