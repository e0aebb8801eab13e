/*
 * Scales the font by screen megapixels: 1920x1080 gives about 2.07, so size 20 becomes 41.
 */
using UnityEngine;
using UnityEngine.UI;
public class Text_Change : MonoBehaviour {
    Text text;
    float megapixels;
	void Start ()
    {
        text = GetComponent<Text>();
        megapixels = Screen.width * Screen.height / 1000000f;
        text.fontSize = (int)(megapixels * text.fontSize);
	}
}
