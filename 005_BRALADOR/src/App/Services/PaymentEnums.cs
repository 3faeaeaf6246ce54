namespace App.Services
{
    /// <summary>
    /// 결제 수단 (PaymentType 값, 서버가 저장하는 결제 방식 번호)
    /// </summary>
    public enum PaymentType
    {
        Cash = 0,
        Card = 1,
        TicketPay = 2,
        Mix = 7,
        KakaoPay = 6,
        RenlarenPay = 5,
        SamsungPay = 8,
        NicePayCoupon = 12
    }

    /// <summary>
    /// 결제 상태 (0 : 시작, 1 : 카드승인 성공, 2 : 카드승인 실패, 3 : 취소)
    /// </summary>
    public enum ApprovalStatus
    {
        NonPayment = 0,
        CompletePayment = 1,
        PartialPayment = 2,
        Cancel = 3
    }

    /// <summary>
    /// 결제취소를 요청한 화면 (0 - 구매내역, 1 - 결제처리, 2 - 결제내역조회)
    /// </summary>
    public enum GoodsViewType
    {
        Pos = 0,
        WebForm = 1,
        FanManage = 2
    }

    public enum PRINTER_KIND
    {
        SERVER_PRINTER = 0,
        CLIENT_PRINTER = 1
    }

    /// <summary>
    /// 상품판매 전송 구분 (사전전송: 서버는 확인만 한다, 카드승인 후 실전송: 서버가 기록한다)
    /// </summary>
    public enum CommunicateType
    {
        PreSend = 0,
        SendData = 1
    }

    public enum CardReaderType
    {
        None = 0,
        Kis = 1,
        Ksnet = 2,
        NicePay = 3
    }

    public enum ENUM_PAYMENT
    {
        STORE_PAYMENT = 0,
        MORE_PAYMENT = 1
    }

    public static class PaymentTypeExtension
    {
        /// <summary>
        /// 영수증에 찍는 결제수단명
        /// </summary>
        public static string GetPaymentString(this int paymentType)
        {
            switch ((PaymentType)paymentType)
            {
                case PaymentType.Cash: return "현금";
                case PaymentType.Card: return "카드";
                case PaymentType.TicketPay: return "정액권";
                case PaymentType.Mix: return "혼합결제";
                case PaymentType.KakaoPay: return "카카오페이";
                case PaymentType.RenlarenPay: return "네이버페이";
                case PaymentType.SamsungPay: return "삼성페이";
                case PaymentType.NicePayCoupon: return "쿠폰";
                default: return "기타";
            }
        }
    }
}
