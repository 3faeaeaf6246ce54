/*
 * Describes one member grade with promotion thresholds and a target grade, and a demotion day
 * count and target grade; each target stores a number and a name string independently.
 */
namespace VallaVia.Model
{
    public class MemberGrade
    {
        public int GradeNo { get; set; }
        public string GradeName { get; set; } = "";
        public int PromoteTime { get; set; }
        public int PromoteAmount { get; set; }
        public int PromoteGrade { get; set; }
        public string PromoteGradeName { get; set; } = "";
        public int DemoteDay { get; set; }
        public int DemoteGrade { get; set; }
        public string DemoteGradeName { get; set; } = "";

        // 미동의 회원 팝업 안내
        public int IsAlertPopup { get; set; }


    }
}
