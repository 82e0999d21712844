/*
 * Plays a sound effect chosen by enum through App.Sound.
 */
using UnityEngine;

public static class TSoundManager
{
	public enum seType
	{
		start,
		countdown,
		shoot,
		stick_dango,
		stick_dango_02,
		stick_dango_03,
		stick_dango_04,
		stick_dango_05,
		stick_dango_06,
	}

	public static void PlaySE(seType type)
	{
		// The member's name is the key, so each clip must be named exactly like its member, such
		// as stick_dango_02.
		App.Sound.PlaySE(type.ToString());
	}
}
