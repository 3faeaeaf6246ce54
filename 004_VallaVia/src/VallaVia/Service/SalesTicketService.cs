/*
 * Reads and updates ticket records and their deduction logs for a shop through Dapper. Every
 * method creates its own DbConnection and QueryManager, gets a SQL text from QueryManager by a
 * SalesTicketSql key, and runs it only when that text is non-null. Parameters are bound either
 * from a DynamicParameters bag or straight from a model object, whose properties Dapper matches by
 * name. Read methods turn dynamic rows into SalesTicket or SalesTicketGoods, using
 * HelperCommon.NullVal to supply defaults for missing columns. The class keeps no fields, so calls
 * share no state and need no set order; only three methods catch exceptions and report failure
 * through a false or zero result.
 */
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System.Collections.Generic;
using System.Linq;

namespace VallaVia.Service
{
    public class SalesTicketService
    {
        /// <summary>
        /// The constructor does no work, because the service holds no state; a new instance can be
        /// created for each call.
        /// </summary>
        public SalesTicketService()
        {
        }

        /// <summary>
        /// 정액권 사용 가능 체크
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="visitKey"></param>
        /// <param name="nowTicketKey"></param>
        /// <param name="isNextTicket"></param>
        /// <returns></returns>
        public int GetSalesTicketUsageStatus(int shopNo, string visitKey, string nowTicketKey, out bool isNextTicket)
        {
            // The result is 0 when the visit has no ticket rows, 1 when the first row's TicketKey
            // equals nowTicketKey, and 2 when it does not; isNextTicket is also false until rows
            // are found.
            int usageStatus = 0;
            isNextTicket = false;

            DbConnection dbCon = new DbConnection();
            QueryManager qm = new QueryManager();
            string query = "";

            DynamicParameters p = new DynamicParameters();
            p.Add("ShopNo", shopNo);
            p.Add("VisitKey", visitKey);

            List<SalesTicket> salesTicketList = new List<SalesTicket>();

            // If the query text is missing, the loop never runs, the list stays empty, and the
            // method returns 0 with isNextTicket false.
            query = qm.GetQuery(SalesTicketSql.SelectSalesTicketUsage);

            if (query != null)
            {
                foreach (var r in dbCon.Query<dynamic>(query, p))
                {
                    // Missing TicketType defaults to 1 here, while every other numeric column
                    // defaults to 0; the row order set by the query decides which ticket counts as
                    // first.
                    SalesTicket salesInfo = new SalesTicket()
                    {
                        TicketKey = HelperCommon.NullVal(r.TicketKey, ""),
                        TicketNo = HelperCommon.NullVal(r.TicketNo, 0),
                        TicketName = HelperCommon.NullVal(r.TicketName, ""),
                        AvailTime = HelperCommon.NullVal(r.AvailTime, 0),
                        RemainTime = HelperCommon.NullVal(r.RemainTime, 0),
                        TicketMoney = HelperCommon.NullVal(r.TicketMoney, 0),
                        Status = HelperCommon.NullVal(r.Status, 0),
                        UseUsage = HelperCommon.NullVal(r.UseUsage, 0),
                        TicketType = HelperCommon.NullVal(r.TicketType, 1)
                    };

                    salesTicketList.Add(salesInfo);
                }
            }

            int cnt = salesTicketList.Count;

            if (cnt > 0)
            {
                // More than one row means another ticket follows the first one, e.g. 3 rows give
                // true and a single row gives false.
                isNextTicket = (cnt > 1) ? true : false;

                // Only the first row is compared. Example: rows with keys A then B and
                // nowTicketKey A give 1 with isNextTicket true; with nowTicketKey B the result is
                // 2.
                if (salesTicketList.First().TicketKey == nowTicketKey)
                    usageStatus = 1;
                else
                    usageStatus = 2;
            }

            return usageStatus;
        }

