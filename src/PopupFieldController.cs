/*
 * Drives the plant-selection popup for a farm plot: BtnPlant fills the popup with the chosen
 * crop's picture, price and info text and sets the buy button's look, and BtnGrow charges gold and
 * starts that crop on the plot. The two share state, since BtnPlant stores the chosen crop in
 * idPlant and BtnGrow reads it, together with idField, to pick the plot object in plant[]. A
 * successful purchase marks the plot as growing, saves it through FieldServices, sets and saves
 * its harvest timer, spawns a grow effect and closes the popup. Closing always goes through the
 * delayOffPopup coroutine, and FieldManager.Instance.checkClick can block both closing and buying.
 */
using BitBenderGames;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Popup controller; its public fields are assigned in the scene, and Start must run before any
/// button handler because each handler uses the cached services.
/// </summary>
public class PopupFieldController : Singleton<PopupFieldController>
{
    /// <summary>
    /// Cached in Start; every handler begins by calling Sound1(1) on it, so Start must have run
    /// first.
    /// </summary>
    ControllerSound controllerSound;
    /// <summary>
    /// Holds the most recently fetched field record; BtnPlant and BtnGrow both overwrite it, so its
    /// value depends on which ran last.
    /// </summary>
    Field field;
    /// <summary>
    /// Data service created once in Start; it supplies field records by id and persists a plot's
    /// state after a purchase.
    /// </summary>
    Core.Services.FieldServices fieldServices;
    /// <summary>
    /// Shared stats holder; its numberGold is compared with crop prices in both handlers, and
    /// MinusStats deducts the price on purchase.
    /// </summary>
    StatsManager statsManager;
    /// <summary>
    /// Global FieldManager instance; while its checkClick is true, BtnExit, BtnGrow and
    /// delayOffPopup do nothing. This is separate from the per-plot FieldManager components on
    /// plant[] entries.
    /// </summary>
    FieldManager fieldManager;
    /// <summary>
    /// idField picks the plot (index into plant[] and the record id in BtnGrow), and idPlant is the
    /// crop chosen by BtnPlant (0 to 9) that selects the BtnGrow case. Any other idPlant value
    /// makes BtnGrow buy nothing.
    /// </summary>
    public int idField, idStatusField, idPlant;
    public Transform cam;
    public GameObject shadowFloor;
    /// <summary>
    /// Not read or written anywhere in this class.
    /// </summary>
    float mouseTimer;
    /// <summary>
    /// popupField is hidden when the popup closes, popupField_Img shows the crop sprite, effGrow is
    /// cloned at the plot on purchase, and btnBuy gets its sprite and enabled state from BtnPlant.
    /// </summary>
    public GameObject popupField, popupField_Img, effGrow, btnBuy;
    /// <summary>
    /// Plot objects indexed by idField; each one used must carry FieldManager and TimeField
    /// components and have at least one child, or BtnGrow throws when it reaches them.
    /// </summary>
    public GameObject[] plant;
    public Text popupField_txtName, popupField_txtPrice, popupField_txtNumberPrice, popupField_txtInfo;
    /// <summary>
    /// listSpitePlant is indexed by crop id, so it needs at least ten entries for cases 0 to 9.
    /// listSpriteBtnBuy needs two, index 0 for an affordable crop and index 1 for one the player
    /// can't afford.
    /// </summary>
    public Sprite[] listSpitePlant, listSpiteIconPlant, listSpriteBtnBuy;

    /// <summary>
    /// Caches the singletons and services, then calls BtnPlant(0) so the popup starts on the first
    /// crop. That call has to come last because BtnPlant uses controllerSound, fieldServices and
    /// statsManager.
    /// </summary>
    void Start()
    {
        controllerSound = ControllerSound.Instance;
        field = new Field();
        fieldServices = new Core.Services.FieldServices();
        statsManager = StatsManager.Instance;
        fieldManager = FieldManager.Instance;
        // Also plays Sound1(1) once at start-up, since BtnPlant always plays it.
        BtnPlant(0);
    }

