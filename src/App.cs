using UnityEngine;

/// <summary>
/// ApplicationManagerの各機能への近道｡
/// </summary>
public static class App
{
	public static UIManager UI {
		get { return ApplicationManager.Instance.UI; }
	}

	public static GameController GameControl {
		get { return ApplicationManager.Instance.GameControl; }
	}

	public static StateManager<ApplicationManager.STATE, ApplicationManager> State {
		get { return ApplicationManager.Instance.State; }
	}

	public static RankingController Ranking {
		get { return ApplicationManager.Instance.Ranking; }
	}

	public static SoundManager Sound {
		get { return ApplicationManager.Instance.Sound; }
	}
}
