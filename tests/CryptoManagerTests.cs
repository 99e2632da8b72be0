/*
 * A text encrypted with one password decrypts to the same text with that password; with another,
 * either a CryptographicException or a different text passes. The assembly attribute runs all of
 * the tests one at a time, since they share the static game state.
 */
using System.Security.Cryptography;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CryptoManagerTests
{
    [Fact]
    public void DecryptGivesTheTextBackOnlyWithTheSamePassword()
    {
        const string text = "{\"coinLevel\":1000,\"playerType\":1}";
        var encrypted = CryptoManager.Encrypt(text, "right password");

        Assert.Equal(text, CryptoManager.Decrypt(encrypted, "right password"));
        string withWrongPassword;
        try
        {
            withWrongPassword = CryptoManager.Decrypt(encrypted, "wrong password");
        }
        catch (CryptographicException)
        {
            withWrongPassword = null;
        }
        Assert.NotEqual(text, withWrongPassword);
    }
}
