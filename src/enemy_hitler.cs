/*
 * Runs a high-HP enemy as a state machine in Update. It wakes on sight or damage, then moves
 * slowly toward the player, pauses, or starts a rapid burst of shots. The burst has its own
 * counters (shootint, shots, shootdelay), which rapidfire advances every frame independently of
 * state. Each shot calls shooting, which may set SceneData.playerhurt. Queued damage in hurt
 * reduces HP without interrupting its actions. At 0 HP it plays its death frames and removes its
 * controller and itself.
 */
using UnityEngine;
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[Serializable]
public class enemy_hitler : MonoBehaviour
{
    public int HP;
    /// <summary>
    /// Rises while the enemy is asleep and the player is visible; it wakes above 100.
    /// </summary>
    private float alertness;
    private bool awake;
    private int state;
    public int hurt;
    private float delaytimer;
    public AudioClip sfxawake;
    public AudioClip sfxdie;
    public AudioClip sfxshoot;
    /// <summary>
    /// Index of the shot the burst has reached; -1 means no burst is running.
    /// </summary>
    private int shootint;
    /// <summary>
    /// Index of the last shot fired. rapidfire fires whenever shootint moves past it.
    /// </summary>
    private int shots;
    /// <summary>
    /// Seconds since shootint last advanced.
    /// </summary>
    private float shootdelay;
    public CharacterController controller;

    public enemy_hitler()
    {
        this.HP = 1800;
        this.shootint = -1;
        this.shots = -1;
    }

    public virtual void Start()
    {
        this.controller = (CharacterController)this.GetComponent(typeof(CharacterController));
    }

