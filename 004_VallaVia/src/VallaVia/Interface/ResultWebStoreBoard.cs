/*
 * Define result classes that only hold values and have no behaviour. Amounts are mostly int, with
 * long used for the kiosk cash breakdown and for ResultWebStoreTotalSale. Many figures are packed
 * text: '!'-separated parts such as "0!0" or "-!0!0", and comma-separated "-,0" on
 * ResultWebStoreHandover. Most classes with a list pair it with a separate count property, and
 * nothing in these classes keeps the count equal to the list length, so whoever fills one must set
 * both.
 */
using System.Collections.Generic;

namespace VallaVia.Interface
{
    /// <summary>
    /// A new instance has ResCode 0 and ResMsg "성공", the Korean word for success. An error case
    /// therefore has to set both properties, because setting only the code leaves the success text
    /// in place.
    /// </summary>
    public class ResultWebStoreError
    {
        public int ResCode { get; set; }
        public string ResMsg { get; set; } = "성공";
    }

    /// <summary>
    /// Mixes int totals with '!'-separated string pairs. The string pairs start as "0!0", so a
    /// field left unset still splits into two parts. The int fields start at 0, and KioskInfo
    /// starts as null.
    /// </summary>
    public class ResultWebStoreHome
    {
        public string SelectDate { get; set; } = "";
        public string StandardTime { get; set; } = "";
        public int DateGubun { get; set; }
        public int TotalSaleMoney { get; set; }
        public int InsuMoney { get; set; }
        public int SaleMoney { get; set; }
        public int InsuNextMoney { get; set; }
        public int InsuLossMoney { get; set; }
        /// <summary>
        /// UseRate is a double that is set on its own. Nothing here works it out from UsePc and
        /// TotalPc, so the three have to be kept consistent by whoever sets them.
        /// </summary>
        public double UseRate { get; set; }
        public int UsePc { get; set; }
        public int TotalPc { get; set; }
        public string SearchDate { get; set; } = "";
        /// <summary>
        /// KioskCount is not tied to KioskInfo. KioskInfo starts as null, so a reader has to check
        /// for null before walking it, and the count has to be set to match the list.
        /// </summary>
        public int KioskCount { get; set; }
        public List<ResultWebStoreKioskInfo> KioskInfo { get; set; } = null;
        public string SalePcMoney { get; set; } = "0!0";
        public string SaleGoodsMoney { get; set; } = "0!0";
        public string SaleGiftMoney { get; set; } = "0!0";
        public string SaltEtc { get; set; } = "0!0";
        public string InsuAdmin { get; set; } = "";
        public string InsuIdx { get; set; } = "";
        public string InsuDatePeriod { get; set; } = "";
        /// <summary>
        /// CounterInsuMoney is an int while the counter payment fields below it are "0!0" strings,
        /// so the same class holds a plain total next to packed per-method figures.
        /// </summary>
        public int CounterInsuMoney { get; set; }
        public string CounterCash { get; set; } = "0!0";
        public string CounterCard { get; set; } = "0!0";
        public string CounterRemoteCard { get; set; } = "0!0";
        public string CounterAlvafenPay { get; set; } = "0!0";
        public string CounterRenlarenPay { get; set; } = "0!0";
        public string CounterKakaoPay { get; set; } = "0!0";
        public int CashInOut { get; set; }
        public int KioskTotalMoney { get; set; }
        public int CounterTotalMoney { get; set; }

        /// <summary>
        /// These deposit fields are plain ints that start at 0. An int holds at most 2,147,483,647,
        /// so a larger figure cannot be stored in them.
        /// </summary>
        public int CounterDepositPc { get; set; }
        public int CounterDepositGoods { get; set; }
        public int CounterDepositEtc { get; set; }
        public int CounterDepositGift { get; set; }
        public int CounterDepositCashInOut { get; set; }
        public int CounterDepositCredit { get; set; }
        public int DepositInSu { get; set; }
        public int DepositCounter { get; set; }
        public int DepositKiosk { get; set; }
    }

