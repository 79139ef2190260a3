/*
 * Tests of the level's inventory: each test clicks the menu at 300, 330 and waits three frames
 * through Play, takes the player's inventory, sets SceneData.inventory slots by hand and calls
 * doRecipe or checkpickup directly, then checks the slot counts; a refused recipe is expected to
 * leave an object playing the sfxfail clip.
 */
using UnityEngine;
using Xunit;

public class BuildTests {
	private static inventory Level () {
		Play.Run("click 300 330\nwait 3");
		return (inventory) Play.Find("player").GetComponent(typeof(inventory));
	}

	[Fact]
	public void RecipesMatchEitherOrderAndNeedTheirParts () {
		inventory items = Level();
		SceneData.inventory[11] = 1;
		items.doRecipe(11, 10);
		Assert.Equal((0, 0, 1), (Play.Slot(10), Play.Slot(11), Play.Slot(5)));

		SceneData.inventory[13] = 1;
		items.doRecipe(13, 13);
		Assert.Equal((1, 0), (Play.Slot(13), Play.Slot(9)));
		SceneData.inventory[13] = 2;
		items.doRecipe(13, 13);
		Assert.Equal((0, 1), (Play.Slot(13), Play.Slot(9)));

		SceneData.inventory[12] = 1;
		items.doRecipe(12, 14);
		Assert.Equal((1, 0), (Play.Slot(12), Play.Slot(3)));
		Assert.Contains(Engine.scene, g => g.transform.audio && g.transform.audio.clip.name == "sfxfail");
	}

	[Fact]
	public void KnownPickupsAddTheirAmount () {
		inventory items = Level();
		Assert.True(items.checkpickup(40));
		Assert.Equal(28, Play.Slot(1));
		Assert.False(items.checkpickup(35));
		Assert.Equal(new[] { 0, 28, 0 }, new[] { Play.Slot(0), Play.Slot(1), Play.Slot(2) });
	}
}
