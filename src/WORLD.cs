/*
 * Publishes its transform in SceneData.warudo as the parent for spawned objects.
 */
using UnityEngine;

[System.Serializable]
public class WORLD : MonoBehaviour {
	public WORLD () {

	}
	
	public virtual void Start () {
		SceneData.warudo = transform;
	}
}
