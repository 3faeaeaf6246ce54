/*
 * Declares plain data classes for messages from a counter, one per request kind named in the
 * comment above it. All of them carry a shop number, and most also carry a counter number, an
 * operator name and a counter IP. Their data members are auto-properties with no logic; the only
 * behaviour is the default values set when an instance is built. Several classes nest a
 * Model.PcInfoDetail and a list of Model.PaidGameUseInfo, and two embed lists of item classes
 * declared here. Constructors allocate those nested objects, so a new instance has non-null
 * strings and collections, except where a property has no initializer.
 */
using System;
using System.Collections.Generic;

namespace VallaVia
{
    /// <summary>
    /// Smallest message: it points at one PC within one shop through the ShopNo and PcNo pair and
    /// carries nothing else; both are 0 until set.
    /// </summary>
    public class ReceiveCounter
    {
        public int ShopNo { get; set; }
        public int PcNo { get; set; }
    }

    /// <summary>
    /// Has no counter number, operator name or counter IP; it pairs a PC's usage detail and
    /// paid-game list with the integer PcOfflineClose, which is 0 until set.
    /// </summary>
    public class ReceiveCounterPcData
    {
        public int ShopNo { get; set; }
        public int PcNo { get; set; }
        public int PcOfflineClose { get; set; }

        public Model.PcInfoDetail PcUseInfo { get; set; }
        public List<Model.PaidGameUseInfo> PaidGameUseList { get; set; }

        /// <summary>
        /// Allocates the nested detail and an empty list, so code reading a new instance can touch
        /// PcUseInfo members or iterate PaidGameUseList without a null check; the setters are
        /// public, so later code can still replace either, including with null.
        /// </summary>
        public ReceiveCounterPcData()
        {
            PcUseInfo = new Model.PcInfoDetail();
            PaidGameUseList = new List<Model.PaidGameUseInfo>();
        }
    }

    // counter_pc
    public class ReceiveCounterPc
    {
        public int ShopNo { get; set; }
        public int CounterNo { get; set; }
        public int PcNo { get; set; }
        public Model.PcInfoDetail PcUseInfo { get; set; }
        public string AdminName { get; set; } = "";
        public string CounterIP { get; set; } = "0.0.0.0";

        public ReceiveCounterPc()
        {
            PcUseInfo = new Model.PcInfoDetail();
        }
    }

    // counter_pc_start
    public class ReceiveCounterPcStart
    {
        public int ShopNo { get; set; }
        public int PcNo { get; set; }
        /// <summary>
        /// TicketKey starts as an empty string rather than null, so string methods called on an
        /// unset key do not throw.
        /// </summary>
        public string TicketKey { get; set; } = "";
        public int MemberYN { get; set; }
        public int MemNo { get; set; }
        public string RegAdmin { get; set; } = "";
    }

    // counter_pc_ticketsale
    public class ReceiveCounterTicketSale
    {
        public int ShopNo { get; set; }
        public int PcNo { get; set; }
        public int PCUseStatus { get; set; }
        public int MemberYN { get; set; }
        public int MemNo { get; set; }
        public string RegAdmin { get; set; } = "";
        public string Oid { get; set; } = "";
    }

    // counter_state_set
    public class ReceiveCounterStateSet
    {
        public int ShopNo { get; set; }
        public int CounterNo { get; set; }
        public int State { get; set; }
        public int PcNo { get; set; }
        public string AdminName { get; set; } = "";
        public string CounterIP { get; set; } = "0.0.0.0";
    }

    // counter_login
    public class ReceiveCounterLogin
    {
        /// <summary>
        /// Has the same six properties and defaults as ReceiveCounterStateSet, but the two are
        /// separate types, so values pass between them only by copying each property.
        /// </summary>
        public int ShopNo { get; set; }
        public int CounterNo { get; set; }
        public int State { get; set; }
        public int PcNo { get; set; }
        public string AdminName { get; set; } = "";
        public string CounterIP { get; set; } = "0.0.0.0";
    }

    // counter_free_login
    public class ReceiveCounterFreeLogin
    {
        public int ShopNo { get; set; }
        public int CounterNo { get; set; }
        public int FreeUseTime { get; set; }
        public int PcNo { get; set; }
        public string AdminName { get; set; } = "";
        public string CounterIP { get; set; } = "0.0.0.0";
    }

    // counter_pause
    public class ReceiveCounterPause
    {
        public int ShopNo { get; set; }
        public int CounterNo { get; set; }
        public int Type { get; set; }
        public int PcNo { get; set; }
        public Model.PcInfoDetail PcUseInfo { get; set; }
        public List<Model.PaidGameUseInfo> PaidGameUseList { get; set; }

        public string AdminName { get; set; } = "";
        public string CounterIP { get; set; } = "0.0.0.0";

