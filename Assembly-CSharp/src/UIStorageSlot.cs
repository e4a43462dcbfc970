using UnityEngine;

/// <summary>
/// This script visualizes a storage slot -- shows stored item's icon and allows the player
/// to replace one item with another by dragging and dropping the item on this slot. How item
/// replacement happens can be modified by changing UIItemSlot.OnDrop.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	/// <summary>
	/// Reference to the storage where items will be dropped.
	/// </summary>

	public UIItemStorage storage;
	/// <summary>
	/// Index into storage, passed to both GetItem and Replace.
	/// </summary>
	public int slot;

	protected override InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; } }

	/// <summary>
	/// With no storage set, the dropped item is handed straight back unchanged.
	/// </summary>
	protected override InvGameItem Replace (InvGameItem item) { return (storage != null) ? storage.Replace(slot, item) : item; }
}
