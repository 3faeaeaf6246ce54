/*
 * Keeps per-PC deduction records in the database for a shop, converting elapsed time on them into
 * money and back into time. Every method builds its own DbConnection and QueryManager, fetches SQL
 * by a PcUseInfoSql key, and quietly skips a statement when GetQuery returns null. Rows are
 * matched by ShopNo and PcNo. PcDeductInfoStart and PcDeductInfoEnd run the same end-update, and
 * the start method can also insert a new open record. GetPcDeductTime reads those records back as
 * totals, and SetPcDeductInfoCalcInsert runs a calc insert followed by two deletes.
 */
using System;
using System.Dynamic;
using Dapper;
using VallaVia.Core;
using VallaVia.Core.SQL;
using VallaVia.Model;

namespace VallaVia.Service
{
    public class PcDeductService
    {
        public PcDeductService()
        {
        }

        /// <summary>
        /// Returns the summed time converted from every record whose CalcFlag is 1, and passes the
        /// matching money sum out through addMoneyTotal. Both totals stay 0 when there are no rows
        /// or no query.
        /// </summary>
        public int GetPcDeductTime(int shopNo, int pcNo, out int addMoneyTotal)
        {
            DbConnection dbConnection = new DbConnection();
            QueryManager queryManager = new QueryManager();
            int totalTime = 0;
            addMoneyTotal = 0;

            DynamicParameters parms = new DynamicParameters();
            parms.Add("ShopNo", shopNo);
            parms.Add("PcNo", pcNo);

            string query = queryManager.GetQuery(PcUseInfoSql.SelectPcDeductInfoList, null, null);
            if (query != null)
            {
                var pcDeductInfo = dbConnection.Query<dynamic>(query, parms);
                foreach (dynamic dto in pcDeductInfo)
                {
                    DateTime startTime = DateTime.Parse(HelperCommon.NullVal(dto.StartTime, ""));
                    // An open record (UseFlag not 0) is measured up to the current clock time; a
                    // closed one uses its stored EndTime.
                    DateTime endTime = ((HelperCommon.NullVal(dto.UseFlag, 0) == 0) ? DateTime.Parse(HelperCommon.NullVal(dto.EndTime, "")) : DateTime.Now);
                    int DeductTime = HelperCommon.DateDiff("N", startTime, endTime);
                    int SeatMoney = HelperCommon.NullVal(dto.SeatMoney, 0);
                    int DeductInfo = HelperCommon.NullVal(dto.DeductInfo, 0);
                    int DeductUnit = HelperCommon.NullVal(dto.DeductUnit, 0);
                    int TicketMoney = HelperCommon.NullVal(dto.TicketMoney, 0);
                    int TicketTime = HelperCommon.NullVal(dto.TicketTime, 0);
                    int CalcFlag = HelperCommon.NullVal(dto.CalcFlag, 0);
                    if (CalcFlag == 1)
                    {
                        // The integer division truncates before rounding up to DeductUnit. For
                        // example, DeductTime 7 with SeatMoney 1000 gives 7000/60 = 116, which
                        // RoundMoney_Unit then raises by the unit given.
                        int nDeductMoney = HelperCommon.RoundMoney_Unit(DeductTime * SeatMoney / 60, DeductUnit, RECALC_TYPE.TYPE_UPPER);
                        // Each record's money is turned back into time with its own DeductInfo and
                        // ticket money/time. Time and money therefore add up record by record
                        // rather than from one grand total.
                        totalTime += HelperCommon.GetMoneyToTime(DeductInfo, nDeductMoney, TicketMoney, TicketTime);
                        addMoneyTotal += nDeductMoney;
                    }
                }
            }

            return totalTime;
        }