    /// <summary>
    /// Entry type for ResultWebStoreHome.KioskInfo. The KioskInfo text starts empty and the three
    /// money fields start at 0.
    /// </summary>
    public class ResultWebStoreKioskInfo
    {
        public string KioskInfo { get; set; } = "";
        public int KioskDepositMoney { get; set; }
        public int KioskPaperMoney { get; set; }
        public int KioskCoinMoney { get; set; }
    }


    /// <summary>
    /// Uses long for every amount, unlike the int fields of ResultWebStoreHome. Copying one of
    /// these into an int field needs an explicit cast and overflows above 2,147,483,647. Several
    /// groups end in a total field, such as InSafeTotal, BillChangeSafeTotal and CoinSafeTotal,
    /// which is assigned separately rather than computed from the denominations before it.
    /// </summary>
    public class ResultWebStoreHomeKiosk
    {
        public string KioskName { get; set; } = "";
        public string KioskRunTime { get; set; } = "";

        public long TotalRamainMoney { get; set; }
        public long InSafe50000 { get; set; }
        public long InSafe10000 { get; set; }
        public long InSafe5000 { get; set; }
        public long InSafe1000 { get; set; }
        public long InSafeTotal { get; set; }
        public long BillChangeSafe10000 { get; set; }
        public long BillChangeSafe5000 { get; set; }
        public long BillChangeSafe1000 { get; set; }
        public long BillChangeSafeTotal { get; set; }
        public long CoinSafe500 { get; set; }
        public long CoinSafe100 { get; set; }
        public long CoinSafeTotal { get; set; }
        public long Insu50000 { get; set; }
        public long Insu10000 { get; set; }
        public long Insu5000 { get; set; }
        public long Insu1000 { get; set; }
        public long Insert50000 { get; set; }
        public long Insert10000 { get; set; }
        public long Insert5000 { get; set; }
        public long Insert1000 { get; set; }
        /// <summary>
        /// TotlaSafe, like PaperTotalSafe and TotalCoin further down, is an independent property.
        /// No code here adds the per-denomination fields into it.
        /// </summary>
        public long TotlaSafe { get; set; }
        public long PaperInsu10000 { get; set; }
        public long PaperInsu5000 { get; set; }
        public long PaperInsu1000 { get; set; }
        public long PaperInsert10000 { get; set; }
        public long PaperInsert5000 { get; set; }
        public long PaperInsert1000 { get; set; }
        public long PaperChange10000 { get; set; }
        public long PaperChange5000 { get; set; }
        public long PaperChange1000 { get; set; }
        public long PaperTotalSafe { get; set; }
        public long CoinInsu500 { get; set; }
        public long CoinInsu100 { get; set; }
        public long CoinInsert500 { get; set; }
        public long CoinInsert100 { get; set; }
        public long CoinReturn500 { get; set; }
        public long CoinReturn100 { get; set; }
        public long TotalCoin { get; set; }
        /// <summary>
        /// SaleTotal holds whatever is assigned. It is not derived from SaleCash, SaleCard,
        /// SaleKakao and SaleRenlaren, so if one of those changes, SaleTotal has to be updated too.
        /// </summary>
        public long SaleCash { get; set; }
        public long SaleCard { get; set; }
        public long SaleKakao { get; set; }
        public long SaleRenlaren { get; set; }
        public long SaleTotal { get; set; }
        public long GiftTotal { get; set; }
    }

    /// <summary>
    /// ChangeWorkList starts as null. The PeriodIdx on this object and the PeriodIdx on each
    /// ResultWebStoreHomeHandoverInfo entry are separate ints, so matching the current period to a
    /// list entry is up to whoever fills them.
    /// </summary>
    public class ResultWebStoreHomeHandover
    {
        public int PeriodIdx { get; set; }
        public string ChangeAdminId { get; set; } = "";
        public string ChangeNextAdminId { get; set; } = "";
        public int ChangeWorkMinute { get; set; }
        public int CounterInsuAmount { get; set; }
        public int CounterSalesAmount { get; set; }
        public int CounterNextAmount { get; set; }
        public int CounterLossAmount { get; set; }
        public int SubCounterAmount { get; set; }
        public int SubCounterSafeAmount { get; set; }
        public int KioskSalesAmount { get; set; }
        public int KioskSafeAmount { get; set; }
        /// <summary>
        /// TotalSalesAmount is stored, not summed from CounterSalesAmount, SubCounterAmount and
        /// KioskSalesAmount, so it only agrees with them if it is set that way.
        /// </summary>
        public int TotalSalesAmount { get; set; }
        public List<ResultWebStoreHomeHandoverInfo> ChangeWorkList { get; set; } = null;
    }

