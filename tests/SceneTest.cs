using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts a new launch: no prefs, the scene of the example, its first frame run, and the
// log (SDK calls included) caught in log.
public abstract class SceneTest : IDisposable
{
	protected StringWriter log = new StringWriter ();
	TextWriter console = Console.Out;

	protected SceneTest ()
	{
		Console.SetOut (log);
		PlayerPrefs.DeleteAll ();
		Application.platform = RuntimePlatform.LinuxPlayer;
		Master.gameMode = GameMode.Normal;
		Master.gameState = GameState.Menu;
		ItemDropMgr.InitActivity (0);
		Scene.Build ();
		Engine.Tick (0f);
	}

	public void Dispose ()
	{
		Console.SetOut (console);
	}

	protected static GameObject Find (string name)
	{
		return Scene.Find (name);
	}

	protected static void Send (string name, string method, object value = null)
	{
		Scene.Find (name).SendMessage (method, value);
	}

	protected static void Wait (float seconds)
	{
		Engine.Tick (seconds);
	}

	protected static AldeniaSDK Sdk { get { return PlatformSDKManager.instance.aldeniaSdk; } }

	// The SDK calls logged since the test began.
	protected bool Called (string call)
	{
		return log.ToString ().Contains ("SdkAPI." + call);
	}
}
