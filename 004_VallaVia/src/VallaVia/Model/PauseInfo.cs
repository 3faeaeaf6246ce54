/*
 * Records one pause interval on a PC for a visit and ticket, with start, end and registration
 * times as formatted strings.
 */
using System;

namespace VallaVia.Model
{
    public class PauseInfo
    {
        public int SeqNo { get; set; }
        public int ShopNo { get; set; }
        public int PcNo { get; set; }
        /// <summary>
        /// VisitKey, TicketKey and RegAdmin have no initializer, so they are null until assigned,
        /// whereas the time strings start at the construction moment.
        /// </summary>
        public string VisitKey { get; set; }
        public string TicketKey { get; set; }
        public int MemNo { get; set; }
        public int GradeNo { get; set; }
        public string StartTime { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public string EndTime { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public string RegAdmin { get; set; }
        public int PauseFlag { get; set; } // 1:일시중지, 2:일시중지해제(강제종료-Ex:PC본체버튼)
        public string RegDate { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    }
}
