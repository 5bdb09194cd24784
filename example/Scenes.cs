// The engine's part of a run: builds the menu and the level (scene 1) as Unity would load them,
// with their inspector values, private [SerializeField] fields included. Tests build through it too.
using System.Collections.Generic;
using System.Reflection;
using CycleController;
using UnityEngine;
using UnityEngine.UI;

namespace Example;

/// <summary>
/// Handles to the menu objects and components that BuildMenu creates. The host drives buttons
/// through mainScene and busSelection, and the rest stays reachable for checks.
/// </summary>
public class Menu
{
    public GameObject root, mainPnl, levelPnl, adPnl, okButton, videoAdButton;
    public MainScene mainScene;
    public BusSelection busSelection;
    public Image lockImage, titleBG, txt1, txt2, boostButton;
    public Camera camera;
    public Transform[] bikePositions;
}

/// <summary>
/// Handles to scene 1 as BuildLevel builds it. Program presses the touch controls, sets the wheel
/// rpm and reports triggers and collisions through these fields.
/// </summary>
public class Level
{
    public GameObject player;
    public CycleController.CycleController controller;
    public Rigidbody body;
    public Animator animator;
    public AudioSource audio;
    public CapsuleCollider capsule;
    public WheelCollider frontWheel, backWheel;
    public CycleMobileUI race, brake, boost, left, right;
    public RCCCarCamera camera;
    public Material[] skins;
    public Renderer rider;
    public LevelManager levelManager;
    public UIBoost boostPad;
    public Barrel barrel;
    public Collider obstacle;
    public RockController rocks;
    public FinishLine finish;
}

public static class Scenes
{
    /// <summary>
    /// Counts, not indexes. BuildMenu makes 8 + levels list children, which is 18. BuildLevel makes
    /// levels + 1 children and start points, which is 11, so that index equals the level number
    /// from 0 to 10.
    /// </summary>
    public const int levels = 10, bikes = 3;

