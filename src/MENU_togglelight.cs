/*
 * Shows its renderer only while the option chosen by lightnum is on (0 OPTmusic, 1 OPTrestricty, 2
 * OPTrestrictjump); any other value keeps it hidden.
 */
using UnityEngine;

[System.Serializable]
public class MENU_togglelight : MonoBehaviour {
	public int lightnum;
	public MENU_togglelight () {

	}
	
	public virtual void Update () {
		renderer.enabled = false;

		if (lightnum == 0 && SceneData.OPTmusic) {
			renderer.enabled = true;
		}

		if (lightnum == 1 && SceneData.OPTrestricty) {
			renderer.enabled = true;
		}

		if (lightnum == 2 && SceneData.OPTrestrictjump) {
			renderer.enabled = true;
		}
	}
}
