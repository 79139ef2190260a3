/*
 * Builds the level from a text asset, then acts as the editor's brush. In editor mode a ray from
 * this object finds the spot beside the block in view; left click places a block of
 * SceneData.brushtype there, and right click removes the block that was hit. Each frame it also
 * toggles editor mode, wraps the brush type through 58 values and applies the menu options.
 */
using UnityEngine;
using System.IO;
using System;

[System.Serializable]
public class brush : MonoBehaviour {
	public Transform block;
	public Transform worldholder;
	public Material[] blocktypearr;
	public TextAsset embeddedlvl;
	public TextAsset embeddedblanklvl;
	private StreamReader sr;

	public virtual void Start () {
		SceneData.firstload = true;

		if (SceneData.wantblank == false) {
			// wantblank, set by the menu, chooses which embedded level is read.
			sr = new StreamReader (new MemoryStream (System.Text.Encoding.ASCII.GetBytes(embeddedlvl.text)));
		} else {
			sr = new StreamReader (new MemoryStream (System.Text.Encoding.ASCII.GetBytes(embeddedblanklvl.text)));
		}

		string readtext;
		readtext = sr.ReadLine ();
		Transform blocky;
		
		// Each block takes four lines: its type, then x, y and z. Blocks spawn at the brush
		// position, and Block.Start moves them to blockposition because firstload is true.
		while (readtext != null) {
			blocky = ((Transform)Instantiate(block, SceneData.brushposition, Quaternion.identity));
			blocky.transform.parent = worldholder.transform;
			((Block) blocky.GetComponent (typeof(Block))).blocktype = int.Parse (readtext);

			readtext = sr.ReadLine ();
			((Block) blocky.GetComponent (typeof(Block))).blockposition.x = float.Parse (readtext);

			readtext = sr.ReadLine ();
			((Block) blocky.GetComponent (typeof(Block))).blockposition.y = float.Parse (readtext);

			readtext = sr.ReadLine ();
			((Block) blocky.GetComponent (typeof(Block))).blockposition.z = float.Parse (readtext);

			readtext = sr.ReadLine();
		}
	}

	public virtual void Update () {
		bool hashit = false;
		bool readyblock = false;
		RaycastHit hit = new RaycastHit();

		if (SceneData.editormode) {
			if (SceneData.playerdead) {
				SceneData.playerdead = false;
				SceneData.playerHP = 5;
			}

			int lineofsight = 5;
			if (SceneData.editormode) {
				lineofsight = 100;
			}

			if (Physics.Raycast(transform.position, transform.forward, out hit, lineofsight)) {
				// The spot is the next cell over: hitting the top face (normal 0,1,0) of a block
				// at (3,0,2) gives (3,1,2).
				Vector3 draw = hit.transform.position + hit.normal;
				SceneData.brushposition = draw;
				hashit = true;
				
				if (hit.transform.tag == "cubes") {
					// Only types below 25 and type 57 accept a new neighbour; any other hit hides
					// the brush.
					if (((Block) hit.transform.GetComponent(typeof(Block))).blocktype < 25 || ((Block) hit.transform.GetComponent(typeof(Block))).blocktype == 57) {
						readyblock = true;
					}
				}
			}
			
			if (readyblock == false) {
				SceneData.brushposition = new Vector3(0, -99, 0);
			}
		}
		
		if (SceneData.editormode && hashit && Input.GetMouseButtonDown(0)) {
			if (readyblock && hit.transform.tag == "cubes") {
				// With firstload false, Block.Start leaves the new block at the brush position
				// rather than its unset blockposition.
				SceneData.firstload = false;
				Transform blockinstance = null;
				blockinstance = ((Transform)Instantiate(block, SceneData.brushposition, Quaternion.identity));
				blockinstance.transform.parent = worldholder.transform;
				((Block) blockinstance.GetComponent(typeof(Block))).blocktype = SceneData.brushtype;
			}
		}
		
		if (SceneData.editormode && hashit && Input.GetMouseButtonDown(1)) {
			if (hit.transform.tag == "cubes") {
				// Removal checks only the tag, so a block of any type can be deleted.
				Destroy(hit.transform.gameObject);
			}
		}
		
		// The toggle runs after this frame's clicks, so those clicks were handled in the old mode.
		if (Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown (KeyCode.PageUp) || Input.GetKeyDown (KeyCode.KeypadEnter)) {
			SceneData.editormode = ! SceneData.editormode;
		}
		
		if (SceneData.editormode) {
			SceneData.inventoryopen = false;
		}

		if (SceneData.editormode && Input.GetAxis("Mouse ScrollWheel") > 0) {
			SceneData.brushtype = SceneData.brushtype + 1;
		}

		if (SceneData.editormode && Input.GetAxis("Mouse ScrollWheel") < 0) {
			SceneData.brushtype = SceneData.brushtype - 1;
		}

		// Wraps the type into 0 to 57: scrolling up from 57 gives 0, and scrolling down from 0
		// gives 57.
		if (SceneData.brushtype < 0) {
			SceneData.brushtype = SceneData.brushtype + 58;
		}
	
		if (SceneData.brushtype > 57) {
			SceneData.brushtype = SceneData.brushtype - 58;
		}

		if (SceneData.editormode == false && SceneData.OPTrestricty) {
			((MouseLook) GetComponent(typeof(MouseLook))).locky = true;
		} else {
			((MouseLook) GetComponent(typeof(MouseLook))).locky = false;
		}

		if (SceneData.editormode == false && SceneData.OPTrestrictjump) {
			SceneData.canjump = false;
		} else {
			SceneData.canjump = true;
		}

		if (SceneData.OPTmusic == false) {
			audio.Stop();
		}
	}

	public virtual void OnGUI () {
		if (SceneData.editormode) {
			GUI.Label(new Rect(Screen.width/2, Screen.height/2, 15, 15), "+");
			GUI.Label(new Rect(Screen.width/2-32, Screen.height*0.85f, 64, 64), blocktypearr[SceneData.brushtype].mainTexture);
		}
	}
}
