/*
 * Holds a shop name, three notice lines and an info string, each starting empty rather than null.
 */
namespace VallaVia.Model
{
    public class PcbangNotice
    {
        public string PcbangName { get; set; } = "";
        public string Notice1 { get; set; } = "";
        public string Notice2 { get; set; } = "";
        public string Notice3 { get; set; } = "";
        public string Info { get; set; } = "";
    }
}
