/*
 * Checks that the Encrypt wrapper round-trips ints, non-ASCII strings and floats through
 * PlayerPrefs, keeps the saved text unreadable, and removes keys singly or all at once.
 */
using Assets.Scripts.Common;
using UnityEngine;
using Xunit;

public class EncryptTests
{
    [Fact]
    public void SavesAreEncryptedAndReadBackByType()
    {
        PlayerLoop.Reset();
        Encrypt.SetInt("Money", 1234);
        Encrypt.SetString("Name", "Зомби");
        Encrypt.SetFloat("Volume", 0.5f);
        Assert.Equal(1234, Encrypt.GetInt("Money"));
        Assert.Equal("Зомби", Encrypt.GetString("Name"));
        Assert.Equal(0.5f, Encrypt.GetFloat("Volume"));
        Assert.DoesNotContain("1234", PlayerPrefs.GetString("Money"));
        // Two encryptions of the same text under one key are expected to differ.
        Assert.NotEqual(AES.Encrypt("1234", "key"), AES.Encrypt("1234", "key"));

        Encrypt.DeleteKey("Name");
        Assert.False(Encrypt.HasKey("Name"));
        Encrypt.DeleteAll();
        Assert.False(Encrypt.HasKey("Money"));
    }
}
