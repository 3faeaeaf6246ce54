/*
 * Converts between a visit's remaining ticket minutes and the money those minutes are worth for
 * ordering goods, in both directions. GetAvailOrderTime totals the visit's ticket money and time,
 * adds the ticket given by key when it is buyable, holds back 30 minutes and prices what is left.
 * GetOrderTimeByAmount applies the inverse formula to an order amount. Both read the shop's order
 * settings to choose between the tickets' own money-to-time ratio and a fixed time per 1000 of
 * money, and both swallow every error.
 */
using Dapper;
using MySql.Data.MySqlClient;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System.Collections.Generic;
using System.Web;


namespace VallaVia.Service
{
    public partial class CommonService
    {
        /// <summary>
        /// 사용자의 주문 가능 시간 조회
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="visitKey"></param>
        /// <param name="ticketKey"></param>
        /// <param name="currentTicketRemainTime"></param>
        /// <param name="availableAmount"></param>
        /// <param name="totalTicketMoney"></param>
        /// <param name="totalTicketTime"></param>
        /// <returns></returns>
        public int GetAvailOrderTime(int shopNo, string visitKey, string ticketKey, int currentTicketRemainTime, out int availableAmount, out int totalTicketMoney, out int totalTicketTime)
        {
            int availOrderTime = 0;
            availableAmount = 0;
            totalTicketMoney = 0;
            totalTicketTime = 0;

            int availTime = 0;

            // Minutes held back before anything can be ordered; 90 remaining minutes leave 60
            // orderable.
            int minute = 30;
            try
            {
                DbConnection db = new DbConnection();
                QueryManager queryManager = new QueryManager();

                DynamicParameters parameters = new DynamicParameters();
                parameters.Add("ShopNo", shopNo);
                parameters.Add("VisitKey", visitKey);
                parameters.Add("TicketKey", ticketKey);

                // The extra condition leaves the keyed ticket out of the query totals, so it is
                // counted only through the buyable check below.
                var query = queryManager.GetQuery(SalesTicketSql.SelectAvailOrderTime, new List<string> { "TicketKey != @TicketKey" });

                if (query != null)
                {
                    // Each row overwrites the three totals, so with several rows only the last one
                    // counts.
                    foreach (var data in db.Query<dynamic>(query, parameters))
                    {
                        totalTicketMoney = HelperCommon.NullVal(data.TicketMoney, 0);
                        totalTicketTime = HelperCommon.NullVal(data.AvailTime, 0);

                        availTime = HelperCommon.NullVal(data.RemainTime, 0);
                    }
                }

                GoodsOrderDefault goodsOrderDefault = GetConfigGoodsOrder(shopNo);
                SalesTicket salesTicket;
                GetSalesTicketInfo(shopNo, ticketKey, out salesTicket);

                // Only a buyable ticket adds its remaining time, money and time; otherwise the
                // result rests on the query totals alone.
                if (salesTicket.Buyable == 1)
                {
                    availTime += currentTicketRemainTime;

                    totalTicketMoney = totalTicketMoney + salesTicket.TicketMoney;
                    totalTicketTime = totalTicketTime + salesTicket.AvailTime;
                }

                // Can go negative: 20 remaining minutes give -10, the amount then stays 0, and the
                // negative time is returned.
                availOrderTime = availTime - minute;

                if (availOrderTime > 0)
                {
                    if (goodsOrderDefault.TicketPayDeductInfo == 1)
                    {
                        try
                        {
                            // Prices the time at the tickets' average rate: 60 minutes with 10000
                            // money over 120 minutes gives 5000. The long cast keeps the product
                            // from overflowing int before the division, and a zero total time
                            // throws, which is caught as 0.
                            availableAmount = (int)((long)availOrderTime * totalTicketMoney / totalTicketTime);
                        }
                        catch
                        {
                            availableAmount = 0;
                        }
                    }
                    else
                    {
                        try
                        {
                            // Fixed rate with TicketPayDeductTime as minutes per 1000 money: 60
                            // minutes at 10 gives 6000, and a zero setting throws and yields 0.
                            availableAmount = availOrderTime * 1000 / goodsOrderDefault.TicketPayDeductTime;
                        }
                        catch
                        {
                            availableAmount = 0;
                        }

                    }
                }
            }
            catch
            {

            }



            // After a failure in the outer try, whatever was assigned before it is returned, so
            // callers get no error signal.
            return availOrderTime;
        }



        /// <summary>
        /// Turns an order amount into the ticket minutes it uses, inverting GetAvailOrderTime's
        /// formulas; no 30-minute reserve is taken here.
        /// </summary>
        public int GetOrderTimeByAmount(int shopNo, string visitKey, int orderMoney)
        {
            int availableOrderTime = 0;
            int totalTicketMoney = 0;
            int totalTicketTime = 0;

            try
            {
                DbConnection db = new DbConnection();
                QueryManager queryManager = new QueryManager();

                DynamicParameters parameters = new DynamicParameters();
                parameters.Add("ShopNo", shopNo);
                parameters.Add("VisitKey", visitKey);

                // No condition list is passed, so the keyed-ticket exclusion used by
                // GetAvailOrderTime is not applied.
                var query = queryManager.GetQuery(SalesTicketSql.SelectAvailOrderTime, null);

                if (query != null)
                {
                    foreach (var data in db.Query<dynamic>(query, parameters))
                    {
                        totalTicketMoney = HelperCommon.NullVal(data.TicketMoney, 0);
                        totalTicketTime = HelperCommon.NullVal(data.AvailTime, 0);
                    }
                }

                GoodsOrderDefault goodsOrderDefault = GetConfigGoodsOrder(shopNo);

                if (goodsOrderDefault.TicketPayDeductInfo == 1)
                {
                    if (totalTicketMoney == 0)
                    {
                        availableOrderTime = 0;
                    }
                    else
                    {
                        try
                        {
                            // 5000 money with 120 minutes over 10000 money gives 60 minutes; the
                            // zero check above spares this division.
                            availableOrderTime = (int)((long)totalTicketTime * orderMoney / totalTicketMoney);
                        }
                        catch
                        {
                            availableOrderTime = 0;
                        }
                    }
                }
                else
                {
                    try
                    {
                        // 6000 money at TicketPayDeductTime 10 gives 60 minutes, matching the
                        // fixed-rate branch of GetAvailOrderTime.
                        availableOrderTime = orderMoney * goodsOrderDefault.TicketPayDeductTime / 1000;
                    }
                    catch
                    {
                        availableOrderTime = 0;
                    }
                }
            }
            catch
            {
            }

            // An error before a branch assigns the result leaves 0.
            return availableOrderTime;
        }

    }
}
