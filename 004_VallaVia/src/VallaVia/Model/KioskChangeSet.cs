/*
 * Holds a kiosk's change settings as integers: three paper change values, coin usage switches, a
 * lack notice, and alert levels.
 */
namespace VallaVia.Model
{
    public class KioskChangeSet
    {
        public int PaperChangeA { get; set; }

        public int PaperChangeB { get; set; }

        public int PaperChangeC { get; set; }

        public int Use500 { get; set; }

        public int Use100 { get; set; }

        public int LackNotice { get; set; }

        /// <summary>
        /// One Alert field exists for each of 10000, 5000, 1000, 500 and 100, while only 500 and
        /// 100 have a Use switch above.
        /// </summary>
        public int Alert10000 { get; set; }

        public int Alert5000 { get; set; }

        public int Alert1000 { get; set; }

        public int Alert500 { get; set; }

        public int Alert100 { get; set; }

        /// <summary>
        /// AlertUse and AlertUseLimit follow the per-value alerts.
        /// </summary>
        public int AlertUse { get; set; }

        public int AlertUseLimit { get; set; }

        public int CoinSafeUse { get; set; }

        public int CoinOutUse { get; set; }
    }
}
