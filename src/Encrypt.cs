/*
 * Wraps PlayerPrefs so that ints, floats and strings are stored as AES-encrypted strings under one
 * fixed password, and are read back by decrypting and then parsing.
 */
using UnityEngine;
using Assets.Scripts.Common;

public static class Encrypt
{
	private const string Password = "YOUR_ENCRYPTION_PASSWORD";

	/// <summary>
	/// This checks the raw key, so it also reports values that were not written through this class.
	/// </summary>
	public static bool HasKey(string name)
	{
		return PlayerPrefs.HasKey(name);
	}

	public static void DeleteAll()
	{
		Debug.Log("DELETEDELETEDELETEDELETE");
		PlayerPrefs.DeleteAll();
	}

	public static void DeleteKey(string name)
	{
		Debug.Log("DELETEDELETEDELETEDELETE");
		PlayerPrefs.DeleteKey(name);
	}

	public static void SetInt(string name, int value)
	{
		PlayerPrefs.SetString(name, AES.Encrypt(value.ToString(), Password));
	}

	/// <summary>
	/// The key must hold a value written by SetInt, because int.Parse throws on decrypted text that
	/// is not an integer.
	/// </summary>
	public static int GetInt(string name)
	{
		return int.Parse(AES.Decrypt(PlayerPrefs.GetString(name), Password));
	}

	public static void SetString(string name, string value)
	{
		PlayerPrefs.SetString(name, AES.Encrypt(value, Password));
	}

	public static string GetString(string name)
	{
		return AES.Decrypt(PlayerPrefs.GetString(name), Password);
	}

	public static void SetFloat(string name, float value)
	{
		PlayerPrefs.SetString(name, AES.Encrypt(value.ToString(), Password));
	}

	public static float GetFloat(string name)
	{
		return float.Parse(AES.Decrypt(PlayerPrefs.GetString(name), Password));
	}
}
