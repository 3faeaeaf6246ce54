/*
 * Represents one payment record: order id, visit and ticket keys, member and grade, amounts,
 * status, result code and message, payment type and device, kiosk and counter origin, and dates.
 */
using System;

namespace VallaVia.Model
{
    public class Payment
    {
        public int SeqNo { get; set; }
        public int ShopNo { get; set; }
        public int PcNo { get; set; }
        public int Cate { get; set; }
        public string Oid { get; set; } = "";
        public string VisitKey { get; set; } = "";
        public string TicketKey { get; set; } = "";
        public int MemNo { get; set; }
        public string MemName { get; set; } = "";
        public int MemGradeNo { get; set; }
        public string MemGradeName { get; set; } = "";
        public int TotalAmount { get; set; }
        public int Amount { get; set; }
        public int TaxAmount { get; set; }
        public int DiscountAmount { get; set; }
        public int CancelAmount { get; set; }
        public int Status { get; set; }
        public string GoodsName { get; set; } = "";
        public string Detail { get; set; } = "";
        /// <summary>
        /// A new Payment starts with ResultCode "0" and the success message, so any other outcome
        /// has to overwrite both.
        /// </summary>
        public string ResultCode { get; set; } = "0";
        public string ResultMessage { get; set; } = "성공";
        /// <summary>
        /// PaymentType defaults to 1, the same default PaymentDetail and PaymentLog use.
        /// </summary>
        public int PaymentType { get; set; } = 1;
        public int PaymentDevice { get; set; }
        /// <summary>
        /// Nullable here, so KioskNo can be left null. PaymentInfo and PendingPaymentInfo use a
        /// plain int that defaults to 0 instead.
        /// </summary>
        public int? KioskNo { get; set; }
        public string KioskTid { get; set; } = "";
        public string RegAdmin { get; set; }
        public int CounterNo { get; set; }
        public string CounterIp { get; set; } = "";
        public string RegDate { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        /// <summary>
        /// BaseMonth and BaseDate are digit-only keys (year and month, then year, month and day),
        /// each taken from its own clock read at construction.
        /// </summary>
        public string BaseMonth { get; set; } = DateTime.Now.ToString("yyyyMM");
        public string BaseDate { get; set; } = DateTime.Now.ToString("yyyyMMdd");
        /// <summary>
        /// ConfirmDate, CancelDate and RegAdmin start null rather than empty.
        /// </summary>
        public string ConfirmDate { get; set; }
        public string CancelDate { get; set; }
    }
}
