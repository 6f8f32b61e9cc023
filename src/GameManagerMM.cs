/*
 * Drives the main-menu scene by switching which UI panel is active, storing the player's choices
 * in PlayerPrefs and loading the gameplay scene. Button handlers move through a fixed flow of main
 * menu, garage, mode choice, level selection and gameplay, and the Escape key and BackButton walk
 * that flow in reverse. State passes to later scenes only through PlayerPrefs keys such as
 * "coins", "Sound", "control", "mode", "unlocklevel" and "unlock". Handlers for the rewarded-video
 * events are attached while the object is enabled and detached when it is disabled, and they grant
 * coins or a level unlock.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManagerMM : MonoBehaviour {
    public AudioSource Asource;
    public AudioClip Aclip;

    /// <summary>
    /// Panels that the handlers below switch between, usually one made active as another is hidden;
    /// sound is the button whose Image sprite SoundOnOff swaps.
    /// </summary>
    public GameObject MainMenuPanel, GaragePanel, LevelSelectionPanel, QuitPanel, modePanel, notEnoughPricePanel, sound;
    public Sprite soundOn, soundOff;
    /// <summary>
    /// Parent object whose first six children BackButton hides on leaving the garage, so it needs
    /// at least six children or GetChild will throw.
    /// </summary>
    public GameObject Players;
    public Text CoinText1;
    public GameObject loadingScreen;
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the static events from calling
    /// handlers on a disabled or destroyed menu.
    /// </summary>
    private void OnEnable()
    {
        RewardedVideoHelper.onRewardCoinsEvent += My_CoinsGet;
        RewardedVideoHelper.onClearLevel += My_levelsGet;


    }
    private void OnDisable()
    {
        RewardedVideoHelper.onRewardCoinsEvent -= My_CoinsGet;
        RewardedVideoHelper.onClearLevel -= My_levelsGet;
    }
    // Use this for initialization
    void Start () {
        ConsoliAds.Instance.ShowBanner(0);
        Time.timeScale = 1;
        Screen.SetResolution(1280, 800, true);
        // A stored "next" of 1 opens level selection in place of the main menu, and resetting it
        // to 0 makes this happen only once.
        if (PlayerPrefs.GetInt("next",0)==1)
        {
            LevelSelectionPanel.SetActive(true);
            MainMenuPanel.SetActive(false);
            PlayerPrefs.SetInt("next", 0);
        }
        AudioSource[] audioSourceObjects = FindObjectsOfType<AudioSource>();
        // "Sound" 0 means unmuted and 1 means muted, with 0 when the key is unset; any other value
        // leaves every source as it is.
        if (PlayerPrefs.GetInt("Sound",0) == 0)
        {

            foreach (AudioSource audioObject in audioSourceObjects)
            {
                audioObject.mute = false;
            }
        }
        else if (PlayerPrefs.GetInt("Sound") == 1)
        {

            foreach (AudioSource audioObject in audioSourceObjects)
            {
                audioObject.mute = true;
            }
        }
        if (PlayerPrefs.GetInt("next", 0) == 1)
        {
            LevelSelectionPanel.SetActive(true);
            MainMenuPanel.SetActive(false);
            PlayerPrefs.SetInt("next", 0);
        }


    }

	void LateUpdate () {
        // Rewritten every frame so coins added by My_CoinsGet appear without an explicit refresh.
        CoinText1.text = "" + PlayerPrefs.GetInt("coins", 0);
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape only toggles between the main menu and the quit panel and does nothing while
            // another panel is open.
            if (MainMenuPanel.activeInHierarchy)
            {
                QuitPanel.SetActive(true);
                MainMenuPanel.SetActive(false);
            }
            else if (QuitPanel.activeInHierarchy)
            {
                MainMenuPanel.SetActive(true);
                QuitPanel.SetActive(false);
            }

        }
    }


    public void SoundOnOff()
    {
        // Only sources that exist when the button is pressed are muted or unmuted; the saved flag
        // covers the ones found by the next Start.
        AudioSource[] audioSourceObjects = FindObjectsOfType<AudioSource>();
        if (PlayerPrefs.GetInt("Sound",0) == 0)
        {
            PlayerPrefs.SetInt("Sound", 1);
            foreach (AudioSource audioObject in audioSourceObjects)
            {
                audioObject.mute = true;
            }
            sound.GetComponent<Image>().sprite = soundOff;
        }
        else if (PlayerPrefs.GetInt("Sound") == 1)
        {
            PlayerPrefs.SetInt("Sound", 0);
            foreach (AudioSource audioObject in audioSourceObjects)
            {
                audioObject.mute = false;
            }
            sound.GetComponent<Image>().sprite = soundOn;
        }
    }

    public void playButton()
    {
        Asource.PlayOneShot(Aclip);
        GaragePanel.SetActive(true);
        MainMenuPanel.SetActive(false);
    }
    public void RateUs()
    {
        Asource.PlayOneShot(Aclip);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.tractorfarming");
    }
    public void QuitButton()
    {
        Asource.PlayOneShot(Aclip);
        QuitPanel.SetActive(true);
        MainMenuPanel.SetActive(false);
    }

    /// <summary>
    /// The "control" key holds the input scheme, with 0 for arrow buttons, 1 for tilt and 2 for
    /// steering.
    /// </summary>
    public void tilt()
    {
        Asource.PlayOneShot(Aclip);
        PlayerPrefs.SetInt("control", 1);
    }
    public void steering()
    {
        Asource.PlayOneShot(Aclip);
        PlayerPrefs.SetInt("control", 2);
    }
    public void arrowbuttons()
    {
        Asource.PlayOneShot(Aclip);
        PlayerPrefs.SetInt("control", 0);
    }
    public void moreGames()
    {
        Asource.PlayOneShot(Aclip);
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }
    public void QuitYes()
    {
        Asource.PlayOneShot(Aclip);
        Application.Quit();
    }
    public void QuitNo()
    {
        Asource.PlayOneShot(Aclip);
        QuitPanel.SetActive(false);
        MainMenuPanel.SetActive(true);
    }
    /// <summary>
    /// The checks run in order and only the first active panel is handled, so one press goes back
    /// exactly one step: level selection to mode, garage to main menu, mode to garage, or the price
    /// panel to garage.
    /// </summary>
    public void BackButton()
    {
        AdManager.VideoAds();
        Asource.PlayOneShot(Aclip);
        if (LevelSelectionPanel.activeInHierarchy)
        {

            modePanel.SetActive(true);
            LevelSelectionPanel.SetActive(false);
        }
        else if (GaragePanel.activeInHierarchy)
        {
            MainMenuPanel.SetActive(true);
            GaragePanel.SetActive(false);
            // Hides the vehicle previews shown in the garage so they do not stay visible behind
            // the main menu.
            Players.transform.GetChild(0).gameObject.SetActive(false);
            Players.transform.GetChild(1).gameObject.SetActive(false);
            Players.transform.GetChild(2).gameObject.SetActive(false);
            Players.transform.GetChild(3).gameObject.SetActive(false);
            Players.transform.GetChild(4).gameObject.SetActive(false);
            Players.transform.GetChild(5).gameObject.SetActive(false);
        }
        else if (modePanel.activeInHierarchy)
        {
            GaragePanel.SetActive(true);
            modePanel.SetActive(false);
        }

        else if (notEnoughPricePanel.activeInHierarchy)
        {
            GaragePanel.SetActive(true);
            notEnoughPricePanel.SetActive(false);
        }
    }

    //LEVEL1

    public void Level1()
    {
        Asource.PlayOneShot(Aclip);
        // Each LevelN stores N minus one as a zero-based index, so Level5 stores 4, and all twelve
        // load the same "Gameplay" scene.
        PlayerPrefs.SetInt("unlocklevel", 0);
        // The loading screen is activated before the load call; the scene switch itself happens
        // through SceneManager.LoadScene.
        loadingScreen.SetActive(true);
        SceneManager.LoadScene("Gameplay");
    }

    //LEVEL2

    public void Level2()
    {
        Asource.PlayOneShot(Aclip);
        PlayerPrefs.SetInt("unlocklevel", 1);
        loadingScreen.SetActive(true);
        SceneManager.LoadScene("Gameplay");
    }

    //LEVEL3

    public void Level3()
    {
        Asource.PlayOneShot(Aclip);
        PlayerPrefs.SetInt("unlocklevel", 2);
        loadingScreen.SetActive(true);
        SceneManager.LoadScene("Gameplay");
    }

    //LEVEL4

    public void Level4()
    {
        Asource.PlayOneShot(Aclip);
        PlayerPrefs.SetInt("unlocklevel", 3);
        loadingScreen.SetActive(true);
        SceneManager.LoadScene("Gameplay");
    }

    //LEVEL5

    public void Level5()
    {
        Asource.PlayOneShot(Aclip);
        PlayerPrefs.SetInt("unlocklevel", 4);
        loadingScreen.SetActive(true);
        SceneManager.LoadScene("Gameplay");
    }

    //LEVEL6
    public void Level6()
    {
        Asource.PlayOneShot(Aclip);
        PlayerPrefs.SetInt("unlocklevel", 5);
        loadingScreen.SetActive(true);
        SceneManager.LoadScene("Gameplay");
    }

    //LEVEL7
    public void Level7()
    {
        Asource.PlayOneShot(Aclip);
        PlayerPrefs.SetInt("unlocklevel", 6);
        loadingScreen.SetActive(true);
        SceneManager.LoadScene("Gameplay");
    }

    //LEVEL8
    public void Level8()
    {
        Asource.PlayOneShot(Aclip);
        PlayerPrefs.SetInt("unlocklevel", 7);
        loadingScreen.SetActive(true);
        SceneManager.LoadScene("Gameplay");
    }

    //LEVEL9
    public void Level9()
    {
        Asource.PlayOneShot(Aclip);
        PlayerPrefs.SetInt("unlocklevel", 8);
        loadingScreen.SetActive(true);
        SceneManager.LoadScene("Gameplay");
    }

    //LEVEL10
    public void Level10()
    {
        Asource.PlayOneShot(Aclip);
        PlayerPrefs.SetInt("unlocklevel", 9);
        loadingScreen.SetActive(true);
        SceneManager.LoadScene("Gameplay");
    }
    //LEVEL11
    public void Level11()
    {
        Asource.PlayOneShot(Aclip);
        PlayerPrefs.SetInt("unlocklevel", 10);
        loadingScreen.SetActive(true);
        SceneManager.LoadScene("Gameplay");
    }
    //LEVEL12
    public void Level12()
    {
        Asource.PlayOneShot(Aclip);
        PlayerPrefs.SetInt("unlocklevel", 11);
        loadingScreen.SetActive(true);
        SceneManager.LoadScene("Gameplay");
    }
    /// <summary>
    /// Removes every PlayerPrefs key, which resets coins, the sound flag, the control scheme and
    /// unlock progress together.
    /// </summary>
    public void playerprefsdelete()
    {
        PlayerPrefs.DeleteAll();
    }
    /// <summary>
    /// "mode" 0 is stored for day and 1 for night, and then the flow moves on to level selection.
    /// </summary>
    public void Daymode()
    {
        Asource.PlayOneShot(Aclip);
        PlayerPrefs.SetInt("mode", 0);
        LevelSelectionPanel.SetActive(true);
        modePanel.SetActive(false);
    }
    public void Nightmode()
    {
        Asource.PlayOneShot(Aclip);
        PlayerPrefs.SetInt("mode", 1);
        LevelSelectionPanel.SetActive(true);
        modePanel.SetActive(false);
    }
    /// <summary>
    /// Raised by the rewarded-coins event and adds 250 to the saved total, so 100 coins become 350.
    /// </summary>
    public void My_CoinsGet()
    {
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins", 0) + 250);

    }
    /// <summary>
    /// Raised by the clear-level event, it increases the "unlock" count by one, for example from 3
    /// to 4, and then returns to the main menu.
    /// </summary>
    public void My_levelsGet()
    {
        PlayerPrefs.SetInt("unlock", PlayerPrefs.GetInt("unlock", 0) + 1);
        LevelSelectionPanel.SetActive(false);
        MainMenuPanel.SetActive(true);
    }

}
