/*
 * Decides which dango kind each rabbit spot throws, keeping at most one Special among the
 * registered spots. A pending activation turns one newly entered spot Special.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Linq;


public class DangoGunKindBuffer : MonoBehaviour
{
	Dictionary<Rabbit.Spot, Dango.Kind> kindDict;

	//-----------------------//
	
	public bool IsActivatedSpecial { get; private set; }
	
	//-----------------------//

	public void Initialize()
	{
		this.IsActivatedSpecial = false;
		this.kindDict = new Dictionary<Rabbit.Spot, Dango.Kind>();
	}

	//-----------------------//

	public void ActivateSpecial()
	{
		this.IsActivatedSpecial = true;
	}
	
	//-----------------------//
	public void Entry(Rabbit.Spot[] spots)
	{
		var list = new List<Rabbit.Spot>();
		foreach(var spot in spots)
		{
			if(!this.kindDict.ContainsKey(spot)){
				this.kindDict.Add(spot, Dango.Kind.Normal);
				list.Add(spot);
			}
		}
		
		// A Special is granted only when none is registered, one is pending, and a new spot
		// arrived, and granting it consumes the pending flag. Example: the dictionary holds left,
		// so Entry([left, right]) adds only right, and right becomes Special.
		if(this.kindDict.Any(kvp => kvp.Value == Dango.Kind.Special)){
			return;
		}
		if(!this.IsActivatedSpecial){
			return;
		}
		if(list.Count == 0){
			return;
		}
		
		var selected = list[Random.Range(0, list.Count)];
		this.kindDict[selected] = Dango.Kind.Special;
		
		this.IsActivatedSpecial = false;
	}
	
	//-----------------------//

	public Dango.Kind GetKind(Rabbit.Spot spot)
	{
		// Throws if the spot was never entered or has already been released.
		return this.kindDict[spot];
	}
	
	//-----------------------//

	public void Release(DangoGun gun)
	{
		this.kindDict.Remove(gun.spot);
	}

	//-----------------------//

}
