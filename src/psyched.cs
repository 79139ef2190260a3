/*
 * Destroys its own game object half a second after starting.
 */
using System;
using UnityEngine;

[Serializable]
public class psyched : MonoBehaviour
{
	public virtual void Start()
	{
		UnityEngine.Object.Destroy(((UnityEngine.Component) this).gameObject, 0.5f);
	}
	public virtual void Main() {}
}