        /// <summary>
        /// Reads the additional-deduct settings, runs the end-update, then inserts a new open
        /// record only when the settings report IsUse 1. Returns whether that insert was attempted.
        /// </summary>
        public bool PcDeductInfoStart(int shopNo, int pcNo, string visitKey, string ticketKey, int memNo, int gradeNo)
        {
            DbConnection dbConnection = new DbConnection();
            QueryManager queryManager = new QueryManager();
            string query;

            DateTime now = DateTime.Now;

            int SeatMoney = 0;
            int DeductInfo = 0;
            // The default of 100 is kept both when no row comes back and when a row's DeductUnit
            // is null.
            int DeductUnit = 100;
            int UseFlag = 0;

            DynamicParameters parms = new DynamicParameters();
            parms.Add("ShopNo", shopNo);
            parms.Add("PcNo", pcNo);
            // One parameter set serves both the settings lookup and the end-update, so both see
            // the same EndTime, taken once from now.
            parms.Add("UseFlag", 0);
            parms.Add("EndTime", now.ToString("yyyy-MM-dd HH:mm:ss"));

            query = queryManager.GetQuery(PcUseInfoSql.SelectPcAddDeduct, null, null);
            if (query != null)
            {
                var AddDeductInfo = dbConnection.Query<dynamic>(query, parms);
                // When several rows come back, each overwrites the previous values, so only the
                // last row's settings take effect.
                foreach (dynamic dto in AddDeductInfo)
                {
                    SeatMoney = HelperCommon.NullVal(dto.SeatMoney, 0);
                    DeductInfo = HelperCommon.NullVal(dto.DeductInfo, 0);
                    DeductUnit = HelperCommon.NullVal(dto.DeductUnit, 100);
                    UseFlag = HelperCommon.NullVal(dto.IsUse, 0);
                }
            }

            // The settings have already been read by this point. The update uses the same
            // parameters as PcDeductInfoEnd.
            query = queryManager.GetQuery(PcUseInfoSql.UpdatePcDeductInfoEnd, null, null);
            if (query != null)
            {
                dbConnection.Execute(query, parms);
            }

            if (UseFlag == 1)
            {
                PcDeductInfo dto = new PcDeductInfo()
                {
                    ShopNo = shopNo,
                    PcNo = pcNo,
                    AddPcNo = pcNo,
                    VisitKey = visitKey,
                    TicketKey = ticketKey,
                    MemNo = memNo,
                    GradeNo = gradeNo,
                    StartTime = now.ToString("yyyy-MM-dd HH:mm:ss"),
                    EndTime = now.ToString("yyyy-MM-dd HH:mm:ss"),
                    SeatMoney = SeatMoney,
                    DeductInfo = DeductInfo,
                    DeductUnit = DeductUnit,
                    UseFlag = 1,
                    CalcFlag = 1,
                };

                query = queryManager.GetQuery(PcUseInfoSql.InsertPcDeductInfo, null, null);
                if (query != null)
                {
                    dbConnection.Execute(query, dto);
                }
            }

            return (UseFlag == 1);
        }

        /// <summary>
        /// Runs the end-update with UseFlag 0 and the current time.
        /// </summary>
        public bool PcDeductInfoEnd(int shopNo, int pcNo)
        {
            int dbResult = 0;
            DbConnection dbConnection = new DbConnection();
            QueryManager queryManager = new QueryManager();

            DynamicParameters parms = new DynamicParameters();
            parms.Add("ShopNo", shopNo);
            parms.Add("PcNo", pcNo);
            parms.Add("UseFlag", 0);
            parms.Add("EndTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));

            string query = queryManager.GetQuery(PcUseInfoSql.UpdatePcDeductInfoEnd, null, null);
            if (query != null)
            {
                dbResult = dbConnection.Execute(query, parms);
            }

            // Reports success only when exactly one row changed. Zero or several affected rows, or
            // a missing query, give false.
            return (dbResult == 1);
        }

        public void SetPcDeductInfoStartTimeUpdate(int shopNo, int pcNo, string startTime)
        {
            DbConnection dbConnection = new DbConnection();
            QueryManager queryManager = new QueryManager();

            DynamicParameters parms = new DynamicParameters();
            parms.Add("ShopNo", shopNo);
            parms.Add("PcNo", pcNo);
            parms.Add("StartTime", startTime);
            // EndTime is set equal to StartTime, so the record's stored span starts at zero
            // length.
            parms.Add("EndTime", startTime);

            string query = queryManager.GetQuery(PcUseInfoSql.UpdatePcDeductInfoStartTime, null, null);
            if (query != null)
            {
                dbConnection.Execute(query, parms);
            }
        }

        /// <summary>
        /// Runs three statements with one parameter set of ShopNo, PcNo and VisitKey: the calc
        /// insert first, then a delete by PC number, then a delete by visit key.
        /// </summary>
        public void SetPcDeductInfoCalcInsert(int shopNo, int pcNo, string visitKey)
        {
            DbConnection dbConnection = new DbConnection();
            QueryManager queryManager = new QueryManager();
            string query;

            DynamicParameters parms = new DynamicParameters();
            parms.Add("ShopNo", shopNo);
            parms.Add("PcNo", pcNo);
            parms.Add("VisitKey", visitKey);

            query = queryManager.GetQuery(PcUseInfoSql.InsertPcDeductInfoCalc, null, null);
            if (query != null)
            {
                dbConnection.Execute(query, parms);
            }

            query = queryManager.GetQuery(PcUseInfoSql.DeletePcDeductInfoPcNo, null, null);
            if (query != null)
            {
                dbConnection.Execute(query, parms);
            }

            query = queryManager.GetQuery(PcUseInfoSql.DeletePcDeductInfoVisitKey, null, null);
            if (query != null)
            {
                dbConnection.Execute(query, parms);
            }
        }
    }
}
