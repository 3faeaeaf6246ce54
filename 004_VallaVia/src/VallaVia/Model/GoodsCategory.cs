namespace VallaVia.Model
{
    /// <summary>
    /// Holds a goods category's number, name, sort order and exposure flag.
    /// </summary>
    public class GoodsCategory
    {
        public int CategoryNo { get; set; }

        public string CategoryName { get; set; } = "";

        public int OrderBy { get; set; }

        public int IsExposure { get; set; }
    }
}
