/*
 * Holds one weekday's figures for the weekday surcharge: a per-hour base amount, a use-time value
 * and a computed amount, all plain integers with no checks.
 */
using VallaVia.Model;

namespace VallaVia.Service
{
    public class DayAddMoney
    {
        /// <summary>
        /// Per-hour rate: DayDeductService multiplies it by that weekday's minutes and divides by
        /// 60.
        /// </summary>
        private int _baseMoney;
        private int _useTime;
        /// <summary>
        /// Written by DayDeductService.CalcDayDeduct and cleared only by Reset, so it keeps its
        /// last value while that day's calc flag is off.
        /// </summary>
        private int _calcMoney;

        public DayAddMoney(int baseMoney, int useTime, int calcMoney)
        {
            _baseMoney = baseMoney;
            _useTime = useTime;
            _calcMoney = calcMoney;
        }

        public DayAddMoney()
        {
           _baseMoney = 0;
           _useTime = 0;
           _calcMoney = 0;
        }

        public int BaseMoney
        {
            get { return _baseMoney; }
            set { _baseMoney = value; }
        }
        public int UseTime
        {
            get { return _useTime; }
            set { _useTime = value; }
        }
        public int CalcMoney
        {
            get { return _calcMoney; }
            set { _calcMoney = value; }
        }
    }
}
