/*
 * Routes named events to GameObjects: listeners are registered per Notification.Type, and each
 * Emit of a type runs every notification registered for it, in registration order. Initialize must
 * run before Entry or Emit, since the dictionary is created only there.
 */
using UnityEngine;

using System.Collections.Generic;
using System;

public class NotificationCenter : SingletonComponent<NotificationCenter>
{
	Dictionary<Notification.Type, List<Notification>> notifications;

	//-----------------------//
	public void Initialize()
	{
		this.notifications = new Dictionary<Notification.Type, List<Notification>>();
	}

	//-----------------------//
	public static Notification Entry(Notification.Type type, GameObject receiver, string methodName, object param = null)
	{
		// Static entries carry only a method name, so they are delivered by SendMessage rather
		// than by a delegate.
		return SingletonComponent<NotificationCenter>.Instance.Entry(type, new Notification(receiver, null, param, methodName));
	}

	Notification Entry(Notification.Type type, Notification notification)
	{
		if(!this.notifications.ContainsKey(type)){
			this.notifications.Add(type, new List<Notification>());
		}
		this.notifications[type].Add(notification);

		return notification;
	}

	//-----------------------//

	public static void Emit(Notification.Type type)
	{
		SingletonComponent<NotificationCenter>.Instance.Execute(type);
	}

	void Execute(Notification.Type type)
	{
		if(!this.notifications.ContainsKey(type)){
			return;
		}

		// Duplicate entries each run once per Emit. A handler must not register the same type
		// again while this list is being enumerated.
		foreach(var notification in this.notifications[type])
		{
			notification.Execute();
		}
	}
}


public class Notification
{
	public enum Type
	{
		updateLabel,
		activateSpecial,
		disableGenerateSpecial,
		addTime,
	}

	//-----------------------//

	public GameObject receiver { get; private set; }
	public object param { get; private set; }
	
	//-----------------------//

	System.Action<object> method;
	public string methodName;

	//-----------------------//


	public Notification(GameObject r, System.Action<object> m, object p, string methodName = null)
	{
		this.receiver = r;
		this.method = m;
		this.param = p;
		this.methodName = methodName;
	}

	//-----------------------//
	public void Execute()
	{
		if(this.method != null){
			this.method(param);
		}

		if(!string.IsNullOrEmpty(this.methodName)){
			// With RequireReceiver, Unity logs an error when the receiver has no method of that
			// name.
			this.receiver.SendMessage(this.methodName, param, SendMessageOptions.RequireReceiver);
		}
	}

	//-----------------------//

}