    /// <summary>Sets an inspector field, private ones too.</summary>
    public static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// Parents the object first and sets its position afterwards. Because SetParent keeps the world
    /// pose, the position given is a world position. For example, SpawnPoint at (0, 4, 500) under
    /// Finish at (0, 0, 500) ends with local position (0, 4, 0). A null parent makes a root object.
    /// </summary>
    private static GameObject Child(string name, Transform parent, Vector3 position = default)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent);
        child.transform.position = position;
        return child;
    }

    private static Image Picture(string name, Transform parent, bool hidden = false)
    {
        var picture = new GameObject(name);
        // The RectTransform has to come before SetParent: adding it swaps out the object's
        // Transform, and a parent set on the old Transform would not carry over.
        picture.AddComponent<RectTransform>().SetParent(parent);
        var image = picture.AddComponent<Image>();
        // Hidden means both fully transparent and scaled to zero.
        if (hidden)
        {
            image.color = new Color(1, 1, 1, 0);
            image.transform.localScale = Vector3.zero;
        }
        return image;
    }

    /// <summary>The root's children: main panel, bike panel, level panel, exit panel, ad panel, title, boost button.</summary>
    public static Menu BuildMenu()
    {
        // The root carries UIAC, which scales panels in or hides them, and later MainScene. The
        // panels are its direct children.
        var m = new Menu { root = new GameObject("Menu") };
        Transform root = m.root.transform;
        m.root.AddComponent<UIAC>();
        m.mainPnl = Child("MainPnl", root);
        var busPnl = Child("BusPnl", root);
        m.levelPnl = Child("LevelSelectionPnl", root);
        var exitPnl = Child("ExitPnl", root);
        m.adPnl = Child("AdPnl", root);
        // The level buttons' first child holds eight items, then one lock a level.
        var items = Child("Levels", m.levelPnl.transform);
        // Indexes 0 to 7 become Item 0 to Item 7. Indexes 8 to 17 become Lock 1 to Lock 10, so
        // lock names count from 1 (i - 7).
        for (int i = 0; i < 8 + levels; i++)
            Child(i < 8 ? "Item " + i : "Lock " + (i - 7), items.transform);
        // These panels start inactive, so the player loop skips every behaviour under them until
        // they are activated. The main and bike panels stay active.
        m.levelPnl.SetActive(false);
        exitPnl.SetActive(false);
        m.adPnl.SetActive(false);

        // Start runs only at the first PlayerLoop frame, so the fields set after AddComponent here
        // are in place before it runs.
        m.mainScene = m.root.AddComponent<MainScene>();
        m.mainScene.MainPnl = m.mainPnl;
        m.mainScene.ExitPnl = exitPnl;
        m.mainScene.LevelSelectionPnl = m.levelPnl;

        m.camera = Child("Main Camera", null).AddComponent<Camera>();
        m.bikePositions = new Transform[bikes];
        var details = new busDetail[bikes];
        for (int i = 0; i < bikes; i++)
        {
            // Bike slots sit 5 apart on x, so bike 2 is at (10, 1, -4). Each id equals its index,
            // and only bike 0 starts unlocked.
            m.bikePositions[i] = Child("Bike " + i, null, new Vector3(i * 5, 1, -4)).transform;
            details[i] = new busDetail { id = i, isUnlock = i == 0 };
        }
        // Lock, OK and VideoAd are children of the bike panel, so deactivating that panel also
        // takes them out of the player loop.
        m.lockImage = Picture("Lock", busPnl.transform);
        m.okButton = Child("OK", busPnl.transform);
        m.videoAdButton = Child("VideoAd", busPnl.transform);
        m.busSelection = busPnl.AddComponent<BusSelection>();
        m.busSelection.postion = m.bikePositions;
        m.busSelection.mainCamera = m.camera;
        m.busSelection._busDetail = details;
        m.busSelection.adPnl = m.adPnl;
        m.busSelection.Lock = m.lockImage;
        m.busSelection.OKbutton = m.okButton;
        m.busSelection.VideoAdButton = m.videoAdButton;

        // The title background and its two texts all start hidden. The texts are children of the
        // background.
        m.titleBG = Picture("TitleBG", root, true);
        m.txt1 = Picture("Txt1", m.titleBG.transform, true);
        m.txt2 = Picture("Txt2", m.titleBG.transform, true);
        var title = m.titleBG.gameObject.AddComponent<MainTest>();
        title.titleBG = m.titleBG;
        title.txt1 = m.txt1;
        title.txt2 = m.txt2;
        title.speed = 90;

        // Stays visible. DOTweenTest points at the image on its own object.
        m.boostButton = Picture("BoostButton", root);
        m.boostButton.gameObject.AddComponent<DOTweenTest>().boostBnt = m.boostButton;
        return m;
    }

    /// <summary>Scene 1: one level child and start point a level number (0 included), the rider and the track's objects.</summary>
    public static Level BuildLevel()
    {
        var l = new Level();
        // One inactive child per level number goes under Levels. The start points are root objects
        // listed in LevelManager.position.
        var manager = new GameObject("Levels");
        l.levelManager = manager.AddComponent<LevelManager>();
        l.levelManager.position = new Transform[levels + 1];
        for (int i = 0; i <= levels; i++)
        {
            Child("Level " + i, manager.transform).SetActive(false);
            // Start i sits at z = 100 i with a yaw of 10 i degrees, so start 3 is at (0, 0, 300)
            // facing 30 degrees.
            l.levelManager.position[i] = Child("Start " + i, null, new Vector3(0, 0, i * 100)).transform;
            l.levelManager.position[i].rotation = Quaternion.Euler(0, i * 10, 0);
        }

        l.player = new GameObject("Player") { tag = "Player" };
        Transform player = l.player.transform;
        l.body = l.player.AddComponent<Rigidbody>();
        l.audio = l.player.AddComponent<AudioSource>();
        l.capsule = l.player.AddComponent<CapsuleCollider>();
        l.animator = l.player.AddComponent<Animator>();
        // The wheels sit 0.6 ahead and 0.6 behind. Their radius equals their 0.35 height, so each
        // wheel's bottom is level with the player's origin.
        l.frontWheel = Child("FrontWheel", player, new Vector3(0, 0.35f, 0.6f)).AddComponent<WheelCollider>();
        l.backWheel = Child("BackWheel", player, new Vector3(0, 0.35f, -0.6f)).AddComponent<WheelCollider>();
        l.frontWheel.radius = l.backWheel.radius = 0.35f;
        // Pairs each wheel collider with a mesh transform. The meshes sit at the player's origin.
        // This single entry becomes the controller's private wheels list.
        var wheel = new WheelInfo
        {
            frontWheelCollider = l.frontWheel,
            backWheelCollider = l.backWheel,
            frontWheelTransforms = Child("FrontWheelMesh", player).transform,
            backWheelTransforms = Child("BackWheelMesh", player).transform
        };
        var canvas = Child("Canvas", null).transform;
        // Each touch control is a child of a root Canvas carrying one CycleMobileUI.
        CycleMobileUI Button(string name) => Child(name, canvas).AddComponent<CycleMobileUI>();
        l.race = Button("Race");
        l.brake = Button("Brake");
        l.boost = Button("Boost");
        l.left = Button("Left");
        l.right = Button("Right");

        l.controller = l.player.AddComponent<CycleController.CycleController>();
        l.controller.isMobile = true;
        // MobileUI takes the buttons' GameObjects, not their CycleMobileUI components.
        l.controller._MobileUI = new CycleController.CycleController.MobileUI
        {
            _raceButton = l.race.gameObject,
            _brakeButton = l.brake.gameObject,
            _boosting = l.boost.gameObject,
            _leftTrun = l.left.gameObject,
            _rightTrun = l.right.gameObject
        };
        // Sets private fields by name. A misspelled name makes GetField return null, so SetValue
        // throws a NullReferenceException.
        Set(l.controller, "wheels", new List<WheelInfo> { wheel });
        Set(l.controller, "_cycleSetting", new Setting { MaxSpeed = 20, PadelPower = 100, RPM = 500, brake = 50, maxSpeedSteerAngel = 10, minSpeedSteerAngel = 30, MaxSpeedforMaxSteer = 50, rotationSpeed = 5 });
        Set(l.controller, "COM", Child("COM", player).transform);
        Set(l.controller, "_Animator", l.animator);
        Set(l.controller, "soundCrash", new AudioClip { name = "Crash" });

        // A root object behind and above the start that follows the player transform.
        l.camera = Child("Camera", null, new Vector3(0, 3, -5)).AddComponent<RCCCarCamera>();
        l.camera.playerCar = player;
        // One material per bike, named Skin 0 to Skin 2. Cycle receives the camera, these skins
        // and the Body child that holds the renderer.
        l.skins = new Material[bikes];
        for (int i = 0; i < bikes; i++)
            l.skins[i] = new Material { name = "Skin " + i };
        l.rider = Child("Body", player).AddComponent<Renderer>();
        var cycle = l.player.AddComponent<Cycle>();
        cycle.camera = l.camera;
        cycle._CycMat = l.skins;
        cycle._body = l.rider.gameObject;

        // Track objects lie along z: boost pad at 150, barrel at 200, obstacle at 250, rocks at
        // 300 and finish at 500. Program reports touches with SendMessage, so these positions
        // trigger nothing by themselves.
        l.boostPad = Child("BoostPad", null, new Vector3(0, 0, 150)).AddComponent<UIBoost>();
        var barrel = Child("Barrel", null, new Vector3(0, 0, 200));
        // The Barrel shares its object with a Rigidbody and a CapsuleCollider.
        barrel.AddComponent<Rigidbody>();
        barrel.AddComponent<CapsuleCollider>();
        l.barrel = barrel.AddComponent<Barrel>();
        var obstacle = Child("Obstacle", null, new Vector3(0, 0, 250));
        // The obstacle carries only a GameOver tag and a collider, with no script of its own.
        obstacle.tag = "GameOver";
        l.obstacle = obstacle.AddComponent<CapsuleCollider>();

        l.rocks = Child("Rocks", null).AddComponent<RockController>();
        l.rocks.startTime = 3;
        l.rocks.cooldownTime = 2;
        l.rocks.rock = new GameObject[2];
        l.rocks.rockPosi = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            // Two drop points sit 20 up at z 300, 3 apart on x. Each rock starts inactive with a
            // Rigidbody.
            l.rocks.rockPosi[i] = Child("RockPoint " + i, null, new Vector3(i * 3, 20, 300)).transform;
            l.rocks.rock[i] = Child("Rock " + i, null);
            l.rocks.rock[i].AddComponent<Rigidbody>();
            l.rocks.rock[i].SetActive(false);
        }

        var finish = Child("Finish", null, new Vector3(0, 0, 500));
        l.finish = finish.AddComponent<FinishLine>();
        // The firework is a root object, not a child of Finish.
        l.finish.fireWork = new GameObject("Firework");
        // These children are placed in world coordinates: the spawn point 4 above the line, the
        // camera 8 to the side, 5 up and 10 before it, and LookMe 1 up.
        l.finish._spawnPoint = Child("SpawnPoint", finish.transform, new Vector3(0, 4, 500)).transform;
        l.finish._cameraPos = Child("CameraPos", finish.transform, new Vector3(8, 5, 490)).transform;
        l.finish.lookme = Child("LookMe", finish.transform, new Vector3(0, 1, 500)).transform;
        return l;
    }
}
