// What the tests share: one game server stand-in, a fresh scene and save file for each test, and
// the lines the game printed (a test whose run printed an engine `Error:` line fails).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GameApi;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play : IDisposable
{
	static readonly GameApiServer server = GameApiServer.Start();
	public readonly Host Host = new Host(server);
	public GameApiServer Server { get { return server; } }
	readonly StringWriter output = new StringWriter();

	public Play(string scene = "game")
	{
		Console.SetOut(output);
		PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "dango-test-" + Guid.NewGuid() + ".json");
		Host.Load(scene);
	}

	public void Dispose()
	{
		File.Delete(PlayerPrefs.FilePath);
		Assert.DoesNotMatch("(?m)^Error:", output.ToString());
	}

	public void Do(params string[] commands) { foreach (var c in commands) Host.Run(c); }

	public void StartRound() { Do("click UI Root (2D) Portrait/Menu/Button Start", "wait 4"); }

	public GameObject Find(string path) { return GameObject.Find(path); }
	public T Get<T>(string path) { return Find(path).GetComponent<T>(); }
	public bool Printed(string text) { return Engine.Log.Any(line => line.Contains(text)); }

	/// <summary>A private field of a component, as the engine's inspector shows it.</summary>
	public static object Field(object target, string name)
	{
		return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
	}

	/// <summary>A spit from the round's prefab, with dango of these kinds stuck through its tip.</summary>
	public static Spit Spit(int required, params Dango.Kind[] kinds)
	{
		var spit = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Spit"))).GetComponent<Spit>();
		spit.SetRequiredCount(required);
		spit.SetStickable(true);
		foreach (var kind in kinds) {
			var dango = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Dango"))).GetComponent<Dango>();
			dango.Initialize(kind);
			spit.GetComponentInChildren<Tip>().SendMessage("OnTriggerExit", dango.collider);
		}
		return spit;
	}
}
