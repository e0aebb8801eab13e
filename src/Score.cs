/*
 * Adds the car's SpeedScore magnitude divided by 100 on each unpaused frame and displays the
 * integer part.
 */
using UnityEngine;
using UnityEngine.UI;


public class Score : MonoBehaviour {

	public GameObject ScoreText;
	public int score;
	private float _score;
	CarController Car;

	// Use this for initialization
	void Start () {
	Car = FindObjectOfType<CarController>();
	}
	
	// Update is called once per frame
	void Update () {
		if(Car != null){
			if(Time.timeScale == 1)
			{
		// A magnitude of 50 adds 0.5 per frame, so the gain depends on frame rate.
		_score +=Mathf.Abs(Car.GetComponent<CarController>().SpeedScore.magnitude/100);
		score = (int)_score;
		ScoreText.GetComponent<Text>().text = "Score:"+System.Convert.ToString(score);
			}}
			else{
			Car = FindObjectOfType<CarController>();
			}
	}
}
