/*
 * Runs the in-race options panel. On Start it reapplies the saved control layout, quality level,
 * low-quality camera path and sound state, then hides the panel. The option button pauses the game
 * by setting Time.timeScale to 0 while the panel is open and restores 1 when it closes. The click,
 * quality, sound and layout handlers repeat Menu's and write the same PlayerPrefs keys, so changes
 * made here appear in the menu on its next Start.
 */
using UnityEngine;
using UnityEngine.UI;
public class Option : MonoBehaviour {
    public GameObject _option;
    public AudioClip Click;
    public Sprite SoundOn;
    public Sprite SoundOff;
    public GameObject SoundButton;
    public GameObject SoundSourse;
    public GameObject Controller1;
    public GameObject Controller2;
    private void Start()
    {
        if (PlayerPrefs.GetInt("Controller") == 1)
        {
            Controller2.SetActive(true);
            Controller1.SetActive(false);
        }
        // QualitySet holds the level plus one, so 0 means nothing was saved and the project
        // default stays. A saved 3 applies level 2.
        if (PlayerPrefs.GetInt("QualitySet") != 0)
        {
            QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("QualitySet") - 1, true);
        }	
        if (PlayerPrefs.GetInt("Low") == 1)
        {
            foreach (Camera _camera in FindObjectsOfType<Camera>())
            {
                _camera.renderingPath = RenderingPath.VertexLit;
            }

        }	
        if (PlayerPrefs.GetString("Sound") == "off")
        {
            PlayerPrefs.SetString("Sound", "off");
            SoundSourse.GetComponent<AudioSource>().enabled = false;
            SoundButton.GetComponent<Image>().sprite = SoundOff;
        }
		
        // The panel starts hidden regardless of how it was saved in the scene.
        _option.SetActive(false);
    }
    //Кнопка меню
    public void option()
    {
        // At timeScale 0, Time.deltaTime is zero, so per-second effects such as the petrol drain
        // stop while the panel is open. Menu.Start sets the scale back to 1 if a scene is left
        // paused.
        ClickSource();
        if (_option.activeSelf)
        {
            Time.timeScale = 1f;
            _option.SetActive(false);
        }
        else
        {
            Time.timeScale = 0f;
            _option.SetActive(true);
        }
    }
    //Кнопка сограна
    public void ClickSource()
    {
        if (PlayerPrefs.GetString("Sound") == "off")
        {
            AudioSource.PlayClipAtPoint(Click, transform.position, 0);
        }
        else
        {
            AudioSource.PlayClipAtPoint(Click, transform.position, 1);
        }
    }
    //Кнопка качества
    public void QualitySet(int i)
    {
        // Same encoding as Menu.QualitySet: i + 1 is stored, and level 0 marks "Low" so cameras
        // switch to VertexLit.
        PlayerPrefs.SetInt("QualitySet", (i + 1));
        QualitySettings.SetQualityLevel(i, true);
        if (i == 0)
        {
            PlayerPrefs.SetInt("Low", 1);

        }
        else
        {
            PlayerPrefs.SetInt("Low", 0);
            foreach (Camera _camera in FindObjectsOfType<Camera>())
            {
                _camera.renderingPath = RenderingPath.UsePlayerSettings;
            }
        }
        if (PlayerPrefs.GetInt("Low") == 1)
        {
            foreach (Camera _camera in FindObjectsOfType<Camera>())
            {
                _camera.renderingPath = RenderingPath.VertexLit;
            }

        }
    }
    //Кнопка звука
    public void Sound()
    {
        if (PlayerPrefs.GetString("Sound") == "off")
        {
            SoundSourse.GetComponent<AudioSource>().enabled = true;
            PlayerPrefs.SetString("Sound", "on");
            SoundButton.GetComponent<Image>().sprite = SoundOn;
        }
        else
        {
            PlayerPrefs.SetString("Sound", "off");
            SoundSourse.GetComponent<AudioSource>().enabled = false;
            SoundButton.GetComponent<Image>().sprite = SoundOff;
        }
    }
    //Кнопка управления
    public void Controller(int i)
    {
        // Same flip as Menu.Controller. The saved value is read by both Start methods.
        if (i == 0)
        {   
            if(Controller1.activeSelf)
            {
                Controller1.SetActive(false);
                Controller2.SetActive(true);
                PlayerPrefs.SetInt("Controller", 1);
            }
            else
            {
                Controller1.SetActive(true);
                Controller2.SetActive(false);
                PlayerPrefs.SetInt("Controller", 0);
            }
        }
        if (i == 1)
        {
            if (Controller2.activeSelf)
            {
                Controller1.SetActive(true);
                Controller2.SetActive(false);
                PlayerPrefs.SetInt("Controller", 0);
            }
            else
            {
                Controller1.SetActive(false);
                Controller2.SetActive(true);
                PlayerPrefs.SetInt("Controller", 1);
            }
        }
    }
}
