/*
 * Validates and records a counter handover for a shop, then makes the receiving admin the active
 * one. The latest handover row supplies the next handover number, the start of the period and the
 * money carried over. The client's start date and end time are checked against that row, and the
 * client's out, next and loss amounts must add up to the cash balance built from the period
 * report. Kiosk money is then worked out for each kiosk, and one AdminHandoverLog object feeds
 * both log inserts. After that come a system log entry, clean-up of goods orders and PC
 * calculation detail, and the access update for the new admin. Result codes are 0 on success, 797
 * when a check fails and 800 when the try block throws.
 */
using System;
using System.Collections.Generic;
using Dapper;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    public partial class MainService
    {
        /// <summary>
        /// Every return inside the try/catch adds "ResponseData" holding a
        /// ResultCounterHandoverSave; SystemLog, CalcMemberList and SafeMoeny are added only on the
        /// success path.
        /// </summary>
        public ResultParameter CounterHandoverSave(int shopNo, ReceiveCounterHandoverSave receiveData)
        {
            ResultParameter resultParameter = new ResultParameter();
            ResultCounterHandoverSave responseData = new ResultCounterHandoverSave();

            // These Trim calls run before the try block, so a null AdminName, CounterIP, FromAdmin
            // or ToAdmin throws out to the caller instead of returning code 800.
            string username = receiveData.AdminName.Trim();
            int counterNo = receiveData.CounterNo;
            string counterIP = receiveData.CounterIP.Trim();
            string fromAdmin = receiveData.FromAdmin.Trim();
            string toAdmin = receiveData.ToAdmin.Trim();
            string startDate = receiveData.StartDate;
            string regDate = receiveData.RegDate;
            long outMoney = receiveData.OutMoney;
            long nextMoney = receiveData.NextMoney;
            long lossMoney = receiveData.LossMoney;
            string memo = receiveData.Memo;

            try
            {
                // These defaults stand when a query returns no rows: handoverNo 0 makes the new
                // row number 1, and recentRegDate keeps its hard-coded text, which the start date
                // check then compares against.
                int handoverNo = 0;
                string recentRegDate = "2025-01-01 00:00:00";
                long insuMoney = 0;
                long pcMoney = 0;
                long goodsMoney = 0;
                long chargeMoney = 0;
                long refundPcMoney = 0;
                long refundGoodsMoney = 0;
                long pcCash = 0;
                long goodsCash = 0;
                long chargeCash = 0;
                long cashIn = 0;
                long cashOut = 0;
                long kioskPcMoney = 0;
                long kioskGoodsMoney = 0;
                long kioskContentsSaleMoney = 0;
                long kioskContentsSaleCash = 0;
                long kioskPcCash = 0;
                long kioskGoodsCash = 0;
                long kioskCashIn = 0;
                long kioskCashOut = 0;
                int discharge = 0;

                DbConnection dbCon = new DbConnection();
                QueryManager queryManager = new QueryManager();
                string strQry = "";

                strQry = queryManager.GetQuery(AdminHandoverLogSql.SelectRecentHandoverInfo);
                if (strQry != null)
                {
                    IEnumerable<dynamic> sqlResult = dbCon.Query<dynamic>(strQry, new DynamicParameters(new { ShopNo = shopNo }));
                    // If several rows come back, only the last row's values survive. The previous
                    // handover's NextMoney becomes this period's opening money, insuMoney.
                    foreach (var element in sqlResult)
                    {
                        handoverNo = (int)HelperCommon.NullVal(element.HandoverNo, 0);
                        recentRegDate = (string)HelperCommon.NullVal(element.RegDate, "");
                        insuMoney = (long)HelperCommon.NullVal(element.NextMoney, 0);
                    }
                }

                // This is a plain string comparison, so the client's StartDate must match the
                // stored RegDate text exactly, format included. This chains the new handover to
                // the one directly before it.
                if (startDate != recentRegDate)
                {
                    responseData.ResCode = 797;
                    responseData.ResMsg = "잘못된 데이터 입니다.";
                    resultParameter.AddProperty("ResponseData", responseData);
                    return resultParameter;
                }
                // DateTime.Parse throws on a null or unparsable regDate; that exception lands in
                // the catch and returns 800 rather than 797.
                if (DateTime.Parse(regDate) > DateTime.Now)
                {
                    responseData.ResCode = 797;
                    responseData.ResMsg = "잘못된 데이터 입니다.";
                    resultParameter.AddProperty("ResponseData", responseData);
                    return resultParameter;
                }

                strQry = queryManager.GetQuery(AdminHandoverLogSql.SelectHandoverReportInfo);
                if (strQry != null)
                {
                    // The report covers recentRegDate to regDate, the period since the previous
                    // handover; with no rows every amount stays 0.
                    IEnumerable<dynamic> sqlResult = dbCon.Query<dynamic>(strQry, new DynamicParameters(new { ShopNo = shopNo, StartDate = recentRegDate, EndDate = regDate }));
                    foreach (var element in sqlResult)
                    {
                        pcMoney = (long)HelperCommon.NullVal(element.PcMoney, 0);
                        refundPcMoney = (long)HelperCommon.NullVal(element.RefundPcMoney, 0);
                        goodsMoney = (long)HelperCommon.NullVal(element.GoodsMoney, 0);
                        refundGoodsMoney = (long)HelperCommon.NullVal(element.RefundGoodsMoney, 0);
                        chargeMoney = (long)HelperCommon.NullVal(element.ChargeMoney, 0);
                        pcCash = (long)HelperCommon.NullVal(element.PcCash, 0);
                        goodsCash = (long)HelperCommon.NullVal(element.GoodsCash, 0);
                        chargeCash = (long)HelperCommon.NullVal(element.ChargeCash, 0);
                        cashIn = (long)HelperCommon.NullVal(element.CashInMoney, 0);
                        cashOut = (long)HelperCommon.NullVal(element.CashOutMoney, 0);
                        kioskPcMoney = (long)HelperCommon.NullVal(element.KioskPcMoney, 0);
                        kioskGoodsMoney = (long)HelperCommon.NullVal(element.KioskGoodsMoney, 0);
                        kioskPcCash = (long)HelperCommon.NullVal(element.KioskPcCash, 0);
                        kioskGoodsCash = (long)HelperCommon.NullVal(element.KioskGoodsCash, 0);
                        kioskCashIn = (long)HelperCommon.NullVal(element.KioskCashInMoney, 0);
                        kioskCashOut = (long)HelperCommon.NullVal(element.KioskCashOutMoney, 0);
                        discharge = (int)HelperCommon.NullVal(element.DischargeMoney, 0);
                    }
                }

                // For example, insuMoney 100000, pcCash 50000, goodsCash 20000, chargeCash 0,
                // kioskPcCash 10000, kioskGoodsCash 0, cashIn 5000 and cashOut 0 give 100000 +
                // 60000 + 5000 = 165000.
                long totalMoney = insuMoney;
                totalMoney += pcCash + goodsCash + chargeCash - kioskPcCash - kioskGoodsCash;
                totalMoney += cashIn + cashOut - kioskCashIn - kioskCashOut;

                // Continuing that example, outMoney 65000, nextMoney 100000 and lossMoney 0 pass.
                // Any other split that does not sum to 165000 returns 797 before anything is
                // written.
                if (totalMoney != outMoney + nextMoney + lossMoney)
                {
                    responseData.ResCode = 797;
                    responseData.ResMsg = "금액을 정확하게 입력해 주세요.";
                    resultParameter.AddProperty("ResponseData", responseData);
                    return resultParameter;
                }

                // This query runs only after the balance check passes; its values feed
                // KioskContentsMoney and part of KioskSaleMoney, not the balance.
                strQry = queryManager.GetQuery(AdminHandoverLogSql.SelectKioskContentsSaleInfo);
                if (strQry != null)
                {
                    IEnumerable<dynamic> sqlResult = dbCon.Query<dynamic>(strQry, new DynamicParameters(new { ShopNo = shopNo, StartDate = recentRegDate, EndDate = regDate }));
                    foreach (var element in sqlResult)
                    {
                        kioskContentsSaleMoney = (long)HelperCommon.NullVal(element.KioskContentsSaleMoney, 0);
                        kioskContentsSaleCash = (long)HelperCommon.NullVal(element.KioskContentsSaleCash, 0);
                    }
                }

                long kioskInsuMoney = 0;
                long kioskOutMoney = 0;
                long kioskInsuMoney2 = 0;
                long kioskOutMoney2 = 0;
                long kioskInsuMoney3 = 0;
                long kioskOutMoney3 = 0;
                long kioskLossMoney = 0;

                strQry = queryManager.GetQuery(AdminHandoverLogSql.SelectKioskInfo);
                if (strQry != null)
                {
                    IEnumerable<dynamic> sqlResult = dbCon.Query<dynamic>(strQry, new DynamicParameters(new { ShopNo = shopNo }));
                    // idx counts kiosks in the order the query returns them and decides which of
                    // the three kiosk slots gets this kiosk's values.
                    int idx = 0;
                    int kioskNo = 0;
                    long kioskBankMoney = 0;
                    long kioskSafe = 0;
                    foreach (var element in sqlResult)
                    {
                        idx++;
                        kioskNo = (int)HelperCommon.NullVal(element.KioskNo, 0);
                        // kioskBankMoney is reset for each kiosk, so a kiosk that already has a
                        // recent safe record reports bank money 0 instead of the previous kiosk's
                        // figure.
                        kioskBankMoney = 0;

                        kioskSafe = GetRecentKioskSafeMoeny(shopNo, kioskNo, out int kioskExists);
                        // When GetRecentKioskSafeMoeny sets kioskExists to 0, the safe amount is
                        // rebuilt. The last withdrawal before recentRegDate gives an end time and
                        // its NextMoney, and kiosk cash sales from that end time up to
                        // recentRegDate are added to form the opening bank money.
                        if (kioskExists == 0)
                        {
                            string endTime = "2025-01-01 00:00:00";
                            long kioskWithdrawMoney = 0;
                            string strQry1 = queryManager.GetQuery(AdminHandoverLogSql.SelectRecentKioskWithdrawInfo);
                            if (strQry1 != null)
                            {
                                foreach (var element1 in dbCon.Query<dynamic>(strQry1, new DynamicParameters(new { ShopNo = shopNo, KioskNo = kioskNo, ChangeDate = recentRegDate })))
                                {
                                    endTime = (string)HelperCommon.NullVal(element1.EndTime, "");
                                    kioskWithdrawMoney = (long)HelperCommon.NullVal(element1.NextMoney, 0);
                                }
                            }
                            long kioskSaleCash = GetKioskSaleCash(shopNo, kioskNo, endTime, recentRegDate);
                            long kioskDepositSum = GetKioskWithdrawMoney(shopNo, kioskNo, recentRegDate, regDate, out int kioskDepositCount);

                            kioskBankMoney = kioskWithdrawMoney + kioskSaleCash;
                            // The result is the opening bank money, plus kiosk cash sales from
                            // recentRegDate to regDate, plus the kioskDepositCount out value,
                            // minus the withdrawal sum GetKioskWithdrawMoney returns for the same
                            // period.
                            kioskSafe = kioskBankMoney + GetKioskSaleCash(shopNo, kioskNo, recentRegDate, regDate) + kioskDepositCount - kioskDepositSum;

                            // kioskLossMoney adds up the kioskDepositCount of every rebuilt kiosk,
                            // including kiosks past the third.
                            kioskLossMoney += kioskDepositCount;
                        }

                        // Only the first three kiosks have slots; a fourth or later kiosk changes
                        // no slot field. A kiosk with an existing safe record fills its slot with
                        // bank money 0 and the safe amount GetRecentKioskSafeMoeny returned.
                        switch (idx)
                        {
                            case 1:
                                kioskInsuMoney = kioskBankMoney;
                                kioskOutMoney = kioskSafe;
                                break;
                            case 2:
                                kioskInsuMoney2 = kioskBankMoney;
                                kioskOutMoney2 = kioskSafe;
                                break;
                            case 3:
                                kioskInsuMoney3 = kioskBankMoney;
                                kioskOutMoney3 = kioskSafe;
                                break;
                        }
                    }
                }

                // One object feeds both inserts. HandoverNo is the previous number plus one, and
                // BankMoney stores totalMoney, which the check above has made equal to out + next
                // + loss. Flag is fixed at 1.
                AdminHandoverLog adminHandoverLog = new AdminHandoverLog
                {
                    ShopNo = shopNo,
                    HandoverNo = ++handoverNo,
                    StartDate = startDate,
                    RegDate = regDate,
                    FromAdmin = fromAdmin,
                    ToAdmin = toAdmin,
                    InsuMoney = insuMoney,
                    PcMoney = pcMoney,
                    GoodsMoney = goodsMoney,
                    ChargeMoney = chargeMoney,
                    RefundPcMoney = refundPcMoney,
                    RefundGoodsMoney = refundGoodsMoney,
                    CashInMoney = cashIn,
                    CashOutMoney = cashOut,
                    BankMoney = totalMoney,
                    OutMoney = outMoney,
                    NextMoney = nextMoney,
                    LossMoney = lossMoney,
                    Memo = memo,
                    Flag = 1,
                    DischargeMoney = discharge,
                    KioskInsuMoney = kioskInsuMoney,
                    KioskOutMoney = kioskOutMoney,
                    KioskInsuMoney2 = kioskInsuMoney2,
                    KioskOutMoney2 = kioskOutMoney2,
                    KioskInsuMoney3 = kioskInsuMoney3,
                    KioskOutMoney3 = kioskOutMoney3,
                    KioskSaleMoney = kioskPcMoney + kioskGoodsMoney + kioskContentsSaleMoney,
                    KioskContentsMoney = kioskContentsSaleMoney,
                    KioskCashInOutMoney = kioskCashIn + kioskCashOut,
                    KioskLossMoney = kioskLossMoney
                };

                // When GetQuery returns null, that statement is skipped without notice and the
                // method still goes on to report success.
                strQry = queryManager.GetQuery(AdminHandoverLogSql.InsertHandoverLog);
                if (strQry != null)
                {
                    dbCon.Execute(strQry, adminHandoverLog);
                }

                strQry = queryManager.GetQuery(AdminHandoverLogSql.InsertHandoverGoodsLog);
                if (strQry != null)
                {
                    dbCon.Execute(strQry, adminHandoverLog);
                }

                // The log text names the handing and receiving admins and is filed under the
                // ADMIN_HANDOVER category, with the counter number and IP attached.
                string strLogContent = string.Format("{0} → {1}로 인수인계", fromAdmin, toAdmin);
                SystemLogService systemLogService = new SystemLogService();
                ResultSystemLog resultSystemLog = systemLogService.SetSystemLog(shopNo, 0, SystemLogCateEnum.ADMIN_HANDOVER, strLogContent, 0, "", 0, username, counterNo, counterIP);

                // These clean-up steps run only after both handover inserts, clearing goods orders
                // and the PC calculation detail rows for this shop.
                SetGoodsOrderDelete(shopNo);

                strQry = queryManager.GetQuery(PcUseInfoSql.DeletePcInfoDetailCalcAll);
                if (strQry != null)
                {
                    dbCon.Execute(strQry, new DynamicParameters(new { ShopNo = shopNo }));
                }

                // The receiving admin's info supplies the grade for the access update, and the
                // admin number and grade sent back to the client.
                AdminInfo adminInfo = GetAdminInfo(shopNo, toAdmin);
                SetAdminAccessDate(shopNo, toAdmin, adminInfo.AdminGradeNo, counterNo);

                responseData.ResCode = 0;
                responseData.ResMsg = "성공";
                responseData.AdminName = toAdmin;
                responseData.AdminNo = adminInfo.AdminNo;
                responseData.AdminGradeNo = adminInfo.AdminGradeNo;

                resultParameter.AddProperty("ResponseData", responseData);
                // CalcMemberList and SafeMoeny are fetched after all writes, so they reflect the
                // state after the handover.
                resultParameter.AddListProperty("SystemLog", resultSystemLog);
                resultParameter.AddProperty("CalcMemberList", GetCalcMemberList(shopNo));
                resultParameter.AddProperty("SafeMoeny", GetSafeMoeny(shopNo));
            }
            catch
            {
                // Any exception inside the try returns 800, whether it comes from a query, parsing
                // or a cast. Writes that finished before the exception are not undone here.
                responseData.ResCode = 800;
                responseData.ResMsg = "실패";
                resultParameter.AddProperty("ResponseData", responseData);
            }
            return resultParameter;
        }
    }
}
