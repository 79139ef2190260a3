/*
 * Copies this object's world position into SceneData.playerpos every frame.
 */
using System;
using UnityEngine;

[Serializable]
public class playerposition : MonoBehaviour
{
	public virtual void Update()
	{
		SceneData.playerpos = this.transform.position;
	}
}
