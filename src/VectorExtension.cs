/*
 * Returns changed copies of a Vector3.
 */
using UnityEngine;

/// <summary>
/// Set は成分を置き換え、Merge は成分に足す｡
/// </summary>
public static class VectorExtension
{
	public static Vector3 SetX(this Vector3 v, float x)
	{
		v.x = x;
		// Vector3 is a struct passed by value, so the caller's vector stays unchanged unless the
		// result is assigned. For example, (1,2,3).SetZ(0) gives (1,2,0).
		return v;
	}

	public static Vector3 SetY(this Vector3 v, float y)
	{
		v.y = y;
		return v;
	}

	public static Vector3 SetZ(this Vector3 v, float z)
	{
		v.z = z;
		return v;
	}

	public static Vector3 MergeY(this Vector3 v, float y)
	{
		v.y += y;
		// (1,2,3).MergeY(1) gives (1,3,3).
		return v;
	}

	public static Vector3 MergeZ(this Vector3 v, float z)
	{
		v.z += z;
		return v;
	}

	public static Vector3 Merge(this Vector3 v, float x, float y)
	{
		v.x += x;
		v.y += y;
		return v;
	}
}
