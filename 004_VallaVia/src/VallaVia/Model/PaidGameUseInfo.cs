/*
 * Records one run of a paid game, identified by window handle, uid and game id. It holds start and
 * end time strings, price and deduction settings, and DateTime values for end and registration.
 */
using System;

namespace VallaVia.Model
{
    public class PaidGameUseInfo
    {
        public int State { get; set; }
        public ulong Hwnd { get; set; }
        public string Uid { get; set; } = "";
        public int GameID { get; set; }
        public string ProgramName { get; set; } = "";

        public string StartTime { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public string EndTime { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public int PaidMoney { get; set; }
        public int UseFlag { get; set; }
        public int CalcFlag { get; set; }
        public string IDX { get; set; } = "";
        public int DeductUnit { get; set; } = 100;
        public int DeductInfo { get; set; }
        public int DeductOnlyOne { get; set; }

        public int GroupNo { get; set; }
        public int GroupDeductOnlyOne { get; set; }
        /// <summary>
        /// Parsed from Enums.PaidGameDateNull with the current culture each time an instance is
        /// created, so a string that fails to parse makes every construction throw.
        /// </summary>
        public DateTime EndDate { get; set; } = DateTime.Parse(Enums.PaidGameDateNull);
        /// <summary>
        /// Holds a DateTime, while StartTime and EndTime above are formatted strings.
        /// </summary>
        public DateTime RegDate { get; set; } = DateTime.Now;
    }
}