        /// <summary>
        /// Same allocation as in ReceiveCounterPcData: PcUseInfo and PaidGameUseList start
        /// non-null, and the list starts empty.
        /// </summary>
        public ReceiveCounterPause()
        {
            PcUseInfo = new Model.PcInfoDetail();
            PaidGameUseList = new List<Model.PaidGameUseInfo>();
        }
    }

    // counter_waitingmember_del
    public class ReceiveCounterWaitMemberDel
    {
        public int ShopNo { get; set; }
        public int CounterNo { get; set; }
        public int MemberType { get; set; }
        public int MemberNo { get; set; }
        public string AdminName { get; set; } = "";
        public string CounterIP { get; set; } = "0.0.0.0";
    }

    public class ReceiveCounterWaitMemberStart
    {
        public int ShopNo { get; set; }
        public int CounterNo { get; set; }
        public int MemberNo { get; set; }
        public string MemberName { get; set; }
        public int PcNo { get; set; }
        public string AdminName { get; set; } = "";
        public int GradeNo { get; set; }
        public string CounterIP { get; set; } = "0.0.0.0";
    }

    // counter_calcmember_cancel
    public class ReceiveCounterCalcMemberCancel
    {
        public int ShopNo { get; set; }
        public int CounterNo { get; set; }
        public int GradeNo { get; set; }
        public int MemberNo { get; set; }
        /// <summary>
        /// Carries two PC numbers, EndPcNo and StartPcNo, instead of a single PcNo; both are 0
        /// until set.
        /// </summary>
        public int EndPcNo { get; set; }
        public int StartPcNo { get; set; }
        public string AdminName { get; set; } = "";
        public string CounterIP { get; set; } = "0.0.0.0";

        public string MemberName { get; set; } = "";
    }

    // counter_pc_info
    public class ReceiveCounterPcInfo
    {
        public int ShopNo { get; set; }
        public int CounterNo { get; set; }
        public int PcNo { get; set; }
        public int MemNo { get; set; }
        public int GradeNo { get; set; }
        public string AdminName { get; set; } = "";
        public string CounterIP { get; set; } = "0.0.0.0";
        /// <summary>
        /// The initializer runs for each instance when it is constructed, so CalcTime holds the
        /// local clock time at creation. It uses the pattern yyyy-MM-dd HH:mm:ss, with a 24-hour
        /// hour and the current culture's time separator for ':'. A sender's value replaces it only
        /// if assigned afterwards.
        /// </summary>
        public string CalcTime { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public string Memo { get; set; } = "";

        public Model.PcInfoDetail PcUseInfo { get; set; }
        public List<Model.PaidGameUseInfo> PaidGameUseList { get; set; }

        /// <summary>
        /// Runs after the property initializers above have already set CalcTime and the string
        /// defaults, then creates the nested detail and the empty paid-game list.
        /// </summary>
        public ReceiveCounterPcInfo()
        {
            PcUseInfo = new Model.PcInfoDetail();
            PaidGameUseList = new List<Model.PaidGameUseInfo>();
        }
    }

    // counter_pc_deducted_list
    public class ReceiveCounterDeductList
    {
        public int ShopNo { get; set; }
        public int CounterNo { get; set; }
        public int PcNo { get; set; }
        public int MemNo { get; set; }
        public int GradeNo { get; set; }
        public string AdminName { get; set; } = "";
        public string CounterIP { get; set; } = "0.0.0.0";
        /// <summary>
        /// Same construction-time default as CalcTime in ReceiveCounterPcInfo, so two instances
        /// built a second apart can hold different values.
        /// </summary>
        public string CalcTime { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        public Model.PcInfoDetail PcUseInfo { get; set; }
        public List<Model.PaidGameUseInfo> PaidGameUseList { get; set; }

        public ReceiveCounterDeductList()
        {
            PcUseInfo = new Model.PcInfoDetail();
            PaidGameUseList = new List<Model.PaidGameUseInfo>();
        }
    }

    // counter_pc_deducted_calcflag_update
    public class ReceiveCounterDeductCalcFlagUpdate
    {
        public int ShopNo { get; set; }
        public int CounterNo { get; set; }
        public int PcNo { get; set; }
        public int MemNo { get; set; }
        public int GradeNo { get; set; }
        /// <summary>
        /// Names the operator RegAdmin and has no CounterIP, unlike the neighbouring classes, which
        /// use AdminName and CounterIP.
        /// </summary>
        public string RegAdmin { get; set; } = "";
        public string CalcTime { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        /// <summary>
        /// Each element holds one entry with its Uid, type, PC and flag value. The constructor
        /// creates this list empty, so a message with no entries has Count 0 rather than null.
        /// </summary>
        public List<ReceiveCounterDeductUpdate> DeductList { get; set; }
        public Model.PcInfoDetail PcUseInfo { get; set; }
        public List<Model.PaidGameUseInfo> PaidGameUseList { get; set; }

        public ReceiveCounterDeductCalcFlagUpdate()
        {
            DeductList = new List<ReceiveCounterDeductUpdate>();
            PcUseInfo = new Model.PcInfoDetail();
            PaidGameUseList = new List<Model.PaidGameUseInfo>();
        }
    }

