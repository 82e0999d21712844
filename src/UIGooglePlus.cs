/*
 * A share dialog that asks the game controller to build the message and then posts it natively.
 */
using UnityEngine;

public class UIGooglePlus : UIController
{
    private bool m_ResultMode = false;

    //------------------------------------------------------------
    // シェアボタンが押されたとき
    //------------------------------------------------------------
    public void OnPushShare()
    {
        // SendMessage runs the handler synchronously, so it has already run when the next line
        // reads GooglePlusMessage.
        if (ResultMode)	//リザルトからの呼び出し
            App.GameControl.SendMessage("OnRequestCreateResultGooglePlusMessage");
        else
            App.GameControl.SendMessage("OnRequestCreateGooglePlusMessage");

        Native.postGooglePlus(App.GameControl.GooglePlusMessage);
    }

    //------------------------------------------------------------
    private void OnPushClose()
    {
        Close();
    }

    //------------------------------------------------------------
    public bool ResultMode {
        get { return m_ResultMode; }
        set { m_ResultMode = value; }
    }
}
