/*
 * Turns text lines into simulated touches, frames and method calls against the scene that
 * Scene.Load builds, and answers each line with one status line. Held touches persist in the held
 * field and are written back to Input.touches after every engine step. A hold therefore lasts
 * until the next hold command, while a tap's Began touch is seen for one frame only.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The typed commands: a finger's taps and holds, frames, and the calls that Unity's UI buttons
/// and messages make. Each answers with a status line.
/// </summary>
public class Host
{
	public readonly GManager gm;
	Touch[] held = new Touch[0];

	static readonly string[] Tags = { "Coin", "SuperCoin", "Wall", "WayArrow", "Defender", "Magnet", "Special_zone", "Obstacle" };

	/// <summary>Loads the scene and runs its first frame.</summary>
	public Host()
	{
		gm = Scene.Load();
		Frames(1);
	}

	public void Frames(int n)
	{
		// Restoring the held touches after each step is what ends a tap's one-frame touch.
		for (int i = 0; i < n; i++) {
			Engine.Step(Scene.FrameTime);
			Input.touches = held;
		}
	}

	public string Run(string line)
	{
		// Runs of spaces are dropped, so a blank line only reports the status. A command missing
		// its words throws IndexOutOfRangeException.
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return Status();
		switch (w[0]) {
		case "frames":
			Frames(int.Parse(w[1]));
			break;
		case "hold":
			Hold(w[1]);
			break;
		case "tap":
			Tap(w[1]);
			break;
		case "call":
			Call(w[1], w[2], w.Length > 3 ? w[3] : null);
			break;
		default:
			throw new ArgumentException("unknown command: " + w[0]);
		}
		return Status();
	}

	void Hold(string side)
	{
		// With the scene's 1080 by 1920 screen, y is 480, and x is 270 for left and 810 for right.
		float y = Screen.height / 4f;
		Touch left = new Touch(new Vector2(Screen.width / 4f, y), TouchPhase.Stationary);
		Touch right = new Touch(new Vector2(Screen.width * 3 / 4f, y), TouchPhase.Stationary);
		switch (side) {
		case "left": held = new[] { left }; break;
		case "right": held = new[] { right }; break;
		case "both": held = new[] { left, right }; break;
		case "none": held = new Touch[0]; break;
		default: throw new ArgumentException("hold left|right|both|none");
		}
		Input.touches = held;
	}

	/// <summary>A touch begins on the named active object's collider for one frame.</summary>
	void Tap(string name)
	{
		GameObject target = GameObject.Find(name);
		if (target == null) throw new ArgumentException("no active object named " + name);
		Vector3 screen = Camera.main.WorldToScreenPoint(target.transform.position);
		// The tap goes in ahead of the held touches, so the steering touches stay down during it.
		Input.touches = new[] { new Touch(screen, TouchPhase.Began) }.Concat(held).ToArray();
		Frames(1);
	}

	/// <summary>Calls a component's method on the named active object, as a button's OnClick does.</summary>
	void Call(string objectName, string target, string arg)
	{
		GameObject g = GameObject.Find(objectName);
		if (g == null) throw new ArgumentException("no active object named " + objectName);
		// The target reads as Component.Method; without a dot, parts[1] throws.
		string[] parts = target.Split('.');
		Component c = g.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == parts[0]);
		if (c == null) throw new ArgumentException(objectName + " has no " + parts[0]);
		MethodInfo m = c.GetType().GetMethod(parts[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (m == null) throw new ArgumentException(parts[0] + " has no method " + parts[1]);
		ParameterInfo[] ps = m.GetParameters();
		// Only the first parameter is filled, converted from the text word: "call Obj C.M 5"
		// passes 5 to an int parameter. A method with more parameters makes Invoke throw.
		object[] args = ps.Length == 0 ? new object[0] : new[] { Convert.ChangeType(arg, ps[0].ParameterType) };
		m.Invoke(c, args);
	}

	public string Status()
	{
		string counts = string.Join(" ", Tags.Select(t => t + "=" + GameObject.FindGameObjectsWithTag(t).Length));
		// RunMagnet leaves the timer at or below zero once it runs out, so it is clamped to show
		// 0.
		return string.Format("status={0} score={1} level={2} multiplier={3} speed={4:F2} x={5:F2} lives={6} money={7} protected={8} magnet={9:F2} reverse={10} {11}",
			gm.gameStatus, gm.score, gm.level, gm.multiplier, gm.globalSpeed, gm.player.transform.position.x,
			gm.lives, gm.money, gm.playerProtected, Math.Max(0, gm.magnetTimer), gm.reverse, counts);
	}
}
