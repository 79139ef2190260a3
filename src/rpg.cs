/*
 * Moves a projectile forward 8 units per second and probes 0.25 units ahead each frame. Hitting an
 * enemy, or a cube whose blocktype is 31 or less or exactly 57, spawns the explosion and destroys
 * the projectile. Otherwise the projectile destroys itself after 2 seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class rpg : MonoBehaviour
{
	public bool splode;
	public Transform explosion;
	public float expire;
	public virtual void Update()
	{
		((Component) this).transform.Translate((UnityEngine.Vector3.forward * Time.deltaTime) * 8f);
		RaycastHit hitInfo;
		hitInfo = default(RaycastHit);
		if (Physics.Raycast(((Component) this).transform.position, ((Component) this).transform.forward, out hitInfo, 0.25f))
		{
			if (object.Equals(hitInfo.transform.tag, "cubes"))
			{
				int num = ((Block) hitInfo.transform.GetComponent(typeof(Block))).blocktype;
				// Other block types leave splode false, so the projectile keeps flying past them.
				if (num <= 31 || num == 57)
				{
					splode = true;
				}
			}
			else if (object.Equals(hitInfo.transform.tag, "enemy"))
			{
				splode = true;
			}
		}
		if (splode)
		{
			UnityEngine.Object.Instantiate(explosion, ((Component) this).transform.position, Quaternion.identity);
			UnityEngine.Object.Destroy(((Component) this).gameObject);
		}
		expire += Time.deltaTime;
		if (expire > 2)
		{
			UnityEngine.Object.Destroy(((Component) this).gameObject);
		}
	}
	public virtual void Main() {}
}
