/*
 * Holds the request shapes that PC clients and kiosks send in, one class per request kind, with no
 * logic beyond default values. Every top-level client request carries a PcNo, and every top-level
 * kiosk request carries KioskNo and ShopNo. Order requests nest goods lines, which in turn nest
 * option lines, and client and kiosk orders use separate goods types with different field names.
 * Every string property starts as an empty string, and each constructor creates empty lists and an
 * empty PcInfoDetail, so a freshly built object has no null members to guard against.
 */
using System.Collections.Generic;

namespace VallaVia
{
    public class ReceiveClientIDCheck
    {
        public int PcNo { get; set; }
        public string Id { get; set; } = "";
    }
    /// <summary>
    /// Repeats the PcNo and Id of ReceiveClientIDCheck and adds Pw, but the two classes are not
    /// linked by inheritance, so a change to one does not carry over to the other.
    /// </summary>
    public class ReceiveClientNewPw
    {
        public int PcNo { get; set; }
        public string Id { get; set; } = "";
        public string Pw { get; set; } = "";
    }

    /// <summary>
    /// Bundles the login values (Id, Password, GuestNumber) together with the seat's usage state
    /// and its paid-game list in one request.
    /// </summary>
    public class ReceiveClientPauseEnd
    {
        public int PcNo { get; set; }
        public string Id { get; set; } = "";
        public string Password { get; set; } = "";
        public string GuestNumber { get; set; } = "";
        public Model.PcInfoDetail PcUseInfo { get; set; }
        public List<Model.PaidGameUseInfo> PaidGameUseList { get; set; }

        public ReceiveClientPauseEnd()
        {        
            PcUseInfo = new Model.PcInfoDetail();
            PaidGameUseList = new List<Model.PaidGameUseInfo>();
        }
    }

    /// <summary>
    /// Has the same two members as the first two members of ReceiveClientMoveRequest, which adds
    /// the move type and a reason; the classes are separate, so keep them in step by hand.
    /// </summary>
    public class ReceiveClientMoveRequestInfo
    {
        public int PcNo { get; set; }
        public Model.PcInfoDetail PcUseInfo { get; set; }

        public ReceiveClientMoveRequestInfo()
        {
            PcUseInfo = new Model.PcInfoDetail();
        }
    }

    public class ReceiveClientMoveRequest
    {
        public int PcNo { get; set; }
        public Model.PcInfoDetail PcUseInfo { get; set; }
        /// <summary>
        /// Starts at 1 rather than the int default of 0, so a request built without setting this
        /// field still carries 1.
        /// </summary>
        public int MoveSeatType { get; set; } = 1;
        public string Reason { get; set; } = "";

        public ReceiveClientMoveRequest()
        {
            PcUseInfo = new Model.PcInfoDetail();
        }
    }

    /// <summary>
    /// ScreenLockTime is a bare int; nothing in this class records its unit, so sender and reader
    /// must agree on it.
    /// </summary>
    public class ReceiveClientScreenLockTime
    {
        public int PcNo { get; set; }
        public int ScreenLockTime { get; set; }
        public Model.PcInfoDetail PcUseInfo { get; set; }

        public ReceiveClientScreenLockTime()
        {
            PcUseInfo = new Model.PcInfoDetail();
        }
    }

    /// <summary>
    /// Unlike most client requests here, this carries no PcInfoDetail, only the seat, an ActionType
    /// that starts at 0, and an admin password string.
    /// </summary>
    public class ReceiveClientAdminControl
    {
        public int PcNo { get; set; }
        public int ActionType { get; set; }
        public string AdminPassword { get; set; } = "";
    }

    public class ReceiveClientProcessControl
    {
        public int PcNo { get; set; }
        /// <summary>
        /// ReceiveClientProcess items are built elsewhere; the constructor only makes sure the list
        /// starts out empty.
        /// </summary>
        public List<ReceiveClientProcess> ProcessList { get; set; }
        public Model.PcInfoDetail PcUseInfo { get; set; }

        public ReceiveClientProcessControl()
        {
            PcUseInfo = new Model.PcInfoDetail();
            ProcessList = new List<ReceiveClientProcess>();
        }
    }

