// The engine host's scenes, built in code as the engine's scene files would hold them: each object
// that the scripts read, with its components, names, tags and children. Sprites are named blank
// placeholders; prefabs are kept out of the scene.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>Scene 1: the menu with its panels, the gun, player and level buttons.</summary>
	public static void BuildMenu()
	{
		// The builder runs while Engine.Load has wake-ups held back, so every field set below is
		// in place before the menu's Awake and Start; objects made inactive get Awake only when
		// first shown.
		Menu m = new GameObject("menu").AddComponent<Menu>();
		m.menupanel = Make("menupanel");
		foreach (string name in new[] { "play", "quit", "rateus", "best" })
			MakeButton(name, m.menupanel);
		// The Image lets Show print the sound button's current sprite, one of the sounds set on
		// the next line.
		m.button = MakeButton("sound", m.menupanel);
		m.button.AddComponent<Image>();
		m.sounds = Sprites("", "sound on", "sound off");
		m.quitpanel = Make("quitpanel", null, false);
		MakeButton("yes", m.quitpanel);
		MakeButton("back", m.quitpanel);

		m.playerpanel = Make("playerpanel", null, false);
		m.plyer = Make("players", m.playerpanel);
		// Player 1's lock label is hidden and the locks of players 2 and 3 are shown.
		for (int i = 1; i <= 3; i++)
			Label("lock", MakeButton(i.ToString(), m.plyer), "locked").gameObject.SetActive(i > 1);
		m.player = Make("preview", m.playerpanel).AddComponent<Image>();
		m.players = Sprites("", "player1", "player2", "player3");
		m.coinvalue1 = Label("coins", m.playerpanel);
		foreach (string name in new[] { "buyplayer", "gun", "back" })
			MakeButton(name, m.playerpanel);

		// The gun buttons are the panel's first ten children; child 1 of each is its lock.
		m.guns = m.gunns = Make("gunpanel", null, false);
		for (int i = 0; i < 10; i++)
		{
			GameObject gun = MakeButton("gun" + i, m.guns);
			Make("icon", gun);
			// Only gun0 starts with its lock hidden.
			Label("lock", gun, "locked").gameObject.SetActive(i > 0);
		}
		m.coinvalue = Label("coins", m.guns);
		m.price = Label("price", m.guns);
		m.buy = MakeButton("buygun", m.guns).GetComponent<Button>();
		m.select = MakeButton("select", m.guns).GetComponent<Button>();
		MakeButton("next", m.guns);
		MakeButton("back", m.guns);
		m.necpanel = Make("necpanel", null, false);
		MakeButton("back", m.necpanel);

		m.levelpanel = Make("levelpanel", null, false);
		m.levels = Make("levels", m.levelpanel);
		m.LevelRect = m.levels.AddComponent<ScrollRect>();
		// Every level button starts non-interactable, so Press refuses "click level N" until
		// something sets it interactable again.
		for (int i = 1; i <= 20; i++)
			MakeButton("level" + i, m.levels).GetComponent<Button>().interactable = false;
		MakeButton("back", m.levelpanel);
		m.loadpanel = Make("loadpanel", null, false);
		Label("loading", m.loadpanel, "loading...");
	}

	/// <summary>Scene 2: the duel, with three players, three enemies, the HUD, panels and prefabs.</summary>
	public static void BuildDuel()
	{
		GameManager g = new GameObject("duel").AddComponent<GameManager>();
		g.temmp = new List<GameObject>();
		g.temmp1 = new List<GameObject>();
		g.countime = Make("countdown", null, false);
		g.timertext = g.countime.AddComponent<Text>();
		// The field pausepanel holds this active hint label, not a panel of buttons.
		g.pausepanel = Label("hint", null, "hold to count down, then press to fire").gameObject;
		g.healtimage = Make("health");
		g.healtimage.AddComponent<Image>();
		g.enemyhealthimage = Make("enemy health");
		g.enemyhealthimage.AddComponent<Image>();
		g.playerbullettext = Label("bullets", null);
		g.enemybullettext = Label("enemy bullets", null);
		g.cointcounttext = Label("coins", null);
		g.scoretext = Label("score", null);
		g.highscoretext = Label("highscore", null);
		g.pause = MakeButton("pause", null).GetComponent<Button>();
		g.pause1 = Panel("pausepanel", "resume", "retry", "menu");
		g.failpanel = Panel("failpanel", "retry", "menu");
		g.completepanel = Panel("completepanel", "next", "retry", "menu");
		g.drawpanel = Panel("drawpanel", "retry", "menu");
		g.loadpanel = Panel("loadpanel");
		Label("loading", g.loadpanel, "loading...");
		// bg and levels are one object, holding twenty hidden backgrounds, while text holds the
		// matching hidden "Level N" labels.
		g.bg = g.levels = Make("bg");
		g.text = Make("text");
		for (int i = 1; i <= 20; i++)
		{
			Picture("background" + i, g.bg).SetActive(false);
			Label("level" + i, g.text, "Level " + i).gameObject.SetActive(false);
		}
		g.hitaudio = Sound("hit").gameObject;
		g.deathaudio = Sound("death").gameObject;
		g.bgsound = Sound("music").gameObject;
		g.fireaudio = Sound("fire");
		g.guns = Sprites("", Enumerable.Range(0, 10).Select(i => "gun" + i).ToArray());

		// The bullet's tag is "Respawn", and its collider of radius 0.05 meets a body part's 0.15
		// when their centres are within 0.2. Engine.Prefab keeps it out of the scene, so only
		// copies made by Instantiate wake and move.
		g.bullet = Picture("bullet", null);
		g.bullet.tag = "Respawn";
		g.bullet.AddComponent<Bullet>();
		g.bullet.AddComponent<CircleCollider2D>().radius = 0.05f;
		Engine.Prefab(g.bullet);
		g.coin = Popup("coin");
		g.scoreimages = Enumerable.Range(0, 10).Select(i => Popup("score" + i)).ToArray();
		// These six pictures go to the prefab list too, and then into the six blood fields in this
		// order.
		GameObject[] bloods = new[] { "faceblood", "armblood", "chestblood", "eblood", "blood1", "blood2" }.Select(n => Picture(n, null)).ToArray();
		foreach (GameObject blood in bloods)
			Engine.Prefab(blood);
		(g.faceblood, g.armblood, g.chestblood, g.eblood, g.blod1, g.blod2) = (bloods[0], bloods[1], bloods[2], bloods[3], bloods[4], bloods[5]);
		// These counters stay in the scene, tagged "reached1", at world (-4, 2.2) and (4, 2.2),
		// which Show prints as pixels 80 490 and 880 490. A popup's 0.1 catcher meets one when the
		// centres are within 0.4.
		g.targetcoinpostion = Target("coin counter", -4);
		g.targetscoreposition = Target("score counter", 4);

		// Positions are (toward the other duellist, up) from the duellist's feet-to-chest origin.
		// The arm (targetTransform) turns its up axis toward the mouse; bulletpos, 0.9 along it,
		// points its right axis, the way a bullet flies, the same way.
		string[] playerParts = { "lefte", "righte", "arme", "gun", "bodie", "hips" };
		// Each part takes two numbers. With side -1 the root sits at (-0.9, -1), so "arme" at
		// (0.35, 0.35) lands at (-0.55, -0.65), facing right.
		float[] playerAt = { -0.2f, -0.9f, 0.2f, -0.9f, 0.35f, 0.35f, 0.75f, 0.55f, 0, 0, 0, -0.45f };
		g.targetTransform = new Transform[3];
		g.bulletpos = new Transform[3];
		g.playerdamages = new GameManager.Damages[3];
		GameObject[] players = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject p = players[i] = Duellist("player" + (i + 1), null, -1, playerParts, playerAt);
			// Child 3 is "gun", the fourth entry in playerParts.
			Make("barrel", p.transform.GetChild(3).gameObject);
			// Make leaves a new child at the world origin, because setting the parent keeps the
			// world position, so the arm is placed after it is made. It lands on "arme" as the
			// seventh child of the player.
			Transform arm = g.targetTransform[i] = Make("arm", p).transform;
			arm.position = p.transform.position + new Vector3(0.35f, 0.35f, 0);
			Transform bulletpos = g.bulletpos[i] = Make("bulletpos", arm.gameObject).transform;
			bulletpos.position = arm.position + new Vector3(0, 0.9f, 0);
			bulletpos.rotation = Quaternion.Euler(0, 0, 90);
			playerControler control = p.AddComponent<playerControler>();
			control.bullet = g.bullet;
			control.bulletpos = bulletpos;
			control.targetTransform = arm;
			// The sprite names carry the player's name, for example "player1 bodie hit".
			g.playerdamages[i] = new GameManager.Damages { sprites = Sprites(p.name + " ", "bodie hit", "bodie hit again", "hips hit", "arme hit", "lefte hit", "righte hit") };
		}
		(g.player1, g.player2, g.player3) = (players[0], players[1], players[2]);

		// Children 0-5 are the parts Bullet loosens, child 5 the chest sprite; the gun, child 6,
		// turns toward the player with bulletpos 0.45 in front of it.
		string[] enemyParts = { "left", "right", "arm", "ehips", "head", "body", "gune" };
		// On side 1 the offsets flip in x. From the root at (0.9, -1), "gune" at (0.5, 0.2) lands
		// at (0.4, -0.8), and its bulletpos at (-0.05, -0.8).
		float[] enemyAt = { -0.2f, -0.9f, 0.2f, -0.9f, 0.5f, 0.65f, 0, -0.45f, 0, 0.45f, 0, 0, 0.5f, 0.2f };
		// enemies and enempos are one root at the origin, so each enemy's world position is the
		// one Duellist gives it.
		g.enemies = g.enempos = Make("enemies");
		g.Enimedamages = new GameManager.EDamages[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject e = Duellist("enemy" + (i + 1), g.enemies, 1, enemyParts, enemyAt);
			// Hidden enemies get no Awake until SetActive(true).
			e.SetActive(false);
			GameObject gun = e.transform.GetChild(6).gameObject;
			gun.AddComponent<Collision>();
			Transform bulletpos = Make("bulletpos", gun).transform;
			bulletpos.position = gun.transform.position + new Vector3(-0.45f, 0, 0);
			bulletpos.rotation = Quaternion.Euler(0, 0, 180);
			EnemyController control = e.AddComponent<EnemyController>();
			// While the script is disabled, Engine.Each sends it neither Start nor Update.
			// Engine.Wake, however, does not check enabled, so Awake still runs when the enemy is
			// first shown.
			control.enabled = false;
			control.bullet = g.bullet;
			control.bulletpos = bulletpos;
			g.Enimedamages[i] = new GameManager.EDamages { Esprites = Sprites(e.name + " ", "head hit", "body hit", "ehips hit", "arm hit", "right hit", "left hit", "chest hit again") };
		}
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		GameObject o = new GameObject(name);
		if (parent != null)
			o.transform.parent = parent.transform;
		// SetActive(true) calls Engine.Wake, which does nothing while a builder runs.
		o.SetActive(active);
		return o;
	}

	static GameObject MakeButton(string name, GameObject parent)
	{
		GameObject o = Make(name, parent);
		o.AddComponent<Button>();
		return o;
	}

	static Text Label(string name, GameObject parent, string value = "")
	{
		Text text = Make(name, parent).AddComponent<Text>();
		text.text = value;
		return text;
	}

	static GameObject Panel(string name, params string[] buttons)
	{
		GameObject panel = Make(name, null, false);
		foreach (string button in buttons)
			MakeButton(button, panel);
		return panel;
	}

	static GameObject Picture(string name, GameObject parent)
	{
		GameObject o = Make(name, parent);
		// The sprite takes the object's name, which is what Show prints.
		o.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
		return o;
	}

	static AudioSource Sound(string name) => Make(name).AddComponent<AudioSource>();

	/// <summary>
	/// The prefix is joined straight to each name, so Sprites("enemy1 ", "head hit") gives "enemy1
	/// head hit".
	/// </summary>
	static Sprite[] Sprites(string prefix, params string[] names) => names.Select(n => new Sprite { name = prefix + n }).ToArray();

	/// <summary>A coin or score popup: its child hides it on reaching a "reached1" trigger.</summary>
	static GameObject Popup(string name)
	{
		// Only the catcher child has a collider, and it is a trigger. The engine therefore sends
		// OnTriggerEnter2D to its destyer script, whatever the other side's trigger setting.
		GameObject popup = Picture(name, null);
		GameObject catcher = Make("catcher", popup);
		catcher.AddComponent<destyer>();
		CircleCollider2D trigger = catcher.AddComponent<CircleCollider2D>();
		trigger.isTrigger = true;
		trigger.radius = 0.1f;
		// The popup and its catcher both leave the scene list, like the bullet.
		Engine.Prefab(popup);
		return popup;
	}

	static GameObject Target(string name, float x)
	{
		GameObject target = Make(name);
		target.tag = "reached1";
		target.transform.position = new Vector3(x, 2.2f, 0);
		CircleCollider2D trigger = target.AddComponent<CircleCollider2D>();
		trigger.isTrigger = true;
		trigger.radius = 0.3f;
		return target;
	}

	/// <summary>A duellist standing on side -1 (left) or 1 (right), its parts tagged by their names.</summary>
	static GameObject Duellist(string name, GameObject parent, float side, string[] parts, float[] at)
	{
		GameObject root = Make(name, parent);
		root.transform.position = new Vector3(side * 0.9f, -1, 0);
		for (int i = 0; i < parts.Length; i++)
		{
			GameObject part = Make(parts[i], root);
			// Each part's tag is its own name, so "player1" and "player2" parts share tags.
			part.tag = parts[i];
			// For a part the x offset is multiplied by -side, which turns positive numbers toward
			// the middle for either side.
			part.transform.position = root.transform.position + new Vector3(-side * at[2 * i], at[2 * i + 1], 0);
			// FreezeAll is kept only as a value, since the engine moves nothing.
			part.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
			part.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name + " " + parts[i] };
			// A radius of 0.15 on every part: two parts of one duellist that stand within 0.3
			// begin to touch in the first fixed step.
			part.AddComponent<CircleCollider2D>().radius = 0.15f;
		}
		return root;
	}
}
