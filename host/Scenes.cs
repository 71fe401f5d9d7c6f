/*
 * Builds the menu and the game scene in code for Engine.Build, which calls Levels[level] while
 * loading is set, so no Awake runs until the builder returns. Small helpers make named objects at
 * local positions under a parent, then add colliders, labels, blank clips and buttons that forward
 * messages through UIButtonMessage. Each builder first makes an inactive "prefabs" root. Objects
 * under it are templates: they get no Start or Update and Show skips them. Game then wires the
 * player, HUD, pause and game-over panels, the wave manager, spawn points, pickups, projectiles,
 * zombies and guns by filling the fields the scripts read.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The menu (level 0) and the game (level 1), made in code as the scenes and their prefabs would
/// hold them: every object, component and field that the scripts read. Prefabs are kept under an
/// inactive holder. Art and sound are blank placeholders: named clips and objects, nothing in them.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The index is the level number: 0 builds the menu and 1 the game.
	/// </summary>
	public static readonly Action[] Levels = { Menu, Game };

	static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		// A null parent makes a root object, and Build removes every root that is not kept,
		// children included, when the next level loads.
		if (parent != null) g.transform.parent = parent.transform;
		// Positions are local: the UI root sits at y -10000, far from the 3D world at the origin.
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static T Add<T>(string name, GameObject parent, float x = 0, float y = 0, float z = 0) where T : Component
	{
		return Obj(name, parent, x, y, z).AddComponent<T>();
	}

	static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel l = Add<UILabel>(name, parent);
		l.text = text;
		return l;
	}

	/// <summary>
	/// A null function gives a bare collider with no message. The caller then adds its own script,
	/// which receives the OnClick that Host sends.
	/// </summary>
	static GameObject Button(string name, GameObject parent, GameObject target, string function,
		UIButtonMessage.Trigger trigger = UIButtonMessage.Trigger.OnClick, bool children = false)
	{
		GameObject g = Obj(name, parent);
		g.AddComponent<BoxCollider>();
		if (function != null) Message(g, target, function, trigger, children);
		return g;
	}

	static void Message(GameObject g, GameObject target, string function, UIButtonMessage.Trigger trigger, bool children)
	{
		// With a null target, UIButtonMessage sends to the button's own object.
		UIButtonMessage m = g.AddComponent<UIButtonMessage>();
		m.target = target;
		m.functionName = function;
		m.trigger = trigger;
		m.includeChildren = children;
	}

	/// <summary>
	/// A named but empty clip; Show reports sounds by this name.
	/// </summary>
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	static T Box<T>(GameObject g, Vector3 size) where T : Component
	{
		// Adds the sized collider, then the script, and returns the script.
		g.AddComponent<BoxCollider>().size = size;
		return g.AddComponent<T>();
	}

	static Animation Clips(GameObject g, params string[] names)
	{
		Animation a = g.AddComponent<Animation>();
		// Each clip is registered under its own name, so CrossFade("walk") and the like find it.
		foreach (string n in names) a.AddClip(new AnimationClip { name = n }, n);
		return a;
	}

	/// <summary>
	/// Returns the same object so calls can be chained. The whole subtree stays out of Live and out
	/// of the frame loop until it is activated.
	/// </summary>
	static GameObject Inactive(GameObject g) { g.SetActive(false); return g; }

	public static void Menu()
	{
		// The AudioManager is built under the inactive holder, so it stays asleep here; MainUI
		// only gets a reference to it.
		GameObject prefabs = Inactive(Obj("prefabs", null));
		GameObject audioManager = Obj("AudioManager", prefabs);
		audioManager.AddComponent<AudioManager>();
		AudioSource music = audioManager.AddComponent<AudioSource>();
		music.clip = Clip("menu");
		music.loop = true;

		GameObject panel = Obj("Panel", Obj("Camera", Obj("UI Root (2D)", null, 0, -10000)));
		MainUI ui = Obj("MainUI", null).AddComponent<MainUI>();
		ui.audioManager = audioManager;
		ui.moneylabel = Label("coins", panel);
		ui.smallexit = Inactive(Obj("smallexit", panel));
		// Each button's name is also the method sent to MainUI: "click start" sends "start" to it.
		foreach (string b in new[] { "start", "moregame", "exit", "gift" }) Button(b, panel, ui.gameObject, b);
		// These two buttons sit under the inactive smallexit group, so they do nothing until that
		// group is activated.
		foreach (string b in new[] { "quit", "no" }) Button(b, ui.smallexit, ui.gameObject, b);
	}

	public static void Game()
	{
		GameObject prefabs = Inactive(Obj("prefabs", null));
		GameObject camera = Obj("Camera", Obj("UI Root (2D)", null, 0, -10000));
		GameObject panelmain = Obj("Panelmain", camera);
		GameObject hud = Obj("anchortopleft", panelmain);

		// The player, its camera, the knife target and the guns.
		GameObject player = Obj("Player", null);
		player.tag = "Player";
		// Layers: the player is 8, its two hit boxes 9 and the zombies 10.
		player.layer = 8;
		player.AddComponent<CharacterController>();
		player.AddComponent<PlayerHealth>();
		camerarotate yaw = player.AddComponent<camerarotate>();
		// Limits for the three camera-turning scripts: yaw ±30, pitch ±20, roll ±10.
		yaw.min = -30; yaw.max = 30;
		camerarotatex pitch = player.AddComponent<camerarotatex>();
		pitch.min = -20; pitch.max = 20;
		camerarotatez roll = player.AddComponent<camerarotatez>();
		roll.min = -10; roll.max = 10;
		player.AddComponent<playermove>();
		// The camera sits 0.8 above the player's origin.
		Camera cam = Add<Camera>("mainCam", player, 0, 0.8f);
		cam.tag = "MainCamera";
		cam.gameObject.AddComponent<camerashake>();
		GameObject cube = Obj("Cube", player);
		// Cube is a body-sized box. Cube1 is a wide thin board 0.7 in front at camera height, and
		// the nurse's knives aim at it.
		cube.AddComponent<BoxCollider>().size = new Vector3(1.2f, 2, 1.2f);
		cube.layer = 9;
		GameObject cube1 = Obj("Cube1", player, 0, 0.8f, 0.7f);
		cube1.AddComponent<BoxCollider>().size = new Vector3(2, 2, 0.2f);
		cube1.layer = 9;

		// HUD
		playerstate ps = camera.AddComponent<playerstate>();
		// This one UIPanel is shared with ZombieManager through zm.b1.
		ps.b1 = panelmain.AddComponent<UIPanel>();
		ps.player = player;
		ps.healthtext = Label("healthtext", hud);
		ps.ammotext = Label("ammotext", hud);
		ps.bombshu = Label("bombshu", hud);
		ps.jinqianshu = Label("jinqianshu", hud);
		ps.fenshuzhi = Label("fenshuzhi", hud);
		ps.healthbar = Add<UISlider>("healthbar", hud);
		UITexture firecross = Add<UITexture>("firecross", hud);
		ps.firecross = firecross.gameObject;
		UITexture smallcross = Add<UITexture>("smallcross", hud);
		UISprite reload = Add<UISprite>("reloadrotate", hud);
		reload.gameObject.AddComponent<reloadrotate>();
		// The spinner is deactivated after its script is added, so reloadrotate sleeps until it is
		// shown.
		Inactive(reload.gameObject);
		UITexture spark = Add<UITexture>("spark", hud);
		GameObject danjia = Obj("danjia", hud);
		UILabel addbomb = Label("addbomb", hud), addhealth = Label("addhealth", hud), addmoney = Label("addmoney", hud),
			addscores = Label("addscores", hud), nomoney = Label("nomoney", hud);
		GameObject combo = Obj("combo", hud);
		// The floating labels and the combo group start hidden; selfhide hides them again when
		// their tweens end.
		foreach (GameObject g in new[] { addbomb.gameObject, addhealth.gameObject, addmoney.gameObject, addscores.gameObject, nomoney.gameObject, combo })
			Inactive(g).AddComponent<selfhide>();
		UILabel lablecombos = Label("lablecombos", combo);
		UISprite combobg = Add<UISprite>("combobg", combo);
		GameObject bigwave = Obj("bigwave", hud);
		UILabel wave = Label("wave", bigwave);
		UILabel lablemiss = Label("lablemiss", hud, "miss");

		// The pause panel.
		GameObject panelpause = Inactive(Obj("Panelpause", camera));
		ps.pause1 = panelpause;
		ps.scorestext = Label("scorestext", panelpause);
		ps.combotext = Label("combotext", panelpause);
		ps.hitratetext = Label("hitratetext", panelpause);
		ps.killedzombietext = Label("killedzombietext", panelpause);
		ps.headshottext = Label("headshottext", panelpause);
		ps.deathwavetext = Label("deathwavetext", panelpause);
		ps.pausemoney = Label("pausemoney", panelpause);
		ps.jinqianP = Label("jinqianP", panelpause);
		// The OnClick from Host reaches every script on the button, here backbutton, which gets
		// the panels and labels it toggles.
		backbutton back = Button("back", panelpause, null, null).AddComponent<backbutton>();
		back.Panelmain = panelmain;
		back.Panelpause = panelpause;
		back.addbomb = addbomb; back.addhealth = addhealth; back.addmoney = addmoney;
		back.nomoney = nomoney; back.addscore = addscores;
		back.wave = bigwave; back.combo = combo;
		// There are two objects named "quit", here and on the game-over panel; both start inside
		// inactive panels.
		Button("quit", panelpause, null, null).AddComponent<quit>();

		// The game-over panel and the wave manager.
		GameObject panelgameover = Inactive(Obj("Panelgameover", camera));
		ps.jinqianG = Label("jinqianG", panelgameover);
		GameObject managerObject = Obj("ZombieManager", null);
		ZombieManager zm = managerObject.AddComponent<ZombieManager>();
		zm.panelgameover = panelgameover;
		zm.govermoney = Label("govermoney", panelgameover);
		zm.shadishu = Label("shadishu", panelgameover);
		zm.headshots = Label("headshots", panelgameover);
		zm.combos = Label("combos", panelgameover);
		zm.usedbomb = Label("usedbomb", panelgameover);
		zm.wavetext = Label("wavetext", panelgameover);
		zm.fenshuzhi = Label("gofenshu", panelgameover);
		// Sends "moregame" to the ZombieManager's object.
		Button("moregame", panelgameover, managerObject, "moregame");
		Button("quit", panelgameover, null, null).AddComponent<quitbutton>();
		zm.lablemiss = lablemiss; zm.lablecombos = lablecombos; zm.wave = wave;
		zm.addbomb = addbomb; zm.addmoney = addmoney; zm.addscores = addscores; zm.addhealth = addhealth; zm.nomoney = nomoney;
		zm.combobg = combobg; zm.b1 = ps.b1; zm.bigwave = bigwave; zm.combo = combo;
		zm.target = player.transform;
		zm.lou1 = Clip("1lou"); zm.lou2 = Clip("2lou"); zm.shiwai = Clip("shiwai");
		AudioSource music = managerObject.AddComponent<AudioSource>();
		// The outdoor clip also plays, looping, as the game music.
		music.clip = zm.shiwai;
		music.loop = true;
		Obj("SceneManager", null).AddComponent<SceneManager>();
		// The floor's centre is at y -1.1 and it is 0.2 thick, so its top is at y -1.0.
		Obj("Floor", null, 0, -1.1f).AddComponent<BoxCollider>().size = new Vector3(200, 0.2f, 200);
		for (int i = 0; i < 5; i++)
		{
			// Five lanes at x = 4i - 8 (-8, -4, 0, 4, 8) and z 30, turned 180° to face back toward
			// the player at the origin. Each lane's line object sits at z 4.
			zm.zombiepoint[i] = Obj("zombiepoint" + (i + 1), null, 4 * i - 8, 0, 30).transform;
			zm.zombiepoint[i].rotation = Quaternion.Euler(0, 180, 0);
			Obj("line" + (i + 1), null, 4 * i - 8, 0, 4);
		}
		// Nurse points at x -6, 0 and 6, with z 25 except for the middle one at 27. The nurse spot
		// is 10 in front of the player.
		for (int i = 0; i < 3; i++) zm.nursepoint[i] = Obj("nursepoint" + (i + 1), null, 6 * i - 6, 0, i == 1 ? 27 : 25).transform;
		Transform nursespot = Obj("nursespot", null, 0, 0, 10).transform;

		// Prefabs: effects and HUD pieces.
		GameObject blood = Effect("blood", prefabs), dust = Effect("dust", prefabs), knifehit = Effect("knifehit", prefabs);
		GameObject explosion = Effect("explosion", prefabs);
		// Each explosion clone hurts the zombies within its radius when it starts.
		explosion.AddComponent<bombdamage>();
		GameObject daoba = Add<UITexture>("daoba", prefabs).gameObject, headshotted = Add<UITexture>("headshotted", prefabs).gameObject;
		GameObject onebullet = Add<UISprite>("onebullet", prefabs).gameObject, bulletke = Add<UISprite>("bulletke", prefabs).gameObject;

		Vector3 pickupSize = new Vector3(0.6f, 0.6f, 0.6f);
		CoinPickup coin = Box<CoinPickup>(Obj("coin", prefabs), pickupSize);
		coin.addmoney = addmoney; coin.firecross = firecross.gameObject;
		HealthPickup health = Box<HealthPickup>(Obj("health", prefabs), pickupSize);
		health.addhealth = addhealth; health.firecross = firecross.gameObject;
		BombPickup bombbox = Box<BombPickup>(Obj("bombbox", prefabs), pickupSize);
		bombbox.addbomb = addbomb; bombbox.firecross = firecross.gameObject;
		// Every zombie's receiver shares this array through r.pickups.
		GameObject[] pickups = { coin.gameObject, health.gameObject, bombbox.gameObject };
		foreach (GameObject p in pickups)
		{
			p.tag = "PickUp";
			p.GetComponent<BoxCollider>().center = new Vector3(0, pickupSize.y / 2, 0); // on the floor, not half under it
		}

		Vector3 small = new Vector3(0.3f, 0.3f, 0.3f);
		Grenade grenade = Box<Grenade>(Obj("grenade", prefabs), small);
		grenade.explosion = explosion.transform;
		// The guns take the Rigidbody of these, not the object (see f.projectile).
		grenade.gameObject.AddComponent<Rigidbody>();
		bombcollision bomb = Box<bombcollision>(Obj("bomb", prefabs), small);
		bomb.explosionPrefab = explosion.transform;
		bomb.gameObject.AddComponent<Rigidbody>();

		Flyknife knife = Box<Flyknife>(Obj("knife", prefabs), new Vector3(0.4f, 0.4f, 0.4f));
		knife.daoba = daoba; knife.knifehit = knifehit; knife.cam = cam;
		knife.collisonsound = new[] { Clip("knifehit") };
		// Without gravity the knife flies straight at the velocity knifethrow gives it.
		knife.gameObject.AddComponent<Rigidbody>().useGravity = false;
		knife.gameObject.AddComponent<AudioSource>();

		// Prefabs: the zombies.
		Func<string, float, int, GameObject> zombie = (name, hitPoints, damage) =>
		{
			GameObject z = Obj(name, prefabs);
			z.tag = "Enemy";
			z.layer = 10;
			CharacterController body = z.AddComponent<CharacterController>();
			body.radius = 0.3f; body.height = 1.2f;
			z.AddComponent<BulletPenetration>();
			// The clip names the zombie scripts cross-fade between.
			Clips(z, "walk", "run", "crawl", "hitted", "idle", "fall", "falldead", "dead", "dead2", "attack", "attack2", "fallattack", "zadi");
			z.AddComponent<AudioSource>();
			Add<ParticleSystem>("headblood", z);
			ZombieDamageReceiver r = z.AddComponent<ZombieDamageReceiver>();
			r.hitPoints = hitPoints;
			// One blood template serves all three effect fields.
			r.particles = r.deadparticles = r.headparticles = blood;
			// The overhead health bar sits 1.2 above the zombie's origin.
			r.healthbar = Add<UISlider>("healthbar", z, 0, 1.2f);
			r.firecross = firecross;
			r.addscores = addscores;
			r.headshotted = headshotted;
			r.deathSound = Clip("dead");
			r.headshotsound = Clip("headshot");
			r.pickups = pickups;
			r.deadname = "dead";
			// The head is 0.8 above the origin and the leg, where there is one, 0.8 below. Show
			// prints both.
			r.myHead = Obj("head", z, 0, 0.8f);
			Box<headshot>(r.myHead, new Vector3(0.4f, 0.4f, 0.4f)).tag = "head";
			if (name == "Zombie5") return z;
			GameObject leg = Obj("leg", z, 0, -0.8f);
			leg.tag = "leg";
			leg.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.4f, 0.5f);
			z.AddComponent<ZombieMovement>();
			ZombieAttack a = z.AddComponent<ZombieAttack>();
			a.target = player.transform;
			// The damage is read only through ZombieAttack, so Zombie5's 0 never reaches it.
			a.damage = damage;
			a.attackTime = 1.5f;
			return z;
		};
		// Zombies 1–3 have 100 hit points and deal 10; Zombie4 has 500 and deals 20; Zombie6 has
		// 1000 and deals 30.
		zm.Zombie1 = zombie("Zombie1", 100, 10);
		zm.Zombie2 = zombie("Zombie2", 100, 10);
		zm.Zombie3 = zombie("Zombie3", 100, 10);
		zm.Zombie4 = zombie("Zombie4", 500, 20);
		zm.Zombie6 = zombie("Zombie6", 1000, 30);
		// Added after the factory returns, so only Zombie6 carries bigboss.
		zm.Zombie6.AddComponent<bigboss>();
		zm.Zombie5 = zombie("Zombie5", 60, 0);
		zm.Zombie5.AddComponent<NavMeshAgent>().speed = 3f;
		zm.Zombie5.AddComponent<NavMeshMove>().NavMeshTransforms = new[] { nursespot };
		knifethrow thrower = zm.Zombie5.AddComponent<knifethrow>();
		thrower.knife = knife.gameObject;
		// Knives aim at the thin board in front of the camera rather than at the player's origin.
		thrower.target = cube1.transform;

		// The gun holder and its three guns.
		GunLook look = Obj("shouqiang", player, 0.3f, 0.5f, 0.5f).AddComponent<GunLook>();
		ps.shouqiang = look.gameObject;
		look.firecross = firecross.gameObject; look.smallcross = smallcross; look.reloadrotate = reload;
		string[] names = { "pistol", "automatic", "shotgun" };
		// Three guns with values by index. The pistol has 30 ammo, 35 damage, a 0.3 s delay and a
		// 1.5 s reload. The automatic has 40, 25, 0.1 s and 2 s, with penetration 1 and autofire.
		// The shotgun has 8, 30, 0.8 s and 2.5 s, and sprays 6.
		for (int i = 0; i < 3; i++)
		{
			GameObject g = Obj(names[i], look.gameObject);
			look.gun[i] = g;
			gunfire f = g.AddComponent<gunfire>();
			f.first = true;
			f.ammo = new[] { 30, 40, 8 }[i];
			f.damage = new[] { 35, 25, 30 }[i];
			f.firedelay = new[] { 0.3f, 0.1f, 0.8f }[i];
			f.reloadtime = new[] { 1.5f, 2f, 2.5f }[i];
			f.penetrateVal = new[] { 0, 1, 0 }[i];
			f.autofire = i == 1;
			f.spraygun = i == 2;
			f.spraynum = 6;
			f.gfiresound = Clip(names[i]); f.reloadsound = Clip("reload"); f.buttonclick = Clip("click");
			f.firecross = firecross.gameObject; f.smallcross = smallcross; f.reloadrotate = reload; f.spark = spark;
			f.nomoney = nomoney; f.ammotext = ps.ammotext; f.danjia = danjia;
			f.onebullet = onebullet; f.bulletke = bulletke;
			f.weaponCam = cam;
			f.particle_concrete = dust; f.particle_blood = blood;
			f.player = player; f.cube = cube;
			// The shotgun launches the bomb template; the other two launch the grenade.
			f.projectile = (i == 2 ? bomb.gameObject : grenade.gameObject).GetComponent<Rigidbody>();
			f.launchPos = Obj("launch", g, 0, 0, 0.5f).transform;
			g.AddComponent<MuzzleFlash>();
			g.AddComponent<AudioSource>().playOnAwake = false;
			Clips(g, "Fire", "Reload");
			GameObject muzzle = Obj("muzzle", g, 0, 0, 0.4f);
			muzzle.AddComponent<Light>();
			muzzle.AddComponent<FadeLightInstant>().fadeTime = 0.5f;
			muzzle.AddComponent<ParticleEmitter>();
		}

		// The buttons.
		Button("fire", hud, look.gameObject, "fire", UIButtonMessage.Trigger.OnClick, true);
		Button("bomb", hud, look.gameObject, "bomb", UIButtonMessage.Trigger.OnClick, true);
		GameObject autofire = Button("autofire", hud, look.gameObject, "secondfireon", UIButtonMessage.Trigger.OnPress, true);
		// One button carries two messages. The press sends secondfireon and the release
		// secondfireoff, because each UIButtonMessage acts only on its own trigger.
		Message(autofire, look.gameObject, "secondfireoff", UIButtonMessage.Trigger.OnRelease, true);
		// Not broadcast: only the holder's own scripts receive changegun.
		Button("changegun", hud, look.gameObject, "changegun");
		// Pause and buybomb go to the HUD camera, where playerstate lives.
		Button("pause", hud, camera, "pause");
		Button("buybomb", hud, camera, "buybomb");
	}

	static GameObject Effect(string name, GameObject prefabs)
	{
		GameObject g = Obj(name, prefabs);
		// Effects are empty templates holding only a tracer.
		g.AddComponent<tracer>();
		return g;
	}
}
