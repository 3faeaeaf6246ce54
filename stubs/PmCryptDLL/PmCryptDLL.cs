// Stand-in for PmCryptDLL, the product's native password encoder: NPL128Encode writes a 128-bit digest of the
// password (MD5, upper-case hex) into the caller's buffer. The product's own algorithm is not in the repo.
using System.Security.Cryptography;
using System.Text;

namespace PmCryptDLL
{
    public static class PmCryptDLL
    {
        /// <returns>length written, or -1 when there is no source or the buffer is too small</returns>
        public static int NPL128Encode(string szSrc, StringBuilder szDest, uint nBufferSize)
        {
            if (szSrc == null || szDest == null || nBufferSize < 33)
            {
                return -1;
            }
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder hex = new StringBuilder(32);
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(szSrc)))
                {
                    hex.Append(b.ToString("X2"));
                }
                szDest.Clear().Append(hex);
                return hex.Length;
            }
        }
    }
}
