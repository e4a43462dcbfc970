using UnityEngine;

/// <summary>
/// This script visualizes an equipment slot -- shows equipped item's icon and allows the player
/// to replace one item with another by dragging and dropping the item on this slot. How item
/// replacement happens can be modified by changing UIItemSlot.OnDrop.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	/// <summary>
	/// With no equipment set, the slot shows nothing, and Replace hands the dropped item straight
	/// back so it is kept.
	/// </summary>
	protected override InvGameItem observedItem { get { return (equipment != null) ? equipment.GetItem(slot) : null; } }

	protected override InvGameItem Replace (InvGameItem item) { return (equipment != null) ? equipment.Replace(slot, item) : item; }
}
