/*
 * Controls one stone on the map. Once checkAdult is set, a tap opens a popup with the explosives
 * count, and BtnExplosives spends one explosive to mine the stone. Mining spawns an icon effect,
 * adds 2 stone, clears the stone's saved start time and restarts its TimeStone timer. Every left
 * click anywhere closes the popup unless the ray hits a collider tagged stone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Core.DataObject;
using Core.Services;
using DG.Tweening;

public class StoneController : Singleton<StoneController> {

	private ControllerSound controllerSound;
	private StatsManager statsManager;
	private StoreManager storeManager;

	private Vector3 mousePos;

	public int idStone;
	public int idType;

	public GameObject eff;
	public GameObject effHarvest;
	public bool checkAdult;
	
	public GameObject popupExplosives;
	public Sprite[] imgIconHarvest;
	public Text txtNumberExplosives;

	void Start () {
		controllerSound = ControllerSound.Instance;
		statsManager = StatsManager.Instance;
		storeManager = StoreManager.Instance;
	}

	void Update () {
		if(Input.GetMouseButtonDown(0)) {
            RayCast();
        }
	}
	/// <summary>
	/// Any collider tagged stone keeps the popup open, not only this one. A miss or any other tag
	/// hides it.
	/// </summary>
	void RayCast() {
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);
		if (hit) {
			if (hit.collider.tag == "stone") {
			}else {
				StartCoroutine(delayHidePopupStone());
			}
		}else {
			StartCoroutine(delayHidePopupStone());
		}
	}

	void OnMouseDown() {
        mousePos = Input.mousePosition;
    }
    void OnMouseUp() {
		if (!EventSystem.current.IsPointerOverGameObject(0)) {
	        if(Mathf.Abs(Input.mousePosition.x - mousePos.x) < 15f) {
				if(Mathf.Abs(Input.mousePosition.y - mousePos.y) < 15f) {
					// A stone that isn't ready only plays a sound.
					if (!checkAdult) {
						controllerSound.Sound3(20);
					}else {
						StartCoroutine(delayShowPopupStone());
					}
				}
			}
		}
    }

	public void BtnExplosives() {
		// Needs at least one explosive. Item 19 is taken from the store, and stat id 3 (stone)
		// gets 2.
		if (storeManager.numberExplosives > 0) {
			eff = Instantiate(effHarvest.gameObject, transform.position, Quaternion.identity);
			eff.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = imgIconHarvest[idType];
			eff.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = imgIconHarvest[idType];

			controllerSound.Sound2(16);

			storeManager.MinusStore(19, 1);
			statsManager.AddStats(3, 2);
			// Clears readiness and deletes the saved start-time key. SaveTime is called before
			// LoadTime, so the reload reads what was just saved.
			gameObject.GetComponent<TimeStone>().finishBuild = false;
			checkAdult = false;
			PlayerPrefs.DeleteKey("timestone" + idType + "starttime" + idStone);
			gameObject.GetComponent<TimeStone>().SaveTime();
			gameObject.GetComponent<TimeStone>().LoadTime();
			StartCoroutine(delayHidePopupStone());
		}
	}

	IEnumerator delayShowPopupStone() {
		popupExplosives.SetActive(true);
		txtNumberExplosives.text = "" + storeManager.numberExplosives;
		yield return new WaitForSeconds(0.5f);
	}
	IEnumerator delayHidePopupStone() {
		popupExplosives.SetActive(false);
		yield return new WaitForSeconds(0.5f);
	}
}
