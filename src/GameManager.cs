/*
 * Builds the selected level when the scene starts and then runs its play session. Awake reads the
 * saved level number, shows only that level under allLevels, moves the player to its Player
 * marker, sets weapons from purchase flags and the level's GameData entry, and spawns prefabs at
 * marker children, keeping each in levelResources. Update refreshes the ammo, grenade and health
 * UI each frame. Fail and complete wait two seconds, destroy levelResources, stop time and show
 * their screens. Restart, next level and menu reload scenes through one async loader that drives
 * the progress bar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class GameManager : MonoBehaviour
{
    public GameObject player;
    public GameObject sniper;
    public GameObject m4;
    public GameObject mp5;
    public GameObject shootGun;
    public GameObject ak47;
    public GameObject grenade;
    public GameObject gameUi;
    public GameObject gunReloadButton;
    public Text grenadeText;

    public GameObject levelObjective;
    public GameObject levelCompleteScreen;
    public GameObject levelFaildScreen;
    public GameObject pauseScreen;
    public GameObject loadingScreen;
    public Slider slider;
    public Text progressText;

    public GameObject allLevels;

    public GameObject[] enemyRefrance;
    public GameObject healthRefrance;
    public GameObject ammoRefrance;
    public GameObject grenadeRefrance;
    public GameObject m4Refrance;
    public GameObject minefrance;
    public GameObject explosiveBarrelRefrance;
    public GameObject destinationPointRefrance;

    public Text levelEnemyCountText;
    public Text bulletsAmmoCountText;
    public Text bulletsLeftCountText;

    /// <summary>
    /// Two-digit level string such as "03". Every lookup converts it to an int and subtracts one,
    /// so "03" selects child index 2 of allLevels and entry 2 of GameData.
    /// </summary>
    string levelNo;

    /// <summary>
    /// Overwritten in Awake, so any inspector value is discarded.
    /// </summary>
    [HideInInspector]
    public int levelEnemyCount;

    /// <summary>
    /// Every object instantiated in Awake. DestroyLevelResources removes them after a fail or a
    /// complete; the level's marker objects are not in this list.
    /// </summary>
    List<GameObject> levelResources;

    public Text levelDescriptionText;
    AudioSource audio;
    /// <summary>
    /// Handle of the running typing coroutine, kept so ShowObjective and ObjectiveContinue can stop
    /// it before starting or hiding the text.
    /// </summary>
    Coroutine printTextCoroutine;

    public GameObject joystick;
    public GameObject fireButton;
    public GameObject cam;
    public GameObject camWeapon;

    public GameObject bgsound;
    public GameObject lvlcompletesound;
    public GameObject lvlfailedsound;
    public GameObject pausepanelsound;


    public GameObject healthPackButton;
    /// <summary>
    /// Set true by PauseGame, LevelFaild and LevelComplete, and false by ResumeGame.
    /// </summary>
    public bool forward = false;
    public float timerrr;
    void Awake()
    {
        audio = this.GetComponent<AudioSource>();
        // Time.timeScale survives scene loads, and the fail and complete screens set it to 0.
        // LevelRestart and NextLevel reload without resetting it, so it is restored here.
        Time.timeScale = 1f;
        levelObjective.gameObject.SetActive(true);
        // With nothing saved, the default "01" picks the first level.
        levelNo = PlayerPrefs.GetString(StaticKey.LevelToPlay, "01");
        levelResources = new List<GameObject>();
        // The count shown includes the Enemies markers plus the MaleSoldierNPC_Walk markers. For
        // example, 5 + 2 is shown as "07". Only the Enemies markers are spawned below.
        levelEnemyCount = allLevels.gameObject.transform.GetChild(System.Convert.ToInt32(levelNo) - 1).gameObject.transform.Find("Enemies").gameObject.transform.childCount;
        int maleNpcCount = allLevels.gameObject.transform.GetChild(System.Convert.ToInt32(levelNo) - 1).gameObject.transform.Find("MaleSoldierNPC_Walk").gameObject.transform.childCount;
        levelEnemyCount = levelEnemyCount + maleNpcCount;
        levelEnemyCountText.text = levelEnemyCount.ToString("00");
        // Every level is switched off first and then only the selected one is switched back on, so
        // a single level is active.
        for (int i = 0; i < allLevels.gameObject.transform.childCount; i++)
        {
            allLevels.gameObject.transform.GetChild(i).gameObject.SetActive(false);
        }
        allLevels.gameObject.transform.GetChild(System.Convert.ToInt32(levelNo) - 1).gameObject.SetActive(true);
        // The player takes the Player marker's position, rotation and scale.
        player.transform.position = allLevels.gameObject.transform.GetChild(System.Convert.ToInt32(levelNo) - 1).gameObject.transform.Find("Player").gameObject.transform.position;
        player.transform.rotation = allLevels.gameObject.transform.GetChild(System.Convert.ToInt32(levelNo) - 1).gameObject.transform.Find("Player").gameObject.transform.rotation;
        player.transform.localScale = allLevels.gameObject.transform.GetChild(System.Convert.ToInt32(levelNo) - 1).gameObject.transform.Find("Player").gameObject.transform.localScale;

        // This must run before the mode checks below, because they override the ownership flags it
        // sets from PlayerPrefs.
        CheckPlayerWeapon();

        int firstWeapon;
        // Without weapons the start slot is 0 and the M4 is removed. Otherwise the M4 is owned and
        // slot 6 is used.
        if (GameData.instance.getSelectedLevelInformation(System.Convert.ToInt32(levelNo) - 1).noWeapons)
        {
            firstWeapon = 0;
            m4.gameObject.transform.GetComponent<WeaponBehavior>().haveWeapon = false;
            player.gameObject.transform.Find("FPS Player").gameObject.transform.GetComponent<FPSPlayer>().autoFire = false;
        }
        else
        {
            m4.gameObject.transform.GetComponent<WeaponBehavior>().haveWeapon = true;
            firstWeapon = 6;
        }
        player.gameObject.transform.Find("FPS Weapons").gameObject.transform.GetComponent<PlayerWeapons>().firstWeapon = firstWeapon;
        // Ammo comes from the level entry; grenadeMode below replaces the grenade count with 100.
        m4.GetComponent<WeaponBehavior>().ammo = GameData.instance.getSelectedLevelInformation(System.Convert.ToInt32(levelNo) - 1).getLevelM4Ammo();
        grenade.GetComponent<WeaponBehavior>().ammo = GameData.instance.getSelectedLevelInformation(System.Convert.ToInt32(levelNo) - 1).getLevelGrenadeAmmo();

        if (GameData.instance.getSelectedLevelInformation(System.Convert.ToInt32(levelNo) - 1).premiumWeapon)
        {
            m4.gameObject.transform.GetComponent<WeaponBehavior>().haveWeapon = false;
            // An integer Random.Range excludes its upper bound, so the value is 1, 2 or 3. These
            // grant the shotgun in slot 3, the MP5 in slot 4 or the AK47 in slot 5. Guns already
            // owned through CheckPlayerWeapon stay owned.
            int random = Random.Range(1, 4);
            switch (random)
            {
                case 1:
                    {
                        shootGun.gameObject.transform.GetComponent<WeaponBehavior>().haveWeapon = true;
                        player.gameObject.transform.Find("FPS Weapons").gameObject.transform.GetComponent<PlayerWeapons>().firstWeapon = 3;
                        break;
                    }
                case 2:
                    {
                        mp5.gameObject.transform.GetComponent<WeaponBehavior>().haveWeapon = true;
                        player.gameObject.transform.Find("FPS Weapons").gameObject.transform.GetComponent<PlayerWeapons>().firstWeapon = 4;
                        break;
                    }
                case 3:
                    {
                        ak47.gameObject.transform.GetComponent<WeaponBehavior>().haveWeapon = true;
                        player.gameObject.transform.Find("FPS Weapons").gameObject.transform.GetComponent<PlayerWeapons>().firstWeapon = 5;
                        break;
                    }
                default:
                    print("Incorrect intelligence level.");
                    break;
            }
        }
        // This is checked after premiumWeapon, so slot 7 wins when both are set. The reload button
        // is hidden even if CheckPlayerWeapon showed it, and both cameras have their far clip cut
        // to 200.
        if (GameData.instance.getSelectedLevelInformation(System.Convert.ToInt32(levelNo) - 1).sniperMode)
        {
            joystick.gameObject.SetActive(false);
            fireButton.gameObject.SetActive(true);
            sniper.gameObject.transform.GetComponent<WeaponBehavior>().haveWeapon = true;
            player.gameObject.transform.Find("FPS Weapons").gameObject.transform.GetComponent<PlayerWeapons>().firstWeapon = 7;
            gunReloadButton.gameObject.SetActive(false);
            cam.gameObject.transform.GetComponent<Camera>().farClipPlane = 200;
            camWeapon.gameObject.transform.GetComponent<Camera>().farClipPlane = 200;
            player.gameObject.transform.Find("FPS Player").gameObject.transform.GetComponent<FPSPlayer>().autoFire = false;
        }
        if (GameData.instance.getSelectedLevelInformation(System.Convert.ToInt32(levelNo) - 1).lowHealth)
        {
            // Low-health levels start the player at 10 hit points.
            player.gameObject.transform.Find("FPS Player").gameObject.transform.GetComponent<FPSPlayer>().hitPoints = 10;
        }
        // Grenade mode removes the M4 and sets 100 grenades. It leaves firstWeapon as the earlier
        // checks set it.
        if (GameData.instance.getSelectedLevelInformation(System.Convert.ToInt32(levelNo) - 1).grenadeMode)
        {
            m4.gameObject.transform.GetComponent<WeaponBehavior>().haveWeapon = false;
            player.gameObject.transform.Find("FPS Player").gameObject.transform.GetComponent<FPSPlayer>().autoFire = false;
            grenade.GetComponent<WeaponBehavior>().ammo = 100;
        }
        // Each marker child produces one instance at its position and rotation. The markers
        // themselves stay in the scene.
        for (int i = 0; i < allLevels.gameObject.transform.GetChild(System.Convert.ToInt32(levelNo) - 1).gameObject.transform.Find("Enemies").gameObject.transform.childCount; i++)
        {

            // Range(0, 6) yields 0 to 5, so enemyRefrance needs at least six entries. Each marker
            // gets an independently chosen enemy type.
            int randomEnemies = Random.Range(0, 6);
            GameObject enemy = Instantiate(enemyRefrance[randomEnemies], allLevels.gameObject.transform.GetChild(System.Convert.ToInt32(levelNo) - 1).gameObject.transform.Find("Enemies").gameObject.transform.GetChild(i).gameObject.transform.position, allLevels.gameObject.transform.GetChild(System.Convert.ToInt32(levelNo) - 1).gameObject.transform.Find("Enemies").gameObject.transform.GetChild(i).gameObject.transform.rotation);
            levelResources.Add(enemy);
        }
        for (int i = 0; i < allLevels.gameObject.transform.GetChild(System.Convert.ToInt32(levelNo) - 1).gameObject.transform.Find("PickUp").gameObject.transform.Find("Health").gameObject.transform.childCount; i++)
        {
            GameObject health = Instantiate(healthRefrance, allLevels.gameObject.transform.GetChild(System.Convert.ToInt32(levelNo) - 1).gameObject.transform.Find("PickUp").gameObject.transform.Find("Health").gameObject.transform.GetChild(i).gameObject.transform.position, allLevels.gameObject.transform.GetChild(System.Convert.ToInt32(levelNo) - 1).gameObject.transform.Find("PickUp").gameObject.transform.Find("Health").gameObject.transform.GetChild(i).gameObject.transform.rotation);
            levelResources.Add(health);
        }
        for (int i = 0; i < allLevels.gameObject.transform.GetChild(System.Convert.ToInt32(levelNo) - 1).gameObject.transform.Find("PickUp").gameObject.transform.Find("Gun").gameObject.transform.childCount; i++)
        {
            GameObject gun = Instantiate(m4Refrance, allLevels.gameObject.transform.GetChild(System.Convert.ToInt32(levelNo) - 1).gameObject.transform.Find("PickUp").gameObject.transform.Find("Gun").gameObject.transform.GetChild(i).gameObject.transform.position, allLevels.gameObject.transform.GetChild(System.Convert.ToInt32(levelNo) - 1).gameObject.transform.Find("PickUp").gameObject.transform.Find("Gun").gameObject.transform.GetChild(i).gameObject.transform.rotation);
            levelResources.Add(gun);
        }
        for (int i = 0; i < allLevels.gameObject.transform.GetChild(System.Convert.ToInt32(levelNo) - 1).gameObject.transform.Find("PickUp").gameObject.transform.Find("Ammo").gameObject.transform.childCount; i++)
        {
            GameObject ammo = Instantiate(ammoRefrance, allLevels.gameObject.transform.GetChild(System.Convert.ToInt32(levelNo) - 1).gameObject.transform.Find("PickUp").gameObject.transform.Find("Ammo").gameObject.transform.GetChild(i).gameObject.transform.position, allLevels.gameObject.transform.GetChild(System.Convert.ToInt32(levelNo) - 1).gameObject.transform.Find("PickUp").gameObject.transform.Find("Ammo").gameObject.transform.GetChild(i).gameObject.transform.rotation);
            levelResources.Add(ammo);
        }
        for (int i = 0; i < allLevels.gameObject.transform.GetChild(System.Convert.ToInt32(levelNo) - 1).gameObject.transform.Find("PickUp").gameObject.transform.Find("Grenade").gameObject.transform.childCount; i++)
        {
            // Inside this loop the local named grenade hides the grenade field, so the field keeps
            // the weapon object.
            GameObject grenade = Instantiate(grenadeRefrance, allLevels.gameObject.transform.GetChild(System.Convert.ToInt32(levelNo) - 1).gameObject.transform.Find("PickUp").gameObject.transform.Find("Grenade").gameObject.transform.GetChild(i).gameObject.transform.position, allLevels.gameObject.transform.GetChild(System.Convert.ToInt32(levelNo) - 1).gameObject.transform.Find("PickUp").gameObject.transform.Find("Grenade").gameObject.transform.GetChild(i).gameObject.transform.rotation);
            levelResources.Add(grenade);
        }
        for (int i = 0; i < allLevels.gameObject.transform.GetChild(System.Convert.ToInt32(levelNo) - 1).gameObject.transform.Find("Objects").gameObject.transform.Find("Mine").gameObject.transform.childCount; i++)
        {
            GameObject mine = Instantiate(minefrance, allLevels.gameObject.transform.GetChild(System.Convert.ToInt32(levelNo) - 1).gameObject.transform.Find("Objects").gameObject.transform.Find("Mine").gameObject.transform.GetChild(i).gameObject.transform.position, allLevels.gameObject.transform.GetChild(System.Convert.ToInt32(levelNo) - 1).gameObject.transform.Find("Objects").gameObject.transform.Find("Mine").gameObject.transform.GetChild(i).gameObject.transform.rotation);
            levelResources.Add(mine);
        }
        for (int i = 0; i < allLevels.gameObject.transform.GetChild(System.Convert.ToInt32(levelNo) - 1).gameObject.transform.Find("Objects").gameObject.transform.Find("ExplosiveBarrel").gameObject.transform.childCount; i++)
        {
            GameObject barrel = Instantiate(explosiveBarrelRefrance, allLevels.gameObject.transform.GetChild(System.Convert.ToInt32(levelNo) - 1).gameObject.transform.Find("Objects").gameObject.transform.Find("ExplosiveBarrel").gameObject.transform.GetChild(i).gameObject.transform.position, allLevels.gameObject.transform.GetChild(System.Convert.ToInt32(levelNo) - 1).gameObject.transform.Find("Objects").gameObject.transform.Find("ExplosiveBarrel").gameObject.transform.GetChild(i).gameObject.transform.rotation);
            levelResources.Add(barrel);
        }
        // A destination point is spawned only in escape mode. Its trigger calls LevelComplete.
        if (GameData.instance.getSelectedLevelInformation(System.Convert.ToInt32(levelNo) - 1).escapeMode)
        {
            GameObject destinationPoint = Instantiate(destinationPointRefrance, allLevels.gameObject.transform.GetChild(System.Convert.ToInt32(levelNo) - 1).gameObject.transform.Find("DestinationPoint").gameObject.transform.position, allLevels.gameObject.transform.GetChild(System.Convert.ToInt32(levelNo) - 1).gameObject.transform.Find("DestinationPoint").gameObject.transform.rotation);
            levelResources.Add(destinationPoint);
        }
        string levelDescription = GameData.instance.getSelectedLevelInformation(System.Convert.ToInt32(levelNo) - 1).getLevelDescription();
        StopAllCoroutines();
        printTextCoroutine = StartCoroutine(typeMyMessage(levelDescription));
        Constant.instance.openInsertOP(0);
        Constant.instance.openInsertOP(1);
    }
    /// <summary>
    /// Starting from an empty text, this adds one character every 0.05 seconds of scaled time and
    /// plays the audio source for each one. A 40-character description takes about 2 seconds.
    /// Typing stalls while Time.timeScale is 0.
    /// </summary>
    IEnumerator typeMyMessage(string _message)
    {
        levelDescriptionText.text = string.Empty;
        foreach (char c in _message)
        {
            levelDescriptionText.text += c;
            audio.Play();
            yield return new WaitForSeconds(0.05f);
        }
        StopCoroutine(printTextCoroutine);
    }
    /// <summary>
    /// Typing stops and the panel hides, leaving any partly typed text in place.
    /// </summary>
    public void ObjectiveContinue()
    {
        StopCoroutine(printTextCoroutine);
        levelObjective.gameObject.SetActive(false);
    }
    /// <summary>
    /// Reopening restarts the typing from an empty text rather than continuing it.
    /// </summary>
    public void ShowObjective()
    {
        levelObjective.gameObject.SetActive(true);
        string levelDescription = GameData.instance.getSelectedLevelInformation(System.Convert.ToInt32(levelNo) - 1).getLevelDescription();
        StopCoroutine(printTextCoroutine);
        printTextCoroutine = StartCoroutine(typeMyMessage(levelDescription));
    }
    void Update()
    {
        // Each frame the counts are read from whichever weapon PlayerWeapons currently reports.
        bulletsAmmoCountText.text = Convert.ToString(player.gameObject.transform.Find("FPS Weapons").gameObject.transform.GetComponent<PlayerWeapons>().CurrentWeaponBehaviorComponent.ammo);
        bulletsLeftCountText.text = Convert.ToString(player.gameObject.transform.Find("FPS Weapons").gameObject.transform.GetComponent<PlayerWeapons>().CurrentWeaponBehaviorComponent.bulletsLeft);
        grenadeText.text = Convert.ToString(grenade.transform.GetComponent<WeaponBehavior>().ammo);
        // At 80 or more hit points the health-pack button is hidden; this method only ever hides
        // it.
        if (player.gameObject.transform.Find("FPS Player").gameObject.transform.GetComponent<FPSPlayer>().hitPoints < 80)
        {
        }
        else
        {
            healthPackButton.gameObject.SetActive(false);
        }
        // Above 90 hit points regeneration is switched off; nothing in this class switches it back
        // on.
        if (player.gameObject.transform.Find("FPS Player").gameObject.transform.GetComponent<FPSPlayer>().hitPoints > 90)
        {
            player.gameObject.transform.Find("FPS Player").gameObject.transform.GetComponent<FPSPlayer>().regenerateHealth = false;
        }
    }
    public void HealthPackAds()
    {

    }
    /// <summary>
    /// Setting the time scale to 0 also freezes scaled-time coroutines such as the description
    /// typing.
    /// </summary>
    public void PauseGame()
    {
        forward = true;
        Time.timeScale = 0f;//游戏暂停，时间不走
        gameUi.gameObject.SetActive(false);
        pauseScreen.gameObject.SetActive(true);
        Debug.Log("插屏 暂停");
        Constant.instance.openInsertOP(5);
        Constant.instance.openInsertOP(0);
        Constant.instance.openInsertOP(1);
        openInsert();
    }
    public void ResumeGame()
    {
        forward = false;
        Time.timeScale = 1;//游戏继续，时间恢复正常
        gameUi.gameObject.SetActive(true);
        pauseScreen.gameObject.SetActive(false);
        Constant.instance.openInsertOP(0);
        Constant.instance.openInsertOP(1);
    }
    /// <summary>
    /// The result screen appears after WaitForFaildScreen's two-second delay. The coroutine is
    /// started by its name string, so renaming the method breaks this call.
    /// </summary>
    public void LevelFaild()
    {
        forward = true;
        lvlfailedsound.SetActive(true);
        bgsound.SetActive(false);
        StartCoroutine("WaitForFaildScreen");
        Debug.Log("插屏 失败");
        openInsert();
        Constant.instance.openInsertOP(5);
        Constant.instance.openInsertOP(0);
        Constant.instance.openInsertOP(1);
    }
    /// <summary>
    /// This is reached from the DestinationPoint trigger. It follows the same flow as a failure,
    /// but its delayed coroutine also saves progress.
    /// </summary>
    public void LevelComplete()
    {
        forward = true;
        lvlcompletesound.SetActive(true);
        bgsound.SetActive(false);
        StartCoroutine("WaitForCompleteScreen");
        Debug.Log("插屏 胜利");

        openInsert();
        Constant.instance.openInsertOP(5);
        Constant.instance.openInsertOP(0);
        Constant.instance.openInsertOP(1);
    }
    /// <summary>
    /// The time scale is restored before loading, because the menu scene would otherwise inherit a
    /// stopped clock.
    /// </summary>
    public void GoToMainMenu()
    {
        Time.timeScale = 1;//游戏继续
        loadingScreen.gameObject.SetActive(true);
        StartCoroutine(LoadAsynchronously("Menu"));
        Debug.Log("banner 离开游戏");
        Constant.instance.openInsertOP(0);
        Constant.instance.openInsertOP(1);
        destroyBanner();
    }
    /// <summary>
    /// Reloading the active scene makes Awake read the same saved level again.
    /// </summary>
    public void LevelRestart()
    {
        pauseScreen.gameObject.SetActive(false);
        levelFaildScreen.gameObject.SetActive(false);
        loadingScreen.gameObject.SetActive(true);
        StartCoroutine(LoadAsynchronously(SceneManager.GetActiveScene().name));
    }
    public void NextLevel()
    {
        levelCompleteScreen.gameObject.SetActive(false);
        loadingScreen.gameObject.SetActive(true);
        // The next number is stored only if that level exists. With 10 levels, "04" becomes "05",
        // while "10" stays "10" and replays. The "00" format matches the parse in Awake.
        int nextLevelNo = System.Convert.ToInt32(levelNo);
        if (nextLevelNo + 1 <= allLevels.gameObject.transform.childCount)
        {
            nextLevelNo = nextLevelNo + 1;
        }
        PlayerPrefs.SetString(StaticKey.LevelToPlay, nextLevelNo.ToString("00"));
        StartCoroutine(LoadAsynchronously(SceneManager.GetActiveScene().name));
    }
    /// <summary>
    /// Destroys every object spawned in Awake. The level hierarchy and the player are untouched.
    /// </summary>
    IEnumerator DestroyLevelResources()
    {
        yield return new WaitForSeconds(0.00f);
        foreach (GameObject go in levelResources)
        {
            Destroy(go);
        }
    }
    void PlayerUiDisable()
    {
        player.gameObject.transform.Find("FPS Player").gameObject.GetComponent<FPSPlayer>().painFadeObj.gameObject.SetActive(false);
        player.gameObject.transform.Find("FPS Player").gameObject.GetComponent<FPSPlayer>().crosshairUiObj.gameObject.SetActive(false);
        player.gameObject.transform.Find("FPS Player").gameObject.GetComponent<FPSPlayer>().hitmarkerUiObj.gameObject.SetActive(false);
    }
    /// <summary>
    /// This yields once per frame, which does not depend on Time.timeScale, so it also runs when
    /// started from a stopped result screen.
    /// </summary>
    IEnumerator LoadAsynchronously(string sceneName)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneName);
        while (!operation.isDone)
        {
            // Unity's load progress stops at 0.9 until the scene activates, so it is rescaled to
            // 0–1. A raw 0.45 becomes 0.5.
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            slider.value = progress;
            int progressValue = (int)(progress * 100f);
            if (progressValue > 0)

            {
                // Any non-zero percent is shown one lower, so the text peaks at "99 %". For
                // example, 0.5 gives 50, shown as "49 %".
                progressText.text = (progressValue - 1) + " %";
            }
            else
            {
                progressText.text = progressValue + " %";
            }
            yield return null;
        }
    }
    /// <summary>
    /// The two seconds are scaled time. After them, spawned objects are destroyed, time stops, the
    /// HUD and player overlays hide, progress is saved and the complete screen shows.
    /// </summary>
    IEnumerator WaitForCompleteScreen()
    {
        yield return new WaitForSeconds(2.0f);
        StartCoroutine("DestroyLevelResources");

        Time.timeScale = 0f;//游戏暂停，时间不走
        gameUi.gameObject.SetActive(false);
        PlayerUiDisable();
        int completedLevelNo = System.Convert.ToInt32(levelNo);
        // Progress is saved only when a further level exists; the stored value is the highest
        // level completed so far.
        if (completedLevelNo + 1 <= allLevels.gameObject.transform.childCount)
        {
            // For example, finishing level 3 with 5 already stored keeps 5, and finishing level 6
            // stores 6.
            PlayerPrefs.SetInt(StaticKey.LevelCompleteByUser, Mathf.Max(completedLevelNo, PlayerPrefs.GetInt(StaticKey.LevelCompleteByUser, 0)));
        }
        levelCompleteScreen.gameObject.SetActive(true);
    }
    /// <summary>
    /// Same sequence as the complete screen, without saving progress.
    /// </summary>
    IEnumerator WaitForFaildScreen()
    {
        yield return new WaitForSeconds(2.0f);
        StartCoroutine("DestroyLevelResources");

        Time.timeScale = 0f;//游戏暂停，时间不走
        gameUi.gameObject.SetActive(false);
        PlayerUiDisable();
        levelFaildScreen.gameObject.SetActive(true);
    }

    /// <summary>
    /// Restores the purchased guns and shows the reload button only when the player owns at least
    /// one of them.
    /// </summary>
    void CheckPlayerWeapon()
    {
        gunReloadButton.gameObject.SetActive(false);
        // Each flag is an int in PlayerPrefs. Convert.ToBoolean treats any non-zero value as
        // owned, and a missing key reads as 0, meaning not owned.
        mp5.gameObject.transform.GetComponent<WeaponBehavior>().haveWeapon = Convert.ToBoolean(PlayerPrefs.GetInt(StaticKey.Product_MP5, 0));
        shootGun.gameObject.transform.GetComponent<WeaponBehavior>().haveWeapon = Convert.ToBoolean(PlayerPrefs.GetInt(StaticKey.Product_ShootGun, 0));
        ak47.gameObject.transform.GetComponent<WeaponBehavior>().haveWeapon = Convert.ToBoolean(PlayerPrefs.GetInt(StaticKey.Product_AK47, 0));
        if (Convert.ToBoolean(PlayerPrefs.GetInt(StaticKey.Product_MP5, 0)) ||
            Convert.ToBoolean(PlayerPrefs.GetInt(StaticKey.Product_ShootGun, 0)) ||
            Convert.ToBoolean(PlayerPrefs.GetInt(StaticKey.Product_AK47, 0)))
        {
            gunReloadButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Reloads whatever weapon PlayerWeapons currently reports.
    /// </summary>
    public void WeaponReload()
    {
        player.gameObject.transform.Find("FPS Weapons").gameObject.transform.GetComponent<PlayerWeapons>().CurrentWeaponBehaviorComponent.WeaponReload();
    }  
    public void openInsert()
    {
    }
    public void destroyBanner()
    {
    }

}
