// The start: reads the player's commands, one a line, and drives the engine stand-in's frames.
using System;
using System.Globalization;
using System.Linq;
using GameApi;
using UnityEngine;

public class Host
{
	readonly GameApiServer server;
	Vector3 touch;

	public Host(GameApiServer server)
	{
		this.server = server;
		Property.ApiUrl = server.Url;
	}

	public static void Main()
	{
		var server = GameApiServer.Start();
		var host = new Host(server);
		host.Load("game");
		string line;
		while ((line = Console.ReadLine()) != null) {
			try {
				if (!host.Run(line)) break;
			}
			catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is InvalidOperationException) {
				Console.WriteLine(e.Message);
			}
		}
		Engine.Broadcast("OnApplicationQuit");
		server.Stop();
	}

	/// <summary>Builds a scene anew and runs its first frame.</summary>
	public void Load(string scene)
	{
		Engine.Reset();
		Native.network = true;
		Native.installedPackages.Clear();
		Native.market = (int)GameControllerBase.MARKET.GOOGLE_PLAY;
		Native.signInSucceeds = false;
		Native.signedInGooglePlus = false;
		Native.signInAnswerTo = "UI Root (2D) Portrait/SNS";
		UnityEngine.Random.seed = 1;
		if (scene == "simulator") Scenes.Simulator();
		else if (scene == "inventory") Scenes.Inventory();
		else Scenes.Game(server.Url);
		Engine.Step();
	}

	/// <summary>Runs one command; false on quit.</summary>
	public bool Run(string line)
	{
		var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		string rest = string.Join(" ", words.Skip(1));
		switch (words[0]) {
		case "quit": return false;
		case "wait": Engine.Run(Number(words[1])); return true;
		case "show": Show(words.Length > 1 ? rest : null); return true;
		case "scene": Load(words[1]); return true;
		case "gizmos": Engine.Broadcast("OnDrawGizmos"); return true;
		case "device": Device(words[1], words.Length > 2 ? words[2] : ""); return true;
		case "click": Find(rest).SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver); break;
		case "type": Type(words); break;
		case "press": case "drag": Input.Touch(touch = new Vector3(Number(words[1]), Number(words[2])), true); break;
		case "lift": Input.Touch(touch, false); break;
		case "hit": Hit(int.Parse(words[1])); break;
		case "enter": Enter(); break;
		case "fall": Fall(); break;
		case "set": Set(words); break;
		default: Console.WriteLine("Unknown command: " + words[0]); return true;
		}
		Engine.Step();
		return true;
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static GameObject Find(string path)
	{
		var go = GameObject.Find(path);
		if (go == null) throw new ArgumentException("No active object " + path);
		return go;
	}

	/// <summary>type PATH TEXT: the path is the longest prefix that names an active input; the text may be empty.</summary>
	static void Type(string[] words)
	{
		for (int n = words.Length; n >= 2; n--) {
			var go = GameObject.Find(string.Join(" ", words.Skip(1).Take(n - 1)));
			if (go != null && go.GetComponent<UIInput>() != null) {
				go.GetComponent<UIInput>().label.text = string.Join(" ", words.Skip(n));
				return;
			}
		}
		throw new ArgumentException("No active input in " + string.Join(" ", words.Skip(1)));
	}

	/// <summary>set PATH COMPONENT FIELD VALUE: the path may have spaces; the last three words are the rest.</summary>
	static void Set(string[] words)
	{
		var go = Find(string.Join(" ", words.Skip(1).Take(words.Length - 4)));
		var component = go.GetComponents<Component>().First(c => c.GetType().Name == words[words.Length - 3]);
		Inspector.Set(component, words[words.Length - 2], words[words.Length - 1]);
	}

	static void Device(string key, string value)
	{
		if (key == "network") Native.network = value != "off";
		else if (key == "install") Native.installedPackages.Add(value);
		else if (key == "market") Native.market = (int)Enum.Parse(typeof(GameControllerBase.MARKET), value, true);
		else if (key == "signin") Native.signInSucceeds = value == "ok";
	}

	/// <summary>The spit that was shot and has not reached the throw zone.</summary>
	static Spit FlyingSpit()
	{
		return UnityEngine.Object.FindSceneObjectsOfType(typeof(Spit)).Cast<Spit>()
			.LastOrDefault(s => !s.ToMoon && s.GetComponentInChildren<Tip>().Active);
	}

	/// <summary>Dango thrown and not stuck on a spit.</summary>
	static Dango[] DangoInTheAir()
	{
		return UnityEngine.Object.FindSceneObjectsOfType(typeof(Dango)).Cast<Dango>().Where(d => d.rigidbody != null).ToArray();
	}

	static void Hit(int count)
	{
		var spit = FlyingSpit();
		if (spit == null) { Console.WriteLine("No spit in the air"); return; }
		var tip = spit.GetComponentInChildren<Tip>();
		foreach (var dango in DangoInTheAir().Reverse().Take(count))
			tip.SendMessage("OnTriggerExit", dango.collider);
	}

	static void Enter()
	{
		var spit = FlyingSpit();
		if (spit == null) { Console.WriteLine("No spit in the air"); return; }
		Find("Game/ThrowZone").SendMessage("OnTriggerEnter", spit.collider);
	}

	static void Fall()
	{
		foreach (var dango in DangoInTheAir())
			Find("Game/TrashEater").SendMessage("OnTriggerEnter", dango.collider);
	}

	/// <summary>Active objects with their labels, texts and whether their sprite or particles show.</summary>
	static void Show(string path)
	{
		var roots = path == null ? Engine.SceneObjects().Where(go => go.transform.parent == null) : new[] { Find(path) };
		foreach (var root in roots) Show(root, path == null ? "" : path.Substring(0, path.Length - root.name.Length));
	}

	static void Show(GameObject go, string prefix)
	{
		if (!go.activeInHierarchy) return;
		string path = prefix + go.name;
		string line = path;
		var label = go.GetComponent<UILabel>();
		if (label != null) line += " \"" + label.text + "\"";
		var text = go.GetComponent<TextMesh>();
		if (text != null) line += " \"" + text.text + "\"";
		var sprite = go.GetComponent<exSprite>();
		if (sprite != null && !sprite.enabled) line += " (hidden)";
		var particles = go.GetComponent<ParticleSystem>();
		if (particles != null && particles.isPlaying) line += " (playing)";
		Console.WriteLine(line);
		for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, path + "/");
	}
}
