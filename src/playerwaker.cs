/*
 * Enables enemy scripts when something tagged "enemy" enters this object's trigger collider. The
 * code checks four enemy script types in a fixed order and enables only the first one it finds.
 * Any other enemy scripts on the same object stay as they were, and objects with none of the four
 * are ignored.
 */
using System;
using UnityEngine;

[Serializable]
public class playerwaker : MonoBehaviour
{
	public playerwaker() {}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (object.Equals(other.transform.tag, "enemy"))
		{
			if ((bool) ((enemy_guard) other.transform.GetComponent(typeof(enemy_guard))))
			{
				((Behaviour) ((enemy_guard) other.transform.GetComponent(typeof(enemy_guard)))).enabled = true;
			}
			else if ((bool) ((enemy_dog) other.transform.GetComponent(typeof(enemy_dog))))
			{
				((Behaviour) ((enemy_dog) other.transform.GetComponent(typeof(enemy_dog)))).enabled = true;
			}
			else if ((bool) ((enemy_SS) other.transform.GetComponent(typeof(enemy_SS))))
			{
				((Behaviour) ((enemy_SS) other.transform.GetComponent(typeof(enemy_SS)))).enabled = true;
			}
			else if ((bool) ((enemy_hitler) other.transform.GetComponent(typeof(enemy_hitler))))
			{
				((Behaviour) ((enemy_hitler) other.transform.GetComponent(typeof(enemy_hitler)))).enabled = true;
			}
		}
	}
	public virtual void Main() {}
}
