// Stand-in for NGUI: the widgets, tools and button scripts that the project calls, and the inventory
// classes that NGUI's item examples (EquipItems, UIEquipmentSlot, ...) run on. Nothing is drawn: a
// widget keeps what is set on it.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width, height, depth;
	public float alpha = 1f;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIRoot : MonoBehaviour
{
	public int maximumHeight, minimumHeight;
}

public static class NGUITools
{
	/// <summary>A copy of the prefab under the parent, its local transform reset.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		return go;
	}

	/// <summary>Both ends included.</summary>
	public static int RandomRange(int min, int max) { return Random.Range(min, max + 1); }
}

/// <summary>When clicked while enabled, sends functionName to the target with its own object.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (enabled) target.SendMessage(functionName, gameObject);
	}
}

public class UIButtonScale : MonoBehaviour { }

public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Head }

	public string name;
	public Slot slot;
	public int minItemLevel = 1, maxItemLevel = 50;
}

public class InvGameItem
{
	public enum Quality { Poor, Common, Fine, Good, Solid, Superb, Rare, Noble, Heroic, Mythic, Ancient, Divine }

	public int id;
	public InvBaseItem baseItem;
	public Quality quality = Quality.Common;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem baseItem)
	{
		this.id = id;
		this.baseItem = baseItem;
	}

	public override string ToString() { return baseItem.name + " (" + quality + ", level " + itemLevel + ")"; }
}

/// <summary>A list of items; an item's ID is its position in its database.</summary>
public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem>();

	/// <summary>The databases of the open scene.</summary>
	public static InvDatabase[] list { get { return System.Array.ConvertAll(FindObjectsOfType(typeof(InvDatabase)), o => (InvDatabase)o); } }

	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase db in list) if (id >= 0 && id < db.items.Count) return db.items[id];
		return null;
	}
}

/// <summary>What a character wears: one item a slot.</summary>
public class InvEquipment : MonoBehaviour
{
	Dictionary<InvBaseItem.Slot, InvGameItem> mItems = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	public InvGameItem Equip(InvGameItem item) { return Replace(item.baseItem.slot, item); }

	/// <summary>Puts the item in the slot and returns what was there; an item of another slot comes back.</summary>
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		if (item != null && item.baseItem.slot != slot) return item;
		InvGameItem old = GetItem(slot);
		mItems[slot] = item;
		return old;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot) { InvGameItem item; return mItems.TryGetValue(slot, out item) ? item : null; }
}

public class UIItemStorage : MonoBehaviour
{
	public List<InvGameItem> items = new List<InvGameItem>();

	public InvGameItem GetItem(int slot) { return slot >= 0 && slot < items.Count ? items[slot] : null; }

	/// <summary>Puts the item at the index and returns what was there; past the end the item comes back.</summary>
	public InvGameItem Replace(int slot, InvGameItem item)
	{
		if (slot < 0 || slot >= items.Count) return item;
		InvGameItem old = items[slot];
		items[slot] = item;
		return old;
	}
}

/// <summary>Shows the observed item's name on its icon; a click picks the item up, a drop puts the held one in.</summary>
public abstract class UIItemSlot : MonoBehaviour
{
	public UISprite icon;
	/// <summary>The item on the pointer, picked up from one slot to be dropped on another.</summary>
	public static InvGameItem held;

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace(InvGameItem item);

	void Update()
	{
		InvGameItem item = observedItem;
		icon.spriteName = item != null ? item.baseItem.name : "";
		icon.enabled = item != null;
	}

	void OnClick()
	{
		if (held == null) held = Replace(null);
	}

	void OnDrop(GameObject go) { held = Replace(held); }
}
