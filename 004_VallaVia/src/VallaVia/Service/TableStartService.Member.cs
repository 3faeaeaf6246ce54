using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class TableStartService
    {
        /// <summary>
        /// 아이디(검색용으로 암호화된 값)/비밀번호(클라이언트가 보낸 그대로, 가입 때 저장된 값)로 회원 확인 후 로그인 가능 여부(차단, 외상, 시간제한) 판정
        /// </summary>
        public MemberLoginCheckType GetMemberInfo(int shopNo, string memID, string memPassword, out Member memberInfo, out int isTicketOnSale)
        {
            isTicketOnSale = 0;
            memberInfo = new MemberService().GetMemberInfo(shopNo, memID, memPassword);

            if (memberInfo == null || memberInfo.MemNo == 0)
                return MemberLoginCheckType.Invalid;

            // 로그인차단
            if (memberInfo.MemStatus == 9)
                return MemberLoginCheckType.LoginBlock;

            CommonService commonService = new CommonService();
            isTicketOnSale = commonService.IsTicketOnSale(shopNo, memberInfo.MemGrade);
            return commonService.GetMemberLoginLimitCheck(shopNo, memberInfo.MemAgeGroup, memberInfo.MemRegular);
        }
    }
}
