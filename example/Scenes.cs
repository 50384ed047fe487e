// The host's part that the Unity editor and engine play: each scene's objects built in code, with
// the scripts' public and [SerializeField] fields filled as the editor holds them, and the collisions
// and triggers that the physics engine delivers to the player. No art: objects are named and empty.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Scenes
{
    /// <summary>The player car of the loaded stage; null in the menu.</summary>
    public static GameObject player;

    /// <summary>Makes the scripts' own Application.LoadLevel calls load these scenes.</summary>
    public static void Register()
    {
        // Engine.Load empties the scene list before calling this loader, and each GameObject made
        // here adds itself to the new list, so Build only has to create objects.
        Engine.loader = Build;
    }

    static void Build(string name)
    {
        // Cleared first so the menu, which makes no car, leaves player null; Show checks for that
        // before printing the car line.
        player = null;
        switch (name)
        {
            case "menu": Menu(); break;
            case "suburb": case "Desert": case "Snow": case "City": Stage(); break;
            case "s_2": SimpleStage(); break;
            // Engine.Load has already emptied the list and set the name, so an unknown name leaves
            // an empty scene under that name.
            default: throw new ArgumentException("no scene " + name);
        }
    }

    /// <summary>What the physics engine sends the player when it runs into an object at x.</summary>
    public static void Hit(float x)
    {
        // The obstacle is built outside the scene at the player's z, so x alone sets its sideways
        // offset; with no car loaded, player is null and this throws.
        var other = Prefab("obstacle");
        other.transform.position = new Vector3(x, 0, player.transform.position.z);
        player.SendMessage("OnCollisionEnter", new Collision { transform = other.transform });
    }

    /// <summary>What the physics engine sends the player when it leaves a vehicle's trigger.</summary>
    public static void Pass()
    {
        // Each call builds a fresh vehicle outside the scene, tagged and with a collider like the
        // traffic prefabs, and passes its collider to the player's OnTriggerExit.
        player.SendMessage("OnTriggerExit", Vehicle("vehicle").GetComponent<BoxCollider>());
    }

    static void Menu()
    {
        // Objects made with false start inactive; the rest start active, and the menu's own Start
        // then switches canvases and locks on or off.
        var menu = Add<MainMenu>("MainMenu");
        menu.canvasMain = Make("canvasMain");
        menu.canvasCars = Make("canvasCars");
        menu.canvasModes = Make("canvasModes");
        menu.canvasStages = Make("canvasStages");
        menu.desert = Make("desertLock");
        menu.snow = Make("snowLock");
        menu.city = Make("cityLock");
        menu.quitpanel = Make("quitpanel", false);
        menu.freerideLock = Make("freerideLock");
        menu.TimeTrialLock = Make("TimeTrialLock");
        // These three fields are private in MainMenu, so they are set through reflection instead
        // of by assignment.
        SetPrivate(menu, "Loading", Make("Loading"));
        SetPrivate(menu, "mainmenu", Make("mainmenu"));
        SetPrivate(menu, "snoww", Make("snoww"));
        menu._coins = new[] { Add<Text>("coinsMain"), Add<Text>("coinsCars") };
        menu.challegesModePanel = Make("challengesPanel", false);
        menu.disChlngPanel = Make("distancePanel", false);
        menu.PointsChlngPanel = Make("pointsPanel", false);
        menu.NearMissChlngPanel = Make("nearMissPanel", false);
        menu.SpeedChlngPanel = Make("speedPanel", false);
        // ImageButton adds an Image next to the Button, so button.image, which looks that
        // component up, is not null when a tab swaps its sprite.
        menu.pointsBtn = ImageButton("pointsBtn");
        menu.distsBtn = ImageButton("distsBtn");
        menu.speedsBtn = ImageButton("speedsBtn");
        menu.nearMissBtn = ImageButton("nearMissBtn");
        // Each tab gets two sprites, with names ending in 0 and 1; the menu tests take index 1 as
        // the chosen look and index 0 as the plain one.
        menu.pointsSp = Sprites("points");
        menu.distsSp = Sprites("dists");
        menu.speedsSp = Sprites("speeds");
        menu.nearMissSp = Sprites("nearMiss");
        // Five level buttons, all locked until the menu enables them from saved progress.
        menu.levels = new Button[5];
        for (int i = 0; i < menu.levels.Length; i++)
        {
            menu.levels[i] = Add<Button>("level" + i);
            menu.levels[i].interactable = false;
        }
        menu.rewardedVideoBtn = Make("rewardedVideoBtn", false);
        menu.up = new Sprite { name = "up" };
        menu.down = new Sprite { name = "down" };
        menu.ourAppsBtn = ImageButton("ourAppsBtn");
        menu.ourAppsPanel = Make("ourAppsPanel", false);

        var garage = Add<Garage>("Garage");
        // Ten cars and ten price tags, all active at first; Garage decides which ones stay shown.
        garage.cars = Many("car", 10);
        garage.price = Many("price", 10);
        garage._prevButn = Make("_prevButn");
        garage._nextButn = Make("_nextButn");
    }

    /// <summary>suburb, Desert, Snow and City hold the same objects.</summary>
    static void Stage()
    {
        var car = Car();
        var audio = car.AddComponent<AudioSource>();
        var move = car.AddComponent<PlayerMovement1>();
        move.rewardScore = new int[5];
        move.speedsCh = new float[5];
        move.pointsCh = new float[5];
        move.nearMissesCh = new float[5];
        move.distancesCh = new float[5];
        // Ten car models, named model0 to model9, all inactive.
        move.cars = Many("model", 10, false);
        // A clip carries only a name and a length in seconds; nothing plays it.
        move.raceclip = Clip("raceclip", 2f);
        move.raceNormal = Clip("raceNormal", 4f);
        move.raceconstant = Clip("raceconstant", 4f);
        move.breakclip = Clip("breakclip", 1f);
        move.explosiosSound = Clip("explosiosSound", 2f);
        move.rewardeTxt = Add<Text>("rewardeTxt");
        move.scoreText = Add<Text>("scoreText");
        move.distanceText = Add<Text>("distanceText");
        move.speedText = Add<Text>("speedText");
        move.NearMissText = Add<Text>("NearMissText");
        move.CoinscoreText = Add<Text>("CoinscoreText");
        move.CoindistanceText = Add<Text>("CoindistanceText");
        move.CoinTotal = Add<Text>("CoinTotal");
        move.CoinNearMissText = Add<Text>("CoinNearMissText");
        move.timetext = Add<Text>("timetext");
        move.nearMiss = Make("nearMiss");
        move.nearMiss.AddComponent<Animator>();
        move.allcars = Make("allcars");
        // Three traffic cars under allcars, each with a collider; setting transform.parent also
        // adds each one to allcars' children, so childCount is 3 and GetChild reaches all three.
        for (int i = 0; i < 3; i++)
        {
            var traffic = Make("allcars" + i);
            traffic.AddComponent<BoxCollider>();
            traffic.transform.parent = move.allcars.transform;
        }
        move.BrakeLight = Many("BrakeLight", 2, false);
        move.exp = Make("explosion", false);
        move.nosCamera = Make("nosCamera", false);
        move.NosObj = Many("nos", 2, false);
        move.time = Make("timePanel");
        Traffic(car);
    }

    static void SimpleStage()
    {
        var car = Car();
        var move = car.AddComponent<PlayerMovement>();
        move.BrakeLight = Many("BrakeLight", 2, false);
        move.pick = Make("pick");
        Traffic(car);
    }

    /// <summary>The player car with its rigidbody, and the main camera.</summary>
    static GameObject Car()
    {
        // Tagged MainCamera so Camera.main finds it; orthographic size 5 with aspect 9/16 gives a
        // view 10 units tall and 5.625 wide.
        var camera = Add<Camera>("Main Camera");
        camera.gameObject.tag = "MainCamera";
        camera.orthographicSize = 5f;
        camera.aspect = 9f / 16f;
        player = Make("player");
        player.AddComponent<Rigidbody>();
        return player;
    }

    static void Traffic(GameObject car)
    {
        var generator = car.AddComponent<TrafficGenerator>();
        // The three vehicles are prefabs outside the scene, and the objects list starts empty; the
        // spacing of 20 to 40 and the z range of -5 to 5 are set as generator fields.
        generator.availableObjects = new[] { Vehicle("sedan"), Vehicle("truck"), Vehicle("bus") };
        generator.objects = new List<GameObject>();
        generator.objectsMinDistance = 20f;
        generator.objectsMaxDistance = 40f;
        generator.objectsMinZ = -5f;
        generator.objectsMaxZ = 5f;
    }

    static GameObject Vehicle(string name)
    {
        var vehicle = Prefab(name);
        vehicle.tag = "Vehicles";
        vehicle.AddComponent<BoxCollider>();
        return vehicle;
    }

    /// <summary>An object that is not in the scene, as a prefab asset is not.</summary>
    static GameObject Prefab(string name)
    {
        // The constructor adds the object to the scene and Destroy removes it at once, so the
        // object survives but Frame never runs its scripts and Show never lists it, while copies
        // made with Instantiate do join the scene.
        var prefab = new GameObject(name);
        Object.Destroy(prefab);
        return prefab;
    }

    static GameObject Make(string name, bool active = true)
    {
        var obj = new GameObject(name);
        obj.SetActive(active);
        return obj;
    }

    static GameObject[] Many(string name, int count, bool active = true)
    {
        var objects = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            // Names run name0, name1 and so on, for example car0 to car9 for ten cars.
            objects[i] = Make(name + i, active);
        }
        return objects;
    }

    static T Add<T>(string name) where T : Component, new()
    {
        // The new object is active, is in the scene, and carries the Transform the constructor
        // adds ahead of T.
        return new GameObject(name).AddComponent<T>();
    }

    static Button ImageButton(string name)
    {
        var button = Add<Button>(name);
        button.gameObject.AddComponent<Image>();
        return button;
    }

    static Sprite[] Sprites(string name)
    {
        return new[] { new Sprite { name = name + "0" }, new Sprite { name = name + "1" } };
    }

    static AudioClip Clip(string name, float length)
    {
        return new AudioClip { name = name, length = length };
    }

    static void SetPrivate(object script, string field, object value)
    {
        // If no such field exists, GetField returns null and SetValue throws a
        // NullReferenceException.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }
}
