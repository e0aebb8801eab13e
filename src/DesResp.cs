/*
 * Holds the car's gameover flag, which GameOver polls. A trigger with isDown set slows time to a
 * tenth when the car enters and sets that flag on the car's own DesResp.
 */
using UnityEngine;

public class DesResp : MonoBehaviour {

	public bool isDown;
	public bool gameover;

    public void DestResp ()
    {
        gameover = true;
	}

		void OnTriggerEnter(Collider other)
		{
			if(isDown == true)
			{
				if(other.tag == "Car")
				{
					Time.timeScale = 0.1f;
					FindObjectOfType<CarController> ().gameObject.GetComponent<DesResp>().gameover=true;
				}
			}
		}
}
