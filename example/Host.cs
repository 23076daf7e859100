using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does what Unity and the VR headset would: builds the scene that is loaded, runs the frame loop,
/// turns commands into gaze on the named targets and prints what the screen shows.
/// </summary>
public partial class Host {
	/// <summary>
	/// A gaze target pairs an object with the actions a pointer entering and leaving it would fire;
	/// look finds it by object name, and several targets may share one name.
	/// </summary>
	private class Target {
		public GameObject gameObject;
		public Action enter;
		public Action exit;
	}

	private readonly List<Target> targets = new List<Target>();
	private Transform mainCamera;
	/// <summary>
	/// Total camera yaw in degrees, reset to 0 on each build. Turn adds to it and rebuilds the
	/// whole rotation, so turn 45 then turn 45 gives Euler(0, 90, 0).
	/// </summary>
	private float yaw;
	private bool quitCommand;

	/// <summary>
	/// Reset comes first so the previous objects, time and random seed are gone. The builder is
	/// registered before any frame because LoadScene, asked for during a frame, calls it at that
	/// frame's end. The first Frame then wakes and starts the scene's behaviours.
	/// </summary>
	public Host(string scene) {
		Engine.Reset();
		Engine.sceneBuilder = Build;
		Build(scene);
		Engine.Frame();
		Print();
	}

	public bool stopped { get { return quitCommand || Engine.quitRequested; } }

	private void Build(string scene) {
		// The engine destroys the old objects on a scene load, but this list would still hold
		// them, so it is emptied before the new scene adds its own.
		targets.Clear();
		mainCamera = null;
		yaw = 0;
		if (scene == "Menu") {
			BuildMenu();
		}
		else if (scene == "Cafe") {
			BuildCafe();
		}
		else {
			throw new ArgumentException("No scene named " + scene + " (Menu or Cafe)");
		}
	}

	/// <summary>
	/// Runs one command: look NAME [seconds], wait SECONDS, turn DEGREES, key K or quit; then
	/// prints the screen.
	/// </summary>
	public void Command(string line) {
		// Words split on spaces and tabs with empties dropped, so a blank line does nothing and
		// prints nothing.
		string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		try {
			switch (words[0]) {
				case "look":
					// Seconds default to 1. A failed look returns before Print, so only its
					// message shows and no frames run.
					if (!Look(words[1], words.Length > 2 ? Number(words[2]) : 1)) {
						return;
					}
					break;
				case "wait":
					Run(Number(words[1]));
					break;
				case "turn":
					if (mainCamera == null) {
						Console.WriteLine("no camera to turn in this scene");
						return;
					}
					yaw += Number(words[1]);
					mainCamera.localRotation = Quaternion.Euler(0, yaw, 0);
					Engine.Frame();
					break;
				case "key":
					// Parsing ignores case, so "key q" works. The key reads as down only during
					// the one Frame that follows.
					Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
					Engine.Frame();
					break;
				case "quit":
					quitCommand = true;
					return;
				default:
					Console.WriteLine("unknown command: " + line);
					return;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException) {
			Console.WriteLine("usage: look NAME [seconds] | wait SECONDS | turn DEGREES | key K | quit");
			return;
		}
		Print();
	}

	private static float Number(string word) {
		// Invariant culture, so "0.5" parses the same under any locale.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	private bool Look(string name, float seconds) {
		List<Target> named = targets.FindAll(t => t.gameObject.name == name);
		// Among same-named targets, the first active one wins. A name whose every target is
		// inactive reports "hidden" rather than "no target".
		Target target = named.Find(t => t.gameObject.activeInHierarchy);
		if (target == null) {
			Console.WriteLine(named.Count == 0 ? "no target named " + name : name + " is hidden");
			return false;
		}
		// Exit runs straight after the last frame with no frame after it, so the next Print shows
		// its direct effects only.
		target.enter();
		Run(seconds);
		target.exit();
		return true;
	}

	private void Run(float seconds) {
		// Frames are the seconds divided by the step, rounded: 1 s / (1/64) gives 64 frames, and
		// 0.01 s gives 0.64, which rounds to 1.
		int frames = (int)Math.Round(seconds / Engine.step);
		for (int i = 0; i < frames && !Engine.quitRequested; i++) {
			Engine.Frame();
		}
	}

	/// <summary>
	/// Prints the visible texts, images, sliders, animators and waves, then the gaze targets.
	/// </summary>
	public void Print() {
		// After a quit request, nothing of the scene is printed.
		if (Engine.quitRequested) {
			Console.WriteLine("[application quit]");
			return;
		}
		foreach (GameObject root in Engine.rootObjects) {
			Print(root.transform, "");
		}
		IEnumerable<string> visible = targets.Where(t => t.gameObject.activeInHierarchy).Select(t =>
			t.gameObject.name + (t.gameObject.GetComponent<Button>() is Button b && !b.interactable ? " (disabled)" : ""));
		Console.WriteLine("targets: " + string.Join(", ", visible));
		Console.WriteLine();
	}

	private static void Print(Transform t, string parentPath) {
		// An inactive object hides its whole subtree.
		if (!t.gameObject.activeInHierarchy) {
			return;
		}
		string path = parentPath + t.name;
		Text text = t.GetComponent<Text>();
		if (text != null && text.text != "") {
			Console.WriteLine(path + ": " + text.text);
		}
		Image image = t.GetComponent<Image>();
		// An image with alpha 0, such as a fully faded panel, is left out.
		if (image != null && image.color.a > 0) {
			Console.WriteLine(path + ": image " + image.color + ", scale " + Format(t.localScale.x));
		}
		Slider slider = t.GetComponent<Slider>();
		if (slider != null) {
			Console.WriteLine(path + ": slider " + Format(slider.value));
		}
		Animator animator = t.GetComponent<Animator>();
		if (animator != null) {
			SkinnedMeshRenderer mesh = t.GetComponentInChildren<SkinnedMeshRenderer>();
			IEnumerable<string> shapes = Enumerable.Range(0, 8).Where(i => mesh.GetBlendShapeWeight(i) != 0).Select(i => i + "=" + Format(mesh.GetBlendShapeWeight(i)));
			// The state stays null until the game plays one, and then prints as "idle".
			Console.WriteLine(path + ": " + (animator.stateName ?? "idle") + " at " + t.position + ", blend shapes " + string.Join(" ", shapes.DefaultIfEmpty("none")));
		}
		if (t.GetComponent<MicrophoneWaves>() != null) {
			Console.WriteLine(path + ": " + t.childCount + " waves");
		}
		for (int i = 0; i < t.childCount; i++) {
			Print(t.GetChild(i), path + "/");
		}
	}

	/// <summary>
	/// At most two decimals, with trailing zeros dropped: 20 prints "20" and 1.5 prints "1.5".
	/// </summary>
	private static string Format(float value) {
		return value.ToString("0.##", CultureInfo.InvariantCulture);
	}
}
