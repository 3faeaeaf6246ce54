/*
 * Gathers payment, goods, ticket, notification and error code enums as nested types inside static
 * holder classes, so callers write names such as EnumManager.ResultCode.Success or
 * Enums.PcNotifyMessage.MIN5. Several members take their numbers from PaymentMethod,
 * GoodsOrderType or ErrorMessage-free fixed values, and the copied ones follow those outer enums
 * when they change.
 */
namespace VallaVia
{
    /// <summary>
    /// 결제/상품/이용권 구분값
    /// </summary>
    public static class EnumManager
    {
        public enum CounterPaymentCancelCate { GoodsSale = 1, AddedGoodsSale = 2 }
        public enum CounterPaymentCancelType { Cancel = 0 }
        public enum CounterPaymentCancelViewType { Order = 1 }
        /// <summary>
        /// Mixes fixed numbers (20, 21, 11, 15, 16) with values copied from PaymentMethod. If a
        /// copied value ever equals one of the fixed numbers, the two members become aliases, and a
        /// switch listing both will not build.
        /// </summary>
        public enum CounterPaymentSubType { CashNoneReceipt = 20, Card = (int)PaymentMethod.CreditCard, AlvafenOrder = (int)PaymentMethod.AlvafenOrder, RenlarenPay = (int)PaymentMethod.RenlarenPay, KakaoPay = (int)PaymentMethod.KakaoPay, CashReceiptOmit = 21, Card_Pg = 11, Renlaren = 15, Kakao = 16 }
        public enum GoodsLogCateType { Sales = 2 }
        public enum GoodsSaleOrderType { Manager = (int)GoodsOrderType.Counter, KioskSale = (int)GoodsOrderType.Kiosk }
        /// <summary>
        /// Card_Pg reuses the fixed 11 of CounterPaymentSubType.Card_Pg, while Cash, Card and Pika
        /// follow PaymentMethod.
        /// </summary>
        public enum GoodsSaleSubType { Cash = (int)PaymentMethod.Cash, Card = (int)PaymentMethod.CreditCard, Pika = (int)PaymentMethod.AlvafenPay, Card_Pg = 11 }
        public enum GoodsSaleTicketType { Usetime = 1, TicketAdd = 2 }
        public enum GoodsType { GoodsAndGoods = 3 }
        public enum PaymentCancelStatus { Ready = 0, Cancel = 2 }
        public enum PaymentDeductType { TicketSale = 1, GoodsTime = 2 }
        public enum ReportLogCate { GoodsSale = 103 }
        public enum ReportLogPayType { GoodsSale = 2 }
        public enum ResultCode { Success = 0, Failure = 1, SystemError = 2, PaymentNotDataInfo = 3 }
        public enum SalesTicketBuyable { No = 0 }
        public enum SalesTicketDefaultNo { SystemRefund = 0 }
        public enum SalesTicketType { Fixed = 2 }
        public enum SalesTicketUseStatus { Ready = 0, Working = 1, Exhaust = 2, Refunded = 3 }
    }

    /// <summary>
    /// 좌석 알림/설정 구분값
    /// </summary>
    public static class Enums
    {
        /// <summary>
        /// 유료게임 미종료 종료일시
        /// </summary>
        public const string PaidGameDateNull = "2000-01-01 00:00:00";

        public enum ConfigCode { CODE_TABLE_COLOR = 1 }
        public enum TicketPayType { CashForTime = 1, BenefitTicket = 2 }
        /// <summary>
        /// Values are grouped in bands: 1 to 4, 10 to 13, 20 to 23, 30 to 33 and 40 to 43. Each
        /// band holds one family of names, with gaps left between the bands.
        /// </summary>
        public enum PcNotifyMessage
        {
            MIN5 = 1, MIN3 = 2, KIOSKMIN5 = 3, KIOSKMIN3 = 4,
            PASSEXPIREDWAITMIN0 = 10, PASSEXPIREDWAIT5TERM = 11, PASSEXPIREDWAIT10TERM = 12, PASSEXPIREDWAIT20TERM = 13,
            KIOSKPASSEXPIREDWAITMIN0 = 20, KIOSKPASSEXPIREDWAIT5TERM = 21, KIOSKPASSEXPIREDWAIT10TERM = 22, KIOSKPASSEXPIREDWAIT20TERM = 23,
            PAIDGAMESTOPMIN10 = 30, PAIDGAMESTOPMIN30 = 31, KIOSKPAIDGAMEMIN10 = 32, KIOSKPAIDGAMEMIN30 = 33,
            MINORLIMIT10MIN = 40, MINORLIMIT5MIN = 41, MINORLIMIT3MIN = 42, MINORLIMITSHUTDOWN = 43,
        }
    }

    /// <summary>
    /// 손님PC 알림 구분값
    /// </summary>
    public static class CommonEnums
    {
        public enum ControlType { PcControlLock_4 = 4, PcControlLock_5 = 5 }
        public enum JallaFenAppReservationType { Reserve = 1 }
        public enum NotificationMessageType { UsageEnd = 1, UsagePause = 2, SeatChange = 3, ChangePaidTicket = 4 }
        public enum NotificationType { Popup = 1 }
        public enum PositionType { Active = 0, Notice_Me = 1 }
        public enum SeatMoveRequestDetailType { NoRequest = 0, Request = 1 }
        public enum SeatMoveRequestType { Request = 1 }
    }

    /// <summary>
    /// 오류코드
    /// </summary>
    public static class ErrorCode
    {
        /// <summary>
        /// 사용중 이용권 없음(SalesTicketService.GetSalesTicketUsageStatus 의 0)
        /// </summary>
        public const int Ng = 0;

        /// <summary>
        /// The nested enum named System hides the System namespace for code inside ErrorCode, so
        /// such code would have to write global::System to reach it.
        /// </summary>
        public enum Counter { NO_ERROR = 0, CONTER_NOT_FOUND = 1, DEDUCT_INVALID_USERINFO = 2 }
        public enum Api { IC_END_STATUS_ERROR = 100 }
        public enum System { SYSTEM_EXCPTION_ERROR = 900 }
    }

    public static class DefineCommon
    {
        /// <summary>
        /// VISIT is 1 and FIXED is 2; there is no 0 member, so an unset field of this type reads as
        /// 0 with no name.
        /// </summary>
        public enum PAY_TYPE_ENUM { VISIT = 1, FIXED = 2 }
    }
}
