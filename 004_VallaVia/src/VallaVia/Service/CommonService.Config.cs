/*
 * Reads per-shop settings and order data for the shared service. Counter blink settings, the event
 * goods code and an order's ticket count each come from one query keyed by ShopNo, and only the
 * first returned row is read. Payment order numbers come from HelperCommon.GetTicketKey, and the
 * JF variant prefixes that same value, so both share one format.
 */
using Dapper;
using System;
using System.Linq;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class CommonService
    {
        /// <summary>
        /// 카운터 설정(좌석 깜빡임)
        /// </summary>
        public CounterConfig GetConfigCounter(int shopNo)
        {
            // Starts from a new CounterConfig, so a shop with no matching row gets this object
            // back with its initial values.
            CounterConfig config = new CounterConfig();
            var dbConnection = new DbConnection();
            var param = new DynamicParameters();
            param.Add("ShopNo", shopNo);

            // Only the first row is read: the break after the six assignments stops the loop, and
            // each column goes through NullVal with 0 as the fallback.
            foreach (var item in dbConnection.Query<dynamic>(new QueryManager().GetQuery(PcbangConfigSql.SelectPcbangConfigCounter), param))
            {
                config.BlinkLogin = HelperCommon.NullVal(item.BlinkLogin, 0);
                config.BlinkLoginTime = HelperCommon.NullVal(item.BlinkLoginTime, 0);
                config.BlinkPrepay = HelperCommon.NullVal(item.BlinkPrepay, 0);
                config.BlinkPrepayTime = HelperCommon.NullVal(item.BlinkPrepayTime, 0);
                config.BlinkTableChange = HelperCommon.NullVal(item.BlinkTableChange, 0);
                config.BlinkTableChangeTime = HelperCommon.NullVal(item.BlinkTableChangeTime, 0);
                break;
            }
            return config;
        }

        /// <summary>
        /// 결제 주문번호: 일시(밀리초) + 좌석번호 + 순번
        /// </summary>
        public string GetPaymentOid(int shopNo, int pcNo, string visitKey)
        {
            return HelperCommon.GetTicketKey(pcNo);
        }

        /// <summary>
        /// 픽애플 결제 주문번호: "JF" + 결제 주문번호
        /// </summary>
        public string GetJallaFenPaymentOid(int shopNo, int pcNo, string visitKey)
        {
            // Built on GetPaymentOid, so any change to that format changes this one too; e.g. a
            // base key K becomes "JF" + K.
            return "JF" + GetPaymentOid(shopNo, pcNo, visitKey);
        }

        /// <summary>
        /// 이벤트(무상제공) 상품코드: 매장설정 EventGoodsCode
        /// </summary>
        public string GetEventGoodsCode(int shopNo)
        {
            var param = new DynamicParameters();
            param.Add("ShopNo", shopNo);
            // FirstOrDefault gives null when the shop has no EventGoodsCode row, and the ?? turns
            // that into an empty string, so callers never receive null.
            return new DbConnection().Query<string>("SELECT sValue FROM npl_pcbang_config WHERE ShopNo = @ShopNo AND sKey = 'EventGoodsCode'", param).FirstOrDefault() ?? "";
        }

        /// <summary>
        /// 주문번호(oid)로 지급된 이용권 수, isUsed = 그 중 사용된 이용권이 있는지
        /// </summary>
        public int GetGoodsOrderTicketCount(int shopNo, int memNo, int gradeNo, string oid, int ticketType, out bool isUsed)
        {
            // Set before the query so the out value is defined even when no row comes back.
            isUsed = false;
            var param = new DynamicParameters();
            param.Add("ShopNo", shopNo);
            param.Add("MemNo", memNo);
            param.Add("GradeNo", gradeNo);
            // The guest grade number is passed beside the caller's GradeNo for the query to
            // compare against.
            param.Add("GuestGradeNo", (int)MemberGradeEnum.Guest);
            param.Add("Oid", oid);
            param.Add("TicketType", ticketType);

            // Returns from inside the loop on the first row; with no rows it falls through to
            // return 0 with isUsed still false. An IsUsed count above zero becomes true, e.g. 2
            // gives true and 0 gives false.
            foreach (var item in new DbConnection().Query<dynamic>(new QueryManager().GetQuery(SalesTicketSql.SelectSalesTicketCountWithOid), param))
            {
                isUsed = HelperCommon.NullVal(item.IsUsed, 0) > 0;
                return HelperCommon.NullVal(item.Count, 0);
            }
            return 0;
        }
    }
}