    //====================================티켓========================================================
    //재고수량조회
    public class ReceiveClientTicketGoodsStockCheck
    {
        /// <summary>
        /// Prices a single ticket by number and price, with no goods list and no constructor;
        /// MemberGrade defaults to 1 as in the other member-based requests.
        /// </summary>
        public int PcNo { get; set; }
        public int MemberGrade { get; set; } = 1;
        public int MemberNumber { get; set; }
        public int TicketNo { get; set; }
        public int TicketPrice { get; set; }
    }

    //====================================상품 및 티켓========================================================
    //재고수량조회
    public class ReceiveClientGoodsStockCheck
    {
        public int PcNo { get; set; }
        public int MemberGrade { get; set; } = 1;
        public int MemberNumber { get; set; }
        /// <summary>
        /// TotalOrderAmount is a separate field, and nothing in this class adds up GoodsList to
        /// check it, so the sender has to keep the two consistent.
        /// </summary>
        public int TotalOrderAmount { get; set; }
        public List<ReceiveClientPaymenGoodsList> GoodsList { get; set; }

        public ReceiveClientGoodsStockCheck()
        {
            GoodsList = new List<ReceiveClientPaymenGoodsList>();
        }
    }

    //====================================카드결제========================================================
    public class ReceiveClientKakaoPayPayment
    {
        /// <summary>
        /// Approval values (ApprovedAmount, ApprovedNumber, ApprovedDate) are strings here, while
        /// TicketPrice and the goods prices are ints, so any comparison between them needs a
        /// conversion.
        /// </summary>
        public int PcNo { get; set; }
        public int MemberGrade { get; set; } = 1;
        public int MemberNumber { get; set; }
        /// <summary>
        /// TransactionType and PaymentMethod both default to 1, like MemberGrade, so only the other
        /// int fields start at 0.
        /// </summary>
        public int TransactionType { get; set; } = 1;
        public string TransactionId { get; set; } = "";
        public int PaymentMethod { get; set; } = 1;
        public string ApprovedAmount { get; set; } = "";
        public string ApprovedNumber { get; set; } = "";
        public string ApprovedDate { get; set; } = "";
        public string QrData { get; set; } = "";
        public string Requirements { get; set; } = "";
        public int TicketNo { get; set; }
        public int TicketPrice { get; set; }

        /// <summary>
        /// Service goods are listed apart from GoodsList and carry only a goods number, with no
        /// price or count.
        /// </summary>
        public List<ReceiveClientPaymenServiceGoods> ServiceGoods { get; set; }
        public List<ReceiveClientPaymenGoodsList> GoodsList { get; set; }
        public Model.PcInfoDetail PcUseInfo { get; set; }
        public List<Model.PaidGameUseInfo> PaidGameUseList { get; set; }

        public ReceiveClientKakaoPayPayment()
        {
            ServiceGoods = new List<ReceiveClientPaymenServiceGoods>();
            GoodsList = new List<ReceiveClientPaymenGoodsList>();
            PcUseInfo = new Model.PcInfoDetail();
            PaidGameUseList = new List<Model.PaidGameUseInfo>();
        }
    }

    //====================================네이버결제========================================================
    public class ReceiveClientRenlarenPayPayment
    {
        /// <summary>
        /// Carries approval strings and a PcInfoDetail but, unlike the other two client payment
        /// types, no goods list and no paid-game list.
        /// </summary>
        public int PcNo { get; set; }
        public int MemberGrade { get; set; } = 1;
        public int MemberNumber { get; set; }
        public string MerchantOrderId { get; set; } = "";
        public string PaymentId { get; set; } = "";
        public string ApprovedAmount { get; set; } = "";
        public string ApprovedNumber { get; set; } = "";
        public string ApprovedDate { get; set; } = "";
        public string OTC { get; set; } = "";
        public Model.PcInfoDetail PcUseInfo { get; set; }

        public ReceiveClientRenlarenPayPayment()
        {
            PcUseInfo = new Model.PcInfoDetail();
        }
    }

