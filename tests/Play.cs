// What the tests share: one game server stand-in, a fresh scene and save file for each test, and
// the lines the game printed.
using System;
using System.IO;
using System.Linq;
using GameApi;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play : IDisposable
{
	static readonly GameApiServer server = GameApiServer.Start();
	public readonly Host Host = new Host(server);
	public GameApiServer Server { get { return server; } }

	public Play(string scene = "game")
	{
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "dango-test-" + Guid.NewGuid() + ".json");
		Host.Load(scene);
	}

	public void Dispose() { File.Delete(PlayerPrefs.FilePath); }

	public void Do(params string[] commands) { foreach (var c in commands) Host.Run(c); }

	public GameObject Find(string path) { return GameObject.Find(path); }
	public T Get<T>(string path) { return Find(path).GetComponent<T>(); }
	public bool Printed(string text) { return Engine.Log.Any(line => line.Contains(text)); }
}
