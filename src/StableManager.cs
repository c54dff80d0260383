/*
 * Drives one animal pen. Start loads the saved stable record by idStable and, if it is active,
 * restores pet type, status and count and draws the pen. A short tap then depends on
 * idStatusStable: 0 opens the pet selection popup once the guide is past step 10, and 1 only plays
 * the pet's sound. Status 2 harvests: it awards a star and store items, hides the animals, clears
 * the product timer and saves an empty pen. LoadData and the harvest branch use the same child
 * layout, with one animal child per slot.
 */
using Core.Services;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class StableManager : Singleton<StableManager> {

	private ControllerSound controllerSound;

	/// <summary>
	/// Record from stableServices. LoadData reads its Activepet flag, so Start must fill it before
	/// calling LoadData.
	/// </summary>
	private Stable stable;
    private Core.Services.StableServices stableServices;
	private PopupStableController popupStableController;
	private StoreManager storeManager;
	private StatsManager statsManager;

	public bool checkClick;
	private Vector3 mousePos;	

	/// <summary>
	/// Most recent harvest effect spawned in OnMouseUp.
	/// </summary>
	private GameObject eff;
	public int idStable;
	public int idStatusStable;
	public int idPet;
	public int numberPet;

	public Transform cam;
	public GameObject popupStable;
	public GameObject shadowFloor;
	public GameObject effectHarvest;
	public GameObject itemHarvest;
	public GameObject itemHarvest1;
	public GameObject[] popup_iconNumberPet;
	public GameObject[] listPet;
	public Sprite[] listSpriteIconEff;
	
	void Start () {
		controllerSound = ControllerSound.Instance;
		storeManager = StoreManager.Instance;
		statsManager = StatsManager.Instance;
		popupStableController = PopupStableController.Instance;

		stable				= new Stable();
		stableServices		= new Core.Services.StableServices();

        stable              = stableServices.getStableByID(idStable);
		if (stable.Active) {
			idPet = stable.Idpet;
			idStatusStable = stable.Idstatusstable;
			numberPet = stable.Numberpet;
			LoadData();
		}
	}

	void OnMouseDown() {
        mousePos = Input.mousePosition;
    }
    void OnMouseUp() {
		if (!EventSystem.current.IsPointerOverGameObject(0)) {
	        if(Mathf.Abs(Input.mousePosition.x - mousePos.x) < 15f) {
				if(Mathf.Abs(Input.mousePosition.y - mousePos.y) < 15f) {					
					controllerSound.Sound1(3);
					StartCoroutine(delayAnim());

					if (idStatusStable == 0) {
						if (Guide.Instance.idStep > 10) {
							popupStableController.idStable = idStable;
							// Hands this pen's id to the shared popup controller and reselects its
							// current pet before the popup appears.
							popupStableController.BtnPet(popupStableController.idPet);
							StartCoroutine (delayOnPopup ());
						}
                    }else if (idStatusStable == 1) {
						controllerSound.Sound2(idPet+4);
                    }else if (idStatusStable == 2){
						controllerSound.Sound2(idPet+4);
             			controllerSound.Sound3(15);

                        // Stat id 0 is stars in StatsManager, so each harvest gives one star
                        // whatever the pet count.
                        statsManager.AddStats(0, 1);
                        // The effect spawns one unit above the pen, and both of its children get
                        // the pet icon and the harvested count.
                        eff = Instantiate(effectHarvest, new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 1), Quaternion.identity);
						eff.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = listSpriteIconEff[idPet];
						eff.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = listSpriteIconEff[idPet];
						eff.transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text = "" + numberPet;
						eff.transform.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text = "" + numberPet;

						// Animal children sit at idPet+2, +7 and +12, one group of five per slot.
						// Counts outside 1 to 3 hide nothing.
						switch (numberPet)
						{
							case 1:
								gameObject.transform.GetChild(idPet + 2).gameObject.SetActive(false);
								break;
							case 2:
								gameObject.transform.GetChild(idPet + 2).gameObject.SetActive(false);
								gameObject.transform.GetChild(idPet + 7).gameObject.SetActive(false);
								break;
							case 3:
								gameObject.transform.GetChild(idPet + 2).gameObject.SetActive(false);
								gameObject.transform.GetChild(idPet + 7).gameObject.SetActive(false);
								gameObject.transform.GetChild(idPet + 12).gameObject.SetActive(false);
								break;
						}
                        gameObject.GetComponent<StableManager>().itemHarvest.SetActive(false);

                        // Uses numberPet before it is zeroed below, so idPet 1 with 3 animals adds
                        // 6 to store item 11.
                        storeManager.AddStore(idPet + 10, 2 * numberPet);
                        idStatusStable = 0;
                        numberPet = 0;
                        // Stops the pen's timer and removes its saved product time so the next
                        // cycle starts fresh. The record is then saved with status 0 and zero
                        // pets.
                        gameObject.GetComponent<TimeStable>().finishBuild = false;
						PlayerPrefs.DeleteKey("timestable" + idStable + "product");
                        
                        stableServices.SaveStableActived(idStable, true, false, idStatusStable, 0, numberPet);
                    }
				}
			}
		}
    }

	/// <summary>
	/// Sprites come from the popup controller's lists indexed by idPet, so popupStableController
	/// must be assigned first, as Start does.
	/// </summary>
	void LoadData() {
		gameObject.GetComponent<SpriteRenderer>().sprite = popupStableController.listSpriteStable[idPet];
		gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = popupStableController.listSpriteFence[idPet];
		if (stable.Activepet) {
			switch (numberPet)
			{
				case 1:
					gameObject.transform.GetChild(idPet + 2).gameObject.SetActive(true);
					break;
				case 2:
					gameObject.transform.GetChild(idPet + 2).gameObject.SetActive(true);
					gameObject.transform.GetChild(idPet + 7).gameObject.SetActive(true);
					break;
				case 3:
					gameObject.transform.GetChild(idPet + 2).gameObject.SetActive(true);
					gameObject.transform.GetChild(idPet + 7).gameObject.SetActive(true);
					gameObject.transform.GetChild(idPet + 12).gameObject.SetActive(true);
					break;
			}
		}
	}
    /// <summary>
    /// Guarded by the Animator's enabled flag, so taps during the 0.6 s bounce don't start
    /// overlapping runs.
    /// </summary>
    IEnumerator delayAnim(){
		if (!GetComponent<Animator>().enabled) {
			GetComponent<Animator>().enabled = true;
	        yield return new WaitForSeconds(0.6f);
	        GetComponent<Animator>().enabled = false;
		}
    }

	IEnumerator delayOnPopup() {
		// checkClick blocks reopening for 0.5 s, and the camera's follow factor is set to 0 when
		// the popup opens.
		if (checkClick == false) {
			BitBenderGames.MobileTouchCamera.camFollowFactor = 0f;
			checkClick = true;
			popup_iconNumberPet[0].SetActive(false);
			popup_iconNumberPet[1].SetActive(false);
			popup_iconNumberPet[2].SetActive(false);
			// Snaps the popup to near-zero scale before showing it, then grows it to full size and
			// moves it to the camera centre over 0.7 s. checkClick is released after 0.5 s, before
			// the tween ends.
			popupStable.transform.DOScale(new Vector3(0.001f,0.001f,0.001f),0).SetEase(Ease.Linear);
			popupStable.SetActive (true);
			shadowFloor.SetActive (true);
			shadowFloor.GetComponent<Animator> ().SetTrigger ("sunset");
			popupStable.transform.DOScale(new Vector3(1f,1f,1f),0.7f).SetEase(Ease.OutBack);
			popupStable.transform.DOMove (new Vector2(cam.position.x, cam.position.y),0.7f).SetEase(Ease.OutBack);
			yield return new WaitForSeconds (0.5f);
			checkClick = false;
		}
	}
}
