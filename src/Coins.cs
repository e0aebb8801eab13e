/*
 * Copies the saved coin total into a text label every frame; setting CoinsOff resets the saved
 * total to zero once and then clears itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coins : MonoBehaviour {
    public int coins;
	public Text CoinsText;
    public bool CoinsOff;

    void Update()
    {
        coins = PlayerPrefs.GetInt("Coins");
        CoinsText.text = System.Convert.ToString(coins);
        if (CoinsOff)
        {
            PlayerPrefs.SetInt("Coins", 0);
            CoinsOff = false;
        }
    }
}
