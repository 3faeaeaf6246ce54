// 상수/구분값: 호출부가 쓰는 이름과 값
namespace VallaVia
{
    /// <summary>
    /// Success is the only member with value 0, so a result of 0 always means Success; the other
    /// members run 1 to 6 in steps of one.
    /// </summary>
    public enum PcUseProcResult
    {
        Success = 0,
        FAIL_InputNoCorrect = 1,
        FAIL_NotUsingPc = 2,
        FAIL_InProcessing = 3,
        NoPCPause = 4,
        FAIL_DbError = 5,
        FAIL_Exception = 6,
    }

    /// <summary>
    /// const values are copied into each referencing assembly when that assembly is built, so a
    /// change here reaches other assemblies only after they are rebuilt. Several names share a
    /// number: DEFAULT_VALUE, NO_STATUS and COUNT_ZERO are all 0, and COUNT_1, USE_TRUE, USEABLE
    /// and USED are all 1.
    /// </summary>
    public static class CommonValue
    {
        public const int DEFAULT_VALUE = 0;
        public const int NO_STATUS = 0;
        public const int COUNT_ZERO = 0;
        public const int COUNT_1 = 1;
        public const int USE_TRUE = 1;
        public const int USEABLE = 1;
        public const int USED = 1;
        public const int REMOTE_PAY = 9;
        public const int GOODS_SET = 2;
        public const int SALE_TARGET_GRADE_NO = 1;
        public const int POSITION_TYPE_PC = 0;
        public const int NOTI_TYPE_CLOSE_LOGOUT = 9;
    }

    /// <summary>
    /// FAIL and ALREADY_USING_1 are both 1, so they are one and the same enum value. A switch
    /// cannot list both as separate cases, and turning 1 into text may give either name.
    /// </summary>
    public enum ResultCodeEnum
    {
        SUCCESS = 0,
        FAIL = 1,
        ALREADY_USING_1 = 1,
        /// <summary>
        /// These members take their numbers from ErrorMessage, so they follow that enum if its
        /// values change; the digits at the end of each name are just part of the name.
        /// </summary>
        BLANK_CARD_17 = (int)ErrorMessage.ErrorNPLCounterCardMax,
        USE_OTHER_NOW_24 = (int)ErrorMessage.ErrorNPLUsedPC,
        MEMBER_NOT_FOUND_28 = (int)ErrorMessage.ErrorNPLInvalidMemberInfo,
        TICKET_NOT_FOUND_31 = (int)ErrorMessage.ErrorNPLNoTicket,
        TROUBLE_PC_32 = (int)ErrorMessage.ErrorNPLTroublePC,
        FAIL_72 = (int)ErrorMessage.ErrorNPLCounterCardCreate,
    }

    /// <summary>
    /// Mixes fixed codes with ErrorMessage values. SUCCESS and USE_ERR_FALSE are both 0, and FAIL,
    /// USE_TRUE, MEMBER, TICKET_TYPE_SEAT and SEAT_USE_STATE_IN_USE are all 1, so a comparison on
    /// the number cannot tell these names apart.
    /// </summary>
    public static class COD
    {
        public const int SUCCESS = 0;
        public const int FAIL = 1;
        public const int USE_ERR_FALSE = 0;
        public const int USE_TRUE = 1;
        public const int MEMBER = 1;
        public const int TICKET_TYPE_SEAT = 1;
        public const int SEAT_USE_STATE_IN_USE = 1;
        /// <summary>
        /// Holds the same ErrorMessage value as ResultCodeEnum.USE_OTHER_NOW_24 and
        /// ResCode.Comfirm_Use_of_Other_Guest, so a code produced under one of these names equals
        /// the others.
        /// </summary>
        public const int ALREADY_USE_SEAT = (int)ErrorMessage.ErrorNPLUsedPC;
        /// <summary>
        /// Same value as ResultCodeEnum.BLANK_CARD_17, and CANT_START_SEAT below equals
        /// ResultCodeEnum.TROUBLE_PC_32 and ResCode.Comfirm_PC_Is_Inspection.
        /// </summary>
        public const int FAIL_NO_GUEST = (int)ErrorMessage.ErrorNPLCounterCardMax;
        public const int CANT_START_SEAT = (int)ErrorMessage.ErrorNPLTroublePC;
        public const int CANT_START_SEAT_COUNT = (int)ErrorMessage.ErrorNPLInvalidCounterFreeLimit;
    }

