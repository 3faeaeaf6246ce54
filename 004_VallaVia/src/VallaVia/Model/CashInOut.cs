/*
 * Holds one cash in or out entry for a shop: category, int amount, item and detail text, and
 * optional visit, ticket and kiosk references. The string fields default to empty, not null.
 */
using System;
namespace VallaVia.Model
{

    public class CashInOut
    {
        public int SeqNo { get; set; }

        public int ShopNo { get; set; }

        public int Cate { get; set; }

        public int Money { get; set; }

        public int KioskNo { get; set; }

        public string Item { get; set; } = "";

        public string Detail { get; set; } = "";

        /// <summary>
        /// InOutDate and RegDate each read DateTime.Now at construction as local 24-hour text, for
        /// example "14:05:09" for the time part.
        /// </summary>
        public string InOutDate { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        public string RegDate { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        public string RegAdmin { get; set; } = "";

        public string VisitKey { get; set; } = "";

        public string TicketKey { get; set; } = "";

        public string KioskTid { get; set; } = "";
    }
}
