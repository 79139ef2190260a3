/*
 * Drives the game through Play's command scripts and checks combat: number keys that pick weapons,
 * shots that need a round and a spent guncool, the weapon frame drawn at each step, explosions
 * from rockets, grenades and demolition blocks, player damage, healing and death, and enemies
 * waking and dying. Each test starts a level with Play.Blank, and later Play.Then calls go on from
 * there, so SceneData and the scene carry over within a test. Tests set SceneData.inventory slots
 * directly before pressing keys, because a number key picks an item only when its slot is nonzero.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests {
	/// <summary>
	/// Play.Find throws if no object has the name, while the cast gives null when the object lacks
	/// a T, which the check after the guard dies relies on.
	/// </summary>
	private static T Script<T> (string name) where T : Component {
		return (T) Play.Find(name).GetComponent(typeof(T));
	}

	// The index of the texture of that field drawn in the shown frame.
	private static string Drawn (string field, string shown) {
		// Takes the first output line that holds the field name and a space, and returns its last
		// word, so a line ending in "frames 20" gives "20"; it throws when the commands had no
		// show.
		return shown.Split('\n').First(l => l.Contains(field + " ")).Split(' ').Last();
	}

	// A marker block that badblock turns into its enemy on the next frame.
	private static void Enemy (int marker, float x, float z) {
		// The two-frame wait lets the swap happen before a caller looks the enemy up by name.
		Play.Put(marker, x, 1, z);
		Play.Then("wait 2");
	}

	// An enemy that can't see the player.
	private static void BehindAWall (int marker) {
		// A type 11 block at z -2 stands between the player and the enemy at z -4, and the
		// 30-frame wait gives the enemy time to wake if it could see the player.
		Play.Blank("");
		Play.Put(11, 0, 1, -2);
		Enemy(marker, 0, -4);
		Play.Then("wait 30");
	}

	[Fact]
	public void WeaponsFireFromTheirKeysTakeRoundsAndHurtEnemies () {
		Play.Blank("key 3\nwait");
		Assert.Equal(0, SceneData.currentitem);
		Assert.Equal("1", Drawn("frames", Play.Then("wait 30\nclick 400 300\nshow")));

		// Slot 5 lets key 3 pick item 2, and the guard five units ahead takes the shot at the
		// screen centre: one round leaves 23 in slot 1, and the guard's HP falls from 100 (the
		// full value the later test shows) into -30..20.
		SceneData.inventory[5] = 1;
		Enemy(53, 0, 5);
		Play.Then("key 3\nwait 30\nclick 400 300\nwait");
		Assert.Equal((2, 23), (SceneData.currentitem, Play.Slot(1)));
		Assert.InRange(Script<enemy_guard>("guard").HP, -30, 20);

		// Holding mouse0 for 30 frames with ten in slot 0 leaves 5, so five shots fire in that
		// hold.
		SceneData.inventory[7] = 1;
		SceneData.inventory[0] = 10;
		Play.Then("key 4\nwait 30\nhold mouse0 30");
		Assert.Equal((3, 5), (SceneData.currentitem, Play.Slot(0)));
	}

	[Fact]
	public void ItemKeysNeedTheirSlot () {
		Play.Blank("");
		// Each tuple is a number key, the slot that gates it and the item it picks; clearing the
		// slot and pressing key 1 makes each pass start from item 0.
		foreach ((string key, int slot, int item) in new[] { ("2", 6, 1), ("3", 5, 2), ("4", 7, 3), ("5", 8, 4), ("6", 2, 5), ("7", 9, 6), ("8", 22, 7), ("9", 21, 8), ("0", 23, 9) }) {
			Play.Then("key " + key);
			Assert.Equal(0, SceneData.currentitem);
			SceneData.inventory[slot] = 1;
			Play.Then("key " + key);
			Assert.Equal(item, SceneData.currentitem);
			SceneData.inventory[slot] = 0;
			Play.Then("key 1");
		}
	}

	[Fact]
	public void AShotNeedsARoundAndASpentCooldown () {
		Play.Blank("");
		SceneData.inventory[5] = 1;
		// With slot 1 empty the click fires nothing, so guncool stays 0; after refilling to 5, two
		// of the three clicks fire and one is refused while the cooldown runs.
		SceneData.inventory[1] = 0;
		Play.Then("key 3\nwait 30\nclick 400 300");
		Assert.Equal(0f, SceneData.guncool);
		SceneData.inventory[1] = 5;
		Play.Then("click 400 300\nwait 5\nclick 400 300\nwait 10\nclick 400 300");
		Assert.Equal(3, Play.Slot(1));
	}

	[Fact]
	public void TheWeaponFrameFollowsItemAndCooldown () {
		Play.Blank("wait 30");
		// Item 0 shows frame 0 at rest, then 1, 2, 3 and 1 in ten-frame steps after a click, and 0
		// again 30 frames later.
		Assert.Equal(new[] { "0", "1", "2", "3", "1", "0" }, new[] { "show", "click 400 300\nshow", "wait 10\nshow", "wait 10\nshow", "wait 10\nshow", "wait 30\nshow" }.Select(c => Drawn("frames", Play.Then(c))));
		SceneData.inventory[5] = 1;
		Assert.Equal("10", Drawn("frames", Play.Then("key 3\nwait 60\nshow")));
		SceneData.inventory[2] = 1;
		Assert.Equal("20", Drawn("frames", Play.Then("key 6\nwait 60\nclick 400 300\nshow")));
	}

	[Fact]
	public void RocketsGrenadesAndDemolitionBlocksExplode () {
		Play.Blank("");
		SceneData.inventory[8] = 1;
		SceneData.inventory[3] = 1;
		SceneData.inventory[2] = 1;
		Block target = Play.Put(5, 0, 1, 4);
		Play.Then("key 5\nwait 30\nclick 400 300\nwait 15");
		Assert.Empty(Engine.scene.Where(g => g.name == "explosion"));
		Play.Then("wait 10");
		Assert.InRange(Play.Where("explosion").z, 3.25f, 3.5f);
		// A destroyed Unity object converts to false, which is how these tests check that a block
		// is gone.
		Assert.False(target);
		// 121 is the block count of a freshly loaded blank level, so the explosion took only the
		// target.
		Assert.Equal(121, Engine.scene.Count(g => g.name == "block"));

		// The grenade from key 6 goes off between 95 and 105 frames after the click, and by then
		// the rocket's explosion has left the scene.
		Play.Then("key 6\nwait 60\nclick 400 300\nwait 95");
		Assert.Empty(Engine.scene.Where(g => g.name == "explosion"));
		Play.Then("wait 10");
		Assert.Equal(1, Engine.scene.Count(g => g.name == "explosion"));

		// Key 0 picks item 9, which sets a type 57 block against the block at z 3; shooting it
		// sets it off within 3 frames, clearing it and its neighbour while the player keeps 100
		// HP.
		SceneData.inventory[23] = 1;
		SceneData.inventory[5] = 1;
		Play.Put(1, 0, 1, 3);
		Play.Then("wait 60\nkey 0\nwait 30\nclick 400 300\nwait\nkey 3\nwait 30");
		Assert.Equal(57, Play.At(0, 1, 2).blocktype);
		Play.Then("click 400 300\nwait 3");
		Assert.Equal(new Vector3(0, 1, 2), Play.Where("explosion"));
		Assert.Equal((false, false), ((bool) Play.At(0, 1, 2), (bool) Play.At(0, 1, 3)));
		Assert.Equal(100, SceneData.playerHP);
	}

	[Fact]
	public void AnExplosionBreaksAllButHardBlocksAndHurtsWhatIsInside () {
		Play.Blank("");
		int[] types = { 0, 11, 12, 13, 57, 21, 1, 20, 35 };
		// Index i goes to x = i % 3 - 1 and y = 1 + i / 3, a 3 by 3 wall at z 2 with index 4, the
		// type 57 block, at its centre.
		Block[] blocks = types.Select((t, i) => Play.Put(t, i % 3 - 1, 1 + i / 3, 2)).ToArray();
		Enemy(53, -1, 3);
		((demoblock) blocks[4].GetComponent(typeof(demoblock))).timetoblow = true;
		Play.Then("wait 3");
		// Types 0, 11, 12, 13 and 21 survive, while 57, 1, 20 and 35 are broken.
		Assert.Equal(new[] { true, true, true, true, false, true, false, false, false }, blocks.Select(b => (bool) b));
		Assert.InRange(Script<enemy_guard>("guard").HP, -64, -49);

		Play.Put(57, 0, 1, 1);
		// Item 0's click sets off the block one unit ahead, and at that range the player is left
		// with 35 to 67 HP.
		Play.Then("wait\nkey 1\nwait 30\nclick 400 300\nwait 3");
		Assert.InRange(SceneData.playerHP, 35, 67);
	}

	[Fact]
	public void HurtHealAndDie () {
		Play.Blank("wait");
		// playerhurt is taken on the next frame: 30 shows the red flash and 70%, and Q heals to
		// 100 and uses the one item a blank level starts with in slot 20.
		SceneData.playerhurt = 30;
		string shown = Play.Then("wait\nshow");
		Assert.Contains("DrawTexture (0, 0, 800, 600) redflash", shown);
		Assert.Contains("Label (15, 480, 100, 100) 70%", shown);
		Play.Then("key Q\nwait");
		Assert.Equal((100, 0), (SceneData.playerHP, Play.Slot(20)));

		// 120 exceeds the 70 HP left, so the player dies: HP stays at 0 rather than going
		// negative, face 21 shows, and holding W does not move z.
		SceneData.playerhurt = 120;
		shown = Play.Then("wait\nhold W 20\nwait 60\nshow");
		Assert.Contains("faces 21", shown);
		Assert.Contains("redflash", shown);
		Assert.Equal((true, 0, 0f), (SceneData.playerdead, SceneData.playerHP, Play.Where("player").z));
	}

	[Fact]
	public void TheFaceFollowsHPAndQDoesNothingAtFullHealth () {
		Play.Blank("");
		foreach ((int hp, int face) in new[] { (100, 0), (60, 9), (14, 18), (13, 21) }) {
			SceneData.playerHP = hp;
			string shown = Play.Then("wait\nshow");
			// Each face is checked over a range of three indices, except 21, which must match
			// exactly.
			Assert.InRange(int.Parse(Drawn("faces", shown)), face, face == 21 ? 21 : face + 2);
		}
		SceneData.playerHP = 100;
		Play.Then("key Q\nwait");
		Assert.Equal((100, 1), (SceneData.playerHP, Play.Slot(20)));
	}

	[Fact]
	public void EnemiesInSightWakeChaseAndAttack () {
		Play.Blank("");
		int[] markers = { 53, 54, 55, 56 };
		// x = 2 * (m - 55) + 1 puts the markers at -3, -1, 1 and 3, all in sight five units ahead.
		foreach (int m in markers) Play.Put(m, 2 * (m - 55) + 1, 1, 5);
		Play.Then("wait 50");
		foreach (string name in new[] { "guard", "dog", "SS", "boss" }) Assert.True(Script<animate>(name).enabled, name);
		Play.Then("wait 250");
		Assert.True(Play.Where("dog").z < 4);
		Assert.True(SceneData.playerHP < 100);
	}

	[Fact]
	public void AHurtEnemyWakesAndTheGuardFlinchesDiesAndDropsByTheLugerSlot () {
		// Runs once with slot 6 at 0 and once at 1: 10 damage wakes the guard and shows row 0
		// column 2, a further 100 kills it, and its drop is type 36 or 39 depending on the slot.
		foreach ((int luger, int drop) in new[] { (0, 36), (1, 39) }) {
			BehindAWall(53);
			SceneData.inventory[6] = luger;
			Assert.False(Script<animate>("guard").enabled);
			Script<enemy_guard>("guard").hurt = 10;
			Play.Then("wait 2");
			Assert.Equal((0, 2, 90), (Script<animate>("guard").rowNumber, Script<animate>("guard").colNumber, Script<enemy_guard>("guard").HP));
			Script<enemy_guard>("guard").hurt = 100;
			Play.Then("wait 2");
			Assert.Equal(3, Script<animate>("guard").rowNumber);
			Play.Then("wait 30");
			Assert.Null(Script<enemy_guard>("guard"));
			Vector3 body = Play.Where("guard");
			Assert.Equal(drop, Play.At(body.x, body.y, body.z).blocktype);
		}
		foreach ((int marker, string name, System.Type type, int full) in new[] { (54, "dog", typeof(enemy_dog), 70), (55, "SS", typeof(enemy_SS), 150), (56, "boss", typeof(enemy_hitler), 1800) }) {
			BehindAWall(marker);
			Assert.False(Script<animate>(name).enabled, name);
			// dynamic lets one loop set hurt and read HP on three different component types.
			dynamic enemy = Play.Find(name).GetComponent(type);
			enemy.hurt = 10;
			Play.Then("wait 2");
			Assert.Equal((true, full - 10), (Script<animate>(name).enabled, (int) enemy.HP));
		}
	}
}
