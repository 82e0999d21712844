/*
 * Stage-clear result screen. Awake binds each button path to a handler, finds the score, rank and
 * star widgets by hierarchy path, shows the LINE button only when that app is installed, and hides
 * the SNS button on Google Play. The two SetScoreAndRank overloads choose the star panel or the
 * rank panel, show the score, and send ranking data when a user name already exists. The
 * navigation buttons first offer the ranking-registration dialog once. The dialog's OK action
 * sends the ranking and then continues with the base navigation, while its cancel action re-enters
 * the same handler, which now skips the dialog. Close destroys the screen.
 */
using UnityEngine;
using System;

public class UIResultClear : UIRetryMenuBase
{
    //------------------------------------------------------------
    //定数
    //------------------------------------------------------------
    private const int           MAX_STAR_NUM = 3;

    //------------------------------------------------------------
    //メンバ
    //------------------------------------------------------------
    private UILabel     m_ScoreLabel = null;

    /// <summary>
    /// Only one of these two panels is visible at a time; which one depends on the SetScoreAndRank
    /// overload called.
    /// </summary>
    private GameObject  m_PanelStar = null;
    private GameObject  m_PanelRank = null; 
    private UILabel     m_RankLabel = null;
    [SerializeField]
    private UISprite    m_HighScoreSprite = null;

    /// <summary>
    /// Filled in Awake as left, center and right, indexes 0 to 2, matching MAX_STAR_NUM.
    /// </summary>
    private UISprite[]  m_BlankStarSprite = new UISprite[MAX_STAR_NUM];
    private UISprite[]  m_StarSprite = new UISprite[MAX_STAR_NUM];

    /// <summary>
    /// Each entry is a child path relative to this object and the handler name its UIButtonMessage
    /// calls. Retry appears in both panels and maps to OnPushRetry both times.
    /// </summary>
    private ButtonCallbackInfo[]    m_ButtonInfo = new ButtonCallbackInfo[] { 
        new ButtonCallbackInfo("Panel Background/Button SNS", "OnPushSNS" ),
        new ButtonCallbackInfo("Panel Star/Button StageSelect Icon", "OnPushStageSelect" ),
        new ButtonCallbackInfo("Panel Star/Button Retry Icon", "OnPushRetry" ),
        new ButtonCallbackInfo("Panel Star/Button Next Icon", "OnPushNext" ),
        new ButtonCallbackInfo("Panel Rank/Button Title", "OnPushReturnTitle" ), 
        new ButtonCallbackInfo("Panel Rank/Button Retry", "OnPushRetry" ),
    };

#region virtual function

    //------------------------------------------------------------
    //UnityMessage
    //------------------------------------------------------------
    //------------------------------------------------------------
    void Awake()
    {
        //------------------------
        //GameObjectの取得
        //------------------------
        Transform parent_obj = this.gameObject.transform;
        //Button
        for (int i = 0; i < m_ButtonInfo.GetLength(0); i++)
            AttachEventToButtonMessage(ref m_ButtonInfo[i]);
        //ランクのPanel
        Transform child_obj = parent_obj.FindChild("Panel Rank");
        // Missing children leave the matching field null; later code such as SetScoreAndRank
        // dereferences m_ScoreLabel and m_RankLabel without a check.
        if (child_obj != null)
        {
            m_PanelRank = child_obj.gameObject;
            if (m_PanelRank != null)
            {
                //ランク
                child_obj = m_PanelRank.transform.FindChild("Label Rank");
                if (child_obj != null)
                    m_RankLabel = child_obj.gameObject.GetComponent<UILabel>();
            }
        }
        //スコア
        child_obj = parent_obj.FindChild("Panel Middle/Label Score");
        if (child_obj != null)
        {
            m_ScoreLabel = child_obj.gameObject.GetComponent<UILabel>();
        }

        // Returns null when the parent or the named child is missing, so a missing star sprite
        // leaves a null slot rather than failing Awake.
        Func<Transform, string, UISprite> AttachSprite = (parent, obj_name) => {
            if (parent == null)
                return null;
            Transform child = parent.FindChild( obj_name );
            if (child == null)
                return null;
            return child.gameObject.GetComponent<UISprite>();
        };

        //星
        child_obj = parent_obj.FindChild("Panel Star");
        if (child_obj != null)
        {
            m_PanelStar = child_obj.gameObject;

            m_BlankStarSprite[0] = AttachSprite( child_obj, "Left Sprite (icon_nostar)" );
            m_BlankStarSprite[1] = AttachSprite( child_obj, "Center Sprite (icon_nostar)" );
            m_BlankStarSprite[2] = AttachSprite( child_obj, "Right Sprite (icon_nostar)" );
        }

        // The LINE button is shown only when the LINE package is installed on the device.
        Transform line_button = this.transform.FindChild("Panel Rank/Button Line");
        if(line_button != null)
           NGUITools.SetActive(line_button.gameObject, Native.checkInstallPackage("jp.naver.line.android")); //LINEを開くかチェック
	
		// On the Google Play market the SNS button is hidden, so OnPushSNS can't be reached there.
		if(Native.GetMarketType() == (int)GameControllerBase.MARKET.GOOGLE_PLAY)
		{
			Transform sns_button = this.transform.FindChild("Panel Background/Button SNS");
			if(sns_button != null)
				NGUITools.SetActive(sns_button.gameObject, false);
		}
    }

#endregion

#region function

