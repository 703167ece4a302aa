using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine.Headless;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh launch for each test: the engine reset onto an empty save folder, and the servers stand-in running on loopback.</summary>
public abstract class GameTest : IDisposable
{
	static IDisposable sServer;
	protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		if (sServer == null)
		{
			Host.ServerAddress = "127.0.0.1:" + FreePort();
			sServer = GameServer.Start(Host.ServerAddress);
		}
		Host.Reset(SaveFolder);
	}

	/// <summary>Starts the game as the start does: Scene_Base, then a second of frames.</summary>
	protected static void Boot()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene("Scene_Base", UnityEngine.SceneManagement.LoadSceneMode.Single);
		Host.Run(1f);
	}

	/// <summary>From a clean save to the main menu as a player goes: the permission, the splash and the intro (about 15 s).</summary>
	protected static void ToMainMenu()
	{
		Boot();
		Host.Run(1f);
		Do("Scene_Permission.onClickPermission Btn_Permission");
		Do("Popup_AccountCheck.onClickPermission Btn_Permission");
		Host.Run(14f);
		Assert.Equal("Scene_Main", Scene);
	}

	/// <summary>One line of the player's input, as the start reads it.</summary>
	protected static void Do(string line) { Program.Do(line); }

	protected static string Scene { get { return BCSceneManager.Instance.CurrentSceneName(); } }

	public static int FreePort()
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	public virtual void Dispose()
	{
		Host.Reset();
		try { Directory.Delete(SaveFolder, true); } catch (IOException) { }
	}
}
