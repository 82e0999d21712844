/*
 * Binds a UI item slot to one index of a UIItemStorage, both for display and for swapping items.
 */
using UnityEngine;

/// <summary>
/// Displayable inventory slot.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot;

	override protected InvGameItem observedItem
	{
		get { return (storage != null) ? storage.GetItem(slot) : null; }
	}

	override protected InvGameItem Replace (InvGameItem item)
	{
		// Without storage, the item is handed back unchanged.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
