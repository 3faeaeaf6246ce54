/*
 * Hold request parameters as plain property bags with no methods or validation. Date fields are
 * strings that start as "0000-00-00" rather than DateTime values, so an unset date still holds
 * date-shaped text instead of null. Each class repeats ProductKey and the date pair on its own,
 * with nothing shared between them, so a change to that shape has to be made on every class that
 * needs it.
 */
namespace VallaVia.Interface
{
    public class ReceiveWebStoreStatUseGame
    {
        public string ProductKey { get; set; } = "";
        public string FromDate { get; set; } = "0000-00-00";
        public string ToDate { get; set; } = "0000-00-00";
    }

    public class ReceiveWebStoreTotalSale
    {
        public string ProductKey { get; set; } = "";
        public string FromDate { get; set; } = "0000-00-00";
        public string ToDate { get; set; } = "0000-00-00";
    }

    public class ReceiveWebStoreSaleCondition
    {
        /// <summary>
        /// DayKind starts at 0, and SearchType and MemberType start empty, so a request that sets
        /// none of them carries 0 and empty strings, never null.
        /// </summary>
        public int DayKind { get; set; }
        public string ProductKey { get; set; } = "";
        public string FromDate { get; set; } = "0000-00-00";
        public string ToDate { get; set; } = "0000-00-00";
        public string SearchType { get; set; } = "";
        public string MemberType { get; set; } = "";
        /// <summary>
        /// Defaults to "99:00", unlike the "00:00" default of StandardTime on
        /// ReceiveWebStoreDailySale, so these two classes do not start from the same value.
        /// </summary>
        public string StandardTime { get; set; } = "99:00";
    }

    public class ReceiveWebStoreStatPcRate
    {
        public string ProductKey { get; set; } = "";
        public string FromDate { get; set; } = "0000-00-00";
        public string ToDate { get; set; } = "0000-00-00";
    }

    public class ReceiveWebStoreStatMember
    {
        public string ProductKey { get; set; } = "";
        public string FromDate { get; set; } = "0000-00-00";
        public string ToDate { get; set; } = "0000-00-00";
    }

    public class ReceiveWebStoreDailySale
    {
        public string ProductKey { get; set; } = "";
        public string StandardTime { get; set; } = "00:00";
        public string SelectDate { get; set; } = "0000-00-00";
    }

    public class ReceiveWebStoreCashInOutItem
    {
        public string ProductKey { get; set; } = "";
    }

    public class ReceiveWebStoreHandover
    {
        public string ProductKey { get; set; } = "";
        public int Index { get; set; }
        public int SearchFlag { get; set; }
    }

    public class ReceiveWebStoreMemberUseState
    {
        public string ProductKey { get; set; } = "";
        public string SearchMonth { get; set; } = "";
    }

    public class ReceiveWebStoreStatMemberAnalysis
    {
        public string ProductKey { get; set; } = "";
        public string FromDate { get; set; } = "0000-00-00";
        public string ToDate { get; set; } = "0000-00-00";
    }

    public class ReceiveWebStorePcUseState
    {
        public string ProductKey { get; set; } = "";
    }
}
