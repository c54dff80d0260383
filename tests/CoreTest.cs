/*
 * The Core library (src/Core, src/DG) through its own code, on small scenes built here: routing by
 * method name, dialog tweens and named actions, child lookup, logging switch, scene base, Utils.
 */
using System.Diagnostics;
using Core.Adapter;
using Core.Controller;
using Core.Dialog;
using Core.Model;
using Core.Util;
using Core.View;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Logger = Core.Util.Logger;

/// <summary>
/// Each test method gets a fresh instance of this class under xUnit, so the calls list below starts
/// empty in every test.
/// </summary>
public class CoreTest : FarmTest
{
    /// <summary>
    /// ShowGold and Closed append here, so the assertions can check which routed callbacks ran and
    /// in what order.
    /// </summary>
    readonly List<string> calls = new List<string>();

    /// <summary>
    /// Registered as a view updater. Its method name "ShowGold" is the key that OnUpdateUI is
    /// called with. It reads the "n" entry that N builds.
    /// </summary>
    void ShowGold(Dictionary<string, object> param) => calls.Add("gold " + param["n"]);
    /// <summary>
    /// Registered as a dialog action. Its name matches the "Closed" string passed to RunAni,
    /// RunAniX and RunAniY.
    /// </summary>
    void Closed() => calls.Add("Closed");

    /// <summary>
    /// Registers its own private handler from inside a UIController. Drop exists because OnBuy
    /// cannot be reached from the test.
    /// </summary>
    class ShopController : UIController
    {
        public readonly List<string> calls = new List<string>();
        public ShopController() { RegisterHandlerEvent(OnBuy); }
        void OnBuy(Dictionary<string, object> param) => calls.Add("buy " + param["n"]);
        public void Drop() => UnRegisterHandlerEvent(OnBuy);
    }

    /// <summary>
    /// Counts ResizeCamera calls, so the scene test can see that creating a SceneBase calls it
    /// exactly once.
    /// </summary>
    class FarmSceneBase : SceneBase
    {
        public int resized;
        public override void ResizeCamera() => resized++;
    }

    /// <summary>
    /// Creates the object between Engine.BeginScene and Engine.EndScene. The test files use that
    /// bracket when setting up objects with components.
    /// </summary>
    static GameObject Make(string name, params Type[] components)
    {
        Engine.BeginScene();
        var go = new GameObject(name, components);
        Engine.EndScene();
        return go;
    }

    /// <summary>
    /// Swaps Console.Error for a StringWriter, so the "Error:" lines from views and Logger can be
    /// asserted on. The finally restores the real stream even if the action throws, so later output
    /// is not lost.
    /// </summary>
    static string CaptureError(Action action)
    {
        var old = Console.Error;
        var writer = new StringWriter();
        Console.SetError(writer);
        try { action(); }
        finally { Console.SetError(old); }
        return writer.ToString();
    }

    /// <summary>
    /// Builds the parameter dictionary with the single key "n" that OnBuy and ShowGold read.
    /// </summary>
    static Dictionary<string, object> N(int n) => new Dictionary<string, object> { { "n", n } };

    [Fact]
    public void ControllerAndViewRouteEventsByMethodName()
    {
        var controller = new ShopController();
        controller.OnHandlerEvent("OnBuy", N(2));
        // There is no handler named OnSell. The call adds nothing and does not throw; only "buy 2"
        // is recorded.
        controller.OnHandlerEvent("OnSell", N(3));
        controller.Drop();
        // After Drop, the name OnBuy is no longer routed, so "buy 4" never appears.
        controller.OnHandlerEvent("OnBuy", N(4));
        Assert.Equal(new[] { "buy 2" }, controller.calls);

        var view = Make("View", typeof(ViewScript)).GetComponent<ViewScript>();
        view.RegisterUpdater(ShowGold);
        // An unregistered name makes the view write "Not Register delegate" plus the name to
        // Console.Error instead of throwing.
        string log = CaptureError(() =>
        {
            view.OnUpdateUI("ShowGold", N(5));
            view.OnUpdateUI("ShowWood", N(6));
        });
        Assert.Equal(new[] { "gold 5" }, calls);
        Assert.Contains("Error: Not Register delegate ShowWood", log);
        view.UnRegisterUpdater(ShowGold);
        // After UnRegisterUpdater, ShowGold is unknown too: the error names it and calls keeps its
        // single entry.
        Assert.Contains("ShowGold", CaptureError(() => view.OnUpdateUI("ShowGold", N(7))));
        Assert.Single(calls);
    }

