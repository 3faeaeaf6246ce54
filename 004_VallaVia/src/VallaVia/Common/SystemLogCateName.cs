/*
 * Turns system-log category enum values into the Korean display labels for those log entries. One
 * static dictionary holds one label per category and is built once, when the class is first used.
 * GetCateName reads it with a single TryGetValue and turns a miss into an empty string, so callers
 * always get a non-null string. No other state is involved, and no call order is needed beyond the
 * runtime's own type initialization.
 */
using System.Collections.Generic;

namespace VallaVia.Common
{
    /// <summary>
    /// The class has no state apart from cateList. The readonly modifier fixes only the reference:
    /// entries can still be added, changed or removed through the public field, and every later
    /// GetCateName call sees those changes. Dictionary does no locking of its own, so changing it
    /// while other threads read it is outside its contract. Each key may appear only once. A
    /// repeated key in the initializer makes Add throw during type initialization, and after that
    /// every use of the class fails with TypeInitializationException. Labels may repeat:
    /// MEMBER_BATCH_APPLY and PAID_GAME_BATCH_APPLY map to the same batch-apply text.
    /// </summary>
    public static class SystemLogCateName
    {
        /// <summary>
        /// SystemLog 스태틱 분류 딕셔너리
        /// </summary>
        public static readonly Dictionary<SystemLogCateEnum, string> cateList = new Dictionary<SystemLogCateEnum, string>()
        {
            {SystemLogCateEnum.PC_USAGE_START , "PC 사용시작"}, // 100010
            {SystemLogCateEnum.PC_USAGE_END , "PC 사용종료"}, // 100020
            {SystemLogCateEnum.USAGE_END_CANCEL , "사용종료 취소"}, // 100030
            {SystemLogCateEnum.PAUSE , "일시정지"}, // 100040
            {SystemLogCateEnum.RESTART , "일시정지 해제"}, // 100050
            {SystemLogCateEnum.TABLE_CHANGE , "자리이동"}, // 100060
            {SystemLogCateEnum.ADMIN_LOGIN_START , "관리자로그인 시작"}, // 100070
            {SystemLogCateEnum.ADMIN_LOGIN_END , "관리자로그인 종료"}, // 100080
            {SystemLogCateEnum.FREE_START , "무료사용 시작"}, // 100090
            {SystemLogCateEnum.FREE_END , "무료사용 종료"}, // 100100
            {SystemLogCateEnum.SEAT_DEDUCT_START , "좌석추가차감 사용시작"}, // 100110
            {SystemLogCateEnum.SEAT_DEDUCT_END , "좌석추가차감 사용종료"}, // 100120
            {SystemLogCateEnum.CLIENT_OFFLINE_END , "손님PC연결단절 사용종료"}, // 100130
            {SystemLogCateEnum.USAGE_END_WAIT_RESERVE , "사용종료 예약"}, // 100140
            {SystemLogCateEnum.BLOCK_PROGRAME , "프로그램 강제종료"}, // 100150
            {SystemLogCateEnum.CUTOFFGAME , "게임 이용차단"}, // 100160
            {SystemLogCateEnum.JALLAFEN_RESERVE , "피카플레이 예약"}, // 110010
            {SystemLogCateEnum.RESTTIME_ORDER_BLOCK , "휴게시간 주문차단"}, // 120010
            {SystemLogCateEnum.SEND_MESSAGE , "보낸 메시지"}, // 120020
            {SystemLogCateEnum.RECEIVE_MESSAGE , "받은 메시지"}, // 120030
            {SystemLogCateEnum.STARTTIME_EDIT , "시작시간 수정"}, // 120040
            {SystemLogCateEnum.ADMIN_CHANGE , "관리자 변경"}, // 120050
            {SystemLogCateEnum.MEMO , "메모"}, // 120060
            {SystemLogCateEnum.COUNTER_START , "카운터 시작"}, // 120070
            {SystemLogCateEnum.COUNTER_LOGIN , "카운터 로그인"}, // 120080
            {SystemLogCateEnum.COUNTER_END , "카운터 종료"}, // 120090
            {SystemLogCateEnum.NETWORK_WRONG , "연결이상"}, // 120100
            {SystemLogCateEnum.ADMIN_HANDOVER , "인수인계"}, // 120110
            {SystemLogCateEnum.TIMESERVER_CONNECT , "타임서버 연결실패"}, // 130010
            {SystemLogCateEnum.GOODS_ORDER , "주문알림"}, // 140010
            {SystemLogCateEnum.MINOR_LIMIT , "미성년자 출입제한 시간"}, // 150010
            {SystemLogCateEnum.GUEST_LIMIT , "비회원 출입제한 시간"}, // 150020
            {SystemLogCateEnum.NOMAL_LIMIT , "일반회원 출입제한 시간"}, // 150030
            {SystemLogCateEnum.KIOSK_CHANGE_LACK , "거스름돈 충전요청"}, // 160010
            {SystemLogCateEnum.KIOSK_CHANGE_LACK_LITE , "거스름돈 충전요청(피카박스 라이트)"}, // 160020
            {SystemLogCateEnum.KIOSK_CHANGE_RETURN , "거스름돈 반환"}, // 160028
            {SystemLogCateEnum.KIOSK_CHANGE_RETURN_FALE , "거스름돈 반환실패"}, // 160030
            {SystemLogCateEnum.KIOSK_CHANGE_PAPER_HANG , "선불기기 지폐걸림"}, // 160040
            {SystemLogCateEnum.KIOSK_PRINTER_ERROR , "선불기기 프린터 문제 발생"}, // 160050
            {SystemLogCateEnum.KIOSK_CUTTOFF , "선불기기 연결 단절"}, // 160060
            {SystemLogCateEnum.KIOSK_WITHDRAW_NEED , "선불기기 정산 필요"}, // 160070
            {SystemLogCateEnum.KIOSK_WITHDRAW_NEED_LITE , "선불기기 정산 필요(피카박스 라이트)"}, // 160080
            {SystemLogCateEnum.KIOSK_CHANGE_PAPER_ERROR , "지폐 방출기 에러"}, // 160090
            {SystemLogCateEnum.KIOSK_CHANGE_PAPER_DIFFERROR , "지폐 방출기 다른 권종 반환 시도"}, // 160100
            {SystemLogCateEnum.SERVER_START , "NPL 서버 시작"}, // 170010
            {SystemLogCateEnum.SERVER_END , "NPL 서버 종료"}, // 170020
            {SystemLogCateEnum.SERVER_NOTI , "NPL 서버 알림"}, // 170030
            {SystemLogCateEnum.DAY_DEDUCT , "요일추가차감"}, // 200010
            {SystemLogCateEnum.DAY_DEDUCT_CANCEL , "요일추가차감 차감해제"}, // 200020
            {SystemLogCateEnum.SEAT_DEDUCT , "좌석추가차감"}, // 200030
            {SystemLogCateEnum.SEAT_DEDUCT_CANCEL , "좌석추가차감 차감해제"}, // 200040
            {SystemLogCateEnum.PAID_GAME_DEDUCT , "유료게임 차감"}, // 200050
            {SystemLogCateEnum.PAID_GAME_DEDUCT_CANCEL , "유료게임 차감해제"}, // 200060
            {SystemLogCateEnum.PAID_GAME_START , "유료게임 실행"}, // 200070
            {SystemLogCateEnum.PAID_GAME_END , "유료게임 종료"}, // 200080
            {SystemLogCateEnum.KIOSK_WITHDRAW , "선불기기 정산"}, // 210010
            {SystemLogCateEnum.KIOSK_WITHDRAW_CHANGE , "선불기기 정산 수정"}, // 210020
            {SystemLogCateEnum.KIOSK_REFUND , "선불기기 환불"}, // 210030
            {SystemLogCateEnum.KIOSK_SALE , "선불기기 판매"}, // 210040
            {SystemLogCateEnum.KIOSK_CHANGE_IN , "거스름돈 입금"}, // 210050
            {SystemLogCateEnum.KIOSK_CHANGE_IN_LITE , "거스름돈 입금(피카박스 라이트)"}, // 210060
            {SystemLogCateEnum.KIOSK_SENDFAILLIST_CHECK , "미전송 매출"}, // 210070
            {SystemLogCateEnum.DISCHARGE_ADD , "외상추가"}, // 220010
            {SystemLogCateEnum.DISCHARGE_REPAY , "외상상환"}, // 220020
            {SystemLogCateEnum.COUNTER_TICKET_SALE , "카운터 요금제 판매"}, // 230010
            {SystemLogCateEnum.COUNTER_TICKET_CANCEL , "카운터 요금제 삭제"}, // 230020
            {SystemLogCateEnum.TICKET_SALE , "요금제 판매"}, // 230030
            {SystemLogCateEnum.TICKET_APPROVAL_CANCEL , "요금제 결제취소"}, // 230040
            {SystemLogCateEnum.GOODS_SALE , "상품판매"}, // 240010
            {SystemLogCateEnum.SELF_MANAGE_GOODS_SALE , "무인시간 상품판매"}, // 240020
            {SystemLogCateEnum.GOODS_ORDER_CANCEL , "상품 주문취소"}, // 240030
            {SystemLogCateEnum.GOODS_APPROVAL_CANCEL , "상품 결제취소"}, // 240040
            {SystemLogCateEnum.GOODS_ORDER_PAYMENT_CHANGE , "상품주문 결제수단 변경"}, // 240050
            {SystemLogCateEnum.SERVICE_TIME_ADD , "서비스시간 지급"}, // 250010
            {SystemLogCateEnum.MEMBER_REG , "회원가입"}, // 300010
            {SystemLogCateEnum.MEMBER_DEL , "회원삭제"}, // 300020
            {SystemLogCateEnum.MEMBER_EDIT , "회원수정"}, // 300030
            {SystemLogCateEnum.MEMBER_CHANGE , "회원전환"}, // 300040
            {SystemLogCateEnum.JALLAFEN_MEMBER_LINK, "회원연동"}, // 300050
            {SystemLogCateEnum.MEMBER_AGE_ADJUST , "연령대 조정"}, // 300060
            {SystemLogCateEnum.MEMBER_BATCH_APPLY , "일괄적용"}, // 300070
            {SystemLogCateEnum.MEMBER_GRADE_CHANGE , "회원등급 변경"}, // 310010
            {SystemLogCateEnum.MEMBER_AUTO_LEVELUP , "자동승급"}, // 310020
            {SystemLogCateEnum.MEMBER_AUTO_LEVELDOWN , "자동강등"}, // 310030
            {SystemLogCateEnum.MEMBER_GRADE_SETTING , "기본등급 설정"}, // 310040
            {SystemLogCateEnum.SEAT_DEDUCT_REG , "좌석 추가차감 등록"}, // 400010
            {SystemLogCateEnum.SEAT_DEDUCT_EDIT , "좌석 추가차감 수정"}, // 400020
            {SystemLogCateEnum.SEAT_DEDUCT_DEL , "좌석 추가차감 삭제"}, // 400030
            {SystemLogCateEnum.DAY_DEDUCT_REG , "요일 추가차감"}, // 400040
            {SystemLogCateEnum.PAID_DEFAULT , "요금 기본설정"}, // 400050
            {SystemLogCateEnum.PAID_GAME_DEFAULT , "유료게임 설정"}, // 410010
            {SystemLogCateEnum.PAID_GAME_REG , "유료게임 등록"}, // 410020
            {SystemLogCateEnum.PAID_GAME_EDIT , "유료게임 수정"}, // 410030
            {SystemLogCateEnum.PAID_GAME_DEL , "유료게임 삭제"}, // 410040
            {SystemLogCateEnum.PAID_GAME_GROUP_REG , "유료게임 그룹 등록"}, // 410050
            {SystemLogCateEnum.PAID_GAME_GROUP_EDIT , "유료게임 그룹 수정"}, // 410060
            {SystemLogCateEnum.PAID_GAME_GROUP_DEL , "유료게임 그룹 삭제"}, // 410070
            {SystemLogCateEnum.PAID_GAME_BATCH_APPLY , "일괄적용"}, // 410080
            {SystemLogCateEnum.GOODS_SELF_MANAGE_REG , "무인시간 등록"}, // 500010
            {SystemLogCateEnum.GOODS_SELF_MANAGE_EDIT , "무인시간 수정"}, // 500020
            {SystemLogCateEnum.GOODS_SELF_MANAGE_DEL , "무인시간 삭제"}, // 500030
            {SystemLogCateEnum.GOODS_RESTTIME_REG , "휴게시간 등록"}, // 500040
            {SystemLogCateEnum.GOODS_RESTTIME_EDIT , "휴게시간 수정"}, // 500050
            {SystemLogCateEnum.GOODS_RESTTIME_DEL , "휴게시간 삭제"}, // 500060
            {SystemLogCateEnum.CREDITCARD_DEVICE_CHANGE , "신용카드 단말기 설정 변경"}, // 510010
            {SystemLogCateEnum.CREDITCARD_DEVICE_UNLINK , "신용카드 단말기 연동해지"}, // 510020
            {SystemLogCateEnum.NAVERPAY_SETTING , "네이버페이 설정"}, // 510030
            {SystemLogCateEnum.KAKAOPAY_SETTING , "카카오페이 설정"}, // 510040
            {SystemLogCateEnum.ADMIN_REG , "카운터 관리자 등록"}, // 520010
            {SystemLogCateEnum.ADMIN_EDIT , "카운터 관리자 수정"}, // 520020
            {SystemLogCateEnum.ADMIN_DEL , "카운터 관리자 삭제"}, // 520030
            {SystemLogCateEnum.ADMIN_GRADE_REG , "카운터 관리자 등급 등록"}, // 520040
            {SystemLogCateEnum.ADMIN_GRADE_EDIT , "카운터 관리자 등급 수정"}, // 520050
            {SystemLogCateEnum.ADMIN_GRADE_DEL , "카운터 관리자 등급 삭제"}, // 520060
            {SystemLogCateEnum.CLIENT_ADMIN_PASSWORD , "손님PC 관리자 비밀번호 설정"}, // 520070
            {SystemLogCateEnum.GOODS_STOCK_SET , "재고설정"}, // 600010
            {SystemLogCateEnum.KIOSK_REMOTE_ACCESS , "선불기기 원격접속"}, // 700010
            {SystemLogCateEnum.KIOSK_REMOTE_ACCESS_FAILED , "선불기기 원격접속 실패"}, // 700020
            {SystemLogCateEnum.KIOSK_REMOTE_ACCESS_END , "선불기기 원격접속 종료"}, // 700030
            {SystemLogCateEnum.KIOSK_CHANGE_MANAGE , "거스름돈 관리"}, // 710010
            {SystemLogCateEnum.OTHER_STORE_ADD , "타매장 추가"}, // 800010
            {SystemLogCateEnum.OTHER_STORE_DEL , "타매장 삭제"}, // 800020
            {SystemLogCateEnum.OTHER_STORE_DISCONNECTION , "타매장 연결해제"}, // 800030
            {SystemLogCateEnum.NSTORE_CONNECTION_FAILED , "N개 매장 연결 실패"}, // 810010
            {SystemLogCateEnum.NSTORE_UNLINK , "N개 매장 연동 해제"}, // 810020

        };

        /// <summary>
        /// SystemLog 분류명 조회
        /// </summary>
        /// <param name="cateNo">분류번호</param>
        /// <returns>분류명</returns>
        public static string GetCateName(SystemLogCateEnum cateNo)
        {
            // The key is an enum, which is a value type, so there is no null case, and any integer
            // cast to SystemLogCateEnum is accepted. For example,
            // GetCateName(SystemLogCateEnum.MEMO) finds the MEMO entry and returns its memo label.
            // GetCateName(SystemLogCateEnum.PC_USAGE_START) returns the PC-usage-start label.
            if (cateList.TryGetValue(cateNo, out var cate))
                return cate;

            // Reached for any value without an entry, such as an int cast to the enum that matches
            // no key in cateList. The empty string, instead of null or an exception, lets callers
            // display or concatenate the result directly. Callers that must tell a missing label
            // from a real one have to test for an empty result themselves.
            return "";
        }
    }
}
