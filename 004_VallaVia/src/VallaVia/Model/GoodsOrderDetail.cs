/*
 * Holds one line of a goods order. Oid and OrderIdx locate it, and it records the item, price,
 * count, option parent, event grouping fields and goods code.
 */
using System;
namespace VallaVia.Model
{

    public class GoodsOrderDetail
    {
        public long SeqNo { get; set; }

        public int ShopNo { get; set; }

        public string Oid { get; set; } = "";

        public int OrderIdx { get; set; }

        public int GoodsNo { get; set; }

        public string GoodsName { get; set; } = "";

        public int GoodsMoney { get; set; }

        public int GoodsCount { get; set; }

        public int OptionParentGoodsNo { get; set; }

        public int JallaFenEventNo { get; set; }
        public int JallaFenGroup { get; set; }
        public int JallaFenCount { get; set; }
        public int JallaFenAble { get; set; }
        public string GoodsCode { get; set; } = "";
        /// <summary>
        /// UnitPrice is kept next to GoodsMoney. This class does not derive one from the other.
        /// </summary>
        public int UnitPrice { get; set; }
        /// <summary>
        /// IsGoods defaults to 1, so a new line is marked as goods until it is changed.
        /// </summary>
        public int IsGoods { get; set; } = 1;

        /// <summary>
        /// RegDate is stamped at construction in the same text format as GoodsOrder.
        /// </summary>
        public string RegDate { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    }
}
