/*
 * Drives one enemy through a timed state machine. It stays idle until it has seen the player long
 * enough or takes damage. Then it walks, shoots, recovers and flinches, and at zero HP it drops a
 * type 39 block and plays a dying animation. The states pick cells of the animate sheet, and
 * delaytimer measures time in the current state. SceneData gives the player position and takes the
 * damage through playerhurt.
 */
using UnityEngine;

[System.Serializable]
public class enemy_SS : MonoBehaviour {
	public int HP = 150;
	private float alertness;
	private bool awake;
	private int state;
	public int hurt;
	private float delaytimer;
	public AudioClip sfxawake;
	public AudioClip sfxdie;
	public AudioClip sfxshoot;
	private int shootint = -1;
	private int shots = -1;
	private float shootdelay;
	public Transform block;
	public CharacterController controller;
	
	public virtual void Start () {
		controller = (CharacterController) GetComponent(typeof(CharacterController));
	}
	
	public virtual void Update () {
		if (SceneData.editormode) {
			awake = false;
			alertness = 0;
			state = 0;
		}

		int layermask = 1 << 8;
		layermask = ~layermask;
		if (! awake) {

			//detect player
			int distance = 20;
			RaycastHit hit = new RaycastHit();
			if (Physics.Raycast(transform.position, SceneData.playerpos - transform.position, out hit, distance, layermask)) {
				if (hit.transform.tag == "player") {
					// Alertness grows each second by 20 times (21 minus the distance): at 1 unit
					// that is 400, so the enemy wakes in 0.25 s; at 20 units it is 20, so it takes
					// 5 s.
					alertness += 20f * ((21f-hit.distance) * Time.deltaTime);
				}

				if (alertness > 100) {
					awake = true;
					spawnsound.sfx(sfxawake, transform.position, 1, true);
					((animate) GetComponent("animate")).enabled = true;
					controller.enabled = true;
				}
			}

			// Any damage wakes the enemy even unseen: HP takes it only once awake, so hurt counts too.
			if (HP < 150 || hurt > 0) {
				awake = true;
				((animate) GetComponent("animate")).enabled = true;
				controller.enabled = true;
			}
		}

		if (awake) {
			if (HP <= 0 && state < 5) {
				Transform block2 = null;
				block2 = (Transform)Instantiate(block, transform.position, Quaternion.identity);
				block2.transform.parent = SceneData.warudo;
				((Block) block2.GetComponent(typeof(Block))).blocktype = 39;
				((Block) block2.GetComponent(typeof(Block))).blockposition = transform.position;
				spawnsound.sfx(sfxdie, transform.position, 1, true);
				delaytimer = 0;
				state = 5;
				((Collider) gameObject.GetComponent(typeof(Collider))).enabled = false;
			} else {
				// Any frame that does not start the death applies a fall of 4 units a second.
				controller.Move(new Vector3(0, -4, 0) * Time.deltaTime);
			}

			if (state == 0) {
				((animate) GetComponent("animate")).rowNumber = 0;
				((animate) GetComponent("animate")).colNumber = 0;
				delaytimer = 0;
				// Random.Range on floats returns a value from 1 to 3.5, so the cast picks state 1,
				// 2 or 3; states 4 to 6 come only from damage and death.
				state = (int) Random.Range(1, 3.5f);
			}

			if (state == 1) {
				((animate) GetComponent("animate")).rowNumber = 1;
				((animate) GetComponent("animate")).colNumber = (int) (delaytimer * 8);
				if (delaytimer > 1) {
					state = 0;
				}

				Vector3 playpos = SceneData.playerpos - transform.position;
				playpos.y = 0;
				// Speed is 0.75 of the horizontal distance per second, so the enemy slows as it
				// gets closer.
				controller.Move(playpos * 0.75f * Time.deltaTime);
			}

			if (state == 2) {
				((animate) GetComponent("animate")).rowNumber = 2;
				if (delaytimer < 0.1f) {
					((animate) GetComponent("animate")).colNumber = 0;
				} else {
					((animate) GetComponent("animate")).colNumber = 1;
				}

				// After 0.25 s of aiming it fires only if it has a clear line to the player within
				// 21 units; either way it moves to state 3 for another 0.5 s.
				if (delaytimer > 0.25f) {
					RaycastHit hit = new RaycastHit();
					if (Physics.Raycast(transform.position, SceneData.playerpos-transform.position, out hit, 21, layermask)) {
						if (hit.transform.tag == "player") {
							((animate) GetComponent("animate")).colNumber = 2;
							shootint = 0;
							shootdelay = 0;
							shots = -1;
							spawnsound.sfx(sfxshoot, transform.position, 1, true);
						}
					}
					delaytimer = 0;
					state = 3;
				}
			}

			if (state == 3) {
				if (((animate) GetComponent("animate")).rowNumber == 2) {
					if (delaytimer > 0.1f) {
						((animate) GetComponent("animate")).colNumber = 1;
					}
				}

				if (delaytimer > 0.5f) {
					state = 0;
				}
			}

			if (state == 4) {
				((animate) GetComponent("animate")).rowNumber = 0;
				((animate) GetComponent("animate")).colNumber = 2;
				if (delaytimer > 0.25f) {
					state = 0;
				}
			}

			if (state == 5) {
				((animate) GetComponent("animate")).rowNumber = 3;
				((animate) GetComponent("animate")).colNumber = (int) (delaytimer * 8);
				// After 0.5 s the body keeps a fixed sprite cell, and removing the controller and
				// this script leaves it as scenery.
				if (delaytimer > 0.5f) {
					((animate) GetComponent("animate")).rowNumber = 0;
					((animate) GetComponent("animate")).colNumber = 1;
					state = 6;
					Destroy(GetComponent(typeof(CharacterController)));
					Destroy(this);
				}
			}

			delaytimer += Time.deltaTime;

			// Damage is applied after the state code, so the flinch in state 4 starts next frame,
			// and a fatal hit starts the death on the frame after that.
			if (hurt > 0 && HP > 0) {
				HP -= hurt;
				hurt = 0;
				state = 4;
				delaytimer = 0;
			}

			if (shootint > -1) {
				rapidfire();
			}
		}
	}

	/// <summary>
	/// Fires one shot each time shootint passes shots and raises shootint every 0.1 s; starting
	/// from shootint 0 this gives four shots, at shots 0 to 3, before shootint resets to -1.
	/// </summary>
	public virtual void rapidfire () {
		if (shots < shootint) {
			shots = shootint;
			shooting();
		}
		shootdelay += Time.deltaTime;
		if (shots < 3) {
			if (shootdelay > 0.1f) {
				shootdelay = 0;
				shootint = shootint + 1;
			}
		} else {
			shootint = -1;
		}
	}

	public virtual void shooting () {
		int layermask = 1 << 8;
		layermask = ~layermask;
		RaycastHit hit = new RaycastHit();
		Vector3 shootdirec = SceneData.playerpos - transform.position;
		float spread = 0.32f;
		// The offset is added to the unnormalised direction, so the same spread bends the ray less
		// when the player is far away.
		shootdirec.x += Random.Range(-spread, spread);	
		shootdirec.y += Random.Range(-spread, spread);	
		shootdirec.z += Random.Range(-spread, spread);
		if (Physics.Raycast(transform.position, shootdirec, out hit, 21, layermask)) {
			if (hit.transform.tag == "player") {
				// Random.Range on ints excludes the maximum, so each hit deals 8 to 15.
				SceneData.playerhurt = Random.Range(8, 16);
			}
		}
	}
}
