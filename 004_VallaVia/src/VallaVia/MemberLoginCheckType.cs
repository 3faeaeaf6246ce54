namespace VallaVia
{
    /// <summary>
    /// Invalid is 0, the value of an unset field; codes 7 to 9 all block assignment to a customer
    /// PC.
    /// </summary>
    public enum MemberLoginCheckType
    {
        Invalid = 0,            // 잘못된 회원정보
        Normal = 1,             // 정상회원
        LoginBlock = 2,         // 로그인 사용불가 회원
        CertRequired = 3,       // 로그인 실명인증 필요
        CreditLoginBlock = 4,   // 외상회원
        MinorLoginLimit =5,     // 미성년자 배정시간
        PasswordReset = 6,      // 패스워드 변경필요
        CounterReg = 7,         // 손님pc 배정불가_회원가입필요
        CounterRegWithCert = 8, // 손님pc 배정불가_실명인증필요
        KioskReg = 9,           // 손님pc 배정불가_결제전용회원
        NomalLoginLimit = 10,     // 성인전용입장시간 입장제한 일반회원에 회원가입만 필요할 때
        Unrecognition = 11,       // 회원정보 인식 불가
    }
}
