// Stand-in for the inventory example classes that come with the NGUI library: a small working
// replacement, written from the calls of EquipItems, EquipRandomItem, InvAttachmentPoint,
// UIEquipmentSlot and UIStorageSlot.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield }
	public int id;
	public string name;
	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
	public GameObject attachment;
}

public class InvGameItem
{
	public enum Quality { Broken, Cursed, Damaged, Worn, Sturdy, Polished, Improved, Crafted, Superior, Enchanted, Epic, Legendary }
	public Quality quality = Quality.Sturdy;
	public int itemLevel = 1;
	public readonly InvBaseItem baseItem;

	public InvGameItem(int id, InvBaseItem baseItem) { this.baseItem = baseItem; }
}

public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem>();

	public static InvDatabase[] list { get { return FindSceneObjectsOfType(typeof(InvDatabase)) as InvDatabase[]; } }

	public static InvBaseItem FindByID(int id)
	{
		return list.SelectMany(db => db.items).FirstOrDefault(item => item.id == id);
	}
}

public class InvEquipment : MonoBehaviour
{
	readonly Dictionary<InvBaseItem.Slot, InvGameItem> equipped = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	public InvGameItem Equip(InvGameItem item) { return Replace(item.baseItem.slot, item); }

	/// <summary>Puts the item in the slot, attaches its prefab at the slot's point, and hands back the one that was there.
	/// An item of another slot (or any item for the slot None) is handed back unchanged, and nothing is stored.</summary>
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		if (slot == InvBaseItem.Slot.None || (item != null && item.baseItem.slot != slot)) return item;
		var previous = GetItem(slot);
		equipped[slot] = item;
		foreach (var point in GetComponentsInChildren<InvAttachmentPoint>().Where(p => p.slot == slot))
			point.Attach(item == null ? null : item.baseItem.attachment);
		Debug.Log("Equipment " + slot + ": " + (item == null ? "empty" : item.baseItem.name + " (" + item.quality + ", level " + item.itemLevel + ")"));
		return previous;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot) { return equipped.TryGetValue(slot, out var item) ? item : null; }
}

public class UIItemStorage : MonoBehaviour
{
	readonly Dictionary<int, InvGameItem> items = new Dictionary<int, InvGameItem>();

	public InvGameItem GetItem(int slot) { return items.TryGetValue(slot, out var item) ? item : null; }

	public InvGameItem Replace(int slot, InvGameItem item)
	{
		var previous = GetItem(slot);
		items[slot] = item;
		return previous;
	}
}

public abstract class UIItemSlot : MonoBehaviour
{
	/// <summary>The item the player holds, picked up from a slot.</summary>
	public static InvGameItem held;

	abstract protected InvGameItem observedItem { get; }
	abstract protected InvGameItem Replace(InvGameItem item);

	/// <summary>A click swaps the slot's item with the one held.</summary>
	void OnClick()
	{
		held = Replace(held);
		Debug.Log(name + ": " + (observedItem == null ? "empty" : observedItem.baseItem.name) + ", held: " + (held == null ? "nothing" : held.baseItem.name));
	}
}
