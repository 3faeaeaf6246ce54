namespace VallaVia
{
    /// <summary>
    /// Numbering starts at 1, and each member is a sound code, so positions matter once explicit
    /// values stop.
    /// </summary>
    public enum SoundNumber
    {
        LOGIN = 1,                  // 로그인시
        START = 2,                  // 시작시  손님pc일때사용안됨
        END = 3,                    // 종료시
        ADD_SERVICE_TIME = 4,       // 손님 추가시간 지급
        PC_START_GUEST = 5,         // PC시작_손님
        PC_START_MEM = 6,           // PC시작_회원
        REGIST = 7,                 // 카운터 회원가입
        PCAPLAY_LINKAGE = 8,        // 피카게임 연동
        PC_START_FREE = 9,          // 무료사용 시작
        PC_START_ADMIN = 10,        // 관리자모드로 시작
        PC_END_ADMIN = 11,          // 관리자모드로 종료
        PC_RESTART = 12,            // pc 재시작
        ASK = 13,                   // 주문 시
        PCPAUSE = 14,               // pc 일시정지
        SCREEN_LOCK = 15,           // 무인사용시간 설정
        PC_CALC = 16,               // 계산하기
        BLOCK_PROGRAME = 17,        // 금지 프로그램 종료

        PAID_GAME_START = 18,       // 유료게임 실행
        PAID_GAME_START2 = 19,      // 유료게임 실행 2차
        PAID_GAME_END = 20,         // 유료게임 종료

        USAGE_END_3MIN = 21,        // 카운터 사용종료 3분 알림
        USAGE_END_5MIN = 22,        // 카운터 사용종료 5분 알림
        USAGE_END_WAIT_3MIN= 23,    // 카운터 사용종료 대기중 3분 알림
        USAGE_END_WAIT_2MIN = 24,   // 카운터 사용종료 대기중 2분 알림
        /// <summary>
        /// From here on members have no explicit value and take the previous value plus one. So
        /// USAGE_END_WAIT_1MIN is 25 and MOVE_PC is 26. Inserting, deleting or reordering any
        /// member below shifts every later number.
        /// </summary>
        USAGE_END_WAIT_1MIN, 		// 카운터 사용종료 대기중 1분 알림
        MOVE_PC, 					// pc이동
        PAYMENT_REQUEST,			// 결제요청, 결제재촉
        CLIENT_TICKET_PAY,			// 손님PC_요금 결제 사운드발신
        CLIENT_ORDER_GOODS,			// 손님PC_주문 사운드발신
        KIOSK_ORDER_GOODS,			// KIOSK_주문 사운드발신

        COUNTER_SALE_GOODS,			// 카운터_직접판매 사운드발신
        ORDER_GOODS_30MIN,			// 상품주문 대기시점 30분 경과 안내 사운드발신
        USAGE_END_30MIN,			// PC사용 잔여시간 30분 남음 안내 사운드발신
        USAGE_END_10MIN,			// PC사용 잔여시간 10분 남음 안내 사운드발신
        MINOR_LIMIT_10MIN,			// 청소년출입제한시간_카운터PC&잔여시간_10분 남음 안내  사운드발신
        MINOR_LIMIT_5MIN,			// 청소년출입제한시간_카운터PC&잔여시간_5분 남음 안내  사운드발신
        MINOR_LIMIT_3MIN,			// 청소년출입제한시간_카운터PC&잔여시간_3분 남음 안내  사운드발신
        GUEST_LIMIT_5MIN,			// 비회원출입제한시간(성인)_5분 남음 안내  사운드발신
        GUEST_LIMIT_3MIN,			// 비회원출입제한시간(성인)_3분 남음 안내  사운드발신
        MINOR_LIMIT_REGULAR_ONLY_LOGIN_5MIN, // 청소년출입제한시간_회원모드 정기권 제한 5분
        MINOR_LIMIT_REGULAR_ONLY_LOGIN_3MIN, // 청소년출입제한시간_회원모드 정기권 제한 3분
        GUEST_LIMIT_REGULAR_ONLY_LOGIN_5MIN,// 비회원출입제한시간_회원모드 일반권 제한 5분
        GUEST_LIMIT_REGULAR_ONLY_LOGIN_3MIN, // 비회원출입제한시간_회원모드 일반권 제한 3분
        YOUTH_LIMIT_5MIN, // 청소년존 입장제한시간 5분
        /// <summary>
        /// CLIENT_START works out to 45, counted on from USAGE_END_WAIT_2MIN = 24.
        /// </summary>
        CLIENT_START, // 손님PC 사용시작
        CLIENT_USAGE_END_3MIN,			// 손님PC 사용종료 3분 알림
        CLIENT_USAGE_END_5MIN,			// 손님PC 사용종료 5분 알림
        CLIENT_USAGE_END,				// 손님PC 사용종료
        CLIENT_USAGE_END_WAIT_3MIN,	// 종료대기중 손님PC 사용종료 3분 알림
        CLIENT_USAGE_END_WAIT_2MIN,	// 종료대기중 손님PC 사용종료 2분 알림
        CLIENT_USAGE_END_WAIT_1MIN, 	// 종료대기중 손님PC 사용종료 1분 알림
        CLIENT_USAGE_END_30MIN,		// 손님PC 사용 잔여시간 30분 남음 안내 사운드 발신
        CLIENT_USAGE_END_10MIN,		// 손님PC 사용 잔여시간 10분 남음 안내 사운드 발신
        CLIENT_MESSAGE,					// 손님PC 메시지발신
        CLIENT_ADD_SERVICE_TIME,			// 손님PC 시간지급
        CLIENT_MINOR_LIMIT_10MIN,			// 청소년출입제한시간_손님PC&잔여시간_10분 남음 안내  사운드발신
        CLIENT_MINOR_LIMIT_5MIN,			// 청소년출입제한시간_손님PC&잔여시간_5분 남음 안내 사운드발신		
        CLIENT_MINOR_LIMIT_3MIN,			// 청소년출입제한시간_손님PC&잔여시간_3분 남음 안내 사운드발신	
        /// <summary>
        /// The last member, CLIENT_MINOR_LIMIT, works out to 59. New members belong after it so
        /// existing numbers do not move.
        /// </summary>
        CLIENT_MINOR_LIMIT,				// 청소년출입제한시간_손님PC
    }
}
