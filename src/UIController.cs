/*
 * Base class for NGUI screens. Open and Close toggle the object and then call the OnEnter and
 * OnExit hooks that subclasses override. OnButtonPush keeps a button from firing again until the
 * lock is cleared.
 */
using UnityEngine;
using System;

public class UIController : MonoBehaviour
{
    private bool m_ButtonLock = false;

    //------------------------------------------------------------
    public virtual void Open()
    {
        NGUITools.SetActive(this.gameObject, true);
        // Runs after activation, so the hook sees an active object.
        OnEnter();
    }

    //------------------------------------------------------------
    public virtual void Close()
    {
        NGUITools.SetActive(this.gameObject, false);
        OnExit();
    }

    //------------------------------------------------------------
    protected virtual void OnEnter()
    {
    }

    //------------------------------------------------------------
    protected virtual void OnExit()
    {
    }

    //------------------------------------------------------------
    // ロック中は無視し、それ以外はロックしてから実行する
    //------------------------------------------------------------
    protected void OnButtonPush(Action action)
    {
        if (m_ButtonLock)
            return;

        // The lock stays set after action returns, so the action or its callbacks must clear
        // ButtonLock. UIMenu does this after its fade-out, and UIPauseMenu does it after closing.
        m_ButtonLock = true;
        action();
    }

    //------------------------------------------------------------
    public bool ButtonLock {
        get { return m_ButtonLock; }
        set { m_ButtonLock = value; }
    }
}
