using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This example script demonstrates the functionality of the 'script' equipment slots.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	/// <summary>
	/// Equips a random item from the first database on each click.
	/// </summary>
	void OnClick()
	{
		if (equipment == null) return;

		List<InvBaseItem> items = InvDatabase.list[0].items;
		if (items.Count == 0) return;

		// An exclusive upper bound, as in EquipItems: qualities 0 to 11.
		int qualityLevels = 12;

        // Random Item
		int itemID = Random.Range(0, items.Count);
		// The item's list index is also passed as its ID, so it matches the database ID only when
		// IDs follow list order.
		InvBaseItem baseItem = items[itemID];

		// Create a random game item based on the base item's parameters
		InvGameItem item = new InvGameItem(itemID, baseItem);
		item.quality = (InvGameItem.Quality)Random.Range(0, qualityLevels);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

        equipment.Equip(item);
	}
}
