/*
 * Holds game-wide tuning values as static read-only fields, so other scripts read them directly
 * without needing an instance of this component.
 */
using UnityEngine;


public class Constants : MonoBehaviour {
	static readonly float baseScale = 0.02f;
	public static readonly float scale = 0.5f;
	
	public static Vector2 spriteScale{
		// With baseScale 0.02 and scale 0.5, this gives 0.01 on both axes.
		get{ return Vector2.one * Constants.baseScale * Constants.scale; }
	
	}
	
	//-----------------------//

	public static readonly float gamingTime = 30;
	
	public static readonly int defaultArrowCount = 4;
	public static readonly int noMissBonusArrow = 1;
	public static readonly int clearBonusArrow = 1;
	
	public static readonly float timeGunRecast = 1.5f; //ギミックの再動作までの空白時間
	public static readonly float rabbitThrowDelayBase = 0.85f; //(たすきまの投射までの時間 - クマの「投げるぞ」までの時間)の最大

	public static readonly float specialAddTime = 3f;
	public static readonly int activateSpecialEveryPerfectChain = 3; //スペシャル団子を生成するチェインの単位s
	public static readonly float activateSpecialEverySeconds = 13; //スペシャル団子を生成する時間

	public static readonly int forwardStagePerfectChain = 1;
	public static readonly int backwardStageMissChain = 1;
}
