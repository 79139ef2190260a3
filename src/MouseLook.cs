using UnityEngine;

/// <summary>
/// Turns the object with the mouse while enabled: "Mouse X" turns it left and right, "Mouse Y" looks
/// up and down, except while locky keeps the view level.
/// </summary>
[System.Serializable]
public class MouseLook : MonoBehaviour {
	public float sensitivityX = 15;
	public float sensitivityY = 15;
	public float maximumY = 80;
	public bool locky;
	private float rotationX;
	private float rotationY;

	public virtual void Update () {
		rotationX += Input.GetAxis("Mouse X") * sensitivityX;
		rotationY = Mathf.Clamp(rotationY + Input.GetAxis("Mouse Y") * sensitivityY, -maximumY, maximumY);
		if (locky) {
			rotationY = 0;
		}
		transform.eulerAngles = new Vector3(-rotationY, rotationX, 0);
	}
}
