/*
 * Plain data classes for counter and report settings, a code-to-number table, seat deduction
 * records, ticket sales and logs, and per-seat session detail. None has methods: every type is a
 * set of auto-properties whose initializers supply the starting values, so a newly built object
 * needs no further setup. Most timestamps are strings filled from the local clock at construction
 * in the fixed "yyyy-MM-dd HH:mm:ss" form, while Ticket keeps real DateTime values. Many classes
 * repeat the same identifying fields (ShopNo, PcNo, VisitKey, TicketKey, MemNo, GradeNo).
 */
using System;
using System.ComponentModel;

namespace VallaVia.Model
{
    #region 설정

    /// <summary>
    /// Three Blink settings, each next to its own Time value; with no initializers, all six start
    /// at 0.
    /// </summary>
    public class CounterConfig
    {
        public int BlinkLogin { get; set; }
        public int BlinkLoginTime { get; set; }
        public int BlinkPrepay { get; set; }
        public int BlinkPrepayTime { get; set; }
        public int BlinkTableChange { get; set; }
        public int BlinkTableChangeTime { get; set; }
    }

    /// <summary>
    /// ReportBaseTime is an "HH:mm" string starting at midnight ("00:00") rather than a TimeSpan,
    /// so any arithmetic on it needs parsing first.
    /// </summary>
    public class ReportConfig
    {
        public int PcCount { get; set; } = 0;
        public int ReportCompareType { get; set; } = 0;
        public int ReportBaseDay { get; set; } = 0;
        public string ReportBaseTime { get; set; } = "00:00";
    }

    /// <summary>
    /// One display rule for the counter table: ConditionType with the text ConditionValue1 forms
    /// the condition, and CustomColor is stored as text; string fields start empty, not null.
    /// </summary>
    public class CounterTableConfig
    {
        public string Title { get; set; } = "";
        public int ConditionType { get; set; } = 0;
        public string ConditionValue1 { get; set; } = "";
        public int TableColorTime { get; set; }
        public string CustomColor { get; set; } = "";
        public int TableEffect { get; set; } = 0;
    }

    #endregion
    #region 환산

    /// <summary>
    /// Pairs a string code with an integer value; both start empty or 0, so a new entry never holds
    /// null.
    /// </summary>
    public class FcConfig
    {
        public string FcCode { get; set; } = "";
        public int FC { get; set; } = 0;
    }

    #endregion
    #region 자료

