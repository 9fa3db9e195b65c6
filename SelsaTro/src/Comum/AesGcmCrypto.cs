/*
 * Encrypts and decrypts bytes with AES in GCM mode through BouncyCastle, packing the nonce,
 * ciphertext and authentication tag into one base64url string. Encrypt and Decrypt share a fixed
 * layout: a 12-byte nonce, then the ciphertext, then a 16-byte tag. Any change to one side must be
 * mirrored in the other. B64Url provides the URL-safe, unpadded text form both sides use, and
 * AppKeys holds keys decoded from base64 text.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;

namespace SelsaTro.Comum
{
    public static class AesGcmCrypto
    {
        public static string Encrypt(byte[] plaintextUtf8, byte[] aesKey)
        {
            using (var rng = RandomNumberGenerator.Create())
            {
                // A fresh random 12-byte nonce is drawn on every call, because GCM must never
                // reuse a nonce with the same key. The nonce is stored at the front of the blob so
                // Decrypt can recover it.
                var iv = new byte[12];
                rng.GetBytes(iv);

                var cipher = new GcmBlockCipher(new AesEngine());
                // 128 is the tag size in bits (16 bytes), and null means no associated data. The
                // key must be 16, 24 or 32 bytes long or Init throws.
                var aeadParams = new AeadParameters(
                    new KeyParameter(aesKey),
                    128,
                    iv,
                    null
                );
                cipher.Init(true, aeadParams);

                // BouncyCastle writes the ciphertext followed by the tag. For a 5-byte input the
                // buffer is 21 bytes and len ends at 21.
                var outBuf = new byte[cipher.GetOutputSize(plaintextUtf8.Length)];
                var len = cipher.ProcessBytes(plaintextUtf8, 0, plaintextUtf8.Length, outBuf, 0);
                len += cipher.DoFinal(outBuf, len);

                const int tagLength = 16;
                // Splitting off the last 16 bytes as the tag and joining them again keeps the same
                // byte order. For the 5-byte example the blob is 12 + 5 + 16 = 33 bytes.
                var ct = new byte[len - tagLength];
                var tag = new byte[tagLength];
                Buffer.BlockCopy(outBuf, 0, ct, 0, ct.Length);
                Buffer.BlockCopy(outBuf, ct.Length, tag, 0, tagLength);

                var blob = new byte[iv.Length + ct.Length + tag.Length];
                Buffer.BlockCopy(iv, 0, blob, 0, iv.Length);
                Buffer.BlockCopy(ct, 0, blob, iv.Length, ct.Length);
                Buffer.BlockCopy(tag, 0, blob, iv.Length + ct.Length, tag.Length);

                // A 33-byte blob encodes to 44 base64 characters with no padding to trim.
                return B64Url.Encode(blob);
            }
        }

        public static byte[] Decrypt(string base64urlBlob, byte[] aesKey)
        {
            var blob = B64Url.Decode(base64urlBlob);
            // 28 bytes is the nonce plus the tag, which is exactly the size produced for an empty
            // plaintext. Anything shorter cannot hold both.
            if (blob.Length < 12 + 16)
                throw new CryptographicException("Blob inválido.");

            var iv = blob.Take(12).ToArray();
            var tag = blob.Skip(blob.Length - 16).Take(16).ToArray();
            var ct = blob.Skip(12).Take(blob.Length - 12 - 16).ToArray();

            // BouncyCastle's decrypting GCM expects the tag after the ciphertext, so the pieces
            // are rejoined in the order Encrypt produced them.
            var cipherText = new byte[ct.Length + tag.Length];
            Buffer.BlockCopy(ct, 0, cipherText, 0, ct.Length);
            Buffer.BlockCopy(tag, 0, cipherText, ct.Length, tag.Length);

            var cipher = new GcmBlockCipher(new AesEngine());
            var aeadParams = new AeadParameters(new KeyParameter(aesKey), 128, iv, null);
            cipher.Init(false, aeadParams);

            try
            {
                var plaintext = new byte[cipher.GetOutputSize(cipherText.Length)];
                var len = cipher.ProcessBytes(cipherText, 0, cipherText.Length, plaintext, 0);
                // DoFinal verifies the tag. A wrong key, or any altered ciphertext, tag or nonce,
                // makes it throw InvalidCipherTextException.
                len += cipher.DoFinal(plaintext, len);

                // Normally len equals the buffer length, which is the ciphertext length. The copy
                // below only runs if fewer bytes came out.
                if (len == plaintext.Length) return plaintext;

                var trimmed = new byte[len];
                Buffer.BlockCopy(plaintext, 0, trimmed, 0, len);
                return trimmed;
            }
            catch (InvalidCipherTextException)
            {
                // Authentication failures surface as CryptographicException, just like the
                // short-blob case, so callers only need to catch one exception type.
                throw new CryptographicException("Falha de autenticação no AES-GCM.");
            }
        }
    }

    public static class B64Url
    {
        /// <summary>
        /// Standard base64 with the '=' padding removed and '+' and '/' replaced by '-' and '_'.
        /// For example, the single byte 0xFB gives "+w==" and then "-w".
        /// </summary>
        public static string Encode(byte[] input)
            => Convert.ToBase64String(input)
                      .TrimEnd('=')
                      .Replace('+', '-')
                      .Replace('/', '_');

        public static byte[] Decode(string input)
        {
            var s = input.Replace('-', '+').Replace('_', '/');
            // Restores padding from the length mod 4, so "-w" (length 2) gets "==" back. A
            // remainder of 1 is never produced by Encode and makes FromBase64String throw
            // FormatException.
            switch (s.Length % 4)
            {
                case 2: s += "=="; break;
                case 3: s += "="; break;
            }
            return Convert.FromBase64String(s);
        }
    }

    /// <summary>
    /// Static readonly keys, decoded once when AppKeys is first accessed. Each must decode to a
    /// valid AES key length to be used with Encrypt or Decrypt.
    /// </summary>
    public static class AppKeys
    {
        public static readonly byte[] AesKeyPlugBoletoApiKey =
            Convert.FromBase64String("PLACEHOLDERPLACEHOLDERPLACEHOLDERPLACEHOLDE=");

        public static readonly byte[] AesKeyItauKey =
            Convert.FromBase64String("PLACEHOLDERPLACEHOLDERPLACEHOLDERPLACEHOLDE=");

        public static readonly byte[] AesKeyItauCrt =
            Convert.FromBase64String("PLACEHOLDERPLACEHOLDERPLACEHOLDERPLACEHOLDE=");
    }
}
