using UnityEngine;

/// <summary>
/// The joystick cursor of GameScene, moved in world units by the "Horizontal" and "Vertical" axes;
/// Submit clicks the tile under it.
/// </summary>
public class CJoystickCursor : MonoBehaviour {
	public static CJoystickCursor Instance;
	// How far a full tilt of an axis moves the cursor each frame.
	public float speed = 1f;

	void Awake () {
		Instance = this;
	}

	public void Update () {
		transform.position = transform.position + new Vector3 (Input.GetAxis ("Horizontal"), Input.GetAxis ("Vertical"), 0f) * speed;
	}
}
