/*
 * Shows the privacy policy page in a native web view while the screen is open, through the OnEnter
 * and OnExit hooks.
 */
using UnityEngine;

public class UIPrivacyPolicy : UIController
{
    [SerializeField]
    private string m_URL;
    [SerializeField]
    private UIButtonMessage m_CloseButton;

    //------------------------------------------------------------
    protected override void OnEnter()
    {
        Native.OpenWebView(m_URL);
    }

    //------------------------------------------------------------
    protected override void OnExit()
    {
        Native.CloseWebView(m_URL);
    }

    //------------------------------------------------------------
    public void SetCloseButtonEvent(GameObject target, string function_name)
    {
        // Redirects the close button. NGUI's UIButtonMessage sends functionName to target when
        // clicked, so the caller decides what closing does.
        m_CloseButton.target = target;
        m_CloseButton.functionName = function_name;
    }
}
