/*
 * Reports to a single observer each dango whose collider leaves the tip's trigger while Active is
 * set. Subscribe replaces any earlier observer.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Tip : MonoBehaviour, MIObservable<Dango>
{
	public bool Active {get; set;}
	private MIObserver<Dango> dangoObserver;
	private List<Collider> triggereds = new List<Collider>();
	
	public void Subscribe(MIObserver<Dango> o)
	{
		dangoObserver = o;
	}

	private void OnTriggerExit(Collider other)
	{
		if (!Active) return;
		// The list is never cleared, so each collider is reported at most once.
		if (triggereds.Contains(other)) return;
		triggereds.Add(other);
		var dango = other.GetComponent<Dango>();
		if(dango != null) {
			dangoObserver.OnNext(dango);
		}
	}
}
