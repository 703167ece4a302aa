/*
 * Stores strings, ints, floats and bools in PlayerPrefs under a SHA-256 hash of each key, written
 * as text. Numbers use the invariant culture and bools use "1" and "0". Every getter goes through
 * Get, which returns null for a missing key, so each falls back to its default.
 */
using UnityEngine;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 저장 데이터. PlayerPrefs 위에 키를 해시해서 저장하므로 일반 PlayerPrefs 키(CouponID 의 "BecomeUserID")와 겹치지 않는다.
/// </summary>
public static class SecurityPlayerPrefs
{
	private static string HashKey(string key)
	{
		byte[] hash = SHA256.HashData(Encoding.UTF8.GetBytes("SecurityPlayerPrefs:" + key));
		// The stored key is "sp_" followed by 64 uppercase hex digits, the same for the same name
		// on every run.
		return "sp_" + System.Convert.ToHexString(hash);
	}

	private static string Get(string key)
	{
		string hashed = HashKey(key);
		return PlayerPrefs.HasKey(hashed) ? PlayerPrefs.GetString(hashed) : null;
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString(HashKey(key), value);
	}

	public static string GetString(string key, string defaultValue)
	{
		return Get(key) ?? defaultValue;
	}

	public static void SetInt(string key, int value)
	{
		SetString(key, value.ToString(CultureInfo.InvariantCulture));
	}

	public static int GetInt(string key, int defaultValue)
	{
		int value;
		// A stored text that isn't an integer, such as a float written under the same key, returns
		// the default.
		return int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
	}

	public static void SetFloat(string key, float value)
	{
		SetString(key, value.ToString(CultureInfo.InvariantCulture));
	}

	public static float GetFloat(string key, float defaultValue)
	{
		float value;
		return float.TryParse(Get(key), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
	}

	public static void SetBool(string key, bool value)
	{
		SetString(key, value ? "1" : "0");
	}

	public static bool GetBool(string key, bool defaultValue)
	{
		string value = Get(key);
		// "True" and "False" are read too, besides the "1" and "0" that SetBool writes.
		if (value == "1" || value == "True") return true;
		if (value == "0" || value == "False") return false;
		return defaultValue;
	}

	public static void DeleteAll()
	{
		// This clears every PlayerPrefs key, including those not written through this class.
		PlayerPrefs.DeleteAll();
	}
}
