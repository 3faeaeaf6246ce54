/*
 * Holds a named cash item under a category for a shop, with who registered it.
 */
using System;
namespace VallaVia.Model
{

    public class CashItem
    {
        public int SeqNo { get; set; }

        public int ShopNo { get; set; }

        public int Cate { get; set; }

        public string Item { get; set; } = "";

        /// <summary>
        /// RegDate reads the clock when the object is built, in the same text format as CashInOut.
        /// </summary>
        public string RegDate { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        public string RegAdmin { get; set; } = "";
    }
}
