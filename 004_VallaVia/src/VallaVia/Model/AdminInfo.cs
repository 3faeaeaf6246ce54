/*
 * Holds an administrator's number, grade, type and a name that defaults to empty.
 */
namespace VallaVia.Model
{
    public class AdminInfo
    {
        public int AdminNo { get; set; }

        public int AdminGradeNo { get; set; }

        public int AdminType { get; set; }

        public string AdminName { get; set; } = "";
    }
}
