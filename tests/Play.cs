using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the start's own command reader from the menu, with the menu options at their defaults.
public static class Play {
	public static string Run (string commands) {
		SceneData.OPTmusic = true;
		SceneData.OPTrestricty = false;
		SceneData.OPTrestrictjump = false;
		Host.Begin();
		return Then(commands);
	}

	// Goes on from where the last run stopped.
	public static string Then (string commands) {
		StringWriter output = new StringWriter();
		Host.output = output;
		Host.Run(new StringReader(commands));
		return output.ToString();
	}

	public static string Blank (string commands) { return Run("click 300 330\nwait 3\n" + commands); }

	public static string Default (string commands) { return Run("click 300 150\nwait 3\n" + commands); }

	public static GameObject Find (string name) {
		return Engine.scene.First(g => g.name == name);
	}

	public static Vector3 Where (string name) { return Find(name).transform.position; }

	public static Block At (float x, float y, float z) {
		GameObject g = Engine.scene.FirstOrDefault(o => o.tag == "cubes" && (o.transform.position - new Vector3(x, y, z)).magnitude < 0.01f);
		return g == null ? null : (Block) g.GetComponent(typeof(Block));
	}

	public static int Slot (int slot) {
		return (int) SceneData.inventory[slot];
	}

	// A block of the level's own prefab, made as brush makes them.
	public static Block Put (int type, float x, float y, float z) {
		Transform made = (Transform) Object.Instantiate(((brush) Find("player").GetComponent(typeof(brush))).block, new Vector3(x, y, z), Quaternion.identity);
		Block block = (Block) made.GetComponent(typeof(Block));
		block.blocktype = type;
		block.blockposition = made.position;
		return block;
	}
}
