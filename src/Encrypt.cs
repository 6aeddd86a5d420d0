using UnityEngine;
using Assets.Scripts.Common;

/// <summary>
/// Every type is stored as an AES-encrypted string; read a key back with the getter of its own
/// type.
/// </summary>
public static class Encrypt
{
	private const string Password = "YOUR_ENCRYPTION_PASSWORD";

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
		string k = value.ToString();
		k = AES.Encrypt(k, Password);
		PlayerPrefs.SetString(name, k);
	}

	public static int GetInt(string name)
	{
		string k = PlayerPrefs.GetString(name);
		k = AES.Decrypt(k, Password);
		// int.Parse throws if the decrypted text is not a whole number.
		return int.Parse(k);
	}

	public static void SetString(string name, string value)
	{
		string k = value;
		k = AES.Encrypt(k, Password);
		PlayerPrefs.SetString(name, k);
	}

	public static string GetString(string name)
	{
		string k = PlayerPrefs.GetString(name);
		return AES.Decrypt(k, Password);
	}

	public static void SetFloat(string name, float value)
	{
		// Written and parsed with the current culture's decimal format, so both must match.
		string k = value.ToString();
		k = AES.Encrypt(k, Password);
		PlayerPrefs.SetString(name, k);
	}

	public static float GetFloat(string name)
	{
		string k = PlayerPrefs.GetString(name);
		k = AES.Decrypt(k, Password);
		return float.Parse(k);
	}
}
