// Stand-in for the encrypted-PlayerPrefs helper the scripts call: the same prefs API, kept in PlayerPrefs (no encryption here).
using UnityEngine;

public static class EncPlayerPrefs
{
	public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
	public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }
	public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
	public static int GetInt(string key) { return PlayerPrefs.GetInt(key); }
	public static float GetFloat(string key) { return PlayerPrefs.GetFloat(key); }
	public static string GetString(string key) { return PlayerPrefs.GetString(key); }
	public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
	public static void DeleteKey(string key) { PlayerPrefs.DeleteKey(key); }
	public static void DeleteAll() { PlayerPrefs.DeleteAll(); }
	public static void Save() { PlayerPrefs.Save(); }
}
