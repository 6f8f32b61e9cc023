/*
 * Builds the two scenes the game can load, as functions that Register puts into Engine.scenes
 * under "MainMenu" and "Gameplay", for Engine.Load to run once it has cleared the previous scene.
 * Each builder creates GameObjects through Obj and Add, adds the game's scripts and fills their
 * public fields with those objects, so the scripts find what they expect when their Start runs on
 * the first frame. Panels that the scripts open later are created inactive. Object names matter
 * because Shell finds objects by name, and clicking a name also calls the script method of that
 * name.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's two scenes, built in code as plainly as the scripts allow: an object for every field
/// the scripts read, named after that field, and held buttons named after the method they call.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Must run before the first Engine.Load. Running it again only reassigns the same two keys.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["MainMenu"] = MainMenu;
        Engine.scenes["Gameplay"] = Gameplay;
    }

    /// <summary>
    /// The GameObject constructor adds the object to Engine.objects, so every object made here
    /// shows up in Shell's snapshots. The parent is set before SetActive, so an inactive child is
    /// already under its parent when it is hidden.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Creates a holder object and adds one component to it. The component takes the holder's name,
    /// and callers use its .gameObject when a field wants the object rather than the component.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    static void MainMenu()
    {
        GameManagerMM mm = Add<GameManagerMM>("GameManagerMM");
        // Shell.Click looks for a script whose own type declares a public method with the typed
        // name, so this object makes commands such as RewardCoins or ClearLevel work in this
        // scene.
        Add<RewardedVideoHelper>("RewardedVideoHelper");
        mm.Asource = Add<AudioSource>("Asource");
        mm.Aclip = new AudioClip { name = "Aclip" };
        mm.MainMenuPanel = Obj("MainMenuPanel");
        // Only MainMenuPanel starts shown. The other panels stay hidden until a script activates
        // them.
        mm.GaragePanel = Obj("GaragePanel", null, false);
        mm.LevelSelectionPanel = Obj("LevelSelectionPanel", null, false);
        mm.QuitPanel = Obj("QuitPanel", null, false);
        mm.modePanel = Obj("modePanel", null, false);
        mm.notEnoughPricePanel = Obj("notEnoughPricePanel", null, false);
        mm.loadingScreen = Obj("loadingScreen", null, false);
        mm.soundOn = new Sprite { name = "soundOn" };
        mm.soundOff = new Sprite { name = "soundOff" };
        // The sound icon starts with the soundOn sprite, so the first snapshot reports
        // "sound.sprite = soundOn".
        Image sound = Add<Image>("sound", mm.MainMenuPanel);
        sound.sprite = mm.soundOn;
        mm.sound = sound.gameObject;
        mm.CoinText1 = Add<Text>("CoinText1", mm.MainMenuPanel);
        mm.Players = Obj("Players");

        // GarageUpdation sits on the hidden GaragePanel, so Engine.Frame does not start it until
        // the panel is activated.
        GarageUpdation garage = mm.GaragePanel.AddComponent<GarageUpdation>();
        garage.Asource = mm.Asource;
        garage.Aclip = mm.Aclip;
        garage.CarsArray = new GameObject[6];
        // The loop makes six hidden cars named "CarsArray[0]" to "CarsArray[5]" under Players.
        for (int i = 0; i < 6; i++)
        {
            garage.CarsArray[i] = Obj("CarsArray[" + i + "]", mm.Players, false);
        }
        // Click refuses a name whose object is hidden or not interactable, so these buttons can
        // only be pressed while the garage panel is shown.
        garage.LeftButton = Add<Button>("leftButton", mm.GaragePanel).gameObject;
        garage.RightButton = Add<Button>("rightButton", mm.GaragePanel).gameObject;
        garage.GoButton = Add<Button>("goButton", mm.GaragePanel).gameObject;
        garage.PurchaseButtons = new GameObject[5];
        // With i from 0 to 4 the names run "Purchase1Func" to "Purchase5Func".
        for (int i = 0; i < 5; i++)
        {
            garage.PurchaseButtons[i] = Add<Button>("Purchase" + (i + 1) + "Func", mm.GaragePanel).gameObject;
        }
        garage.NotEnoughPrice = mm.notEnoughPricePanel;
        garage.Garage = mm.GaragePanel;
        garage.LevelSelectionPanel = mm.LevelSelectionPanel;
        garage.modeSelectionPanel = mm.modePanel;
        garage.CoinText = Add<Text>("CoinText", mm.GaragePanel);

        LevelsUpdation levels = mm.LevelSelectionPanel.AddComponent<LevelsUpdation>();
        levels.levelButtons = new GameObject[12];
        // The loop makes twelve buttons, "Level1" to "Level12". All of them start
        // non-interactable, so clicking one is refused until a script unlocks it.
        for (int i = 0; i < 12; i++)
        {
            Button level = Add<Button>("Level" + (i + 1), mm.LevelSelectionPanel);
            level.interactable = false;
            levels.levelButtons[i] = level.gameObject;
        }
    }

    static void Gameplay()
    {
        GameManagerGP gp = Add<GameManagerGP>("GameManagerGP");
        Add<RewardedVideoHelper>("RewardedVideoHelper");
        // Index 0 is the "Day" skybox and index 1 is "Night".
        gp.skyboxMat = new[] { new Material("Day"), new Material("Night") };
        gp.DirectionalLight = Add<Light>("DirectionalLight").gameObject;
        gp.headlightBtn = Obj("headlightBtn");
        gp.BusMaterials = new Material[6];
        gp.TrailorMaterials = new Material[6];
        // The loop makes six materials of each kind, named "Bus0" to "Bus5" and "Trailor0" to
        // "Trailor5".
        for (int i = 0; i < 6; i++)
        {
            gp.BusMaterials[i] = new Material("Bus" + i);
            gp.TrailorMaterials[i] = new Material("Trailor" + i);
        }
        // The tractor: its engine sound, body and trailer.
        gp.player = Add<AudioSource>("player").gameObject;
        // The body and trailer parts carry MeshRenderers, so snapshots report their ".material".
        // The material starts as null and is shown as "None".
        gp.Body = Add<MeshRenderer>("Body", gp.player).gameObject;
        gp.Trailor_part1 = Add<MeshRenderer>("Trailor_part1", gp.player).gameObject;
        gp.Trailor_part2 = Add<MeshRenderer>("Trailor_part2", gp.player).gameObject;
        gp.Trailor_part3 = Add<MeshRenderer>("Trailor_part3", gp.player).gameObject;
        gp.Trailor_part4 = Add<MeshRenderer>("Trailor_part4", gp.player).gameObject;
        gp.Trailor_part5 = Add<MeshRenderer>("Trailor_part5", gp.player).gameObject;
        gp.Trailor_part6 = Add<MeshRenderer>("Trailor_part6", gp.player).gameObject;
        gp.rccMobileButtonsScript = Add<RCC_MobileButtons>("rccMobileButtonsScript");
        gp.Gas = Obj("Gas");
        gp.brake = Obj("brake");
        gp.TimerObject = Obj("TimerObject");
        gp.TimerText = Add<Text>("TimerText", gp.TimerObject);
        gp.healthSlider = Add<Slider>("healthSlider");
        // The chained assignment sets value to 30 and then maxValue to 30, so the health bar
        // starts full.
        gp.healthSlider.maxValue = gp.healthSlider.value = 30;
        gp.StockHealthSlider = Add<Slider>("StockHealthSlider");
        // 1 equals the slider's default maxValue, so the stock bar also starts full.
        gp.StockHealthSlider.value = 1;

        gp.StartPanel = Obj("StartPanel", null, false);
        gp.StartMissionText = Add<Text>("StartMissionText", gp.StartPanel);
        gp.settingsPanel = Obj("settingsPanel", null, false);
        gp.GamePausedPanel = Obj("GamePausedPanel", null, false);
        // The pause text is a child of the hidden panel and is linked to the LevelPauseText script
        // on that panel.
        gp.GamePausedPanel.AddComponent<LevelPauseText>().pauseText = Add<Text>("pauseText", gp.GamePausedPanel);
        gp.GameFailPanel = Obj("GameFailPanel", null, false);
        gp.GameFailPanel.AddComponent<LevelfailText>().failText = Add<Text>("failText", gp.GameFailPanel);
        gp.screnshot = Add<Image>("screnshot", gp.GameFailPanel);
        gp.GameCompletePanel = Obj("GameCompletePanel", null, false);
        gp.TimeRewardRewardedVideo = Obj("TimeRewardRewardedVideo", null, false);
        gp.HealthRewardRewardedVideo = Obj("HealthRewardRewardedVideo", null, false);
        gp.LoadingPanel = Obj("LoadingPanel", null, false);

        gp.objectiveTextStrings = new string[12];
        gp.setTimer = new float[12];
        gp.StartingPositions = new Transform[12];
        gp.Levels = new GameObject[12];
        // Level i gets a 120-second timer and a start at x = 100 * (i + 1). For example, i = 0
        // gives (100, 0, 0) and i = 11 gives (1200, 0, 0). Every level root starts hidden.
        for (int i = 0; i < 12; i++)
        {
            gp.objectiveTextStrings[i] = "Level " + (i + 1);
            gp.setTimer[i] = 120;
            gp.StartingPositions[i] = Obj("StartingPositions[" + i + "]").transform;
            gp.StartingPositions[i].position = new Vector3(100 * (i + 1), 0, 0);
            gp.Levels[i] = Obj("Levels[" + i + "]", null, false);
        }
        gp.carstock = Cargo("carstock", gp);
        gp.utilityboxes = Cargo("utilityboxes", gp);
        gp.Animals = Cargo("Animals", gp);
        gp.logs = Cargo("logs", gp);

        WeatherManager weather = Add<WeatherManager>("WeatherManager");
        weather.speed = 5;
        // The conditions are indexed 0 Rain, 1 Snow and 2 Thunder, and all start hidden.
        GameObject rain = Obj("Rain", weather.gameObject, false);
        GameObject snow = Obj("Snow", weather.gameObject, false);
        GameObject thunder = Obj("Thunder", weather.gameObject, false);
        weather.WeatherConditions = new[] { rain, snow, thunder };
        // Both light scripts are under Thunder, so they only start once Thunder is shown.
        Add<Light>("lightScript", thunder).gameObject.AddComponent<lightScript>();
        Add<Light>("lightScriptLong", thunder).gameObject.AddComponent<lightScriptLong>();
        Add<Rigidbody>("Camera").gameObject.AddComponent<MouseLook>();
        KunaiRotation kunai = Add<KunaiRotation>("Kunai");
        kunai.ySpeed = 90;
        kunai.gameObject.AddComponent<Projectile>();
    }

    /// <summary>
    /// Each cargo is a hidden child of the player. All four share the single StockHealthSlider, so
    /// they all write to the same bar.
    /// </summary>
    static GameObject Cargo(string name, GameManagerGP gp)
    {
        HealthStock stock = Add<HealthStock>(name, gp.player, false);
        stock.StockHealthSlider = gp.StockHealthSlider;
        return stock.gameObject;
    }
}
