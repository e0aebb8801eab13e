using UnityEngine;

/// <summary>
/// Spins the object about world-up at 50 degrees per second, independent of frame rate.
/// </summary>
public class Rotation : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        gameObject.transform.Rotate(Vector3.up * Time.deltaTime * 50);
	}
}
