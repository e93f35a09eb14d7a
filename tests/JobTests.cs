/*
 * Each test plays one job the way a player would. It loads a scene by index, sends inputs as
 * strings through Do and advances simulated time with Wait. It then checks scene names, object
 * state, UI text, saved PlayerPrefs and the Printed log. Ads, sounds and opened links show up only
 * as lines in Printed, so checking order and count means filtering that log. Every test begins
 * with its own Load, and later steps depend on what earlier steps in the same test changed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of shared/jobs.md, started as the player starts it.</summary>
public class JobTests : GameTest
{
	[Fact]
	public void MainMenuPlayShowsAnAdRequestsTheNextAndLoadsTheStory()
	{
		Load(0);
		Do("click Play");
		Assert.Equal("Story", Application.loadedLevelName);
		// Skip(shown) starts at the shown line, so the request must come at or after it, which
		// checks order and not only presence.
		int shown = Printed.IndexOf("Ad: interstitial shown");
		Assert.True(shown >= 0);
		Assert.Contains("Ad: interstitial requested", Printed.Skip(shown));
	}

	[Fact]
	public void EscapeOpensTheQuitWindowNoClosesItYesQuits()
	{
		Load(0);
		Do("key Escape");
		// Escape swaps the menu for the quit window rather than quitting at once.
		Assert.False(Active("MainMenuScreen"));
		Assert.True(Active("QuitWindow"));
		Do("click No");
		// Declining to quit shows an interstitial.
		Assert.Contains("Ad: interstitial shown", Printed);
		Assert.False(Active("QuitWindow"));
		Assert.True(Active("Play"));
		// Escape must reopen the window before Yes can be clicked; Engine.quit records that a quit
		// was asked for.
		Do("key Escape", "click Yes");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void RateUsAndMoreGamesOpenTheirLinksInMenuAndHud()
	{
		Load(0);
		Do("click RateUs", "click MoreGames");
		Load(3);
		Do("click MoreGames");
		// Only link lines are kept. The sequence checks both count and order: the rate-us link and
		// the more-games link from the menu, then the more-games link again from the scene 3 HUD.
		Assert.Equal(new[] { "Open URL: https://example.com/rate-us", "Open URL: https://example.com/more-games", "Open URL: https://example.com/more-games" },
			Printed.Where(l => l.StartsWith("Open URL")));
	}

	[Fact]
	public void MenuCarDrivesAtItsCapWithTheCameraBesideAndWheelMeshesOnTheWheels()
	{
		Load(0);
		var car = GameObject.Find("DisplayCar");
		var move = car.GetComponent<MainMenuCarMovement>();
		// Six seconds lets the menu car reach its cap; the ±10% band allows for overshoot or
		// falling slightly short.
		Wait(6);
		Assert.InRange(move.CurrentSpeed, move.MaxSpeed * 0.9f, move.MaxSpeed * 1.1f);
		var cam = Camera.main.transform.position;
		// The int third argument is a number of decimal places, not a tolerance. The camera sits
		// 10 units toward negative x at the car's z, so it is beside the car.
		Assert.Equal(car.transform.position.x - 10, cam.x, 1);
		Assert.Equal(car.transform.position.z, cam.z, 1);
		// Mesh z matching collider z means the visible wheel follows its collider.
		Assert.Equal(GameObject.Find("WheelFrontLeft").transform.position.z, GameObject.Find("MeshFrontLeft").transform.position.z, 1);
	}

	[Fact]
	public void StoryShowsOkWhenTypingEndsAndOkOrSkipLoadsCarSelection()
	{
		Load(1);
		Assert.False(Active("Ok"));
		// Ok stays hidden until typing ends; 3.1 s gives a margin past that point.
		Wait(3.1f);
		Assert.True(Active("Ok"));
		Assert.False(Active("Typing"));
		Do("click Ok");
		Assert.Equal("CarSelection", Application.loadedLevelName);
		// Ok has already left the scene, so the Skip path needs a fresh load.
		Load(1);
		Do("click Skip");
		Assert.Equal("CarSelection", Application.loadedLevelName);
	}

	[Fact]
	public void CarSelectionStepsWithinTheCarsMovesTheCameraShowsCoinsAndEscapeGoesBack()
	{
		// The coin count is saved before loading so the label can read it on start.
		PlayerPrefs.SetInt("Coins", 7);
		Load(2);
		var selection = GameObject.Find("CarSelection").GetComponent<CarSelectionClicksHandler>();
		Assert.Equal("7", TextOf("Coins"));
		Do("click Left");
		// Left from car 0 stays at 0, so the index is clamped at the bottom.
		Assert.Equal(0, selection.CurrentCarNumber);
		Do("click Right", "click Right", "click Right");
		// Three Rights from 0 stop at 2, so the index is clamped at the top as well.
		Assert.Equal(2, selection.CurrentCarNumber);
		var cam = Camera.main.transform;
		Assert.Equal(GameObject.Find("Car3").transform, cam.GetComponent<SmoothFollowCSharpMainMenu>().target);
		// Index 2 puts the camera at x 10 and index 1 at x 0.
		Assert.Equal(10, cam.position.x, 1);
		Do("click Left");
		Assert.Equal(1, selection.CurrentCarNumber);
		Assert.Equal(0, cam.position.x, 1);
		Do("key Escape");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void CarSelectionPlaySavesTheCarAndLoadsTheLevel()
	{
		Load(2);
		Do("click Right", "click Play");
		// One Right from 0 gives 1, which is stored under "Car Number".
		Assert.Equal(1, PlayerPrefs.GetInt("Car Number"));
		Assert.Equal("Level", Application.loadedLevelName);
		Assert.Contains("Ad: interstitial shown", Printed);
	}

	[Fact]
	public void TheSavedCarDrivesToItsCapWithTheCameraBehind()
	{
		// The saved index counts from zero, so car 2 spawns the PlayerCar3 prefab.
		Load(3, car: 2);
		Assert.Equal("PlayerCar3(Clone)", Player.name);
		Wait(5);
		Assert.InRange(Car.CurrentSpeed, Car.MaxSpeed * 0.9f, Car.MaxSpeed * 1.05f);
		var cam = Camera.main.transform.position;
		// The camera stays 10 units behind in z, on the car's x.
		Assert.Equal(Player.transform.position.z - 10, cam.z, 1);
		Assert.Equal(Player.transform.position.x, cam.x, 1);
	}

	[Fact]
	public void AxisButtonsAndTouchSteerTheFrontWheelsAndTheWallHoldsAndStraightensTheCar()
	{
		Load(3);
		Wait(2);
		var wheel = GameObject.FindGameObjectWithTag("FrontLeft").GetComponent<WheelCollider>();
		Do("axis -1");
		Wait(0.2f);
		// By 0.2 s the left wheel's angle has reached exactly -4.
		Assert.Equal(-4, wheel.steerAngle);
		Wait(3);
		// After three seconds of left steering the car stays between -4.01 and -3.5, held there by
		// the wall.
		Assert.InRange(Player.transform.position.x, -4.01f, -3.5f);
		Do("axis 0");
		Wait(1);
		// With the axis released for a second, the heading returns to within 1 degree of straight.
		Assert.True(Quaternion.Angle(Player.transform.rotation, Quaternion.identity) < 1);
		Do("down LeftSteer");
		Assert.Equal(-4, wheel.steerAngle);
		Do("up LeftSteer");
		Assert.Equal(0, wheel.steerAngle);
		// Releasing over no object still straightens the wheels, so a release anywhere ends the
		// steer.
		Do("down LeftSteer", "up nothing");
		Assert.Equal(0, wheel.steerAngle);
		// A held touch on the right of Steer uses MaxTurnMobile, not the fixed 4 used by keys and
		// buttons.
		Do("touch Steer Right Stationary");
		Assert.Equal(Car.MaxTurnMobile, wheel.steerAngle);
	}

	[Fact]
	public void ScoreFollowsDistanceTheModelKeepsOneAndAHalfAndTheMultiplierDoubles()
	{
		Load(3);
		Wait(2);
		var model = LevelModel.Instance;
		// This overload takes 1f as an absolute tolerance. The whole-number label tracks z, while
		// the model's score is 1.5 times its distance, so 100 distance gives 150.
		Assert.Equal(Player.transform.position.z, int.Parse(TextOf("Score")), 1f);
		Assert.Equal(model.CurrentDistanceCovered * 1.5f, model.CurrentScore, 1);
		PickUp("ScoreMultiplier", 3);
		Wait(0.1f);
		float z = Player.transform.position.z, score = int.Parse(TextOf("Score"));
		Wait(1);
		// While the multiplier is active the label gains twice the distance, e.g. 30 units in a
		// second adds about 60, within a tolerance of 2.
		Assert.Equal(2 * (Player.transform.position.z - z), int.Parse(TextOf("Score")) - score, 2f);
		// Five seconds later the multiplier has lapsed, and the gain is back to one per unit.
		Wait(5);
		z = Player.transform.position.z; score = int.Parse(TextOf("Score"));
		Wait(1);
		Assert.Equal(Player.transform.position.z - z, int.Parse(TextOf("Score")) - score, 2f);
	}

	[Fact]
	public void TilesAreLaidEdgeToEdgeAheadAndPassedTilesGoBackToThePool()
	{
		Load(3);
		Wait(10);
		float player = Player.transform.position.z;
		var path = GameObject.Find("PathGenerator").transform;
		// Tile z values are sorted so that neighbours can be paired.
		var z = Enumerable.Range(0, path.childCount).Select(i => path.GetChild(i).position.z).OrderBy(v => v).ToList();
		// Zip pairs each tile with the one before it; every gap must be 40.
		Assert.All(z.Skip(1).Zip(z, (b, a) => b - a), gap => Assert.Equal(40, gap, 1));
		Assert.True(z.Last() - player > 80);
		// The rearmost tile is at most 81 behind the player; tiles further back have been handed
		// to the pool.
		Assert.True(z.First() + 80 >= player - 1);
		var pool = GameObject.Find("TilesPool").transform;
		Assert.True(pool.childCount > 0);
		// Pool and path hold 11 tiles between them, so tiles move between the two and none are
		// created or destroyed.
		Assert.Equal(11, pool.childCount + path.childCount);
	}

	[Fact]
	public void TrafficAppearsAheadInLanesSpeedsUpAfterFiveMovesOnVanishesAndOverlapsAreRemoved()
	{
		Load(3);
		var traffic = Tagged<TrafficController>("TrafficController");
		GameObject first = null;
		// Polls in 0.02 s steps until the first traffic car exists.
		while (first == null) { Wait(0.02f); first = WithTag("Traffic").FirstOrDefault(); }
		Assert.InRange(first.transform.position.z - Player.transform.position.z, 249, 251);
		// Traffic spawns exactly on lane x of -3.5 or 3.5.
		Assert.Contains(first.transform.position.x, new[] { -3.5f, 3.5f });
		float z = first.transform.position.z;
		Wait(1);
		// Traffic moves forward 20 units per second.
		Assert.Equal(20, first.transform.position.z - z, 1);
		// Waits up to 1200 × 0.1 = 120 s and stops early once minValue reaches 0.3.
		for (int i = 0; i < 1200 && traffic.minValue > 0.3f; i++) Wait(0.1f);
		// Unity's overloaded == reports a destroyed object as null, which is why == null is used
		// instead of Assert.Null.
		Assert.True(first == null);
		Assert.Equal(0.3f, traffic.minValue);
		Assert.Equal(1f, traffic.maxValue);
		var a = Traffic(0, 100);
		var b = Traffic(0, 101);
		Wait(0.1f);
		// Two cars one unit apart overlap; the XOR requires that exactly one of them survives.
		Assert.True((a == null) != (b == null));
	}

	[Fact]
	public void HeadOnCrashExplodesBreaksTheCarSlowsTimeAndShowsGameOver()
	{
		Load(3);
		Wait(2);
		// Placed 15 ahead on x 0, straight in the player's path.
		var traffic = Traffic(0, 15);
		Wait(1);
		Assert.False(Car.IsPlayerAlive);
		Assert.Contains("Sound: FarExplosion", Printed);
		Assert.Contains("Sound: CarExplosion", Printed);
		Assert.Contains(Engine.SceneObjects, g => g.name == "PlayerCarExplosion(Clone)");
		// The crash halves the time scale.
		Assert.Equal(0.5f, Time.timeScale);
		var chasis = GameObject.FindGameObjectWithTag("Chasis").transform;
		// The chassis is detached from the car.
		Assert.Null(chasis.parent);
		var follow = Camera.main.GetComponent<SmoothFollowCSharp>();
		Assert.True(follow.IsDestroyed);
		Assert.Equal(chasis, follow.target);
		// The camera now follows the loose chassis from 20 units behind.
		Assert.Equal(chasis.position.z - 20, Camera.main.transform.position.z, 1f);
		Assert.False(Tagged<TrafficController>("TrafficController").CanGenerateTraffic);
		// The struck car loses its TrafficCars component.
		Assert.Null(traffic.GetComponent<TrafficCars>());
		Wait(5);
		Assert.True(Active("GameOverScreen"));
		// Once the game-over screen shows, the time scale is back to 1.
		Assert.Equal(1f, Time.timeScale);
		Assert.EndsWith(" KM", TextOf("GameOverDistance"));
		Assert.True(int.Parse(TextOf("GameOverScore")) > 0);
		Assert.Equal(LevelModel.Instance.SmashedCars.ToString(), TextOf("GameOverSmashedCars"));
		// The game-over coin count copies the in-level coin label.
		Assert.Equal(TextOf("CoinsInHand"), TextOf("GameOverCoins"));
		Wait(3);
		string score = TextOf("Score");
		Wait(1);
		// The score stays frozen after game over.
		Assert.Equal(score, TextOf("Score"));
	}

	[Fact]
	public void CoinsAndBonusAreCountedAndSavedBannersHideAndTheMagnetPullsCoins()
	{
		Load(3);
		Wait(1);
		// Saved and in-level coin counts before any pickup.
		int saved = PlayerPrefs.GetInt("Coins"), count = LevelModel.Instance.coinCount;
		PickUp("Coins", 3);
		Wait(0.1f);
		Assert.Equal(saved + 1, PlayerPrefs.GetInt("Coins"));
		Assert.Equal((count + 1).ToString(), TextOf("CoinsInHand"));
		PickUp("CoinsBonus", 3);
		Wait(0.1f);
		// A bonus adds 10 on top of the earlier coin: saved + 1 + 10.
		Assert.Equal(saved + 11, PlayerPrefs.GetInt("Coins"));
		Assert.True(Active("CoinsBonusPickupText"));
		// The bonus banner hides within 1.6 s.
		Wait(1.6f);
		Assert.False(Active("CoinsBonusPickupText"));
		PickUp("Magnet", 3);
		Wait(0.1f);
		Assert.True(Active("MagnetPickupText"));
		var coin = PickUp("Coins", 10);
		// Moving the coin 3.5 sideways takes it out of the car's path, so only the magnet can
		// collect it.
		coin.transform.position += new Vector3(3.5f, 0, 0);
		Wait(0.5f);
		Assert.True(coin == null);
		Assert.Equal(saved + 12, PlayerPrefs.GetInt("Coins"));
		Wait(10);
		// The magnet is off again after ten more seconds.
		Assert.False(Player.GetComponentInChildren<CoinAttractor>().IsMagnetEnabled);
	}

	[Fact]
	public void APowerUpPickupShowsOnlyItsButtonAndBanner()
	{
		Load(3);
		Wait(1);
		PickUp("Bomb", 3);
		Wait(0.1f);
		Assert.True(Active("Bomb"));
		Assert.True(Active("ExplosivePickupText"));
		PickUp("SpeedBooster", 3);
		Wait(0.1f);
		Assert.True(Active("SpeedBooster"));
		Assert.True(Active("BoostPickupText"));
		// A second power-up replaces the first button rather than adding another.
		Assert.False(Active("Bomb"));
		Assert.False(Active("RocketLauncher") || Active("Phoenix"));
	}

	[Fact]
	public void SpeedBoosterSmashesTrafficHitHeadOnAndEndsAfterFiveSeconds()
	{
		Load(3);
		Wait(3);
		PickUp("SpeedBooster", 3);
		Wait(0.1f);
		float max = Car.MaxSpeed;
		int smashed = LevelModel.Instance.SmashedCars;
		Do("click SpeedBooster");
		Assert.True(Car.IsTurboSpeedOn);
		// Turbo raises MaxSpeed by a factor of 1.6, e.g. 100 becomes 160.
		Assert.Equal(max * 1.6f, Car.MaxSpeed, 1);
		Assert.False(Active("SpeedBooster"));
		var traffic = Traffic(0, 30);
		Wait(1);
		// With turbo on, a head-on car is destroyed and counted as smashed instead of killing the
		// player.
		Assert.True(traffic == null);
		Assert.True(Car.IsPlayerAlive);
		Assert.Equal(smashed + 1, LevelModel.Instance.SmashedCars);
		// About 5.5 s after the click the turbo has ended.
		Wait(4.5f);
		Assert.False(Car.IsTurboSpeedOn);
	}

	[Fact]
	public void BombDestroysTrafficWithinAHundred()
	{
		Load(3);
		Wait(2);
		PickUp("Bomb", 3);
		Wait(0.1f);
		var near = Traffic(3.5f, 50);
		var far = Traffic(-3.5f, 200);
		Do("click Bomb");
		// The bomb acts at once. The car 50 ahead is destroyed, while the one 200 ahead, beyond
		// 100, survives.
		Assert.True(near == null);
		Assert.False(far == null);
		Assert.Contains(Engine.SceneObjects, g => g.name == "TrafficCarExplosion(Clone)");
		Assert.False(Active("Bomb"));
	}

	[Fact]
	public void PhoenixFliesToATrafficCarAheadAndBlowsItUp()
	{
		Load(3);
		Wait(2);
		PickUp("Phoenix", 3);
		Wait(0.1f);
		Traffic(3.5f, 40);
		Do("click Phoenix");
		Assert.False(Active("Phoenix"));
		// The target is read from the spawned effect and must be a traffic car.
		var target = GameObject.Find("PhoenixEffect(Clone)").GetComponent<EffectSettings>().Target;
		Assert.Equal("Traffic", target.tag);
		Wait(1);
		Assert.True(target == null);
		Assert.False(Active("PhoenixEffect(Clone)"));
	}

	[Fact]
	public void RocketLocksOnTheNearestTrafficCarAndDestroysIt()
	{
		Load(3);
		Wait(2);
		PickUp("RocketLauncher", 3);
		Wait(0.1f);
		var near = Traffic(3.5f, 60);
		Do("click RocketLauncher");
		Assert.False(Active("RocketLauncher"));
		Wait(0.3f);
		// After 0.3 s the rocket has locked onto the car placed 60 ahead.
		Assert.Equal(near.transform, GameObject.Find("Rocket(Clone)").GetComponent<HomingProjectile>().Target);
		Wait(2);
		Assert.True(near == null);
	}

	[Fact]
	public void BrakeSlowsTheCarAndTheButtonRefillsBeforeItWorksAgain()
	{
		Load(3);
		Wait(4);
		float speed = Player.rigidbody.velocity.z;
		Do("click Brake");
		Wait(0.1f);
		// One tenth of a second of braking cuts forward speed by more than 3.
		Assert.True(Player.rigidbody.velocity.z < speed - 3);
		var brake = GameObject.Find("Brake");
		Assert.False(brake.GetComponent<Button>().interactable);
		// The button disables itself and its fill restarts near 0 before refilling.
		Assert.True(brake.GetComponent<Image>().fillAmount < 0.1f);
		Do("click Brake");
		// A click while disabled only logs that the button is not interactable.
		Assert.Contains("Button Brake is not interactable", Printed);
		Wait(3.5f);
		Assert.True(brake.GetComponent<Button>().interactable);
		Assert.True(brake.GetComponent<Image>().fillAmount >= 1);
	}

	[Fact]
	public void PauseStopsTimeAndResumeRestoresIt()
	{
		Load(3);
		Wait(1);
		Do("click Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Active("PausedScreen"));
		float z = Player.transform.position.z;
		Wait(1);
		// With time stopped, a second of waiting leaves the player where it was.
		Assert.Equal(z, Player.transform.position.z);
		Do("click Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Active("PausedScreen"));
		Wait(0.5f);
		Assert.True(Player.transform.position.z > z);
	}

	[Fact]
	public void RestartMenuAndEndRaceShowAnAdAndLoadTheirScenes()
	{
		Load(3);
		Wait(1);
		// Pause sets the time scale to 0, so each exit must reset it to 1.
		Do("click Pause", "click Restart");
		Assert.Equal("Level", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		// Pauses again in the reloaded level without another Load.
		Do("click Pause", "click EndRace");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Load(3);
		Wait(1);
		// Despite its name, Menu leads to CarSelection.
		Do("click Pause", "click Menu");
		Assert.Equal("CarSelection", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		// Each of the three exits shows exactly one interstitial.
		Assert.Equal(3, Printed.Count(l => l == "Ad: interstitial shown"));
	}

	[Fact]
	public void EnemyCarSpawnsDrivesJumpsAheadTakesHitsAndIsDestroyed()
	{
		Load(3);
		// With no traffic to steer around, the AI car keeps to the middle of the road, in the player's path.
		Tagged<TrafficController>("TrafficController").CanGenerateTraffic = false;
		// The enemy first appears after 45 s of play; 45.1 gives a margin.
		Wait(45.1f);
		var enemy = GameObject.FindGameObjectWithTag("Enemy");
		Assert.InRange(enemy.transform.position.z - Player.transform.position.z, 80, 170);
		var health = enemy.GetComponent<AIHealth>();
		float start = health.Health, z = enemy.transform.position.z;
		bool jumped = false;
		// Allows up to 60 s for the enemy's health to reach zero, stopping early once it does.
		for (int i = 0; i < 600 && health.Health > 0; i++)
		{
			Wait(0.1f);
			// A move of more than 50 in one 0.1 s step counts as a jump ahead rather than driving.
			jumped |= enemy.transform.position.z - z > 50;
			z = enemy.transform.position.z;
		}
		Assert.True(jumped);
		Assert.True(health.Health <= 0 && start > 0);
		Wait(0.1f);
		// A defeated enemy is flipped onto its roof.
		Assert.Equal(180, enemy.transform.eulerAngles.z, 1);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal(enemy.transform, Camera.main.GetComponent<SmoothFollowCSharp>().target);
		// While the defeat plays out in slow motion on the enemy, the player's collisions are off.
		Assert.False(Car.CanAllowCollisions);
		Wait(3.1f);
		Assert.True(enemy == null);
		Assert.Equal(1f, Time.timeScale);
		// Within 3.1 s the enemy is gone, and time and camera are back to normal.
		Assert.Equal(Player.transform, Camera.main.GetComponent<SmoothFollowCSharp>().target);
		Wait(1.3f);
		// Collisions come back 1.3 s after that.
		Assert.True(Car.CanAllowCollisions);
	}

	/// <summary>
	/// Creates a named, tagged child at a local offset; Untagged is Unity's built-in default tag.
	/// </summary>
	static GameObject Part(string name, GameObject parent, Vector3 at, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.parent = parent.transform;
		go.transform.localPosition = at;
		return go;
	}

	[Fact]
	public void PlayerMovementDrivesToItsCapAndABackColliderHitWrecksItUnlessTurbo()
	{
		Load(3);
		// A bare car built at x 20, away from the road, tests PlayerMovement on its own.
		var car = new GameObject("TestCar");
		car.transform.position = new Vector3(20, 0, 0);
		car.AddComponent<Rigidbody>().mass = 1500;
		car.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
		var chasis = Part("Chasis", car, Vector3.zero, "Chasis");
		var move = car.AddComponent<PlayerMovement>();
		move.WheelRL = Part("RL", car, new Vector3(-1, 0, -1.5f)).AddComponent<WheelCollider>();
		move.WheelRR = Part("RR", car, new Vector3(1, 0, -1.5f)).AddComponent<WheelCollider>();
		move.MaxTorque = 5000; move.MaxSpeed = 100; move.DecelerationSpeed = 3000;
		// Explosion prefabs are taken from the scene's player car.
		move.PlayerCarExplosion = move.TrafficCarExplosion = Car.PlayerCarExplosion;
		Wait(5);
		// Cap 100, accepted within 95 to 106.
		Assert.InRange(move.CurrentSpeed, 95, 106);
		// Each van sits 20 ahead with a Traffic-tagged back collider 2 units behind its centre, so
		// the car runs into that collider.
		GameObject Van()
		{
			var van = new GameObject("Van");
			van.transform.position = car.transform.position + new Vector3(0, 0, 20);
			van.AddComponent<Rigidbody>();
			Part("BackCollider", van, new Vector3(0, 0, -2), "Traffic").AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 0.5f);
			return van;
		}
		move.IsTurboSpeedOn = true;
		var first = Van();
		Wait(1);
		Assert.True(first == null);
		Assert.Equal(1f, Time.timeScale);
		// Under turbo the van goes, time stays at 1 and the chassis stays on the car.
		Assert.Equal(car.transform, chasis.transform.parent);
		move.IsTurboSpeedOn = false;
		var second = Van();
		Wait(1);
		Assert.True(second == null);
		// Without turbo the same hit wrecks the car: time halves and the camera follows the
		// chassis.
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal(chasis.transform, Camera.main.GetComponent<SmoothFollowCSharp>().target);
	}

	[Fact]
	public void TestGameObjectSteersRightWhileHeldAndStraightensOnRelease()
	{
		Load(3);
		Wait(0.5f);
		var button = new GameObject("RightButton").AddComponent<TestGameObject>();
		button.ButtonName = "Right";
		// Do finds the button by its object name; steering should equal MaxSteer.
		button.MaxSteer = 6;
		var wheel = GameObject.FindGameObjectWithTag("FrontRight").GetComponent<WheelCollider>();
		Do("down RightButton");
		Assert.Equal(6, wheel.steerAngle);
		Do("up RightButton");
		Assert.Equal(0, wheel.steerAngle);
	}

	[Fact]
	public void MoveProjectileJumpsOntoItsTargetAndRemovesTheTrafficItTouches()
	{
		Load(3);
		Wait(0.5f);
		var traffic = Traffic(3.5f, 60);
		var projectile = new GameObject("Projectile");
		projectile.AddComponent<Rigidbody>();
		projectile.AddComponent<BoxCollider>();
		// Aimed at the car 60 ahead, the projectile reaches it within 0.1 s, removes both objects
		// and logs a line ending in " Destroyed".
		projectile.AddComponent<MoveProjectile>().Target = traffic;
		Wait(0.1f);
		Assert.True(traffic == null);
		Assert.True(projectile == null);
		Assert.Contains(Printed, l => l.EndsWith(" Destroyed"));
	}
}
