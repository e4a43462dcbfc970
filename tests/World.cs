using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh player with example/'s scenes for every test, driven by its typed commands.</summary>
public class World
{
	public World()
	{
		Host.Reset(7);
		Scenes.Register();
		Vars.screenWid = 0;
		Vars.playTime = 0;
		AndroidAdMob.Client = new AndroidAdMob();
		GooglePlayConnection.State = GPConnectionState.STATE_DISCONNECTED;
		UIItemSlot.held = null;
	}

	protected static void Do(params string[] commands)
	{
		foreach (string c in commands) Program.Do(c);
	}

	protected static int Saw(string text) { return Host.output.Count(l => l.Contains(text)); }

	protected static T Get<T>(string name) where T : Component { return Host.Find(name).GetComponent<T>(); }

	protected static float PanelY(string name) { return Host.Find(name).transform.localPosition.y; }
}
