// Stand-in for the rest of the Unity runtime that the scripts call: Time, Input, Application, PlayerPrefs
// (in memory, or in a file that the host names), Debug, Camera, audio, particles, renderers, GUITexture and
// the legacy Animation clip player. What they would show or play is printed instead.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { None, Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Reads the state that the host sets.</summary>
	public static class Input
	{
		public static float horizontal;
		public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
		public static readonly List<Touch> touches = new List<Touch>();

		public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : 0;
		public static bool GetKey(KeyCode key) => heldKeys.Contains(key);
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(int index) => Engine.pendingLoad = index;
		public static void Quit() { Engine.Print("Application quit"); Engine.quit = true; }
		public static void OpenURL(string url) => Engine.Print("Open URL: " + url);
	}

	/// <summary>Kept in memory; once the host names a file, also kept there (a "key=value" line each), read at once and written on each SetInt.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		static string file;

		public static void UseFile(string path)
		{
			file = path;
			if (!File.Exists(path)) return;
			foreach (var line in File.ReadAllLines(path))
			{
				int split = line.LastIndexOf('=');
				ints[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
			}
		}

		public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
		public static void SetInt(string key, int value)
		{
			ints[key] = value;
			if (file != null) File.WriteAllLines(file, ints.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print(message?.ToString());
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public class Camera : Behaviour
	{
		public static Camera main => Engine.objects.Where(g => !g.destroyed && g.tag == "MainCamera" && g.activeInHierarchy)
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => Engine.Print("Sound: " + clip?.name);
	}

	public class ParticleSystem : Component
	{
		public int particleCount;
		public void Emit(int count) => particleCount += count;
	}

	public class Renderer : Component
	{
		/// <summary>Set by whoever builds the object, in place of a mesh.</summary>
		public Vector3 size = Vector3.one;
		public Bounds bounds => new Bounds(transform.position, size);
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public bool HitTest(Vector3 screenPosition) => pixelInset.Contains(screenPosition);
	}

	/// <summary>
	/// The legacy clip player, plainly: events at times from the moment its object becomes active, each calling
	/// a method on that object's scripts, as animation events do.
	/// </summary>
	public class Animation : Behaviour
	{
		public List<(float time, string method)> events = new List<(float, string)>();
		[NonSerialized] float clock;
		[NonSerialized] bool playing;

		internal void Tick()
		{
			if (!gameObject.activeInHierarchy) { playing = false; return; }
			if (!playing) { playing = true; clock = 0; }
			float before = clock;
			clock += Time.deltaTime;
			foreach (var e in events.Where(e => e.time > before && e.time <= clock).ToList())
				Engine.Send(gameObject, e.method, null);
		}
	}
}
