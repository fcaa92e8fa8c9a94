/*
 * Turns a string into Base64 AES ciphertext and back, with one key and IV fixed in the class for
 * both directions, so Coz(Sifrele(s)) gives s. Aes.Create defaults to CBC with PKCS7 padding.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public class aesClass
{
    private static readonly byte[] anahtar = Encoding.UTF8.GetBytes("S0rul4-B1lg1-Yar1sma-Anahtari-32");
    private static readonly byte[] vektor = Encoding.UTF8.GetBytes("S0rul4-Vektor-16");

    public static string Sifrele(string metin)
    {
        using (Aes aes = Aes.Create())
        {
            byte[] veri = Encoding.UTF8.GetBytes(metin);
            return Convert.ToBase64String(aes.CreateEncryptor(anahtar, vektor).TransformFinalBlock(veri, 0, veri.Length));
        }
    }

    public static string Coz(string sifreliMetin)
    {
        using (Aes aes = Aes.Create())
        {
            // Input that is not Base64 throws FormatException; ciphertext made under another key
            // or IV usually fails the padding check with CryptographicException.
            byte[] veri = Convert.FromBase64String(sifreliMetin);
            return Encoding.UTF8.GetString(aes.CreateDecryptor(anahtar, vektor).TransformFinalBlock(veri, 0, veri.Length));
        }
    }
}
