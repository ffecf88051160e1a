/*
 * Builds a single-player level in code and drives a player unit through it. The constructor
 * assembles prefab-like assets that survive scene loads: a pooled bullet, an ally clone, and a
 * Soldier pack with a Unit body, UI buttons and weapon parts. SceneManager.hostBuildScene then
 * rebuilds the level with that pack on each scene load. level() lays out the camera with
 * GameController, the clones root, the cloning machine, the ground and the units panel. Each test
 * picks and clones a unit, steps the engine, and checks movement, shooting, ammo, cooldowns,
 * healing, spawning, the panel or the replay of a recorded run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>A single-player level as its scene holds it: camera with GameController, clones, cloning
/// machine, ground, units panel; the unit pack, its clone and bullets are prefab assets.</summary>
public class PlayerAndClonesTests : GameTest, IDisposable
{
	GameObject assets, pack, bullet;
	GameController gc;

	public PlayerAndClonesTests()
	{
		// Movement records are static, so they are cleared here and again in Dispose to keep tests
		// from sharing runs.
		GameController.movementRecords.Clear();
		assets = node("Assets", null);
		// DontDestroyOnLoad keeps the assets alive when tests load scenes.
		Object.DontDestroyOnLoad(assets);
		bullet = node("Bullet", assets);
		add<Rigidbody2D>(bullet, ("gravityScale", 0f));
		add<BoxCollider2D>(bullet, ("isTrigger", true), ("size", new Vector2(0.2f, 0.2f)));
		add<SpriteRenderer>(bullet);
		add<BulletManager>(bullet, ("speed", 20f), ("travelDistance", 10f), ("poolable", true));
		var ally = node("Ally", assets);
		add<Animator>(ally);
		add<CloneUnitPackController>(ally);
		add<SoldierAllyController>(ally);
		add<SoldierShooting>(ally, ("shootPlace", node("Muzzle", ally)));
		pack = node("Soldier", assets);
		var unit = node("Unit", pack);
		var ui = node("UI", pack);
		add<Canvas>(ui);
		// Each input button gets KeyDown and KeyUp events and an Animator. Fire2 starts hidden and
		// appears only once the second weapon is in use.
		foreach (string b in new[] { "Left", "Right", "Fire", "Fire2" })
			add<InputButtonManager>(node(b, ui), ("KeyDown", new UnityEvent()), ("KeyUp", new UnityEvent())).gameObject.AddComponent<Animator>();
		ui.transform.Find("Fire2").gameObject.SetActive(false);
		var jump = node("Jump", ui);
		add<Button>(jump);
		add<Button>(ui.transform.Find("Fire").gameObject);
		// Six weapon parts sit at (1, 0.5) under the unit. Drop, Second and Hand3 (indexes 2, 3
		// and 5) start inactive and are the parts shown once ammo runs out.
		var parts = new[] { "Weapon", "Hand", "Drop", "Second", "Muzzle2", "Hand3" }.Select(n => node(n, unit, 1, 0.5f)).ToArray();
		foreach (int i in new[] { 2, 3, 5 }) parts[i].SetActive(false);
		add<UnitPackController>(pack, ("unitName", "Soldier"), ("unitObject", unit), ("allyPrefab", ally), ("OptimalCameraSize", 6f));
		add<Rigidbody2D>(unit, ("gravityScale", 5f));
		add<BoxCollider2D>(unit, ("size", new Vector2(1, 2)));
		add<Animator>(unit);
		add<HealthCounter>(unit, ("health", 10));
		add<UnitPositionTracker>(unit);
		var feet = node("Feet", unit, 0, -1);
		add<BoxCollider2D>(feet, ("isTrigger", true), ("size", new Vector2(0.8f, 0.4f)));
		add<SoldierMovement>(unit, ("isOnground", add<isOnGroundManager>(feet)), ("UI", ui), ("jumpCooldown", 1f),
			("jumpCooldownGraphics", add<Image>(node("Fill", jump))), ("stompPower", 2f));
		add<SoldierShooting>(unit, ("bulletPrefab", bullet), ("shootPlace", parts[0]), ("poolable", true), ("isPlayer", true),
			("shootInterval", 0.25f), ("showCooldown", true), ("cooldownGraphics", add<Image>(node("Fill", ui.transform.Find("Fire").gameObject))), ("cooldownTime", 1f));
		// The unit has three rounds, and its second bullet is a separate instance kept under the
		// assets.
		add<AmmoCounter>(unit, ("maxAmmo", 3), ("currentAmmo", 3), ("disableWeapon", parts[0]), ("disableHand", parts[1]),
			("dropWeapon", parts[2]), ("secondWeapon", parts[3]), ("secondShootPlace", parts[4]), ("secondBullet", Object.Instantiate(bullet, assets.transform)),
			("thirdHand", parts[5]), ("fireButton", ui.transform.Find("Fire").gameObject), ("newFireButton", ui.transform.Find("Fire2").gameObject),
			("setPoolable", true), ("ammoCountText", add<Text>(node("Ammo", ui))));
		// Every scene load builds a fresh level that holds only the base pack.
		SceneManager.hostBuildScene = i => level(pack);
	}

	public new void Dispose()
	{
		// Clearing the hook stops later tests' scene loads from building this level.
		SceneManager.hostBuildScene = null;
		GameController.movementRecords.Clear();
		base.Dispose();
	}

	void level(params GameObject[] packs)
	{
		var cam = node("Camera", null);
		add<Camera>(cam);
		add<CameraFollow>(cam);
		gc = add<GameController>(cam, ("clonePrefabs", packs.ToList()));
		var clones = node("Clones", null);
		add<ClonesController>(clones);
		var machine = node("Machine", null, 0, 2);
		add<Animator>(machine);
		add<AudioSource>(machine).enabled = false;
		add<FriendlyCloningMachineManager>(machine);
		var ground = node("Ground", null, 0, -0.5f);
		ground.layer = 16;
		add<BoxCollider2D>(ground, ("size", new Vector2(400, 1)));
		var units = node("Units", null);
		add<Animator>(units);
		var panel = node("Panel", units);
		add<RectTransform>(panel, ("anchorMin", new Vector2(0.25f, 0)), ("anchorMax", new Vector2(0.75f, 1)));
		var first = node("First", panel);
		add<Toggle>(first);
		add<UnitButtonManager>(first, ("unitNameText", add<Text>(node("Name", first))), ("unitImage", add<Image>(node("Image", first))),
			("priceText", add<Text>(node("Price", first))));
		var more = node("More", panel);
		add<Image>(more);
		more.SetActive(false);
		var clone = node("Clone", panel);
		add<Button>(clone);
		add<Animator>(clone);
		clone.SetActive(false);
		add<UnitsPanelController>(panel, ("first", first), ("moreUnits", more), ("cloneButton", clone));
		foreach (var g in new[] { cam, clones, machine, ground, units }) g.SetActive(true);
		Engine.Step(0.02f);
		// Each unit button's toggle calls stateChanged when its value changes, so tests pick a
		// unit by setting isOn.
		foreach (var b in Object.FindObjectsOfType<UnitButtonManager>())
			b.GetComponent<Toggle>().onValueChanged.AddListener(on => b.stateChanged());
	}

	static Toggle toggle(int index)
	{
		// Finds a unit button by its index, not by its position in the scene.
		return Object.FindObjectsOfType<UnitButtonManager>().First(u => u.index == index).GetComponent<Toggle>();
	}

	InputButtonManager button(string name)
	{
		return gc.UnitUI.transform.Find(name).GetComponent<InputButtonManager>();
	}

	/// <summary>The unit is picked and cloned, comes out of the machine, and lands; its buttons are
	/// wired to it as in its prefab.</summary>
	GameObject spawnPlayer()
	{
		// spawnConfirm and then spawnAnimEnd are called in this order before gc.player is read,
		// matching MachineSpawnsInTurnAfterTheClick, where the player stands at the machine only
		// after spawnAnimEnd.
		toggle(0).isOn = true;
		gc.cloneUnit();
		Engine.Run(0.5f);
		FriendlyCloningMachineManager.instance.spawnConfirm();
		FriendlyCloningMachineManager.instance.spawnAnimEnd();
		var m = gc.player.GetComponent<SoldierMovement>();
		var s = gc.player.GetComponent<SoldierShooting>();
		// Fire2 is bound the same way as Fire, so shooting still works after the second weapon
		// swaps the buttons.
		void on(string b, UnityAction down, UnityAction up) { button(b).KeyDown.AddListener(down); button(b).KeyUp.AddListener(up); }
		on("Left", () => m.left(true), () => m.left(false));
		on("Right", () => m.right(true), () => m.right(false));
		on("Fire", () => s.shoot(true), () => s.shoot(false));
		on("Fire2", () => s.shoot(true), () => s.shoot(false));
		gc.UnitUI.transform.Find("Jump").GetComponent<Button>().onClick.AddListener(m.jumpOnce);
		Engine.Run(1.5f);
		return gc.player;
	}

	void jump()
	{
		gc.UnitUI.transform.Find("Jump").GetComponent<Button>().onClick.Invoke();
	}

	[Fact]
	public void PlayerRunsTurnsJumpsAndShoots()
	{
		level(pack);
		var p = spawnPlayer();
		var body = p.GetComponent<Rigidbody2D>();
		// A touchCount of 1 keeps held buttons pressed. At 0 they return to Normal, as
		// JumpNeedsGroundAndStompShakesTheCamera shows.
		Input.touchCount = 1;
		button("Right").Down();
		Engine.Run(0.5f);
		// Holding Right for 0.5 s moves the unit about 5 units. Holding Left for the same time
		// brings it back to about 0 and turns it to 180°.
		Assert.Equal(5, p.transform.position.x, 0.3f);
		Assert.True(p.GetComponent<Animator>().GetBool("running"));
		button("Right").Up();
		button("Left").Down();
		Engine.Run(0.5f);
		button("Left").Up();
		Assert.Equal(180, p.transform.localEulerAngles.y, 1);
		Assert.Equal(0, p.transform.position.x, 0.3f);
		var fill = gc.UnitUI.transform.Find("Jump/Fill").GetComponent<Image>();
		jump();
		// Jumping sets vertical speed to 25 and disables the jump button. The fill reaches 0.5
		// halfway through the 1 s cooldown and 1 when the button enables again.
		Assert.Equal(25, body.velocity.y);
		Assert.False(fill.transform.parent.GetComponent<Button>().interactable);
		Engine.Run(0.5f);
		Assert.Equal(0.5f, fill.fillAmount, 0.05f);
		Engine.Run(0.6f);
		Assert.Equal(1, fill.fillAmount);
		Assert.True(fill.transform.parent.GetComponent<Button>().interactable);
		Engine.Run(2f);
		button("Fire").Down();
		var shooting = p.GetComponent<SoldierShooting>();
		// 50 steps of 0.02 s make 1 s, and at the 0.25 s interval that gives 4 bullets, all behind
		// the player because it faces left.
		for (int i = 0; i < 50; i++) { shooting.performShoot(); Engine.Step(0.02f); }
		var shots = Object.FindObjectsOfType<BulletManager>();
		Assert.Equal(4, shots.Length);
		Assert.True(shots.All(b => b.transform.position.x < p.transform.position.x));
		var ammo = p.GetComponent<AmmoCounter>();
		// Two shots from three rounds leave 1. The third call swaps weapons: the drop, second
		// weapon and third hand appear, and the first weapon hides. The dropped weapon moves to
		// the player's parent and shooting stops. Fire2 replaces Fire, and the swap is recorded.
		ammo.minusAmmo();
		ammo.minusAmmo();
		Assert.Equal("1", ammo.ammoCountText.text);
		Assert.False(ammo.secondWeapon.activeSelf);
		ammo.minusAmmo();
		Assert.True(ammo.secondWeapon.activeSelf && ammo.dropWeapon.activeSelf && ammo.thirdHand.activeSelf && !ammo.disableWeapon.activeSelf);
		Assert.Equal(p.transform.parent, ammo.dropWeapon.transform.parent);
		Assert.Equal(ammo.secondShootPlace, shooting.shootPlace);
		Assert.False(shooting.shooting);
		Assert.True(button("Fire2").gameObject.activeSelf && !button("Fire").gameObject.activeSelf);
		Assert.Equal(unitActions.setSecondWeapon, gc.currentRecord.moves.Last().type);
		ammo.minusAmmo();
		Assert.Equal(0, ammo.currentAmmo);
	}

	[Fact]
	public void JumpNeedsGroundAndStompShakesTheCamera()
	{
		level(pack);
		// With the ground on layer 8, a second jump 0.1 s after the first leaves the velocity
		// unchanged. After 3 s a jump gives 25 again, even with downward velocity.
		GameObject.Find("Ground").layer = 8;
		var p = spawnPlayer();
		var body = p.GetComponent<Rigidbody2D>();
		jump();
		Engine.Run(0.1f);
		float vy = body.velocity.y;
		jump();
		Assert.Equal(vy, body.velocity.y);
		Engine.Run(3f);
		body.velocity = new Vector2(0, -1);
		jump();
		Assert.Equal(25, body.velocity.y);
		var cam = gc.GetComponent<CameraFollow>();
		// A stomp shakes the camera, and the shake is back to 0 within 1.1 s.
		p.GetComponent<SoldierMovement>().performStomp();
		Engine.Run(0.1f);
		Assert.NotEqual(0, cam.shake);
		Engine.Run(1f);
		Assert.Equal(0, cam.shake);
		Input.touchCount = 1;
		button("Right").Down();
		Engine.Step(0.02f);
		Assert.Contains("Pressed", button("Right").GetComponent<Animator>().triggers);
		Input.touchCount = 0;
		Engine.Step(0.02f);
		Assert.Contains("Normal", button("Right").GetComponent<Animator>().triggers);
		Assert.False(p.GetComponent<Animator>().GetBool("running"));
		// Once all 10 health is lost, Left no longer turns the unit, its UI canvas is disabled and
		// the unit moves to layer 22.
		p.GetComponent<HealthCounter>().incrementHealth(-10);
		button("Left").Down();
		Assert.Equal(0, p.transform.localEulerAngles.y);
		Assert.True(p.GetComponent<Animator>().GetBool("dead"));
		Assert.False(gc.UnitUI.GetComponent<Canvas>().enabled);
		Assert.Equal(22, p.layer);
	}

	[Fact]
	public void SingleShotsCoolDownAndPooledBulletsComeBack()
	{
		level(pack);
		var p = spawnPlayer();
		var shooting = p.GetComponent<SoldierShooting>();
		var fill = gc.UnitUI.transform.Find("Fire/Fill").GetComponent<Image>();
		// A single shot triggers the animation, records shootOnce and disables Fire, and the two
		// performShoot calls right after still produce only one bullet. The bullet travels 10 at
		// speed 20, which takes 0.5 s, so by 0.7 s its collider is off. It is pooled: it
		// deactivates, and the next shot reuses the same instance with collider and renderer
		// enabled.
		shooting.shootOnce();
		Assert.Contains("shooting", p.GetComponent<Animator>().triggers);
		Assert.Equal(unitActions.shootOnce, gc.currentRecord.moves.Last().type);
		Assert.False(fill.transform.parent.GetComponent<Button>().interactable);
		shooting.performShoot();
		shooting.performShoot();
		var first = Object.FindObjectsOfType<BulletManager>().Single();
		Engine.Run(0.5f);
		Assert.Equal(0.5f, fill.fillAmount, 0.05f);
		Engine.Run(0.2f);
		Assert.False(first.GetComponent<Collider2D>().enabled);
		Engine.Run(3f);
		Assert.True(fill.transform.parent.GetComponent<Button>().interactable);
		Assert.False(first.gameObject.activeSelf);
		shooting.performShoot();
		Assert.Same(first, Object.FindObjectsOfType<BulletManager>().Single());
		Assert.True(first.GetComponent<Collider2D>().enabled && first.GetComponent<Renderer>().enabled);
		// With animatorFireCondition set and stopShootAnim called, a later shot sets the animator
		// speed to 0 and records speedChange, with no new bullet.
		shooting.animatorFireCondition = true;
		shooting.stopShootAnim();
		Engine.Run(0.3f);
		shooting.performShoot();
		Assert.Equal(0, p.GetComponent<Animator>().speed);
		Assert.Equal(unitActions.speedChange, gc.currentRecord.moves.Last().type);
		Assert.Single(Object.FindObjectsOfType<BulletManager>());
		// After the unit dies, shoot(true) leaves shooting false.
		p.GetComponent<HealthCounter>().incrementHealth(-10);
		shooting.shoot(true);
		Assert.False(shooting.shooting);
	}

	[Fact]
	public void SniperAimsAndJoystickCoolsDown()
	{
		level(pack);
		var p = spawnPlayer();
		var slider = node("Aim", null).AddComponent<Slider>();
		// A slider value of 0.7 turns aiming on, sets the angle and records 0.7 in the last move.
		// Aiming is off again within 1.1 s.
		add<SniperAimingManager>(p, ("aimSlider", slider));
		slider.value = 0.7f;
		p.GetComponent<SniperAimingManager>().aimAngleChanged();
		var anim = p.GetComponent<Animator>();
		Assert.True(anim.GetBool("aiming"));
		Assert.Equal(0.7f, anim.GetFloat("aimingAngle"));
		Assert.Equal(0.7f, gc.currentRecord.moves.Last().flt);
		Engine.Run(1.1f);
		Assert.False(anim.GetBool("aiming"));
		var stick = node("Stick", null);
		var joystick = stick.AddComponent<CnControls.AimedCooldownJoystick>();
		var jc = add<JoystickCooldownController>(stick, ("stickImage", add<Image>(node("Knob", stick))), ("image", add<Image>(node("Fill", stick))));
		var control = add<mUnitControl>(stick, ("cooldown", jc));
		stick.SetActive(true);
		// A 1 s cooldown disables the joystick, fills its image to 0.5 halfway through and enables
		// the joystick and its knob after 1.05 s.
		control.showCooldown(1f);
		Assert.False(joystick.enabled);
		Engine.Run(0.5f);
		Assert.Equal(0.5f, stick.transform.Find("Fill").GetComponent<Image>().fillAmount, 0.05f);
		Engine.Run(0.55f);
		Assert.True(joystick.enabled && stick.transform.Find("Knob").GetComponent<Image>().enabled);
	}

	[Fact]
	public void MedkitHealsWhoStandsInItUntilItRunsOut()
	{
		// No level is built here: a weightless player with 100 max health is hit for 50, then
		// stands in a 2 s kit that heals 10 per second. The kit's bar is at 0.5 after 1 s and the
		// kit is destroyed after 3 s. 50 + 2 × 10 = 70 of 100 gives a health bar of 0.7.
		var player = node("Player", null);
		add<Rigidbody2D>(player, ("gravityScale", 0f));
		add<BoxCollider2D>(player);
		var health = add<mPlayerHealthCounter>(player, ("maxHealth", 100), ("localPlayerHealthBar", add<HealthBar>(node("Bar", player))));
		var kit = node("Kit", null);
		add<BoxCollider2D>(kit, ("isTrigger", true));
		add<mMedikitController>(kit, ("healingPerSecond", 10f), ("duration", 2f), ("durationBar", node("Bar", kit)), ("wholeKit", kit));
		health.setLocalAuthority(true);
		player.SetActive(true);
		Engine.Step(0.02f);
		health.getHit(50);
		kit.SetActive(true);
		Engine.Run(1f);
		Assert.Equal(0.5f, kit.transform.Find("Bar").localScale.x, 0.03f);
		Engine.Run(2f);
		Assert.True(kit == null);
		Assert.Equal(0.7f, health.transform.Find("Bar").localScale.x, 0.011f);
	}

	[Fact]
	public void MachineSpawnsInTurnAfterTheClick()
	{
		level(pack);
		for (int i = 0; i < 2; i++)
		{
			// Two earlier records each hold one move at time 0.2 before the new unit is cloned.
			GameController.movementRecords.Add(new MovmentRecord(0));
			GameController.movementRecords[i].addMove(new Move(0, 0.2f, Vector3.one));
		}
		Engine.Run(2f);
		var m = FriendlyCloningMachineManager.instance;
		toggle(0).isOn = true;
		gc.cloneUnit();
		Assert.True(m.GetComponent<AudioSource>().enabled);
		// After the click the machine's "end" flag is still off at 1.74 s and on at 1.80 s, and
		// the current record's offset comes out at about 1.8.
		Engine.Run(1.74f);
		Assert.False(m.GetComponent<Animator>().GetBool("end"));
		Engine.Run(0.06f);
		Assert.True(m.GetComponent<Animator>().GetBool("end"));
		m.spawnConfirm();
		Assert.Equal(1.8f, gc.currentRecord.offset, 0.03f);
		m.spawnAnimEnd();
		Assert.Equal(m.transform.position, gc.player.transform.position);
		Assert.Same(gc.player, gc.GetComponent<CameraFollow>().followEntity);
		// Orthographic size 6 equals the pack's OptimalCameraSize.
		Assert.Equal(6, gc.GetComponent<Camera>().orthographicSize);
	}

	[Fact]
	public void UnitsPanelListsByPriceAndPicksTheUnit()
	{
		// The copy priced 300 and named Sniper ends up at index 1, so the list is not in
		// clonePrefabs order.
		var sniper = Object.Instantiate(pack, assets.transform);
		sniper.GetComponent<UnitPackController>().price = 300;
		sniper.GetComponent<UnitPackController>().unitName = "Sniper";
		level(sniper, pack);
		Assert.Equal("Sniper", toggle(1).GetComponent<UnitButtonManager>().unitNameText.text);
		Assert.True(GameObject.Find("More") != null);
		var area = UnitsPanelController.instance.GetComponent<RectTransform>();
		Assert.Equal(1920f, area.offsetMin.x + area.offsetMax.x, 2);
		var clone = UnitsPanelController.instance.cloneButton;
		Assert.False(clone.activeSelf);
		toggle(1).isOn = true;
		Assert.Equal(1, UnitsPanelController.instance.currentUnitSelected);
		Assert.True(clone.activeSelf && clone.GetComponent<Animator>().enabled);
		// Turning the toggle off keeps the selection at 1. Cloning then hides the clone button,
		// sets the panel's "out" flag and records unit type 1.
		toggle(1).isOn = false;
		Assert.Equal(1, UnitsPanelController.instance.currentUnitSelected);
		gc.cloneUnit();
		Assert.False(clone.activeSelf);
		Assert.True(UnitsPanelController.instance.transform.parent.GetComponent<Animator>().GetBool("out"));
		Assert.Equal(1, gc.currentRecord.unitType);
		// The dead player's record is stored before scene 0 loads. The rebuilt level lists only
		// the base pack, so More is absent, and inAnimEnd resets the selection to 0.
		gc.playerDead = true;
		GameController.movementRecords.Add(gc.currentRecord);
		SceneManager.LoadScene(0);
		Assert.True(GameObject.Find("More") == null);
		UnitsPanelController.instance.inAnimEnd();
		Assert.Equal(0, UnitsPanelController.instance.currentUnitSelected);
	}

	[Fact]
	public void RecordedRunComesBackAsACloneThatReplaysIt()
	{
		// Scene 3 is built by the constructor's hook with the base pack.
		SceneManager.LoadScene(3);
		var p = spawnPlayer();
		Input.touchCount = 1;
		button("Right").Down();
		Engine.Run(0.5f);
		button("Right").Up();
		button("Left").Down();
		Engine.Run(0.2f);
		button("Left").Up();
		jump();
		Engine.Run(1f);
		button("Fire").Down();
		Engine.Run(0.2f);
		button("Fire").Up();
		p.GetComponent<HealthCounter>().incrementHealth(-10);
		Engine.Run(0.3f);
		p.GetComponent<SoldierMovement>().dieFinal();
		var rec = GameController.movementRecords.Single();
		// The non-zero move types are checked in recorded order. Type 0 entries carry positions
		// and are used below as the path.
		Assert.Equal(new[] { 1, 5, 6, 5, 2, 6, 7, 3, 4, 11, 9, 4 }, rec.moves.Where(m => m.type != 0).Select(m => m.type));
		// Ending the transition clip removes the dead player.
		Object.FindObjectOfType<mSceneTransitionHiderController>().animationEnded();
		Assert.True(p == null);
		toggle(0).isOn = true;
		gc.cloneUnit();
		var clone = ClonesController.instance.clones.Single();
		var anim = clone.GetComponent<Animator>();
		// The clone waits at x = −999 until its replay starts. The loop runs until the clone
		// leaves the clones list and fails if that takes longer than the record's offset plus its
		// last move time plus 0.1 s.
		Assert.Equal(-999, clone.transform.position.x);
		var seen = new HashSet<string>();
		var path = new List<Vector3>();
		for (float t = 0; ClonesController.instance.clones.Count > 0; t += 0.02f)
		{
			Assert.True(t < rec.offset + rec.moves.Last().time + 0.1f);
			Engine.Step(0.02f);
			if (clone.transform.position.x != -999) path.Add(clone.transform.position);
			seen.UnionWith(anim.parameters.Where(kv => kv.Value is true).Select(kv => kv.Key));
		}
		var recorded = rec.moves.Where(m => m.type == 0).Select(m => m.position).ToList();
		Assert.Equal(recorded.Last(), clone.transform.position);
		Assert.Equal(180, clone.transform.localEulerAngles.y, 1);
		// The replayed path must contain every recorded position, with one point more or fewer
		// than recorded. The clone ends at the last position facing 180°, and the only animator
		// bools seen true are running, jumping, shooting and dead.
		Assert.Subset(recorded.ToHashSet(), path.ToHashSet());
		Assert.InRange(path.Count, recorded.Count - 1, recorded.Count + 1);
		Assert.True(seen.SetEquals(new[] { "running", "jumping", "shooting", "dead" }));

		// Loading scene 0 without the hook leaves the movement records empty.
		SceneManager.hostBuildScene = null;
		SceneManager.LoadScene(0);
		Assert.Empty(GameController.movementRecords);
	}
}
