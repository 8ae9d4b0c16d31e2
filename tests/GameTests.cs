using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test launches the scene as the start builds it and types the start's commands.</summary>
public sealed class GameTests : IDisposable
{
    /// <summary>
    /// Holds everything printed since the last Type call; the constructor redirects Console to it.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    /// <summary>
    /// A new random folder per test, so screenshots from one test never meet another's.
    /// </summary>
    readonly string device = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    readonly Player player;

    public GameTests()
    {
        Console.SetOut(output);
        player = new Player(Path.Combine(device, "Android/data/app/files"));
    }

    public void Dispose()
    {
        // The scene is ended first, so the OnDisable output still goes to the buffer before the
        // console is restored.
        Host.EndScene();
        Console.SetOut(console);
        if (Directory.Exists(device)) Directory.Delete(device, true);
    }

    /// <summary>Types the commands and returns what they printed.</summary>
    string Type(params string[] lines)
    {
        // Clears the buffer, so only this call's output is returned.
        output.GetStringBuilder().Clear();
        foreach (var line in lines) player.Type(line);
        return output.ToString();
    }

    /// <summary>A tap, in the 1080x1920 screen's pixels, on the middle of a point of the 800x1280 layout.</summary>
    static string Tap(float x, float y) => $"tap {(int)(x * 1.35f)} {(int)(y * 1.5f)}";

    /// <summary>
    /// Categories 0 to 7 sit in the left column and 8 to 15 in the right, 115 points apart:
    /// category 12 is the point (743, 665).
    /// </summary>
    static string TapCategory(int i) => Tap(i > 7 ? 743 : 57, 205 + 115 * (i % 8));

    /// <summary>
    /// Tap(740, 1230) becomes "tap 999 1845", since 1080/800 = 1.35 and 1920/1280 = 1.5.
    /// </summary>
    static readonly string TapCamera = Tap(740, 1230), TapShare = Tap(53, 1230), TapSound = Tap(645, 1230);

    /// <summary>
    /// The layers are the drawn names before the first non-ItemArr entry, the textures drawn before
    /// any button.
    /// </summary>
    static List<string> Layers => Host.Drawing.TakeWhile(d => d.StartsWith("ItemArr")).ToList();

