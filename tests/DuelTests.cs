/*
 * Drives the duel scene through the menu and checks its setup, aiming, countdown, shooting, the
 * hit rules for each body part, and the win, fail and draw endings. Each test starts from Play's
 * fresh game and reaches the duel with Duel. It then either steps time and input with Do or drops
 * bullets onto tagged parts with Hit. The enemy is woken by the countdown reaching FIRE, so tests
 * about an exchange of shots call CountDown first. Asserts read GameManager's fields and statics,
 * PlayerPrefs and the captured console output.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The duel, scene 2: its play and the rules of its hits and endings.</summary>
public class DuelTests : Play
{
	[Fact]
	public void SetsUpTheChosenPlayerGunEnemyAndLevel()
	{
		// player1 marks the second character as owned and player picks it by index 1; guns3 owns
		// gun 3 and guns equips it.
		foreach ((string key, int value) in new[] { ("player1", 1), ("player", 1), ("guns3", 1), ("guns", 3) })
			PlayerPrefs.SetInt(key, value);
		// Starts again so these stored values are read, since the constructor already started with
		// an empty prefs file.
		Program.Start();
		GameManager g = Duel();
		// Character index 1 maps to the player2 object, so the other two stay hidden.
		Assert.True(g.player2.activeSelf);
		Assert.False(g.player1.activeSelf || g.player3.activeSelf);
		// The equipped gun's sprite goes on child 3 of the active character.
		Assert.Same(g.guns[3], g.player2.transform.GetChild(3).GetComponent<SpriteRenderer>().sprite);
		// Exactly one of the first three enemies is shown, and it is the one that currentenemy
		// names.
		Assert.Single(Enumerable.Range(0, 3), i => g.enemies.transform.GetChild(i).gameObject.activeSelf);
		Assert.True(g.enemies.transform.GetChild(GameManager.currentenemy).gameObject.activeSelf);
		Assert.True(g.bg.transform.GetChild(0).gameObject.activeSelf);
		Assert.True(g.text.transform.GetChild(0).gameObject.activeSelf);
		Assert.True(g.text.activeSelf);
		Do("wait 1");
		Assert.False(g.text.activeSelf);
	}

	[Fact]
	public void TheArmAimsAtTheMouse()
	{
		GameManager g = Duel();
		// The arm's right axis should point from targetTransform[0] toward the mouse in world
		// space, compared to three decimals.
		Do("mouse 570 125");
		Vector3 aim = (Camera.main.ScreenToWorldPoint(Input.mousePosition) - g.targetTransform[0].position).normalized;
		Assert.Equal(aim.x, g.bulletpos[0].right.x, 3);
		Assert.Equal(aim.y, g.bulletpos[0].right.y, 3);
	}

	[Fact]
	public void HoldingLowCountsDownAndLettingGoStartsOver()
	{
		GameManager g = Duel();
		// A press at screen height 400 does not start the countdown; one at height 100 does, and
		// after half a second of holding the timer reads 2.
		Do("mouse 480 400", "down", "wait 0.5", "up");
		Assert.False(g.countime.activeSelf);
		Do("mouse 480 100", "down", "wait 0.5");
		Assert.True(g.countime.activeSelf);
		Assert.False(g.pausepanel.activeSelf);
		Assert.Equal("2", g.timertext.text);
		// Letting go mid-count shows the pause panel, and pressing again restarts the count, so
		// half a second later it reads 2 again and FIRE only after the full hold.
		Do("up");
		Assert.True(g.pausepanel.activeSelf);
		Do("down", "wait 0.5");
		Assert.Equal("2", g.timertext.text);
		Do("wait 1");
		Assert.Equal("FIRE", g.timertext.text);
	}

	[Fact]
	public void APressFiresOneBulletWhereTheArmAimsAtMostEveryHalfSecond()
	{
		GameManager g = Duel();
		CountDown();
		Assert.True(g.enemies.transform.GetChild(GameManager.currentenemy).GetComponent<EnemyController>().enabled);
		// One press makes one bullet aligned with the arm, plays the fire sound and takes the
		// count from 5 to 4.
		Do("mouse 425 355", "down", "up");
		GameObject bullet = Assert.Single(Engine.objects, o => o.name == "bullet(Clone)");
		Assert.Equal(g.bulletpos[0].right.y, bullet.transform.right.y, 3);
		Assert.Contains("sound: fire", output.ToString());
		Assert.Equal(4, g.playerbullet);
		// A second press at once is ignored; after half a second another shot brings the count to
		// 3.
		Do("down", "up");
		Assert.Equal(4, g.playerbullet);
		Do("wait 0.5", "down", "up");
		Assert.Equal(3, g.playerbullet);
		// By now 1.3 seconds have passed since the first shot, and its bullet has been removed.
		Do("wait 0.8");
		Assert.DoesNotContain(bullet, Engine.objects);
	}

	[Fact]
	public void AShotAtTheHeadScoresAndMarksTheEnemy()
	{
		GameManager g = Duel();
		CountDown();
		// The head hit costs the enemy 10 health, scores 10, stores 2 coins and puts Esprites[0]
		// on the part tagged body.
		Do("mouse 570 215", "down", "up", "wait 0.3");
		Assert.Equal(10, g.score);
		Assert.Equal(90, g.Enemyhealt);
		Assert.Equal(2, PlayerPrefs.GetInt("coin"));
		Assert.Same(g.Enimedamages[GameManager.currentenemy].Esprites[0], GameObject.FindGameObjectWithTag("body").GetComponent<SpriteRenderer>().sprite);
	}

	/// <summary>
	/// Each row gives a tag, the health and score it is worth, the coins gained, the Esprites index
	/// shown, and whether the parent's child 2 is freed. An index of -1 means Esprites[1] on the
	/// parent's child 5 instead of on the part itself.
	/// </summary>
	[Theory]
	[InlineData("left", 2, 2, 5, true)]
	[InlineData("right", 2, 2, 4, true)]
	[InlineData("arm", 2, 2, 3, false)]
	[InlineData("body", 5, 2, -1, false)]
	[InlineData("ehips", 5, 0, 2, false)]
	public void EachEnemyPartLosesScoresAndShowsItsHit(string tag, int loss, int coins, int sprite, bool loosens)
	{
		GameManager g = Duel();
		GameObject part = Hit(tag);
		Assert.Equal(100 - loss, g.Enemyhealt);
		Assert.Equal(loss, g.score);
		Assert.Equal(coins, g.coincount);
		Sprite[] sprites = g.Enimedamages[GameManager.currentenemy].Esprites;
		Assert.Same(sprite < 0 ? sprites[1] : sprites[sprite], (sprite < 0 ? part.transform.parent.GetChild(5) : part.transform).GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(loosens, part.transform.parent.GetChild(2).GetComponent<Rigidbody2D>().constraints == RigidbodyConstraints2D.None);
		// One coin popup per two coins and one score popup per hit; for example, ehips gives 0
		// coins and so no coin popup.
		Assert.Equal(coins / 2, g.temmp.Count);
		Assert.Single(g.temmp1);
	}

	[Theory]
	[InlineData("body", false)]
	[InlineData("body", true)]
	[InlineData("right", false)]
	[InlineData("left", false)]
	public void AKillingHitStopsTheEnemyUnlessALegWasHitFirst(string killer, bool legFirst)
	{
		GameManager g = Duel();
		if (legFirst)
			Hit("left");
		// With health at 2, the next hit on any listed part is fatal, since each costs at least 2.
		g.Enemyhealt = 2;
		GameObject part = Hit(killer);
		// ishooting ends equal to legFirst. Either way the parent's child 2 is freed and child 4
		// is held to its height.
		Assert.Equal(legFirst, EnemyController.ishooting);
		Assert.Equal(RigidbodyConstraints2D.None, part.transform.parent.GetChild(2).GetComponent<Rigidbody2D>().constraints);
		Assert.Equal(RigidbodyConstraints2D.FreezePositionY, part.transform.parent.GetChild(4).GetComponent<Rigidbody2D>().constraints);
	}

	[Fact]
	public void PopupsFlyToTheirCountersAndHide()
	{
		GameManager g = Duel();
		// After an arm hit both popup lists hold a visible entry, and both are hidden again within
		// two seconds.
		Hit("arm");
		Assert.True(g.temmp[0].activeSelf);
		Assert.True(g.temmp1[0].activeSelf);
		Do("wait 2");
		Assert.False(g.temmp[0].activeSelf);
		Assert.False(g.temmp1[0].activeSelf);
	}

	[Fact]
	public void TheEnemyFiresBackUntilItsGunIsShot()
	{
		GameManager g = Duel();
		CountDown();
		// After 1.2 seconds the enemy has fired once, 5 to 4, and the player has lost 35, the same
		// as a chest hit in the table below.
		Do("wait 1.2");
		Assert.Equal(4, g.enemybullet);
		Assert.Equal(65, g.healt);
		// Hitting the enemy's gun stops its firing, gives the gun's first child a Rigidbody2D and
		// scores 1; two seconds later the count is still 4.
		GameObject gun = Hit("gune");
		Assert.False(EnemyController.ishooting);
		Assert.NotNull(gun.transform.GetChild(0).GetComponent<Rigidbody2D>());
		Assert.Equal(1, g.score);
		Do("wait 2");
		Assert.Equal(4, g.enemybullet);
	}

	/// <summary>
	/// Each player part costs health by tag and shows playerdamages[0].sprites at the given index
	/// on the hit part itself; the score is untouched.
	/// </summary>
	[Theory]
	[InlineData("lefte", 15, 4)]
	[InlineData("righte", 15, 5)]
	[InlineData("arme", 10, 3)]
	[InlineData("bodie", 35, 0)]
	[InlineData("hips", 20, 2)]
	public void EachPlayerPartLosesHealthAndShowsItsHit(string tag, int loss, int sprite)
	{
		GameManager g = Duel();
		GameObject part = Hit(tag);
		Assert.Equal(100 - loss, g.healt);
		Assert.Same(g.playerdamages[0].sprites[sprite], part.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(0, g.score);
	}

	[Fact]
	public void ChestSpritesChangeOnTheSecondHit()
	{
		GameManager g = Duel();
		// A second chest hit moves its sprite to index 1, where one hit showed index 0.
		GameObject bodie = Hit("bodie");
		Hit("bodie");
		Assert.Same(g.playerdamages[0].sprites[1], bodie.GetComponent<SpriteRenderer>().sprite);
		// Likewise a head hit followed by a body hit puts Esprites[6] on the enemy's child 5,
		// where a body hit alone shows Esprites[1].
		GameObject head = Hit("head");
		Hit("body");
		Assert.Same(g.Enimedamages[GameManager.currentenemy].Esprites[6], head.transform.parent.GetChild(5).GetComponent<SpriteRenderer>().sprite);
	}

	[Fact]
	public void AHitGunStopsThePlayerShooting()
	{
		GameManager g = Duel();
		// A gun hit costs 10 health; after the countdown, a press neither spends a bullet nor
		// spawns one.
		Hit("gun");
		Assert.Equal(90, g.healt);
		CountDown();
		Do("down", "up");
		Assert.Equal(5, g.playerbullet);
		Assert.DoesNotContain(Engine.objects, o => o.name == "bullet(Clone)");
	}

	[Fact]
	public void ReachingTheScoreWinsAndStoresTheLevel()
	{
		// With a target score of 10, one head shot wins. The enemy stops, the death sound plays
		// after about 1.1 seconds, the completion panel shows a second later, level 1 is stored
		// and time freezes.
		GameManager g = Duel(10);
		Hit("head");
		Assert.False(EnemyController.ishooting);
		Do("wait 1.1");
		Assert.Contains("sound: death", output.ToString());
		Assert.False(g.completepanel.activeSelf);
		Do("wait 1");
		Assert.True(g.completepanel.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("levels"));
		Assert.Equal(0, Time.timeScale);
	}

	[Theory]
	[InlineData(20, true)]
	[InlineData(100, false)]
	public void TheHeadshotRuleFinishesAtOnceOnlyWithTheScoreReached(int score, bool finished)
	{
		// Two head shots bring headshot to 3; at target 20 their 20 points finish the duel at
		// once, at 100 they do not.
		GameManager g = Duel(score);
		Hit("head");
		Hit("head");
		Assert.Equal(3, g.headshot);
		Assert.Equal(finished, g.isCompleted);
	}

	[Fact]
	public void TheLevelStoredStopsBelow19()
	{
		// A stored level of 18 and a win on level 19 leave it at 18, so the stored value does not
		// go past 18.
		PlayerPrefs.SetInt("levels", 18);
		Program.Start();
		Duel(10, 19);
		Hit("head");
		Do("wait 2.2");
		Assert.True(GameManager.ins.completepanel.activeSelf);
		Assert.Equal(18, PlayerPrefs.GetInt("levels"));
	}

	[Fact]
	public void LosingAllHealthShowsTheFailPanel()
	{
		GameManager g = Duel();
		// Three chest hits of 35 each total 105, more than the 100 health.
		for (int i = 0; i < 3; i++)
			Hit("bodie");
		Assert.Contains("sound: death", output.ToString());
		Assert.False(EnemyController.ishooting);
		Assert.False(g.failpanel.activeSelf);
		Do("wait 1.1");
		Assert.True(g.failpanel.activeSelf);
		Assert.Equal(0, Time.timeScale);
		// The fail panel appears about 1.1 seconds later, time freezes, and no L_fail call stays
		// scheduled.
		Assert.False(g.IsInvoking("L_fail"));
	}

	[Fact]
	public void NoFailPanelOverTheDrawPanel()
	{
		GameManager g = Duel();
		// With the draw panel already shown, losing all health does not bring up the fail panel.
		g.drawpanel.SetActive(true);
		for (int i = 0; i < 3; i++)
			Hit("bodie");
		Do("wait 1.1");
		Assert.False(g.failpanel.activeSelf);
	}

	[Fact]
	public void BothOutOfBulletsWithNobodyBeatenIsADraw()
	{
		GameManager g = Duel();
		// A sturdier player, as the scene may set, outlives the enemy's five shots.
		g.healt = 1000;
		// Six presses half a second apart spend all five bullets. The enemy's five shots of 35
		// each take health from 1000 to 825.
		CountDown();
		for (int i = 0; i < 6; i++)
			Do("mouse 425 355", "down", "up", "wait 0.5");
		Assert.Equal(0, g.playerbullet);
		Do("wait 3");
		Assert.Equal(0, g.enemybullet);
		Assert.Equal(825, g.healt);
		Assert.True(g.drawpanel.activeSelf);
	}

	[Fact]
	public void PauseFreezesTimeUntilResume()
	{
		GameManager g = Duel();
		// Pause sets timeScale to 0, so a second of waiting leaves the intro text up; resume
		// restores 1, and the pause panel hides once time moves.
		Do("click pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(g.pause1.activeSelf);
		Do("wait 1");
		Assert.True(g.text.activeSelf);
		Do("click resume");
		Assert.Equal(1, Time.timeScale);
		Do("wait 0.1");
		Assert.False(g.pause1.activeSelf);
	}

	[Fact]
	public void AfterTheDuelRetryNextAndMenu()
	{
		GameManager g = Duel(10);
		// Retry reloads scene 2 with a new GameManager, and after a win next returns to scene 1 on
		// the level panel. From a fresh duel, menu shows the load panel, and a second later scene
		// 1 opens on the main menu.
		Do("click pause", "click retry");
		Assert.NotSame(g, GameManager.ins);
		Assert.Equal(2, Application.loadedLevel);
		Hit("head");
		Do("wait 2.2", "click next");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Menu.ins.levelpanel.activeSelf);
		Do("level 1 10", "wait 1.1", "click pause", "click menu");
		Assert.True(GameManager.ins.loadpanel.activeSelf);
		Do("wait 1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Menu.ins.menupanel.activeSelf);
	}

	[Fact]
	public void PlayerControlerKeepsTheActivePlayer()
	{
		// Character index 2 selects player3, which playerControler.ins must hold.
		PlayerPrefs.SetInt("player", 2);
		Program.Start();
		GameManager g = Duel();
		Assert.Same(g.player3, playerControler.ins.gameObject);
	}
}
