/*
 * Implements an explosion that plays its sound when it starts and removes its GameObject after
 * about half a second. During that time, anything entering its trigger is handled by tag. Enemies
 * get damage added to their hurt, tagged blocks are destroyed or set off, and the player's
 * SceneData.playerhurt is set.
 */
using UnityEngine;
using System;
[Serializable]
public class explod : MonoBehaviour
{
    /// <summary>
    /// Seconds since the explosion started; once it passes 0.5, the object is destroyed.
    /// </summary>
    public float delaytimer;
    public AudioClip sfxsplode;
    private int damage;

    public virtual void Start()
    {
        spawnsound.sfx(this.sfxsplode, this.transform.position, 1, true);
    }

    public virtual void Update()
    {
        if (this.delaytimer > 0.5f)
        {
            UnityEngine.Object.Destroy(this.gameObject);
        }
        this.delaytimer += Time.deltaTime;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // A new roll from 149 to 164 is made for each collider that enters.
        this.damage = UnityEngine.Random.Range(149, 165);
        if (((Transform)other.transform).tag == "enemy")
        {
            // Only the first component found, in the order guard, dog, SS, hitler, gets the
            // damage. Because it is added to hurt, several explosions in one frame stack.
            if ((bool)((enemy_guard)other.transform.GetComponent(typeof(enemy_guard))))
            {
                ((enemy_guard)other.transform.GetComponent(typeof(enemy_guard))).hurt = checked(((enemy_guard)other.transform.GetComponent(typeof(enemy_guard))).hurt + this.damage);
            }
            else if ((bool)((enemy_dog)other.transform.GetComponent(typeof(enemy_dog))))
            {
                ((enemy_dog)other.transform.GetComponent(typeof(enemy_dog))).hurt = checked(((enemy_dog)other.transform.GetComponent(typeof(enemy_dog))).hurt + this.damage);
            }
            else if ((bool)((enemy_SS)other.transform.GetComponent(typeof(enemy_SS))))
            {
                ((enemy_SS)other.transform.GetComponent(typeof(enemy_SS))).hurt = checked(((enemy_SS)other.transform.GetComponent(typeof(enemy_SS))).hurt + this.damage);
            }
            else if ((bool)((enemy_hitler)other.transform.GetComponent(typeof(enemy_hitler))))
            {
                ((enemy_hitler)other.transform.GetComponent(typeof(enemy_hitler))).hurt = checked(((enemy_hitler)other.transform.GetComponent(typeof(enemy_hitler))).hurt + this.damage);
            }
        }
        else if (((Transform)other.transform).tag == "cubes")
        {
            // Blocktype 57 sets timetoblow on the block's demoblock component instead of
            // destroying it.
            var go = ((Block)other.transform.GetComponent(typeof(Block))).blocktype;

			if (go == 57) ((demoblock)other.transform.GetComponent(typeof(demoblock))).timetoblow = true;

			else
			{
				switch(((Block)other.transform.GetComponent(typeof(Block))).blocktype)
				{
				// These listed blocktypes are left standing; any other block object is destroyed.
				case 0:
				case 11:
				case 12:
				case 13:
				case 21:
				break;

				default:
                UnityEngine.Object.Destroy(other.transform.gameObject);
				break;}
			}
        }
        else if (((Transform)other.transform).tag == "player")
        {
            // Assigns 33 to 65 (the integer maximum is excluded) to the player's pending damage.
            SceneData.playerhurt = UnityEngine.Random.Range(33, 66);
        }
    }

	public virtual void Main()
	{
	}
}
