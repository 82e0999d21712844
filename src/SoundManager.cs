/*
 * Plays sound effects by clip name.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour
{
	/// キーのSEを鳴らす.
	public void PlaySE(string key) {
		// PlayOneShot lets effects overlap on the one AudioSource; the clip is found through
		// SoundList.
		audio.PlayOneShot(App.GameControl.SoundList.Get(key));
	}
}
