/*
 * Base class for result menus. It wires named child buttons to handler methods and provides the
 * three fade-driven navigation handlers. ButtonCallbackInfo pairs a hierarchy path with a method
 * name, and AttachEventToButtonMessage points that child's UIButtonMessage at this object. Each
 * handler notifies GameControl before fading out, then inside the fade-out callback sends a
 * completion message, starts the fade-in, closes the menu and clears ButtonLock. Subclasses
 * override the handlers to add steps and still call these bodies through base.
 */
using UnityEngine;

public class UIRetryMenuBase : UIController
{
    //------------------------------------------------------------
    //カスタムクラス
    //------------------------------------------------------------
    protected struct ButtonCallbackInfo 
    {
        private string m_ObjectName;
        private string m_FunctionName;

        public ButtonCallbackInfo(string obj_name, string func_name)
        {
            m_ObjectName = obj_name;
            m_FunctionName = func_name;
        }

        public string Object_Name {
            get { return m_ObjectName; }
        }
        public string Function_Name {
            get { return m_FunctionName; }
        }
    }

#region function

    //------------------------------------------------------------
    protected void AttachEventToButtonMessage(ref ButtonCallbackInfo info)
    {
        // The struct is only read here, so the ref argument leaves the caller's entry unchanged.
        AttachEventToButtonMessage(info.Object_Name, info.Function_Name);
    }

    //------------------------------------------------------------
    protected void AttachEventToButtonMessage(string button_name, string event_func_name)
    {
        Transform parent_obj = this.gameObject.transform;
        Transform child_obj = parent_obj.FindChild(button_name);
        // A missing child or a missing UIButtonMessage is skipped without error, so a wrong path
        // leaves that button unwired.
        if(child_obj == null)
            return;

        UIButtonMessage component = child_obj.gameObject.GetComponent<UIButtonMessage>();
        if(component == null)
            return;

        // UIButtonMessage calls the handler by name on this object, so handler names and their
        // strings must match exactly.
        component.target = this.gameObject;
        component.functionName = event_func_name;
    }

#endregion

    //------------------------------------------------------------
    //UI
    //------------------------------------------------------------
    //------------------------------------------------------------
    protected virtual void OnPushReturnTitle()
    {
        OnButtonPush(() => {
            //タイトルに戻るフェードを行う前の通知
            App.GameControl.SendMessage("OnRequestTitleFadeStart");
            //タイトルに戻るフェードアウト
            App.UI.FadeOut(() => {
                //フェードアウト終了時の通知
                App.GameControl.SendMessage("OnCompleteTitleFadeOut");

                //タイトルに戻る
                App.State.Change(ApplicationManager.STATE.MENU);
                // The state switches to MENU while the screen is faded out, and only then does
                // fade-in start.
                App.UI.FadeIn(null, 1.0f);
                // Close runs before the lock is cleared; in UIResultClear, Close also destroys
                // this object.
                Close();
                this.ButtonLock = false;
            }, 1.0f);
        });
    }

    //------------------------------------------------------------
    protected virtual void OnPushStageSelect()
    {
        OnButtonPush(() => {
            //ステージセレクトに戻るフェードを行う前の通知
            App.GameControl.SendMessage("OnRequestStageSelectFadeStart");
            //ステージセレクトに行く
            //フェードアウト
            App.UI.FadeOut(() => {
                //フェードアウト終了時の通知
                App.GameControl.SendMessage("OnCompleteStageSelectFadeOut");

                // Unlike the title path, no App.State change is made here; GameControl only
                // receives the notifications.
                App.UI.FadeIn(null, 1.0f);
                Close();
                this.ButtonLock = false;
            }, 1.0f);
        });
    }

    //------------------------------------------------------------
    protected virtual void OnPushRetry()
    {
        OnButtonPush(() =>{
            //リトライするフェードを行う前の通知
            App.GameControl.SendMessage("OnRequestRetryFadeStart");
            //リトライ
            App.UI.FadeOut(() => {
                //フェードアウト終了時の通知
                App.GameControl.SendMessage("OnCompleteRetryFadeOut");

                // Retry adds a fade-in completion message, which the stage-select path does not
                // send.
                App.UI.FadeIn(() => {
                    //フェードイン終了時の通知
                    App.GameControl.SendMessage("OnCompleteRetryFadeIn");
                }, 1.0f);
                Close();
                this.ButtonLock = false;
            }, 1.0f);
        });
    }
}
