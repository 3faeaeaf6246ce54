/*
 * Carries who a payment is for and where it was taken: shop, PC, order id, visit and ticket keys,
 * member profile, kiosk and counter data.
 */
using System;

namespace VallaVia.Model
{
    public class PaymentMember
    {
        public int ShopNo { get; set; }
        public int PcNo { get; set; }
        public string Oid { get; set; } = "";
        public string VisitKey { get; set; } = "";
        public string TicketKey { get; set; } = "";
        public string CTK { get; set; } = "";
        public int MemNo { get; set; }
        public int MemAge { get; set; }
        public string MemName { get; set; } = "";
        /// <summary>
        /// GradeNo defaults to 1, paired with the name "비회원", and MemSex below defaults to 2, the
        /// same sex default MetricUseInfo uses. The grade number and name are plain values and do
        /// not update each other.
        /// </summary>
        public int GradeNo { get; set; } = 1;
        public string GradeName { get; set; } = "비회원";
        public int MemSex { get; set; } = 2;
        public int UnionMemNo { get; set; }
        public string KioskTid { get; set; } = "";
        public string ShopName { get; set; } = "";
        public int PaymentType { get; set; }
        public int PaymentDevice { get; set; }
        public int KioskNo { get; set; }
        public string RegAdmin { get; set; } = "";
        public string RegDate { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public int CounterNo { get; set; }
        public string CounterIp { get; set; } = "";
    }
}
