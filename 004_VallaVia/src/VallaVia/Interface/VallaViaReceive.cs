namespace VallaVia.Interface
{
    /// <summary>
    /// Command codes that NPL accepts, grouped by sender. The trailing comments give the sender,
    /// the receiver and the purpose. These are const, so each value is copied into every assembly
    /// that references it when that assembly compiles. Changing a value means rebuilding all of
    /// those assemblies, or builds will disagree about the code on the wire.
    /// </summary>
    public class ReceiveProtocol
    {
        #region 기기

        #region 플레이존(카운터)

        /// <summary>
        /// Every value in this class is distinct. A repeated value would break any switch that uses
        /// both constants as case labels, because that is a compile error. Any lookup would also be
        /// unable to tell the two commands apart. Check the whole class, not just this region,
        /// before adding a code.
        /// </summary>
        public const int CMD_SERVER_PCBANG_CONFIG = 37000;                  // 플레이존(카운터) >> NPL // 플레이존 설정 업데이트
        public const int CMD_SERVER_PC_USE_INFO = 37001;                    // 플레이존(카운터) >> NPL // 좌석 이용정보 업데이트
        public const int CMD_SERVER_PC_USE_INFO_REFRESH = 37002;            // 플레이존(카운터) >> NPL // 좌석 이용정보 업데이트(기존 이용정보 리셋)
        public const int CMD_SERVER_PAID_GAME_END_ALL = 37003;              // 플레이존(카운터) >> NPL // 유료게임종료
        public const int CMD_SERVER_PC_USE_INFO_DISCHARGEMONEY = 37004;     // 플레이존(카운터) >> NPL // 정산할인액 업데이트
        public const int CMD_SERVER_PC_USE_INFO_CTK = 37005;                // 플레이존(카운터) >> NPL // PC에서 CTK 확인하여 이용입장요청을 보내왔을때 사용하는 프로토콜
        /// <summary>
        /// This value is in the 35xxx range while its neighbours are 37000-37005. Regions group by
        /// sender, not by number, so a code cannot be inferred from where it sits.
        /// </summary>
        public const int CMD_SERVER_WAITMEMBER_ADD = 35058;                 // 플레이존(카운터) >> NPL // 입장 대기 추가

        #endregion
        #region 키오스크(번들)

        public const int CMD_SERVER_PC_START = 35701;                       // 플레이존(카운터) >> NPL // 이용입장요청
        public const int CMD_SERVER_MEMBER_TICKET_SALE = 35702;             // 플레이존(카운터) >> NPL // 회원권 구매
        public const int CMD_SERVER_DEDUCT_CALCFLAG_UPDATE = 35704;         // 플레이존(카운터) >> NPL // 정산상태 변경

        #endregion
        #region 매점(배달)

        public const int CMD_SERVER_GOODS_REORDER = 35205;                  // (배달) >> NPL // 주문재요청

        #endregion

        #endregion

        #region 관리자

        #region 회원카드

        /// <summary>
        /// Administrator requests use 31xxx codes with gaps, for example 31105-31109. A received
        /// value inside a gap matches none of these constants.
        /// </summary>
        public const int CMD_COUNTER_MAIN_INFO_DATA_ALL = 31101;            // 관리자 >> NPL // 요금제 연산 모니터 데이터 요청
        public const int CMD_COUNTER_MAIN_NOTIFY_MONEY = 31102;             // 관리자 >> NPL (미사용) // 매출 정보 요청
        public const int CMD_COUNTER_MAIN_NOTIFY_WAITMEMBER = 31103;        // 관리자 >> NPL (미사용) // 입장 대기 정보 요청
        public const int CMD_COUNTER_MAIN_NOTIFY_CALCMEMBER = 31104;        // 관리자 >> NPL (미사용) // 정산 대기 정보 요청
        public const int CMD_COUNTER_PC_INFO_DETAIL = 31110;                // 관리자 >> NPL // 자리상세조회 정보
        public const int CMD_COUNTER_PC_STATE_SET = 31111;                  // 관리자 >> NPL // 자리 상태 변경
        public const int CMD_COUNTER_ADMIN_LOGIN = 31112;                   // 관리자 >> NPL (미사용) // 자리별 관리자 사용여부 setting(매시간 참조자료)
        public const int CMD_COUNTER_PC_PAUSE = 31113;                      // 관리자 >> NPL // 일시정지/시작
        public const int CMD_COUNTER_MAIN_WAITMEMBER_DEL = 31115;           // 관리자 >> NPL // 입장 대기 팝업 삭제
        public const int CMD_COUNTER_MAIN_WAITMEMBER_START = 31116;         // 관리자 >> NPL // 입장 대기 팝업 입장
        public const int CMD_COUNTER_MAIN_CALCMEMBER_CANCEL = 31117;        // 관리자 >> NPL // 정산 대기 팝업 정산 취소
        public const int CMD_COUNTER_MAIN_CALCMEMBER_DEL = 31119;           // 관리자 >> NPL // 정산 대기 팝업 삭제
        public const int CMD_COUNTER_MAIN_CALCMEMBER_CANCEL_CHECK = 31120;  // 관리자 >> NPL // 정산 취소 가능 여부 조회
        public const int CMD_COUNTER_CALC_INFO = 31271;                     // 관리자 >> NPL // 정산 정보 요청
        public const int CMD_COUNTER_CALC_END = 31272;                      // 관리자 >> NPL // 자리 정산 요청
        public const int CMD_COUNTER_DEDUCT_LIST = 31273;                   // 관리자 >> NPL // 차감 목록
        public const int CMD_COUNTER_STARTTIME_INFO = 31276;                // 관리자 >> NPL // 입장시간 정보
        public const int CMD_COUNTER_STARTTIME_EDIT = 31277;                // 관리자 >> NPL // 입장시간 수정 신청
        public const int CMD_COUNTER_FREE_LOGIN = 31278;                    // 관리자 >> NPL // 프리 로그인
        public const int CMD_COUNTER_PC_CONTROL = 31279;                    // 관리자 >> NPL // PC 종료/강제종료/록해제/Caps
        public const int CMD_COUNTER_HANDOVER_ADMIN_INFO = 31282;           // 관리자 >> NPL // 시재목록 관리자 정보
        public const int CMD_COUNTER_HANDOVER_INFO = 31283;                 // 관리자 >> NPL // 시재정보
        public const int CMD_COUNTER_HANDOVER_INFO_SEARCH = 31284;          // 관리자 >> NPL // 시재정보 조회
        public const int CMD_COUNTER_HANDOVER_SAVE = 31285;                 // 관리자 >> NPL // 시재정보 저장
        public const int CMD_COUNTER_USEINFO_LIST = 31289;                  // 관리자 >> NPL // 이용내역
        public const int CMD_COUNTER_GOODS_SALE_INIT = 31290;               // 관리자 >> NPL // 매점 주문제품현황
        public const int CMD_COUNTER_GOODS_SALE = 31299;                    // 관리자 >> NPL (미사용) // 매점 판매 / 배달 판매
        public const int CMD_COUNTER_PAYMENT_CANCEL = 31316;                // 관리자 >> NPL // 결제 취소
        public const int CMD_COUNTER_PC_MOVE_REQUEST = 31317;               // 관리자 >> NPL // 이석요청
        public const int CMD_COUNTER_GOODS_ORDER_PAYMENT = 31318;           // 관리자 >> NPL // 매점 주문결제
        public const int CMD_COUNTER_PC_MOVE = 31332;                       // 관리자 >> NPL // 이석허용/거부

        #endregion

        #endregion

        #region 클라이언트

        #region PC

        /// <summary>
        /// PC client codes run from 32200 to 32691, and the kiosk codes below are 33xxx. In those
        /// two regions the leading digits separate the senders.
        /// </summary>
        public const int CMD_CLIENT_LOGIN = 32200;                          // PC >> NPL // 자리 로그인 요청(입장완료)
        public const int CMD_CLIENT_SIGN_UP = 32201;                        // PC >> NPL // 회원정보 등록
        public const int CMD_CLIENT_ID_DUPLICATE_CHECK = 32202;             // PC >> NPL // ID 중복체크
        public const int CMD_CLIENT_MEMBER_INFO = 32205;                    // PC >> NPL // 내 정보 보기
        public const int CMD_CLIENT_PURCHASE_TICKET_HISTORY = 32206;        // PC >> NPL // 이용권 구매 내역
        public const int CMD_CLIENT_ORDER_GOODS_HISTORY = 32207;            // PC >> NPL // 매점 주문 내역
        public const int CMD_CLIENT_UNPAUSE = 32215;                        // PC >> NPL // 일시정지 해제(이용시작/이용종료)
        public const int CMD_CLIENT_UNLOCK_SCREEN = 32216;                  // PC >> NPL // 화면잠금 해제
        public const int CMD_CLIENT_CERT_SUCCESS = 32217;                   // PC >> NPL // 본인인증 성공
        public const int CMD_CLIENT_ADD_MEMBER_INFO = 32218;                // PC >> NPL // 회원정보 추가등록
        public const int CMD_CLIENT_IS_PASSWORD_RESET = 32219;              // PC >> NPL // 비밀번호 재설정 여부(로그인 시 요청)
        public const int CMD_CLIENT_MARKETING_INFO = 32222;                 // PC >> NPL // 선택약관
        public const int CMD_CLIENT_RECENT_GAMES = 32223;                   // PC >> NPL // 최근 이용한 게임 목록
        public const int CMD_CLIENT_ADMIN_CONTROL = 32299;                  // PC >> NPL // 관리자 호출(이용시간부족, 화면 자동록 해제, 로그인)
        public const int CMD_CLIENT_PROCESS_CONTROL = 32306;                // PC >> NPL // 게임 실행/종료
        /// <summary>
        /// Ending a session uses two distinct codes, not one code with a flag. 32307 is the
        /// first-stage end from remaining time, and 32308 is sent when the end button in the
        /// second-stage popup is clicked.
        /// </summary>
        public const int CMD_CLIENT_END_USAGE_REMAIN_TIME = 32307;          // PC >> NPL // 잔여시간으로 1차 이용종료
        public const int CMD_CLIENT_END_USAGE = 32308;                      // PC >> NPL // 이용종료하기(2차 이용종료 팝업에서 종료버튼 클릭)
        public const int CMD_CLIENT_PAUSE = 32309;                          // PC >> NPL // 일시정지
        public const int CMD_CLIENT_MOVE_REQUEST_INFO = 32310;              // PC >> NPL // 이석 정보 조회
        public const int CMD_CLIENT_MOVE_REQUEST = 32311;                   // PC >> NPL // 이석 요청
        public const int CMD_CLIENT_MOVE_REQUEST_CANCEL = 32312;            // PC >> NPL // 이석 신청 취소
        public const int CMD_CLIENT_AVAILABLE_SCREEN_LOCK_TIME = 32313;     // PC >> NPL // 이용 가능한 화면잠금 조회
        public const int CMD_CLIENT_SCREEN_LOCK_TIME = 32314;               // PC >> NPL // 화면 잠금
        public const int CMD_CLIENT_TICKET_GOODS_STOCK_CHECK = 32501;       // PC >> NPL // 이용권 / 매점상품 재고 체크
        public const int CMD_CLIENT_GOODS_STOCK_CHECK = 32502;              // PC >> NPL // 매점 재고 체크
        public const int CMD_CLIENT_AVAILABLE_PREPAID = 32503;              // PC >> NPL // 선불 가능 여부
        /// <summary>
        /// Each pay service has a result code here and a separate log code further down (32690,
        /// 32691). They are different messages.
        /// </summary>
        public const int CMD_CLIENT_KAKAOPAY_TRANSACTION_RESULT = 32621;    // PC >> NPL // 카카오페이 거래 결과
        public const int CMD_CLIENT_NAVERPAY_TRANSACTION_RESULT = 32632;    // PC >> NPL // 네이버페이 거래 결과
        public const int CMD_CLIENT_ON_SITE_PAYMENT = 32680;                // PC >> NPL // 현장결제 완료(픽애오더 연동 시 정산 후 호출)
        public const int CMD_CLIENT_KAKAOPAY_LOG = 32690;                   // PC >> NPL // 카카오페이 결제로그
        public const int CMD_CLIENT_NAVERPAY_LOG = 32691;                   // PC >> NPL // 네이버페이 결제로그

        #endregion
        #region 키오스크

        public const int CMD_KIOSK_MEMBER_JOIN = 33200;                     // 키오스크 >> NPL // 회원가입
        public const int CMD_KIOSK_ID_DUPLICATE_CHECK = 33201;              // 키오스크 >> NPL // ID 중복체크

        /// <summary>
        /// Kiosk codes are not listed in numeric order, so scan the whole region when checking for
        /// a free value.
        /// </summary>
        public const int CMD_KIOSK_PAYMENT = 33407;                         // 키오스크 >> NPL // 결제하기(구매하기)
        public const int CMD_KIOSK_PAYMENT_CANCEL = 33409;                  // 키오스크 >> NPL // 결제취소
        public const int CMD_KIOSK_PAYMENT_CANCEL_CHECK = 33410;            // 키오스크 >> NPL // 결제취소 가능 체크
        
        public const int CMD_KIOSK_CASH_WITHDRAWAL_BY_COUNTER = 33107;      // 키오스크 >> NPL // 카운터로 현금인출화면 정보 요청
        public const int CMD_KIOSK_CASH_WITHDRAWAL_BY_KIOSK = 33108;        // 키오스크 >> NPL // 키오스크 현금 인출 요청
        public const int CMD_KIOSK_SALES_RECORD_COMPLETE = 33110;           // 키오스크 >> NPL // 매출기록
        public const int CMD_KIOSK_CHANGE_CASH_NOTIFY = 33112;              // 키오스크 >> NPL // 잔돈 보충/회수 알림
        public const int CMD_KIOSK_TICKET_LIST = 33406;                     // 키오스크 >> NPL // 이용권 목록
        public const int CMD_KIOSK_REFUND_INFO = 33408;                     // 키오스크 >> NPL // 결제정보
        public const int CMD_KIOSK_NAVERPAY_RESULT = 33415;                 // 키오스크 >> NPL // 키오스크 네이버페이결제 결과
        
        #endregion
        #region 픽애플

        public const int CMD_JALLAFEN_LOGIN = 36001;                        // 픽애플 >> NPL // 픽애플 로그인

        public const int CMD_JALLAFEN_RESERVE = 36002;                      // 픽애플 >> NPL // 픽애플 예약접수

        #endregion

        #region 결제

        #region 픽애오더

        /// <summary>
        /// Payment broker codes span two ranges: 50008 and 50023 are 50xxx, and the order codes are
        /// 51xxx.
        /// </summary>
        public const int CMD_BROKER_PAYMENT_PICAPAY = 50008;                // 결제 >> NPL // 계좌입금방식 픽애페이 결제
        public const int CMD_BROKER_PAYMENT_PICAORDER = 51007;              // 결제 >> NPL // 픽애오더 결제
        public const int CMD_BROKER_PAYMENT_PICAORDER_DETAIL = 51009;       // 결제 >> NPL // 픽애오더 결제 상세
        public const int CMD_BROKER_PAYMENT_PICAORDER_CANCEL = 51011;       // 결제 >> NPL // 픽애오더 결제 취소
        public const int CMD_BROKER_PAYMENT_PICAORDERTABLET = 51016;        // 결제 >> NPL // 픽애오더 태블릿 결제

        #endregion
        #region 네이버페이

        public const int CMD_BROKER_PAYMENT_NAVERPAY = 50023;               // 결제 >> NPL // 네이버페이 단말 결제

        #endregion

        #endregion

        #endregion

        #region 웹

        #region 픽애오더 웹스토어

        /// <summary>
        /// Web store codes are four digits, 4001-4016. 4011 and 4012 are not defined here.
        /// </summary>
        public const int CMD_WEBSTORE_HOME = 4001;                          // 웹 >> NPL // 웹스토어 홈페이지
        public const int CMD_WEBSTORE_HOME_KIOSK = 4002;                    // 웹 >> NPL // 웹스토어 홈페이지(키오스크 이용권)
        public const int CMD_WEBSTORE_HOME_HANDOVER = 4003;                 // 웹 >> NPL // 웹스토어 홈페이지(시재 현황)
        public const int CMD_WEBSTORE_SALE = 4004;                          // 웹 >> NPL // 웹스토어 매출현황(목록)
        public const int CMD_WEBSTORE_SALE_DAY = 4005;                      // 웹 >> NPL // 웹스토어 매출현황(일별 매출 현황)
        public const int CMD_WEBSTORE_SALE_DETAIL = 4006;                   // 웹 >> NPL // 웹스토어 매출현황(매출 상세 내역)
        public const int CMD_WEBSTORE_STAT = 4007;                          // 웹 >> NPL // 웹스토어 통계(이용권 판매/이용)
        public const int CMD_WEBSTORE_STAT_TICKET_SALE = 4008;              // 웹 >> NPL // 웹스토어 통계(이용권 판매)
        public const int CMD_WEBSTORE_STAT_GOODS_SALE = 4009;               // 웹 >> NPL // 웹스토어 통계(매점 상품 판매/주문)
        public const int CMD_WEBSTORE_STAT_USE_GAME = 4010;                 // 웹 >> NPL // 웹스토어 통계(게임 이용)
        public const int CMD_WEBSTORE_TOTAL_SALE = 4013;                    // 웹 >> NPL // 웹스토어 통계(전체 매출)
        public const int CMD_WEBSTORE_SALE_CONDITION = 4014;                // 웹 >> NPL // 웹스토어 홈페이지(매출현황 작업완료)
        public const int CMD_WEBSTORE_STAT_PC_RATE = 4015;                  // 웹 >> NPL // 웹스토어 통계(좌석 이용률)
        public const int CMD_WEBSTORE_STAT_MEMBER = 4016;                   // 웹 >> NPL // 웹스토어 통계(회원)

        #endregion
        #region 관리자 웹

        /// <summary>
        /// These two are three-digit values, and their trailing comments name NPL_WEBSTORE as the
        /// receiver, unlike the 11xx codes below. A range check on incoming codes has to admit
        /// values under 1000 as well as 1103-1109.
        /// </summary>
        public const int CMD_WEBSTORE_DAILY_SALE = 102;                     // ADMINWEB >> NPL_WEBSTORE // 일일 매출현황
        public const int CMD_WEBSTORE_CASHINOUT_ITEM = 121;                 // ADMINWEB >> NPL_WEBSTORE // 금전 입출 항목 조회

        public const int CMD_WEBSTORE_HANDOVER = 1103;                      // 관리자 웹 >> NPL // 시재 정보
        
        public const int CMD_WEBSTORE_MEMBER_USE_STATE = 1104;              // 관리자 웹 >> NPL // 회원별 이용현황(이용현황)
        public const int CMD_WEBSTORE_MEMBER_ANALYSIS = 1105;               // 관리자 웹 >> NPL // 회원별 이용현황(회원분석)

        public const int CMD_WEBSTORE_PC_USE_STATE = 1109;                  // 관리자 웹 >> NPL // 좌석별 이용현황

        #endregion

        #endregion
    }

    #region 픽애오더 웹스토어

    /// <summary>
    /// A new instance holds placeholders instead of null: dates are "0000-00-00", times "00:00",
    /// and keys "". "0000-00-00" is not a valid calendar date, and DateTime.Parse throws
    /// FormatException on it. A consumer that parses these fields has to test for the placeholder
    /// first.
    /// </summary>
    public class ReceiveWebStoreHome
    {
        public string ProductKey { get; set; } = "";
        public string StandardTime { get; set; } = "00:00";
        public string SelectDate { get; set; } = "0000-00-00";
        public string SelectTime { get; set; } = "00:00";
    }
    public class ReceiveWebStoreHomeKiosk
    {
        public int KioskNum { get; set; }
        public string ProductKey { get; set; } = "";
        public string SelectDate { get; set; } = "0000-00-00";
        public string SelectTime { get; set; } = "00:00";
    }
    public class ReceiveWebStoreHomeHandover
    {
        /// <summary>
        /// PeriodIdx starts at 0 and ChangePeriod at "", so an unset request is not distinguishable
        /// from one that explicitly sent those values.
        /// </summary>
        public int PeriodIdx { get; set; }
        public string ProductKey { get; set; } = "";
        public string StandardTime { get; set; } = "00:00";
        public string FromDate { get; set; } = "0000-00-00";
        public string ToDate { get; set; } = "0000-00-00";
        public string ChangePeriod { get; set; } = "";
    }
    public class ReceiveWebStoreSale
    {
        public int DayKind { get; set; }
        public string ProductKey { get; set; } = "";
        public string FromDate { get; set; } = "0000-00-00";
        public string ToDate { get; set; } = "0000-00-00";
        public string SearchType { get; set; } = "";
        public string MemberType { get; set; } = "";
        /// <summary>
        /// StandardTime defaults to "99:00" in the sale requests but to "00:00" in the home and
        /// handover requests, so an unset value differs by request type. Hour 99 is outside a clock
        /// day, and neither TimeSpan.Parse nor an "HH:mm" DateTime parse accepts it.
        /// </summary>
        public string StandardTime { get; set; } = "99:00";
    }
    public class ReceiveWebStoreSaleDay
    {
        public string ProductKey { get; set; } = "";
        public string SearchDate { get; set; } = "0000-00-00";
        public string SearchType { get; set; } = "";
        public string MemberType { get; set; } = "";
        public string StandardTime { get; set; } = "99:00";
    }
    public class ReceiveWebStoreSaleDetail
    {
        public int DayKind { get; set; }
        /// <summary>
        /// PageNo, SearchCount, SearchSort and SaleType all start at 0. Nothing here limits their
        /// range, so zero or negative values reach the handler unchanged.
        /// </summary>
        public int PageNo { get; set; }
        public int SearchCount { get; set; }
        public int SearchSort { get; set; }
        public int SaleType { get; set; }
        public string ProductKey { get; set; } = "";
        public string FromDate { get; set; } = "0000-00-00";
        public string ToDate { get; set; } = "0000-00-00";
        public string SearchType { get; set; } = "";
        public string MemberType { get; set; } = "";
        public string StandardTime { get; set; } = "99:00";
    }
    /// <summary>
    /// This type and the two below have identical fields but are separate types. Adding a field to
    /// one does not add it to the others.
    /// </summary>
    public class ReceiveWebStoreStat
    {
        public string ProductKey { get; set; } = "";
        public string FromDate { get; set; } = "0000-00-00";
        public string ToDate { get; set; } = "0000-00-00";
    }
    public class ReceiveWebStoreStatTicketSale
    {
        public string ProductKey { get; set; } = "";
        public string FromDate { get; set; } = "0000-00-00";
        public string ToDate { get; set; } = "0000-00-00";
    }
    public class ReceiveWebStoreStatGoodsSale
    {
        public string ProductKey { get; set; } = "";
        public string FromDate { get; set; } = "0000-00-00";
        public string ToDate { get; set; } = "0000-00-00";
    }

    #endregion
}
