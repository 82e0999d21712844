/*
 * Binds a UI item slot to one slot of an InvEquipment, both for display and for swapping items.
 */
using UnityEngine;

/// <summary>
/// Displayable equipment slot.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	override protected InvGameItem observedItem
	{
		get { return (equipment != null) ? equipment.GetItem(slot) : null; }
	}

	override protected InvGameItem Replace (InvGameItem item)
	{
		// Without equipment, the item is handed back unchanged.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
