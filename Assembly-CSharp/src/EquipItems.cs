using UnityEngine;

/// <summary>
/// This is a basic item equip example. It creates one item for each listed ID and auto-equips it.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	/// <summary>
	/// IDs of the items to equip.
	/// </summary>

	public int[] itemIDs;

	/// <summary>
	/// Runs once. It equips every ID it can resolve, logs the rest, then removes itself.
	/// </summary>
	void Start()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment inv = GetComponent<InvEquipment>();
			if( inv == null ) inv = gameObject.AddComponent<InvEquipment>();
			int globalQualityCount = 12;

			for( int i = 0, imax = itemIDs.Length; i < imax; ++i ) 
			{
				int itemID = itemIDs[i];
				InvBaseItem baseItem = InvDatabase.FindByID(itemID);
				if (baseItem != null)
				{
					InvGameItem item = new InvGameItem(itemID, baseItem);
					// The int max of Random.Range is exclusive, so quality falls between 0 and 11.
					item.quality = (InvGameItem.Quality)Random.Range(0, globalQualityCount);
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
					inv.Equip(item);
				}
				else 
				{
					Debug.LogWarning("Can't resolve the item ID of " + itemID);
				}
			}
		}

		// Runs even when itemIDs is null or empty, so the component never stays.
		Destroy(this);
	}
}