    /// <summary>
    /// One element of ReceiveCounterDeductCalcFlagUpdate.DeductList; it carries its own PcNo, so an
    /// element's PC number can differ from the enclosing message's PcNo.
    /// </summary>
    public class ReceiveCounterDeductUpdate
    {
        public string Uid { get; set; } = "";
        public int DeductType { get; set; }
        public int PcNo { get; set; }
        public int CalcFlag { get; set; }
        /// <summary>
        /// StartTime is held as text rather than DateTime, so nothing checks its format when it is
        /// set; it starts empty.
        /// </summary>
        public string StartTime { get; set; } = "";
    }

    // counter_pc_startdatetime_edit
    public class ReceiveCounterStartTimeEdit
    {
        public int ShopNo { get; set; }
        public int CounterNo { get; set; }
        public int PcNo { get; set; }
        public int MemNo { get; set; }
        public int GradeNo { get; set; }
        public int FixType { get; set; }
        public string AdminName { get; set; } = "";
        public string CounterIP { get; set; } = "0.0.0.0";
        /// <summary>
        /// As in ReceiveCounterDeductUpdate, the start time is a string that defaults to empty, and
        /// nothing in this class parses it.
        /// </summary>
        public string StartTime { get; set; } = "";

        public Model.PcInfoDetail PcUseInfo { get; set; }
        public List<Model.PaidGameUseInfo> PaidGameUseList { get; set; }

        public ReceiveCounterStartTimeEdit()
        {
            PcUseInfo = new Model.PcInfoDetail();
            PaidGameUseList = new List<Model.PaidGameUseInfo>();
        }
    }

    // counter_handover_admininfo
    public class ReceiveCounterHandoverAdminInfo
    {
        public int ShopNo { get; set; }
        public int CounterNo { get; set; }
        public string AdminName { get; set; } = "";
        public string CounterIP { get; set; } = "0.0.0.0";
    }


    // counter_handover_info
    public class ReceiveCounterHandoverInfo
    {
        public int ShopNo { get; set; }
        public int CounterNo { get; set; }
        public string AdminName { get; set; } = "";
        public string CounterIP { get; set; } = "0.0.0.0";
        public string FromAdminName { get; set; } = "";
        public string FromAdminPW { get; set; } = "";
        public string ToAdminName { get; set; } = "";
        public string ToAdminPW { get; set; } = "";
    }

    // counter_handover_info_search
    public class ReceiveCounterHandoverInfoSearch
    {
        public int ShopNo { get; set; }
        public int CounterNo { get; set; }
        public int HandoverNo { get; set; }
        public string AdminName { get; set; } = "";
        public string CounterIP { get; set; } = "0.0.0.0";
        public string FromAdminName { get; set; } = "";
        public string ToAdminName { get; set; } = "";
    }

    // counter_handover_save
    public class ReceiveCounterHandoverSave
    {
        public int ShopNo { get; set; }
        public int CounterNo { get; set; }
        /// <summary>
        /// These three amounts are long, while the sale amounts in ReceiveCounterGoodsSale are int,
        /// so these can exceed int.MaxValue (2,147,483,647).
        /// </summary>
        public long OutMoney { get; set; }
        public long NextMoney { get; set; }
        public long LossMoney { get; set; }
        public string AdminName { get; set; } = "";
        public string CounterIP { get; set; } = "0.0.0.0";
        public string FromAdmin { get; set; } = "";
        public string ToAdmin { get; set; } = "";
        /// <summary>
        /// StartDate and RegDate start empty here, instead of taking the current time as CalcTime
        /// does in other classes.
        /// </summary>
        public string StartDate { get; set; } = "";
        public string RegDate { get; set; } = "";
        public string Memo { get; set; } = "";
    }

    // counter_pc_use_info_list
    public class ReceiveCounterUseInfoList
    {
        public int ShopNo { get; set; }
        public int CounterNo { get; set; }
        public int PcNo { get; set; }
        public int MemNo { get; set; }
        public int GradeNo { get; set; }
        public string AdminName { get; set; } = "";
        public string CounterIP { get; set; } = "0.0.0.0";
        /// <summary>
        /// StartDate and EndDate both default to today's local date in yyyy-MM-dd form, so a new
        /// instance describes a one-day range until either is set.
        /// </summary>
        public string StartDate { get; set; } = DateTime.Now.ToString("yyyy-MM-dd");
        public string EndDate { get; set; } = DateTime.Now.ToString("yyyy-MM-dd");
        public int SearchType { get; set; }

