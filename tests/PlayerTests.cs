/*
 * Checks movement, edit mode, cutting, digging and placing tools, pickups, the inventory grid,
 * quitting and music, all through Play's command scripts. Play.Default loads the default level and
 * Play.Blank the blank one, and later Play.Then calls keep the same session. Many steps put a
 * block with Play.Put where a click at the screen centre, 400 300, will land on it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests {
	[Fact]
	public void WalkingLookingAndJumpingFollowTheInputUnlessTheMenuLimitsThem () {
		Play.Default("hold D 30\nhold W 10\nturn 6 2\nkey space\nwait 5");
		Vector3 at = Play.Where("player");
		Assert.Equal((1.2f, 1.2f), (at.x, at.z), new Near());
		Assert.True(at.y > 1.6f);
		Assert.Equal((-30f, 90f), (Play.Find("player").transform.eulerAngles.x, Play.Find("player").transform.eulerAngles.y));
		Assert.Contains("cursor locked", Play.Then("wait 40\nshow"));
		Assert.Equal(1.4f, Play.Where("player").y, 3);

		// A fresh run turns on options 1 and 2 first; with them the jump leaves y at 1.4 and pitch
		// stays 0 while yaw still turns to 90.
		Play.Run("click 600 320\nclick 600 280\nclick 300 330\nwait 3\nturn 6 2\nkey space\nwait 5\nhold W 10");
		Assert.Equal((1.4f, 1.2f), (Play.Where("player").y, Play.Where("player").x), new Near());
		Assert.Equal((0f, 90f), (Play.Find("player").transform.eulerAngles.x, Play.Find("player").transform.eulerAngles.y));
	}

	[Fact]
	public void EditModePlacesTheBrushTypeScrollsRemovesAndRevives () {
		// Return enters edit mode, where a + marks the centre and the brush shows type 0, which
		// the click places at (0,1,2).
		string shown = Play.Blank("key Return\nturn 0 -2\nshow\nclick 400 300\nwait");
		Assert.Contains("Label (400, 300, 15, 15) +", shown);
		Assert.Contains("Label (368, 510, 64, 64) blocktypearr 0", shown);
		Assert.Equal(0, Play.At(0, 1, 2).blocktype);

		// Scrolling wraps between types 0 and 57, so four steps down from 0 reach 54.
		Assert.Contains("blocktypearr 57", Play.Then("scroll -1\nshow"));
		Assert.Contains("blocktypearr 0", Play.Then("scroll 1\nshow"));
		Play.Then("rclick 400 300\nwait");
		Assert.Null(Play.At(0, 1, 2));

		Play.Then("scroll -1\nscroll -1\nscroll -1\nscroll -1\nclick 400 300\nwait 2");
		Assert.Equal(54, Play.At(0, 1, 2).blocktype);
		// Leaving edit mode turns the type 54 block into the dog at its spot, and leaving again
		// while dead revives the player with 5 HP.
		Play.Then("key Return\nwait 2");
		Assert.Equal(new Vector3(0, 1, 2), Play.Where("dog"));
		Assert.Null(Play.At(0, 1, 2));
		SceneData.playerhurt = 500;
		Play.Then("wait 2");
		Assert.True(SceneData.playerdead);
		Play.Then("key Return\nwait 2");
		Assert.Equal((false, 5), (SceneData.playerdead, SceneData.playerHP));
	}

	[Fact]
	public void CutDigAndPlaceBlocksThenOpenTheDoor () {
		// Item 0 cuts the block at (2,1,0) into slot 21, and key 9 spends that item to place a
		// type 8 block one further along.
		Play.Default("hold D 30\nturn 6 0\nclick 400 300\nwait");
		Assert.Null(Play.At(2, 1, 0));
		Assert.Equal(1, Play.Slot(21));
		Play.Then("key 9\nwait 30\nturn 0 -2\nclick 400 300\nwait");
		Assert.Equal((8, 0), (Play.At(3, 1, 0).blocktype, Play.Slot(21)));

		SceneData.inventory[9] = 1;
		SceneData.inventory[23] = 1;
		Play.Then("turn -12 2\nhold W 30\nkey 7\nwait 30\nclick 400 300\nwait");
		Assert.Null(Play.At(-2, 1, 0));
		// After key 7 digs (-2,1,0), key 8 and key 0 leave type 1 at (-3,1,0), type 57 at (-2,1,0)
		// and slot 22 empty.
		Play.Then("key 8\nwait 30\nturn 0 -2\nclick 400 300\nwait\nkey 0\nwait 30\nclick 400 300\nwait");
		Assert.Equal((1, 57, 0), (Play.At(-3, 1, 0).blocktype, Play.At(-2, 1, 0).blocktype, Play.Slot(22)));

		// After 330 frames of W the player reaches z 40, where E removes the block at x 0 but
		// leaves the one at x 1.
		Play.Default("hold W 330\nkey E\nwait\nhold D 9\nkey E\nwait");
		Assert.Null(Play.At(0, 1, 40));
		Assert.NotNull(Play.At(1, 1, 40));
	}

	[Fact]
	public void WalkingIntoPickupsCollectsThemAndPlainBlocksStay () {
		Play.Default("hold D 30\nhold A 10\nhold W 220");
		// The walk collects from types 36 to 52, while the type 8 block at (2,1,0) stays because
		// it isn't one of them.
		Assert.Equal(new[] { 4, 28, 1, 1, 1, 1, 1, 1, 3, 3, 2, 2, 1, 1, 2, 3, 1, 1 }, new[] { 0, 1, 2, 3, 6, 7, 11, 24, 12, 14, 15, 17, 18, 19, 20, 21, 22, 10 }.Select(Play.Slot));
		Assert.DoesNotContain(Engine.scene, g => g.tag == "cubes" && ((Block) g.GetComponent(typeof(Block))).blocktype is >= 36 and <= 52);
		Assert.Equal(8, Play.At(2, 1, 0).blocktype);
	}

	[Fact]
	public void TheGridShowsItemsAndCombinesTwoIntoOne () {
		Play.Blank("");
		SceneData.inventory[11] = 1;
		string shown = Play.Then("key Tab\nmouse 280 420\nshow");
		Assert.Contains("DrawTexture (430, 150, 60, 60) invicons 11", shown);
		Assert.Contains("Label (250, 192, 60, 60) 24", shown);
		Assert.Contains("Label (250, 455, 300, 25) .45 ACP HP ammunition", shown);

		// Picking the cells at 400 420 and 460 420 and pressing 480 500 spends slots 10 and 11 to
		// fill slot 5, while a pair that doesn't combine plays sfxfail and leaves every slot
		// unchanged.
		Play.Then("click 400 420\nclick 460 420\nclick 480 500\nwait");
		Assert.Equal((0, 0, 1), (Play.Slot(10), Play.Slot(11), Play.Slot(5)));
		shown = Play.Then("click 280 420\nclick 340 420\nclick 480 500\nshow");
		Assert.Contains("playing sfxfail", shown);
		Assert.Equal((24, 1, 1), (Play.Slot(1), Play.Slot(4), Play.Slot(5)));
	}

	[Fact]
	public void TheCellUnderTheMouseIsTheOneDrawnThere () {
		Play.Blank("key Tab");
		foreach ((string mouse, string tip) in new[] { ("340 420", "Paratrooper survival knife"), ("460 395", "Medikit"), ("520 420", null), ("280 360", null), ("250 420", null) }) {
			string shown = Play.Then("mouse " + mouse + "\nshow");
			// Substring(26) removes the 26-character prefix "Label (250, 455, 300, 25) ", and null
			// means no tip was drawn.
			Assert.Equal(tip, shown.Split('\n').Where(l => l.StartsWith("Label (250, 455")).Select(l => l.Substring(26)).FirstOrDefault());
		}
	}

	[Fact]
	public void EscapeAsksAndOnlyYQuitsToAFreshMenu () {
		Play.Blank("hold W 5");
		Assert.Contains("quitbox", Play.Then("key Escape\nshow"));
		Assert.DoesNotContain("quitbox", Play.Then("key N\nshow"));
		Assert.DoesNotContain("quitbox", Play.Then("key Escape\nkey Escape\nshow"));
		SceneData.playerHP = 40;
		// HP was set to 40 so that the reset to 100 on quitting shows.
		Assert.Contains("scene 0: the menu", Play.Then("key Escape\nkey Y\nwait"));
		Assert.Equal((100, 0, false), (SceneData.playerHP, Play.Slot(1), SceneData.quitting));
		Assert.NotNull(Play.Find("menu"));
	}

	[Fact]
	public void TheLevelPlaysMusicOnlyWhenTheMenuAllowsIt () {
		Assert.Contains("playing music", Play.Default("show"));
		// The click at 600 370, which toggles light 0, keeps the level from playing music.
		Assert.DoesNotContain("playing music", Play.Run("click 600 370\nclick 300 150\nwait 3\nshow"));
	}

	[Fact]
	public void BlocksArePlacedOnlyAgainstLowTypesOrDemolition () {
		Play.Blank("");
		SceneData.inventory[22] = 3;
		Play.Then("key 8\nwait 30");
		// Key 8 places from slot 22 onto the face of the block at (0,1,2), so a placed block
		// appears at (0,1,1); types 24 and 57 take it, 25 and 35 don't.
		foreach ((int type, bool placed) in new[] { (24, true), (25, false), (35, false), (57, true) }) {
			Block target = Play.Put(type, 0, 1, 2);
			Play.Then("wait\nclick 400 300\nwait 30");
			Assert.Equal(placed, Play.At(0, 1, 1) != null);
			// Destroy takes effect only after the frame, so the wait below clears both blocks
			// before the next case.
			Object.Destroy(target.gameObject);
			if (placed) Object.Destroy(Play.At(0, 1, 1).gameObject);
			Play.Then("wait");
		}
	}

	[Fact]
	public void OnlyWoodIsCutOnlyDirtIsDugAndOnlyDoorsOpen () {
		Play.Blank("");
		SceneData.inventory[9] = 1;
		foreach ((string key, int type, bool goes) in new[] { ("1", 8, true), ("1", 9, true), ("1", 10, true), ("1", 18, true), ("1", 25, true), ("1", 26, true), ("1", 1, false), ("1", 27, false), ("7", 1, true), ("7", 8, false), ("E", 20, true), ("E", 11, false), ("E", 19, false) }) {
			Block target = Play.Put(type, 0, 1, 1);
			Play.Then("key " + key + "\nwait 30\n" + (key == "E" ? "key E" : "click 400 300") + "\nwait");
			Assert.Equal(goes, !target);
			Object.Destroy(target.gameObject);
		}
		// Six cuts leave 6 in slot 21, and the single dig leaves 1 in slot 22.
		Assert.Equal((6, 1), (Play.Slot(21), Play.Slot(22)));
	}
}

// Compares two floats to two decimals.
public class Near : System.Collections.Generic.IEqualityComparer<(float, float)> {
	/// <summary>
	/// Each element may differ by less than 0.01, so this checks a tolerance rather than rounding.
	/// </summary>
	public bool Equals ((float, float) a, (float, float) b) { return System.Math.Abs(a.Item1 - b.Item1) < 0.01f && System.Math.Abs(a.Item2 - b.Item2) < 0.01f; }
	/// <summary>
	/// A constant hash means pairs that Equals finds near can never get different hashes.
	/// </summary>
	public int GetHashCode ((float, float) a) { return 0; }
}
