/*
 * Handles taps on a tree or crop. A short tap on a grown one opens a tool popup, and the Btn
 * methods spend a tool from StoreManager, grant stats or store items, spawn a harvest effect and
 * restart growth through the TimeTree on the same object. Every instance checks each mouse press
 * in Update and hides its own popup unless the press lands on a collider tagged "axe". Each Btn
 * method restarts growth in the same order: clear finishBuild and checkAdult, delete the stored
 * start time, save the current time, then reload it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class TreeController : Singleton<TreeController>
{
    ControllerSound controllerSound;
    StatsManager statsManager;
    StoreManager storeManager;
    LevelManager levelManager;
    Vector3 mousePos;

    /// <summary>
    /// idTree and idType also form TimeTree's PlayerPrefs key. idTree 2, 10 and 12 are excluded
    /// from the axe and get the larger saw reward. idType indexes imgIconHarvest and chooses both
    /// the popup counts and the basket reward.
    /// </summary>
    public int idTree;
    public int idType;
    /// <summary>
    /// TimeTree sets this when growth completes, and OnMouseUp opens the popup only while it is
    /// true.
    /// </summary>
    public bool checkAdult;

    public GameObject eff;
    public GameObject effHarvest;
    public GameObject effectHarvest2;

    public GameObject popupAxe;

    public Text txtNumberAxe;
    public Text txtNumberBasket;
    public Text txtNumberSaw;

    public Sprite[] imgIconHarvest;

    void Start()
    {
        controllerSound = ControllerSound.Instance;
        statsManager = StatsManager.Instance;
        storeManager = StoreManager.Instance; 
        levelManager = LevelManager.Instance; 
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RayCast();
        }
    }
    void RayCast()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // Casts from the main camera through the pointer to find the collider under it. A hit on
        // an "axe"-tagged collider keeps the popup open, while any other hit or a miss hides it.
        // This runs on the press and OnMouseUp reopens the popup on release, so tapping a grown
        // tree hides the popup and then shows it again.
        RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity);
        if (hit)
        {
            if (hit.collider.tag == "axe")
            {
            }
            else
                StartCoroutine(delayHidePopupAxe());
        }
        else StartCoroutine(delayHidePopupAxe());
    }

    void OnMouseDown()
    {
        mousePos = Input.mousePosition;
    }

    void OnMouseUp()
    {
        // Pointer id 0 is the first touch, and presses over UI are ignored. Movement must stay
        // under 15 pixels on each axis to count as a tap: a press at (100,200) released at
        // (110,212) counts, while a release at (120,200) does not.
        if (!EventSystem.current.IsPointerOverGameObject(0))
        {
            if (Mathf.Abs(Input.mousePosition.x - mousePos.x) < 15 && Mathf.Abs(Input.mousePosition.y - mousePos.y) < 15)
            {
                if (!checkAdult)
                {
                    // A tree that is not yet grown only plays a sound and does not open the popup.
                    controllerSound.Sound3(20);
                    return;
                }

                StartCoroutine(delayShowPopupAxe());



            }
        }      
    }

    public void BtnAxe()
    {
        // Needs at least one axe and a tree other than 2, 10 or 12; otherwise the press does
        // nothing, not even a sound.
        if(storeManager.numberAxe>0 && idTree != 2 && idTree != 10 && idTree != 12)
        {
            controllerSound.Sound2(17);
            storeManager.MinusStore(18, 1);
            statsManager.AddStats(2, 2);
            // eff keeps the most recently spawned effect. Children 0 and 1 both get
            // imgIconHarvest[idType], so the prefab needs two children with a SpriteRenderer and
            // imgIconHarvest must cover every idType in use.
            eff = Instantiate(effHarvest.gameObject, gameObject.transform.position, Quaternion.identity);
            eff.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = imgIconHarvest[idType];
            eff.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = imgIconHarvest[idType];

            // finishBuild must be false before LoadTime, or LoadTime treats the tree as grown
            // through timeEnd + 10. SaveTime rewrites the deleted key with the current time, so
            // LoadTime finds close to 0 seconds elapsed and counts down the full timeEnd.
            gameObject.GetComponent<TimeTree>().finishBuild = false;
            checkAdult = false;
            PlayerPrefs.DeleteKey("timetree" + idType + "starttime" + idTree);
            gameObject.GetComponent<TimeTree>().SaveTime();
            gameObject.GetComponent<TimeTree>().LoadTime();
            StartCoroutine(delayHidePopupAxe());
        }
    }
    public void BtnSaw()
    {
        // Requires a saw and level 12 or higher.
        if(storeManager.numberSaw > 0 && levelManager.numberLevel>=12)
        {
            controllerSound.Sound2(17);
            storeManager.MinusStore(21, 1);

            eff = Instantiate(effHarvest.gameObject, gameObject.transform.position, Quaternion.identity);
            eff.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = imgIconHarvest[idType];
            eff.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = imgIconHarvest[idType];

            // Trees 2, 10 and 12 call AddStats(2, 10) and label the effect "5"; other trees call
            // AddStats(2, 4) and label it "2". The labels go on the first two Text components
            // under the effect, so at least two must exist.
            if (idTree == 2 || idTree == 10 || idTree == 12)
            {
                statsManager.AddStats(2, 10);
                eff.GetComponentsInChildren<Text>()[0].text ="5";
                eff.GetComponentsInChildren<Text>()[1].text = "5";
            }
            else
            {
                statsManager.AddStats(2, 4);
                eff.GetComponentsInChildren<Text>()[0].text = "2";
                eff.GetComponentsInChildren<Text>()[1].text = "2";
            }

            gameObject.GetComponent<TimeTree>().finishBuild = false;
            checkAdult = false;
            PlayerPrefs.DeleteKey("timetree" + idType + "starttime" + idTree);
            gameObject.GetComponent<TimeTree>().SaveTime();
            gameObject.GetComponent<TimeTree>().LoadTime();
            StartCoroutine(delayHidePopupAxe());
        }
    }
    public void BtnBasket()
    {
        // Requires level 11 or higher. idType 1, 2 and 3 each add 2 to store entries 15, 16 and 17
        // respectively. idType 0 or any other value has no case, so nothing happens.
        if (levelManager.numberLevel >= 11)
        {
            switch (idType)
            {
                case 1:
                    if (storeManager.numberBasket > 0)
                    {
                        controllerSound.Sound2(17);
                        storeManager.MinusStore(20, 1);
                        storeManager.AddStore(15, 2);
                        // This second effect is spawned without keeping a reference.
                        Instantiate(effectHarvest2.gameObject, gameObject.transform.position, Quaternion.identity);
                        
                        eff = Instantiate(effHarvest.gameObject, gameObject.transform.position, Quaternion.identity);
                        eff.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = imgIconHarvest[idType];
                        eff.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = imgIconHarvest[idType];

                        gameObject.GetComponent<TimeTree>().finishBuild = false;
                        checkAdult = false;
                        PlayerPrefs.DeleteKey("timetree" + idType + "starttime" + idTree);
                        gameObject.GetComponent<TimeTree>().SaveTime();
                        gameObject.GetComponent<TimeTree>().LoadTime();
                        StartCoroutine(delayHidePopupAxe());
                    }
                    break;
                case 2:
                    if (storeManager.numberBasket > 0)
                    {
                        controllerSound.Sound2(17);
                        storeManager.MinusStore(20, 1);
                        storeManager.AddStore(16, 2);
                        Instantiate(effectHarvest2.gameObject, gameObject.transform.position, Quaternion.identity);
                        
                        eff = Instantiate(effHarvest.gameObject, gameObject.transform.position, Quaternion.identity);
                        eff.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = imgIconHarvest[idType];
                        eff.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = imgIconHarvest[idType];

                        gameObject.GetComponent<TimeTree>().finishBuild = false;
                        checkAdult = false;
                        PlayerPrefs.DeleteKey("timetree" + idType + "starttime" + idTree);
                        gameObject.GetComponent<TimeTree>().SaveTime();
                        gameObject.GetComponent<TimeTree>().LoadTime();
                        StartCoroutine(delayHidePopupAxe());
                    }
                    break;
                case 3:
                    if (storeManager.numberBasket > 0)
                    {
                        controllerSound.Sound2(17);
                        storeManager.MinusStore(20, 1);
                        storeManager.AddStore(17, 2);
                        Instantiate(effectHarvest2.gameObject, gameObject.transform.position, Quaternion.identity);
                        
                        eff = Instantiate(effHarvest.gameObject, gameObject.transform.position, Quaternion.identity);
                        eff.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = imgIconHarvest[idType];
                        eff.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = imgIconHarvest[idType];

                        gameObject.GetComponent<TimeTree>().finishBuild = false;
                        checkAdult = false;
                        PlayerPrefs.DeleteKey("timetree" + idType + "starttime" + idTree);
                        gameObject.GetComponent<TimeTree>().SaveTime();
                        gameObject.GetComponent<TimeTree>().LoadTime();
                        StartCoroutine(delayHidePopupAxe());
                    }
                    break;
            }
        }
    }

    IEnumerator delayShowPopupAxe()
    {
        // idType 0 shows the axe and saw counts, and any other type shows the basket count. Counts
        // are read when the popup opens.
        if (idType == 0)
        {
            txtNumberAxe.text = string.Empty + storeManager.numberAxe;
            txtNumberSaw.text = string.Empty + storeManager.numberSaw;
        }
        else
        {
            txtNumberBasket.text = string.Empty + storeManager.numberBasket;
            
        }
        popupAxe.SetActive(true);
        yield return new WaitForSeconds(0.5f);
    }
    IEnumerator delayHidePopupAxe()
    {
        popupAxe.SetActive(false);
        yield return new WaitForSeconds(0.5f);
    }
}
