/*
 * Holds a kiosk's number, name, unique code, type, cash-check setting and registration date.
 */
namespace VallaVia.Model
{
    public class KioskInfo
    {
        public int KioskNo { get; set; }

        public string KioskName { get; set; } = "";

        public string KioskUniqueCode { get; set; } = "";

        public int KioskType { get; set; }

        public int CashInOutCheck { get; set; }

        /// <summary>
        /// RegDate defaults to empty here rather than to the creation time.
        /// </summary>
        public string RegDate { get; set; } = "";
    }
}
