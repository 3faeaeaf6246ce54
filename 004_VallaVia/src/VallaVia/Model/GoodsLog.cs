/*
 * Records one goods sale line with its full context, copied onto the row rather than looked up.
 * The row carries the item, its category, price, count and the amounts paid. It also holds the
 * member's name, sex, age and grade, the visit and ticket keys, the order and payment type, and
 * the kiosk and order references. Each string field defaults to empty.
 */
using System;
namespace VallaVia.Model
{

    public class GoodsLog
    {
        public long SeqNo { get; set; }

        public int ShopNo { get; set; }

        public int GoodsNo { get; set; }

        public int PcNo { get; set; }

        public int MemNo { get; set; }

        public int MemAge { get; set; }

        public int GradeNo { get; set; }

        public string GoodsName { get; set; } = "";

        /// <summary>
        /// GoodsType defaults to 1, matching Goods.GoodsType.
        /// </summary>
        public int GoodsType { get; set; } = 1;

        public int Cate { get; set; }

        public string CategoryName { get; set; } = "";

        public int GoodsMoney { get; set; }

        public int GoodsCount { get; set; }

        /// <summary>
        /// TotalAmount, Amount, Cash, DiscountMoney and DischargeMoney are separate ints. Nothing
        /// in this class computes one from another.
        /// </summary>
        public int TotalAmount { get; set; }

        public int Amount { get; set; }

        public int Cash { get; set; }

        public int DiscountMoney { get; set; }

        public string VisitKey { get; set; } = "";

        public string TicketKey { get; set; } = "";

        public string MemName { get; set; } = "";

        /// <summary>
        /// MemSex defaults to 2, matching DisMetricUseInfo.Sex.
        /// </summary>
        public int MemSex { get; set; } = 2;

        public string GradeName { get; set; } = "";

        public int DischargeMoney { get; set; }

        public string GoodsMemo { get; set; } = "";

        public int OrderType { get; set; }

        public int PaymentType { get; set; }

        /// <summary>
        /// RegDate is stamped with the local time when the object is built.
        /// </summary>
        public string RegDate { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        public string RegAdmin { get; set; } = "";

        public int TicketPayMoney { get; set; }

        public int TicketPayTime { get; set; }

        public int JallaFenEventNo { get; set; }

        public int KioskNo { get; set; }

        /// <summary>
        /// OrderIdx and Oid below share names with the keys of GoodsOrderDetail.
        /// </summary>
        public int OrderIdx { get; set; }

        /// <summary>
        /// SetParentGoodsNo and OptionParentGoodsNo stay 0 unless they are set.
        /// </summary>
        public int SetParentGoodsNo { get; set; }

        public int OptionParentGoodsNo { get; set; }

        public string Oid { get; set; } = "";

        public string OrderRequest { get; set; } = "";

        public string KioskTid { get; set; } = "";

        public string PaymentInfo { get; set; } = "";
        public string GoodsCode { get; set; } = "";
        public int UseRemark { get; set; }
    }
}
