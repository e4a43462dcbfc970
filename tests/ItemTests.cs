/*
 * Loads the inventory scene built on the NGUI item classes. It checks equipping from a database,
 * the pick-up and drop swaps between storage and equipment slots, and attaching a model prefab to
 * a point. Icon reads a slot's sprite name only while the sprite is enabled, since a slot with no
 * item hides its icon.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests : World
{
	static InvGameItem Worn(InvBaseItem.Slot slot) { return Get<InvEquipment>("Character").GetItem(slot); }

	static string Icon(string slot) { return Get<UISprite>(slot).enabled ? Get<UISprite>(slot).spriteName : null; }

	[Fact]
	public void EquipItemsEquipsTheListedItemsWarnsAndRemovesItself()
	{
		Do("load inventory");
		Assert.Equal("sword", Worn(InvBaseItem.Slot.Weapon).baseItem.name);
		Assert.Equal("armor", Worn(InvBaseItem.Slot.Body).baseItem.name);
		Assert.Null(Worn(InvBaseItem.Slot.Head));
		Assert.InRange(Worn(InvBaseItem.Slot.Weapon).itemLevel, 1, 10);
		// ID 9 is outside every database, so FindByID gives null and a warning is expected. The
		// EquipItems script then removes itself.
		Assert.Equal(1, Saw("[warning] Can't resolve the item ID of 9"));
		Assert.Null(Get<EquipItems>("Character"));
		Assert.Equal("sword", Icon("Weapon"));
	}

	[Fact]
	public void EquipRandomItemEquipsAnItemOfTheFirstDatabase()
	{
		Do("load inventory");
		InvGameItem[] before = System.Enum.GetValues<InvBaseItem.Slot>().Select(Worn).ToArray();
		Do("click EquipRandomItem");
		// The new item is the one worn after the click that was not worn before; Except compares
		// the items by reference.
		InvGameItem item = System.Enum.GetValues<InvBaseItem.Slot>().Select(Worn).Except(before).Single();
		Assert.Same(InvDatabase.list[0].items[item.id], item.baseItem);
	}

	[Fact]
	public void SlotsSwapTheDroppedItemAndAnItemOfAnotherSlotComesBack()
	{
		// storage0 holds the shield and storage1 the axe. The click lifts the shield, and the drop
		// swaps it for the axe. On Shield the axe comes back, being a weapon. On Weapon it
		// replaces the sword, which then goes into the now empty storage0.
		Do("load inventory", "click storage0", "drop storage1");
		Assert.Equal("axe", UIItemSlot.held.baseItem.name);
		Assert.Equal("shield", Icon("storage1"));
		Do("drop Shield");
		Assert.Equal("axe", UIItemSlot.held.baseItem.name);
		Do("drop Weapon");
		Assert.Equal("sword", UIItemSlot.held.baseItem.name);
		Assert.Equal("axe", Icon("Weapon"));
		Do("drop storage0");
		Assert.Null(UIItemSlot.held);
		Assert.Equal("sword", Icon("storage0"));
	}

	[Fact]
	public void WithNoEquipmentOrStorageTheDroppedItemComesBack()
	{
		Do("load inventory", "click storage0");
		// With the targets cut, neither drop can take the shield, so it stays held and the Shield
		// icon stays hidden.
		Get<UIEquipmentSlot>("Shield").equipment = null;
		Get<UIStorageSlot>("storage2").storage = null;
		Do("drop Shield", "drop storage2");
		Assert.Equal("shield", UIItemSlot.held.baseItem.name);
		Assert.Null(Icon("Shield"));
	}

	[Fact]
	public void AttachPutsACopyOfThePrefabOnThePoint()
	{
		Do("load inventory", "send Hand Attach swordModel");
		Transform sword = Host.Find("Hand").transform.Cast<Transform>().Single();
		Assert.Equal("swordModel(Clone)", sword.name);
		Assert.Equal(Vector3.zero, sword.localPosition);
		// Attaching the same prefab again keeps the existing copy. A different prefab destroys it,
		// so sword then tests false.
		Do("send Hand Attach swordModel");
		Assert.Same(sword, Host.Find("Hand").transform.Cast<Transform>().Single());
		Do("send Hand Attach axeModel");
		Assert.Equal("axeModel(Clone)", Host.Find("Hand").transform.Cast<Transform>().Single().name);
		Assert.False(sword);
	}
}
