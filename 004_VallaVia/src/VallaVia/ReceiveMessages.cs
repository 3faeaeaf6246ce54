/*
 * Request payload classes, each tagged with the message name it carries. String properties start
 * as "" and list or nested properties are created in the constructors. A fresh instance therefore
 * has empty values instead of null, and any field a deserializer leaves unset keeps those
 * defaults. Several messages embed PcInfoDetail and PaidGameUseInfo lists, the same inputs
 * PaidGameService.GetPaidGameDeductTime takes.
 */
using System.Collections.Generic;

namespace VallaVia
{
    /// <summary>
    /// Element type of PcNoList in ReceiveCounterPcControl; it carries only a PC number.
    /// </summary>
    public class ReceivePcNo
    {
        public int PcNo { get; set; }
    }

    /// <summary>
    /// Element type of WaitList in ReceiveCounterWaitMemberAdd; it carries only a member number.
    /// </summary>
    public class ReceiveMemNo
    {
        public int MemNo { get; set; }
    }

    // counter_waitmember_add
    public class ReceiveCounterWaitMemberAdd
    {
        public int CounterNo { get; set; }
        public string RegAdmin { get; set; } = "";
        /// <summary>
        /// Created empty in the constructor, so a message with no wait members gives an empty list
        /// rather than null.
        /// </summary>
        public List<ReceiveMemNo> WaitList { get; set; }

        public ReceiveCounterWaitMemberAdd()
        {
            WaitList = new List<ReceiveMemNo>();
        }
    }

    // counter_goods_reorder
    public class ReceiveCounterGoodsReOrder
    {
        public int CounterNo { get; set; }
        public string RegAdmin { get; set; } = "";
        public string Oid { get; set; } = "";
    }

    // counter_pc_control
    public class ReceiveCounterPcControl
    {
        public int CounterNo { get; set; }
        public string AdminName { get; set; } = "";
        public string CounterIP { get; set; } = "0.0.0.0";
        public int ControlType { get; set; }
        /// <summary>
        /// Created empty in the constructor; each entry names one target PC for the control
        /// request.
        /// </summary>
        public List<ReceivePcNo> PcNoList { get; set; }

        public ReceiveCounterPcControl()
        {
            PcNoList = new List<ReceivePcNo>();
        }
    }

    // counter_payment_cancel
    public class ReceiveCounterPaymentCancel
    {
        public int CounterNo { get; set; }
        public string AdminName { get; set; } = "";
        public string CounterIP { get; set; } = "0.0.0.0";
        public int ViewType { get; set; }
        public int CancelType { get; set; }
        public string OID { get; set; } = "";
        public int PaymentType { get; set; }
        public int Amount { get; set; }
        public string CancelReason { get; set; } = "";
    }

    // counter_pc_move_request
    public class ReceiveCounterPcMoveRequest
    {
        public int CounterNo { get; set; }
        public string AdminName { get; set; } = "";
        public string CounterIP { get; set; } = "0.0.0.0";
        public int PcNo { get; set; }
        public int Type { get; set; }

        /// <summary>
        /// These have the same types as the arguments of PaidGameService.GetPaidGameDeductTime and
        /// are pre-created, so a request that leaves them out still passes non-null values.
        /// </summary>
        public Model.PcInfoDetail PcUseInfo { get; set; }
        public List<Model.PaidGameUseInfo> PaidGameUseList { get; set; }

        public ReceiveCounterPcMoveRequest()
        {
            PcUseInfo = new Model.PcInfoDetail();
            PaidGameUseList = new List<Model.PaidGameUseInfo>();
        }
    }

    // counter_pc_move
    public class ReceiveCounterPcMove
    {
        public int CounterNo { get; set; }
        public string AdminName { get; set; } = "";
        public string CounterIP { get; set; } = "0.0.0.0";
        public int FromPcNo { get; set; }
        public int FromMemNo { get; set; }
        public int FromGradeNo { get; set; }
        public int ToPcNo { get; set; }
        public int ToMemNo { get; set; }
        public int ToGradeNo { get; set; }
    }

    // client_password_reset
    public class ReceiveClientMemberCheck
    {
        public int PcNo { get; set; }
        public string Id { get; set; } = "";
        public string Password { get; set; } = "";
    }

    // client_unlock_screen
    public class ReceiveClientUnlockScreen
    {
        public int PcNo { get; set; }
        public string Id { get; set; } = "";
        public string Password { get; set; } = "";

        public Model.PcInfoDetail PcUseInfo { get; set; }

        public ReceiveClientUnlockScreen()
        {
            PcUseInfo = new Model.PcInfoDetail();
        }
    }

    // client_process_control (ProcessList)
    public class ReceiveClientProcess
    {
        public int State { get; set; }
        public string Uid { get; set; } = "";
        /// <summary>
        /// Handle is unsigned 64-bit. ResultClientProcess has Uid and Handle with the same names
        /// and types.
        /// </summary>
        public ulong Handle { get; set; }
        public string Name { get; set; } = "";
        public string Path { get; set; } = "";
        public string WindowName { get; set; } = "";
        public string ClassName { get; set; } = "";
    }

    // jallafen_login
    public class ReceiveJallaFenLogin
    {
        public int PcNo { get; set; }
        public int LoginType { get; set; }
        public int UnionMemNo { get; set; }
        public string CTK { get; set; } = "";
    }

