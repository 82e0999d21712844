/*
 * Small static helpers for components, child lookup, 2D angles and screen distances, plus a
 * fixed-gravity throw formula that GunParam.CalcForce inverts.
 */
using UnityEngine;
using System.Linq;

public static class MyUtil
{
	public static T GetOrAddComponent<T>(GameObject go) where T : Component
	{
		var component = go.GetComponent<T>();
		// Compares with != rather than ?? so that Unity's overloaded null check also treats a
		// destroyed component as missing.
		return component != null ? component : go.AddComponent<T>();
	}

	//-----------------------//

	/// 直下の子のうち、Tを持つもの.
	public static T[] GetChildren<T>(Transform parent) where T : Component
	{
		// Walks only the direct children in sibling order. Grandchildren and the parent itself are
		// not searched, and children without T are dropped.
		return Enumerable.Range(0, parent.childCount)
			.Select(i => parent.GetChild(i).GetComponent<T>())
			.Where(c => c != null)
			.ToArray();
	}

	//-----------------------//

	public static T CreateGOWithComponent<T>(string name, Transform parent) where T : Component
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		// Assigning transform.parent keeps the world position, so local position and scale are
		// reset afterwards to place the object at the parent's origin.
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		return go.AddComponent<T>();
	}

	//-----------------------//

	/// fromからtoへの向き(度).
	public static float Angle(Vector3 from, Vector3 to)
	{
		var d = to - from;
		// Gives the angle in the XY plane, counted from +X, in the range -180 to 180. From (0,0,0)
		// to (0,1,0) it gives 90.
		return Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg;
	}

	//-----------------------//

	public static class Screen
	{
		/// zはそのまま残す.
		public static Vector3 ViewportToWorld(Vector3 viewport)
		{
			// Converts at depth 0 and then puts the caller's z back, so the input z never takes
			// part in the conversion.
			return Camera.main.ViewportToWorldPoint(viewport.SetZ(0f)).SetZ(viewport.z);
		}

		public static float Distance2D(Vector3 a, Vector3 b)
		{
			return (a - b).SetZ(0f).magnitude;
		}
	}

	//-----------------------//

	public static class Physics
	{
		/// <summary>
		/// A fixed value used by the throw math; it does not read Unity's Physics.gravity setting.
		/// </summary>
		public static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		/// originから撃力forceで投げ上げたt秒後の位置(質量1).
		public static Vector3 CalcThrowUpPosition(Vector3 origin, Vector3 force, float t)
		{
			// For example, origin 0, force (0,6.405,0) and t 1 give y = 6.405 - 4.905 = 1.5.
			return origin + force * t + gravity * (0.5f * t * t);
		}
	}
}
