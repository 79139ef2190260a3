/*
 * Turns marker blocks into enemies once play starts. Outside editor mode, a block of type 53, 54,
 * 55 or 56 spawns the matching prefab at its position under SceneData.warudo and then destroys
 * itself.
 */
using UnityEngine;

[System.Serializable]
public class badblock : MonoBehaviour {
	public Transform guard;
	public Transform dog;
	public Transform SS;
	public Transform hitler;
	private Transform baby;
	
	public virtual void Update () {
		if (((Block) GetComponent(typeof(Block))).blocktype == 53) {
			if (SceneData.editormode == false) {
				// This runs every frame, so a marker placed while editing converts as soon as
				// editor mode is switched off.
				baby = (Transform) Instantiate(guard, transform.position, Quaternion.identity);
				baby.transform.parent = SceneData.warudo;
				Destroy(gameObject);
			}
		}
	
		if (((Block) GetComponent(typeof(Block))).blocktype == 54) {
			if (SceneData.editormode == false) {
				baby = (Transform) Instantiate(dog, transform.position, Quaternion.identity);
				baby.transform.parent = SceneData.warudo;
				Destroy(gameObject);
				}
		}

		if (((Block) GetComponent(typeof(Block))).blocktype == 55) {
			if (SceneData.editormode == false) {
				baby = (Transform) Instantiate(SS, transform.position, Quaternion.identity);
				baby.transform.parent = SceneData.warudo;
				Destroy(gameObject);
			}
		}

		if (((Block) GetComponent(typeof(Block))).blocktype == 56) {
			if (SceneData.editormode == false) {
				baby = (Transform) Instantiate(hitler, transform.position, Quaternion.identity);
				baby.transform.parent = SceneData.warudo;
				Destroy(gameObject);
			}
		}
	}
}
