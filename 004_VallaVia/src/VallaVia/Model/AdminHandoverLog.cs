/*
 * Holds the summary row of one handover between two admins, named by the FromAdmin and ToAdmin
 * strings, for a shop and handover number. The row has a start and registration date, a long list
 * of money totals, a memo and a flag. It pairs with AdminHandoverGoodsLog through ShopNo and
 * HandoverNo.
 */
namespace VallaVia.Model
{
    public class AdminHandoverLog
    {
        public long SeqNo { get; set; }

        public int ShopNo { get; set; }

        public int HandoverNo { get; set; }

        /// <summary>
        /// StartDate and RegDate are strings that default to empty, so an unset date reads as ""
        /// rather than null.
        /// </summary>
        public string StartDate { get; set; } = "";

        public string RegDate { get; set; } = "";

        public string FromAdmin { get; set; } = "";

        public string ToAdmin { get; set; } = "";

        /// <summary>
        /// Every money amount here is a 64-bit long, while the goods and cash models use int.
        /// </summary>
        public long InsuMoney { get; set; }

        public long PcMoney { get; set; }

        public long GoodsMoney { get; set; }

        public long ChargeMoney { get; set; }

        public long RefundPcMoney { get; set; }

        public long RefundGoodsMoney { get; set; }

        public long CashInMoney { get; set; }

        public long CashOutMoney { get; set; }

        public long BankMoney { get; set; }

        public long OutMoney { get; set; }

        public long NextMoney { get; set; }

        public long LossMoney { get; set; }

        public string Memo { get; set; } = "";

        /// <summary>
        /// Flag is also a long, unlike the int flags in the other models.
        /// </summary>
        public long Flag { get; set; }

        public long DischargeMoney { get; set; }

        public long KioskInsuMoney { get; set; }

        public long KioskOutMoney { get; set; }

        /// <summary>
        /// The kiosk insu and out amounts come in three numbered pairs: no suffix, then 2, then 3.
        /// </summary>
        public long KioskInsuMoney2 { get; set; }

        public long KioskOutMoney2 { get; set; }

        public long KioskInsuMoney3 { get; set; }

        public long KioskOutMoney3 { get; set; }

        public long KioskSaleMoney { get; set; }

        public long KioskContentsMoney { get; set; }

        public long KioskCashInOutMoney { get; set; }

        public long KioskLossMoney { get; set; }
    }
}
