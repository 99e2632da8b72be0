using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// An utility Class containing the AES encryption/decryption methods.
/// More info on Encryption: https://www.educative.io/answers/how-to-implement-an-aes-encryption-algorithm-with-unity
/// </summary>
public static class CryptoManager
{
    /// <summary>
    /// Struct for the AES encrypted text and its initialization vector.
    /// The initialization vector is generated randomly when Encrypt is called.
    /// The structure is Base64 encoded.
    /// </summary>
    [Serializable]
    public struct AESEncryptedText
    {
        public string IV; // initialization vector
        public string EncryptedText; // encrypted text
    }

    /// <summary>
    /// Encrypts the received plain text with the provided password.
    /// The key is the password bytes sized to the algorithm's default key length.
    /// Makes use of the Base64 encoding to store encrypted binary keys as text.
    /// </summary>
    public static AESEncryptedText Encrypt(string plainText, string password)
    {
        using (Aes aesAlg = Aes.Create())
        {
            aesAlg.GenerateIV();

            aesAlg.Key = ConvertToKeyBytes(algorithm: aesAlg, password: password);

            // convert our text to bytes
            byte[] byteArr = Encoding.UTF8.GetBytes(plainText);

            var encryptor = aesAlg.CreateEncryptor();
            var encryptedBytes = encryptor.TransformFinalBlock(byteArr, 0, byteArr.Length);

            return new AESEncryptedText
            {
                IV = Convert.ToBase64String(aesAlg.IV), // encode the IV as a Base64 string
                EncryptedText = Convert.ToBase64String(encryptedBytes)
            };
        }
    }

    /// <summary>
    /// Decryptes the current structure as text contents
    /// </summary>
    /// <param name="encryptedText">The encrypted text together with its IV</param>
    /// <param name="password">The password used for encryption</param>
    /// <returns>The decrypted plain text</returns>
    public static string Decrypt(AESEncryptedText encryptedText, string password)
    {
        return Decrypt(encryptedText: encryptedText.EncryptedText, iv: encryptedText.IV, password: password);
    }

    /// <summary>
    /// Decrypts the provided encrypted text
    /// </summary>
    /// <param name="encryptedText">The Base64 encoded encrypted text</param>
    /// <param name="iv">The Base64 encoded initialization vector</param>
    /// <param name="password">The password used for encryption</param>
    /// <returns>The decrypted plain text</returns>
    public static string Decrypt(string encryptedText, string iv, string password)
    {
        using (Aes aesAlg = Aes.Create())
        {
            byte[] ivBytes = Convert.FromBase64String(iv);
            byte[] encryptedBytes = Convert.FromBase64String(encryptedText);
            var decryptor = aesAlg.CreateDecryptor(ConvertToKeyBytes(algorithm: aesAlg, password: password), ivBytes);
            var decryptedBytes = decryptor.TransformFinalBlock(encryptedBytes, 0, encryptedBytes.Length);
            return Encoding.UTF8.GetString(decryptedBytes);
        }
    }

    /// <summary>
    /// Converts a plain text password to a byte array of the algorithm's key length
    /// </summary>
    private static byte[] ConvertToKeyBytes(SymmetricAlgorithm algorithm, string password)
    {
        algorithm.GenerateKey();

        // convert to a byte array
        byte[] passwordBytes = Encoding.UTF8.GetBytes(password);

        int keyLength = algorithm.Key.Length;

        // resize the original byte array to the key length
        if (passwordBytes.Length != keyLength)
        {
            byte[] resizedBytes = new byte[keyLength];
            Array.Copy(passwordBytes, resizedBytes, Math.Min(passwordBytes.Length, resizedBytes.Length));
            passwordBytes = resizedBytes;
        }

        return passwordBytes;
    }
}
