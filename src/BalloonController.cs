using UnityEngine;
using System.Collections;


public class BalloonController : MonoBehaviour
{
	[SerializeField] private GameObject balloon;
	[SerializeField] private GameObject perfectBalloon;
	[SerializeField] private float showTime = 1f;


	public void FadeIn(Vector3 pos, bool perfect = false)
	{
		var target = perfect ? perfectBalloon : balloon;
		target.transform.position = pos.SetZ(target.transform.position.z);
		target.SetActive(true);
		StartCoroutine(Hide(target));
	}


	private IEnumerator Hide(GameObject target)
	{
		yield return new WaitForSeconds(showTime);
		target.SetActive(false);
	}
}
