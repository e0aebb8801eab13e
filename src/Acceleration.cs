/*
 * When a collider tagged Car enters, gives its parent's Rigidbody an impulse of Accelerate along
 * world -z, then destroys this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Acceleration : MonoBehaviour {

	public float Accelerate;

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Car"){
			other.transform.parent.GetComponent<Rigidbody>().AddForce (0, 0, -Accelerate, ForceMode.Impulse);
			Destroy(gameObject);
			}
	}
}
