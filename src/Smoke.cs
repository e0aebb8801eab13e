using UnityEngine;

public class Smoke : MonoBehaviour {

	public GameObject SmokeObj;
	float timer = 0.2f;
	// Update is called once per frame
	void Update () {
		// The first puff appears after 0.2 s, then one every 0.1 s.
		timer -= Time.deltaTime;

		if(timer < 0)
		{
			timer = 0.1f;
			Instantiate(SmokeObj,transform.position,Quaternion.identity);
		}
	}
}