    [Fact]
    public void DialogTweensReachTheirEndThenRunTheNamedAction()
    {
        var go = Make("Dialog", typeof(RectTransform), typeof(DialogHandler));
        var dialog = go.GetComponent<DialogHandler>();
        var rect = go.GetComponent<RectTransform>();
        dialog.AddAction(Closed);

        // Moves anchoredPosition to (10, 20) over 0.5 s, then runs the action registered under
        // "Closed".
        dialog.RunAni(new Vector2(10f, 20f), 0.5f, "Closed");
        // At 0.25 s of 0.5 the tween is partway, so x is not yet 10 and the action has not run.
        Engine.Run(0.25f, 0.01f);
        Assert.Empty(calls);
        Assert.NotEqual(10f, rect.anchoredPosition.x);
        // 0.25 + 0.3 = 0.55 s passes the 0.5 s duration, so the end position is exact and Closed
        // ran once.
        Engine.Run(0.3f, 0.01f);
        Assert.Equal(new Vector2(10f, 20f), rect.anchoredPosition);
        Assert.Equal(new[] { "Closed" }, calls);

        // RunAniX changes only x; y keeps 20 from the previous tween.
        dialog.RunAniX(-5f, 0.2f, "Closed");
        Engine.Run(0.3f, 0.01f);
        Assert.Equal(new Vector2(-5f, 20f), rect.anchoredPosition);
        Assert.Equal(2, calls.Count);

        // No action name is given, so nothing is added to calls.
        dialog.RunAniY(7f, 0.2f);
        Engine.Run(0.3f, 0.01f);
        Assert.Equal(new Vector2(-5f, 7f), rect.anchoredPosition);
        // "Opened" was never added with AddAction. The tween still finishes and calls stays at 2.
        dialog.RunAniX(0f, 0.2f, "Opened");
        Engine.Run(0.3f, 0.01f);
        Assert.Equal(0f, rect.anchoredPosition.x);
        Assert.Equal(2, calls.Count);

        // A position tween and a scale tween run together, and both callbacks fire within the same
        // 0.3 s.
        dialog.RunAniY(1f, 0.2f, "Closed");
        bool scaled = false, moved = false;
        dialog.RunScaleY(0.5f, 0.2f, () => scaled = true);
        Engine.Run(0.3f, 0.01f);
        Assert.Equal(3, calls.Count);
        Assert.True(scaled);
        // RunScaleY touches only y of localScale; x and z stay 1.
        Assert.Equal(new Vector3(1f, 0.5f, 1f), go.transform.localScale);

        // RunAnimation takes a delegate directly instead of a registered name. At 0.1 s of 0.2 it
        // has not fired; at 0.25 s it has.
        dialog.RunAnimation(Vector2.zero, 0.2f, () => moved = true);
        Engine.Run(0.1f, 0.01f);
        Assert.False(moved);
        Engine.Run(0.15f, 0.01f);
        Assert.True(moved);
        Assert.Equal(Vector2.zero, rect.anchoredPosition);
    }

    [Fact]
    public void ChildLookupTypeCheckLoggerAndMoreGame()
    {
        Engine.BeginScene();
        var root = new GameObject("Root", typeof(HandlerObject));
        var a = new GameObject("A");
        var b = new GameObject("B", typeof(Text));
        var title = new GameObject("Title", typeof(Text)).GetComponent<Text>();
        // C hangs under A, not under Root. The null result below shows that FindChildByName looks
        // only at direct children.
        new GameObject("C").transform.SetParent(a.transform);
        a.transform.SetParent(root.transform);
        b.transform.SetParent(root.transform);
        Engine.EndScene();
        var finder = root.GetComponent<HandlerObject>();
        Assert.Same(b, finder.FindChildByName("B"));
        Assert.Null(finder.FindChildByName("C"));

        Assert.True(finder.IsSameOrSubclassOf<MonoBehaviour>());
        Assert.True(finder.IsSameOrSubclassOf<HandlerObject>());
        // A Transform is a Component but not a MonoBehaviour, so the check is false.
        Assert.False(finder.transform.IsSameOrSubclassOf<MonoBehaviour>());

        Action logAll = () =>
        {
            Logger.DebugError("e1");
            Logger.DebugLog("l1");
            Logger.DebugWarning("w1");
            Logger.DebugException(new InvalidOperationException("x1"));
        };
        // Logging is off by default, so nothing reaches Console.Error.
        Assert.Equal("", CaptureError(logAll));
        // IsDebug is set on the Logger type itself, so the finally switches it off again to keep
        // other tests silent.
        Logger.IsDebug(true);
        try
        {
            string log = CaptureError(logAll);
            // Errors and warnings get a prefix; exceptions are written with their type name and
            // message.
            foreach (var s in new[] { "Error: e1", "l1", "Warning: w1", "InvalidOperationException: x1" })
                Assert.Contains(s, log);
        }
        finally { Logger.IsDebug(false); }

        var more = new MoreGame();
        // ShowMoreGame fills the given title and message Text components with the exit prompt.
        more.ShowMoreGame(title, b.GetComponent<Text>());
        Assert.Equal("Exit Game", title.text);
        Assert.Equal("Do you want exit game?", b.GetComponent<Text>().text);
        Assert.Equal("", more.GetLink());
    }

