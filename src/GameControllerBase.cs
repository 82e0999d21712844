/*
 * Holds the game's inspector settings, such as market, screen orientation, URLs, ranking mode and
 * Facebook share data, and exposes them through read-only properties. Subclasses take part through
 * the protected virtual hooks for fades, share messages and ranking data; the base versions only
 * log, and the two ranking hooks return 0 and null. Ranking scores pass through the encode hook
 * into save data and come back through the decode hook as display strings. The static market
 * helpers read BaseInstance and return defaults while it is null.
 */
using UnityEngine;

public class GameControllerBase : MonoBehaviour
{
	/// <summary>
	/// Shared instance read by MarketName and GetMarketKind; each returns a default while it is
	/// null.
	/// </summary>
	public static GameControllerBase BaseInstance = null;

	/// <summary>
	/// GOOGLE_PLAY to LG_STORE take the values 0 to 6 in the same order as m_MarketName; NUM equals
	/// 7, the count of those names.
	/// </summary>
	public enum MARKET
	{
		GOOGLE_PLAY = 0,
		APP_STORE,
		
		AU_ONE,
		D_MARKET,
		KINDLE_STORE,
		T_STORE,
		LG_STORE,
		
		NUM,
	};

	[SerializeField]
	protected SoundList m_SoundList;

	/// <summary>
	/// Protected so subclasses can write the share texts while outside code only reads them; the
	/// Twitter text starts null, the LINE and Google+ texts start as "test".
	/// </summary>
	protected string m_TwitterMessage;
	protected string m_LineMessage = "test";
	protected string m_GooglePlusMessage = "test";

	/// <summary>
	/// Ranking settings set in the inspector and read-only at runtime; unless changed there, the
	/// mode is HIGH_SCORE with APP_ID 12 and a read count of 10000.
	/// </summary>
	[System.Serializable]
	public class RankingModeInfo
	{
		[SerializeField]
		private RankingController.ORDER_TYPE m_Order;
		[SerializeField]
		private int m_APP_ID = 12;
		[SerializeField]
		private RankingController.RANKING_TYPE m_Type = RankingController.RANKING_TYPE.HIGH_SCORE;
		[SerializeField]
		private int m_RankingReadNUm = 10000;
		[SerializeField]
		private RankingController.SCORE_CONDITION m_Condition;

		public int APP_ID {
			get{ return m_APP_ID; }
		}
		public RankingController.ORDER_TYPE Order {
			get{ return m_Order; }
		}
		public RankingController.RANKING_TYPE Type {
			get{ return m_Type; }
		}
		public RankingController.SCORE_CONDITION Condition {
			get{ return m_Condition; }
		}	
		public int RankingReadNum {
			get{ return m_RankingReadNUm; }
		}
	}	

	[SerializeField]
	private bool m_UseStageSelect;
	[SerializeField]
	private bool m_LandscapeMode;
	[SerializeField]
	private string m_FortuneTelling_URL;
	[SerializeField]
	private string m_RecommendApplication_URL;

	public MARKET MarketKind;

	[SerializeField]
	private RankingModeInfo m_RankingMode;

	[SerializeField]
	private bool m_AddisUp;

	/// <summary>
	/// Facebook link data; unlike the other settings, its fields have public setters so they can be
	/// changed at runtime.
	/// </summary>
	[System.Serializable]
	public class FacebookInfo
	{
		[SerializeField]
		private string m_LinkName;
		[SerializeField]
		private string m_Description;
		[SerializeField]
		private string m_LinkURL;
		[SerializeField]
		private string m_PictureURL;

		public string LinkName{
			get{ return m_LinkName; }
			set{ m_LinkName = value; }
		}
		
		public string Description{
			get{ return m_Description; }
			set{ m_Description = value; }
		}
		
		public string LinkURL{
			get{ return m_LinkURL; }
			set{ m_LinkURL = value; }
		}
		
		public string PictureURL{
			get{ return m_PictureURL; }
			set{ m_PictureURL = value; }
		}
	}	

	[SerializeField]
	private FacebookInfo m_FacebookInfo = new FacebookInfo();

	/// <summary>
	/// Indexed by (int)MarketKind in MarketName, e.g. D_MARKET is 3 and gives "dmarket".
	/// </summary>
	string[] m_MarketName = {"googleplay","appstore","auone","dmarket","kindlestore","tstore","lgstore"};

	[SerializeField]
	private int m_HowToPanelNum = 1;
	[SerializeField]
	private string m_MenuBGM_Key = string.Empty;

	/// <summary>
	/// Returned by RankingHighScore as "-" until a value is set.
	/// </summary>
	string m_RankingHighScore = "-";

