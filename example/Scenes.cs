// The scenes, built in code: just the objects, components, names, tags and references that the
// game's scripts look up or read. Art and sounds are blank placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register() => SceneManager.Register(
        ("Menu", Menu), ("Map1", () => Map("Map1")), ("Map2", () => Map("Map2")), ("Map3", () => Map("Map3")));

    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged", float z = 0, float y = 0)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        go.transform.position = new Vector3(0, y, z);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component, new() => go.AddComponent<T>();

    static GameObject Label(string name, GameObject parent, bool active = true)
    {
        var go = Obj(name, parent, active);
        Add<Text>(go);
        return go;
    }

    static GameObject Button(string name, GameObject parent)
    {
        var go = Obj(name, parent);
        Add<Image>(go);
        Add<EventTrigger>(go);
        return go;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>A carousel: items in a row, each with Rotation, and a camera point before each.</summary>
    static Selection Carousel(string name, GameObject parent, string item, int count)
    {
        var selection = Add<Selection>(Obj(name, parent));
        selection.ClickClip = Clip("Click");
        selection.Cars = Enumerable.Range(0, count).Select(i =>
        {
            var go = Obj(item + i, parent);
            go.transform.position = new Vector3(10 * i, 0, 0);
            Add<Rotation>(go).enabled = false;
            return go;
        }).ToArray();
        selection.PosCam = Enumerable.Range(0, count).Select(i =>
        {
            var point = Obj(item + "Point" + i, parent);
            point.transform.position = new Vector3(10 * i, 2, -5);
            return point.transform;
        }).ToArray();
        return selection;
    }

    static void Menu()
    {
        var camera = Obj("Main Camera");
        Add<Camera>(camera);
        Add<AudioSource>(camera);
        Add<FrameRate>(Obj("FrameRate"));
        var music = Obj("Music");
        Add<AudioSource>(music);
        var canvas = Obj("Canvas");
        var menu = Add<Menu>(Obj("Menu"));
        menu.Click = Clip("Click");
        menu.SoundOn = new Sprite { name = "SoundOn" };
        menu.SoundOff = new Sprite { name = "SoundOff" };
        menu.SoundSourse = music;
        menu.StartGame = Obj("StartGame", canvas);
        menu.Game = Obj("Game", canvas);
        menu.InfoScreen = Obj("InfoScreen", canvas, false);
        menu.Loading = Obj("Loading", canvas, false);
        menu.Convas = Obj("Convas", canvas, false);
        menu.Setting = Obj("Setting", canvas, false);
        menu.BuyCoins = Obj("BuyCoins", canvas, false);
        foreach (var panel in new[] { menu.Convas, menu.Setting, menu.BuyCoins }) Add<Animator>(panel);
        menu.SoundButton = Obj("SoundButton", menu.Setting);
        Add<Image>(menu.SoundButton).sprite = menu.SoundOn;
        menu.Controller1 = Obj("Controller1", menu.Setting);
        menu.Controller2 = Obj("Controller2", menu.Setting, false);
        menu.BuyCar = Enumerable.Range(1, 7).Select(i => Obj("BuyCar" + i, menu.Convas)).ToArray();
        menu.SelCar = Enumerable.Range(1, 7).Select(i => Obj("SelCar" + i, menu.Convas, false)).ToArray();
        menu.BuyMap = Enumerable.Range(1, 2).Select(i => Obj("BuyMap" + i, menu.Convas)).ToArray();
        menu.SelMap = Enumerable.Range(1, 2).Select(i => Obj("SelMap" + i, menu.Convas, false)).ToArray();
        menu.SelectCar = Obj("SelectCar", null, false);
        menu.SelectMap = Obj("SelectMap", null, false);
        Carousel("CarSelection", menu.SelectCar, "Car", 8);
        Carousel("MapSelection", menu.SelectMap, "Map", 3);
        menu.UnknowCar1 = Obj("UnknowCar1", menu.SelectCar);
        menu.UnknowCar2 = Obj("UnknowCar2", menu.SelectCar);
        var coins = Add<Coins>(Label("Coins", menu.Game));
        coins.CoinsText = coins.GetComponent<Text>();
        Add<Level>(Obj("Level"));
        Add<Rate_Us>(Obj("Rate_Us")).RateUs = Obj("RateUs", canvas, false);
    }

    static GameObject Car(int number)
    {
        var puff = PlayerLoop.Prefab(Obj("Puff"));
        Add<SmokeDestrou>(puff);
        var car = Obj("Car" + number);
        var controller = Add<CarController>(car);
        controller.speed = 100;
        controller.BigCar = number == 7;
        Add<Rigidbody>(car);
        Add<DesResp>(car);
        controller.COM = Obj("COM", car, y: 0.2f).transform;
        var colliders = new WheelCollider[4];
        var wheels = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            var position = new Vector3(i % 2 == 0 ? -1 : 1, 0.3f, i < 2 ? -1.5f : 1.5f);
            colliders[i] = Add<WheelCollider>(Obj("WheelCollider" + i, car, tag: "Wheel"));
            colliders[i].transform.localPosition = position;
            wheels[i] = Obj("Wheel" + i, car, tag: "Wheel").transform;
            wheels[i].localPosition = position;
        }
        controller.WColForward = colliders.Take(2).ToArray();
        controller.WColBack = colliders.Skip(2).ToArray();
        controller.wheelsF = wheels.Take(2).ToArray();
        controller.wheelsB = wheels.Skip(2).ToArray();
        Add<Smoke>(Obj("Smoke", car, z: 2)).SmokeObj = puff;
        var body = Obj("Body", car, tag: "Car", y: 0.5f);
        Add<Collider>(body);
        var petrol = Add<Petrol>(body);
        petrol.Car = car;
        petrol._petrol = 100;
        var filter = Add<MeshFilter>(body);
        filter.sharedMesh = new Mesh { name = "Body" };
        filter.sharedMesh.vertices = new[] { -1, 1 }.SelectMany(x => new[] { -0.5f, 0.5f }.SelectMany(y =>
            new[] { -2, 2 }.Select(z => new Vector3(x, y, z)))).ToArray();
        Add<MeshCollider>(body).sharedMesh = filter.sharedMesh;
        Add<Deformation>(body).ObjDeformate = body;
        return PlayerLoop.Prefab(car);
    }

    /// <summary>Three road pieces, 100 long along -Z, each with its pickups and hazards.</summary>
    static GameObject[] Roads()
    {
        var dirt = PlayerLoop.Prefab(Obj("Dirt"));
        var roads = Enumerable.Range(1, 3).Select(i => Obj("Road" + i)).ToArray();
        foreach (var road in roads)
        {
            Add<CoinsRotat>(Obj("Coin", road, z: -10, y: 1)).PickUp = Clip("Coin");
            Add<Pet>(Obj("PetrolCan", road, z: -20, y: 1)).PickUp = Clip("Petrol");
            Add<Acceleration>(Obj("Pad", road, z: -30)).Accelerate = 30;
            Add<Smash>(Obj("Obstacle", road, z: -40)).Dirty = dirt;
            Add<Quicksand>(Obj("Quicksand", road, z: -50));
            var well = Add<Well>(Obj("Well", road, z: -60));
            well.Wall = Obj("Wall", well.gameObject);
            well.WallDie = Obj("WallDie", well.gameObject, false);
            Add<AudioSource>(well.WallDie);
            Add<DestroyWellDie>(well.WallDie);
            Add<DesResp>(Obj("FallZone", road, z: -70)).isDown = true;
            var resp = Add<RespRoad>(Obj("RespRoad", road, z: -90));
            resp.Roads = roads;
            resp.RoadResp = Obj("RoadResp", road, z: -100).transform;
        }
        return roads.Select(PlayerLoop.Prefab).ToArray();
    }

    static void Map(string name)
    {
        var music = Obj("Music");
        Add<AudioSource>(music);
        var canvas = Obj("Canvas");
        var game = Obj("Game", canvas);
        Label("Airtime", Obj("AirtimePanel", game));
        Obj("Slider", game);
        var layout1 = Obj("Controller1", game);
        var layout2 = Obj("Controller2", game);
        foreach (var button in new[] { "ButtonLeft", "ButtonRight" }) Button(button, layout1);
        foreach (var button in new[] { "ButtonLeft2", "ButtonRight2", "Brake" }) Button(button, layout2);
        var controls = Add<ButtonControll>(Obj("ButtonControll"));
        controls.Left = Obj("LeftHint", layout1);
        controls.Right = Obj("RightHint", layout1);
        Add<Image>(controls.Left);
        Add<Image>(controls.Right);
        controls.Controllers = new[] { layout1, layout2 };
        Label("PetrolUI", game);
        Add<Image>(Obj("PetrolFon", game));
        Add<FPS>(Label("FPS", game)).tag = "FPS";
        var scoreText = Label("ScoreText", game);
        Add<Text_Change>(scoreText);

        Add<RespawnCar>(Obj("RespawnCar")).Cars = Enumerable.Range(0, 8).Select(Car).ToArray();
        var camera = Obj("Camera", z: 10, y: 5);
        Add<Camera>(camera);
        Add<CameraControll>(camera);
        Obj("CamPoint", z: 6, y: 3);
        Obj("CamSmach", z: -8, y: 4);
        Add<StartScene>(Obj("StartScene")).Roads = Roads();

        var over = Obj("GameOverScreen", canvas, false);
        var gameOver = Add<GameOver>(Obj("GameOver"));
        gameOver.Level = name;
        gameOver.Game = game;
        gameOver.Game_Over = over;
        gameOver.Score = Label("Score", over);
        gameOver.Text = Label("AirTime", over);
        gameOver.Coins = Label("Reward", over);
        gameOver.Lvl = Label("Lvl", over);
        gameOver.LvlUp = Obj("LvlUp", over, false);
        gameOver.ScoreNew = Obj("ScoreNew", over, false);
        gameOver.ButtonShot = Obj("ButtonShot", over);
        Add<Score>(gameOver.gameObject).ScoreText = scoreText;
        Add<Level>(gameOver.gameObject);
        var screenCamera = Obj("ScreenCamera");
        var shot = Add<ScreenShot>(screenCamera);
        shot.MainCamera = Add<Camera>(screenCamera);
        shot.MainCamera.enabled = false;
        shot.ScreenS = Add<RawImage>(Obj("Preview", over));
        shot.ShareButton = Obj("ShareButton", over, false);

        var option = Add<Option>(Obj("Option"));
        option._option = Obj("OptionPanel", canvas);
        option.Click = Clip("Click");
        option.SoundOn = new Sprite { name = "SoundOn" };
        option.SoundOff = new Sprite { name = "SoundOff" };
        option.SoundButton = Obj("SoundButton", option._option);
        Add<Image>(option.SoundButton).sprite = option.SoundOn;
        option.SoundSourse = music;
        option.Controller1 = layout1;
        option.Controller2 = layout2;
        var instructions = Add<Instructions>(Obj("Instructions", canvas));
        instructions.LeftAndRight = Obj("LeftAndRight", instructions.gameObject);
        instructions.Brake = Obj("BrakeHint", instructions.gameObject, false);
        Add<INTERSTITIALADS>(Obj("Ads")).appKey = "APP_KEY";
        Add<FrameRate>(Obj("FrameRate"));
    }
}
