/*
 * Drives each game scene through Shell as a player would, then checks saved integer prefs, object
 * visibility, time scale and UI texts. Open resets the global state and seeds prefs before
 * starting a scene. Run feeds Shell command strings such as "key Escape", "wait 30", "mouse 2 3",
 * "hit a b" or "slider name value", and returns their joined output so tests can look for log
 * lines in it. PlayerPrefs, Time.timeScale and Engine.quit are static and shared by every test,
 * which is why test parallelization is disabled for the assembly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of the game run as a player would, through the scenes that example/ builds.
/// </summary>
public class GameTests
{
    static string Open(string scene, params object[] prefs)
    {
        // Clearing first keeps prefs from an earlier test, or from an earlier Open in the same
        // test, from leaking in.
        PlayerPrefs.DeleteAll();
        Engine.quit = false;
        // Paused or frozen gameplay leaves timeScale at 0, so each scene starts again from normal
        // speed.
        Time.timeScale = 1;
        // prefs alternate a string key and a boxed int value, so Open("MainMenu", "coins", 4500)
        // stores coins = 4500. An odd count indexes past the end, and a non-int value fails the
        // unboxing cast.
        for (int i = 0; i < prefs.Length; i += 2) PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
        // Returns the scene's startup output, which some tests search for strings like "banner
        // shown".
        return Shell.Start(scene);
    }

    static string Run(params string[] lines)
    {
        // Commands run in the given order, and their outputs are concatenated, so a Contains check
        // matches text from any of them.
        return string.Concat(lines.Select(Shell.Run));
    }

    /// <summary>
    /// activeInHierarchy is false when any parent is inactive. Every helper here dereferences
    /// Find's result, so it needs the object to exist.
    /// </summary>
    static bool Shown(string name) { return Shell.Find(name).activeInHierarchy; }
    static T Get<T>(string name) { return Shell.Find(name).GetComponent<T>(); }
    static string Text(string name) { return Get<Text>(name).text; }
    static int Pref(string key) { return PlayerPrefs.GetInt(key); }

    // Main menu

    [Fact]
    public void MenuOpensWithBannerSavedSoundAndNextOnce()
    {
        // The second Start has no Open before it, so Sound = 1 and next = 1 carry into MainMenu.
        // next = 1 sends the menu to level selection and is reset to 0, so the next start shows
        // the main menu panel.
        Open("Gameplay", "Sound", 1, "next", 1);
        Assert.Contains("banner shown", Shell.Start("MainMenu"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(Get<AudioSource>("Asource").mute);
        Assert.True(Shown("LevelSelectionPanel"));
        Assert.False(Shown("MainMenuPanel"));
        Assert.Equal(0, Pref("next"));
        Shell.Start("MainMenu");
        Assert.True(Shown("MainMenuPanel"));
    }

    [Fact]
    public void SoundToggles()
    {
        Open("MainMenu");
        // After DeleteAll, Sound is 0 and audio is on. Each press flips it, and 1 means muted.
        Run("SoundOnOff");
        Assert.Equal(1, Pref("Sound"));
        Assert.True(Get<AudioSource>("Asource").mute);
        Assert.Equal("soundOff", Get<Image>("sound").sprite.name);
        Run("SoundOnOff");
        Assert.Equal(0, Pref("Sound"));
        Assert.False(Get<AudioSource>("Asource").mute);
        Assert.Equal("soundOn", Get<Image>("sound").sprite.name);
    }

    [Fact]
    public void QuitPromptOpensFromMenuAndEscapeOnlyThere()
    {
        Open("MainMenu");
        Run("QuitButton");
        Assert.True(Shown("QuitPanel"));
        // After QuitNo and then Escape the prompt is up again with the menu panel hidden. In the
        // garage, Escape must not bring the prompt back.
        Run("QuitNo", "key Escape");
        Assert.True(Shown("QuitPanel"));
        Assert.False(Shown("MainMenuPanel"));
        Run("key Escape", "playButton", "key Escape");
        Assert.False(Shown("QuitPanel"));
        Assert.True(Shown("GaragePanel"));
        // Engine.quit was cleared by Open, so seeing it true proves that QuitYes set it.
        Assert.Contains("Application.Quit", Run("QuitYes"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void StorePagesOpen()
    {
        Open("MainMenu");
        // Only the start of each store link is checked. The id that follows is not.
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", Run("RateUs"));
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=", Run("moreGames"));
    }

    [Fact]
    public void ControlSchemeIsStoredInMenuAndSwitchedInGameplay()
    {
        Open("MainMenu");
        // The stored control values are tilt 1, steering 2 and arrow buttons 0.
        Run("tilt");
        Assert.Equal(1, Pref("control"));
        Run("steering");
        Assert.Equal(2, Pref("control"));
        Run("arrowbuttons");
        Assert.Equal(0, Pref("control"));
        Run("tilt");
        Shell.Start("Gameplay");
        // Gameplay reads the stored control value into the mobile buttons' controller at startup.
        Assert.Equal(1, Get<RCC_MobileButtons>("rccMobileButtonsScript").controller);
        // Opening settings pauses the game. Picking a scheme there closes the panel, resumes play,
        // and both applies and saves the choice.
        Run("startButton", "SettingsBtn");
        Assert.True(Shown("settingsPanel"));
        Assert.Equal(0, Time.timeScale);
        Run("steering");
        Assert.False(Shown("settingsPanel"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(2, Get<RCC_MobileButtons>("rccMobileButtonsScript").controller);
        Assert.Equal(2, Pref("control"));
    }

    [Fact]
    public void GarageBrowsesOwnedAndUnownedCars()
    {
        // Car 0 is owned without any pref, and car 2 is owned through carpurchased2. Unowned cars
        // show their purchase button in place of goButton.
        Open("MainMenu", "carpurchased2", 1);
        Run("playButton");
        Assert.True(Shown("CarsArray[0]") && Shown("goButton") && !Shown("leftButton"));
        Run("rightButton");
        Assert.True(Shown("CarsArray[1]") && Shown("Purchase1Func") && !Shown("goButton") && !Shown("CarsArray[0]"));
        // Pressing a hidden button, like car 2's purchase button while car 1 is shown, reports
        // "refused".
        Assert.Contains("refused", Run("Purchase2Func"));
        Run("rightButton");
        Assert.True(Shown("CarsArray[2]") && Shown("goButton") && !Shown("Purchase2Func"));
        Run("rightButton", "rightButton", "rightButton");
        // Index 5 is the last car and hides rightButton, as index 0 hides leftButton. Five presses
        // of left go from 5 back to 0.
        Assert.True(Shown("CarsArray[5]") && !Shown("rightButton"));
        Run("leftButton", "leftButton", "leftButton", "leftButton", "leftButton");
        Assert.True(Shown("CarsArray[0]") && Shown("goButton") && !Shown("leftButton") && !Shown("CarsArray[1]"));
        Assert.Contains("refused", Run("leftButton"));
    }

    [Fact]
    public void CarsCostTheirPriceAndShortfallShowsNotEnough()
    {
        // 4500 coins buys car 1 for 1500 (leaving 3000), then car 2 for 3000 (leaving 0). Car 3 is
        // then unaffordable.
        Open("MainMenu", "coins", 4500);
        Run("playButton", "rightButton", "Purchase1Func");
        Assert.Equal(3000, Pref("coins"));
        Assert.Equal(1, Pref("carpurchased1"));
        Assert.True(Shown("goButton") && !Shown("Purchase1Func"));
        Run("rightButton", "Purchase2Func");
        Assert.Equal(0, Pref("coins"));
        Run("rightButton", "Purchase3Func");
        Assert.Equal(0, Pref("carpurchased3"));
        Assert.True(Shown("notEnoughPricePanel") && !Shown("GaragePanel") && !Shown("CarsArray[3]"));
        // Back from the shortfall panel returns to the garage at car 0, not at car 3.
        Run("BackButton");
        Assert.True(Shown("GaragePanel") && Shown("CarsArray[0]") && !Shown("notEnoughPricePanel"));
    }

    [Fact]
    public void ChosenCarIsWornInGameplay()
    {
        Open("MainMenu", "carpurchased1", 1);
        // goButton saves the shown car's index and moves on to the mode panel.
        Run("playButton", "rightButton", "goButton");
        Assert.Equal(1, Pref("car"));
        Assert.True(Shown("modePanel") && !Shown("GaragePanel") && !Shown("CarsArray[1]"));
        Shell.Start("Gameplay");
        // For car 1, the body and trailer materials carry index 1.
        Assert.Equal("Bus1", Get<MeshRenderer>("Body").material.name);
        Assert.Equal("Trailor1", Get<MeshRenderer>("Trailor_part6").material.name);
    }

    [Fact]
    public void DayAndNightSetSkyAndLights()
    {
        Open("MainMenu");
        // Nightmode stores mode 1 and opens level selection directly.
        Run("Nightmode");
        Assert.Equal(1, Pref("mode"));
        Assert.True(Shown("LevelSelectionPanel"));
        Shell.Start("Gameplay");
        Assert.Equal("Night", RenderSettings.skybox.name);
        Assert.Equal(Color.grey, RenderSettings.ambientLight);
        Assert.True(!Shown("DirectionalLight") && Shown("headlightBtn"));
        // This second Open clears the prefs, so mode is set to 0 explicitly for the day checks.
        Open("Gameplay", "mode", 0);
        Assert.Equal("Day", RenderSettings.skybox.name);
        Assert.Equal(Color.white, RenderSettings.ambientLight);
        Assert.True(Shown("DirectionalLight") && !Shown("headlightBtn"));
    }

    [Fact]
    public void LevelSelectionUnlocksUpToUnlockPlusOne()
    {
        // With unlock 2, buttons up to Level3 are enabled. Level3 stores the zero-based index 2 as
        // unlocklevel and shows "Level 3".
        Open("MainMenu", "unlock", 2);
        Run("Daymode");
        Assert.True(Get<Button>("Level3").interactable);
        Assert.False(Get<Button>("Level4").interactable);
        Assert.Contains("refused", Run("Level4"));
        Assert.Contains("scene Gameplay", Run("Level3"));
        Assert.Equal(2, Pref("unlocklevel"));
        Assert.Equal("Level 3", Text("StartMissionText"));
    }

    [Fact]
    public void BackWalksThePanelsWithAVideoAd()
    {
        Open("MainMenu");
        // The back chain runs level selection → mode (with a video ad) → garage → main menu.
        // Leaving the garage also hides the shown car.
        Run("playButton", "goButton", "Daymode");
        Assert.Contains("video ad shown", Run("BackButton"));
        Assert.True(Shown("modePanel") && !Shown("LevelSelectionPanel"));
        Run("BackButton");
        Assert.True(Shown("GaragePanel") && !Shown("modePanel"));
        Run("BackButton");
        Assert.True(Shown("MainMenuPanel") && !Shown("GaragePanel") && !Shown("CarsArray[0]"));
    }

    [Fact]
    public void ResetClearsEverySavedValue()
    {
        Open("MainMenu", "coins", 100, "carpurchased1", 1, "unlock", 3, "Sound", 1, "mode", 1);
        // Every seeded key is removed, not just the progress keys.
        Run("playerprefsdelete");
        Assert.Empty(PlayerPrefs.Entries());
    }

    [Fact]
    public void RewardedCoinsAdd250()
    {
        // The reward adds 250, so 100 becomes 350. The two coin labels format that amount
        // differently.
        Open("MainMenu", "coins", 100);
        Run("playButton");
        Assert.Contains("rewarded video", Run("RewardCoins"));
        Assert.Equal(350, Pref("coins"));
        Assert.Equal("350", Text("CoinText1"));
        Assert.Equal(" Amount : 350", Text("CoinText"));
    }

    [Fact]
    public void RewardedLevelUnlocksOnceInEitherScene()
    {
        Open("MainMenu");
        // In the menu, ClearLevel raises unlock from 0 to 1 and returns to the main menu panel.
        Run("Daymode", "ClearLevel");
        Assert.Equal(1, Pref("unlock"));
        Assert.True(Shown("MainMenuPanel") && !Shown("LevelSelectionPanel"));
        Shell.Start("Gameplay");
        // In gameplay, ClearLevel raises unlock from 1 to 2, sets level to 1, restores timeScale
        // and loads MainMenu. A further press raises unlock again, to 3.
        Assert.Contains("scene MainMenu", Run("ClearLevel"));
        Assert.Equal(2, Pref("unlock"));
        Assert.Equal(1, Pref("level"));
        Assert.Equal(1, Time.timeScale);
        Run("ClearLevel");
        Assert.Equal(3, Pref("unlock"));
    }

    // Gameplay

    [Fact]
    public void LevelStartsFrozenBehindItsObjective()
    {
        // unlocklevel is zero-based, so 1 is "Level 2". The level waits at timeScale 0 with 30
        // health, a 2:00 timer and the player at x = 200, muted because Sound is 1.
        Open("Gameplay", "unlocklevel", 1, "Sound", 1);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Level 2", Text("StartMissionText"));
        Assert.Equal(30, Get<Slider>("healthSlider").value);
        Assert.Equal("2:00", Text("TimerText"));
        Assert.True(Shown("StartPanel") && Shown("Levels[1]") && Shown("carstock"));
        Assert.Equal(200, Shell.Find("player").transform.position.x);
        Assert.True(Get<AudioSource>("player").mute);
        Run("startButton");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("StartPanel"));
    }

    [Fact]
    public void CargoBelongsToItsLevels()
    {
        string[] cargo = { "carstock", "utilityboxes", "Animals", "logs" };
        // Indexed by unlocklevel, an empty entry means no cargo is shown. The shown names are
        // joined, so two shown cargos would not match any entry.
        string[] expected = { "", "carstock", "", "", "", "", "utilityboxes", "Animals", "logs", "utilityboxes", "", "" };
        for (int level = 0; level < 12; level++)
        {
            Open("Gameplay", "unlocklevel", level);
            Assert.Equal(expected[level], string.Concat(cargo.Where(Shown)));
        }
    }

    [Fact]
    public void TimerCountsDownOnlyWhilePlaying()
    {
        Open("Gameplay");
        // A 5 s wait while paused leaves the text unchanged. MyTimer is then written directly to
        // check how the countdown is shown after one more second.
        Run("startButton", "wait 30");
        Assert.Equal("1:29", Text("TimerText"));
        Run("PauseGameButton", "wait 5");
        Assert.Equal("1:29", Text("TimerText"));
        Get<GameManagerGP>("GameManagerGP").MyTimer = 75.4f;
        Run("wait 1");
        Assert.Equal("1:15", Text("TimerText"));
    }

    [Fact]
    public void PauseShowsBriefingAndFreezes()
    {
        Open("Gameplay");
        // Escape toggles pause both ways. The briefing shown is level 1's, because unlocklevel
        // defaults to 0.
        Run("startButton", "key Escape");
        Assert.True(Shown("GamePausedPanel"));
        Assert.Equal("Begin the duty of a Nobel tractor driver and reach the village", Text("pauseText"));
        Assert.Equal(0, Time.timeScale);
        Run("key Escape");
        Assert.False(Shown("GamePausedPanel"));
        Assert.Equal(1, Time.timeScale);
        Run("PauseGameButton", "ResumeButton");
        Assert.False(Shown("GamePausedPanel"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CargoHitFailsTheLevelAfterASnapshot()
    {
        Open("Gameplay", "unlocklevel", 1);
        // At the hit, stock health drops to 0, a snapshot fills the screenshot image, and the
        // driving controls and timer hide. The fail panel waits, and appears within 1.5 s.
        Run("startButton", "hit carstock hurdles");
        Assert.Equal(0, Get<Slider>("StockHealthSlider").value);
        Assert.Equal("snapshot", Get<Image>("screnshot").sprite.name);
        Assert.True(!Shown("Gas") && !Shown("brake") && !Shown("TimerObject") && !Shown("GameFailPanel"));
        Run("wait 1.5");
        Assert.True(Shown("GameFailPanel"));
        Assert.Equal("Do it again with practice", Text("failText"));
        Assert.True(Get<AudioSource>("player").mute);
        Assert.Equal(0, Time.timeScale);
        // The cargo object is destroyed only after play resumes.
        Assert.Contains("carstock destroyed", Run("ResumeButton", "wait 1"));
    }

    [Fact]
    public void FailPanelComesOnceAndNeverOverTheCompletePanel()
    {
        Open("Gameplay");
        Run("startButton");
        // A complete panel that is already up blocks the fail panel, and the Gas control stays
        // shown.
        Shell.Find("GameCompletePanel").SetActive(true);
        Run("slider healthSlider 0", "wait 2");
        Assert.True(Shown("Gas") && !Shown("GameFailPanel"));
        Open("Gameplay");
        Run("startButton", "slider healthSlider 0", "wait 1.6");
        Assert.True(Shown("GameFailPanel"));
        // Once the fail panel has been hidden by hand, it does not come back after resuming, so it
        // is raised only once.
        Shell.Find("GameFailPanel").SetActive(false);
        Run("ResumeButton", "wait 2");
        Assert.False(Shown("GameFailPanel"));
    }

    [Fact]
    public void TimeOfferAdds30Seconds()
    {
        Open("Gameplay");
        // The time offer appears between 104.9 and 105.1 s of 120, so about 15 s are left. It
        // pauses the game and mutes the player. Adding 30 gives 14.9 + 30 = 44.9, shown as "0:44".
        Run("startButton", "wait 104.9");
        Assert.False(Shown("TimeRewardRewardedVideo"));
        Run("wait 0.2");
        Assert.True(Shown("TimeRewardRewardedVideo") && Get<AudioSource>("player").mute);
        Assert.Equal(0, Time.timeScale);
        Run("RewardExtraTime");
        Assert.Equal("0:44", Text("TimerText"));
        Assert.Equal(1, Time.timeScale);
        // The offer does not return after its use when the remaining time falls again.
        Run("wait 30");
        Assert.False(Shown("TimeRewardRewardedVideo"));
    }

    [Fact]
    public void HealthOfferRefillsHealth()
    {
        Open("Gameplay");
        // A health of 8 triggers the offer. Accepting it refills health to 30 and resumes play,
        // and a second drop to 8 does not offer again.
        Run("startButton", "slider healthSlider 8");
        Assert.True(Shown("HealthRewardRewardedVideo"));
        Assert.Equal(0, Time.timeScale);
        Run("RewardHealth");
        Assert.Equal(30, Get<Slider>("healthSlider").value);
        Assert.Equal(1, Time.timeScale);
        Run("slider healthSlider 8");
        Assert.False(Shown("HealthRewardRewardedVideo"));
    }

    [Fact]
    public void DeclinedOffersDoNotReturnAndTimeRunsOut()
    {
        Open("Gameplay");
        // A declined health offer is not shown again, even at 5.
        Run("startButton", "slider healthSlider 8", "Canceladplay", "slider healthSlider 5");
        Assert.False(Shown("HealthRewardRewardedVideo"));
        // Declining the time offer resumes play. 105 + 16.5 passes the 120 s limit, so time runs
        // out into the fail panel.
        Run("wait 105", "Canceladplay");
        Assert.False(Shown("TimeRewardRewardedVideo"));
        Assert.Equal(1, Time.timeScale);
        Run("wait 16.5");
        Assert.False(Shown("TimeRewardRewardedVideo"));
        Assert.True(Shown("GameFailPanel"));
    }

    [Fact]
    public void LeavingALevelShowsAnAdAndReturnsToTheMenu()
    {
        Open("Gameplay");
        // Restart shows an interstitial and returns to level selection, and next reads 0 once the
        // menu has started.
        string output = Run("RestartButton");
        Assert.Contains("interstitial shown", output);
        Assert.Contains("scene MainMenu", output);
        Assert.True(Shown("LevelSelectionPanel") && !Shown("MainMenuPanel"));
        Assert.Equal(0, Pref("next"));
        Shell.Start("Gameplay");
        Assert.Contains("interstitial shown", Run("MainmenuButton"));
        Assert.True(Shown("MainMenuPanel") && !Shown("LevelSelectionPanel"));
    }

    [Fact]
    public void BriefingAndFailLineFollowTheLevelAndKeepTheirTextOutsideIt()
    {
        // Level index 10 has its own fail line and briefing.
        Open("Gameplay", "unlocklevel", 10);
        Run("startButton", "slider healthSlider 0", "wait 1.6", "PauseGameButton");
        Assert.Equal("Try again, It’s not that tough", Text("failText"));
        Assert.StartsWith("Go to the city", Text("pauseText"));
        // Index 12 is beyond the twelve levels, and the briefing keeps the text it had.
        PlayerPrefs.SetInt("unlocklevel", 12);
        Run("ResumeButton", "PauseGameButton");
        Assert.StartsWith("Go to the city", Text("pauseText"));
    }

    // Effects

    [Fact]
    public void WeatherCyclesEveryFiveSeconds()
    {
        // Weather runs Rain → Snow → Thunder → Rain at 5 s steps, with the previous effect hidden
        // each time.
        Open("Gameplay");
        Run("startButton");
        Assert.True(Shown("Rain"));
        Run("wait 5");
        Assert.True(Shown("Snow") && !Shown("Rain"));
        Run("wait 5");
        Assert.True(Shown("Thunder") && !Shown("Snow"));
        Run("wait 5");
        Assert.True(Shown("Rain") && !Shown("Thunder"));
    }

    [Fact]
    public void MouseLookTurnsYawAndClampedPitch()
    {
        Open("Gameplay");
        // Each mouse unit turns 15°, with vertical input inverted. "mouse 2 3" gives yaw 30 and
        // pitch −45 (315). Adding y 10 would reach −195, but pitch clamps at −60 (300).
        Transform camera = Shell.Find("Camera").transform;
        Assert.True(Get<Rigidbody>("Camera").freezeRotation);
        Run("mouse 2 3");
        Assert.Equal(new Vector3(315, 30, 0), camera.localEulerAngles);
        Run("mouse 0 10");
        Assert.Equal(new Vector3(300, 30, 0), camera.localEulerAngles);
        // With MouseX only, yaw goes from 30 to 45 and the y input is ignored. With MouseY only,
        // pitch goes from −60 + 75 = 15 and yaw stays at 45.
        Get<MouseLook>("Camera").axes = MouseLook.RotationAxes.MouseX;
        Run("mouse 1 -5");
        Assert.Equal(new Vector3(300, 45, 0), camera.localEulerAngles);
        Get<MouseLook>("Camera").axes = MouseLook.RotationAxes.MouseY;
        Run("mouse 1 -5");
        Assert.Equal(new Vector3(15, 45, 0), camera.localEulerAngles);
    }

    [Fact]
    public void KunaiSpinsOnlyInGameTime()
    {
        Open("Gameplay");
        // Before the start button, timeScale is 0, so the wait does not turn the Kunai.
        Run("wait 1");
        Assert.Equal(0, Shell.Find("Kunai").transform.localEulerAngles.y);
        Run("startButton", "wait 1");
        Assert.Equal(91.5f, Shell.Find("Kunai").transform.localEulerAngles.y, 2);
    }

    [Fact]
    public void LightsFlashAndFadeOut()
    {
        Open("Gameplay");
        Run("startButton", "wait 10.05");
        // Thunder has flashed for four frames of 1/60 s.
        Assert.Equal(7 - 4 * 49 * 0.0001f * 60, Get<Light>("lightScript").intensity, 3);
        // 7 − 1.176 = 5.824 and 5 − 0.3 = 4.7. Within 0.5 s more the short light is destroyed, and
        // the long one within a further second.
        Assert.Equal(5 - 4 * 25 * 0.00005f * 60, Get<Light>("lightScriptLong").intensity, 3);
        Run("wait 0.5");
        Assert.Null(Shell.Find("lightScript"));
        Assert.NotNull(Shell.Find("lightScriptLong"));
        Run("wait 1");
        Assert.Null(Shell.Find("lightScriptLong"));
    }
}
