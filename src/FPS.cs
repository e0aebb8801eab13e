/*
 * Shows an instant frame rate from the last frame's duration; for example, 0.02 s displays FPS:50.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour {

	public GameObject fps;

	void Start()
	{
		fps = GameObject.FindGameObjectWithTag ("FPS");
	}

	// Update is called once per frame
	void Update () {
		int FPS = (int)(1.0f / Time.deltaTime);
		fps.GetComponent<Text>().text="FPS:"+System.Convert.ToString(FPS);
	}
}
