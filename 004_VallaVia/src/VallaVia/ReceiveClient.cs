/*
 * Carries a PC number with its usage details and a list of paid-game usage entries. The
 * constructor creates both objects so neither starts null.
 */
using System.Collections.Generic;
using VallaVia.Model;

namespace VallaVia
{
    public class ReceiveClient
    {
        public int PcNo { get; set; }
        public PcInfoDetail PcUseInfo { get; set; }
        public List<PaidGameUseInfo> PaidGameUseList { get; set; }

        public ReceiveClient()
        {
            PcUseInfo = new PcInfoDetail();
            PaidGameUseList = new List<PaidGameUseInfo>();
        }
    }

}