    public virtual void Update()
    {
        // In editor mode, wake and state progress are cleared at the start of every frame.
        if (SceneData.editormode)
        {
            this.awake = false;
            this.alertness = 0;
            this.state = 0;
        }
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
                    // The factor is 21 minus the hit distance. At 11 units that is 200 per second,
                    // which reaches 100 in 0.5 s.
                    this.alertness += ((21 - hit.distance) * Time.deltaTime * 20);
                }
                if (this.alertness > 100)
                {
                    this.awake = true;
                    spawnsound.sfx(this.sfxawake, this.transform.position, 1, true);
                    RuntimeServices.SetProperty(this.GetComponent("animate"), "enabled", true);
                    this.controller.enabled = true;
                }
            }
            // Any damage wakes it: HP under its full 1800, or hurt that HP takes only once awake.
            if (this.HP < 1800 || this.hurt > 0)
            {
                this.awake = true;
                RuntimeServices.SetProperty(this.GetComponent("animate"), "enabled", true);
                this.controller.enabled = true;
            }
        }
        if (this.awake)
        {
            // Starts death once and turns off the collider so later rays pass through.
            if ((this.HP <= 0) && (this.state < 5))
            {
                spawnsound.sfx(this.sfxdie, this.transform.position, 1, true);
                this.delaytimer = 0;
                this.state = 5;
                ((Collider)this.gameObject.GetComponent(typeof(Collider))).enabled = false;
            }
            else
            {
                // Pulls the enemy down at 4 units per second except on the frame where death
                // begins.
                this.controller.Move((Vector3.down * 4) * Time.deltaTime);
            }
            if (this.state == 0)
            {
                RuntimeServices.SetProperty(this.GetComponent("animate"), "rowNumber", 0);
                RuntimeServices.SetProperty(this.GetComponent("animate"), "colNumber", 0);
                this.delaytimer = 0;
                // The float result from 1 to 3.5 truncates to 1 or 2 about 40% of the time each
                // and to 3 about 20% of the time; state 3 is a plain pause.
                this.state = (int)UnityEngine.Random.Range(1, 3.5f);
            }
            if (this.state == 1)
            {
                RuntimeServices.SetProperty(this.GetComponent("animate"), "rowNumber", 1);
                RuntimeServices.SetProperty(this.GetComponent("animate"), "colNumber", this.delaytimer * 8);
                if (this.delaytimer > 1)
                {
                    this.state = 0;
                }
                Vector3 delta = SceneData.playerpos - this.transform.position;
                delta.y = 0;
                // Moves by half the horizontal offset per second, slower than the dog or the
                // guard.
                this.controller.Move(((delta * 0.5f)) * Time.deltaTime);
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
                if (this.delaytimer > 0.25f)
                {
                    RaycastHit hit = new RaycastHit();
                    // Starts a burst only if the player is the first thing hit within 21 units.
                    if (Physics.Raycast(this.transform.position, SceneData.playerpos - this.transform.position, out hit, 21, layer) && hit.transform.tag == "player")
                    {
                        RuntimeServices.SetProperty(this.GetComponent("animate"), "colNumber", 2);
                        // Setting shootint to 0 and shots to -1 starts a burst. rapidfire fires
                        // its first shot later in this same Update.
                        this.shootint = 0;
                        this.shootdelay = 0;
                        this.shots = -1;
                        spawnsound.sfx(this.sfxshoot, this.transform.position, 1, true);
                    }
                    this.delaytimer = 0;
                    // Goes to state 3 whether or not a burst started; a running burst continues
                    // through the following states.
                    this.state = 3;
                }
            }
            if (this.state == 3)
            {
                if (RuntimeServices.EqualityOperator(UnityRuntimeServices.GetProperty(this.GetComponent("animate"), "rowNumber"), 2))
                {
                    if (this.delaytimer > 0.1f)
                    {
                        RuntimeServices.SetProperty(this.GetComponent("animate"), "colNumber", 1);
                    }
                }
                // Returns the attack row to column 1 after 0.1 s and picks again after 0.5 s.
                if (this.delaytimer > 0.5f)
                {
                    this.state = 0;
                }
            }
            if (this.state == 4)
            {
                RuntimeServices.SetProperty(this.GetComponent("animate"), "rowNumber", 0);
                RuntimeServices.SetProperty(this.GetComponent("animate"), "colNumber", 2);
                if (this.delaytimer > 0.25f)
                {
                    this.state = 0;
                }
            }
            if (this.state == 5)
            {
                // Plays the death row at eight columns per second for 0.5 s.
                RuntimeServices.SetProperty(this.GetComponent("animate"), "rowNumber", 3);
                RuntimeServices.SetProperty(this.GetComponent("animate"), "colNumber", this.delaytimer * 8);
                if (this.delaytimer > 0.5f)
                {
                    RuntimeServices.SetProperty(this.GetComponent("animate"), "rowNumber", 0);
                    RuntimeServices.SetProperty(this.GetComponent("animate"), "colNumber", 1);
                    this.state = 6;
                    UnityEngine.Object.Destroy(this.GetComponent(typeof(CharacterController)));
                    // Once this component is destroyed, Update and any running burst stop.
                    UnityEngine.Object.Destroy(this);
                }
            }
            this.delaytimer += Time.deltaTime;

            // Handle damage
            if ((this.hurt > 0) && (this.HP > 0))
            {
                // checked throws OverflowException on int overflow. Unlike the dog and the guard,
                // damage changes neither state nor the timer, so a hit does not interrupt movement
                // or an attack.
                this.HP = checked(this.HP - this.hurt);
                this.hurt = 0;
            }
            // While a burst is active, one step of it runs every frame.
            if (this.shootint > -1)
            {
                this.rapidfire();
            }
        }
    }

    /// <summary>
    /// Fires one shot each time shootint moves past shots, then advances shootint every 0.1 s.
    /// Trace: shootint 0 fires at once; 1 to 5 each fire about 0.1 s apart; after the shot with
    /// shots at 5, shootint returns to -1. That makes six shots over roughly half a second.
    /// </summary>
    public virtual void rapidfire()
    {
        if (this.shots < this.shootint)
        {
            this.shots = this.shootint;
            this.shooting();
        }
        // The delay keeps counting even after the last shot; it is reset when the next burst
        // begins.
        this.shootdelay += Time.deltaTime;
        if (this.shots < 5)
        {
            if (this.shootdelay > 0.1f)
            {
                this.shootdelay = 0;
                this.shootint = checked(this.shootint + 1);
            }
        }
        else
        {
            this.shootint = -1;
        }
    }

    public virtual void shooting()
    {
        // Same mask as Update: every layer except the one bit 256 sets.
        LayerMask layer = 256;
        layer = ~layer;
        RaycastHit hit = new RaycastHit();
        Vector3 rand = SceneData.playerpos - this.transform.position;
        float spread = 0.4f;
        // Each axis of the aim is jittered by up to ±0.4, wider than the guard's spread, so some
        // burst shots miss.
        rand.x = rand.x + UnityEngine.Random.Range(-spread, spread);
        rand.y = rand.y + UnityEngine.Random.Range(-spread, spread);
        rand.z = rand.z + UnityEngine.Random.Range(-spread, spread);
        if (Physics.Raycast(this.transform.position, rand, out hit, 21, layer) && hit.transform.tag == "player")
        {
            // Assigns 8 to 11 (the integer maximum is excluded). Each shot that lands replaces the
            // previous value rather than adding to it.
            SceneData.playerhurt = UnityEngine.Random.Range(8, 12);
        }
    }

	public virtual void Main()
	{
	}

}
