// The start: it does the engine's part for the game. It builds the menu (scene 0) and the level
// (scene 1) with the objects and prefabs that the scripts expect, gives every art and sound field a
// blank placeholder named after it, and runs frames on the commands it reads, one a line.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host {
	/// <summary>
	/// Every line the host prints goes to this writer, so pointing it at another TextWriter
	/// captures the scene headers and the "show", "objects" and "unknown command" text.
	/// </summary>
	public static TextWriter output = Console.Out;

	// Sizes of the placeholder arrays: one entry for each index that the scripts use.
	private static readonly (string field, int size)[] sizes = { ("materialarr", 58), ("blocktypearr", 58), ("invicons", 25), ("faces", 22), ("frames", 25) };

	/// <summary>
	/// Builds the menu scene, then takes commands from standard input until it ends.
	/// </summary>
	public static void Main () {
		Begin();
		Run(Console.In);
	}

	/// <summary>
	/// Engine.Load calls the build hook straight away, so the hook must be set first or Load would
	/// call a null delegate.
	/// </summary>
	public static void Begin () {
		Engine.build = Build;
		Engine.Load(0);
	}

	/// <summary>
	/// Reads until ReadLine gives null at the end of the input; each line is one command and runs
	/// its frames before the next line is read.
	/// </summary>
	public static void Run (TextReader input) {
		for (string line = input.ReadLine(); line != null; line = input.ReadLine()) {
			Command(line);
		}
	}

	public static void Command (string line) {
		// Anything after '#' is dropped as a comment, and empty entries are removed so repeated
		// spaces make no empty words: "hold w 10  # walk" gives hold, w and 10.
		string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		// Reads word i with the invariant culture so "0.5" parses the same on any locale; a
		// missing word gives the default, and a word that is not a number makes float.Parse throw.
		float Number (int i, float otherwise) { return words.Length > i ? float.Parse(words[i], System.Globalization.CultureInfo.InvariantCulture) : otherwise; }
		switch (words[0]) {
		case "wait":
			// A bare "wait" runs one frame; the count is truncated, so "wait 2.7" runs two.
			Frames((int) Number(1, 1));
			break;
		case "key":
		case "hold":
			// "key" and "hold" are the same command and need a key name; it is lowered to match
			// the lower-case names that Input looks up, and the frame count defaults to 1.
			Hold(words[1].ToLower(), (int) Number(2, 1));
			break;
		case "click":
		case "rclick":
			// The pointer is moved before the press and stays there afterwards, because Frames
			// clears keys and axes but never mousePosition.
			Input.mousePosition = new Vector3(Number(1, 0), Number(2, 0), 0);
			Hold(words[0] == "click" ? "mouse0" : "mouse1", 1);
			break;
		case "mouse":
			Input.mousePosition = new Vector3(Number(1, 0), Number(2, 0), 0);
			Frames(1);
			break;
		case "turn":
			// These axis values last a single frame, since Frames clears every axis after each
			// frame.
			Input.axes["Mouse X"] = Number(1, 0);
			Input.axes["Mouse Y"] = Number(2, 0);
			Frames(1);
			break;
		case "scroll":
			Input.axes["Mouse ScrollWheel"] = Number(1, 0);
			Frames(1);
			break;
		case "show":
			// Prints the GUI calls of the last frame, the names of the playing audio sources and
			// whether the cursor is locked.
			Engine.drawn.ForEach(output.WriteLine);
			foreach (AudioSource a in Engine.scene.Select(g => g.transform.audio).Where(a => a && a.isPlaying)) {
				output.WriteLine("playing " + a.clip.name);
			}
			output.WriteLine(Screen.lockCursor ? "cursor locked" : "cursor free");
			break;
		case "objects":
			// With no filter word the empty string matches every name; prefabs were taken out of
			// the scene, so they are never listed.
			foreach (GameObject g in Engine.scene.Where(g => g.name.Contains(words.Length > 1 ? words[1] : ""))) {
				Renderer r = g.transform.renderer;
				output.WriteLine(g.name + " [" + g.tag + "] at " + g.transform.position + " angles " + g.transform.eulerAngles
					+ (r && r.enabled ? " shows " + r.material.name : "")
					+ string.Concat(g.components.OfType<MonoBehaviour>().Select(s => " " + s.GetType().Name + (s.enabled ? "" : " (off)"))));
			}
			break;
		default:
			output.WriteLine("unknown command: " + words[0]);
			break;
		}
	}

	// The key goes down on the first frame and stays held for the rest.
	private static void Hold (string key, int frames) {
		// "hold w 3": on frame 1 the key is both down and held, on frames 2 and 3 only held,
		// because Frames clears down after each frame; held is removed after the last frame.
		Input.down.Add(key);
		Input.held.Add(key);
		Frames(frames);
		Input.held.Remove(key);
	}

	private static void Frames (int count) {
		for (int i = 0; i < count; i++) {
			Engine.Frame();
			// Clearing after each frame makes GetKeyDown and the axes true for exactly one frame.
			Input.down.Clear();
			Input.axes.Clear();
		}
	}

	// Adds a component, fills its empty art and sound fields with placeholders, then sets the named
	// fields to the values that follow them.
	private static Component Add (GameObject g, Type type, params object[] fields) {
		// AddComponent has already run Awake, so Awake sees the component's own defaults, not the
		// placeholders or the values set below.
		Component c = g.AddComponent(type);
		// Only public fields that are still null are filled: value-type fields are never null, and
		// fields with an initializer keep their value.
		foreach (FieldInfo f in type.GetFields().Where(f => f.GetValue(c) == null)) {
			Type element = f.FieldType.GetElementType();
			if (element == null) {
				// Types other than the four that Placeholder knows give null, so such fields stay
				// empty.
				f.SetValue(c, Placeholder(f.FieldType, f.Name));
			} else if (sizes.Any(s => s.field == f.Name)) {
				System.Array array = System.Array.CreateInstance(element, sizes.First(s => s.field == f.Name).size);
				for (int i = 0; i < array.Length; i++) array.SetValue(Placeholder(element, f.Name + " " + i), i);
				f.SetValue(c, array);
			}
		}
		// The extra arguments are name-value pairs; each name must be a public field and each
		// value must already have the field's type, as with 0.4f for a float radius.
		for (int i = 0; i < fields.Length; i += 2) {
			type.GetField((string) fields[i]).SetValue(c, fields[i + 1]);
		}
		return c;
	}

	/// <summary>
	/// Each placeholder carries the field's name, so the printouts show which art or sound a script
	/// used.
	/// </summary>
	private static object Placeholder (Type type, string name) {
		if (type == typeof(AudioClip)) return new AudioClip { name = name, length = 1 };
		// The material also gets a texture of the same name, so code that reads mainTexture finds
		// something to name.
		if (type == typeof(Material)) return new Material { name = name, mainTexture = new Texture2D { name = name } };
		if (type == typeof(Texture2D)) return new Texture2D { name = name };
		if (type == typeof(GUIStyle)) return new GUIStyle();
		return null;
	}

	private static GameObject Make (string name, string tag = "Untagged") {
		return new GameObject(name) { tag = tag };
	}

	private static TextAsset Level (string name) {
		// Reads the resource name + ".txt" from the assembly that holds brush; if there is no such
		// resource the stream is null and the StreamReader constructor throws.
		using (StreamReader reader = new StreamReader(typeof(brush).Assembly.GetManifestResourceStream(name + ".txt"))) {
			return new TextAsset { name = name, text = reader.ReadToEnd() };
		}
	}

	private static void Build (int index) {
		// The level header reads SceneData.wantblank, the flag that also decides which of the two
		// level texts is the one in use.
		output.WriteLine("scene " + index + (index == 0 ? ": the menu" : ": the level, " + (SceneData.wantblank ? "blank" : "default")));
		if (index == 0) {
			GameObject menu = Make("menu");
			Add(menu, typeof(MENU_awaken));
			Add(menu, typeof(MENU_clicks));
			Add(menu, typeof(hidemousemenu));
			for (int i = 0; i < 3; i++) {
				GameObject light = Make("light " + i);
				Add(light, typeof(Renderer));
				Add(light, typeof(MENU_togglelight), "lightnum", i);
			}
			return;
		}

		// The explosion is built first because the block, rocket and grenade point at it; Prefab
		// takes it out of the scene so it never runs itself and serves only as a template for
		// copies.
		Transform explosion = Engine.Prefab(Make("explosion")).transform;
		Add(explosion.gameObject, typeof(Collider), "size", new Vector3(3, 3, 3), "isTrigger", true);
		Add(explosion.gameObject, typeof(Renderer));
		Add(explosion.gameObject, typeof(explod));
		Add(explosion.gameObject, typeof(explosionsprite));
		Add(explosion.gameObject, typeof(animate));

		// The block exists before the enemies so each enemy script can be given it, but its
		// components come after the loop because badblock needs the four enemy transforms.
		Transform block = Engine.Prefab(Make("block", "cubes")).transform;
		Transform[] enemies = new Transform[4];
		Type[] scripts = { typeof(enemy_guard), typeof(enemy_dog), typeof(enemy_SS), typeof(enemy_hitler) };
		string[] names = { "guard", "dog", "SS", "boss" };
		for (int i = 0; i < 4; i++) {
			GameObject enemy = Engine.Prefab(Make(names[i], "enemy"));
			enemies[i] = enemy.transform;
			Add(enemy, typeof(CharacterController), "radius", 0.4f, "height", 1f);
			Add(enemy, typeof(Renderer));
			((Behaviour) Add(enemy, typeof(animate))).enabled = false;
			Behaviour script = (Behaviour) Add(enemy, scripts[i]);
			script.enabled = false;
			// Only the enemy scripts that declare a public field named block get the block prefab.
			if (scripts[i].GetField("block") != null) scripts[i].GetField("block").SetValue(script, block);
		}
		Add(block.gameObject, typeof(Collider));
		Add(block.gameObject, typeof(Renderer));
		Add(block.gameObject, typeof(Block));
		Add(block.gameObject, typeof(badblock), "guard", enemies[0], "dog", enemies[1], "SS", enemies[2], "hitler", enemies[3]);
		Add(block.gameObject, typeof(demoblock), "explosion", explosion);

		GameObject rocket = Engine.Prefab(Make("rocket"));
		Add(rocket, typeof(Renderer));
		Add(rocket, typeof(rpg), "explosion", explosion);
		Add(rocket, typeof(smoke));
		Add(rocket, typeof(animate));

		GameObject grenade = Engine.Prefab(Make("grenade"));
		Add(grenade, typeof(CharacterController), "radius", 0.1f, "height", 0.2f);
		Add(grenade, typeof(grenade), "explosion", explosion);

		GameObject world = Make("WORLD");
		Add(world, typeof(WORLD));

		GameObject player = Make("player", "player");
		player.transform.position = new Vector3(0, 1.5f, 0);
		Add(player, typeof(CharacterController), "radius", 0.3f, "height", 1.8f);
		Add(player, typeof(MouseLook));
		Add(player, typeof(FPSInputController));
		Add(player, typeof(brush), "block", block, "worldholder", world.transform, "embeddedlvl", Level("default"), "embeddedblanklvl", Level("blank"));
		Add(player, typeof(use), "block", block, "worldholder", world.transform, "rocket", rocket.transform, "grenade", grenade.transform);
		Add(player, typeof(inventory));
		Add(player, typeof(stopmove));
		Add(player, typeof(playerposition));
		Add(player, typeof(hidemouse));
		((AudioSource) Add(player, typeof(AudioSource), "clip", new AudioClip { name = "music", length = 60 })).Play();

		GameObject waker = Make("waker");
		waker.layer = 8;
		// Setting the position before parenting gives the waker no offset, so afterwards it moves
		// step for step with the player.
		waker.transform.position = player.transform.position;
		waker.transform.parent = player.transform;
		// A 40-unit trigger cube around the player; its scripts get OnTriggerEnter for each solid
		// collider that comes to overlap it.
		Add(waker, typeof(Collider), "size", new Vector3(40, 40, 40), "isTrigger", true);
		Add(waker, typeof(playerwaker));

		GameObject preview = Make("brush preview");
		Add(preview, typeof(Renderer));
		Add(preview, typeof(brushblock));
		Add(Make("psyched"), typeof(psyched));
	}
}
