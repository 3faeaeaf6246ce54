/*
 * Describes one zone by number, name, use flag and a start and end PC number.
 */
namespace VallaVia.Model
{
    public class ZoneList
    {
        public int ZoneNo { get; set; }
        public string ZoneName { get; set; } = "";
        public int IsUse { get; set; }
        public int StartPcNo { get; set; }
        public int EndPcNo { get; set; }
    }
}