    public enum NotiType
    {
        MSG = 1,
        COLOR = 2,
        BLINK = 3,
        PLAY = 4,
        PopupUI = 5,
        PopupReload = 6,
        EffectCounter = 7,
        EffectCounterPcMargin = 8,
    }

    /// <summary>
    /// 좌석 시작/대기손님 응답코드: ErrorMessage 의 같은 뜻의 값
    /// </summary>
    public static class ResCode
    {
        /// <summary>
        /// Every code here is an ErrorMessage member cast to int, so a ResCode value can be
        /// compared with an ErrorMessage value after casting that enum to int.
        /// </summary>
        public const int Success = (int)ErrorMessage.Success;
        public const int Fail = (int)ErrorMessage.ErrorNPLInternal;
        public const int Fail_FormatMissMatch = (int)ErrorMessage.ErrorNPLRecvData;
        public const int Already_Using_Member = (int)ErrorMessage.ErrorNPLClientUseMember;
        public const int Comfirm_Use_of_Other_Guest = (int)ErrorMessage.ErrorNPLUsedPC;
        public const int Comfirm_Use_of_Administator = (int)ErrorMessage.ErrorNPLAdminLoginPC;
        public const int Comfirm_Not_Found_member = (int)ErrorMessage.ErrorNPLInvalidWaitMember;
        public const int Comfirm_anonymousmember_Not_allow_time = (int)ErrorMessage.ErrorNPLInvalidNonMemberTime;
        public const int Fail_WrongInfoMember = (int)ErrorMessage.ErrorNPLInvalidMemberInfo;
        /// <summary>
        /// This name and the next one both map to ErrorNPLAdultOnlyTime, so a receiver cannot tell
        /// the two cases apart from the code alone.
        /// </summary>
        public const int Comfirm_minormember_not_allow_time = (int)ErrorMessage.ErrorNPLAdultOnlyTime;
        public const int Comfirm_not_verifiedmember_not_allow_time = (int)ErrorMessage.ErrorNPLAdultOnlyTime;
        /// <summary>
        /// This name and GUEST_NOT_DELETE_in_PREPAID both map to ErrorNPLKioskSignMember and are
        /// equal at run time.
        /// </summary>
        public const int Fail_SignUpTempMember_in_PrePaid = (int)ErrorMessage.ErrorNPLKioskSignMember;
        public const int GUEST_NOT_DELETE_in_PREPAID = (int)ErrorMessage.ErrorNPLKioskSignMember;
        public const int Comfirm_No_Rates = (int)ErrorMessage.ErrorNPLNoTicket;
        public const int Comfirm_PC_Is_Inspection = (int)ErrorMessage.ErrorNPLTroublePC;
        public const int Comfirm_PC_Is_Reserve = (int)ErrorMessage.ErrorNPLReservePC;
    }


    /// <summary>
    /// Guest and NONMEMBER are both 1, and BASIC and COMMON are both 2.
    /// HelperCommon.NullVal&lt;T&gt; builds these through Enum.ToObject, so a stored 1 gives the
    /// same value whichever name a caller compares with, while ToString may print either alias.
    /// </summary>
    public enum MemberGradeEnum
    {
        NOT_MEMBER_GRADE = 0,
        Guest = 1,
        NONMEMBER = 1,
        BASIC = 2,
        COMMON = 2,
    }

    public enum EventResultEnum
    {
        EVENT_SUCCESS = 0,
        CLIENT_MEMBERINFO_NOT = 1,
        CLIENT_MEMBERINFO_MISMATCH = 2,
        CLIENT_MEMBERINFO_INCORRECT = 3,
        CLIENT_MEMBER_CERTFAIL_NOCERT = 4,
        CLIENT_MEMBER_INFOMODIFY_NOTTRY = 5,
    }

    public enum NotifyType
    {
        POPUP = 1,
        COLOR = 2,
        EFFECT = 3,
        AUDIO = 4,
        EventType = 5,
    }

    public enum RequestResultCode
    {
        Success = 0,
        Error_Retry = 1,
        Invalid_Parameter_Values = 2,
        Empty_Value_If_Required = 3,
        Duplicate_Member_ID = 4,
        CertificationProfileNo = 5,
        Server_Comm_Already_Connected = 6,
    }

