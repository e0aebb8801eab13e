/*
 * When a Car hits this object, it drops one Dirty object at the first contact point, slows time to
 * a tenth and sets the smach flag on the Camera object's CameraControll.
 */
using UnityEngine;

public class Smash : MonoBehaviour {

		private GameObject Camera;
	public GameObject Dirty;
	GameObject spawnedDirt;
	// Use this for initialization
	void Awake () {
		Camera = GameObject.Find("Camera");
	}
	void OnCollisionEnter (Collision other) {
		if(other.gameObject.tag == "Car")
		{
			foreach (ContactPoint contact in other.contacts)
			{
				if(spawnedDirt == null)
				{
	   			spawnedDirt = Instantiate (Dirty, contact.point,Quaternion.identity);
				}
			}
			spawnedDirt = null;
			Time.timeScale = 0.1f;
			Camera.GetComponent<CameraControll>().smach = true;
		}
	}
}