    [Fact]
    public void SceneBaseBecomesInstanceResizesAndRestoresSound()
    {
        // A stored 0 makes the scene load with sound off.
        PlayerPrefs.SetInt("isSound", 0);
        // Creating the scene object sets SceneBase.Instance and calls ResizeCamera once.
        var first = Make("Scene", typeof(FarmSceneBase)).GetComponent<FarmSceneBase>();
        Assert.Same(first, SceneBase.Instance);
        Assert.Equal(1, first.resized);
        Assert.False(SoundManager.isSound);

        // With the key deleted, the scene loads with sound on.
        PlayerPrefs.DeleteKey("isSound");
        // Created outside the BeginScene bracket, the second scene still replaces the first as
        // Instance.
        var second = new GameObject("Scene2", typeof(FarmSceneBase)).GetComponent<FarmSceneBase>();
        Assert.Same(second, SceneBase.Instance);
        Assert.True(SoundManager.isSound);
        // By the assertion that follows, LoadScene leaves SoundManager.isSound false.
        second.LoadScene();
        Assert.False(SoundManager.isSound);
    }

    [Fact]
    public void UtilsParsersEmailsAndMoney()
    {
        // Surrounding spaces are accepted, and GetInt trims them the same way.
        Assert.True(Utils.IsInt(" 12 "));
        Assert.False(Utils.IsInt("1x"));
        Assert.False(Utils.IsInt(null));
        Assert.Equal(42, Utils.GetInt(" 42 "));
        // 3000000000 is above int.MaxValue (2147483647), so GetInt yields 0 while GetLong parses
        // it.
        Assert.Equal(0, Utils.GetInt("3000000000"));
        Assert.Equal(3000000000L, Utils.GetLong("3000000000"));
        Assert.Equal(0L, Utils.GetLong("abc"));
        Assert.True(Utils.IsFloat("1.5"));
        Assert.False(Utils.IsFloat(null));
        Assert.Equal(2.5f, Utils.GetFloat("2.5"));
        Assert.Equal(0f, Utils.GetFloat("two"));
        Assert.False(Utils.IsDouble("1,2,x"));
        Assert.Equal(0.25, Utils.GetDouble(" 0.25"));
        Assert.Equal(0.0, Utils.GetDouble(null));
        // By these cases, IsBool returns true only for text that reads true: "false" and "yes"
        // both give false.
        Assert.True(Utils.IsBool(" True "));
        Assert.False(Utils.IsBool("false"));
        Assert.False(Utils.IsBool("yes"));

        // A plus sign and dots in the local part, subdomains and an IPv4 domain pass. A domain
        // with no dot, a double dot and the domain ending "farmer" fail.
        Assert.True(Utils.IsValidEmail("farm.er+1@mail.example.com"));
        Assert.True(Utils.IsValidEmail("a@10.0.0.1"));
        Assert.False(Utils.IsValidEmail("a@b"));
        Assert.False(Utils.IsValidEmail("a..b@mail.com"));
        Assert.False(Utils.IsValidEmail("a@mail.farmer"));

        // Up to 10000 the number is printed plainly. Above that, thousands become K with the
        // remainder as decimals (10001 gives 10.001 K); millions become M (1500000 gives 1.5 M).
        // Negative values stay plain.
        Assert.Equal("10000", Utils.ConvertMoney(10000));
        Assert.Equal("10.001 K", Utils.ConvertMoney(10001));
        Assert.Equal("999.999 K", Utils.ConvertMoney(999999));
        Assert.Equal("1 M", Utils.ConvertMoney(1000000));
        Assert.Equal("1.5 M", Utils.ConvertMoney(1500000));
        Assert.Equal("-20000", Utils.ConvertMoney(-20000));
    }