    /// <summary>
    /// NotUse 0 and Use 1 line up with HelperCommon.NullVal(object, int), which turns true into 1
    /// and false into 0. So a bool column converts straight into this enum through
    /// NullVal&lt;T&gt;, and the same holds for MemberTempEnum.
    /// </summary>
    public enum UseType
    {
        NotUse = 0,
        Use = 1,
    }

    public enum NOTIFY_POSITION
    {
        CURRENT = 0,
        CHOCE = 1,
    }

    public enum NOTIFY_TYPE
    {
        MESSAGE = 1,
        NOTIFY = 2,
        TABLECOLOR = 3,
        TABLEEFFECT = 4,
    }

    public static class NOTI
    {
        /// <summary>
        /// NOTI_TYPE_BLINK is 3 like NotiType.BLINK, and NOTI_TYPE_EFFECT is 7 like
        /// NotiType.EffectCounter. These are ints and those are enum members, so comparing them
        /// needs a cast.
        /// </summary>
        public const int NOTI_TYPE_BLINK = 3;
        public const int NOTI_TYPE_EFFECT = 7;
        public const int NOTI_BLINK_START_USE = 1;
        public const int NOTI_BLINK_ADMIN_LOGIN_START = 2;
        public const int NOTI_BLINK_ADMIN_LOGIN_END = 3;
        public const int NOTI_BLINK_FREE_START = 4;
        public const int NOTI_BLINK_CARD_SALE = 5;
    }

    /// <summary>
    /// Success through UserInformationMismatch are plain numbers 0 to 3, while the last two come
    /// from ErrorMessage. An int field holding these codes can therefore carry values from either
    /// source.
    /// </summary>
    public static class ResultMessageCode
    {
        public const int Success = 0;
        public const int DBError = 1;
        public const int UnkownError = 2;
        public const int UserInformationMismatch = 3;
        public const int CustomerNotFound = (int)ErrorMessage.ErrorNPLInvalidMemberInfo;
        public const int PaymentApprovalInvalid = (int)ErrorMessage.ErrorNPLRecvData;
    }

    public enum ClientNotifyTypeEnum
    {
        SHOW_CONFIRM = 1,
        SHOW_COLOR_TAMPLATE = 2,
        START_BLINK = 3,
        START_FRMUSING_TIME_AUTO_MODAL = 4,
        START_FRMCALCULATE_AUTO_MODAL = 5,
    }

    public enum ConstantResults
    {
        SUCCESS = 0,
        FAIL = 1,
        STATE_NOT_TABLE = 2,
        STATE_POS_MAKE_TROUBLE = 3,
    }

    public enum NotifyPositionTypeEnum
    {
        PC = 0,
        ALL = 1,
    }

    /// <summary>
    /// ALL is 0 and ETC jumps to 9, leaving 6 to 8 without a name; an int in that range cast to
    /// this enum keeps its number but ToString prints only the digits.
    /// </summary>
    public enum PayTypeEnum
    {
        ALL = 0,
        TICKET = 1,
        GOODS = 2,
        BARCODE = 3,
        PAYCO = 4,
        SAMSUNG = 5,
        ETC = 9,
    }

    /// <summary>
    /// PayType.TICKET and PayTypeEnum.TICKET are both 1 but are distinct types. Enums with no 0
    /// member, such as this one, still get 0 as their default value, which has no name, so
    /// Enum.IsDefined returns false for it.
    /// </summary>
    public enum PayType
    {
        TICKET = 1,
    }

    public enum PcReserveType
    {
        None = 0,
        Reserve = 1,
    }

    public enum DEDUCT_TYPE
    {
        TYPE_PC_DEDUCT = 0,
        TYPE_PAIDGAME = 1,
        TYPE_DAY_DEDUCT = 2,
    }

    public enum EnumSaleStatus
    {
        ConfirmSuccess = 1,
        CancelSuccess = 2,
    }

    /// <summary>
    /// SET and SetProduct are both 2 and therefore equal; either name works in comparisons, but
    /// they cannot both appear as separate switch cases.
    /// </summary>
    public enum GoodsTypeEnum
    {
        PKG = 1,
        SET = 2,
        SetProduct = 2,
    }

    /// <summary>
    /// NomalGrade and FreeGrade are both 2, so values read from storage cannot say which of the two
    /// names was meant.
    /// </summary>
    public enum MemberSrl
    {
        Anonymous = 1,
        NomalGrade = 2,
        FreeGrade = 2,
    }

