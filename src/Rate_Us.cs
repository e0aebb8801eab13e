/*
 * Counts starts of this object in "Rate" and shows the rating prompt from the third start on. Ok
 * or Cansel sets "Cansel" to 1, which stops the prompt for good; Later resets the count, so the
 * prompt returns three starts later.
 */
using UnityEngine;

public class Rate_Us : MonoBehaviour {
    public GameObject RateUs;
    // Use this for initialization
    void Start () {
        if(PlayerPrefs.GetInt("Cansel") != 1)
        {
            int rate = PlayerPrefs.GetInt("Rate") + 1;
            PlayerPrefs.SetInt("Rate", rate);
            if(rate >= 3)
            {
                RateUs.SetActive(true);
            }
        }
    }
    public void Ok()
    {
        RateUs.SetActive(false);
        PlayerPrefs.SetInt("Cansel", 1);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.crazyracing");

    }
    public void Cansel()
    {
        PlayerPrefs.SetInt("Cansel", 1);
        RateUs.SetActive(false);
    }
    public void Later()
    {
        PlayerPrefs.SetInt("Rate", 0);
        RateUs.SetActive(false);
    }
}
