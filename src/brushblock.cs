/*
 * Makes its object follow the shared brush position, and moves that position out of view whenever
 * placement is not allowed.
 */
using UnityEngine;

[System.Serializable]
public class brushblock : MonoBehaviour {
	public brushblock () {

	}
	
	public virtual void Update () {
		transform.position = SceneData.brushposition;

		if (SceneData.editormode == false||SceneData.currentitem < 7||SceneData.inventoryopen) {
			SceneData.brushposition = new Vector3(0, -99, 0);
		}
	}
}
