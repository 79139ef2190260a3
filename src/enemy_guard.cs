/*
 * Runs one guard enemy as a state machine in Update. It wakes on sight or damage, then moves
 * toward the player, fires single aimed shots within 21 units or pauses, and flinches when hurt.
 * Other scripts queue damage in hurt, and Update subtracts it from HP. Shots set
 * SceneData.playerhurt. On death it leaves a block object in the world, plays its death frames
 * through the animate component, and removes its controller and itself.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[Serializable]
public class enemy_guard : MonoBehaviour
{
    public int HP;
    /// <summary>
    /// Rises while the guard is asleep and the player is in view; the guard wakes above 100.
    /// </summary>
    private float alertness;
    private bool awake;
    /// <summary>
    /// State codes: 0 picks, 1 moves toward the player, 2 shoots, 3 pauses, 4 flinches, 5 dies, and
    /// 6 is set just before removal.
    /// </summary>
    private int state;
    /// <summary>
    /// Damage added by other scripts; Update moves it into HP once the guard is awake.
    /// </summary>
    public int hurt;
    private float delaytimer;
    public AudioClip sfxawake;
    public AudioClip sfxdie;
    public AudioClip sfxshoot;
    /// <summary>
    /// Prefab spawned where the guard dies; the code below needs it to carry a Block component.
    /// </summary>
    public Transform block;
    public CharacterController controller;

    public enemy_guard()
    {
        this.HP = 100;
    }

    public virtual void Start()
    {
        this.controller = (CharacterController)this.GetComponent(typeof(CharacterController));
    }

    public virtual void Update()
    {
        // In editor mode, the guard's wake and state progress are cleared at the start of every
        // frame.
        if (SceneData.editormode)
        {
            this.awake = false;
            this.alertness = 0;
            this.state = 0;
        }
        // The mask excludes the single layer bit that 256 sets and includes every other layer.
        LayerMask layer = 256;
        layer = ~layer;
        if (!this.awake)
        {
            float dist = 20;
            RaycastHit hit = new RaycastHit();
            if (Physics.Raycast(this.transform.position, SceneData.playerpos - this.transform.position, out hit, dist, layer))
            {
                if (hit.transform.tag == "player")
                {
                    // dist − hit.distance + 1 is 21 minus the distance, so the factor runs from 1
                    // to 21. At 11 units that is 200 per second, which passes 100 after 0.5 s.
                    this.alertness = this.alertness + ((dist - hit.distance + 1) * Time.deltaTime * 20);
                }
                if (this.alertness > 100)
                {
                    this.awake = true;
                    spawnsound.sfx(this.sfxawake, this.transform.position, 1, true);
                    RuntimeServices.SetProperty(this.GetComponent("animate"), "enabled", true);
                    this.controller.enabled = true;
                }
            }
            // Any damage wakes the guard: HP under its full 100, or hurt that HP takes only once awake.
            if (this.HP < 100 || this.hurt > 0)
            {
                this.awake = true;
                RuntimeServices.SetProperty(this.GetComponent("animate"), "enabled", true);
                this.controller.enabled = true;
            }
        }
        if (this.awake)
        {
            // The state < 5 guard makes the drop and death sound happen once. The collider is then
            // turned off so later rays pass through.
            if ((this.HP <= 0) && (this.state < 5))
            {
                Transform blocks = null;
                // Spawns the block prefab at the guard's position and parents it under
                // SceneData.warudo.
                blocks = (Transform)UnityEngine.Object.Instantiate(block, this.transform.position, Quaternion.identity);
                blocks.transform.parent = SceneData.warudo;
				// Inventory slot 6 is compared through RuntimeServices' late-bound operator. A
				// value above 0 gives blocktype 39, and anything else gives 36.
				if (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_GreaterThan",SceneData.inventory[6],0))) ((Block)blocks.GetComponent(typeof(Block))).blocktype = 39;
				else ((Block)blocks.GetComponent(typeof(Block))).blocktype = 36;

                ((Block)blocks.GetComponent(typeof(Block))).blockposition = this.transform.position;

                // Logs the spawned block's type and position beside the guard's own position.
                UnityEngine.Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("baby blocktype:",((Block)blocks.GetComponent(typeof(Block))).blocktype)," baby position: "),blocks.transform.position)," my position: "),this.transform.position));

                spawnsound.sfx(this.sfxdie, this.transform.position, 1, true);
                this.delaytimer = 0;
                this.state = 5;
                ((Collider)this.gameObject.GetComponent(typeof(Collider))).enabled = false;
            }
            else
            {
                // Pulls the guard down at 4 units per second on every frame except the one where
                // death begins.
                this.controller.Move((Vector3.down * 4) * Time.deltaTime);
            }
            if (this.state == 0)
            {
                RuntimeServices.SetProperty(this.GetComponent("animate"), "rowNumber", 0);
                RuntimeServices.SetProperty(this.GetComponent("animate"), "colNumber", 0);
                this.delaytimer = 0;

                // The float overload returns a value from 1 to 3.5, and the cast truncates it.
                // That gives 1 or 2 about 40% of the time each and 3 about 20% of the time; state
                // 3 then acts as a 0.5 s pause.
                this.state = (int)UnityEngine.Random.Range(1, 3.5f);
            }
            if (this.state == 1)
            {
                RuntimeServices.SetProperty(this.GetComponent("animate"), "rowNumber", 1);
                // The walk column advances eight per second; at 0.5 s it is 4.
                RuntimeServices.SetProperty(this.GetComponent("animate"), "colNumber", this.delaytimer * 8);
                if (this.delaytimer > 1)
                {
                    this.state = 0;
                }
                Vector3 delta = SceneData.playerpos - this.transform.position;
                delta.y = 0;
                // Moves by the full horizontal offset per second, half the dog's rate, so it slows
                // as it nears the player.
                this.controller.Move(delta * Time.deltaTime);
            }
            if (this.state == 2)
            {
                RuntimeServices.SetProperty(this.GetComponent("animate"), "rowNumber", 2);
                if (this.delaytimer < 0.1f)
                {
                    RuntimeServices.SetProperty(this.GetComponent("animate"), "colNumber", 0);
                }
                else
                {
                    RuntimeServices.SetProperty(this.GetComponent("animate"), "colNumber", 1);
                }
                // After a 0.25 s wind-up it fires at most once, then always goes to state 3.
                if (this.delaytimer > 0.25f)
                {
                    RaycastHit hit = new RaycastHit();
                    // The first ray checks that the player is the first thing within 21 units.
                    if (Physics.Raycast(this.transform.position, SceneData.playerpos - this.transform.position, out hit, 21, layer) && hit.transform.tag == "player")
                    {
                        RuntimeServices.SetProperty(this.GetComponent("animate"), "colNumber", 2);
                        RaycastHit enemyhit = new RaycastHit();
                        Vector3 rand = SceneData.playerpos - this.transform.position;
                        float spread = 0.3f;
                        // Each axis of the aim is jittered by up to ±0.3, so this ray can miss
                        // even with clear sight.
                        rand.x = rand.x + UnityEngine.Random.Range(-spread, spread);
                        rand.y = rand.y + UnityEngine.Random.Range(-spread, spread);
                        rand.z = rand.z + UnityEngine.Random.Range(-spread, spread);
                        if (Physics.Raycast(this.transform.position, rand, out hit, 21, layer) && hit.transform.tag == "player")
                        {
                            // Assigns 8 to 15 (the integer maximum is excluded) rather than adding
                            // to the value.
                            SceneData.playerhurt = UnityEngine.Random.Range(8, 16);
                        }
                        spawnsound.sfx(this.sfxshoot, this.transform.position, 1, true);
                    }
                    this.delaytimer = 0;
                    this.state = 3;
                }
            }
            if (this.state == 3)
            {
                // Returns the attack row to column 1 after 0.1 s and picks again after 0.5 s.
                if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(this.GetComponent("animate"), "rowNumber"), 2))
                {
                    if (this.delaytimer > 0.1f)
                    {
                        RuntimeServices.SetProperty(this.GetComponent("animate"), "colNumber", 1);
                    }
                }
                if (this.delaytimer > 0.5f)
                {
                    this.state = 0;
                }
            }
            if (this.state == 4)
            {
                RuntimeServices.SetProperty(this.GetComponent("animate"), "rowNumber", 0);
                RuntimeServices.SetProperty(this.GetComponent("animate"), "colNumber", 2);
                // The flinch frame is held for 0.25 s.
                if (this.delaytimer > 0.25f)
                {
                    this.state = 0;
                }
            }
            if (this.state == 5)
            {
                RuntimeServices.SetProperty(this.GetComponent("animate"), "rowNumber", 3);
                // Plays the death row at eight columns per second for 0.5 s.
                RuntimeServices.SetProperty(this.GetComponent("animate"), "colNumber", this.delaytimer * 8);
                if (this.delaytimer > 0.5f)
                {
                    RuntimeServices.SetProperty(this.GetComponent("animate"), "rowNumber", 0);
                    RuntimeServices.SetProperty(this.GetComponent("animate"), "colNumber", 1);
                    this.state = 6;
                    UnityEngine.Object.Destroy(this.GetComponent(typeof(CharacterController)));
                    // Destroying this component stops Update for good, and the object stays
                    // showing the last frame.
                    UnityEngine.Object.Destroy(this);
                }
            }
            // Advancing after the state blocks lets a freshly entered state see 0 first.
            this.delaytimer += Time.deltaTime;

            // Handle damage
            if ((this.hurt > 0) && (this.HP > 0))
            {
                // checked throws OverflowException on int overflow. The death test at the top
                // catches HP <= 0 on the next frame, after a one-frame flinch.
                this.HP = checked(this.HP - this.hurt);
                this.hurt = 0;
                this.state = 4;
                this.delaytimer = 0;
            }
        }
    }

	public virtual void Main()
	{
	}

}
