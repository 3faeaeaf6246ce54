/*
 * Declares three stdcall functions in a native DLL with ANSI string marshalling. Each writes its
 * output into a caller-supplied StringBuilder whose capacity the caller passes as nBufferSize, and
 * returns an int. MAX_BUFF_SIZE (1024) is a size for those buffers.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace VallaVia.Common
{
    public class DllInterop
    {
        public const int MAX_BUFF_SIZE = 1024;

        [DllImport("nplmsgq.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        internal static extern int AESEncrypt(string szKey, string szSrc, StringBuilder szDest, uint nBufferSize);

        [DllImport("nplmsgq.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        internal static extern int AESDecrypt(string szKey, string szSrc, StringBuilder szDest, uint nBufferSize);


        [DllImport("nplmsgq.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        internal static extern int NPL128Encode(string szSrc, StringBuilder szDest, uint nBufferSize);
    }
}
