/*
 * Describes one sellable item: name, category, price and discount, barcode, sale switches, stock
 * and display counts, option and time flags, and sort order. Most switches are plain ints.
 */
using System;
namespace VallaVia.Model
{
    public class Goods
    {
        public int GoodsNo { get; set; }

        public string GoodsName { get; set; } = "";

        public int CategoryNo { get; set; }

        public string CategoryName { get; set; } = "";

        /// <summary>
        /// GoodsType defaults to 1, the same default as GoodsLog.GoodsType.
        /// </summary>
        public int GoodsType { get; set; } = 1;

        public int GoodsCharacter { get; set; }

        public int GoodsMoney { get; set; }

        public int DiscountMoney { get; set; }

        public int TicketNo { get; set; }

        public string Barcode { get; set; } = "";

        /// <summary>
        /// IsSale and the three per-channel IsSale flags below all default to 1, so a new Goods has
        /// them set until code clears them.
        /// </summary>
        public int IsSale { get; set; } = 1;

        public int IsSaleCounter { get; set; } = 1;

        public int IsSaleClient { get; set; } = 1;

        public int IsSaleKiosk { get; set; } = 1;

        public string Detail { get; set; } = "";

        public string ImageURL { get; set; } = "";

        public int IsStockCheck { get; set; }

        public int GoodsCount { get; set; }

        public int DisplayCount { get; set; }

        public int IsSoldOut { get; set; }

        public int IsPOSPrinter { get; set; }

        public int IsOption { get; set; }

        public int IsSaleWeekday { get; set; }

        public int IsSaleTime { get; set; }

        public int MetricID { get; set; }

        /// <summary>
        /// RegDate and ModDate are DateTime values here, while the other models keep dates as
        /// formatted strings.
        /// </summary>
        public DateTime RegDate { get; set; } = DateTime.Now;

        public DateTime ModDate { get; set; } = DateTime.Now;

        /// <summary>
        /// RegAdmin defaults to null, unlike the other string properties in this class, which
        /// default to empty, so code reading it must allow for null.
        /// </summary>
        public string RegAdmin { get; set; } = null;

        public int OrderBy { get; set; }

        public int OrderBy2 { get; set; }

        public int DiscountType { get; set; }
    }
}
