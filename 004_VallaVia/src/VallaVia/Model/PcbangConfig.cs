/*
 * Holds the full set of shop-wide settings as plain int flags and strings, grouped into regions.
 * The regions cover seat-call options, screen modes, end and offline waits, login and deduction
 * options, sign-up certification and PC lock switches. They also cover alert blinking, payment and
 * goods options, key, URL and version strings, ending-ad options and display settings.
 * ClientConfig and PaymentConfig repeat subsets of these names, and the defaults written here
 * apply whenever a property is never assigned.
 */
namespace VallaVia.Model
{
    public class PcbangConfig
    {
        #region 좌석호출 관리
        /// <summary>
        /// The seat-call features from Inquiry through SendFile start enabled at 1, while the later
        /// options in this group start at 0.
        /// </summary>
        public int Inquiry { get; set; } = 1;
        public int UseTime { get; set; } = 1;
        public int Pause { get; set; } = 1;
        public int SeatChange { get; set; } = 1;
        public int TicketEndNotify { get; set; } = 1;
        public int SendFile { get; set; } = 1;
        /// <summary>
        /// A verbatim string, so the backslash is a literal path separator; the default is a fixed
        /// local folder.
        /// </summary>
        public string SendFilePath { get; set; } = @"C:\down";
        public int SendFileAutoRun { get; set; } = 0;
        public int ScreenLock { get; set; } = 0;
        public int GoodsOrderNotSeatChange { get; set; } = 0;
        public int SeatChangeReason { get; set; } = 0;
        /// <summary>
        /// LogOutDelayAutoEnd and LogOutDelayAutoEndTime sit side by side and both default to 0.
        /// </summary>
        public int LogOutDelayAutoEnd { get; set; } = 0;
        public int LogOutDelayAutoEndTime { get; set; } = 0;
        #endregion

        #region 요금표시 설정
        public int CalcScreenMode { get; set; } = 1; // 0-비대기, 1-보통대기
        public int MoveScreenMode { get; set; } = 1; // 0-비대기, 1-보통대기
        public int PauseScreenMode { get; set; } = 1; // 0-비대기, 1-보통대기
        #endregion

        #region 티켓이용완료 대기
        public int TicketEndWait { get; set; } = 0;
        public int TicketEndWaitCloseTime { get; set; } = 1; // 1=강제종료, 2=창닫기
        #endregion

        #region 오프라인 대기
        public int UsingOfflineEndWait { get; set; } = 0;
        /// <summary>
        /// Defaults to 3, while UsingOfflineEndWait above defaults to 0.
        /// </summary>
        public int UsingOfflineTime { get; set; } = 3;
        #endregion

        public int YouthLimitTimeShutdown { get; set; } = 0;

        #region 로그인시 입력항목 설정
        public int LoginTabOrder { get; set; } = 1; // 1-ID, 2-비밀번호
        public int IsQrLoginPreferred { get; set; } = 0;
        public int LoginCreditMember { get; set; } = 0;
        public int LoginMaxCredit { get; set; } = 0;
        public int AdminButton { get; set; } = 0;
        public int MinorLimitRegularOnlyLogin { get; set; } = 0;
        public int GuestLimitRegularOnlyLogin { get; set; } = 0;
        public int EditMemberInfo { get; set; } = 0;
        public int EditPwd { get; set; } = 0;
        public int EditHP { get; set; } = 0;
        public int EditAddr { get; set; } = 0;
        /// <summary>
        /// Apart from LoginTabOrder, RegParentsHP is the only field in this group that defaults to
        /// 1.
        /// </summary>
        public int RegParentsHP { get; set; } = 1;
        public int RegAddr { get; set; } = 0;

        /// <summary>
        /// IsDeductInfo and the four Deduct fields below all start at 0.
        /// </summary>
        public int IsDeductInfo { get; set; } = 0;
        public int DeductPaidGame { get; set; } = 0;
        public int DeductSeat { get; set; } = 0;
        public int DeductWeekday { get; set; } = 0;
        public int DeductGoods { get; set; } = 0;
        #endregion

        #region 회원가입 화면설정
        /// <summary>
        /// CertTypeSelect starts at 1, while IsCert, CertType and CertFindID start at 0.
        /// </summary>
        public int CertTypeSelect { get; set; } = 1;

        public int IsCert { get; set; } = 0;
        public int CertType { get; set; } = 0;
        public int CertFindID { get; set; } = 0;
        #endregion

        #region PC잠금설정(PC잠금란에서만 설정적용 가능)
        public string HideDrive { get; set; } = "";
        public string ControlPanelOption { get; set; } = "0000000000000000000000000000000000000";
        /// <summary>
        /// The Is...DIsabled switches are int flags that all default to 0.
        /// </summary>
        public int IsStartMenuRunDIsabled { get; set; } = 0;
        public int IsRegIstryDIsabled { get; set; } = 0;
        public int IsTaskManagerDIsabled { get; set; } = 0;
        public int IsMsConfigAndMsInfo32DIsabled { get; set; } = 0;
        public int IsComputerLockDIsabled { get; set; } = 0;
        public int IsComputerManagementDIsabled { get; set; } = 0;
        public int IsLogoffDIsabled { get; set; } = 0;
        public int IsChangeUserDIsabled { get; set; } = 0;
        public int IsChangePasswordDIsabled { get; set; } = 0;
        public int IsCommandDIsabled { get; set; } = 0;
        #endregion

