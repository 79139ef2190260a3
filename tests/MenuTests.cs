/*
 * Checks the menu scene through Play.Run, which resets the options and starts again from the menu
 * on each call. Option clicks flip their lights, a level box shows LOADING before it builds the
 * level, and loading the default level places every block and enemy from its text file.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests {
	private static bool Lit (int light) {
		return Play.Find("light " + light).transform.renderer.enabled;
	}

	[Fact]
	public void OptionClicksToggleTheirLightsAndBordersDoNothing () {
		Play.Run("wait\nclick 600 370\nclick 600 320\nclick 600 280\nwait");
		Assert.Equal((false, true, true), (Lit(0), Lit(1), Lit(2)));
		// Lights 0, 1 and 2 start on, off and off, so the first run's clicks flip all three, and
		// here clicks at 345 and 298, between the rows, leave the defaults.
		Play.Run("wait\nclick 600 345\nclick 600 298\nwait");
		Assert.Equal((true, false, false), (Lit(0), Lit(1), Lit(2)));
	}

	[Fact]
	public void ClickingALevelBoxShowsLoadingThenBuildsThatLevel () {
		string shown = Play.Run("wait\nshow\nwait 20\nshow\nclick 100 150\nwait 2\nshow");
		string[] credits = shown.Split('\n').Where(l => l.StartsWith("Label (0, 570")).ToArray();
		Assert.Equal(3, credits.Length);
		Assert.NotEqual(credits[0], credits[1]);
		Assert.Contains("cursor free", shown);
		Assert.DoesNotContain("LOADING", shown);
		Assert.DoesNotContain("scene 1", shown);

		shown = Play.Run("click 300 330\nshow\nwait 2");
		Assert.Contains("Label (0, 570, 800, 32) LOADING", shown);
		Assert.Contains("scene 1: the level, blank", shown);
		Assert.Equal(121, Engine.scene.Count(g => g.name == "block"));
	}

	[Fact]
	public void LoadedBlocksStandWhereTheFileSaysAndMarkersBecomeEnemies () {
		Play.Run("click 300 150\nwait 3");
		string[] lines = new StreamReader(typeof(brush).Assembly.GetManifestResourceStream("default.txt")).ReadToEnd().Split('\n', System.StringSplitOptions.RemoveEmptyEntries);
		string[] enemies = { "guard", "dog", "SS", "boss" };
		string Place (GameObject g) {
			Block block = (Block) g.GetComponent(typeof(Block));
			// Blocks take their number from the material name, and enemies take 53 plus their
			// place in enemies, so guard gives 53 and boss 56.
			string name = block ? g.transform.renderer.material.name.Replace("materialarr ", "") : (53 + System.Array.IndexOf(enemies, g.name)).ToString();
			return name + " " + g.transform.position;
		}
		// default.txt holds four lines per entry, a type followed by x, y and z, which are turned
		// into Vector3's printed form, for example "8 (2.0, 1.0, 0.0)", and sorted so that order
		// doesn't matter.
		string[] wanted = Enumerable.Range(0, lines.Length / 4).Select(i => lines[4 * i] + " (" + string.Join(", ", lines.Skip(4 * i + 1).Take(3).Select(n => n + ".0")) + ")").OrderBy(s => s).ToArray();
		string[] found = Engine.scene.Where(g => g.tag == "cubes" || g.tag == "enemy").Select(Place).OrderBy(s => s).ToArray();
		Assert.Equal(wanted, found);
	}
}
