using UnityEngine;

/// <summary>
/// A placed or loaded cube; brush sets blocktype and the three blockposition fields from the level
/// file.
/// </summary>
[System.Serializable]
public class Block : MonoBehaviour {
	
	public int blocktype;
	public Vector3 blockposition;
	public int blockinstance;
	public Material[] materialarr;

	/// <summary>
	/// Puts a loaded block at its place, shows its type, and keeps the detonator only on type 57.
	/// </summary>
	public virtual void Start () {
		if (SceneData.firstload) {
			transform.position = blockposition;
		}
		renderer.material = materialarr[blocktype];
		if (blocktype != 57) {
			Destroy(GetComponent(typeof(demoblock)));
		}
	}
}
