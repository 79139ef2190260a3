/*
 * Once timetoblow is set, spawns an explosion here and destroys its object.
 */
using UnityEngine;

[System.Serializable]
public class demoblock : MonoBehaviour {
	public bool timetoblow;
	public Transform explosion;
	
	public virtual void Update () {
		if (timetoblow) {
			Instantiate(explosion, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
	}
}
