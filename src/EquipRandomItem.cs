using UnityEngine;

// This script equips a random item every time it's clicked on.
// Used in the Drag&Drop Example.

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;
		// Only the first database is used, and an empty item list does nothing.
		var itemList = InvDatabase.list[0].items;
		if (itemList.Count == 0) return;
		
		int maxQuality = 12;

		// The integer Random.Range excludes the max, so the index stays in range and quality is 0
		// to 11.
		int randomIndex = Random.Range(0, itemList.Count);
		var baseItem = itemList[randomIndex];
		var item = new InvGameItem(randomIndex, baseItem);
		item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		equipment.Equip(item);
	}
}
