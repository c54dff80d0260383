/*
 * Does the engine's part for the farm: builds the scene in code as the scene file would hold it
 * (the managers, the farm objects, the popups and the effect prefabs, with the Inspector references
 * wired), runs its frames, and takes a player's taps, button presses and keys. Art is blank
 * placeholders. The tests build their scenes through this same class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Holds one built farm scene: the name lookup, the popup and farm lists, and the public arrays,
/// all filled once by Build. Start makes each instance, and Restart makes a new one instead of
/// refilling this one.
/// </summary>
public class FarmScene
{
    /// <summary>The frame step: small enough for the spin wheel's 0.8-degree window.</summary>
    public const float FrameTime = 1f / 200f;

    /// <summary>
    /// Keeps the first object made under each name, because Obj uses TryAdd and a later object with
    /// the same name does not replace it. Objects made outside Obj, such as the effect prefabs and
    /// their children, are not in it.
    /// </summary>
    readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
    /// <summary>
    /// Objects that Show reports under "open" while they are active. Popup fills it, and the tree
    /// and stone tool popups are added by hand. Build hides every entry at its end.
    /// </summary>
    readonly List<GameObject> popups = new List<GameObject>();
    /// <summary>
    /// Tappable farm objects in creation order: Home, fields, stables, lands, trees, then stones.
    /// Show prints them in this order.
    /// </summary>
    readonly List<GameObject> farm = new List<GameObject>();
    Transform canvas;
    GameObject camera;

    /// <summary>
    /// Filled by Build, where each index equals the number in the object's name, so Fields[7] is
    /// "Field7".
    /// </summary>
    public GameObject[] Fields, Stables, Lands, Trees, Stones;
    public GameObject Home;

    /// <summary>Builds the scene and runs its first second, when the managers load what is saved.</summary>
    public static FarmScene Start()
    {
        // The step and the platform are set before the scene begins. Start sets them again on
        // every call, including the one made through Restart.
        Engine.FrameTime = FrameTime;
        Engine.Platform = RuntimePlatform.Android;
        var scene = new FarmScene();
        // Everything Build creates is made between BeginScene and EndScene.
        Engine.BeginScene();
        scene.Build();
        Engine.EndScene();
        // The managers load saved data 0.1 s after their start, and this one second of play covers
        // that before the scene is returned.
        scene.Wait(1f);
        return scene;
    }

    /// <summary>Ends this scene and loads the farm again from what was saved, as a restart does.</summary>
    public FarmScene Restart()
    {
        // The old instance keeps references to the destroyed objects, so callers must switch to
        // the FarmScene this returns.
        Engine.DestroyScene();
        return Start();
    }

    public void Wait(float seconds) => Engine.Run(seconds, FrameTime);

    /// <summary>
    /// Returns null for an unknown name rather than throwing. Tap and Press rely on that null.
    /// </summary>
    public GameObject Find(string name) => named.TryGetValue(name, out GameObject go) ? go : null;

    /// <summary>
    /// Looks only at components on the named objects themselves, not their children, and returns
    /// the first match it finds, or null if none.
    /// </summary>
    public T Get<T>() where T : Component => named.Values.Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);

    /// <summary>A short tap on a farm object by name (Field3, Stable0, Land2, Tree1, Stone0, Home).</summary>
    public void Tap(string name)
    {
        // An unknown name becomes an ArgumentException that carries the name, instead of a null
        // passed on to the engine.
        GameObject go = Find(name) ?? throw new ArgumentException("no object " + name);
        Engine.Tap(go);
    }

    /// <summary>What a UI button's OnClick calls: a public method of a component, found by the
    /// component's type or by the name of the object that holds it (Tree1.BtnAxe).</summary>
    public void Press(string target, string method, int? argument = null)
    {
        // If target names an object, the candidates are every component on it and its descendants,
        // inactive ones included, so "Tree1" reaches Tree1's TreeController. Otherwise the
        // candidate is only the first component anywhere whose type name equals target.
        IEnumerable<Component> candidates = Find(target)?.GetComponentsInChildren<Component>(true)
            ?? named.Values.SelectMany(go => go.GetComponentsInChildren<Component>(true)).Where(c => c.GetType().Name == target).Take(1);
        foreach (var component in candidates)
        {
            // GetMethod(name, flags) throws AmbiguousMatchException when more than one public
            // instance method has that name.
            MethodInfo m = component.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
            // The parameter count must fit the call: one parameter when an argument is given, none
            // otherwise. Candidates that fail this are skipped.
            if (m == null || m.GetParameters().Length != (argument.HasValue ? 1 : 0)) continue;
            // Reflection wraps any exception the game method throws in TargetInvocationException.
            // Rethrowing the inner one through ExceptionDispatchInfo keeps its type and stack
            // trace for the caller.
            try { m.Invoke(component, argument.HasValue ? new object[] { argument.Value } : null); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Throw(e.InnerException); }
            // Only the first fitting method is invoked, and then one frame runs.
            Engine.Step(FrameTime);
            return;
        }
        // Reached when no candidate has a fitting method, and also when target matches neither an
        // object name nor a type name.
        throw new ArgumentException("no button " + target + "." + method);
    }

    public void Key(KeyCode key) => Engine.PressKey(key);

    /// <summary>What a player sees: the visible texts by object name, the open popups, the farm
    /// objects' state and sprites.</summary>
    public string Show()
    {
        var s = new StringBuilder();
        // Covers every engine object, not just named ones. A Text shows only when its object is
        // active in the hierarchy and its text is not empty, and newlines become " | " so each
        // text keeps to one line.
        foreach (var go in Engine.Objects)
        {
            var text = go.GetComponent<Text>();
            if (text != null && go.activeInHierarchy && text.text != "") s.AppendLine(go.name + ": " + text.text.Replace("\n", " | "));
        }
        s.AppendLine("open: " + string.Join(", ", popups.Where(p => p.activeInHierarchy).Select(p => p.name)));
        foreach (var go in farm)
        {
            // Inactive farm objects, such as fields 6 to 14 and all stables and lands at build
            // time, print as "locked" and nothing more.
            if (!go.activeInHierarchy) { s.AppendLine(go.name + ": locked"); continue; }
            // An object without a sprite prints an empty name, because of the ?. operator.
            s.Append(go.name + ": " + go.GetComponent<SpriteRenderer>().sprite?.name);
            // Child 0 of a field is the Crop object that Build parents to it. It prints "-" while
            // that child is inactive.
            if (go.GetComponent<FieldManager>() is FieldManager f)
                s.Append(" status " + f.idStatusField + " plant " + f.idPlant + " crop " + (go.transform.GetChild(0).gameObject.activeSelf ? go.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite?.name : "-") + " left " + go.GetComponent<TimeField>().timeRemaining + "s");
            if (go.GetComponent<StableManager>() is StableManager st)
                s.Append(" status " + st.idStatusStable + " pet " + st.idPet + " x" + st.numberPet + " left " + go.GetComponent<TimeStable>().timeRemaining + "s");
            if (go.GetComponent<LandManager>() is LandManager l)
                s.Append(" state " + l.idStatesBuild + " type " + l.idFactory + " items " + l.numberItem + "/" + l.numberItemMax);
            if (go.GetComponent<TreeController>() is TreeController t)
                s.Append(t.checkAdult ? " ripe" : " growing " + go.GetComponent<TimeTree>().timeRemaining + "s");
            if (go.GetComponent<StoneController>() is StoneController sc)
                s.Append(sc.checkAdult ? " ripe" : " growing " + go.GetComponent<TimeStone>().timeRemaining + "s");
            s.AppendLine();
        }
        return s.ToString();
    }

    // ---- building ----

    GameObject Obj(string name, Transform parent = null, bool active = true, params Type[] components)
    {
        var go = new GameObject(name, components);
        // Passing false to SetParent keeps the local transform, so a new child sits at its
        // parent's origin.
        if (parent != null) go.transform.SetParent(parent, false);
        // The object is deactivated only after it is parented, so an inactive child under an
        // active parent ends up inactive.
        if (!active) go.SetActive(false);
        // A repeated name returns the new object, but Find keeps returning the first one.
        named.TryAdd(name, go);
        return go;
    }

    GameObject At(GameObject go, float x, float y)
    {
        // Sets the world position with z fixed at 0.
        go.transform.position = new Vector3(x, y, 0f);
        return go;
    }

    Text Txt(string name, Transform parent) => Obj(name, parent, true, typeof(RectTransform), typeof(Text)).GetComponent<Text>();

    /// <summary>
    /// Names get the suffixes 0 to count-1, so Txts("txtCrop", canvas, 10) makes txtCrop0 to
    /// txtCrop9.
    /// </summary>
    Text[] Txts(string name, Transform parent, int count) => Enumerable.Range(0, count).Select(i => Txt(name + i, parent)).ToArray();

    GameObject Ui(string name, Transform parent, bool active = true, params Type[] components) =>
        Obj(name, parent, active, new[] { typeof(RectTransform) }.Concat(components).ToArray());

    GameObject[] Uis(string name, Transform parent, int count, bool active, params Type[] components) =>
        Enumerable.Range(0, count).Select(i => Ui(name + i, parent, active, components)).ToArray();

    GameObject Popup(string name, params Type[] components)
    {
        // Parented to canvas, so it needs canvas to be set. Build sets canvas before its first
        // Popup call.
        GameObject popup = Ui(name, canvas, true, components);
        popups.Add(popup);
        return popup;
    }

    /// <summary>
    /// Each call makes new Sprite objects, so two calls with the same name give separate sprites
    /// that share names. For example, Sprites("tick", 2) gives tick0 and tick1.
    /// </summary>
    static Sprite[] Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => new Sprite { name = name + i }).ToArray();

    GameObject Farm(string name, GameObject go, string tag = "Untagged")
    {
        // Every farm object gets a SpriteRenderer and a BoxCollider2D. Show reads the sprite name
        // from the renderer.
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>();
        go.tag = tag;
        farm.Add(go);
        return go;
    }

    /// <summary>An effect prefab: two icons, each with a child that holds a child with a Text.</summary>
    GameObject Effect(string name)
    {
        // Built with new GameObject rather than Obj, so neither the prefab nor its children can be
        // found by name.
        var effect = new GameObject(name, typeof(EffectDestroy));
        for (int i = 0; i < 2; i++)
        {
            var icon = new GameObject("icon" + i, typeof(SpriteRenderer));
            icon.transform.SetParent(effect.transform, false);
            var canvasOfIcon = new GameObject("canvas", typeof(RectTransform));
            canvasOfIcon.transform.SetParent(icon.transform, false);
            var text = new GameObject("number", typeof(RectTransform), typeof(Text));
            text.transform.SetParent(canvasOfIcon.transform, false);
            // Each of the two "number" texts starts as "2".
            text.GetComponent<Text>().text = "2";
        }
        // The prefab is made only after both icon subtrees are attached.
        Engine.MakePrefab(effect);
        return effect;
    }

    static void Hide(params GameObject[] objects)
    {
        foreach (var go in objects) go.SetActive(false);
    }

    void Build()
    {
        // At places the camera at z 0, and the next line moves it to z -10.
        camera = At(Obj("Main Camera", null, true, typeof(Camera)), 0f, 0f);
        camera.transform.position = new Vector3(0f, 0f, -10f);
        Transform cam = camera.transform;
        Obj("EventSystem", null, true, typeof(EventSystem));
        canvas = Obj("Canvas", null, true, typeof(RectTransform)).transform;
        // effectHarvest is the harvest effect. effectOnce is one prefab shared by the home,
        // fields, trees, level, spin wheel and field popup.
        GameObject effectHarvest = Effect("effectHarvest"), effectOnce = Effect("effect");

        // Sound: four sources and the clips the scripts play by index.
        var sound = Obj("ControllerSound", null, true, typeof(ControllerSound), typeof(AudioSource), typeof(AudioSource), typeof(AudioSource), typeof(AudioSource)).GetComponent<ControllerSound>();
        // GetComponentsInChildren includes the object's own components, so the four sources added
        // above are found, and sources[0] to sources[3] need exactly those four.
        var sources = sound.gameObject.GetComponentsInChildren<AudioSource>();
        (sound.audio0, sound.audio1, sound.audio2, sound.audio3) = (sources[0], sources[1], sources[2], sources[3]);
        // 22 clips, clip0 to clip21, which the scripts select by index.
        sound.listSound = Enumerable.Range(0, 22).Select(i => new AudioClip { name = "clip" + i }).ToArray();

        // Shared shadows of the popups.
        GameObject shadowFloor = Ui("shadowFloor", canvas, true, typeof(Animator));
        GameObject shadowGame = Ui("shadowGame", canvas, true, typeof(Animator));
        GameObject shadowSetting = Ui("shadowSetting", canvas);

        // The managers load what is saved 0.1 s after their start, in this order: the level's
        // unlocks first, then the stats that the level's numbers were saved with.
        Obj("Save", null, true, typeof(Save));
        var level = Obj("LevelManager", null, true, typeof(LevelManager)).GetComponent<LevelManager>();
        var stats = Obj("StatsManager", null, true, typeof(StatsManager)).GetComponent<StatsManager>();
        // A plain UI object under the canvas that the stats manager holds.
        stats.effectBtnLevel = Ui("effectBtnLevel", canvas);

        var ui = Obj("UIManager", null, true, typeof(UIManager)).GetComponent<UIManager>();
        // Index order is star, gold, wood, stone, water.
        ui.txtStats = new[] { Txt("txtStar", canvas), Txt("txtGold", canvas), Txt("txtWood", canvas), Txt("txtStone", canvas), Txt("txtWater", canvas) };
        ui.txtCrop = Txts("txtCrop", canvas, 10);
        ui.txtCattle = Txts("txtCattle", canvas, 5);
        ui.txtHouse = Txts("txtHouse", canvas, 3);
        ui.txtNumberLevel = Txt("txtLevel", canvas);
        ui.txtMarket = Txt("txtMarket", canvas);

        var store = Obj("StoreManager", null, true, typeof(StoreManager)).GetComponent<StoreManager>();
        // A bare object at (12, -6) with no components. It is used at the end only as the guide's
        // store position.
        GameObject market = At(Obj("Market"), 12f, -6f);
        store.shadowFloor = shadowFloor;
        store.popupMarket = Popup("popupMarket");
        // 22 texts, txtMarketItem0 to txtMarketItem21, under the market popup.
        store.txtNumberItem = Txts("txtMarketItem", store.popupMarket.transform, 22);

        var guide = Obj("Guide", null, true, typeof(Guide)).GetComponent<Guide>();
        var setting = Obj("SettingController", null, true, typeof(SettingController)).GetComponent<SettingController>();
        var spin = Obj("SpinController", null, true, typeof(SpinController)).GetComponent<SpinController>();
        var popupField = Obj("PopupFieldController", null, true, typeof(PopupFieldController), typeof(Animator)).GetComponent<PopupFieldController>();
        var popupStable = Obj("PopupStableController", null, true, typeof(PopupStableController), typeof(Animator)).GetComponent<PopupStableController>();
        var popupFactory = Obj("PopupFactoryController", null, true, typeof(PopupFactoryController)).GetComponent<PopupFactoryController>();
        var farmManager = Obj("FarmManager", null, true, typeof(FarmManager)).GetComponent<FarmManager>();

        // The house.
        Home = Farm("Home", At(Obj("Home", null, true, typeof(HomeManager), typeof(Animator)), 0f, 6f));
        // homeSmoke starts active and homeLevel3 inactive, as children of the house.
        Obj("homeSmoke", Home.transform);
        Obj("homeLevel3", Home.transform, false);
        // The Animator is added but disabled, as it also is on fields and stables.
        Home.GetComponent<Animator>().enabled = false;
        var home = Home.GetComponent<HomeManager>();
        home.cam = cam;
        home.shadowFloor = shadowFloor;
        home.popupLevel = Popup("popupLevel");
        Transform pl = home.popupLevel.transform;
        home.popupLevel_TxtName = Txt("popupLevel_TxtName", pl);
        home.popupLevel_TxtNewUpdate = Txt("popupLevel_TxtNewUpdate", pl);
        home.popupLevel_TxtNumberLevelUpdate = Txt("popupLevel_TxtNumberLevelUpdate", pl);
        home.popupLevel_TxtNewUpdate0 = Txt("popupLevel_TxtNewUpdate0", pl);
        home.popupLevel_TxtNewUpdate1 = Txt("popupLevel_TxtNewUpdate1", pl);
        home.popupLevel_TxtNewUpdate2 = Txt("popupLevel_TxtNewUpdate2", pl);
        home.popupLevel_TxtWood = Txt("popupLevel_TxtWood", pl);
        home.popupLevel_TxtStone = Txt("popupLevel_TxtStone", pl);
        home.popupLevel_TxtWater = Txt("popupLevel_TxtWater", pl);
        home.inforLevel = Ui("inforLevel", pl);
        home.inforUpHome = Ui("inforUpHome", pl, false);
        Transform up = home.inforUpHome.transform;
        home.txtTitle = Txt("txtTitle", up);
        home.txtLevel = Txt("txtHomeLevel", up);
        home.txtNumberLevel = Txt("txtHomeNumberLevel", up);
        home.txtNumberGold = Txt("txtHomeNumberGold", up);
        home.txtNumberOil = Txt("txtHomeNumberOil", up);
        home.tick0 = Ui("tick0", up, true, typeof(Image)).GetComponent<Image>();
        home.tick1 = Ui("tick1", up, true, typeof(Image)).GetComponent<Image>();
        home.tick2 = Ui("tick2", up, true, typeof(Image)).GetComponent<Image>();
        home.listSpriteTick = Sprites("tick", 2);
        home.listSpriteHome = Sprites("home", 3);
        home.popupLevel_iconHome = Ui("popupLevel_iconHome", pl, true, typeof(Image));
        home.popupLevel_effectUpdate1 = Ui("popupLevel_effectUpdate1", pl, false);
        home.popupLevel_effectUpdate2 = Ui("popupLevel_effectUpdate2", pl, false);
        home.effectUpdate = effectOnce;
        // Two update buttons start hidden and their two lock covers start shown. Each button gets
        // a Label child and an Image Icon child.
        home.popupLevel_btnUpdateHome = Uis("btnUpdateHome", pl, 2, false);
        foreach (var b in home.popupLevel_btnUpdateHome) { Ui(b.name + "Label", b.transform); Ui(b.name + "Icon", b.transform, true, typeof(Image)); }
        home.popupLevel_btnUpdateHomeLock = Uis("btnUpdateHomeLock", pl, 2, true);

        // Crops: six open fields, then the nine of listFieldUpdate.
        Fields = new GameObject[15];
        for (int i = 0; i < 15; i++)
        {
            // Five fields per row: x = -12 + 2·(i % 5) and y = -2 - 2·(i / 5), so Field7 sits at
            // (-8, -4). Only indexes 0 to 5 start active.
            var go = Farm("Field" + i, At(Obj("Field" + i, null, i < 6, typeof(FieldManager), typeof(TimeField), typeof(Animator)), -12f + 2f * (i % 5), -2f - 2f * (i / 5)));
            go.GetComponent<Animator>().enabled = false;
            // The Crop child starts inactive and is each field's only child, which is why Show can
            // read it as child 0.
            Obj("Crop" + i, go.transform, false, typeof(SpriteRenderer));
            var f = go.GetComponent<FieldManager>();
            f.idField = i;
            f.cam = cam;
            f.shadowFloor = shadowFloor;
            f.effectHarvest = effectHarvest;
            f.effectHarvest1 = effectOnce;
            f.listSpriteIconEff = Sprites("iconCrop", 10);
            // 30 state sprites per field, crop0 to crop29.
            go.GetComponent<TimeField>().listSpriteStates = Sprites("crop", 30);
            Fields[i] = go;
        }
        popupField.popupField = Popup("popupField");
        Transform pf = popupField.popupField.transform;
        // All fields share this one popup object, which is why it can be assigned only after Popup
        // has made it.
        foreach (var f in Fields) f.GetComponent<FieldManager>().popupField = popupField.popupField;
        popupField.cam = cam;
        popupField.shadowFloor = shadowFloor;
        popupField.plant = Fields;
        popupField.popupField_Img = Ui("popupField_Img", pf, true, typeof(Image));
        popupField.effGrow = effectOnce;
        popupField.btnBuy = Ui("popupField_btnBuy", pf, true, typeof(Image), typeof(Button));
        popupField.popupField_txtName = Txt("popupField_txtName", pf);
        popupField.popupField_txtPrice = Txt("popupField_txtPrice", pf);
        popupField.popupField_txtNumberPrice = Txt("popupField_txtNumberPrice", pf);
        popupField.popupField_txtInfo = Txt("popupField_txtInfo", pf);
        popupField.listSpitePlant = Sprites("plant", 10);
        popupField.listSpiteIconPlant = Sprites("iconPlant", 10);
        popupField.listSpriteBtnBuy = Sprites("btnBuy", 2);
        // Ten seed buttons start hidden and their ten locked covers start shown, both under the
        // field popup.
        level.listPopupFieldSeed = Uis("btnSeed", pf, 10, false);
        level.listPopupFieldSeedShadow = Uis("btnSeedLocked", pf, 10, true);
        // Skip(6) gives Field6 to Field14, nine fields.
        level.listFieldUpdate = Fields.Skip(6).ToArray();
        guide.listField = Fields;

        // Stables: the fence, the harvest sign and the pets (child idPet+2, +7, +12).
        Stables = new GameObject[5];
        popupStable.popupStable = Popup("popupStable");
        Transform ps = popupStable.popupStable.transform;
        // These three icons are shared by every stable.
        GameObject[] iconNumberPet = Uis("iconNumberPet", ps, 3, false, typeof(Image));
        for (int i = 0; i < 5; i++)
        {
            // Stables all start inactive, in one row at y 3 with x = -12 + 3·i, so Stable4 sits at
            // (0, 3).
            var go = Farm("Stable" + i, At(Obj("Stable" + i, null, false, typeof(StableManager), typeof(TimeStable), typeof(Animator)), -12f + 3f * i, 3f));
            go.GetComponent<Animator>().enabled = false;
            // Child order is fence at 0 and itemHarvest at 1, then Pet2 to Pet16 at indexes 2 to
            // 16. That puts pet k at child k, and idPet 0 to 4 plus 2, 7 or 12 covers indexes 2 to
            // 16.
            Obj("fence" + i, go.transform, true, typeof(SpriteRenderer));
            var s = go.GetComponent<StableManager>();
            s.itemHarvest = Obj("itemHarvest" + i, go.transform, false);
            for (int k = 2; k <= 16; k++) Obj("Stable" + i + "Pet" + k, go.transform, false);
            s.idStable = i;
            s.cam = cam;
            s.popupStable = popupStable.popupStable;
            s.shadowFloor = shadowFloor;
            s.effectHarvest = effectHarvest;
            s.popup_iconNumberPet = iconNumberPet;
            s.listSpriteIconEff = Sprites("iconProduct", 5);
            Stables[i] = go;
        }
        popupStable.cam = cam;
        popupStable.shadowFloor = shadowFloor;
        popupStable.btnBuy = Ui("popupStable_btnBuy", ps, true, typeof(Image), typeof(Button));
        popupStable.popupStable_ImgStable = Ui("popupStable_ImgStable", ps, true, typeof(Image)).GetComponent<Image>();
        popupStable.popupStable_txtName = Txt("popupStable_txtName", ps);
        popupStable.popupStable_txtPrice = Txt("popupStable_txtPrice", ps);
        popupStable.popupStable_txtNumberPrice = Txt("popupStable_txtNumberPrice", ps);
        popupStable.popupStable_txtInfo = Txt("popupStable_txtInfo", ps);
        popupStable.listStable = Stables;
        popupStable.listSpriteStable = Sprites("stable", 5);
        popupStable.listSpriteFence = Sprites("fence", 5);
        popupStable.listSpriteBtnBuy = Sprites("btnBuy", 2);
        popupStable.listPet = Uis("popupStable_pet", ps, 3, false, typeof(Image));
        popupStable.listSpritePet = Sprites("pet", 5);
        level.listStable = Stables;
        level.listPopupStable = Uis("btnPet", ps, 5, false);
        level.listPopupStableShadow = Uis("btnPetLocked", ps, 5, true);

        // Land plots for the factories, four children for the factory types' looks.
        Lands = new GameObject[11];
        // These four popups are shared by all eleven lands.
        GameObject build0 = Popup("popupStatesBuild0"), build1 = Popup("popupStatesBuild1"), build2 = Popup("popupStatesBuild2"), lockLevel = Popup("popupLockLevel");
        Text txtLock = Txt("txtPopupLockLevel", lockLevel.transform);
        for (int i = 0; i < 11; i++)
        {
            // Lands start inactive, six per row: x = -12 + 3·(i % 6) and y = 8 + 3·(i / 6), so
            // Land7 sits at (-9, 11).
            var go = Farm("Land" + i, At(Obj("Land" + i, null, false, typeof(LandManager), typeof(TimeFactory), typeof(Animator)), -12f + 3f * (i % 6), 8f + 3f * (i / 6)));
            // Four inactive look children, at indexes 0 to 3.
            for (int k = 0; k < 4; k++) Obj("Land" + i + "Look" + k, go.transform, false);
            var l = go.GetComponent<LandManager>();
            l.idLand = i;
            l.cam = cam;
            l.shadowFloor = shadowFloor;
            (l.popupStatesBuild0, l.popupStatesBuild1, l.popupStatesBuild2, l.popupLockLevel) = (build0, build1, build2, lockLevel);
            l.txtPopupLockLevel = txtLock;
            Lands[i] = go;
        }
        farmManager.listLand = Lands;
        farmManager.lstSprieFactory = Sprites("factory", 20);
        level.listLandFactory = Lands;
        // Five factory buttons start hidden and their five locked covers start shown, under the
        // first build popup.
        level.listPopupFactory = Uis("btnFactory", build0.transform, 5, false);
        level.listPopupFactoryShadow = Uis("btnFactoryLocked", build0.transform, 5, true);
        BuildFactoryPopup(popupFactory, shadowFloor, build0, build1, build2, lockLevel);

        // Trees (tag axe) and stones (tag stone), each with its tool popup.
        int[,] trees = { { 0, 0 }, { 1, 1 }, { 2, 0 }, { 3, 2 }, { 4, 3 } };
        Trees = new GameObject[trees.GetLength(0)];
        for (int i = 0; i < Trees.Length; i++)
        {
            // Trees stand at y -8 with x = 6 + 2·i. Their "axe" tag is set through Farm.
            var go = Farm("Tree" + i, At(Obj("Tree" + i, null, true, typeof(TreeController), typeof(TimeTree), typeof(OrderStatic)), 6f + 2f * i, -8f), "axe");
            var t = go.GetComponent<TreeController>();
            (t.idTree, t.idType) = (trees[i, 0], trees[i, 1]);
            t.effHarvest = effectHarvest;
            t.effectHarvest2 = effectOnce;
            // Made with Ui rather than Popup, and added to popups by hand. It is not in the list
            // of popups that close one another.
            t.popupAxe = Ui("popupAxe" + i, canvas, false);
            t.txtNumberAxe = Txt("txtNumberAxe" + i, t.popupAxe.transform);
            t.txtNumberSaw = Txt("txtNumberSaw" + i, t.popupAxe.transform);
            t.txtNumberBasket = Txt("txtNumberBasket" + i, t.popupAxe.transform);
            t.imgIconHarvest = Sprites("iconTree", 4);
            popups.Add(t.popupAxe);
            var time = go.GetComponent<TimeTree>();
            // Trees get a timeEnd of 60 and stones get 45.
            time.timeEnd = 60;
            time.listSpriteStates = Sprites("tree" + t.idType + "_", 4);
            Trees[i] = go;
        }
        Stones = new GameObject[2];
        for (int i = 0; i < Stones.Length; i++)
        {
            // Stones stand at (6, -11) and (8, -11), all with type 0.
            var go = Farm("Stone" + i, At(Obj("Stone" + i, null, true, typeof(StoneController), typeof(TimeStone), typeof(OrderStatic)), 6f + 2f * i, -11f), "stone");
            var s = go.GetComponent<StoneController>();
            (s.idStone, s.idType) = (i, 0);
            s.effHarvest = effectHarvest;
            s.popupExplosives = Ui("popupExplosives" + i, canvas, false);
            s.txtNumberExplosives = Txt("txtNumberExplosives" + i, s.popupExplosives.transform);
            s.imgIconHarvest = Sprites("iconStone", 1);
            popups.Add(s.popupExplosives);
            var time = go.GetComponent<TimeStone>();
            time.timeEnd = 45;
            time.listSpriteStates = Sprites("stone", 2);
            Stones[i] = go;
        }

        // Level, guide, settings and the spin wheel.
        level.cam = cam;
        level.effectLevelUp = effectOnce;
        // The guide receives the camera's GameObject, while every other script receives its
        // Transform.
        guide.cam = camera;
        guide.popupGuide0 = Popup("popupGuide0", typeof(Animator));
        guide.popupGuide1 = Popup("popupGuide1", typeof(Animator));
        guide.txtGuide0 = Txt("txtGuide0", guide.popupGuide0.transform);
        guide.txtGuide1 = Txt("txtGuide1", guide.popupGuide1.transform);
        guide.btnNextStep0 = Ui("btnNextStep0", guide.popupGuide0.transform);
        guide.btnNextStep1 = Ui("btnNextStep1", guide.popupGuide1.transform);
        guide.listHand = Uis("hand", canvas, 2, false);
        // All four guide anchors are the canvas transform.
        guide.posGuide0a = guide.posGuide0b = guide.posGuide1a = guide.posGuide1b = canvas;
        guide.posField = Fields[0].transform;
        guide.posStore = market.transform;

        setting.cam = cam;
        setting.shadowFloor = shadowFloor;
        setting.shadowGame = shadowGame;
        setting.shadowSetting = shadowSetting;
        // The three setting buttons start at the same point (7, 4). posBtnSound is at (7, 2.5) and
        // posBtnExit at (7, 1).
        setting.btnSetting = At(Ui("btnSetting", canvas), 7f, 4f);
        setting.btnSound = At(Ui("btnSound", canvas, true, typeof(Image)), 7f, 4f);
        setting.btnExit = At(Ui("btnExit", canvas), 7f, 4f);
        setting.posBtnSound = At(Ui("posBtnSound", canvas), 7f, 2.5f).transform;
        setting.posBtnExit = At(Ui("posBtnExit", canvas), 7f, 1f).transform;
        setting.listSpriteSound = Sprites("sound", 2);
        setting.popupExit = Popup("popupExit");
        setting.txtExit = Txt("txtExit", setting.popupExit.transform);
        GameObject thankYou = Popup("ThankYou");
        // ThankYou is a non-public instance field, so it is set by reflection. If the field is
        // absent, GetField returns null and this line throws.
        typeof(SettingController).GetField("ThankYou", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(setting, thankYou);

        spin.cam = cam;
        spin.shadowFloor = shadowFloor;
        spin.popupSpin = Popup("popupSpin");
        spin.spin = Ui("spin", spin.popupSpin.transform);
        spin.imgGift = Ui("imgGift", spin.popupSpin.transform, true, typeof(Image), typeof(Animator));
        spin.btnSpinner = Ui("btnSpinner", canvas);
        spin.txtNameSpin = Txt("txtNameSpin", spin.popupSpin.transform);
        spin.txtNumberGift = Txt("txtNumberGift", spin.popupSpin.transform);
        spin.listImgGift = Sprites("gift", 9);
        // Eight entries, all the same effectOnce prefab.
        spin.listGiftEffect = Enumerable.Range(0, 8).Select(i => effectOnce).ToArray();

        // Each popup closes the others when it opens.
        GameObject[] all = { home.popupLevel, popupField.popupField, popupStable.popupStable, build0, build1, build2, lockLevel, spin.popupSpin, store.popupMarket, setting.popupExit };
        // The chained assignment gives store, spin and setting the same array object, so a change
        // to one's elements shows in all three.
        store.listPopup = spin.listPopup = setting.listPopup = all;
        // The house closes its list after opening its own popup on a tap, so the list leaves it out.
        home.listPopup = all.Where(p => p != home.popupLevel).ToArray();
        // Popups are built active and all hidden here at the end, including the tree and stone
        // popups, which were already inactive.
        Hide(popups.ToArray());
        Hide(shadowFloor, shadowGame, shadowSetting);
    }

    void BuildFactoryPopup(PopupFactoryController popup, GameObject shadowFloor, GameObject build0, GameObject build1, GameObject build2, GameObject lockLevel)
    {
        popup.shadowFloor = shadowFloor;
        // The first build popup holds the build button, the name and the four cost texts. The
        // second holds the time text, and the third holds the item and upgrade texts.
        popup.btnBuild = Ui("btnBuild", build0.transform, true, typeof(Image), typeof(Button));
        popup.txtName = Txt("txtFactoryName", build0.transform);
        popup.txtNumberGold = Txt("txtFactoryGold", build0.transform);
        popup.txtNumberWood = Txt("txtFactoryWood", build0.transform);
        popup.txtNumberStone = Txt("txtFactoryStone", build0.transform);
        popup.txtNumberWater = Txt("txtFactoryWater", build0.transform);
        popup.txtTime = Txt("txtFactoryTime", build1.transform);
        popup.txtNumberItem = Txt("txtFactoryItems", build2.transform);
        popup.txtGoldUpgrade = Txt("txtFactoryUpgrade", build2.transform);
        popup.listSpriteBtnBuy = Sprites("btnBuy", 2);
    }
}