    /// <summary>
    /// Turns this object's Animator on for 0.6 seconds and then off again, so its animation plays
    /// once per call and then stops.
    /// </summary>
    IEnumerator delayAnim()
    {
        this.gameObject.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(0.6f);
        this.gameObject.GetComponent<Animator>().enabled = false;
    }

    /// <summary>
    /// Closes the popup. Code up to the first yield runs inside StartCoroutine, so checkClick is
    /// tested at the moment of the call, and when it is true the coroutine ends at once and nothing
    /// is hidden.
    /// </summary>
    IEnumerator delayOffPopup()
    {
        if (!fieldManager.checkClick)
        {
            // Fires the "dawn" trigger while shadowFloor is still active; a deactivated object's
            // Animator would not play it.
            shadowFloor.GetComponent<Animator>().SetTrigger("dawn");
            // Sets the camera follow factor to 8 when the popup closes.
            MobileTouchCamera.camFollowFactor = 8;
            // The popup panel hides straight away, but the shadow stays visible until the wait
            // below finishes.
            popupField.SetActive(false);
            // The 0.2 second pause gives the triggered shadow animation time to run before the
            // object is switched off.
            yield return new WaitForSeconds(0.2f);
            shadowFloor.SetActive(false);
        }
    }

    /// <summary>
    /// Close-button handler; with checkClick true it is silent and does nothing, otherwise it plays
    /// the click sound and starts the close coroutine.
    /// </summary>
    public void BtnExit()
    {
        if (!fieldManager.checkClick)
        {
            controllerSound.Sound1(1);
            StartCoroutine(delayOffPopup());
        }
    }

