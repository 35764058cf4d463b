// The start. It does the engine's part that Unity would: it builds each scene's objects in code (Unity's scene files
// are not in this project; the art and sounds are blank placeholders), runs the frames and feeds typed input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Both are set again by Common each time a scene is built: scene is the object that holds the
    /// scene's script and receives every button's message, and coin is the coin prefab that
    /// Activity hands to that script.
    /// </summary>
    static GameObject scene, coin;

    public static void Main(string[] args)
    {
        // With no argument the shop scene ODSScene2 is the first one loaded.
        Start(args.Length > 0 ? args[0] : "ODSScene2");
        string line;
        // Each input line is one command, and reading stops at the end of input.
        while ((line = Console.ReadLine()) != null)
            Run(line);
    }

    // Creates the object kept across scenes once, then loads the scene.
    public static void Start(string sceneName)
    {
        // The manager exists only after the first call, because GameManager's Awake keeps it
        // across loads, so a later Start neither builds a second one nor subscribes Build again,
        // which would build every scene twice.
        if (GameManager.Instance == null)
        {
            GameObject manager = new GameObject("GameManager");
            manager.AddComponent<AudioSource>();
            manager.AddComponent<GameManager>();
            // SoundManager.PlaySfx looks clips up by name, so these three names are the only ones
            // the scripts can play through it.
            manager.AddComponent<SoundManager>().Clips = new[] { Clip("Coin2"), Clip("SlimePunch"), Clip("SlimeBreak") };
            manager.AddComponent<AdsHandler>();
            GameObject dialog = new GameObject("GoldDailouge");
            dialog.AddComponent<CoinDailouge>().Box = dialog;
            Button("Cancel", 0, -1, dialog, "CancelBox").transform.SetParent(dialog.transform);
            Engine.Prefab(dialog);
            // Subscribing before the LoadScene below lets the first scene and every later load,
            // including loads started by the game's own scripts, get its objects from Build.
            SceneManager.sceneLoaded += (loaded, mode) => Build(loaded.name);
        }
        SceneManager.LoadScene(sceneName);
        Engine.Frame();
    }

    public static void Run(string line)
    {
        // Runs of spaces give no empty words, and a blank line does nothing.
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0)
            return;
        // Every handled case returns, so the message at the end is reached only by an unknown word
        // or by an exception such as a missing argument, a number that does not parse or an
        // unknown enum name.
        try
        {
            switch (a[0])
            {
                case "wait":
                    // The count is 60 frames for each second given: wait 0.5 runs 30 frames and
                    // wait 0 runs none.
                    for (int i = (int)Math.Round(Number(a[1]) * 60); i > 0; i--)
                        Engine.Frame();
                    return;
                case "click":
                    // The release is sent only when the object was found, so a missing name prints
                    // only "no object".
                    if (Mouse(a[1], true))
                        Mouse(a[1], false);
                    return;
                case "press":
                case "release":
                    Mouse(a[1], a[0] == "press");
                    return;
                case "send":
                    // The optional fourth word must be an integer. If the object is not found the
                    // message is skipped, but the frame still runs.
                    Find(a[1])?.SendMessage(a[2], a.Length > 3 ? int.Parse(a[3]) : null);
                    Engine.Frame();
                    return;
                case "swipe":
                    // Both points are in world units. The press lands at the first point in one
                    // frame and the release at the second point in the next frame.
                    Engine.MousePosition = Screen(a[1], a[2]);
                    Engine.MouseDown = true;
                    Engine.Frame();
                    Engine.MousePosition = Screen(a[3], a[4]);
                    Engine.MouseUp = true;
                    Engine.Frame();
                    return;
                case "touch":
                    // The words after the command come in threes (phase, x, y), and a.Length / 3
                    // counts the complete ones: "touch Began 1 2" has four words and gives one
                    // touch, and a fifth word would be ignored.
                    Engine.Touches = Enumerable.Range(0, a.Length / 3).Select(i => new Touch { phase = Enum.Parse<TouchPhase>(a[3 * i + 1]), position = Screen(a[3 * i + 2], a[3 * i + 3]) }).ToArray();
                    Engine.Frame();
                    return;
                case "repeat":
                    // The rest of the line is joined back and run as its own command, so repeats
                    // can nest, and each failing run prints its own "not understood".
                    for (int i = int.Parse(a[1]); i > 0; i--)
                        Run(string.Join(' ', a.Skip(2)));
                    return;
                case "key":
                    // A key is only added here, never removed.
                    Engine.Keys.Add(Enum.Parse<KeyCode>(a[1]));
                    Engine.Frame();
                    return;
                case "show":
                    // The rest of the line is joined back so that a name with spaces still
                    // matches.
                    Show(Find(string.Join(' ', a.Skip(1))));
                    return;
                case "scene":
                    // Loading raises sceneLoaded, which builds the scene's objects through Build.
                    SceneManager.LoadScene(a[1]);
                    Engine.Frame();
                    return;
            }
        }
        catch (Exception)
        {
        }
        Console.WriteLine("not understood: " + line);
    }

    static float Number(string text)
    {
        // The invariant culture makes "0.5" parse the same whatever the machine's locale is.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static Vector3 Screen(string x, string y)
    {
        // The point is taken on the z = 0 plane. With the camera from Common at (0, 0, -10), size
        // 5, over a 1080-pixel height, one unit is 108 pixels, so world (1, 2) gives screen (1068,
        // 756).
        return Camera.main.WorldToScreenPoint(new Vector3(Number(x), Number(y)));
    }

    // Finds inactive objects too, for show.
    static GameObject Find(string name)
    {
        // When several objects share a name, the first one found wins.
        GameObject found = Object.FindObjectsOfType<Transform>(true).FirstOrDefault(t => t.name == name)?.gameObject;
        if (found == null)
            Console.WriteLine("no object " + name);
        return found;
    }

    static bool Mouse(string name, bool down)
    {
        GameObject target = Find(name);
        if (target == null)
            return false;
        // Only a screen point is set, taken from the object's world position, so the click lands
        // at that spot rather than on the object itself.
        Engine.MousePosition = Camera.main.WorldToScreenPoint(target.transform.position);
        // A press and a release are never set in the same frame here.
        Engine.MouseDown = down;
        Engine.MouseUp = !down;
        Engine.Frame();
        return true;
    }

    static void Show(GameObject go)
    {
        if (go == null)
            return;
        Transform t = go.transform;
        string line = go.name + (go.activeInHierarchy ? " active" : " inactive") + " at " + t.position + " scale " + t.localScale + " rotation " + Math.Round(t.rotation.eulerAngles.z, 1);
        SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
        if (renderer)
            line += " sprite " + renderer.sprite?.name + (renderer.enabled ? "" : " (hidden)") + " alpha " + Math.Round(renderer.color.a, 2) + " order " + renderer.sortingOrder;
        Image image = go.GetComponent<Image>();
        if (image)
            line += " sprite " + image.sprite?.name + " fill " + Math.Round(image.fillAmount, 3);
        // A TextMesh's text is taken first, and a UI Text is used only when the object has no
        // TextMesh or its text is null.
        string text = go.GetComponent<TextMesh>()?.text ?? go.GetComponent<Text>()?.text;
        if (text != null)
            line += " text " + text;
        Console.WriteLine(line);
    }

    static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        // With worldPositionStays false and the local position set after parenting, x and y are
        // offsets from the parent, or world coordinates when the parent is null.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    static GameObject Art(string name, float x, float y, Transform parent = null)
    {
        GameObject go = Make(name, x, y, parent);
        // The sprite carries the object's name, so show prints that name until a script swaps the
        // sprite.
        go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        return go;
    }

    // A sprite button that sends to the scene's script (a hold button sends down too).
    static GameObject Button(string name, float x, float y, GameObject target, string up, string down = null)
    {
        GameObject go = Art(name, x, y);
        // The collider keeps its default size of one unit, scaled with the object, so a click at
        // the object's position lands inside it.
        go.AddComponent<BoxCollider2D>();
        cs2dButton button = go.AddComponent<cs2dButton>();
        button.Target = target;
        button.UpMessage = up;
        button.DownMessage = down;
        return go;
    }

    static Sprite[] Sprites(string name, int count)
    {
        // Numbering starts at 1: Sprites("Ball", 3) gives Ball1, Ball2 and Ball3.
        return Enumerable.Range(1, count).Select(i => new Sprite(name + i)).ToArray();
    }

    /// <summary>
    /// A clip's length decides how long AudioSource.isPlaying stays true after Play.
    /// </summary>
    static AudioClip Clip(string name, float length = 1)
    {
        return new AudioClip(name, length);
    }

    static GameObject Sound(string name, float length = 1)
    {
        GameObject go = Make(name, 0, 0);
        go.AddComponent<AudioSource>().clip = Clip(name, length);
        return go;
    }

    // Sets a field as Unity does when it reads the scene, private [SerializeField] ones too.
    static void Set(object target, string field, object value)
    {
        // A wrong field name makes GetField return null, and the SetValue call then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    static void Build(string name)
    {
        // A scene name with no case here gets no objects at all.
        switch (name)
        {
            case "ODSScene2":
                Common();
                // Each item gets a price, a price label and a lock image as children.
                Item("Item1", 100, -3);
                Item("Item2", 500, 3);
                break;
            case "ODSScene5Press":
                Press();
                break;
            case "ODSScene6Squish":
                Squish();
                break;
            case "ODDScreen9":
                Spinner();
                break;
            case "ODDScreen7":
                Slime();
                break;
            case "Screen7":
                Machine();
                break;
        }
    }

    // What every scene has: the camera, the coin counter, CoinDrop, CoinSet, the coin prefab, and the script's object.
    static void Common()
    {
        // At z = -10 the camera looks at the z = 0 plane where every object is built, and Screen
        // and Mouse convert positions through it.
        Make("Main Camera", 0, 0).AddComponent<Camera>().transform.localPosition = new Vector3(0, 0, -10);
        GameObject coins = Make("Coins", 6, 4.3f);
        coins.AddComponent<TextMesh>();
        coins.AddComponent<CoinDisplay>();
        Make("CoinDrop", 6, 4.3f).AddComponent<ParticleSystem>();
        Make("CoinSet", 0, 0);
        // The coin's MovePosition is the counter's position, the same point where CoinDrop sits.
        coin = Engine.Prefab(Art("Coin", 0, 0));
        coin.AddComponent<CoinMove>().MovePosition = coins.transform.localPosition;
        scene = Make("Scene", 0, 0);
    }

    static void Item(string name, int price, float x)
    {
        GameObject item = Art(name, x, 0);
        CoinBuyer buyer = item.AddComponent<CoinBuyer>();
        buyer.itemName = name;
        buyer.BuyingAmount = price;
        GameObject text = Make(name + "Price", 0, -1.5f, item.transform);
        text.AddComponent<TextMesh>();
        // Set writes these fields by reflection, so they can be private.
        Set(buyer, "TextObject", text);
        Set(buyer, "CoinBuyingUI", Art(name + "Lock", 0, 0, item.transform));
    }

    // An activity: the common part, the item bar (Bar2 slides it in, Bar1 out), PanelBtn, Back and Replay.
    static T Activity<T>() where T : MonoBehaviour, new()
    {
        Common();
        GameObject bar = Make("Bar", 0, -8);
        // Two tweens on one object are told apart by id: Bar2 moves the bar to y = -4, and Bar1
        // moves it to y = -8, which is where the bar starts.
        foreach (var (id, y) in new[] { ("Bar2", -4f), ("Bar1", -8f) })
        {
            DOTweenAnimation animation = bar.AddComponent<DOTweenAnimation>();
            animation.id = id;
            animation.endValue = new Vector3(0, y);
        }
        GameObject panel = Make("PanelBtn", 7.5f, -4);
        panel.AddComponent<Image>();
        Button("Back", -2, -8, scene, "BackToSelection");
        Button("Replay", 2, -8, scene, "ReplayTheGame");
        // The fields are set only after AddComponent has returned.
        T script = scene.AddComponent<T>();
        Set(script, "PanelBtn", panel);
        // This gives the two sprites PanelBtn1 and PanelBtn2.
        Set(script, "PaneBarBtnImage", Sprites("PanelBtn", 2));
        Set(script, "CoinPreFab", coin);
        return script;
    }

    static void Press()
    {
        ODSScene5Press press = Activity<ODSScene5Press>();
        Art("Hydrolic", 0, 3.67f);
        Art("PressItem", 10, -2);
        Art("PShadow", 0, -3);
        Button("PowerBtn", 6, -2, scene, "HydrolicPress");
        press.PowerBtn = Sprites("PowerBtn", 2);
        press.PressItemImages = Sprites("PressItem", 5);
        press.PressItemBreakImages = Sprites("PressItemBreak", 5);
        // GlassBreak lasts 2 seconds, and the other clips last 1 second each.
        press.mySceneSoundClip = new[] { Clip("PressHum"), Clip("PressStart"), Clip("ItemSelect"), Clip("GlassBreak", 2) };
    }

    static void Squish()
    {
        ODSScene6Squish squish = Activity<ODSScene6Squish>();
        Button("Ball1", 0, -8, scene, "SquishBallUp", "SquishBallDown");
        // Ball2 starts fully transparent and Spot starts at zero scale.
        Art("Ball2", 0, 0).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        Art("Spot", 0, -0.5f).transform.localScale = Vector3.zero;
        GameObject scissor = Art("Scissor", -1, 3);
        // Scissor has a 3D BoxCollider, which Physics.Raycast looks for, while the buttons use 2D
        // colliders. At z = -2 it sorts before anything at z = 0 at the same point.
        scissor.transform.localPosition = new Vector3(-1, 3, -2);
        scissor.AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 1);
        Art("Hint", -12, 0);
        Button("NextActive", 11, 2.5f, scene, "ScissorCalling");
        squish.CuttingText = Make("CuttingText", 0, 4);
        squish.CuttingText.AddComponent<TextMesh>().text = "Cut it";
        squish.ballsImage = new ImageSet { Images = Sprites("Ball", 3) };
        squish.ballSquishImage = new ImageSet { Images = Sprites("BallSquish", 3) };
        squish.ballCutSquishImage = new ImageSet { Images = Sprites("BallCut", 3) };
        squish.ScissorImages = Sprites("Scissor", 2);
        squish.mySceneSoundClip = new[] { Clip("Squish"), Clip("BallSelect"), Clip("Unused"), Clip("Snip"), Clip("Cut") };
    }

    static void Spinner()
    {
        ODDScreen9 screen = Activity<ODDScreen9>();
        screen.Fidget = Art("Fidget", 0, -8);
        screen.Fidget.AddComponent<Rigidbody2D>();
        screen.BarCanvas = Make("BarCanvas", 0, 4);
        // The fill starts empty.
        Make("InnerBar", 0, 0, screen.BarCanvas.transform).AddComponent<Image>().fillAmount = 0;
        SwipSpin spin = screen.Fidget.AddComponent<SwipSpin>();
        spin.BarCanvas = screen.BarCanvas;
        Set(spin, "Torque", 1000f);
        Set(spin, "textmesh", Make("Count", 0, 0.5f, screen.BarCanvas.transform).AddComponent<Text>());
        Button("NextActive", 12, 0.5f, scene, "ActiveBarturnOff");
        Art("HandHint", 0, -12);
        // The sound object is only built here; nothing in this method plays it.
        Sound("FidgetFast", 2);
        screen.fidgetSprite = Sprites("Fidget", 3);
    }

    static void Slime()
    {
        ODDScreen7 screen = Activity<ODDScreen7>();
        Art("MBMix3", 0, 8);
        GameObject bowl = Button("Bowl", -4, 1, scene, "BowlClick");
        Art("MBMix2", 0, 0, bowl.transform).transform.localScale = new Vector3(0.5f, 0.5f, 1);
        Make("Bottom", 0, -2);
        Button("Hand1", 0, -12, scene, "BarActive");
        Art("HandHint", -3, 0);
        string[] boxes = { "Box1", "Box2", "Box3", "Box4" };
        for (int i = 0; i < 4; i++)
            Make(boxes[i], i < 3 ? 2 * i - 2 : 0, i < 3 ? 0 : -1.5f).AddComponent<BoxCollider>();
        Make("JelClickSet", 0, 0);
        Make("JelSet", 0, 0);
        screen.Bar = Make("ProgressBar", 0, 4);
        Make("InnerBar", 0, 0, screen.Bar.transform).AddComponent<Image>().fillAmount = 0;
        Sound("SlimePunch");
        // The mixing sound starts at build time and counts as playing for 10 seconds.
        Sound("SlimeMixing", 10).GetComponent<AudioSource>().Play();
        Button("NextActive", 11.5f, 2.5f, scene, "ActiveBarturnOff");
        Button("RestBtn", -12, -2, scene, "Rest");
        Art("GlowBtn", -11.5f, -1.8f);
        Art("Home", 0.5f, 8);
        Button("Rate", -0.7f, 8, scene, "Rate");
        GameObject splat = Art("Splat", 0, 0);
        splat.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        splat.transform.localScale = new Vector3(0.3f, 0.3f, 1);
        // The splat prefab starts transparent and at 0.3 scale.
        screen.clickIns = Engine.Prefab(splat);
        screen.ins = Engine.Prefab(Art("Piece", 0, 0));
        screen.ins.AddComponent<SlimBreak>();
        screen.ColorSpriteClick = Sprites("ColorSpriteClick", 3);
        screen.FrontColorSpriteClick = Sprites("FrontColorSpriteClick", 3);
        screen.SlimeBigLayer = Sprites("SlimeBigLayer", 3);
        screen.BowlColorLayer = Sprites("BowlColorLayer", 3);
    }

    static void Machine()
    {
        // This scene calls Common without Activity, so it has no item bar, PanelBtn, or Back and
        // Replay buttons from Activity.
        Common();
        Screen7 machine = scene.AddComponent<Screen7>();
        // Hand is a hold button: pressing it sends Pressing and releasing it sends PressingUp.
        Button("Hand", 1.5f, 9.5f, scene, "PressingUp", "Pressing");
        Art("Hand1", -1, 3);
        Art("Hand2", 4, 3);
        Art("MBMix1", 0, -1).transform.localScale = new Vector3(0.4f, 1, 1);
        Art("MBMix2", 0, -1);
        GameObject splash = Make("MBMix5", 0, -1);
        for (int i = 1; i <= 3; i++)
            Art("Splash" + i, i - 2, 0, splash.transform).GetComponent<SpriteRenderer>().enabled = false;
        Art("Needle", 6, 3);
        Button("RestBtn", 0, -13, scene, "ResetItems");
        Button("Home", -1.5f, 8, scene, "Home");
        Button("Rate", 0, 8, scene, "Rate");
        Button("Back", 1.5f, 8, scene, "Back");
        Button("Next", 7, -4, scene, "NextActivity");
        machine.Frist = Sprites("Frist", 3);
        machine.Second = Sprites("Second", 3);
        machine.Third = Sprites("Third", 3);
    }
}