    // jallafen_reserve
    public class ReceiveJallaFenReserve
    {
        public int PcNo { get; set; }
        public int UnionMemNo { get; set; }
        public string UnionMemID { get; set; } = "";
        public string CTK { get; set; } = "";
    }

    // jallafen_pay_alvafen_pay, jallafen_pay_alvafen_renlaren_pay
    public class ReceiveJallaFenPaymentAlvafenPay
    {
        /// <summary>
        /// Property names mix lowercase, snake and Pascal case. They stand as the message's field
        /// names, so renaming one changes which incoming field binds to it.
        /// </summary>
        public string productkey { get; set; } = "";
        public int pc_no { get; set; }
        public int kioskNo { get; set; }
        public int jallafen_no { get; set; }
        public string useno { get; set; } = "";
        public string ProductPaymentType { get; set; } = "";
        public string CBarcode { get; set; } = "";
        public string PcbangSerial { get; set; } = "";
        public string UserMemo { get; set; } = "";
        public int Amount { get; set; }
        public int Cash { get; set; }
        public int Naverpay { get; set; }
        public int KtAmount { get; set; }
        public string PaymentId { get; set; } = "";
        public string MerchantOrderId { get; set; } = "";
        public int LocalMemNo { get; set; }
        public int LocalMemGradeNo { get; set; }

        /// <summary>
        /// Line items of the payment, created empty so a payment without items iterates nothing.
        /// </summary>
        public List<ReceiveJallaFenPaymentProductItem> ProductItems { get; set; }
        public Model.PcInfoDetail PcUseInfo { get; set; }
        /// <summary>
        /// Same shapes as the inputs to PaidGameService.GetPaidGameDeductTime, created non-null in
        /// the constructor.
        /// </summary>
        public List<Model.PaidGameUseInfo> PaidGameUseList { get; set; }

        public ReceiveJallaFenPaymentAlvafenPay()
        {
            ProductItems = new List<ReceiveJallaFenPaymentProductItem>();
            PcUseInfo = new Model.PcInfoDetail();
            PaidGameUseList = new List<Model.PaidGameUseInfo>();
        }
    }

    /// <summary>
    /// One product line inside ReceiveJallaFenPaymentAlvafenPay.ProductItems. Prices and counts are
    /// ints; IsEvent is an int flag while IsEventProductAndHasFile is a bool.
    /// </summary>
    public class ReceiveJallaFenPaymentProductItem
    {
        public int ProductIndex { get; set; }
        public string SellType { get; set; } = "";
        public string ProductCode { get; set; } = "";
        public string ParentCode { get; set; } = "";
        public string ProductName { get; set; } = "";
        public int ProductPrice { get; set; }
        public int ProductOnePrice { get; set; }
        public int OriginPrice { get; set; }
        public int ProductCount { get; set; }
        public int EventSeq { get; set; }
        public string EventName { get; set; } = "";
        public int IsEvent { get; set; }
        public bool IsEventProductAndHasFile { get; set; }
    }

    // picaorder_payment
    public class ReceiveJallaFenPaymentAlvafenOrder
    {
        /// <summary>
        /// Every field is a string, including pc_no and auth_amount, so numeric values must be
        /// parsed by whoever reads them. ReceiveJallaFenPaymentAlvafenPay, by contrast, carries
        /// pc_no as an int.
        /// </summary>
        public string productkey { get; set; } = "";
        public string order_no { get; set; } = "";
        public string pc_no { get; set; } = "";
        public string auth_code { get; set; } = "";
        public string msg { get; set; } = "";
        public string auth_no { get; set; } = "";
        public string auth_datetime { get; set; } = "";
        public string auth_amount { get; set; } = "";
        public string vat { get; set; } = "";
        public string installment { get; set; } = "";
        public string card_no { get; set; } = "";
        public string affilate_no { get; set; } = "";
        public string manager_name { get; set; } = "";
    }

    // picaorder_payment_detail
    public class ReceiveJallaFenPaymentAlvafenOrderDetail
    {
        /// <summary>
        /// Carries only the order key and the requesting manager's name and level, all as strings.
        /// </summary>
        public string productkey { get; set; } = "";
        public string order_no { get; set; } = "";
        public string manager_name { get; set; } = "";
        public string manager_level { get; set; } = "";
    }

    // picaorder_payment_cancel
    public class ReceiveJallaFenPaymentAlvafenOrderCancel
    {
        /// <summary>
        /// Repeats the payment message's approval fields as strings, adds reason and has no pc_no.
        /// </summary>
        public string productkey { get; set; } = "";
        public string order_no { get; set; } = "";
        public string auth_code { get; set; } = "";
        public string msg { get; set; } = "";
        public string auth_no { get; set; } = "";
        public string auth_datetime { get; set; } = "";
        public string auth_amount { get; set; } = "";
        public string vat { get; set; } = "";
        public string installment { get; set; } = "";
        public string card_no { get; set; } = "";
        public string affilate_no { get; set; } = "";
        public string reason { get; set; } = "";
        public string manager_name { get; set; } = "";
    }

    // picaorder_tablet_payment
    public class ReceiveJallaFenPaymentAlvafenOrderTablet
    {
        /// <summary>
        /// order_state is a string like the other fields here and is not parsed in this class.
        /// </summary>
        public string productkey { get; set; } = "";
        public string order_no { get; set; } = "";
        public string manager_name { get; set; } = "";
        public string order_state { get; set; } = "";
    }
}
