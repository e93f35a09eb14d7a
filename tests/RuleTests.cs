/*
 * Tests the scoring, collision, pickup, enemy, audio and rocket rules that the job tests depend
 * on. Most of them call controllers directly or place objects by hand instead of playing through
 * the UI. Each test loads scene 3 first and finds its controllers by tag. Game looks up a fresh
 * controller on every use, so it always points into the current scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
	static GameController Game => Tagged<GameController>("GameController");

	[Fact]
	public void SideHitsSpareThePlayerAndTurboSideHitsAreNotCounted()
	{
		Load(3);
		Wait(2);
		// A car at x 1.8 and z 1 sits alongside the player; a side hit leaves both cars intact.
		var side = Traffic(1.8f, 1);
		Wait(0.1f);
		Assert.True(Car.IsPlayerAlive);
		Assert.False(side == null);
		int smashed = LevelModel.Instance.SmashedCars;
		Car.IsTurboSpeedOn = true;
		side = Traffic(-1.8f, 1);
		Wait(0.1f);
		// Under turbo a side hit removes the car without counting it as smashed.
		Assert.True(side == null);
		Assert.Equal(smashed, LevelModel.Instance.SmashedCars);
	}

	[Fact]
	public void CollisionsAreIgnoredWhileTheyAreNotAllowed()
	{
		Load(3);
		Wait(2);
		// With collisions off, a head-on car at 10 leaves the player alive.
		Car.CanAllowCollisions = false;
		Traffic(0, 10);
		Wait(1);
		Assert.True(Car.IsPlayerAlive);
	}

	[Fact]
	public void LevelModelScoresOneAndAHalfSmashesAddThreeHundredAndGameOverFormatsKilometres()
	{
		Load(3);
		var level = Tagged<LevelController>("LevelController");
		var gui = Tagged<GuiController>("GuiController");
		level.SetCurrentScore(1000);
		// A score of 1000 reads back as 1500 and as distance 1.
		Assert.Equal(1500, level.GetCurrentScore());
		Assert.Equal(1, level.GetDistanceCovered());
		int smashed = level.GetSmashedCars();
		Game.TrafficCarSmashed();
		// One smash raises the score from 1500 to 2700 and the count by one.
		Assert.Equal(2700, level.GetCurrentScore());
		Assert.Equal(smashed + 1, level.GetSmashedCars());
		gui.GameOver(0.05f, 3);
		// 0.05 shows as "0.1 KM", while 0 shows as "0 KM" with no decimal.
		Assert.Equal("0.1 KM", TextOf("GameOverDistance"));
		Assert.Equal("3", TextOf("GameOverSmashedCars"));
		gui.GameOver(0, 0);
		Assert.Equal("0 KM", TextOf("GameOverDistance"));
	}

	[Fact]
	public void PickUpPickedIgnoresTagsItDoesNotKnow()
	{
		Load(3);
		int coins = PlayerPrefs.GetInt("Coins");
		Game.PickUpPicked("Bomb");
		// Neither string is handled: no coins, banners or button appear, and "coins" shows that
		// the tag match depends on case.
		Game.PickUpPicked("coins");
		Wait(0.02f);
		Assert.Equal(coins, PlayerPrefs.GetInt("Coins"));
		Assert.DoesNotContain(Engine.SceneObjects, g => g.activeInHierarchy && g.name.EndsWith("PickupText"));
		Assert.False(Active("Bomb"));
	}

	[Fact]
	public void TrafficFlippedOverIsRemovedWithoutStoppingThePlayer()
	{
		Load(3);
		var traffic = Traffic(3.5f, 100);
		traffic.transform.rotation = Quaternion.Euler(0, 0, 180);
		// A flipped car reported as a collision is removed with no game over, and traffic
		// generation continues.
		Tagged<TrafficController>("TrafficController").PlayerCollided(traffic.name, traffic);
		Wait(0.02f);
		Assert.True(traffic == null);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Tagged<TrafficController>("TrafficController").CanGenerateTraffic);
	}

	[Fact]
	public void EnemyHealthDropsOnlyForThePlayersHits()
	{
		Load(3);
		Wait(1);
		var enemy = Place(Tagged<EnemyAIController>("EnemyController").AICars[0], 3.5f, 60);
		var health = enemy.GetComponent<AIHealth>();
		Traffic(3.5f, 60);
		Wait(0.1f);
		// Traffic hitting the enemy leaves its health at 20.
		Assert.Equal(20, health.Health);
		enemy.transform.position = Player.transform.position + new Vector3(0, -1, 3);
		Wait(0.1f);
		// The player's hit, 3 ahead and 1 lower, drops the enemy's health by 10.
		Assert.Equal(10, health.Health);
	}

	[Fact]
	public void TheEnemyCarIgnoresThePlayersSteeringAndHoldsATurnLeftAwayFromAnObstacle()
	{
		Load(3);
		Tagged<TrafficController>("TrafficController").CanGenerateTraffic = false;
		var enemy = Place(Tagged<EnemyAIController>("EnemyController").AICars[0], 0, 40);
		var ai = enemy.GetComponent<AICarMechanics>();
		Do("axis 1");
		Wait(0.5f);
		// Player steering does not reach the enemy's wheels.
		Assert.Equal(0, ai.WheelFL.steerAngle);
		Do("axis 0");
		// Places the obstacle at the front sensor's side distance, 3 beyond its start point; the
		// enemy's lead over the player is added because Traffic measures from the player.
		Traffic(ai.FrontSensorSideDist, enemy.transform.position.z - Player.transform.position.z + ai.FrontSensorStartPoint + 3);
		Wait(0.5f);
		// A yaw between 270 and 359 means the enemy has turned left.
		Assert.InRange(enemy.transform.localEulerAngles.y, 270, 359);
	}

	[Fact]
	public void EnemySpawnIsRetriedEveryFiveSecondsWhileAnEnemyExists()
	{
		Load(3);
		var controller = Tagged<EnemyAIController>("EnemyController");
		// An enemy placed off the road at x 30 counts as existing.
		var existing = Place(controller.AICars[0], 30, 0);
		Wait(45.1f);
		Assert.Equal(5, controller.WaitTime);
		// While one enemy exists, spawning is put off by 5 s and no second one appears.
		Assert.Single(WithTag("Enemy"));
		Object.Destroy(existing);
		Wait(5.1f);
		Assert.Equal(45, controller.WaitTime);
		Assert.Single(WithTag("Enemy"));
		// The next retry spawns car 0 and resets the wait to 45.
		Assert.Equal(0, controller.CarNumber);
	}

	[Fact]
	public void SoundsPlayWhilePausedWithoutUnpausingAndUnknownNamesPlayNothing()
	{
		Load(3);
		Do("click Pause");
		var audio = Tagged<AudioController>("AudioController");
		audio.PlaySound("FarExplosion");
		audio.PlaySound("Unknown");
		Assert.Equal(new[] { "Sound: FarExplosion" }, Printed.Where(l => l.StartsWith("Sound")));
		// A sound plays while paused without resuming time, and an unknown name logs nothing.
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void ARocketWithNoTrafficInRangeFliesOnAndIsGoneAfterFiveSeconds()
	{
		Load(3);
		Wait(1);
		PickUp("RocketLauncher", 3);
		Wait(0.1f);
		Do("click RocketLauncher");
		var rocket = GameObject.Find("Rocket(Clone)");
		Wait(1);
		// With no traffic in range the rocket has no target.
		Assert.Null(rocket.GetComponent<HomingProjectile>().Target);
		Wait(4.1f);
		// The rocket is gone about five seconds after launch.
		Assert.True(rocket == null);
	}
}
