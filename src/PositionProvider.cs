/*
 * Makes another transform follow this object's position every frame until Release. Only position
 * is copied, and UpdatePosition can be called to sync at once.
 */
using UnityEngine;


/// <summary>
/// Initializeで渡したtargetを、Releaseまで自分の位置に付いて来させる｡
/// </summary>
public class PositionProvider : MonoBehaviour
{
	private Transform target;


	public void Initialize(Transform target)
	{
		this.target = target;
	}


	public void Release()
	{
		target = null;
	}


	private void Update()
	{
		UpdatePosition();
	}


	public void UpdatePosition()
	{
		if (target != null) {
			target.position = transform.position;
		}
	}
}
