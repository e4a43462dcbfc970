// The Unity player's part: loads the scenes, turns typed commands into input, runs the frames, and
// prints what a player would see and hear.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Host.Reset(Environment.TickCount);
		Scenes.Register();
		Do("load " + (args.Length > 0 ? args[0] : "more"));
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			if (Console.IsInputRedirected) Console.WriteLine("> " + line);
			try
			{
				Do(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
			}
		}
	}

	/// <summary>One typed command; all but wait, platform and show are followed by half a second of frames.</summary>
	public static void Do(string line)
	{
		string[] w = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (w.Length == 0 ? "" : w[0])
		{
			case "load": Host.Load(w[1]); break;
			case "click": Named(w[1]).SendMessage("OnClick"); break;
			case "drop": Named(w[1]).SendMessage("OnDrop", null); break;
			case "send": Named(w[1]).SendMessage(w[2], w.Length > 3 ? Argument(w[3]) : null); break;
			case "drag": Drag(int.Parse(w[1]), int.Parse(w[2]), int.Parse(w[3])); break;
			case "key": Host.Key(Enum.Parse<KeyCode>(w[1], true)); break;
			case "pause": Host.Pause(true); break;
			case "resume": Host.Pause(false); break;
			case "wait": Host.Run(float.Parse(w[1], CultureInfo.InvariantCulture)); return;
			case "platform": Host.SetPlatform(Enum.Parse<RuntimePlatform>(w[1], true)); return;
			case "show": Show(); return;
			default: Host.Print("commands: load, click, drop, send, drag, key escape, pause, resume, wait, platform android, show"); return;
		}
		Host.Run(0.5f);
	}

	/// <summary>A number, or an object by name.</summary>
	static object Argument(string word)
	{
		int n;
		return int.TryParse(word, out n) ? (object)n : Named(word);
	}

	static GameObject Named(string name)
	{
		GameObject go = GameObject.Find(name) ?? Resources.Load(name, typeof(GameObject)) as GameObject;
		if (go == null) throw new ArgumentException("no object " + name);
		return go;
	}

	/// <summary>
	/// Presses tray piece n, moves the pointer so that its anchor cell lies over board cell (x, y),
	/// does physics' part, releases, and runs the frames of the clear.
	/// </summary>
	static void Drag(int n, int x, int y)
	{
		GameObject block = Named("block_" + n);
		BLOCK b = block.GetComponent<BLOCK>();
		GameObject.Find("GameManager").SendMessage("selectBlock", block);
		Vector3 point = b.point.transform.localPosition, cell = GameObject.Find("block00").transform.localPosition;
		cell.x += x * GameConstants.CellSize;
		cell.y += y * GameConstants.CellSize;
		// The inverse of GameManager.HandleTouchMoved.
		Vector3 pointer = new Vector3((cell.x - point.x) / (768 * Vars.screenWid / Screen.width) + Screen.width / 2,
			(cell.y - point.y - b.addY) / (1280f / Screen.height) + Screen.height / 2, 0);
		Host.Mouse(pointer, true, false);
		Host.Step(Host.frame);
		Vector3 anchor = block.transform.localPosition + point;
		foreach (CUBE c in UnityEngine.Object.FindObjectsOfType(typeof(CUBE)))
			if (Math.Abs(c.transform.localPosition.x - anchor.x) < GameConstants.CellSize / 2 && Math.Abs(c.transform.localPosition.y - anchor.y) < GameConstants.CellSize / 2)
			{
				c.gameObject.SendMessage("OnTriggerEnter", b.point.GetComponent<Collider>());
				break;
			}
		foreach (Transform t in block.transform)
			if (t.name.StartsWith("grid"))
			{
				Host.Print(block.name + " held over (" + x + ", " + y + "): alpha " + t.GetComponent<UISprite>().alpha);
				break;
			}
		Host.Mouse(pointer, false, true);
		Host.Step(Host.frame);
		Host.Mouse(pointer, false, false);
		// Longer than the longest clear.
		Host.Run(1.5f);
		Host.Print("score " + Text("score"));
	}

	static string Text(string label) { return Host.Find(label).GetComponent<UILabel>().text; }

	static bool Shown(string panel)
	{
		Vector3 p = Host.Find(panel).transform.localPosition;
		return p.x == 0 && p.y == 0;
	}

	static void Show()
	{
		switch (Host.scene)
		{
			case "Main":
				Grid grid = Host.Find("GameManager").GetComponent<Grid>();
				Host.Print("score " + Text("score") + ", best " + Text("best"));
				for (int y = GameConstants.cols - 1; y >= 0; y--)
					Host.Print(y + " " + string.Concat(Enumerable.Range(0, GameConstants.rows).Select(x => grid.nums[x, y] == 0 ? "." : grid.nums[x, y].ToString())));
				Host.Print("  0123456789");
				for (int n = 1; n <= 3; n++)
				{
					BLOCK b = Host.Find("block_" + n).GetComponent<BLOCK>();
					Host.Print("block_" + n + (b.used ? " (placed)" : ""));
					for (int y = b.num[0].Length - 1; y >= 0; y--) Host.Print("  " + string.Concat(b.num.Select(column => column[y] == 0 ? "." : column[y] == 1 ? "#" : "2")));
				}
				if (Shown("panel_exit"))
					Host.Print("panel " + Text("pauseTxt").Replace('\n', ' ') + ": " + string.Join(" ", new string[] { "resumeClick", "replayClick", "exitClick" }.Where(n => GameObject.Find(n) != null)));
				break;
			case "menu":
				Host.Print("sound icon " + Host.Find("sndClick").GetComponent<UISprite>().spriteName + ", promo " + Host.Find("adClick").GetComponent<UITexture>().mainTexture.name
					+ (Shown("exitPanel") ? ", exit panel open" : ""));
				break;
			case "more":
				for (int i = 1; i <= 9; i++)
				{
					GameObject slot = Host.Find("slot" + i), got = Host.Find("got" + i);
					Host.Print(slot.name + " " + slot.GetComponent<UISprite>().spriteName + ", alpha " + slot.GetComponent<UISprite>().alpha + ", button " + (slot.GetComponent<UIButtonMessage>().enabled ? "on" : "off")
						+ ", got " + (got.GetComponent<UISprite>().enabled ? "on" : "off") + ", hot " + (got.transform.Find("hot").gameObject.activeSelf ? "on" : "off"));
				}
				break;
			case "fullAd":
				for (int i = 1; i <= 3; i++) Host.Print("adClick_" + i + " " + Host.Find("adClick_" + i).GetComponent<UITexture>().mainTexture.name);
				break;
			case "inventory":
				foreach (UIItemSlot slot in UnityEngine.Object.FindObjectsOfType(typeof(UIItemSlot)))
					Host.Print(slot.name + ": " + (slot.icon.enabled ? slot.icon.spriteName : "empty"));
				Host.Print("held: " + (UIItemSlot.held == null ? "nothing" : UIItemSlot.held.ToString()));
				foreach (Transform t in Host.Find("Hand").transform) Host.Print("Hand holds " + t.name);
				break;
			case "gadget":
				foreach (string quad in new string[] { "quad1", "quad2" })
				{
					Texture tex = Host.Find(quad).GetComponent<MeshRenderer>().material.mainTexture;
					Host.Print(quad + " texture " + (tex == null ? "none" : tex.name));
				}
				lock (Scenes.adServer.impressions)
					foreach (var count in Scenes.adServer.impressions) Host.Print("ad server " + count.Key + ": " + count.Value);
				break;
		}
	}
}
