/*
 * Encrypts and decrypts strings with Triple DES in ECB mode with PKCS7 padding, passing the result
 * as Base64 text. The key comes from encryptionKey, either hashed with MD5 or used as its UTF-8
 * bytes. Encrypt and Decrypt must get the same useHash value to produce matching keys.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;

public class TripleDESEncryptor : MonoBehaviour {

    /// <summary>
    /// Set once when the class is first used, from DataEncryptor's fixed-key output, so it is the
    /// same on every run.
    /// </summary>
    private static readonly string encryptionKey = DataEncryptor.Encrypt("TRIPLEDES_KEY_PLACEHOLDER");

    public static string Encrypt(string toEncrypt, bool useHash)
    {
        // Get the bytes of the string
        byte[] keyArray;
        byte[] data = Encoding.UTF8.GetBytes(toEncrypt);

        // If hashing use get hashcode regards to your key
        if (useHash)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            // MD5 gives 16 bytes, which Triple DES accepts as a two-part key.
            keyArray = md5.ComputeHash(Encoding.UTF8.GetBytes(encryptionKey));
            md5.Clear();
        }
        else
        {
            // Without hashing, the UTF-8 length of the key string must be a valid Triple DES key
            // size (16 or 24 bytes), or setting Key throws.
            keyArray = Encoding.UTF8.GetBytes(encryptionKey);
        }

        //Security algorithm object
        TripleDESCryptoServiceProvider TDES = new TripleDESCryptoServiceProvider();
        TDES.Key = keyArray;
        TDES.Mode = CipherMode.ECB;
        TDES.Padding = PaddingMode.PKCS7;

        // Calling class to encrypt string
        ICryptoTransform cTransform = TDES.CreateEncryptor();
        byte[] Result = cTransform.TransformFinalBlock(data, 0, data.Length);

        // Reset algorithm objects
        TDES.Clear();

        return System.Convert.ToBase64String(Result, 0, Result.Length);
    }

    public static string Decrypt(string cipherString, bool useHash)
    {
        // Get Bytes
        byte[] keyArray;
        // Turns spaces back into '+', undoing what URL form encoding does to Base64 text.
        byte[] data = System.Convert.FromBase64String(cipherString.Replace(' ', '+'));

        if (useHash)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            keyArray = md5.ComputeHash(Encoding.UTF8.GetBytes(encryptionKey));
            md5.Clear();
        }
        else
        {
            keyArray = Encoding.UTF8.GetBytes(encryptionKey);
        }

        TripleDESCryptoServiceProvider TDES = new TripleDESCryptoServiceProvider();
        TDES.Key = keyArray;
        TDES.Mode = CipherMode.ECB;
        TDES.Padding = PaddingMode.PKCS7;

        ICryptoTransform cTransform = TDES.CreateDecryptor();    
        // A key that differs from the one Encrypt used usually makes this throw a
        // CryptographicException on bad padding.
        byte[] Result = cTransform.TransformFinalBlock(data, 0, data.Length);
        
        return Encoding.UTF8.GetString(Result);
    }
}
