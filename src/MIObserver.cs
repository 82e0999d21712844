/*
 * Defines a minimal observer pair: an observable component that holds one observer, and an
 * observer component that passes OnNext on to subclasses only while it is running.
 */
using UnityEngine;


public interface MIObservable<T>
{
	void Subscribe(MIObserver<T> o);
}

public interface MIObserver<T>
{
	void OnNext(T t);
	void OnCompleted();
}

public class ObservableComponent<T> : MonoBehaviour, MIObservable<T>
{
	protected MIObserver<T> observer;

	public void Subscribe(MIObserver<T> o)
	{
		// Replaces any previous subscriber, so only one observer is notified.
		this.observer = o;
	}

	protected virtual void Next(T t)
	{
		if(this.observer != null){
			this.observer.OnNext(t);
		}
	}
}



public class ObserverComponent<T> : MonoBehaviour, MIObserver<T>
{
	public bool isRunning { get; private set; }

	//-----------------------//

	protected void Run()
	{
		this.isRunning = true;
		this.OnRunImpl();
	}

	protected virtual void OnRunImpl()
	{}

	//-----------------------//

	public void StopNotify()
	{
		this.isRunning = false;
		this.OnStopNotifyImpl();
	}

	protected virtual void OnStopNotifyImpl()
	{}

	//-----------------------//

	public void OnCompleted()
	{
		this.OnCompletedImpl();
	}

	protected virtual void OnCompletedImpl()
	{}

	//-----------------------//

	public void OnNext(T t)
	{
		// Notifications arriving before Run or after StopNotify are dropped, while OnCompleted is
		// forwarded either way.
		if(!this.isRunning){
			return;
		}
		this.OnNextImpl(t);
	}

	protected virtual void OnNextImpl(T t)
	{}

}
