using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// GameManager.ins, Menu's statics, Time.timeScale and PlayerPrefs are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example afresh for each test, with a PlayerPrefs file of its own, and keeps what it
/// prints. Tests drive it with the example's typed commands.
/// </summary>
public abstract class Play
{
	protected readonly StringWriter output = new StringWriter();

	protected Play()
	{
		PlayerPrefs.file = Path.GetTempFileName();
		Menu.issound = true;
		GameManager.islevelcompleted = false;
		Time.timeScale = 1;
		Engine.quit = false;
		Input.mousePosition = default;
		// Twice: lets go of a button held by the last test, then clears that let-go.
		Input.SetMouseButton(false);
		Input.SetMouseButton(false);
		Console.SetOut(output);
		Program.Start();
	}

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands)
			Program.Execute(command);
	}

	/// <summary>Goes from the menu to a level with the score to reach, and into its duel.</summary>
	protected static GameManager Duel(int score = 100, int level = 1)
	{
		Do("click play", "click gun", "click next", $"level {level} {score}", "wait 1.1");
		return GameManager.ins;
	}

	/// <summary>Holds through the countdown to FIRE, which wakes the enemy, and lets go.</summary>
	protected static void CountDown() => Do("down", "wait 1.6", "up", "wait 0.5");

	/// <summary>Puts a bullet on the part with that tag, as if it had flown there, and lets it hit.</summary>
	protected static GameObject Hit(string tag)
	{
		GameObject part = GameObject.FindGameObjectWithTag(tag);
		UnityEngine.Object.Instantiate(GameManager.ins.bullet, part.transform.position, Quaternion.identity);
		Do("wait 0.05");
		return part;
	}

	protected static Button ButtonOf(GameObject buttons, int index) => buttons.transform.GetChild(index).GetComponent<Button>();

	protected static bool Locked(GameObject buttons, int index, int lockChild) => buttons.transform.GetChild(index).GetChild(lockChild).gameObject.activeSelf;
}
