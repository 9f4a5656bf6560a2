// The start: does the engine host's part. It opens the menu (scene 1) and reads typed commands,
// one a line, until input ends or the game quits; the README lists them.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	static void Main()
	{
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Execute(line);
	}

	/// <summary>Registers both scenes and opens the menu.</summary>
	public static void Start()
	{
		Engine.scenes[1] = Scenes.BuildMenu;
		Engine.scenes[2] = Scenes.BuildDuel;
		Engine.Load(1);
	}

	/// <summary>Carries out one command, then runs a frame (wait runs its own, show none).</summary>
	public static void Execute(string line)
	{
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0)
			return;
		try
		{
			switch (a[0])
			{
				case "click":
					if (!Press(a[1]))
						break;
					if (Application.loadedLevel == 2)
						GameManager.ins.Buttons(a[1]);
					else if (a[1] == "back")
						Menu.ins.backfuc();
					else
						Menu.ins.Buttons(a[1]);
					break;
				case "gun":
					if (Press("gun" + a[1]))
						Menu.ins.gunslection(int.Parse(a[1]));
					break;
				case "buygun":
					if (Press("buygun"))
						Menu.ins.buy_gun(int.Parse(a[1]));
					break;
				case "buyplayer":
					if (!Press("buyplayer"))
						break;
					if (a[1] == "2")
						Menu.ins.p2();
					else
						Menu.ins.p3();
					Menu.ins.buy_plyr(int.Parse(a[2]));
					break;
				case "level":
					if (!Press("level" + a[1]))
						break;
					Menu.ins.Level_score(int.Parse(a[2]));
					Menu.ins.Level_Selection(int.Parse(a[1]));
					break;
				case "mouse":
					Input.mousePosition = new Vector3(float.Parse(a[1]), float.Parse(a[2]), 0);
					break;
				case "down":
				case "up":
					Input.SetMouseButton(a[0] == "down");
					break;
				case "wait":
					Engine.Run(float.Parse(a[1]));
					return;
				case "show":
					Show();
					return;
				default:
					Console.WriteLine("unknown command: " + a[0]);
					return;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
		{
			Console.WriteLine("usage: see the README");
			return;
		}
		Engine.Run(0);
	}

	/// <summary>Selects the named button, as a touch would, if it shows and can be pressed.</summary>
	static bool Press(string name)
	{
		GameObject button = GameObject.Find(name);
		if (button == null || button.GetComponent<Button>()?.interactable != true)
		{
			Console.WriteLine("no button to press: " + name);
			return false;
		}
		EventSystem.current.currentSelectedGameObject = button;
		return true;
	}

	/// <summary>Prints the scene and what a player would see of each active object.</summary>
	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevel);
		foreach (GameObject o in Engine.objects)
		{
			string state = "";
			Text text = o.GetComponent<Text>();
			Image image = o.GetComponent<Image>();
			Button button = o.GetComponent<Button>();
			SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
			if (text != null)
				state += " \"" + text.text + "\"";
			if (image != null)
				state += (image.sprite == null ? "" : " " + image.sprite.name) + (image.fillAmount < 1 ? " fill " + image.fillAmount : "");
			if (button != null && !button.interactable)
				state += " (can't press)";
			if (sprite != null)
			{
				Vector3 p = Camera.main.WorldToScreenPoint(o.transform.position);
				state += $" {sprite.sprite?.name} at {p.x:F0} {p.y:F0}";
			}
			if (o.activeInHierarchy && (state != "" || button != null))
				Console.WriteLine((o.transform.parent == null ? "" : o.transform.parent.gameObject.name + "/") + o.name + state);
		}
	}
}
