/*
 * Encrypt hashes the key string into a 32-byte AES key with SHA-256 and a 12-byte nonce from the
 * first bytes of its MD5. It seals the UTF-8 text with AES-GCM and returns Base64 of the
 * ciphertext followed by its 16-byte tag. Decrypt splits that same layout and returns the text, or
 * "" when any step throws.
 */
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 注册码加密: AES-GCM, 密钥和随机数都由key字符串算出, 同样的输入总是得到同样的Base64文本
/// </summary>
public static class Encryption
{
    private const int TagSize = 16;

    public static string Encrypt(string text, string key)
    {
        byte[] plain = Encoding.UTF8.GetBytes(text);
        byte[] cipher = new byte[plain.Length + TagSize];
        using (AesGcm aes = new AesGcm(Key(key), TagSize))
        {
            aes.Encrypt(Nonce(key), plain, cipher.AsSpan(0, plain.Length), cipher.AsSpan(plain.Length));
        }
        return Convert.ToBase64String(cipher);
    }

    /// <summary>
    /// Returns "" for text that is not a cipher of this key, so a wrong key is refused, not thrown.
    /// </summary>
    public static string Decrypt(string text, string key)
    {
        try
        {
            byte[] cipher = Convert.FromBase64String(text);
            // Input shorter than the 16-byte tag gives a negative array length, which throws and
            // so also yields "".
            byte[] plain = new byte[cipher.Length - TagSize];
            using (AesGcm aes = new AesGcm(Key(key), TagSize))
            {
                aes.Decrypt(Nonce(key), cipher.AsSpan(0, plain.Length), cipher.AsSpan(plain.Length), plain);
            }
            return Encoding.UTF8.GetString(plain);
        }
        catch (Exception)
        {
            return "";
        }
    }

    private static byte[] Key(string key)
    {
        return SHA256.HashData(Encoding.UTF8.GetBytes(key));
    }

    private static byte[] Nonce(string key)
    {
        return MD5.HashData(Encoding.UTF8.GetBytes(key)).AsSpan(0, 12).ToArray();
    }
}
