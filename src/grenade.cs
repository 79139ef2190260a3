/*
 * Moves a grenade each frame with its CharacterController, forward at a speed that decays and down
 * at 1 unit per second. After 2 s it spawns the explosion prefab at its position and destroys
 * itself.
 */
using UnityEngine;
using System;
[Serializable]
public class grenade : MonoBehaviour
{
    public Transform explosion;
    public float expire;
    public float inertia;
	public grenade() {inertia=10;}
    public virtual void Update()
    {
        CharacterController controller = (CharacterController)this.GetComponent(typeof(CharacterController));
        controller.Move((this.transform.forward * Time.deltaTime) * this.inertia);
        controller.Move((Vector3.down * Time.deltaTime));
        // Multiplying by (1 − deltaTime) each frame decays speed roughly exponentially: from 10,
        // it is near 3.7 after 1 s.
        this.inertia *= (1 - Time.deltaTime);
        this.expire += Time.deltaTime;
        if (this.expire > 2)
        {
            UnityEngine.Object.Instantiate(this.explosion, this.transform.position, Quaternion.identity);
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }

	public virtual void Main()
	{
	}
}
