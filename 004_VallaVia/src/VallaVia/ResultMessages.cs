/*
 * Reply payload classes for the common, counter, client, kiosk and jallafen regions. The status
 * fields are named by region: ResCode/ResMsg for counter replies, Result/Message for client
 * replies, ResultCode/ResultMsg for kiosk replies, and string rescode/resmsg/productkey for
 * jallafen replies. Strings start as "" and lists are built in constructors, so a reply with
 * nothing filled in serializes "" and [] instead of null. Newtonsoft's JsonIgnore keeps alias
 * properties out of the output.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace VallaVia
{
    public static class ResultCodeInfo
    {
        /// <summary>
        /// A const int copy of ErrorMessage.ErrorNPLInternal, usable wherever a constant expression
        /// is required, such as a case label. Being const, its value is compiled into callers,
        /// which must be rebuilt if the enum value changes.
        /// </summary>
        public const int _800 = (int)ErrorMessage.ErrorNPLInternal;
    }

    #region 공통

    /// <summary>
    /// System log entry: member and PC numbers, a category number with its name, the content text,
    /// and the admin who registered it.
    /// </summary>
    public class ResultSystemLog
    {
        public int PcNo { get; set; }
        public int MemNo { get; set; }
        public string MemName { get; set; } = "";
        public int CategoryNo { get; set; }
        public string CategoryName { get; set; } = "";
        public string Content { get; set; } = "";
        public string PaymentTypeName { get; set; } = "";
        public string RegAdmin { get; set; } = "";

        /// <summary>
        /// Cate, cate and LogCate are get-only aliases of CategoryNo. JsonIgnore keeps each one out
        /// of serialized output; without it, every alias would be written as an extra field, and
        /// since they cannot be set, only CategoryNo takes a value on input.
        /// </summary>
        [JsonIgnore]
        public int Cate => CategoryNo;
        [JsonIgnore]
        public int cate => CategoryNo;
        [JsonIgnore]
        public int LogCate => CategoryNo;
    }

    /// <summary>
    /// Notification for one PC. All codes here are ints and the colour is a string, passed through
    /// without checks in this class.
    /// </summary>
    public class ResultNotify
    {
        public int PcNo { get; set; }
        public int PositionType { get; set; }
        public int NotiType { get; set; }
        public string NotiMsg { get; set; } = "";
        public string TableColor { get; set; } = "";
        public int TableColorTime { get; set; }
        public int TableEffect { get; set; }
    }

    /// <summary>
    /// Money totals use long here, while ticket and goods amounts in most other replies use int.
    /// </summary>
    public class ResultMainMoney
    {
        public int ShopNo { get; set; }
        public long InsuMoney { get; set; }
        public long BankMoney { get; set; }
        public long KioskSafeMoney { get; set; }
        public long TotalMoney { get; set; }
    }

    /// <summary>
    /// One waiting member with grade number, grade name and ticket name for display.
    /// </summary>
    public class ResultWaitMember
    {
        public int MemNo { get; set; }
        public string MemName { get; set; } = "";
        public int GradeNo { get; set; }
        public string GradeName { get; set; } = "";
        public string TicketName { get; set; } = "";
    }

    /// <summary>
    /// One member awaiting calculation. CalcTime is a string and RemainTime an int; no conversion
    /// happens in this class.
    /// </summary>
    public class ResultCalcMember
    {
        public int MemNo { get; set; }
        public string MemName { get; set; } = "";
        public int GradeNo { get; set; }
        public int PcNo { get; set; }
        public string CalcTime { get; set; } = "";
        public int RemainTime { get; set; }
    }

    #endregion

    #region 관리자(카운터)

    /// <summary>
    /// Bare counter reply carrying only a result code and message.
    /// </summary>
    public class ResultCounter
    {
        public int ResCode { get; set; }
        public string ResMsg { get; set; } = "";
    }

    /// <summary>
    /// Counter reply for starting a waiting member. It returns member, PC and grade so the caller
    /// can update that seat.
    /// </summary>
    public class ResultCounterWaitMemberStart
    {
        public int ResCode { get; set; }
        public string ResMsg { get; set; } = "";
        public int MemberNo { get; set; }
        public string MemberName { get; set; } = "";
        public int PcNo { get; set; }
        public int GradeNo { get; set; }
    }

    /// <summary>
    /// Carries both EndPcNo and StartPcNo, so one reply describes the seat left and the seat
    /// started.
    /// </summary>
    public class ResultCounterCalcMemberStart
    {
        public int ResCode { get; set; }
        public string ResMsg { get; set; } = "";
        public int GradeNo { get; set; }
        public int MemberNo { get; set; }
        public string MemberName { get; set; } = "";
        public int EndPcNo { get; set; }
        public int StartPcNo { get; set; }
    }

    /// <summary>
    /// StartTime is a string while the time amounts are ints. DeductList and FeeGameList are
    /// created empty, so a PC with no deductions or fee games serializes [].
    /// </summary>
    public class ResultCounterPcInfoDetail
    {
        public int ResCode { get; set; }
        public string ResMsg { get; set; } = "";
        public int PcNo { get; set; }
        public string StartTime { get; set; } = "";
        public int RemainTime { get; set; }
        public int ServiceTime { get; set; }
        public int PauseTime { get; set; }
        public List<ResultCounterPcInfoDetailDeduct> DeductList { get; set; }
        public List<ResultCounterPcInfoDetailFeeGame> FeeGameList { get; set; }
        public string Memo { get; set; } = "";

        public ResultCounterPcInfoDetail()
        {
            DeductList = new List<ResultCounterPcInfoDetailDeduct>();
            FeeGameList = new List<ResultCounterPcInfoDetailFeeGame>();
        }
    }

    /// <summary>
    /// Row of ResultCounterPcInfoDetail.DeductList: a type label and its deducted time.
    /// </summary>
    public class ResultCounterPcInfoDetailDeduct
    {
        public string Type { get; set; } = "";
        public int DeductTime { get; set; }
    }

    /// <summary>
    /// Row of ResultCounterPcInfoDetail.FeeGameList: a fee game name and its use time.
    /// </summary>
    public class ResultCounterPcInfoDetailFeeGame
    {
        public string FeeGameName { get; set; } = "";
        public int GameUseTime { get; set; }
    }

    /// <summary>
    /// AlertList is created empty, so a reply with no alerts carries [] rather than null.
    /// </summary>
    public class ResultCounterCalcInfo
    {
        public int ResCode { get; set; }
        public string ResMsg { get; set; } = "";
        public List<ResultCounterCalcInfoAlert> AlertList { get; set; }

        public ResultCounterCalcInfo()
        {
            AlertList = new List<ResultCounterCalcInfoAlert>();
        }
    }

    /// <summary>
    /// Alert row that holds RemainTime and CalcRemainTime, plus DeductTime and AutoDeductTime as
    /// separate values. Nothing in this class ties them together; whoever fills the row sets each
    /// one.
    /// </summary>
    public class ResultCounterCalcInfoAlert
    {
        public int PcNo { get; set; }
        public int MemNo { get; set; }
        public string MemName { get; set; } = "";
        public int GradeNo { get; set; }
        public string UseTicket { get; set; } = "";
        public int RemainTime { get; set; }
        public string LoginTime { get; set; } = "";
        public string StartTime { get; set; } = "";
        public int PauseTime { get; set; }
        public int DeductTime { get; set; }
        public int AutoDeductTime { get; set; }
        public int CalcRemainTime { get; set; }
        public int DischargeMoney { get; set; }
        public string MemMemo { get; set; } = "";
        public string CalcTime { get; set; } = "";
    }

    /// <summary>
    /// TotalDeductTime is a separate field next to DeductList and is not computed from the list in
    /// this class.
    /// </summary>
    public class ResultCounterDeductList
    {
        public int ResCode { get; set; }
        public string ResMsg { get; set; } = "";
        public int PcNo { get; set; }
        public int MemNo { get; set; }
        public int GradeNo { get; set; }
        public string MemName { get; set; } = "";
        public string CalcTime { get; set; } = "";
        public int TotalDeductTime { get; set; }
        public List<ResultCounterDeduct> DeductList { get; set; }

        public ResultCounterDeductList()
        {
            DeductList = new List<ResultCounterDeduct>();
        }
    }

    /// <summary>
    /// Deduction row with flags as ints (IsEnabled, CalcFlag, DeductType), plus display names for
    /// the type, game group and game. It also carries a PC number and Uid for each row.
    /// </summary>
    public class ResultCounterDeduct
    {
        public string UseTicket { get; set; } = "";
        public string StartTime { get; set; } = "";
        public string EndTime { get; set; } = "";
        public int UseTime { get; set; }
        public int DeductTime { get; set; }
        public int IsEnabled { get; set; }
        public int CalcFlag { get; set; }
        public int DeductType { get; set; }
        public string DeductTypeName { get; set; } = "";
        public string GameGroupName { get; set; } = "";
        public string GameName { get; set; } = "";
        public int PcNo { get; set; }
        public string Uid { get; set; } = "";
        public int MergeCount { get; set; }
    }

    /// <summary>
    /// Start time reply for one PC and member; StartTime is a string.
    /// </summary>
    public class ResultCounterStartTime
    {
        public int ResCode { get; set; }
        public string ResMsg { get; set; } = "";
        public int PcNo { get; set; }
        public int MemNo { get; set; }
        public string MemName { get; set; } = "";
        public int GradeNo { get; set; }
        public string StartTime { get; set; } = "";
    }

    /// <summary>
    /// AdminList is created empty; TotalWorkTime is an int alongside it.
    /// </summary>
    public class ResultCounterHandoverAdminInfo
    {
        public int ResCode { get; set; }
        public string ResMsg { get; set; } = "";
        public int TotalWorkTime { get; set; }
        public List<ResultCounterAdmin> AdminList { get; set; }

        public ResultCounterHandoverAdminInfo()
        {
            AdminList = new List<ResultCounterAdmin>();
        }
    }

    public class ResultCounterAdmin
    {
        public int AdminNo { get; set; }
        public string AdminName { get; set; } = "";
    }

    /// <summary>
    /// All money fields are long. Dates are strings, and the previous and next handover numbers are
    /// ints kept with the record.
    /// </summary>
    public class ResultCounterHandoverInfo
    {
        public int ResCode { get; set; }
        public string ResMsg { get; set; } = "";
        public int HandoverNo { get; set; }
        public string FromAdmin { get; set; } = "";
        public string ToAdmin { get; set; } = "";
        public string StartDate { get; set; } = "";
        public string RegDate { get; set; } = "";
        public long PcMoney { get; set; }
        public long GoodsMoney { get; set; }
        public long ChargeMoney { get; set; }
        public long InsuMoney { get; set; }
        public long CounterSaleMoney { get; set; }
        public long CashInMoney { get; set; }
        public long CashOutMoney { get; set; }
        public long KioskSaleMoney { get; set; }
        public long KioskBankMoney { get; set; }
        public long CounterBankMoney { get; set; }
        public long OutMoney { get; set; }
        public long NextMoney { get; set; }
        public string Memo { get; set; } = "";
        public int PrevHandoverNo { get; set; }
        public int NextHandoverNo { get; set; }
        public long CounterCashInOut { get; set; }
        public long LossMoney { get; set; }
    }

    /// <summary>
    /// Handover save reply that returns the admin's name, number and grade number.
    /// </summary>
    public class ResultCounterHandoverSave
    {
        public int ResCode { get; set; }
        public string ResMsg { get; set; } = "";
        public string AdminName { get; set; } = "";
        public int AdminNo { get; set; }
        public int AdminGradeNo { get; set; }
    }

    /// <summary>
    /// Use history reply. The five history lists are created empty, so a search with no hits still
    /// serializes every list as []. StartDate and EndDate are strings.
    /// </summary>
    public class ResultCounterUseInfoList
    {
        public int ResCode { get; set; }
        public string ResMsg { get; set; } = "";
        public int MemNo { get; set; }
        public int GradeNo { get; set; }
        public int SearchType { get; set; }
        public string StartDate { get; set; } = "";
        public string EndDate { get; set; } = "";
        public List<ResultPcMoneyList> PcMoneyList { get; set; }
        public List<ResultGameUseList> GameUseList { get; set; }
        public List<ResultStartTimeList> StartTimeList { get; set; }
        public List<ResultPauseInfoList> PauseInfoList { get; set; }
        public List<ResultGoodsOrderList> GoodsOrderList { get; set; }

        public ResultCounterUseInfoList()
        {
            PcMoneyList = new List<ResultPcMoneyList>();
            GameUseList = new List<ResultGameUseList>();
            StartTimeList = new List<ResultStartTimeList>();
            PauseInfoList = new List<ResultPauseInfoList>();
            GoodsOrderList = new List<ResultGoodsOrderList>();
        }
    }

    /// <summary>
    /// Ticket purchase row with a status int and a RegDate string.
    /// </summary>
    public class ResultPcMoneyList
    {
        public string TicketName { get; set; } = "";
        public int AvailTime { get; set; }
        public int TicketMoney { get; set; }
        public int Status { get; set; }
        public string RegDate { get; set; } = "";
    }

    /// <summary>
    /// Game use row; UseTime is an int next to string start and end times.
    /// </summary>
    public class ResultGameUseList
    {
        public string GameName { get; set; } = "";
        public string StartTime { get; set; } = "";
        public string EndTime { get; set; } = "";
        public int UseTime { get; set; }
    }

    /// <summary>
    /// Start time change row holding the before and after values and the admin who made the change.
    /// </summary>
    public class ResultStartTimeList
    {
        public string RegDate { get; set; } = "";
        public string BeforeStartTime { get; set; } = "";
        public string AfterStartTime { get; set; } = "";
        public string RegAdmin { get; set; } = "";
    }

    /// <summary>
    /// Pause row; PauseTime is an int next to string start and end times.
    /// </summary>
    public class ResultPauseInfoList
    {
        public string StartTime { get; set; } = "";
        public string EndTime { get; set; } = "";
        public int PauseTime { get; set; }
        public string RegAdmin { get; set; } = "";
    }

    /// <summary>
    /// Goods order row. IsOption is a bool while State is an int code; Oid and OrderIdx together
    /// identify the line.
    /// </summary>
    public class ResultGoodsOrderList
    {
        public string Oid { get; set; } = "";
        public int OrderIdx { get; set; }
        public int GoodsNo { get; set; }
        public string GoodsName { get; set; } = "";
        public int GoodsMoney { get; set; }
        public int GoodsCount { get; set; }
        public int State { get; set; }
        public bool IsOption { get; set; }
        public string RegDate { get; set; } = "";
    }

    /// <summary>
    /// Goods sale setup values: available amount and time, ticket-pay deduction values, and ticket
    /// totals, all ints.
    /// </summary>
    public class ResultCounterGoodsSaleInit
    {
        public int ResCode { get; set; }
        public string ResMsg { get; set; } = "";
        public int AvailableAmount { get; set; }
        public int AvailableTime { get; set; }
        public int TicketPayDeductTime { get; set; }
        public int TicketPayDeductInfo { get; set; }
        public int TotalTicketMoney { get; set; }
        public int TotalTicketTime { get; set; }
    }

    /// <summary>
    /// Spells the order key as Oid, while ResultCounterOrder and ResultCounterPaymentCancel use
    /// OID, so the serialized field names differ by case between these replies.
    /// </summary>
    public class ResultCounterGoodsSale
    {
        public int ResCode { get; set; }
        public string ResMsg { get; set; } = "";
        public string Oid { get; set; } = "";
        public int TotOrderMoney { get; set; }
        public int PcNo { get; set; }
        public int MemNo { get; set; }
        public int GradeNo { get; set; }
    }

    /// <summary>
    /// Uses OID in upper case, unlike Oid in ResultCounterGoodsSale; clients reading both must
    /// match each spelling.
    /// </summary>
    public class ResultCounterOrder
    {
        public int ResCode { get; set; }
        public string ResMsg { get; set; } = "";
        public string OID { get; set; } = "";
        public int PcNo { get; set; }
    }

    /// <summary>
    /// Repeats the fields of ReceiveCounterPaymentCancel (ViewType, CancelType, OID, PaymentType,
    /// Amount) and adds barcode, pay type and approval number, date and terminal.
    /// </summary>
    public class ResultCounterPaymentCancel
    {
        public int ResCode { get; set; }
        public string ResMsg { get; set; } = "";
        public int ViewType { get; set; }
        public int CancelType { get; set; }
        public string OID { get; set; } = "";
        public int PaymentType { get; set; }
        public int Amount { get; set; }
        public string Barcode { get; set; } = "";
        public int PayType { get; set; }
        public string ApplNo { get; set; } = "";
        public string ApplDate { get; set; } = "";
        public string TerminalNo { get; set; } = "";
    }

    #endregion

    #region 클라이언트

    /// <summary>
    /// Bare client reply carrying only Result and Message.
    /// </summary>
    public class ResultClient
    {
        public int Result { get; set; }
        public string Message { get; set; } = "";
    }

    /// <summary>
    /// Client login reply. It carries the local member number and the jallafen member number
    /// separately, plus grade and an int flag for ticket sale.
    /// </summary>
    public class ResultClientLogin
    {
        public int Result { get; set; }
        public string Message { get; set; } = "";
        public int LoginType { get; set; }
        public string CTK { get; set; } = "";
        public int MemberNumber { get; set; }
        public int JallaFenMemberNumber { get; set; }
        public string Name { get; set; } = "";
        public int MemberGrade { get; set; }
        public int IsTicketOnSale { get; set; }
    }

    /// <summary>
    /// Time and deduction values are strings here, unlike the int minutes in counter replies; the
    /// amounts stay ints.
    /// </summary>
    public class ResultClientMemberInfo
    {
        public int Result { get; set; }
        public string Message { get; set; } = "";
        public string Name { get; set; } = "";
        public string MemberGrade { get; set; } = "";
        public string StartDateTime { get; set; } = "";
        public string UsageTime { get; set; } = "";
        public string ServiceTime { get; set; } = "";
        public string PaidGameTimeDeduction { get; set; } = "";
        public string SeatTimeDeduction { get; set; } = "";
        public string DayTimeDeduction { get; set; } = "";
        public string GoodsTimeDeduction { get; set; } = "";
        public int PurchaseTicketAmount { get; set; }
        public int OrderGoodsAmount { get; set; }
        public int OnCredit { get; set; }
    }

    /// <summary>
    /// History is created empty, so a member with no purchases gets [].
    /// </summary>
    public class ResultClientPurchaseTicketHistory
    {
        public int Result { get; set; }
        public string Message { get; set; } = "";
        public List<ResultClientPurchaseTicket> History { get; set; }

        public ResultClientPurchaseTicketHistory()
        {
            History = new List<ResultClientPurchaseTicket>();
        }
    }

    /// <summary>
    /// One ticket purchase: a date-time string, name, price and an int payment method.
    /// </summary>
    public class ResultClientPurchaseTicket
    {
        public string PurchaseDateTime { get; set; } = "";
        public string TicketName { get; set; } = "";
        public int TicketPrice { get; set; }
        public int PaymentMethod { get; set; }
    }

    /// <summary>
    /// History is created empty, so a member with no orders gets [].
    /// </summary>
    public class ResultClientOrderGoodsHistory
    {
        public int Result { get; set; }
        public string Message { get; set; } = "";
        public List<ResultClientOrderGoods> History { get; set; }

        public ResultClientOrderGoodsHistory()
        {
            History = new List<ResultClientOrderGoods>();
        }
    }

    /// <summary>
    /// GoodsList is created empty; OrderState and Status are separate int fields.
    /// </summary>
    public class ResultClientOrderGoods
    {
        public string OrderDateTime { get; set; } = "";
        public int OrderCate { get; set; }
        public int OrderAmount { get; set; }
        public int RealPrice { get; set; }
        public string Requirements { get; set; } = "";
        public int OrderState { get; set; }
        public int PaymentMethod { get; set; }
        public int Status { get; set; }
        public List<ResultClientOrderGoodsInfo> GoodsList { get; set; }

        public ResultClientOrderGoods()
        {
            GoodsList = new List<ResultClientOrderGoodsInfo>();
        }
    }

    // GoodsSql.SelectGoodsOrderList: JSON_OBJECT('Name', 'Count', 'OptionGoodsList')
    public class ResultClientOrderGoodsInfo
    {
        public string Name { get; set; } = "";
        public int Count { get; set; }
        /// <summary>
        /// The list element is the same type, so options can nest. Each instance creates only its
        /// own empty list, which ends the recursion at construction.
        /// </summary>
        public List<ResultClientOrderGoodsInfo> OptionGoodsList { get; set; }

        public ResultClientOrderGoodsInfo()
        {
            OptionGoodsList = new List<ResultClientOrderGoodsInfo>();
        }
    }

    /// <summary>
    /// Client goods sale reply that returns the new order key as Oid.
    /// </summary>
    public class ResultClientGoodsSale
    {
        public int Result { get; set; }
        public string Message { get; set; } = "";
        public string Oid { get; set; } = "";
    }

    /// <summary>
    /// Carries only ProcessList, with no Result or Message, and the list is created empty.
    /// </summary>
    public class ResultClientProcessControl
    {
        public List<ResultClientProcess> ProcessList { get; set; }

        public ResultClientProcessControl()
        {
            ProcessList = new List<ResultClientProcess>();
        }
    }

    /// <summary>
    /// Uid and Handle share names and types with ReceiveClientProcess; Type and Message give the
    /// outcome for that entry.
    /// </summary>
    public class ResultClientProcess
    {
        public string Uid { get; set; } = "";
        public ulong Handle { get; set; }
        public int Type { get; set; }
        public string Message { get; set; } = "";
    }

    /// <summary>
    /// Reply to ending use, with the deduction time as an int.
    /// </summary>
    public class ResultClientEndUsageRemainTime
    {
        public int Result { get; set; }
        public string Message { get; set; } = "";
        public int DeductionTime { get; set; }
    }

    /// <summary>
    /// Seat move reply: a type code and a reason string.
    /// </summary>
    public class ResultClientMoveRequest
    {
        public int Result { get; set; }
        public string Message { get; set; } = "";
        public int MoveSeatType { get; set; }
        public string Reason { get; set; } = "";
    }

    /// <summary>
    /// Password reset check; IsMemPasswordReset is an int flag.
    /// </summary>
    public class ResultClientIsPasswordReset
    {
        public int Result { get; set; }
        public string Message { get; set; } = "";
        public int IsMemPasswordReset { get; set; }
    }

    /// <summary>
    /// Marketing info has no Result or Message. Every field is an int, including the most played
    /// game and genre.
    /// </summary>
    public class ResultClientMarketingInfo
    {
        public int IsAuthenticate { get; set; }
        public int IsJallaFenIntegratedMember { get; set; }
        public int MemberType { get; set; }
        public int Age { get; set; }
        public int Sex { get; set; }
        public int MostPlayedGame { get; set; }
        public int MostPlayedGenre { get; set; }
    }

    /// <summary>
    /// RecentGameList is created empty, so a member with no recent games gets [].
    /// </summary>
    public class ResultClientRecentGames
    {
        public int Result { get; set; }
        public string Message { get; set; } = "";
        public List<ResultClientRecentGame> RecentGameList { get; set; }

        public ResultClientRecentGames()
        {
            RecentGameList = new List<ResultClientRecentGame>();
        }
    }

    // ProcessSql.SelectRecentGameList
    public class ResultClientRecentGame
    {
        /// <summary>
        /// PlaytimeShare is an int, filled by the query named above.
        /// </summary>
        public string RecentGameName { get; set; } = "";
        public int PlaytimeShare { get; set; }
    }

    /// <summary>
    /// Admin control reply with an ActionType code.
    /// </summary>
    public class ResultClientAdminControl
    {
        public int Result { get; set; }
        public string Message { get; set; } = "";
        public int ActionType { get; set; }
    }

    /// <summary>
    /// Reply giving the available screen lock time as an int.
    /// </summary>
    public class ResultClientAvailableScreenLockTime
    {
        public int Result { get; set; }
        public string Message { get; set; } = "";
        public int AvailableScreenLockTime { get; set; }
    }

    /// <summary>
    /// Reply giving the available prepaid amount and time as ints.
    /// </summary>
    public class ResultClientAvailableOrderTime
    {
        public int Result { get; set; }
        public string Message { get; set; } = "";
        public int AvailablePrepaidAmount { get; set; }
        public int AvailablePrepaidTime { get; set; }
    }

    #endregion

    #region 키오스크

    /// <summary>
    /// Kiosk replies name their status ResultCode/ResultMsg and repeat KioskNo.
    /// </summary>
    public class ResultKiosk
    {
        public int ResultCode { get; set; }
        public string ResultMsg { get; set; } = "";
        public int KioskNo { get; set; }
    }

    public class ResultKioskTid
    {
        public int ResultCode { get; set; }
        public string ResultMsg { get; set; } = "";
        public int KioskNo { get; set; }
        public string KioskTid { get; set; } = "";
    }

    /// <summary>
    /// Payment reply that adds the order key, an int CardNo and a string ExpireDate to the kiosk
    /// fields.
    /// </summary>
    public class ResultKioskPayment
    {
        public int ResultCode { get; set; }
        public string ResultMsg { get; set; } = "";
        public int KioskNo { get; set; }
        public string KioskTid { get; set; } = "";
        public string Oid { get; set; } = "";
        public int CardNo { get; set; }
        public string ExpireDate { get; set; } = "";
    }

    /// <summary>
    /// Cancel pre-check reply; IsUseCancelReason is an int flag.
    /// </summary>
    public class ResultKioskPaymentCancelCheck
    {
        public int ResultCode { get; set; }
        public string ResultMsg { get; set; } = "";
        public int KioskNo { get; set; }
        public string KioskTid { get; set; } = "";
        public int IsUseCancelReason { get; set; }
    }

    public class ResultKioskPaymentCancel
    {
        public int ResultCode { get; set; }
        public string ResultMsg { get; set; } = "";
        public int KioskNo { get; set; }
        public string KioskTid { get; set; } = "";
        public string Oid { get; set; } = "";
    }

    /// <summary>
    /// Member summary plus TicketList, which is created empty, so a kiosk with no tickets
    /// serializes [].
    /// </summary>
    public class ResultKioskTicketList
    {
        public int ResultCode { get; set; }
        public string ResultMsg { get; set; } = "";
        public int IsMember { get; set; }
        public int IsJallafen { get; set; }
        public int MemNo { get; set; }
        public string MemID { get; set; } = "";
        public string MemName { get; set; } = "";
        public int MemberGradeNo { get; set; }
        public int RemainTime { get; set; }
        public int RestTimeStatus { get; set; }
        public int SelfManageTimeStatus { get; set; }
        public string CraftBoxKey { get; set; } = "";
        public List<ResultKioskTicketInfo> TicketList { get; set; }

        public ResultKioskTicketList()
        {
            TicketList = new List<ResultKioskTicketInfo>();
        }
    }

    /// <summary>
    /// ServiceGoods and AvailableTime are created empty and filled from the JSON objects noted on
    /// their element types.
    /// </summary>
    public class ResultKioskTicketInfo
    {
        public int TicketNo { get; set; }
        public string TicketName { get; set; } = "";
        public int TicketTime { get; set; }
        public int TicketPrice { get; set; }
        public string PayMethod { get; set; } = "";
        public int CanBuyGoods { get; set; }
        public int IsAccum { get; set; }
        public int ExpirePeriod { get; set; }
        public List<ResultKioskTicketServiceGoods> ServiceGoods { get; set; }
        public List<ResultKioskTicketAvailableTime> AvailableTime { get; set; }

        public ResultKioskTicketInfo()
        {
            ServiceGoods = new List<ResultKioskTicketServiceGoods>();
            AvailableTime = new List<ResultKioskTicketAvailableTime>();
        }
    }

    // CommonSql.SelectKioskTicketList: JSON_OBJECT('GoodsNo', 'GoodsName', 'GoodsPrice')
    public class ResultKioskTicketServiceGoods
    {
        /// <summary>
        /// GoodsPrice is an int, like the ticket price.
        /// </summary>
        public int GoodsNo { get; set; }
        public string GoodsName { get; set; } = "";
        public int GoodsPrice { get; set; }
    }

    // CommonSql.SelectKioskTicketList: JSON_OBJECT('StartDay', 'EndDay', 'StartTime', 'EndTime')
    public class ResultKioskTicketAvailableTime
    {
        /// <summary>
        /// Days are ints and times are strings, matching the JSON_OBJECT keys above.
        /// </summary>
        public int StartDay { get; set; }
        public int EndDay { get; set; }
        public string StartTime { get; set; } = "";
        public string EndTime { get; set; } = "";
    }

    #endregion

    #region 잘라펜(피카)

    /// <summary>
    /// Every field is a string, including rescode, so a numeric code is sent as text.
    /// </summary>
    public class ResultJallaFen
    {
        public string rescode { get; set; } = "";
        public string resmsg { get; set; } = "";
        public string productkey { get; set; } = "";
    }

    /// <summary>
    /// Mixes wire fields (order_no, good_cd, good_nm) with local goods fields. ProductPrice and
    /// OriginPrice are strings while ProductOnePrice and ProductOriginPrice are ints, so matching
    /// values live in fields of different types.
    /// </summary>
    public class ResultJallaFenEventProduct
    {
        public string order_no { get; set; } = "";
        public string good_cd { get; set; } = "";
        public string good_nm { get; set; } = "";

        public int SellType { get; set; }
        public string ProductCode { get; set; } = "";
        public string ProductName { get; set; } = "";
        public int ProductCount { get; set; }
        public string ProductPrice { get; set; } = "";
        public int ProductOnePrice { get; set; }
        public int ProductOriginPrice { get; set; }
        public string OriginPrice { get; set; } = "";
        public string EventSeq { get; set; } = "";
        public string EventName { get; set; } = "";
        public bool IsEventProductAndHasFile { get; set; }

        public int JallaFenEventNo { get; set; }
        public int JallaFenGroup { get; set; }
        public int JallaFenCount { get; set; }
        public int GoodsNo { get; set; }
        public int GoodsType { get; set; }
        public string GoodsName { get; set; } = "";
        public int GoodsCount { get; set; }
        public int SetGoodsCount { get; set; }
        public int GoodsAmount { get; set; }
        public int GoodsMoney { get; set; }
        public int GoodsCash { get; set; }
        public int IsProductAvail { get; set; }
        public int ProductResultCode { get; set; }
        public string ProductResultMessage { get; set; } = "";
    }

    public class ResultJallaFenPaymentAlvafenOrderDetail
    {
        public string rescode { get; set; } = "";
        public string resmsg { get; set; } = "";
        public string productkey { get; set; } = "";
        public string order_no { get; set; } = "";
        public string pc_no { get; set; } = "";
        public string auth_no { get; set; } = "";
        public string auth_datetime { get; set; } = "";
        public string status { get; set; } = "";
        public string pay_type { get; set; } = "";
        public string amount { get; set; } = "";
        public string cancel_reason_yn { get; set; } = "";
        public string cancel_yn { get; set; } = "";
        /// <summary>
        /// menu is created empty in the constructor, so an order without goods serializes [].
        /// </summary>
        public List<ResultPaymentAlvafenOrderGoods> menu { get; set; }

        public ResultJallaFenPaymentAlvafenOrderDetail()
        {
            menu = new List<ResultPaymentAlvafenOrderGoods>();
        }
    }

    public class ResultPaymentAlvafenOrderGoods
    {
        public string good_cd { get; set; } = "";
        public string good_nm { get; set; } = "";
        public int good_cnt { get; set; }
        public int good_price { get; set; }

        /// <summary>
        /// The only constructor takes a GoodsOrderDetail, so every instance is built from an order
        /// detail row. Code, name, count and money are copied one to one, and a null goods throws
        /// NullReferenceException.
        /// </summary>
        public ResultPaymentAlvafenOrderGoods(Model.GoodsOrderDetail goods)
        {
            good_cd = goods.GoodsCode;
            good_nm = goods.GoodsName;
            good_cnt = goods.GoodsCount;
            good_price = goods.GoodsMoney;
        }
    }

    /// <summary>
    /// Tablet order reply with cook_option as a string next to the order key and manager name.
    /// </summary>
    public class ResultJallaFenPaymentAlvafenOrderTablet
    {
        public string rescode { get; set; } = "";
        public string resmsg { get; set; } = "";
        public string productkey { get; set; } = "";
        public string order_no { get; set; } = "";
        public string manager_name { get; set; } = "";
        public string cook_option { get; set; } = "";
    }

    #endregion
}
