/*
 * Works out the weekday surcharge for a PC session. The constructor loads each weekday's per-hour
 * base amount into _days. GetDayDeductTime then splits the span from the session start to now into
 * minutes per weekday and subtracts the same split of every pause. It prices each enabled weekday
 * and hands the total to HelperCommon.GetMoneyToTime. Computed amounts are stored back into _days
 * and summed from there, so they carry over between calls until Reset clears them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySqlX.XDevAPI;
using VallaVia.Model;

namespace VallaVia.Service
{
    public class DayDeductService
    {
        /// <summary>
        /// Keyed by DayOfWeek; every method indexes all seven days, so all seven keys must stay
        /// present.
        /// </summary>
        SortedList<DayOfWeek, DayAddMoney> _days = new SortedList<DayOfWeek, DayAddMoney>();
        public DayDeductService(PcInfoDetail pcUseInfo)
        {
            // Adds keys 0 to 6 (Sunday to Saturday) first, because the SortedList indexer below
            // throws KeyNotFoundException for a missing key.
            for (int i = 0; i < 7; i++)
            {
                _days.Add((DayOfWeek)i, new DayAddMoney(0,0,0));
            }
            _days[DayOfWeek.Sunday].BaseMoney = pcUseInfo.DayDeductSun;
            _days[DayOfWeek.Monday].BaseMoney = pcUseInfo.DayDeductMon;
            _days[DayOfWeek.Tuesday].BaseMoney = pcUseInfo.DayDeductTue;
            _days[DayOfWeek.Wednesday].BaseMoney = pcUseInfo.DayDeductWed;
            _days[DayOfWeek.Thursday].BaseMoney = pcUseInfo.DayDeductThu;
            _days[DayOfWeek.Friday].BaseMoney = pcUseInfo.DayDeductFri;
            _days[DayOfWeek.Saturday].BaseMoney = pcUseInfo.DayDeductSat;
        }
        /// <summary>
        /// 요일별 할증금 정보
        /// </summary>
        public SortedList<DayOfWeek, DayAddMoney> Days
        {
            get { return _days; }
            // A replacement list needs all seven weekday keys, or CalcDayDeduct and Reset will
            // throw.
            set { _days = value; }
        }
        /// <param name="dayAddMoney"> 전체의 합</param>
        /// <param name="dayUseTime"> 요일별 시간</param>
        public int GetDayDeductTime(PcInfoDetail pcUseInfo, DateTime now, List<PauseInfo> pauseList, out int dayAddMoney, out DayUseTime dayUseTime)
        {
            // StartTime must be text DateTime.Parse accepts; otherwise a FormatException ends the
            // call before any out value is set.
            DateTime startTime = DateTime.Parse(pcUseInfo.StartTime);
            
            dayUseTime = getDayUseTime(startTime, now);

            DayUseTime tPause = getPauseTime(pauseList);

            // The subtraction is done per weekday and yields a new object; a weekday goes negative
            // if its pause minutes exceed its use minutes.
            dayUseTime -= tPause;

            dayAddMoney = CalcDayDeduct(dayUseTime, pcUseInfo);

            // The total and the per-day minutes leave through the out parameters, while the return
            // value is whatever GetMoneyToTime derives from the total and the ticket money and
            // time.
            return HelperCommon.GetMoneyToTime(pcUseInfo.DayDeductInfo, dayAddMoney, pcUseInfo.TicketMoney, pcUseInfo.TicketAvailTime);
        }

        /// <summary>
        /// Prices each weekday whose calc flag is 1 as BaseMoney times minutes over 60 in integer
        /// arithmetic, then rounds with DayDeductUnit; e.g. a base of 1200 and 90 minutes gives
        /// 1800 before rounding.
        /// </summary>
        private int CalcDayDeduct(DayUseTime tUse, PcInfoDetail PcInfo)
        {
            if (PcInfo.DayDeductSunCalcFlag == 1)
            {
                _days[DayOfWeek.Sunday].CalcMoney = HelperCommon.RoundMoney_Unit(_days[DayOfWeek.Sunday].BaseMoney * tUse.SunDay / 60, PcInfo.DayDeductUnit, RECALC_TYPE.TYPE_UPPER);
            }
            if (PcInfo.DayDeductMonCalcFlag == 1)
            {
                _days[DayOfWeek.Monday].CalcMoney = HelperCommon.RoundMoney_Unit(_days[DayOfWeek.Monday].BaseMoney * tUse.MonDay / 60, PcInfo.DayDeductUnit, RECALC_TYPE.TYPE_UPPER);
            }
            if (PcInfo.DayDeductTueCalcFlag == 1)
            {
                _days[DayOfWeek.Tuesday].CalcMoney = HelperCommon.RoundMoney_Unit(_days[DayOfWeek.Tuesday].BaseMoney * tUse.TuesDay / 60, PcInfo.DayDeductUnit, RECALC_TYPE.TYPE_UPPER);
            }
            if (PcInfo.DayDeductWedCalcFlag == 1)
            {
                _days[DayOfWeek.Wednesday].CalcMoney = HelperCommon.RoundMoney_Unit(_days[DayOfWeek.Wednesday].BaseMoney * tUse.WednesDay / 60, PcInfo.DayDeductUnit, RECALC_TYPE.TYPE_UPPER);
            }
            if (PcInfo.DayDeductThuCalcFlag == 1)
            {
                _days[DayOfWeek.Thursday].CalcMoney = HelperCommon.RoundMoney_Unit(_days[DayOfWeek.Thursday].BaseMoney * tUse.ThursDay / 60, PcInfo.DayDeductUnit, RECALC_TYPE.TYPE_UPPER);
            }
            if (PcInfo.DayDeductFriCalcFlag == 1)
            {
                _days[DayOfWeek.Friday].CalcMoney = HelperCommon.RoundMoney_Unit(_days[DayOfWeek.Friday].BaseMoney * tUse.FriDay / 60, PcInfo.DayDeductUnit, RECALC_TYPE.TYPE_UPPER);
            }
            if (PcInfo.DayDeductSatCalcFlag == 1)
            {
                _days[DayOfWeek.Saturday].CalcMoney = HelperCommon.RoundMoney_Unit(_days[DayOfWeek.Saturday].BaseMoney * tUse.SaturDay / 60, PcInfo.DayDeductUnit, RECALC_TYPE.TYPE_UPPER);
            }
            

            // Sums all seven stored amounts, including days whose flag is not 1, which keep their
            // earlier CalcMoney (0 after construction or Reset).
            return _days.Select(a => a.Value.CalcMoney).Sum();
        }

        /// <summary>
        /// Splits startDate..endDate into minutes per weekday after dropping seconds. If DateDiff
        /// with "d" reports 0, all minutes go to the start day. Otherwise the start day gets its
        /// minutes up to the next midnight, each day between gets 1440, and the end day gets its
        /// minutes since its own midnight. E.g. a Friday 23:30 start with a result of 2 gives
        /// Friday 30, Saturday 1440 and the end day its minutes since midnight.
        /// </summary>
        DayUseTime getDayUseTime(DateTime startDate, DateTime endDate)
        {
            DayUseTime tResult = new DayUseTime();
            
            //time Setting
            DateTime sDateTime = DateTime.Parse(string.Format("{0:yyyy-MM-dd HH:mm:00}", startDate));
            DateTime eDateTime = DateTime.Parse(string.Format("{0:yyyy-MM-dd HH:mm:00}", endDate));

            int sEDate = HelperCommon.DateDiff("d", sDateTime, eDateTime);
            int sEMin = 0;
            if (sEDate == 0)
            {
                sEMin = HelperCommon.DateDiff("n", sDateTime, endDate);
                tResult.SetUseTime(sDateTime, sEMin);
            }
            else
            {
                sEMin = HelperCommon.DateDiff("n", sDateTime, getMidDateTime(sDateTime).AddDays(1));
                tResult.SetUseTime(sDateTime, sEMin);
                // Starts at 1 because the start day is already counted and the end day is handled
                // after the loop.
                for (int i = 1; i < sEDate; i++)
                { 
                    tResult.SetUseTime(sDateTime.AddDays(i), 1440);
                }
                sEMin = HelperCommon.DateDiff("n", getMidDateTime(eDateTime), eDateTime);
                tResult.SetUseTime(eDateTime, sEMin);
            }
            return tResult;
        }
        /// <summary>
        /// Adds up the weekday split of every pause, so an empty list gives all zeros; each
        /// StartTime and EndTime must be parseable by DateTime.Parse.
        /// </summary>
        DayUseTime getPauseTime(List<PauseInfo> listPause)
        {
            DateTime sP = DateTime.Now;
            DateTime sE = DateTime.Now;
            DayUseTime tResult = new DayUseTime();
            foreach (PauseInfo pauseInfo in listPause)
            {
                sP = DateTime.Parse(pauseInfo.StartTime);
                sE = DateTime.Parse(pauseInfo.EndTime);

                tResult += getDayUseTime(sP, sE);
            }
            return tResult;
        }

        /// <summary>
        /// Gives midnight at the start of the given date by formatting it with a zero time and
        /// parsing it back.
        /// </summary>
        DateTime getMidDateTime(DateTime datetime)
        {
            return DateTime.Parse(string.Format("{0:yyyy-MM-dd 00:00:00}", datetime));
        }

        /// <summary>
        /// Zeroes UseTime and CalcMoney for every weekday but keeps BaseMoney, so the next
        /// calculation does not sum amounts left from the previous one.
        /// </summary>
        public void Reset()
        {
            for (int i = 0; i < 7; i++)
            {
                Days[(DayOfWeek)i].UseTime = 0;
                Days[(DayOfWeek)i].CalcMoney = 0 ;
            }
        }

        /// <summary>
        /// Clears one weekday the same way; the day must be a key in Days.
        /// </summary>
        public void Reset(DayOfWeek day)
        {
            Days[day].UseTime = 0;
            Days[day].CalcMoney = 0;
        }
    }
}