    /// <summary>
    /// Deduction settings and time range for one seat visit, keyed by shop, seat, visit and ticket.
    /// </summary>
    public class PcDeductInfo
    {
        public int ShopNo { get; set; }
        public int PcNo { get; set; }
        public int AddPcNo { get; set; }
        /// <summary>
        /// Unlike most string fields in this file, VisitKey and TicketKey have no initializer and
        /// start as null.
        /// </summary>
        public string VisitKey { get; set; }
        public string TicketKey { get; set; }
        public int MemNo { get; set; }
        public int GradeNo { get; set; }
        public int SeatMoney { get; set; }
        /// <summary>
        /// Each time is formatted once, at construction, from the local clock with 24-hour HH, so
        /// an object built at 9:05:03 PM gets the time part "21:05:03"; StartTime and EndTime
        /// therefore start nearly equal, and the fixed-width format sorts as text in time order.
        /// </summary>
        public string StartTime { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public string EndTime { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        /// <summary>
        /// DeductUnit starts at 100, as PcInfoDetail.DayDeductUnit does, and UseFlag and CalcFlag
        /// start at 1, as every DayDeduct...CalcFlag in PcInfoDetail does.
        /// </summary>
        public int DeductUnit { get; set; } = 100;
        public int DeductInfo { get; set; }
        public int UseFlag { get; set; } = 1;
        public int CalcFlag { get; set; } = 1;
    }

    /// <summary>
    /// One flat report row holding member, ticket, usage time counters, amounts and payment details
    /// together.
    /// </summary>
    public class ReportLog
    {
        /// <summary>
        /// SeqNo and TmpIdx are 64-bit, unlike the int SeqNo of SalesTicket and SystemLog.
        /// </summary>
        public long SeqNo { get; set; }
        public int ShopNo { get; set; }
        public int PcNo { get; set; }
        public string VisitKey { get; set; } = "";
        public string TicketKey { get; set; } = "";
        public int MemNo { get; set; }
        public string MemName { get; set; } = "";
        public int MemSex { get; set; } = 2;
        public int MemAge { get; set; }
        public int GradeNo { get; set; }
        public string GradeName { get; set; } = "";
        public int PayType { get; set; } = 1;
        public int Cate { get; set; }
        public int TicketNo { get; set; }
        public int UseTime { get; set; }
        public int PauseTime { get; set; }
        public int ServiceTime { get; set; }
        public int GameMoney { get; set; }
        public int PaidGameDeductTime { get; set; }
        public int SeatDeductTime { get; set; }
        public int DayDeductTime { get; set; }
        public string StartTime { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public string EndTime { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public int TotalAmount { get; set; }
        public int Amount { get; set; }
        public int Cash { get; set; }
        public int DiscountMoney { get; set; }
        public int DischargeMoney { get; set; }
        /// <summary>
        /// Starts at -1 rather than 0, so a row whose payment type was never assigned can be told
        /// apart from one set to 0.
        /// </summary>
        public int PaymentType { get; set; } = -1;
        public int KioskNo { get; set; }
        public string KioskTid { get; set; } = "";
        public string ProductName { get; set; } = "";
        public string Oid { get; set; } = "";
        public string PaymentInfo { get; set; } = "";
        public int FixPayMoney { get; set; }
        public int JallaFenEventNo { get; set; }
        public string SalesShopName { get; set; } = "";
        public string RegAdmin { get; set; } = "";
        public string Detail { get; set; } = "";
        public string RegDate { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public string CancelReason { get; set; } = "";
        public int RegTime { get; set; }
        public int RegWeek { get; set; }
        public int SendYN { get; set; }
        public long TmpIdx { get; set; }
    }

    /// <summary>
    /// Per-method amounts as seven separate ints, all 0 by default; the class has no total, so any
    /// sum must be added up from the fields.
    /// </summary>
    public class ReportPaymentInfo
    {
        public int Cash { get; set; } = 0;
        public int CardMoney { get; set; } = 0;
        public int TicketMoney { get; set; } = 0;
        public int AlvafenOrder { get; set; } = 0;
        public int AlvafenPay { get; set; } = 0;
        public int RenlarenPay { get; set; } = 0;
        public int KakaoPay { get; set; } = 0;
    }

    /// <summary>
    /// A sold ticket; it repeats the terms of Ticket (AvailTime, TicketMoney, ExpirePeriod,
    /// IsAccum, Buyable, PropDeductMoney, UseGoods, UseUsage) next to sale-time state such as
    /// RemainTime, Status and payment details.
    /// </summary>
    public class SalesTicket
    {
        public int SeqNo { get; set; }
        public int ShopNo { get; set; }
        public int PcNo { get; set; }
        public int CateNo { get; set; }
        public string TicketKey { get; set; } = "";
        public string VisitKey { get; set; } = "";
        public int MemNo { get; set; }
        public string MemName { get; set; } = "";
        public int GradeNo { get; set; }
        public string GradeName { get; set; } = "";
        public int TicketNo { get; set; }
        public int TicketType { get; set; } = 1;
        public string TicketName { get; set; } = "";
        public int AvailTime { get; set; }
        public int TicketMoney { get; set; }
        public int Cash { get; set; }
        public int DiscountMoney { get; set; }
        public int DischargeMoney { get; set; }
        public int ExpirePeriod { get; set; }
        public int RemainTime { get; set; }
        public int IsAccum { get; set; }
        public int Buyable { get; set; }
        public int PropDeductMoney { get; set; }
        public int UseGoods { get; set; }
        public int UseUsage { get; set; }
        public int Status { get; set; }
        public string SalesShopName { get; set; } = "";
        public int PaymentType { get; set; }
        /// <summary>
        /// Oid, RegAdmin and CalcVisitKey have no initializer and start as null, while the other
        /// strings here start empty.
        /// </summary>
        public string Oid { get; set; }
        public string KioskTid { get; set; } = "";
        /// <summary>
        /// Nullable here, so a sale can carry no kiosk number at all, whereas ReportLog.KioskNo is
        /// a plain int.
        /// </summary>
        public int? KioskNo { get; set; }
        public int SalesShopNo { get; set; }
        public int IsTicketShare { get; set; }
        public string RegAdmin { get; set; }
        public string RegDate { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        /// <summary>
        /// ExpireDate starts at the construction time, the same as RegDate, until a caller assigns
        /// it.
        /// </summary>
        public string ExpireDate { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public string CalcVisitKey { get; set; }
        /// <summary>
        /// Starts as an empty string, not a formatted time like the other time fields here.
        /// </summary>
        public string TicketEndTime { get; set; } = "";
    }

    /// <summary>
    /// One goods line linked to a ticket by TicketNo and TicketKey; list price, discount and sale
    /// amount are separate ints and nothing here keeps them consistent.
    /// </summary>
    public class SalesTicketGoods
    {
        public int TicketNo { get; set; }
        public string TicketKey { get; set; } = "";
        public int GoodsNo { get; set; }
        public string GoodsName { get; set; } = "";
        public int GoodsMoney { get; set; }
        public int DiscountMoney { get; set; }
        public int SaleMoney { get; set; }
    }

    /// <summary>
    /// One usage entry against a ticket, copying member and grade details so the row can be read
    /// without looking them up.
    /// </summary>
    public class SalesTicketDeductLog
    {
        public int ShopNo { get; set; }
        public int TicketNo { get; set; }
        public string TicketKey { get; set; } = "";
        public string TicketName { get; set; } = "";
        public int PcNo { get; set; }
        public string VisitKey { get; set; } = "";
        public int MemNo { get; set; }
        public string MemName { get; set; } = "";
        public int MemSex { get; set; }
        public int MemAge { get; set; }
        public int GradeNo { get; set; }
        public string GradeName { get; set; } = "";
        public int TicketPayTime { get; set; }
        public string Oid { get; set; } = "";
        public string RegDate { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    }

    /// <summary>
    /// Six int defaults for paid use; none has an initializer, so all start at 0.
    /// </summary>
    public class PaidDefault
    {
        public int DeductTime { get; set; }
        public int DeductNotice { get; set; }
        public int MaxServiceTime { get; set; }
        public int MaxFreeStart { get; set; }
        public int CancelTime { get; set; }
        public int PrePaidExpire { get; set; }
    }

    /// <summary>
    /// Most strings here have no initializer and start as null.
    /// </summary>
    public class SystemLog
    {
        public int SeqNo { get; set; }
        public int ShopNo { get; set; }
        public int PcNo { get; set; }
        public int CategoryNo { get; set; }
        public string CategoryName { get; set; }
        public string Content { get; set; }
        public int MemNo { get; set; }
        public string MemName { get; set; }
        public int GradeNo { get; set; }
        /// <summary>
        /// A string here, while ReportLog and SalesTicket store PaymentType as an int.
        /// </summary>
        public string PaymentType { get; set; }
        public string RegAdmin { get; set; }
        public string CounterIP { get; set; }
        /// <summary>
        /// Both are nullable but start at 0, so they are null only when a caller assigns null.
        /// </summary>
        public int? CounterNo { get; set; } = 0;
        public int? KioskNo { get; set; } = 0;
        public string VisitKey { get; set; }
        public string TicketKey { get; set; }
        public string CancelReason { get; set; }
        public string MoveRequest { get; set; }
        public string RegDate { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    }

    /// <summary>
    /// A JSON text with a description beside it; both start as null.
    /// </summary>
    public class MoveRequestResult
    {
        public string Json { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// A ticket definition; unlike the sale and log classes, its times are DateTime values, not
    /// strings.
    /// </summary>
    public class Ticket
    {
        public int SeqNo { get; set; }
        public int ShopNo { get; set; }
        public int TicketNo { get; set; }
        public int TicketType { get; set; } = 1;
        public string TicketName { get; set; } = "";
        public int MemberType { get; set; }
        public int AvailTime { get; set; }
        public int TicketMoney { get; set; }
        public int DiscountMoney { get; set; }
        public int ExpirePeriod { get; set; }
        public int IsAccum { get; set; }
        public int Buyable { get; set; }
        public int PropDeductMoney { get; set; }
        public int UseGoods { get; set; }
        public int UseUsage { get; set; }
        public string ViewArea { get; set; } = "";
        /// <summary>
        /// A comma-separated list, holding two entries by default.
        /// </summary>
        public string KioskPayMethod { get; set; } = "1,2";
        public DateTime RegDate { get; set; } = DateTime.Now;
        /// <summary>
        /// Null until a deletion time is assigned.
        /// </summary>
        public DateTime? DelDate { get; set; }
        public string RegAdmin { get; set; }
        public string DelAdmin { get; set; }
        public int OrderBy { get; set; }
    }

    /// <summary>
    /// Full state of one seat's current session: member, ticket, per-weekday deduction, move
    /// request, screen lock, and current and previous time counters.
    /// </summary>
    public class PcInfoDetail
    {
        public string VisitKey { get; set; } = "";
        public string TicketKey { get; set; } = "";
        public int MemNo { get; set; }
        public string MemID { get; set; } = "";
        public string MemName { get; set; } = "";
        public string Birth { get; set; } = "";
        public int MemRegular { get; set; }
        public int GradeNo { get; set; } = 1;
        /// <summary>
        /// GradeNo 1 with this GradeName is the same default pair as in PcInfoDetailCheck.
        /// </summary>
        public string GradeName { get; set; } = "비회원";
        public int Age { get; set; }
        public int AgeLevel { get; set; } = 5;
        public int BlackList { get; set; }
        public string Memo { get; set; } = "";
        public int Sex { get; set; } = 2;
        public int DischargeMoney { get; set; }
        public int UnionMemNo { get; set; }
        public string UnionMemID { get; set; } = "";
        public int UseState { get; set; }
        public int PayType { get; set; } = 1;
        /// <summary>
        /// LoginTime, StartTime, EndTime and PreStartTime all take the construction time in
        /// "yyyy-MM-dd HH:mm:ss".
        /// </summary>
        public string LoginTime { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public string StartTime { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public string EndTime { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public string PreStartTime { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public int TicketNo { get; set; }
        public int TicketAvailTime { get; set; }
        public int TicketRemainTime { get; set; }
        public int TicketMoney { get; set; }
        public int TicketUseUsage { get; set; }
        public string CTK { get; set; } = "";
        public string TicketName { get; set; } = "";
        public int TicketType { get; set; } = 1;
        public int TicketUsePaidGameDeduct { get; set; } = 1;
        public int DayDeductUseFlag { get; set; }
        public int DayDeductInfo { get; set; }
        public int DayDeductUnit { get; set; } = 100;
        /// <summary>
        /// Seven day pairs follow in week order from Sunday to Saturday, each a value plus a
        /// CalcFlag that starts at 1.
        /// </summary>
        public int DayDeductSun { get; set; }
        public int DayDeductSunCalcFlag { get; set; } = 1;
        public int DayDeductMon { get; set; }
        public int DayDeductMonCalcFlag { get; set; } = 1;
        public int DayDeductTue { get; set; }
        public int DayDeductTueCalcFlag { get; set; } = 1;
        public int DayDeductWed { get; set; }
        public int DayDeductWedCalcFlag { get; set; } = 1;
        public int DayDeductThu { get; set; }
        public int DayDeductThuCalcFlag { get; set; } = 1;
        public int DayDeductFri { get; set; }
        public int DayDeductFriCalcFlag { get; set; } = 1;
        public int DayDeductSat { get; set; }
        public int DayDeductSatCalcFlag { get; set; } = 1;
        public int MoveRequest { get; set; }
        public string MoveRequestMsg { get; set; } = "";
        public int PaymentEndWaitStart { get; set; }
        public string PaymentEndWaitStartTime { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public int PaymentEndWaitTime { get; set; }
        public int PcControlLock { get; set; } = 1;
        public int JallaFenAppReserveType { get; set; }
        public string JallaFenAppReserveKey { get; set; } = "";
        public int JallaFenRemainTimeSend { get; set; }
        public int SendSoundMin { get; set; }
        public int ScreenLockUseFlag { get; set; }
        public string ScreenLockStartTime { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public int ScreenLockTime { get; set; }
        /// <summary>
        /// Current counters; the Prev... fields below mirror UseTime, PauseTime,
        /// PaidGameDeductTime, SeatDeductTime and DayDeductTime, with no Prev for ServiceTime or
        /// GoodsDeductTime.
        /// </summary>
        public int UseTime { get; set; }
        public int RemainTime { get; set; }
        public int PauseTime { get; set; }
        public int PaidGameDeductTime { get; set; }
        public int SeatDeductTime { get; set; }
        public int DayDeductTime { get; set; }
        public int ServiceTime { get; set; }
        public int GoodsDeductTime { get; set; }
        public int PrevUseTime { get; set; }
        public int PrevPauseTime { get; set; }
        public int PrevPaidGameDeductTime { get; set; }
        public int PrevSeatDeductTime { get; set; }
        public int PrevDayDeductTime { get; set; }
        /// <summary>
        /// Both total-use fields are long, unlike the int time counters above.
        /// </summary>
        public long MemTotUseTime { get; set; }
        public int SendFixEndNotify { get; set; }
        public long SendMemTotUseTime { get; set; }
    }

    /// <summary>
    /// Compact status of one seat: the use state as an enum plus boolean trouble, admin-login and
    /// reserve markers.
    /// </summary>
    public class PcInfoState
    {
        public int PcNo { get; set; }
        public PcUseState UseState { get; set; }
        public bool Trouble { get; set; }
        public bool AdminLogin { get; set; }
        public bool Reserve { get; set; }
        public bool ReserveType { get; set; }
        public int MemberType { get; set; }
    }

    /// <summary>
    /// A subset of PcInfoDetail's fields in which PayType and UseState are enums instead of ints.
    /// </summary>
    public class PcInfoDetailCheck
    {
        public int MemNo { get; set; }
        public string VisitKey { get; set; } = "";
        public string TicketKey { get; set; } = "";
        public string MemID { get; set; } = "";
        public string MemName { get; set; } = "";
        public int GradeNo { get; set; } = 1;
        public string GradeName { get; set; } = "비회원";
        public int Age { get; set; }
        public int Sex { get; set; } = 2;
        /// <summary>
        /// Defaults to PcPayType.PAYPRE, where PcInfoDetail.PayType is the int 1.
        /// </summary>
        public PcPayType PayType { get; set; } = PcPayType.PAYPRE;
        public int UnionMemNo { get; set; }
        public string UnionMemID { get; set; } = "";
        public PcUseState UseState { get; set; }
        public int ScreenLockUseFlag { get; set; }
        public int JallaFenAppReserveType { get; set; }
    }

    /// <summary>
    /// One name/value pair stored as the strings sKey and sValue, scoped by shop, seat, visit and
    /// member, with Kind as an extra int.
    /// </summary>
    public class PcInfoDetailEntity
    {
        public int ShopNo { get; set; }
        public int PcNo { get; set; }
        public string VisitKey { get; set; } = "";
        public int MemNo { get; set; }
        public int Kind { get; set; }
        public string sKey { get; set; } = "";
        public string sValue { get; set; } = "";
    }

    #endregion
}
