using UnityEngine;
using System.IO;
using System.Security.Cryptography;

/// <summary>

/// File reader/writer that uses TripleDES encryption

/// </summary>

/// <seealso cref="System.IO.StreamReader"/>

/// <seealso cref="System.IO.StreamWriter"/>

internal class EncryptionHelper
{

    // TripleDES uses a 24-byte key and an 8-byte IV

    private static readonly int KeyLength = 24; // 24(3 * 8)

    private static readonly int IVLength = 8;



    private TripleDES algorithm;

    private TripleDESCryptoServiceProvider serviceProvider;



    /// <summary>
    /// Key and IV both come from uniqueID, so a file only decrypts with the same ID. A null ID
    /// throws in PadRight.
    /// </summary>
    public EncryptionHelper(string uniqueID)

    {

        algorithm = TripleDES.Create();

        algorithm.Key = MakeKey (uniqueID);

        algorithm.IV = MakeIV (uniqueID);

        

        serviceProvider = new TripleDESCryptoServiceProvider();

    }



    /// <summary>
    /// Example: "abc" gives "abc" followed by 21 '0' characters. Non-ASCII characters become '?',
    /// so different IDs can give the same key.
    /// </summary>
    byte[] MakeKey(string input)

    {

        // Pad the input to 24 characters,

        // discard anything over 24 characters

        string key = input.PadRight(KeyLength, '0').Substring(0, KeyLength);



        // Make the input into bytes for the algorithm

        return System.Text.Encoding.ASCII.GetBytes(key);

    }

    

    /// <summary>
    /// Uses the same first characters as the key. For example, "abc" gives "abc00000".
    /// </summary>
    byte[] MakeIV(string input)

    {

        // Pad the input to 8 characters,

        // discard anything over 8 characters

        string key = input.PadRight(IVLength, '0').Substring(0, IVLength);



        // Make the input into bytes for the algorithm

        return System.Text.Encoding.ASCII.GetBytes(key);

    }



    /// <summary>
    /// FileMode.Open throws when the file does not exist.
    /// </summary>
    public string ReadFile(string filePath)

    {

        using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))

        {

            return Read(fileStream);

        }

    }



    public string Read(Stream fileStream)

    {

        string decryptedData;

        // Disposing the CryptoStream also closes the passed stream, so the caller cannot reuse it
        // afterwards.
        using (var tripleDesStream = new CryptoStream(fileStream, serviceProvider.CreateDecryptor(algorithm.Key, algorithm.IV), CryptoStreamMode.Read))

        {

            using (var streamReader = new StreamReader(tripleDesStream))

            {

                decryptedData = streamReader.ReadToEnd();

            }

        }



        return decryptedData;

    }



    public void WriteFile(string filePath, string data)

    {

        // FileMode.Create truncates an existing file before writing.
        using (var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))

        {

            Write(fileStream, data);

        }

    }



    public void Write(Stream fileStream, string data)

    {

        using (var tripleDesStream = new CryptoStream(fileStream, serviceProvider.CreateEncryptor(algorithm.Key, algorithm.IV), CryptoStreamMode.Write))

        {

            using (var streamWriter = new StreamWriter(tripleDesStream))

            {

                streamWriter.Write(data);

                streamWriter.Flush();

                // Writes the last padded block. Until then a partial block stays buffered and the
                // output cannot be decrypted.
                tripleDesStream.FlushFinalBlock();

            }

        }

    }

}
