/*
 * Shows a two-step tutorial once: steering hints first, then a brake hint two seconds later. It
 * closes a second after the car brakes and saves Instr so it does not return. Layout 1 skips it.
 */
using UnityEngine;

public class Instructions : MonoBehaviour {

    public GameObject LeftAndRight, Brake;

    bool isBraking;

    // Use this for initialization
    void Start () {
		// Choosing layout 1 also marks the tutorial as seen.
		if (PlayerPrefs.GetInt ("Instr") == 1 || PlayerPrefs.GetInt("Controller") == 1) {
			gameObject.SetActive (false);
			PlayerPrefs.SetInt ("Instr", 1);
		}
    }

    // Update is called once per frame
    void Update () {
        if (PlayerPrefs.GetInt("Instr") != 1)
        {
            Invoke("One", 2);
            if (isBraking) {
				if (FindObjectOfType<CarController> ().breaking) {
					Invoke ("End", 1);
				}
			}
        }
    }

    public void One()
    {
        LeftAndRight.SetActive(false);
        Brake.SetActive(true);
        isBraking = true;
    }

    public void End()
    {
        gameObject.SetActive(false);
        PlayerPrefs.SetInt("Instr", 1);
    }
}
