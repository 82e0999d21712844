/*
 * The title menu. Opening it also shows the recommended-apps web view. Start fades out, switches
 * the application to the game state and fades back in, notifying the game controller at the end of
 * each fade.
 */
using UnityEngine;

public class UIMenu : UIController
{
    private bool m_WebView = false;

    //------------------------------------------------------------
    public override void Open()
    {
        base.Open();

        // CreateHeaderWebView opens the view at most once until DestroyWebView, so reopening the
        // menu does not open a second view.
        CreateHeaderWebView();
    }

    //------------------------------------------------------------
    // スタートボタンが押されたとき
    //------------------------------------------------------------
    private void OnPushStart()
    {
        OnButtonPush(() => {
            App.UI.FadeOut(() => {
                //フェードアウト終了時の通知
                App.GameControl.SendMessage("OnCompleteGameStartFadeOut");

                // The state changes while the screen is dark, between the end of the fade-out and
                // the start of the fade-in.
                App.State.Change(ApplicationManager.STATE.GAME);
                App.UI.FadeIn(() => {
                    //フェードイン終了時の通知
                    App.GameControl.SendMessage("OnCompleteGameStartFadeIn");
                }, 1.0f);
                // Unlocks when the fade-out finishes, while the fade-in is still running.
                this.ButtonLock = false;
            }, 1.0f);
        });
    }

    //------------------------------------------------------------
    // SNSボタンが押されたとき
    //------------------------------------------------------------
    private void OnPushSNS()
    {
        // Set before Open, so the SNS menu is in non-result mode when it opens.
        App.UI.SNSMenu.ResultMode = false;
        App.UI.SNSMenu.Open();
    }

    //------------------------------------------------------------
    // ヘッダーのWebView(おすすめアプリ)
    //------------------------------------------------------------
    public void CreateHeaderWebView()
    {
        if (m_WebView)
            return;

        m_WebView = true;
        Native.OpenWebView(App.GameControl.ReccomendApplicationURL);
    }

    //------------------------------------------------------------
    public void DestroyWebView()
    {
        if (!m_WebView)
            return;

        m_WebView = false;
        // Closes using the same URL the view was opened with.
        Native.CloseWebView(App.GameControl.ReccomendApplicationURL);
    }
}
