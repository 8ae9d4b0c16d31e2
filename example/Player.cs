using System.Globalization;
using UnityEngine;

/// <summary>
/// The Unity host's part: the device, the scene (built as the editor's scene would hold it) and the
/// player's loop, fed typed taps.
/// </summary>
public class Player
{
    /// <summary>
    /// Seconds per frame; wait divides by it, so wait 0.2 runs 10 frames.
    /// </summary>
    public const float FrameLength = 0.02f;

    /// <summary>Items in each category, as GuiScript.GetLenth counts them: the art's size.</summary>
    static readonly int[] ItemCounts = { 3, 3, 5, 2, 8, 9, 9, 13, 6, 8, 4, 5, 5, 5, 3, 5 };

    /// <summary>
    /// Set by the first frame; until then a frame passes no time, and wait adds a launch frame of
    /// its own.
    /// </summary>
    bool launched;

    /// <summary>A 1080x1920 screen, online, with the app's files under dataPath.</summary>
    public Player(string dataPath)
    {
        Screen.width = 1080;
        Screen.height = 1920;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Application.persistentDataPath = dataPath;
        BuildScene();
    }

    static void BuildScene()
    {
        var gameManager = new GameObject { name = "GameManager" };
        var gui = (GuiScript)gameManager.AddComponent(typeof(GuiScript));
        var sounds = (SoundEffect)gameManager.AddComponent(typeof(SoundEffect));
        sounds.ButtonSound = ObjectWith("ButtonSound", typeof(AudioSource));
        sounds.CameraClickSound = ObjectWith("CameraClickSound", typeof(AudioSource));
        gui.adScriptObj = ObjectWith("AdScript", typeof(AdScript));
        gui.shareManagerObj = ObjectWith("ShareManager", typeof(ShareManager));
        // The SKU list is assigned after AddComponent, so OnEnable, sent during AddComponent, runs
        // before it exists; Start on the first frame sees it.
        gui.storeManagerObj = new GameObject { name = "StoreManager" };
        ((StoreManager)gui.storeManagerObj.AddComponent(typeof(StoreManager))).skus = new[] { "placeholder.product" };
        // One current item index per category, each starting at 0.
        gui.ItemIndexArr = new int[ItemCounts.Length];
        gui.GameSkin = new GUISkin { name = "GameSkin" };
        // Fills every Texture2D[] field of GuiScript with blank textures named after the field and
        // index; the host records those names when one is drawn.
        foreach (var field in typeof(GuiScript).GetFields().Where(f => f.FieldType == typeof(Texture2D[])))
        {
            // The count is the number after the first underscore used as an index: ItemArr_04_Lips
            // takes ItemCounts[4], 8 textures. TopsNaket and HandFinger take the doll's count of
            // 3, and EyeLashes gets one. Any other field must carry a number there, or int.Parse
            // throws.
            int count = field.Name switch
            {
                "ItemArr_07_TopsNaket" or "ItemArr_13_HandFinger" => ItemCounts[1],
                "ItemArr_03_EyeLashes" => 1,
                _ => ItemCounts[int.Parse(field.Name.Split('_')[1])],
            };
            field.SetValue(gui, Enumerable.Range(0, count).Select(i => new Texture2D { name = $"{field.Name} {i}" }).ToArray());
        }
    }

    static GameObject ObjectWith(string name, Type script)
    {
        var gameObject = new GameObject { name = name };
        gameObject.AddComponent(script);
        return gameObject;
    }

    /// <summary>Runs one typed command: tap X Y, wait S, net on, net off.</summary>
    public void Type(string line)
    {
        // Repeated spaces are dropped, so "tap  10 20" still has three words; an empty line
        // matches no case.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Invariant culture, so 0.2 parses the same under any locale.
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        switch (words.FirstOrDefault())
        {
            // Switching the network runs no frame and prints nothing.
            case "net" when words.Length == 2 && words[1] is "on" or "off":
                Application.internetReachability = words[1] == "on"
                    ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                return;
            case "tap" when words.Length == 3:
                Frame((Number(1), Number(2)));
                break;
            case "wait" when words.Length == 2:
                // Before launch, wait first runs the time-zero frame, so wait 0.2 runs 1 + 10
                // frames and ends at time 0.2.
                if (!launched) Frame(null);
                // Rounds to the nearest frame count, so wait 29.98 runs 1499 frames.
                for (int frames = (int)Math.Round(Number(1) / FrameLength); frames > 0; frames--) Frame(null);
                break;
            default:
                Console.WriteLine("commands: tap X Y, wait S, net on, net off");
                return;
        }
        Console.WriteLine("drew: " + string.Join(", ", Host.Drawing));
    }

    /// <summary>The first frame, where the scripts start, runs at time zero.</summary>
    void Frame((float x, float y)? tap)
    {
        // A tap typed before launch lands in the launch frame itself, at time zero.
        Host.Frame(launched ? FrameLength : 0, tap);
        launched = true;
    }

    static void Main()
    {
        // The device folder is relative to the working directory.
        var player = new Player(Path.GetFullPath("device/Android/data/app/files"));
        // One command per line until input ends; ending the scene then sends OnDisable to the
        // active objects' components.
        for (string line; (line = Console.ReadLine()) != null;) player.Type(line);
        Host.EndScene();
    }
}
