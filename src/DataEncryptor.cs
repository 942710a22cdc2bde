/*
 * Keeps a single instance alive across scene loads and offers static string encryption. Encrypt
 * turns the text's UTF-16 bytes into Rijndael ciphertext with PKCS7 padding and returns it as
 * Base64. Decrypt reverses each step. Both use the same fixed key and IV strings, so equal input
 * always gives equal output, and other classes can call them without an instance.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using System.IO;
using System;
using System.Text;

public class DataEncryptor : MonoBehaviour
{
    private static string iv = "IV_PLACEHOLDER16";
    private static string key = "KEY_PLACEHOLDER_0123456789ABCDEF";

    protected static DataEncryptor instance;

    private Hashtable hashFloats = new Hashtable();
    private Hashtable hashInts = new Hashtable();

    // Use this for initialization
    void Start()
    {
        // Any later copy destroys itself, so the first one stays the only instance; it is detached
        // from its parent and kept by DontDestroyOnLoad.
        if (instance != null)
        {
            GameObject.Destroy(gameObject);
        }
        else
        {
            instance = this;
            transform.parent = null;
            DontDestroyOnLoad(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    /*---------------- Rijndael ----------------*/
    // Encrypt
    public static string Encrypt(string data)
    {
        // Check arguments
        if (string.IsNullOrEmpty(data))
        {
            // Null or empty input gives an empty string, not an encrypted empty block, and Decrypt
            // maps empty back to empty.
            return string.Empty;
        }

        Rijndael rijndael = Rijndael.Create();
        rijndael.Padding = PaddingMode.PKCS7;
        rijndael.IV = Encoding.ASCII.GetBytes(iv);
        rijndael.Key = Encoding.ASCII.GetBytes(key);

        byte[] bytes = Encoding.Unicode.GetBytes(data);
        MemoryStream mstream = new MemoryStream();
        CryptoStream cstream = new CryptoStream(mstream, rijndael.CreateEncryptor(), CryptoStreamMode.Write);
        cstream.Write(bytes, 0, bytes.Length);
        // FlushFinalBlock writes the padded last block; without it the tail of the ciphertext
        // would be missing from mstream.
        cstream.FlushFinalBlock();
        cstream.Close();
        byte[] encryptedData = mstream.ToArray();
        mstream.Close();
        return Convert.ToBase64String(encryptedData);
    }

    // Decrypt
    public static string Decrypt(string data)
    {
        // Check arguments
        if (string.IsNullOrEmpty(data))
        {
            return string.Empty;
        }

        // Text that is not valid Base64 throws FormatException here, and fewer than 8 decoded
        // bytes are rejected before decryption is tried.
        byte[] encryptedData = System.Convert.FromBase64String(data);
        if (encryptedData.Length < 8)
        {
            throw new ArgumentException("Invalid Input data");
        }

        Rijndael rijndael = Rijndael.Create();
        rijndael.Padding = PaddingMode.PKCS7;
        rijndael.IV = Encoding.ASCII.GetBytes(iv);
        rijndael.Key = Encoding.ASCII.GetBytes(key);

        MemoryStream mstream = new MemoryStream();
        CryptoStream cstream = new CryptoStream(mstream, rijndael.CreateDecryptor(), CryptoStreamMode.Write);
        cstream.Write(encryptedData, 0, encryptedData.Length);
        cstream.FlushFinalBlock();
        cstream.Close();
        byte[] decryptedData = mstream.ToArray();
        mstream.Close();
        // Decodes as UTF-16 to match the encoding Encrypt used.
        return Encoding.Unicode.GetString(decryptedData);
    }
}