    public class ResultWebStoreHomeHandoverInfo
    {
        public int PeriodIdx { get; set; }
        public string ChangePeriod { get; set; } = "";
    }

    /// <summary>
    /// Ten "0!0" packed strings split sales by kind and by payment method. TotalSalesAmount and
    /// AverageDaySales are ints set apart from them. SalesByDevice starts as null, and KioskCount
    /// is kept separately from it.
    /// </summary>
    public class ResultWebStoreSale
    {
        public string SalesAmountPc { get; set; } = "0!0";
        public string SalesAmountGoods { get; set; } = "0!0";
        public string SalesAmountGift { get; set; } = "0!0";
        public string SalesAmountEtc { get; set; } = "0!0";
        public string SalesAmountCash { get; set; } = "0!0";
        public string SalesAmountCard { get; set; } = "0!0";
        public string SalesAmountRemote { get; set; } = "0!0";
        public string SalesAmountPicapay { get; set; } = "0!0";
        public string SalesAmountNaverpay { get; set; } = "0!0";
        public string SalesAmountKakaopay { get; set; } = "0!0";
        public int TotalSalesAmount { get; set; }
        public int AverageDaySales { get; set; }
        public int KioskCount { get; set; }
        public List<ResultWebStoreSalesDevice> SalesByDevice { get; set; } = null;
    }

    /// <summary>
    /// The default "카운터!0!0" has three '!'-separated parts with a text label first, so an entry
    /// left unset still has the three-part shape.
    /// </summary>
    public class ResultWebStoreSalesDevice
    {
        public string SalesDeviceName { get; set; } = "카운터!0!0";
    }

    /// <summary>
    /// Has the same packed sale fields as ResultWebStoreSale plus a SearchDate string, but lacks
    /// the total and daily-average ints.
    /// </summary>
    public class ResultWebStoreSaleDay
    {
        public string SearchDate { get; set; } = "";
        public string SalesAmountPc { get; set; } = "0!0";
        public string SalesAmountGoods { get; set; } = "0!0";
        public string SalesAmountGift { get; set; } = "0!0";
        public string SalesAmountEtc { get; set; } = "0!0";
        public string SalesAmountCash { get; set; } = "0!0";
        public string SalesAmountCard { get; set; } = "0!0";
        public string SalesAmountRemote { get; set; } = "0!0";
        public string SalesAmountPicapay { get; set; } = "0!0";
        public string SalesAmountNaverpay { get; set; } = "0!0";
        public string SalesAmountKakaopay { get; set; } = "0!0";
        public int KioskCount { get; set; }
        public List<ResultWebStoreSalesDevice> SalesByDevice { get; set; } = null;
    }

    /// <summary>
    /// TotalRecordCount, RecordCount and PageNo are plain ints that nothing here checks against
    /// SaleDataList. That list starts as null, so a page with no rows still has to have the list
    /// assigned or checked for null.
    /// </summary>
    public class ResultWebStoreSaleDetail
    {
        public int TotalRecordCount { get; set; }
        public int RecordCount { get; set; }
        public int PageNo { get; set; } //현재 페이지 
        public string SalesAmountCash { get; set; } = "0!0";
        public string SalesAmountCard { get; set; } = "0!0";
        public string SalesAmountRemote { get; set; } = "0!0";
        public string SalesAmountPicapay { get; set; } = "0!0";
        public string SalesAmountNaverpay { get; set; } = "0!0";
        public string SalesAmountKakaopay { get; set; } = "0!0";
        public List<ResultWebStoreSaleData> SaleDataList { get; set; } = null;
    }

