/*
 * Resets the shared game state on wake, so each session starts with a fresh load, an empty 25-slot
 * inventory, 100 HP and editor mode off; options and wantblank keep their values.
 */
using UnityEngine;

[System.Serializable]
public class MENU_awaken : MonoBehaviour {
	public MENU_awaken () {

	}
	
	public virtual void Awake () {
		SceneData.firstload = true;
		SceneData.brushtype = 0;
		SceneData.editormode = false;
		SceneData.inventoryopen = false;
		SceneData.inventory = new int[25];
		SceneData.playerhurt = 0;
		SceneData.sfx = -1;
		SceneData.currentitem = 0;
		SceneData.playerHP = 100;
		SceneData.canjump = true;
		SceneData.gunready = 0;
		SceneData.guncool = 0;
		SceneData.gunoff = 0;
		SceneData.quitting = false;
		SceneData.playerdead = false;
	}
}
