/*
 * Carries one kiosk cash-box log entry: shop and kiosk numbers, a category, a terminal id, three
 * safe amounts, two coin-related values and per-denomination counts for inserted and returned
 * money.
 */
namespace VallaVia.Model
{
    public class KioskSafeLog
    {
        public int ShopNo { get; set; }
        public int KioskNo { get; set; }
        public int Cate { get; set; }
        public string KioskTid { get; set; } = "";
        public int DepositSafe { get; set; }
        public int PaperSafe { get; set; }
        public int CoinSafe { get; set; }

        public int PaperSafe_Coin { get; set; } // 엔빌군(종이 경우) (입력한만큼 채웠을때 종이경우)
        public int CoinSafe_Coin { get; set; } // 엔빌군(동전 경우) (입력한만큼 채웠을때 동전경우)

        // 입금금액
        public int Insert50000Cnt { get; set; }
        public int Insert10000Cnt { get; set; }
        public int Insert5000Cnt { get; set; }
        public int Insert1000Cnt { get; set; }
        public int Insert500Cnt { get; set; }
        public int Insert100Cnt { get; set; }
        // 거스름금액
        public int Change10000Cnt { get; set; }
        public int Change5000Cnt { get; set; }
        public int Change1000Cnt { get; set; }
        public int Change500Cnt { get; set; }
        public int Change100Cnt { get; set; }

        public string RegDate { get; set; } = "";
        public string Memo { get; set; } = "";

        /// <summary>
        /// Explicitly 0 by default, the same value an int gets without an initializer. RegDate and
        /// Memo start empty rather than holding a timestamp.
        /// </summary>
        public int SafeSeqNo { get; set; } = 0;
    }
}
