// Stand-in for the PlayerPrefsX helper: vectors and rotations kept as floats in PlayerPrefs.
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetVector3(string key, Vector3 v)
	{
		PlayerPrefs.SetFloat(key + "_x", v.x);
		PlayerPrefs.SetFloat(key + "_y", v.y);
		PlayerPrefs.SetFloat(key + "_z", v.z);
	}

	public static Vector3 GetVector3(string key, Vector3 defaultValue)
	{
		if (!PlayerPrefs.HasKey(key + "_x")) return defaultValue;
		return new Vector3(PlayerPrefs.GetFloat(key + "_x", 0f), PlayerPrefs.GetFloat(key + "_y", 0f), PlayerPrefs.GetFloat(key + "_z", 0f));
	}

	public static void SetQuaternion(string key, Quaternion q)
	{
		SetVector3(key, new Vector3(q.x, q.y, q.z));
		PlayerPrefs.SetFloat(key + "_w", q.w);
	}

	public static Quaternion GetQuaternion(string key, Quaternion defaultValue)
	{
		if (!PlayerPrefs.HasKey(key + "_w")) return defaultValue;
		Vector3 v = GetVector3(key, Vector3.zero);
		return new Quaternion(v.x, v.y, v.z, PlayerPrefs.GetFloat(key + "_w", 1f));
	}
}
