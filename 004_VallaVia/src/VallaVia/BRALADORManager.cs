/*
 * Receives a numbered command with a shop number and a JSON payload. The payload is turned into a
 * typed request object and handed to a service class, and the service's ResultParameter is
 * returned as JSON. The constructor fills a table that maps each command number to a lambda, and
 * each lambda deserializes the payload and calls one private wrapper. Cmd checks the payload,
 * looks up the lambda, stamps a result code and message, and logs the exchange. Each wrapper
 * builds a new service object per call, so no request state is kept between calls. SetData,
 * GetData and GetScalarData run a query string through DbConnection and wrap the outcome in a
 * small JSON envelope.
 */
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using VallaVia.Interface;
using VallaVia.Service;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Runtime.InteropServices;

namespace VallaVia
{
    /// <summary>
    /// Exposed to COM under this fixed GUID. With ClassInterfaceType.None no class interface is
    /// generated, so COM callers reach the object only through the interfaces it implements, here
    /// INPLManager. Changing the GUID changes the identity that COM clients are registered against.
    /// </summary>
    [ComVisible(true), Guid("84807CC5-CF73-41FC-9BFD-F7F8AC3C0FBA"), ClassInterface(ClassInterfaceType.None)]
    public class BRALADORManager : INPLManager
    {
        /// <summary>
        /// Maps each command number to a handler that takes the shop number and the raw JSON text.
        /// Each handler deserializes the text into the request type its command expects and returns
        /// the service's ResultParameter. The table is filled once in the constructor, and
        /// afterwards only Cmd reads it.
        /// </summary>
        private readonly Dictionary<int, Func<int, string, ResultParameter>> _cmdToMethod;

