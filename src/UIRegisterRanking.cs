/*
 * Dialog that asks for the user name used for rankings. OnEnter and OnExit dim and undim the
 * screen behind it through App.UI. The OK button checks the name, then either shows an alert and
 * keeps the dialog open, or saves the name, closes and runs the caller's OK action. Cancel closes
 * and runs the caller's cancel action. Callers must register both actions before the player
 * presses a button. The privacy policy button swaps the header web view for the policy page and
 * restores the header when the policy closes.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System;

public class UIRegisterRanking : UIController
{
    /// <summary>
    /// Follow-up actions supplied by the screen that opened this dialog; each is skipped when null.
    /// </summary>
    private Action m_PushOKButtonAction;
    private Action m_PushCancelButtonAction;
    [SerializeField]
    private UIInput m_UIInput;
    [SerializeField]
    private GameObject m_NameAlert;

#region virtual function

    //------------------------------------------------------------
    protected override void OnEnter()
    {
        if(App.UI != null)
            App.UI.DispFade(0.7f);
    }

    //------------------------------------------------------------
    protected override void OnExit()
    {
        if(App.UI != null)
            App.UI.DispFade(0.0f);
    }

#endregion

#region function

    //------------------------------------------------------------
    private bool CheckInputName(string user_name)
    {
        //サロゲートペア禁止
        if (user_name.Length == 0) 
            return false;

        // Any UTF-16 surrogate unit, such as half of an emoji pair, rejects the whole name.
        for (int idx = 0; idx < user_name.Length; idx++)
        {
            if (Char.IsSurrogate(user_name, idx))
                return false;
        }

        //英数字のネーム以外は禁止
        if (!Regex.Match(user_name, "^[0-9A-Za-z]+$").Success)
            return false;

        // Reaching here means the name is one or more ASCII letters or digits: "Player1" passes,
        // while "Player 1" fails on the space.
        return true;
    }

    //------------------------------------------------------------
    private void OnPushOKButton()
    {
        OnButtonPush(() => { 
            string user_name = m_UIInput.label.text;
            // The label text is checked as typed, with no trimming, so a leading or trailing space
            // makes the name invalid.
            if (!CheckInputName(user_name)) {
                // On an invalid name the dialog stays open and ButtonLock is not cleared here;
                // OnPushNameAlertOKButton clears it when the alert is dismissed.
                NGUITools.SetActive(m_NameAlert, true);
                return;
            }

            // The name is saved before the caller's action runs, so that action can read
            // SaveData.SystemSaveData.UserName. ButtonLock stays set after closing on this path.
            ButtonLock = true;
            SaveData.SystemSaveData.UserName = user_name;
            SaveData.Save();
            this.Close();

            if (m_PushOKButtonAction != null) {
                m_PushOKButtonAction.Invoke();
            }
        });
    }

    //------------------------------------------------------------
    private void OnPushCancelButton()
    {
        OnButtonPush(() => {
            // Cancel saves nothing, so UserName stays as it was when the caller's action runs.
            this.Close();
            ButtonLock = false;

            if (m_PushCancelButtonAction != null) {
                m_PushCancelButtonAction.Invoke();
            }
        });
    }

    //------------------------------------------------------------
    private void OnPushNameAlertOKButton()
    {
        // Hiding the alert and clearing the lock returns the player to the open dialog to edit the
        // name.
        NGUITools.SetActive(m_NameAlert, false);

        ButtonLock = false;
    }

    //------------------------------------------------------------
    public void SetActionPushOKButton(Action action)
    {
        // Replaces any earlier action, so only the most recent caller's continuation runs.
        m_PushOKButtonAction = action;
    }

    //------------------------------------------------------------
    public void SetActionPushCancelButton(Action action)
    {
        m_PushCancelButtonAction = action;
    }

    //------------------------------------------------------------
    private void OnPushPrivacyPlicy()
    {
        // The offline check runs before OnButtonPush, so when there is no network only a native
        // message box appears and no web view is touched.
        if (!Native.IsConnectedNetwork())  {
            Native.ShowMessage(
                    App.UI.GetCommonMessage( Message.Common_msg.RANKING_NETWORK_ERROR_TITLE ),
                    App.UI.GetCommonMessage( Message.Common_msg.RANKING_NETWORK_ERROR_MESSAGE ),
                    App.UI.GetCommonMessage( Message.Common_msg.RANKING_USER_NAME_ERROR_BUTTONCAPTION )
                    );
            return;
        }

        OnButtonPush(() => {
            // The header web view is destroyed before the policy opens; OnCloseWevbiewPrivacyPlicy
            // recreates it.
            App.UI.Menu.DestroyWebView();
            App.UI.PrivacyPolicy.Open();
            // The close event is bound by method name, so renaming OnCloseWevbiewPrivacyPlicy
            // would break the policy's Close button.
            App.UI.PrivacyPolicy.SetCloseButtonEvent( this.gameObject, "OnCloseWevbiewPrivacyPlicy" );		//Closeボタンにイベントを設定
        });
    }

    //------------------------------------------------------------
    private void OnCloseWevbiewPrivacyPlicy()
    {
        //閉じる
        App.UI.PrivacyPolicy.Close();
        //ヘッダーのWebViewを作成する
        App.UI.Menu.CreateHeaderWebView();

        // The lock is released only after the policy page closes and the header web view is
        // rebuilt.
        this.ButtonLock = false;
    }

#endregion

}
