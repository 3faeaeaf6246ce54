/*
 * Builds one shop's handover summary in stages. It first picks a handover record (the latest, or
 * the previous or next one relative to a given record) and reads its admins, money totals and
 * shift span. It then fills twelve PC-use-rate slots ending at that handover's registration hour.
 * Every query shares one DynamicParameters set seeded with ShopNo, so HandoverNo and
 * WorkTimeEndDate are added to it as the stages run. Each stage has its own empty catch, so a
 * failed step leaves defaults in place and the method still returns a ResultParameter.
 */
using System;
using Dapper;
using Google.Protobuf.Reflection;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using VallaVia.Interface;
using static Dapper.SqlMapper;

// VallaVia.Service 네임 스페이스 정의
namespace VallaVia.Service
{
    public partial class WebStoreService
    {
        /// <summary>
        /// An Index of 0 asks for the most recent handover. Any other Index is the record the
        /// caller navigates from: SearchFlag 1 moves to the previous record and any other value
        /// moves to the next.
        /// </summary>
        public ResultParameter WebStoreHandover(int shopNo, ReceiveWebStoreHandover receiveData)
        {
            ResultParameter resultParameter = new ResultParameter();
            ResultWebStoreHandover resultCustomer = new ResultWebStoreHandover();

            DbConnection dbConnection = new DbConnection();
            QueryManager queryManager = new QueryManager();

            string sqlScript = String.Empty;

            DynamicParameters dynamicParameters = new DynamicParameters();

            dynamicParameters.Add("ShopNo", shopNo);

            try
            {
                int handoverNo = receiveData.Index;
                int searchflag = receiveData.SearchFlag;

                string regDate = "";
                string nextAdminId = "";
                string insuAdminId = "";

                int insuMoney = 0;
                int nextMoney = 0;
                int salesMoney = 0;
                int lossMoney = 0;
                int kioskSalesMoney = 0;
                int kioksDeposiMoney = 0;

                string startDate = "";
                int workingtime = 0;

                // All twelve slots are preset to "-,0", so slots with no matching usage row still
                // report a placeholder key and a zero rate.
                string[] worktimes = new string[12];
                for (int i = 0; i < 12; i++)
                {
                    worktimes[i] = "-,0";
                }

                try
                {
                    if (handoverNo == 0)
                    {
                        sqlScript = queryManager.GetQuery(Core.SQL.AdminHandoverLogSql.SelectRecentHandoverInfo, null, null);

                        if (sqlScript != null)
                        {
                            foreach (var row in dbConnection.Query<dynamic>(sqlScript, dynamicParameters))
                            {
                                // If the query returns several rows, the last row wins. If it
                                // returns none, handoverNo stays 0.
                                handoverNo = HelperCommon.NullVal(row.HandoverNo, 0);
                            }
                        }
                    }
                    else
                    {
                        int preHoNo = 0;
                        int nextHoNo = 0;

                        sqlScript = queryManager.GetQuery(Core.SQL.AdminHandoverLogSql.SelectHandoverInfoNo, null, null);

                        if (sqlScript != null)
                        {
                            dynamicParameters.Add("HandoverNo", handoverNo);

                            foreach (var row in dbConnection.Query<dynamic>(sqlScript, dynamicParameters))
                            {
                                preHoNo = HelperCommon.NullVal(row.PrevHandoverNo, 0);
                                nextHoNo = HelperCommon.NullVal(row.NextHandoverNo, 0);
                            }
                        }

                        // If the neighbour lookup returned no row, both neighbour numbers are
                        // still 0. The detail query below then searches for handover 0.
                        if (searchflag == 1)
                            handoverNo = preHoNo;
                        else
                            handoverNo = nextHoNo;
                    }


                    sqlScript = queryManager.GetQuery(Core.SQL.AdminHandoverLogSql.SelectHandoverInfo, null, null);

                    if (sqlScript != null)
                    {
                        // Dapper's Add replaces a parameter of the same name, so the value added
                        // earlier for the original index is overwritten here by the resolved
                        // number.
                        dynamicParameters.Add("HandoverNo", handoverNo);

                        foreach (var row in dbConnection.Query<dynamic>(sqlScript, dynamicParameters))
                        {
                            nextAdminId = HelperCommon.NullVal(row.FromAdmin, "");
                            insuAdminId = HelperCommon.NullVal(row.ToAdmin, "");
                            startDate = HelperCommon.NullVal(row.StartDate, "");
                            regDate = HelperCommon.NullVal(row.RegDate, "");
                            insuMoney = HelperCommon.NullVal(row.InsuMoney, 0);
                            nextMoney = HelperCommon.NullVal(row.NextMoney, 0);
                            lossMoney = HelperCommon.NullVal(row.LossMoney, 0);
                            // Sales is the sum of three columns, with nulls counted as 0. For
                            // example, PcMoney 10000, GoodsMoney 5000 and a null ChargeMoney give
                            // 15000.
                            salesMoney = HelperCommon.NullVal(row.PcMoney, 0) + HelperCommon.NullVal(row.GoodsMoney, 0) + HelperCommon.NullVal(row.ChargeMoney, 0);
                            kioskSalesMoney = HelperCommon.NullVal(row.KioskSaleMoney, 0);
                            kioksDeposiMoney = HelperCommon.NullVal(row.KioskBankMoney, 0);

                            // If StartDate or RegDate is empty or unparsable, Parse throws. The
                            // empty catch below then keeps the fields already assigned from this
                            // row and leaves workingtime at 0.
                            workingtime = HelperCommon.DateDiff("N", DateTime.Parse(startDate), DateTime.Parse(regDate));
                        }
                    }
                }
                catch
                { }



                try
                {
                    int i = 0;
                    string timekey = "";
                    double ipcount = 0;
                    double usecount = 0;



                    sqlScript = queryManager.GetQuery(Core.SQL.WebStoreSql.SelectWorkTimePcUseRate, null, null);

                    if (sqlScript != null)
                    {
                        // The end hour is formatted as yyyyMMddHH. An empty regDate makes Parse
                        // throw, which skips this whole stage, so all twelve slots keep their
                        // "-,0" placeholder.
                        dynamicParameters.Add("WorkTimeEndDate", DateTime.Parse(regDate).ToString("yyyyMMddHH"));

                        foreach (var row in dbConnection.Query<dynamic>(sqlScript, dynamicParameters))
                        {
                            timekey = HelperCommon.NullVal(row.WorkTime, "");
                            ipcount = (double)HelperCommon.NullVal(row.IpCount, 0);
                            usecount = (double)HelperCommon.NullVal(row.UseCount, 0);

                            // The rate is the used count as a percentage of the IP count, rounded
                            // to two decimals. For example, 7 used out of 20 gives 35.
                            var p = Math.Round(usecount * 100 / ipcount, 2);

                            // A thirteenth row would index past the array and throw. The catch
                            // then leaves the first twelve slots as already filled.
                            worktimes[i] = timekey + "," + p.ToString();

                            i++;
                        }
                    }
                }
                catch
                { }





                // Index carries the resolved handover number, not the one the caller sent.
                resultCustomer.Index = handoverNo;
                resultCustomer.RegDate = regDate;
                resultCustomer.NextAdminId = nextAdminId;
                resultCustomer.InsuMoney = insuMoney;
                resultCustomer.NextMoney = nextMoney;
                resultCustomer.SalesMoney = salesMoney;
                resultCustomer.LossMoney = lossMoney;
                resultCustomer.KioskSalesMoney = kioskSalesMoney;
                resultCustomer.KioksDeposiMoney = kioksDeposiMoney;
                resultCustomer.ChangeTime = startDate;
                resultCustomer.WorkingTime = workingtime;
                resultCustomer.InsuAdminId = insuAdminId;

                // Slots map in row order, so WorkTime1 holds the first row the usage query
                // returned.
                resultCustomer.WorkTime1 = worktimes[0];
                resultCustomer.WorkTime2 = worktimes[1];
                resultCustomer.WorkTime3 = worktimes[2];
                resultCustomer.WorkTime4 = worktimes[3];
                resultCustomer.WorkTime5 = worktimes[4];
                resultCustomer.WorkTime6 = worktimes[5];
                resultCustomer.WorkTime7 = worktimes[6];
                resultCustomer.WorkTime8 = worktimes[7];
                resultCustomer.WorkTime9 = worktimes[8];
                resultCustomer.WorkTime10 = worktimes[9];
                resultCustomer.WorkTime11 = worktimes[10];
                resultCustomer.WorkTime12 = worktimes[11];

                // ResponseData is added only when no exception escapes the inner stages. Otherwise
                // the caller gets an empty ResultParameter.
                resultParameter.AddProperty("ResponseData", resultCustomer);
            }
            catch
            { }

            return resultParameter;
        }
    }
}
