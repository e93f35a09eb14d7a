// The four scenes of the game, built in code as the editor would have saved them: each object that a
// script looks up by tag or name, each prefab that a script instantiates, the inspector values and the
// buttons wired to their handlers. No art: a Renderer with a size stands for a mesh.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Traffic cars go on this layer; the rocket's mask 1 &lt;&lt; 8 = 256 selects this layer
	/// alone.
	/// </summary>
	const int TrafficLayer = 8;
	static bool registered;

	/// <summary>Registers MainMenu, Story, CarSelection and Level in build order.</summary>
	public static void Register()
	{
		// Runs once, so repeated starts do not register the scenes twice.
		if (registered) return;
		registered = true;
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("Story", Story);
		Engine.AddScene("CarSelection", CarSelection);
		Engine.AddScene("Level", Level);
	}

	static GameObject Obj(string name, GameObject parent = null, string tag = null, Vector3 position = default)
	{
		var go = new GameObject(name);
		if (tag != null) go.tag = tag;
		// The parent goes first: its setter keeps the world position, so the localPosition set
		// next is taken relative to the parent.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = position;
		return go;
	}

	static T Add<T>(GameObject go, Action<T> init = null) where T : Component, new()
	{
		var c = go.AddComponent<T>();
		init?.Invoke(c);
		return c;
	}

	static GameObject Button(string name, GameObject parent, Action onClick)
	{
		var go = Obj(name, parent);
		Add<Button>(go).onClick.AddListener(onClick);
		return go;
	}

	static Text Text(string name, GameObject parent, string text = "") => Add<Text>(Obj(name, parent), t => t.text = text);

	static GameObject Hidden(GameObject go) { go.SetActive(false); return go; }

	static BoxCollider Box(GameObject go, float x, float y, float z, bool trigger = false) =>
		Add<BoxCollider>(go, b => { b.size = new Vector3(x, y, z); b.isTrigger = trigger; });

	static void Camera(Action<GameObject> follow)
	{
		var cam = Obj("Main Camera", null, "MainCamera", new Vector3(0, 5, -10));
		Add<Camera>(cam);
		follow(cam);
	}

	/// <summary>A car body with four wheel colliders (FL, FR, RL, RR) and wheel meshes under "Wheel Transforms".</summary>
	static WheelCollider[] Wheels(GameObject car, bool tagged)
	{
		string[] names = { "FrontLeft", "FrontRight", "RearLeft", "RearRight" };
		var meshes = Obj("Wheel Transforms", car);
		var wheels = new WheelCollider[4];
		for (int i = 0; i < 4; i++)
		{
			// Even indices are left (x = -1) and the first two are front (z = 1.5): index 2,
			// RearLeft, sits at (-1, 0, -1.5). This order must match names.
			var at = new Vector3(i % 2 == 0 ? -1 : 1, 0, i < 2 ? 1.5f : -1.5f);
			// Only player cars tag their wheel colliders with the wheel names.
			wheels[i] = Add<WheelCollider>(Obj("Wheel" + names[i], car, tagged ? names[i] : null, at));
			var wheel = wheels[i];
			Add<DemoWheelRotation>(Obj("Mesh" + names[i], meshes, null, at), w => w.Wheel = wheel);
		}
		return wheels;
	}

	static void Analytics() => Add<GoogleAnalytics>(Obj("GoogleAnalytics"));

	static void MainMenu()
	{
		var handler = Add<MainMenuClicksHandler>(Obj("MainMenuClicksHandler"), h =>
		{
			h.RateUsLink = "https://example.com/rate-us";
			h.MoreGamesLink = "https://example.com/more-games";
		});
		handler.MainMenuScreen = Obj("MainMenuScreen");
		Button("Play", handler.MainMenuScreen, handler.Play);
		Button("RateUs", handler.MainMenuScreen, handler.RateUs);
		Button("MoreGames", handler.MainMenuScreen, handler.MoreGames);
		handler.QuitWindowScreen = Obj("QuitWindow");
		Button("Yes", handler.QuitWindowScreen, handler.QuitYes);
		Button("No", handler.QuitWindowScreen, handler.QuitNo);
		// Hidden after its buttons are built: Find skips inactive objects, so Yes and No cannot be
		// clicked until the window is shown.
		Hidden(handler.QuitWindowScreen);

		var car = Obj("DisplayCar", null, null, new Vector3(0, 1, 0));
		Add<Rigidbody>(car, r => r.mass = 1500);
		Box(car, 2, 1.5f, 4);
		var w = Wheels(car, false);
		Add<MainMenuCarMovement>(car, m =>
		{
			m.WheelFL = w[0]; m.WheelFR = w[1]; m.WheelRL = w[2]; m.WheelRR = w[3];
			m.MaxTorque = 5000; m.MaxSpeed = 60; m.DecelerationSpeed = 3000;
		});
		Camera(cam => Add<SmoothFollowCSharpMainMenu>(cam, f => { f.target = car.transform; f.height = 3; }));
		Analytics();
	}

	static void Story()
	{
		var typing = Obj("Typing");
		Add<Text>(typing, t => t.text = "Once upon a road...");
		var handler = Add<StoryClicksHandler>(typing);
		// The event at 3 s names EnableOkButton; until then Ok stays hidden, while Skip can be
		// clicked at once.
		Add<Animation>(typing, a => a.events.Add((3f, "EnableOkButton")));
		handler.TypingGameObject = typing;
		handler.OkButton = Hidden(Button("Ok", null, handler.Ok));
		Button("Skip", null, handler.Skip);
	}

	static void CarSelection()
	{
		// Cars stand 10 apart, at x = 0, 10 and 20; the camera starts on Car1.
		var cars = Enumerable.Range(0, 3).Select(i => Obj("Car" + (i + 1), null, null, new Vector3(10 * i, 1, 0))).ToArray();
		Camera(cam => Add<SmoothFollowCSharpMainMenu>(cam, f => { f.target = cars[0].transform; f.height = 3; }));
		var selection = Obj("CarSelection");
		var handler = Add<CarSelectionClicksHandler>(selection, h => h.SelecitonCars = cars);
		Add<CarShopHandler>(selection, s => s.CoinsText = Text("Coins", selection));
		Button("Left", null, handler.GoLeft);
		Button("Right", null, handler.GoRight);
		Button("Play", null, handler.Play);
		Analytics();
	}

	static ParticleSystem Explosion(string name) => Add<ParticleSystem>(Engine.Prefab(Obj(name)));

	/// <summary>A road tile 40 long, with its side walls.</summary>
	static GameObject Tile(string name, GameObject parent, float z)
	{
		var tile = Obj(name, parent, "Road", new Vector3(0, 0, z));
		Add<Renderer>(tile, r => r.size = new Vector3(10, 0.2f, 40));
		Add<TileCollider>(tile);
		// Walls 1 wide at x = ±5.5 cover 5 to 6 on each side, just outside the 10-wide road.
		foreach (var (wall, x) in new[] { ("WallLeft", -5.5f), ("WallRight", 5.5f) })
		{
			var go = Obj(wall, tile, "Road", new Vector3(x, 0, 0));
			Box(go, 1, 2, 40);
			Add<WallScripts>(go);
		}
		return tile;
	}

	static GameObject PlayerCar(int number, ParticleSystem playerExplosion, ParticleSystem trafficExplosion)
	{
		var car = Obj("PlayerCar" + number, null, "Player");
		Add<Rigidbody>(car, r => r.mass = 1500);
		// The car spawns 1 above the road; its box sits on the road, level with traffic.
		Box(car, 2, 1.5f, 4).center = new Vector3(0, -1, 0);
		var w = Wheels(car, true);
		Obj("ExplosionLocation", Obj("Chasis", car, "Chasis"));
		Obj("Bomb Target", car, null, new Vector3(0, 0, 3));
		Obj("Rocket Target", car, null, new Vector3(0, 1.5f, 0));
		Obj("CameraEffectPosition", car, "CameraEffectPosition", new Vector3(0, 3, -8));
		Add<CoinAttractor>(Obj("Magnet", car), m => m.MagnetTime = 10);
		Add<DemoCarMechanics>(car, m =>
		{
			m.WheelFL = w[0]; m.WheelFR = w[1]; m.WheelRL = w[2]; m.WheelRR = w[3];
			m.PlayerCarExplosion = playerExplosion; m.TrafficCarExplosion = trafficExplosion;
			// Cars 1, 2 and 3 get top speeds of 140, 150 and 160.
			m.MaxTorque = 5000; m.MaxSpeed = 130 + 10 * number; m.DecelerationSpeed = 3000;
			m.MaxBrakeTorque = 15000; m.ChasisCollisionMass = 500;
		});
		return Engine.Prefab(car);
	}

	static GameObject Prefab<T>(string name, string tag) where T : MonoBehaviour, new()
	{
		var go = Obj(name, null, tag);
		// Pick-ups and power-ups are 1-unit trigger boxes tagged with their own name.
		Box(go, 1, 1, 1, true);
		Add<T>(go);
		return Engine.Prefab(go);
	}

	static void Level()
	{
		var playerExplosion = Explosion("PlayerCarExplosion");
		var trafficExplosion = Explosion("TrafficCarExplosion");
		var tile = Engine.Prefab(Tile("RoadTile", null, 0));
		var traffic = Enumerable.Range(1, 3).Select(i =>
		{
			var car = Obj("TrafficCar" + i, null, "Traffic");
			car.layer = TrafficLayer;
			Add<Rigidbody>(car, r => r.mass = 1000);
			Box(car, 2, 1.5f, 4);
			Add<TrafficCars>(car, t => t.Speed = 20);
			return Engine.Prefab(car);
		}).ToList();
		// Eight prefabs: the four PickUp kinds first, then the four PowerUp kinds.
		var pickUps = new[] { "Coins", "CoinsBonus", "Magnet", "ScoreMultiplier" }.Select(n => Prefab<PickUp>(n, n))
			.Concat(new[] { "SpeedBooster", "Bomb", "RocketLauncher", "Phoenix" }.Select(n => Prefab<PowerUp>(n, n))).ToArray();
		var enemy = Obj("EnemyCar", null, "Enemy");
		Add<Rigidbody>(enemy, r => r.mass = 1500);
		Box(enemy, 2, 1.5f, 4);
		Obj("Arrow", enemy, null, new Vector3(0, 3, 0));
		var ew = Wheels(enemy, false);
		Add<AICarMechanics>(enemy, a =>
		{
			a.WheelFL = ew[0]; a.WheelFR = ew[1]; a.WheelRL = ew[2]; a.WheelRR = ew[3];
			a.MaxSpeed = 100; a.MaxTorque = 5000; a.MaxSteer = 10; a.DecelerationSpeed = 3000;
		});
		Add<AIHealth>(enemy, h => { h.Health = 20; h.DecreaseRate = 10; });
		Engine.Prefab(enemy);
		var phoenix = Obj("PhoenixEffect");
		Add<EffectSettings>(phoenix);
		Engine.Prefab(phoenix);
		var rocket = Obj("Rocket");
		Add<Rigidbody>(rocket);
		Box(rocket, 0.5f, 0.5f, 1);
		Add<HomingProjectile>(rocket, h => { h.MissileVelocity = 150; h.Turn = 10; h.FuseDelay = 0.2f; h.layersToCheck = 1 << TrafficLayer; });
		Engine.Prefab(rocket);
		// Player cars are numbered 1 to 3 but held at indices 0 to 2.
		var cars = Enumerable.Range(1, 3).Select(i => PlayerCar(i, playerExplosion, trafficExplosion)).ToArray();

		Camera(cam => Add<SmoothFollowCSharp>(cam, f => f.height = 4));
		Analytics();
		Add<AudioController>(Obj("AudioController", null, "AudioController"), a => a.AudioClips =
			new[] { "CarExplosion", "FarExplosion" }.Select(n => new AudioController.AudioList { Name = n, File = new AudioClip(n) }).ToList());
		Add<GameController>(Obj("GameController", null, "GameController"));
		var gui = Add<GuiController>(Obj("GuiController", null, "GuiController"));
		Add<LevelController>(Obj("LevelController", null, "LevelController"));
		Add<TrafficController>(Obj("TrafficController", null, "TrafficController"), t =>
		{
			t.DummyCars = traffic;
			// Traffic spawns at x = ±3.5, inside the walls at ±5.5.
			t.TrafficRandomPositions = new[] { -3.5f, 3.5f };
		});
		Add<PowerUpController>(Obj("PowerUpController", null, "PowerUpController"));
		Add<PickUpController>(Obj("PickUpController", null, "PickUpController"), p => p.PickUps = pickUps);
		Add<EnemyAIController>(Obj("EnemyController", null, "EnemyController"), e =>
		{
			e.AICars = new[] { enemy };
			e.PlayerCarExplosion = playerExplosion;
		});
		var path = Obj("PathGenerator", null, "PathGenerator");
		// Tiles 40 long at z = 0, 40 and 80 join end to end; 3 × 40 = 120, the DistanceValue given
		// below.
		Tile("StartTile", path, 0);
		Tile("RoadTile", path, 40);
		Tile("RoadTile", path, 80);
		// Eight references to the one RoadTile prefab.
		Add<PathGenerator>(path, p => { p.Tiles = Enumerable.Repeat(tile, 8).ToList(); p.DistanceValue = 120; });
		// Placed 100 below the road.
		Obj("TilesPool", null, null, new Vector3(0, -100, 0));
		// A touch lands at the inset centre: (150, 150) for the left and (850, 150) for the right.
		Add<GUITexture>(Obj("Steer Left", null, "Steer Left"), g => g.pixelInset = new Rect(0, 0, 300, 300));
		Add<GUITexture>(Obj("Steer Right", null, "Steer Right"), g => g.pixelInset = new Rect(700, 0, 300, 300));

		var hud = Obj("HUD");
		var hudClicks = Add<HudClicksHandler>(hud, h => h.MoreGamesLink = "https://example.com/more-games");
		Button("Pause", hud, hudClicks.Pause);
		Button("MoreGames", hud, hudClicks.MoreGames);
		var brake = Button("Brake", hud, hudClicks.ApplyBrake);
		// This Image is what Show reports as the brake's fill.
		gui.BrakeButton = Add<Image>(brake);
		gui.ScoreText = Text("Score", hud, "0");
		gui.CoinsInHandText = Text("CoinsInHand", hud, "0");
		var powerUps = Add<PowerUpClicksHandler>(Obj("PowerUps"));
		// Each power-up button carries a tag of its own name and starts hidden, so neither Find
		// nor the tag count in Show sees it until it is shown.
		gui.PowerUpButtons = new (string name, Action click)[]
		{
			("SpeedBooster", powerUps.SpeedBooster), ("Bomb", powerUps.Bomb), ("RocketLauncher", powerUps.RocketLauncher), ("Phoenix", powerUps.Phoenix)
		}.Select(b => { var go = Button(b.name, powerUps.gameObject, b.click); go.tag = b.name; return Hidden(go); }).ToArray();
		// A banner shows its own name and is built hidden; its animation event at 1.5 s names
		// Disable.
		GameObject Banner(string name)
		{
			var banner = Text(name, hud, name).gameObject;
			Add<AnimationEvents>(banner);
			Add<Animation>(banner, a => a.events.Add((1.5f, "Disable")));
			return Hidden(banner);
		}
		gui.BoostPickupText = Banner("BoostPickupText");
		gui.ExplosivePickupText = Banner("ExplosivePickupText");
		gui.ScoreMultiplierPickupText = Banner("ScoreMultiplierPickupText");
		gui.MagnetPickupText = Banner("MagnetPickupText");
		gui.CoinsBonusPickupText = Banner("CoinsBonusPickupText");
		gui.PausedScreen = Obj("PausedScreen");
		Button("Resume", gui.PausedScreen, hudClicks.Resume);
		Button("Restart", gui.PausedScreen, hudClicks.RestartLevel);
		Button("Menu", gui.PausedScreen, hudClicks.GoToMenu);
		Button("EndRace", gui.PausedScreen, hudClicks.EndRace);
		// Hidden after its buttons are made, so those buttons stay out of Find until the screen is
		// shown.
		Hidden(gui.PausedScreen);
		gui.GameOverScreen = Obj("GameOverScreen");
		gui.ScoreTextGameOver = Text("GameOverScore", gui.GameOverScreen);
		gui.DistanceTextGameOver = Text("GameOverDistance", gui.GameOverScreen);
		gui.CoinsTextGameOver = Text("GameOverCoins", gui.GameOverScreen);
		gui.SmashedCarsText = Text("GameOverSmashedCars", gui.GameOverScreen);
		Button("Restart", gui.GameOverScreen, hudClicks.RestartLevel);
		Button("Menu", gui.GameOverScreen, hudClicks.GoToMenu);
		Hidden(gui.GameOverScreen);

		// Created after the other controllers: its Awake spawns the saved car, whose wheels PlayerManuever looks up.
		Add<PlayerController>(Obj("PlayerController", null, "PlayerController"), p =>
		{
			p.PlayerCars = cars;
			p.PhoenixParticleEffect = phoenix;
			p.RocketParticleEffect = rocket;
		});
		var steer = Obj("SteerButtons");
		Add<PlayerManuever>(steer);
		Obj("LeftSteer", steer);
		Obj("RightSteer", steer);
	}
}