    /// <summary>
    /// SaleType, CateType and PayType are bare ints with no enum, so their allowed values are
    /// defined only by the code that sets them. RegDate is text, not a DateTime.
    /// </summary>
    public class ResultWebStoreSaleData
    {
        public int SaleType { get; set; }
        public int CateType { get; set; }
        public int PayType { get; set; }
        public int CalcMoney { get; set; }
        public string RegDate { get; set; } = "";
        public string Contents { get; set; } = "";
        public string AdminName { get; set; } = "";
    }

    /// <summary>
    /// Holds three numbered slots each for tickets, goods and games. The ticket and goods slots
    /// start as "-!0!0", which has three parts, and the game slots start as "-!0", which has two.
    /// Each begins with '-' as its first part.
    /// </summary>
    public class ResultWebStoreStat
    {
        public int StatsRevisit { get; set; }
        public int AverageVisitsCount { get; set; }
        public int AverageUseTime { get; set; }
        public int AverageUseMoney { get; set; }
        public string StatsSaleTicket1 { get; set; } = "-!0!0";
        public string StatsSaleTicket2 { get; set; } = "-!0!0";
        public string StatsSaleTicket3 { get; set; } = "-!0!0";
        public string StatsSaleGoods1 { get; set; } = "-!0!0";
        public string StatsSaleGoods2 { get; set; } = "-!0!0";
        public string StatsSaleGoods3 { get; set; } = "-!0!0";
        public string StatsUseGame1 { get; set; } = "-!0";
        public string StatsUseGame2 { get; set; } = "-!0";
        public string StatsUseGame3 { get; set; } = "-!0";
        /// <summary>
        /// StatsAgeLevelCount is separate from StatAgeLevelList, which starts as null. Each entry's
        /// StatAgeLevelInfo starts as the two-part "-!0".
        /// </summary>
        public int StatsAgeLevelCount { get; set; }
        public List<ResultWebStoreStatAgeLevel> StatAgeLevelList { get; set; } = null;
    }

    public class ResultWebStoreStatAgeLevel
    {
        public string StatAgeLevelInfo { get; set; } = "-!0";
    }

    /// <summary>
    /// TotalCount and StatTicketSaleList are set independently, and the list starts as null. Each
    /// entry uses the same three-part "-!0!0" form as StatsSaleTicket1 to 3.
    /// </summary>
    public class ResultWebStoreStatTicketSale
    {
        public int TotalCount { get; set; }
        public List<ResultWebStoreStatTicketSaleInfo> StatTicketSaleList { get; set; } = null;
    }

    public class ResultWebStoreStatTicketSaleInfo
    {
        public string TicketSaleInfo { get; set; } = "-!0!0";
    }

    /// <summary>
    /// Goods counterpart of ResultWebStoreStatTicketSale, with the same null-list start and the
    /// same three-part entry default.
    /// </summary>
    public class ResultWebStoreStatGoodsSale
    {
        public int TotalCount { get; set; }
        public List<ResultWebStoreStatGoodsSaleInfo> StatGoodsSaleList { get; set; } = null;
    }

    public class ResultWebStoreStatGoodsSaleInfo
    {
        public string StatGoodsSale { get; set; } = "-!0!0";
    }


    /// <summary>
    /// Game-use entries start as the two-part "-!0", matching StatsUseGame1 to 3 on
    /// ResultWebStoreStat rather than the three-part ticket and goods form.
    /// </summary>
    public class ResultWebStoreStatUseGame
    {
        public int TotalCount { get; set; }
        public List<ResultWebStoreStatUseGameInfo> StatUseGameList { get; set; } = null;
    }

    public class ResultWebStoreStatUseGameInfo
    {
        public string StatUseGame { get; set; } = "-!0";
    }

    /// <summary>
    /// TotalSaleMoney is a long here but an int on ResultWebStoreHome, so moving a value from this
    /// class into that one needs a cast and can overflow.
    /// </summary>
    public class ResultWebStoreTotalSale
    {
        public int DateGubun { get; set; }
        public string StandardTime { get; set; } = "00:00";
        public long TotalSaleMoney { get; set; }
    }

