/*
 * Turns strings into DES-encrypted uppercase hex and back, and hashes strings with MD5 into
 * lowercase hex. The key and IV both come from the one constant, so Encrypt and Decrypt must share
 * it. Text survives the round trip only up to its first line break.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using System.IO;

public static class EncryptTool
{
    /// <summary>
    /// Only the first 16 characters are read: 0 to 7 as the key and 8 to 15 as the IV. A shorter
    /// constant makes Substring throw.
    /// </summary>
    private const string _desKey = "PLACEHOLDERKEY16";

    private static byte[] EncryptKey
    {
        get { return System.Text.Encoding.ASCII.GetBytes(_desKey.Substring(0, 8)); }
    }
    private static byte[] EncryptIV
    {
        get { return System.Text.Encoding.ASCII.GetBytes(_desKey.Substring(8, 8)); }
    }

    public static string Encrypt(string PlainText)
    {
        DESCryptoServiceProvider dp = new DESCryptoServiceProvider();
        try
        {
            using (MemoryStream ms = new MemoryStream())
            {

                CryptoStream cs = new CryptoStream(ms, dp.CreateEncryptor(EncryptKey, EncryptIV), CryptoStreamMode.Write);

                using (StreamWriter sw = new StreamWriter(cs, System.Text.Encoding.UTF8))
                {
                    // WriteLine appends a newline. With a one-byte newline, "hello" becomes 6
                    // bytes, padded to one 8-byte block and 16 hex characters.
                    sw.WriteLine(PlainText);
                    sw.Close();
                    cs.Close();
                    // sw.Close has already closed cs, writing its final padded block. ToArray must
                    // come after that, or the output loses its last block.
                    byte[] data = ms.ToArray();
                    ms.Close();
                    StringBuilder s = new StringBuilder();
                    foreach (byte b in data)
                    {
                        s.AppendFormat("{0:X2}", b);
                    }

                    return s.ToString();
                }
            }
        }
        catch (IOException ex) { throw ex; }
    }

    public static string Decrypt(string CypherText)
    {
        // Two hex characters make one byte. An odd trailing character is ignored, and a non-hex
        // pair makes Convert throw.
        byte[] b = new byte[CypherText.Length / 2];
        for (int x = 0; x < CypherText.Length / 2; x++)
        {
            int i = (Convert.ToInt32(CypherText.Substring(x * 2, 2), 16));
            b[x] = (byte)i;
        }

        DESCryptoServiceProvider dp = new DESCryptoServiceProvider();
        try
        {
            using (MemoryStream ms = new MemoryStream(b))
            {
                CryptoStream cs = new CryptoStream(ms, dp.CreateDecryptor(EncryptKey, EncryptIV), CryptoStreamMode.Read);
                using (StreamReader sw = new StreamReader(cs, System.Text.Encoding.UTF8))
                {
                    // ReadLine drops the newline Encrypt added, and returns only the first line if
                    // the text had several.
                    string output = sw.ReadLine();
                    sw.Close();
                    cs.Close();
                    ms.Close();
                    return output;
                }
            }
        }
        catch (IOException ex)
        {
            throw ex;
        }
    }

    public static string Md5Encrypt(string input)
    {
        using (MD5 md5Hash = MD5.Create())
        {
            byte[] bytes = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));
            StringBuilder sBuilder = new StringBuilder();
            for (int i = 0; i < bytes.Length; i++)
            {
                sBuilder.Append(bytes[i].ToString("x2"));
            }
            return sBuilder.ToString().ToLower();
        }
    }
}