	//以下は中でOverrideしなければ動きません
	protected virtual void OnCompleteGameStartFadeOut() {
		Debug.Log( "Call : OnCompleteGameStartFadeOut" );
	}
	protected virtual void OnCompleteGameStartFadeIn() {
		Debug.Log( "Call : OnCompleteGameStartFadeIn" );
	}
	protected virtual void OnRequestCreateTwitterMessage() {
		Debug.Log( "Call : OnRequestCreateTwitterMessage" );
	}
	protected virtual void OnRequestCreateFacebookInfo() {
		Debug.Log( "Call : OnRequestCreateFacebookInfo" );
	}
	protected virtual void OnRequestCreateResultFacebookInfo() {
		Debug.Log( "Call : OnRequestCreateResultFacebookInfo" );
	}
	protected virtual void OnRequestCreateLineMessage() {
		Debug.Log( "Call : OnRequestCreateLineMessage" );
	}
	protected virtual void OnRequestCreateGooglePlusMessage() {
		Debug.Log( "Call : OnRequestCreateGooglePlusMessage" );
	}
	protected virtual void OnRequestCreateResultTwitterMessage() {
		Debug.Log( "Call : OnRequestCreateResultTwitterMessage" );
	}
	protected virtual void OnRequestCreateResultLineMessage() {
		Debug.Log( "Call : OnRequestCreateResultLineMessage" );
	}
	protected virtual void OnRequestCreateResultGooglePlusMessage() {
		Debug.Log( "Call : OnRequestCreateResultGooglePlusMessage" );
	}
	protected virtual void OnRequestTitleFadeStart() {
		Debug.Log( "Call : OnRequestTitleFadeStart" );
	}
	protected virtual void OnCompleteTitleFadeOut() {
		Debug.Log( "Call : OnCompleteTitleFadeOut" );
	}
	protected virtual void OnRequestStageSelectFadeStart() {
		Debug.Log( "Call : OnRequestStageSelectFadeStart" );
	}
	protected virtual void OnCompleteStageSelectFadeOut() {
		Debug.Log( "Call : OnCompleteStageSelectFadeOut" );
	}
	protected virtual void OnRequestRetryFadeStart() {
		Debug.Log( "Call : OnRequestRetryFadeStart" );
	}
	protected virtual void OnCompleteRetryFadeOut() {
		Debug.Log( "Call : OnCompleteRetryFadeOut" );
	}
	protected virtual void OnCompleteRetryFadeIn() {
		Debug.Log( "Call : OnCompleteRetryFadeIn" );
	}
	protected virtual void OnRequestNextStageFadeStart() {
		Debug.Log( "Call : OnRequestNextStageFadeStart" );
	}
	protected virtual void OnCompleteNextStageFadeOut() {
		Debug.Log( "Call : OnCompleteNextStageFadeOut" );
	}
	protected virtual void OnCompleteNextStageFadeIn() {
		Debug.Log( "Call : OnCompleteNextStageFadeIn" );
	}
	protected virtual void OnRequestClosePauseMenu() {
		Debug.Log( "Call : OnRequestClosePauseMenu" );
	}
	/// <summary>
	/// The default encoder returns 0, so without an override the saved ranking point is 0.
	/// </summary>
	protected virtual int OnRequestEncordRankingSendData() {
		Debug.Log( "Call : OnRequestCreateRankingData" );
		return 0;
	}
	protected virtual string OnRequestDecordRankingRecieveData(int data) {
		Debug.Log( "Call : OnRequestDecordRankingRecieveData" );
		return null;
	}
	protected virtual void OnRequestCreateMyHighScore() {
		Debug.Log( "Call : OnRequestCreateMyHighScore" );
	}

	/// <summary>
	/// Writes the subclass-encoded score into SaveData.SystemSaveData.CurrentRankingPoint,
	/// replacing any earlier value.
	/// </summary>
	void OnRequestCreateRankingSendData() {
		SaveData.SystemSaveData.CurrentRankingPoint = OnRequestEncordRankingSendData();
	}

	/// <summary>
	/// Route from a stored ranking int to display text; it gives null unless a subclass overrides
	/// the decode hook.
	/// </summary>
	public string CreateDispRankingData(int origin) {
		return OnRequestDecordRankingRecieveData(origin);		
	}

	public SoundList SoundList {
		get { return m_SoundList; }
	}

	public string TwitterMessage {
		get { return m_TwitterMessage; }
	}

	public string LineMessage {
		get { return m_LineMessage; }
	}

	public string GooglePlusMessage {
		get { return m_GooglePlusMessage; }
	}

	public bool UseStageSelect {
		get { return m_UseStageSelect; }
	}

	public bool LandscapeMode {
		get { return m_LandscapeMode; }
	}

	public string FortuneTellingURL {
		get { return m_FortuneTelling_URL; }
	}

	public string ReccomendApplicationURL {
		get { return m_RecommendApplication_URL; }
	}

	public int HowToPanelNum {
		get { return m_HowToPanelNum; }
	}

	public string MenuBGM_Key {
		get { return m_MenuBGM_Key; }
	}

	/// <summary>
	/// Casts MarketKind to an int index into m_MarketName; with no BaseInstance it returns an empty
	/// string.
	/// </summary>
	public static string MarketName() {
		if( BaseInstance != null ) {
			return BaseInstance.m_MarketName[(int)BaseInstance.MarketKind];
		}
		return string.Empty;
	}

	/// <summary>
	/// Falls back to GOOGLE_PLAY when no BaseInstance exists.
	/// </summary>
	public static MARKET GetMarketKind() {
		if( BaseInstance != null ) {
			return BaseInstance.MarketKind;
		}
		return MARKET.GOOGLE_PLAY;
	}

	public RankingModeInfo RankingMode {
		get { return m_RankingMode; }
	}

	public bool AddisUp {
		get { return m_AddisUp; }
	}

	public FacebookInfo Facebook {
		get { return m_FacebookInfo; }
	}

	public string RankingHighScore {
		get { return m_RankingHighScore; }
		set { m_RankingHighScore = value; }
	}
}
