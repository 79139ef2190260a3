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
		StringWriter output = new StringWriter();
		Host.output = output;
		Host.Begin();
		Host.Run(new StringReader(commands));
		return output.ToString();
	}

	public static GameObject Find (string name) {
		return Engine.scene.First(g => g.name == name);
	}

	public static int Slot (int slot) {
		return (int) SceneData.inventory[slot];
	}
}
