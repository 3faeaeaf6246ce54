/*
 * Runs four database operations for payment kiosk lookups and wait-member rows. Each method
 * creates its own DbConnection and QueryManager, looks up a named query, and executes it only when
 * that lookup returns non-null. Every method catches and discards any exception, so a failed write
 * does nothing visible and the lookup falls back to an empty string. No state is shared between
 * the methods.
 */
using System;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class PaymentService
    {
        public string GetPaymentKioskTid(int shopNo, string oid, int kioskNo)
        {
            // Stays "" when the query is missing, when execution throws, or when the scalar comes
            // back null, so an empty result cannot tell "no row" from a failure.
            var result = "";
            try
            {
                var db = new DbConnection();
                var qm = new QueryManager();

                var param = new Dapper.DynamicParameters();
                param.Add("ShopNo", shopNo);
                param.Add("Oid", oid);
                param.Add("KioskNo", kioskNo);

                var sql = qm.GetQuery(PaymentSql.SelectPaymentKioskTid);
                // A null lookup means no query text is available for this key, so nothing is sent
                // to the database.
                if (sql != null)
                {
                    result = db.ExecuteScalarQuery<string>(sql, param) ?? "";
                }
            }
            catch (Exception ex)
            {
            }

            return result;
        }

        public void SetWaitMemberDelete(int shopNo, int memNo, int gradeNo, string visitKey)
        {
            try
            {
                var db = new DbConnection();
                var qm = new QueryManager();

                var param = new Dapper.DynamicParameters();
                param.Add("ShopNo", shopNo);
                param.Add("VisitKey", visitKey);
                param.Add("MemNo", memNo);
                param.Add("GradeNo", gradeNo);
                // GuestGradeNo is always bound as the constant 1, whatever gradeNo the caller
                // passes.
                param.Add("GuestGradeNo", 1);

                var sql = qm.GetQuery(MemberSql.DeleteWaitMember);
                if (sql != null)
                {
                    db.Execute(sql, param);
                }
            }
            catch (Exception ex)
            {
            }
        }

        public void SetWaitMemberInsert(SalesTicket salesTicketInfo)
        {
            try
            {
                var db = new DbConnection();
                var qm = new QueryManager();

                var sql = qm.GetQuery(MemberSql.InsertWaitMember);
                if (sql != null)
                {
                    // The SalesTicket object itself is the parameter source, so Dapper binds its
                    // public properties by name to the query's placeholders instead of using an
                    // explicit DynamicParameters list.
                    db.Execute(sql, salesTicketInfo);
                }
            }
            catch (Exception ex)
            {
            }
        }

        public void SetWaitMemberTicketUpdate(SalesTicket salesTicketInfo)
        {
            try
            {
                var db = new DbConnection();
                var qm = new QueryManager();

                var param = new Dapper.DynamicParameters();
                param.Add("ShopNo", salesTicketInfo.ShopNo);
                param.Add("VisitKey", salesTicketInfo.VisitKey);
                param.Add("MemNo", salesTicketInfo.MemNo);
                param.Add("GradeNo", salesTicketInfo.GradeNo);
                // Uses the same fixed GuestGradeNo of 1 as SetWaitMemberDelete.
                param.Add("GuestGradeNo", 1);
                param.Add("TicketKey", salesTicketInfo.TicketKey);
                param.Add("TicketNo", salesTicketInfo.TicketNo);
                param.Add("TicketName", salesTicketInfo.TicketName);

                var sql = qm.GetQuery(MemberSql.UpdateWaitMemberTicket);
                if (sql != null)
                {
                    db.Execute(sql, param);
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
