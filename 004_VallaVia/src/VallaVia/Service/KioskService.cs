/*
 * Settles a kiosk's cash for one shop. It takes the amounts the kiosk reports, optionally records
 * a cash-in/out and a system log, then gathers sales, refunds and note/coin counts since the
 * previous settlement, and writes one withdrawal record plus a safe log. The previous settlement,
 * read through GetLatestKioskWithdrawInfo, supplies the window's start time, its last kiosk
 * transaction id and the money and counts carried forward. The new record stores nowTime and the
 * incoming kioskTid, so the next call starts where this one ended. Any exception becomes a false
 * result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dapper;
using VallaVia.Core;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class KioskService
    {
        /// <summary>
        /// Returns true once both log inserts have run. It returns false when the cash-in/out step
        /// fails or anything throws. systemLogList holds the system log entries created during this
        /// call.
        /// </summary>
        public bool KioskWithdrawal_Lite(int shopNo, ReceiveKioskCashWithdrawal receiveData, KioskInfo kioskInfo, out List<ResultSystemLog> systemLogList)
        {
            CommonService commonService = new CommonService();
            SystemLogService systemLogService = new SystemLogService();
            // Assigned before the try block, so the out parameter is set even when the method
            // returns false.
            systemLogList = new List<ResultSystemLog>();

            int kioskNo = receiveData.KioskNo;
            string kioskTid = receiveData.KioskTid;
            int totalBankMoney = receiveData.TotalBankMoney;
            int pcCharge = receiveData.PcCharge;
            int giftCardCharge = receiveData.GiftCardCharge;
            int requestTime = HelperCommon.NullVal(receiveData.RequestTime, 0);
            int depositSafe = receiveData.DepositSafe;
            int paperSafe = receiveData.PaperSafe;
            string safeCheckFlag = receiveData.SafeCheckFlag;
            int paperSafeCoin = receiveData.PaperSafe_Coin;
            int coinSafeCoin = receiveData.CoinSafe_Coin;
            int counterNo = receiveData.CounterNo;
            string adminName = receiveData.AdminName;

            try
            {
                // Read before the safe counts are built; its CoinOutUse and CoinSafeUse values
                // decide whether 500-unit deposit counts are kept.
                KioskChangeSet kioskChangeSet = commonService.GetKioskChangeSet(shopNo, kioskNo);
                string visitKey = HelperCommon.GetVisitKey(); //방문의 고유 key
                string ticketKey = HelperCommon.GetTicketKey(); //지폐의 고유 key
                string nowTime = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss}";

                int totInsertMoney = 0;
                int totChangeMoney = 0;
                int depositMoney = 0;
                int paperMoney = 0;

                string isDeposit = "0";
                string isPaper = "0";

                // safeCheckFlag must have at least two characters. The first is the deposit-safe
                // flag and the second is the paper-safe flag. A shorter or null value throws and
                // ends in the catch, returning false.
                isDeposit = safeCheckFlag.Substring(0, 1);
                isPaper = safeCheckFlag.Substring(1, 1);

                // With flag "0" the reported safe amount moves into depositMoney and the recorded
                // DepositSafe becomes 0. depositMoney later goes into NextMoney, which the next
                // settlement reads back as its insurance money. Example: depositSafe 30000 with
                // flag "0" gives DepositSafe 0 and NextMoney 30000 or more.
                if (isDeposit == "0")
                {
                    depositMoney = depositSafe;
                    depositSafe = 0;
                }

                if (isPaper == "0")
                {
                    paperMoney = paperSafe;
                    paperSafe = 0;
                }


                // The cash-in/out record and its system log are written only when the kiosk has
                // CashInOutCheck set to 1. A failed write stops the settlement before any
                // withdrawal data is read or saved.
                if (kioskInfo.CashInOutCheck == 1)
                {
                    if (!KioskWithdrawalCashInOut(shopNo, kioskNo, kioskInfo.KioskName, nowTime, visitKey, ticketKey, totalBankMoney, adminName))
                    {
                        return false;
                    }

                    string contents = kioskInfo.KioskName + $" [{HelperCommon.AddComma(totalBankMoney)}원] 정산";
                    ResultSystemLog resultSystemLog_OutCredit = systemLogService.SetSystemLog_Kiosk(shopNo, 0, SystemLogCateEnum.KIOSK_WITHDRAW, contents, 0, "", 0, kioskNo, adminName);
                    systemLogList.Add(resultSystemLog_OutCredit);
                }

                string lastWithdrawTime = "";
                string lastMaxKioskTid = "";
                int lastInsuMoney = 0;
                // A KioskNo above 0 means a previous settlement exists. Its EndTime, MaxKioskTid
                // and NextMoney become this settlement's start time, lower transaction bound and
                // insurance money.
                KioskWithdrawInfo latestKioskWithdrawInfo = GetLatestKioskWithdrawInfo(shopNo, kioskNo);
                if (latestKioskWithdrawInfo.KioskNo > 0)
                {
                    lastWithdrawTime = latestKioskWithdrawInfo.EndTime;
                    lastMaxKioskTid = latestKioskWithdrawInfo.MaxKioskTid;
                    lastInsuMoney = latestKioskWithdrawInfo.NextMoney; // 보험금은 이번 정산후 금액이 다음 정산시 보험금이 되므로
                }
                else
                {
                    // With no previous settlement, the window opens at the kiosk's registration
                    // date and covers every transaction id above "0".
                    lastWithdrawTime = kioskInfo.RegDate;
                    lastMaxKioskTid = "0";
                    lastInsuMoney = 0; // 테스트 시작 경우 0 으로 시작하므로
                }


                //판매 및 콘텐츠 데이타
                GetKioskWithdrawSaleData(shopNo, kioskNo, lastMaxKioskTid, kioskTid, out int salePc, out int saleGoods, out int saleCashIn, out int saleContents);

                //환불 데이타
                int refundMoney = GetKioskWithdrawRefundData(shopNo, kioskNo, lastMaxKioskTid, kioskTid);

                // 키오스크 정산 데이타
                KioskWithdrawInfo kioskWithdrawInfo = new KioskWithdrawInfo();
                // Sales and refunds above were read for transaction ids between lastMaxKioskTid
                // and kioskTid. Storing kioskTid as MaxKioskTid makes it the lower bound of the
                // next settlement.
                kioskWithdrawInfo.ShopNo = shopNo;
                kioskWithdrawInfo.KioskNo = kioskNo;
                kioskWithdrawInfo.StartTime = lastWithdrawTime;
                kioskWithdrawInfo.EndTime = nowTime;
                kioskWithdrawInfo.MaxKioskTid = kioskTid;
                kioskWithdrawInfo.PcCharge = salePc;
                kioskWithdrawInfo.GoodsCharge = saleGoods;
                kioskWithdrawInfo.ContentsCharge = saleContents;
                kioskWithdrawInfo.WithdrawMoney = totalBankMoney;
                kioskWithdrawInfo.InsuMoney = lastInsuMoney;
                // isDeposit and isPaper come straight from the flag characters. A non-digit
                // character makes int.Parse throw, which returns false.
                kioskWithdrawInfo.DepositCheck = int.Parse(isDeposit);
                kioskWithdrawInfo.PaperCheck = int.Parse(isPaper);
                kioskWithdrawInfo.DepositSafe = depositSafe;
                kioskWithdrawInfo.PaperSafe = paperSafe;
                kioskWithdrawInfo.RefundMoney = refundMoney;
                kioskWithdrawInfo.CashInOutCheck = kioskInfo.CashInOutCheck;
                kioskWithdrawInfo.RegAdmin = adminName;


                // The safe query covers the period from the previous settlement's end (StartTime)
                // up to nowTime (RegDate).
                DbConnection dbCon = new DbConnection();
                QueryManager queryManager = new QueryManager();
                var dynamicParameters = new DynamicParameters();
                dynamicParameters.Add("ShopNo", shopNo);
                dynamicParameters.Add("KioskNo", kioskNo);
                dynamicParameters.Add("StartTime", lastWithdrawTime);
                dynamicParameters.Add("RegDate", nowTime);

                string sql = queryManager.GetQuery(KioskSql.SelectKioskWithdrawSafeInfo);
                // If no query text is found, the count fields stay unset and both totals stay 0.
                // The record is still written.
                if (sql != null)
                {
                    IEnumerable<dynamic> result = dbCon.Query<dynamic>(sql, dynamicParameters);
                    if (result.Count() > 0)
                    {
                        // Only the first returned row is used, because of the break at the end of
                        // the loop body.
                        foreach (var aRecord in result)
                        {
                            int deposit50000Cnt = HelperCommon.NullVal(aRecord.Insert50000Cnt, 0);

                            int deposit10000Cnt = HelperCommon.NullVal(aRecord.Insert10000Cnt, 0);
                            int deposit5000Cnt = HelperCommon.NullVal(aRecord.Insert5000Cnt, 0);
                            int deposit1000Cnt = HelperCommon.NullVal(aRecord.Insert1000Cnt, 0);
                            int deposit500Cnt = HelperCommon.NullVal(aRecord.Insert500Cnt, 0);
                            int deposit100Cnt = HelperCommon.NullVal(aRecord.Insert100Cnt, 0);
                            int transfer10000Cnt = HelperCommon.NullVal(aRecord.Change10000Cnt, 0);
                            int transfer5000Cnt = HelperCommon.NullVal(aRecord.Change5000Cnt, 0);
                            int transfer1000Cnt = HelperCommon.NullVal(aRecord.Change1000Cnt, 0);
                            int transfer500Cnt = HelperCommon.NullVal(aRecord.Change500Cnt, 0);
                            int transfer100Cnt = HelperCommon.NullVal(aRecord.Change100Cnt, 0);

                            // Values each deposit count by its unit. Example: two 50000, three
                            // 1000 and four 100 give 100000 + 3000 + 400 = 103400.
                            totInsertMoney = deposit50000Cnt * 50000 + deposit10000Cnt * 10000;
                            totInsertMoney += deposit5000Cnt * 5000 + deposit1000Cnt * 1000;
                            totInsertMoney += deposit500Cnt * 500 + deposit100Cnt * 100;

                            totChangeMoney = transfer10000Cnt * 10000 + transfer5000Cnt * 5000 + transfer1000Cnt * 1000;
                            totChangeMoney += transfer500Cnt * 500 + transfer100Cnt * 100;
                            // The change total adds the change counts of the previous settlement
                            // to this period's counts.
                            totChangeMoney += (latestKioskWithdrawInfo.Transfer10000Cnt * 10000 + latestKioskWithdrawInfo.Transfer5000Cnt * 5000 + latestKioskWithdrawInfo.Transfer1000Cnt * 1000 + latestKioskWithdrawInfo.Transfer500Cnt * 500 + latestKioskWithdrawInfo.Transfer100Cnt * 100);
                            // Deposit counts carry forward and accumulate only while the deposit
                            // safe is flagged "0". Otherwise they are left unset on the new
                            // record.
                            if (isDeposit == "0")
                            {
                                kioskWithdrawInfo.Deposit50000Cnt = deposit50000Cnt + latestKioskWithdrawInfo.Deposit50000Cnt;
                                kioskWithdrawInfo.Deposit10000Cnt = deposit10000Cnt + latestKioskWithdrawInfo.Deposit10000Cnt;
                                kioskWithdrawInfo.Deposit5000Cnt = deposit5000Cnt + latestKioskWithdrawInfo.Deposit5000Cnt;
                                kioskWithdrawInfo.Deposit1000Cnt = deposit1000Cnt + latestKioskWithdrawInfo.Deposit1000Cnt;
                                // 500-unit deposits are kept only when CoinOutUse is 2 and
                                // CoinSafeUse is 1. In every other case Deposit500Cnt is written
                                // as 0, while the 100-unit count always accumulates.
                                if (kioskChangeSet.CoinOutUse == 2 && kioskChangeSet.CoinSafeUse == 1)
                                {
                                    kioskWithdrawInfo.Deposit500Cnt = deposit500Cnt + latestKioskWithdrawInfo.Deposit500Cnt;
                                    kioskWithdrawInfo.Deposit100Cnt = deposit100Cnt + latestKioskWithdrawInfo.Deposit100Cnt;
                                }
                                else
                                {
                                    kioskWithdrawInfo.Deposit500Cnt = 0;
                                    kioskWithdrawInfo.Deposit100Cnt = deposit100Cnt + latestKioskWithdrawInfo.Deposit100Cnt;
                                }
                            }

                            // Paper transfer counts accumulate under the paper flag "0", but only
                            // the 10000, 5000 and 1000 units. The 500 and 100 transfer counts are
                            // not set here.
                            if (isPaper == "0")
                            {
                                kioskWithdrawInfo.Transfer10000Cnt = transfer10000Cnt + latestKioskWithdrawInfo.Transfer10000Cnt;
                                kioskWithdrawInfo.Transfer5000Cnt = transfer5000Cnt + latestKioskWithdrawInfo.Transfer5000Cnt;
                                kioskWithdrawInfo.Transfer1000Cnt = transfer1000Cnt + latestKioskWithdrawInfo.Transfer1000Cnt;
                            }
                            break;
                        }
                    }
                    else
                    {
                        // With no rows for the period, the change total consists only of the
                        // previous settlement's carried change counts.
                        totChangeMoney = latestKioskWithdrawInfo.Transfer10000Cnt * 10000;
                        totChangeMoney += latestKioskWithdrawInfo.Transfer5000Cnt * 5000 + latestKioskWithdrawInfo.Transfer1000Cnt * 1000;
                        totChangeMoney += latestKioskWithdrawInfo.Transfer500Cnt * 500 + latestKioskWithdrawInfo.Transfer100Cnt * 100;
                        if (isPaper == "0")
                        {
                            kioskWithdrawInfo.Transfer10000Cnt = latestKioskWithdrawInfo.Transfer10000Cnt;
                            kioskWithdrawInfo.Transfer5000Cnt = latestKioskWithdrawInfo.Transfer5000Cnt;
                            kioskWithdrawInfo.Transfer1000Cnt = latestKioskWithdrawInfo.Transfer1000Cnt;
                        }
                    }
                }

                // Only safe amounts whose flag was "0" reach NextMoney, because the other branches
                // left depositMoney and paperMoney at 0.
                kioskWithdrawInfo.NextMoney = depositMoney + paperMoney;
                // The banked total minus what remains in depositSafe and paperSafe after the flag
                // handling. Example: banked 50000, depositSafe 30000 with flag "1", paperSafe
                // cleared by flag "0" gives 50000 - 30000 = 20000.
                kioskWithdrawInfo.LossMoney = totalBankMoney - (depositSafe + paperSafe);    // [이상금액]
                kioskWithdrawInfo.TotInsertMoney = totInsertMoney;
                kioskWithdrawInfo.TotChangeMoney = totChangeMoney;

                // The withdrawal record is inserted before the safe log. Both run outside any
                // shared transaction shown here.
                SetKioskWithdrawLogInsert(kioskWithdrawInfo);
                SetKioskWithdrawSafeLogInsert_Lite(shopNo, kioskNo, lastWithdrawTime, nowTime, depositMoney, paperMoney, safeCheckFlag);

                return true;

            }
            catch
            {
                // Every exception ends here, including parsing errors and failures after the
                // cash-in/out step has already been written.
                return false;
            }



        }
    }
}