    public enum DefAppInfo
    {
        LOAD_GTM_GAME = 1,
        LOAD_QUIZ_GAME = 2,
        LOAD_TYPING_GAME = 3,
    }

    public enum EnumMemberGender
    {
        Unknown = 0,
    }

    public enum GoodsSoldOutEnum
    {
        SOLDOUT = 1,
    }

    public enum KioskTicketListStatus
    {
        SUCCESS = 0,
        FAIL = 1,
        MEMBER_LIMIT = 2,
        GUEST_LIMIT = 3,
        WRONG_MEMIFO = 4,
    }

    public enum PlayType
    {
        WELCOME = 1,
        MEMBER_LOGIN = 2,
        NOMEMBER_LOGIN = 3,
        EXTEND = 4,
        UPGRADE = 5,
        CREATE_ORDER = 6,
    }

    public enum PositionType
    {
        PosyPc = 0,
        PosyCounter = 1,
    }

    public enum ResultValueType
    {
        Success = 0,
        ClientAdminError = 1,
        ClientAdminPasswordError = 2,
        ClientAdminUseState = 3,
        ClientAdminTroubleState = 4,
    }

    /// <summary>
    /// Login_NoTableChange shares ErrorNPLClientUseMember with ResCode.Already_Using_Member, so
    /// both carry the same number.
    /// </summary>
    public enum ToClientMessage
    {
        Login_NoPermission = 1,
        Login_NoTableChange = (int)ErrorMessage.ErrorNPLClientUseMember,
    }

    public enum UseCateType
    {
        None = 0,
        PCUsing = 1,
        Waiting = 2,
    }

    /// <summary>
    /// OK is 0 here just as in ErrorChk and KioskResultCode, but each is its own type, so a value
    /// from one enum needs a cast before it can be stored in another.
    /// </summary>
    public enum ERRORCODE
    {
        OK = 0,
        SERVER_ERROR = 1,
        PCNO_ERROR = 2,
        NOTFOUND_PC = 3,
    }

    public enum GoodsOrderTypeEnum
    {
        /// <summary>
        /// Member names here and in KioskSafeCate are Korean identifiers, which C# accepts; callers
        /// must spell them exactly as written.
        /// </summary>
        방송 = 3,
    }

    public enum LoginStateEnum
    {
        NeverLogined = 0,
        Login = 1,
    }

    public enum MemberCertTypeEnum
    {
        NO = 0,
        NORMAL = 1,
        CI = 2,
    }

    public enum ConstCommonNo
    {
        ZeroValue = 0,
    }

    public enum EnumGoodsOrderStatus
    {
        CookingComplete = 1,
    }

    public enum GoodsOrderStatusEnum
    {
        CONFIRM = 0,
        GET = 3,
    }

    public enum KioskSafeCate
    {
        입금 = 1,
        출금5천원 = 2,
        수정 = 3,
    }

    public enum MemberNoEnum
    {
        NOT_MEMBER = 0,
    }

    public enum PcReserve
    {
        CLOSE = 0,
    }

    public enum ReceivePassEnum
    {
        MemberHoldingPass = 0,
        MemberReceivePass = 1,
    }

    public enum TicketTypeEnum
    {
        SERVICE = 3,
        SERVICE_TIME = 4,
    }

    public enum MemberGradeType
    {
        UnmannedMember = 9,
    }

    public enum MemberTempEnum
    {
        No = 0,
        Yes = 1,
    }

    public enum NotiReloadType
    {
        CounterInfoGet = 1,
        CounterGuestInfoGet = 2,
        CounterTicketInfoGet = 3,
    }

    public enum OrderTypeEnum
    {
        GoodsOrder_Yet = 0,
    }

    public enum PaymentStatusEnum
    {
        Sale = 0,
        COMPLETE = 1,
    }

    public enum PcInfoDetailKey
    {
        PC_USE_INFO = 1,
    }

    public enum PcManageState
    {
        END = 1,
        RESTART = 2,
        STOP = 3,
    }

    public enum PcNotifyType
    {
        NOTIMSG = 1,
        NOTICOLOR = 2,
        NOTIEVENT = 3,
    }

    public enum ReportPayTypeEnum
    {
        CASH = 0,
    }

