/*
 * Records one kiosk cash withdrawal (settlement) for a shop and returns true once both settlement
 * log inserts have run. The period it covers starts where the latest stored withdrawal record
 * ended, or at the kiosk's registration date if there is none, and ends now. Note and coin counts
 * for that period come from two queries and are added to the previous record's running counts.
 * When cash in/out settlement is enabled, a matching cash-flow entry is written and a system log
 * is collected for the caller. Any exception makes the method return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;
using MySql.Data.MySqlClient;
using VallaVia.Core;

namespace VallaVia.Service {
public partial class KioskService {
/// <summary>
/// Returns false when the cash in/out entry fails or anything throws. systemLogList holds at most
/// one entry, added only when CashInOutCheck is 1.
/// </summary>
public bool KioskWithdrawal(int shopNo, ReceiveKioskCashWithdrawal receiveData, KioskInfo kioskInfo, out List<ResultSystemLog> systemLogList) {
    CommonService commonService = new CommonService();
    SystemLogService systemLogService = new SystemLogService();
    // Assigned before the try block so the out parameter is always set, even when the method
    // returns false.
    systemLogList = new List<ResultSystemLog>();
    int kioskNo = receiveData.KioskNo;
    string kioskTid = receiveData.KioskTid;
    int totalBankMoney = receiveData.TotalBankMoney;
    int pcCharge = receiveData.PcCharge;
    int giftCardCharge = receiveData.GiftCardCharge;
    int refundMoney = receiveData.RefundMoney;
    string requestTime = receiveData.RequestTime;
    int depositSafe = receiveData.DepositSafe;
    int paperSafe = receiveData.PaperSafe;
    int coinSafe = receiveData.CoinSafe;
    string safeCheckFlag = receiveData.SafeCheckFlag;
    int paperSafe_Coin = receiveData.PaperSafe_Coin;
    int coinSafe_Coin = receiveData.CoinSafe_Coin;
    int counterNo = receiveData.CounterNo;
    string adminName = receiveData.AdminName;

    // The first three characters of SafeCheckFlag drive the rest of the method. If the flag is
    // null or shorter than three characters, Substring throws and the catch below returns false.
    try {
        //송금지폐 설정 확인
        KioskChangeSet kioskChangeSet = commonService.GetKioskChangeSet(shopNo, kioskNo);
        // Both keys are generated with argument 0. They are used only by the cash in/out entry.
        string visitKey = HelperCommon.GetVisitKey(0);
        string ticketKey = HelperCommon.GetTicketKey(0);
        // This one timestamp is the end of the settlement period. It is also the start of the next
        // one, because the next call reads it back as EndTime.
        string cateTime = string.Format("{0:yyyy-MM-dd HH:mm:ss}", DateTime.Now);

        int insertMoney = 0;
        int changeMoney = 0;
        int originDepositSafe = 0;
        int originPaperSafe = 0;
        int originCoinSafe = 0;

        string depositCheck = "0";
        string paperCheck = "0";
        string coinCheck = "0";

        // Position 0 is the deposit safe, position 1 the paper safe and position 2 the coin safe.
        depositCheck = safeCheckFlag.Substring(0, 1);
        paperCheck = safeCheckFlag.Substring(1, 1);
        coinCheck = safeCheckFlag.Substring(2, 1);

        // For a "0" safe, its reported amount moves into the carried-over total and is left out of
        // the loss calculation. Example: flag "010", deposit 30000, paper 20000, coin 5000.
        // Deposit and coin are zeroed, so NextMoney = 30000 + 0 + 5000 = 35000 and LossMoney =
        // totalBankMoney - 20000.
        if (depositCheck == "0") {
            originDepositSafe = depositSafe;
            depositSafe = 0;
        }
        if (paperCheck == "0") {
            originPaperSafe = paperSafe;
            paperSafe = 0;
        }
        if (coinCheck == "0") {
            originCoinSafe = coinSafe;
            coinSafe = 0;
        }

        //키오스크 입출금 정산 사용 (정산 테이블에 입출금 정산 데이터 추가)
        if (kioskInfo.CashInOutCheck == 1) {
            // This runs before any withdrawal record is written. A false result here ends the
            // method with nothing else recorded.
            if (!KioskWithdrawalCashInOut(shopNo, kioskNo, kioskInfo.KioskName, cateTime, visitKey, ticketKey, totalBankMoney, adminName)) {
                return false;
            }

            //시스템 로그
            string logText = kioskInfo.KioskName + string.Format(" [{0}원] 정산", HelperCommon.AddComma(totalBankMoney));
            // The log entry is only collected here. Writing or sending it is left to the caller.
            ResultSystemLog systemLog = systemLogService.SetSystemLog_Kiosk(shopNo, 0, SystemLogCateEnum.KIOSK_WITHDRAW, logText, 0, "", 0, kioskNo, adminName);
            systemLogList.Add(systemLog);
        }

        string preEndTime = "";
        string preTid = "";
        int insuMoney = 0;    //보험금

        // A KioskNo of 0 on the returned record is taken to mean there is no earlier withdrawal
        // for this kiosk.
        KioskWithdrawInfo preKioskWithdrawInfo = this.GetLatestKioskWithdrawInfo(shopNo, kioskNo);
        // The previous EndTime and MaxKioskTid continue the chain of periods. The previous
        // NextMoney becomes this period's InsuMoney.
        if (preKioskWithdrawInfo.KioskNo > 0) {
            preEndTime = preKioskWithdrawInfo.EndTime;
            preTid = preKioskWithdrawInfo.MaxKioskTid;
            insuMoney = preKioskWithdrawInfo.NextMoney;
        }
        else {
            //첫 정산일 경우 키오스크 설치일자부터
            preEndTime = kioskInfo.RegDate;
            preTid = "0";
            insuMoney = 0;
        }

        int totPcCharge = 0;
        int totGoodsCharge = 0;
        int totContentsCharge = 0;
        // Sales are totalled by transaction range (preTid to kioskTid), not by time. The discarded
        // output is not stored.
        this.GetKioskWithdrawSaleData(shopNo, kioskNo, preTid, kioskTid, out totPcCharge, out totGoodsCharge, out _, out totContentsCharge);

        //키오스크 정산내역 기록
        KioskWithdrawInfo data = new KioskWithdrawInfo();
        data.ShopNo = shopNo;
        data.KioskNo = kioskNo;
        data.StartTime = preEndTime;
        data.EndTime = cateTime;
        data.MaxKioskTid = kioskTid;
        data.PcCharge = totPcCharge;
        data.GoodsCharge = totGoodsCharge;
        data.ContentsCharge = totContentsCharge;
        data.WithdrawMoney = totalBankMoney;
        data.InsuMoney = insuMoney;
        // Each check character must be a digit, otherwise int.Parse throws and the method returns
        // false.
        data.DepositCheck = int.Parse(depositCheck);
        data.PaperCheck = int.Parse(paperCheck);
        data.CoinCheck = int.Parse(coinCheck);
        data.DepositSafe = depositSafe;
        data.PaperSafe = paperSafe;
        data.CoinSafe = coinSafe;
        data.CashInOutCheck = kioskInfo.CashInOutCheck;
        data.RegAdmin = adminName;

        DbConnection dbConnection = new DbConnection();
        QueryManager queryManager = new QueryManager();

        // These parameters bound the period from the previous end time to now. They are reused
        // unchanged for the coin query below.
        DynamicParameters dbParameter = new DynamicParameters();
        dbParameter.Add("ShopNo", shopNo);
        dbParameter.Add("KioskNo", kioskNo);
        dbParameter.Add("StartTime", preEndTime);
        dbParameter.Add("RegDate", cateTime);

        //정산 기간 동안 처리된 지폐수량
        string procedure = queryManager.GetQuery(KioskSql.SelectKioskWithdrawSafeInfo);
        // If no query text is found, insertMoney and changeMoney stay 0 and no note counts are
        // assigned.
        if (procedure != null) {
            var dbList = dbConnection.Query<dynamic>(procedure, dbParameter);
            // Only the first row is read, because the loop breaks after one pass.
            if (dbList.Count() > 0) {
                foreach (var dbData in dbList) {
                    // NullVal turns a missing (null) count into 0, so a period with no activity
                    // still adds up.
                    int Insert50000Cnt = HelperCommon.NullVal<int>(dbData.Insert50000Cnt, 0);
                    int Insert10000Cnt = HelperCommon.NullVal<int>(dbData.Insert10000Cnt, 0);
                    int Insert5000Cnt = HelperCommon.NullVal<int>(dbData.Insert5000Cnt, 0);
                    int Insert1000Cnt = HelperCommon.NullVal<int>(dbData.Insert1000Cnt, 0);
                    int Insert500Cnt = HelperCommon.NullVal<int>(dbData.Insert500Cnt, 0);
                    int Insert100Cnt = HelperCommon.NullVal<int>(dbData.Insert100Cnt, 0);
                    int Change10000Cnt = HelperCommon.NullVal<int>(dbData.Change10000Cnt, 0);
                    int Change5000Cnt = HelperCommon.NullVal<int>(dbData.Change5000Cnt, 0);
                    int Change1000Cnt = HelperCommon.NullVal<int>(dbData.Change1000Cnt, 0);
                    int Change500Cnt = HelperCommon.NullVal<int>(dbData.Change500Cnt, 0);
                    int Change100Cnt = HelperCommon.NullVal<int>(dbData.Change100Cnt, 0);

                    // Inserted value is each count times its face value. Example: two 50000 notes
                    // and three 1000 notes give 100000 + 3000 = 103000.
                    insertMoney = (Insert50000Cnt * 50000) + (Insert10000Cnt * 10000);
                    insertMoney += (Insert5000Cnt * 5000) + (Insert1000Cnt * 1000);
                    insertMoney += (Insert500Cnt * 500) + (Insert100Cnt * 100);

                    //정산 기간 동안 교환된 지폐내역
                    changeMoney = (Change10000Cnt * 10000) + (Change5000Cnt * 5000) + (Change1000Cnt * 1000);
                    changeMoney += (Change500Cnt * 500) + (Change100Cnt * 100);

                    //정산 기간 동안 가감 지폐수량
                    changeMoney += (preKioskWithdrawInfo.Transfer10000Cnt * 10000);
                    // The previous record's transfer counts are added to this period's change
                    // counts. Without them, changeMoney would show only the new change.
                    changeMoney += (preKioskWithdrawInfo.Transfer5000Cnt * 5000) + (preKioskWithdrawInfo.Transfer1000Cnt * 1000);
                    changeMoney += (preKioskWithdrawInfo.Transfer500Cnt * 500) + (preKioskWithdrawInfo.Transfer100Cnt * 100);

                    //지폐 잔량이 Null이 아닐 경우에만 table 업데이트
                    if (depositCheck == "0") {
                        // Deposit counts are running totals: this period's inserts plus the
                        // previous record's counts.
                        data.Deposit50000Cnt = Insert50000Cnt + preKioskWithdrawInfo.Deposit50000Cnt;
                        data.Deposit10000Cnt = Insert10000Cnt + preKioskWithdrawInfo.Deposit10000Cnt;
                        data.Deposit5000Cnt = Insert5000Cnt + preKioskWithdrawInfo.Deposit5000Cnt;
                        data.Deposit1000Cnt = Insert1000Cnt + preKioskWithdrawInfo.Deposit1000Cnt;
                        // In this coin mode (CoinOutUse 2, CoinSafeUse 1), 500 coins build up in
                        // the deposit count. Otherwise the 500 deposit count is reset to 0.
                        if (kioskChangeSet.CoinOutUse == 2 && kioskChangeSet.CoinSafeUse == 1) {
                            data.Deposit500Cnt = Insert500Cnt + preKioskWithdrawInfo.Deposit500Cnt;		//지폐 보충금 500원권 변경
                            data.Deposit100Cnt = Insert100Cnt + preKioskWithdrawInfo.Deposit100Cnt;
                        }
                        else {
                            data.Deposit500Cnt = 0;
                            data.Deposit100Cnt = Insert100Cnt + preKioskWithdrawInfo.Deposit100Cnt;
                        }
                    }

                    //정산 이후 남은 지폐수량
                    if (paperCheck == "0") {
                        // Only the 10000, 5000 and 1000 transfer counts are set here. The 500 and
                        // 100 counts are set by the coin query below.
                        data.Transfer10000Cnt = Change10000Cnt + preKioskWithdrawInfo.Transfer10000Cnt;
                        data.Transfer5000Cnt = Change5000Cnt + preKioskWithdrawInfo.Transfer5000Cnt;
                        data.Transfer1000Cnt = Change1000Cnt + preKioskWithdrawInfo.Transfer1000Cnt;
                    }
                    break;
                }
            }
            else {
                // With no activity rows, changeMoney is just the previous transfer balance and the
                // note counts are copied forward.
                changeMoney = (preKioskWithdrawInfo.Transfer10000Cnt * 10000);
                changeMoney += (preKioskWithdrawInfo.Transfer5000Cnt * 5000) + (preKioskWithdrawInfo.Transfer1000Cnt * 1000);
                changeMoney += (preKioskWithdrawInfo.Transfer500Cnt * 500) + (preKioskWithdrawInfo.Transfer100Cnt * 100);

                if (paperCheck == "0") {
                    data.Transfer10000Cnt = preKioskWithdrawInfo.Transfer10000Cnt;
                    data.Transfer5000Cnt = preKioskWithdrawInfo.Transfer5000Cnt;
                    data.Transfer1000Cnt = preKioskWithdrawInfo.Transfer1000Cnt;
                }
            }
        }

        //정산 기간 동안 처리된 동전수량
        if (coinCheck == "0") {
            // The coin query runs only when the coin safe flag is "0". Otherwise Transfer500Cnt
            // and Transfer100Cnt are not assigned here.
            procedure = queryManager.GetQuery(KioskSql.SelectKioskWithdrawSafeInfo_Coin);
            if (procedure != null) {
                var dbList = dbConnection.Query<dynamic>(procedure, dbParameter);
                if (dbList.Count() > 0) {
                    foreach (var dbData in dbList) {
                        int Insert500Cnt = HelperCommon.NullVal<int>(dbData.Insert500Cnt, 0);
                        int Insert100Cnt = HelperCommon.NullVal<int>(dbData.Insert100Cnt, 0);
                        int Change500Cnt = HelperCommon.NullVal<int>(dbData.Change500Cnt, 0);
                        int Change100Cnt = HelperCommon.NullVal<int>(dbData.Change100Cnt, 0);

                        // In this coin mode, the 500 transfer count stays at the previous value
                        // and 100 coins add only their change count. This matches the 500 inserts
                        // being counted under deposits above.
                        if (kioskChangeSet.CoinOutUse == 2 && kioskChangeSet.CoinSafeUse == 1) {
                            data.Transfer500Cnt = preKioskWithdrawInfo.Transfer500Cnt;
                            data.Transfer100Cnt = Change100Cnt + preKioskWithdrawInfo.Transfer100Cnt;
                        }
                        else {
                            // Outside that mode, both inserted and changed coins are added to the
                            // transfer counts. Example: 4 inserted, 2 changed and 10 previous 500
                            // coins give 16.
                            data.Transfer500Cnt = Insert500Cnt + Change500Cnt + preKioskWithdrawInfo.Transfer500Cnt;
                            data.Transfer100Cnt = Insert100Cnt + Change100Cnt + preKioskWithdrawInfo.Transfer100Cnt;
                        }
                        break;
                    }
                }
                else {
                    // With no coin rows, the previous coin transfer counts carry forward
                    // unchanged.
                    data.Transfer500Cnt = preKioskWithdrawInfo.Transfer500Cnt;
                    data.Transfer100Cnt = preKioskWithdrawInfo.Transfer100Cnt;
                }
            }
        }

        //정산 이후 잔량
        data.NextMoney = originDepositSafe + originPaperSafe + originCoinSafe;

        //정산 금액 - (입금 잔량 + 지폐 잔량 + 동전 잔량)
        data.LossMoney = totalBankMoney - (depositSafe + paperSafe + coinSafe);

        // Both totals stay 0 when the note query text is missing. changeMoney already includes the
        // previous transfer balance.
        data.TotInsertMoney = insertMoney;
        data.TotChangeMoney = changeMoney;

        //키오스크 정산내역
        SetKioskWithdrawLogInsert(data);

        //정산 기간 동안 지폐, 동전 정산내역
        SetKioskWithdrawSafeLogInsert(shopNo, kioskNo, preEndTime, cateTime, originDepositSafe, originPaperSafe, originCoinSafe, safeCheckFlag);

        // Returns true only after the withdrawal record and the per-safe log have been inserted,
        // in that order. The per-safe log gets the original safe amounts and the raw flag.
        return true;

    }
    catch {
        // Any exception, including a bad flag, a failed query or a failed insert, becomes a plain
        // false with no detail passed on.
        return false;
    }
}
}
}