        #region 장애/긴급알림
        public int NetWorkWrong { get; set; } = 0;
        /// <summary>
        /// Each Blink option is paired with a ...Time value that defaults to 10. The flags default
        /// to 1, except BlinkNewMemberIcon, which starts at 0.
        /// </summary>
        public int BlinkLogin { get; set; } = 1;
        public int BlinkLoginTime { get; set; } = 10;
        public int BlinkPrepay { get; set; } = 1;
        public int BlinkPrepayTime { get; set; } = 10;
        public int BlinkNewMemberIcon { get; set; } = 0;
        public int BlinkNewMemberIconTime { get; set; } = 10;
        public int BlinkTableChange { get; set; } = 1;
        public int BlinkTableChangeTime { get; set; } = 10;
        public int AlramMemberMemo { get; set; } = 0;
        public int AlramCreditMember { get; set; } = 1;
        public int GuestGameBlock { get; set; } = 0;
        #endregion

        #region 픽사플레이
        #region POS
        /// <summary>
        /// These six enable flags and the five code strings further down share names and defaults
        /// with PaymentConfig.
        /// </summary>
        public int IsJallaFenIntegrated { get; set; } = 0;
        public int IsAlvafenPayEnabled { get; set; } = 0;
        public int IsKakaoPayEnabled { get; set; } = 0;
        public int IsRenlarenPayEnabled { get; set; } = 0;
        public int IsPaycoEnabled { get; set; } = 0;
        public int IsAlvafenCashEnabled { get; set; } = 0;

        /// <summary>
        /// The goods options in this group all default to 0.
        /// </summary>
        public int IsGoodsWarehouseStock { get; set; } = 0;
        public int GoodsIncomeType { get; set; } = 0;
        public int GoodsLossType { get; set; } = 0;
        public int IsGoodsMinusStock { get; set; } = 0;

        public int IsLogEnabled { get; set; } = 0;
        #endregion

        #region 결제 API 관련
        public string KakaoPayStoreCode { get; set; } = "";
        public string KakaoPayBusinessNum { get; set; } = "";
        public string KakaoPaySerialNum { get; set; } = "";

        public string RenlarenPayStoreCode { get; set; } = "";
        public string RenlarenPayBusinessNum { get; set; } = "";
        #endregion

        #region 픽사주문태블릿
        /// <summary>
        /// Kept as a string with an empty default; no date type or format is enforced here.
        /// </summary>
        public string AlvafenOrderTabletTaskDate { get; set; } = "";
        #endregion
        #endregion
        #region 기타 설정
        #region 픽사데이터
        /// <summary>
        /// The key, URL and version values are all strings that start empty, so an unset value
        /// reads as "" rather than null.
        /// </summary>
        public string ClientKey { get; set; } = "";
        public string AlvafenBoxPlusUrl { get; set; } = "";

        public string ServerDnUrl { get; set; } = "";
        public string CounterDnUrl { get; set; } = "";
        public string ClientDnUrl { get; set; } = "";

        public string CounterVer { get; set; } = "";
        public string AlvafenDbVer { get; set; } = "";
        public string AlvafenGameVer { get; set; } = "";
        public string MetricVer { get; set; } = "";
        public string DisMetricVer { get; set; } = "";
        public string CutOffMetricVer { get; set; } = "";
        public string GoodsMetricVer { get; set; } = "";
        public string AlvafenBoxPlusVer { get; set; } = "";

        public string ClientVer { get; set; } = "";
        public string ServerVer { get; set; } = "";
        #endregion

        #region 종료화면
        /// <summary>
        /// IsEndingAdEnabled, EndingAdCount and IsMultiEndingAdEnabled default to 0, and
        /// DefaultAdUrl defaults to empty.
        /// </summary>
        public int IsEndingAdEnabled { get; set; } = 0;
        public int EndingAdCount { get; set; } = 0;
        public string DefaultAdUrl { get; set; } = "";

        public int IsMultiEndingAdEnabled { get; set; } = 0;
        #endregion

        public string ZipCode { get; set; } = ""; // 우편번호
        public string JallaFenPcbangNum { get; set; } = "";
        public string PN { get; set; } = "";
        public string OW { get; set; } = "";
        public string RE { get; set; } = "";
        public string PID { get; set; } = "";

        public int FC { get; set; } = 0;
        public string FcCode { get; set; } = "";

        /// <summary>
        /// Defaults to 0, not to the grade 3 that Member.MemGrade starts with.
        /// </summary>
        public int DefaultGrade { get; set; } = 0;

        public string FcGoodsRankInfoPatchDate { get; set; } = "";

        public int JallaFenAppReserve { get; set; } = 0;

        public int ReportCompareType { get; set; } = 0;

        public int ReportBaseDay { get; set; } = 0;

        /// <summary>
        /// A time-of-day string that defaults to "00:00"; ReportBaseDay and ReportCompareType above
        /// start at 0.
        /// </summary>
        public string ReportBaseTime { get; set; } = "00:00";
        #endregion

        #region 16기존동전종합매출
        /// <summary>
        /// DisplayType, PcCount and the five TableIcon values start at fixed non-zero numbers.
        /// PcCount 56 here differs from ClientConfig, whose PcCount starts at 0.
        /// </summary>
        public int DisplayType { get; set; } = 1;
        public int PcCount { get; set; } = 56;
        public int TableIcon1 { get; set; } = 13;
        public int TableIcon2 { get; set; } = 12;
        public int TableIcon3 { get; set; } = 19;
        public int TableIcon4 { get; set; } = 16;
        public int TableIcon5 { get; set; } = 18;
        #endregion
    }
}
