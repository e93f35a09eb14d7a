// The host's part of the game: loads scene 0, runs frames of 1/50 s and plays the typed commands as a
// player's clicks, keys, touches and presses.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
	public const float FrameTime = 0.02f;

	public static void Start()
	{
		Scenes.Register();
		Engine.Reset();
		Engine.LoadLevel(0);
	}

	public static void Frames(float seconds)
	{
		// Rounds to whole frames: 1 s gives 50, 0.03 s gives 2, and 0.01 s gives 0, since
		// Math.Round takes 0.5 to the even 0. Stops as soon as Engine.quit is set.
		for (int i = 0; i < Math.Round(seconds / FrameTime) && !Engine.quit; i++) Engine.Frame(FrameTime);
	}

	public static void Execute(string line)
	{
		// At most two parts, so an object name with spaces stays whole in the argument.
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "click":
				var button = GameObject.Find(arg)?.GetComponent<Button>();
				if (button == null) Engine.Print($"No active button named {arg}");
				else if (!button.interactable || !button.enabled) Engine.Print($"Button {arg} is not interactable");
				else button.onClick.Invoke();
				// Click, key, touch, down and up each run one frame, even when they fail; axis
				// only sets a value that holds until the next axis.
				Engine.Frame(FrameTime);
				break;
			case "key":
				if (!Enum.TryParse(arg, out KeyCode key)) { Engine.Print($"Unknown key {arg}"); break; }
				Input.heldKeys.Add(key);
				Engine.Frame(FrameTime);
				Input.heldKeys.Remove(key);
				break;
			case "axis":
				// Parsed in the invariant culture, so "0.5" reads the same in every locale.
				if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float axis)) Input.horizontal = Mathf.Clamp(axis, -1, 1);
				else Engine.Print($"Not a number: {arg}");
				break;
			case "touch":
				// The phase follows the last space: "Steer Left Began" touches "Steer Left".
				int split = arg.LastIndexOf(' ');
				var texture = split < 0 ? null : GameObject.Find(arg.Substring(0, split))?.GetComponent<GUITexture>();
				if (texture == null || !Enum.TryParse(arg.Substring(split + 1), out TouchPhase phase)) { Engine.Print($"Cannot touch {arg}"); break; }
				// An inset of (0, 0, 300, 300) is touched at (150, 150).
				Input.touches.Add(new Touch { position = texture.pixelInset.center, phase = phase });
				Engine.Frame(FrameTime);
				Input.touches.Clear();
				break;
			case "down":
				var target = new RaycastResult { gameObject = GameObject.Find(arg) };
				// The down goes to the nearest ancestor with a handler, but the raycast keeps the
				// object that was named.
				Transform t = target.gameObject?.transform;
				while (t != null && t.GetComponent<IPointerDownHandler>() == null) t = t.parent;
				if (t == null) { Engine.Print($"Nothing to press at {arg}"); break; }
				pressed = t.GetComponent<IPointerDownHandler>();
				pointer = new PointerEventData { pointerCurrentRaycast = target, pointerPressRaycast = target };
				Pointer(pressed, () => pressed.OnPointerDown(pointer));
				break;
			case "up":
				// As in Unity's event system, the up goes to what got the down, wherever the pointer is lifted.
				var up = pressed as IPointerUpHandler;
				// Cleared first, so a second up finds nothing pressed.
				pressed = null;
				if (up == null) { Engine.Print("Nothing is pressed"); break; }
				pointer.pointerCurrentRaycast = new RaycastResult { gameObject = GameObject.Find(arg) };
				Pointer(up, () => up.OnPointerUp(pointer));
				break;
			case "wait":
				if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) Frames(seconds);
				else Engine.Print($"Not a number: {arg}");
				break;
			case "show":
				Show();
				break;
			default:
				Engine.Print($"Unknown command: {words[0]}");
				break;
		}
	}

	static IPointerDownHandler pressed;
	static PointerEventData pointer;

	/// <summary>As in Unity, a handler's exception is reported and the frame goes on.</summary>
	static void Pointer(object handler, Action call)
	{
		try { call(); }
		catch (Exception e) { Engine.Print($"Exception in {handler.GetType().Name}: {e.Message}"); }
		Engine.Frame(FrameTime);
	}

	static void Show()
	{
		var active = Engine.SceneObjects.Where(g => g.activeInHierarchy).ToList();
		Engine.Print($"Scene {Application.loadedLevel} {Application.loadedLevelName}, time scale {Time.timeScale}");
		foreach (var g in active)
		{
			var text = g.GetComponent<Text>();
			if (text != null) Engine.Print($"  Text {g.name}: {text.text}");
			var button = g.GetComponent<Button>();
			if (button != null) Engine.Print($"  Button {g.name}{(button.interactable ? "" : " (not interactable)")}");
			var image = g.GetComponent<Image>();
			if (image != null) Engine.Print($"  Image {g.name}: fill {image.fillAmount:0.00}");
		}
		foreach (var tag in active.GroupBy(g => g.tag).Where(t => t.Key != "Untagged"))
			Engine.Print($"  Tag {tag.Key}: {tag.Count()}");
	}
}