    /// <summary>
    /// ConditionSalesData starts as an empty string, not a packed "0!0" form, so an unset entry has
    /// no '!' parts at all.
    /// </summary>
    public class ResultWebStoreSaleCondition
    {
        public int TotalCount { get; set; }
        public List<ResultWebStoreSaleConditionInfo> ConditionSalesList { get; set; } = null;
    }

    public class ResultWebStoreSaleConditionInfo
    {
        public string ConditionSalesData { get; set; } = "";
    }

    /// <summary>
    /// DayRateList starts as an empty list, unlike the null lists elsewhere in this file, so
    /// entries can be added without assigning a list first. AverageRate is an int and holds whole
    /// numbers only.
    /// </summary>
    public class ResultWebStoreStatPcRate
    {
        public int TotalCount { get; set; }
        public int AverageRate { get; set; }
        public List<ResultWebStoreStatPcDayRate> DayRateList { get; set; } = new List<ResultWebStoreStatPcDayRate>();
    }

    public class ResultWebStoreStatPcDayRate
    {
        public string DayRateData { get; set; } = "";
    }

    /// <summary>
    /// Counts and averages are ints and ratios are doubles. ReturnRate is an int here but a double
    /// on ResultWebStoreMemberUseState, so the two do not carry the same precision.
    /// </summary>
    public class ResultWebStoreStatMember
    {
        public int TotalVisitCount { get; set; }
        public int MemberVisitCount { get; set; }
        public int NonMemberVisitCount { get; set; }
        public int NewMemberCount { get; set; }
        public int ReturnRate { get; set; }
        public int AverageVisitsCount { get; set; }
        public int AverageTime { get; set; }
        public int AverageTimeMember { get; set; }
        public int AverageTimeNonMember { get; set; }
        public int AverageMoney { get; set; }
        public int AverageMoneyMember { get; set; }
        public int AverageMoneyNonMember { get; set; }
        public int AverageGoodsMoney { get; set; }
        public int AverageGoodsMoneyMember { get; set; }
        public int AverageGoodsMoneyNonMember { get; set; }
        /// <summary>
        /// The gender and age-group ratios are separate doubles. Nothing here makes a group add up
        /// to any particular total.
        /// </summary>
        public double GenderUsageRatioMale { get; set; }
        public double GenderUsageRatioFemale { get; set; }
        public double GenderUsageRatioOther { get; set; }
        public double AgeGroupRatioMinor { get; set; }
        public double AgeGroupRatioAdult { get; set; }
        public double AgeGroupRatioOther { get; set; }
        public double AgeGroupRatioElementary { get; set; }
        public double AgeGroupRatioMiddle { get; set; }
        public double AgeGroupRatioHigh { get; set; }
        public int VisitCountStat_1to3 { get; set; }
        public int VisitCountStat_4to9 { get; set; }
        public int VisitCountStat_10to19 { get; set; }
        public int VisitCountStat_20to29 { get; set; }
        public int VisitCountStat_30 { get; set; }
    }

    /// <summary>
    /// StandardTime starts as "00:00" text and every other member starts at 0. Total is a stored
    /// int, not computed from the amount fields above it.
    /// </summary>
    public class ResultWebStoreDailySale
    {
        public string StandardTime { get; set; } = "00:00";
        public int DateGubun { get; set; }
        public int PrepayPcAmount { get; set; }
        public int PayLaterPcAmount { get; set; }
        public int PrepayGoodsAmount { get; set; }
        public int PayLaterGoodsAmount { get; set; }
        public int CreditRepayAmount { get; set; }
        public int PrepayAlvafenAmount { get; set; }
        public int PayLaterAlvafenAmount { get; set; }
        public int Credit { get; set; }
        public int DiscountTicket { get; set; }
        public int DiscountGoods { get; set; }
        public int CashInOut { get; set; }
        public int Refund { get; set; }
        public int Total { get; set; }
        public int StartCnt { get; set; }
        public int CalcCount { get; set; }
        public int PaidUseTime { get; set; }
        public int FreeUseTime { get; set; }
        public int PausedTime { get; set; }
        public int ServiceTime { get; set; }
        public int UseMileage { get; set; }
        public int UseCoupon { get; set; }
        public int PaidGameMoney { get; set; }
        public double AverageUseRate { get; set; }
        public int AverageDaySaleByMonth { get; set; }
        public int SaleDifference { get; set; }
    }

