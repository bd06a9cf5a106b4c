// The host's part: builds the Shop and Game scenes in code from the game's scripts, as the
// engine's scenes would hold them, with blank objects for the art, and runs their frames.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Scenes
{
    /// <summary>
    /// Any other name gives null. Program checks the name before calling this.
    /// </summary>
    public static MonoBehaviour Load(string scene) => scene == "Shop" ? Shop() : scene == "Game" ? Game() : null;

    /// <summary>A little over one second of play: twelve frames of 0.1 s.</summary>
    public static void Run(int frames = 12)
    {
        // With the default, this is 12 frames of 0.1 s, or 1.2 s of game time.
        for (int i = 0; i < frames; i++)
        {
            SceneManager.Frame(0.1f);
        }
    }

    public static Shop Shop()
    {
        // Loading first destroys every object of the previous scene, which lets the tests build a
        // scene again and again in one run.
        SceneManager.LoadScene("Shop");
        // The script is added before its fields are filled. That is harmless because Awake and
        // Start wait for the first Frame, by which point every reference below is set.
        var shop = Blank("Shop").AddComponent<Shop>();
        shop.BowsContiener = Blank("BowsContiener");
        // Bows is the open tab at load, and Arrows starts hidden.
        shop.ArrowsContiener = Blank("ArrowsContiener", false);
        // These objects are named spinner0 to spinner7 and are all active at load.
        shop.bows = Blanks("spinner", 8, true);
        // The prices and ownership are left zero and false here. ShopTests expects the prices to
        // be filled in once the shop has opened.
        shop.bowPrices = new int[8];
        shop.boughtBows = new bool[8];
        // These are the maximum stabilisation levels by spinner index. For example, spinner 0 is
        // capped at 3.
        shop.maxStab = new[] { 3, 4, 5, 6, 7, 8, 9, 10 };
        shop.barMaxStab = Add<Image>("barMaxStab");
        shop.barStabilisation = Add<Image>("barStabilisation");
        shop.barNoStab = Add<Image>("barNoStab");
        shop.btnBuy = Add<Button>("btnBuy");
        shop.btnText = Add<Text>("btnText");
        shop.ButtonBUY = Blank("ButtonBUY");
        shop.price = Blank("price");
        shop.PriceT = Add<Text>("PriceT");
        shop.btnUpgrade = Blank("btnUpgrade");
        shop.stabCost = Add<Text>("stabCost");
        shop.Money = Add<Text>("Money");
        shop.MoneyYour = Add<Text>("MoneyYour");
        shop.Money2 = Add<Text>("Money2");
        shop.MoneyYour2 = Add<Text>("MoneyYour2");
        // The panel starts hidden.
        shop.closeNoMoney = Blank("closeNoMoney", false);
        return shop;
    }

    public static GeneralScript Game()
    {
        SceneManager.LoadScene("Game");
        // GameTests finds the end screens through this object's name, CanvasGame.
        var canvas = Blank("CanvasGame").AddComponent<GameManager>();
        canvas.WinScreen = Blank("WinScreen", false);
        canvas.LoseScreen = Blank("LoseScreen", false);
        // rotate.Instance finds the platform through this object.
        Blank("Platform").AddComponent<rotate>();
        // The skybox is a fresh material, so _Rotation reads 0 until a script sets it.
        RenderSettings.skybox = new Material { name = "Sky" };

        // Camera2 is made first so its transform can be handed to LookAtCamera. Its z of -4 is
        // where GameTests expects Camera1 to be after startup, and -10 is where Camera1 returns
        // when turned off.
        var camera2 = Blank("Camera2");
        camera2.AddComponent<Camera>();
        camera2.transform.position = new Vector3(0, 2, -4);
        var camera1 = Blank("Camera1");
        camera1.AddComponent<Camera>();
        camera1.AddComponent<LookAtCamera>().cameraTransform = camera2.transform;
        camera1.transform.position = new Vector3(0, 1, -10);

        var game = Blank("GeneralScript").AddComponent<GeneralScript>();
        game.Camera1 = camera1;
        game.Camera2 = camera2;
        // The wind speed starts at 0.05. The min and max bound the speed drawn on windy levels.
        game.WindSpeed = 0.05f;
        game.WindSpeedMin = 0.1f;
        game.WindSpeedMax = 0.5f;
        game.peoples = Blanks("people", 15, false);
        game.spinners = Blanks("spinner", 8, false);
        // There is one Animator per spinner, in the same index order as spinners.
        game.BowAnimM = game.spinners.Select(s => s.AddComponent<Animator>()).ToArray();
        game.bows = Blanks("bow", 1, false);
        game.hand = Blank("hand", false);
        game.spinHolder = Blank("spinHolder");
        game.Point = Blank("Point", false);
        game.MissionText = Add<Text>("MissionText");
        game.Points = Add<Text>("Points");
        game.countArrowsText = Add<Text>("countArrowsText");
        game.ShootPoint = Add<Text>("ShootPoint");
        game.WindSpeedText = Add<Text>("WindSpeedText");
        return game;
    }

    /// <summary>
    /// On a new object with no woken scripts, SetActive only changes the flag.
    /// </summary>
    static GameObject Blank(string name, bool active = true)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The index is appended to the name, so for example people0 to people14.
    /// </summary>
    static GameObject[] Blanks(string name, int count, bool active) => Enumerable.Range(0, count).Select(i => Blank(name + i, active)).ToArray();

    static T Add<T>(string name) where T : Component, new() => Blank(name).AddComponent<T>();
}