    /// <summary>
    /// Buy handler. It reloads the field record by the plot id idField, then pays for and plants
    /// the crop held in idPlant. The ten cases are identical except for which PriceplantN and
    /// TimeharvestN they read.
    /// </summary>
    public void BtnGrow()
    {
        // With checkClick true nothing runs, the guide step below included.
        if (!fieldManager.checkClick)
        {
            controllerSound.Sound1(1);
            // Fetches by idField here, while BtnPlant fetches by the crop id, so the price checked
            // when buying may come from a different record than the one shown in the popup.
            field = fieldServices.getFieldById(idField);
            // Only 0 to 9 match. When gold is short the case does nothing: no charge, no save, and
            // the popup stays open.
            switch (idPlant)
            {
                case 0:
                    // The comparison is inclusive. With numberGold 100 and Priceplant0 100 the
                    // purchase goes ahead; with 99 it is skipped.
                    if (statsManager.numberGold >= field.Priceplant0)
                    {
                        // Gold is deducted before any plot change, so a failure later in the block
                        // leaves the gold already spent.
                        statsManager.MinusStats(1, field.Priceplant0);
                        // Turns on the plot's first child, the visible crop.
                        plant[idField].transform.GetChild(0).gameObject.SetActive(true);
                        plant[idField].GetComponent<FieldManager>().idPlant = idPlant;
                        // Status 1 is written to the plot before the save call, which reads it
                        // back from the same component.
                        plant[idField].GetComponent<FieldManager>().idStatusField = 1;
                        // Persists the plot by idField as active, with the crop id, the status
                        // just set and whether the plot object is active in the hierarchy.
                        fieldServices.SaveFieldActived(idField, true, idPlant, plant[idField].GetComponent<FieldManager>().idStatusField, plant[idField].activeSelf);
                        // The harvest duration comes from the field record, not from the "Time"
                        // text in the popup, so changing one does not change the other.
                        plant[idField].GetComponent<TimeField>().timeEnd = field.Timeharvest0;
                        plant[idField].GetComponent<TimeField>().idPlant = idPlant;
                        // SaveTime runs after timeEnd and idPlant are set and before LoadTime, so
                        // the timer is saved and then reloaded with the new crop's values.
                        plant[idField].GetComponent<TimeField>().SaveTime();
                        plant[idField].GetComponent<TimeField>().LoadTime();
                        // Spawns a copy of the grow effect at the plot's position with no
                        // rotation; this class keeps no reference to the copy.
                        Instantiate(effGrow.gameObject, plant[idField].transform.position, Quaternion.identity);
                        // Closes the popup only after everything is saved and the effect is
                        // spawned.
                        StartCoroutine(delayOffPopup());
                    }
                    break;
                // Crop 1, using Priceplant1 and Timeharvest1.
                case 1:
                    if (statsManager.numberGold >= field.Priceplant1)
                    {
                        statsManager.MinusStats(1, field.Priceplant1);
                        plant[idField].transform.GetChild(0).gameObject.SetActive(true);
                        plant[idField].GetComponent<FieldManager>().idPlant = idPlant;
                        plant[idField].GetComponent<FieldManager>().idStatusField = 1;
                        fieldServices.SaveFieldActived(idField, true, idPlant, plant[idField].GetComponent<FieldManager>().idStatusField, plant[idField].activeSelf);
                        plant[idField].GetComponent<TimeField>().timeEnd = field.Timeharvest1;
                        plant[idField].GetComponent<TimeField>().idPlant = idPlant;
                        plant[idField].GetComponent<TimeField>().SaveTime();
                        plant[idField].GetComponent<TimeField>().LoadTime();
                        Instantiate(effGrow.gameObject, plant[idField].transform.position, Quaternion.identity);
                        StartCoroutine(delayOffPopup());
                    }
                    break;
                // Crop 2, using Priceplant2 and Timeharvest2.
                case 2:
                    if (statsManager.numberGold >= field.Priceplant2)
                    {
                        statsManager.MinusStats(1, field.Priceplant2);
                        plant[idField].transform.GetChild(0).gameObject.SetActive(true);
                        plant[idField].GetComponent<FieldManager>().idPlant = idPlant;
                        plant[idField].GetComponent<FieldManager>().idStatusField = 1;
                        fieldServices.SaveFieldActived(idField, true, idPlant, plant[idField].GetComponent<FieldManager>().idStatusField, plant[idField].activeSelf);
                        plant[idField].GetComponent<TimeField>().timeEnd = field.Timeharvest2;
                        plant[idField].GetComponent<TimeField>().idPlant = idPlant;
                        plant[idField].GetComponent<TimeField>().SaveTime();
                        plant[idField].GetComponent<TimeField>().LoadTime();
                        Instantiate(effGrow.gameObject, plant[idField].transform.position, Quaternion.identity);
                        StartCoroutine(delayOffPopup());
                    }
                    break;
                // Crop 3, using Priceplant3 and Timeharvest3.
                case 3:
                    if (statsManager.numberGold >= field.Priceplant3)
                    {
                        statsManager.MinusStats(1, field.Priceplant3);
                        plant[idField].transform.GetChild(0).gameObject.SetActive(true);
                        plant[idField].GetComponent<FieldManager>().idPlant = idPlant;
                        plant[idField].GetComponent<FieldManager>().idStatusField = 1;
                        fieldServices.SaveFieldActived(idField, true, idPlant, plant[idField].GetComponent<FieldManager>().idStatusField, plant[idField].activeSelf);
                        plant[idField].GetComponent<TimeField>().timeEnd = field.Timeharvest3;
                        plant[idField].GetComponent<TimeField>().idPlant = idPlant;
                        plant[idField].GetComponent<TimeField>().SaveTime();
                        plant[idField].GetComponent<TimeField>().LoadTime();
                        Instantiate(effGrow.gameObject, plant[idField].transform.position, Quaternion.identity);
                        StartCoroutine(delayOffPopup());
                    }
                    break;
                // Crop 4, using Priceplant4 and Timeharvest4.
                case 4:
                    if (statsManager.numberGold >= field.Priceplant4)
                    {
                        statsManager.MinusStats(1, field.Priceplant4);
                        plant[idField].transform.GetChild(0).gameObject.SetActive(true);
                        plant[idField].GetComponent<FieldManager>().idPlant = idPlant;
                        plant[idField].GetComponent<FieldManager>().idStatusField = 1;
                        fieldServices.SaveFieldActived(idField, true, idPlant, plant[idField].GetComponent<FieldManager>().idStatusField, plant[idField].activeSelf);
                        plant[idField].GetComponent<TimeField>().timeEnd = field.Timeharvest4;
                        plant[idField].GetComponent<TimeField>().idPlant = idPlant;
                        plant[idField].GetComponent<TimeField>().SaveTime();
                        plant[idField].GetComponent<TimeField>().LoadTime();
                        Instantiate(effGrow.gameObject, plant[idField].transform.position, Quaternion.identity);
                        StartCoroutine(delayOffPopup());
                    }
                    break;
                // Crop 5, using Priceplant5 and Timeharvest5.
                case 5:
                    if (statsManager.numberGold >= field.Priceplant5)
                    {
                        statsManager.MinusStats(1, field.Priceplant5);
                        plant[idField].transform.GetChild(0).gameObject.SetActive(true);
                        plant[idField].GetComponent<FieldManager>().idPlant = idPlant;
                        plant[idField].GetComponent<FieldManager>().idStatusField = 1;
                        fieldServices.SaveFieldActived(idField, true, idPlant, plant[idField].GetComponent<FieldManager>().idStatusField, plant[idField].activeSelf);
                        plant[idField].GetComponent<TimeField>().timeEnd = field.Timeharvest5;
                        plant[idField].GetComponent<TimeField>().idPlant = idPlant;
                        plant[idField].GetComponent<TimeField>().SaveTime();
                        plant[idField].GetComponent<TimeField>().LoadTime();
                        Instantiate(effGrow.gameObject, plant[idField].transform.position, Quaternion.identity);
                        StartCoroutine(delayOffPopup());
                    }
                    break;
                // Crop 6, using Priceplant6 and Timeharvest6.
                case 6:
                    if (statsManager.numberGold >= field.Priceplant6)
                    {
                        statsManager.MinusStats(1, field.Priceplant6);
                        plant[idField].transform.GetChild(0).gameObject.SetActive(true);
                        plant[idField].GetComponent<FieldManager>().idPlant = idPlant;
                        plant[idField].GetComponent<FieldManager>().idStatusField = 1;
                        fieldServices.SaveFieldActived(idField, true, idPlant, plant[idField].GetComponent<FieldManager>().idStatusField, plant[idField].activeSelf);
                        plant[idField].GetComponent<TimeField>().timeEnd = field.Timeharvest6;
                        plant[idField].GetComponent<TimeField>().idPlant = idPlant;
                        plant[idField].GetComponent<TimeField>().SaveTime();
                        plant[idField].GetComponent<TimeField>().LoadTime();
                        Instantiate(effGrow.gameObject, plant[idField].transform.position, Quaternion.identity);
                        StartCoroutine(delayOffPopup());
                    }
                    break;
                // Crop 7, using Priceplant7 and Timeharvest7.
                case 7:
                    if (statsManager.numberGold >= field.Priceplant7)
                    {
                        statsManager.MinusStats(1, field.Priceplant7);
                        plant[idField].transform.GetChild(0).gameObject.SetActive(true);
                        plant[idField].GetComponent<FieldManager>().idPlant = idPlant;
                        plant[idField].GetComponent<FieldManager>().idStatusField = 1;
                        fieldServices.SaveFieldActived(idField, true, idPlant, plant[idField].GetComponent<FieldManager>().idStatusField, plant[idField].activeSelf);
                        plant[idField].GetComponent<TimeField>().timeEnd = field.Timeharvest7;
                        plant[idField].GetComponent<TimeField>().idPlant = idPlant;
                        plant[idField].GetComponent<TimeField>().SaveTime();
                        plant[idField].GetComponent<TimeField>().LoadTime();
                        Instantiate(effGrow.gameObject, plant[idField].transform.position, Quaternion.identity);
                        StartCoroutine(delayOffPopup());
                    }
                    break;
                // Crop 8, using Priceplant8 and Timeharvest8.
                case 8:
                    if (statsManager.numberGold >= field.Priceplant8)
                    {
                        statsManager.MinusStats(1, field.Priceplant8);
                        plant[idField].transform.GetChild(0).gameObject.SetActive(true);
                        plant[idField].GetComponent<FieldManager>().idPlant = idPlant;
                        plant[idField].GetComponent<FieldManager>().idStatusField = 1;
                        fieldServices.SaveFieldActived(idField, true, idPlant, plant[idField].GetComponent<FieldManager>().idStatusField, plant[idField].activeSelf);
                        plant[idField].GetComponent<TimeField>().timeEnd = field.Timeharvest8;
                        plant[idField].GetComponent<TimeField>().idPlant = idPlant;
                        plant[idField].GetComponent<TimeField>().SaveTime();
                        plant[idField].GetComponent<TimeField>().LoadTime();
                        Instantiate(effGrow.gameObject, plant[idField].transform.position, Quaternion.identity);
                        StartCoroutine(delayOffPopup());
                    }
                    break;
                // Crop 9, using Priceplant9 and Timeharvest9.
                case 9:
                    if (statsManager.numberGold >= field.Priceplant9)
                    {
                        statsManager.MinusStats(1, field.Priceplant9);
                        plant[idField].transform.GetChild(0).gameObject.SetActive(true);
                        plant[idField].GetComponent<FieldManager>().idPlant = idPlant;
                        plant[idField].GetComponent<FieldManager>().idStatusField = 1;
                        fieldServices.SaveFieldActived(idField, true, idPlant, plant[idField].GetComponent<FieldManager>().idStatusField, plant[idField].activeSelf);
                        plant[idField].GetComponent<TimeField>().timeEnd = field.Timeharvest9;
                        plant[idField].GetComponent<TimeField>().idPlant = idPlant;
                        plant[idField].GetComponent<TimeField>().SaveTime();
                        plant[idField].GetComponent<TimeField>().LoadTime();
                        Instantiate(effGrow.gameObject, plant[idField].transform.position, Quaternion.identity);
                        StartCoroutine(delayOffPopup());
                    }
                    break;
            }

            #region guide
            // Runs whether or not the purchase above succeeded. At guide step 3 it moves the guide
            // to step 4 and closes the popup, and after a successful purchase the close coroutine
            // is started a second time.
            if (Guide.Instance.idStep == 3)
            {
                Guide.Instance.idStep = 4;
                Guide.Instance.StepGuide();
                StartCoroutine(delayOffPopup());
            }
            #endregion
        }
    }

