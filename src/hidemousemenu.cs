/*
 * Unlocks the cursor every frame while this component runs.
 */
using UnityEngine;
using System;
[Serializable]
public class hidemousemenu : MonoBehaviour
{
    public hidemousemenu()
    {
    }

    public virtual void LateUpdate()
    {
        Screen.lockCursor = false;
    }

	public virtual void Main()
	{
	}
}
