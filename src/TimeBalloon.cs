/*
 * Animates the add-time effect: from the given point it plays particles while moving to ToPos,
 * keeping its own depth. When the move ends, StopEmit stops the particles and sends the addTime
 * notification.
 */
using UnityEngine;
using System;
using System.Collections;

public class TimeBalloon : MonoBehaviour
{
	[SerializeField] private Transform ToPos;
	[SerializeField] private AnimationWrapper wrapper;
	[SerializeField] private UILabel label;
	[SerializeField] private ParticleSystem particle;


	public void Initialize()
	{
		label.text = string.Empty;
		label.enabled = false;
	}
	

	public void Show(Vector3 pos)
	{
		particle.Clear();
		// Only x and y come from the argument; z stays at the balloon's depth.
		transform.position = pos.SetZ(transform.position.z);
		particle.Play();
		Hashtable ht = iTween.Hash(
			"position", ToPos.transform.position.SetZ(transform.position.z),
			"oncompletetarget", gameObject,
			"oncomplete", "StopEmit",
			"time", 0.8f,
			"easetype", iTween.EaseType.easeOutQuint);
		// Calls StopEmit by name after 0.8 s.
		iTween.MoveTo(gameObject, ht);
	}


	private void StopEmit()
	{
		particle.Stop();
		NotificationCenter.Emit(Notification.Type.addTime);
	}
}
