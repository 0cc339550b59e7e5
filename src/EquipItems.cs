using UnityEngine;

/// <summary>
/// This example script demonstrates the functionality of the 'script' equipment slots.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	/// <summary>
	/// Equips each listed item once, at a random quality and level, then removes this component so
	/// it runs only once.
	/// </summary>
	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();

			// If there is no equipment attached -- add it
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			// Random.Range with ints excludes the maximum, so qualities 0 to 11 are possible.
			int qualityLevels = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int iid = itemIDs[i];
				InvBaseItem bi = InvDatabase.FindByID(iid);

				if (bi != null)
				{
					// Create a random game item based on the base item's parameters
					InvGameItem gi = new InvGameItem(iid, bi);
					gi.quality = (InvGameItem.Quality)Random.Range(0, qualityLevels);
					gi.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);

					// Equip this item
					eq.Equip(gi);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + iid);
			}
		}

		// Removes only this component, not the game object.
		Destroy(this);
	}
}
