/*
 * When an object tagged Car enters this trigger, it spawns a random road piece at RoadResp,
 * registers the piece with the shared StartScene and then destroys itself.
 */
using UnityEngine;

public class RespRoad : MonoBehaviour {

	public GameObject[] Roads;
	public Transform RoadResp;
	StartScene ss;

	// Use this for initialization
	void Start () {
		ss = FindObjectOfType<StartScene>();
	}

	void OnTriggerEnter (Collider other) {
		if(other.tag == "Car")
		{
			int index = Random.Range(0,Roads.Length);
			// Rerolls until the piece differs from the previous one; the comparison works because
			// clones are renamed to the prefab name.
			while(Roads[index].name == ss.NowPoad)
			{
				index = Random.Range(0,Roads.Length);
			}
			ss.NowPoad = Roads[index].name;
			GameObject r = Instantiate (Roads[index], RoadResp.position, Quaternion.identity);
			r.name = r.name.Replace("(Clone)",string.Empty);
			ss.Road.Add(r);
			ss.id += 1;
			Destroy (this.gameObject);
		}
	}
}
