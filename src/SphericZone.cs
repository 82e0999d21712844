/*
 * Draws the sphere collider as an editor gizmo in local space, as a wire or solid sphere depending
 * on showMesh, with the radius scaled by the smallest axis of the local scale.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class SphericZone : Zone
{
	public bool showMesh;


	public Vector3 LocalCenter {
		get {return ((SphereCollider)collider).center;}
	}

	public float LocalRadius {
		get {return ((SphereCollider)collider).radius;}
	}


	protected override void OnDrawGizmo()
	{
		Gizmos.matrix = transform.localToWorldMatrix;
		if(!showMesh) {
			Gizmos.DrawWireSphere(LocalCenter, MinScaleAxis() * LocalRadius);
		}
		else {
			Gizmos.DrawSphere(LocalCenter, MinScaleAxis() * LocalRadius);
		}
	}


	/// <summary>
	/// For example, a local scale of (2, 3, 1.5) gives 1.5, so a radius of 0.5 is drawn as 0.75.
	/// </summary>
	private float MinScaleAxis()
	{
		return Mathf.Min(transform.localScale.x, transform.localScale.y, transform.localScale.z);
	}
}
