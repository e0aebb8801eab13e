/*
 * Waits for the car's DesResp gameover flag, then runs Show once. Show computes the coin reward,
 * fills the result labels and the ScreenShot fields, and saves coins, best score and experience.
 * It then freezes time, swaps the game UI for the game-over panel and requests an interstitial ad.
 * Buttons call Restart, MainMenu, ScreenShot and Rest, and Rest leads into the same end sequence
 * by setting the flag.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour {

	public string Level;

	public GameObject Game,Game_Over;
	public GameObject Score, Text, Coins, LvlUp,Lvl, ScoreNew;
	public int coins;
	public GameObject Car;
	GameObject Camera;
    ScreenShot shot;
    public GameObject ButtonShot;

    // Use this for initialization
    void Start () {
		Car = FindObjectOfType<CarController>().gameObject;
        Camera = GameObject.Find("Camera");
        shot = FindObjectOfType<ScreenShot>();
    }

    // Update is called once per frame
    bool over;
    void Update () {
		if(Car!=null)
		if(Car.GetComponent<DesResp>().gameover==true&&over == false){
			StartCoroutine(Show());over = true;
		}
    }
		
	public void Restart(){
		// Reloads the scene named by Level; that same string is the PlayerPrefs key for this
		// level's best score.
		SceneManager.LoadScene(Level,LoadSceneMode.Single);
	}

	public void MainMenu()
	{
		// Loads the scene at build index 0.
		SceneManager.LoadScene(0,LoadSceneMode.Single);
    }

    public void ScreenShot()
    {
        ButtonShot.SetActive(false);
        // timeScale goes to 1 and back to 0 within one call, so no frame runs unpaused; ScreenShot
        // takes the capture when it sees isScreen.
        Time.timeScale = 1;
        shot.isScreen = true;
        Time.timeScale = 0;
	}

	IEnumerator Show()
    {
        shot.MainCamera.enabled = true;
        // The reward is 60% of the score plus the total airtime, truncated, added to the coins picked
        // up during the run. For example, score 100 with airtime 25.7 and 2 coins gives 87.
        coins +=(int)(GetComponent<Score>().score * 0.6 + Car.GetComponent<CarController>().AirTime);
        FindObjectOfType<ScreenShot>().score = System.Convert.ToString(GetComponent<Score>().score);
        FindObjectOfType<ScreenShot>().coins = System.Convert.ToString(coins);
        Score.GetComponent<Text>().text = "Score: "+System.Convert.ToString(GetComponent<Score>().score);
		Coins.GetComponent<Text>().text = "+"+System.Convert.ToString(coins);

		// WaitForSeconds uses scaled time, so at a 0.1 time scale each wait lasts about 0.1 s of
		// real time.
		yield return new WaitForSeconds(0.01f);

		Text.GetComponent<Text>().text = "AirTime: "+System.Convert.ToString((int)Car.GetComponent<CarController>().AirTime);

		 // The saved total is added only after the label is filled, so the label shows only this
		 // run's gain.
		 coins+=PlayerPrefs.GetInt("Coins");
		 PlayerPrefs.SetInt("Coins",coins);

		yield return new WaitForSeconds(0.01f);

		// Best score is stored per Level key. An unset key reads as 0, so any positive first score
		// counts as new.
		if(GetComponent<Score>().score > PlayerPrefs.GetInt(Level))
		{
			PlayerPrefs.SetInt (Level, GetComponent<Score>().score);
			ScoreNew.SetActive (true);
		}

        // The run's score counts as experience; LvlUp shows when the level rose.
        if (FindObjectOfType<Level>().AddExperience(GetComponent<Score>().score))
        {
            LvlUp.SetActive(true);
        }
        Lvl.GetComponent<Text>().text = System.Convert.ToString(FindObjectOfType<Level>().level);

        Time.timeScale = 0;
        Car.GetComponent<CarController>().Airtime.transform.parent.gameObject.SetActive(false);
        Game.SetActive (false);
		Game_Over.SetActive (true);
        FindObjectOfType<INTERSTITIALADS>().Interstitial();
    }


    public void Rest()
    {
        // Slows time and sets the flag just as the DesResp trigger does, so Update starts Show on
        // the next frame; it also hides the options panel.
        Time.timeScale = 0.1f;
        FindObjectOfType<Option>()._option.SetActive(false);
        FindObjectOfType<CarController>().gameObject.GetComponent<DesResp>().gameover = true;
    }
}
