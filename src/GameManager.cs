/*
 * Runs one duel round. Awake applies the sound setting, saved coins and the player and gun chosen
 * in Menu; Start activates a random enemy plus the background and text for Menu.currentlevel. Each
 * frame Update aims the active player at the pointer, runs a hold-to-count-down timer, and then
 * fires through shoot behind a half-second lock, refreshing health bars, score, coins and bullet
 * counts. The round ends through complete, fail or drwdwly, which show a panel after a delay;
 * complete and fail also set Time.timeScale to 0. Static flags such as ishooting and
 * islevelcompleted are shared with EnemyController and Menu.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	public Text timertext;
	public GameObject pausepanel;
	public GameObject countime;
	public GameObject bullet;
	public Transform[] targetTransform;
	public Transform[] bulletpos;
	public GameObject enemies;
	public GameObject healtimage;
	public GameObject enemyhealthimage;
	public GameObject failpanel;
	public GameObject completepanel;
	public GameObject drawpanel;
	public GameObject pause1;
	public GameObject levels;
	public GameObject loadpanel;
	GameObject enemy;
	/// <summary>
	/// Starts at 3 and falls at twice real speed while the button is held, so about 1.5 seconds of
	/// holding unlock shooting; releasing early resets it to 3.
	/// </summary>
	private float timer=3;
	/// <summary>
	/// Both health values use a 0 to 100 scale; Update divides by 100 for the bar fill, so 40 gives
	/// 0.4.
	/// </summary>
	public float healt=100;
	public float Enemyhealt=100;
	public int headshot=1;
	/// <summary>
	/// shoot takes one per bullet; when this and enemybullet both reach 0 with no winner, Update
	/// treats the round as a draw.
	/// </summary>
	public int playerbullet=5;
	public int enemybullet=5;

	private Vector3 lookPos;

	public GameObject bg;
	public GameObject text;
	public GameObject coin;

	public int coincount;
	public Text cointcounttext;
	public Text scoretext;
	public Text highscoretext;
	public static GameManager ins;
	public GameObject enempos;
	public GameObject player1;
	public GameObject player2;
	public GameObject player3;

	public GameObject blod1;
	public GameObject blod2;
	public Sprite[] guns;

	public Button pause;
	public bool ifpaused;
	/// <summary>
	/// Static, so it survives the scene load; "next" sets it and Menu.Start then opens the level
	/// panel instead of the main menu.
	/// </summary>
	public static bool islevelcompleted;
	public static int currentenemy;

	public static bool ishooting=true;
	public static bool ischest;
	public static bool Eischest;
	public GameObject faceblood;
	public GameObject armblood;
	public GameObject chestblood;
	public GameObject eblood;


	public int score;
	public int highscore;
	public GameObject hitaudio;
	public GameObject deathaudio;
	public GameObject bgsound;
	public AudioSource fireaudio;

	public GameObject targetcoinpostion;
	public GameObject targetscoreposition;
	public GameObject[] scoreimages;

	/// <summary>
	/// Objects in temmp drift toward targetcoinpostion and those in temmp1 toward
	/// targetscoreposition; each frame closes 4 × deltaTime of the gap, about 6.7% at 60 fps, so
	/// they ease in.
	/// </summary>
	public List<GameObject> temmp;
	public List<GameObject> temmp1;

	public Text playerbullettext;
	public Text enemybullettext;

	[HideInInspector]
	public bool isCompleted=false;

	[HideInInspector]
	public bool ishootdelayed;
	public bool isdown;
	public Damages[] playerdamages;
	[System.Serializable]
	public class Damages
	{
		public Sprite[] sprites;
	}

	public EDamages[] Enimedamages;
	[System.Serializable]
	public class EDamages
	{
		public Sprite[] Esprites;
	}
	public static bool isSlomo;
	void Awake()
	{
		AdsManager.Instance.Nativealargedestroy();
		AdsManager.Instance.HideBanner();
		isCompleted = false;
		// Statics keep their values across scene loads and an ended round leaves Time.timeScale at
		// 0, so both are reset here.
		ins = this;
		ischest=false;
		Eischest = false;
		Time.timeScale = 1;
		coincount = PlayerPrefs.GetInt ("coin");
		if (Menu.issound) {
			AudioListener.pause = false;
		} else 
		{
			AudioListener.pause = true;
		}
		// Menu.currentplayer also indexes targetTransform and bulletpos, so each array needs an
		// entry for every player.
		if (Menu.currentplayer == 0)
		{
			player1.SetActive (true);
			player2.SetActive (false);
			player3.SetActive (false);
		} 
		else if (Menu.currentplayer == 1)
		{
			player2.SetActive (true);
			player1.SetActive (false);
			player3.SetActive (false);
		} else if (Menu.currentplayer == 2) 
		{
			player3.SetActive (true);
			player2.SetActive (false);
			player1.SetActive (false);
		}


		// Shows the sprite at Menu.gunindex on the scene object named "gun", so guns needs an
		// entry for every index Menu can save.
		GameObject.Find ("gun").GetComponent<SpriteRenderer> ().sprite = guns [Menu.gunindex];
		isSlomo = true;
	}
	// Use this for initialization
	void Start () {
		lookPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		// Integer Random.Range excludes the top, so the enemy is child 0, 1 or 2 of enemies.
		currentenemy = Random.Range (0, 3);
		enemy = enemies.transform.GetChild (currentenemy).gameObject;
		enemy.SetActive(true);
		// Menu.currentlevel is 1-based, so level 1 uses child 0; textt hides the text after one
		// second.
		bg.transform.GetChild (Menu.currentlevel - 1).gameObject.SetActive (true);
		text.transform.GetChild (Menu.currentlevel - 1).gameObject.SetActive (true);
		Invoke ("textt",1);
		ishooting = true;
	}
		
	// Update is called once per frame
	void Update () {
		foreach (GameObject t in temmp) {
			t.transform.position = Vector3.Lerp (t.transform.position, ins.targetcoinpostion.transform.position, Time.deltaTime * 4);
			t.transform.rotation = Quaternion.Lerp (t.transform.rotation, ins.targetcoinpostion.transform.rotation, Time.deltaTime * 4);
		}

		foreach (GameObject t in temmp1) {
			t.transform.position = Vector3.Lerp (t.transform.position, ins.targetscoreposition.transform.position, Time.deltaTime * 4);
			t.transform.rotation = Quaternion.Lerp (t.transform.rotation, ins.targetscoreposition.transform.rotation, Time.deltaTime * 4);
		}


		highscoretext.text = string.Empty + PlayerPrefs.GetInt ("highscore");
		scoretext.text = score.ToString ();
			
		// Screen y grows upward, so only the bottom two thirds count as input; on a
		// 1080-pixel-high screen that is y from 0 to 720.
		Rect inputRect = new Rect(0, 0, Screen.width, Screen.height/1.5f);

			// Aim vector from the player's transform to the pointer, raised 0.5 units when isdown
			// is set. Atan2 measures from +x and subtracting 90 points the sprite's up axis along
			// it; a pointer straight to the right gives angle 0 and rotation -90.
			Vector3 moveDir = (Camera.main.ScreenToWorldPoint (Input.mousePosition) - targetTransform[Menu.currentplayer].position+(isdown==true? new Vector3 (0,0.5f,0):Vector3.zero)).normalized ;
			float angle = Mathf.Atan2(moveDir.y, moveDir.x) * Mathf.Rad2Deg;
			targetTransform[Menu.currentplayer].rotation = Quaternion.Euler(0, 0, angle - 90);
		
		healtimage.GetComponent<Image> ().fillAmount = healt / 100;
		enemyhealthimage.GetComponent<Image> ().fillAmount = Enemyhealt / 100;


	// While the countdown runs, holding only advances it; shooting is reached only in the else
	// branch once timer is 0 or below.
	if(timer>0 && inputRect.Contains(Input.mousePosition) && pause1.activeSelf==false) {

			if (Input.GetMouseButton (0)) {
				countime.SetActive(true);
				timer-=Time.deltaTime*2;
				// F0 rounds to a whole number, so 2.4 shows as 2.
				timertext.text = timer.ToString ("F0");
				pausepanel.SetActive(false);
				if(timer<1)
				{
					timertext.text = "FIRE";
				}
			} else if (Input.GetMouseButtonUp(0))
			{
				timer = 3;
				pausepanel.SetActive(true);
			}
		}
	else if (Input.GetMouseButton (0) && inputRect.Contains(Input.mousePosition) && pause1.activeSelf==false &&isCompleted==false && playerbullet >0 && ishootdelayed==false) {


				// shoot spawns a bullet only on the press frame, but the lock is set on any held
				// frame, so a press made during the lock fires nothing until the button is
				// released and pressed again. ishooting turns false once complete or fail starts,
				// which stops further shots.
				if (ishooting) {
					shoot ();
				enemy.GetComponent<EnemyController> ().enabled = true;
			}

				ishootdelayed = true;
				Invoke ("shootdelay", 0.5f);
			}
			
			
		// Reads the saved coin count rather than coincount.
		cointcounttext.text =string.Empty +  PlayerPrefs.GetInt ("coin").ToString ();

		// This stays true every frame after the score is reached, so complete is invoked again
		// each frame; complete acts on its first call only.
		if (score >= Menu.xscore && completepanel.activeSelf ==false)
		{
			EnemyController.ishooting = false;
			ishooting = false;
			Invoke ("complete", 1);
		}
		// Health stays at 0 or less, so fail runs once and again only if L_fail showed no panel.
		if (healt <= 0 && failpanel.activeSelf == false && !IsInvoking ("L_fail"))
		{
			
			fail ();
		}
		// Both sides out of bullets with nobody beaten is a draw.
		if (playerbullet <= 0 && enemybullet <= 0 && score < Menu.xscore && healt > 0 && drawpanel.activeSelf == false)
		{
			Invoke ("drwdwly", 1);
		}
		playerbullettext.text = playerbullet.ToString ();
		enemybullettext.text = enemybullet.ToString ();

	}
	void shootdelay()
	{
		ishootdelayed = false;
	}
	
	/// <summary>
	/// name is the string set on each UI button; strings that match no branch do nothing.
	/// </summary>
	public void Buttons(string name)
	{
		if (name == "next") {
			// timeScale is restored before each scene change or Invoke because an ended round
			// leaves it at 0, and Invoke counts scaled time.
			Time.timeScale = 1;
			islevelcompleted = true;
			Application.LoadLevel (1);
		} 
		else  if (name == "menu") {
			Time.timeScale = 1;
			islevelcompleted = false;
			AdsManager.Instance.ShowInterstitial();
			loadpanel.SetActive(true);
			Invoke ("loading",1);

		}
		else  if (name == "retry") {
			Time.timeScale = 1;
			// Reloads the current scene, which restarts the round from Awake.
			Application.LoadLevel (Application.loadedLevel);

		}
		else  if (name == "pause") {
			showpauseads ();
			ifpaused = true;
			// At 0, deltaTime-based timers and pending Invokes halt until resume.
			Time.timeScale = 0;
			pause1.SetActive (true);
		} 

		else  if (name == "resume") {
			// paud hides the panel 0.05 s later, once timeScale is back to 1.
			Invoke("paud",0.05f);
			AdsManager.Instance.Nativealargedestroy();
			AdsManager.Instance.HideBanner();
			Time.timeScale = 1;
		
		}
		

}

	void showpauseads()
	{
		AdsManager.Instance.PauseAd_Unity_Heyzapp_admob_applovin_Startapp();
		AdsManager.Instance.ShowBannerAtTop();
		AdsManager.Instance.nativeaddLarge();
	}
	void paud()
	{
		AdsManager.Instance.Nativealargedestroy();
		AdsManager.Instance.HideBanner();
		pause1.SetActive (false);
	}
	/// <summary>
	/// Sets full speed and hides the countdown, then on the press frame spawns a bullet at the
	/// active player's bulletpos with its rotation and takes one from playerbullet.
	/// </summary>
	void shoot()
		{
		Time.timeScale = 1;
		countime.SetActive (false);

		if (Input.GetMouseButtonDown (0)) {

				Instantiate (bullet, bulletpos[Menu.currentplayer].transform.position, bulletpos[Menu.currentplayer].transform.rotation);
				playerbullet--;
			}
		
	}

	public void fail()
	{
		bgsound.GetComponent<AudioSource> ().gameObject.SetActive (false);
		hitaudio.GetComponent<AudioSource> ().gameObject.SetActive (false);
		deathaudio.GetComponent<AudioSource> ().Play ();
		EnemyController.ishooting = false;
		ishooting = false;
		// L_fail shows the fail screen one second later.
		Invoke ("L_fail",1);
	}

	public void L_fail()
	{
		// No fail panel is shown if the draw panel is already up.
		if (drawpanel.activeSelf == false && failpanel.activeSelf==false) {

			hitaudio.GetComponent<AudioSource> ().gameObject.SetActive (false);



			failpanel.SetActive (true);
			AdsManager.Instance.FailAd_Heyzapp_Admob_Unity_Applovin_Startapp();
			AdsManager.Instance.ShowBannerAtTop();
			AdsManager.Instance.nativeaddLarge();	
			Time.timeScale = 0;
		}
	}

	public void complete()
	{
		if (isCompleted)
			return;
		bgsound.GetComponent<AudioSource> ().gameObject.SetActive (false);
		hitaudio.GetComponent<AudioSource> ().gameObject.SetActive (false);
		deathaudio.GetComponent<AudioSource> ().Play ();
		isCompleted = true;
		Invoke ("L_complete",1);


	}
	public void L_complete()
	{
		if (completepanel.activeSelf == false) {
			// Saves the current level as the unlock mark only when it is at least the stored value
			// and below 19; Menu.Start enables level buttons 0 through that value, so clearing
			// level 3 with 2 stored saves 3.
			if (Menu.currentlevel >= PlayerPrefs.GetInt ("levels")) {
				if (Menu.currentlevel < 19) {
					PlayerPrefs.SetInt ("levels", Menu.currentlevel);
				}
			}

			hitaudio.GetComponent<AudioSource> ().gameObject.SetActive (false);
			completepanel.SetActive (true);
			// Any draw panel already shown is hidden, so only the complete panel remains.
			drawpanel.SetActive (false);
			AdsManager.Instance.CompleteAd_Unity_Admob_Applovin_StartAppIntertitial();
			AdsManager.Instance.ShowBannerAtTop();
			AdsManager.Instance.nativeaddLarge();
			Time.timeScale = 0;
		}
	}


	public void playR()
	{
		player1.SetActive (true);
	}



	public void loading()
	{
		pause1.SetActive (false);
		Application.LoadLevel (1);
	}

	/// <summary>
	/// Shows the draw panel without stopping time.
	/// </summary>
	void drwdwly()
	{
		drawpanel.SetActive (true);
	}


	void textt()
	{
		text.SetActive (false);
	}
}