    [Fact]
    public void LaunchOnlineDrawsTheDollAndStartsAdsShareAndStore()
    {
        // Launch frame plus 10 frames, ending at time 0.2, after the eyes' first blink has
        // reopened them.
        var printed = Type("wait 0.2");
        Assert.Equal(new[] { "ItemArr_00_Bg 0", "ItemArr_01_Doll 0", "ItemArr_02_EyeShadow 0", "ItemArr_03_EyeLashes 0",
            "ItemArr_03_Eye 0", "ItemArr_04_Lips 0", "ItemArr_05_Shoe 0", "ItemArr_06_Pant 0", "ItemArr_08_Necklace 0",
            "ItemArr_09_Hair 0", "ItemArr_10_EarRing 0", "ItemArr_11_HairBan 0", "ItemArr_12_WeistNecklace 0",
            "ItemArr_13_WeistBelt 0", "ItemArr_13_HandFinger 0", "ItemArr_14_Baslet 0", "ItemArr_15_Parce 0" }, Layers);
        Assert.Equal(16, Host.Drawing.Count(d => d == "ItemBtnStyle"));
        // 17 layers and 16 category buttons take entries 0 to 32, so camera, share and sound
        // follow at 33 to 35.
        Assert.Equal(new[] { "CameraBtnStyle", "FbShareBtn", "SoundBtnOn" }, Host.Drawing.Skip(33).Take(3));
        Assert.Equal(16, Host.Drawing.Count(d => d.StartsWith("btnItemArr") && d.EndsWith(" 0")));
        // FindObjectOfType sees only active objects, so these show that ads and share stayed on.
        Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(AdScript)));
        Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(ShareManager)));
        foreach (var call in new[] { "AdMob: banner SmartBanner placed at BottomCenter", "AdMob: init", "AdMob: interstitial requested",
            "FacebookCombo: init", "GoogleIAB: init", "GoogleIAB: inventory queried for placeholder.product" })
            Assert.Contains(call, printed);
    }

    [Fact]
    public void LaunchOfflineKeepsAdsAndShareInactive()
    {
        // The net goes off before the launch frame, so the scripts start offline.
        var printed = Type("net off", "wait 0.2");
        Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(AdScript)));
        Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(ShareManager)));
        Assert.DoesNotContain("AdMob", printed);
        Assert.DoesNotContain("FacebookCombo", printed);
        // Coming back online later still brings the interstitial after 30 seconds, and sharing
        // works again.
        Assert.Contains("AdMob: interstitial shown", Type("net on", "wait 30"));
        Assert.Contains("FacebookCombo: share dialog", Type(TapShare));
    }

    [Fact]
    public void CategoryButtonMovesToTheNextItemAndWraps()
    {
        Type("wait 0.2");
        // The wait frame is needed because the tap frame drew its layers before its button changed
        // the index.
        Assert.Contains("sound ButtonSound plays at volume 1", Type(TapCategory(3), "wait 0.02"));
        Assert.Contains("ItemArr_03_Eye 1", Layers);
        Assert.Contains("btnItemArr_03_Eye 1", Host.Drawing);
        // Eye has 2 textures, so a second tap wraps index 1 back to 0.
        Type(TapCategory(3), "wait 0.02");
        Assert.Contains("ItemArr_03_Eye 0", Layers);
        Type(TapCategory(12), "wait 0.02");
        Assert.Contains("btnItemArr_12_WeistNecklace 1", Host.Drawing);
        var before = Host.Drawing.ToList();
        // A tap on empty layout hits no button: no sound, and the frame draws the same list.
        Assert.DoesNotContain("sound", Type(Tap(400, 700), "wait 0.02"));
        Assert.Equal(before, Host.Drawing);
    }

    [Fact]
    public void BigTopsAndPantsHideEachOther()
    {
        // Tops index 1 replaces the pants.
        Type("wait 0.2", TapCategory(7), "wait 0.02");
        Assert.Contains("ItemArr_07_Tops 1", Layers);
        Assert.DoesNotContain("ItemArr_06_Pant 0", Layers);
        // Two taps in two frames: tops move to 2, then the doll to 1, which shows the TopsNaket
        // and HandFinger layers.
        Type(TapCategory(7), TapCategory(1), "wait 0.02");
        Assert.Contains("ItemArr_07_TopsNaket 1", Layers);
        Assert.Contains("ItemArr_13_HandFinger 1", Layers);
        // Choosing pants removes every tops layer.
        Type(TapCategory(6), "wait 0.02");
        Assert.Contains("ItemArr_06_Pant 1", Layers);
        Assert.DoesNotContain(Layers, d => d.StartsWith("ItemArr_07"));
    }

    [Fact]
    public void EyesBlink()
    {
        // At time 0.1, during the first blink, the open eye is not drawn; at 0.12 it is back.
        Type("wait 0.1");
        Assert.DoesNotContain("ItemArr_03_Eye 0", Layers);
        Type("wait 0.02");
        Assert.Contains("ItemArr_03_Eye 0", Layers);
        // Still open at 3.10; closed again by the frame at 3.12.
        Type("wait 2.98");
        Assert.Contains("ItemArr_03_Eye 0", Layers);
        Type("wait 0.02");
        Assert.DoesNotContain("ItemArr_03_Eye 0", Layers);
    }

    [Fact]
    public void InterstitialShowsEveryThirtySecondsWhileOnline()
    {
        // Host keeps its clock in decimal, so 1500 frames of 0.02 land on exactly 30.00.
        Assert.DoesNotContain("interstitial shown", Type("wait 29.98"));
        Assert.Contains("interstitial shown", Type("wait 0.02"));
        // Offline, a full 30 seconds shows no interstitial.
        Assert.DoesNotContain("interstitial shown", Type("net off", "wait 30"));
    }

    [Fact]
    public void ShareOpensTheDialogOnlyOnline()
    {
        var printed = Type("wait 0.02", TapShare);
        Assert.Contains("FacebookCombo: share dialog", printed);
        foreach (var parameter in new[] { "link: https://play.google.com/store/apps/details?id=", "name: Fashion Girl Superstar",
            "picture: http://images.example/share/Logo.png", "caption: Choose the best dresses for her." })
            Assert.Contains(parameter, printed);
        // Offline, the share button opens no dialog.
        Assert.DoesNotContain("share dialog", Type("net off", TapShare));
    }

    [Fact]
    public void CameraSavesNumberedScreenshotsOfTheFrame()
    {
        Assert.Contains("sound CameraClickSound plays at volume", Type("wait 0.02", TapCamera));
        var first = Host.Drawing.ToList();
        // The category tap changes the background; the camera tap in the next frame captures it.
        Type(TapCategory(0), TapCamera);
        var camera = Path.Combine(device, "DCIM/Camera");
        // Each screenshot holds the drawing of the frame that asked for it, written at the end of
        // that frame.
        Assert.Equal(first, File.ReadAllLines(Path.Combine(camera, "screenshot0.png")));
        Assert.Equal(Host.Drawing, File.ReadAllLines(Path.Combine(camera, "screenshot1.png")));
        Assert.Contains("ItemArr_00_Bg 1", Host.Drawing);
        Host.EndScene();
        // A second scene on the same device, launched with one frame.
        new Player(Path.Combine(device, "Android/data/app/files")).Type("wait 0.02");
        // This goes through the test's own player, already launched, so the frame moves the clock
        // on.
        Type(TapCamera);
        // The count is kept in PlayerPrefs across scenes, so numbering goes on at 2 and
        // screenshot0 is left as it was.
        Assert.Equal(first, File.ReadAllLines(Path.Combine(camera, "screenshot0.png")));
        Assert.True(File.Exists(Path.Combine(camera, "screenshot2.png")));
        // PlayerPrefs last the whole run, so the count is set back for later tests.
        PlayerPrefs.SetInt("screenShotCount", 0);
    }

    [Fact]
    public void SoundButtonMutesAndUnmutes()
    {
        // The click is heard at full volume both when muting and when unmuting.
        Assert.Contains("sound ButtonSound plays at volume 1", Type("wait 0.02", TapSound, "wait 0.02"));
        Assert.Equal(0, AudioListener.volume);
        Assert.Contains("SoundBtnOff", Host.Drawing);
        Assert.Contains("sound ButtonSound plays at volume 1", Type(TapSound, "wait 0.02"));
        Assert.Equal(1, AudioListener.volume);
        Assert.Contains("SoundBtnOn", Host.Drawing);
    }

    [Fact]
    public void AdsFreeIsKeptInPlayerPrefs()
    {
        Type("wait 0.02");
        // Setting the property writes it to PlayerPrefs at once.
        GuiScript.getInstance().isAdsFree = 1;
        Assert.Equal(1, PlayerPrefs.GetInt("isAdsFree"));
        Host.EndScene();
        // No frame runs, yet the new scene already reads the saved value once it is built.
        new Player(device);
        Assert.Equal(1, GuiScript.getInstance().isAdsFree);
        PlayerPrefs.SetInt("isAdsFree", 0);
    }

    [Fact]
    public void DestroyBannerRemovesTheBanner()
    {
        Type("wait 0.02");
        AdScript.getInstance().DestroyBanner();
        Assert.Contains("AdMob: banner removed", output.ToString());
    }
}

