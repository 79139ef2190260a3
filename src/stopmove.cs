/*
 * Each frame copies shared SceneData flags onto the player. MouseLook is off while the inventory
 * is open, canjump mirrors SceneData.canjump, and the CharacterController collider is disabled
 * while the player is dead and re-enabled otherwise.
 */
using System;
using UnityEngine;

[Serializable]
public class stopmove : MonoBehaviour
{
	public virtual void Update()
	{
		if (SceneData.inventoryopen)
		{
			((Behaviour) ((MouseLook) ((Component) this).GetComponent(typeof(MouseLook)))).enabled = false;
		}
		else
		{
			((Behaviour) ((MouseLook) ((Component) this).GetComponent(typeof(MouseLook)))).enabled = true;
		}
		((FPSInputController) ((Component) this).GetComponent(typeof(FPSInputController))).canjump = SceneData.canjump;
		if (SceneData.playerdead)
		{
			((Collider) ((CharacterController) ((Component) this).GetComponent(typeof(CharacterController)))).enabled = false;
			return;
		}
		((Collider) ((CharacterController) ((Component) this).GetComponent(typeof(CharacterController)))).enabled = true;
	}
	public virtual void Main() {}
}
