/*
 * Holds a stage's throw patterns, each with one GunParam per rabbit spot, and hands out the
 * current pattern's entry.
 */
using UnityEngine;


public class StageParam
{
	GunParam[][] patterns; // [パターン][Rabbit.Spot]
	int index;

	//-----------------------//

	public StageParam(GunParam[][] patterns)
	{
		this.patterns = patterns;
	}

	public int Count{ get{ return this.patterns.Length; } }

	//-----------------------//

	public void SetIndex(int index)
	{
		// Clamps to the table: with 3 patterns, 5 becomes 2 and -2 becomes 0.
		this.index = System.Math.Max(0, System.Math.Min(index, this.patterns.Length - 1));
	}

	//-----------------------//

	/// 今のパターンでspotが投げなければnull.
	public GunParam Select(Rabbit.Spot spot)
	{
		// Indexes by (int)spot, so left is column 0 and right is column 1.
		return this.patterns[this.index][(int)spot];
	}
}