        /// <summary>
        /// Builds the dispatch table. The collection initializer turns every entry into an Add
        /// call, so two command constants with the same numeric value make the constructor throw
        /// ArgumentException and no instance can be created. Entries for GET_PCBANG and the four
        /// main-screen reads ignore jsonData. Every other entry passes jsonData to
        /// JsonConvert.DeserializeObject, so malformed JSON surfaces as an exception inside Cmd's
        /// try block. Several commands share one request type: both calc-member start commands read
        /// ReceiveCounterCalcMemberCancel, and both cash-withdrawal commands read
        /// ReceiveKioskCashWithdrawal.
        /// </summary>
        public BRALADORManager()
        {
            //초기화
            _cmdToMethod = new Dictionary<int, Func<int, string, ResultParameter>>
            {
                { NPLCMD.BRALADOR_CMD_GET_PCBANG, (shopNo, jsonData) => GetPcbangConfig(shopNo) },
                { NPLCMD.BRALADOR_CMD_GET_PC_USE_INFO, (shopNo, jsonData) => GetPcUseInfo(shopNo, JsonConvert.DeserializeObject<ReceiveCounter>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_GET_PC_USE_INFO_REFRESH ,(shopNo, jsonData) => GetPcUseInfoRefresh(shopNo, JsonConvert.DeserializeObject<ReceiveCounterPcData>(jsonData))  },
                { NPLCMD.BRALADOR_CMD_PAID_GAME_END_ALL, (shopNo, jsonData) => SetPaidGameEndAll(shopNo, JsonConvert.DeserializeObject<ReceiveCounter>(jsonData))  },
                { NPLCMD.BRALADOR_CMD_GET_PC_USE_DISCHARGE_MONEY, (shopNo, jsonData) => GetPcUseInfoDischargeMoney(shopNo, JsonConvert.DeserializeObject<ReceiveCounterPcData>(jsonData))  },
                { NPLCMD.BRALADOR_CMD_SET_PC_USE_INFO_CTK, (shopNo, jsonData) => SetPcUseInfoCTK(shopNo, JsonConvert.DeserializeObject<ReceiveCounterPcData>(jsonData))  },

                { NPLCMD.BRALADOR_CMD_COUNTER_WAIT_MEMBER_ADD, (shopNo, jsonData) => CounterWaitMemberAdd(shopNo, JsonConvert.DeserializeObject<ReceiveCounterWaitMemberAdd>(jsonData))  },
                { NPLCMD.BRALADOR_CMD_COUNTER_PC_START, (shopNo, jsonData) => CounterPcStart(shopNo, JsonConvert.DeserializeObject<ReceiveCounterPcStart>(jsonData))   },
                { NPLCMD.BRALADOR_CMD_COUNTER_MEMBER_TICKET_SALE, (shopNo, jsonData) => CounterMemberTicketSale(shopNo, JsonConvert.DeserializeObject<ReceiveCounterTicketSale>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_COUNTER_DEDUCT_CALC_FLAG_UPDATE, (shopNo, jsonData) => CounterDeductCalcFlagUpdate(shopNo, JsonConvert.DeserializeObject<ReceiveCounterDeductCalcFlagUpdate>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_COUNTER_GOODS_REORDER, (shopNo, jsonData) => CounterGoodsReOrder(shopNo, JsonConvert.DeserializeObject<ReceiveCounterGoodsReOrder>(jsonData)) },

                { NPLCMD.BRALADOR_CMD_COUNTER_MAIN_INFO_DATA, (shopNo, jsonData) => CounterMainInfoData(shopNo) },
                { NPLCMD.BRALADOR_CMD_COUNTER_MONEY, (shopNo, jsonData) => CounterMoney(shopNo) },
                { NPLCMD.BRALADOR_CMD_COUNTER_WAIT_MEMBER, (shopNo, jsonData) => CounterWaitMember(shopNo) },
                { NPLCMD.BRALADOR_CMD_COUNTER_CALC_MEMBER, (shopNo, jsonData) => CounterCalcMember(shopNo) },
                { NPLCMD.BRALADOR_CMD_COUNTER_PC_INFO_DETAIL, (shopNo, jsonData) => CounterPcInfoDetail(shopNo, JsonConvert.DeserializeObject<ReceiveCounterPc>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_COUNTER_PC_STATE_SET, (shopNo, jsonData) => CounterPcStateSet(shopNo, JsonConvert.DeserializeObject<ReceiveCounterStateSet>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_COUNTER_ADMIN_LOGIN, (shopNo, jsonData) => CounterAdminLogin(shopNo, JsonConvert.DeserializeObject<ReceiveCounterLogin>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_COUNTER_PAUSE, (shopNo, jsonData) => CounterPause(shopNo, JsonConvert.DeserializeObject<ReceiveCounterPause>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_COUNTER_WAIT_MEMBER_DEL, (shopNo, jsonData) => CounterWaitMemberDel(shopNo, JsonConvert.DeserializeObject<ReceiveCounterWaitMemberDel>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_COUNTER_WAIT_MEMBER_START, (shopNo, jsonData) => CounterWaitMemberStart(shopNo, JsonConvert.DeserializeObject<ReceiveCounterWaitMemberStart>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_COUNTER_CALC_MEMBER_START, (shopNo, jsonData) => CounterCalcMemberStart(shopNo, JsonConvert.DeserializeObject<ReceiveCounterCalcMemberCancel>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_COUNTER_CALC_MEMBER_DEL, (shopNo, jsonData) => CounterCalcMemberDel(shopNo, JsonConvert.DeserializeObject<ReceiveCounterWaitMemberDel>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_COUNTER_CALC_MEMBER_START_CHECK, (shopNo, jsonData) => CounterCalcMemberStartCheck(shopNo, JsonConvert.DeserializeObject<ReceiveCounterCalcMemberCancel>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_COUNTER_CALC_INFO, (shopNo, jsonData) => CounterCalcInfo(shopNo, JsonConvert.DeserializeObject<ReceiveCounterPcInfo>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_COUNTER_CALC_END, (shopNo, jsonData) => CounterCalcEnd(shopNo, JsonConvert.DeserializeObject<ReceiveCounterPcInfo>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_COUNTER_DEDUCT_LIST, (shopNo, jsonData) => CounterDeductList(shopNo, JsonConvert.DeserializeObject<ReceiveCounterDeductList>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_COUNTER_START_TIME_INFO, (shopNo, jsonData) => CounterStartTimeInfo(shopNo, JsonConvert.DeserializeObject<ReceiveCounterPc>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_COUNTER_START_TIME_EDIT, (shopNo, jsonData) => CounterStartTimeEdit(shopNo, JsonConvert.DeserializeObject<ReceiveCounterStartTimeEdit>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_COUNTER_FREE_LOGIN, (shopNo, jsonData) => CounterFreeLogin(shopNo, JsonConvert.DeserializeObject<ReceiveCounterFreeLogin>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_COUNTER_PC_CONTROL ,(shopNo, jsonData) => CounterPcControl(shopNo, JsonConvert.DeserializeObject<ReceiveCounterPcControl>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_COUNTER_HANDOVER_ADMIN_INFO , (shopNo, jsonData) => CounterHandoverAdminInfo(shopNo, JsonConvert.DeserializeObject<ReceiveCounterHandoverAdminInfo>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_COUNTER_HANDOVER_INFO , (shopNo, jsonData) => CounterHandoverInfo(shopNo, JsonConvert.DeserializeObject<ReceiveCounterHandoverInfo>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_COUNTER_HANDOVER_INFO_SEARCH , (shopNo, jsonData) => CounterHandoverInfoSearch(shopNo, JsonConvert.DeserializeObject<ReceiveCounterHandoverInfoSearch>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_COUNTER_HANDOVER_SAVE , (shopNo, jsonData) => CounterHandoverSave(shopNo, JsonConvert.DeserializeObject<ReceiveCounterHandoverSave>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_COUNTER_USE_INFO_LIST , (shopNo, jsonData) => CounterUseInfoList(shopNo, JsonConvert.DeserializeObject<ReceiveCounterUseInfoList>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_COUNTER_GOODS_SALE_INIT , (shopNo, jsonData) => CounterGoodsSaleInit(shopNo, JsonConvert.DeserializeObject<ReceiveCounterGoodsSaleInit>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_COUNTER_GOODS_SALE , (shopNo, jsonData) => CounterGoodsSale(shopNo, JsonConvert.DeserializeObject<ReceiveCounterGoodsSale>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_COUNTER_PAYMENT_CANCEL , (shopNo, jsonData) => CounterPaymentCancel(shopNo, JsonConvert.DeserializeObject<ReceiveCounterPaymentCancel>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_COUNTER_PC_MOVE_REQUEST ,(shopNo, jsonData) => CounterPcMoveRequest(shopNo, JsonConvert.DeserializeObject<ReceiveCounterPcMoveRequest>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_COUNTER_GOODS_ORDER_PAYMENT , (shopNo, jsonData) => CounterGoodsOrderPayment(shopNo, JsonConvert.DeserializeObject<ReceiveCounterGoodsOrderPayment>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_COUNTER_PC_MOVE ,(shopNo, jsonData) => CounterPcMove(shopNo, JsonConvert.DeserializeObject<ReceiveCounterPcMove>(jsonData)) },

                { NPLCMD.BRALADOR_CMD_CLIENT_LOGIN ,(shopNo, jsonData) => ClientLogin(shopNo, JsonConvert.DeserializeObject<ReceiveClientLogin>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_SIGNUP ,(shopNo, jsonData) => ClientSignUp(shopNo, JsonConvert.DeserializeObject<ReceiveClientSignUp>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_IDCHECK ,(shopNo, jsonData) => ClientIDCheck(shopNo, JsonConvert.DeserializeObject<ReceiveClientIDCheck>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_GET_MEMBER_INFO ,(shopNo, jsonData) => ClientMemberInfo(shopNo, JsonConvert.DeserializeObject<ReceiveClient>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_GET_BUY_TICKET_HISTORY ,(shopNo, jsonData) => ClientPurchaseTicketHistory(shopNo, JsonConvert.DeserializeObject<ReceiveClient>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_GET_ORDER_GOODS_HISTORY ,(shopNo, jsonData) => ClientOrderGoodsHistory(shopNo, JsonConvert.DeserializeObject<ReceiveClient>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_GET_PROCESS_CONTROL ,(shopNo, jsonData) => ClientProcessControl(shopNo, JsonConvert.DeserializeObject<ReceiveClientProcessControl>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_GET_USAGE_END_TIME ,(shopNo, jsonData) => ClientEndUsageRemainTime(shopNo, JsonConvert.DeserializeObject<ReceiveClient>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_END_USAGE ,(shopNo, jsonData) => ClientEndUsage(shopNo, JsonConvert.DeserializeObject<ReceiveClient>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_GET_PAUSE ,(shopNo, jsonData) => ClientPause(shopNo, JsonConvert.DeserializeObject<ReceiveClient>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_GET_PAUSE_END ,(shopNo, jsonData) => ClientPauseEnd(shopNo, JsonConvert.DeserializeObject<ReceiveClientPauseEnd>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_GET_MOVE_REQUEST ,(shopNo, jsonData) => ClientMoveRequestInfo(shopNo, JsonConvert.DeserializeObject<ReceiveClientMoveRequestInfo>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_GET_MOVE_REQUEST_DO ,(shopNo, jsonData) => ClientMoveRequest(shopNo, JsonConvert.DeserializeObject<ReceiveClientMoveRequest>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_GET_MOVE_REQUEST_CANCEL ,(shopNo, jsonData) => ClientMoveRequestCancel(shopNo, JsonConvert.DeserializeObject<ReceiveClientMoveRequestInfo>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_GET_CERT_SUCCESS ,(shopNo, jsonData) => ClientCertSuccess(shopNo, JsonConvert.DeserializeObject<ReceiveClientCertSuccess>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_GET_ADD_MEMBER_INFO ,(shopNo, jsonData) => ClientAddMemberInfo(shopNo, JsonConvert.DeserializeObject<ReceiveClientAddMemberInfo>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_GET_PASSWORD_RESET ,(shopNo, jsonData) => ClientIsPasswordReset(shopNo, JsonConvert.DeserializeObject<ReceiveClientMemberCheck>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_GET_MKTG_INFO ,(shopNo, jsonData) => ClientMarketingInfo(shopNo, JsonConvert.DeserializeObject<ReceiveClient>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_GET_RECENT_GAMES ,(shopNo, jsonData) => ClientRecentGames(shopNo, JsonConvert.DeserializeObject<ReceiveClient>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_GET_ADMIN_CONTROL ,(shopNo, jsonData) => ClientAdminControl(shopNo, JsonConvert.DeserializeObject<ReceiveClientAdminControl>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_GET_LOCK_UNLOCK_TIME ,(shopNo, jsonData) => ClientAvailableScreenLockTime(shopNo, JsonConvert.DeserializeObject<ReceiveClient>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_SET_LOCK_UNLOCK_TIME ,(shopNo, jsonData) => ClientScreenLockTime(shopNo, JsonConvert.DeserializeObject<ReceiveClientScreenLockTime>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_UNLOCK_SCREEN ,(shopNo, jsonData) => ClientUnlockScreen(shopNo, JsonConvert.DeserializeObject<ReceiveClientUnlockScreen>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_TICKET_GOODS_STOCK_CHECK ,(shopNo, jsonData) => ClientTicketGoodsStockCheck(shopNo, JsonConvert.DeserializeObject<ReceiveClientTicketGoodsStockCheck>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_GOODS_STOCK_CHECK ,(shopNo, jsonData) => ClientGoodsStockCheck(shopNo, JsonConvert.DeserializeObject<ReceiveClientGoodsStockCheck>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_AVAILABLE_ORDER_TIME ,(shopNo, jsonData) => ClientAvailableOrderTime(shopNo, JsonConvert.DeserializeObject<ReceiveClient>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_PAYMENT_KAKAO_PAY ,(shopNo, jsonData) => ClientPaymentKakaoPay(shopNo, 0, JsonConvert.DeserializeObject<ReceiveClientKakaoPayPayment>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_PAYMENT_RENLAREN_PAY ,(shopNo, jsonData) => ClientPaymentRenlarenPay(shopNo, JsonConvert.DeserializeObject<ReceiveClientRenlarenPayPayment>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_PAYMENT_ON_SITE ,(shopNo, jsonData) => ClientPaymentOnSite(shopNo, JsonConvert.DeserializeObject<ReceiveClientOnSitePayment>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_PAYMENT_KAKAO_PAY_LOG ,(shopNo, jsonData) => ClientPaymentKakaoPayLog(shopNo, JsonConvert.DeserializeObject<ReceiveClientKakaoPayPaymentLog>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_CLIENT_PAYMENT_RENLAREN_PAY_LOG ,(shopNo, jsonData) => ClientPaymentRenlarenPayLog(shopNo, JsonConvert.DeserializeObject<ReceiveClientRenlarenPayPaymentLog>(jsonData)) },

                { NPLCMD.BRALADOR_CMD_KIOSK_MEMBER_JOIN ,(shopNo, jsonData) => KioskMemberJoin(shopNo, JsonConvert.DeserializeObject<ReceiveKioskMemberJoin>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_KIOSK_IDCHECK ,(shopNo, jsonData) => KioskIDCheck(shopNo, JsonConvert.DeserializeObject<ReceiveKioskIDCheck>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_KIOSK_PAYMENT ,(shopNo, jsonData) => KioskPayment(shopNo, JsonConvert.DeserializeObject<ReceiveKioskPayment>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_KIOSK_PAYMENT_CANCEL ,(shopNo, jsonData) => KioskPaymentCancel(shopNo, JsonConvert.DeserializeObject<ReceiveKioskPaymentCancel>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_KIOSK_PAYMENT_CANCEL_CEHCK ,(shopNo, jsonData) => KioskPaymentCancelCheck(shopNo, JsonConvert.DeserializeObject<ReceiveKioskPaymentCancelCheck>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_KIOSK_CASH_WITHDRAWAL_BY_COUNTER ,(shopNo, jsonData) => KioskCashWithdrawalByCounter(shopNo, JsonConvert.DeserializeObject<ReceiveKioskCashWithdrawal>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_KIOSK_CASH_WITHDRAWAL_BY_KIOSK ,(shopNo, jsonData) => KioskCashWithdrawalByKiosk(shopNo, JsonConvert.DeserializeObject<ReceiveKioskCashWithdrawal>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_KIOSK_UNSENT_DATA ,(shopNo, jsonData) => KioskUnsentData(shopNo, JsonConvert.DeserializeObject<ReceiveKioskUnsentData>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_KIOSK_CHANGE_CASH_NOTIFY ,(shopNo, jsonData) => KioskChangeCashNotify(shopNo, JsonConvert.DeserializeObject<ReceiveKioskChangeCashNotify>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_KIOSK_TICKET_LIST ,(shopNo, jsonData) => KioskTicketList(shopNo, JsonConvert.DeserializeObject<ReceiveKioskTicketList>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_KIOSK_REFUND_INFO ,(shopNo, jsonData) => KioskRefundInfo(shopNo, JsonConvert.DeserializeObject<ReceiveKioskRefundInfo>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_KIOSK_PAYMENT_RENLAREN_PAY ,(shopNo, jsonData) => KioskPaymentRenlarenPay(shopNo, JsonConvert.DeserializeObject<ReceiveKioskPaymentRenlarenPay>(jsonData)) },

                { NPLCMD.BRALADOR_CMD_JALLAFEN_LOGIN ,(shopNo, jsonData) => JallaFenLogin(shopNo, JsonConvert.DeserializeObject<ReceiveJallaFenLogin>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_JALLAFEN_RESERVE ,(shopNo, jsonData) => JallaFenReserve(shopNo, JsonConvert.DeserializeObject<ReceiveJallaFenReserve>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_JALLAFEN_PAY_ALVAFEN_PAY ,(shopNo, jsonData) => ClientPaymentAlvafenPay(shopNo, JsonConvert.DeserializeObject<ReceiveJallaFenPaymentAlvafenPay>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_JALLAFEN_PAY_ALVAFEN_RENLAREN_PAY ,(shopNo, jsonData) => ClientPaymentAlvafenPayAndRenlarenPay(shopNo, JsonConvert.DeserializeObject<ReceiveJallaFenPaymentAlvafenPay>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_PICAORDER_PAYMENT ,(shopNo, jsonData) => AlvafenOrderPayment(shopNo, JsonConvert.DeserializeObject<ReceiveJallaFenPaymentAlvafenOrder>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_PICAORDER_PAYMENT_DETAIL ,(shopNo, jsonData) => AlvafenOrderPaymentDetail(shopNo, JsonConvert.DeserializeObject<ReceiveJallaFenPaymentAlvafenOrderDetail>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_PICAORDER_PAYMENT_CANCEL ,(shopNo, jsonData) => AlvafenOrderPaymentCancel(shopNo, JsonConvert.DeserializeObject<ReceiveJallaFenPaymentAlvafenOrderCancel>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_PICAORDER_TABLET_PAYMENT ,(shopNo, jsonData) => AlvafenOrderTabletPayment(shopNo, JsonConvert.DeserializeObject<ReceiveJallaFenPaymentAlvafenOrderTablet>(jsonData)) },

                #region 웹서비스
                { NPLCMD.BRALADOR_CMD_WEBSTORE_HOME, (shopNo, jsonData) => WebStoreHome(shopNo, JsonConvert.DeserializeObject<ReceiveWebStoreHome>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_WEBSTORE_HOME_KIOSK, (shopNo, jsonData) => WebStoreHomeKiosk(shopNo, JsonConvert.DeserializeObject<ReceiveWebStoreHomeKiosk>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_WEBSTORE_HOME_HANDOVER, (shopNo, jsonData) => WebStoreHomeHandover(shopNo, JsonConvert.DeserializeObject<ReceiveWebStoreHomeHandover>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_WEBSTORE_SALE, (shopNo, jsonData) => WebStoreSale(shopNo, JsonConvert.DeserializeObject<ReceiveWebStoreSale>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_WEBSTORE_SALE_DAY, (shopNo, jsonData) => WebStoreSaleDay(shopNo, JsonConvert.DeserializeObject<ReceiveWebStoreSaleDay>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_WEBSTORE_SALE_DETAIL, (shopNo, jsonData) => WebStoreSaleDetail(shopNo, JsonConvert.DeserializeObject<ReceiveWebStoreSaleDetail>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_WEBSTORE_STAT, (shopNo, jsonData) => WebStoreStat(shopNo, JsonConvert.DeserializeObject<ReceiveWebStoreStat>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_WEBSTORE_STAT_TICKET_SALE, (shopNo, jsonData) => WebStoreStatTicketSale(shopNo, JsonConvert.DeserializeObject<ReceiveWebStoreStatTicketSale>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_WEBSTORE_STAT_GOODS_SALE, (shopNo, jsonData) => WebStoreStatGoodsSale(shopNo, JsonConvert.DeserializeObject<ReceiveWebStoreStatGoodsSale>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_WEBSTORE_STAT_USE_GAME, (shopNo, jsonData) => WebStoreStatUseGame(shopNo, JsonConvert.DeserializeObject<ReceiveWebStoreStatUseGame>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_WEBSTORE_TOTAL_SALE, (shopNo, jsonData) => WebStoreTotalSale(shopNo, JsonConvert.DeserializeObject<ReceiveWebStoreTotalSale>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_WEBSTORE_SALE_CONDITION, (shopNo, jsonData) => WebStoreSaleCondition(shopNo, JsonConvert.DeserializeObject<ReceiveWebStoreSaleCondition>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_WEBSTORE_STAT_PC_RATE, (shopNo, jsonData) => WebStoreStatPcRate(shopNo, JsonConvert.DeserializeObject<ReceiveWebStoreStatPcRate>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_WEBSTORE_STAT_MEMBER, (shopNo, jsonData) => WebStoreStatMember(shopNo, JsonConvert.DeserializeObject<ReceiveWebStoreStatMember>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_WEBSTORE_DAILY_SALE, (shopNo, jsonData) => WebStoreDailySale(shopNo, JsonConvert.DeserializeObject<ReceiveWebStoreDailySale>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_WEBSTORE_CASH_IN_OUT_ITEM, (shopNo, jsonData) => WebStoreCashInOutItem(shopNo, JsonConvert.DeserializeObject<ReceiveWebStoreCashInOutItem>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_WEBSTORE_HANDOVER, (shopNo, jsonData) => WebStoreHandover(shopNo, JsonConvert.DeserializeObject<ReceiveWebStoreHandover>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_WEBSTORE_MEMBER_USE_STATE, (shopNo, jsonData) => WebStoreMemberUseState(shopNo, JsonConvert.DeserializeObject<ReceiveWebStoreMemberUseState>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_WEBSTORE_STAT_MEMBER_ANALYSIS, (shopNo, jsonData) => WebStoreStatMemberAnalysis(shopNo, JsonConvert.DeserializeObject<ReceiveWebStoreStatMemberAnalysis>(jsonData)) },
                { NPLCMD.BRALADOR_CMD_WEBSTORE_PC_USE_STATE, (shopNo, jsonData) => WebStorePcUseState(shopNo, JsonConvert.DeserializeObject<ReceiveWebStorePcUseState>(jsonData)) },
                #endregion
            };
        }

        /// <summary>
        /// Entry point for every command: it checks the payload, dispatches through _cmdToMethod
        /// and returns compact JSON. Worked cases: GET_PCBANG with an empty payload passes the
        /// check, reaches GetPcbangConfig and returns code 0. An unregistered number with a
        /// non-empty payload returns 797 with message Invalid Cmd. A handler that throws, including
        /// on malformed JSON, returns 800. A non-exempt command with an empty payload returns 797
        /// with message 실패 before any lookup. Code 797 thus covers two cases, and only ResultMsg
        /// tells them apart.
        /// </summary>
        public string Cmd(int cmd, int shopNo, string jsonData)
        {
            // Starts as an empty ResultParameter so the unknown-command and exception branches
            // have an object to fill in. On success it is replaced by the object the handler
            // returns.
            ResultParameter? result = new ResultParameter();

            // jsonData null check
            if ((cmd < NPLCMD.BRALADOR_CMD_COUNTER_MAIN_INFO_DATA || cmd > NPLCMD.BRALADOR_CMD_COUNTER_CALC_MEMBER) && cmd != NPLCMD.BRALADOR_CMD_GET_PCBANG)
            {
                // The exemption depends only on numeric values. A command whose constant lies
                // between COUNTER_MAIN_INFO_DATA and COUNTER_CALC_MEMBER inclusive, or GET_PCBANG,
                // may arrive with no payload. A new command numbered inside that range is exempted
                // too, even if its table entry deserializes jsonData. A payload of the literal
                // text null is not empty, so it passes here and deserializes to a null request
                // object.
                if (string.IsNullOrEmpty(jsonData))
                {
                    // This early return skips the dispatch table and both log calls. It also uses
                    // indented formatting, unlike the compact output of the normal path.
                    result.ResultCode = 797;
                    result.ResultMsg = "실패";
                    return JsonConvert.SerializeObject(result, Newtonsoft.Json.Formatting.Indented);
                }
            }

            // Lookup, deserialization and the service call all run inside this try. Any exception
            // they raise becomes code 800 in the response instead of reaching the COM or .NET
            // caller.
            try
            {
                // The table is not modified after the constructor, so a key found here is still
                // present when the indexer on the next line reads it.
                if (_cmdToMethod.ContainsKey(cmd))
                {
                    // Invokes the lambda, which deserializes jsonData and calls the matching
                    // private wrapper. From here on, result refers to the object the service
                    // returned, not the empty one created above.
                    result = _cmdToMethod[cmd](shopNo, jsonData);
                    // Overwrites whatever ResultCode and ResultMsg the service set. Every handler
                    // that returns normally is reported as 0 and 성공, so a service can only turn a
                    // request into a non-zero code here by throwing.
                    result.ResultCode = 0;
                    result.ResultMsg = "성공";
                }
                else
                {
                    // Unregistered numbers reuse code 797 from the empty-payload check, and the
                    // message Invalid Cmd is what distinguishes them. This branch is reached only
                    // when the payload check above has already passed.
                    result.ResultCode = 797;
                    result.ResultMsg = "Invalid Cmd";
                }
            }
            catch (Exception ex)
            {
                // When the handler throws, the assignment above never completes, so result still
                // holds the empty object from the top of the method. The response then carries
                // only code 800 and the exception message appended to 실패, with none of the
                // service's data.
                result.ResultCode = 800;
                result.ResultMsg = "실패: " + ex.Message;

                // Writes the command, shop number and raw payload at ERROR level and passes the
                // exception object along. It uses the same _ReceiveMessage tag as the INFO line
                // below, so both entries for one failed request can be found together.
                HelperLogger.Log(LogLevel.ERROR, $"Cmd={cmd}, ShopNo={shopNo}, JsonData={jsonData}", "_ReceiveMessage", ex);
            }

            // The normal response is compact JSON. This differs from the indented early return
            // above and from the indented envelopes of the query methods below.
            string ResultData = JsonConvert.SerializeObject(result, Newtonsoft.Json.Formatting.None);

            // Only the two PC-use-info reads are kept out of the INFO log. Every other command,
            // whether it succeeded, was unknown or threw, is logged with its payload and its full
            // serialized response.
            if (cmd != NPLCMD.BRALADOR_CMD_GET_PC_USE_INFO && cmd != NPLCMD.BRALADOR_CMD_GET_PC_USE_INFO_REFRESH)
            {
                // A failed request outside the two excluded commands is logged twice: once at
                // ERROR with the exception, and again here with the serialized 800 response.
                HelperLogger.Log(LogLevel.INFO, $"Cmd={cmd}, ShopNo={shopNo}, JsonData={jsonData}, ResultData={ResultData}", "_ReceiveMessage");
            }
            return ResultData;
        }

        /// <summary>
        /// Runs a write query given as text and reports how many rows it affected, in a JSON
        /// envelope with keys ResultCode, ResultMsg and Count. Success gives 0, 성공 and Count equal
        /// to Execute's return value. Any exception gives ResultCode 1 and leaves Count at -1. The
        /// query string is executed exactly as passed in.
        /// </summary>
        public string SetData(string query)
        {
            // -1 marks failure for Count and is kept when Execute throws. resultCode starts at -1
            // too, but every path below assigns it before serialization.
            int rowCount = -1;
            int resultCode = -1;
            string resultMsg = "";

            try
            {
                // A new DbConnection is created for each call, and this class keeps no connection
                // between calls.
                DbConnection conn = new DbConnection();
                rowCount = conn.Execute(query);
                resultCode = 0;
                resultMsg = "성공";
            }
            catch (MySqlException sqlEx)
            {
                // MySqlException derives from Exception, so it has to be caught before the general
                // handler to get its own message prefix. The C# compiler rejects the reverse
                // order.
                resultCode = 1;
                resultMsg = "MySQL 오류 발생: " + sqlEx.Message;
            }
            catch (Exception ex)
            {
                // Any other exception also yields ResultCode 1, but with a different prefix so
                // callers can tell database errors from everything else.
                resultCode = 1;
                resultMsg = "알 수 없는 오류 발생: " + ex.Message;
            }

            // An anonymous object serialized with indented formatting. Its property names become
            // the JSON keys callers read, so renaming one changes the wire format.
            return JsonConvert.SerializeObject(new
            {
                ResultCode = resultCode,
                ResultMsg = resultMsg,
                Count = rowCount
            }, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Runs a read query and returns every row under DataValue. Rows are requested as dynamic,
        /// so the shape of each JSON row follows the columns the query selects rather than a fixed
        /// class. The envelope is the same as SetData's, with DataValue in place of Count.
        /// </summary>
        public string GetData(string query)
        {
            // Declared without an initializer. The success path and both catch blocks each assign
            // it before it is serialized.
            IEnumerable<dynamic>? results;
            int resultCode = -1;
            string resultMsg = "";
            try
            {
                // Same per-call DbConnection as SetData; nothing is cached on the manager.
                DbConnection conn = new DbConnection();
                results = conn.Query<dynamic>(query);
                resultCode = 0;
                resultMsg = "성공";
            }
            catch (MySqlException sqlEx)
            {
                resultCode = 1;
                resultMsg = "MySQL 오류 발생: " + sqlEx.Message;
                // On failure DataValue becomes an empty list, so the JSON holds [] rather than
                // null. Callers can iterate it without a null check and must rely on ResultCode 1
                // to detect the error.
                results = new List<object>();
            }
            catch (Exception ex)
            {
                resultCode = 1;
                resultMsg = "알 수 없는 오류 발생: " + ex.Message;
                // Same empty-list fallback for exceptions that are not MySqlException.
                results = new List<object>();
            }

            // Indented envelope whose DataValue array holds one element per returned row, or none
            // after a failure.
            return JsonConvert.SerializeObject(new
            {
                ResultCode = resultCode,
                ResultMsg = resultMsg,
                DataValue = results
            }, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Runs a query expected to yield one value. Although declared to return object, every path
        /// returns the string from JsonConvert.SerializeObject, so callers receive JSON text rather
        /// than the raw value and must parse DataValue out of it.
        /// </summary>
        public object GetScalarData(string query)
        {
            int resultCode = -1;
            string resultMsg = "";
            // Stays null when the query throws, which serializes as DataValue null alongside
            // ResultCode 1. If ExecuteScalarQuery itself returns null, DataValue is null as well,
            // and only ResultCode 0 separates that case from a failure.
            object? scalarData = null;

            try
            {
                DbConnection conn = new DbConnection();
                // The value comes back as object, so Json.NET writes it with whatever runtime type
                // the database driver produced, for example a number or a string.
                scalarData = conn.ExecuteScalarQuery<object>(query);
                resultCode = 0;
                resultMsg = "성공";
            }
            catch (MySqlException sqlEx)
            {
                resultCode = 1;
                // The MySQL-specific message prefix matches the one used by SetData and GetData,
                // so callers can handle all three envelopes the same way.
                resultMsg = "MySQL 오류 발생: " + sqlEx.Message;
            }
            catch (Exception ex)
            {
                resultCode = 1;
                resultMsg = "알 수 없는 오류 발생: " + ex.Message;
            }

            // Same envelope keys as GetData, but DataValue holds a single value instead of a row
            // list.
            return JsonConvert.SerializeObject(new
            {
                ResultCode = resultCode,
                ResultMsg = resultMsg,
                DataValue = scalarData
            }, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// DB 마이그레이션 실행
        /// </summary>
        /// <returns></returns>
        public int DbMigration(string productKey)
        {
            // Delegates to DbMigrationManager.Run with the given key and returns its integer
            // unchanged. Unlike the query methods there is no try block here, so any exception
            // from the migration propagates to the caller.
            var migrationManager = new DbMigrationManager();
            return migrationManager.Run(productKey);
        }

        #region 기본
        /// <summary>
        /// Handles GET_PCBANG, which Cmd exempts from the payload check. Its table entry passes
        /// only the shop number, and the result comes straight from PcbangConfigService.
        /// </summary>
        private ResultParameter GetPcbangConfig(int shopNo)
        {
            var pcbangConfigService = new PcbangConfigService();
            return pcbangConfigService.GetPcbangConfig(shopNo);
        }
        #endregion

        #region 카운터프로그램

        #region 프리미엄 PC 화면실
        /// <summary>
        /// Target of GET_PC_USE_INFO, with the payload read as ReceiveCounter. This command and its
        /// refresh variant are the only two left out of Cmd's INFO log. A new PcUseInfoService is
        /// built on each call.
        /// </summary>
        private ResultParameter GetPcUseInfo(int shopNo, ReceiveCounter? receiveParam)
        {
            var pcUseInfoService = new PcUseInfoService();

            return pcUseInfoService.GetPcUseInfo(shopNo, receiveParam);
        }
        /// <summary>
        /// Target of GET_PC_USE_INFO_REFRESH with a ReceiveCounterPcData payload. Like
        /// GetPcUseInfo, it is excluded from the INFO log in Cmd.
        /// </summary>
        private ResultParameter GetPcUseInfoRefresh(int shopNo, ReceiveCounterPcData? receiveParam)
        {
            var pcUseInfoService = new PcUseInfoService();

            return pcUseInfoService.GetPcUseInfoRefresh(shopNo, receiveParam);
        }
        /// <summary>
        /// Target of PAID_GAME_END_ALL. It reuses the ReceiveCounter request type of GetPcUseInfo
        /// and forwards it unchanged to PcUseInfoService.SetPaidGameEndAll.
        /// </summary>
        private ResultParameter SetPaidGameEndAll(int shopNo, ReceiveCounter? receiveParam)
        {
            var pcUseInfoService = new PcUseInfoService();

            return pcUseInfoService.SetPaidGameEndAll(shopNo, receiveParam);
        }
        /// <summary>
        /// Target of GET_PC_USE_DISCHARGE_MONEY. It shares the ReceiveCounterPcData request type
        /// with the refresh and CTK commands.
        /// </summary>
        private ResultParameter GetPcUseInfoDischargeMoney(int shopNo, ReceiveCounterPcData? receiveParam)
        {
            var pcUseInfoService = new PcUseInfoService();

            return pcUseInfoService.GetPcUseInfoDischargeMoney(shopNo, receiveParam);
        }
        /// <summary>
        /// Target of SET_PC_USE_INFO_CTK. Like the other PcUseInfoService wrappers it adds no
        /// checks, so a JSON null payload reaches the service as a null receiveParam.
        /// </summary>
        private ResultParameter SetPcUseInfoCTK(int shopNo, ReceiveCounterPcData? receiveParam)
        {
            var pcUseInfoService = new PcUseInfoService();

            return pcUseInfoService.SetPcUseInfoCTK(shopNo, receiveParam);
        }
        #endregion

        #region 대기석 찾아가기
        /// <summary>
        /// Target of COUNTER_WAIT_MEMBER_ADD. TableStartService also serves the wait-member,
        /// calc-member and login commands in this class, each through a new instance.
        /// </summary>
        private ResultParameter CounterWaitMemberAdd(int shopNo, ReceiveCounterWaitMemberAdd? receiveParam)
        {
            var service = new TableStartService();

            return service.CounterWaitMemberAdd(shopNo, receiveParam);
        }
        #endregion

        #region 팝업 PC사용선택
        /// <summary>
        /// Target of COUNTER_PC_START. The ReceiveCounterPcStart request is passed to
        /// TableStartService exactly as the deserializer produced it.
        /// </summary>
        private ResultParameter CounterPcStart(int shopNo, ReceiveCounterPcStart receiveParam)
        {
            var service = new TableStartService();

            return service.CounterPcStart(shopNo, receiveParam);
        }
        #endregion

        #region 회원권구매
        /// <summary>
        /// Target of COUNTER_MEMBER_TICKET_SALE. PaymentService also handles goods sales, reorders,
        /// cancellations and the kiosk and client payment commands here.
        /// </summary>
        private ResultParameter CounterMemberTicketSale(int shopNo, ReceiveCounterTicketSale? receiveParam)
        {
            var service = new PaymentService();

            return service.CounterMemberTicketSale(shopNo, receiveParam);
        }
        #endregion

        #region 차감석정산
        /// <summary>
        /// Target of COUNTER_DEDUCT_CALC_FLAG_UPDATE. TableActionService also handles the other
        /// deduct-seat calc commands: CounterCalcInfo, CounterCalcEnd and CounterDeductList.
        /// </summary>
        private ResultParameter CounterDeductCalcFlagUpdate(int shopNo, ReceiveCounterDeductCalcFlagUpdate? receiveParam)
        {
            var service = new TableActionService();

            return service.CounterDeductCalcFlagUpdate(shopNo, receiveParam);
        }

        /// <summary>
        /// Target of COUNTER_GOODS_REORDER. Although it sits in the deduct-seat region, it goes to
        /// PaymentService rather than TableActionService.
        /// </summary>
        private ResultParameter CounterGoodsReOrder(int shopNo, ReceiveCounterGoodsReOrder? receiveParam)
        {
            var service = new PaymentService();

            return service.CounterGoodsReOrder(shopNo, receiveParam);
        }

        #endregion

        #region 메인

        /// <summary>
        /// 메인 정보 리스트 조회
        /// </summary>
        /// <param name="shopNo"></param>
        /// <returns></returns>
        private ResultParameter CounterMainInfoData(int shopNo)
        {
            // COUNTER_MAIN_INFO_DATA is the lower bound of Cmd's exempt range, so this read may
            // arrive with an empty payload. Its table entry passes only the shop number.
            var service = new MainService();

            return service.CounterMainInfoData(shopNo);
        }

        /// <summary>
        /// 입출금 조회
        /// </summary>
        /// <param name="shopNo"></param>
        /// <returns></returns>
        private ResultParameter CounterMoney(int shopNo)
        {
            // A shop-only read through MainService. Its table entry ignores jsonData, and its
            // number alone decides whether Cmd requires a payload.
            var service = new MainService();

            return service.CounterMoney(shopNo);
        }

        /// <summary>
        /// 대기석 조회
        /// </summary>
        /// <param name="shopNo"></param>
        /// <returns></returns>
        private ResultParameter CounterWaitMember(int shopNo)
        {
            // A shop-only read of the waiting list. It uses a new MainService per call, like the
            // neighbouring reads.
            var service = new MainService();

            return service.CounterWaitMember(shopNo);
        }

        /// <summary>
        /// 정산중 좌석 목록조회
        /// </summary>
        /// <param name="shopNo"></param>
        /// <returns></returns>
        private ResultParameter CounterCalcMember(int shopNo)
        {
            // COUNTER_CALC_MEMBER is the upper bound of Cmd's exempt range, so this read also
            // accepts an empty payload.
            var service = new MainService();

            return service.CounterCalcMember(shopNo);
        }

        /// <summary>
        /// PC 사용정보
        /// </summary>
        /// <param name="shopNo"></param>
        /// <returns></returns>
        private ResultParameter CounterPcInfoDetail(int shopNo, ReceiveCounterPc receiveParam)
        {
            // Unlike the shop-only reads above, it needs a ReceiveCounterPc payload, the same type
            // that CounterStartTimeInfo reads.
            var service = new MainService();

            return service.CounterPcInfoDetail(shopNo, receiveParam);
        }

        /// <summary>
        /// PC 상태
        /// </summary>
        /// <param name="shopNo"></param>
        /// <returns></returns>
        private ResultParameter CounterPcStateSet(int shopNo, ReceiveCounterStateSet? receiveParam)
        {
            // Although it sits among the MainService reads, the state change is handled by
            // TableStartService, with a ReceiveCounterStateSet payload.
            var service = new TableStartService();

            return service.CounterPcStateSet(shopNo, receiveParam);
        }
        #endregion

        #region 메인
        /// <summary>
        /// PC정보 상세 > 관리자 로그인
        /// </summary>
        /// <param name="shopNo"></param>
        /// <returns></returns>
        private ResultParameter CounterAdminLogin(int shopNo, ReceiveCounterLogin? receiveParam)
        {
            // Routed to TableStartService with a ReceiveCounterLogin payload. Cmd reports any
            // normal return as code 0, so a refused login must be signalled by the service's own
            // fields or by an exception.
            var service = new TableStartService();

            return service.CounterAdminLogin(shopNo, receiveParam);
        }
        #endregion

        /// <summary>
        /// PC정보 상세 > 자리비움
        /// </summary>
        /// <param name="shopNo"></param>
        /// <returns></returns>
        private ResultParameter CounterPause(int shopNo, ReceiveCounterPause? receiveParam)
        {
            // Goes to TableActionService, which also serves the client-side ClientPause and
            // ClientPauseEnd commands.
            var service = new TableActionService();

            return service.CounterPause(shopNo, receiveParam);
        }

        #region 메인 > 대기석,정산,사용자 화면에서 X누르면 삭제처리
        private ResultParameter CounterWaitMemberDel(int shopNo, ReceiveCounterWaitMemberDel? receiveParam)
        {
            // The ReceiveCounterWaitMemberDel request type is also read by CounterCalcMemberDel,
            // so both delete commands accept the same payload shape.
            var service = new TableStartService();

            return service.CounterWaitMemberDel(shopNo, receiveParam);
        }
        #endregion

        #region 대기석 찾아가기에서 사용하기 누르면 시작처리
        private ResultParameter CounterWaitMemberStart(int shopNo, ReceiveCounterWaitMemberStart? receiveParam)
        {
            // Forwards ReceiveCounterWaitMemberStart to TableStartService. This is the start step
            // that follows CounterWaitMemberAdd for a waiting member.
            var service = new TableStartService();

            return service.CounterWaitMemberStart(shopNo, receiveParam);
        }
        #endregion

        #region 정산진행중에서 카운터에서 정산 누르면 팝업 카운터에서 취소하는 경우
        private ResultParameter CounterCalcMemberStart(int shopNo, ReceiveCounterCalcMemberCancel? receiveParam)
        {
            // Reads ReceiveCounterCalcMemberCancel, the same type as CounterCalcMemberStartCheck,
            // and passes it to TableStartService.CounterCalcMemberStart.
            var service = new TableStartService();

            return service.CounterCalcMemberStart(shopNo, receiveParam);
        }
        #endregion

        #region 정산중 좌석목록에서 삭제 버튼 클릭시
        private ResultParameter CounterCalcMemberDel(int shopNo, ReceiveCounterWaitMemberDel? receiveParam)
        {
            // Reuses the wait-member delete request type but calls the service's calc-member
            // delete method instead.
            var service = new TableStartService();

            return service.CounterCalcMemberDel(shopNo, receiveParam);
        }
        #endregion

        #region 정산중 좌석목록에서 정산버튼 클릭시
        private ResultParameter CounterCalcMemberStartCheck(int shopNo, ReceiveCounterCalcMemberCancel? receiveParam)
        {
            // Shares its request type with CounterCalcMemberStart. The two differ only in which
            // TableStartService method they call.
            var service = new TableStartService();

            return service.CounterCalcMemberStartCheck(shopNo, receiveParam);
        }
        #endregion

        #region 차감석 정산 정보
        /// <summary>
        /// 차감석 정산 정보조회
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveParam"></param>
        /// <returns></returns>
        private ResultParameter CounterCalcInfo(int shopNo, ReceiveCounterPcInfo? receiveParam)
        {
            // Reads ReceiveCounterPcInfo, the same type CounterCalcEnd uses, so one payload shape
            // serves both the info query and the end step.
            var service = new TableActionService();

            return service.CounterCalcInfo(shopNo, receiveParam);
        }

        /// <summary>
        /// 차감석 정산 종료
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveParam"></param>
        /// <returns></returns>
        private ResultParameter CounterCalcEnd(int shopNo, ReceiveCounterPcInfo? receiveParam)
        {
            // Ends the deduct-seat calc via TableActionService. Cmd reports 0 whenever this
            // returns without throwing.
            var service = new TableActionService();

            return service.CounterCalcEnd(shopNo, receiveParam);
        }

        /// <summary>
        /// 차감석 정산 내역
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveParam"></param>
        /// <returns></returns>
        private ResultParameter CounterDeductList(int shopNo, ReceiveCounterDeductList? receiveParam)
        {
            // Fetches the deduct-seat calc history, filtered by a ReceiveCounterDeductList
            // payload.
            var service = new TableActionService();

            return service.CounterDeductList(shopNo, receiveParam);
        }
        #endregion

        #region 입장시간 설정
        /// <summary>
        /// 입장시간 설정 정보 조회
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveParam"></param>
        /// <returns></returns>
        private ResultParameter CounterStartTimeInfo(int shopNo, ReceiveCounterPc? receiveParam)
        {
            // Takes a ReceiveCounterPc payload, the same type CounterPcInfoDetail reads.
            var service = new TableActionService();

            return service.CounterStartTimeInfo(shopNo, receiveParam);
        }

        /// <summary>
        /// 입장시간 설정 변경
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveParam"></param>
        /// <returns></returns>
        private ResultParameter CounterStartTimeEdit(int shopNo, ReceiveCounterStartTimeEdit? receiveParam)
        {
            // The edit counterpart of CounterStartTimeInfo. It takes ReceiveCounterStartTimeEdit
            // and uses its own TableActionService instance.
            var service = new TableActionService();

            return service.CounterStartTimeEdit(shopNo, receiveParam);
        }
        #endregion

        #region 바로사용
        /// <summary>
        /// 바로사용 > 로그인
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveParam"></param>
        /// <returns></returns>
        private ResultParameter CounterFreeLogin(int shopNo, ReceiveCounterFreeLogin? receiveParam)
        {
            // Handled by TableStartService, like the client login and JallaFen login.
            var service = new TableStartService();

            return service.CounterFreeLogin(shopNo, receiveParam);
        }
        #endregion

        #region 충전/기간제/사용연장 PC전원처리
        private ResultParameter CounterPcControl(int shopNo, ReceiveCounterPcControl? receiveParam)
        {
            // Target of COUNTER_PC_CONTROL. PC power handling for charge, period and extension
            // cases is done inside TableActionService.
            var service = new TableActionService();

            return service.CounterPcControl(shopNo, receiveParam);
        }
        #endregion

        #region 정산/인계 화면
        private ResultParameter CounterHandoverAdminInfo(int shopNo, ReceiveCounterHandoverAdminInfo? receiveParam)
        {
            // Admin info for the handover screen comes from MainService, as does the data for the
            // three handover commands that follow.
            var service = new MainService();

            return service.CounterHandoverAdminInfo(shopNo, receiveParam);
        }
        #endregion

        #region 인계정보 조회
        private ResultParameter CounterHandoverInfo(int shopNo, ReceiveCounterHandoverInfo? receiveParam)
        {
            // Looks up handover info with a ReceiveCounterHandoverInfo payload.
            var service = new MainService();

            return service.CounterHandoverInfo(shopNo, receiveParam);
        }
        #endregion

        #region 인계정보 조회 상세정보
        private ResultParameter CounterHandoverInfoSearch(int shopNo, ReceiveCounterHandoverInfoSearch? receiveParam)
        {
            // A detailed search over handover info, using its own request type,
            // ReceiveCounterHandoverInfoSearch.
            var service = new MainService();

            return service.CounterHandoverInfoSearch(shopNo, receiveParam);
        }
        #endregion

        #region 인계정보 저장
        private ResultParameter CounterHandoverSave(int shopNo, ReceiveCounterHandoverSave? receiveParam)
        {
            // Saves handover data through MainService. Any exception raised here becomes code 800
            // in Cmd.
            var service = new MainService();

            return service.CounterHandoverSave(shopNo, receiveParam);
        }
        #endregion

        #region 이용금액 내역리스트
        private ResultParameter CounterUseInfoList(int shopNo, ReceiveCounterUseInfoList? receiveParam)
        {
            // Lists usage amounts through MainService, filtered by a ReceiveCounterUseInfoList
            // payload.
            var service = new MainService();

            return service.CounterUseInfoList(shopNo, receiveParam);
        }
        #endregion

        #region 판매
        private ResultParameter CounterGoodsSaleInit(int shopNo, ReceiveCounterGoodsSaleInit? receiveParam)
        {
            // The init step of a counter goods sale, with its own request type. CounterGoodsSale
            // below performs the sale itself.
            var service = new PaymentService();

            return service.CounterGoodsSaleInit(shopNo, receiveParam);
        }
        private ResultParameter CounterGoodsSale(int shopNo, ReceiveCounterGoodsSale? receiveParam)
        {
            // Performs the counter goods sale through PaymentService with a
            // ReceiveCounterGoodsSale payload.
            var service = new PaymentService();

            return service.CounterGoodsSale(shopNo, receiveParam);
        }
        #endregion

        #region 결제내역
        private ResultParameter CounterPaymentCancel(int shopNo, ReceiveCounterPaymentCancel? receiveParam)
        {
            // Cancels from the payment history screen. Kiosk cancels go through KioskPaymentCancel
            // instead, with a different request type.
            var service = new PaymentService();

            return service.CounterPaymentCancel(shopNo, receiveParam);
        }
        #endregion

        #region 이동화면
        /// <summary>
        /// 카운터에서 요청
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveParam"></param>
        /// <returns></returns>
        private ResultParameter CounterPcMoveRequest(int shopNo, ReceiveCounterPcMoveRequest? receiveParam)
        {
            // The client answers this request with ClientMoveRequest or ClientMoveRequestCancel,
            // and all three go through TableActionService.
            var service = new TableActionService();

            return service.CounterPcMoveRequest(shopNo, receiveParam);
        }

        /// <summary>
        /// 주문상품 결제완료
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveParam"></param>
        /// <returns></returns>
        private ResultParameter CounterGoodsOrderPayment(int shopNo, ReceiveCounterGoodsOrderPayment? receiveParam)
        {
            // Goes to PaymentService even though it sits in the move-screen region.
            var service = new PaymentService();

            return service.CounterGoodsOrderPayment(shopNo, receiveParam);
        }

        /// <summary>
        /// 좌석이동처리
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveParam"></param>
        /// <returns></returns>
        private ResultParameter CounterPcMove(int shopNo, ReceiveCounterPcMove? receiveParam)
        {
            // Executes the seat move through TableActionService with a ReceiveCounterPcMove
            // payload.
            var service = new TableActionService();

            return service.CounterPcMove(shopNo, receiveParam);
        }
        #endregion
        #endregion

        #region 사용자

        #region 로그인
        private ResultParameter ClientLogin(int shopNo, ReceiveClientLogin? receiveParam)
        {
            // Client login goes to TableStartService rather than MemberService, which handles
            // sign-up and the member queries below.
            var service = new TableStartService();

            return service.ClientLogin(shopNo, receiveParam);
        }
        #endregion

        #region 회원가입
        private ResultParameter ClientSignUp(int shopNo, ReceiveClientSignUp? receiveParam)
        {
            // Sign-up through MemberService. Kiosk sign-up goes through KioskMemberJoin on
            // KioskService instead.
            var service = new MemberService();

            return service.ClientSignUp(shopNo, receiveParam);
        }
        #endregion

        #region 회원여부 체크
        private ResultParameter ClientIDCheck(int shopNo, ReceiveClientIDCheck? receiveParam)
        {
            // The client program's ID check. The kiosk has its own KioskIDCheck with a different
            // request type.
            var service = new MemberService();

            return service.ClientIDCheck(shopNo, receiveParam);
        }
        #endregion

        #region 회원정보 조회
        private ResultParameter ClientMemberInfo(int shopNo, ReceiveClient? receiveParam)
        {
            // Reads a generic ReceiveClient payload; several client queries in this class share
            // this type.
            var service = new MemberService();

            return service.ClientMemberInfo(shopNo, receiveParam);
        }
        #endregion

        #region 회원 이용권 결제 내역
        private ResultParameter ClientPurchaseTicketHistory(int shopNo, ReceiveClient? receiveParam)
        {
            // Purchase history, also read from a ReceiveClient payload.
            var service = new MemberService();

            return service.ClientPurchaseTicketHistory(shopNo, receiveParam);
        }
        #endregion

        #region 회원 구매 내역
        private ResultParameter ClientOrderGoodsHistory(int shopNo, ReceiveClient? receiveParam)
        {
            // Goods order history through MemberService, with the same ReceiveClient payload.
            var service = new MemberService();

            return service.ClientOrderGoodsHistory(shopNo, receiveParam);
        }
        #endregion

        #region 사용자 진행화면
        private ResultParameter ClientProcessControl(int shopNo, ReceiveClientProcessControl? receiveParam)
        {
            // The only wrapper that uses ProcessService. The other process-screen commands below
            // use TableActionService.
            var service = new ProcessService();

            return service.ClientProcessControl(shopNo, receiveParam);
        }

        /// <summary>
        /// 회원 이용 종료 시간조회 (프로세스 화면에서 사용)
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveParam"></param>
        /// <returns></returns>
        private ResultParameter ClientEndUsageRemainTime(int shopNo, ReceiveClient? receiveParam)
        {
            // Reads the remaining end time from a ReceiveClient payload.
            var service = new TableActionService();

            return service.ClientEndUsageRemainTime(shopNo, receiveParam);
        }

        /// <summary>
        /// 회원 이용 종료
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveParam"></param>
        /// <returns></returns>
        private ResultParameter ClientEndUsage(int shopNo, ReceiveClient? receiveParam)
        {
            // Ends usage via TableActionService using the shared ReceiveClient payload.
            var service = new TableActionService();

            return service.ClientEndUsage(shopNo, receiveParam);
        }

        /// <summary>
        /// 회원 자리비움 조회
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveParam"></param>
        /// <returns></returns>
        private ResultParameter ClientPause(int shopNo, ReceiveClient? receiveParam)
        {
            // A pause query from a ReceiveClient payload.
            var service = new TableActionService();

            return service.ClientPause(shopNo, receiveParam);
        }

        /// <summary>
        /// 회원 자리비움 종료
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveParam"></param>
        /// <returns></returns>
        private ResultParameter ClientPauseEnd(int shopNo, ReceiveClientPauseEnd? receiveParam)
        {
            // Takes ReceiveClientPauseEnd rather than ReceiveClient.
            var service = new TableActionService();

            return service.ClientPauseEnd(shopNo, receiveParam);
        }

        /// <summary>
        /// 회원 프로세스 화면에서 이동 진행여부 조회
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveParam"></param>
        /// <returns></returns>
        private ResultParameter ClientMoveRequestInfo(int shopNo, ReceiveClientMoveRequestInfo? receiveParam)
        {
            // ReceiveClientMoveRequestInfo is shared with ClientMoveRequestCancel.
            var service = new TableActionService();

            return service.ClientMoveRequestInfo(shopNo, receiveParam);
        }

        /// <summary>
        /// 회원 이동화면에서 좌석이동(확인) 처리
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveParam"></param>
        /// <returns></returns>
        private ResultParameter ClientMoveRequest(int shopNo, ReceiveClientMoveRequest? receiveParam)
        {
            // Confirms the move with a ReceiveClientMoveRequest payload.
            var service = new TableActionService();

            return service.ClientMoveRequest(shopNo, receiveParam);
        }

        /// <summary>
        /// 회원 이동화면에서 좌석이동취소 처리
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveParam"></param>
        /// <returns></returns>
        private ResultParameter ClientMoveRequestCancel(int shopNo, ReceiveClientMoveRequestInfo? receiveParam)
        {
            // Uses the same request type as the move-status check above.
            var service = new TableActionService();

            return service.ClientMoveRequestCancel(shopNo, receiveParam);
        }
        #endregion

        #region 회원 비밀번호 변경
        private ResultParameter ClientCertSuccess(int shopNo, ReceiveClientCertSuccess? receiveParam)
        {
            // Target of CLIENT_GET_CERT_SUCCESS, handled by MemberService.
            var service = new MemberService();

            return service.ClientCertSuccess(shopNo, receiveParam);
        }
        #endregion

        #region 회원정보 수정 (본인인증 정보)
        /// <summary>
        /// 회원정보 서비스 본인인증 정보 수정
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveParam"></param>
        /// <returns></returns>
        private ResultParameter ClientAddMemberInfo(int shopNo, ReceiveClientAddMemberInfo? receiveParam)
        {
            // Forwards ReceiveClientAddMemberInfo to MemberService unchanged.
            var service = new MemberService();

            return service.ClientAddMemberInfo(shopNo, receiveParam);
        }
        #endregion

        #region 회원정보 유효성검사
        private ResultParameter ClientIsPasswordReset(int shopNo, ReceiveClientMemberCheck? receiveParam)
        {
            // Target of CLIENT_GET_PASSWORD_RESET, with a ReceiveClientMemberCheck payload.
            var service = new MemberService();

            return service.ClientIsPasswordReset(shopNo, receiveParam);
        }
        #endregion

        #region 회원 마케팅정보 조회
        private ResultParameter ClientMarketingInfo(int shopNo, ReceiveClient? receiveParam)
        {
            // A marketing info read from a ReceiveClient payload.
            var service = new MemberService();

            return service.ClientMarketingInfo(shopNo, receiveParam);
        }
        #endregion

        #region 회원 최근 게임
        private ResultParameter ClientRecentGames(int shopNo, ReceiveClient? receiveParam)
        {
            // Recent games through MemberService, also from ReceiveClient.
            var service = new MemberService();

            return service.ClientRecentGames(shopNo, receiveParam);
        }
        #endregion

        #region 회원 운영자 제어
        private ResultParameter ClientAdminControl(int shopNo, ReceiveClientAdminControl? receiveParam)
        {
            // Goes to TableStartService with a ReceiveClientAdminControl payload.
            var service = new TableStartService();

            return service.ClientAdminControl(shopNo, receiveParam);
        }
        #endregion

        #region 화면 잠급해제
        private ResultParameter ClientAvailableScreenLockTime(int shopNo, ReceiveClient? receiveParam)
        {
            // One of three screen-lock commands, all handled by TableActionService.
            var service = new TableActionService();

            return service.ClientAvailableScreenLockTime(shopNo, receiveParam);
        }

        private ResultParameter ClientScreenLockTime(int shopNo, ReceiveClientScreenLockTime receiveParam)
        {
            // Sets the lock time from a ReceiveClientScreenLockTime payload.
            var service = new TableActionService();

            return service.ClientScreenLockTime(shopNo, receiveParam);
        }

        private ResultParameter ClientUnlockScreen(int shopNo, ReceiveClientUnlockScreen? receiveParam)
        {
            // Unlocks through TableActionService with a ReceiveClientUnlockScreen payload.
            var service = new TableActionService();

            return service.ClientUnlockScreen(shopNo, receiveParam);
        }
        #endregion


        #region 주문
        /// <summary>
        /// 사용자 > 이용권&마일리지 구매 > 금액결제 전단계
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveParam"></param>
        /// <returns></returns>
        private ResultParameter ClientTicketGoodsStockCheck(int shopNo, ReceiveClientTicketGoodsStockCheck? receiveParam)
        {
            // The ticket stock check before payment runs through PaymentService, the same service
            // that then takes the payment.
            var service = new PaymentService();

            return service.ClientTicketGoodsStockCheck(shopNo, receiveParam);
        }

        /// <summary>
        /// 사용자 > 음료&매점구매 > 금액결제 전단계
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveParam"></param>
        /// <returns></returns>
        private ResultParameter ClientGoodsStockCheck(int shopNo, ReceiveClientGoodsStockCheck? receiveParam)
        {
            // The goods counterpart of the ticket stock check, with its own request type.
            var service = new PaymentService();

            return service.ClientGoodsStockCheck(shopNo, receiveParam);
        }

        /// <summary>
        /// 이용자 좌석 주문가능시간 조회
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveParam"></param>
        /// <returns></returns>
        private ResultParameter ClientAvailableOrderTime(int shopNo, ReceiveClient? receiveParam)
        {
            // Reads the available order time from a ReceiveClient payload.
            var service = new PaymentService();

            return service.ClientAvailableOrderTime(shopNo, receiveParam);
        }

        /// <summary>
        /// 사용자 마이페이지 주문 PG 결제
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveParam"></param>
        /// <returns></returns>
        private ResultParameter ClientPaymentKakaoPay(int shopNo, int pickSt, ReceiveClientKakaoPayPayment? receiveParam)
        {
            // The dispatch table always passes 0 for pickSt, and this wrapper forwards it
            // unchanged. It is the only wrapper with an argument besides the shop number and the
            // request.
            var service = new PaymentService();

            return service.ClientPaymentKakaoPay(shopNo, pickSt, receiveParam);
        }

        /// <summary>
        /// 사용자 마이페이지 주문 PG 결제
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveParam"></param>
        /// <returns></returns>
        private ResultParameter ClientPaymentRenlarenPay(int shopNo, ReceiveClientRenlarenPayPayment? receiveParam)
        {
            // Renlaren payment through PaymentService.
            var service = new PaymentService();

            return service.ClientPaymentRenlarenPay(shopNo, receiveParam);
        }

        private ResultParameter ClientPaymentOnSite(int shopNo, ReceiveClientOnSitePayment? receiveParam)
        {
            // Forwards ReceiveClientOnSitePayment to PaymentService.
            var service = new PaymentService();

            return service.ClientPaymentOnSite(shopNo, receiveParam);
        }

        private ResultParameter ClientPaymentKakaoPayLog(int shopNo, ReceiveClientKakaoPayPaymentLog? receiveParam)
        {
            // Records a KakaoPay payment log; Renlaren logs use a separate command and request
            // type.
            var service = new PaymentService();

            return service.ClientPaymentKakaoPayLog(shopNo, receiveParam);
        }

        private ResultParameter ClientPaymentRenlarenPayLog(int shopNo, ReceiveClientRenlarenPayPaymentLog? receiveParam)
        {
            // The Renlaren counterpart of the KakaoPay log.
            var service = new PaymentService();

            return service.ClientPaymentRenlarenPayLog(shopNo, receiveParam);
        }

        #endregion

        #endregion

        #region KIOSK

        private ResultParameter KioskMemberJoin(int shopNo, ReceiveKioskMemberJoin? receiveParam)
        {
            // Kiosk sign-up via KioskService.
            var service = new KioskService();

            return service.KioskMemberJoin(shopNo, receiveParam);
        }

        private ResultParameter KioskIDCheck(int shopNo, ReceiveKioskIDCheck? receiveParam)
        {
            // Kiosk ID check via KioskService.
            var service = new KioskService();

            return service.KioskIDCheck(shopNo, receiveParam);
        }

        private ResultParameter KioskPayment(int shopNo, ReceiveKioskPayment? receiveParam)
        {
            // Kiosk payments go to PaymentService, not KioskService.
            var service = new PaymentService();

            return service.KioskPayment(shopNo, receiveParam);
        }

        private ResultParameter KioskPaymentCancel(int shopNo, ReceiveKioskPaymentCancel? receiveParam)
        {
            // Kiosk payment cancel via PaymentService.
            var service = new PaymentService();

            return service.KioskPaymentCancel(shopNo, receiveParam);
        }

        private ResultParameter KioskPaymentCancelCheck(int shopNo, ReceiveKioskPaymentCancelCheck? receiveParam)
        {
            // Mapped from the constant KIOSK_PAYMENT_CANCEL_CEHCK, spelled that way in the table.
            var service = new PaymentService();

            return service.KioskPaymentCancelCheck(shopNo, receiveParam);
        }

        private ResultParameter KioskCashWithdrawalByCounter(int shopNo, ReceiveKioskCashWithdrawal? receiveParam)
        {
            // Shares ReceiveKioskCashWithdrawal with the kiosk-initiated variant below.
            var service = new KioskService();

            return service.KioskCashWithdrawalByCounter(shopNo, receiveParam);
        }

        private ResultParameter KioskCashWithdrawalByKiosk(int shopNo, ReceiveKioskCashWithdrawal? receiveParam)
        {
            // Differs from the counter-initiated variant only in the service method it calls.
            var service = new KioskService();

            return service.KioskCashWithdrawalByKiosk(shopNo, receiveParam);
        }

        private ResultParameter KioskUnsentData(int shopNo, ReceiveKioskUnsentData? receiveParam)
        {
            // Forwards unsent kiosk data to KioskService.
            var service = new KioskService();

            return service.KioskUnsentData(shopNo, receiveParam);
        }

        private ResultParameter KioskChangeCashNotify(int shopNo, ReceiveKioskChangeCashNotify? receiveParam)
        {
            // Forwards the change-cash notification to KioskService.
            var service = new KioskService();

            return service.KioskChangeCashNotify(shopNo, receiveParam);
        }

        private ResultParameter KioskTicketList(int shopNo, ReceiveKioskTicketList? receiveParam)
        {
            // Kiosk ticket list from KioskService.
            var service = new KioskService();

            return service.KioskTicketList(shopNo, receiveParam);
        }

        private ResultParameter KioskRefundInfo(int shopNo, ReceiveKioskRefundInfo? receiveParam)
        {
            // Kiosk refund info from KioskService.
            var service = new KioskService();

            return service.KioskRefundInfo(shopNo, receiveParam);
        }

        private ResultParameter KioskPaymentRenlarenPay(int shopNo, ReceiveKioskPaymentRenlarenPay? receiveParam)
        {
            // Kiosk Renlaren payment via PaymentService.
            var service = new PaymentService();

            return service.KioskPaymentRenlarenPay(shopNo, receiveParam);
        }

        #endregion

        #region 피카 플레이

        /// <summary>
        /// 피카 플레이 로그인 시작
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveParam"></param>
        /// <returns></returns>
        private ResultParameter JallaFenLogin(int shopNo, ReceiveJallaFenLogin? receiveParam)
        {
            // Target of JALLAFEN_LOGIN. It lives in TableStartService alongside the other logins.
            var service = new TableStartService();

            return service.JallaFenLogin(shopNo, receiveParam);
        }

        /// <summary>
        /// 피카 플레이 예약
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveParam"></param>
        /// <returns></returns>
        private ResultParameter JallaFenReserve(int shopNo, ReceiveJallaFenReserve? receiveParam)
        {
            // Reservation handled by TableStartService with a ReceiveJallaFenReserve payload.
            var service = new TableStartService();

            return service.JallaFenReserve(shopNo, receiveParam);
        }

        /// <summary>
        /// 사용자 마이페이지 주문 PG 결제
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="receiveParam"></param>
        /// <returns></returns>
        private ResultParameter ClientPaymentAlvafenPay(int shopNo, ReceiveJallaFenPaymentAlvafenPay? receiveParam)
        {
            // Target of JALLAFEN_PAY_ALVAFEN_PAY. Its request type is also read by the combined
            // Alvafen-and-Renlaren command.
            var service = new PaymentService();

            return service.ClientPaymentAlvafenPay(shopNo, receiveParam);
        }

        private ResultParameter ClientPaymentAlvafenPayAndRenlarenPay(int shopNo, ReceiveJallaFenPaymentAlvafenPay? receiveParam)
        {
            // The combined payment, using the same request type as ClientPaymentAlvafenPay.
            var service = new PaymentService();

            return service.ClientPaymentAlvafenPayAndRenlarenPay(shopNo, receiveParam);
        }

        private ResultParameter AlvafenOrderPayment(int shopNo, ReceiveJallaFenPaymentAlvafenOrder? receiveParam)
        {
            // Target of PICAORDER_PAYMENT. The table maps all four PICAORDER commands to these
            // Alvafen order wrappers.
            var service = new PaymentService();

            return service.AlvafenOrderPayment(shopNo, receiveParam);
        }

        private ResultParameter AlvafenOrderPaymentDetail(int shopNo, ReceiveJallaFenPaymentAlvafenOrderDetail? receiveParam)
        {
            // The order payment detail, reached through PICAORDER_PAYMENT_DETAIL.
            var service = new PaymentService();

            return service.AlvafenOrderPaymentDetail(shopNo, receiveParam);
        }

        private ResultParameter AlvafenOrderPaymentCancel(int shopNo, ReceiveJallaFenPaymentAlvafenOrderCancel? receiveParam)
        {
            // The order payment cancel, reached through PICAORDER_PAYMENT_CANCEL.
            var service = new PaymentService();

            return service.AlvafenOrderPaymentCancel(shopNo, receiveParam);
        }

        private ResultParameter AlvafenOrderTabletPayment(int shopNo, ReceiveJallaFenPaymentAlvafenOrderTablet? receiveParam)
        {
            // The tablet order payment, reached through PICAORDER_TABLET_PAYMENT.
            var service = new PaymentService();

            return service.AlvafenOrderTabletPayment(shopNo, receiveParam);
        }

        #endregion

        #region 웹서비스

        private ResultParameter WebStoreHome(int shopNo, ReceiveWebStoreHome? receiveParam)
        {
            // Every web-service command goes through WebStoreService, with its own request type
            // and a new instance per call.
            var service = new WebStoreService();

            return service.WebStoreHome(shopNo, receiveParam);
        }
        private ResultParameter WebStoreHomeKiosk(int shopNo, ReceiveWebStoreHomeKiosk? receiveParam)
        {
            // Kiosk view of the web store home.
            var service = new WebStoreService();

            return service.WebStoreHomeKiosk(shopNo, receiveParam);
        }
        private ResultParameter WebStoreHomeHandover(int shopNo, ReceiveWebStoreHomeHandover? receiveParam)
        {
            // Handover view of the web store home.
            var service = new WebStoreService();

            return service.WebStoreHomeHandover(shopNo, receiveParam);
        }
        private ResultParameter WebStoreSale(int shopNo, ReceiveWebStoreSale? receiveParam)
        {
            // Sales query.
            var service = new WebStoreService();

            return service.WebStoreSale(shopNo, receiveParam);
        }
        private ResultParameter WebStoreSaleDay(int shopNo, ReceiveWebStoreSaleDay? receiveParam)
        {
            // Daily sales query.
            var service = new WebStoreService();

            return service.WebStoreSaleDay(shopNo, receiveParam);
        }
        private ResultParameter WebStoreSaleDetail(int shopNo, ReceiveWebStoreSaleDetail? receiveParam)
        {
            // Sales detail query.
            var service = new WebStoreService();

            return service.WebStoreSaleDetail(shopNo, receiveParam);
        }
        private ResultParameter WebStoreStat(int shopNo, ReceiveWebStoreStat? receiveParam)
        {
            // Statistics query.
            var service = new WebStoreService();

            return service.WebStoreStat(shopNo, receiveParam);
        }
        private ResultParameter WebStoreStatTicketSale(int shopNo, ReceiveWebStoreStatTicketSale? receiveParam)
        {
            // Ticket sale statistics.
            var service = new WebStoreService();

            return service.WebStoreStatTicketSale(shopNo, receiveParam);
        }
        private ResultParameter WebStoreStatGoodsSale(int shopNo, ReceiveWebStoreStatGoodsSale? receiveParam)
        {
            // Goods sale statistics.
            var service = new WebStoreService();

            return service.WebStoreStatGoodsSale(shopNo, receiveParam);
        }
        private ResultParameter WebStoreStatUseGame(int shopNo, ReceiveWebStoreStatUseGame? receiveParam)
        {
            // Game usage statistics.
            var service = new WebStoreService();

            return service.WebStoreStatUseGame(shopNo, receiveParam);
        }
        private ResultParameter WebStoreTotalSale(int shopNo, ReceiveWebStoreTotalSale? receiveParam)
        {
            // Total sales query.
            var service = new WebStoreService();

            return service.WebStoreTotalSale(shopNo, receiveParam);
        }
        private ResultParameter WebStoreSaleCondition(int shopNo, ReceiveWebStoreSaleCondition? receiveParam)
        {
            // Sale condition query.
            var service = new WebStoreService();

            return service.WebStoreSaleCondition(shopNo, receiveParam);
        }
        private ResultParameter WebStoreStatPcRate(int shopNo, ReceiveWebStoreStatPcRate? receiveParam)
        {
            // PC rate statistics.
            var service = new WebStoreService();

            return service.WebStoreStatPcRate(shopNo, receiveParam);
        }
        private ResultParameter WebStoreStatMember(int shopNo, ReceiveWebStoreStatMember? receiveParam)
        {
            // Member statistics.
            var service = new WebStoreService();

            return service.WebStoreStatMember(shopNo, receiveParam);
        }

        private ResultParameter WebStoreDailySale(int shopNo, ReceiveWebStoreDailySale? receiveParam)
        {
            // Daily sale list.
            var service = new WebStoreService();

            return service.WebStoreDailySale(shopNo, receiveParam);
        }
        private ResultParameter WebStoreCashInOutItem(int shopNo, ReceiveWebStoreCashInOutItem? receiveParam)
        {
            // Cash in and out items.
            var service = new WebStoreService();

            return service.WebStoreCashInOutItem(shopNo, receiveParam);
        }
        private ResultParameter WebStoreHandover(int shopNo, ReceiveWebStoreHandover? receiveParam)
        {
            // Web store handover data.
            var service = new WebStoreService();

            return service.WebStoreHandover(shopNo, receiveParam);
        }
        private ResultParameter WebStoreMemberUseState(int shopNo, ReceiveWebStoreMemberUseState? receiveParam)
        {
            // Member use state.
            var service = new WebStoreService();

            return service.WebStoreMemberUseState(shopNo, receiveParam);
        }
        private ResultParameter WebStoreStatMemberAnalysis(int shopNo, ReceiveWebStoreStatMemberAnalysis? receiveParam)
        {
            // Member analysis statistics.
            var service = new WebStoreService();

            return service.WebStoreStatMemberAnalysis(shopNo, receiveParam);
        }
        private ResultParameter WebStorePcUseState(int shopNo, ReceiveWebStorePcUseState? receiveParam)
        {
            // PC use state, the last entry in the dispatch table.
            var service = new WebStoreService();

            return service.WebStorePcUseState(shopNo, receiveParam);
        }
        #endregion
    }
}
