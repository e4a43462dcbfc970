// The scenes, built in code as the saved scenes hold them, in build order; art is blank, named
// placeholders.
using UnityEngine;
using GADgetClientDLL;

public static class Scenes
{
	public static string[] games = { "tetris", "bubble_pop", "blockpuzzle2", "bb", "popblock", "jewelpuzzle_2", "mazerun", "drawpuzzle" };
	public static AdServer adServer;

	public static void Register()
	{
		Host.AddScene("more", More);
		Host.AddScene("menu", Menu);
		Host.AddScene("Main", Game);
		Host.AddScene("fullAd", FullAd);
		Host.AddScene("inventory", Inventory);
		Host.AddScene("gadget", Gadget);
		// The Resources folder's copy, for a game started on "Main".
		Host.Asset(SoundSourceObject());
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static T Add<T>(string name, GameObject parent = null, float x = 0, float y = 0) where T : Component
	{
		return Make(name, parent, x, y).AddComponent<T>();
	}

	/// <summary>An NGUI button named after the message that it sends the target.</summary>
	static GameObject Button(string functionName, GameObject target, GameObject parent, float x = 0, float y = 0)
	{
		UIButtonMessage b = Add<UIButtonMessage>(functionName, parent, x, y);
		b.target = target;
		b.functionName = functionName;
		return b.gameObject;
	}

	static Texture[] Promos() { return System.Array.ConvertAll(games, g => (Texture)new Texture2D { name = "promo_" + g }); }

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static GameObject SoundSourceObject()
	{
		SoundSource s = Add<SoundSource>("soundSource");
		s.snd_btn = Clip("snd_btn");
		s.snd_drop = Clip("snd_drop");
		s.snd_correct = Clip("snd_correct");
		s.snd_incorrect = Clip("snd_incorrect");
		s.snd_reset = Clip("snd_reset");
		return s.gameObject;
	}

	static void More()
	{
		GameObject root = Make("UI Root");
		MoreManager m = Add<MoreManager>("MoreManager");
		m.bg = Make("bg", root);
		m.gamePanel = Make("gamePanel", root);
		m.btnPanel = Make("btnPanel", root);
		m.imgs = new UISprite[9];
		m.getimgs = new UISprite[9];
		for (int i = 0; i < 9; i++)
		{
			GameObject slot = Button("btnClick", m.gameObject, m.gamePanel, i % 3 * 200 - 200, 300 - i / 3 * 200);
			slot.name = "slot" + (i + 1);
			slot.AddComponent<UIButtonScale>();
			m.imgs[i] = slot.AddComponent<UISprite>();
			m.getimgs[i] = Add<UISprite>("got" + (i + 1), slot);
			Make("hot", m.getimgs[i].gameObject);
		}
		m.closeBtn = Button("next", m.gameObject, m.btnPanel);
		Button("more", m.gameObject, m.btnPanel);
	}

	static void Menu()
	{
		GameObject root = Make("UI Root");
		menuManager m = Add<menuManager>("menuManager");
		m.bg = Make("bg", root);
		m.sndBtn = Button("sndClick", m.gameObject, root).AddComponent<UISprite>();
		m.exitPanel = Make("exitPanel", root);
		Button("exitCancel", m.gameObject, m.exitPanel);
		Button("exitGame", m.gameObject, m.exitPanel);
		m.adImg = Button("adClick", m.gameObject, root).AddComponent<UITexture>();
		m.adTextures = Promos();
		foreach (string f in new string[] { "playGame", "rankClick", "achiveClick", "reviewClick" }) Button(f, m.gameObject, root);
		SoundSourceObject();
	}

	static void Game()
	{
		GameObject root = Make("UI Root");
		root.AddComponent<UIRoot>();
		GameObject panel = Make("Panel", root);
		GameManager gm = Add<GameManager>("GameManager");
		gm.gameObject.AddComponent<Grid>();
		gm.bg = Make("bg", panel);
		gm.parent_back = Make("parent_back", panel);
		gm.parent = Make("parent", panel);
		gm.back = Host.Asset(Add<UISprite>("back").gameObject);
		CUBE cube = Add<CUBE>("cube");
		cube.gameObject.AddComponent<Animation>();
		cube.gameObject.AddComponent<Collider>();
		cube.inner = Add<UISprite>("inner", cube.gameObject);
		gm.cube = Host.Asset(cube.gameObject);
		gm.rect = Add<UISprite>("rect", panel);
		GameObject cell = Host.Asset(Add<UISprite>("cell").gameObject);
		gm.block_1 = Piece(1, panel, -240, cell);
		gm.block_2 = Piece(2, panel, 0, cell);
		gm.block_3 = Piece(3, panel, 240, cell);
		gm.scoreTxt = Add<UILabel>("score", panel, -200, 500);
		gm.bestTxt = Add<UILabel>("best", panel, 200, 500);
		gm.panel_exit = Make("panel_exit", panel);
		gm.pauseTxt = Add<UILabel>("pauseTxt", gm.panel_exit);
		gm.resumeBtn = Button("resumeClick", gm.gameObject, gm.panel_exit);
		gm.replayBtn = Button("replayClick", gm.gameObject, gm.panel_exit);
		gm.exitBtn = Button("exitClick", gm.gameObject, gm.panel_exit);
		Button("pauseClick", gm.gameObject, panel, 300, 560);
		Button("soundClick", gm.gameObject, panel, 200, 560);
	}

	static GameObject Piece(int n, GameObject parent, float x, GameObject cell)
	{
		BLOCK b = Add<BLOCK>("block_" + n, parent, x, -520);
		b.gameObject.AddComponent<UISprite>();
		b.point = Make("point", b.gameObject);
		b.point.AddComponent<Collider>();
		b.prefab = cell;
		return b.gameObject;
	}

	static void FullAd()
	{
		Panel_FullAd p = Add<Panel_FullAd>("Panel_FullAd");
		p.imgs = Promos();
		p.closeBtn = Button("next", p.gameObject, p.gameObject, 300, 600).AddComponent<UITexture>();
		p.adImg_1 = Button("adClick_1", p.gameObject, p.gameObject, 0, 400).AddComponent<UITexture>();
		p.adImg_2 = Button("adClick_2", p.gameObject, p.gameObject, 0, 0).AddComponent<UITexture>();
		p.adImg_3 = Button("adClick_3", p.gameObject, p.gameObject, 0, -400).AddComponent<UITexture>();
	}

	static InvBaseItem Item(string name, InvBaseItem.Slot slot) { return new InvBaseItem { name = name, slot = slot, minItemLevel = 1, maxItemLevel = 10 }; }

	static void Inventory()
	{
		InvDatabase db = Add<InvDatabase>("ItemDatabase");
		db.items.AddRange(new InvBaseItem[] { Item("sword", InvBaseItem.Slot.Weapon), Item("shield", InvBaseItem.Slot.Shield), Item("armor", InvBaseItem.Slot.Body),
			Item("helmet", InvBaseItem.Slot.Head), Item("axe", InvBaseItem.Slot.Weapon) });
		InvEquipment equipment = Add<InvEquipment>("Character");
		// ID 9 is not in the database.
		equipment.gameObject.AddComponent<EquipItems>().itemIDs = new int[] { 0, 2, 9 };
		Add<EquipRandomItem>("EquipRandomItem").equipment = equipment;
		foreach (InvBaseItem.Slot s in new InvBaseItem.Slot[] { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Body, InvBaseItem.Slot.Head })
		{
			UIEquipmentSlot slot = Add<UIEquipmentSlot>(s.ToString());
			slot.equipment = equipment;
			slot.slot = s;
			slot.icon = slot.gameObject.AddComponent<UISprite>();
		}
		UIItemStorage storage = Add<UIItemStorage>("Storage");
		storage.items.AddRange(new InvGameItem[] { new InvGameItem(1, db.items[1]), new InvGameItem(4, db.items[4]), null, null });
		for (int i = 0; i < storage.items.Count; i++)
		{
			UIStorageSlot slot = Add<UIStorageSlot>("storage" + i, storage.gameObject);
			slot.storage = storage;
			slot.slot = i;
			slot.icon = slot.gameObject.AddComponent<UISprite>();
		}
		Add<InvAttachmentPoint>("Hand", equipment.gameObject).slot = InvBaseItem.Slot.Weapon;
		Host.Asset(Make("swordModel"));
		Host.Asset(Make("axeModel"));
	}

	static void Gadget()
	{
		if (adServer == null) adServer = new AdServer();
		GADgetClient.m_base_address = adServer.address;
		GADgetClient c = Add<GADgetClient>("GADgetClient");
		c.m_devKey = "demo-key";
		c.m_app = "blocks";
		c.m_TargetMaterial = new GameObject[] { Add<MeshRenderer>("quad1").gameObject, Add<MeshRenderer>("quad2").gameObject };
	}
}
