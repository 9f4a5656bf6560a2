/*
 * Runs the menu scene. Start restores the saved gun, player and unlocked level from PlayerPrefs,
 * marks the chosen gun and player buttons by making them non-interactable, and hides child objects
 * on entries already owned. Buttons and backfuc move between panels; the selection and purchase
 * methods keep ownership flags ("gunsN", "playerN" at 1), current picks and coins in PlayerPrefs.
 * Static fields such as currentplayer, gunindex, currentlevel and xscore carry the picks into the
 * game scene, where GameManager reads them.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour {
	public GameObject menupanel;
	public GameObject quitpanel;
	public GameObject playerpanel;
	public GameObject guns;
	public GameObject loadpanel;
	public GameObject levelpanel;
	public GameObject levels;
	public GameObject necpanel;
	public GameObject button;
	public Sprite[] sounds;

	public Sprite[] players;
	public Image player;
	GameObject pr;
	/// <summary>
	/// Static, so the toggle lasts across scene loads but is not saved.
	/// </summary>
	public static bool issound=true;
	public static int gunindex;
	public static int currentplayer;
	/// <summary>
	/// 1-based; GameManager subtracts 1 to index its background and text children.
	/// </summary>
	public static int currentlevel=1;

	public Text coinvalue;
	public Text coinvalue1;
	public Text price;
	public Button buy;
	public Button select;
	int pp;
	public static Menu ins;
	public GameObject gunns;
	public GameObject plyer;
	/// <summary>
	/// The selected gun and player buttons; each is kept non-interactable, and picking another
	/// re-enables it before it is replaced.
	/// </summary>
	public GameObject lastbuuton;
	public GameObject lastbutton1;
	/// <summary>
	/// Last gun clicked, owned or not; buy_gun buys this index.
	/// </summary>
	int SelectedGun  ;
	int selectedplayer;
	/// <summary>
	/// Score a round needs to be won; GameManager also compares it for the draw check.
	/// </summary>
	public static int xscore;
public ScrollRect LevelRect;
	// Use this for initialization
	void Start () {
		AdsManager.Instance.ShowBannerAtTop();
		AdsManager.Instance.Nativealargedestroy();


		// Scroll position is the stored level over 20, so a stored 10 gives 0.5.
		float val = PlayerPrefs.GetInt ("levels")/20f;
		LevelRect.GetComponent<ScrollRect>().horizontalNormalizedPosition = val;
		print (PlayerPrefs.GetInt ("levels") + "," + val);
		
		Time.timeScale = 1;
		// The first gun and player are always marked owned, so the defaults are usable without
		// buying.
		PlayerPrefs.SetInt ("guns0", 1);
		PlayerPrefs.SetInt ("player0",1);
		ins = this;

		button.GetComponent<Image> ().sprite = sounds [issound ? 0 : 1];
		AudioListener.pause = !issound ;
		// A missing "guns" or "player" key reads as 0, the defaults owned above.
		gunindex = PlayerPrefs.GetInt ("guns");

		guns.transform.GetChild (gunindex).GetComponent<Button> ().interactable = false;
		lastbuuton = guns.transform.GetChild (gunindex).gameObject;



		currentplayer = PlayerPrefs.GetInt ("player");
		plyer.transform.GetChild (currentplayer).GetComponent<Button> ().interactable = false;
		lastbutton1 = plyer.transform.GetChild (currentplayer).gameObject;
		player.sprite = players [currentplayer];

		coinvalue.text = PlayerPrefs.GetInt ("coin").ToString ();
		coinvalue1.text = PlayerPrefs.GetInt ("coin").ToString ();
		// Guns 1 to 9 that are owned hide child 1 of their entry; players 1 and 2 hide child 0
		// below.
		for (int i = 1; i < 10; i++)
		{
			if (PlayerPrefs.GetInt ("guns" + i) >= 1) {
				gunns.transform.GetChild (i).GetChild (1).gameObject.SetActive (false);
			}
		}
		for (int i = 1; i < 3; i++)
		{
			if (PlayerPrefs.GetInt ("player" + i) >= 1) {
				plyer.transform.GetChild (i).GetChild (0).gameObject.SetActive (false);
			}
		}
		if (GameManager.islevelcompleted == true) {
			menupanel.SetActive (false);
			levelpanel.SetActive (true);
		}
		// Uses <=, so a stored value n enables buttons 0 through n; with nothing saved only button
		// 0 is enabled.
		for (int i = 0; i <= PlayerPrefs.GetInt ("levels"); i++) {
			levels.transform.GetChild (i).GetComponent<Button> ().interactable = true;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}

	public void Buttons(string name)
	{
		if (name == "play") {
			AdsManager.Instance.ShowBannerAtTop();
			AdsManager.Instance.Nativealargedestroy();
			playerpanel.SetActive (true);
			menupanel.SetActive (false);
		}
		else if (name == "rateus")
		{
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.duelgame");


		}
		

		else if (name == "yes") {
			Application.Quit ();
		}
		else if (name == "sound") {
			// The static flag also sets the sound state in GameManager's Awake.
			issound = !issound;
			button.GetComponent<Image> ().sprite = sounds [issound ? 0 : 1];
			AudioListener.pause =  !issound;

		}
		else if (name == "gun") {
			AdsManager.Instance.ShowBannerAtBottom();
			AdsManager.Instance.Nativealargedestroy();
			guns.SetActive (true);
			playerpanel.SetActive (false);
		}
		else if (name == "1") {
			// Player buttons move the selection marker: the previous button is re-enabled and the
			// clicked one, read from the EventSystem, is disabled; the pick is saved at once with
			// no ownership check here.
			player.sprite = players[0];
			currentplayer = 0;
			lastbutton1.GetComponent<Button> ().interactable = true;
			lastbutton1 = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
			UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.GetComponent<Button> ().interactable = false;

			PlayerPrefs.SetInt ("player", 0);
		}
		else if (name == "2") {
			player.sprite = players[1];
			currentplayer = 1;
			lastbutton1.GetComponent<Button> ().interactable = true;
			lastbutton1 = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
			UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.GetComponent<Button> ().interactable = false;

			PlayerPrefs.SetInt ("player", 1);
		}
		else if (name == "3") {
			player.sprite = players[2];
			currentplayer = 2;
			lastbutton1.GetComponent<Button> ().interactable = true;
			lastbutton1 = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
			UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.GetComponent<Button> ().interactable = false;

			PlayerPrefs.SetInt ("player", 2);
		}
		else if (name == "best") {
			AdsManager.Instance.ShowInterstitial();
		}



			
		else if (name == "quit") {
			AdsManager.Instance.ShowBannerAtTop();
			AdsManager.Instance.nativeaddLarge();
			AdsManager.Instance.ShowAppLovin();
			quitpanel.SetActive (true);
			menupanel.SetActive (false);


		} 

		else if (name == "next") {
			AdsManager.Instance.ShowBannerAtTop();
			AdsManager.Instance.Nativealargedestroy();
			levelpanel.SetActive (true);
			guns.SetActive (false);
		}
	} 

	/// <summary>
	/// Checks panels in a fixed order and closes only the first active one: player or quit back to
	/// menu, guns back to player, necpanel or level panel back to guns.
	/// </summary>
	public void backfuc()
	{
		if (playerpanel.activeSelf == true) {
			menupanel.SetActive (true);
			playerpanel.SetActive (false);

		} else if (quitpanel.activeSelf == true) {
			menupanel.SetActive (true);
			quitpanel.SetActive (false);
			AdsManager.Instance.Nativealargedestroy();
		} else if (guns.activeSelf == true) {
			AdsManager.Instance.ShowBannerAtTop();
			playerpanel.SetActive (true);
			guns.SetActive (false);

		} 
		else if (necpanel.activeSelf == true) {
			necpanel.SetActive (false);
			guns.SetActive (true);

		} 
		else if (levelpanel.activeSelf == true) {
			AdsManager.Instance.ShowBannerAtBottom();
			AdsManager.Instance.ShowAppLovin();
			levelpanel.SetActive (false);
			guns.SetActive (true);
		} 
	}


	/// <summary>
	/// Only a gun whose flag is exactly 1 becomes current and saved; a locked gun is only
	/// remembered in SelectedGun for buy_gun.
	/// </summary>
	public void gunslection(int gun)
	{
		
		SelectedGun = gun;
		if (PlayerPrefs.GetInt ("guns" + gun) == 1) {
			gunindex =gun;
			PlayerPrefs.SetInt ("guns", gunindex);
			
			lastbuuton.GetComponent<Button> ().interactable = true;
			lastbuuton = UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject;
			UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.GetComponent<Button> ().interactable = false;


		} 
	}

	/// <summary>
	/// With too few coins nothing changes. Otherwise p coins are taken, SelectedGun is marked owned
	/// and selected, and the marker is then set again by index on guns' child.
	/// </summary>
	public void buy_gun( int p)
	{if (PlayerPrefs.GetInt ("coin") >= p ) {
		
			PlayerPrefs.SetInt ("guns" + SelectedGun, 1);
			PlayerPrefs.SetInt ("coin", PlayerPrefs.GetInt ("coin") - p);
			coinvalue.text =PlayerPrefs.GetInt ("coin").ToString ();
			gunns.transform.GetChild (SelectedGun).GetChild (1).gameObject.SetActive (false);
			PlayerPrefs.SetInt ("guns", SelectedGun);
			gunslection (SelectedGun);
		lastbuuton.GetComponent<Button> ().interactable = true;
		lastbuuton = guns.transform.GetChild (SelectedGun).gameObject;
		guns.transform.GetChild (SelectedGun).GetComponent<Button> ().interactable = false;






		} else{

		}

	}

	public void p2()
	{
		currentplayer = 1;
	}
	public void p3()
	{
		currentplayer = 2;
	}
	/// <summary>
	/// Buys whichever player currentplayer currently points to. p2 and p3 set it before the
	/// purchase.
	/// </summary>
	public void buy_plyr( int pr)
	{if (PlayerPrefs.GetInt ("coin") >= pr) {

			PlayerPrefs.SetInt ("player" + currentplayer , 1);
			PlayerPrefs.SetInt ("coin", PlayerPrefs.GetInt ("coin") - pr);
			coinvalue1.text =PlayerPrefs.GetInt ("coin").ToString ();
			plyer.transform.GetChild (currentplayer).GetChild (0).gameObject.SetActive (false);

		PlayerPrefs.SetInt ("player", currentplayer);


		lastbutton1.GetComponent<Button> ().interactable = true;
		lastbutton1 = plyer.transform.GetChild (currentplayer).gameObject;
		plyer.transform.GetChild (currentplayer).GetComponent<Button> ().interactable = false;

		player.sprite = players [currentplayer];


		} else{

		}

	}
	/// <summary>
	/// Loads the scene after this one in build order.
	/// </summary>
	public void loading()
	{
		AdsManager.Instance.ShowBannerAtTop();
		AdsManager.Instance.nativeaddLarge();
		Application.LoadLevel (Application.loadedLevel + 1);
	}
	/// <summary>
	/// Marks guns 1 to 9 owned and hides their child 1, as Start does for owned guns.
	/// </summary>
	public void inapid()
	{
		PlayerPrefs.SetInt ("guns1", 1);
		PlayerPrefs.SetInt ("guns2", 1);
		PlayerPrefs.SetInt ("guns3", 1);
		PlayerPrefs.SetInt ("guns4", 1);
		PlayerPrefs.SetInt ("guns5", 1);
		PlayerPrefs.SetInt ("guns6", 1);
		PlayerPrefs.SetInt ("guns7", 1);
		PlayerPrefs.SetInt ("guns8", 1);
		PlayerPrefs.SetInt ("guns9", 1);
		for (int i = 1; i < 10; i++)
		{
			if (PlayerPrefs.GetInt ("guns" + i) >= 1) {
				gunns.transform.GetChild (i).GetChild (1).gameObject.SetActive (false);
			}
		}
	
	}



	/// <summary>
	/// Marks players 1 and 2 owned and hides their child 0.
	/// </summary>
	public void inapplayers()
	{
		PlayerPrefs.SetInt ("player1", 1);
		PlayerPrefs.SetInt ("player2", 1);
		for (int i = 1; i < 3; i++)
		{
			if (PlayerPrefs.GetInt ("player" + i) >= 1) {
				plyer.transform.GetChild (i).GetChild (0).gameObject.SetActive (false);
			}
		}

	}


	/// <summary>
	/// Stores the level for GameManager and calls loading after one second.
	/// </summary>
	public void Level_Selection(int level)
	{
		AdsManager.Instance.ShowInterstitial();
		currentlevel = level;
		loadpanel.SetActive (true);
		Invoke ("loading",1);


	}

	/// <summary>
	/// Sets xscore, the score GameManager requires for a win.
	/// </summary>
	public void Level_score(int score)
	{xscore = score;

	}








}
