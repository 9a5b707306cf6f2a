// The engine's scene data, built in code: only the objects, names, tags, components and inspector
// values that the scripts look up.
using System;
using Lean.Touch;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The length of every frame the program steps: 1/60 s, about 0.0167 s, which scripts see as
    /// Time.deltaTime.
    /// </summary>
    public const float FrameTime = 1f / 60f;

    /// <summary>
    /// This must run before the first LoadScene, because Load calls the builder registered for the
    /// index. The Coin prefab is built once here, outside the scene's object list, so Find and the
    /// scene commands never see it.
    /// </summary>
    public static void Register()
    {
        StandInEngine.RegisterScene(0, Configurator);
        StandInEngine.RegisterScene(1, Drive);
        StandInEngine.RegisterPrefab("Coin", Coin);
    }

    /// <summary>
    /// An object with no parent is a root. Positions are world values, so a parent only decides
    /// whether a child counts as active.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
    {
        var gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.parent = parent?.transform;
        return gameObject;
    }

    /// <summary>
    /// Each boat part is a root with a MeshRenderer and its own tag, so it can be found by tag. It
    /// sits at x on the x axis.
    /// </summary>
    static GameObject Part(string name, string tag, float x = 0)
    {
        var part = Make(name, null, tag);
        part.transform.position = new Vector3(x, 0, 0);
        part.AddComponent<MeshRenderer>();
        return part;
    }

    /// <summary>
    /// Adds one child with an Image per name, spaced 40 units along x from the parent's position at
    /// its y. With FloatSwatches at (100, 60), ColorWhite lands at x 100, ColorRed at 140 and
    /// ColorBlack at 260. A null colours array leaves each image's default colour. Otherwise it
    /// needs at least as many colours as names.
    /// </summary>
    static GameObject[] Swatches(GameObject parent, Color[] colors, params string[] names)
    {
        var swatches = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            swatches[i] = Make(names[i], parent);
            swatches[i].transform.position = new Vector3(parent.transform.position.x + 40 * i, parent.transform.position.y, 0);
            var image = swatches[i].AddComponent<Image>();
            if (colors != null) image.color = colors[i];
        }
        return swatches;
    }

    /// <summary>Scene 0, the boat configurator.</summary>
    static void Configurator()
    {
        // Load destroys every object, so each scene builds its own LeanTouch.
        Make("LeanTouch").AddComponent<LeanTouch>();
        var canvas = Make("Canvas");
        var floatColors = canvas.AddComponent<FloatColors>();
        var events = canvas.AddComponent<Events>();
        // The QUOTE_SERVER_URL environment variable, when set, replaces the serverURL the Events
        // component starts with.
        events.serverURL = Environment.GetEnvironmentVariable("QUOTE_SERVER_URL") ?? events.serverURL;

        var ui = Make("uiContainer", canvas);
        // These names are matched exactly by GameObject.Find, so renaming one makes its lookup
        // return null.
        foreach (var name in new[] { "txtSpoiler", "txtFLOATS", "txtQUOTE", "txtTheme", "txtHull", "txtBand", "txtRubber", "txtENGINE",
            "txtSelected", "txtSpolierOne", "txtSpolierTwo", "txtSpolierThree", "txtNone" })
        {
            Make(name, ui).AddComponent<Text>();
        }
        foreach (var name in new[] { "FloatsSelected", "SpolierSelected", "ThemeSelected", "ThemeColorsSelected", "HullSelected", "BandSelected",
            "RubberSelected", "SpolierOneSelected", "SpolierTwoSelected", "SpolierThreeSelected", "SpeakerSelected", "EngineSelected" })
        {
            Make(name, ui).AddComponent<Image>();
        }
        // TextEmail and PopErrorText count as active only while their popup parent is active, and
        // only active objects are found by Find.
        Make("TextEmail", Make("popQUOTE", canvas)).AddComponent<Text>();
        Make("PopErrorText", Make("popError", canvas)).AddComponent<Text>();
        Make("popEmailOK", canvas);
        // Screen rectangle from (1200, 640), 80 by 80 units.
        Make("btnEye", canvas).AddComponent<Image>().rect = new Rect(1200, 640, 80, 80);

        floatColors.CircleBorder = Make("CircleBorder", ui);
        var floatsRow = Make("FloatSwatches", ui);
        floatsRow.transform.position = new Vector3(100, 60, 0);
        // Each colours array and its swatch images keep the same order and length, 5 for floats
        // and 6 for hull, so index i in one matches index i in the other.
        floatColors.colors = new[] { Color.white, new Color(1, 0, 0), new Color(1, 0.95f, 0.8f), new Color(0.8f, 0.8f, 0.8f), new Color(0, 0, 0) };
        floatColors.colorImgs = Swatches(floatsRow, floatColors.colors, "ColorWhite", "ColorRed", "ColorCream", "ColorLightGray", "ColorBlack");
        var hullRow = Make("HullSwatches", ui);
        hullRow.transform.position = new Vector3(100, 20, 0);
        floatColors.hullColors = new[] { Color.white, new Color(0.5f, 0.5f, 0.5f), new Color(0.8f, 0, 0), new Color(1, 0.95f, 0.8f),
            new Color(0.7f, 0.7f, 0.7f), new Color(0.1f, 0.1f, 0.1f) };
        floatColors.colorHullImgs = Swatches(hullRow, floatColors.hullColors, "ColorHullWhite", "ColorHullGray", "ColorHullRed", "ColorHullCream",
            "ColorHullLightGray", "ColorHullBlackB");
        var spoilerRow = Make("SpoilerSwatches", ui);
        // No field holds the spoiler swatches; they exist to be found by name and keep their
        // images' default colour.
        Swatches(spoilerRow, null, "ColorStainlessSteel", "ColorHullBlack", "ColorCarbonBlack", "ColorHullRealBlack");
        var themeRow = Make("ThemeSwatches", ui);
        floatColors.colorThemeImgs = Swatches(themeRow, null, "ThemeOrange", "ThemeBrown", "ThemeBlack", "ThemePink", "ThemeGreen", "ThemeBlue",
            "ThemeYellow", "ThemeRed", "ThemeViolet", "ThemeLightGray", "ThemeDarkGray", "ThemeRedCream");

        // Every part stands at x 0 except the five engines, which stand at x -5.
        Part("21-obj", "BoatObject");
        Part("Float", "BoatFloat");
        Part("Hull", "Hull");
        Part("Carpet", "BumpedCarpet");
        Part("Band", "Band");
        Part("Fender", "Rubber");
        Part("Speaker", "Coin");
        Part("Rail", "Metal");
        Part("Pillow", "Pillows");
        Part("MET metal spoiler 1", "SpoilerOne");
        Part("Spoiler 2", "SpoilerTwo");
        Part("Spoiler 3", "SpoilerThree");
        var engineTags = new[] { "EngineOne", "EngineTwo", "EngineThree", "EngineFour", "EngineFive" };
        // Five engines, "Engine 1" to "Engine 5", each with its own tag.
        for (int i = 0; i < engineTags.Length; i++)
        {
            Part("Engine " + (i + 1), engineTags[i], -5);
        }

        // The MainCamera tag is what Camera.main looks for.
        var mainCamera = Make("Main Camera", null, "MainCamera");
        mainCamera.transform.position = new Vector3(0, 1.4f, 40);
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<LeanOrbitCamera>();
        var zoom = mainCamera.AddComponent<LeanZoom>();
        // Zoom is held between 20 and 80.
        zoom.minZoom = 20;
        zoom.maxZoom = 80;
        zoom.SensitivyIncreaseDecrease = 0.01f;
        var seatCamera = Make("Seat Camera");
        seatCamera.AddComponent<Camera>();
        // The seat camera starts inactive, so lookups by name or tag miss it until it is switched
        // on. Events gets both cameras.
        seatCamera.SetActive(false);
        events.CameraMain = mainCamera;
        events.CameraSeat = seatCamera;

        var picker = Make("Picker", canvas);
        picker.AddComponent<ColorPicker>();
        var preview = Make("ColorPreview", canvas);
        preview.AddComponent<Image>();
        preview.AddComponent<ColorPickerController>().pickerGB = picker;

        var logo = Make("Logo", ui);
        logo.AddComponent<SpriteRenderer>();
        logo.AddComponent<SpriteOutline>();
        var cube = Make("DragCube");
        // The cube's collider is 4 by 4 by 4 at the origin.
        cube.AddComponent<Collider>().size = new Vector3(4, 4, 4);
        cube.AddComponent<SimpleDrag>();
    }

    /// <summary>The Coin prefab's parts, which CoinGenerator copies; the scene's own coin has them too.</summary>
    static void Coin(GameObject coin)
    {
        // Used for the prefab once at registration and again for the scene's own coin in Drive.
        coin.AddComponent<Collider>();
        coin.AddComponent<TakeCoin>();
        coin.AddComponent<RotateCoin>();
    }

    /// <summary>Scene 1, the drive scene.</summary>
    static void Drive()
    {
        Make("LeanTouch").AddComponent<LeanTouch>();
        var wheel = Make("Wheel", null, "steering");
        // The steering area is a screen rectangle from (100, 100), 200 by 200 units.
        Make("steeringCenter", wheel).AddComponent<Image>().rect = new Rect(100, 100, 200, 200);
        var throttle = Make("Throttle");
        // The throttle spans x 1100 to 1160 and y 100 to 500. A touch at y 300 sets its value to
        // (300 - 100) / 400 = 0.5 during Step.
        throttle.AddComponent<Slider>().rect = new Rect(1100, 100, 60, 400);
        Make("Controls").AddComponent<Steering>().Slider = throttle;

        Make("CoinGenerator").AddComponent<CoinGenerator>();
        // The coin starts 20 units ahead on z, and the islands 100 units ahead, so overlaps with
        // the boat's collider send OnTriggerEnter during a frame.
        var coin = Make("Coin");
        coin.transform.position = new Vector3(0, 0, 20);
        Coin(coin);
        var boat = Make("BoatContaner");
        boat.AddComponent<Collider>().size = new Vector3(2, 2, 4);
        boat.AddComponent<BoatCollision>();
        var islands = Make("islands");
        islands.transform.position = new Vector3(0, 0, 100);
        islands.AddComponent<Collider>().size = new Vector3(20, 5, 20);

        var camera = Make("Camera", null, "MainCamera");
        camera.AddComponent<Camera>();
        // Both drive cameras are given the boat as their lookAt target.
        camera.AddComponent<OrbitCamera>().lookAt = boat;
        var touchCamera = Make("TouchCamera");
        touchCamera.AddComponent<Camera>();
        touchCamera.AddComponent<OrbitCameraTouch>().lookAt = boat;
    }
}
