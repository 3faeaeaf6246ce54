/*
 * Builds the counter-screen data for one shop: money on hand, split into a handover amount, a bank
 * amount and kiosk safe money, plus the waiting and unsettled member lists. Each public Counter
 * method wraps its result in a ResultParameter. GetSafeMoeny does the money work for both
 * CounterMainInfoData and CounterMoney. It reads the latest handover record first, because that
 * record's date bounds the bank query and the kiosk ranges, then walks the shop's kiosks and adds
 * up their safe money.
 */
using Dapper;
using VallaVia.Core.SQL;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;

namespace VallaVia.Service
{
    public partial class MainService
    {
        public MainService() { }


        /// <summary>
        /// Each money figure becomes its own top-level property next to the two member lists,
        /// whereas the single-purpose methods below nest their result under ResponseData.
        /// </summary>
        public ResultParameter CounterMainInfoData(int shopNo)
        {
            ResultParameter result = new ResultParameter();

            ResultMainMoney mainMoney = GetSafeMoeny(shopNo);

            result.AddProperty("ShopNo", shopNo);
            result.AddProperty("InsuMoney", mainMoney.InsuMoney);
            result.AddProperty("BankMoney", mainMoney.BankMoney);
            result.AddProperty("KioskSafeMoney", mainMoney.KioskSafeMoney);
            result.AddProperty("TotalMoney", mainMoney.TotalMoney);
            result.AddProperty("WaitMemeberList", GetWaitMemberList(shopNo));
            result.AddProperty("CalcMemberList", GetCalcMemberList(shopNo));

            return result;
        }

        // 현재보유금 조회
        public ResultParameter CounterMoney(int shopNo)
        {
            ResultParameter result = new ResultParameter();
            // The whole ResultMainMoney object goes in as one value rather than having its fields
            // split out.
            result.AddProperty("ResponseData", GetSafeMoeny(shopNo));
            return result;
        }
        
        // 대기 회원 조회
        public ResultParameter CounterWaitMember(int shopNo)
        {
            ResultParameter result = new ResultParameter();

            result.AddProperty("ResponseData", new
            {
                ShopNo = shopNo,
                List = GetWaitMemberList(shopNo)
            });

            return result;
        }

        // 미정산 회원 조회
        public ResultParameter CounterCalcMember(int shopNo)
        {
            ResultParameter result = new ResultParameter();

            result.AddProperty("ResponseData", new
            {
                ShopNo = shopNo,
                List = GetCalcMemberList(shopNo)
            });

            return result;
        }

        // 미입금투입액 조회
        public ResultMainMoney GetSafeMoeny(int shopNo)
        {
            ResultMainMoney rtn_data = new ResultMainMoney();
            // This default lower bound is kept when the handover query returns no row, and later
            // queries use it as the start of their period.
            string lastDate = "2025-01-01 00:00:00";
            long insuMoney = 0;
            long lastMoney = 0;
            long kioskOutMoney = 0;
            long kioskOutMoney2 = 0;
            long kioskOutMoney3 = 0;
            long kioskSafeMoney = 0;

            try
            {
                DbConnection conn = new DbConnection();
                QueryManager querys = new QueryManager();

                string query = "";

                // 관리자, 부관리자 가장 최근 출금의뢰정보 조회
                query = querys.GetQuery(AdminHandoverLogSql.SelectRecentHandoverInfo);

                if (query != null)
                {
                    // If several rows come back, each overwrites the previous one, so the last
                    // row's values are used; with no rows, all five values keep their defaults.
                    foreach (var item in conn.Query<dynamic>(query, new DynamicParameters(new { ShopNo = shopNo })))
                    {
                        lastDate = HelperCommon.NullVal(item.RegDate, "");
                        insuMoney = HelperCommon.NullVal(item.NextMoney, 0);
                        kioskOutMoney = HelperCommon.NullVal(item.KioskOutMoney, 0);
                        kioskOutMoney2 = HelperCommon.NullVal(item.KioskOutMoney2, 0);
                        kioskOutMoney3 = HelperCommon.NullVal(item.KioskOutMoney3, 0);
                    }
                }

                query = querys.GetQuery(AdminHandoverLogSql.SelectBankMoney);

                if (query != null)
                {
                    // lastDate is passed as ChangeDate, so this query must run after the handover
                    // loop has set it.
                    lastMoney = conn.ExecuteScalarQuery<int>(query, new DynamicParameters(new { ShopNo = shopNo, ChangeDate = lastDate }));
                }

                query = querys.GetQuery(AdminHandoverLogSql.SelectKioskInfo);

                if (query != null)
                {
                    int rowNo = 0;
                    int kioskNo = 0;
                    int kioskType = 0;
                    int safeCount = 0;

                    foreach (var item in conn.Query<dynamic>(query, new DynamicParameters(new { ShopNo = shopNo })))
                    {
                        // rowNo counts every kiosk row, including those handled by the safe
                        // branch, so the row's position in the result selects the handover amount
                        // below.
                        rowNo++;
                        kioskNo = HelperCommon.NullVal(item.KioskNo, 0);

                        // 무인텔
                        kioskType = HelperCommon.NullVal(item.KioskType, 0);
                        // Resetting for each kiosk stops a count from the previous kiosk from
                        // skipping this kiosk's sale calculation.
                        safeCount = 0;
                        if(kioskType >= 2)
                        {
                            kioskSafeMoney += GetRecentKioskSafeMoeny(shopNo, kioskNo, out safeCount);
                        }

                        // 키오스크
                        if (safeCount == 0)
                        {
                            // This is reached for kiosks of type below 2, and for type 2 or above
                            // when the safe lookup reports a count of zero.
                            long saleMoney = GetKioskSaleCash(shopNo, kioskNo, lastDate, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                            long withdrawMoney = GetKioskWithdrawMoney(shopNo, kioskNo, lastDate, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), out int lossMoney);

                            long currentWithdrawMoney = 0;
                            // Only the first three rows have a handover amount; a fourth or later
                            // row adds 0 here.
                            switch (rowNo)
                            {
                                case 1:
                                    currentWithdrawMoney = kioskOutMoney;
                                    break;

                                case 2:
                                    currentWithdrawMoney = kioskOutMoney2;
                                    break;

                                case 3:
                                    currentWithdrawMoney = kioskOutMoney3;
                                    break;
                            }
                            // Example: row 2 with kioskOutMoney2 10000, saleMoney 50000,
                            // withdrawMoney 20000 and lossMoney 1000 adds 41000.
                            kioskSafeMoney += currentWithdrawMoney + saleMoney - withdrawMoney + lossMoney;
                        }
                    }
                }
            }
            catch { }

            // If any query throws, the catch swallows it and these fields carry whatever was
            // summed up to that point.
            rtn_data.ShopNo = shopNo;
            rtn_data.InsuMoney = insuMoney;
            rtn_data.BankMoney = lastMoney;
            rtn_data.KioskSafeMoney = kioskSafeMoney;
            // Example: insuMoney 100000, lastMoney 20000 and kioskSafeMoney 41000 give a
            // TotalMoney of 161000.
            rtn_data.TotalMoney = insuMoney + lastMoney + kioskSafeMoney;
            
            return rtn_data;
        }
    }
}
