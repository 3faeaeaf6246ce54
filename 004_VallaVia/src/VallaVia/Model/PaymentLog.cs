/*
 * Logs one payment event for a shop and PC with its terminal id, type, detail text, merchant order
 * id, terminal number and a registration time taken at construction.
 */
using System;

namespace VallaVia.Model
{
    public class PaymentLog
    {
        public int SeqNo { get; set; }
        public int ShopNo { get; set; }
        public int PcNo { get; set; }
        public string Tid { get; set; }
        public int PaymentType { get; set; } = 1;
        public string Detail { get; set; } = "";
        public string MerchantOrderId { get; set; } = "";
        public string TerminalNumber { get; set; } = "";
        public string RegDate { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    }
}
