/*
 * Encrypts and decrypts the install point's stored text. Encrypt hashes the key text with SHA-256
 * into an AES key, encrypts the UTF-8 value in CBC mode under a fresh IV, and returns the IV
 * followed by the ciphertext as Base64. Decrypt reads that IV back and reverses the steps.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace LanreZo.License
{
    public partial class SoilLaboratoryInstallPoint
    {
        public const string LicenseDataSubDirectory = @"LanreZo\SOLog";
        public const string DataFileSuffix = ".dat";

        /// <summary>
        /// Encrypts the value with AES under a key derived from the given key; the IV leads the result.
        /// </summary>
        public static string Encrypt(string value, string key)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
                // A new random IV on each call means the same value and key give a different
                // result every time.
                aes.GenerateIV();
                byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(value), aes.IV);
                byte[] result = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(result, 0);
                cipher.CopyTo(result, aes.IV.Length);
                return Convert.ToBase64String(result);
            }
        }

        /// <summary>
        /// Decrypts what Encrypt gave under the same key; null for content it cannot decrypt.
        /// </summary>
        public static string Decrypt(string value, string key)
        {
            try
            {
                byte[] data = Convert.FromBase64String(value);
                using (Aes aes = Aes.Create())
                {
                    aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
                    // BlockSize is in bits, so the IV takes the first 16 bytes; input no longer
                    // than that has no ciphertext.
                    byte[] iv = new byte[aes.BlockSize / 8];
                    if (data.Length <= iv.Length)
                        return null;
                    Array.Copy(data, iv, iv.Length);
                    return Encoding.UTF8.GetString(aes.DecryptCbc(new ReadOnlySpan<byte>(data, iv.Length, data.Length - iv.Length), iv));
                }
            }
            catch (FormatException)
            {
                // Text that is not Base64.
                return null;
            }
            catch (CryptographicException)
            {
                // A wrong key or damaged data usually fails the padding check here.
                return null;
            }
        }
    }
}