        /// <summary>
        /// 정액권 계산 성공 체크
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="visitKey"></param>
        /// <param name="ticketKey"></param>
        /// <param name="prevRemainTime"></param>
        /// <param name="useTime"></param>
        /// <returns></returns>
        public bool GetCalcMemberSalesTicketCheck(int shopNo, string visitKey, string ticketKey, int prevRemainTime, int useTime)
        {
            // The method adds up the remaining time of every ticket row for the visit. It replaces
            // the stored value of the row that matches ticketKey with prevRemainTime minus
            // useTime, and it returns true only when the total is above zero.
            int totalRemainTime = 0;

            DbConnection dbCon = new DbConnection();
            QueryManager qm = new QueryManager();

            DynamicParameters p = new DynamicParameters();
            p.Add("ShopNo", shopNo);
            p.Add("VisitKey", visitKey);

            string query = qm.GetQuery(SalesTicketSql.SelectCalcMemberSalesTicket);

            if (query != null)
            {
                foreach (var r in dbCon.Query<dynamic>(query, p))
                {
                    int remainTime = HelperCommon.NullVal(r.RemainTime, 0);

                    // Example: rows A (30) and B (20), ticketKey A, prevRemainTime 50, useTime 60
                    // gives -10 for A, which is clamped to 0, so the total is 20 and the result is
                    // true. With only row A the total is 0 and the result is false.
                    if((HelperCommon.NullVal(r.TicketKey, "")) == ticketKey)
                        remainTime = prevRemainTime - useTime;

                    // Clamping stops one overdrawn ticket from cancelling out the time left on the
                    // others, and it also covers negative stored values.
                    if (remainTime < 0)
                        remainTime = 0;

                    totalRemainTime += remainTime;
                }
            }

            return (totalRemainTime > 0) ? true : false;
        }

        /// <summary>
        /// 정액권 상태 종료 변경
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="ticketKey"></param>
        public void SetSalesTicketStatusEnd(int shopNo, string ticketKey)
        {
            // Runs the update keyed by ShopNo and TicketKey, with no VisitKey.
            DbConnection dbCon = new DbConnection();
            QueryManager qm = new QueryManager();

            DynamicParameters p = new DynamicParameters();
            p.Add("ShopNo", shopNo);
            p.Add("TicketKey", ticketKey);

            string query = qm.GetQuery(SalesTicketSql.UpdateSalesTicketStatusEnd);

            if (query != null)
                dbCon.Execute(query, p);

            // This log entry is written even when the query text was null and no update ran.
            HelperLogger.Log(LogLevel.INFO, string.Format("SetSalesTicketStatusEnd ShopNo={0}, TicketKey={1}", shopNo, ticketKey), "", null);
        }

        /// <summary>
        /// 정액권 사용 종료
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="visitKey"></param>
        public void SetSalesTicketNotAccumEnd(int shopNo, string visitKey, int memNo)
        {
            // The update is scoped by ShopNo, VisitKey and MemNo together.
            DbConnection dbCon = new DbConnection();
            QueryManager qm = new QueryManager();

            DynamicParameters p = new DynamicParameters();
            p.Add("ShopNo", shopNo);
            p.Add("VisitKey", visitKey);
            p.Add("MemNo", memNo);

            string query = qm.GetQuery(SalesTicketSql.UpdateSalesTicketNotAccumEnd);

            if (query != null)
                dbCon.Execute(query, p);

            HelperLogger.Log(LogLevel.INFO, string.Format("SetSalesTicketNotAccumEnd ShopNo={0}, VisitKey={1}, MemNo={2}", shopNo, visitKey, memNo), "", null);
        }

