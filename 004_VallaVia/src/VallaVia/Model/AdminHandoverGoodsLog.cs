/*
 * Holds one goods line of a handover: the item named by GoodsNo and GoodsName, plus seven integer
 * counters. It shares ShopNo and HandoverNo with AdminHandoverLog, and those two fields are how
 * the two can be matched.
 */
namespace VallaVia.Model
{
    public class AdminHandoverGoodsLog
    {
        public long SeqNo { get; set; }

        public int ShopNo { get; set; }

        public int HandoverNo { get; set; }

        public int GoodsNo { get; set; }

        public string GoodsName { get; set; } = "";

        public int IncomeCount { get; set; }

        public int ReturnCount { get; set; }

        public int SaleCount { get; set; }

        public int RefundCount { get; set; }

        public int RestCount { get; set; }

        public int LossCount { get; set; }

        public int StockCount { get; set; }

        public int FixPayCount { get; set; }

        /// <summary>
        /// RegDate defaults to an empty string, not the creation time as in CashInOut.
        /// </summary>
        public string RegDate { get; set; } = "";
    }
}
