using UnityEngine;

/// <summary>
/// Walks the object's CharacterController with the "Horizontal" and "Vertical" axes along where it
/// faces, with gravity; space jumps only while canjump is set and it stands on something.
/// </summary>
[System.Serializable]
public class FPSInputController : MonoBehaviour {
	public float speed = 6;
	public float jumpspeed = 7;
	public float gravity = 20;
	public bool canjump = true;
	private float fall;

	public virtual void Update () {
		CharacterController controller = (CharacterController) GetComponent(typeof(CharacterController));
		Vector3 ahead = transform.forward;
		ahead.y = 0;
		Vector3 walk = (ahead.normalized * Input.GetAxis("Vertical") + transform.right * Input.GetAxis("Horizontal")) * speed;

		if (controller.isGrounded) {
			fall = 0;
			if (canjump && Input.GetKey(KeyCode.Space)) {
				fall = jumpspeed;
			}
		}
		fall -= gravity * Time.deltaTime;
		walk.y = fall;
		controller.Move(walk * Time.deltaTime);
	}
}