    //====================================현장결제========================================================
    public class ReceiveClientOnSitePayment
    {
        public int PcNo { get; set; }
        public int MemberGrade { get; set; } = 1;
        public int MemberNumber { get; set; }
        public int PaymentMethod { get; set; } = 1;
        /// <summary>
        /// PaymentAmount and TenderedAmount are kept separately and no change is computed here;
        /// with 8000 due and 10000 tendered, the reader has to derive 2000 itself.
        /// </summary>
        public int PaymentAmount { get; set; }
        public int TenderedAmount { get; set; }
        public string Requirements { get; set; } = "";

        public List<ReceiveClientPaymenGoodsList> GoodsList { get; set; }
        public Model.PcInfoDetail PcUseInfo { get; set; }
        public List<Model.PaidGameUseInfo> PaidGameUseList { get; set; }

        public ReceiveClientOnSitePayment()
        {
            GoodsList = new List<ReceiveClientPaymenGoodsList>();
            PcUseInfo = new Model.PcInfoDetail();
            PaidGameUseList = new List<Model.PaidGameUseInfo>();
        }
    }

    public class ReceiveClientPaymenServiceGoods
    {
        /// <summary>
        /// Only the goods number is held; the kiosk counterpart ReceiveKioskPaymenServiceGoods also
        /// carries price and name.
        /// </summary>
        public int GoodsNo { get; set; }

    }

    //상품정보
    public class ReceiveClientPaymenGoodsList
    {
        public int GoodsNo { get; set; }
        public int GoodsPrice { get; set; }
        /// <summary>
        /// The client line names its quantity GoodsCount, while the kiosk line names it Count;
        /// GoodsEventCode appears only on the client side.
        /// </summary>
        public int GoodsCount { get; set; }
        public int GoodsEventCode { get; set; }

        /// <summary>
        /// Each goods line owns its option lines, each with its own price and count, so a line with
        /// two options holds three price-and-count pairs in all.
        /// </summary>
        public List<ReceiveClientPaymenGoodsOptionList> OptionGoodsList { get; set; }

        public ReceiveClientPaymenGoodsList()
        {            
            OptionGoodsList = new List<ReceiveClientPaymenGoodsOptionList>();
        }
    }

    public class ReceiveClientPaymenGoodsOptionList
    {
        //옵션상품정보
        public int GoodsNo { get; set; }
        public int GoodsPrice { get; set; }
        public int GoodsCount { get; set; }
    }

    //====================================카카오결제 취소건========================================================
    public class ReceiveClientKakaoPayPaymentLog
    {
        public int PcNo { get; set; }
        /// <summary>
        /// TransactionId shares its name with the field in ReceiveClientKakaoPayPayment; this log
        /// type adds TerminalNumber and a free-form Log string.
        /// </summary>
        public string TransactionId { get; set; } = "";
        public string TerminalNumber { get; set; } = "";
        public string Log { get; set; } = "";
    }

    //====================================네이버결제 취소건========================================================
    public class ReceiveClientRenlarenPayPaymentLog
    {
        public int PcNo { get; set; }
        /// <summary>
        /// MerchantOrderId and PaymentId share their names with the fields in
        /// ReceiveClientRenlarenPayPayment, and the Log string follows them.
        /// </summary>
        public string MerchantOrderId { get; set; } = "";
        public string PaymentId { get; set; } = "";
        public string Log { get; set; } = "";
    }

    //====================================키오스크 - 회원가입 - 존재 :::::::::::::::::::::::::
    public class ReceiveKioskMemberJoin
    {
        public int KioskNo { get; set; }
        public int ShopNo { get; set; }
        public string MemName { get; set; } = "";
        /// <summary>
        /// Spelled MemID here and in ReceiveKioskTicketList but MemId in the other kiosk classes,
        /// so any code that matches members by name must use the exact spelling.
        /// </summary>
        public string MemID { get; set; } = "";
        public string Pwd { get; set; } = "";
    }

    //====================================키오스크 - 회원아이디 중복체크 - 송수신완료 :::::::::::::::::::::::::
    public class ReceiveKioskIDCheck
    {
        public int KioskNo { get; set; }
        public int ShopNo { get; set; }
        public string MemId { get; set; } = "";
    }