    //------------------------------------------------------------
    //クリアメニュー
    //------------------------------------------------------------
    //------------------------------------------------------------
    private void OnPushSNS()
    {
        // ResultMode makes UISNS ask GameControl for result-specific share content.
        App.UI.SNSMenu.ResultMode = true;
        App.UI.SNSMenu.Open();
    }

    //------------------------------------------------------------
    private void OnPushNext()
    {
        // GameControl receives three notifications in order: before fading, after fade-out and
        // after fade-in. ButtonLock is released once fade-in has started, not when it ends.
        OnButtonPush(() => {
            //次のステージに行くフェードを行う前の通知
            App.GameControl.SendMessage("OnRequestNextStageFadeStart");

            //次のステージに行く
            App.UI.FadeOut(() => {
                //フェードアウト終了時の通知
                App.GameControl.SendMessage("OnCompleteNextStageFadeOut");
                App.UI.FadeIn(() => {
                    //フェードイン終了時の通知
                    App.GameControl.SendMessage("OnCompleteNextStageFadeIn");
                }, 1.0f);
                this.ButtonLock = false;
            }, 1.0f);
        });
    }

    //------------------------------------------------------------
    public override void Close()
    {
        // The screen is destroyed after the base close, so a new instance is needed to show
        // results again.
        base.Close();

        Destroy(this.gameObject);
    }

    //------------------------------------------------------------
    public void SetScoreAndRank(string score, int rank, bool isHighScore = false)
    {
        // The int overload shows the star panel and hides the rank panel.
        NGUITools.SetActive(m_PanelRank, false);
        NGUITools.SetActive(m_PanelStar, true);

        //表示
        m_ScoreLabel.text = score;

        // Ranking data is sent here only when a name is already registered; otherwise it is sent
        // from OnPushRegisterUserNameOK after the player registers.
        if (! string.IsNullOrEmpty(SaveData.SystemSaveData.UserName))
        {
            App.GameControl.SendMessage("OnRequestCreateRankingSendData");

            // A point total equal to RankingController.ERROR_SCORE means there is nothing valid to
            // send.
            if (SaveData.SystemSaveData.CurrentRankingPoint != RankingController.ERROR_SCORE) {
                App.Ranking.sendData();
            }
        }

        if (m_HighScoreSprite != null) {
            NGUITools.SetActive(m_HighScoreSprite.gameObject, isHighScore);
        }
    }

