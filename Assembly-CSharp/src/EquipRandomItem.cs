using UnityEngine;

/// <summary>
/// This is a basic item equip example. When clicked, it creates a random item from the first database and equips it.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Select a random item
		var list = InvDatabase.list[0].items;
		if (list.Count == 0) return;
		int globalQualityCount = 12;
		int index = Random.Range(0, list.Count);
		InvBaseItem baseItem = list[index];

		// The item's position in that database serves as its ID.
		InvGameItem item = new InvGameItem( index, baseItem );
		item.quality = (InvGameItem.Quality)Random.Range(0, globalQualityCount);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		equipment.Equip(item);
	}
}
