/*
 * Saves arrays and vectors in PlayerPrefs as single delimited strings and parses them back.
 * Numbers and bools are joined with '|'. Strings use a caller-given separator or a newline. Each
 * getter returns an empty array when the key is missing. The overloads with defaults build a
 * filled array only in that missing-key case.
 */
using UnityEngine;
using System.Text;

public static class PlayerPrefsX
{
	public static bool SetVector3(string key, Vector3 vector)
	{
		// A Vector3 is stored as a three-element float array under the same key, so GetFloatArray
		// can read it back too.
		return SetFloatArray(key, new float[] {vector.x, vector.y, vector.z});
	}
	
	public static Vector3 GetVector3(string key)
	{
		float[] floatArray = GetFloatArray(key);
		
		// Fewer than three stored values gives Vector3.zero. A missing key also lands here,
		// because it yields an empty array.
		if (floatArray.Length < 3)
			return Vector3.zero;
		
		return new Vector3(floatArray[0], floatArray[1], floatArray[2]);
	}
	
	public static bool SetBoolArray(string key, params bool[] boolArray)
	{ 
		// An empty array writes nothing and reports failure, so an earlier value under the key
		// stays.
		if (boolArray.Length == 0)
			return false;
		
		StringBuilder Builder = new StringBuilder();
		// Every element but the last is followed by '|', so [true,false] becomes "True|False" with
		// no trailing separator.
		for (int index = 0; index < boolArray.Length-1; index++) 
			Builder.Append(boolArray[index]).Append("|");
		Builder.Append(boolArray[boolArray.Length-1]);
		
		// Any exception from PlayerPrefs is reported as false instead of being thrown to the
		// caller.
		try {PlayerPrefs.SetString(key, Builder.ToString());}
		catch {return false;}
		return true;
	}
	
	public static bool[] GetBoolArray(string key)
	{ 
		if (PlayerPrefs.HasKey(key)) 
		{
			// "|"[0] is the char '|', the same separator the setter writes.
			string[] stringArray = PlayerPrefs.GetString(key).Split("|"[0]);
			bool[] boolArray = new bool[stringArray.Length];
			for (int index = 0; index < stringArray.Length; index++)
				boolArray[index] = System.Convert.ToBoolean(stringArray[index]);
			return boolArray;
		}
		
		return new bool[0];
	}
	
	public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
	{ 
		// A stored value is returned as is, even if its length differs from defaultSize.
		if (PlayerPrefs.HasKey(key)) return GetBoolArray(key);
		
		bool[] boolArray = new bool[defaultSize];
		for (int index = 0; index < defaultSize; index++) boolArray[index] = defaultValue;
		return boolArray;
	} 
	
	public static bool SetIntArray(string key, params int[] intArray)
	{ 
		if (intArray.Length == 0) return false;
		
		StringBuilder Builder = new StringBuilder();
		for (int index = 0; index < intArray.Length-1; index++) 
			Builder.Append(intArray[index]).Append("|");
		Builder.Append(intArray[intArray.Length-1]);
		
		try {PlayerPrefs.SetString(key, Builder.ToString());}
		catch {return false;}
		return true;
	}
	
	public static int[] GetIntArray(string key)
	{ 
		if (PlayerPrefs.HasKey(key)) 
		{
			string[] stringArray = PlayerPrefs.GetString(key).Split("|"[0]);
			int[] intArray = new int[stringArray.Length];
			for (int index = 0; index < stringArray.Length; index++)
				intArray[index] = System.Convert.ToInt32(stringArray[index]);
			return intArray;
		}
		
		return new int[0];
	}
	
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{ 
		if (PlayerPrefs.HasKey(key)) return GetIntArray(key);
		
		int[] intArray = new int[defaultSize];
		for (int index = 0; index < defaultSize; index++) intArray[index] = defaultValue;
		return intArray;
	} 
	
	public static bool SetFloatArray(string key, params float[] floatArray)
	{ 
		if (floatArray.Length == 0) return false;
		
		StringBuilder Builder = new StringBuilder();
		for (int index = 0; index < floatArray.Length-1; index++) 
			Builder.Append(floatArray[index]).Append("|");
		Builder.Append(floatArray[floatArray.Length-1]);
		
		try {PlayerPrefs.SetString(key, Builder.ToString());}
		catch {return false;}
		return true;
	}
	
	public static float[] GetFloatArray(string key)
	{ 
		if (PlayerPrefs.HasKey(key)) 
		{
			string[] stringArray = PlayerPrefs.GetString(key).Split("|"[0]);
			float[] floatArray = new float[stringArray.Length];
			for (int index = 0; index < stringArray.Length; index++)
				floatArray[index] = System.Convert.ToSingle(stringArray[index]);
			return floatArray;
		}
		
		return new float[0];
	} 
	
	public static float[] GetFloatArray(string key, float defaultValue, int defaultSize)
	{ 
		if (PlayerPrefs.HasKey(key)) return GetFloatArray(key);
		
		float[] floatArray = new float[defaultSize];
		for (int index = 0; index < defaultSize; index++) floatArray[index] = defaultValue;
		return floatArray;
	} 
	
	public static bool SetStringArray(string key, char separator, params string[] stringArray)
	{ 
		if (stringArray.Length == 0) return false;
		
		// An element that contains the separator itself comes back split into two elements.
		try {PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray));}
		catch {return false;}
		return true;
	} 
	
	// A simple string with a newline as separator instead of having to provide one.
	public static bool SetStringArray(string key, params string[] stringArray)
	{ 
		return SetStringArray(key, '\n', stringArray);
	} 
	
	public static string[] GetStringArray(string key, char separator)
	{ 
		// A stored empty string splits into one empty element, not an empty array.
		if (PlayerPrefs.HasKey(key)) return PlayerPrefs.GetString(key).Split(separator);
		return new string[0];
	}
	
	public static string[] GetStringArray(string key)
	{
		if (PlayerPrefs.HasKey(key)) return PlayerPrefs.GetString(key).Split('\n');
		return new string[0];
	}
	
	public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize)
	{ 
		if (PlayerPrefs.HasKey(key)) return PlayerPrefs.GetString(key).Split(separator);
		
		string[] stringArray = new string[defaultSize];
		for (int index = 0; index < defaultSize; index++) stringArray[index] = defaultValue;
		return stringArray;
	} 
	
	public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
	{
		return GetStringArray(key, '\n', defaultValue, defaultSize);
	} 	
}
