// The host program that Unity would be: it builds each scene's objects, loads "Title", runs the
// frames, passes on the commands it reads as touches and keys, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class Player
{
	/// <summary>
	/// Moved frames that a drag or pinch is spread over; with its Began and Ended frames, each
	/// gesture takes 17 frames.
	/// </summary>
	private const int GESTURE_FRAMES = 15;

	public static void Main(string[] args)
	{
		run(args, readLines(), Console.WriteLine);
	}

	/// <summary>
	/// Yields lazily, so each command runs as soon as its line is read, until ReadLine gives null
	/// at the end of input.
	/// </summary>
	private static IEnumerable<string> readLines()
	{
		string line;
		while (null != (line = Console.ReadLine())) yield return line;
	}

	/// <summary>Starts the game and plays the commands one a line until they end or the game quits.</summary>
	public static void run(string[] args, IEnumerable<string> commands, Action<string> output)
	{
		start(args, output);
		play(commands);
	}

	public static void start(string[] args, Action<string> output)
	{
		Engine.reset();
		Engine.output = output;
		UnityEngine.Random.seed = 1;
		Screen.width = 480;
		Screen.height = 320;
		// Stops one short so that args[i + 1] exists. "--screen 800x600" gives 800 by 600, a later
		// --screen wins, and a size without an x throws at size[1].
		for (int i = 0; i + 1 < args.Length; i++)
			if ("--screen" == args[i])
			{
				string[] size = args[i + 1].Split('x');
				Screen.width = int.Parse(size[0]);
				Screen.height = int.Parse(size[1]);
			}
		Scenes.register();
		Engine.start("Title");
	}

	public static void play(IEnumerable<string> commands)
	{
		foreach (string command in commands)
		{
			// Checked before each command, so no command runs once quit is set.
			if (Engine.quit) break;
			// Trim and RemoveEmptyEntries keep runs of spaces from making empty words; a blank
			// line gives an empty array, which execute ignores.
			execute(command.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
		}
	}

	private static float num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	private static Touch touch(TouchPhase phase, float x, float y, float dx, float dy)
	{
		return new Touch { phase = phase, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy) };
	}

	private static void frameWith(params Touch[] touches)
	{
		Input.touches = touches;
		Engine.frame();
	}

	/// <summary>
	/// A command short of arguments throws IndexOutOfRangeException; "tap 10" fails at c[2].
	/// </summary>
	private static void execute(string[] c)
	{
		if (0 == c.Length) return;
		switch (c[0])
		{
			// A tap is two frames at one point, Began then Ended, with no Moved frame between.
			case "tap":
				frameWith(touch(TouchPhase.Began, num(c[1]), num(c[2]), 0, 0));
				frameWith(touch(TouchPhase.Ended, num(c[1]), num(c[2]), 0, 0));
				break;
			case "drag":
				drag(num(c[1]), num(c[2]), num(c[3]), num(c[4]));
				break;
			case "pinch":
				pinch(num(c[1]));
				break;
			// Any argument is ignored; the key is always Escape, released over one frame.
			case "key":
				Input.keyUp = KeyCode.Escape;
				Engine.frame();
				break;
			// Runs no frame, so the new y tilt is first seen by the next command that runs one.
			case "tilt":
				Input.acceleration = new Vector3(0, num(c[1]), 0);
				break;
			case "orient":
				Input.deviceOrientation = "left" == c[1] ? DeviceOrientation.LandscapeLeft : DeviceOrientation.LandscapeRight;
				Engine.frame();
				break;
			case "wait":
				Engine.frames(num(c[1]));
				break;
			case "suspend":
			case "resume":
				// Sends true for suspend and false for resume, and runs no frame.
				Engine.sendToAll("OnApplicationPause", "suspend" == c[0]);
				break;
			case "show":
				ScreenPrinter.show();
				break;
			case "gizmos":
				ScreenPrinter.gizmos();
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				Engine.write("unknown command: " + string.Join(" ", c));
				break;
		}
	}

	/// <summary>
	/// Moves in equal steps: "drag 0 0 30 0" gives dx 2, Moved frames at x 2, 4, ..., 30, each with
	/// delta (2, 0), then Ended at (30, 0).
	/// </summary>
	private static void drag(float x1, float y1, float x2, float y2)
	{
		float dx = (x2 - x1) / GESTURE_FRAMES, dy = (y2 - y1) / GESTURE_FRAMES;
		frameWith(touch(TouchPhase.Began, x1, y1, 0, 0));
		for (int i = 1; i <= GESTURE_FRAMES; i++) frameWith(touch(TouchPhase.Moved, x1 + dx * i, y1 + dy * i, dx, dy));
		frameWith(touch(TouchPhase.Ended, x2, y2, 0, 0));
	}

	/// <summary>Two fingers about the screen's centre, whose distance changes by d pixels.</summary>
	private static void pinch(float d)
	{
		// Each finger moves d/2 outward from 50 px either side of the centre. With d 60 on
		// 480x320, step is 2, and the fingers go from 190 and 290 to 160 and 320, so their
		// distance grows from 100 to 160; a negative d brings them together.
		float cx = 0.5f * Screen.width, cy = 0.5f * Screen.height, step = 0.5f * d / GESTURE_FRAMES;
		frameWith(touch(TouchPhase.Began, cx - 50, cy, 0, 0), touch(TouchPhase.Began, cx + 50, cy, 0, 0));
		for (int i = 1; i <= GESTURE_FRAMES; i++)
			frameWith(touch(TouchPhase.Moved, cx - 50 - step * i, cy, -step, 0), touch(TouchPhase.Moved, cx + 50 + step * i, cy, step, 0));
		frameWith(touch(TouchPhase.Ended, cx - 50 - 0.5f * d, cy, 0, 0), touch(TouchPhase.Ended, cx + 50 + 0.5f * d, cy, 0, 0));
	}
}
