/*
 * Runs the player's inventory screen, crafting, item pickup, health and HUD from one
 * MonoBehaviour, with item counts kept in the shared SceneData.inventory array indexed by item
 * number. Update handles input each frame. It toggles the inventory, maps the mouse to a grid
 * cell, records the last two clicked items as crafting ingredients, fires doRecipe from the
 * combine button and collects touched cube blocks through checkpickup. It then calls hurtstuff,
 * guistuff and facestuff to update health, the weapon frame and the face frame. OnGUI draws from
 * that state and, while the inventory is open, rebuilds itemplacement, which Update reads on the
 * following frame.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class inventory : MonoBehaviour
{
	/// <summary>
	/// Its main texture is drawn as the combine button above the grid.
	/// </summary>
	public Material combinem;

	/// <summary>
	/// Icons indexed by item number, used by the grid, the crafting boxes and the hotbar.
	/// </summary>
	public Texture2D[] invicons;

	/// <summary>
	/// Maps each of the 25 grid cells to the item it shows, or -1 for an empty cell; OnGUI rewrites
	/// it on each pass while open, because owned items are packed into the first cells rather than
	/// placed by item number.
	/// </summary>
	private UnityScript.Lang.Array itemplacement = new int[25];

	/// <summary>
	/// Side of the square 5x5 grid, half the screen height; each cell is a fifth of it.
	/// </summary>
	private float boxsize = Screen.height * 0.5f;

	/// <summary>
	/// Left and top edges that centre the grid; e.g. a 1920x1080 screen gives boxsize 540, boxleft
	/// 960-270=690 and boxtop 540-270=270.
	/// </summary>
	private float boxleft = Screen.width / 2 - Screen.height * 0.5f / 2;

	private float boxtop = Screen.height / 2 - Screen.height * 0.5f / 2;

	/// <summary>
	/// Grid cell under the mouse, or -1 when the mouse is outside the grid.
	/// </summary>
	private int mouseoverbox = -1;

	/// <summary>
	/// Item under the mouse, or -1; it picks the tooltip text and is the item a click adds to the
	/// crafting pair.
	/// </summary>
	private int tooltipper = -1;

	/// <summary>
	/// The two most recent clicked items, -1 until chosen; each click moves craftbox2 into
	/// craftbox1, so clicking the same item twice fills both.
	/// </summary>
	private int craftbox1 = -1;

	private int craftbox2 = -1;

	/// <summary>
	/// Random vertical jitter for the combine button while the mouse is over it, zero otherwise.
	/// </summary>
	private float buttonshake;

	public AudioClip sfxclick;

	public AudioClip sfxcollect;

	public AudioClip sfxcraft;

	public AudioClip sfxfail;

	public AudioClip sfxhurt;

	public AudioClip sfxdie;

	public AudioClip sfxheal;

	public Texture2D invBG;

	public Texture2D quitbox;

	public Texture2D redflash;

	/// <summary>
	/// Set for one frame after damage and held while dead; OnGUI overlays the red texture while it
	/// is true.
	/// </summary>
	private bool flashred;

	public GUIStyle labelstyle;

	public GUIStyle hpstyle;

	public Texture2D[] faces;

	/// <summary>
	/// Index into faces: three frames per health band, with 21 used for the dead face.
	/// </summary>
	private int faceoffset;

	/// <summary>
	/// Runs from 0 to 1 over two seconds and drives the face animation.
	/// </summary>
	private float facetimer;

	private int gunx;

	private int guny;

	/// <summary>
	/// Index into frames, chosen by guistuff from the held item and the gun cooldown.
	/// </summary>
	private int gunframe;

	public Texture2D[] frames;

	/// <summary>
	/// Gun sprite rectangle: a square as tall as the screen, centred horizontally.
	/// </summary>
	private int vx = Screen.width / 2 - Screen.height / 2;

	private int vy;

	private int vw = Screen.height;

	private int vh = Screen.height;

	/// <summary>
	/// Keeps the death sound to one play per death; cleared once the player is alive again.
	/// </summary>
	private bool dieonce;

	public virtual void Start()
	{
		// Seeds starting counts: per tips, 24 rounds of .45 ammunition, a knife, an M1911 receiver
		// and a medikit, the item Q consumes.
		SceneData.inventory[1] = 24;
		SceneData.inventory[4] = 1;
		SceneData.inventory[10] = 1;
		SceneData.inventory[20] = 1;
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown("i") || Input.GetKeyDown(KeyCode.Tab))
		{
			SceneData.inventoryopen = !SceneData.inventoryopen;
		}
		if (SceneData.inventoryopen)
		{
			((MouseLook)GetComponent(typeof(MouseLook))).enabled = false;
		}
		else
		{
			((MouseLook)GetComponent(typeof(MouseLook))).enabled = true;
		}
		if (SceneData.inventoryopen)
		{
			// Reset each frame so a hover or tooltip never outlives the mouse leaving a cell.
			mouseoverbox = -1;
			tooltipper = -1;
			if (Input.mousePosition.x > boxleft && Input.mousePosition.x < boxleft + boxsize && Input.mousePosition.y > boxtop && Input.mousePosition.y < boxtop + boxsize)
			{
				// Mouse y counts up from the bottom while rows count down from the top; with the
				// grid centred, 5 minus the cell offset gives the row. E.g. boxtop 250 with
				// 100-pixel cells and mouse y 720 gives floor(5-4.7)=0, the top row; an x offset
				// of 230 then gives column 2, so cell 2.
				mouseoverbox = (int)(Mathf.Floor(5 - (Input.mousePosition.y - boxtop) / (boxsize * 0.2f)) * 5 + Mathf.Floor((Input.mousePosition.x - boxleft) / (boxsize * 0.2f)));
				// Only cells that show an item set a tooltip or accept a click.
				if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", itemplacement[mouseoverbox], -1)))
				{
					tooltipper = RuntimeServices.UnboxInt32(itemplacement[mouseoverbox]);
				}
				if (tooltipper > -1 && Input.GetMouseButtonDown(0))
				{
					craftbox1 = craftbox2;
					craftbox2 = tooltipper;
					spawnsound.sfx(sfxclick, this.transform.position, 1, true);
				}
			}
			else
			{
				mouseoverbox = -1;
			}
			buttonshake = 0;
			// Hit test for the combine button; while it is hovered the button shakes, and a click
			// tries the selected pair as a recipe.
			if (Input.mousePosition.x > boxleft + boxsize * 0.55f && Input.mousePosition.x < boxleft + boxsize * 0.55f + boxsize * 0.43f && Input.mousePosition.y > Screen.height - boxtop - boxsize * 0.3f - 5 + boxsize * 0.3f && Input.mousePosition.y < Screen.height - boxtop - boxsize * 0.3f + boxsize * 0.3f + 5 + boxsize * 0.3f)
			{
				buttonshake = UnityEngine.Random.Range(-3f, 3f);
				if (Input.GetMouseButtonDown(0))
				{
					// craftbox1 holds the older click and craftbox2 the newer; every recipe except
					// the double wooden handle accepts either order.
					doRecipe(craftbox1, craftbox2);
				}
			}
		}
		if (!SceneData.editormode)
		{
			// A capsule with equal start and end points sweeps a sphere of radius 0.4 forward by
			// 0.25 units; a hit tagged cubes is destroyed only after checkpickup recognises its
			// blocktype and has already added it to the inventory.
			float reach = 0.25f;
			RaycastHit hit = default(RaycastHit);
			if (Physics.CapsuleCast(this.transform.position, this.transform.position, 0.4f, this.transform.forward, out hit, reach) && hit.transform.tag == "cubes" && checkpickup(((Block)hit.transform.GetComponent(typeof(Block))).blocktype))
			{
				UnityEngine.Object.Destroy(hit.transform.gameObject);
				spawnsound.sfx(sfxcollect, this.transform.position, 1, true);
			}
		}
		// hurtstuff runs before facestuff, so the face is picked from HP that already includes
		// this frame's damage.
		hurtstuff();
		guistuff();
		facestuff();
		// While the quit prompt is up, Y loads scene 0 and any other key dismisses it; Escape
		// opens the prompt.
		if (SceneData.quitting)
		{
			if (Input.GetKeyDown(KeyCode.Y))
			{
				Application.LoadLevel(0);
			}
			else if (Input.anyKeyDown)
			{
				SceneData.quitting = false;
			}
		}
		else if (Input.GetKeyDown(KeyCode.Escape))
		{
			SceneData.quitting = true;
		}
	}

	public virtual void guistuff()
	{
		// Base frame for the held item: items 0 to 3 each own four frames for firing, items 4 to 9
		// one frame each, and an unlisted item keeps the previous frame.
		switch (SceneData.currentitem)
		{
		case 0:
			gunframe = 0;
			break;
		case 1:
			gunframe = 5;
			break;
		case 2:
			gunframe = 10;
			break;
		case 3:
			gunframe = 15;
			break;
		case 4:
			gunframe = 19;
			break;
		case 5:
			gunframe = 20;
			break;
		case 6:
			gunframe = 21;
			break;
		case 7:
			gunframe = 22;
			break;
		case 8:
			gunframe = 23;
			break;
		case 9:
			gunframe = 24;
			break;
		}
		// Animated items show base+1 when ready and idle; while cooling they show base+1 above
		// 0.8, base+2 from 0.8 down past 0.5 and base+3 at 0.5 and below. E.g. item 1 with guncool
		// 0.6 gives 5+2=7.
		if (SceneData.guncool <= 0 && SceneData.currentitem < 4 && SceneData.gunready > 0)
		{
			gunframe++;
		}
		if (SceneData.guncool > 0 && SceneData.currentitem < 4)
		{
			if (SceneData.guncool > 0.8f)
			{
				gunframe++;
			}
			if (SceneData.guncool <= 0.8f && SceneData.guncool > 0.5f)
			{
				gunframe += 2;
			}
			if (SceneData.guncool <= 0.5f)
			{
				gunframe += 3;
			}
		}
	}

	public virtual void hurtstuff()
	{
		// The red flash lasts one frame per hit but stays on while the player is dead.
		if (flashred && !SceneData.playerdead)
		{
			flashred = false;
		}
		// Pending damage is applied in full and then zeroed, so each hit counts once.
		if (SceneData.playerhurt > 0)
		{
			flashred = true;
			SceneData.playerHP -= SceneData.playerhurt;
			SceneData.playerhurt = 0;
			spawnsound.sfx(sfxhurt, this.transform.position, 1, true);
			if (SceneData.playerHP <= 0)
			{
				SceneData.playerdead = true;
			}
		}
		if (SceneData.playerdead && !dieonce)
		{
			flashred = true;
			dieonce = true;
			spawnsound.sfx(sfxdie, this.transform.position, 1, true);
		}
		if (!SceneData.playerdead)
		{
			dieonce = false;
		}
		// Q heals 50, capped at 100, using one unit of slot 20; it needs HP below 100, a unit in
		// stock and a live player. E.g. HP 80 becomes 130, is capped to 100, and the slot drops by
		// one.
		if (SceneData.playerHP < 100 && Input.GetKeyDown(KeyCode.Q) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[20], 0)) && !SceneData.playerdead)
		{
			spawnsound.sfx(sfxheal, this.transform.position, 1, true);
			SceneData.playerHP += 50;
			if (SceneData.playerHP > 100)
			{
				SceneData.playerHP = 100;
			}
			SceneData.inventory[20] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", SceneData.inventory[20], 1);
		}
	}

	public virtual void facestuff()
	{
		// Each 14 HP moves the band by one: HP 100 gives floor(7.14)=7 and offset 0, HP 50 gives 3
		// and offset 12, and HP under 14 gives 21, the dead face.
		faceoffset = (int)((7 - Mathf.Floor((float)(SceneData.playerHP / 14))) * 3);
		// Below 21 the timer adds 1 during 0.25 to 0.5 and 2 above 0.75, so each band cycles
		// through its three frames.
		if (faceoffset < 21)
		{
			if (facetimer >= 0.25f && facetimer < 0.5f)
			{
				faceoffset++;
			}
			if (facetimer > 0.75f)
			{
				faceoffset += 2;
			}
		}
		if (SceneData.playerHP <= 0)
		{
			faceoffset = 21;
			SceneData.playerHP = 0;
		}
		// Advances by half a unit per second and wraps by subtracting 1, which keeps the phase
		// between 0 and 1.
		facetimer += Time.deltaTime * 0.5f;
		if (facetimer > 1f)
		{
			facetimer--;
		}
	}

	public virtual void OnGUI()
	{
		if (!SceneData.editormode)
		{
			// The gun sprite is pushed down by gunoff times its height.
			GUI.DrawTexture(new Rect(vx, (float)(vy + SceneData.gunoff * vh), vw, vh), frames[gunframe]);
			if (flashred)
			{
				GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), redflash);
			}
			GUI.Label(new Rect(15f, (float)Screen.height * 0.8f, 100f, 100f), RuntimeServices.op_Addition(SceneData.playerHP, "%"), hpstyle);
			GUI.DrawTexture(new Rect(15f, (float)Screen.height * 0.8f + 25f, 48f, 64f), faces[faceoffset]);
			if (SceneData.inventoryopen)
			{
				GUI.DrawTexture(new Rect(boxleft - boxsize * 0.05f, boxtop - boxsize * 0.05f, boxsize * 1.1f, boxsize * 1.15f), invBG);
				for (int i = 0; i < 25; i++)
				{
					GUI.Box(new Rect(boxleft + (float)(i % 5) * (boxsize * 0.2f), boxtop + (float)(i / 5) * (boxsize * 0.2f), boxsize * 0.2f, boxsize * 0.2f), string.Empty);
				}
				GUI.DrawTexture(new Rect(boxleft, boxtop - boxsize * 0.05f - boxsize * 0.35f, boxsize, boxsize * 0.3f), invBG);
				GUI.Box(new Rect(boxleft + boxsize * 0.05f, boxtop - boxsize * 0.05f - boxsize * 0.3f, boxsize * 0.2f, boxsize * 0.2f), string.Empty);
				GUI.Box(new Rect(boxleft + boxsize * 0.1f + boxsize * 0.2f, boxtop - boxsize * 0.05f - boxsize * 0.3f, boxsize * 0.2f, boxsize * 0.2f), string.Empty);
				GUI.Label(new Rect(boxleft + boxsize * 0.55f, boxtop - boxsize * 0.3f + buttonshake, boxsize * 0.43f, boxsize * 0.3f), combinem.mainTexture);
				// Placement is cleared, then refilled as items are drawn, so cells after the last
				// owned item stay -1.
				for (int j = 0; j < 25; j++)
				{
					itemplacement[j] = -1;
				}
				// Counts owned items drawn so far, which packs them into consecutive cells; e.g.
				// owning only items 1 and 20 puts them in cells 0 and 1, and itemplacement records
				// 1 and 20 there.
				int shown = 0;
				for (int k = 0; k < 25; k++)
				{
					if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[k], 0)))
					{
						GUI.DrawTexture(new Rect(boxleft + (float)(shown % 5) * (boxsize * 0.2f), boxtop + (float)(shown / 5) * (boxsize * 0.2f), boxsize * 0.2f, boxsize * 0.2f), invicons[k]);
						// A count label appears only when more than one is held.
						if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[k], 1)))
						{
							UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[3]
							{
								new Rect(boxleft + (float)(shown % 5) * (boxsize * 0.2f), boxsize * 0.14f + boxtop + (float)(shown / 5) * (boxsize * 0.2f), boxsize * 0.2f, boxsize * 0.2f),
								RuntimeServices.InvokeBinaryOperator("op_Addition", string.Empty, SceneData.inventory[k]),
								labelstyle
							}, typeof(MonoBehaviour));
						}
						itemplacement[shown] = k;
						shown++;
					}
				}
				if (tooltipper > -1)
				{
					GUI.Label(new Rect(boxleft, boxtop + boxsize + 5f, boxsize, 25f), tips(), labelstyle);
				}
				// The newer selection appears in the left crafting box and the older one in the
				// right.
				if (craftbox2 > -1)
				{
					GUI.Box(new Rect(boxleft + boxsize * 0.05f, boxtop - boxsize * 0.05f - boxsize * 0.3f, boxsize * 0.2f, boxsize * 0.2f), invicons[craftbox2]);
				}
				if (craftbox1 > -1)
				{
					GUI.Box(new Rect(boxleft + boxsize * 0.1f + boxsize * 0.2f, boxtop - boxsize * 0.05f - boxsize * 0.3f, boxsize * 0.2f, boxsize * 0.2f), invicons[craftbox1]);
				}
			}
			// Hotbar boxes are labelled 1 to 9 and then 0 through (l+1)%10.
			for (int l = 0; l < 10; l++)
			{
				GUI.Box(new Rect((float)(Screen.width / 2) - boxsize + (float)l * (boxsize * 0.2f), (float)Screen.height * 0.9f, boxsize * 0.15f, boxsize * 0.15f), RuntimeServices.op_Addition(string.Empty, (l + 1) % 10));
			}
			// Each call ties a hotbar box to an item and to the slot whose count is printed
			// beneath it; e.g. box 1 shows item 6 with the count in slot 0.
			drawinv(0, 4, 4);
			drawinv(1, 6, 0);
			drawinv(2, 5, 1);
			drawinv(3, 7, 0);
			drawinv(4, 8, 3);
			drawinv(5, 2, 2);
			drawinv(6, 9, 9);
			drawinv(7, 22, 22);
			drawinv(8, 21, 21);
			drawinv(9, 23, 23);
			drawinv(10, 20, 20);
		}
		if (SceneData.quitting)
		{
			// The quit prompt is a 302x74 texture centred on the screen.
			GUI.DrawTexture(new Rect((float)(Screen.width / 2 - 151), (float)(Screen.height / 2 - 37), 302f, 74f), quitbox);
		}
	}

	/// <summary>
	/// Draws the icon of item invslot in hotbar box bottomslot, if any of that item is owned,
	/// labelled with the count from ammoinvslot, so a weapon can show its ammunition count; an item
	/// not owned draws nothing.
	/// </summary>
	public virtual void drawinv(int bottomslot, int invslot, int ammoinvslot)
	{
		if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[invslot], 0)))
		{
			GUI.DrawTexture(new Rect((float)(Screen.width / 2) - boxsize + (float)bottomslot * (boxsize * 0.2f), (float)Screen.height * 0.9f, boxsize * 0.15f, boxsize * 0.15f), invicons[invslot]);
			UnityRuntimeServices.Invoke(typeof(GUI), "Label", new object[3]
			{
				new Rect((float)(Screen.width / 2) - boxsize + (float)bottomslot * (boxsize * 0.2f), (float)Screen.height * 0.9f + boxsize * 0.1f, boxsize * 0.15f, boxsize * 0.15f),
				RuntimeServices.InvokeBinaryOperator("op_Addition", string.Empty, SceneData.inventory[ammoinvslot]),
				labelstyle
			}, typeof(MonoBehaviour));
		}
	}

	/// <summary>
	/// Turns tooltipper, an item index, into its display name; any index outside 0 to 24 gives
	/// null.
	/// </summary>
	public virtual string tips()
	{
		switch (tooltipper)
		{
		case 0:
			return "9x19mm Luger ammunition";
		case 1:
			return ".45 ACP HP ammunition";
		case 2:
			return "Model 24 Stielhandgranate";
		case 3:
			return "Improvised rocket grenade";
		case 4:
			return "Paratrooper survival knife";
		case 5:
			return "Browning M1911";
		case 6:
			return "Luger P08";
		case 7:
			return "M3A1 sub-machine gun";
		case 8:
			return "Improvised RPG launcher";
		case 9:
			return "Implement, Digging, Spade";
		case 10:
			return "M1911 reciever";
		case 11:
			return "M1911 slide";
		case 12:
			return "Grenade parts";
		case 13:
			return "Wooden handle";
		case 14:
			return "Metal tube";
		case 15:
			return "Greaser parts";
		case 16:
			return "Launcher tube";
		case 17:
			return "Electronic detonator";
		case 18:
			return "Field dressing bandages";
		case 19:
			return "Painkillers";
		case 20:
			return "Medikit";
		case 21:
			return "Wooden block";
		case 22:
			return "Dirt mound";
		case 23:
			return "Demolitions package";
		case 24:
			return "Raubgold treasures";
		default:
			return null;
		}
	}

	/// <summary>
	/// Checks the recipes in order against the two selected items and applies the first match,
	/// which subtracts one of each ingredient, adds one product and plays the craft sound; with no
	/// match, or too little stock, only the fail sound plays.
	/// </summary>
	public virtual void doRecipe(int ing1, int ing2)
	{
		// Both ingredients are the same item, so at least two must be in stock and two are taken.
		if (ing1 == 13 && ing2 == 13 && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[13], 1)))
		{
			SceneData.inventory[13] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", SceneData.inventory[13], 2);
			SceneData.inventory[9] = RuntimeServices.InvokeBinaryOperator("op_Addition", SceneData.inventory[9], 1);
			spawnsound.sfx(sfxcraft, this.transform.position, 1, true);
		}
		else if (((ing1 == 13 && ing2 == 12) || (ing2 == 13 && ing1 == 12)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[13], 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[12], 0)))
		{
			SceneData.inventory[12] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", SceneData.inventory[12], 1);
			SceneData.inventory[13] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", SceneData.inventory[13], 1);
			SceneData.inventory[2] = RuntimeServices.InvokeBinaryOperator("op_Addition", SceneData.inventory[2], 1);
			spawnsound.sfx(sfxcraft, this.transform.position, 1, true);
		}
		else if (((ing1 == 14 && ing2 == 12) || (ing2 == 14 && ing1 == 12)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[14], 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[12], 0)))
		{
			SceneData.inventory[12] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", SceneData.inventory[12], 1);
			SceneData.inventory[14] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", SceneData.inventory[14], 1);
			SceneData.inventory[3] = RuntimeServices.InvokeBinaryOperator("op_Addition", SceneData.inventory[3], 1);
			spawnsound.sfx(sfxcraft, this.transform.position, 1, true);
		}
		else if (((ing1 == 10 && ing2 == 11) || (ing2 == 10 && ing1 == 11)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[10], 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[11], 0)))
		{
			SceneData.inventory[10] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", SceneData.inventory[10], 1);
			SceneData.inventory[11] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", SceneData.inventory[11], 1);
			SceneData.inventory[5] = RuntimeServices.InvokeBinaryOperator("op_Addition", SceneData.inventory[5], 1);
			spawnsound.sfx(sfxcraft, this.transform.position, 1, true);
		}
		else if (((ing1 == 15 && ing2 == 14) || (ing2 == 15 && ing1 == 14)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[14], 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[15], 0)))
		{
			SceneData.inventory[14] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", SceneData.inventory[14], 1);
			SceneData.inventory[15] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", SceneData.inventory[15], 1);
			SceneData.inventory[7] = RuntimeServices.InvokeBinaryOperator("op_Addition", SceneData.inventory[7], 1);
			spawnsound.sfx(sfxcraft, this.transform.position, 1, true);
		}
		else if (((ing1 == 16 && ing2 == 15) || (ing2 == 16 && ing1 == 15)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[16], 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[15], 0)))
		{
			SceneData.inventory[16] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", SceneData.inventory[16], 1);
			SceneData.inventory[15] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", SceneData.inventory[15], 1);
			SceneData.inventory[8] = RuntimeServices.InvokeBinaryOperator("op_Addition", SceneData.inventory[8], 1);
			spawnsound.sfx(sfxcraft, this.transform.position, 1, true);
		}
		else if (((ing1 == 14 && ing2 == 17) || (ing2 == 14 && ing1 == 17)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[14], 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[17], 0)))
		{
			SceneData.inventory[14] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", SceneData.inventory[14], 1);
			SceneData.inventory[17] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", SceneData.inventory[17], 1);
			SceneData.inventory[16] = RuntimeServices.InvokeBinaryOperator("op_Addition", SceneData.inventory[16], 1);
			spawnsound.sfx(sfxcraft, this.transform.position, 1, true);
		}
		else if (((ing1 == 18 && ing2 == 19) || (ing2 == 18 && ing1 == 19)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[18], 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[19], 0)))
		{
			SceneData.inventory[18] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", SceneData.inventory[18], 1);
			SceneData.inventory[19] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", SceneData.inventory[19], 1);
			SceneData.inventory[20] = RuntimeServices.InvokeBinaryOperator("op_Addition", SceneData.inventory[20], 1);
			spawnsound.sfx(sfxcraft, this.transform.position, 1, true);
		}
		else if (((ing1 == 17 && ing2 == 12) || (ing2 == 17 && ing1 == 12)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[17], 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[12], 0)))
		{
			SceneData.inventory[17] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", SceneData.inventory[17], 1);
			SceneData.inventory[12] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", SceneData.inventory[12], 1);
			SceneData.inventory[23] = RuntimeServices.InvokeBinaryOperator("op_Addition", SceneData.inventory[23], 1);
			spawnsound.sfx(sfxcraft, this.transform.position, 1, true);
		}
		else if (((ing1 == 4 && ing2 == 21) || (ing2 == 4 && ing1 == 21)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[4], 0)) && RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan", SceneData.inventory[21], 0)))
		{
			// Item 4 works as a tool here: it must be in stock, but only item 21 is used up.
			SceneData.inventory[21] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", SceneData.inventory[21], 1);
			SceneData.inventory[13] = RuntimeServices.InvokeBinaryOperator("op_Addition", SceneData.inventory[13], 1);
			spawnsound.sfx(sfxcraft, this.transform.position, 1, true);
		}
		else
		{
			spawnsound.sfx(sfxfail, this.transform.position, 1, true);
		}
	}

	/// <summary>
	/// Maps a collected block type to an inventory slot and amount, adds that amount and returns
	/// true so the caller destroys the block; types outside 36 to 52 change nothing and return
	/// false.
	/// </summary>
	public virtual bool checkpickup(int id)
	{
		int slot = -1;
		int amount = 1;
		bool result = false;
		switch (id)
		{
		case 36:
			result = true;
			amount = 1;
			slot = 6;
			break;
		case 37:
			result = true;
			amount = 1;
			slot = 7;
			break;
		case 38:
			result = true;
			amount = 1;
			slot = 24;
			break;
		case 39:
			result = true;
			// Ammunition blocks give four units, every other type gives one.
			amount = 4;
			slot = 0;
			break;
		case 40:
			result = true;
			amount = 4;
			slot = 1;
			break;
		case 41:
			result = true;
			amount = 1;
			slot = 2;
			break;
		case 42:
			result = true;
			amount = 1;
			slot = 3;
			break;
		case 43:
			result = true;
			amount = 1;
			slot = 22;
			break;
		case 44:
			result = true;
			amount = 1;
			slot = 21;
			break;
		case 45:
			result = true;
			amount = 1;
			slot = 20;
			break;
		case 46:
			result = true;
			amount = 1;
			slot = 11;
			break;
		case 47:
			result = true;
			amount = 1;
			slot = 12;
			break;
		case 48:
			result = true;
			amount = 1;
			slot = 14;
			break;
		case 49:
			result = true;
			amount = 1;
			slot = 15;
			break;
		case 50:
			result = true;
			amount = 1;
			slot = 17;
			break;
		case 51:
			result = true;
			amount = 1;
			slot = 18;
			break;
		case 52:
			result = true;
			amount = 1;
			slot = 19;
			break;
		}
		if (slot > -1)
		{
			SceneData.inventory[slot] = RuntimeServices.InvokeBinaryOperator("op_Addition", SceneData.inventory[slot], amount);
		}
		return result;
	}
}
