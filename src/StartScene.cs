/*
 * Spawns the first random road piece and keeps the list of live pieces that RespRoad appends to;
 * id counts them, and the oldest is destroyed once there are more than three.
 */
using System.Collections.Generic;
using UnityEngine;

public class StartScene : MonoBehaviour {
	public GameObject[] Roads;
	public string NowPoad;
	public List<GameObject> Road = new List<GameObject>();
	public int id;

	void Awake () {
		int index = Random.Range(0,Roads.Length);
		   GameObject r = Instantiate (Roads[index], gameObject.transform.position, Quaternion.identity);
		   // Stores the prefab name; RespRoad compares the next piece against it.
		   NowPoad = Roads[index].name;
		   r.name = r.name.Replace("(Clone)",string.Empty);
		   Road.Add(r);

		   id +=1;
		}

	void Start () {
		Time.timeScale = 1;
	}
	

	void Update () {
		// Only one piece is removed per frame, so the count settles at three.
		if(id > 3)
		{
			Destroy(Road[0]);
			Road.RemoveAt(0);
			id -= 1;
		}

	}
}
