/*
 * Describes one money record for a member visit, linking shop, member, grade, visit and ticket
 * keys to total, repaid, discounted and remaining amounts, with a status, a payment type and
 * timestamps.
 */
using System;

namespace VallaVia.Model
{
    public class Discharge
    {
        public int ShopNo { get; set; }
        public int MemNo { get; set; }
        public string MemName { get; set; } = "";
        public int GradeNo { get; set; }
        public string GradeName { get; set; } = "";
        public string VisitKey { get; set; } = "";
        public string TicketKey { get; set; } = "";
        public int TotalMoney { get; set; }
        public int RepayMoney { get; set; }
        public int DiscountMoney { get; set; }
        public int RemainMoney { get; set; }
        public int Dstatus { get; set; }
        public int PaymentType { get; set; }
        public string AdminName { get; set; } = "";
        /// <summary>
        /// Filled with the local time at construction as "yyyy-MM-dd HH:mm:ss". RepayDate below has
        /// no initializer and stays null until set, while the other strings here start empty.
        /// </summary>
        public string RegDate { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public string RepayDate { get; set; }
        public string Memo { get; set; } = "";
    }
}