    [Fact]
    public void UtilsScreenTextsAndObjects()
    {
        try
        {
            // At twice 800×480 both resizes double: 100 becomes 200 and 50 becomes 100. The
            // finally resets the resolution because Screen is global.
            Screen.SetResolution(1600, 960, true);
            Assert.Equal(200f, Utils.ResizeWidth(100f));
            Assert.Equal(100f, Utils.ResizeHeight(50f));
            Screen.SetResolution(3200, 1920, true);
            // At 3200×1920 a size-10 label becomes 20. A second call at 800×480 brings the same
            // label back to 10.
            var label = new GUIText { fontSize = 10 };
            Utils.SetReSizeFont(label);
            Assert.Equal(20, label.fontSize);
            Screen.SetResolution(800, 480, true);
            Utils.SetReSizeFont(label);
            Assert.Equal(10, label.fontSize);
        }
        finally { Screen.SetResolution(800, 480, true); }

        Engine.BeginScene();
        var button = new GameObject("Button", typeof(RectTransform));
        var text = new GameObject("Label", typeof(Text));
        text.transform.SetParent(button.transform);
        var bare = new GameObject("Bare", typeof(RectTransform));
        var iconFirst = new GameObject("IconFirst", typeof(RectTransform));
        new GameObject("Icon").transform.SetParent(iconFirst.transform);
        var second = new GameObject("Second", typeof(Text));
        second.transform.SetParent(iconFirst.transform);
        var prefab = new GameObject("Prefab");
        prefab.transform.position = new Vector3(9f, 9f, 5f);
        new GameObject("Part").transform.SetParent(prefab.transform);
        Engine.MakePrefab(prefab);
        Engine.EndScene();

        // Button's only child has a Text and receives "Buy". Bare has no child and none is
        // created. IconFirst's first child has no Text, and its second child's Text stays empty.
        Utils.SetText(button, "Buy");
        Utils.SetText(bare, "Buy");
        Utils.SetText(iconFirst, "Buy");
        Assert.Equal("Buy", text.GetComponent<Text>().text);
        Assert.Equal(0, bare.transform.childCount);
        Assert.Equal("", second.GetComponent<Text>().text);

        // The copy is placed at (3, 4, 0): the prefab's z of 5 is dropped. It has no parent and
        // keeps its child.
        var copy = Utils.CreateObjectFromPrefab(prefab, 3f, 4f);
        Assert.Equal("Prefab(Clone)", copy.name);
        Assert.Equal(new Vector3(3f, 4f, 0f), copy.transform.position);
        Assert.Null(copy.transform.parent);
        Assert.Equal("Part", copy.transform.GetChild(0).name);

        var holder = new GameObject("Holder");
        holder.transform.position = new Vector3(2f, 0f, 0f);
        copy.transform.position = new Vector3(5f, 1f, 0f);
        // Parent keeps the world position, so localPosition is world minus holder: 5 − 2 = 3 on x.
        Utils.Parent(holder, copy);
        Assert.Same(holder.transform, copy.transform.parent);
        Assert.Equal(new Vector3(5f, 1f, 0f), copy.transform.position);
        Assert.Equal(new Vector3(3f, 1f, 0f), copy.transform.localPosition);

        // With no sprite resources present, lookups give null and an empty list.
        Assert.Null(Utils.LoadSprite("iconPlant0"));
        Assert.Empty(Utils.LoadListSprite("plant"));
    }

    [Fact]
    public void UtilsRandomIncludesMaxAndOfflineHasNoConnection()
    {
        var seen = new HashSet<int>();
        // 300 draws between 1 and 3 must hit all three values, so the upper bound is inclusive.
        // Equal bounds give that bound.
        for (int i = 0; i < 300; i++) seen.Add(Utils.Random(1, 3));
        Assert.Equal(new[] { 1, 2, 3 }, seen.OrderBy(v => v));
        Assert.Equal(5, Utils.Random(5, 5));

        // Offline, IsConnection must answer false, and within 10 s.
        var watch = Stopwatch.StartNew();
        Assert.False(Utils.IsConnection());
        Assert.True(watch.Elapsed < TimeSpan.FromSeconds(10), "IsConnection took " + watch.Elapsed);
    }
}