    //------------------------------------------------------------
    public void SetScoreAndRank(string score, string rank, bool isHighScore = false)
    {
        // The string overload shows the rank panel and writes the rank text into m_RankLabel.
        NGUITools.SetActive(m_PanelRank, true);
        NGUITools.SetActive(m_PanelStar, false);

        //表示
        m_ScoreLabel.text = score;
        m_RankLabel.text = rank; 

        if (! string.IsNullOrEmpty(SaveData.SystemSaveData.UserName))
        {
            App.GameControl.SendMessage("OnRequestCreateRankingSendData");

            if (SaveData.SystemSaveData.CurrentRankingPoint != RankingController.ERROR_SCORE) {
                App.Ranking.sendData();
            }
        }

        if (m_HighScoreSprite != null) {
            NGUITools.SetActive(m_HighScoreSprite.gameObject, isHighScore);
        }
    }


    //------------------------------------------------------------
    protected override void OnPushReturnTitle()
    {
        // For example, on the first press with no name: the dialog opens. OK saves the name, then
        // OnPushRegisterUserNameOK sends data and calls base.OnPushReturnTitle. Cancel calls
        // OnPushReturnTitle again, where RegisterFlag is now true, so base runs directly.
        if (ShouldOpenRegisterRanking())
        {
            App.UI.RegisterRanking.SetActionPushOKButton( () => { 
                // The base handler is called non-virtually, so the title transition runs without
                // asking again.
                OnPushRegisterUserNameOK("OnRequestCreateRankingSendData", base.OnPushReturnTitle); 
            });
            App.UI.RegisterRanking.SetActionPushCancelButton( OnPushReturnTitle );
        }
        else
            base.OnPushReturnTitle();
    }

    //------------------------------------------------------------
    protected override void OnPushStageSelect()
    {
        if (ShouldOpenRegisterRanking())
        {
            App.UI.RegisterRanking.SetActionPushOKButton( () => {
                OnPushRegisterUserNameOK("OnRequestCreateRankingSendData", base.OnPushStageSelect); 
            });
            App.UI.RegisterRanking.SetActionPushCancelButton( OnPushStageSelect );
        }
        else
            base.OnPushStageSelect();
    }

    //------------------------------------------------------------
    protected override void OnPushRetry()
    {
        if (ShouldOpenRegisterRanking())
        {
            App.UI.RegisterRanking.SetActionPushOKButton( () => {
                OnPushRegisterUserNameOK("OnRequestCreateRankingSendData", base.OnPushRetry);
            }); 
            App.UI.RegisterRanking.SetActionPushCancelButton( OnPushRetry );
        }
        else
            base.OnPushRetry();
    }

    //------------------------------------------------------------
    private void OnPushRegisterUserNameOK(string func_name, Action action)
    {
        // GameControl first builds the send data, which can now include the name just saved by the
        // dialog. The data is sent only if the score is valid, and the navigation runs last.
        App.GameControl.SendMessage(func_name);

        if (SaveData.SystemSaveData.CurrentRankingPoint != RankingController.ERROR_SCORE) {
            App.Ranking.sendData();
        }

        action();
    }

    //------------------------------------------------------------
    private bool ShouldOpenRegisterRanking()
    {
        // The flag is set before the name is checked, so the dialog is offered at most once while
        // the flag stays true, even if it was never shown.
        if (SaveData.SystemSaveData.RegisterFlag)
            return false;

        SaveData.SystemSaveData.RegisterFlag = true;

        if (!string.IsNullOrEmpty(SaveData.SystemSaveData.UserName))
            return false;

        App.UI.RegisterRanking.Open();
        // When this returns true, callers set the dialog actions and skip navigation, so
        // ButtonLock is released here rather than by a fade callback.
        ButtonLock = false;

        return true;
    }

    //------------------------------------------------------------
    void OnGUI()
    {
        // Debug-only buttons in non-release builds; "--" and "++" show the rank string for -1 and
        // 1 in the rank label.
        if(!Property.release)
        {
            if(GUI.Button(new Rect(50,50, 50, 50),
                          "--"))
            {
                m_RankLabel.text = App.GameControl.GetRankString(-1);
            }

            if(GUI.Button(new Rect(100,50, 50, 50),
                          "SCORE"))
            {
                
            }

             if(GUI.Button(new Rect(150,50, 50, 50),
                          "++"))
            {
                m_RankLabel.text = App.GameControl.GetRankString(1);
            }
        }
    }
#endregion
}
