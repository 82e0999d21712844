/*
 * Base trigger volume. Awake turns its collider into a trigger, and subclasses override the empty
 * trigger hooks. OnDrawGizmo runs only while showGizmo is set, with the gizmo color already
 * applied.
 */
using UnityEngine;

public class Zone : MonoBehaviour
{
	public bool showGizmo;
	public Color color = new Color(0.5f, 0.9f, 0.95f, 0.8f);

	private void Awake()
	{
		collider.isTrigger = true;
	}

	protected virtual void OnTriggerEnter(Collider other)
	{
	}

	protected virtual void OnTriggerStay(Collider other)
	{
	}
	
	protected virtual void OnTriggerExit(Collider other)
	{
	}

	protected virtual void OnDrawGizmo()
	{
	}

	private void OnDrawGizmos()
	{
		if (showGizmo)
		{
			Gizmos.color = color;
			OnDrawGizmo();
		}
	}
}
