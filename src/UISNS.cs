/*
 * Popup for sharing to social services. Start fills the Facebook link name and URL from game
 * messages. Open zooms the panel in, shows the LINE button only when LINE is installed and hides
 * Google+. Each share handler logs a page view, then asks GameControl to build either result
 * content or general content depending on ResultMode, then posts. Callers such as UIResultClear
 * set ResultMode before Open. Google+ may first need a sign-in, whose outcome arrives through
 * OnSuccessSigninGooglePlus or OnFailedSigninGooglePlus.
 */
using UnityEngine;

public class UISNS : UIController
{
    [SerializeField]
    private GameObject m_ScaleObject;
    [SerializeField]
    private GameObject m_TwitterButton;
    [SerializeField]
    private GameObject m_LineButton;
    [SerializeField]
    private GameObject m_FacebookButton;
    [SerializeField]
    private GameObject m_GooglePlusButton;
    /// <summary>
    /// Chooses result-screen share content over general content; it stays as last set across Open
    /// and Close.
    /// </summary>
    private bool m_ResultMode = false;

    //------------------------------------------------------------
	void Start () {
        // Only the link name and URL are set here; the description and picture come from the
        // GameControl request made when Facebook is pressed.
        GameControllerBase.FacebookInfo facebook_info = App.GameControl.Facebook;
        facebook_info.LinkName = App.UI.GetGameMessage(Message.Game_msg.GAME_TITLE);
        facebook_info.LinkURL = App.UI.GetGameMessage(Message.Game_msg.ANDROID_URL);
	}

    //------------------------------------------------------------
    public override void Open()
    {
        base.Open();

        //拡大のためのアニメーション
        m_ScaleObject.transform.localScale = new Vector3(0.1f, 0.1f, 1);
        // The panel starts at 10% scale and grows to full size over 0.3 seconds in local space.
        iTween.ScaleTo (m_ScaleObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.3f, "islocal", true));

        CheckSNSButton();
    }

    //------------------------------------------------------------
    public override void Close()
    {
        // The lock is released before the base close, so buttons respond the next time the popup
        // opens.
        ButtonLock = false;
        base.Close();
    }

    //------------------------------------------------------------
    // SNSチェック
    //------------------------------------------------------------
    private void CheckSNSButton() {

        NGUITools.SetActive(m_LineButton, Native.checkInstallPackage( "jp.naver.line.android" )); //LINEを開くかチェック
        // The Google+ button is hidden on every Open, whatever the sign-in state.
        NGUITools.SetActive(m_GooglePlusButton, false );
    }

    //------------------------------------------------------------
    // 閉じるボタンが押されたとき
    //------------------------------------------------------------
    private void OnPushClose() {

        // The panel shrinks first, and iTween then calls Close on this object by name, so Close
        // runs only after the animation ends.
        OnButtonPush( () => {
            //縮小のためのアニメーション
            iTween.ScaleTo (m_ScaleObject, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 0.3f, "islocal", true, 
                    "oncomplete", "Close", "oncompletetarget", this.gameObject)); 
        });
    }

    //------------------------------------------------------------
    // Facebookのボタンが押されたとき
    //------------------------------------------------------------
    private void OnPushFacebook() {
        Native.SNSTrackPageView("/facebook");
        // The request tells GameControl which Facebook fields to build before they are read below.
        if(ResultMode)	//リザルトからの呼び出し
            App.GameControl.SendMessage("OnRequestCreateResultFacebookInfo");
        else
            App.GameControl.SendMessage("OnRequestCreateFacebookInfo");

        GameControllerBase.FacebookInfo facebook_info = App.GameControl.Facebook;
        // Unlike Twitter and LINE, the Facebook post is not wrapped in OnButtonPush.
        Native.postFacebook(facebook_info.LinkURL, facebook_info.LinkName, facebook_info.Description, facebook_info.PictureURL);
    }

    //------------------------------------------------------------
    // Twitterのボタンが押されたとき
    //------------------------------------------------------------
    private void OnPushTwitter() {
        Native.SNSTrackPageView("/twitter");
        // The message is requested before posting so that TwitterMessage holds the content for the
        // current mode.
        if(ResultMode)	//リザルトからの呼び出し
            App.GameControl.SendMessage("OnRequestCreateResultTwitterMessage");
        else
            App.GameControl.SendMessage("OnRequestCreateTwitterMessage");

        OnButtonPush( () => {
            App.UI.PostTwitter(App.GameControl.TwitterMessage, null);
        });
        // ButtonLock is cleared as soon as OnButtonPush returns, so the popup stays usable after
        // posting.
        ButtonLock = false;
    }

    //------------------------------------------------------------
    // LINEのボタンが押されたとき
    //------------------------------------------------------------
    private void OnPushLine() {
        Native.SNSTrackPageView("/line");
        if(ResultMode)	//リザルトからの呼び出し
            App.GameControl.SendMessage("OnRequestCreateResultLineMessage");
        else
            App.GameControl.SendMessage("OnRequestCreateLineMessage");

        OnButtonPush( () => {
            App.UI.PostLine(App.GameControl.LineMessage, null);
        });
        // As with Twitter, the lock is cleared right after the post is started.
        ButtonLock = false;
    }

    //------------------------------------------------------------
    // Google+のボタンが押されたとき
    //------------------------------------------------------------
    private void OnPushGooglePlus() {
        // GooglePlus receives the mode before either path runs, so its share matches this popup.
        App.UI.GooglePlus.ResultMode = this.ResultMode;

        // When Google+ is not connected, only sign-in starts here; the open or share step waits
        // for OnSuccessSigninGooglePlus.
        if (!Native.isConnectedGooglePlus()) {//接続していない
            Native.signInGooglePlus();
        } else {
            if(!this.ResultMode)
                App.UI.GooglePlus.Open();
            else
                App.UI.GooglePlus.OnPushShare();
        }
    }

    //------------------------------------------------------------
    // Googleログイン失敗
    //------------------------------------------------------------
    private void OnFailedSigninGooglePlus() {
        // A failed sign-in only releases the lock, so the player can try again.
        ButtonLock = false;
    }

    //------------------------------------------------------------
    // Googleログイン成功
    //------------------------------------------------------------
    private void OnSuccessSigninGooglePlus() {
        ButtonLock = false;
        // Success repeats the connected branch of OnPushGooglePlus: open GooglePlus normally, or
        // share directly in result mode.
        if(!this.ResultMode)
            App.UI.GooglePlus.Open();
        else
            App.UI.GooglePlus.OnPushShare();
    }

    //------------------------------------------------------------
    public bool ResultMode {
        get { return m_ResultMode; }
        set { m_ResultMode = value; }
    }
}
