/*
 * Checks the menu scene: what it restores from PlayerPrefs at start, moving between panels, sound,
 * choosing and buying characters and guns, store unlocks and starting a level. Tests that need
 * stored values write them and call Program.Start again, since Play's constructor already started
 * with an empty prefs file. Lock state is read from an overlay child of each button, child 1 for
 * guns and child 0 for characters. Selection is read from a button's interactable flag, which is
 * false for the item in use.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu, scene 1.</summary>
public class MenuTests : Play
{
	[Fact]
	public void RestoresProgressAtStartUp()
	{
		foreach ((string key, int value) in new[] { ("coin", 50), ("guns3", 1), ("guns", 3), ("player1", 1), ("player", 1), ("levels", 2) })
			PlayerPrefs.SetInt(key, value);
		// With sound off, the button shows sounds[1]; with a completed level, the menu opens on
		// the level panel instead of the main one.
		Menu.issound = false;
		GameManager.islevelcompleted = true;
		Program.Start();
		Menu m = Menu.ins;
		Assert.Equal("50", m.coinvalue.text);
		Assert.Equal("50", m.coinvalue1.text);
		// Gun 3 and character 1 are unlocked and in use, so their buttons are off; gun 4 and
		// character 2 stay locked.
		Assert.False(Locked(m.gunns, 3, 1));
		Assert.True(Locked(m.gunns, 4, 1));
		Assert.False(Locked(m.plyer, 1, 0));
		Assert.True(Locked(m.plyer, 2, 0));
		Assert.False(ButtonOf(m.guns, 3).interactable);
		Assert.False(ButtonOf(m.plyer, 1).interactable);
		Assert.Same(m.players[1], m.player.sprite);
		// With levels at 2, level button 2 is open and button 3 is not.
		Assert.True(ButtonOf(m.levels, 2).interactable);
		Assert.False(ButtonOf(m.levels, 3).interactable);
		Assert.Equal(0.1f, m.LevelRect.horizontalNormalizedPosition);
		Assert.Same(m.sounds[1], m.button.GetComponent<Image>().sprite);
		Assert.True(m.levelpanel.activeSelf);
		Assert.False(m.menupanel.activeSelf);
	}

	[Fact]
	public void PanelsOpenAndStepBack()
	{
		Menu m = Menu.ins;
		// Play, gun and next each move forward one panel, and each back steps one panel back, down
		// to the main menu.
		Do("click play");
		Assert.True(m.playerpanel.activeSelf);
		Assert.False(m.menupanel.activeSelf);
		Do("click gun");
		Assert.True(m.guns.activeSelf);
		Assert.False(m.playerpanel.activeSelf);
		Do("click next");
		Assert.True(m.levelpanel.activeSelf);
		Assert.False(m.guns.activeSelf);
		Do("click back");
		Assert.True(m.guns.activeSelf);
		Assert.False(m.levelpanel.activeSelf);
		Do("click back");
		Assert.True(m.playerpanel.activeSelf);
		Do("click back");
		Assert.True(m.menupanel.activeSelf);
		// Rate logs an opened store page, best logs an interstitial ad, and quit shows the quit
		// panel; back closes that panel without quitting, while yes quits.
		Do("click rateus", "click best", "click quit");
		Assert.Contains("open: https://play.google.com/store/apps/details?id=com.example.duelgame", output.ToString());
		Assert.Contains("ads: ShowInterstitial", output.ToString());
		Assert.True(m.quitpanel.activeSelf);
		Do("click back");
		Assert.True(m.menupanel.activeSelf);
		Assert.False(Engine.quit);
		Do("click quit", "click yes");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void SoundSwitchesOffAndTheDuelKeepsIt()
	{
		// Turning sound off pauses the AudioListener; after it is cleared, entering a duel pauses
		// it again, so the setting carries into scene 2.
		Do("click sound");
		Assert.False(Menu.issound);
		Assert.True(AudioListener.pause);
		Assert.Same(Menu.ins.sounds[1], Menu.ins.button.GetComponent<Image>().sprite);
		AudioListener.pause = false;
		Duel();
		Assert.True(AudioListener.pause);
	}

	[Fact]
	public void ChoosesACharacter()
	{
		Menu m = Menu.ins;
		// The button labelled 3 sets currentplayer to index 2, stores it and shows players[2];
		// button 2 turns off while button 0 turns back on.
		Do("click play", "click 3");
		Assert.Equal(2, Menu.currentplayer);
		Assert.Same(m.players[2], m.player.sprite);
		Assert.Equal(2, PlayerPrefs.GetInt("player"));
		Assert.False(ButtonOf(m.plyer, 2).interactable);
		Assert.True(ButtonOf(m.plyer, 0).interactable);
	}

	[Fact]
	public void BuysACharacterOnlyWithEnoughCoins()
	{
		PlayerPrefs.SetInt("coin", 100);
		Program.Start();
		Menu m = Menu.ins;
		// Buying character 2 for 60 out of 100 coins sets player1, leaves 40 and selects index 1;
		// character 3 at 60 with only 40 left changes nothing.
		Do("click play", "buyplayer 2 60");
		Assert.Equal(1, PlayerPrefs.GetInt("player1"));
		Assert.Equal(40, PlayerPrefs.GetInt("coin"));
		Assert.Equal("40", m.coinvalue1.text);
		Assert.False(Locked(m.plyer, 1, 0));
		Assert.Equal(1, PlayerPrefs.GetInt("player"));
		Assert.False(ButtonOf(m.plyer, 1).interactable);
		Assert.Same(m.players[1], m.player.sprite);
		Do("buyplayer 3 60");
		Assert.Equal(0, PlayerPrefs.GetInt("player2"));
		Assert.Equal(40, PlayerPrefs.GetInt("coin"));
		Assert.True(Locked(m.plyer, 2, 0));
		Assert.Equal(1, PlayerPrefs.GetInt("player"));
	}

	[Fact]
	public void EquipsOnlyAnOwnedGun()
	{
		PlayerPrefs.SetInt("guns2", 1);
		Program.Start();
		Menu m = Menu.ins;
		// Gun 2 is owned and becomes the stored gun; gun 3 is not owned, so picking it leaves guns
		// at 2 with button 3 still on.
		Do("click play", "click gun", "gun 2");
		Assert.Equal(2, PlayerPrefs.GetInt("guns"));
		Assert.False(ButtonOf(m.guns, 2).interactable);
		Assert.True(ButtonOf(m.guns, 0).interactable);
		Do("gun 3");
		Assert.Equal(2, PlayerPrefs.GetInt("guns"));
		Assert.True(ButtonOf(m.guns, 3).interactable);
	}

	[Fact]
	public void BuysThePickedGunOnlyWithEnoughCoins()
	{
		PlayerPrefs.SetInt("coin", 100);
		Program.Start();
		Menu m = Menu.ins;
		// Buying gun 4 for 70 out of 100 coins leaves 30 and unlocks and equips it; gun 5 at 70
		// with only 30 left fails.
		Do("click play", "click gun", "gun 4", "buygun 70");
		Assert.Equal(1, PlayerPrefs.GetInt("guns4"));
		Assert.Equal(30, PlayerPrefs.GetInt("coin"));
		Assert.Equal("30", m.coinvalue.text);
		Assert.False(Locked(m.gunns, 4, 1));
		Assert.Equal(4, PlayerPrefs.GetInt("guns"));
		Assert.False(ButtonOf(m.guns, 4).interactable);
		Do("gun 5", "buygun 70");
		Assert.Equal(0, PlayerPrefs.GetInt("guns5"));
		Assert.Equal(30, PlayerPrefs.GetInt("coin"));
		Assert.True(Locked(m.gunns, 5, 1));
		Assert.Equal(4, PlayerPrefs.GetInt("guns"));
	}

	[Fact]
	public void AStorePurchaseUnlocksEveryGunAndPlayer()
	{
		Menu m = Menu.ins;
		// The two store handlers set guns1 through guns9 and player1 and player2 to 1, and every
		// matching lock disappears.
		m.inapid();
		m.inapplayers();
		for (int i = 1; i < 10; i++)
		{
			Assert.Equal(1, PlayerPrefs.GetInt("guns" + i));
			Assert.False(Locked(m.gunns, i, 1));
		}
		for (int i = 1; i < 3; i++)
		{
			Assert.Equal(1, PlayerPrefs.GetInt("player" + i));
			Assert.False(Locked(m.plyer, i, 0));
		}
	}

	[Fact]
	public void PicksALevelAndLoadsTheDuelAfterASecond()
	{
		// Level 2 is not open yet, so its button can't be pressed.
		Do("click play", "click gun", "click next", "level 2 30");
		Assert.Contains("no button to press: level2", output.ToString());
		// Level 1 with a target of 30 shows an ad and the load panel, stores the level and target
		// in Menu's statics, and loads scene 2 a second later.
		Do("level 1 30");
		Assert.Contains("ads: ShowInterstitial", output.ToString());
		Assert.True(Menu.ins.loadpanel.activeSelf);
		Assert.Equal(1, Menu.currentlevel);
		Assert.Equal(30, Menu.xscore);
		Assert.Equal(1, Application.loadedLevel);
		Do("wait 1");
		Assert.Equal(2, Application.loadedLevel);
	}
}