        /// <summary>
        /// 정액권 남은시간 변경
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="ticketKey"></param>
        /// <param name="remainTime"></param>
        public void SetSalesTicketRemainTime(int shopNo, string ticketKey, int remainTime)
        {
            // The value is written exactly as given, with none of the clamping to zero that
            // GetCalcMemberSalesTicketCheck applies.
            DbConnection dbCon = new DbConnection();
            QueryManager qm = new QueryManager();

            DynamicParameters p = new DynamicParameters();
            p.Add("ShopNo", shopNo);
            p.Add("TicketKey", ticketKey);
            p.Add("RemainTime", remainTime);

            string query = qm.GetQuery(SalesTicketSql.UpdateSalesTicketRemainTime);

            if (query != null)
                dbCon.Execute(query, p);

            HelperLogger.Log(LogLevel.INFO, string.Format("SetSalesTicketRemainTime ShopNo={0}, TicketKey={1}, RemainTime={2}", shopNo, ticketKey, remainTime), "", null);
        }

        /// <summary>
        /// 정액권 계산/계산취소
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="visitKey"></param>
        /// <param name="ticketKey"></param>
        public void SetSalesTicketCalcCancel(int shopNo, string visitKey, string ticketKey)
        {
            // ShopNo, VisitKey and TicketKey are all bound, and the meaning of the update lies
            // entirely in the SQL text.
            DbConnection dbCon = new DbConnection();
            QueryManager qm = new QueryManager();

            DynamicParameters p = new DynamicParameters();
            p.Add("ShopNo", shopNo);
            p.Add("VisitKey", visitKey);
            p.Add("TicketKey", ticketKey);

            string query = qm.GetQuery(SalesTicketSql.UpdateSalesTicketCalcCancel);

            if (query != null)
                dbCon.Execute(query, p);

            HelperLogger.Log(LogLevel.INFO, string.Format("SetSalesTicketCalcCancel ShopNo={0}, VisitKey={1}, TicketKey={2}", shopNo, visitKey, ticketKey), "", null);
        }

        /// <summary>
        /// 정액권 추가
        /// </summary>
        /// <param name="salesTicketInfo"></param>
        /// <returns></returns>
        public bool SetSalesTicketInsert(SalesTicket salesTicketInfo)
        {
            // Up to three inserts run in order: the ticket itself, then its usage time, then its
            // goods. Each one receives the SalesTicket object as its parameter source.
            bool isSuccess = false;
            
            try
            {
                DbConnection dbCon = new DbConnection();
                QueryManager qm = new QueryManager();
                string query = "";

                //정액권 추가
                query = qm.GetQuery(SalesTicketSql.InsertSalesTicket);

                // A null query text skips this statement silently, and the method can still return
                // true.
                if(query != null)
                    dbCon.Execute(query, salesTicketInfo);

                //정액권 사용시간
                if (salesTicketInfo.UseUsage == 1)
                {
                    // The usage-time row is inserted only when UseUsage is exactly 1; the default
                    // 0 from GetTicketInfo skips it.
                    query = qm.GetQuery(SalesTicketSql.InsertSalesTicketUsageTime);

                    if (query != null)
                        dbCon.Execute(query, salesTicketInfo);
                }
                //정액권 구매시 상품
                if (salesTicketInfo.UseGoods == 1)
                {
                    // Likewise, the goods row is inserted only when UseGoods is exactly 1.
                    query = qm.GetQuery(SalesTicketSql.InsertSalesTicketGoods);

                    if (query != null)
                        dbCon.Execute(query, salesTicketInfo);
                }

                // True means only that no statement threw; an exception in any insert is swallowed
                // and the result is false.
                isSuccess = true;
            }
            catch
            {
            }

            return isSuccess;
        }