    /// <summary>
    /// TotalCount is separate from CashInOutDataList, which starts as null. Each entry carries an
    /// Index, an int Cate and a Content string.
    /// </summary>
    public class ResultWebStoreCashInOutItem
    {
        public int TotalCount { get; set; }
        public List<ResultWebStoreCashInOutItemInfo> CashInOutDataList { get; set; } = null;
    }

    public class ResultWebStoreCashInOutItemInfo
    {
        public int Index { get; set; }
        public int Cate { get; set; }
        public string Content { get; set; } = "";
    }

    /// <summary>
    /// The twelve WorkTime slots start as "-,0", separated by a comma rather than the '!' used
    /// elsewhere in this file, so a split on '!' does not divide them. There are exactly twelve
    /// slots, and more would need new properties.
    /// </summary>
    public class ResultWebStoreHandover
    {
        public int Index { get; set; }
        public string RegDate { get; set; } = "";
        public string NextAdminId { get; set; } = "";
        public string ChangeTime { get; set; } = "";
        public int InsuMoney { get; set; }
        public int NextMoney { get; set; }
        public int SalesMoney { get; set; }
        public int LossMoney { get; set; }
        public string InsuAdminId { get; set; } = "";
        public int SubCounterSalesMoney { get; set; }
        public int SubCounterSafeMoney { get; set; }
        public int KioskSalesMoney { get; set; }
        public int KioksDeposiMoney { get; set; }
        public int WorkingTime { get; set; }
        public string WorkTime1 { get; set; } = "-,0";
        public string WorkTime2 { get; set; } = "-,0";
        public string WorkTime3 { get; set; } = "-,0";
        public string WorkTime4 { get; set; } = "-,0";
        public string WorkTime5 { get; set; } = "-,0";
        public string WorkTime6 { get; set; } = "-,0";
        public string WorkTime7 { get; set; } = "-,0";
        public string WorkTime8 { get; set; } = "-,0";
        public string WorkTime9 { get; set; } = "-,0";
        public string WorkTime10 { get; set; } = "-,0";
        public string WorkTime11 { get; set; } = "-,0";
        public string WorkTime12 { get; set; } = "-,0";
    }


    /// <summary>
    /// ReturnRate is a double here, unlike the int ReturnRate on ResultWebStoreStatMember. All
    /// other members are ints starting at 0.
    /// </summary>
    public class ResultWebStoreMemberUseState
    {
        public int MemberCount { get; set; }
        public double ReturnRate { get; set; }
        public int AverageVisitCount { get; set; }
        public int AverageTime { get; set; }
        public int AverageMoney { get; set; }
        public int BirthMemCount { get; set; }
    }

    /// <summary>
    /// Every member is a string, averages and counts included, so the figures arrive as finished
    /// text. The defaults are "0", "0%", or "00:00" for the time fields.
    /// </summary>
    public class ResultWebStoreStatMemberAnalysis
    {
        public string VipUseMoneyAverage { get; set; } = "0";
        public string NormalUseMoneyAverage { get; set; } = "0";
        public string VipUseMoney1TimeAverage { get; set; } = "0";
        public string VipUseVisitCountAverage { get; set; } = "0";
        public string NormalUseVisitCountAverage { get; set; } = "0";
        public string VipUseTime1TimeAverage { get; set; } = "00:00";

        public string Top10AverageUseMoney { get; set; } = "0";
        public string Top10AverageUseMoneyRate { get; set; } = "0";
        public string Top30AverageUseMoney { get; set; } = "0";
        public string Top30AverageUseMoneyRate { get; set; } = "0";
        public string Top100AverageUseMoney { get; set; } = "0";
        public string Top100AverageUseMoneyRate { get; set; } = "0";
        public string NormalAverageUseMoney { get; set; } = "0";
        public string NormalAverageUseMoneyRate { get; set; } = "0";

