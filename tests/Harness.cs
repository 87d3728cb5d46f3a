// Starts the game for a test as host/ starts it, with the server stand-in running in this process on its own folder.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Harness
{
	static Server server;

	/// <summary>This test's folder: the prefs file, the cache and the server's state.</summary>
	public static string Dir { get; private set; }

	public static string ServerDir { get { return Path.Combine(Dir, "server"); } }

	/// <summary>A new folder and a running server stand-in on it.</summary>
	public static void New(bool withServer = true)
	{
		StopServer();
		Dir = Path.Combine(Path.GetTempPath(), "cat-shop-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Dir);
		if (withServer) StartServer();
	}

	public static void StartServer()
	{
		if (server != null) return;
		for (int i = 0; ; i++) {
			// Another run on this machine may hold the port for a moment.
			server = new Server(ServerDir);
			try { server.Start(); break; } catch (System.Net.Sockets.SocketException) { if (i == 50) throw; System.Threading.Thread.Sleep(200); }
		}
	}

	public static void StopServer()
	{
		if (server == null) return;
		server.Stop();
		server = null;
	}

	/// <summary>Starts the game as Game.exe does (fresh: a first play) and returns what it printed.</summary>
	public static string Start(bool fresh)
	{
		return Capture(() => {
			PlayerLoop.Reset();
			Program.Start(Path.Combine(Dir, "play.prefs"), fresh);
		});
	}

	/// <summary>A first play through the agreement and the title into the game scene.</summary>
	public static void FirstPlay()
	{
		New();
		Start(true);
		Run("tap AgreeButton", "wait 3", "tap StartButton", "wait 30");
	}

	/// <summary>Ends the test's game and its server.</summary>
	public static void End()
	{
		PlayerLoop.Reset();
		StopServer();
	}

	/// <summary>Runs typed commands as the host reads them and returns what the game printed.</summary>
	public static string Run(params string[] commands)
	{
		return Capture(() => {
			foreach (string c in commands) Program.Command(c);
		});
	}

	/// <summary>What the game prints while run runs.</summary>
	public static string Capture(Action run)
	{
		TextWriter was = Console.Out;
		StringWriter sw = new StringWriter();
		Console.SetOut(sw);
		try { run(); } finally { Console.SetOut(was); }
		return sw.ToString();
	}
}