    public static class ReportPayType
    {
        public const int NONE = 0;
    }

    public enum ResetPasswordEnum
    {
        CURRENT = 0,
        RESET = 1,
    }

    /// <summary>
    /// These codes are strings, so they are matched by string equality: "1" never equals the int 1,
    /// and a value with spaces or leading zeros will not match.
    /// </summary>
    public static class SendPOSNotiMsg
    {
        public const string NEWLOGIN = "1";
        public const string NEWLOGINPC = "2";
        public const string MEMPOINTINFO = "3";
    }

    public enum SettingsAutoFormTypeEnum
    {
        FrmUsingTimeAuto = 1,
        FrmCalculateAutoModal = 2,
        FrmNoTimeSalesAuto = 3,
    }

    public enum TableColorEffectConditionTypeEnum
    {
        GRADE = 1,
        BIRTHDAY = 2,
        NEW_USER = 3,
    }

    public enum TableHighlightsType
    {
        Vip_Grade = 1,
        Birthday = 2,
        FirstTimeUsersBirthday = 3,
    }

    public enum UseEndFlag
    {
        OFFLINE = 1,
        MINOR = 2,
    }

    /// <summary>
    /// Also strings, so "2" here is text and is unrelated to EnumPosSaleCategory.Goods, which is
    /// the enum value 2.
    /// </summary>
    public static class CategoryTag
    {
        public const string SaleGoods = "2";
        public const string PrePaidSaleGoods = "7";
    }

    public enum ControlOption
    {
        CLIENT_ADMIN_LOGIN_START = 1,
        CLIENT_ADMIN_LOGIN_END = 2,
    }

    public enum EnumPosSaleCategory
    {
        Goods = 2,
    }

    public enum JallaFenAppReserveTypeEnum
    {
        STARTED = 2,
    }

    public enum KioskResultCode
    {
        OK = 0,
        REFUND_ERROR = 1,
    }

    public enum NotifyMessageType
    {
        SEAT_CONTROL = 1,
    }

    public enum NotifyMsgType
    {
        AddOrder = 1,
        ReachPoint = 2,
    }

    public enum NotifyPositionType
    {
        Both = 2,
    }

    public enum OrderJustiType
    {
        Date = 0,
    }

    public enum OrderQRSaleType
    {
        None = 0,
    }

    public enum OrderStatus
    {
        Complete = 1,
        ManualOrderComplete = 3,
    }

    public static class PROC
    {
        public const int FREE_SEAT = 8;
        public const int PC_AUTO_START = 1;
    }

    public enum PayStatusEnum
    {
        MoneyPay = 1,
    }

    public enum PaymentDeviceTag
    {
        Slot = 1,
    }

    /// <summary>
    /// Both members take their numbers from PaymentMethod; PAY_NAVERPAY follows
    /// PaymentMethod.RenlarenPay, so renumbering PaymentMethod changes these values too.
    /// </summary>
    public enum PaymentLogTypeEnum
    {
        PAY_KAKAOPAY = (int)PaymentMethod.KakaoPay,
        PAY_NAVERPAY = (int)PaymentMethod.RenlarenPay,
    }

    public enum PresentationType
    {
        ScreenLockStart = 1,
        ExtendUsage = 2,
    }

    public enum RemotePositionType
    {
        DESK = 1,
    }

    /// <summary>
    /// Five-digit codes kept as strings, so they are compared as text rather than numbers.
    /// </summary>
    public static class ReportLogCodeTag
    {
        public const string GOODS_SALE_COUNT = "10301";
        public const string PRODUCT_AND_SERVICE_TIME_PURCHASE = "10302";
    }

    public enum SaleStatus
    {
        Before = 0,
    }

    /// <summary>
    /// Six-digit values that still fit comfortably within int; they are not in a sequence, so code
    /// must use the names rather than arithmetic on them.
    /// </summary>
    public enum SalesCateTypeEnum
    {
        BaseFee = 100020,
        GoodsCalculate = 240010,
    }

    public static class SystemLogBranchTypeEnum
    {
        public const int COMMON_BRANCH = 0;
    }

    public static class TICKET_TYPE
    {
        public const int COUPON = 1;
    }

    public static class TICKET_USE_STATE_DEFINE
    {
        public const int USE_STATE_ON = 1;
    }