        /// <summary>
        /// NoConnectCountMonth1 to NoConnectCountMonth7 are seven fixed slots, so covering another
        /// month means adding a property.
        /// </summary>
        public string NoConnectCount { get; set; } = "0";
        public string NoConnectRate { get; set; } = "0%";
        public string NoConnectCountMonth1 { get; set; } = "0";
        public string NoConnectCountMonth2 { get; set; } = "0";
        public string NoConnectCountMonth3 { get; set; } = "0";
        public string NoConnectCountMonth4 { get; set; } = "0";
        public string NoConnectCountMonth5 { get; set; } = "0";
        public string NoConnectCountMonth6 { get; set; } = "0";
        public string NoConnectCountMonth7 { get; set; } = "0";

        public string GoodsSales1ManAverage { get; set; } = "0";
        public string GoodsSalesZero { get; set; } = "0";
        public string GoodsSaleUnderAvarge { get; set; } = "0";
        public string GoodsSaleOverAvarge { get; set; } = "0";

        /// <summary>
        /// The defaults here hold a count and a one-decimal percent in parentheses, so these fields
        /// carry display text rather than numbers that can be added up.
        /// </summary>
        public string UseTimeOnesAvarge { get; set; } = "00:00";
        public string UseTime2HourUnder { get; set; } = "00명(0.0%)";
        public string UseTime5HourUnder { get; set; } = "00명(0.0%)";
        public string UseTime5HourOver { get; set; } = "00명(0.0%)";

        /// <summary>
        /// Each default puts a Korean label before the percent, so the property carries its label
        /// together with the value.
        /// </summary>
        public string AdultMemberRate { get; set; } = "성인 00%"; 
        public string MinorityMemberRate { get; set; } = "미성년 00%"; 
        public string ManMemberRate { get; set; } = "남자 00%";
        public string WomenMemberRate { get; set; } = "여자 00%";

        /// <summary>
        /// Male and female rates come in pairs suffixed 10, 20, 30, 40 and 50. Nothing exists past
        /// the 50 pair, so another bracket needs two new properties.
        /// </summary>
        public string ManMemberRate10 { get; set; } = "남자 00%";
        public string WomenMemberRate10 { get; set; } = "여자 00%";
        public string ManMemberRate20 { get; set; } = "남자 00%";
        public string WomenMemberRate20 { get; set; } = "여자 00%";
        public string ManMemberRate30 { get; set; } = "남자 00%";
        public string WomenMemberRate30 { get; set; } = "여자 00%";
        public string ManMemberRate40 { get; set; } = "남자 00%";
        public string WomenMemberRate40 { get; set; } = "여자 00%";
        public string ManMemberRate50 { get; set; } = "남자 00%";
        public string WomenMemberRate50 { get; set; } = "여자 00%"; 

    }

    /// <summary>
    /// The dates are strings that start empty, the counts and money fields are ints starting at 0,
    /// and PcUseRate is a double. TotalUnSolvedMoney, InSuTotalMoney and TotalMoney are stored
    /// values, not sums of the fields beside them.
    /// </summary>
    public class ResultWebStorePcUseState
    {
        public string CounterEndDate { get; set; } = "";
        public string CounterStartDate { get; set; } = "";
        public int TotalPcCount { get; set; }
        public int NoUsePcCount { get; set; }
        public int LastPayPcCount { get; set; }
        public int PrePayPcCount { get; set; }
        public int UnSolvedPcMoney { get; set; }
        public int UnSolvedGoodsMoney { get; set; }
        public int UnSolvedCashMoney { get; set; }
        public int TotalUnSolvedMoney { get; set; }
        public int InSuMoney { get; set; }
        public int InSuCalcPcNGoodsMoney { get; set; }
        public int InInSuOutMoney { get; set; }
        public int InSuTotalMoney { get; set; }
        public double PcUseRate { get; set; }
        public int TotalCash { get; set; }
        public int TotalCard { get; set; }
        public int TotalBusCard { get; set; }
        public int TotalPicpay { get; set; }
        public int TotalMoney { get; set; }
    }
}
