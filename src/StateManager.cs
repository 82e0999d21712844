/*
 * State components hold a reference to their owner and receive OnEnter and OnExit; StateManager
 * keys them by number, adds them disabled to the owner's GameObject and, on Change, exits and
 * disables the old state before enabling and entering the new one.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class State<T> : MonoBehaviour
{
	T mOwner;

	public virtual void OnEnter() {}
	public virtual void OnExit() {}

	public T Owner {
		get { return mOwner; }
		set { mOwner = value; }
	}
}

public class StateManager<T_NUMBER,T_OWNER> where T_OWNER : MonoBehaviour
{
	T_NUMBER mCurrentStateNo;

	Dictionary<T_NUMBER,State<T_OWNER>> mStateList = new Dictionary<T_NUMBER,State<T_OWNER>>();

	bool m_FirstTransition = true;

	/// ステートを追加.
	public void AddState( T_NUMBER state_no, Type type, T_OWNER owner ) {
		// If type is not a State<T_OWNER>, the cast gives null and nothing is registered.
		State<T_OWNER> state = owner.gameObject.AddComponent( type ) as State<T_OWNER>;
		if( state == null ) {
			Debug.LogError( "State is Null!!!" );
			return;
		}
		state.Owner   = owner;
		state.enabled = false;
		// Dictionary.Add throws if state_no is already registered.
		mStateList.Add( state_no, state );
	}

	/// ステートを変更.
	public void Change( T_NUMBER state_no ) {
		if( !m_FirstTransition ) {
			//最初の一回だけ過去ステートのExitを行わない
			if( mStateList.ContainsKey( mCurrentStateNo ) ) {
				State<T_OWNER> before_state = mStateList[ mCurrentStateNo ];
				//ステートを終了させて
				if( before_state != null ) {
					before_state.OnExit();
					before_state.enabled = false;
				}
			}
		}
		m_FirstTransition = false;

		// For an unregistered state_no the previous state has still been exited and disabled,
		// CurrentStateNo keeps its old value and no state is enabled.
		if( mStateList.ContainsKey( state_no ) ) {
			mCurrentStateNo = state_no;
			State<T_OWNER> next_state = mStateList[ mCurrentStateNo ];
			if( next_state != null ) {
				next_state.enabled = true;
				//新規ステートのイベント発行
				next_state.OnEnter();
			}
		}
	}

	/// 現在のステートNoを得る.
	public T_NUMBER CurrentStateNo {
		get {
			return mCurrentStateNo;
		}
	}
}