        /// <summary>
        /// 정액권 차감정보 추가
        /// </summary>
        /// <param name="ticketKey"></param>
        /// <param name="ticketNo"></param>
        /// <param name="ticketName"></param>
        /// <param name="deductTime"></param>
        /// <param name="paymentMember"></param>
        /// <returns></returns>
        public bool SetSalesTicketDeductLogInsert(string ticketKey, int ticketNo, string ticketName, int deductTime, PaymentMember paymentMember)
        {
            bool isSuccess = false;

            try
            {
                // The log record copies visit, PC, member, grade, Oid and RegDate from
                // paymentMember, and stores deductTime as TicketPayTime. A null paymentMember
                // throws here, which the catch turns into false.
                SalesTicketDeductLog salesTicketDeductLog = new SalesTicketDeductLog()
                {
                    ShopNo = paymentMember.ShopNo,
                    TicketKey = ticketKey,
                    TicketNo = ticketNo,
                    TicketName = ticketName,
                    VisitKey = paymentMember.VisitKey,
                    PcNo = paymentMember.PcNo,
                    MemNo = paymentMember.MemNo,
                    MemName = paymentMember.MemName,
                    MemSex = paymentMember.MemSex,
                    MemAge = paymentMember.MemAge,
                    GradeNo = paymentMember.GradeNo,
                    GradeName = paymentMember.GradeName,
                    Oid = paymentMember.Oid,
                    TicketPayTime = deductTime,
                    RegDate = paymentMember.RegDate
                };

                // The log object itself is the parameter source, so the column names in the SQL
                // must match its property names.
                DbConnection dbCon = new DbConnection();
                QueryManager qm = new QueryManager();

                string query = qm.GetQuery(SalesTicketSql.InsertSalesTicketDeductLog);

                if (query != null)
                    dbCon.Execute(query, salesTicketDeductLog);

                isSuccess = true;
            }
            catch
            {
            }

            return isSuccess;
        }

        /// <summary>
        /// 정액권 차감정보 회원정보 업데이트
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="paymentMember"></param>
        public void SetSalesTicketDeductLogStatusUpdate(int shopNo, PaymentMember paymentMember)
        {
            // ShopNo comes from the argument rather than from paymentMember.ShopNo. There is no
            // try block and no log line, so database errors reach the caller.
            DbConnection dbCon = new DbConnection();
            QueryManager qm = new QueryManager();

            DynamicParameters p = new DynamicParameters();
            p.Add("ShopNo", shopNo);
            p.Add("Oid", paymentMember.Oid);
            p.Add("MemNo", paymentMember.MemNo);
            p.Add("GradeNo", paymentMember.GradeNo);
            // GuestGradeNo is always 1, the same constant that GetGoodsSaleTicketPayTime binds for
            // its query.
            p.Add("GuestGradeNo", 1);

            string query = qm.GetQuery(SalesTicketSql.UpdateSalesTicketDeductLogStatus);

            if (query != null)
                dbCon.Execute(query, p);
        }

        /// <summary>
        /// 정액권으로 구매한 상품의 정액권 사용시간 조회
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="oid"></param>
        /// <param name="memNo"></param>
        /// <param name="gradeNo"></param>
        /// <returns></returns>
        public int GetGoodsSaleTicketPayTime(int shopNo, string oid, int memNo, int gradeNo)
        {
            // The method returns the single scalar from the query, or 0 when the query text is
            // missing or any exception is caught.
            int ticketPayTime = 0;

            try
            {
                DbConnection dbCon = new DbConnection();
                QueryManager qm = new QueryManager();

                DynamicParameters p = new DynamicParameters();
                p.Add("ShopNo", shopNo);
                p.Add("Oid", oid);
                p.Add("MemNo", memNo);
                p.Add("GradeNo", gradeNo);
                p.Add("GuestGradeNo", 1);

                string query = qm.GetQuery(SalesTicketSql.SelectSalesTicketPayTime);

                if (query != null)
                    ticketPayTime = dbCon.ExecuteScalarQuery<int>(query, p);
            }
            catch
            {
            }

            return ticketPayTime;
        }

