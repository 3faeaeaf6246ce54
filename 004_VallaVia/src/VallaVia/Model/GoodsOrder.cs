/*
 * Holds the header of one goods order: its Oid, POS order number, PCs, member, status, cook state,
 * order and payment type, amounts, ticket payment, request text and kiosk. GoodsOrderDetail rows
 * carry the same Oid.
 */
using System;
namespace VallaVia.Model
{

    public class GoodsOrder
    {
        /// <summary>
        /// SeqNo is a long.
        /// </summary>
        public long SeqNo { get; set; }

        public int ShopNo { get; set; }

        public string Oid { get; set; } = "";

        /// <summary>
        /// PosOrderNo defaults to 1, not 0.
        /// </summary>
        public int PosOrderNo { get; set; } = 1;

        public int PcNo { get; set; }

        public int PcNo2 { get; set; }

        public int MemNo { get; set; }

        public string VisitKey { get; set; } = "";

        public string MemName { get; set; } = "";

        public int GradeNo { get; set; }

        public string GradeName { get; set; } = "";

        public int Status { get; set; }

        public int CookState { get; set; }

        public int OrderType { get; set; }

        public int MoneyToPay { get; set; }

        public int TotalAmount { get; set; }

        public int PaymentType { get; set; }

        public int TicketPayMoney { get; set; }

        public int TicketPayTime { get; set; }

        public string OrderRequest { get; set; } = "";

        /// <summary>
        /// KioskNo is a nullable int that defaults to null. In GoodsLog, CashInOut and KioskInfo it
        /// is a plain int, where an unset value reads as 0.
        /// </summary>
        public int? KioskNo { get; set; } = null;

        public string KioskTid { get; set; } = "";

        /// <summary>
        /// RegDate and ModDate each read the clock at construction, so a new order starts with
        /// matching values unless a second boundary falls between the two reads.
        /// </summary>
        public string RegDate { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        public string ModDate { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        public string ModAdmin { get; set; } = "";
    }
}
