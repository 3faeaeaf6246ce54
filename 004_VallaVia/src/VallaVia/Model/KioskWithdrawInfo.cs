/*
 * Holds one kiosk cash-collection summary: per-category charges; withdrawn, lost, deposited and
 * carried-over money; counts per face value for transfer and deposit; and safe amounts with check
 * values. It also records a time window as strings and the registering admin. Every int starts at
 * 0 and every string starts empty, so a fresh instance reports no money and an empty time window
 * rather than null.
 */
namespace VallaVia.Model
{
    public class KioskWithdrawInfo
    {
        public int ShopNo { get; set; }
        public int KioskNo { get; set; }
        public int PcCharge { get; set; } = 0;
        public int GoodsCharge { get; set; } = 0;
        public int ContentsCharge { get; set; } = 0;
        public int WithdrawMoney { get; set; } = 0;
        public int LossMoney { get; set; } = 0;
        public int DepositMoney { get; set; } = 0;
        public int InsuMoney { get; set; } = 0;
        public int NextMoney { get; set; } = 0;
        /// <summary>
        /// The transfer counts stop at 10000, while the Deposit counts below also have a 50000
        /// slot, so the two groups do not cover the same denominations.
        /// </summary>
        public int Transfer10000Cnt { get; set; } = 0;
        public int Transfer5000Cnt { get; set; } = 0;
        public int Transfer1000Cnt { get; set; } = 0;
        public int Transfer500Cnt { get; set; } = 0;
        public int Transfer100Cnt { get; set; } = 0;
        public int Deposit50000Cnt { get; set; } = 0;
        public int Deposit10000Cnt { get; set; } = 0;
        public int Deposit5000Cnt { get; set; } = 0;
        public int Deposit1000Cnt { get; set; } = 0;
        public int Deposit500Cnt { get; set; } = 0;
        public int Deposit100Cnt { get; set; } = 0;
        /// <summary>
        /// StartTime and EndTime are plain strings with no format enforced here; an empty string
        /// means no value.
        /// </summary>
        public string StartTime { get; set; } = "";
        public string EndTime { get; set; } = "";
        public string RegAdmin { get; set; } = "";
        public string MaxKioskTid { get; set; } = "";

        /// <summary>
        /// Each safe has a check value next to a safe value (DepositCheck/DepositSafe,
        /// PaperCheck/PaperSafe, CoinCheck/CoinSafe), and the class keeps no link between the two.
        /// </summary>
        public int DepositCheck { get; set; } = 0;
        public int PaperCheck { get; set; } = 0;
        public int CoinCheck { get; set; } = 0;
        public int DepositSafe { get; set; } = 0;
        public int PaperSafe { get; set; } = 0;
        public int CoinSafe { get; set; } = 0;
        public int TotInsertMoney { get; set; } = 0;
        public int TotChangeMoney { get; set; } = 0;
        public int CashInOutCheck { get; set; } = 0; // 보충/환전인 경우 1
        public int RefundMoney { get; set; } = 0; // 환불된 금액

        // 3.1 추가
        public int PaperSafeCheck { get; set; } = 0; // 종이돈 체크 금액
        public int PaperSafe_Coin { get; set; } = 0; // 종이돈 경우 
        public int CoinSafeCheck { get; set; } = 0; // 동전 체크 금액
        public int CoinSafe_Coin { get; set; } = 0; // 동전 경우


    }
}
