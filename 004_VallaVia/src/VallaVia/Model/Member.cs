/*
 * Models one member: identity, status, grade, contact data, consent fields and lifetime and
 * per-grade usage totals. These share the object with three Search_ strings.
 */
using System;

namespace VallaVia.Model
{
    public class Member
    {
        #region 회원정보 (TMEMBER_INFO)
        public int SeqNo { get; set; }
        public int ShopNo { get; set; } = 0;
        public int MemNo { get; set; } = 0;
        public string MemName { get; set; } = "";
        public string MemID { get; set; } = "";
        public string MemPassword { get; set; } = "";
        public int IsMemPasswordReset { get; set; } = 0;
        /// <summary>
        /// New members start with MemStatus 1, MemAgeGroup 5 and MemGrade 3; this class does not
        /// give those numbers any meaning.
        /// </summary>
        public int MemStatus { get; set; } = 1;
        public int MemType { get; set; } = 0;
        public int MemAgeGroup { get; set; } = 5;
        public int MemGrade { get; set; } = 3;
        /// <summary>
        /// The grade name is a separate string and is not derived from MemGrade, so changing
        /// MemGrade leaves this text as it was unless it is also assigned.
        /// </summary>
        public string MemGradeName { get; set; } = "일반회원";
        public int MemRegular { get; set; } = 0;
        public int MemCert { get; set; } = 0;
        public string MemCertInfo { get; set; } = "";
        public string MemBirth { get; set; } = "";
        public int MemBirthYear { get; set; } = 0;
        public string MemSex { get; set; } = "";
        public int MemSms { get; set; } = 0;
        public string MemHP { get; set; } = "";
        public string MemAddr1 { get; set; } = "";
        public string MemAddr2 { get; set; } = "";
        public string MemAddr3 { get; set; } = "";
        public string MemMemo { get; set; } = "";

        /// <summary>
        /// Each timestamp default reads the local clock when the object is constructed. A freshly
        /// built Member therefore already has its recent-visit, registration, modify and delete
        /// times set to that moment, even with IsDelete at 0.
        /// </summary>
        public string MemRecentVisit { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public string MemRegDate { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public string ModifyDate { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public string ModifyAdmin { get; set; } = "";

        public int IsDelete { get; set; } = 0;
        public int IsTemp { get; set; } = 0;
        public int IsBlackList { get; set; } = 0;

        public string DelDate { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public string DelAdmin { get; set; } = "";

        public int UnionMemNo { get; set; } = 0;

        public int TotVisitCount { get; set; } = 0;
        /// <summary>
        /// The usage and money totals are long, while TotVisitCount and DischargeMoney are int.
        /// </summary>
        public long TotUseTime { get; set; } = 0;
        public long TotUseMoney { get; set; } = 0;
        public long TotGoodsMoney { get; set; } = 0;

        public long GradeUseTime { get; set; } = 0;
        public long GradeUseMoney { get; set; } = 0;
        public long GradeGoodsMoney { get; set; } = 0;

        /// <summary>
        /// The LastGrade fields mirror the Grade fields above, holding their own grade number and
        /// time, money and goods totals.
        /// </summary>
        public int LastGradeNo { get; set; } = 0;
        public long LastGradeUseTime { get; set; } = 0;
        public long LastGradeUseMoney { get; set; } = 0;
        public long LastGradeGoodsMoney { get; set; } = 0;
        #endregion

        #region 회원 조회 검색 필드
        public string Search_MemID { get; set; } = "";
        public string Search_MemHp1 { get; set; } = "";
        public string Search_MemHp2 { get; set; } = "";
        #endregion

        // 3.4.99 픽사캐쉬 멤버십 전환용
        public string ParentHP { get; set; } = "";

        // 외상금
        public int DischargeMoney { get; set; } = 0;

        // 개인정보 동의여부
        public int IsPrivacyAgree { get; set; } = 0;

        /// <summary>
        /// Unlike the other strings in this class, both agree-date properties have no initializer
        /// and stay null until assigned.
        /// </summary>
        public string PrivacyAgreeDate { get; set; }

        public int IsJallaFenAgree { get; set; } = 0;

        public string JallaFenAgreeDate { get; set; }
    }
}
