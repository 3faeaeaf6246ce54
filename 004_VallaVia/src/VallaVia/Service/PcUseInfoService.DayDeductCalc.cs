/*
 * Writes a PC session's per-weekday deduction settings as calculation rows, then separately
 * deletes chat log rows for a visit. The insert method fills one Dapper parameter set with the
 * session's shared fields, then visits the seven weekdays from Sunday to Saturday in order. Each
 * day with a positive amount adds its day fields and runs the same insert query, so a session
 * produces between zero and seven rows. Both methods look up their SQL through QueryManager and
 * skip the database call when no query text comes back.
 */
using Dapper;
using VallaVia.Core;
using VallaVia.Core.SQL;
using VallaVia.Model;
using System;
using System.Runtime.Remoting.Metadata.W3cXsd2001;


namespace VallaVia.Service
{
    public partial class PcUseInfoService
    {
       
        /// <summary>
        /// 일정 금액 지참시 무료 사용 시간 산정 테이블 Insert
        /// </summary>
        /// <param name="shopNo"></param>
        /// <param name="pcNo"></param>
        /// <param name="pcUseInfo"></param>
        /// <param name="dayUseTime"></param>
        public void SetDayDeductInfoCalcInsert(int shopNo, int pcNo, PcInfoDetail pcUseInfo, DayUseTime dayUseTime)
        {
            // A flag of 0 turns the feature off, so the method writes nothing at all.
            if (pcUseInfo.DayDeductUseFlag == 0)
                return;

            // Every day's UseTime is read from dayUseTime, so without it no row can be built.
            if (dayUseTime == null)
                return;

            DbConnection db = new DbConnection();
            QueryManager query = new QueryManager();
            string queryString;
            // One parameter set serves all seven inserts: the fields below are added once and are
            // shared by every row, while each day block adds its own four fields before executing.
            DynamicParameters ARG_DATARow = new DynamicParameters();
            ARG_DATARow.Add("ShopNo", shopNo);
            ARG_DATARow.Add("PcNo", pcNo);
            ARG_DATARow.Add("VisitKey", pcUseInfo.VisitKey);
            ARG_DATARow.Add("TicketKey", pcUseInfo.TicketKey);
            ARG_DATARow.Add("MemNo", pcUseInfo.MemNo);
            ARG_DATARow.Add("GradeNo", pcUseInfo.GradeNo);
            ARG_DATARow.Add("StartTime", pcUseInfo.StartTime);
            // EndTime is the current local time as text, taken once, so every row from one call
            // carries the same value.
            ARG_DATARow.Add("EndTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            ARG_DATARow.Add("DeductInfo", pcUseInfo.DayDeductInfo);
            ARG_DATARow.Add("DeductUnit", pcUseInfo.DayDeductUnit);

            // WeekDay is stored as a number from 1 to 7 with Sunday as 1. DayOfWeek.Monday has the
            // value 1, and Dapper sends an enum as its integer value. A day whose amount is 0 or
            // less gets no row. For example, if only the Sunday and Saturday amounts are positive,
            // two rows are written, with WeekDay 1 and 7.
            if (pcUseInfo.DayDeductSun > 0)
            {
                ARG_DATARow.Add("WeekDay", DayOfWeek.Monday);
                ARG_DATARow.Add("DayMoney", pcUseInfo.DayDeductSun);
                ARG_DATARow.Add("UseTime", dayUseTime.SunDay);
                ARG_DATARow.Add("CalcFlag", pcUseInfo.DayDeductSunCalcFlag);

                // The query text is fetched again for each day. When it is null, that day is
                // skipped silently.
                queryString = query.GetQuery(PcUseInfoSql.InsertDayDeductInfoCalc);
                if (queryString != null)
                {
                    db.Execute(queryString, ARG_DATARow);
                }
            }

            if (pcUseInfo.DayDeductMon > 0)
            {
                // Dapper's Add replaces a parameter that has the same name. Here WeekDay becomes 2
                // and the Sunday values are overwritten. All four day fields are added again in
                // every block, so no earlier day's value reaches this row.
                ARG_DATARow.Add("WeekDay", DayOfWeek.Tuesday);
                ARG_DATARow.Add("DayMoney", pcUseInfo.DayDeductMon);
                ARG_DATARow.Add("UseTime", dayUseTime.MonDay);
                ARG_DATARow.Add("CalcFlag", pcUseInfo.DayDeductMonCalcFlag);

                queryString = query.GetQuery(PcUseInfoSql.InsertDayDeductInfoCalc);
                if (queryString != null)
                {
                    db.Execute(queryString, ARG_DATARow);
                }
            }

            if (pcUseInfo.DayDeductTue > 0)
            {
                ARG_DATARow.Add("WeekDay", DayOfWeek.Wednesday);
                ARG_DATARow.Add("DayMoney", pcUseInfo.DayDeductTue);
                ARG_DATARow.Add("UseTime", dayUseTime.TuesDay);
                ARG_DATARow.Add("CalcFlag", pcUseInfo.DayDeductTueCalcFlag);

                queryString = query.GetQuery(PcUseInfoSql.InsertDayDeductInfoCalc);
                if (queryString != null)
                {
                    db.Execute(queryString, ARG_DATARow);
                }
            }

            if (pcUseInfo.DayDeductWed > 0)
            {
                ARG_DATARow.Add("WeekDay", DayOfWeek.Thursday);
                ARG_DATARow.Add("DayMoney", pcUseInfo.DayDeductWed);
                ARG_DATARow.Add("UseTime", dayUseTime.WednesDay);
                ARG_DATARow.Add("CalcFlag", pcUseInfo.DayDeductWedCalcFlag);

                queryString = query.GetQuery(PcUseInfoSql.InsertDayDeductInfoCalc);
                if (queryString != null)
                {
                    db.Execute(queryString, ARG_DATARow);
                }
            }

            if (pcUseInfo.DayDeductThu > 0)
            {
                ARG_DATARow.Add("WeekDay", DayOfWeek.Friday);
                ARG_DATARow.Add("DayMoney", pcUseInfo.DayDeductThu);
                ARG_DATARow.Add("UseTime", dayUseTime.ThursDay);
                ARG_DATARow.Add("CalcFlag", pcUseInfo.DayDeductThuCalcFlag);

                queryString = query.GetQuery(PcUseInfoSql.InsertDayDeductInfoCalc);
                if (queryString != null)
                {
                    db.Execute(queryString, ARG_DATARow);
                }
            }
            if (pcUseInfo.DayDeductFri > 0)
            {
                ARG_DATARow.Add("WeekDay", DayOfWeek.Saturday);
                ARG_DATARow.Add("DayMoney", pcUseInfo.DayDeductFri);
                ARG_DATARow.Add("UseTime", dayUseTime.FriDay);
                ARG_DATARow.Add("CalcFlag", pcUseInfo.DayDeductFriCalcFlag);

                queryString = query.GetQuery(PcUseInfoSql.InsertDayDeductInfoCalc);
                if (queryString != null)
                {
                    db.Execute(queryString, ARG_DATARow);
                }
            }

            if (pcUseInfo.DayDeductSat > 0)
            {
                // DayOfWeek has no member with the value 7. The cast continues the numbering so
                // that Saturday is stored as 7.
                ARG_DATARow.Add("WeekDay", (DayOfWeek)7);
                ARG_DATARow.Add("DayMoney", pcUseInfo.DayDeductSat);
                ARG_DATARow.Add("UseTime", dayUseTime.SaturDay);
                ARG_DATARow.Add("CalcFlag", pcUseInfo.DayDeductSatCalcFlag);

                queryString = query.GetQuery(PcUseInfoSql.InsertDayDeductInfoCalc);
                if (queryString != null)
                {
                    db.Execute(queryString, ARG_DATARow);
                }
            }
        }

        /// <summary>
        /// Deletes the chat log rows that match both the shop and the visit key. When the query
        /// cannot be found, nothing is deleted and no error is raised.
        /// </summary>
        public void SetChattingLogDelete(int shopNo , string visitKey)
        {
            DbConnection db = new DbConnection();
            QueryManager query = new QueryManager();
            string queryString = "";
            DynamicParameters ARG_DATARow = new DynamicParameters();
            ARG_DATARow.Add("ShopNo", shopNo);
            ARG_DATARow.Add("VisitKey", visitKey);

            queryString = query.GetQuery(PcUseInfoSql.DeleteChattingLogVisitKey);
            if (queryString != null)
            {
                db.Execute(queryString, ARG_DATARow);
            }
        }
    }

}