    //====================================키오스크 - 결제 :::::::::::::::::::::::::
    public class ReceiveKioskPayment
    {
        /// <summary>
        /// The only kiosk request that combines kiosk identity with a seat (PcNo), seat usage
        /// state, and a paid-game list alongside the order itself.
        /// </summary>
        public int KioskNo { get; set; }
        public int ShopNo { get; set; }
        /// <summary>
        /// IsMember and IsJallafen are ints, not bools, and they start at 0.
        /// </summary>
        public int IsMember { get; set; }
        public int MemberNo { get; set; }
        public int PcNo { get; set; }
        public int TicketNo { get; set; }
        public int TicketPrice { get; set; }
        public int PayMethod { get; set; }
        public int IsJallafen { get; set; }
        public int TotalPrice { get; set; }
        /// <summary>
        /// Defaults to 1, unlike the other int members here, so a payment built without setting it
        /// carries 1.
        /// </summary>
        public int IsCheckRequest { get; set; } = 1;
        /// <summary>
        /// The KioskTid string also appears on the cancel, cancel-check, withdrawal, refund,
        /// unsent-data and kiosk pay requests, which lets a later request refer back to a payment
        /// by value.
        /// </summary>
        public string KioskTid { get; set; } = "";
        public string MemId { get; set; } = "";
        public string KakaoPayBarcode { get; set; } = "";
        public string CraftBoxKey { get; set; } = "";
        //상품
        public List<ReceiveKioskPaymenServiceGoods> ServiceGoods { get; set; }
        public List<ReceiveKioskPaymenGoodsList> GoodsList { get; set; }
        public Model.PcInfoDetail PcUseInfo { get; set; }
        public List<Model.PaidGameUseInfo> PaidGameUseList { get; set; }

        public ReceiveKioskPayment()
        {
            ServiceGoods = new List<ReceiveKioskPaymenServiceGoods>();
            GoodsList = new List<ReceiveKioskPaymenGoodsList>();
            PcUseInfo = new Model.PcInfoDetail();
            PaidGameUseList = new List<Model.PaidGameUseInfo>();
        }
    }

    //KIOSK 전용
    public class ReceiveKioskPaymenServiceGoods
    {
        /// <summary>
        /// Unlike the client service goods, kiosk service goods carry a price and a display name as
        /// well as the number.
        /// </summary>
        public int GoodsNo { get; set; }
        public int GoodsPrice { get; set; }
        public string GoodsName { get; set; } = "";

    }

    //상품정보
    public class ReceiveKioskPaymenGoodsList
    {
        public int GoodsNo { get; set; }
        public int GoodsPrice { get; set; }
        public int Count { get; set; }

        public string GoodsName { get; set; } = "";
        /// <summary>
        /// The option list is named OptionList here but OptionGoodsList on the client goods line,
        /// so the two shapes cannot be swapped for each other.
        /// </summary>
        public List<ReceiveKioskPaymenGoodsOptionList> OptionList { get; set; }

        public ReceiveKioskPaymenGoodsList()
        {            
            OptionList = new List<ReceiveKioskPaymenGoodsOptionList>();
        }
    }

    public class ReceiveKioskPaymenGoodsOptionList
    {
        //옵션상품정보
        public int GoodsNo { get; set; }
        /// <summary>
        /// Option entries repeat the price, Count and GoodsName layout of the parent kiosk goods
        /// line.
        /// </summary>
        public int GoodsPrice { get; set; }
        public int Count { get; set; }
        public string GoodsName { get; set; } = "";
    }

    //==============================키오스크 - 결제취소 - 송수신완료 ::::::::::::::::::::::::::::::
    public class ReceiveKioskPaymentCancel
    {
        public int KioskNo { get; set; }
        public int ShopNo { get; set; }
        /// <summary>
        /// Besides KioskTid, a cancel records who registered it (RegAdmin) and a reason string.
        /// </summary>
        public string RegAdmin { get; set; } = "";
        public string KioskTid { get; set; } = "";
        public string CancelReason { get; set; } = "";
    }