    /// <summary>
    /// Selection handler for crop id 0 to 9. It stores the id for BtnGrow, loads the record with
    /// that id, and fills the picture, price, buy button and localized text. Any other id only
    /// plays the sound and updates idPlant and field.
    /// </summary>
    public void BtnPlant(int id)
    {
        controllerSound.Sound1(1);
        idPlant = id;
        // Uses the crop id as the record id, unlike BtnGrow, which uses idField.
        field = fieldServices.getFieldById(id);
        switch (id)
        {
            case 0:
                // The sprite is taken from listSpitePlant by crop id, and SetNativeSize then
                // resizes the image to that sprite's pixel size, so crop pictures of different
                // sizes show unscaled.
                popupField_Img.GetComponent<Image>().sprite = listSpitePlant[id];
                popupField_Img.GetComponent<Image>().SetNativeSize();
                // Concatenating with an empty string turns the numeric price into text.
                popupField_txtNumberPrice.text = "" + field.Priceplant0;
                // Inclusive, as in BtnGrow: gold equal to the price counts as affordable.
                if (statsManager.numberGold >= field.Priceplant0)
                {
                    btnBuy.GetComponent<Image>().sprite = listSpriteBtnBuy[0];
                    btnBuy.GetComponent<Button>().enabled = true;
                }
                else if (Guide.Instance.idStep > 10)
                {
                    btnBuy.GetComponent<Image>().sprite = listSpriteBtnBuy[1];
                    // Disabling the Button component stops clicks from reaching BtnGrow while the
                    // image still shows.
                    btnBuy.GetComponent<Button>().enabled = false;
                }

                // The system language enum is compared by its name; for Vietnamese the Vietnamese
                // texts are used, and for every other language the English ones.
                if (Application.systemLanguage.ToString() == "Vietnamese")
                {
                    popupField_txtName.text = "Cây Lúa";
                    popupField_txtPrice.text = "Giá Tiền:";
                    // Duration, harvest and bonus values are fixed in these strings and are not
                    // read from the field record.
                    popupField_txtInfo.text = "Thời gian: 20s" + "\nThu hoạch: Hạt gạo" + "\nThưởng: +1 K/n";
                }
                else
                {
                    popupField_txtName.text = "Rice";
                    popupField_txtPrice.text = "Price:";
                    popupField_txtInfo.text = "Time: 20s" + "\nItems: Rice" + "\nBonus: +1 Exp";
                }
                break;
            // Crop 1 shows Priceplant1 and 25s with a +2 bonus. Here and for every crop from 1 on,
            // the button is greyed out whenever gold is short.
            case 1:
                popupField_Img.GetComponent<Image>().sprite = listSpitePlant[id];
                popupField_Img.GetComponent<Image>().SetNativeSize();
                popupField_txtNumberPrice.text = "" + field.Priceplant1;
                if (statsManager.numberGold >= field.Priceplant1)
                {
                    btnBuy.GetComponent<Image>().sprite = listSpriteBtnBuy[0];
                    btnBuy.GetComponent<Button>().enabled = true;
                }
                else
                {
                    btnBuy.GetComponent<Image>().sprite = listSpriteBtnBuy[1];
                    btnBuy.GetComponent<Button>().enabled = false;
                }

                if (Application.systemLanguage.ToString() == "Vietnamese")
                {
                    popupField_txtName.text = "Khoai Tây";
                    popupField_txtPrice.text = "Giá Tiền:";
                    popupField_txtInfo.text = "Thời gian: 25s" + "\nThu hoạch: Khoai tây" + "\nThưởng: +2 K/n";
                }
                else
                {
                    popupField_txtName.text = "Potato";
                    popupField_txtPrice.text = "Price:";
                    popupField_txtInfo.text = "Time: 25s" + "\nItems: Potato" + "\nBonus: +2 Exp";
                }
                break;
            // Crop 2 shows Priceplant2 and 30s with a +3 bonus.
            case 2:
                popupField_Img.GetComponent<Image>().sprite = listSpitePlant[id];
                popupField_Img.GetComponent<Image>().SetNativeSize();
                popupField_txtNumberPrice.text = "" + field.Priceplant2;
                if (statsManager.numberGold >= field.Priceplant2)
                {
                    btnBuy.GetComponent<Image>().sprite = listSpriteBtnBuy[0];
                    btnBuy.GetComponent<Button>().enabled = true;
                }
                else
                {
                    btnBuy.GetComponent<Image>().sprite = listSpriteBtnBuy[1];
                    btnBuy.GetComponent<Button>().enabled = false;
                }

                if (Application.systemLanguage.ToString() == "Vietnamese")
                {
                    popupField_txtName.text = "Ngô";
                    popupField_txtPrice.text = "Giá Tiền:";
                    popupField_txtInfo.text = "Thời gian: 30s" + "\nThu hoạch: Bắp Ngô" + "\nThưởng: +3 K/n";
                }
                else
                {
                    popupField_txtName.text = "Corn";
                    popupField_txtPrice.text = "Price:";
                    popupField_txtInfo.text = "Time: 30s" + "\nItems: Corn" + "\nBonus: +3 Exp";
                }
                break;
            // Crop 3 shows Priceplant3 and 35s with a +4 bonus.
            case 3:
                popupField_Img.GetComponent<Image>().sprite = listSpitePlant[id];
                popupField_Img.GetComponent<Image>().SetNativeSize();
                popupField_txtNumberPrice.text = "" + field.Priceplant3;
                if (statsManager.numberGold >= field.Priceplant3)
                {
                    btnBuy.GetComponent<Image>().sprite = listSpriteBtnBuy[0];
                    btnBuy.GetComponent<Button>().enabled = true;
                }
                else
                {
                    btnBuy.GetComponent<Image>().sprite = listSpriteBtnBuy[1];
                    btnBuy.GetComponent<Button>().enabled = false;
                }

                if (Application.systemLanguage.ToString() == "Vietnamese")
                {
                    popupField_txtName.text = "Cà Chua";
                    popupField_txtPrice.text = "Giá Tiền:";
                    popupField_txtInfo.text = "Thời gian: 35s" + "\nThu hoạch: Cà Chua" + "\nThưởng: +4 K/n";
                }
                else
                {
                    popupField_txtName.text = "Tomato";
                    popupField_txtPrice.text = "Price:";
                    popupField_txtInfo.text = "Time: 35s" + "\nItems: Tomato" + "\nBonus: +4 Exp";
                }
                break;
            // Crop 4 shows Priceplant4 and 40s with a +5 bonus.
            case 4:
                popupField_Img.GetComponent<Image>().sprite = listSpitePlant[id];
                popupField_Img.GetComponent<Image>().SetNativeSize();
                popupField_txtNumberPrice.text = "" + field.Priceplant4;
                if (statsManager.numberGold >= field.Priceplant4)
                {
                    btnBuy.GetComponent<Image>().sprite = listSpriteBtnBuy[0];
                    btnBuy.GetComponent<Button>().enabled = true;
                }
                else
                {
                    btnBuy.GetComponent<Image>().sprite = listSpriteBtnBuy[1];
                    btnBuy.GetComponent<Button>().enabled = false;
                }

                if (Application.systemLanguage.ToString() == "Vietnamese")
                {
                    popupField_txtName.text = "Đậu Hà Lan";
                    popupField_txtPrice.text = "Giá Tiền:";
                    popupField_txtInfo.text = "Thời gian: 40s" + "\nThu hoạch: Hạt Đậu" + "\nThưởng: +5 K/n";
                }
                else
                {
                    popupField_txtName.text = "Pea";
                    popupField_txtPrice.text = "Price:";
                    popupField_txtInfo.text = "Time: 40s" + "\nItems: Pea Seed" + "\nBonus: +5 Exp";
                }
                break;
            // Crop 5 shows Priceplant5 and 45s with a +6 bonus.
            case 5:
                popupField_Img.GetComponent<Image>().sprite = listSpitePlant[id];
                popupField_Img.GetComponent<Image>().SetNativeSize();
                popupField_txtNumberPrice.text = "" + field.Priceplant5;
                if (statsManager.numberGold >= field.Priceplant5)
                {
                    btnBuy.GetComponent<Image>().sprite = listSpriteBtnBuy[0];
                    btnBuy.GetComponent<Button>().enabled = true;
                }
                else
                {
                    btnBuy.GetComponent<Image>().sprite = listSpriteBtnBuy[1];
                    btnBuy.GetComponent<Button>().enabled = false;
                }

                if (Application.systemLanguage.ToString() == "Vietnamese")
                {
                    popupField_txtName.text = "Cà Tím";
                    popupField_txtPrice.text = "Giá Tiền:";
                    popupField_txtInfo.text = "Thời gian: 45s" + "\nThu hoạch: Cà Tím" + "\nThưởng: +6 K/n";
                }
                else
                {
                    popupField_txtName.text = "Eggplant";
                    popupField_txtPrice.text = "Price:";
                    popupField_txtInfo.text = "Time: 45s" + "\nItems: Eggplant" + "\nBonus: +6 Exp";
                }
                break;
            // Crop 6 shows Priceplant6 and 50s with a +7 bonus.
            case 6:
                popupField_Img.GetComponent<Image>().sprite = listSpitePlant[id];
                popupField_Img.GetComponent<Image>().SetNativeSize();
                popupField_txtNumberPrice.text = "" + field.Priceplant6;
                if (statsManager.numberGold >= field.Priceplant6)
                {
                    btnBuy.GetComponent<Image>().sprite = listSpriteBtnBuy[0];
                    btnBuy.GetComponent<Button>().enabled = true;
                }
                else
                {
                    btnBuy.GetComponent<Image>().sprite = listSpriteBtnBuy[1];
                    btnBuy.GetComponent<Button>().enabled = false;
                }

                if (Application.systemLanguage.ToString() == "Vietnamese")
                {
                    popupField_txtName.text = "Bí Ngô";
                    popupField_txtPrice.text = "Giá Tiền:";
                    popupField_txtInfo.text = "Thời gian: 50s" + "\nThu hoạch: Bí Ngô" + "\nThưởng: +7 K/n";
                }
                else
                {
                    popupField_txtName.text = "Pumpskin";
                    popupField_txtPrice.text = "Price:";
                    popupField_txtInfo.text = "Time: 50s" + "\nItems: Pumpskin" + "\nBonus: +7 Exp";
                }
                break;
            // Crop 7 shows Priceplant7 and 55s with a +8 bonus.
            case 7:
                popupField_Img.GetComponent<Image>().sprite = listSpitePlant[id];
                popupField_Img.GetComponent<Image>().SetNativeSize();
                popupField_txtNumberPrice.text = "" + field.Priceplant7;
                if (statsManager.numberGold >= field.Priceplant7)
                {
                    btnBuy.GetComponent<Image>().sprite = listSpriteBtnBuy[0];
                    btnBuy.GetComponent<Button>().enabled = true;
                }
                else
                {
                    btnBuy.GetComponent<Image>().sprite = listSpriteBtnBuy[1];
                    btnBuy.GetComponent<Button>().enabled = false;
                }

                if (Application.systemLanguage.ToString() == "Vietnamese")
                {
                    popupField_txtName.text = "Dâu Tây";
                    popupField_txtPrice.text = "Giá Tiền:";
                    popupField_txtInfo.text = "Thời gian: 55s" + "\nThu hoạch: Dâu Tây" + "\nThưởng: +8 K/n";
                }
                else
                {
                    popupField_txtName.text = "Strawberry";
                    popupField_txtPrice.text = "Price:";
                    popupField_txtInfo.text = "Time: 55s" + "\nItems: Strawberry" + "\nBonus: +8 Exp";
                }
                break;
            // Crop 8 shows Priceplant8 and 60s with a +9 bonus.
            case 8:
                popupField_Img.GetComponent<Image>().sprite = listSpitePlant[id];
                popupField_Img.GetComponent<Image>().SetNativeSize();
                popupField_txtNumberPrice.text = "" + field.Priceplant8;
                if (statsManager.numberGold >= field.Priceplant8)
                {
                    btnBuy.GetComponent<Image>().sprite = listSpriteBtnBuy[0];
                    btnBuy.GetComponent<Button>().enabled = true;
                }
                else
                {
                    btnBuy.GetComponent<Image>().sprite = listSpriteBtnBuy[1];
                    btnBuy.GetComponent<Button>().enabled = false;
                }

                if (Application.systemLanguage.ToString() == "Vietnamese")
                {
                    popupField_txtName.text = "Dưa Hấu";
                    popupField_txtPrice.text = "Giá Tiền:";
                    popupField_txtInfo.text = "Thời gian: 60s" + "\nThu hoạch: Dưa hấu" + "\nThưởng: +9 K/n";
                }
                else
                {
                    popupField_txtName.text = "Watermelon";
                    popupField_txtPrice.text = "Price:";
                    popupField_txtInfo.text = "Time: 60s" + "\nItems: Watermelon" + "\nBonus: +9 Exp";
                }
                break;
            // Crop 9 is the last case, so listSpitePlant needs at least ten sprites; it shows
            // Priceplant9 and 65s with a +10 bonus.
            case 9:
                popupField_Img.GetComponent<Image>().sprite = listSpitePlant[id];
                popupField_Img.GetComponent<Image>().SetNativeSize();
                popupField_txtNumberPrice.text = "" + field.Priceplant9;
                if (statsManager.numberGold >= field.Priceplant9)
                {
                    btnBuy.GetComponent<Image>().sprite = listSpriteBtnBuy[0];
                    btnBuy.GetComponent<Button>().enabled = true;
                }
                else
                {
                    btnBuy.GetComponent<Image>().sprite = listSpriteBtnBuy[1];
                    btnBuy.GetComponent<Button>().enabled = false;
                }

                if (Application.systemLanguage.ToString() == "Vietnamese")
                {
                    popupField_txtName.text = "Cây Mía";
                    popupField_txtPrice.text = "Giá Tiền:";
                    popupField_txtInfo.text = "Thời gian: 65s" + "\nThu hoạch: Mía" + "\nThưởng: +10 K/n";
                }
                else
                {
                    popupField_txtName.text = "Cane";
                    popupField_txtPrice.text = "Price:";
                    popupField_txtInfo.text = "Time: 65s" + "\nItems: Cane" + "\nBonus: +10 Exp";
                }
                // The buy button's state is set only here, so it can go stale if gold changes
                // while the popup stays on one crop.
                break;
        }
    }
}
