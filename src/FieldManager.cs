/*
 * Handles taps on one crop field. On start it restores the field's plant id and status from the
 * field service. When a short tap is released, it either opens the planting popup or harvests,
 * depending on the status. A harvest clears the crop sprite, plays effects and sound, adds the
 * crop to storage and stats, saves the field and deletes its saved timer key. The tutorial Guide
 * singleton decides when planting is allowed and is moved on from step 5 by a harvest.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.EventSystems;
using Core.Services;
using Core.DataObject;

public class FieldManager : Singleton<FieldManager>
{

    Field field;
    FieldServices fieldServices;

    PopupFieldController popupFieldController;
    StoreManager storeManager;
    StatsManager statsManager;
    ControllerSound controllerSound;

    float mouseTimer = 0f;
    Vector3 mousePos;
    /// <summary>
    /// Set while the popup opening sequence runs, which blocks a second opening for half a second.
    /// </summary>
    public bool checkClick;
    public int idField;
    /// <summary>
    /// A status of 0 opens planting on a tap and 2 harvests; any other value only plays the tap
    /// animation.
    /// </summary>
    public int idStatusField;
    public int idPlant;
    public Transform cam;

    public GameObject shadowFloor;

    public GameObject popupField;

    public GameObject eff;
    public GameObject effectHarvest;
    public GameObject effectHarvest1;
    public Sprite[] listSpriteIconEff;
    // Use this for initialization
    void Start()
    {
        storeManager = StoreManager.Instance;
        statsManager = StatsManager.Instance;
        controllerSound = ControllerSound.Instance;
        popupFieldController = PopupFieldController.Instance;
        field = new Field();
        fieldServices = new FieldServices();
        field = fieldServices.getFieldById(idField);
        if (field.Active)
        {
            idPlant = field.Idplant;
            idStatusField = field.Idstatusfield;
            if (field.Activeplant)
            {
                // The first child holds the crop sprite and is shown only when the saved field has
                // a plant.
                this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            }
        }
    }


    void OnMouseDown()
    {
        controllerSound.Sound1(3);
        // The press position is kept so that the release can tell a tap from a drag.
        mousePos = Input.mousePosition;
    }

    void OnMouseUp()
    {
        // Releases over UI elements for pointer id 0 are ignored, so taps on popups do not reach
        // the field.
        if (!EventSystem.current.IsPointerOverGameObject(0))
        {
            // Movement under 15 pixels on both axes counts as a tap; larger moves are treated as
            // camera drags.
            if (Mathf.Abs(Input.mousePosition.x - mousePos.x) < 15f)
            {
                if (Mathf.Abs(Input.mousePosition.y - mousePos.y) < 15f)
                {
                    StartCoroutine(delayAnim());
                    if (idStatusField == 0)
                    {
                        // Planting is allowed only past tutorial step 10 or at exactly step 3.
                        if (Guide.Instance.idStep > 10 || Guide.Instance.idStep == 3)
                        {
                            // The target field id must be set before BtnPlant, which is passed the
                            // controller's current idPlant.
                            popupFieldController.idField = idField;
                            popupFieldController.BtnPlant(popupFieldController.idPlant);
                            StartCoroutine(delayOnPopup());
                            if (Guide.Instance.idStep == 3)
                            {
                                Guide.Instance.animOutPopup(Guide.Instance.popupGuide1);
                            }
                        }
                    }
                    else if (idStatusField == 2)
                    {
                        controllerSound.Sound3(15);
                        // The crop child is cleared and hidden before saving, so the activeSelf
                        // value stored below is false.
                        this.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = null;
                        this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
                        // apply effect
                        eff = Instantiate(effectHarvest, this.gameObject.transform.position, Quaternion.identity);
                        Instantiate(effectHarvest1, this.gameObject.transform.position, Quaternion.identity);
                        eff.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listSpriteIconEff[idPlant];
                        eff.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = listSpriteIconEff[idPlant];
                        storeManager.AddStore(idPlant, 2);
                        idStatusField = 0;
                        // Resetting the status to 0 and clearing finishBuild make the next tap
                        // open planting again.
                        this.gameObject.GetComponent<TimeField>().finishBuild = false;
                        // delete timefield
                        fieldServices.SaveFieldActived(idField, true, idPlant, idStatusField, this.gameObject.transform.GetChild(0).gameObject.activeSelf);
                        // The key is timefield, then the field id, then product, for example
                        // timefield3product for field 3.
                        PlayerPrefs.DeleteKey("timefield"+idField+"product");
                        statsManager.AddStats(0, idPlant +1);
                        if (Guide.Instance.idStep == 5)
                        {
                            Guide.Instance.idStep = 6;
                            Guide.Instance.StepGuide();
                        }
                    }
                }
            }
        }
    }


    IEnumerator delayAnim()
    {
        // If the Animator is already on, the tap does not restart it; otherwise it plays for 0.6
        // seconds and is then switched off.
        if (!this.GetComponent<Animator>().enabled)
        {
            this.gameObject.GetComponent<Animator>().enabled = true;
            yield return new WaitForSeconds(0.6f);
            this.gameObject.GetComponent<Animator>().enabled = false;
        }
    }
    IEnumerator delayOnPopup()
    {
        if (!checkClick)
        {
            BitBenderGames.MobileTouchCamera.camFollowFactor = 0f;
            checkClick = true;
            shadowFloor.SetActive(true);
            shadowFloor.GetComponent<Animator>().SetTrigger("sunset");
            // The popup snaps to near-zero scale, then grows to full size and moves to the
            // camera's x and y over 0.6 seconds.
            popupField.transform.DOScale(new Vector3(0.001f, 0.001f, 0.001f), 0f).SetEase(Ease.OutBack);
            popupField.SetActive(true);
            popupField.transform.DOScale(new Vector3(1f, 1f, 1f), 0.6f).SetEase(Ease.OutBack);
            popupField.transform.DOMove(new Vector2(cam.position.x, cam.position.y), 0.6f).SetEase(Ease.Linear);
            // checkClick clears after 0.5 seconds, a little before the tweens end.
            yield return new WaitForSeconds(0.5f);
            checkClick = false;
        }

    }



}
