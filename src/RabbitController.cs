/*
 * Plays the rabbits' toss animations and reports where each one throws from, finding rabbits by
 * spot. SetAnimation must be called for a spot before ShowReadyFrame or PlayToss, because those
 * read the clip name it stores.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Linq;


public class RabbitController : MonoBehaviour
{
	[SerializeField] Rabbit[] rabbits;
	[SerializeField] float readyTime = 0.2f;

	Dictionary<Rabbit.Spot, string> clipNames = new Dictionary<Rabbit.Spot, string>();

	//-----------------------//

	Rabbit Get(Rabbit.Spot spot)
	{
		// First throws if no rabbit has this spot. If two rabbits share a spot, the first in the
		// array wins.
		return this.rabbits.First(r => r.RabbitSpot == spot);
	}

	//-----------------------//

	public void SetAnimation(Rabbit.Spot spot, Dango.Kind kind)
	{
		// Special dango use the special toss clip; every other kind uses the normal one.
		this.clipNames[spot] = (kind == Dango.Kind.Special) ? "toss_special" : "toss_normal";
	}

	//-----------------------//

	public void ShowReadyFrame(Rabbit.Spot spot)
	{
		// Poses the clip at readyTime seconds (0.2 by default) as the wind-up frame.
		this.Get(spot).animation[this.clipNames[spot]].SetFrame(this.readyTime);
		Debug.Log("Rabbit " + spot + ": ready (" + this.clipNames[spot] + ")");
	}

	//-----------------------//

	public void PlayToss(Rabbit.Spot spot)
	{
		var animation = this.Get(spot).animation;
		// Forces normal playback speed before playing.
		animation[this.clipNames[spot]].speed = 1f;
		animation.Play(this.clipNames[spot]);
		Debug.Log("Rabbit " + spot + ": toss");
	}

	public void PlayTossLast(Rabbit.Spot spot)
	{
		this.PlayToss(spot);
	}

	//-----------------------//

	public Vector3 GetThrowOrigin(Rabbit.Spot spot)
	{
		return this.Get(spot).ThrowOrigin;
	}
}
