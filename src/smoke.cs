/*
 * Animates row 0 of an animate component. delaytimer rises by 2 per second and wraps once past 1;
 * the column is floor(delaytimer/0.25), so 0.6 gives column 2.
 */
using System;
using UnityEngine;

[Serializable]
public class smoke : MonoBehaviour
{
	public float delaytimer;
	public virtual void Update()
	{
		((animate) ((Component) this).GetComponent(typeof(animate))).rowNumber = 0;
		((animate) ((Component) this).GetComponent(typeof(animate))).colNumber = ((int) Mathf.Floor(delaytimer / 0.25f));
		if (delaytimer > 1)
		{
			delaytimer -= 1;
		}
		delaytimer += Time.deltaTime * 2f;
	}
	public virtual void Main() {}
}
