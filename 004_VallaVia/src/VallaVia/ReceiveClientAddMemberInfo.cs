/*
 * Holds member registration fields for a PC, including a member number. The constructor sets every
 * string field to empty and Sex to 2, so no string starts null. The int fields PcNo, MemberNumber
 * and IsSmsConsent keep their default of 0.
 */
namespace VallaVia
{
    public class ReceiveClientAddMemberInfo
    {
        public int PcNo { get; set; }
        public int MemberNumber { get; set; }
        public string Name { get; set; }
        public string Id { get; set; }
        public string Password { get; set; }
        public string BirthDate { get; set; }
        public int Sex { get; set; }
        public string PhoneNumber { get; set; }
        public string ParentPhoneNumber { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public int IsSmsConsent { get; set; }
        public string CI { get; set; }
        public ReceiveClientAddMemberInfo()
        {
            Name = "";
            Id = "";
            Password = "";
            Sex = 2;
            BirthDate = "";
            PhoneNumber = "";
            ParentPhoneNumber = "";
            Address1 = "";
            Address2 = "";
            Address3 = "";
            CI = "";
        }
    }

}
