/*
 * Destroys its object two seconds after each enable, first disabling its audio source when sound
 * is off.
 */
using UnityEngine;
using UnityEngine.UI;

public class DestroyWellDie : MonoBehaviour {
	
	void OnEnable ()
	{
		if (PlayerPrefs.GetString("Sound") == "off")
			GetComponent<AudioSource>().enabled = false;

		Invoke("DestroyWell", 2);
	}

	void DestroyWell()
	{
		Destroy(gameObject);
	}
}
