using UnityEngine;

/// <summary>
/// The joystick cursor of GameScene3D. TilesScript reads its position as a screen point, so the
/// axes move it in screen pixels.
/// </summary>
public class CJoystickCursor3D : CJoystickCursor {
	public static new CJoystickCursor3D Instance;

	void Awake () {
		Instance = this;
	}
}
