/*
 * Holds one throw, made of a target point, a flight time and a start delay, and turns it into the
 * launch impulse that reaches the target. StageParamManager builds these and StageParam picks one
 * per rabbit.
 */
using UnityEngine;


[System.Serializable]
public class GunParam
{
	public Gun.BulletParam[] bulletParams;
	public float delay;
	public Vector3 target;
	public float flightTime = 1f;

	//-----------------------//

	public GunParam(Vector3 target, float flightTime, float delay)
	{
		this.target = target;
		this.flightTime = flightTime;
		this.delay = delay;
	}

	//-----------------------//

	/// originから投げてflightTime秒後にtargetへ届く撃力(CalcThrowUpPositionの逆).
	public Vector3 CalcForce(Vector3 origin)
	{
		// Solves CalcThrowUpPosition for force. For example, origin (0,0,0), target (0,1.5,0) and
		// flightTime 1 give (0, 1.5+4.905, 0) = (0,6.405,0). A flightTime of 0 divides by zero.
		return (this.target - origin - MyUtil.Physics.gravity * (0.5f * this.flightTime * this.flightTime)) / this.flightTime;
	}
}
