/*
 * Drives the main menu. On Start it restores saved settings and owned cars and maps from
 * PlayerPrefs. After that it answers UI buttons that move between the start, car-select and
 * map-select panels, buy items, and toggle sound, quality, info and control layout. Car and map
 * choices come from the Selection component's index k, which each handler fetches afresh with
 * FindObjectOfType. Prices are checked against the Coins and Level components, and the new balance
 * is written to the "Coins" key. Buy and BuyMaps write the same ownership keys that Start reads,
 * so purchases persist across restarts, and Option shares the "Sound", "Controller", "QualitySet"
 * and "Low" keys.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Menu : MonoBehaviour {
    public GameObject SelectCar;
    public GameObject SelectMap;
    public GameObject StartGame;
    public GameObject Convas;
    public GameObject Setting;
    public GameObject BuyCoins;

    public int NumberCar;
    public int NumberMap;
    /// <summary>
    /// Parallel buy and select buttons, one pair per purchasable car. Slot n belongs to the car at
    /// Selection index n + 1 and to the key "BuyCar(n+1)". Owning that car hides BuyCar[n] and
    /// shows SelCar[n].
    /// </summary>
    public GameObject[] BuyCar;
    public GameObject[] SelCar;
    /// <summary>
    /// Same layout for maps: slot 0 belongs to Selection index 1 and key "BuyMap1", and slot 1 to
    /// index 2 and "BuyMap2".
    /// </summary>
    public GameObject[] BuyMap;
    public GameObject[] SelMap;
    public AudioClip Click;
    /// <summary>
    /// isSetting makes ClickBack close the settings panel instead of changing panels. isBuy and
    /// isInfo record whether the coin shop and the info screen are open.
    /// </summary>
    public bool isSetting;
    public bool isBuy;
    public bool isInfo;
    public GameObject Loading;
    public Sprite SoundOn;
    public Sprite SoundOff;
    public GameObject SoundButton;
    public GameObject SoundSourse;
    public GameObject Game;
    public GameObject InfoScreen;
    /// <summary>
    /// Destroyed once car 4 (UnknowCar1) or car 5 (UnknowCar2) is owned, both in Start and right
    /// after the purchase.
    /// </summary>
    public GameObject UnknowCar1;
    public GameObject UnknowCar2;
    /// <summary>
    /// Two alternative control layouts. The "Controller" key holds 1 when Controller2 is the one
    /// shown and 0 when Controller1 is.
    /// </summary>
    public GameObject Controller1;
    public GameObject Controller2;

    /// <summary>
    /// Runs each time the menu scene starts and applies saved state before any button is pressed.
    /// Keys never written read as 0 or an empty string, so a fresh install keeps the scene's
    /// default layout, rendering, sound and locked items.
    /// </summary>
    public void Start()
    {
        //Управление-----------------------------------------------------------------------------------------------

        if (PlayerPrefs.GetInt("Controller") == 1)
        {
            Controller2.SetActive(true);
            Controller1.SetActive(false);
        }

        //Графика--------------------------------------------------------------------------------------------------
        if (PlayerPrefs.GetInt("Low") == 1)
        {
            foreach (Camera _camera in FindObjectsOfType<Camera>())
            {
                _camera.renderingPath = RenderingPath.VertexLit;
            }

        }

        //Звук-----------------------------------------------------------------------------------------------------
        if (PlayerPrefs.GetString("Sound") == "off")
        {
            PlayerPrefs.SetString("Sound", "off");
            SoundSourse.GetComponent<AudioSource>().enabled = false;
            SoundButton.GetComponent<Image>().sprite = SoundOff;
        }

        //Покупка машин--------------------------------------------------------------------------------------------
        if(PlayerPrefs.GetInt("BuyCar1") == 1)
        {
            BuyCar[0].SetActive(false);
            SelCar[0].SetActive(true);
        }
        if (PlayerPrefs.GetInt("BuyCar2") == 1)
        {
            BuyCar[1].SetActive(false);
            SelCar[1].SetActive(true);
        }
        if (PlayerPrefs.GetInt("BuyCar3") == 1)
        {
            BuyCar[2].SetActive(false);
            SelCar[2].SetActive(true);
        }
        if (PlayerPrefs.GetInt("BuyCar4") == 1)
        {
            // Destroying it here means the object is gone on every menu load after car 4 is
            // bought.
            Destroy(UnknowCar1);
            BuyCar[3].SetActive(false);
            SelCar[3].SetActive(true);
        }
        if (PlayerPrefs.GetInt("BuyCar5") == 1)
        {
            Destroy(UnknowCar2);
            BuyCar[4].SetActive(false);
            SelCar[4].SetActive(true);
        }
        if (PlayerPrefs.GetInt("BuyCar6") == 1)
        {
            BuyCar[5].SetActive(false);
            SelCar[5].SetActive(true);
        }
        if (PlayerPrefs.GetInt("BuyCar7") == 1)
        {
            BuyCar[6].SetActive(false);
            SelCar[6].SetActive(true);
        }

        //Покупка карт----------------------------------------------------------------------------------------------
        if (PlayerPrefs.GetInt("BuyMap1") == 1)
        {
            BuyMap[0].SetActive(false);
            SelMap[0].SetActive(true);
        }
        if (PlayerPrefs.GetInt("BuyMap2") == 1)
        {
            BuyMap[1].SetActive(false);
            SelMap[1].SetActive(true);
        }
        // Time.timeScale carries across scene loads. Without this, a race left paused by Option
        // (0) or slowed by Quicksand (0.1) would run the menu at that speed.
        Time.timeScale = 1;

    }
    /// <summary>
    /// Leaves the start screen for car selection. The last branch of ClickBack reverses exactly
    /// these three changes.
    /// </summary>
    public void ClickStart()
    {
        ClickSource();
        StartGame.SetActive(false);
        SelectCar.SetActive(true);
        Convas.SetActive(true);
    }
    /// <summary>
    /// One button serves both selection panels, told apart by which panel is active. On the car
    /// panel it saves the chosen car and moves on to maps. On the map panel it shows the loading
    /// screen and loads the scene whose build index is the map index plus one, so map 0 loads scene
    /// 1.
    /// </summary>
    public void ClickSelect()
    {
        ClickSource();
        if (SelectCar.active)
        {
            // The raw Selection index is stored, so the first car is saved as 0.
            PlayerPrefs.SetInt("Car", FindObjectOfType<Selection>().k);
            SelectMap.SetActive(true);
            SelectCar.SetActive(false);
        }
        else
        {
            Loading.SetActive(true);
            SceneManager.LoadScene(FindObjectOfType<Selection>().k + 1);

        }
    }
    /// <summary>
    /// Buys the map at the current Selection index. A player at or above the level gate pays the
    /// base price; below it a much larger balance is needed. Map 1 costs 7000 from level 5, else
    /// 30000. Map 2 costs 11000 from level 9, else 70000. The branches each test one value of k and
    /// a purchase leaves k unchanged, so at most one branch acts per call. Map 0 has no branch.
    /// </summary>
    public void BuyMaps() 
    {
        ClickSource();
        // The outer test uses only the base price. With level 3 and 20000 coins, map 1 passes it
        // but fails the 30000 check inside, and nothing is bought.
        if (FindObjectOfType<Selection>().k == 1 && FindObjectOfType<Coins>().coins >= 7000)
        {
            if (FindObjectOfType<Level>().level >= 5)
            {
                // The new balance is computed from the saved "Coins" key, not from the Coins
                // component that passed the check.
                int _coins = PlayerPrefs.GetInt("Coins") - 7000;
                PlayerPrefs.SetInt("Coins", _coins);
                // k - 1 turns map index 1 into slot 0 of the button arrays.
                BuyMap[FindObjectOfType<Selection>().k - 1].SetActive(false);
                SelMap[FindObjectOfType<Selection>().k - 1].SetActive(true);
                PlayerPrefs.SetInt("BuyMap1", 1);

            }
            else
            {
                if (FindObjectOfType<Coins>().coins >= 30000)
                {
                    int _coins = PlayerPrefs.GetInt("Coins") - 30000;
                    PlayerPrefs.SetInt("Coins", _coins);
                    BuyMap[FindObjectOfType<Selection>().k - 1].SetActive(false);
                    SelMap[FindObjectOfType<Selection>().k - 1].SetActive(true);
                    PlayerPrefs.SetInt("BuyMap1", 1);
                }
            }
        }
        if (FindObjectOfType<Selection>().k == 2 && FindObjectOfType<Coins>().coins >= 11000)
        {
            if (FindObjectOfType<Level>().level >= 9)
            {
                int _coins = PlayerPrefs.GetInt("Coins") - 11000;
                PlayerPrefs.SetInt("Coins", _coins);
                BuyMap[FindObjectOfType<Selection>().k - 1].SetActive(false);
                SelMap[FindObjectOfType<Selection>().k - 1].SetActive(true);
                PlayerPrefs.SetInt("BuyMap2", 1);

            }
            else
            {
                if (FindObjectOfType<Coins>().coins >= 70000)
                {
                    int _coins = PlayerPrefs.GetInt("Coins") - 70000;
                    PlayerPrefs.SetInt("Coins", _coins);
                    BuyMap[FindObjectOfType<Selection>().k - 1].SetActive(false);
                    SelMap[FindObjectOfType<Selection>().k - 1].SetActive(true);
                    PlayerPrefs.SetInt("BuyMap2", 1);
                }
            }
        }

    }
    public void Buy()
    {
        // Buys the car at the current Selection index with the same level-gated pricing as
        // BuyMaps. Cars 1 to 7 cost 2000, 5000, 8000, 11000, 20000, 30000 and 45000 at levels 3,
        // 6, 9, 13, 20, 25 and 29 or above, and ten times that below the gate. Car 0 has no
        // branch, so Buy on it only plays the click.
        ClickSource();
        // Example: k 3 with 8000 coins at level 9 deducts 8000, hides BuyCar[2], shows SelCar[2]
        // and sets "BuyCar3" to 1. The same coins at level 8 pass this test but not the 80000 one,
        // so nothing changes.
        if (FindObjectOfType<Selection>().k == 1 && FindObjectOfType<Coins>().coins >= 2000)
        {
            if (FindObjectOfType<Level>().level >= 3)
            {
                int _coins = PlayerPrefs.GetInt("Coins") - 2000;
                PlayerPrefs.SetInt("Coins", _coins);
                BuyCar[FindObjectOfType<Selection>().k - 1].SetActive(false);
                SelCar[FindObjectOfType<Selection>().k - 1].SetActive(true);
                PlayerPrefs.SetInt("BuyCar1", 1);
                
            }
            else
            {
                if (FindObjectOfType<Coins>().coins >= 20000)
                {
                    int _coins = PlayerPrefs.GetInt("Coins") - 20000;
                    PlayerPrefs.SetInt("Coins", _coins);
                    BuyCar[FindObjectOfType<Selection>().k - 1].SetActive(false);
                    SelCar[FindObjectOfType<Selection>().k - 1].SetActive(true);
                    PlayerPrefs.SetInt("BuyCar1", 1);
                }
            }
        }
        if (FindObjectOfType<Selection>().k == 2 && FindObjectOfType<Coins>().coins >= 5000)
        {
            if (FindObjectOfType<Level>().level >= 6)
            {
                int _coins = PlayerPrefs.GetInt("Coins") - 5000;
                PlayerPrefs.SetInt("Coins", _coins);
                BuyCar[FindObjectOfType<Selection>().k - 1].SetActive(false);
                SelCar[FindObjectOfType<Selection>().k - 1].SetActive(true);
                PlayerPrefs.SetInt("BuyCar2", 1);
            }
            else
            {
                if (FindObjectOfType<Coins>().coins >= 50000)
                {
                    int _coins = PlayerPrefs.GetInt("Coins") - 50000;
                    PlayerPrefs.SetInt("Coins", _coins);
                    BuyCar[FindObjectOfType<Selection>().k - 1].SetActive(false);
                    SelCar[FindObjectOfType<Selection>().k - 1].SetActive(true);
                    PlayerPrefs.SetInt("BuyCar2", 1);
                }
            }
        }
        if (FindObjectOfType<Selection>().k == 3 && FindObjectOfType<Coins>().coins >= 8000)
        {
            if (FindObjectOfType<Level>().level >= 9)
            {
                int _coins = PlayerPrefs.GetInt("Coins") - 8000;
                PlayerPrefs.SetInt("Coins", _coins);
                BuyCar[FindObjectOfType<Selection>().k - 1].SetActive(false);
                SelCar[FindObjectOfType<Selection>().k - 1].SetActive(true);
                PlayerPrefs.SetInt("BuyCar3", 1);
            }
            else
            {
                if (FindObjectOfType<Coins>().coins >= 80000)
                {
                    int _coins = PlayerPrefs.GetInt("Coins") - 80000;
                    PlayerPrefs.SetInt("Coins", _coins);
                    BuyCar[FindObjectOfType<Selection>().k - 1].SetActive(false);
                    SelCar[FindObjectOfType<Selection>().k - 1].SetActive(true);
                    PlayerPrefs.SetInt("BuyCar3", 1);
                }
            }
        }
        if (FindObjectOfType<Selection>().k == 4 && FindObjectOfType<Coins>().coins >= 11000)
        {
            if (FindObjectOfType<Level>().level >= 13)
            {
                int _coins = PlayerPrefs.GetInt("Coins") - 11000;
                PlayerPrefs.SetInt("Coins", _coins);
                BuyCar[FindObjectOfType<Selection>().k - 1].SetActive(false);
                SelCar[FindObjectOfType<Selection>().k - 1].SetActive(true);
                // Cars 4 and 5 also destroy their UnknowCar object at once, matching what Start
                // does on later loads.
                Destroy(UnknowCar1);
                PlayerPrefs.SetInt("BuyCar4", 1);
            }
            else
            {
                if (FindObjectOfType<Coins>().coins >= 110000)
                {
                    int _coins = PlayerPrefs.GetInt("Coins") - 110000;
                    PlayerPrefs.SetInt("Coins", _coins);
                    BuyCar[FindObjectOfType<Selection>().k - 1].SetActive(false);
                    SelCar[FindObjectOfType<Selection>().k - 1].SetActive(true);
                    Destroy(UnknowCar1);
                    PlayerPrefs.SetInt("BuyCar4", 1);
                }
            }
        }
        if (FindObjectOfType<Selection>().k == 5 && FindObjectOfType<Coins>().coins >= 20000)
        {
            if (FindObjectOfType<Level>().level >= 20)
            {
                int _coins = PlayerPrefs.GetInt("Coins") - 20000;
                PlayerPrefs.SetInt("Coins", _coins);
                BuyCar[FindObjectOfType<Selection>().k - 1].SetActive(false);
                SelCar[FindObjectOfType<Selection>().k - 1].SetActive(true);
                Destroy(UnknowCar2);
                PlayerPrefs.SetInt("BuyCar5", 1);
            }
            else
            {
                if(FindObjectOfType<Coins>().coins >= 200000)
                {
                    int _coins = PlayerPrefs.GetInt("Coins") - 200000;
                    PlayerPrefs.SetInt("Coins", _coins);
                    BuyCar[FindObjectOfType<Selection>().k - 1].SetActive(false);
                    SelCar[FindObjectOfType<Selection>().k - 1].SetActive(true);
                    Destroy(UnknowCar2);
                    PlayerPrefs.SetInt("BuyCar5", 1);
                }
            }
        }
        if (FindObjectOfType<Selection>().k == 6 && FindObjectOfType<Coins>().coins >= 30000)
        {
            if (FindObjectOfType<Level>().level >= 25)
            {
                int _coins = PlayerPrefs.GetInt("Coins") - 30000;
                PlayerPrefs.SetInt("Coins", _coins);
                BuyCar[FindObjectOfType<Selection>().k - 1].SetActive(false);
                SelCar[FindObjectOfType<Selection>().k - 1].SetActive(true);
                PlayerPrefs.SetInt("BuyCar6", 1);
            }
            else
            {
                if(FindObjectOfType<Coins>().coins >= 300000)
                {
                    int _coins = PlayerPrefs.GetInt("Coins") - 300000;
                    PlayerPrefs.SetInt("Coins", _coins);
                    BuyCar[FindObjectOfType<Selection>().k - 1].SetActive(false);
                    SelCar[FindObjectOfType<Selection>().k - 1].SetActive(true);
                    PlayerPrefs.SetInt("BuyCar6", 1);
                }
            }
        }
        if (FindObjectOfType<Selection>().k == 7 && FindObjectOfType<Coins>().coins >= 45000)
        {
            if (FindObjectOfType<Level>().level >= 29)
            {
                int _coins = PlayerPrefs.GetInt("Coins") - 45000;
                PlayerPrefs.SetInt("Coins", _coins);
                BuyCar[FindObjectOfType<Selection>().k - 1].SetActive(false);
                SelCar[FindObjectOfType<Selection>().k - 1].SetActive(true);
                PlayerPrefs.SetInt("BuyCar7", 1);
            }
            else
            {
                if(FindObjectOfType<Coins>().coins >= 450000)
                {
                    int _coins = PlayerPrefs.GetInt("Coins") - 450000;
                    PlayerPrefs.SetInt("Coins", _coins);
                    BuyCar[FindObjectOfType<Selection>().k - 1].SetActive(false);
                    SelCar[FindObjectOfType<Selection>().k - 1].SetActive(true);
                    PlayerPrefs.SetInt("BuyCar7", 1);
                }
            }
        }
    }
    //Кнопка назад в меню
    public void ClickBack()
    {
        // Steps back one level. An open settings panel is closed first, through its Exit
        // animation, without touching the panels beneath it. Otherwise the map panel returns to
        // the car panel, and the car panel returns to the start screen with Convas hidden.
        ClickSource();
        if (isSetting)
        {
            isSetting = false;
            // Only the animator flag changes here; SettingOpen clears it before the next opening.
            Setting.GetComponent<Animator>().SetBool("Exit", true);
        }
        else
        {
            if (SelectMap.active)
            {
                SelectMap.SetActive(false);
                SelectCar.SetActive(true);
            }
            else
            {
                StartGame.SetActive(true);
                SelectCar.SetActive(false);
                Convas.SetActive(false);
            }
        }
    }
    //Кнопка сограна
    public void ClickSource()
    {
        // Most button handlers call this first. With sound "off" the clip still plays, but at
        // volume 0; otherwise it plays at full volume at this object's position.
        if (PlayerPrefs.GetString("Sound") == "off")
        {
            AudioSource.PlayClipAtPoint(Click, transform.position, 0);
        }
        else
        {
            AudioSource.PlayClipAtPoint(Click, transform.position, 1);
        }
    }
    //Кнопка настройки
    public void SettingOpen()
    {
        ClickSource();
        // Exit is cleared before activation so the animator does not resume from the exit state
        // left by the previous close.
        Setting.GetComponent<Animator>().SetBool("Exit", false);
        Setting.SetActive(true);
        isSetting = true;
    }
    public void SettingExit()
    {
        // Closes settings whatever the flag says. The panel object is left active so its animator
        // can play the exit.
        isSetting = false;
        ClickSource();
        Setting.GetComponent<Animator>().SetBool("Exit", true);
    }
    //Кнопка качества
    public void QualitySet(int i)
    {
        // Stores i + 1 so that 0 can mean "never chosen", which Option.Start relies on. For
        // example, i = 2 stores 3 and switches to quality level 2 with expensive changes applied.
        // Level 0 also sets "Low", which forces every camera in the scene to VertexLit. Any other
        // level clears "Low" and returns cameras to the project's rendering path.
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
        // Re-reads the key just written, so this block runs exactly when i was 0.
        if (PlayerPrefs.GetInt("Low") == 1)
        {
            foreach (Camera _camera in FindObjectsOfType<Camera>())
            {
                _camera.renderingPath = RenderingPath.VertexLit;
            }

        }
    }
    //Покупка монет
    public void BuyOpen()
    {
        // Same opening pattern as SettingOpen, applied to the coin shop. BuyExit mirrors
        // SettingExit, and ClickBack does not look at isBuy.
        ClickSource();
        BuyCoins.GetComponent<Animator>().SetBool("Exit", false);
        BuyCoins.SetActive(true);
        isBuy = true;
    }
    public void BuyExit()
    {
        isBuy = false;
        ClickSource();
        BuyCoins.GetComponent<Animator>().SetBool("Exit", true);
    }
    //Кнопка звука
    public void Sound()
    {
        // Toggles the saved sound state, treating a missing key as on, so the first press turns
        // sound off. Only the music source and the button sprite change; click volume follows the
        // key on the next ClickSource call.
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
    //Кнопка информации


    public void Info()
    {
        ClickSource();
        // isInfo records which of InfoScreen and Game is shown, so the same button opens and
        // closes the info screen.
        if (!isInfo)
        {
            isInfo = true;
            InfoScreen.SetActive(true);
            Game.SetActive(false);
        }
        else
        {
            isInfo = false;
            InfoScreen.SetActive(false);
            Game.SetActive(true);
        }
    }
    public void VK()
    {
        // Opens an external page in the system browser. Neither link handler plays the click.
        Application.OpenURL("https://vk.com/example_studio");
    }
    public void YT()
    {
        Application.OpenURL("https://www.youtube.com/channel/example_channel");
    }

    //Кнопка управления
    public void Controller(int i)
    {
        // Both layout buttons flip the layout: whichever of the pair is active is hidden and the
        // other shown. "Controller" is saved as 1 when Controller2 ends up active. The argument
        // only picks which object's state is tested, so i = 0 with Controller1 active and i = 1
        // with Controller2 inactive both end on Controller2. Values other than 0 and 1 do nothing.
        if (i == 0)
        {
            if (Controller1.activeSelf)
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
