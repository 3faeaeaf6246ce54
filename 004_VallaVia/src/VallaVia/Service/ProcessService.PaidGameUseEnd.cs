/*
 * Closes a paid game session for one PC visit and reports the program name that was running. The
 * method looks up the matching paid-game record by shop, PC, visit key and client Uid, then copies
 * the first row into a PaidGameUseInfo, using defaults for null columns. If the record was still
 * marked in use, the returned object is switched to the closed state with the current end time.
 * When a row was found, an update runs with the same parameters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using Dapper;
using Google.Protobuf.Collections;
using MySqlX.XDevAPI.Relational;
using VallaVia.Model;
using VallaVia.Core.SQL;

namespace VallaVia.Service
{
    public partial class ProcessService
    {
        /// <returns>프로그램명</returns>
        public string SetPaidGameUseEnd(int shopNo, int pcNo, ReceiveClientProcess list, string visitKey, DateTime now, out PaidGameUseInfo paidGameUseInfo)
        {
            string sProgramName = "";
            paidGameUseInfo = null;
            int cnt = 0;
            // Formats the end time to whole seconds in 24-hour form; the same string goes to the
            // database and into the returned object.
            string endTime = now.ToString("yyyy-MM-dd HH:mm:ss");
            // Zero is the flag value written when a use is ended, both as a query parameter and
            // into the returned object.
            int useFlag = 0;

            // One parameter set is shared by the select and the later update, so both see the same
            // keys, EndTime and UseFlag.
            DynamicParameters QueryParameters = new DynamicParameters();
            QueryParameters.Add("ShopNo", shopNo);
            QueryParameters.Add("PcNo", pcNo);
            QueryParameters.Add("VisitKey", visitKey);
            QueryParameters.Add("Uid", list.Uid);
            QueryParameters.Add("EndTime", endTime);
            QueryParameters.Add("UseFlag", useFlag);

            DbConnection entityDB = new DbConnection();
            QueryManager queryManager = new QueryManager();

            string queryString = queryManager.GetQuery(ProcessSql.SelectPaidGameUseInfo);
            // A null query text skips the lookup, which leaves cnt at 0 so no update runs, the out
            // value stays null and the method returns an empty string.
            if (queryString != null) //파일읽기 성공시
            {
                var query = entityDB.Query<dynamic>(queryString, QueryParameters);
                if (query.Count() > 0)
                {
                    foreach (var item in query)
                    {
                        // Only the first row is used because the loop breaks after it.
                        cnt++;
                        sProgramName = HelperCommon.NullVal(item.ProgramName, "");

                        paidGameUseInfo = new PaidGameUseInfo();
                        paidGameUseInfo.State = list.State;

                        paidGameUseInfo.IDX = HelperCommon.NullVal(item.IDX, "");
                        paidGameUseInfo.Uid = HelperCommon.NullVal(item.Uid, "");
                        paidGameUseInfo.Hwnd = HelperCommon.NullValULong(item.Hwnd, 0);
                        paidGameUseInfo.GameID = HelperCommon.NullVal(item.GameID, 0);
                        paidGameUseInfo.ProgramName = sProgramName;
                        paidGameUseInfo.PaidMoney = HelperCommon.NullVal(item.PaidMoney, 0);
                        paidGameUseInfo.StartTime = HelperCommon.NullVal(item.StartTime, "");
                        paidGameUseInfo.EndTime = HelperCommon.NullVal(item.EndTime, "");
                        paidGameUseInfo.UseFlag = HelperCommon.NullVal(item.UseFlag, 0);
                        // Null columns fall back to defaults, for example CalcFlag 1 and
                        // DeductUnit 100.
                        paidGameUseInfo.CalcFlag = HelperCommon.NullVal(item.CalcFlag, 1);
                        paidGameUseInfo.DeductInfo = HelperCommon.NullVal(item.DeductInfo, 0);
                        paidGameUseInfo.DeductUnit = HelperCommon.NullVal(item.DeductUnit, 100);
                        paidGameUseInfo.DeductOnlyOne = HelperCommon.NullVal(item.DeductOnlyOne, 0);
                        paidGameUseInfo.GroupNo = HelperCommon.NullVal(item.GroupNo, 0);
                        paidGameUseInfo.GroupDeductOnlyOne = HelperCommon.NullVal(item.GroupDeductOnlyOne, 0);
                        // Only a record still flagged 1 is closed in the returned object;
                        // otherwise the stored UseFlag and EndTime are kept.
                        if (paidGameUseInfo.UseFlag == 1)
                        {
                            paidGameUseInfo.UseFlag = useFlag;
                            paidGameUseInfo.EndTime = endTime;
                        }
                        break;
                    }
                }
            }

            if (cnt > 0)
            {
                // The extra condition "UseFlag = 1" is handed to the query builder along with the
                // update text.
                queryString = queryManager.GetQuery(ProcessSql.UpdatePaidGameUseList, new List<string>() { "UseFlag = 1" });
                if (queryString != null) //파일읽기 성공시
                {
                    entityDB.Execute(queryString, QueryParameters);
                }
            }


            // Empty when no row matched or the stored program name was null.
            return sProgramName;
        }
    }
}
