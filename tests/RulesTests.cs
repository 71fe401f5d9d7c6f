/*
 * Checks the rules behind the game's jobs by driving the manager and zombies directly: sending
 * messages such as ApplyDamage, putong or smallboss, placing Zombie1 clones at chosen depths,
 * stepping single frames with Host.Frames and reading static counters on ZombieManager and
 * playerstate. Kill and Spawn are the shared helpers. Kill's 10000 damage is far above the 100 hit
 * points a fresh zombie is shown to have, so one call kills.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RulesTests : Play
{
	static void Kill(GameObject zombie) { zombie.SendMessage("ApplyDamage", new object[] { 10000, false, null }, SendMessageOptions.RequireReceiver); }

	[Fact]
	public void WavesSpawnTheirMixOnAShorteningStep()
	{
		Run("click start");
		List<List<string>> names = new List<List<string>>();
		List<List<float>> times = new List<List<float>>();
		HashSet<GameObject> seen = new HashSet<GameObject>();
		List<GameObject> spawned = new List<GameObject>();
		List<string> banners = new List<string>();
		// Runs until ZombieManager.i reaches 6, or at most 60 × 400 frames. Each frame also kills
		// the zombies found on the frame before and files newly seen ones by wave; HashSet.Add is
		// true only the first time, so Where(seen.Add) keeps only new zombies.
		for (int f = 0; f < 60 * 400 && ZombieManager.i < 6; f++)
		{
			Host.Frames(1);
			if (Obj("wave") != null && !banners.Contains(Text("wave"))) banners.Add(Text("wave"));
			spawned.ForEach(Kill);
			spawned = ZombieManager.zombieArray.Cast<GameObject>().Where(seen.Add).ToList();
			foreach (GameObject z in spawned)
			{
				while (names.Count <= ZombieManager.i) { names.Add(new List<string>()); times.Add(new List<float>()); }
				names[ZombieManager.i].Add(z.name.Replace("(Clone)", ""));
				times[ZombieManager.i].Add(Time.time);
			}
		}
		// Six waves of 6, 7, 8, 9, 15 and 18 zombies, with seven banner texts in order.
		Assert.Equal(new[] { 6, 7, 8, 9, 15, 18 }, names.Select(w => w.Count));
		Assert.Equal(new[] { "wave1", "wave2", "wave3", "wave4", "wave5", "wave6", "wave7" }, banners);
		string[] lane = { "Zombie1", "Zombie2", "Zombie3" };
		// The first two waves and the first seven of the third use only the three lane zombies;
		// later waves end with Zombie5, Zombie4 or Zombie6 and place Zombie4 at fixed positions.
		Assert.All(names[0].Concat(names[1]).Concat(names[2].Take(7)), n => Assert.Contains(n, lane));
		Assert.Equal("Zombie5", names[2].Last());
		Assert.Equal("Zombie4", names[3].Last());
		Assert.InRange(names[3].Count(n => n == "Zombie5"), 0, 2);
		Assert.Equal("Zombie4", names[4][5]);
		Assert.Equal("Zombie4", names[5][6]);
		Assert.Equal("Zombie6", names[4].Last());
		Assert.Equal("Zombie6", names[5].Last());
		// Spawn gaps shrink by 0.5 s a wave, from 5 s in the first to 2.5 s in the sixth, each
		// allowed to run up to 0.2 s longer.
		for (int w = 0; w < 6; w++)
		{
			float step = 5f - 0.5f * w;
			for (int k = 1; k < times[w].Count; k++) Assert.InRange(times[w][k] - times[w][k - 1], step, step + 0.2f);
		}
	}

	static GameObject Spawn(float z) { return (GameObject)Object.Instantiate(ZombieManager.self.Zombie1, new Vector3(0, 0, z), Quaternion.identity); }

	[Fact]
	public void OnlyAPenetratingGunHitsTheZombieBehind()
	{
		PlayerPrefs.SetInt("lock1", 1);
		PlayerPrefs.SetInt("lock2", 1);
		Run("click start");
		ZombieDamageReceiver front = Spawn(10).GetComponent<ZombieDamageReceiver>(), back = Spawn(14).GetComponent<ZombieDamageReceiver>();
		Run("wait 0.1");
		Shoot(Body(front));
		Assert.Equal(new[] { 65f, 100f }, new[] { front.hitPoints, back.hitPoints });
		Run("wait 0.6", "click changegun", "press autofire", "release autofire");
		Assert.Equal(new[] { 40f, 75f }, new[] { front.hitPoints, back.hitPoints });
	}

	[Fact]
	public void OneDeadZombieInTenDropsAPickupMostlyBombs()
	{
		Run("click start");
		List<GameObject> zombies = Enumerable.Range(0, 200).Select(k => Spawn(20)).ToList();
		Run("wait 0.1");
		zombies.ForEach(Kill);
		Run("wait 3.1");
		string[] drops = Engine.Live.Where(g => g.tag == "PickUp").Select(g => g.name).ToArray();
		Assert.InRange(drops.Length, 10, 30);
		Assert.True(drops.Count(n => n == "bombbox(Clone)") > drops.Length / 2);
		Assert.Contains("coin(Clone)", drops);
		Assert.Contains("health(Clone)", drops);
	}

	[Fact]
	public void ScoreIsTenTimesTheComboAndTwentyForAHeadshot()
	{
		Run("click start");
		for (int k = 0; k < 3; k++) Obj("ZombieManager").SendMessage("putong");
		Run("wait 0.1");
		ZombieDamageReceiver[] z = All<ZombieDamageReceiver>();
		Kill(z[0].gameObject);
		Kill(z[1].gameObject);
		Assert.Equal(30, playerstate.fenshu);
		z[2].SendMessage("HeadShotDead", Head(z[2]), SendMessageOptions.RequireReceiver);
		Assert.Equal(90, playerstate.fenshu);
		Assert.Equal("+60", Text("addscores"));
		ZombieManager.self.ShowMiss();
		Assert.Equal(0, playerstate.combos);
		Assert.Equal(3, ZombieManager.maxcombos);
	}

	[Fact]
	public void HitRateWithNoShotsIsZeroAndGameOverComesOnce()
	{
		Run("click start", "click pause");
		Assert.Equal("0%", Text("hitratetext"));
		Run("click back");
		object[] hit = { 100, false };
		Obj("Player").SendMessage("ApplyDamage", hit, SendMessageOptions.RequireReceiver);
		Assert.Equal("0", Text("usedbomb"));
		Obj("Player").SendMessage("ApplyDamage", hit, SendMessageOptions.RequireReceiver);
		Assert.Single(Printed.Split('\n'), l => l.Contains("gamegift"));
	}

	[Fact]
	public void PickupsAndPurchasesStopAtTheirCaps()
	{
		Run("click start", "wait 0.1");
		GameObject[] pickups = ZombieManager.self.Zombie1.GetComponent<ZombieDamageReceiver>().pickups;
		playerstate.health = 95;
		((GameObject)Object.Instantiate(pickups[1])).SendMessage("Interact");
		Assert.Equal(100, playerstate.health);
		Assert.Equal("+5", Text("addhealth"));
		playerstate.bombleft = 149;
		((GameObject)Object.Instantiate(pickups[2])).SendMessage("Interact");
		Assert.Equal(149, playerstate.bombleft);
		Assert.Null(Obj("addbomb"));
		Run("click buybomb");
		Assert.Equal(150, playerstate.bombleft);
		Run("click buybomb");
		Assert.Equal(150, playerstate.bombleft);
		Assert.Equal(990, playerstate.jinqian);
		playerstate.bombleft = 0;
		playerstate.jinqian = 9;
		Run("click buybomb");
		Assert.Equal(0, playerstate.bombleft);
	}

	[Fact]
	public void BossShakesTheCameraThenHitsHalfASecondLater()
	{
		Run("click start");
		Obj("ZombieManager").SendMessage("smallboss");
		Transform cam = Obj("mainCam").transform;
		Vector3 home = cam.localPosition;
		for (int i = 0; i < 1200 && cam.localPosition.Equals(home); i++) Host.Frames(1);
		Assert.Equal("attack", Obj("Zombie4(Clone)").GetComponent<Animation>().playing);
		Assert.Equal(100, playerstate.health);
		Run("wait 0.5");
		Assert.Equal(80, playerstate.health);
	}
}
