/*
 * Holds minutes of use per weekday in seven integer counters that start at zero. SetUseTime adds
 * minutes to the counter for a date's weekday, and the two Reset overloads clear all counters or
 * one. The + and - operators combine two instances counter by counter. DayDeductService uses them
 * to total pause time and subtract it from session time.
 */
using System;
using VallaVia.Model;

namespace VallaVia.Service
{
    public class DayUseTime
    {
        private int _sunDay;
        private int _monDay;
        private int _tuesDay;
        private int _wednesDay;
        private int _thursDay;
        private int _friDay;
        private int _saturDay;
        public DayUseTime()
        {
            _sunDay = 0;
            _monDay = 0;
            _tuesDay = 0;
            _wednesDay = 0;
            _thursDay = 0;
            _friDay = 0;
            _saturDay = 0;
        }

        public void Reset()
        {
            _sunDay = 0;
            _monDay = 0;
            _tuesDay = 0;
            _wednesDay = 0;
            _thursDay = 0;
            _friDay = 0;
            _saturDay = 0;
        }

        /// <summary>
        /// Takes the weekday as an int, 0 for Sunday through 6 for Saturday as in DayOfWeek; any
        /// other value leaves every counter unchanged.
        /// </summary>
        public void Reset(int dayOfWeek)
        {
            switch (dayOfWeek)
            {
                case 0:
                    _sunDay = 0;
                    break;
                case 1:
                    _monDay = 0;
                    break;
                case 2:
                    _tuesDay = 0;
                    break;
                case 3:
                    _wednesDay = 0;
                    break;
                case 4:
                    _thursDay = 0;
                    break;
                case 5:
                    _friDay = 0;
                    break;
                case 6:
                    _saturDay = 0;
                    break;
            }
        }
        public int SunDay
        {
            get { return _sunDay; }
            set { _sunDay = value; }
        }
        public int MonDay
        {
            get { return _monDay; }
            set { _monDay = value; }
        }
        public int TuesDay
        {
            get { return _tuesDay; }
            set { _tuesDay = value; }
        }
        public int WednesDay
        {
            get { return _wednesDay; }
            set { _wednesDay = value; }
        }
        public int ThursDay
        {
            get { return _thursDay; }
            set { _thursDay = value; }
        }
        public int FriDay
        {
            get { return _friDay; }
            set { _friDay = value; }
        }
        public int SaturDay
        {
            get { return _saturDay; }
            set { _saturDay = value; }
        }

        /// <summary>
        /// Adds rather than overwrites, so calls for several dates on the same weekday accumulate;
        /// e.g. 30 and then 1440 minutes on two Saturdays leave SaturDay at 1470. A negative time
        /// lowers the counter.
        /// </summary>
        public void SetUseTime(DateTime date, int time)
        {
            switch ((int)date.DayOfWeek)
            {
                case 0:
                    _sunDay += time;
                    break;
                case 1:
                    _monDay += time;
                    break;
                case 2:
                    _tuesDay += time;
                    break;
                case 3:
                    _wednesDay += time;
                    break;
                case 4:
                    _thursDay += time;
                    break;
                case 5:
                    _friDay += time;
                    break;
                case 6:
                    _saturDay += time;
                    break;
            }

        }
        /// <summary>
        /// Returns a new instance and leaves both operands untouched, so x += y rebinds x instead
        /// of changing the object it held. A null operand throws NullReferenceException.
        /// </summary>
        public static DayUseTime operator +(DayUseTime tBase, DayUseTime tAdd)
        {
            return new DayUseTime()
            {
                SunDay = tBase.SunDay + tAdd.SunDay,
                MonDay = tBase.MonDay + tAdd.MonDay,
                TuesDay = tBase.TuesDay + tAdd.TuesDay,
                WednesDay = tBase.WednesDay + tAdd.WednesDay,
                ThursDay = tBase.ThursDay + tAdd.ThursDay,
                FriDay = tBase.FriDay + tAdd.FriDay,
                SaturDay = tBase.SaturDay + tAdd.SaturDay
            };
        }
        /// <summary>
        /// Subtracts counter by counter with no floor, so a result can be negative; e.g. 45 minutes
        /// used and 60 paused on Sunday gives -15.
        /// </summary>
        public static DayUseTime operator -(DayUseTime tBase, DayUseTime tAdd)
        {
            return new DayUseTime()
            {
                SunDay = tBase.SunDay - tAdd.SunDay,
                MonDay = tBase.MonDay - tAdd.MonDay,
                TuesDay = tBase.TuesDay - tAdd.TuesDay,
                WednesDay = tBase.WednesDay - tAdd.WednesDay,
                ThursDay = tBase.ThursDay - tAdd.ThursDay,
                FriDay = tBase.FriDay - tAdd.FriDay,
                SaturDay = tBase.SaturDay - tAdd.SaturDay
            };
        }
    }
}
