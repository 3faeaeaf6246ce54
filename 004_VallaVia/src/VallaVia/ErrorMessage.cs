namespace VallaVia
{
    /// <summary>
    /// The numeric values are the codes themselves, not positions, so existing values must not be
    /// renumbered. Some numbers have no member, such as 38, 46 to 49, 73, 74 and 77 to 699. Casting
    /// one of these gives an unnamed value whose ToString is just the number.
    /// </summary>
    public enum ErrorMessage
    {
        /// <summary>
        /// Success is 0, the enum default, so a field that was never set reads as success.
        /// </summary>
        Success = 0,                        // 성공
        InfoAddressChange = 1,              // 로컬주소가 변경됨
        ErrorInvalidProduct = 2,            // 잘못된 프로덕트
        ErrorLinceceExpire = 3,             // 라이센스 사용기간 만료
        ErrorInvalidSerialNo = 4,           // 잘못된 라이선스키
        ErrorNoLicence = 5,                 // 보고대상 아님
        ErrorLicenceDuplicate = 6,          // 복수인스턴스
        ErrorRelayNotFoundPcbang = 7,       // 지점연결실패, 존재하지 않는 지점
        ErrorRelayConnectionClosed = 8,     // 지점연결종료
        ErrorNPLInvalidCounterCKey = 9,     // 클라이언트 접속키 처리 실패
        ErrorNPLInvalidCounterShopNo = 10,  // 매장 정보 없음
        ErrorNPLInvalidCounterNo = 11,      // 카운터PC 정보 없음
        /// <summary>
        /// ErrorNPLInvalidCounterAdmin and ErrorNPLInvalidCounterTrouble share the value 12. A
        /// received 12 cannot tell them apart, and ToString may return either name.
        /// </summary>
        ErrorNPLInvalidCounterAdmin = 12,   // 관리자 카드 단말기 정보 없음
        ErrorNPLInvalidCounterTrouble = 12, // 카운터 PC 카드번호 체크
        ErrorNPLInvalidCounterReserve = 13, // 카운터 PC 예약취소
        ErrorNPLInvalidCounterAdminLogin = 14,  // 관리자모드 접속 락
        ErrorNPLInvalidCounterFree = 15,    // 카운터PC 무료사용
        ErrorNPLInvalidCounterFreeLimit = 16, // 카운터PC 무료사용 초과 가득참
        ErrorNPLCounterCardMax = 17,        // 카드인증 단말기가 가동중인 모든 PC의 합보다 적음!
        ErrorNPLCounterPcPositionUpdate = 18, // PC 위치수정 실패
        ErrorNPLCounterBlockPositionUpdate = 19, // 블럭 위치수정 실패
        ErrorNPLCounterZoneInfoUpdate = 20, // 구역정보 수정 실패
        ErrorNPLInvalidCounterCert = 21,    // 카운터 구성원 실명인증 확인
        ErrorNPLCounterClientEnd = 22,      // 카운터 손님PC연결단절 사용종료
        ErrorNPLCounterWaitMember = 23,     // 대기회원 사용 중
        ErrorNPLUsedPC = 24,                // 카운터 현황에 보이지만 사용불가 PC 상태 (COUNTER_LOCAL.UC_NO=0)
        ErrorNPLAdminLoginPC = 25,          // 관리자 모드로 사용 중인 PC (COUNTER_LOCAL.UC_NO=16777215)
        ErrorNPLInvalidWaitMember = 26,     // 대기회원 회원코드 없음
        ErrorNPLInvalidNonMemberTime = 27,  // 비회원 시작 불가 시간
        ErrorNPLInvalidMemberInfo = 28,     // 정보노출 특정회원 사용시작 오류
        ErrorNPLAdultOnlyTime = 29,         // 성인전용시간 출입불가
        ErrorNPLKioskSignMember = 30,       // 현장등록 손님PC 사용시작 불가
        ErrorNPLNoTicket = 31,              // 잔여권 없음
        ErrorNPLTroublePC = 32,             // 장애 PC
        ErrorNPLPausePC = 33,               // 일시정지 PC
        ErrorNPLInvalidPausePC = 34,        // 등록되어있지 않은 PC
        ErrorNPLReservePC = 35,             // 예약PC 사용중
        ErrorNPLPaymentEndWaitStartPC = 36, // 결제종료대기 PC 사용지시
        ErrorNPLNoPausePC = 37,             // 일시정지 글로벌 아이디 없음
        ErrorNPLInvalidUserInfo = 39,       // 잘못된 사용자 정보
        ErrorNPLGoodsSaleWaitUser = 40,     // 주문대기 사용 불가
        ErrorNPLMemberEmptyPcStart = 41,    // 빈자리에 회원전용 PC 사용 불가
        ErrorNPLInvalidSaleTicketData = 42, // 판매 시도한 요금정보 이상
        ErrorNPLUsePcWaitAdd = 43,          // 손님추가대기 사용중
        ErrorNPLInvalidStartPc = 44,       // 사용불가한 카운터PC
        ErrorNPLFreePcCountOver = 45,       // 2/3/5/10pc방 등 pc수 충족
        ErrorNPLInvalidClientPcNo = 50,             // 손님PC정보 없음
        ErrorNPLInvalidMemberInfoJallafen = 51,     // 피카회원 정보 없음
        ErrorNPLClientUseSeat = 52,                 // 손님PC 현장등록중
        ErrorNPLClientEndPC = 53,                   // 손님PC 연결단절
        ErrorNPLInvalidClientCardNo = 54,           // 회원 카드 정보 오류
        ErrorNPLClientUseCardNo = 55,               // 회원 카드 다른PC 사용중
        ErrorNPLInvalidClientWaitNo = 56,           // 손님PC 대기번호 정보 없음
        ErrorNPClientMemberLoginOnly= 57,           // 회원전용시간 카드로만 이용
        /// <summary>
        /// This is a different code from ErrorNPLNoTicket (31), even though both are described the
        /// same way, so the two values must not be merged.
        /// </summary>
        ErrorNPLInvalidClientTicket = 58,           // 잔여권 없음
        ErrorNPLClientUseMember = 59,               // 회원 다른PC 사용중
        ErrorNPLClientMemberBlock = 60,             // 손님PC 회원정보 오류(나이,잔여권 등) 시작 불가
        ErrorNPLClientDischargeMoney = 61,          // 외상회원 사용시작 불가
        ErrorNPLClientAdultOnlyTime = 62,           // 성인전용시간 진입불가
        ErrorNPLClientKioskSign = 63,               // 현장등록용 회원정보 사용시작 불가
        ErrorNPLClientRegisteredMember = 64,        // 등록되지 않은 회원정보 사용시작 불가
        ErrorNPLInvalidClientCI=65,                 // 손님PC 회원정보 실명인증용건입니다. 등록되지 않은 회원정보 사용시작 불가
        ErrorNPLClientGoodsSales = 66, // 손님PC 상품판매 LIMIT

        ErrorNPLResetPw = 67,                       // 임시비밀번호 변경필요
        ErrorNPLCounterSignInNoCI = 68,             // 신규회원가입 - 실명인증 적용, 인증정보 CI 없음
        ErrorNPLCounterSignInCI = 69,               // 신규회원가입 - 실명인증 적용, 인증정보 CI 중복

        ErrorNPLJallafenLink = 70,                  // 피카회원가입의 경우 실패 메세지
        ErrorNPLJallafenTrouble = 71,               // 카드단말기 장애로 인한 장애피시 전환 시 발생하는 메세지
        ErrorNPLCounterCardCreate = 72,     // 카드 유니크키 생성 실패
        ErrorNPLInvalidTicket = 75,  // 등록되지 않은 잔여권 정보 입니다.
        ErrorNPLJallafenUnlinkedMember = 76,         // 피카게임 연동 해제된 회원 정보
        /// <summary>
        /// Codes from 700 upward are general request and server failures, not tied to one
        /// operation.
        /// </summary>
        ErrorNPLNotFoundData = 700,         //데이터 없음
        ErrorNPLRecvData = 797,             //잘못된 요청 데이터
        ErrorNPLNotSupport = 798,           //지원하지 않음
        ErrorNPLDatabase = 799,             //디비연결실패
        ErrorNPLInternal = 800,             //NPL 내부 서버 오류

        /// <summary>
        /// The 996 to 999 codes stay separate from the similar 797 to 800 ones. For example,
        /// ErrorDatabase is 998 while ErrorNPLDatabase is 799.
        /// </summary>
        ErrorRequestTimeout = 996,          //요청 시간 초과
        ErrorNotSupport = 997,              //지원하지 않음
        ErrorDatabase = 998,                //디비연결실패
        ErrorServerInternal = 999          //내부 서버 오류
    }
}
