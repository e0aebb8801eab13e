/*
 * On Awake, spawns the car prefab at the index stored in the saved "Car" preference.
 */
using UnityEngine;

public class RespawnCar : MonoBehaviour {

	public GameObject[] Cars;
	void Awake () {
		GameObject car =Instantiate(Cars[PlayerPrefs.GetInt("Car")],transform.position,Quaternion.identity);
		car.name = car.name.Replace("(Clone)",string.Empty);
	}
}
