/*
 * Runs one timed driving level. Start reads saved preferences to set day or night lighting, audio
 * muting, the bus and trailer colours, and which level, objective, timer and spawn point to use,
 * then freezes the game behind the start panel. Update counts the timer down and toggles pause on
 * Escape. When time or truck health runs low it offers a rewarded video, at most once each, and it
 * starts PanelDelay when time, truck health or cargo health runs out. Rewarded-video events call
 * My_Rewardtime, My_RewardHealth and My_levelsGet, while UI buttons pause, resume, change controls
 * or return to MainMenu, with Time.timeScale shared as the frozen or running state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.IO;
using ConsoliDLL;
using UnityEngine.Networking;
public class GameManagerGP : MonoBehaviour
{

    public Material[] skyboxMat;
    public GameObject DirectionalLight;
    public GameObject headlightBtn;
    public Material[] BusMaterials;
    public Material[] TrailorMaterials;
    public GameObject Body;
    public GameObject Trailor_part1;
    public GameObject Trailor_part2;
    public GameObject Trailor_part3;
    public GameObject Trailor_part4;
    public GameObject Trailor_part5;
    public GameObject Trailor_part6;
    public GameObject Gas;
    public GameObject brake;
    public GameObject TimerObject;
    public Text TimerText;
    public Slider healthSlider;
    public Slider StockHealthSlider;
    [HideInInspector]
    public float MyTimer;
    public GameObject GameCompletePanel;
    public GameObject GamePausedPanel;
    public GameObject GameFailPanel;
    public GameObject StartPanel;
    public GameObject LoadingPanel;
    public string[] objectiveTextStrings;
    public float[] setTimer;
    public Text StartMissionText;
    public GameObject player;
    public Transform[] StartingPositions;
    public GameObject[] Levels;
    public GameObject carstock;
    public GameObject utilityboxes;
    public GameObject Animals;
    public GameObject logs;
    public GameObject TimeRewardRewardedVideo;
    public GameObject HealthRewardRewardedVideo;
    /// <summary>
    /// TimeCheckRewardedVideo and HealthCheckRewardedVideo start true and are cleared after a
    /// reward or a cancel, so each offer appears at most once per scene load.
    /// </summary>
    bool TimeCheckRewardedVideo;
    bool HealthCheckRewardedVideo;
    /// <summary>
    /// Makes sure the end-of-level screenshot is captured only on the first PanelDelay run.
    /// </summary>
    bool screenshotCheck = true;
    public Image screnshot;
    private Texture2D screencap;
    public RCC_MobileButtons rccMobileButtonsScript;
    public GameObject settingsPanel;
    bool failCheck = true;
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable stops the static reward events from calling
    /// this component after it is disabled or its scene is unloaded.
    /// </summary>
    void OnEnable()
    {
        //Events Subscribed
        RewardedVideoHelper.onRewardHealth += My_RewardHealth;
        RewardedVideoHelper.onRewardExtraTime += My_Rewardtime;
        RewardedVideoHelper.onClearLevel += My_levelsGet;
    }


    void OnDisable()
    {
        //Events Unsubscribed
        RewardedVideoHelper.onRewardHealth -= My_RewardHealth;
        RewardedVideoHelper.onRewardExtraTime -= My_Rewardtime;
        RewardedVideoHelper.onClearLevel -= My_levelsGet;
    }

    void Start()
    {

        Time.timeScale = 1;

        Screen.SetResolution(1280, 800, true);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        StartPanel.SetActive(true);
        // The level starts frozen; startButton sets timeScale back to 1 when the start panel is
        // dismissed.
        Time.timeScale = 0;
        TimeCheckRewardedVideo = true;
        HealthCheckRewardedVideo = true;
        // Mode 0 gives the day setup and mode 1 gives night with the headlight button; any other
        // value leaves the scene's lighting as authored.
        if (PlayerPrefs.GetInt("mode") == 0)
        {
            RenderSettings.skybox = skyboxMat[0];
            RenderSettings.ambientLight = Color.white;
            DirectionalLight.SetActive(true);
            headlightBtn.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("mode") == 1)
        {
            RenderSettings.skybox = skyboxMat[1];
            RenderSettings.ambientLight = Color.grey;
            DirectionalLight.SetActive(false);
            headlightBtn.SetActive(true);
        }
        AudioSource[] audioSourceObjects = FindObjectsOfType<AudioSource>();
        // Sound 0 means unmuted and 1 means muted; the reward and cancel handlers apply the same
        // rule again after an offer closes.
        if (PlayerPrefs.GetInt("Sound") == 0)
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


        // Applies the saved car index 0 to 5 to the body and all six trailer parts; an index
        // outside that range leaves the default materials.
        for (int q = 0; q <= 5; q++)
        {
            if (PlayerPrefs.GetInt("car") == q)
            {
                Body.GetComponent<MeshRenderer>().material = BusMaterials[q];
                Trailor_part1.GetComponent<MeshRenderer>().material = TrailorMaterials[q];
                Trailor_part2.GetComponent<MeshRenderer>().material = TrailorMaterials[q];
                Trailor_part3.GetComponent<MeshRenderer>().material = TrailorMaterials[q];
                Trailor_part4.GetComponent<MeshRenderer>().material = TrailorMaterials[q];
                Trailor_part5.GetComponent<MeshRenderer>().material = TrailorMaterials[q];
                Trailor_part6.GetComponent<MeshRenderer>().material = TrailorMaterials[q];
            }
        }

        // Only the entry whose index equals unlocklevel runs, so level 3 takes
        // objectiveTextStrings[3], setTimer[3], Levels[3] and StartingPositions[3]. Each array
        // needs an entry at every index a saved level can take, and values above 11 configure
        // nothing.
        for (int i = 0; i <= 11; i++)
        {
            if (PlayerPrefs.GetInt("unlocklevel") == i)
            {
                StartMissionText.text = objectiveTextStrings[i];
                // Truck health resets to 30 each level, so the low-health offer at 10 appears
                // after two thirds of it is lost.
                healthSlider.maxValue = 30;
                healthSlider.value = healthSlider.maxValue;
                MyTimer = setTimer[i];
                Levels[i].SetActive(true);
                player.transform.position = StartingPositions[i].position;
                player.transform.rotation = StartingPositions[i].rotation;
            }
        }
        // Adds the extra group used by levels 1, 6, 7, 8 and 9; levels 6 and 9 share the utility
        // boxes.
        if (PlayerPrefs.GetInt("unlocklevel") == 1)
        {
            carstock.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("unlocklevel") == 6)
        {
            utilityboxes.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("unlocklevel") == 7)
        {
            Animals.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("unlocklevel") == 8)
        {
            logs.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("unlocklevel") == 9)
        {
            utilityboxes.SetActive(true);
        }
    }
    void Update()
    {
        MyTimer -= Time.deltaTime;
        // For example, 75.4 seconds gives Minutes 1 and Seconds 15, shown as 1:15.
        int Minutes = Mathf.FloorToInt(MyTimer / 60);
        int Seconds = Mathf.FloorToInt(MyTimer - Minutes * 60);
        TimerText.text = string.Format("{0:0}:{1:00}", Minutes, Seconds);
        // Escape toggles pause. While paused the timer text still refreshes, but deltaTime is 0,
        // so the countdown stops.
        if (!GamePausedPanel.activeInHierarchy)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                GamePausedPanel.SetActive(true);
                Time.timeScale = 0;
            }
        }
        else if (GamePausedPanel.activeInHierarchy && Input.GetKeyDown(KeyCode.Escape))
        {
            GamePausedPanel.SetActive(false);
            Time.timeScale = 1;
        }
        // Empty cargo health fails the level. failCheck ensures PanelDelay starts only once
        // across all three fail paths.
        if (StockHealthSlider.value <= 0 && failCheck)
        {
            StartCoroutine(PanelDelay());
            failCheck = false;
        }

        // Below 15 seconds the extra-time offer is shown. Because it freezes time and the flag
        // stays set until a reward or cancel, this branch repeats every frame while the offer is
        // open.
        if (MyTimer <= 15)
        {
            // Running out of time fails the level unless the complete panel is already showing.
            // failCheck is cleared either way, so no later fail path starts PanelDelay.
            if (MyTimer <= 0)
            {
                if (failCheck)
                {
                   if(!GameCompletePanel.activeInHierarchy)
                    {
                      StartCoroutine(PanelDelay());
                    }
                    failCheck = false;
                }
            }

            else if (TimeCheckRewardedVideo && ConsoliAds.Instance.IsRewardedVideoAvailable(RewardedVideoHelper.rewardedVideoAd))
            {
                TimeRewardRewardedVideo.SetActive(true);
                AudioSource[] audioSourceObjects = FindObjectsOfType<AudioSource>();
                foreach (AudioSource audioObject in audioSourceObjects)
                {
                    audioObject.mute = true;
                }
                Time.timeScale = 0;
            }
        }

        // Health at or below 10 follows the timer's pattern: zero fails the level, and otherwise
        // one health offer is shown while an ad is available.
        if (healthSlider.value <= 10)
        {
            if (healthSlider.value <= 0)
            {
                if (failCheck)
                {
                    if (!GameCompletePanel.activeInHierarchy)
                    {
                        StartCoroutine(PanelDelay());
                    }
                    failCheck = false;
                }
            }
            else if (HealthCheckRewardedVideo && ConsoliAds.Instance.IsRewardedVideoAvailable(RewardedVideoHelper.rewardedVideoAd))
            {
                HealthRewardRewardedVideo.SetActive(true);
                AudioSource[] audioSourceObjects = FindObjectsOfType<AudioSource>();
                foreach (AudioSource audioObject in audioSourceObjects)
                {
                    audioObject.mute = true;
                }
                Time.timeScale = 0;
            }
        }
    }

    /// <summary>
    /// Fail sequence: the first call grabs the rendered frame into the screnshot image and hides
    /// the driving controls and timer. It then waits 1.5 seconds of scaled time, mutes all audio,
    /// shows the fail panel and freezes the game.
    /// </summary>
    public IEnumerator PanelDelay()
    {
        if(screenshotCheck)
        {
            // ReadPixels must run after rendering finishes, so the capture waits for the end of
            // the frame; the 1280x800 rectangle matches the resolution set in Start.
            yield return new WaitForEndOfFrame();
            screencap = new Texture2D(1280, 800, TextureFormat.RGB24, false);

            screencap.ReadPixels(new Rect(0, 0, 1280, 800), 0, 0);
            screencap.Apply();

            screnshot.sprite = Sprite.Create(screencap, new Rect(0, 0, screencap.width, screencap.height), new Vector2(0, 0));
            screenshotCheck = false;
        }
        brake.SetActive(false);
        Gas.SetActive(false);
        TimerObject.SetActive(false);
        yield return new WaitForSeconds(1.5f);
        AudioSource[] audioSourceObjects = FindObjectsOfType<AudioSource>();
        foreach (AudioSource audioObject in audioSourceObjects)
        {

            audioObject.mute = true;
        }


        GameFailPanel.SetActive(true);
        Time.timeScale = 0;
    }
    /// <summary>
    /// RestartButton and NextButton behave the same: each shows an ad, stores next as 1 and loads
    /// MainMenu. MainmenuButton differs only by leaving next unchanged.
    /// </summary>
    public void RestartButton()
    {
        AdManager.Ads();
        LoadingPanel.SetActive(true);
        PlayerPrefs.SetInt("next", 1);
        SceneManager.LoadScene("MainMenu");
    }
    public void NextButton()
    {
        AdManager.Ads();
        LoadingPanel.SetActive(true);
        PlayerPrefs.SetInt("next", 1);
        SceneManager.LoadScene("MainMenu");
    }
    public void MainmenuButton()
    {
        AdManager.Ads();
        LoadingPanel.SetActive(true);
        SceneManager.LoadScene("MainMenu");
    }
    public void ResumeButton()
    {
        GamePausedPanel.SetActive(false);
        Time.timeScale = 1;
    }
    public void PauseGameButton()
    {
        GamePausedPanel.SetActive(true);
        Time.timeScale = 0;
    }
    public void startButton()
    {
        Time.timeScale = 1;
        StartPanel.SetActive(false);
    }
    /// <summary>
    /// Reward callback: refills health to its maximum, restores muting from the Sound preference,
    /// unfreezes time and clears the flag so health is not offered again.
    /// </summary>
    public void My_RewardHealth()
    {
        healthSlider.value = healthSlider.maxValue;
        AudioSource[] audioSourceObjects = FindObjectsOfType<AudioSource>();
        foreach (AudioSource audioObject in audioSourceObjects)
        {

            audioObject.mute = PlayerPrefs.GetInt("Sound") == 1;
        }
        Time.timeScale = 1;
        HealthRewardRewardedVideo.SetActive(false);
        HealthCheckRewardedVideo = false;
    }
    public void My_Rewardtime()
    {

        // For example, 12 seconds left becomes 42.
        MyTimer = MyTimer + 30;
        Time.timeScale = 1;
        AudioSource[] audioSourceObjects = FindObjectsOfType<AudioSource>();
        foreach (AudioSource audioObject in audioSourceObjects)
        {

            audioObject.mute = PlayerPrefs.GetInt("Sound") == 1;
        }
        TimeRewardRewardedVideo.SetActive(false);
        TimeCheckRewardedVideo = false;

    }
    /// <summary>
    /// Handles the onClearLevel event by adding one to unlock, storing level as 1 and returning to
    /// MainMenu.
    /// </summary>
    public void My_levelsGet()
    {
        Time.timeScale = 1;
        PlayerPrefs.SetInt("unlock", PlayerPrefs.GetInt("unlock") + 1);
        PlayerPrefs.SetInt("level", 1);
        LoadingPanel.SetActive(true);
        SceneManager.LoadScene("MainMenu");
    }
    /// <summary>
    /// Declining an offer resumes play the way a reward does, without its benefit. The time offer
    /// is checked first, and its flag is still cleared so it is not shown again.
    /// </summary>
    public void Canceladplay()
    {
        if (TimeRewardRewardedVideo.activeInHierarchy)
        {
            Time.timeScale = 1;
            AudioSource[] audioSourceObjects = FindObjectsOfType<AudioSource>();
            foreach (AudioSource audioObject in audioSourceObjects)
            {

                audioObject.mute = PlayerPrefs.GetInt("Sound") == 1;
            }
            TimeRewardRewardedVideo.SetActive(false);
            TimeCheckRewardedVideo = false;
        }
        else if (HealthRewardRewardedVideo.activeInHierarchy)
        {
            Time.timeScale = 1;
            AudioSource[] audioSourceObjects = FindObjectsOfType<AudioSource>();
            foreach (AudioSource audioObject in audioSourceObjects)
            {

                audioObject.mute = PlayerPrefs.GetInt("Sound") == 1;
            }
            HealthRewardRewardedVideo.SetActive(false);
            HealthCheckRewardedVideo = false;
        }

    }

    /// <summary>
    /// Settings freeze the game until a control scheme is picked. Tilt passes 1, steering 2 and
    /// arrow buttons 0 to ChangeController, and each choice also resumes time.
    /// </summary>
    public void SettingsBtn()
    {
        settingsPanel.SetActive(true);
        Time.timeScale = 0;
    }

    public void tilt()
    {
        Time.timeScale = 1;
        rccMobileButtonsScript.ChangeController(1);
        settingsPanel.SetActive(false);
    }

    public void steering()
    {
        Time.timeScale = 1;
        rccMobileButtonsScript.ChangeController(2);
        settingsPanel.SetActive(false);
    }

    public void arrowbuttons()
    {
        Time.timeScale = 1;
        rccMobileButtonsScript.ChangeController(0);
        settingsPanel.SetActive(false);
    }
}
