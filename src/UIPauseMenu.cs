/*
 * A pause menu whose Resume, Retry and Title buttons are bound to handler names in Awake. Resume
 * tells the game controller to close the pause and then hides the menu.
 */
using UnityEngine;

public class UIPauseMenu : UIRetryMenuBase
{
    private ButtonCallbackInfo[]    m_ButtonInfo = new ButtonCallbackInfo[] {
        new ButtonCallbackInfo("Button Resume", "OnPushResume" ),
        new ButtonCallbackInfo("Button Retry", "OnPushRetry" ),
        new ButtonCallbackInfo("Button Title", "OnPushReturnTitle" ),
    };

    //------------------------------------------------------------
    void Awake()
    {
        // GetLength(0) is the length of this one-dimensional array. ref passes the element itself,
        // so any change the method makes stays in m_ButtonInfo.
        for (int i = 0; i < m_ButtonInfo.GetLength(0); i++)
            AttachEventToButtonMessage(ref m_ButtonInfo[i]);
    }

    //------------------------------------------------------------
    // ゲームに戻る
    //------------------------------------------------------------
    private void OnPushResume()
    {
        OnButtonPush(() => {
            // The controller is notified before Close. The lock is cleared last so the menu
            // responds when opened again.
            App.GameControl.SendMessage("OnRequestClosePauseMenu");
            Close();
            this.ButtonLock = false;
        });
    }
}
