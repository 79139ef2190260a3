/*
 * Animates an explosion sprite by stepping one column every 0.16 s, then destroys its object after
 * half a second.
 */
using UnityEngine;
using System;
[Serializable]
public class explosionsprite : MonoBehaviour
{
    public float delaytimer;

    public virtual void Update()
    {
        ((animate)this.GetComponent(typeof(animate))).rowNumber = 0;
        ((animate)this.GetComponent(typeof(animate))).colNumber = (int)Mathf.Floor(this.delaytimer / 0.16f);
        // Columns 0 to 3 appear; for example, at 0.48 s the floor gives 3.
        if (this.delaytimer > 0.5f)
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
        this.delaytimer += Time.deltaTime;
    }

	public virtual void Main()
	{
	}
}
