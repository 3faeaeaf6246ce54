/*
 * Holds one usage record: a state, a window handle with its process, folder, caption and class
 * name, start and end times, and member details.
 */
using System;
namespace VallaVia.Model
{

    public class DisMetricUseInfo
    {
        public int State { get; set; }

        public string Uid { get; set; } = "";

        /// <summary>
        /// Hwnd is an unsigned 64-bit value.
        /// </summary>
        public ulong Hwnd { get; set; }

        /// <summary>
        /// StartTime and EndTime both default to the construction time, so a new record's two times
        /// are equal up to the clock reads.
        /// </summary>
        public string StartTime { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        public string EndTime { get; set; } = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        public string ProcessName { get; set; } = "";

        public string Dir { get; set; } = "";

        public string Caption { get; set; } = "";

        public string ClassName { get; set; } = "";

        public int IsMember { get; set; }

        public string MemNo { get; set; } = "";

        public int UnionMemNo { get; set; }

        /// <summary>
        /// Sex defaults to 2, not 0, the same default as GoodsLog.MemSex.
        /// </summary>
        public int Sex { get; set; } = 2;

        public int Age { get; set; }

        public string Birth { get; set; } = "";
    }
}