public sealed class StoreTests : IDisposable
{
    public void Dispose()
    {
        Host.EndScene();
        GoogleIAB.pays = false;
    }

    [Fact]
    public void StoreGetsItsInventoryAndAnswersPurchases()
    {
        // The launch frame starts the store, which queries the inventory for its one SKU.
        new Player(Path.GetTempPath()).Type("wait 0.02");
        var store = StoreManager.getInstance();
        Assert.Single(store.GoogleSkus);
        Assert.Empty(store.GooglePurchaseList);
        // A field-like event is stored in a private static field of the same name, which this
        // reads to check that the store subscribed purchaseFailed.
        var failed = (Delegate)typeof(GoogleIAB).GetField("purchaseFailedEvent", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        Assert.Contains(failed.GetInvocationList(), d => d.Target == store && d.Method.Name == "purchaseFailed");
        // Unpaid, the purchase fails and nothing is added.
        store.PurchaseProduct("placeholder.product");
        Assert.Empty(store.GooglePurchaseList);
        // Paid, the purchase succeeds and the store lists one purchase while its SKUs stay at one.
        GoogleIAB.pays = true;
        store.PurchaseProduct("placeholder.product");
        Assert.Single(store.GooglePurchaseList);
        Assert.Single(store.GoogleSkus);
    }
}
