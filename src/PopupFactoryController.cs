/*
 * Runs the popups of the factory plots. Types 0-4 are the wood, stone, water, gold and oil
 * factories, and a factory of type t yields stat t + 2. On a free plot (step 0) it shows a type's
 * name and build cost and builds it; while building (step 1) it shows the time left; once built
 * (step 2 and up) it shows the items made, harvests them into the stats and upgrades the factory
 * twice from the levels the main house lists. The plot's TimeFactory does the timing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Core.DataObject;
using Core.Services;

/// <summary>
/// Shows and acts on the popup for one land plot's factory: building a type, showing its build
/// time, and harvesting or upgrading a built one. LoadFactory reads the plot's factory record and
/// copies the chosen type's costs into the shared gold, wood, stone, water and goldUpgrade fields,
/// which CheckCost, the step views and the buttons then read. idLand is never assigned in this
/// class, so it must be set before any view or button runs. delayOnPopup stores the popup it opens,
/// and BtnBuild and BtnExit close that same popup.
/// </summary>
public class PopupFactoryController : Singleton<PopupFactoryController>
{
    /// <summary>
    /// Cost fields of the current type, filled by LoadFactory.
    /// </summary>
    ControllerSound controllerSound;
    StatsManager statsManager;
    Factory factory;
    LandFactoryServices factorySV;
    bool checkClick;
    GameObject popup;
    int gold, wood, stone, water, goldUpgrade;

    public int idLand, idFactory, idStatesBuild;
    public GameObject shadowFloor, btnBuild;
    public Text txtName, txtNumberGold, txtNumberWood, txtNumberStone, txtNumberWater;
    public Text txtTime;
    public Text txtNumberItem, txtGoldUpgrade;
    public Sprite[] listSpriteBtnBuy;

    void Start()
    {
        controllerSound = ControllerSound.Instance;
        statsManager = StatsManager.Instance;
        factory = new Factory();
        factorySV = new LandFactoryServices();
    }

    /// <summary>
    /// Copies the cost columns of type id (0-4) from the plot's record; any other id leaves the
    /// previous type's values in place.
    /// </summary>
    void LoadFactory(int id)
    {
        factory = factorySV.getFactoryById(idLand);
        switch (id)
        {
            case 0:
                gold = factory.Gold; wood = factory.Wood; stone = factory.Stone; water = factory.Water; goldUpgrade = factory.Goldupgrade;
                break;
            case 1:
                gold = factory.Gold1; wood = factory.Wood1; stone = factory.Stone1; water = factory.Water1; goldUpgrade = factory.Goldupgrade1;
                break;
            case 2:
                gold = factory.Gold2; wood = factory.Wood2; stone = factory.Stone2; water = factory.Water2; goldUpgrade = factory.Goldupgrade2;
                break;
            case 3:
                gold = factory.Gold3; wood = factory.Wood3; stone = factory.Stone3; water = factory.Water3; goldUpgrade = factory.Goldupgrade3;
                break;
            case 4:
                gold = factory.Gold4; wood = factory.Wood4; stone = factory.Stone4; water = factory.Water4; goldUpgrade = factory.Goldupgrade4;
                break;
        }
    }

    /// <summary>
    /// The player must hold enough of all four resources; for example, 100 gold against a cost of
    /// 120 fails even if the rest suffice.
    /// </summary>
    bool CheckCost()
    {
        return statsManager.numberGold >= gold && statsManager.numberWood >= wood && statsManager.numberStone >= stone && statsManager.numberWater >= water;
    }

    /// <summary>
    /// Each shown cost is the full amount; the button gets sprite 0 and works only when CheckCost
    /// passes, otherwise it gets sprite 1 and is disabled.
    /// </summary>
    public void LoadDataInforStep0(int id)
    {
        controllerSound.Sound1(1);
        idFactory = id;
        LoadFactory(id);
        txtNumberGold.text = "" + gold;
        txtNumberWood.text = "" + wood;
        txtNumberStone.text = "" + stone;
        txtNumberWater.text = "" + water;
        if (CheckCost())
        {
            btnBuild.GetComponent<Image>().sprite = listSpriteBtnBuy[0];
            btnBuild.GetComponent<Button>().enabled = true;
        }
        else
        {
            btnBuild.GetComponent<Image>().sprite = listSpriteBtnBuy[1];
            btnBuild.GetComponent<Button>().enabled = false;
        }

        // The name arrays are indexed by type, so an id outside 0-4 throws.
        if (Application.systemLanguage.ToString() == "Vietnamese")
        {
            txtName.text = new string[] { "Nhà Máy Gỗ", "Nhà Máy Đá", "Nhà Máy Nước", "Nhà Máy Vàng", "Nhà Máy Dầu" }[id];
        }
        else
        {
            txtName.text = new string[] { "Wood Factory", "Stone Factory", "Water Factory", "Gold Factory", "Oil Factory" }[id];
        }
    }

    /// <summary>
    /// The time left is read once when the view is shown and is not refreshed here.
    /// </summary>
    public void LoadDataInforStep1(int id)
    {
        idFactory = id;
        txtTime.text = FarmManager.Instance.listLand[idLand].GetComponent<TimeFactory>().timeRemaining + "s";
    }

    public void LoadDataInforStep2(int id)
    {
        idFactory = id;
        LoadFactory(id);
        GameObject land = FarmManager.Instance.listLand[idLand];
        // Shown as made/maximum, for example "3/10".
        txtNumberItem.text = land.GetComponent<TimeFactory>().LoadNumberItem() + "/" + land.GetComponent<LandManager>().numberItemMax;
        txtGoldUpgrade.text = "" + goldUpgrade;
    }

    public void BtnBuild()
    {
        // Costs are loaded and checked again because stats may have changed since the popup was
        // shown.
        LoadFactory(idFactory);
        if (CheckCost())
        {
            controllerSound.Sound1(1);
            // Stats 1-4 are gold, wood, stone and water, in the order CheckCost compares them.
            statsManager.MinusStats(1, gold);
            statsManager.MinusStats(2, wood);
            statsManager.MinusStats(3, stone);
            statsManager.MinusStats(4, water);
            idStatesBuild = 1;
            factorySV.SaveFactoryActived(idLand, true, idFactory, idStatesBuild);
            GameObject land = FarmManager.Instance.listLand[idLand];
            land.GetComponent<LandManager>().idFactory = idFactory;
            land.GetComponent<LandManager>().idStatesBuild = idStatesBuild;
            land.GetComponent<LandManager>().LoadData();
            FarmManager.Instance.ActiveFactory(idLand);
            // The build start is saved as now, before LoadTime, so timeRemaining counts the type's
            // full construction time.
            land.GetComponent<TimeFactory>().SaveTime("build", 0);
            land.GetComponent<TimeFactory>().LoadTime();
            StartCoroutine(delayOffPopup(popup));
        }
        else
        {
            controllerSound.Sound1(3);
        }
    }

    public void BtnHarvest()
    {
        controllerSound.Sound3(15);
        TimeFactory timeFactory = FarmManager.Instance.listLand[idLand].GetComponent<TimeFactory>();
        // A type-t factory yields stat t + 2; for example, type 1 adds its items to stat 3, stone.
        statsManager.AddStats(idFactory + 2, timeFactory.LoadNumberItem());
        timeFactory.SaveNumberItem(0);
        // Restarting the product timer drops any partial progress toward the next item.
        timeFactory.SaveTime("product", 0);
        timeFactory.LoadTime();
        LoadDataInforStep2(idFactory);
    }

    public void BtnUpgrade()
    {
        // Refreshes goldUpgrade for the current type.
        LoadFactory(idFactory);
        // The second level opens at level 12 + type and the third at 22 + type.
        int level = idStatesBuild == 2 ? 12 + idFactory : 22 + idFactory;
        // States stop at 4, so at most two upgrades follow the build into state 2.
        if (idStatesBuild < 4 && LevelManager.Instance.numberLevel >= level && statsManager.numberGold >= goldUpgrade)
        {
            controllerSound.Sound3(14);
            statsManager.MinusStats(1, goldUpgrade);
            idStatesBuild++;
            factorySV.SaveFactoryActived(idLand, true, idFactory, idStatesBuild);
            FarmManager.Instance.ActiveFactory(idLand);
            LandManager landManager = FarmManager.Instance.listLand[idLand].GetComponent<LandManager>();
            landManager.idStatesBuild = idStatesBuild;
            landManager.LoadData();
            LoadDataInforStep2(idFactory);
        }
        else
        {
            controllerSound.Sound1(3);
        }
    }

    public void BtnExit()
    {
        controllerSound.Sound1(1);
        StartCoroutine(delayOffPopup(popup));
    }

    public IEnumerator delayOnPopup(GameObject popup)
    {
        // checkClick ignores further opens for 0.5 s; it clears before the 0.6 s scale tween ends.
        if (!checkClick)
        {
            checkClick = true;
            this.popup = popup;
            BitBenderGames.MobileTouchCamera.camFollowFactor = 0f;
            // The popup is first shrunk to zero at once so it grows from nothing with an OutBack
            // overshoot.
            popup.transform.DOScale(new Vector3(0f, 0f, 0f), 0f);
            shadowFloor.SetActive(true);
            shadowFloor.GetComponent<Animator>().SetTrigger("sunset");
            popup.SetActive(true);
            popup.transform.DOScale(new Vector3(1f, 1f, 1f), 0.6f).SetEase(Ease.OutBack);
            yield return new WaitForSeconds(0.5f);
            checkClick = false;
        }
    }

    IEnumerator delayOffPopup(GameObject popup)
    {
        // The camera follow is restored only after tutorial step 10; before that it stays off.
        if (Guide.Instance.idStep > 10)
        {
            BitBenderGames.MobileTouchCamera.camFollowFactor = 8f;
        }
        shadowFloor.GetComponent<Animator>().SetTrigger("dawn");
        popup.SetActive(false);
        // The shadow stays active for 0.2 s so its "dawn" animation can play before it is hidden.
        yield return new WaitForSeconds(0.2f);
        shadowFloor.SetActive(false);
    }
}
