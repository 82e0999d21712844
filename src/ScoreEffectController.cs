/*
 * Shows the score as a texture number and enlarges it when the result appears.
 */
using UnityEngine;


public class ScoreEffectController : MonoBehaviour
{
	[SerializeField] private TextureNumController numController;
	[SerializeField] private float resultScale = 1.5f;


	public void Initialize()
	{
		// Stops any running ResultShow tween first, or it would keep enlarging the object after
		// the reset.
		iTween.Stop(gameObject);
		transform.localScale = Vector3.one;
		numController.Initialize();
		numController.SetText("0");
	}


	public void UpdateScore(int score)
	{
		numController.SetText(score.ToString());
	}


	public void ResultShow()
	{
		// Scales x and y to resultScale over half a second; z is left as it is.
		iTween.ScaleTo(gameObject, iTween.Hash("x", resultScale, "y", resultScale, "time", 0.5f, "easetype", iTween.EaseType.easeOutCubic));
	}
}
