using UnityEngine;

/// <summary>
/// <para>Sets Application.targetFrameRate.</para>
/// <para>Useful for limiting framerate of desktop or mobiles apps.</para>
/// </summary>
public class FrameRate : MonoBehaviour {
	void Awake() {
		// targetFrameRate is global, so it stays in effect after scene changes.
		Application.targetFrameRate = 50;
	}
}
