/*
 * Destroys any Dango entering its trigger and ignores every other collider.
 */
using UnityEngine;

public class TrashEater : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		var dango = other.GetComponent<Dango>();
		if(dango == null) {
			return;
		}
		Destroy(other.gameObject);
	}
}
