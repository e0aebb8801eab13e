using UnityEngine;

public class SmokeDestrou : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Each puff removes itself after 1.3 s.
		Invoke("Dest",1.3f);
	}

	
	// Update is called once per frame
	Vector3 Up;
	void Update () {
		float grow = Random.Range(0f,3f);
		Up = new Vector3(grow,grow,grow);
		// Puffs grow by up to 3 units per frame, and only at normal time scale.
		if(Time.timeScale == 1)
		{
			transform.localScale += Up;
		}
	}

	public void Dest ()
	{
		Destroy(this.gameObject);
	}
}
