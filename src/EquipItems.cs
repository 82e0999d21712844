using UnityEngine;

// This script is used to equip items listed in the array - used by the Sample 1 demo in the Item Inventory example
[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	private void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment equipment = GetComponent<InvEquipment>();
			// Adds the equipment component if the object lacks one.
			if (equipment == null) equipment = gameObject.AddComponent<InvEquipment>();
			
			// The integer Random.Range excludes the max, so quality is 0 to 11.
			int maxQuality = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int baseItemID = itemIDs[i];
				// Unknown IDs are skipped with a warning, and the rest are still equipped.
				InvBaseItem bi = InvDatabase.FindByID(baseItemID);

				if (bi != null)
				{
					InvGameItem item = new InvGameItem(baseItemID, bi);
					item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
					item.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
					equipment.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + baseItemID);
			}
		}

		// The script runs once and removes itself. The equipped items stay.
		Destroy(this);
	}
}
