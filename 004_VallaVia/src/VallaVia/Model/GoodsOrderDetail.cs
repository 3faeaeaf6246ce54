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

        public string RegDate { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    }
}
