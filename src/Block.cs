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
}