        /// <summary>
        /// Only PcUseInfo is allocated in the constructor; this class has no paid-game list.
        /// </summary>
        public Model.PcInfoDetail PcUseInfo { get; set; }

        public ReceiveCounterUseInfoList()
        {
            PcUseInfo = new Model.PcInfoDetail();
        }
    }

    // counter_goods_sale_init
    public class ReceiveCounterGoodsSaleInit
    {
        public int ShopNo { get; set; }
        public int CounterNo { get; set; }
        public int PcNo { get; set; }

        public Model.PcInfoDetail PcUseInfo { get; set; }
        public List<Model.PaidGameUseInfo> PaidGameUseList { get; set; }

        public string AdminName { get; set; } = "";
        public string CounterIP { get; set; } = "0.0.0.0";

        public ReceiveCounterGoodsSaleInit()
        {
            PcUseInfo = new Model.PcInfoDetail();
            PaidGameUseList = new List<Model.PaidGameUseInfo>();
        }
    }

    // counter_goods_sale
    public class ReceiveCounterGoodsSale
    {
        public int ShopNo { get; set; }
        public int CounterNo { get; set; }
        public int PcNo { get; set; }
        public int MemNo { get; set; }
        public int GradeNo { get; set; }
        public int Type { get; set; }
        /// <summary>
        /// Each amount in this sale is an int, capped at int.MaxValue (2,147,483,647). The class
        /// does not relate the total, discount, discharge and payment fields to one another, so any
        /// consistency between them rests with whoever fills them in.
        /// </summary>
        public int TotOrderMoney { get; set; }
        public int DiscountMoney { get; set; }
        public int DischargeMoney { get; set; }
        public int PaymentType { get; set; }
        public int Cash { get; set; }
        public int CardMoney { get; set; }
        public int TicketPayMoney { get; set; }
        public int TicketPayTime { get; set; }
        public int TaxAmount { get; set; }
        public int Installment { get; set; }
        /// <summary>
        /// Holds one ReceiveGoodsOrderList per order line.
        /// </summary>
        public List<ReceiveGoodsOrderList> GoodsOrderList { get; set; }

        public string AdminName { get; set; } = "";
        public string CounterIP { get; set; } = "0.0.0.0";
        public string RegDate { get; set; } = "";
        public string ConfirmDate { get; set; } = "";
        public string ConfirmNum { get; set; } = "";
        public string CardCorp { get; set; } = "";
        public string CardNo { get; set; } = "";
        public string ApplStoreNo { get; set; } = "";
        public string PaymentTid { get; set; } = "";
        public string AlvafenPayBarcode { get; set; } = "";

        public Model.PcInfoDetail PcUseInfo { get; set; }
        public List<Model.PaidGameUseInfo> PaidGameUseList { get; set; }

        /// <summary>
        /// Creates all three reference members, so GoodsOrderList, PcUseInfo and PaidGameUseList
        /// are non-null on a new sale even before any goods line is added.
        /// </summary>
        public ReceiveCounterGoodsSale()
        {
            GoodsOrderList = new List<ReceiveGoodsOrderList>();
            PcUseInfo = new Model.PcInfoDetail();
            PaidGameUseList = new List<Model.PaidGameUseInfo>();
        }
    }

    // counter_goods_sale
    public class ReceiveGoodsOrderList
    {
        /// <summary>
        /// Despite the plural name, each instance describes a single order line with its own index,
        /// goods number, money, count and parent goods number; nothing here multiplies count by
        /// money.
        /// </summary>
        public int OrderIdx { get; set; }
        public int GoodsNo { get; set; }
        public int GoodsMoney { get; set; }
        public int GoodsCount { get; set; }
        public int ParentGoodsNo { get; set; }
        public string GoodsName { get; set; } = "";
    }

    // counter_goods_order_payment
    public class ReceiveCounterGoodsOrderPayment
    {
        /// <summary>
        /// Carries only payment and approval data for an order identified by the OID string, with
        /// no goods list, PC detail or order totals, unlike ReceiveCounterGoodsSale.
        /// </summary>
        public int ShopNo { get; set; }
        public int CounterNo { get; set; }
        public string AdminName { get; set; } = "";
        public string CounterIP { get; set; } = "0.0.0.0";
        public string OID { get; set; } = "";
        public int PaymentType { get; set; }
        public string ConfirmDate { get; set; } = "";
        public string ConfirmNum { get; set; } = "";
        public string CardCorp { get; set; } = "";
        public string CardNo { get; set; } = "";
        public int TaxAmount { get; set; }
        public int Installment { get; set; }
        public string ApplStoreNo { get; set; } = "";
    }
}
