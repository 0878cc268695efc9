/*
 * Runs the game end to end as a user would: each test boots a scene through Host, sends command
 * lines such as "wait 0.3", "Menu PlayGame" or "touch A B" to Host.Do, and then reads back scene
 * names, Text labels, clone counts and PlayerPrefs. Boot and Play wipe PlayerPrefs first, so no
 * saved progress or purchase carries from one test into the next. Tests run one at a time because
 * they share static state: the active scene, Time.timeScale, Console.Out and singletons such as
 * Menu.instance. Time moves only through "wait", so each assertion checks the state at a chosen
 * moment.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Drive;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as a user does, through the host's scenes and its command loop.
static class Drive
{
    /// <summary>
    /// The string Host.Do returns is ignored by every test here, which check the resulting state
    /// instead.
    /// </summary>
    public static string Do(string line) => Host.Do(line);
    /// <summary>
    /// GameObject.Find gives null for a name it does not find, so the GetComponent call then throws
    /// rather than returning a default.
    /// </summary>
    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    public static string Label(string name) => Get<Text>(name).text;
    public static string ActiveScene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// Counts objects in Engine.all named with the "(Clone)" suffix that Instantiate adds to
    /// copies, so Clones("Barrel") counts spawned barrels and not the prefab.
    /// </summary>
    public static int Clones(string name) => Engine.all.Count(g => g.name == name + "(Clone)");
    public static WeaponBehavior Weapon(GameObject weapon) => weapon.GetComponent<WeaponBehavior>();
    public static FPSPlayer Fps => Get<FPSPlayer>("FPS Player");
    public static PlayerWeapons Slots => Get<PlayerWeapons>("FPS Weapons");
    /// <summary>
    /// Reads the first five children of the level screen's content, in order, as the buttons for
    /// levels 1 to 5, so index i is true when level i+1 can be tapped.
    /// </summary>
    public static bool[] Unlocked => Enumerable.Range(0, 5).Select(i => Menu.instance.levelScreenContent.transform.GetChild(i).GetComponent<Button>().interactable).ToArray();

    public static void Boot(string scene)
    {
        // Runs before the scene loads, so the new scene's startup code reads no progress, purchase
        // or chosen level.
        PlayerPrefs.DeleteAll();
        Host.Boot(scene);
    }

    // From the menu into the game scene with the given level, after the given settings.
    public static GameManager Play(string level, Action settings = null)
    {
        Boot("Menu");
        // Runs after the wipe and before the level is stored, so a test can seed purchases or
        // progress that the game scene reads at startup.
        settings?.Invoke();
        PlayerPrefs.SetString(StaticKey.LevelToPlay, level);
        Do("Menu StartGame");
        // The start-game test sees the game scene active within 0.1 s, so 0.2 s covers the load
        // before GameManager is looked up.
        Do("wait 0.2");
        return Get<GameManager>("GameManager");
    }

    /// <summary>
    /// Tests use this to observe platform and SDK calls that are only printed. The finally restores
    /// the old writer even if the action throws, so later output does not keep going into the
    /// StringWriter.
    /// </summary>
    public static string Printed(Action action)
    {
        var was = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try { action(); }
        finally { Console.SetOut(was); }
        return printed.ToString();
    }
}

public class JobTests
{
    [Fact]
    public void Boot_shows_splash_then_filling_loading_bar_then_menu()
    {
        // Timeline: Splash is still active at 3.3 s and Loading is active by 3.6 s. The bar reads
        // 100 by 4.6 s, so it runs on a 0–100 range, and the menu is active by 6.8 s.
        Boot("Splash");
        Do("wait 3.3");
        Assert.Equal("Splash", ActiveScene);
        Do("wait 0.3");
        Assert.Equal("Loading", ActiveScene);
        Do("wait 1");
        Assert.Equal(100, Get<Slider>("LoadingBar").value);
        Do("wait 2.2");
        Assert.Equal("Menu", ActiveScene);
    }

    [Fact]
    public void Menu_start_shows_main_menu_video_count_and_cycles_music()
    {
        // At start only the main menu screen is on, the AK47 button shows while no reward flag is
        // saved, and volume is 0.2. After AK47RewardedButton is set and 12 s pass, the button is
        // hidden and volume reads 0.4, so both are updated over time and not only at start.
        Boot("Menu");
        Do("wait 0.1");
        var menu = Menu.instance;
        Assert.True(menu.menuScreen.activeSelf);
        Assert.All(new[] { menu.exitScreen, menu.levelScreen, menu.loadingScreen, menu.shopScreen, menu.rewardScreen }, s => Assert.False(s.activeSelf));
        Assert.True(menu.aK47Button.activeSelf);
        Assert.Equal("Watch 0 more video", Label("RewardedVideo"));
        Assert.Equal(0.2f, AudioListener.volume);
        PlayerPrefs.SetInt(StaticKey.AK47RewardedButton, 1);
        Do("wait 12");
        Assert.False(menu.aK47Button.activeSelf);
        Assert.Equal(0.4f, AudioListener.volume);
    }

    [Fact]
    public void Level_screen_unlocks_by_progress_and_selects_the_saved_level()
    {
        Boot("Menu");
        // With progress 2, buttons 1 to 3 unlock (progress plus one). Level "02" is stored and the
        // content scrolls to x = -200. The description starts at its first letter and is fully
        // typed after 1 s.
        PlayerPrefs.SetInt(StaticKey.LevelCompleteByUser, 2);
        Do("Menu PlayGame");
        Assert.True(Menu.instance.levelScreen.activeSelf);
        Assert.False(Menu.instance.menuScreen.activeSelf);
        Assert.Equal(new[] { true, true, true, false, false }, Unlocked);
        Assert.Equal("02", PlayerPrefs.GetString(StaticKey.LevelToPlay));
        Assert.Equal(-200, ((RectTransform)Menu.instance.levelScreenContent.transform).anchoredPosition.x);
        Assert.Equal("S", Label("LevelDescription"));
        Do("wait 1");
        Assert.Equal("Snipe the guards.", Label("LevelDescription"));
    }

    [Fact]
    public void Tapped_level_button_selects_its_level()
    {
        Boot("Menu");
        Do("Menu PlayGame");
        // LevelSelect stores "03", the button named by the select command, instead of the level
        // chosen from progress. It then types that level's briefing.
        Do("select 03");
        Do("Menu LevelSelect");
        Assert.Equal("03", PlayerPrefs.GetString(StaticKey.LevelToPlay));
        Do("wait 1");
        Assert.Equal("Reach the truck.", Label("LevelDescription"));
    }

    [Fact]
    public void Start_game_shows_loading_bar_and_loads_the_game()
    {
        Boot("Menu");
        Do("Menu PlayGame");
        // Right after StartGame, the loading screen replaces the level screen and the bar already
        // reads 22. The game scene is active 0.1 s later.
        Do("Menu StartGame");
        Assert.True(Menu.instance.loadingScreen.activeSelf);
        Assert.False(Menu.instance.levelScreen.activeSelf);
        Assert.Equal(22, Get<Slider>("LoadingBar").value);
        Do("wait 0.1");
        Assert.Equal("Game", ActiveScene);
    }

    [Fact]
    public void Menu_navigation_taps()
    {
        Boot("Menu");
        Do("wait 0.1");
        var menu = Menu.instance;
        Do("Menu ShopScreen");
        Assert.True(menu.shopScreen.activeSelf);
        Do("Menu PlayGame");
        Do("Menu Back");
        Assert.False(menu.shopScreen.activeSelf || menu.levelScreen.activeSelf);
        Assert.True(menu.menuScreen.activeSelf);
        // The exit prompt is opened by hand so that No can be checked on its own.
        menu.exitScreen.SetActive(true);
        menu.menuScreen.SetActive(false);
        Do("Menu No");
        Assert.False(menu.exitScreen.activeSelf);
        Assert.True(menu.menuScreen.activeSelf);
        menu.rewardScreen.SetActive(true);
        Do("Menu RewardScreenClose");
        Assert.False(menu.rewardScreen.activeSelf);
        menu.rewardLevelScreen.SetActive(true);
        // RewardLevelScreenClose goes back to the level screen, while continuerewardvudeo returns
        // to the main menu.
        Do("Menu RewardLevelScreenClose");
        Assert.False(menu.rewardLevelScreen.activeSelf);
        Assert.True(menu.levelScreen.activeSelf);
        Do("Menu continuerewardvudeo");
        Assert.False(menu.levelScreen.activeSelf);
        Assert.True(menu.menuScreen.activeSelf);
        // Exit, more games and rate us only print the device call or store link they would open,
        // so Printed collects them. Yes is checked through Application.quitting.
        var printed = Printed(() => { Do("Menu ExitScreen"); Do("Menu MoreGame"); Do("Menu RateUs"); });
        Assert.Contains("Android: com.unity.www.MainActivity.exit()", printed);
        Assert.Contains("OpenURL https://play.google.com/store/search?q=", printed);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", printed);
        Do("Menu Yes");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void Rewarded_video_unlocks_the_next_level_once_and_taps_reach_the_sdk()
    {
        Boot("Menu");
        Do("Menu PlayGame");
        // Two taps only print the SDK's openVideo call. Progress changes only when videoRewarded
        // fires: it goes from 0 to 1 and unlocks level 2.
        var printed = Printed(() => { Do("MyButtonClick onUnlockNext"); Do("MyButtonClick onUnlockNext"); });
        Assert.Contains("Constant.openVideo()", printed);
        Assert.Equal(0, PlayerPrefs.GetInt(StaticKey.LevelCompleteByUser));
        Assert.False(Unlocked[1]);
        Constant.instance.videoRewarded.Invoke();
        Assert.Equal(1, PlayerPrefs.GetInt(StaticKey.LevelCompleteByUser));
        Assert.Equal(new[] { true, true, false, false, false }, Unlocked);
        printed = Printed(() => { Do("MyButtonClick onExitClick"); Do("MyButtonClick onJumpGameClick"); Do("MyButtonClick onYSClick"); });
        // The trailing newline makes each match end exactly at the call's closing parenthesis.
        Assert.Contains("Constant.exit()\n", printed);
        Assert.Contains("Constant.jumpGame()\n", printed);
        Assert.Contains("Constant.clickYS()\n", printed);
        // At progress 4, the reward leaves the count at 4 rather than passing the fifth level, and
        // all five buttons are open.
        PlayerPrefs.SetInt(StaticKey.LevelCompleteByUser, 4);
        Constant.instance.videoRewarded.Invoke();
        Assert.Equal(4, PlayerPrefs.GetInt(StaticKey.LevelCompleteByUser));
        Assert.All(Unlocked, Assert.True);
    }

    [Fact]
    public void Shop_item_shows_title_price_and_purchased_state()
    {
        Boot("Menu");
        Do("Menu ShopScreen");
        var item = GameObject.Find("ShopItem").transform;
        // Unbought, the AK47 shows at 1.99 $ with Buy enabled.
        Assert.Equal("AK47", item.Find("Title").GetComponent<Text>().text);
        Assert.Equal("1.99 $", item.Find("Price").GetComponent<Text>().text);
        Assert.True(item.Find("Buy").GetComponent<Button>().interactable);
        PlayerPrefs.SetInt(StaticKey.Product_AK47, 1);
        // Host.Boot is used instead of Boot so the purchase flag survives the reload. The item
        // then shows Purchased with Buy disabled.
        Host.Boot("Menu");
        Do("Menu ShopScreen");
        var buy = GameObject.Find("ShopItem").transform.Find("Buy");
        Assert.False(buy.GetComponent<Button>().interactable);
        Assert.Equal("Purchased", buy.Find("Text").GetComponent<Text>().text);
    }

    [Fact]
    public void Level_setup_places_player_and_spawns_the_saved_levels_objects()
    {
        var gm = Play("01");
        var layout = gm.allLevels.transform.GetChild(0);
        // Level 01 turns on only the first layout and puts the player at that layout's Player
        // marker. Two enemies spawn while the label reads 03. The listed pickups appear in counts
        // 2, 1, 2, 1, 3, 2, with no escape point. The player holds the M4 with 120 reserve rounds,
        // 3 grenades and 100 health.
        Assert.Equal(new[] { true, false, false, false, false }, Enumerable.Range(0, 5).Select(i => gm.allLevels.transform.GetChild(i).gameObject.activeSelf));
        Assert.Equal(layout.Find("Player").position, gm.player.transform.position);
        Assert.Equal("03", Label("EnemyCount"));
        Assert.Equal(2, Enumerable.Range(1, 6).Sum(i => Clones("Enemy" + i)));
        Assert.Equal(new[] { 2, 1, 2, 1, 3, 2, 0 }, new[] { "Pickup_Health", "Pickup_M4", "Pickup_Ammo", "Pickup_Grenade", "LandMine", "Barrel", "EscapePoint" }.Select(Clones));
        Assert.True(Weapon(gm.m4).haveWeapon);
        Assert.Same(Weapon(gm.m4), Slots.CurrentWeaponBehaviorComponent);
        Assert.Equal(120, Weapon(gm.m4).ammo);
        Assert.Equal(3, Weapon(gm.grenade).ammo);
        Assert.Equal(100, Fps.hitPoints);
        Assert.False(Weapon(gm.mp5).haveWeapon || Weapon(gm.shootGun).haveWeapon || Weapon(gm.ak47).haveWeapon);
        Assert.False(gm.gunReloadButton.activeSelf);
    }

    [Fact]
    public void Objective_types_continues_and_shows_again()
    {
        var gm = Play("01");
        // The objective types in letter by letter and is complete after 1 s. ObjectiveContinue
        // hides it. ShowObjective shows it again and restarts the typing from the first letter.
        Assert.True(gm.levelObjective.activeSelf);
        Assert.StartsWith("Cle", Label("ObjectiveText"));
        Assert.NotEqual("Clear the village.", Label("ObjectiveText"));
        Do("wait 1");
        Assert.Equal("Clear the village.", Label("ObjectiveText"));
        Do("GameManager ObjectiveContinue");
        Assert.False(gm.levelObjective.activeSelf);
        Do("GameManager ShowObjective");
        Assert.True(gm.levelObjective.activeSelf);
        Assert.Equal("C", Label("ObjectiveText"));
    }

    [Fact]
    public void Hud_shows_current_weapon_counts_and_health_state()
    {
        var gm = Play("01");
        Weapon(gm.m4).ammo = 77;
        Weapon(gm.m4).bulletsLeft = 12;
        Weapon(gm.grenade).ammo = 4;
        // After "wait 0", the labels show the values just set on the weapons, so the HUD reads
        // them from the weapons rather than keeping its own counts.
        Do("wait 0");
        Assert.Equal(new[] { "77", "12", "4" }, new[] { "AmmoCount", "ClipCount", "GrenadeCount" }.Select(Label));
        Assert.False(gm.healthPackButton.activeSelf);
        Assert.False(Fps.regenerateHealth);
    }

    [Fact]
    public void Reload_refills_the_clip_from_ammo()
    {
        var gm = Play("01");
        Weapon(gm.m4).bulletsLeft = 5;
        // Reload tops the clip up to 30 from reserve: with 5 left, 25 move, so 120 reserve becomes
        // 95.
        Do("GameManager WeaponReload");
        Assert.Equal(30, Weapon(gm.m4).bulletsLeft);
        Assert.Equal(95, Weapon(gm.m4).ammo);
    }

    [Fact]
    public void Pause_stops_time_and_resume_restarts_it()
    {
        var gm = Play("01");
        Do("GameManager PauseGame");
        Assert.Equal(0, Time.timeScale);
        Assert.False(gm.gameUi.activeSelf);
        Assert.True(gm.pauseScreen.activeSelf);
        var pickup = GameObject.Find("Pickup_Health(Clone)").transform;
        // With timeScale 0, a pickup's turn stays the same over 1 s of waiting, so its spin
        // follows game time. Resuming sets timeScale back to 1 and swaps the pause screen for the
        // game UI.
        var turned = pickup.rotation.eulerAngles.y;
        Do("wait 1");
        Assert.Equal(turned, pickup.rotation.eulerAngles.y);
        Do("GameManager ResumeGame");
        Assert.Equal(1, Time.timeScale);
        Assert.True(gm.gameUi.activeSelf);
        Assert.False(gm.pauseScreen.activeSelf);
    }

    [Fact]
    public void Reaching_the_escape_point_completes_the_level_and_next_loads_the_next()
    {
        var gm = Play("03");
        Do("touch FPS Player EscapePoint(Clone)"); // while the briefing still types
        // The touch switches to the level-complete sound at once.
        Assert.True(gm.lvlcompletesound.activeSelf);
        Assert.False(gm.bgsound.activeSelf);
        Do("wait 1.8");
        Assert.False(gm.levelCompleteScreen.activeSelf);
        Do("wait 0.3");
        // The complete screen appears between 1.8 s and 2.1 s. Then time stops, progress saves as
        // 3 for level 03, and the spawned objects are gone. NextLevel stores "04", and the
        // reloaded scene turns on the fourth layout.
        Assert.True(gm.levelCompleteScreen.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.False(gm.gameUi.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt(StaticKey.LevelCompleteByUser));
        Assert.Equal(0, Clones("Pickup_Health") + Clones("EscapePoint"));
        Do("GameManager NextLevel");
        Assert.Equal("04", PlayerPrefs.GetString(StaticKey.LevelToPlay));
        Do("wait 0.1");
        Assert.True(Get<GameManager>("GameManager").allLevels.transform.GetChild(3).gameObject.activeSelf);
    }

    [Fact]
    public void Failed_level_shows_failed_screen_and_restart_reloads_it()
    {
        var gm = Play("01");
        Do("wait 1");
        Do("GameManager LevelFaild");
        Assert.True(gm.lvlfailedsound.activeSelf);
        Assert.False(gm.bgsound.activeSelf);
        // The failed screen still appears 2.1 s after LevelFaild, even though ShowObjective is
        // called in between. LevelRestart swaps it for the loading screen and reloads the game
        // scene with a new GameManager and time running.
        Do("GameManager ShowObjective");
        Do("wait 2.1");
        Assert.True(gm.levelFaildScreen.activeSelf);
        Do("GameManager LevelRestart");
        Assert.False(gm.levelFaildScreen.activeSelf);
        Assert.True(gm.loadingScreen.activeSelf);
        Do("wait 0.1");
        Assert.Equal("Game", ActiveScene);
        Assert.NotSame(gm, Get<GameManager>("GameManager"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Main_menu_from_the_game()
    {
        var gm = Play("01");
        Do("GameManager PauseGame");
        Do("GameManager GoToMainMenu");
        // GoToMainMenu from the paused state sets timeScale back to 1 before the menu loads.
        Assert.Equal(1, Time.timeScale);
        Assert.True(gm.loadingScreen.activeSelf);
        Do("wait 0.1");
        Assert.Equal("Menu", ActiveScene);
    }

    [Fact]
    public void Sound_toggle_on_the_pause_screen()
    {
        var gm = Play("01");
        Do("GameManager PauseGame");
        Assert.Equal("音量：开", Label("SoundText"));
        // Each toggle flips the label between its on and off texts and turns the background and
        // pause-panel sound objects off or back on.
        Do("Sound InputPauseSound");
        Assert.Equal("音量：关", Label("SoundText"));
        Assert.False(gm.bgsound.activeSelf || gm.pausepanelsound.activeSelf);
        Do("Sound InputPauseSound");
        Assert.True(gm.bgsound.activeSelf && gm.pausepanelsound.activeSelf);
    }

    [Fact]
    public void Hit_popup_shows_label_and_score_then_hides()
    {
        var gm = Play("01");
        var popup = Get<HitAnalyser>("HitAnalyser").Obj;
        Assert.False(popup.activeSelf);
        // A head hit opens the popup with Head and a score of 25. DeactiveObj on HitControler
        // hides it.
        Do("HitAnalyser OnSetHit Head");
        Assert.True(popup.activeSelf);
        Assert.Equal("Head", Label("HitPoint"));
        Assert.Equal("25", Label("Score"));
        Do("HitControler DeactiveObj");
        Assert.False(popup.activeSelf);
    }

    /// <summary>
    /// Records the two messages a touched pickup receives. Both methods are private, so they are
    /// reached by name as Unity messages rather than by direct calls.
    /// </summary>
    class Told : MonoBehaviour
    {
        public GameObject by;
        public bool activated;
        void PickUpItem(GameObject user) => by = user;
        void ActivateObject() => activated = true;
    }

    [Fact]
    public void Pickups_are_told_and_only_the_m4_turns_on_automatic_fire()
    {
        Play("01");
        var health = GameObject.Find("Pickup_Health(Clone)").AddComponent<Told>();
        var m4 = GameObject.Find("Pickup_M4(Clone)").AddComponent<Told>();
        // The health pickup gets PickUpItem with the player and ActivateObject, and autoFire stays
        // off. Only the M4 pickup turns autoFire on.
        Do("touch FPS Player Pickup_Health(Clone)");
        Assert.Same(Fps.gameObject, health.by);
        Assert.True(health.activated);
        Assert.False(Fps.autoFire);
        Do("touch FPS Player Pickup_M4(Clone)");
        Assert.Same(Fps.gameObject, m4.by);
        Assert.True(Fps.autoFire);
    }

    [Fact]
    public void Pickups_turn()
    {
        Play("01");
        var pickup = GameObject.Find("Pickup_Ammo(Clone)").transform;
        var turned = pickup.rotation.eulerAngles.y;
        Do("wait 1");
        // One second turns a pickup about 50 degrees around y. The 45–55 window allows for frame
        // timing.
        Assert.InRange(pickup.rotation.eulerAngles.y - turned, 45, 55);
    }

    [Fact]
    public void Leaving_the_waypoint_makes_the_npc_pick_its_next_destination()
    {
        Play("01");
        var ai = Get<AI>("NPC");
        // Entering WaitPoint sets pickNextDestDist to 5, and leaving sets it to 0.
        Do("touch NPC WaitPoint");
        Assert.Equal(5, ai.pickNextDestDist);
        Do("leave NPC WaitPoint");
        Assert.Equal(0, ai.pickNextDestDist);
    }

    [Fact]
    public void Level_data_is_kept_across_scenes()
    {
        Play("01");
        Do("GameManager GoToMainMenu");
        Do("wait 0.1");
        // Assert.True relies on Unity's implicit bool on objects, which is true while GameData
        // still exists after the scene change.
        Assert.True(GameData.instance);
        PlayerPrefs.SetString(StaticKey.LevelToPlay, "04");
        Do("Menu StartGame");
        // The 1.5 s wait covers the load and the full typing of the level 04 briefing, which shows
        // its enemy count of 06.
        Do("wait 1.5");
        Assert.Equal("Game", ActiveScene);
        Assert.Equal("06", Label("EnemyCount"));
        Assert.Equal("Blow up the bridge.", Label("ObjectiveText"));
    }
}
