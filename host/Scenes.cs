// The host's scenes, built in code in place of the engine's scene files: every field that the
// scripts read is set. Art, models and sound clips are left out.
using System.Linq;
using LevelDataType;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each method here builds one scene's objects. Engine.Load runs it with Engine.building set, so no
/// Awake or OnEnable fires while it runs, and the root objects are woken together once it returns.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Entries are assigned by key, so Host.Boot can call this before every load without a
    /// duplicate-key error.
    /// </summary>
    public static void Register()
    {
        // Splash gets an empty Canvas, so Host.Screen prints just the scene line, and a root
        // object carrying the Health component.
        SceneManager.scenes["Splash"] = () => { Obj("Canvas"); Add<Health>("Health", null); };
        SceneManager.scenes["Loading"] = Loading;
        SceneManager.scenes["Menu"] = Menu;
        SceneManager.scenes["Game"] = Game;
    }

    // Between them the levels use every mode flag.
    static LevelInformation[] Levels() => new[]
    {
        new LevelInformation { levelNo = "01", levelDescription = "Clear the village.", levelM4Ammo = 120, levelGrenadeAmmo = 3 },
        new LevelInformation { levelNo = "02", levelDescription = "Snipe the guards.", levelGrenadeAmmo = 2, sniperMode = true, lowHealth = true },
        new LevelInformation { levelNo = "03", levelDescription = "Reach the truck.", levelM4Ammo = 90, levelGrenadeAmmo = 2, premiumWeapon = true, escapeMode = true },
        new LevelInformation { levelNo = "04", levelDescription = "Blow up the bridge.", levelGrenadeAmmo = 5, grenadeMode = true },
        new LevelInformation { levelNo = "05", levelDescription = "Escape the base.", noWeapons = true, escapeMode = true },
    };

    /// <summary>
    /// The object gets a RectTransform, which takes the place of its Transform, so the casts to
    /// RectTransform in Loading and Menu hold for any object made here.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent) go.transform.parent = parent.transform;
        // Passing false hides the object and everything under it from GameObject.Find, Host.Screen
        // and the frame loop's Start and Update until it is activated.
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent, bool active = true) where T : Component, new() => Obj(name, parent, active).AddComponent<T>();

    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// The caption sits in a child named Text, so Host.Screen prints it indented one level under
    /// the button's own line.
    /// </summary>
    static GameObject Btn(string name, GameObject parent, string caption, bool active = true)
    {
        var button = Add<Button>(name, parent, active).gameObject;
        Label("Text", button, caption);
        return button;
    }

    static Slider Bar(string name, GameObject parent, float max)
    {
        var bar = Add<Slider>(name, parent);
        bar.maxValue = max;
        return bar;
    }

    // Empty markers: the scripts read their positions.
    static void Marks(string name, GameObject parent, int count)
    {
        var group = Obj(name, parent);
        // Children are named by index and spaced 5 units apart along x in world space, whatever
        // the parent's position: Marks("Mine", objects, 3) gives Mine0, Mine1 and Mine2 at x 0, 5
        // and 10.
        for (int i = 0; i < count; i++) Obj(name + i, group).transform.position = new Vector3(i * 5, 0, 0);
    }

    /// <summary>
    /// Pickups are tagged Usable and carry a non-trigger Collider. Against the player's Collider,
    /// which is not a trigger either, Host's touch command sends OnCollisionEnter rather than
    /// OnTriggerEnter.
    /// </summary>
    static GameObject Pickup(string name, GameObject parent)
    {
        var go = Obj(name, parent);
        go.tag = "Usable";
        go.AddComponent<Collider>();
        go.AddComponent<ItemRotate>().rotate = true;
        return go;
    }

    static void Loading()
    {
        // Loading hangs under the Canvas, so Host.Screen lists it with its LoadingBar and the
        // bar's value.
        var loading = Add<Loading>("Loading", Obj("Canvas"));
        loading.loadingfill = Bar("LoadingBar", loading.gameObject, 100);
        loading.rectComponent = (RectTransform)loading.transform;
        loading.waitForSecond = 3;
    }

    static void Menu()
    {
        Add<GameData>("GameData", null).allLevelInformation = Levels();
        Add<EventSystem>("EventSystem", null);
        Add<MyButtonClick>("MyButtonClick", null);
        var canvas = Obj("Canvas");
        var menu = Add<Menu>("Menu", null);
        menu.gameObject.AddComponent<AudioSource>();

        menu.menuScreen = Obj("MenuScreen", canvas);
        Btn("Play", menu.menuScreen, "Play");
        Btn("Shop", menu.menuScreen, "Shop");
        menu.aK47Button = Btn("AK47", menu.menuScreen, "Free AK47");
        menu.rewardedVideoText = Label("RewardedVideo", menu.menuScreen);
        menu.exitScreen = Obj("ExitScreen", canvas);
        Label("Question", menu.exitScreen, "Quit?");

        menu.levelScreen = Obj("LevelScreen", canvas);
        // LevelList's content is its Content child, and the level buttons below are children of
        // that, which is the layout ScrollRectFocus.SnapTo works on.
        menu.scrollRectFocus = Add<ScrollRectFocus>("LevelList", menu.levelScreen);
        menu.levelScreenContent = Obj("Content", menu.scrollRectFocus.gameObject);
        menu.scrollRectFocus.content = (RectTransform)menu.levelScreenContent.transform;
        // There are five buttons, 200 apart in anchoredPosition: SnapTo on button 03, at x 400,
        // moves the content to x -400.
        for (int i = 0; i < 5; i++)
        {
            // ToString("00") names the buttons 01 to 05, the same strings as the levelNo values
            // from Levels().
            var level = Btn((i + 1).ToString("00"), menu.levelScreenContent, "Level " + (i + 1));
            level.tag = "Level No";
            ((RectTransform)level.transform).anchoredPosition = new Vector2(i * 200, 0);
        }
        menu.levelDescriptionText = Label("LevelDescription", menu.levelScreen);
        Btn("Start", menu.levelScreen, "Start");

        menu.shopScreen = Obj("ShopScreen", canvas);
        var item = Add<ItemInfo>("ShopItem", menu.shopScreen);
        item.title = "AK47";
        item.price = 1.99f;
        Label("Title", item.gameObject);
        Label("Price", item.gameObject);
        Btn("Buy", item.gameObject, "Buy");

        menu.loadingScreen = Obj("LoadingScreen", canvas);
        // The one loading bar is assigned to both slidermenu and slider, so both fields point to
        // the same Slider.
        menu.slidermenu = menu.slider = Bar("LoadingBar", menu.loadingScreen, 100);
        menu.progressText = Label("Progress", menu.loadingScreen);
        menu.rewardScreen = Obj("RewardScreen", canvas);
        Label("Reward", menu.rewardScreen, "Reward received");
        // RewardLevelScreen alone among the menu screens starts inactive. The others are all
        // active when the scene starts.
        menu.rewardLevelScreen = Obj("RewardLevelScreen", canvas, false);
        Label("Reward", menu.rewardLevelScreen, "Level unlocked");
    }

    static void Game()
    {
        var canvas = Obj("Canvas");
        var gm = Add<GameManager>("GameManager", null);
        gm.gameObject.AddComponent<AudioSource>();

        // Player is a root object. The FPS Player, its weapon slots and the cameras are built as
        // its children.
        gm.player = Obj("Player");
        var fps = Add<FPSPlayer>("FPS Player", gm.player);
        fps.gameObject.AddComponent<PickUpItems>();
        fps.gameObject.AddComponent<Collider>();
        fps.regenerateHealth = true;
        fps.painFadeObj = Obj("PainFade", canvas);
        fps.crosshairUiObj = Obj("Crosshair", canvas);
        fps.hitmarkerUiObj = Obj("Hitmarker", canvas);
        var slots = Obj("FPS Weapons", gm.player);
        // PlayerWeapons.Start reads its children in order as slots, so with firstWeapon at its
        // default 0 it takes Knife, the first one created below.
        slots.AddComponent<PlayerWeapons>();
        var weapons = new[] { "Knife", "Pistol", "GrenadeWeapon", "ShootGun", "MP5", "AK47", "M4", "Sniper" }.Select(n =>
        {
            var weapon = Add<WeaponBehavior>(n, slots);
            // Every weapon starts with 60 spare rounds and a full 30-round clip. After 10 shots,
            // WeaponReload takes min(30 − 20, 60) = 10, leaving 30 in the clip and 50 spare.
            weapon.ammo = 60;
            weapon.bulletsLeft = weapon.bulletsPerClip = 30;
            return weapon.gameObject;
        }).ToArray();
        // The indexes follow the name list above: Knife and Pistol, at 0 and 1, get no GameManager
        // field.
        gm.grenade = weapons[2];
        gm.shootGun = weapons[3];
        gm.mp5 = weapons[4];
        gm.ak47 = weapons[5];
        gm.m4 = weapons[6];
        gm.sniper = weapons[7];
        gm.cam = Add<Camera>("Main Camera", gm.player).gameObject;
        gm.camWeapon = Add<Camera>("Weapon Camera", gm.cam).gameObject;

        gm.allLevels = Obj("Levels");
        // There are five levels, Level1 to Level5, each 100 units further along x and all built
        // active. Level n gets n + 1 enemy markers, from 2 up to 6.
        for (int n = 0; n < 5; n++)
        {
            var level = Obj("Level" + (n + 1), gm.allLevels);
            level.transform.position = new Vector3(n * 100, 0, 0);
            Obj("Player", level).transform.position = new Vector3(n * 100, 1, 0);
            Marks("Enemies", level, n + 2);
            // The AI sits on an object named NPC inside MaleSoldierNPC_Walk, and the WaitPoint
            // below holds a reference to it.
            var npc = Add<AI>("NPC", Obj("MaleSoldierNPC_Walk", level));
            npc.gameObject.AddComponent<Collider>();
            npc.pickNextDestDist = 5;
            var waitPoint = Add<WaitOnPoint>("WaitPoint", level);
            waitPoint.npcAi = npc;
            // WaitPoint's Collider is a trigger, so a host touch between it and the FPS Player
            // sends each side OnTriggerEnter. The names repeat in every level, so GameObject.Find
            // resolves WaitPoint to Level1's, the first one created.
            waitPoint.gameObject.AddComponent<Collider>().isTrigger = true;
            // PickUp holds the markers Health0–1, Gun0, Ammo0–1 and Grenade0. Objects holds
            // Mine0–2 and ExplosiveBarrel0–1.
            var pickUp = Obj("PickUp", level);
            Marks("Health", pickUp, 2);
            Marks("Gun", pickUp, 1);
            Marks("Ammo", pickUp, 2);
            Marks("Grenade", pickUp, 1);
            var objects = Obj("Objects", level);
            Marks("Mine", objects, 3);
            Marks("ExplosiveBarrel", objects, 2);
            Obj("DestinationPoint", level).transform.position = new Vector3(n * 100, 0, 50);
        }

        // Prefabs sit under an inactive object, out of play; their clones are active.
        var prefabs = Obj("Prefabs", null, false);
        // Range(1, 6) yields 1 to 6, so enemyRefrance holds Enemy1 to Enemy6 at indexes 0 to 5.
        gm.enemyRefrance = Enumerable.Range(1, 6).Select(i => Obj("Enemy" + i, prefabs)).ToArray();
        gm.healthRefrance = Pickup("Pickup_Health", prefabs);
        gm.ammoRefrance = Pickup("Pickup_Ammo", prefabs);
        gm.grenadeRefrance = Pickup("Pickup_Grenade", prefabs);
        gm.m4Refrance = Pickup("Pickup_M4", prefabs);
        gm.minefrance = Obj("LandMine", prefabs);
        gm.explosiveBarrelRefrance = Obj("Barrel", prefabs);
        // EscapePoint's trigger Collider makes a host touch against one of its active clones send
        // OnTriggerEnter, the same as WaitPoint.
        gm.destinationPointRefrance = Add<DestinationPoint>("EscapePoint", prefabs).gameObject;
        gm.destinationPointRefrance.AddComponent<Collider>().isTrigger = true;

        gm.bgsound = Add<AudioSource>("BgSound", null).gameObject;
        gm.lvlcompletesound = Add<AudioSource>("CompleteSound", null, false).gameObject;
        gm.lvlfailedsound = Add<AudioSource>("FailedSound", null, false).gameObject;
        gm.pausepanelsound = Add<AudioSource>("PauseSound", null, false).gameObject;

        gm.gameUi = Obj("GameUI", canvas);
        gm.levelEnemyCountText = Label("EnemyCount", gm.gameUi);
        gm.bulletsAmmoCountText = Label("AmmoCount", gm.gameUi);
        gm.bulletsLeftCountText = Label("ClipCount", gm.gameUi);
        gm.grenadeText = Label("GrenadeCount", gm.gameUi);
        gm.joystick = Obj("Joystick", gm.gameUi);
        // Fire starts inactive, so Host.Screen omits it and the select and touch commands cannot
        // find it until it is activated.
        gm.fireButton = Btn("Fire", gm.gameUi, "Fire", false);
        gm.gunReloadButton = Btn("Reload", gm.gameUi, "Reload");
        gm.healthPackButton = Btn("HealthPack", gm.gameUi, "Health pack");
        var hits = Add<HitAnalyser>("HitAnalyser", gm.gameUi);
        // HitAnalyser and HitControler point at each other: hits.Obj is the HitControler's object,
        // hitAna leads back, and both labels hang under that object.
        hits.Obj = Add<HitControler>("HitControler", hits.gameObject).gameObject;
        hits.Obj.GetComponent<HitControler>().hitAna = hits;
        hits.hitPointName = Label("HitPoint", hits.Obj);
        hits.scoreValue = Label("Score", hits.Obj);

        gm.levelObjective = Obj("Objective", canvas);
        gm.levelDescriptionText = Label("ObjectiveText", gm.levelObjective);
        // The complete, failed, pause and loading screens start inactive, hidden from Host.Screen
        // until activated.
        gm.levelCompleteScreen = Obj("CompleteScreen", canvas, false);
        Label("Title", gm.levelCompleteScreen, "Level complete");
        gm.levelFaildScreen = Obj("FailedScreen", canvas, false);
        Label("Title", gm.levelFaildScreen, "Level failed");
        gm.pauseScreen = Obj("PauseScreen", canvas, false);
        var sound = Add<Sound>("Sound", gm.pauseScreen);
        sound.SoundText = Label("SoundText", sound.gameObject);
        sound.BgSound = gm.bgsound;
        sound.PauseSound = gm.pausepanelsound;
        gm.loadingScreen = Obj("LoadingScreen", canvas, false);
        // This loading bar's maximum is 1, where the menu's is 100.
        gm.slider = Bar("LoadingBar", gm.loadingScreen, 1);
        gm.progressText = Label("Progress", gm.loadingScreen);
    }
}
