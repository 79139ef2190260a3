/*
 * Runs the player's held item each frame: cooldown timers, number-key selection gated on inventory
 * stock, door opening, and firing, throwing, digging or placing blocks from rays along this
 * transform's forward axis. Update drives everything, and fireray, digknife, digdirt and
 * placeblock are its helpers. They share state only through SceneData and through the
 * hitted/brushposition pair, which Update sets earlier in the same frame before placeblock reads
 * it. Inventory slots are dynamically typed, so comparisons and arithmetic on them go through
 * RuntimeServices operator calls.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class use : MonoBehaviour
{
	public int oldgun;
	public AudioClip sfxp09;
	public AudioClip sfxm1911;
	public AudioClip sfxm3;
	public AudioClip sfxrocket;
	public AudioClip sfxbreakwood;
	public AudioClip sfxdigdirt;
	public AudioClip sfxplaceblock;
	public AudioClip sfxopendoor;
	/// <summary>
	/// Set only by this frame's block-target ray; the three place-block branches need it true, so a
	/// click with no valid face spends nothing.
	/// </summary>
	private bool hitted;
	/// <summary>
	/// Prefab cloned by placeblock; its Block component receives the chosen type.
	/// </summary>
	public Transform block;
	/// <summary>
	/// Parent transform for every placed block.
	/// </summary>
	public Transform worldholder;
	public Transform rocket;
	public Transform grenade;
	public use()
	{
		// -1 differs from every item index 0 to 9 that selection assigns, so the first Update
		// counts as an item switch and sets gunoff.
		oldgun = -1;
	}
	public virtual void Update()
	{
		// guncool drains at a rate set by the current item. For example, item 3 drains 8 per
		// second, so after firing (guncool 1) it can fire again in 0.125 s, while item 0 drains 2
		// per second and waits 0.5 s. An index outside 0 to 9 never drains.
		if (SceneData.guncool > 0)
		{
			int num = SceneData.currentitem;
			if (!((num == 0 ? 1 : 0) == 0))
			{
				SceneData.guncool -= Time.deltaTime * 2f;
			}
			else if (!((num == 1 ? 1 : 0) == 0))
			{
				SceneData.guncool -= Time.deltaTime * 4;
			}
			else if (!((num == 2 ? 1 : 0) == 0))
			{
				SceneData.guncool -= Time.deltaTime * 4;
			}
			else if (!((num == 3 ? 1 : 0) == 0))
			{
				SceneData.guncool -= Time.deltaTime * 8;
			}
			else if (!((num == 4 ? 1 : 0) == 0))
			{
				SceneData.guncool -= Time.deltaTime * 2;
			}
			else if (!((num == 5 ? 1 : 0) == 0))
			{
				SceneData.guncool -= Time.deltaTime * 2;
			}
			else if (!((num == 6 ? 1 : 0) == 0))
			{
				SceneData.guncool -= Time.deltaTime * 4;
			}
			else if (!((num == 7 ? 1 : 0) == 0))
			{
				SceneData.guncool -= Time.deltaTime * 4;
			}
			else if (!((num == 8 ? 1 : 0) == 0))
			{
				SceneData.guncool -= Time.deltaTime * 4;
			}
			else if (!((num == 9 ? 1 : 0) == 0))
			{
				SceneData.guncool -= Time.deltaTime * 2;
			}
		}
		// gunready is not clamped, so it can end slightly below zero.
		if (SceneData.gunready > 0)
		{
			SceneData.gunready -= Time.deltaTime;
		}
		// Keys 1 to 9 and 0 select items 0 to 9, each only while its own inventory slot is above
		// zero; for example, key 6 selects item 5 only if slot 2 is positive. If several keys go
		// down in one frame, the last one checked wins.
		if (Input.GetKeyDown("1") ? RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[4], 0)) : false)
		{
			SceneData.currentitem = 0;
		}
		if (Input.GetKeyDown("2") ? RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[6], 0)) : false)
		{
			SceneData.currentitem = 1;
		}
		if (Input.GetKeyDown("3") ? RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[5], 0)) : false)
		{
			SceneData.currentitem = 2;
		}
		if (Input.GetKeyDown("4") ? RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[7], 0)) : false)
		{
			SceneData.currentitem = 3;
		}
		if (Input.GetKeyDown("5") ? RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[8], 0)) : false)
		{
			SceneData.currentitem = 4;
		}
		if (Input.GetKeyDown("6") ? RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[2], 0)) : false)
		{
			SceneData.currentitem = 5;
		}
		if (Input.GetKeyDown("7") ? RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[9], 0)) : false)
		{
			SceneData.currentitem = 6;
		}
		if (Input.GetKeyDown("8") ? RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[22], 0)) : false)
		{
			SceneData.currentitem = 7;
		}
		if (Input.GetKeyDown("9") ? RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[21], 0)) : false)
		{
			SceneData.currentitem = 8;
		}
		if (Input.GetKeyDown("0") ? RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[23], 0)) : false)
		{
			SceneData.currentitem = 9;
		}
		// Items 5, 7, 8 and 9 spend the same slot that gates their selection, so once that slot
		// drops below 1 the selection falls back to item 0. Other items keep their selection when
		// their ammo runs out.
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", SceneData.inventory[2], 1)) ? SceneData.currentitem == 5 : false)
		{
			SceneData.currentitem = 0;
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", SceneData.inventory[22], 1)) ? SceneData.currentitem == 7 : false)
		{
			SceneData.currentitem = 0;
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", SceneData.inventory[21], 1)) ? SceneData.currentitem == 8 : false)
		{
			SceneData.currentitem = 0;
		}
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThan", SceneData.inventory[23], 1)) ? SceneData.currentitem == 9 : false)
		{
			SceneData.currentitem = 0;
		}
		if (SceneData.gunoff > 0)
		{
			SceneData.gunoff -= Time.deltaTime;
		}
		// Clamp keeps gunoff from resting below zero after the countdown overshoots.
		if (SceneData.gunoff < 0)
		{
			SceneData.gunoff = 0;
		}
		// Compared with last frame's item; for example, pressing 2 while holding item 0 sets
		// gunoff to 0.5.
		if (oldgun != SceneData.currentitem)
		{
			SceneData.gunoff = 0.5f;
			oldgun = SceneData.currentitem;
		}
		if (!SceneData.inventoryopen && !SceneData.playerdead)
		{
			// E or right click outside editor mode opens a door: a cube of blocktype 20 within 0.5
			// units is destroyed and the door sound plays.
			if ((!SceneData.editormode && Input.GetKeyDown(KeyCode.E)) || (!SceneData.editormode && Input.GetMouseButtonDown(1)))
			{
				RaycastHit hitInfo;
				hitInfo = default(RaycastHit);
				if (Physics.Raycast(((Component) this).transform.position, ((Component) this).transform.forward, out hitInfo, 0.5f) ? object.Equals(hitInfo.transform.tag, "cubes") : false)
				{
					if (((Block) hitInfo.transform.GetComponent(typeof(Block))).blocktype == 20)
					{
						spawnsound.sfx(sfxopendoor, ((Component) this).transform.position, 1, true);
						UnityEngine.Object.Destroy(((Component) hitInfo.transform).gameObject);
					}
				}
			}
			// Item 3 fires while the left button is held rather than on a press, so it repeats
			// every time guncool drains, 8 times a second. It spends slot 0, the same ammo as item
			// 1.
			if (!SceneData.editormode && SceneData.currentitem == 3 && Input.GetMouseButton(0) && SceneData.guncool <= 0 && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[0], 0)))
			{
				SceneData.guncool = 1;
				SceneData.gunready = 1;
				spawnsound.sfx(sfxm3, ((Component) this).transform.position, 1, true);
				SceneData.inventory[0] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", SceneData.inventory[0], 1);
				fireray(20, UnityEngine.Random.Range(35, 65));
			}
			// Reset every frame so a target found in an earlier frame cannot allow placement.
			hitted = false;
			// Block items 7 to 9 look 5 units ahead for a face to build on. brushposition is the
			// hit cube's position plus the surface normal; for example, a cube at (3,0,3) hit on
			// its top gives (3,1,3). Only cubes with blocktype below 25, or exactly 57, can be
			// built on.
			if (SceneData.currentitem >= 7)
			{
				int distance = 5;
				RaycastHit hitInfo;
				hitInfo = default(RaycastHit);
				if (Physics.Raycast(((Component) this).transform.position, ((Component) this).transform.forward, out hitInfo, distance))
				{
					Vector3 vector;
					vector = hitInfo.transform.position + hitInfo.normal;
					if (object.Equals(hitInfo.transform.tag, "cubes"))
					{
						int num = ((Block) hitInfo.transform.GetComponent(typeof(Block))).blocktype;
						if ((num < 25 ? true : num == 57 ? true : false) ? true : false)
						{
							hitted = true;
							SceneData.brushposition = vector;
						}
					}
				}
			}
			// Every left-click action needs a press outside editor mode with guncool drained. Each
			// branch resets guncool and gunready to 1, and the cooling step above then drains
			// guncool at the item's rate.
			if ((!(SceneData.editormode) ? Input.GetMouseButtonDown(0) : false) ? SceneData.guncool <= 0 : false)
			{
				// Item 0 strikes with 1 unit of reach for 110 damage, then tries digknife on the
				// same aim; it spends nothing.
				if ((SceneData.currentitem == 0 ? true : false) ? RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[4], 0)) : false)
				{
					SceneData.guncool = 1;
					SceneData.gunready = 1;
					fireray(1, 110);
					digknife();
				}
				if ((SceneData.currentitem == 1 ? true : false) ? RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[0], 0)) : false)
				{
					SceneData.guncool = 1;
					SceneData.gunready = 1;
					SceneData.inventory[0] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", SceneData.inventory[0], 1);
					spawnsound.sfx(sfxp09, ((Component) this).transform.position, 1, true);
					// Integer Random.Range excludes the upper bound, so damage here is 35 to 64.
					fireray(20, UnityEngine.Random.Range(35, 65));
				}
				if ((SceneData.currentitem == 2 ? true : false) ? RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[1], 0)) : false)
				{
					SceneData.guncool = 1;
					SceneData.gunready = 1;
					SceneData.inventory[1] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", SceneData.inventory[1], 1);
					spawnsound.sfx(sfxm1911, ((Component) this).transform.position, 1, true);
					// Damage range is 80 to 129.
					fireray(20, UnityEngine.Random.Range(80, 130));
				}
				if ((SceneData.currentitem == 4 ? true : false) ? RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[3], 0)) : false)
				{
					SceneData.guncool = 1;
					SceneData.gunready = 1;
					SceneData.inventory[3] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", SceneData.inventory[3], 1);
					spawnsound.sfx(sfxrocket, ((Component) this).transform.position, 1, true);
					// The rocket is spawned with the player's position and rotation and needs no
					// hit from this frame.
					UnityEngine.Object.Instantiate(rocket, ((Component) this).transform.position, ((Component) this).transform.rotation);
				}
				if ((SceneData.currentitem == 5 ? true : false) ? RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[2], 0)) : false)
				{
					SceneData.guncool = 1;
					SceneData.gunready = 1;
					SceneData.gunoff = 0.5f;
					SceneData.inventory[2] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", SceneData.inventory[2], 1);
					// Spawned 0.5 units ahead along the view direction, with the player's
					// rotation.
					UnityEngine.Object.Instantiate(grenade, ((Component) this).transform.position + ((Component) this).transform.forward * 0.5f, ((Component) this).transform.rotation);
				}
				// Item 6 spends nothing; slot 9 only gates selecting and using it.
				if ((SceneData.currentitem == 6 ? true : false) ? RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[9], 0)) : false)
				{
					SceneData.guncool = 1;
					SceneData.gunready = 1;
					SceneData.gunoff = 0.5f;
					digdirt();
				}
				// Items 7, 8 and 9 place types 1, 8 and 57 from slots 22, 21 and 23. digdirt
				// refills slot 22 with type 1 blocks, and digknife refills slot 21, which item 8
				// places back as type 8.
				if ((SceneData.currentitem == 7 ? true : false) ? (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[22], 0)) ? hitted : false) : false)
				{
					SceneData.guncool = 1;
					SceneData.gunready = 1;
					SceneData.gunoff = 0.5f;
					SceneData.inventory[22] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", SceneData.inventory[22], 1);
					spawnsound.sfx(sfxplaceblock, ((Component) this).transform.position, 1, true);
					placeblock(1);
				}
				if ((SceneData.currentitem == 8 ? true : false) ? (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[21], 0)) ? hitted : false) : false)
				{
					SceneData.guncool = 1;
					SceneData.gunready = 1;
					SceneData.gunoff = 0.5f;
					SceneData.inventory[21] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", SceneData.inventory[21], 1);
					spawnsound.sfx(sfxplaceblock, ((Component) this).transform.position, 1, true);
					placeblock(8);
				}
				if ((SceneData.currentitem == 9 ? true : false) ? (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[23], 0)) ? hitted : false) : false)
				{
					SceneData.guncool = 1;
					SceneData.gunready = 1;
					SceneData.gunoff = 0.5f;
					SceneData.inventory[23] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", SceneData.inventory[23], 1);
					spawnsound.sfx(sfxplaceblock, ((Component) this).transform.position, 1, true);
					placeblock(57);
				}
			}
		}
	}

	/// <summary>
	/// Casts along forward up to raynge. The mask is ~256, which clears only bit 8, so layer 8 is
	/// skipped and every other layer can be hit. A hit enemy gets damage added to hurt on the first
	/// of its four enemy scripts found, and a cube with a demoblock component gets timetoblow set.
	/// </summary>
	public virtual void fireray(float raynge, int damage)
	{
		int num = 256;
		num = ~num;
		RaycastHit hitInfo;
		hitInfo = default(RaycastHit);
		if (Physics.Raycast(((Component) this).transform.position, ((Component) this).transform.forward, out hitInfo, raynge, num))
		{
			if (object.Equals(hitInfo.transform.tag, "enemy"))
			{
				if ((bool) ((enemy_guard) hitInfo.transform.GetComponent(typeof(enemy_guard))))
				{
					((enemy_guard) hitInfo.transform.GetComponent(typeof(enemy_guard))).hurt += damage;
				}
				else if ((bool) ((enemy_dog) hitInfo.transform.GetComponent(typeof(enemy_dog))))
				{
					((enemy_dog) hitInfo.transform.GetComponent(typeof(enemy_dog))).hurt += damage;
				}
				else if ((bool) ((enemy_SS) hitInfo.transform.GetComponent(typeof(enemy_SS))))
				{
					((enemy_SS) hitInfo.transform.GetComponent(typeof(enemy_SS))).hurt += damage;
				}
				else if ((bool) ((enemy_hitler) hitInfo.transform.GetComponent(typeof(enemy_hitler))))
				{
					((enemy_hitler) hitInfo.transform.GetComponent(typeof(enemy_hitler))).hurt += damage;
				}
			}
			if ((object.Equals(hitInfo.transform.tag, "cubes") ? (bool) ((demoblock) hitInfo.transform.GetComponent(typeof(demoblock))) : false) ? true : false)
			{
				((demoblock) hitInfo.transform.GetComponent(typeof(demoblock))).timetoblow = true;
			}
		}
	}

	/// <summary>
	/// Breaks a cube within 1 unit whose blocktype is 8, 9, 10, 18, 25 or 26. Each break adds one
	/// to slot 21 and plays the wood-break sound.
	/// </summary>
	public virtual void digknife()
	{
		int num = 256;
		num = ~num;
		RaycastHit hitInfo;
		hitInfo = default(RaycastHit);
		if (Physics.Raycast(((Component) this).transform.position, ((Component) this).transform.forward, out hitInfo, 1, num) ? object.Equals(hitInfo.transform.tag, "cubes") : false)
		{
			int blocktype = ((Block) hitInfo.transform.GetComponent(typeof(Block))).blocktype;
			// The listed cases only break to the destroy step below. The default returns early
			// unless the type is 26, so a type 12 block, for example, stays intact.
			switch (blocktype)
			{
				case 8:
				{
					break;
				}
				
				case 9:
				{
					break;
				}
				
				case 10:
				{
					break;
				}
				
				case 18:
				{
					break;
				}
				
				case 25:
				{
					break;
				}
				
				default:
				{
					if (blocktype != 26)
					{
						return;
					}
					
					break;
				}
			}
			UnityEngine.Object.Destroy(((Component) hitInfo.transform).gameObject);
			SceneData.inventory[21] = RuntimeServices.InvokeBinaryOperator("op_Addition", SceneData.inventory[21], 1);
			spawnsound.sfx(sfxbreakwood, ((Component) this).transform.position, 1, true);
		}
	}

	/// <summary>
	/// Uses the same 1-unit, layer-8-skipping ray as digknife, but only type 1 blocks are removed,
	/// each adding one to slot 22.
	/// </summary>
	public virtual void digdirt()
	{
		int num = 256;
		num = ~num;
		RaycastHit hitInfo;
		hitInfo = default(RaycastHit);
		if (Physics.Raycast(((Component) this).transform.position, ((Component) this).transform.forward, out hitInfo, 1, num) ? object.Equals(hitInfo.transform.tag, "cubes") : false)
		{
			if (((Block) hitInfo.transform.GetComponent(typeof(Block))).blocktype == 1)
			{
				UnityEngine.Object.Destroy(((Component) hitInfo.transform).gameObject);
				SceneData.inventory[22] = RuntimeServices.InvokeBinaryOperator("op_Addition", SceneData.inventory[22], 1);
				spawnsound.sfx(sfxdigdirt, ((Component) this).transform.position, 1, true);
			}
		}
	}

	/// <summary>
	/// Clones the block prefab at brushposition, which Update set this frame, parents it under
	/// worldholder, and stamps btype on its Block component. The only other effect is clearing
	/// SceneData.firstload.
	/// </summary>
	public virtual void placeblock(int btype)
	{
		SceneData.firstload = false;
		Transform transform;
		transform = null;
		transform = (Transform) UnityEngine.Object.Instantiate(block, SceneData.brushposition, Quaternion.identity);
		((Component) transform).transform.parent = ((Component) worldholder).transform;
		((Block) ((Component) transform).GetComponent(typeof(Block))).blocktype = btype;
	}
	public virtual void Main() {}
}
