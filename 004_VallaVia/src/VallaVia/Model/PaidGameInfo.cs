/*
 * Describes a paid game's price and deduction settings. It optionally groups the game with others
 * through GroupNo and GroupName and group-level duplicate-run and deduct-only-one fields.
 */
namespace VallaVia.Model
{
    public class PaidGameInfo
    {
        public int GameID { get; set; }
        public string ProgramName { get; set; } = "";
        public int PaidMoney { get; set; }
        public int DeductInfo { get; set; }
        /// <summary>
        /// Defaults to 100, the same default PaidGameUseInfo gives its own DeductUnit.
        /// </summary>
        public int DeductUnit { get; set; } = 100;
        public int DuplExeCount { get; set; }
        public int DeductOnlyOne { get; set; }
        public int DeductType { get; set; }
        public int ExceptSameGame { get; set; }
        public int AnotherGameCount { get; set; }
        public int IsDenyMessage { get; set; }
        public int GroupNo { get; set; }
        public string GroupName { get; set; } = "";
        public int GroupDuplExeCount { get; set; }
        public int GroupDeductOnlyOne { get; set; }

        public string ProgramName_Metric { get; set; } = "";
    }
}
