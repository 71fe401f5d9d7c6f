/*
 * Plays the game scene through Play's command runner and checks each job by what it leaves behind:
 * HUD labels in the show output, PlayerPrefs values, live objects found or counted by name, and
 * static or component fields of the game. Most tests start from the menu with click start, aim
 * with a mouse move followed by mouseup, and then let time pass with wait so delayed effects
 * settle before the next assertion. Some tests write PlayerPrefs first, either before the start
 * click or between commands, to set coins, bombs or the lock keys. Every test gets a fresh host,
 * so 1000 coins and three bombs are the starting state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of the game scene, played from the menu.</summary>
public class GameTests : Play
{
	/// <summary>
	/// Prefs written before the start click show on the HUD, and the health bar tracks health out
	/// of 100, so 100 gives 1 and 75 gives 0.75 while the label shows the plain number.
	/// </summary>
	[Fact]
	public void HudShowsSavedBombsAndCoinsAndFollowsHealth()
	{
		PlayerPrefs.SetInt("bomb", 5);
		PlayerPrefs.SetInt("jinqian", 300);
		string shown = Run("click start", "wait 0.2", "show");
		foreach (string line in new[] { "label healthtext: 100", "label ammotext: 30/30", "label bombshu: 5", "label jinqianshu: 300", "label fenshuzhi: 0", "slider healthbar: 1" })
			Assert.Contains(line, shown);
		// Writing the static field skips damage altogether, so only the HUD refresh during the
		// next 0.1 s wait is under test.
		playerstate.health = 75;
		shown = Run("wait 0.1", "show");
		Assert.Contains("label healthtext: 75", shown);
		Assert.Contains("slider healthbar: 0.75", shown);
	}

	[Fact]
	public void MouseMovesTheCrosshairAndGunKeysTurnWithinLimitsTiltMoves()
	{
		// Moving the mouse to 580 420 puts the crosshair at (100, 100, 0) and turns the gun to 350
		// on x and 10 on y.
		Run("click start", "mouse 580 420", "mouseup");
		Assert.Equal(new Vector3(100, 100, 0), Obj("firecross").transform.localPosition);
		Vector3 gun = Obj("shouqiang").transform.localEulerAngles;
		Assert.Equal(350f, gun.x, 2);
		Assert.Equal(10f, gun.y, 2);
		Transform player = Obj("Player").transform;
		Run("key a", "wait 2");
		// The third argument of Assert.Equal is the number of decimal places both values are
		// rounded to, so 0 accepts any yaw that rounds to 340.
		Assert.Equal(340f, player.localEulerAngles.y, 0);
		// Three more seconds of holding a move the yaw only to 330, where the test expects the
		// turn to rest.
		Run("wait 3", "unkey a");
		Assert.Equal(330f, player.localEulerAngles.y, 1);
		Run("key w", "wait 4", "unkey w");
		Assert.Equal(340f, player.localEulerAngles.x, 1);
		// Tilt alone leaves x at 0 for a second; only after the press at screen point 935 615 does
		// a further second of the same tilt carry the player to x 5.
		Run("tilt 1 0", "wait 1");
		Assert.Equal(0f, player.position.x, 2);
		Run("gui 935 615", "wait 1");
		Assert.Equal(5f, player.position.x, 0);
	}

	/// <summary>
	/// One shot at the head position kills outright, counts one headshot, spawns the headshot
	/// effect and scores 20, twice the 10 a body kill earns.
	/// </summary>
	[Fact]
	public void HeadShotKillsAtOnce()
	{
		ZombieDamageReceiver z = FirstZombie();
		Shoot(Head(z));
		Assert.True(z.isDead);
		Assert.Equal(1, ZombieManager.hdnum);
		Assert.NotNull(Obj("headshotted(Clone)"));
		Assert.Equal(20, playerstate.fenshu);
	}

	/// <summary>
	/// A body shot takes 35 of a fresh zombie's 100 hit points, leaving 65, and stops it for under
	/// 0.6 s, after which it walks with footStep 3; a leg shot then makes it crawl, playing crawl
	/// with footStep 2.5 by 1.2 s later.
	/// </summary>
	[Fact]
	public void BodyShotHurtsAndSlowsLegShotMakesItCrawl()
	{
		ZombieDamageReceiver z = FirstZombie();
		ZombieMovement walk = z.GetComponent<ZombieMovement>();
		Shoot(Body(z));
		Assert.Equal(65f, z.hitPoints);
		Assert.False(walk.move);
		Assert.NotNull(Obj("blood(Clone)"));
		Run("wait 0.6");
		Assert.True(walk.move);
		Assert.Equal(3f, walk.footStep);
		Shoot(Leg(z));
		Assert.True(z.iscrawling);
		Run("wait 1.2");
		Assert.Equal("crawl", z.GetComponent<Animation>().playing);
		Assert.Equal(2.5f, walk.footStep);
	}

	[Fact]
	public void ShotCostsARoundFlashesMissesAndWaitsForFireDelay()
	{
		// Aiming at 480 600 hits nothing, so the miss label appears. Two fire clicks in a row
		// spend only one round, the second falling inside the fire delay, and one onebullet clone
		// is kept per round left, so 29 remain.
		Run("click start", "mouse 480 600", "mouseup", "click fire", "click fire");
		Assert.Equal("29/30", Text("ammotext"));
		Assert.Equal(29, Engine.Live.Count(g => g.name == "onebullet(Clone)"));
		Assert.InRange(Obj("muzzle").GetComponent<Light>().intensity, 2.5f, 2.95f);
		Assert.Equal(1, Obj("muzzle").GetComponent<ParticleEmitter>().emitted);
		Assert.NotNull(Obj("spark"));
		Assert.Contains("label lablemiss: miss", Run("show"));
		Assert.Equal("pistol", Obj("pistol").GetComponent<AudioSource>().played.name);
		// After 0.6 s the flash light is out and the spark gone, and the next click fires again,
		// taking the count to 28.
		Run("wait 0.6");
		Assert.True(Obj("muzzle").GetComponent<Light>().intensity <= 0);
		Assert.Null(Obj("spark"));
		Run("click fire");
		Assert.Equal("28/30", Text("ammotext"));
	}

	[Fact]
	public void ShotgunSpraysForOneRoundAutomaticFiresWhileHeld()
	{
		// With all three lock keys set, the first change picks the 40-round automatic; half a
		// second of held fire spends four to six rounds and nothing more is spent once released.
		foreach (string key in new[] { "lock1", "lock2", "lock3" }) PlayerPrefs.SetInt(key, 1);
		Run("click start", "mouse 480 600", "mouseup", "click changegun");
		Assert.Equal("40/40", Text("ammotext"));
		Run("press autofire", "wait 0.5", "release autofire");
		int left = playerstate.ammoleft;
		Assert.InRange(left, 34, 36);
		Run("wait 0.5");
		Assert.Equal(left, playerstate.ammoleft);
		// The next change picks the eight-round gun, whose one click takes a single round off the
		// magazine but adds six to useedzidan.
		Run("click changegun");
		int shots = playerstate.useedzidan;
		Run("click fire");
		Assert.Equal("7/8", Text("ammotext"));
		Assert.Equal(shots + 6, playerstate.useedzidan);
	}

	[Fact]
	public void EmptyMagazineReloadsWithTheSpinner()
	{
		Run("click start", "mouse 480 600", "mouseup");
		for (int i = 0; i < 30; i++) Run("click fire", "wait 0.3");
		Assert.NotNull(Obj("reloadrotate"));
		Assert.Null(Obj("smallcross"));
		Assert.Equal("reload", Obj("pistol").GetComponent<AudioSource>().played.name);
		float spin = Obj("reloadrotate").transform.localEulerAngles.z;
		Run("wait 0.5");
		Assert.NotEqual(spin, Obj("reloadrotate").transform.localEulerAngles.z);
		// A fire click during the reload leaves 0/30; 1.2 s later the magazine and its thirty
		// bullet icons are back and the spinner is gone.
		Run("click fire");
		Assert.Equal("0/30", Text("ammotext"));
		Run("wait 1.2");
		Assert.Equal("30/30", Text("ammotext"));
		Assert.Equal(30, Engine.Live.Count(g => g.name == "onebullet(Clone)"));
		Assert.Null(Obj("reloadrotate"));
	}

	/// <summary>
	/// With no lock keys the change keeps the pistol. With lock1 and lock3 but not lock2, the
	/// change skips the automatic and brings the eight-round gun with eight bullet icons; one more
	/// change wraps back to the pistol, whose 29/30 from the earlier shot is kept.
	/// </summary>
	[Fact]
	public void ChangeGunTakesTheNextUnlockedGunAndWraps()
	{
		Run("click start", "click changegun");
		Assert.NotNull(Obj("pistol"));
		PlayerPrefs.SetInt("lock1", 1);
		PlayerPrefs.SetInt("lock3", 1);
		Run("mouse 480 600", "mouseup", "click fire", "click changegun");
		Assert.Null(Obj("pistol"));
		Assert.Null(Obj("automatic"));
		Assert.Equal("8/8", Text("ammotext"));
		Assert.Equal(8, Engine.Live.Count(g => g.name == "onebullet(Clone)"));
		Run("click changegun");
		Assert.NotNull(Obj("pistol"));
		Assert.Equal("29/30", Text("ammotext"));
	}

	/// <summary>
	/// A grenade at the zombie's leg costs one of three bombs, explodes on contact, shakes the
	/// camera away from its rest position, kills the zombie within 0.2 s and then lets the camera
	/// return. Thrown at the floor point (0, -1, 8), it is still flying at 0.4 s and explodes by
	/// 0.8 s.
	/// </summary>
	[Fact]
	public void GrenadeExplodesAtOnceOnAZombieAndLaterOnTheFloor()
	{
		ZombieDamageReceiver z = FirstZombie();
		Aim(Leg(z));
		Vector3 cam = Obj("mainCam").transform.localPosition;
		Run("click bomb");
		Assert.Equal(2, playerstate.bombleft);
		// Steps of one sixtieth of a second, at most 60, stop as soon as the explosion exists, so
		// the camera check catches the shake before it ends.
		for (int i = 0; i < 60 && Obj("explosion(Clone)") == null; i++) Run("wait 0.0167");
		Assert.NotNull(Obj("explosion(Clone)"));
		Assert.NotEqual(cam, Obj("mainCam").transform.localPosition);
		Run("wait 0.2");
		Assert.True(z.isDead);
		Assert.Equal(cam, Obj("mainCam").transform.localPosition);
		Run("wait 0.5");
		Aim(new Vector3(0, -1, 8));
		Run("click bomb", "wait 0.4");
		Assert.Null(Obj("explosion(Clone)"));
		Assert.Contains("grenade grenade(Clone)", Run("show"));
		Run("wait 0.4");
		Assert.NotNull(Obj("explosion(Clone)"));
	}

	/// <summary>
	/// With no bombs and 15 coins the bomb button buys one for 10, leaving 5 and showing -$10. That
	/// bomb is then thrown, and a third press with 5 coins cannot buy, shows $0 and plays the click
	/// sound.
	/// </summary>
	[Fact]
	public void BombButtonWithNoBombsBuysOneOrShowsNoMoney()
	{
		PlayerPrefs.SetInt("bomb", 0);
		PlayerPrefs.SetInt("jinqian", 15);
		Run("click start", "click bomb");
		Assert.Equal(1, playerstate.bombleft);
		Assert.Equal(5, playerstate.jinqian);
		Assert.Contains("label nomoney: -$10", Run("show"));
		Run("wait 0.6", "click bomb", "wait 0.6", "click bomb");
		Assert.Equal(0, playerstate.bombleft);
		Assert.Contains("label nomoney: $0", Run("show"));
		Assert.Equal("click", Obj("pistol").GetComponent<AudioSource>().played.name);
	}

	[Fact]
	public void ShotgunBombExplodesOnContact()
	{
		foreach (string key in new[] { "lock1", "lock3" }) PlayerPrefs.SetInt(key, 1);
		// With the eight-round gun selected, a bomb thrown at screen point 480 200 explodes within
		// 30 steps of about a sixtieth of a second and leaves no bomb clone behind.
		Run("click start", "click changegun", "mouse 480 200", "mouseup", "click bomb");
		for (int i = 0; i < 30 && Obj("explosion(Clone)") == null; i++) Run("wait 0.0167");
		Assert.NotNull(Obj("explosion(Clone)"));
		Assert.Null(Obj("bomb(Clone)"));
	}

	[Fact]
	public void BuyBombCostsTenCoins()
	{
		// The purchase takes the bomb count from three to four at once; the coins read 990 after a
		// 0.5 s wait.
		Run("click start", "click buybomb");
		Assert.Equal(4, playerstate.bombleft);
		Run("wait 0.5");
		Assert.Equal(990, playerstate.jinqian);
	}

	[Fact]
	public void ShotPickupsGiveCoinsHealthAndBombsWithARisingLabel()
	{
		// Each pickup is placed at (0, -1, 8) and shot. The coin adds 10 coins once and a +10
		// label that rises and is gone within 1.1 s; the health box lifts 50 to 60; the bomb box
		// lifts three bombs to four.
		Run("click start");
		GameObject[] pickups = ZombieManager.self.Zombie1.GetComponent<ZombieDamageReceiver>().pickups;
		Vector3 at = new Vector3(0, -1, 8);
		Object.Instantiate(pickups[0], at, Quaternion.identity);
		Shoot(at);
		Assert.Equal(1010, playerstate.jinqian);
		Assert.Contains("label addmoney: $+10", Run("show"));
		float y = Obj("addmoney").transform.localPosition.y;
		Run("wait 0.5");
		Assert.True(Obj("addmoney").transform.localPosition.y > y);
		Run("wait 0.6");
		Assert.Null(Obj("addmoney"));
		Assert.Equal(1010, playerstate.jinqian);
		playerstate.health = 50;
		Object.Instantiate(pickups[1], at, Quaternion.identity);
		Run("wait 0.3");
		Shoot(at);
		Assert.Equal(60, playerstate.health);
		Object.Instantiate(pickups[2], at, Quaternion.identity);
		Run("wait 0.3");
		Shoot(at);
		Assert.Equal(4, playerstate.bombleft);
		// Far off, where a zombie killed near its spawn drops it, one shot at the point that show prints collects it.
		Object.Instantiate(pickups[0], new Vector3(-4, -1, 29.65f), Quaternion.identity);
		// For a line such as pickup coin(Clone) (512, 300), splitting on both parentheses gives
		// "pickup coin", "Clone", " ", "512, 300", so piece 3 without its comma becomes the
		// command mouse 512 300.
		string point = Run("wait 0.3", "show").Split('\n').First(l => l.StartsWith("pickup coin")).Split('(', ')')[3];
		Run("mouse " + point.Replace(",", ""), "mouseup", "click fire");
		Assert.Equal(1020, playerstate.jinqian);
	}

	[Fact]
	public void UnpickedPickupsVanish()
	{
		// One of each pickup is placed at the same point: after 4.1 s only the bomb box remains,
		// and 6 s later none are left.
		Run("click start");
		GameObject[] pickups = ZombieManager.self.Zombie1.GetComponent<ZombieDamageReceiver>().pickups;
		foreach (GameObject p in pickups) Object.Instantiate(p, new Vector3(0, -1, 8), Quaternion.identity);
		Run("wait 4.1");
		Assert.Equal(new[] { "bombbox(Clone)" }, Engine.Live.Where(g => g.tag == "PickUp").Select(g => g.name));
		Run("wait 6");
		Assert.DoesNotContain(Engine.Live, g => g.tag == "PickUp");
	}

	[Fact]
	public void ZombieWalksItsLaneThenAttacks()
	{
		ZombieDamageReceiver z = FirstZombie();
		float start = z.transform.position.z;
		Run("wait 1");
		Assert.Equal(start - 3.5f, z.transform.position.z, 0);
		Assert.Equal("walk", z.GetComponent<Animation>().playing);
		for (int i = 0; i < 20 && playerstate.health == 100; i++) Run("wait 0.5");
		Assert.Equal(90, playerstate.health);
		Assert.Equal("attack2", z.GetComponent<Animation>().playing);
		Assert.Equal(7f, z.transform.position.z, 0);
	}

	[Fact]
	public void DeadZombieScoresCountsAndIsRemoved()
	{
		ZombieDamageReceiver z = FirstZombie();
		for (int i = 0; i < 3; i++) { Shoot(Body(z)); Run("wait 0.35"); }
		Assert.True(z.isDead);
		Assert.Contains(z.GetComponent<Animation>().playing, new[] { "dead", "dead2" });
		string shown = Run("show");
		Assert.Contains("label lablecombos: combos1", shown);
		Assert.Contains("label addscores: +10", shown);
		Assert.Equal(10, playerstate.fenshu);
		Assert.Equal("dead", z.audio.played.name);
		Run("wait 3");
		Assert.Equal(1, ZombieManager.killed);
		Assert.False(z);
	}

	[Fact]
	public void NurseThrowsKnivesThatHurtAndCanBeShotDown()
	{
		Run("click start");
		Obj("ZombieManager").SendMessage("knife");
		GameObject nurse = Obj("Zombie5(Clone)");
		for (int i = 0; i < 60 && Obj("knife(Clone)") == null; i++) Run("wait 0.2");
		Assert.True(nurse.GetComponent<NavMeshAgent>().remainingDistance <= 10);
		Run("wait 2.5");
		Assert.Equal(80, playerstate.health);
		Assert.NotNull(Obj("daoba(Clone)"));
		for (int i = 0; i < 30 && Obj("knife(Clone)") == null; i++) Run("wait 0.1");
		Run("wait 0.5");
		Shoot(Obj("knife(Clone)").transform.position);
		Run("wait 0.0167");
		Assert.NotNull(Obj("knifehit(Clone)"));
		Run("wait 3");
		Assert.Equal(80, playerstate.health);
	}

	[Fact]
	public void GameOverShowsStatsSavesRecordsAndStops()
	{
		PlayerPrefs.SetInt("fenshumax1", 90);
		PlayerPrefs.SetInt("fenshumax2", 70);
		PlayerPrefs.SetInt("fenshumax3", 50);
		ZombieDamageReceiver z = FirstZombie();
		Shoot(Body(z));
		playerstate.fenshu = 80;
		playerstate.health = 10;
		for (int i = 0; i < 30 && playerstate.health > 0; i++) Run("wait 0.5");
		string shown = Run("show");
		foreach (string line in new[] { "label govermoney: 1000", "label shadishu: 0", "label headshots: 0", "label usedbomb: 100%", "label wavetext: 1", "label gofenshu: 80" })
			Assert.Contains(line, shown);
		Assert.Equal(new[] { 90, 80, 70 }, new[] { "fenshumax1", "fenshumax2", "fenshumax3" }.Select(k => PlayerPrefs.GetInt(k, 0)));
		Assert.Equal(100, PlayerPrefs.GetInt("rate1", 0));
		Assert.Contains("Adunion4Unity.showInterstitialAd(gamegift)", Printed);
		Assert.Equal(0f, Time.timeScale);
		Assert.Null(Obj("fire"));
		Run("click quit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void PauseShowsStatsAndSavesBackResumes()
	{
		Run("click start", "mouse 480 600", "mouseup", "click fire", "click buybomb", "click pause");
		string shown = Run("show");
		foreach (string line in new[] { "label scorestext: 0", "label hitratetext: 0%", "label killedzombietext: 0", "label deathwavetext: 1", "label pausemoney: 990" })
			Assert.Contains(line, shown);
		Assert.DoesNotContain("label healthtext", shown);
		Assert.Equal(990, PlayerPrefs.GetInt("jinqian", 0));
		Assert.Equal(4, PlayerPrefs.GetInt("bomb", 0));
		Assert.Equal(0f, Time.timeScale);
		Assert.True(DragCross.pause);
		Assert.Contains("Adunion4Unity.showInterstitialAd(gamepause)", Printed);
		Run("click back");
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Obj("Panelpause"));
		Assert.Null(Obj("lablecombos"));
		Run("click pause");
		playerstate.health = 0;
		Run("click back");
		Assert.NotNull(Obj("Panelpause"));
	}

	[Fact]
	public void PauseQuitSavesCoinsAndEnds()
	{
		Run("click start", "click buybomb", "click pause");
		PlayerPrefs.SetInt("jinqian", 0);
		Run("click quit");
		Assert.Equal(990, PlayerPrefs.GetInt("jinqian", 0));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void EndlessMusicLoops()
	{
		Assert.Contains("sound shiwai", Run("click start", "wait 1", "show"));
	}

	[Fact]
	public void EffectsRemoveThemselves()
	{
		// A shot at the floor point (0, -1, 8) leaves a dust effect that is gone within 0.25 s.
		Run("click start");
		Aim(new Vector3(0, -1, 8));
		Run("click fire");
		Assert.NotNull(Obj("dust(Clone)"));
		Run("wait 0.25");
		Assert.Null(Obj("dust(Clone)"));
	}
}
