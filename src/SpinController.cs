/*
 * Runs a paid prize wheel. BtnSpin charges 100, picks a prize index and sets checkSpin, after
 * which Update calls RotateSpin every frame until the wheel stops at that prize's angle and pays a
 * random amount into a stat. The popup opens and closes through delayOnPopup and delayOffPopup,
 * which also set camera follow to 0 and back. On Android, Update also sends Home, Escape and Menu
 * keys to the exit popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SpinController : MonoBehaviour {
	StatsManager statsManager;
	ControllerSound controllerSound;

	bool checkClick;

	/// <summary>
	/// True from a paid spin until RotateSpin lands on the prize; blocks new spins.
	/// </summary>
	public bool checkSpin;

	/// <summary>
	/// Clockwise wraps past 0 counted so far; RotateSpin aims for the prize only once this reaches
	/// 1.
	/// </summary>
	public int countSpin;

	/// <summary>
	/// Prize index 0 to 7 picked by BtnSpin; indexes the angle table, prize sprites, effects and
	/// the reward switch.
	/// </summary>
	int idGift;

	float angleGift;

	public Transform cam;

	public GameObject shadowFloor;

	public GameObject popupSpin;

	public GameObject spin;

	public GameObject imgGift;

	public GameObject btnSpinner;

	public GameObject[] listPopup;

	public GameObject[] listGiftEffect;

	public Text txtNameSpin;

	public Text txtNumberGift;

	public Sprite[] listImgGift;

	// Use this for initialization
	void Start () {
		statsManager = StatsManager.Instance;
		controllerSound = ControllerSound.Instance;
	}

	// Update is called once per frame
	void Update () {
		if (checkSpin) {
			RotateSpin ();
		}

		if (Application.platform == RuntimePlatform.Android) {
			// GetKey stays true on every frame a key is held, so BtnExit can be called many times;
			// its checkClick guard skips calls during its animation.
			if (Input.GetKey (KeyCode.Home) || Input.GetKey (KeyCode.Escape) || Input.GetKey (KeyCode.Menu)) {
				SettingController.Instance.BtnExit ();
			}
		}
	}

	public void BtnShowSpin(){
		// Opens only when the wheel popup is closed and the guide is past step 10.
		if (!popupSpin.activeSelf && Guide.Instance.idStep > 10) {
			if (Application.systemLanguage.ToString () == "Vietnamese") {
				txtNameSpin.text = "Vòng Quay";
			} else {
				txtNameSpin.text = "Fantasic Spin";
			}
			for (int i = 0; i < listPopup.Length; i++) {
				listPopup [i].SetActive (false);
			}
			controllerSound.Sound1 (1);
			StartCoroutine(delayOnPopup(popupSpin));
		}
	}

	public void BtnExitSpin(){
		controllerSound.Sound1 (1);
		StartCoroutine(delayOffPopup(popupSpin));
	}

	public void BtnSpin(){
		// A tap with under 100 gold, or during a spin, only plays a different sound.
		if (statsManager.numberGold >= 100 && !checkSpin) {
			controllerSound.Sound3 (19);
			controllerSound.Sound1 (2);
			statsManager.MinusStats (1, 100);
			spin.transform.eulerAngles = new Vector3 (0f, 0f, 0f);
			countSpin = 0;
			txtNumberGift.text = "...";
			// listImgGift[8] is the animated placeholder shown while spinning; 0 to 7 are the
			// prizes.
			imgGift.GetComponent<Image> ().sprite = listImgGift [8];
			imgGift.GetComponent<Image> ().SetNativeSize ();
			imgGift.GetComponent<Animator> ().enabled = true;
			checkSpin = true;
			// Integer Random.Range excludes the max, so idGift is 0 to 7.
			idGift = Random.Range (0, 8);
			// Stop angles step down by 45 from 337.5, so prize 0 stops near 337.5 and prize 7 near
			// 22.5.
			float[] listAngleGift = new float[8]{337.5f, 292.5f, 247.5f, 202.5f, 157.5f, 112.5f, 67.5f, 22.5f};
			angleGift = listAngleGift [idGift];
		} else {
			controllerSound.Sound1 (3);
		}
	}

	public void RotateSpin(){
		if (countSpin < 1) {
			// Phase one turns clockwise at 100°/s; z falls on each step and rises only when it
			// wraps past 0, e.g. from 1 to about 359.3, which counts as one wrap.
			float angleBefore = spin.transform.eulerAngles.z;
			spin.transform.Rotate (0f, 0f, -Time.deltaTime * 100);
			if(spin.transform.eulerAngles.z > angleBefore){
				countSpin ++;
			}
		} else {
			// Phase two turns at 70°/s until z is within 1° of the prize angle, e.g. between 246.5
			// and 248.5 for prize 2.
			if (spin.transform.eulerAngles.z > (angleGift - 1) && spin.transform.eulerAngles.z < (angleGift + 1)) {
				checkSpin = false;
				controllerSound.Sound3 (14);
				// Random.Range(5, 15) gives 5 to 14; prize 6 multiplies it by 5, so 25 to 70 goes
				// to stat 1.
				int value = Random.Range (5, 15);
				txtNumberGift.text = "" + value;
				imgGift.GetComponent<Animator> ().enabled = false;
				imgGift.GetComponent<Image> ().sprite = listImgGift [idGift];
				imgGift.GetComponent<Image> ().SetNativeSize ();
				// The effect spawns on the wheel if the popup is still open, otherwise on the
				// spinner button.
				if (popupSpin.activeSelf) {
					Instantiate (listGiftEffect [idGift], spin.transform.position, Quaternion.identity);
				} else {
					Instantiate (listGiftEffect [idGift], btnSpinner.transform.position, Quaternion.identity);
				}
				switch (idGift) {
				case 0:
					statsManager.AddStats (0, value);
					break;
				case 1:
					statsManager.AddStats (2, value);
					break;
				case 2:
					statsManager.AddStats (4, value);
					break;
				case 3:
					statsManager.AddStats (0, value);
					break;
				case 4:
					statsManager.AddStats (3, value);
					break;
				case 5:
					statsManager.AddStats (4, value);
					break;
				case 6:
					statsManager.AddStats (1, value * 5);
					txtNumberGift.text = "" + value * 5;
					break;
				case 7:
					statsManager.AddStats (3, value);
					break;
				}
			} else {
				spin.transform.Rotate (0f, 0f, -Time.deltaTime * 70);
			}
		}
	}

	IEnumerator delayOnPopup(GameObject popup){
		if (!checkClick) {
			checkClick = true;
			// Camera follow is set to 0 while the popup is open; delayOffPopup sets it back.
			BitBenderGames.MobileTouchCamera.camFollowFactor = 0f;
			// Snaps to scale 0 first so the popup always grows from nothing to full size.
			popup.transform.DOScale (new Vector3 (0f, 0f, 0f), 0f);
			shadowFloor.SetActive (true);
			shadowFloor.GetComponent<Animator> ().SetTrigger ("sunset");
			popup.SetActive (true);
			popup.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.6f).SetEase (Ease.OutBack);
			// Taps are locked for 0.5 s, close to the 0.6 s grow.
			yield return new WaitForSeconds (0.5f);
			checkClick = false;
		}
	}

	IEnumerator delayOffPopup(GameObject popup){
		if (Guide.Instance.idStep > 10) {
			BitBenderGames.MobileTouchCamera.camFollowFactor = 8f;
		}
		shadowFloor.GetComponent<Animator> ().SetTrigger ("dawn");
		popup.SetActive (false);
		yield return new WaitForSeconds (0.2f);
		shadowFloor.SetActive (false);
	}
}
