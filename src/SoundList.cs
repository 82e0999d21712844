/*
 * Finds an audio clip by its name among the clips set in the inspector.
 */
using UnityEngine;
using System.Linq;

/// <summary>
/// キー(クリップ名)からクリップを引く｡
/// </summary>
public class SoundList : MonoBehaviour
{
	[SerializeField]
	private AudioClip[] m_Clips;

	/// <summary>
	/// Returns null when no clip has this name. With duplicate names, the first one in the array
	/// wins.
	/// </summary>
	public AudioClip Get(string key) {
		return m_Clips.FirstOrDefault(clip => clip.name == key);
	}
}
