/*
 * Gives access to the menu screens, the message texts and the full-screen fade, and opens share
 * URLs. FadeOut and FadeIn run a coroutine on this object that calls DispFade every frame and then
 * the callback, so the fade stops if this object is deactivated.
 */
using UnityEngine;
using System;
using System.Collections;

public class UIManager : MonoBehaviour
{
    [SerializeField]
    private UIMenu m_Menu;
    [SerializeField]
    private UISNS m_SNSMenu;
    [SerializeField]
    private UIRegisterRanking m_RegisterRanking;
    [SerializeField]
    private UIPrivacyPolicy m_PrivacyPolicy;
    [SerializeField]
    private UIGooglePlus m_GooglePlus;
    [SerializeField]
    private UIPauseMenu m_PauseMenu;
    [SerializeField]
    private GameObject m_Fade;

    //------------------------------------------------------------
    public string GetGameMessage(Message.Game_msg msg)
    {
        // Same as calling Message.Get directly.
        return Message.Get(msg);
    }

    //------------------------------------------------------------
    public string GetCommonMessage(Message.Common_msg msg)
    {
        return Message.Get(msg);
    }

    //------------------------------------------------------------
    // 画面を暗くする(0で消える)
    //------------------------------------------------------------
    public void DispFade(float alpha)
    {
        // Any alpha above 0 switches the fade object on, and 0 switches it off. The value only
        // decides on or off, so 0.3 and 1 look the same here.
        NGUITools.SetActive(m_Fade, alpha > 0.0f);
    }

    //------------------------------------------------------------
    // フェードは実時間で進むので、ポーズ中でも動く
    //------------------------------------------------------------
    public void FadeOut(Action action, float time)
    {
        // Alpha goes from 0 to 1 over time seconds, and then action runs.
        StartCoroutine(CR_Fade(0.0f, 1.0f, time, action));
    }

    //------------------------------------------------------------
    public void FadeIn(Action action, float time)
    {
        StartCoroutine(CR_Fade(1.0f, 0.0f, time, action));
    }

    //------------------------------------------------------------
    private IEnumerator CR_Fade(float from, float to, float time, Action action)
    {
        float start = Time.realtimeSinceStartup;
        float t = 0.0f;
        // With a time of 0 or less, the loop is skipped and the fade jumps straight to the end
        // value.
        while (t < time)
        {
            // The change is linear. With a time of 1 and t at 0.25, FadeOut passes 0.25 and FadeIn
            // passes 0.75.
            DispFade(from + (to - from) * t / time);
            yield return null;
            // Elapsed time is measured after the yield, so the last pass may stop short of to; the
            // call after the loop sets it exactly.
            t = Time.realtimeSinceStartup - start;
        }
        DispFade(to);

        // The callback runs after the final value is set, and a null action is allowed.
        if (action != null)
            action();
    }

    //------------------------------------------------------------
    public void PostTwitter(string message, Action action)
    {
        // The message is URL-escaped so that spaces, # and line feeds survive in the query. action
        // runs as soon as the URL is opened, not after anything is posted.
        Application.OpenURL("https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString(message));
        if (action != null)
            action();
    }

    //------------------------------------------------------------
    public void PostLine(string message, Action action)
    {
        // Follows the same flow as PostTwitter, with a different URL scheme.
        Application.OpenURL("line://msg/text/" + Uri.EscapeDataString(message));
        if (action != null)
            action();
    }

    //------------------------------------------------------------
    public UIMenu Menu {
        get { return m_Menu; }
    }

    public UISNS SNSMenu {
        get { return m_SNSMenu; }
    }

    public UIRegisterRanking RegisterRanking {
        get { return m_RegisterRanking; }
    }

    public UIPrivacyPolicy PrivacyPolicy {
        get { return m_PrivacyPolicy; }
    }

    public UIGooglePlus GooglePlus {
        get { return m_GooglePlus; }
    }

    public UIPauseMenu PauseMenu {
        get { return m_PauseMenu; }
    }
}
