/*
 * Runs one dog enemy as a state machine in Update. It stays asleep until the player is in view or
 * it takes damage, then switches between moving at the player and a short-range attack, with
 * flinch and death states. Other scripts damage it by adding to hurt, which Update moves into HP.
 * It reads the player's position from SceneData.playerpos and reports hits by writing
 * SceneData.playerhurt. Each state sets the sprite frame through the animate component's rowNumber
 * and colNumber and is timed by delaytimer.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[Serializable]
public class enemy_dog : MonoBehaviour
{
    public int HP;
    /// <summary>
    /// Rises while the dog is asleep and the player is in view; once it passes 50 the dog wakes.
    /// </summary>
    private float alertness;
    private bool awake;
    /// <summary>
    /// State codes: 0 picks the next action, 1 moves toward the player, 2 attacks, 3 recovers, 4
    /// flinches after damage, 5 plays the death frames, and 6 is set just before this component
    /// removes itself.
    /// </summary>
    private int state;
    /// <summary>
    /// Damage queued by other scripts, such as explosions; Update subtracts it from HP and clears
    /// it.
    /// </summary>
    public int hurt;
    /// <summary>
    /// Seconds spent in the current state; states reset it on entry and compare it against their
    /// own limits.
    /// </summary>
    private float delaytimer;
    public AudioClip sfxawake;
    public AudioClip sfxdie;
    public AudioClip sfxshoot;
    public CharacterController controller;

    public enemy_dog()
    {
        this.HP = 70;
    }

    public virtual void Start()
    {
        this.controller = (CharacterController)this.GetComponent(typeof(CharacterController));
    }

    public virtual void Update()
    {
        // While SceneData.editormode is set, wake state and progress are cleared at the start of
        // every frame, but the wake checks below still run afterwards in the same frame.
        if (SceneData.editormode)
        {
            this.awake = false;
            this.alertness = 0;
            this.state = 0;
        }
        // 256 sets a single bit, and inverting it gives a mask that lets every raycast here hit
        // all layers except that one.
        LayerMask layer = 256;
        layer = ~layer;
        if (!this.awake)
        {
            float range = 20;
            RaycastHit hit = new RaycastHit();
            if (Physics.Raycast(this.transform.position, SceneData.playerpos - this.transform.position, out hit, range, layer))
            {
                if (hit.transform.tag == "player")
                {
                    // Closer sightings raise alertness faster. The ray reaches at most 20, so the
                    // factor runs from 1 to 21. At 11 units the dog gains 10 × 20 = 200 per second
                    // and passes 50 after about 0.25 s.
                    this.alertness += ((21 - hit.distance) * Time.deltaTime * 20f);
                }
                if (this.alertness > 50)
                {
                    this.awake = true;
                    spawnsound.sfx(this.sfxawake, this.transform.position, 1, true);
                    // The animate component is found by name and its properties are set through
                    // late-bound RuntimeServices calls. This turns on the sprite animator and the
                    // CharacterController that the moves below need.
                    RuntimeServices.SetProperty(this.GetComponent("animate"), "enabled", true);
                    this.controller.enabled = true;
                }
            }
            // Any damage at all wakes the dog without a sound: HP under its full 70, or hurt that HP
            // takes only once awake.
            if (this.HP < 70 || this.hurt > 0)
            {
                this.awake = true;
                RuntimeServices.SetProperty(this.GetComponent("animate"), "enabled", true);
                this.controller.enabled = true;
            }
        }
        if (this.awake)
        {
            // The state < 5 test makes death start only once. Turning off the collider keeps later
            // rays and triggers from hitting the dying dog.
            if ((this.HP <= 0) && (this.state < 5))
            {
                spawnsound.sfx(this.sfxdie, this.transform.position, 1, true);
                this.delaytimer = 0;
                this.state = 5;
                ((Collider)this.gameObject.GetComponent(typeof(Collider))).enabled = false;
            }
            else
            {
                // On every frame except the one where death begins, the dog is pulled down at 4
                // units per second.
                this.controller.Move((Vector3.down * 4) * Time.deltaTime);
            }
            // The state blocks are plain ifs in sequence, so a state set in one block runs its own
            // block in the same frame. For example, state 0 passes straight on to 1 or 2.
            if (this.state == 0)
            {
                RuntimeServices.SetProperty(this.GetComponent("animate"), "rowNumber", 0);
                RuntimeServices.SetProperty(this.GetComponent("animate"), "colNumber", 0);
                this.delaytimer = 0;
                // The integer overload of Random.Range excludes its maximum, so this picks 1 or 2
                // with equal chance.
                this.state = (int)UnityEngine.Random.Range(1, 3);
            }
            if (this.state == 1)
            {
                RuntimeServices.SetProperty(this.GetComponent("animate"), "rowNumber", 1);
                // The column advances eight frames per second; at 0.5 s it is 4.
                RuntimeServices.SetProperty(this.GetComponent("animate"), "colNumber", this.delaytimer * 8);
                if (this.delaytimer > 1)
                {
                    this.state = 0;
                }
                Vector3 delta = SceneData.playerpos - this.transform.position;
                delta.y = 0;
                // Speed is twice the horizontal offset per second, so the dog closes fast when far
                // away and slows near the player. Zeroing y keeps it from climbing toward the
                // player's height.
                this.controller.Move((delta * 2) * Time.deltaTime);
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
                // After a 0.25 s wind-up it attacks once, then goes to state 3 or back to 0.
                if (this.delaytimer > 0.25f)
                {
                    // The integer range is 0 to 4, so about one attack in five plays an extra
                    // sound.
                    if (UnityEngine.Random.Range(0, 5) < 1)
                    {
                        spawnsound.sfx(this.sfxshoot, this.transform.position, 1, true);
                    }
                    RaycastHit hit = new RaycastHit();
                    // With a range of 1, the attack lands only when the player is within one unit.
                    // Otherwise the dog drops back to state 0 and picks again.
                    if (Physics.Raycast(this.transform.position, SceneData.playerpos - this.transform.position, out hit, 1, layer))
                    {
                        if (hit.transform.tag == "player")
                        {
                            RuntimeServices.SetProperty(this.GetComponent("animate"), "colNumber", 2);
                            RaycastHit enemyhit = new RaycastHit();
                            Vector3 rand = SceneData.playerpos - this.transform.position;
                            float spread = 0.2f;
                            // Each axis of the aim is jittered by up to ±0.2, so this second ray
                            // can miss even when the first one hit.
                            rand.x = rand.x + UnityEngine.Random.Range(-spread, spread);
                            rand.y = rand.y + UnityEngine.Random.Range(-spread, spread);
                            rand.z = rand.z + UnityEngine.Random.Range(-spread, spread);
                            if (Physics.Raycast(this.transform.position, rand, out hit, 1, layer) && hit.transform.tag == "player")
                            {
                                // playerhurt is assigned rather than added; the integer range
                                // gives 16 to 31.
                                SceneData.playerhurt = UnityEngine.Random.Range(16, 32);
                            }
                            spawnsound.sfx(this.sfxshoot, this.transform.position, 1, true);
                        }
                    }
                    else
                    {
                        this.state = 0;
                    }
                    this.delaytimer = 0;
                    // The state is still 2 only if the first ray found the player. A miss has
                    // already set 0, and that value is kept.
                    if (this.state == 2)
                    {
                        this.state = 3;
                    }
                }
            }
            if (this.state == 3)
            {
                // If the row is still the attack row, the frame returns to column 1 after 0.1 s.
                // After 0.2 s the dog picks its next action.
                if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(this.GetComponent("animate"), "rowNumber"), 2))
                {
                    if (this.delaytimer > 0.1f)
                    {
                        RuntimeServices.SetProperty(this.GetComponent("animate"), "colNumber", 1);
                    }
                }
                if (this.delaytimer > 0.2f)
                {
                    this.state = 0;
                }
            }
            if (this.state == 4)
            {
                RuntimeServices.SetProperty(this.GetComponent("animate"), "rowNumber", 0);
                RuntimeServices.SetProperty(this.GetComponent("animate"), "colNumber", 2);
                // The flinch frame is held for 0.25 s before the dog picks again.
                if (this.delaytimer > 0.25f)
                {
                    this.state = 0;
                }
            }
            if (this.state == 5)
            {
                RuntimeServices.SetProperty(this.GetComponent("animate"), "rowNumber", 3);
                // The death row runs at eight columns per second, reaching about column 4 by 0.5
                // s.
                RuntimeServices.SetProperty(this.GetComponent("animate"), "colNumber", this.delaytimer * 8);
                if (this.delaytimer > 0.5f)
                {
                    RuntimeServices.SetProperty(this.GetComponent("animate"), "rowNumber", 0);
                    RuntimeServices.SetProperty(this.GetComponent("animate"), "colNumber", 1);
                    this.state = 6;
                    // Removing the controller and this script leaves the GameObject in place,
                    // showing the frame set just above, and stops any further Update.
                    UnityEngine.Object.Destroy(this.GetComponent(typeof(CharacterController)));
                    UnityEngine.Object.Destroy(this);
                }
            }
            // The timer advances after the state blocks, so a state entered this frame reads 0 on
            // its first pass.
            this.delaytimer += Time.deltaTime;

            // Handle damage
            if ((this.hurt > 0) && (this.HP > 0))
            {
                // checked makes an int overflow throw OverflowException. Damage lands after the
                // death test, so HP <= 0 is caught at the top of the next frame. Setting state 4
                // first shows a flinch for that frame.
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
