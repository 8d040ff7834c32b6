/*
 * Reads and writes PlayerPrefs by key, with the overload picked by the type of the value or
 * default. It also ranks the device from its reported memory into one of the Get_Num_Generations
 * levels.
 */
using UnityEngine;

// Preferences access with defaults, and the device's generation from its memory.
public static class sTools
{
	public static int Get_Pref(string key, int default_value)
	{
		return PlayerPrefs.GetInt(key, default_value);
	}

	public static float Get_Pref(string key, float default_value)
	{
		return PlayerPrefs.GetFloat(key, default_value);
	}

	public static string Get_Pref(string key, string default_value)
	{
		return PlayerPrefs.GetString(key, default_value);
	}

	public static void Set_Pref(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
	}

	public static void Set_Pref(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
	}

	public static int Get_Num_Generations()
	{
		return 4;
	}

	// 1 is the oldest, slowest device, 4 the newest.
	public static int Get_Device_Generation()
	{
		// systemMemorySize is in megabytes. For example, 768 passes the < 256 and < 512 checks and
		// stops at < 1024, giving 3, while exactly 1024 falls through to 4.
		int memory = SystemInfo.systemMemorySize;
		if (memory < 256)
			return 1;
		if (memory < 512)
			return 2;
		if (memory < 1024)
			return 3;
		return 4;
	}
}