        /// <summary>
        /// 정액권 사용가능 정보 가져오기
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="ticketNo"></param>
        /// <param name="salesTicketInfo"></param>
        /// <returns></returns>
        public bool GetTicketInfo(int shopNo, int ticketNo, out SalesTicket salesTicketInfo)
        {
            bool isSuccess = false;

            // The out value is always a new object, so callers get a non-null SalesTicket even
            // when the result is false and every field keeps its default.
            salesTicketInfo = new SalesTicket();

            DbConnection dbCon = new DbConnection();
            QueryManager qm = new QueryManager();

            DynamicParameters p = new DynamicParameters();
            p.Add("ShopNo", shopNo);
            p.Add("TicketNo", ticketNo);

            string query = qm.GetQuery(SalesTicketSql.SelectTicketInfo);

            if (query != null)
            {
                // Only the first row is used; the break ignores any further rows.
                foreach (var r in dbCon.Query<dynamic>(query, p))
                {
                    isSuccess = true;

                    salesTicketInfo.TicketNo = HelperCommon.NullVal(r.TicketNo, 0);
                    // TicketType defaults to 0 here, unlike the default of 1 in
                    // GetSalesTicketUsageStatus.
                    salesTicketInfo.TicketType = HelperCommon.NullVal(r.TicketType, 0);
                    salesTicketInfo.TicketName = HelperCommon.NullVal(r.TicketName, "");
                    salesTicketInfo.AvailTime = HelperCommon.NullVal(r.AvailTime, 0);
                    salesTicketInfo.TicketMoney = HelperCommon.NullVal(r.TicketMoney, 0);
                    salesTicketInfo.DiscountMoney = HelperCommon.NullVal(r.DiscountMoney, 0);
                    salesTicketInfo.ExpirePeriod = HelperCommon.NullVal(r.ExpirePeriod, 0);
                    // RemainTime is filled from AvailTime, so a ticket built here starts with its
                    // full time, e.g. AvailTime 600 gives RemainTime 600 before the ticket is
                    // passed to SetSalesTicketInsert.
                    salesTicketInfo.RemainTime = HelperCommon.NullVal(r.AvailTime, 0);
                    salesTicketInfo.IsAccum = HelperCommon.NullVal(r.IsAccum, 0);
                    salesTicketInfo.Buyable = HelperCommon.NullVal(r.Buyable, 0);
                    salesTicketInfo.PropDeductMoney = HelperCommon.NullVal(r.PropDeductMoney, 0);
                    salesTicketInfo.UseGoods = HelperCommon.NullVal(r.UseGoods, 0);
                    salesTicketInfo.UseUsage = HelperCommon.NullVal(r.UseUsage, 0);
                    salesTicketInfo.ExpireDate = HelperCommon.NullVal(r.ExpireDate, "");

                    break;
                }
            }

            return isSuccess;
        }

        /// <summary>
        /// 정액권 판매시 상품 구매정보 가져오기
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="ticketNo"></param>
        /// <returns></returns>
        public List<SalesTicketGoods> GetTicketGoods(int shopNo, int ticketNo)
        {
            // The method never returns null; a missing query or no matching rows gives an empty
            // list.
            List<SalesTicketGoods> salesTicketGoodsList = new List<SalesTicketGoods>();

            DbConnection dbCon = new DbConnection();
            QueryManager qm = new QueryManager();

            DynamicParameters p = new DynamicParameters();
            p.Add("ShopNo", shopNo);
            p.Add("TicketNo", ticketNo);

            string query = qm.GetQuery(SalesTicketSql.SelectTicketGoodsList);

            if (query != null)
            {
                foreach (var r in dbCon.Query<dynamic>(query, p))
                {
                    // Each row becomes one goods entry, with 0 or an empty string filling any
                    // missing column.
                    SalesTicketGoods ticketGoods = new SalesTicketGoods()
                    {
                        TicketNo = HelperCommon.NullVal(r.TicketNo, 0),
                        GoodsNo = HelperCommon.NullVal(r.GoodsNo, 0),
                        GoodsName = HelperCommon.NullVal(r.GoodsName, ""),
                        GoodsMoney = HelperCommon.NullVal(r.GoodsMoney, 0),
                        DiscountMoney = HelperCommon.NullVal(r.DiscountMoney, 0),
                        SaleMoney = HelperCommon.NullVal(r.SaleMoney, 0)
                    };

                    salesTicketGoodsList.Add(ticketGoods);
                }
            }

            return salesTicketGoodsList;
        }
    }
}
