/*
 * Marks a thrower as the left or right rabbit and exposes the world position its throws start
 * from.
 */
using UnityEngine;


public class Rabbit : MonoBehaviour
{
	public enum Spot
	{
		left, right,
	}

	//-----------------------//

	[SerializeField] Spot spot;
	[SerializeField] Transform throwOrigin;

	public Spot RabbitSpot{ get{ return this.spot; } }
	public Vector3 ThrowOrigin{ get{ return this.throwOrigin.position; } }
}
