/*
 * Drives one land plot on the farm. At start it loads the plot's saved factory record by idLand.
 * If the record is active, it copies that factory's production figures into the public fields and,
 * for a finished building, shows the matching building child. A short tap refreshes the record and
 * passes idLand, idFactory and idStatesBuild to the shared PopupFactoryController. It then plays a
 * sound and a brief bounce animation and opens one of three popups by build state: 0 unbuilt, 1
 * under construction, 2 or more built. LoadData must run after idFactory and idStatesBuild are
 * set, because both choose and scale the values it reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Core.DataObject;
using Core.Services;

public class LandManager : Singleton<LandManager> {

	private FarmManager farmManager;
	private StatsManager statsManager;

	private PopupFactoryController popupFactoryController;

	/// <summary>
	/// Saved record for this plot. It is read from factorySV in Start and again on each tap, and
	/// LoadData reads whichever copy is current.
	/// </summary>
	private Factory factory;
	private LandFactoryServices factorySV;

	private ControllerSound controllerSound;

	private float mouseTimer = 0f;
    /// <summary>
    /// Screen position at press, compared on release to tell a tap from a camera drag.
    /// </summary>
    private Vector3 mousePos = Vector3.zero;

	/// <summary>
	/// Key passed to getFactoryById. Nothing here assigns it, so it must already hold the plot's id
	/// when Start runs.
	/// </summary>
	public int idLand;
	public int idStatesBuild;
	public int idFactory;
	public int numberItem;
	public int numberItemMax;
	public int timeHarvest;
	public int timeHarvestMax;
	public int goldSell;

	public bool checkClick;

	public Transform cam;
	public GameObject shadowFloor;
	public GameObject popupStatesBuild0;
	public GameObject popupStatesBuild1;
	public GameObject popupStatesBuild2;
	public GameObject popupLockLevel;
	public GameObject imgFactory;
	public GameObject btnBuildStep1;
	public GameObject notification;
	public GameObject[] tickPopupStep1;
	public Sprite[] listSpriteDialog;
	public Sprite[] listSpriteFactoryStep1;
	public Sprite[] listSprite;
	public Text txtPopupLockLevel;
	public Text txtNumberGold;
	public Text txtNumberWood;
	public Text txtNumberStone;
	public Text txtNumberWater;
	public Sprite[] listSpriteIconItem;

	void Start () {
		farmManager = FarmManager.Instance;
		statsManager = StatsManager.Instance;
		controllerSound = ControllerSound.Instance;
		popupFactoryController = PopupFactoryController.Instance;

		factory = new Factory();
		factorySV = new LandFactoryServices();

        // Replaces the Factory created above. Only an Actived record leads to loading data and
        // showing a building.
        factory = factorySV.getFactoryById(idLand);
        if (factory.Actived)
        {
	        idFactory 		= factory.Typefactory;
            idStatesBuild   = factory.StatesBuild;
            LoadData();
            // Only a finished building (state 2) turns on a child. Factory types 0 and 4 both show
            // child 0.
            if (idStatesBuild == 2) {
	          	switch (idFactory)
	          	{
	          		case 0:
	          			gameObject.transform.GetChild(0).gameObject.SetActive(true);
	          			break;
	          		case 1:
	          			gameObject.transform.GetChild(1).gameObject.SetActive(true);
	          			break;
	          		case 2:
	          			gameObject.transform.GetChild(2).gameObject.SetActive(true);
	          			break;
	          		case 3:
	          			gameObject.transform.GetChild(3).gameObject.SetActive(true);
	          			break;
	          		case 4:
	          			gameObject.transform.GetChild(0).gameObject.SetActive(true);
	          			break;
	          	}
			}
        }
	}

	void OnMouseDown() {
        mousePos = Input.mousePosition;
    }
    void OnMouseUp() {
		// Ignores releases over UI (pointer id 0) and drags. Both axes must move less than 15
		// pixels, so a release 10 px right and 20 px down counts as a drag.
		if (!EventSystem.current.IsPointerOverGameObject(0)) {
	        if(Mathf.Abs(Input.mousePosition.x - mousePos.x) < 15f) {
				if(Mathf.Abs(Input.mousePosition.y - mousePos.y) < 15f) {
					// Refetches the record so the popup matches the latest save. The three ids are
					// copied to the popup controller before any LoadDataInfor call uses them.
					factory  			    = factorySV.getFactoryById(idLand);
					popupFactoryController.idLand = idLand;
					popupFactoryController.idFactory = idFactory;
					popupFactoryController.idStatesBuild = idStatesBuild;
					controllerSound.Sound1(3);

					StartCoroutine(delayAnim());
                    if(idStatesBuild == 0) {
						// Unbuilt plots respond only after guide step 10. Below player level 10,
						// plots 9 and 10 show a lock message instead of the build popup, with
						// Vietnamese text when the system language is Vietnamese.
						if (Guide.Instance.idStep > 10) {
							if (LevelManager.Instance.numberLevel < 10){
								switch (idLand)
								{
									case 9:
									case 10:
										if(Application.systemLanguage.ToString() == "Vietnamese"){
											txtPopupLockLevel.text = "Cấp độ 10\nMở Khóa!!!";
										}else {
											txtPopupLockLevel.text = "Level 10\nComming soon!!!";
										}
										StartCoroutine(popupFactoryController.delayOnPopup(popupLockLevel));
										break;
									default:
										popupFactoryController.LoadDataInforStep0(0);
										StartCoroutine(popupFactoryController.delayOnPopup(popupStatesBuild0));
										break;
								}
							}else {
								popupFactoryController.LoadDataInforStep0(0);
								StartCoroutine(popupFactoryController.delayOnPopup(popupStatesBuild0));
							}
						}
					}else if(idStatesBuild == 1) {
						controllerSound.Sound1(18);
						popupFactoryController.LoadDataInforStep1(idFactory);
                        StartCoroutine(popupFactoryController.delayOnPopup(popupStatesBuild1));
					}else if (idStatesBuild >= 2){
						// The built-state sound is offset by factory type, so type 2 plays
						// Sound2(11).
						controllerSound.Sound2(idFactory + 9);
						popupFactoryController.LoadDataInforStep2(idFactory);
                        StartCoroutine(popupFactoryController.delayOnPopup(popupStatesBuild2));
					}
				}
			}
		}
    }

	/// <summary>
	/// Copies one of five parallel field sets from factory, picked by idFactory; any other
	/// idFactory leaves the fields unchanged. Capacity grows by 50 per state above 2, so a base of
	/// 100 becomes 150 at state 3. Start also calls this at state 0 or 1, which gives 100 - 100 = 0
	/// or 50.
	/// </summary>
	public void LoadData() {
		switch (idFactory)
		{
            case 0:
                numberItem      = factory.Numberitems;
                numberItemMax   = factory.Numberitemsmax + (idStatesBuild - 2)*50;
                timeHarvest     = factory.Timeharvest;
                timeHarvestMax  = factory.Timeharvestmax;
                goldSell 		= factory.Goldsell;
                break;
            case 1:
                numberItem      = factory.Numberitems1;
                numberItemMax   = factory.Numberitemsmax1 + (idStatesBuild - 2)*50;
                timeHarvest     = factory.Timeharvest1;
                timeHarvestMax  = factory.Timeharvestmax1;
                goldSell 		= factory.Goldsell1;
                break;
            case 2:
                numberItem      = factory.Numberitems2;
                numberItemMax   = factory.Numberitemsmax2 + (idStatesBuild - 2)*50;
                timeHarvest     = factory.Timeharvest2;
                timeHarvestMax  = factory.Timeharvestmax2;
                goldSell 		= factory.Goldsell2;
                break;
            case 3:
                numberItem      = factory.Numberitems3;
                numberItemMax   = factory.Numberitemsmax3 + (idStatesBuild - 2)*50;
                timeHarvest     = factory.Timeharvest3;
                timeHarvestMax  = factory.Timeharvestmax3;
                goldSell 		= factory.Goldsell3;
                break;
            case 4:
                numberItem      = factory.Numberitems4;
                numberItemMax   = factory.Numberitemsmax4 + (idStatesBuild - 2)*50;
                timeHarvest     = factory.Timeharvest4;
                timeHarvestMax  = factory.Timeharvestmax4;
                goldSell 		= factory.Goldsell4;
                break;
		}
	}
    /// <summary>
    /// Runs the Animator for 0.6 seconds, then stops it, giving the tap bounce. A second tap within
    /// that time starts another coroutine, but the first one still switches the Animator off at its
    /// own 0.6 s mark.
    /// </summary>
    IEnumerator delayAnim(){
        GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(0.6f);
         GetComponent<Animator>().enabled = false;
    }
}
