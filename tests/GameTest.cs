/*
 * Base class for the game tests. Its constructor runs before each test: it registers the scenes,
 * routes the engine's printed lines into Printed, fixes the random seed and resets the engine. A
 * test then calls Load, drives the game with Do and Wait, places the game's own prefabs ahead of
 * the player, and reads state back through the helpers. The engine's state is static and shared,
 * so the assembly runs its tests one at a time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the example's scenes and plays the host's commands, as the program does.</summary>
public abstract class GameTest
{
	protected readonly List<string> Printed = new List<string>();

	protected GameTest()
	{
		Scenes.Register();
		Engine.Print = Printed.Add;
		UnityEngine.Random.seed = 1;
		Engine.Reset();
	}

	protected static void Load(int scene, int car = 0)
	{
		PlayerPrefs.SetInt("Car Number", car);
		Engine.LoadLevel(scene);
	}

	protected static void Do(params string[] commands)
	{
		foreach (var c in commands) Host.Execute(c);
	}

	/// <summary>
	/// Find skips inactive and destroyed objects, so a hidden object counts as not active here.
	/// </summary>
	protected static bool Active(string name) => GameObject.Find(name) != null;
	protected static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;
	protected static T Tagged<T>(string tag) where T : class => GameObject.FindGameObjectWithTag(tag).GetComponent<T>();
	protected static GameObject Player => GameObject.FindGameObjectWithTag("Player");
	protected static DemoCarMechanics Car => Tagged<DemoCarMechanics>("Player");
	/// <summary>
	/// Goes through the scene's objects to get every match, where FindGameObjectWithTag gives only
	/// the first.
	/// </summary>
	protected static IEnumerable<GameObject> WithTag(string tag) => Engine.SceneObjects.Where(g => g.tag == tag && g.activeInHierarchy);

	/// <summary>Places the game's own prefab ahead of the player, as its spawner would.</summary>
	protected static GameObject Place(GameObject prefab, float x, float ahead, float y = 0) =>
		(GameObject)Object.Instantiate(prefab, new Vector3(x, y, Player.transform.position.z + ahead), Quaternion.identity);

	protected static GameObject Traffic(float x, float ahead) => Place(Tagged<TrafficController>("TrafficController").DummyCars[0], x, ahead);

	/// <summary>
	/// Placed in the player's current x, half a unit up; First throws if no pick-up prefab has the
	/// tag.
	/// </summary>
	protected static GameObject PickUp(string tag, float ahead = 8) =>
		Place(Tagged<PickUpController>("PickUpController").PickUps.First(p => p.tag == tag), Player.transform.position.x, ahead, 0.5f);

	protected static void Wait(float seconds) => Host.Frames(seconds);
}
