/*
 * Fades out the two on-screen steering buttons after a delay and, every frame, shows the
 * controller panel that matches the saved Controller setting.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonControll : MonoBehaviour {

    public float time = 2f;
    public float step = 1f;

    public GameObject Left, Right;

    public bool off;

    public GameObject[] Controllers;

    Color _colorL, _colorR;

    // Use this for initialization
    void Start () {
        // After time seconds OffButton sets off, which starts the fade in Update.
        Invoke("OffButton", time);
    }

    // Update is called once per frame
    void Update () {

        if (off&&PlayerPrefs.GetInt("Controller") == 0)
        {
            _colorL = Left.GetComponent<Image>().color;
            _colorR = Right.GetComponent<Image>().color;
            // Alpha drops by step every frame, not every second, so with step 1 a fully opaque
            // button vanishes on the first faded frame.
            _colorL.a -= step;
            _colorR.a -= step;
            Left.GetComponent<Image>().color = _colorL;
            Right.GetComponent<Image>().color = _colorR;
        }

        // Controller 1 shows the second panel. Any other value, including an unset key read as 0,
        // shows the first.
        if (PlayerPrefs.GetInt("Controller") == 1)
        {
            Controllers[0].SetActive(false);
            Controllers[1].SetActive(true);
        }
        else
        {
            Controllers[1].SetActive(false);
            Controllers[0].SetActive(true);
        }
    }

    void OffButton()
    {
        off = true;
    }
}
