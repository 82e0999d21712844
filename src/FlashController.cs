/*
 * Drives screen feedback: particle sparkles at a given position, and a flash sprite that blinks
 * from a raised alpha back to a base alpha. Start records the flash colour, and Initialize and
 * Blink depend on it; they change only the alpha channel.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

public class FlashController : MonoBehaviour
{
	[SerializeField] ParticleSystem sparkle;
	[SerializeField] ParticleSystem parfectSparkle;
	[SerializeField] exSprite flash;
	float aColor;
	float time;
	
	//-----------------------//
	readonly float flashBaseAlpha = 0.2f;
	Color initialFlashColor;
	float flashThreshold = 0.1f;
	
	
	//-----------------------//

	void Start()
	{
		this.initialFlashColor = this.flash.color;
	}
	//-----------------------//
	public void Initialize()
	{
		// Stopping a running blink first keeps it from overwriting the reset alpha.
		this.StopCoroutine("CR_Blink");
		this.flash.color = this.OnlyAlpha(this.initialFlashColor, this.flashBaseAlpha);
	}
	
	/*-----------------------*/	

	public void Play()
	{
		this.aColor = 0.3f;
		this.time = Time.deltaTime;
	}

	public void Sparkle(Vector3 pos, int count)
	{
		this.sparkle.transform.position = pos.MergeZ(-1f);
		this.sparkle.Emit(count);
		this.sparkle.Play();
	}

	public void PerfectSparkle(Vector3 pos)
	{
		this.parfectSparkle.transform.position = pos.MergeZ(-1f);
		this.parfectSparkle.Play();
	}
	
	//-----------------------//

	void Update()
	{
	}
	//-----------------------//
	
	Color OnlyAlpha(Color c, float alpha)
	{
		return new Color(c.r, c.g, c.b, alpha);
	}
	
	//-----------------------//

	public void SetBlinkThreshold(float rate)
	{
		// This value is added to the base alpha at the peak of a blink; the default 0.1 gives a
		// peak alpha of 0.3.
		this.flashThreshold = rate;
	}
	
	//-----------------------//
	
	public void Blink()
	{
		// Restarting rather than stacking keeps a single blink running at a time.
		this.StopCoroutine("CR_Blink");
		this.StartCoroutine("CR_Blink");
	}
	System.Collections.IEnumerator CR_Blink()
	{
		int count = 0;
		float changeTime = 0.2f;
		Color to = this.OnlyAlpha(this.initialFlashColor, this.flashBaseAlpha);
		Color frm = this.OnlyAlpha(this.initialFlashColor, this.flashBaseAlpha + this.flashThreshold);
		
		while(count < 1){
			float t = 0f;
			while(t < changeTime){
				this.flash.color = Color.Lerp(to, frm, t / changeTime);
				t += Time.deltaTime;
				yield return null;
			}
			
			t = 0f;
			while(t < changeTime * 5f){
				// Lerp clamps its factor, so the fade back to base ends after 0.6 s, and the
				// colour then holds until the 1.0 s loop ends.
				this.flash.color = Color.Lerp(frm, to, t / (changeTime * 3f));
				t += Time.deltaTime;
				yield return null;
			}
			count++;
		}
		this.flash.color = to;
	}

	//-----------------------//

}
