/*
 * Connects the shared game-controller flow to this game's GameManager. It registers itself as the
 * base instance on Awake and loads save data on Start, then answers the base class's hook calls.
 * The fade hooks start the game with Initialize then GameStart(true), or reset the time scale and
 * call Release when leaving for a retry or the title. The ranking hooks pass the saved ranking
 * point as an int and as text. The share hooks build Twitter, LINE, Google+ and Facebook text from
 * localized messages, adding the current score and rank on result screens.
 */
using UnityEngine;

/// <summary>
/// NGUI専用GameManager｡
/// </summary>
public class GameController : GameControllerBase
{
	/// <summary>
	/// Every fade, pause and share hook drives this manager, so it must be assigned in the
	/// inspector or those hooks fail.
	/// </summary>
	[SerializeField]
	private GameManager		manager;
	[SerializeField]
	private GameObject      scoreController;
	
	private void Awake()
	{
		// This is set in Awake so the base instance exists before any Start method runs, including
		// the SaveData.Load below.
		BaseInstance = this;
	}
	
	private void Start()
	{
		SaveData.Load();
	}

	public string GetRankString(int score)
	{
		// Each call adds the score before reading Rank, so calling this twice for one result
		// counts that score twice.
		scoreController.GetComponent<ScoreController>().AddScore(score);
		return scoreController.GetComponent<ScoreController>().Rank;
	}

	/// <summary>
	/// タイトルからゲームスタートに切り替え時
	/// </summary>
	protected override void OnCompleteGameStartFadeOut()
	{
		// ゲーム部分の処理
		manager.Initialize();
		// Initialize must come before GameStart, and the retry fade runs the same pair.
		manager.GameStart(true);
	}

	/// <summary>
	/// ゲームスタートからタイトルに切り替え時
	/// </summary>
	protected override void OnCompleteTitleFadeOut()
	{
		// ゲーム部分の処理
		manager.Release();
	}
	
	/// <summary>
	/// ポーズ解除の処理をリクエスト時
	/// </summary>
	protected override void OnRequestClosePauseMenu()
	{
		manager.Unpause();
	}

	/// <summary>
	/// リトライを開始した時
	/// </summary>
	protected override void OnRequestRetryFadeStart()
	{
		// ゲーム部分の処理
		Time.timeScale = 1.0f;
		manager.Release();
	}
	
	/// <summary>
	/// フェードが完了しリトライした時
	/// </summary>
	protected override void OnCompleteRetryFadeOut()
	{
		manager.Initialize();
		manager.GameStart(true);
	}
	
	/// <summary>
	/// タイトルへ戻るフェードを開始した時
	/// </summary>
	protected override void OnRequestTitleFadeStart()
	{
		// ゲーム部分の処理
		Time.timeScale = 1.0f;
		// Time is restored to normal speed before returning to the title.
		manager.Release();
	}

	/// <summary>
	/// The ranking point is sent unchanged, and the decode hook below turns a received int back
	/// into decimal text, so 1500 becomes "1500".
	/// </summary>
	protected override int OnRequestEncordRankingSendData()
	{
		return SaveData.SystemSaveData.CurrentRankingPoint;
	}

	protected override void OnRequestCreateMyHighScore() {
		RankingHighScore = SaveData.SystemSaveData.CurrentRankingPoint.ToString();
	}
	
	protected override string OnRequestDecordRankingRecieveData(int data)
	{
		return data.ToString();
	}
	
	/// <summary>
	/// This is not an override, so it runs only when called. The link URL it sets is the same
	/// message the share texts append.
	/// </summary>
	public void SetFaceBookData(){
		Facebook.LinkName = App.UI.GetGameMessage(Message.Game_msg.GAME_TITLE);
		Facebook.LinkURL = App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
	}
	
	protected override void OnRequestCreateTwitterMessage()
	{
		// Only the Twitter texts add a line feed and hash tag after the URL. The LINE and Google+
		// texts end at the URL.
		base.m_TwitterMessage = App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG) +
								App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL) +
								App.UI.GetCommonMessage(Message.Common_msg.LINE_FEED) +
								App.UI.GetGameMessage(Message.Game_msg.SNS_HASH_TAG);
	}
	
	protected override void OnRequestCreateResultTwitterMessage()
	{
		// Score and rank are spliced between three message fragments: with score 1200 and rank "A"
		// the text reads fragment 00, 1200, fragment 01, A, fragment 02, then the URL, a line feed
		// and the hash tag.
		base.m_TwitterMessage = App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_00_MSG) +
								manager.currentScore +
								App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_01_MSG) +
								manager.currentRank +
								App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_02_MSG) +
								App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL) +
								App.UI.GetCommonMessage(Message.Common_msg.LINE_FEED) +
								App.UI.GetGameMessage(Message.Game_msg.SNS_HASH_TAG);
	}
	protected override void OnRequestCreateLineMessage()
	{
		base.m_LineMessage = App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG) +
								App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
	}

	protected override void OnRequestCreateResultLineMessage()
	{
		base.m_LineMessage = App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_00_MSG) +
								manager.currentScore +
								App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_01_MSG) +
								manager.currentRank +
								App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_02_MSG) +
								App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
	}

	protected override void OnRequestCreateGooglePlusMessage()
	{
		m_GooglePlusMessage = App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG) +
								App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
	}

	protected override void OnRequestCreateResultGooglePlusMessage()
	{
		m_GooglePlusMessage = App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_00_MSG) +
								manager.currentScore +
								App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_01_MSG) +
								manager.currentRank +
								App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_02_MSG) +
								App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
	}

	protected override void OnRequestCreateFacebookInfo()
	{
		Facebook.Description = App.UI.GetGameMessage(Message.Game_msg.COMMON_SNS_MSG);
	}

	protected override void OnRequestCreateResultFacebookInfo()
	{
		// The description carries no URL, because the link comes from SetFaceBookData.
		Facebook.Description = App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_00_MSG) +
								manager.currentScore +
								App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_01_MSG) +
								manager.currentRank +
								App.UI.GetGameMessage(Message.Game_msg.RESULT_SNS_02_MSG);
	}
}