    public static class TICKET_USE_USAGE
    {
        public const int USE_USAGE_TIME = 1;
    }

    /// <summary>
    /// LOGIN and SEAT_CHANGE take their numbers from SoundNumber, so an audio type can be cast
    /// straight to a SoundNumber and back.
    /// </summary>
    public enum TableAudioType
    {
        LOGIN = (int)SoundNumber.LOGIN,
        SEAT_CHANGE = (int)SoundNumber.MOVE_PC,
    }

    /// <summary>
    /// TIME_USAGE and TimeMulti are both 1, so they are the same value.
    /// </summary>
    public enum TicketType
    {
        TIME_USAGE = 1,
        TimeMulti = 1,
    }

    public enum UseCalcType
    {
        UNLIMITED = 0,
        COMPLETION = 1,
    }

    public enum AeType
    {
        NON_PC_ADUT = 1,
    }

    /// <summary>
    /// ADULT mirrors AgeGroup.ADULT, so casting between this enum and AgeGroup keeps the meaning
    /// for that member.
    /// </summary>
    public enum AgeLevelType
    {
        ADULT = (int)AgeGroup.ADULT,
    }

    public enum AldelixOrderCateTag
    {
        ORDER = 1,
    }

    public enum CallType
    {
        ALL = 0,
    }

    public enum CategoryType
    {
        USAGE = 1,
    }

    public enum CounterMessageType
    {
        STATUS_CHANGE = 1,
    }

    public enum DemoteKind
    {
        None = 0,
    }

    public enum EnumGoodsLogRemark
    {
        EventGoodsReserve = 1,
    }

    public enum EnumGoodsOrderCookStatus
    {
        Cooking = 1,
    }

    public enum ErrorChk
    {
        OK = 0,
    }

    public enum GoodsOrderTypeTag
    {
        Basic = 0,
    }

    public enum GoodsTypeTag
    {
        SETGROUP = 2,
    }

    public enum GuestUseStateType
    {
        ING = 1,
    }

    public enum IncludeGoodsCulEnum
    {
        USE_ARE_YESnNO = 1,
    }

    public enum IsCertEnum
    {
        NCIS = 3,
    }

    public enum KioskContentsStatusEnum
    {
        SALE = 1,
    }

    public enum KioskReqCodeEnum
    {
        KIOSK_REQ_PC_SIGNUP = 1,
    }

    public enum LimitType
    {
        GuestLimitTime = 2,
    }

    public enum MemberGradeUpReasonType
    {
        USAGE_CANCEL = 1,
    }

    public static class NOTIFY_USECHANGE
    {
        public const string USECHANG_START = "1";
    }

    public enum NotifyPositionEnum
    {
        KIOSK = 3,
    }

    public enum NotifyTypeEnum
    {
        SUCCESS = 0,
    }

    public enum Notify
    {
        RESTTIME_LOGOUT = 1,
    }

    public enum OrderCateEnum
    {
        COUNTER = 2,
    }

    public enum PayCateEnum
    {
        CounterPay = 1,
    }

    public enum PaymentDetailStatusType
    {
        SUCCESS = 1,
    }

    public enum PaymentStatusType
    {
        SUCCESS = 1,
    }

    public enum PaymentVisitGroupTag
    {
        PayPro = 1,
    }

    public enum SmsFlagEnum
    {
        No = 0,
    }

    public enum SoundNotifyPositionTag
    {
        Usage = 1,
    }

    public enum SoundNotifyTag
    {
        GoodsOrderComplete = 1,
    }

    public enum SoundNotifyTypeTag
    {
        Receive = 4,
    }

    public enum TableNotiTypeEnum
    {
        TableRefillNoti = 1,
    }

    public enum TableNoticePosType
    {
        All = 1,
    }

    public enum TempMemberType
    {
        MemberRegist_PrePaid = 2,
    }

    public enum TicketCate
    {
        Ticket = 1,
    }

    public enum TicketUsageStatusEnum
    {
        NOUSE = 0,
    }

    public enum TicketUseMthdCulEnum
    {
        USE_HOLD = 0,
        USE_NOW = 1,
    }

    public enum TimeUsageType
    {
        PREPAY = 1,
    }

    public enum UsageAppAudioPlayType
    {
        NUMBER_TO_USAGE = 1,
    }

    public enum ViewPosition
    {
        PCROOM_COUNTER = 1,
    }
}
