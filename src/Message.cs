/*
 * Returns fixed English strings for the title, share text and ranking error dialogs, looked up by
 * enum value. Each Get casts the enum to an index into its array, so enum members and array
 * entries must stay in the same order and count.
 */
using UnityEngine;

/// <summary>
/// 画面とSNSの文言(英語)｡
/// </summary>
public static class Message
{
	public enum Game_msg {
		GAME_TITLE,
		ANDROID_URL,
		COMMON_SNS_MSG,
		SNS_HASH_TAG,
		RESULT_SNS_00_MSG,
		RESULT_SNS_01_MSG,
		RESULT_SNS_02_MSG,
	}

	public enum Common_msg {
		LINE_FEED,
		RANKING_NETWORK_ERROR_TITLE,
		RANKING_NETWORK_ERROR_MESSAGE,
		RANKING_USER_NAME_ERROR_BUTTONCAPTION,
	}

	/// <summary>
	/// Holds one entry per Game_msg member, in declaration order. The store link is built once from
	/// Property.BundleIdentifier.
	/// </summary>
	static readonly string[] m_GameMessages = {
		"Dango Skewer Toss",
		"https://play.google.com/store/apps/details?id=" + Property.BundleIdentifier,
		"Skewer the dango and send them to the moon! ",
		"#DangoSkewerToss",
		"I scored ",
		" points, rank ",
		"! ",
	};

	static readonly string[] m_CommonMessages = {
		"\n",
		"Network error",
		"Could not connect to the network. Please try again where you have a connection.",
		"OK",
	};

	public static string Get(Game_msg msg) {
		return m_GameMessages[(int)msg];
	}

	public static string Get(Common_msg msg) {
		return m_CommonMessages[(int)msg];
	}
}