    //==============================키오스크 - 결제취소확인 - 송수신완료 ::::::::::::::::::::::::::::::
    public class ReceiveKioskPaymentCancelCheck
    {
        public int KioskNo { get; set; }
        public int ShopNo { get; set; }        
        /// <summary>
        /// Carries only the kiosk identity and KioskTid, with no reason or admin field.
        /// </summary>
        public string KioskTid { get; set; } = "";        
    }

    //====================================키오스크 - 금고출금요청 - 송수신완료 :::::::::::::::::::::::::
    public class ReceiveKioskCashWithdrawal
    {
        public int KioskNo { get; set; }
        public int ShopNo { get; set; }
        public int CounterNo { get; set; }
        public string AdminName { get; set; } = "";
        public string KioskTid { get; set; } = "";        
        /// <summary>
        /// All money fields are independent ints, and none of them is derived from another in this
        /// class, so a reader cannot count on any total being consistent.
        /// </summary>
        public int TotalBankMoney { get; set; }
        public int PcCharge { get; set; }
        public int GiftCardCharge { get; set; }
        public int RefundMoney { get; set; }        
        public int DepositSafe { get; set; }
        public int PaperSafe { get; set; }
        public int CoinSafe { get; set; }
        /// <summary>
        /// The _Coin variants sit next to PaperSafe and CoinSafe as separate fields;
        /// ReceiveKioskUnsentSafe repeats the same two names.
        /// </summary>
        public int PaperSafe_Coin { get; set; }
        public int CoinSafe_Coin { get; set; }
        public string RequestTime { get; set; } = "";
        public string SafeCheckFlag { get; set; } = "";
    }

    //====================================키오스크 - 거스름돈 알림 :::::::::::::::::::::::::
    public class ReceiveKioskChangeCashNotify
    {
        public int KioskNo { get; set; }
        public int ShopNo { get; set; }
        /// <summary>
        /// Bill and coin counters are plain ints that start at 0, so an unset counter cannot be
        /// told apart from a real count of zero.
        /// </summary>
        public int BillCount_A { get; set; }
        public int BillCount_B { get; set; }
        public int Coin100Cnt { get; set; }
        public int CoinInCnt { get; set; }
    }

    //====================================키오스크 - 시간권 리스트 - 송수신완료 :::::::::::::::::::::::::
    public class ReceiveKioskTicketList
    {
        public int KioskNo { get; set; }
        public int ShopNo { get; set; }
        public int IsMember { get; set; }
        public int IsJallafen { get; set; }
        public int MemNo { get; set; }
        public string MemID { get; set; } = "";
        /// <summary>
        /// Starts at -1 where every other int here starts at 0, so a request that never sets the
        /// method can be told apart from one that sends 0.
        /// </summary>
        public int PaymentMethod { get; set; } = -1;

    }

    //====================================키오스크 - 잔여금액확인 - 송수신완료 :::::::::::::::::::::::::
    public class ReceiveKioskRefundInfo
    {
        public int KioskNo { get; set; }
        public int ShopNo { get; set; }
        /// <summary>
        /// RefundType and RefundMoney start at 0, and KioskTid ties the refund to a transaction
        /// string.
        /// </summary>
        public int RefundMoney { get; set; }
        public int RefundType { get; set; }
        public string KioskTid { get; set; } = "";
    }

    //====================================키오스크 - 미송신Data전송 - 송수신완료 ::::::::::::::::::::::::
    public class ReceiveKioskUnsentData
    {
        public int KioskNo { get; set; }
        public int ShopNo { get; set; }
        public int CounterNo { get; set; }
        /// <summary>
        /// Order, Safe and Error are all created by the constructor, so each section is present
        /// even when only one of them carries data.
        /// </summary>
        public ReceiveKioskUnsentOrder Order { get; set; }
        public ReceiveKioskUnsentSafe Safe { get; set; }
        public ReceiveKioskUnsentError Error { get; set; }
        public string KioskTid { get; set; } = "";

