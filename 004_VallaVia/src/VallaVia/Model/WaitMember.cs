/*
 * Holds one waiting entry: shop, visit and ticket keys, member, grade, ticket and a registration
 * time taken at construction.
 */
using System;

namespace VallaVia.Model
{
    public class WaitMember
    {
        public int ShopNo { get; set; }
        public string VisitKey { get; set; } = "";
        public string TicketKey { get; set; } = "";
        public int MemNo { get; set; } = 0;
        public string MemName { get; set; } = "";
        public int GradeNo { get; set; } = 1;
        /// <summary>
        /// TicketNo starts at -1, so an unassigned ticket can be told apart from ticket 0.
        /// </summary>
        public int TicketNo { get; set; } = -1;
        public string TicketName { get; set; } = "";
        public string RegDate { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
    }
}
