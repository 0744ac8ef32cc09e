/*
 * Converts text to Base64 AES ciphertext and back with one fixed UTF-8 key. Each method builds the
 * same Rijndael setup (256-bit key, 128-bit block, ECB, PKCS7) and streams bytes through a
 * CryptoStream into a MemoryStream, so AES_encrypt output round-trips through AES_decrypt.
 */
using System.Text;
using System.IO;
using System.Security.Cryptography;

public class AES256Cipher : ClassSingleton<AES256Cipher>
{
    private static string XMLSecurityKey = "REPLACE_WITH_32_BYTE_SECRET_KEY!";

    public AES256Cipher()
    {
    }


    public string AES_encrypt(string Input)
    {
        RijndaelManaged RijndaelCipher = new RijndaelManaged();
        RijndaelCipher.KeySize = 256;
        RijndaelCipher.BlockSize = 128;
        // ECB ignores the IV set below and maps equal input blocks to equal output blocks.
        RijndaelCipher.Mode = CipherMode.ECB;
        RijndaelCipher.Padding = PaddingMode.PKCS7;

        // The key's UTF-8 byte length must be 32 to keep the 256-bit size.
        RijndaelCipher.Key = Encoding.UTF8.GetBytes(XMLSecurityKey);
        RijndaelCipher.IV = new byte[16];

        /*생성된 암호화기로 암호화 과정을 거친다.*/
        ICryptoTransform Transform = RijndaelCipher.CreateEncryptor(RijndaelCipher.Key, RijndaelCipher.IV);

        byte[] encrypted = null;

        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, Transform, CryptoStreamMode.Write))
            {
                byte[] xXml = Encoding.UTF8.GetBytes(Input);
                cryptoStream.Write(xXml, 0, xXml.Length);
            }
            // Read only after the CryptoStream closes, which flushes the padded last block: 5
            // input bytes give 16 cipher bytes (24 Base64 chars).
            encrypted = memoryStream.ToArray();
        }

        // base64로 인코딩한다.
        System.String enc = System.Convert.ToBase64String(encrypted);

        return enc;
    }

    public string AES_decrypt(string Input)
    {
        RijndaelManaged RijndaelCipher = new RijndaelManaged();
        RijndaelCipher.KeySize = 256;
        RijndaelCipher.BlockSize = 128;
        RijndaelCipher.Mode = CipherMode.ECB;
        RijndaelCipher.Padding = PaddingMode.PKCS7;

        RijndaelCipher.Key = Encoding.UTF8.GetBytes(XMLSecurityKey);
        RijndaelCipher.IV = new byte[16];

        /*생성된 복호화기로 복호화 과정을 거친다.*/
        ICryptoTransform Transform = RijndaelCipher.CreateDecryptor();

        byte[] decrypted = null;

        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (CryptoStream cryptoStream = new CryptoStream(memoryStream, Transform, CryptoStreamMode.Write))
            {
                // Bad Base64 throws FormatException; bad padding throws CryptographicException
                // when the CryptoStream closes.
                byte[] xXml = System.Convert.FromBase64String(Input);
                cryptoStream.Write(xXml, 0, xXml.Length);
            }
            decrypted = memoryStream.ToArray();
        }

        return System.Text.Encoding.UTF8.GetString(decrypted);
    }
}
