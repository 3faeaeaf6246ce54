/*
 * Carries the order data of one payment: shop, PC, category, order id, visit and ticket keys,
 * member and grade, type, amounts, status, kiosk and approval fields.
 */
using System;

namespace VallaVia.Model
{
    public class PaymentInfo
    {
        public int ShopNo { get; set; }
        public int PcNo { get; set; }
        public int Cate { get; set; }
        public string Oid { get; set; } = "";
        public string VisitKey { get; set; } = "";
        public string TicketKey { get; set; } = "";
        public int MemNo { get; set; }
        public string MemName { get; set; } = "";
        /// <summary>
        /// GradeNo defaults to 1 with an empty GradeName. PaymentMember pairs the same default
        /// number with a name string.
        /// </summary>
        public int GradeNo { get; set; } = 1;
        public string GradeName { get; set; } = "";
        public int PaymentType { get; set; }
        public int TotalAmount { get; set; }
        public int Amount { get; set; }
        public int Status { get; set; }
        public int KioskNo { get; set; }
        /// <summary>
        /// Pre-filled with the construction time, whereas in Payment ConfirmDate starts null.
        /// </summary>
        public string ConfirmDate { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public string ApplNo { get; set; } = "";
        public string ApplDate { get; set; } = "";
        public string KioskTid { get; set; } = "";
    }
}
