/*
 * Keeps the score and the perfect and miss chain counts, calling onPerfect or onMiss with each new
 * count. The chains are cleared only by their Reset methods and by Initialize, never by each
 * other.
 */
using UnityEngine;
using System;


public class ScoreController : MonoBehaviour
{
	[SerializeField] private int normalScore = 100;
	[SerializeField] private int specialScore = 300;
	/// <summary>
	/// Thresholds run from high to low. ranks needs one more entry than rankScores, for scores
	/// below the last threshold.
	/// </summary>
	[SerializeField] private int[] rankScores = new int[] {3000, 2000, 1000};
	[SerializeField] private string[] ranks = new string[] {"S", "A", "B", "C"};

	public Action<int> onPerfect;
	public Action<int> onMiss;

	private int perfectChain;
	private int missChain;

	public int Score {get; private set;}

	/// rankScoresの順に、届いた最初の閾値のランク.
	public string Rank {
		get {
			// With the defaults, 2500 misses 3000 but reaches 2000, so the rank is A. A score of
			// 500 reaches none and falls through to ranks[3], which is C.
			for (int i = 0; i < rankScores.Length; i++) {
				if (Score >= rankScores[i]) {
					return ranks[i];
				}
			}
			return ranks[rankScores.Length];
		}
	}


	public void Initialize()
	{
		Score = 0;
		perfectChain = 0;
		missChain = 0;
	}


	public void ApplyScore(Dango dango)
	{
		// Special dango are worth specialScore (300 by default); all other kinds are worth
		// normalScore (100).
		AddScore(dango.kind == Dango.Kind.Special ? specialScore : normalScore);
	}

	public void AddScore(int score)
	{
		Score += score;
	}


	public void AddPerfectCount()
	{
		perfectChain++;
		if (onPerfect != null) {
			onPerfect(perfectChain);
		}
	}

	public void AddMissCount()
	{
		missChain++;
		if (onMiss != null) {
			onMiss(missChain);
		}
	}

	public void ResetPerfectChainCount()
	{
		perfectChain = 0;
	}

	public void ResetMissChainCount()
	{
		missChain = 0;
	}
}
