/*
 * Keeps the player's ranking score, name and registration flag in memory, and copies them to and
 * from PlayerPrefs.
 */
using UnityEngine;

/// <summary>
/// PlayerPrefsへの保存｡キーはProperty.SaveVersion()から始まる｡
/// </summary>
public static class SaveData
{
	public class SystemData
	{
		public int CurrentRankingPoint { get; set; }
		public string UserName { get; set; }
		public bool RegisterFlag { get; set; }
	}

	static SystemData m_SystemSaveData = new SystemData();

	public static SystemData SystemSaveData {
		get { return m_SystemSaveData; }
	}

	public static void Load()
	{
		string key = Property.SaveVersion();
		// Load replaces the object, so a SystemData reference taken before Load no longer sees the
		// loaded values. Missing keys fall back to 0, an empty name and false.
		m_SystemSaveData = new SystemData();
		m_SystemSaveData.CurrentRankingPoint = PlayerPrefs.GetInt(key + "CurrentRankingPoint", 0);
		m_SystemSaveData.UserName = PlayerPrefs.GetString(key + "UserName", string.Empty);
		m_SystemSaveData.RegisterFlag = PlayerPrefs.GetInt(key + "RegisterFlag", 0) == 1;
	}

	public static void Save()
	{
		string key = Property.SaveVersion();
		PlayerPrefs.SetInt(key + "CurrentRankingPoint", m_SystemSaveData.CurrentRankingPoint);
		PlayerPrefs.SetString(key + "UserName", m_SystemSaveData.UserName);
		// The flag is stored as 1 or 0, and Load treats only 1 as true.
		PlayerPrefs.SetInt(key + "RegisterFlag", m_SystemSaveData.RegisterFlag ? 1 : 0);
		// Writes to disk now rather than waiting for the application to quit.
		PlayerPrefs.Save();
	}
}
