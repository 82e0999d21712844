/*
 * Draws the box collider as an editor gizmo in the object's local space: a wire box by default, or
 * a solid box when useMesh is set.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class CubicZone : Zone
{
	public bool useMesh;


	public Vector3 LocalSize {
		get { return ((BoxCollider)collider).size; }
	}
	
	
	public Vector3 LocalCenter {
		get { return ((BoxCollider)collider).center; }
	}

	
	protected override void OnDrawGizmo()
	{
		Gizmos.matrix = transform.localToWorldMatrix;
		if(!useMesh) {
			Gizmos.DrawWireCube(LocalCenter, LocalSize);
		}
		else {
			Gizmos.DrawCube(LocalCenter, LocalSize);
		}
	}
}
