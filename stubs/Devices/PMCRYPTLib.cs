// Stand-in for the PMCRYPTLib COM library (pmCryptEx), which encrypts the remote-control request of the
// counter. The product's own cipher is not in the repo: this one is AES-CBC with a SHA-256 key of the given
// key text and a zero IV, written as Base64.
using System;
using System.Security.Cryptography;
using System.Text;

namespace PMCRYPTLib
{
    public interface IpmCryptEx
    {
        string Encrypt(string key, string text);
    }

    public class pmCryptExClass : IpmCryptEx
    {
        public string Encrypt(string key, string text)
        {
            using (var aes = Aes.Create())
            using (var sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
                aes.IV = new byte[16];
                byte[] plain = Encoding.UTF8.GetBytes(text);
                using (var encryptor = aes.CreateEncryptor())
                {
                    return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
                }
            }
        }
    }
}