        public ReceiveKioskUnsentData()
        {
            Order = new ReceiveKioskUnsentOrder();
            Safe = new ReceiveKioskUnsentSafe();
            Error = new ReceiveKioskUnsentError();
        }
    }
    public class ReceiveKioskUnsentOrder
    {
        /// <summary>
        /// Repeats the order fields of ReceiveKioskPayment without the kiosk identity,
        /// IsCheckRequest, KioskTid, PcUseInfo or PaidGameUseList; kiosk identity and KioskTid sit
        /// on the enclosing ReceiveKioskUnsentData.
        /// </summary>
        public int IsMember { get; set; }
        public int MemberNo { get; set; }
        public int PcNo { get; set; }
        public string MemId { get; set; } = "";
        public int TicketNo { get; set; }
        public int TicketPrice { get; set; }
        public int PayMethod { get; set; }
        public int IsJallafen { get; set; }
        public int TotalPrice { get; set; }
        public string CraftBoxKey { get; set; } = "";
        public string KakaoPayBarcode { get; set; } = "";
        //상품
        public List<ReceiveKioskPaymenServiceGoods> ServiceGoods { get; set; }
        public List<ReceiveKioskPaymenGoodsList> GoodsList { get; set; }

        public ReceiveKioskUnsentOrder()
        {
            ServiceGoods = new List<ReceiveKioskPaymenServiceGoods>();
            GoodsList = new List<ReceiveKioskPaymenGoodsList>();
        }
    }

    public class ReceiveKioskUnsentSafe
    {
        /// <summary>
        /// In-counts run from In100Cnt to In50000Cnt, while out-counts stop at Out10000Cnt; every
        /// counter is a separate int starting at 0.
        /// </summary>
        public int Cate { get; set; }
        public int DepositSafe { get; set; }
        public int BillSafe { get; set; }
        public int CoinSafe { get; set; }
        public int In100Cnt { get; set; }
        public int In500Cnt { get; set; }
        public int In1000Cnt { get; set; }
        public int In5000Cnt { get; set; }
        public int In10000Cnt { get; set; }
        public int In50000Cnt { get; set; }
        public int Out100Cnt { get; set; }
        public int Out500Cnt { get; set; }
        public int Out1000Cnt { get; set; }
        public int Out5000Cnt { get; set; }
        public int Out10000Cnt { get; set; }
        public string Memo { get; set; } = "";
        /// <summary>
        /// Seq is a plain int that is neither incremented nor checked in this class.
        /// </summary>
        public int Seq { get; set; }
        public int PaperSafe_Coin { get; set; }
        public int CoinSafe_Coin { get; set; }
    }

    public class ReceiveKioskUnsentError
    {
        /// <summary>
        /// ErrorCode and PayMethod are ints, while SaleTime is held as a string rather than a date
        /// type.
        /// </summary>
        public int ErrorCode { get; set; }
        public int PayMethod { get; set; }
        public string ErrorMsg { get; set; } = "";
        public string SaleTime { get; set; } = "";
    }

    public class ReceiveKioskPaymentRenlarenPay
    {
        public int KioskNo { get; set; }
        public int ShopNo { get; set; }
        public int MemberNo { get; set; }
        public string KioskTid { get; set; } = "";
        public int MemberGrade { get; set; } = 1;
        public int PcNo { get; set; }
        public string MerchantOrderId { get; set; } = "";
        public string PaymentId { get; set; } = "";
        public string OTC { get; set; } = "";
        /// <summary>
        /// Approval values are named AuthPrice, AuthNo and AuthDate here, and AuthPrice is an int,
        /// whereas the client counterpart uses string ApprovedAmount, ApprovedNumber and
        /// ApprovedDate.
        /// </summary>
        public int AuthPrice { get; set; }
        public string AuthNo { get; set; } = "";
        public string AuthDate { get; set; } = "";

        /// <summary>
        /// Like ReceiveKioskPayment, this carries seat usage state and a paid-game list, both
        /// created by the constructor.
        /// </summary>
        public Model.PcInfoDetail PcUseInfo { get; set; }
        public List<Model.PaidGameUseInfo> PaidGameUseList { get; set; }

        public ReceiveKioskPaymentRenlarenPay()
        {
            PcUseInfo = new Model.PcInfoDetail();
            PaidGameUseList = new List<Model.PaidGameUseInfo>();
        }
    }    
}
