/*
 * Registers four state components with a state manager, then on Start finds the UI root that
 * matches the orientation setting, sets the share data and enters the MENU state. The game
 * controller, sound manager and ranking controller are found by scene path on first access and
 * kept in fields.
 */
using UnityEngine;

public class ApplicationManager : SingletonComponent<ApplicationManager>
{
	public enum STATE {
		FORTUNETELLING,
		MENU,
		RANKING,
		GAME,
	}

	UIManager m_UIManager;
	GameController m_GameController;
	SoundManager m_SoundManager;
	RankingController m_RankingController;

	/// <summary>
	/// Each AddState call adds that state's component to this GameObject and keys it by STATE;
	/// Change only switches between keys registered here.
	/// </summary>
	StateManager<STATE, ApplicationManager> m_StateManager = new StateManager<STATE, ApplicationManager>();

	protected override void Init() {
		//Applicationの初期化処理
		Application.targetFrameRate = 30;
		m_StateManager.AddState( STATE.FORTUNETELLING,	typeof(AppStateFortuneTelling), 	this );
		m_StateManager.AddState( STATE.MENU,			typeof(AppStateMenu),				this );
		m_StateManager.AddState( STATE.GAME,			typeof(AppStateGame),				this );
		m_StateManager.AddState( STATE.RANKING,			typeof(AppStateRanking),			this );
	}

	void Start() {
		//画面の縦横でObjectがExit Inportすると思うんで確認します
		string outputtype = " Portrait";
		if( App.GameControl.LandscapeMode ) {
			outputtype = " Landscape";
		}
		// With LandscapeMode true this searches for "UI Root (2D) Landscape", otherwise "UI Root
		// (2D) Portrait"; if no object has that name, UI stays null.
		GameObject uiroot = GameObject.Find( "UI Root (2D)"+ outputtype );
		if( uiroot != null ) {
			m_UIManager = uiroot.GetComponent<UIManager>();
		}
		
		//FacebookのDATAもここでセットする
		App.GameControl.SetFaceBookData();

		m_StateManager.Change( STATE.MENU );
	}

	void OnApplicationQuit() {
		Native.ProcessKillCommit();
	}

	public StateManager<STATE, ApplicationManager> State {
		get { return m_StateManager; }	
	}
	
	public UIManager UI { 
		get { return m_UIManager; } 
	}
	
	public GameController GameControl {
		get {
			// A failed Find leaves the field null, so the next access searches again; once found,
			// the stored component is returned without searching.
			if( m_GameController == null ) {
				GameObject obj = GameObject.Find( "Game/GameController" );
				if( obj != null ) {
					m_GameController = obj.GetComponent<GameController>();
				}
			}
			return m_GameController;
		}
	}
	
	public SoundManager Sound {
		get {
			if( m_SoundManager == null ) {
				GameObject obj = GameObject.Find( "Common/SoundManager" );
				if( obj != null ) {
					m_SoundManager = obj.GetComponent<SoundManager>();
				}
			}
			return m_SoundManager;
		}
	}
	
	public RankingController Ranking {
		get {
			if( m_RankingController == null ) {
				GameObject obj = GameObject.Find( "Common/RankingController" );
				if( obj != null ) {
					m_RankingController = obj.GetComponent<RankingController>();
				}
			}
			return m_RankingController;
		}
	}
}
