/*
 * Builds small levels directly in code, a camera with the game controller and a player plus
 * enemies, bullets, mortars, guns and a showroom, and checks their behaviour while the engine
 * steps time. The helpers create objects inactive, fill their fields through set as the Inspector
 * would and leave activation to the test, so components start with their values in place. Prefabs
 * sit under an inactive holder so that only instantiated copies run. Each test builds its own
 * scene and advances it with Engine.Run and Engine.Step.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class EnemiesWeaponsAndShowroomTests : GameTest
{
	// A scene object, inactive until the test has set its fields as the Inspector would.
	static GameObject obj(string name, float x, float y, params Type[] types)
	{
		GameObject g = new GameObject(name);
		// Deactivated before any component is added, so no Awake or OnEnable runs until the test
		// activates the object after filling its fields.
		g.SetActive(false);
		g.transform.position = new Vector3(x, y, 0);
		foreach (Type t in types) g.AddComponent(t);
		return g;
	}

	static GameObject child(GameObject parent, string name, float x, params Type[] types)
	{
		GameObject g = new GameObject(name);
		// worldPositionStays false makes x local, so a shoot place at 1.5 stays 1.5 along its
		// owner's x axis wherever the owner is; the child itself stays active and follows its
		// parent.
		g.transform.SetParent(parent.transform, false);
		g.transform.localPosition = new Vector3(x, 0, 0);
		foreach (Type t in types) g.AddComponent(t);
		return g;
	}

	// A prefab: under an inactive holder, so only its copies run.
	static GameObject prefab(string name, params Type[] types)
	{
		GameObject g = obj(name, 0, 0, types);
		g.transform.SetParent(new GameObject("Prefabs").transform);
		// The holder is turned off before g is set active, so g is active in itself but not in the
		// hierarchy: its components never start, while copies made with Instantiate come out
		// active.
		g.transform.parent.gameObject.SetActive(false);
		g.SetActive(true);
		return g;
	}

	/// <summary>
	/// Fetches an existing component instead of adding one, then writes each name and value into
	/// it; used both to configure and to look up components.
	/// </summary>
	static T comp<T>(GameObject g, params (string, object)[] fields) where T : Component
	{
		T c = g.GetComponent<T>();
		foreach (var f in fields) set(c, f.Item1, f.Item2);
		return c;
	}

	// The level's camera and an inactive player.
	static GameController mission()
	{
		GameObject cam = obj("Camera", 0, 0, typeof(Camera), typeof(CameraFollow), typeof(GameController), typeof(ClonesController));
		cam.SetActive(true);
		GameController gc = cam.GetComponent<GameController>();
		// The self-aiming gun test later looks in this record's moves for the stop of the second
		// gun.
		gc.currentRecord = new MovmentRecord(0);
		// The player stays inactive so each test can add parts first; with 100 health, one
		// 5-damage bullet shows as 95.
		gc.player = obj("Player", 0, 0, typeof(BoxCollider2D), typeof(Animator), typeof(UnitPositionTracker), typeof(UnitHeightOffset), typeof(HealthCounter));
		comp<HealthCounter>(gc.player, ("health", 100));
		comp<UnitHeightOffset>(gc.player, ("yOffset", 1f));
		return gc;
	}

	static GameObject bullet(string name, params Type[] types)
	{
		// No gravity and a trigger collider make every bullet fly straight and report overlaps
		// instead of bouncing.
		GameObject b = prefab(name, new[] { typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer) }.Concat(types).ToArray());
		comp<Rigidbody2D>(b, ("gravityScale", 0f));
		comp<BoxCollider2D>(b, ("isTrigger", true));
		return b;
	}

	static GameObject playerBullet()
	{
		GameObject b = bullet("Bullet", typeof(BulletManager));
		// Deals 5 damage over at most 8 units; poolable lets the shooter reuse the same object, as
		// the bullet test checks.
		comp<BulletManager>(b, ("speed", 20f), ("damage", 5), ("travelDistance", 8f), ("poolable", true));
		return b;
	}

	// An inactive enemy soldier facing left, firing 5-damage bullets.
	static GameObject enemy(float x, float shootDistance)
	{
		GameObject e = obj("Enemy", x, 0, typeof(BoxCollider2D), typeof(Animator), typeof(HealthCounter), typeof(SoldierEnemyShooting), typeof(SoldierEnemyController));
		// A y rotation of 180 faces the soldier left; the first test expects 0 once it turns to a
		// player on its right.
		e.transform.localEulerAngles = new Vector3(0, 180, 0);
		GameObject b = bullet("EnemyBullet", typeof(BulletEnemyManager));
		// At 20 units per second for 0.5 s an enemy bullet reaches about 10 units.
		comp<BulletEnemyManager>(b, ("speed", 20f), ("damage", 5), ("flightTime", 0.5f));
		comp<HealthCounter>(e, ("health", 20));
		comp<SoldierEnemyShooting>(e, ("bulletPrefab", b), ("shootPlace", child(e, "ShootPlace", 1.5f)), ("shootInterval", 1f));
		// unitId 7 is what the kill events pass on, which the first test sums.
		comp<SoldierEnemyController>(e, ("shootDistance", shootDistance), ("unitId", 7));
		return e;
	}

	// A shell's explosion: a 10-damage zone, off until the shell lands.
	static GameObject blast(GameObject shell)
	{
		// A 3 by 3 trigger dealing 10 damage, kept as a child of the shell so each copy of the
		// shell carries its own explosion.
		GameObject b = child(shell, "Explosion", 0, typeof(BoxCollider2D), typeof(ExplosionManager));
		comp<BoxCollider2D>(b, ("isTrigger", true), ("size", new Vector2(3, 3)));
		comp<ExplosionManager>(b, ("damage", 10));
		b.SetActive(false);
		return b;
	}

	[Fact]
	public void enemyTurnsToThePlayerShootsDiesOnceWithTheKillEventAndIsCleared()
	{
		GameController gc = mission();
		gc.player.SetActive(true);
		// Placed 6 units left of the player, inside shootDistance 10; erase with eraseTime 1 lets
		// dieFinal remove it a second later.
		GameObject e = enemy(-6, 10);
		SoldierEnemyController c = comp<SoldierEnemyController>(e, ("erase", true), ("eraseTime", 1f));
		e.SetActive(true);
		int killed = 0, global = 0;
		// Both handlers add the id, so one kill reported by unitId 7 gives 7 each, and a repeated
		// report would give 14.
		Action<int> onKilled = id => killed += id;
		SoldierEnemyController.onEnemyKilled += onKilled;
		Singleton<GlobalCallbacksManager>.Instance.onSingleplayerEnemyKilled += id => global += id;

		Engine.Run(0.5f);
		Assert.Same(gc.player, c.shootTarget);
		Assert.Equal(0f, e.transform.localEulerAngles.y, 3);
		Assert.Equal(95, gc.player.GetComponent<HealthCounter>().health);
		SoldierEnemyShooting gun = comp<SoldierEnemyShooting>(e, ("shootAnim", true), ("afterBurstWait", 0.1f));
		// performShoot is private, so reflection fires one more round at once: 95 - 5 = 90.
		typeof(SoldierEnemyShooting).GetMethod("performShoot", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(gun, null);
		Engine.Run(0.5f);
		Assert.Equal(1, e.GetComponent<Animator>().speed);
		Assert.Equal(90, gc.player.GetComponent<HealthCounter>().health);

		// The first call takes the 20 health to 0; the second must not report the death again,
		// which the (7, 7) sum proves.
		e.GetComponent<HealthCounter>().incrementHealth(-20);
		e.GetComponent<HealthCounter>().incrementHealth(-20);
		// onEnemyKilled is static, so the handler is taken off rather than left attached after
		// this test.
		SoldierEnemyController.onEnemyKilled -= onKilled;
		Assert.Equal((7, 7), (killed, global));
		Assert.True(e.GetComponent<Animator>().GetBool("dead"));
		Assert.False(e.GetComponent<Collider2D>().enabled);
		// 1.5 s, longer than the 1 s shoot interval, pass without damage: the dead enemy no longer
		// fires.
		Engine.Run(1.5f);
		Assert.Equal(90, gc.player.GetComponent<HealthCounter>().health);

		// The object still exists after 0.9 s and is gone by 1.1 s; Unity's overloaded == reports
		// a destroyed object as null.
		c.dieFinal();
		Engine.Run(0.9f);
		Assert.False(e == null);
		Engine.Run(0.2f);
		Assert.True(e == null);
	}

	[Fact]
	public void enemiesChaseClonesFirstKeepTheirDistanceFlyAndDropTargetsOutOfRange()
	{
		GameController gc = mission();
		gc.player.SetActive(true);
		GameObject clone = obj("Clone", 8, 0, typeof(UnitHeightOffset));
		clone.SetActive(true);
		// Registering the clone with ClonesController makes it a target the enemies can pick.
		ClonesController.instance.clones.Add(clone);
		GameObject f = enemy(14, 5);
		// The follower chases within 15 units at 5 per second and is expected to stop about 3
		// units, the chaseInnerDestination, short of its target.
		comp<EnemySoldierFollower>(f.AddComponent<EnemySoldierFollower>().gameObject, ("chaseDistance", 15f), ("chaseSpeed", 5f), ("chaseInnerDestination", 3f), ("chaseDestination", 4f), ("minXBorder", -100f), ("maxXBorder", 100f));
		GameObject k = enemy(-2, 1);
		// The keeper is 2 units from the player, inside runInnerDest 3, so it runs to about -6,
		// runOutterDest 6 away, and turns to face the player.
		comp<SoldierEnemyDistanceKeeper>(k.AddComponent<SoldierEnemyDistanceKeeper>().gameObject, ("runSpeed", 5f), ("runInnerDest", 3f), ("runOutterDest", 6f), ("minXBorder", -100f), ("maxXBorder", 100f), ("turn", true));
		GameObject flyer = obj("Flyer", 30, 1, typeof(SoldierEnemyFlyManager));
		comp<SoldierEnemyFlyManager>(flyer, ("YMin", 0f), ("YMax", 2f), ("YSpeed", 6f));
		f.SetActive(true);
		k.SetActive(true);
		flyer.SetActive(true);

		// top starts at 0 and low at 1, so only the flyer's real motion can push them to its
		// extremes.
		float top = 0, low = 1;
		// Steps 0.02 s frames, 50 per second, and updates top and low after every frame.
		void run(float seconds)
		{
			for (int i = 0; i < seconds * 50; i++, top = Mathf.Max(top, flyer.transform.position.y), low = Mathf.Min(low, flyer.transform.position.y))
				Engine.Step(0.02f);
		}
		// After 2 s the follower is at about 11, 3 units from the clone at 8.
		run(2);
		Assert.InRange(f.transform.position.x, 10.9f, 11.1f);
		Assert.Same(clone, f.GetComponent<SoldierEnemyController>().shootTarget);
		Assert.InRange(k.transform.position.x, -6.2f, -5.9f);
		Assert.True(k.GetComponent<SoldierEnemyController>().facingRight);

		// At 40 the clone is 29 units from the follower, beyond chaseDistance 15; it stays the
		// target 0.4 s later, but after 3 s the follower has turned to the player and stands about
		// 3 units from it.
		clone.transform.position = new Vector3(40, 0, 0);
		run(0.4f);
		Assert.Same(clone, f.GetComponent<SoldierEnemyController>().shootTarget);
		run(2.6f);
		Assert.InRange(f.transform.position.x, 2.9f, 3.1f);
		Assert.Same(gc.player, f.GetComponent<SoldierEnemyController>().shootTarget);
		// Over these 5 s the flyer has reached both ends of its 0 to 2 range.
		Assert.InRange(top, 1.9f, 2.1f);
		Assert.InRange(low, -0.1f, 0.1f);

		// Once the follower is dead, moving the player does not make it run again.
		gc.player.transform.position = new Vector3(-2, 0, 0);
		f.GetComponent<HealthCounter>().incrementHealth(-20);
		run(0.4f);
		Assert.False(f.GetComponent<Animator>().GetBool("running"));
		Assert.InRange(f.transform.position.x, 2.9f, 3.1f);
	}

	[Fact]
	public void helicopterClimbsUnderTheCameraTopDescendsAndFallsWhenDestroyed()
	{
		GameController gc = mission();
		// The player object itself serves as the helicopter.
		GameObject heli = gc.player;
		heli.AddComponent<Rigidbody2D>().gravityScale = 0;
		heli.AddComponent<AudioSource>();
		heli.AddComponent<SoldierMovement>().UI = child(heli, "UI", 0, typeof(Canvas));
		HeliFlyManager fly = heli.AddComponent<HeliFlyManager>();
		heli.SetActive(true);

		fly.goUp(true);
		Engine.Run(3);
		// The climb is expected to stop between 3 and 3.1; 0.5 s of descent then brings it to
		// about 2.
		Assert.InRange(heli.transform.position.y, 3f, 3.1f);
		fly.goUp(false);
		fly.goDown(true);
		Engine.Run(0.5f);
		Assert.InRange(heli.transform.position.y, 1.9f, 2.1f);

		// Losing all 100 health mutes its sound and drops it below -5 within 1 s.
		heli.GetComponent<HealthCounter>().incrementHealth(-100);
		Engine.Run(1);
		Assert.True(heli.GetComponent<AudioSource>().mute);
		Assert.True(heli.transform.position.y < -5);
	}

	[Fact]
	public void playerBulletHitsOnceEndsAndIsReusedOrEndsWithoutHitAtItsRange()
	{
		GameController gc = mission();
		SoldierShooting s = gc.player.AddComponent<SoldierShooting>();
		s.bulletPrefab = playerBullet();
		s.shootPlace = child(gc.player, "ShootPlace", 1.5f);
		s.poolable = s.isPlayer = s.setRotation = true;
		gc.player.SetActive(true);
		GameObject e = enemy(5, 0);
		e.SetActive(true);

		Engine.Step(0.02f);
		s.performShoot();
		Engine.Run(1);
		// Single also proves one bullet exists; it stops by the enemy's left edge at 4.5, leaving
		// 20 - 5 = 15 health, with its renderer off.
		BulletManager shot = Object.FindObjectsOfType<BulletManager>().Single();
		Assert.Equal(15, e.GetComponent<HealthCounter>().health);
		Assert.InRange(shot.transform.position.x, 3.9f, 4.5f);
		Assert.False(shot.GetComponent<Renderer>().enabled);
		Engine.Run(2.5f);
		// After 2.5 s more the spent bullet is deactivated, not destroyed, so it can be reused.
		Assert.False(shot.gameObject.activeSelf);

		// Past the range the next shot reuses the same object, active and non-kinematic again, and
		// it ends at about 1.5 + 8 = 9.5 without touching the enemy at 12.
		e.transform.position = new Vector3(12, 0, 0);
		s.performShoot();
		Assert.True(shot.gameObject.activeSelf);
		Assert.False(shot.GetComponent<Rigidbody2D>().isKinematic);
		Engine.Run(1);
		Assert.InRange(shot.transform.position.x, 9.5f, 10f);
		Assert.Equal(15, e.GetComponent<HealthCounter>().health);
	}

	[Fact]
	public void mortarAimsLeftAndRightWithinRangeAndItsShellLandsAndHurts()
	{
		GameController gc = mission();
		// UnitUI is set so the test can check its canvas is enabled again after the aim is
		// cancelled.
		gc.UnitUI = child(gc.player, "UnitUI", 0, typeof(Canvas));
		GameObject shell = prefab("Shell", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(MortarActualBulletController));
		shell.GetComponent<MortarActualBulletController>().explosion = blast(shell);
		GameObject aim = prefab("MortarAim");
		GameObject marker = child(aim, "Marker", 0, typeof(Rigidbody2D), typeof(MortarBulletController));
		GameObject nav = child(aim, "NavUI", 0, typeof(Canvas));
		comp<Rigidbody2D>(marker, ("gravityScale", 0f));
		MortarBulletController m = comp<MortarBulletController>(marker, ("maxDistance", 5f), ("actualBullet", shell), ("navUI", nav), ("pointerSprite", child(marker, "Pointer", 0)),
			("shootButton", child(nav, "Shoot", 0, typeof(Button), typeof(Image)).GetComponent<Button>()), ("ammoText", child(nav, "Ammo", 0, typeof(Text)).GetComponent<Text>()));
		m.shootImage = m.shootButton.GetComponent<Image>();
		gc.player.AddComponent<AmmoCounter>().currentAmmo = 2;
		SoldierShooting s = gc.player.AddComponent<SoldierShooting>();
		s.bulletPrefab = aim;
		s.shootPlace = child(gc.player, "ShootPlace", 1);
		s.isPlayer = s.setRotation = true;
		gc.player.SetActive(true);
		GameObject ground = obj("Ground", 0, -1, typeof(BoxCollider2D));
		// Ground on layer 8 spans y -1.5 to -0.5, and the marker is expected to rest on its top at
		// -0.5.
		comp<BoxCollider2D>(ground, ("size", new Vector2(200, 1))).gameObject.layer = 8;
		ground.SetActive(true);
		GameObject target = obj("Target", 4, 0, typeof(BoxCollider2D), typeof(HealthCounter));
		comp<HealthCounter>(target, ("health", 50));
		target.SetActive(true);

		Engine.Step(0.02f);
		s.performShoot();
		Engine.Step(0.02f);
		// The spawned marker is looked up again, since m still points at the prefab's marker.
		m = Object.FindObjectOfType<MortarBulletController>();
		Assert.True(gc.player.GetComponent<Animator>().GetBool("mortarShooting"));
		m.right(true);
		Engine.Run(1.5f);
		// Held right for 1.5 s the marker stops near 6, the shoot place at 1 plus maxDistance 5;
		// 0.4 s to the left brings it back about 2 units, over the target at 4.
		Assert.InRange(m.transform.position.x, 6f, 6.11f);
		Assert.Equal(-0.5f, m.transform.position.y, 3);
		m.right(false);
		m.left(true);
		Engine.Run(0.4f);
		m.left(false);
		Assert.InRange(m.transform.position.x, 3.9f, 4.1f);

		// One of the 2 rounds is spent and the button stays disabled until the shell lands; the
		// 10-damage blast takes the target from 50 to 40.
		m.shoot();
		Assert.Equal("1", m.ammoText.text);
		Assert.False(m.shootButton.interactable);
		Engine.Run(5);
		Assert.Equal(40, target.GetComponent<HealthCounter>().health);
		Assert.True(m.shootButton.interactable);
		// Cancelling destroys the marker after a frame and gives the camera and the unit UI back
		// to the player.
		m.cancel();
		Engine.Step(0.02f);
		Assert.True(m == null);
		Assert.True(gc.UnitUI.GetComponent<Canvas>().enabled);
		Assert.Same(gc.player, gc.GetComponent<CameraFollow>().followEntity);
	}

	[Fact]
	public void enemyMortarWarnsLandsOnThePlayerAndShowsItsTip()
	{
		GameController gc = mission();
		gc.player.SetActive(true);
		GameObject tip = obj("Tip", 0, 0, typeof(TipManager));
		comp<TipManager>(tip, ("texts", new[] { "Incoming!" }), ("txt", child(tip, "Text", 0, typeof(Text)).GetComponent<Text>()),
			("bubble", child(tip, "Bubble", 0, typeof(RectTransform)).GetComponent<RectTransform>()), ("button", child(tip, "Button", 0, typeof(RectTransform)).GetComponent<RectTransform>()));
		GameObject tips = obj("Tips", 0, 0, typeof(TipsManager));
		comp<TipsManager>(tips, ("enemyMortarTip", tip.GetComponent<TipManager>()));
		tips.SetActive(true);
		GameObject shell = prefab("EnemyShell", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer), typeof(MortarEnemyBulletController));
		comp<MortarEnemyBulletController>(shell, ("explosion", blast(shell)), ("warningPrefab", prefab("Warning")));
		GameObject e = enemy(-6, 10);
		// shootInterval 20 keeps this test to a single shell; the test expects it pointed down, at
		// z 270, and its warning placed before it lands.
		comp<SoldierEnemyShooting>(e, ("bulletPrefab", shell), ("aim", false), ("aimBullet", false), ("teleportAim", true), ("teleportAimYOffset", 10f), ("shootInterval", 20f));
		e.SetActive(true);

		Engine.Run(0.1f);
		GameObject landing = GameObject.Find("EnemyShell(Clone)");
		Assert.Equal(270f, landing.transform.localEulerAngles.z, 3);
		Assert.Equal(new Vector3(0, 3, 0), GameObject.Find("Warning(Clone)").transform.position);
		Engine.Run(2);
		// The 10-damage blast hits within 2 s; a second later the mortar tip is shown and the game
		// paused with timeScale 0.
		Assert.Equal(90, gc.player.GetComponent<HealthCounter>().health);
		Engine.Run(1);
		Assert.True(tip.activeSelf);
		Assert.Equal("Incoming!", tip.GetComponent<TipManager>().txt.text);
		Assert.Equal(0f, Time.timeScale);

		// The shell is destroyed only after the tip is closed and another 2 s have run.
		tip.GetComponent<TipManager>().EndTip();
		Engine.Run(2);
		Assert.True(landing == null);
	}

	[Fact]
	public void selfAimingGunSweepsLocksOnATargetAndTheSecondGunHitsIt()
	{
		GameController gc = mission();
		GameObject gun = child(gc.player, "Gun", 0, typeof(BoxCollider2D), typeof(SelfAimingGunController));
		// The trigger box is 4 by 4, centred 7 units ahead, covering x 5 to 9, so a target at 5
		// overlaps its near edge.
		comp<BoxCollider2D>(gun, ("isTrigger", true), ("offset", new Vector2(7, 0)), ("size", new Vector2(4, 4)));
		// Sweeps between -30 and 30 degrees at 60 degrees per second; only layer 9 counts as a
		// target.
		comp<SelfAimingGunController>(gun, ("minRotation", -30f), ("maxRotation", 30f), ("rotationSpeed", 60f), ("targetLayers", new[] { 9 }),
			("animator", gc.player.GetComponent<Animator>()), ("tracker", gc.player.GetComponent<UnitPositionTracker>()));
		gc.player.AddComponent<SecondShootingManager>();
		comp<SecondShootingManager>(gc.player, ("bulletPrefab", playerBullet()), ("shootPlace", child(gun, "Muzzle", 1).transform));
		GameObject target = obj("Target", 5, 0, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(HealthCounter));
		comp<Rigidbody2D>(target, ("gravityScale", 0f));
		comp<HealthCounter>(target, ("health", 50));
		target.layer = 9;
		gc.player.SetActive(true);

		Engine.Run(1.5f);
		// After 1.5 s the gun is near -30, which localEulerAngles reports as about 330.
		Assert.InRange(gun.transform.localEulerAngles.z, 328f, 333f);
		Engine.Run(0.5f);
		target.SetActive(true);
		Engine.Run(0.1f);
		float angle = gun.transform.localEulerAngles.z;
		Assert.True(gc.player.GetComponent<Animator>().GetBool("shooting2"));
		// The second gun's bullet does 5 damage, 50 to 45, and the angle stays fixed while the
		// target is held.
		gc.player.GetComponent<SecondShootingManager>().performShootTwo();
		Engine.Run(0.5f);
		Assert.Equal(45, target.GetComponent<HealthCounter>().health);
		Assert.Equal(angle, gun.transform.localEulerAngles.z);

		// Moving the target 50 units away drops the lock, clears shooting2 and writes a stopShoot2
		// move into the current record.
		target.transform.position = new Vector3(50, 0, 0);
		Engine.Run(0.6f);
		Assert.False(gc.player.GetComponent<Animator>().GetBool("shooting2"));
		Assert.Contains(gc.currentRecord.moves, mv => mv.type == unitActions.stopShoot2);
	}

	[Fact]
	public void rocketsAndALandmineHurtTheTargetAndDroppedGunsSettle()
	{
		// The health bar is the target's first child, which GetChild(0) later reads.
		GameObject target = obj("Target", 6, 0, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(mShootingTarget), typeof(MultiplayerObjectHealthCounter));
		comp<Rigidbody2D>(target, ("gravityScale", 0f));
		comp<MultiplayerObjectHealthCounter>(target, ("maxHealth", 100), ("enemyHealthBar", child(target, "Bar", 0, typeof(HealthBar)).GetComponent<HealthBar>()));
		GameObject jug = obj("Juggernaut", 0, 0, typeof(Animator), typeof(JuggernautShootingController));
		GameObject shot = bullet("Shot", typeof(AimedUnitBulletController));
		comp<AimedUnitBulletController>(shot, ("damage", 10f), ("speed", 20f), ("maxDistance", 10f));
		comp<JuggernautShootingController>(jug, ("secondShootplace", child(jug, "Gun2", 1).transform), ("secondBulletPrefab", shot.GetComponent<AimedUnitBulletController>()));
		GameObject launcher = obj("Launcher", 0, 3, typeof(Animator), typeof(LauncherShootingController));
		GameObject rocket = bullet("Rocket", typeof(LauncherRocketController));
		comp<LauncherRocketController>(rocket, ("speed", 10f));
		LauncherShootingController l = comp<LauncherShootingController>(launcher, ("animator", launcher.GetComponent<Animator>()),
			("rocketPrefab", rocket.GetComponent<LauncherRocketController>()), ("shootPlace", child(launcher, "Tube", 1).transform));
		GameObject drop = obj("Drop", 0, 10, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(DropItemSleep));
		GameObject gun = obj("SniperGun", 0, 20, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SniperDropgunController));
		comp<SniperDropgunController>(gun, ("initSpeedX", 2f));
		GameObject ammo = child(gun, "Ammo", 0, typeof(RectTransform), typeof(SniperAmmoCanvasManager));
		gun.transform.eulerAngles = new Vector3(0, 0, 45);
		GameObject mine = obj("Mine", 6, 0, typeof(BoxCollider2D), typeof(LandmineExplosionController));
		GameObject bomb = child(mine, "Bomb", 0, typeof(BoxCollider2D), typeof(UnitBulletController));
		comp<BoxCollider2D>(mine, ("isTrigger", true));
		comp<BoxCollider2D>(bomb, ("isTrigger", true));
		comp<UnitBulletController>(bomb, ("damage", 20f));
		bomb.SetActive(false);
		comp<LandmineExplosionController>(mine, ("bomb", bomb.GetComponent<UnitBulletController>())).setLevel(1);
		foreach (GameObject g in new[] { target, jug, launcher, drop, gun, mine }) g.SetActive(true);

		jug.GetComponent<JuggernautShootingController>().performShootTwo();
		Engine.Run(0.5f);
		// 30 taken from 100 gives a bar scale of 0.7, matching the 10-damage shot plus the mine's
		// 20-damage bomb, whose collider is then off.
		Assert.Equal(0.7f, target.transform.GetChild(0).localScale.x, 3);
		Assert.False(mine.GetComponent<Collider2D>().enabled);
		// A new target starts the launcher's shooting animation; the rocket it fires is
		// deactivated within 1 s, under 1.5 units from the target.
		l.newTarget(target.GetComponent<mShootingTarget>());
		Assert.True(launcher.GetComponent<Animator>().GetBool("shooting"));
		l.performShoot();
		LauncherRocketController r = Object.FindObjectOfType<LauncherRocketController>();
		Engine.Run(1);
		Assert.False(r.gameObject.activeSelf);
		Assert.True(Vector3.Distance(r.transform.position, target.transform.position) < 1.5f);

		// The gun is tilted 45 degrees, yet its ammo canvas stays level and it starts at
		// initSpeedX 2.
		Assert.Equal(0f, ammo.transform.eulerAngles.z, 3);
		Assert.Equal(2f, gun.GetComponent<Rigidbody2D>().velocity.x);
		// After 5.6 s the plain drop has lost its Rigidbody and collider, and the gun is kinematic
		// with its collider off.
		Engine.Run(5.6f);
		Assert.True(drop.GetComponent<Rigidbody2D>() == null);
		Assert.False(drop.GetComponent<Collider2D>().enabled);
		Assert.True(gun.GetComponent<Rigidbody2D>().isKinematic);
		Assert.False(gun.GetComponent<Collider2D>().enabled);
	}

	[Fact]
	public void showroomShowsTheChosenUnitWithItsSoundsShakesTheCameraAndGoesBack()
	{
		GameObject pack = prefab("Pack", typeof(UnitPackController));
		comp<UnitPackController>(pack, ("unitObject", child(pack, "Unit", 0, typeof(UnitPositionTracker))), ("OptimalCameraSize", 7f));
		child(pack, "UI", 0, typeof(Canvas));
		GameObject tips = obj("Tips", 0, 0, typeof(TipsManager));
		comp<TipsManager>(tips, ("showRoomTips", new TipManager[2]));
		tips.SetActive(true);
		// This persisted value at 0 is expected to leave AudioListener.volume at 0, which the test
		// later restores to 1 since the volume is global.
		PersistedValue.getPersistedValue("sfxnbld", 1, true).setValue(0);
		GameObject cam = obj("Camera", 0, 0, typeof(Camera), typeof(CameraFollow), typeof(ShowRoomController));
		ShowRoomController sr = comp<ShowRoomController>(cam, ("unitPrefabs", new[] { null, pack }));
		// soldierId 2 picks the pack, the second entry; the change to 10 after the first frame
		// leaves the shown unit as it is.
		ShowRoomController.soldierId = 2;
		cam.SetActive(true);
		Engine.Step(0.02f);
		ShowRoomController.soldierId = 10;

		Assert.Equal(-5f, sr.soldier.transform.position.y);
		Assert.False(sr.soldier.GetComponent<UnitPositionTracker>().track);
		Assert.Same(sr.soldier, cam.GetComponent<CameraFollow>().followEntity);
		Assert.Equal(7f, cam.GetComponent<Camera>().orthographicSize);
		Assert.Same(cam.GetComponent<Camera>(), sr.soldierUI.GetComponent<Canvas>().worldCamera);
		Assert.Equal(0f, AudioListener.volume);
		AudioListener.volume = 1;

		// A shake of strength 1 is active after 0.1 s and over by 1.1 s.
		sr.cameraShake(1, new Vector3(20, 0, 0));
		Engine.Run(0.1f);
		Assert.NotEqual(0f, cam.GetComponent<CameraFollow>().shake);
		Engine.Run(1);
		Assert.Equal(0f, cam.GetComponent<CameraFollow>().shake);

		// Escape starts the scene transition; ending its animation by hand completes the load of
		// build index 2.
		Input.hostPressKey(KeyCode.Escape);
		Engine.Step(0.02f);
		Object.FindObjectOfType<mSceneTransitionAnimationController>().animationEnded();
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
	}
}
