// The host builds in code the scenes and prefabs that stand for the engine's scene and prefab files
// (which are not written): the game with its title, round and result; the throw simulator; the
// inventory example. The tests build the same scenes through this code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Scenes
{
	readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

	/// <summary>The object at the path, made with its parents where they are missing.</summary>
	GameObject Obj(string path, float x = 0, float y = 0, bool active = true)
	{
		if (objects.TryGetValue(path, out var found)) return found;
		int slash = path.LastIndexOf('/');
		var go = new GameObject(path.Substring(slash + 1));
		if (slash > 0) go.transform.parent = Obj(path.Substring(0, slash)).transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		go.SetActive(active);
		objects[path] = go;
		return go;
	}

	T Add<T>(string path, float x = 0, float y = 0) where T : Component { return Obj(path, x, y).AddComponent<T>(); }

	/// <summary>A screen: closed until it is opened.</summary>
	T Screen<T>(string path) where T : Component { return Obj(path, 0, 0, false).AddComponent<T>(); }

	/// <summary>A prefab: an object kept out of the scene, known to the builder by its path.</summary>
	GameObject Prefab(string path)
	{
		var go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
		go.MakePrefab();
		return objects[path] = go;
	}

	void Button(string path, GameObject target, string function)
	{
		Inspector.Set(Add<UIButtonMessage>(path), "target", target, "functionName", function);
	}

	static AnimationClip Clip(string name, float length)
	{
		return new AnimationClip { name = name, length = length };
	}

	//-----------------------//

	public static void Game(string apiUrl)
	{
		Engine.BeginLoad();
		new Scenes().BuildGame(apiUrl);
		Engine.EndLoad();
	}

	void BuildGame(string apiUrl)
	{
		Add<Camera>("Main Camera").transform.localPosition = new Vector3(0, 0, -10);

		// Common: the application, sound and ranking.
		Add<ApplicationManager>("Common");
		Add<SoundManager>("Common/SoundManager");
		Add<RankingController>("Common/RankingController");

		// The round.
		var prefabs = BuildRoundPrefabs();
		var controller = Add<GameController>("Game/GameController");
		var sounds = Add<SoundList>("Game/GameController");
		Inspector.Set(sounds, "m_Clips", new[] { "start", "countdown", "shoot", "stick_dango", "stick_dango_02", "stick_dango_03",
			"stick_dango_04", "stick_dango_05", "stick_dango_06" }.Select(n => new AudioClip { name = n }).ToArray());
		var manager = Add<GameManager>("Game/GameManager");
		var score = Add<ScoreController>("Game/Score");
		Inspector.Set(controller, "manager", manager, "scoreController", score.gameObject, "m_SoundList", sounds,
			"m_RankingMode", new GameControllerBase.RankingModeInfo(), "m_RecommendApplication_URL", apiUrl + "recommend",
			"m_FacebookInfo", new GameControllerBase.FacebookInfo { PictureURL = apiUrl + "icons/facebook.png" });

		var flash = Add<FlashController>("Game/Flash");
		Inspector.Set(flash, "sparkle", Add<ParticleSystem>("Game/Flash/Sparkle"), "parfectSparkle", Add<ParticleSystem>("Game/Flash/Perfect Sparkle"),
			"flash", Add<exSprite>("Game/Flash/Screen"));

		var timer = Add<StopWatch>("Game/HUD/Timer", 3.5f, 7.2f);
		Inspector.Set(timer, "label", Add<UILabel>("Game/HUD/Timer/Label"));
		Button("Game/HUD/Button Pause", manager.gameObject, "Pause");
		Inspector.Set(Add<FPSCounter>("Game/HUD/FPS"), "label", Add<UILabel>("Game/HUD/FPS"));

		var timeBalloon = Add<TimeBalloon>("Game/TimeBalloon");
		Inspector.Set(timeBalloon, "ToPos", timer.transform, "label", Add<UILabel>("Game/TimeBalloon/Label"),
			"particle", Add<ParticleSystem>("Game/TimeBalloon/Particle"));

		var bow = Add<SpitGun>("Game/Bow", 0, -5);
		bow.transform.localScale = Vector3.one * Constants.scale;
		Inspector.Set(Add<BowController>("Game/Bow/String"), "stringPoint", Obj("Game/Bow/String/Center").transform);
		Inspector.Set(bow, "spitGunParam", new GunParam(Vector3.zero, 1f, 0f), "spot", Obj("Game/Bow/Spot", 0, 1).transform,
			"posProvider", Add<PositionProvider>("Game/Bow/PositionProvider"), "flashContrller", flash, "addTimeBalloon", timeBalloon,
			"arrowTail", Obj("Game/Bow/ArrowTail").transform, "bowController", Obj("Game/Bow/String").GetComponent<BowController>());

		var rabbits = Rabbits("Game/Rabbits");
		var kindBuffer = Add<DangoGunKindBuffer>("Game/GunController");
		var gunController = Guns("Game/GunController", rabbits);

		var atlas = Add<UIAtlas>("Game/Numbers");
		atlas.spriteList = Enumerable.Range(0, 10).Select(i => new UIAtlas.Sprite { name = i.ToString(), inner = new Rect(0, 0, 24, 32) }).ToList();
		var numbers = Add<TextureNumController>("Game/ScoreDisplay", 0, 7);
		Inspector.Set(numbers, "atlas", atlas);
		var scoreEffect = Add<ScoreEffectController>("Game/ScoreDisplay");
		Inspector.Set(scoreEffect, "numController", numbers);

		var balloons = Add<BalloonController>("Game/Balloons");
		Inspector.Set(balloons, "balloon", Obj("Game/Balloons/Balloon", 0, 0, false), "perfectBalloon", Obj("Game/Balloons/Perfect Balloon", 0, 0, false));

		var moon = Add<MoonZone>("Game/Moon", 0, 6);
		var throwZone = Add<ThrowToMoonZone>("Game/ThrowZone", 0, 4);
		Inspector.Set(Obj("Game/ThrowZone").GetComponent<BoxCollider>(), "size", new Vector3(9.6f, 4f, 2f));
		Inspector.Set(throwZone, "moon", moon.gameObject);
		Inspector.Set(moon, "scoreController", score, "throwers", new List<ThrowToMoonZone> { throwZone }, "scoreEffectController", scoreEffect,
			"flashController", flash, "balloonController", balloons);
		Add<TrashEater>("Game/TrashEater", 0, -9);
		Add<BoxCollider>("Game/TrashEater");

		var labels = Add<StateLabelController>("Game/Labels");
		foreach (var name in new[] { "Ready", "Start", "Last", "Finish" }) {
			string path = "Game/Labels/" + name;
			Add<exSprite>(path);
			Add<Animation>(path).AddClip(Clip(name.ToLower(), 0.5f), name.ToLower());
			Inspector.Set(labels, name.ToLower() + "Wrapper", Add<AnimationWrapper>(path));
		}

		var anchors = Add<ScreenAnchorManager>("Game/Anchors");
		var topLeft = Inspector.Set(Add<ScreenAnchor>("Game/Anchors/TopLeft"), "side", ScreenAnchor.Side.TopLeft, "mergeXRate", 0.1f, "mergeYRate", -0.05f);
		Inspector.Set(Add<ScreenAnchor>("Game/Anchors/TopLeft/Right"), "side", ScreenAnchor.Side.Right, "mergeXRate", -0.1f);
		var bottom = Inspector.Set(Add<ScreenAnchor>("Game/Anchors/Bottom"), "side", ScreenAnchor.Side.Bottom);
		Inspector.Set(anchors, "roots", new[] { topLeft, bottom });

		Inspector.Set(manager, "spitGun", bow, "gunController", gunController, "kindBuffer", kindBuffer, "moonZone", moon,
			"stateLabel", labels, "stopWatch", timer, "resultPrefab", prefabs);

		BuildUI(apiUrl);
	}

	/// <summary>The Spit and Dango prefabs (registered as resources) and the result screen prefab.</summary>
	GameObject BuildRoundPrefabs()
	{
		var spit = Prefab("Prefabs/Spit").AddComponent<Spit>();
		Add<Rigidbody>("Prefabs/Spit");
		Inspector.Set(spit, "tip", Add<Tip>("Prefabs/Spit/Tip", 0, 1.25f), "footPrintSystem", Add<ParticleSystem>("Prefabs/Spit/FootPrint", 0, -1.25f));
		Add<SphereCollider>("Prefabs/Spit/Tip");
		Resources.Register("Prefabs/Spit", spit.gameObject);

		DangoPrefab();

		var link = Prefab("Prefabs/Link Button");
		Add<UITexture>("Prefabs/Link Button");
		Inspector.Set(Add<TweenScale>("Prefabs/Link Button"), "style", TweenScale.Style.PingPong);
		Inspector.Set(Add<UIButtonMessage>("Prefabs/Link Button"), "functionName", "OnButtonPressed");
		Add<TextMesh>("Prefabs/Link Button/Title");

		var result = Prefab("Prefabs/Result");
		var clear = Add<UIResultClear>("Prefabs/Result");
		foreach (var button in new[] { "Panel Background/Button SNS", "Panel Star/Button StageSelect Icon", "Panel Star/Button Retry Icon",
			"Panel Star/Button Next Icon", "Panel Rank/Button Title", "Panel Rank/Button Retry" })
			Add<UIButtonMessage>("Prefabs/Result/" + button);
		Obj("Prefabs/Result/Panel Rank/Button Line");
		Add<UILabel>("Prefabs/Result/Panel Rank/Label Rank");
		Add<UILabel>("Prefabs/Result/Panel Middle/Label Score");
		foreach (var star in new[] { "Left", "Center", "Right" })
			Add<UISprite>("Prefabs/Result/Panel Star/" + star + " Sprite (icon_nostar)");
		Inspector.Set(clear, "m_HighScoreSprite", Add<UISprite>("Prefabs/Result/High Score"));
		Inspector.Set(Add<UIResultAds>("Prefabs/Result/Ads", 0, -3), "m_LinkButtonPrefab", link, "m_IconSize", new Vector2(1, 1));
		Obj("Prefabs/Result/Ads/Sprite (BackGround)").transform.localScale = new Vector3(8, 2, 1);
		return result;
	}

	void BuildUI(string apiUrl)
	{
		const string root = "UI Root (2D) Portrait";
		var ui = Add<UIManager>(root);

		var menu = Screen<UIMenu>(root + "/Menu");
		Button(root + "/Menu/Button Start", menu.gameObject, "OnPushStart");
		Button(root + "/Menu/Button SNS", menu.gameObject, "OnPushSNS");

		var sns = Screen<UISNS>(root + "/SNS");
		Inspector.Set(sns, "m_ScaleObject", Obj(root + "/SNS/Panel"));
		foreach (var name in new[] { "Twitter", "Line", "Facebook", "GooglePlus" }) {
			Button(root + "/SNS/Panel/Button " + name, sns.gameObject, "OnPush" + name);
			Inspector.Set(sns, "m_" + name + "Button", Obj(root + "/SNS/Panel/Button " + name));
		}
		Button(root + "/SNS/Panel/Button Close", sns.gameObject, "OnPushClose");

		var register = Screen<UIRegisterRanking>(root + "/Register Ranking");
		Inspector.Set(Add<UIInput>(root + "/Register Ranking/Input"), "label", Add<UILabel>(root + "/Register Ranking/Input/Label"));
		Inspector.Set(register, "m_UIInput", Obj(root + "/Register Ranking/Input").GetComponent<UIInput>(),
			"m_NameAlert", Obj(root + "/Register Ranking/Name Alert", 0, 0, false));
		Button(root + "/Register Ranking/Button OK", register.gameObject, "OnPushOKButton");
		Button(root + "/Register Ranking/Button Cancel", register.gameObject, "OnPushCancelButton");
		Button(root + "/Register Ranking/Button Privacy Policy", register.gameObject, "OnPushPrivacyPlicy");
		Button(root + "/Register Ranking/Name Alert/Button OK", register.gameObject, "OnPushNameAlertOKButton");

		var privacy = Screen<UIPrivacyPolicy>(root + "/Privacy Policy");
		Inspector.Set(privacy, "m_URL", apiUrl + "privacy_policy", "m_CloseButton", Add<UIButtonMessage>(root + "/Privacy Policy/Button Close"));

		var googlePlus = Screen<UIGooglePlus>(root + "/Google Plus");
		Button(root + "/Google Plus/Button Share", googlePlus.gameObject, "OnPushShare");
		Button(root + "/Google Plus/Button Close", googlePlus.gameObject, "OnPushClose");

		var pause = Screen<UIPauseMenu>(root + "/Pause Menu");
		foreach (var name in new[] { "Resume", "Retry", "Title" }) Add<UIButtonMessage>(root + "/Pause Menu/Button " + name);

		Inspector.Set(ui, "m_Menu", menu, "m_SNSMenu", sns, "m_RegisterRanking", register, "m_PrivacyPolicy", privacy,
			"m_GooglePlus", googlePlus, "m_PauseMenu", pause, "m_Fade", Obj(root + "/Fade", 0, 0, false));
	}


	/// <summary>The two rabbits with the dango guns in their hands.</summary>
	RabbitController Rabbits(string root)
	{
		var rabbits = Add<RabbitController>(root);
		foreach (var spot in new[] { Rabbit.Spot.left, Rabbit.Spot.right }) {
			string path = root + "/" + spot;
			var rabbit = Add<Rabbit>(path, spot == Rabbit.Spot.left ? -3f : 3f, -6f);
			var animation = Add<Animation>(path);
			animation.AddClip(Clip("toss_normal", 0.5f), "toss_normal");
			animation.AddClip(Clip("toss_special", 0.6f), "toss_special");
			Inspector.Set(rabbit, "spot", spot, "throwOrigin", Add<DangoGun>(path + "/Hand", 0, 1).transform);
		}
		return Inspector.Set(rabbits, "rabbits", rabbits.GetComponentsInChildren<Rabbit>());
	}

	GunController Guns(string path, RabbitController rabbits)
	{
		return Inspector.Set(Add<GunController>(path), "guns", rabbits.GetComponentsInChildren<DangoGun>(), "rabbitController", rabbits);
	}

	void DangoPrefab()
	{
		var dango = Prefab("Prefabs/Dango").AddComponent<Dango>();
		Add<SphereCollider>("Prefabs/Dango");
		Add<Rigidbody>("Prefabs/Dango");
		Inspector.Set(dango, "spriteNormal", Add<exSprite>("Prefabs/Dango/Normal"), "spriteSpecial", Add<exSprite>("Prefabs/Dango/Special"),
			"transformDouble", Obj("Prefabs/Dango/Double").transform);
		Obj("Prefabs/Dango/Normal").GetComponent<exSprite>().enabled = false;
		Obj("Prefabs/Dango/Special").GetComponent<exSprite>().enabled = false;
		Resources.Register("Prefabs/Dango", dango.gameObject);
	}

	//-----------------------//

	public static void Simulator()
	{
		Engine.BeginLoad();
		new Scenes().BuildSimulator();
		Engine.EndLoad();
	}

	void BuildSimulator()
	{
		Add<Camera>("Main Camera").transform.localPosition = new Vector3(0, 0, -10);
		DangoPrefab();

		var pointer = Prefab("Prefabs/Pointer");
		Add<SphereCollider>("Prefabs/Pointer");
		Add<Renderer>("Prefabs/Pointer").sharedMaterial = new Material(Shader.Find("Diffuse"));

		var rabbits = Rabbits("Simulator/Rabbits");
		var gunController = Guns("Simulator/GunController", rabbits);

		Inspector.Set(Add<ThrowSimulator>("Simulator"), "toColors", new[] { new Color(1, 0, 0, 1) }, "gunController", gunController,
			"rabbitController", rabbits, "stage", StageParamManager.Stage.Normal, "pointerOrigin", pointer);
	}

	//-----------------------//

	public static void Inventory()
	{
		Engine.BeginLoad();
		new Scenes().BuildInventory();
		Engine.EndLoad();
	}

	void BuildInventory()
	{
		var sword = Prefab("Prefabs/Sword");
		var shield = Prefab("Prefabs/Shield");
		var database = Add<InvDatabase>("Database");
		database.items = new List<InvBaseItem> {
			new InvBaseItem { id = 1, name = "Sword", slot = InvBaseItem.Slot.Weapon, minItemLevel = 1, maxItemLevel = 10, attachment = sword },
			new InvBaseItem { id = 2, name = "Shield", slot = InvBaseItem.Slot.Shield, minItemLevel = 5, maxItemLevel = 15, attachment = shield },
		};

		var equipment = Add<InvEquipment>("Character");
		Inspector.Set(Add<InvAttachmentPoint>("Character/Right Hand", 1, 0), "slot", InvBaseItem.Slot.Weapon);
		Inspector.Set(Add<InvAttachmentPoint>("Character/Left Hand", -1, 0), "slot", InvBaseItem.Slot.Shield);
		Add<EquipItems>("Character").itemIDs = new[] { 1, 99, 2 };

		Add<EquipRandomItem>("UI/Button Random").equipment = equipment;
		Inspector.Set(Add<UIEquipmentSlot>("UI/Weapon Slot"), "equipment", equipment, "slot", InvBaseItem.Slot.Weapon);
		var storage = Add<UIItemStorage>("UI/Bag");
		Inspector.Set(Add<UIStorageSlot>("UI/Bag/Slot 0"), "storage", storage, "slot", 0);
		Inspector.Set(Add<UIStorageSlot>("UI/Bag/Slot 1"), "storage", storage, "slot", 1);
	}
}
