/*
 * Sets the cursor lock in LateUpdate every frame: unlocked while SceneData.inventoryopen is set,
 * and locked otherwise.
 */
using UnityEngine;
using System;
[Serializable]
public class hidemouse : MonoBehaviour
{
    public hidemouse()
    {
    }

	public virtual void LateUpdate()
    {
        if (Input.GetKey(KeyCode.Escape))
            Screen.lockCursor = false;
        if (SceneData.inventoryopen)
        {
            Screen.lockCursor = false;
        }
        else
        {
            Screen.lockCursor = true;
        }
    }

	public virtual void Main()
	{
	}
}
