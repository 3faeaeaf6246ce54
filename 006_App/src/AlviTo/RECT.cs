using System.Runtime.InteropServices;

namespace AlviTo
{
    /// <summary>
    /// Sequential layout fixes the field order for marshalling, so keep it as left, top, right,
    /// bottom.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
