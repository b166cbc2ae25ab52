/*
 * Reads commands from standard input line by line and drives the scenes with them until input ends
 * or a script asks to quit. The words on each line set a frame count, axis values, held keys or
 * menu buttons. The frames are then stepped with those axes and keys held throughout, and one
 * status line is printed. After every button press and every frame, a level that a script asked
 * for replaces the one on show.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// Plays the host's part: builds the level that the scripts ask for and plays frames with the axes and keys typed on each line.
public static class Program
{
	static readonly string[] axisNames = { "Horizontal1", "Vertical1", "Horizontal2", "Vertical2" };
	static readonly string[] buttons = { "StartGame", "StartCredits", "GoToMenu", "ExitGame" };
	static Level level = Scenes.Load("MainMenu");

	public static void Main()
	{
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			int frames = 1;
			Dictionary<string, float> axes = new Dictionary<string, float>();
			List<KeyCode> keys = new List<KeyCode>();
			List<string> unknown = new List<string>();
			foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] axis = word.Split('=');
				// Numbers are checked before key names, so a number is always a frame count. The
				// last number on a line wins, and a count of zero or below steps nothing but still
				// prints the status.
				if (int.TryParse(word, out int count))
				{
					frames = count;
				}
				else if (axis.Length == 2 && axisNames.Contains(axis[0]) && float.TryParse(axis[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
				{
					axes[axis[0]] = value;
				}
				else if (Enum.TryParse(word, out KeyCode key))
				{
					keys.Add(key);
				}
				else if (level.menu != null && buttons.Contains(word))
				{
					level.menu.SendMessage(word);
					// The level loads here, so this line's frames run in the level the button
					// asked for.
					Follow();
				}
				else
				{
					unknown.Add(word);
				}
			}
			for (int i = 0; i < frames && !Application.quitRequested; i++)
			{
				Host.Step(axes, keys.ToArray());
				Follow();
			}
			Console.WriteLine(Status() + (unknown.Count > 0 ? " | unknown: " + string.Join(" ", unknown) : ""));
		}
	}

	static void Follow()
	{
		if (Application.requestedLevel != null)
		{
			// Load clears the scene, which also resets the requested level, so each request is
			// loaded only once.
			level = Scenes.Load(Application.requestedLevel);
		}
	}

	static string Status()
	{
		string text = $"t={Time.time:0.00} {level.name}";
		if (level.players == null)
		{
			return text;
		}
		foreach (Player player in level.players)
		{
			text += $" | {player.gameObject.name} {player.transform.position} life {player.lifeBarPlayer.value}{States(player.GetComponent<Animator>())}";
		}
		text += $" | Enemy {level.enemy.transform.position} bar {level.enemy.lifeBar.GetComponent<ScriptLifeBar>().life:0.##}{States(level.enemy.GetComponent<Animator>())}";
		return text + $" | camera {level.view.transform.position} | scenario {level.scenario.position} | markers {level.decision.target1.position} {level.decision.target2.position} | lamp {level.lamp.posteLight.intensity:0.##}";
	}

	static string States(Animator animator) => string.Concat(new[] { "Dead", "Punch1", "Punch2", "Kick" }.Where(animator.GetBool).Select(state => " " + state));
}
