/*
 * Turns text commands from standard input into engine input and frames, and prints what a player
 * would see when asked. Start resets the engine, optionally seeds Random and builds level 0 from
 * Scenes.Levels; Main then feeds each line to Do until input ends or Engine.quit is set. Widget
 * commands run their messages inside one frame, between the Starts and the Updates. The other
 * input commands set the shared Input or GUI state and then run one frame.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: does the engine's part and no more. It builds level 0, runs the frames and reads the
/// player's commands (shared with the tests, which drive the same scenes).
/// </summary>
public static class Host
{
	public static void Start(int? seed)
	{
		Engine.Reset();
		// Engine.Reset leaves this static alone, so a widget held down in an earlier run would
		// still count as under the pointer.
		UICamera.lastHit = default(RaycastHit);
		if (seed.HasValue) UnityEngine.Random.seed = seed.Value;
		// Must be set before Build(0), which calls levels[0].
		Engine.levels = Scenes.Levels;
		Engine.Build(0);
	}

	public static void Main(string[] args)
	{
		// The optional first argument is the Random seed; without it Random is not seeded here.
		Start(args.Length > 0 ? int.Parse(args[0]) : (int?)null);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Do(line);
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public static void Frames(int n)
	{
		for (int i = 0; i < n && !Engine.quit; i++) Engine.Frame();
	}

	/// <summary>Runs one command; each input is followed by one frame.</summary>
	public static void Do(string line)
	{
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		GameObject widget = w.Length > 1 ? GameObject.Find(w[1]) : null;
		switch (w[0])
		{
			// Seconds become 60 frames each: "wait 0.5" runs 30 frames.
			case "wait": Frames((int)Math.Round(F(w[1]) * 60)); return;
			case "show": Show(); return;
			case "click":
			case "press":
			case "release":
				if (widget == null) { Console.WriteLine("no widget " + w[1]); return; }
				Engine.Frame(() =>
				{
					// Only a press leaves the widget's collider as the last hit; a click or a
					// release clears it.
					UICamera.lastHit = new RaycastHit { collider = w[0] == "press" ? widget.collider : null };
					if (w[0] == "click") widget.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
					else widget.SendMessage("OnPress", w[0] == "press", SendMessageOptions.DontRequireReceiver);
				});
				// Returns so that these commands get exactly the one frame carrying the input,
				// with no extra Frames(1).
				return;
			case "key": Input.keys.Add(w[1]); break;
			case "unkey": Input.keys.Remove(w[1]); break;
			case "mouse": Input.mouseDown = true; Input.mousePosition = new Vector3(F(w[1]), F(w[2]), 0); break;
			case "mouseup": Input.mouseDown = false; break;
			case "gui": GUI.click = new Vector2(F(w[1]), F(w[2])); break;
			case "tilt": Input.acceleration = new Vector3(F(w[1]), F(w[2]), 0); break;
			default: Console.WriteLine("unknown command: " + w[0]); return;
		}
		// GUI.click is cleared at the end of this frame, so a gui click lasts one frame; keys and
		// the mouse stay until "unkey" or "mouseup".
		Frames(1);
	}

	static string At(Vector3 world)
	{
		Camera cam = Camera.main;
		// The screen point is cut to x and y. The result is empty when there is no main camera.
		return cam == null ? "" : " " + (Vector2)cam.WorldToScreenPoint(world);
	}

	/// <summary>Prints what a player would see and hear.</summary>
	public static void Show()
	{
		foreach (GameObject g in Engine.Live)
		{
			UILabel label = g.GetComponent<UILabel>();
			if (label != null && label.alpha > 0) Console.WriteLine("label " + g.name + ": " + label.text);
			UISlider slider = g.GetComponent<UISlider>();
			if (slider != null) Console.WriteLine("slider " + g.name + ": " + slider.sliderValue.ToString("0.##", CultureInfo.InvariantCulture));
			if (g.GetComponent<ZombieDamageReceiver>() != null)
			{
				Transform leg = g.transform.FindChild("leg");
				// Prints the body centre, the head, the leg if there is one and the playing clip.
				Console.WriteLine("zombie " + g.name + At(g.transform.TransformPoint(g.GetComponent<CharacterController>().center))
					+ " head" + At(g.transform.FindChild("head").position) + (leg != null ? " leg" + At(leg.position) : "")
					+ " clip " + g.GetComponent<Animation>().playing);
			}
			if (g.tag == "PickUp") Console.WriteLine("pickup " + g.name + At(g.transform.TransformPoint(g.GetComponent<BoxCollider>().center)));
			if (g.GetComponent<Flyknife>() != null) Console.WriteLine("knife " + g.name + At(g.transform.position));
			if (g.GetComponent<Grenade>() != null || g.GetComponent<bombcollision>() != null) Console.WriteLine("grenade " + g.name + At(g.transform.position));
			AudioSource sound = g.GetComponent<AudioSource>();
			// Only looping sounds are printed, such as the music.
			if (sound != null && sound.isPlaying && sound.loop) Console.WriteLine("sound " + sound.clip.name);
		}
	}
}
