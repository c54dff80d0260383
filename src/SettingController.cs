/*
 * Drives the settings menu and the exit flow. BtnSetting slides the sound and exit buttons out to
 * their target points or back onto the settings button; BtnExit hides other popups, toggles the
 * menu and brings up a confirm popup; the yes path shows an ad and quits after a short fade.
 * checkClick is shared by these handlers and cleared in tween callbacks, so taps during an
 * animation are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SettingController : Singleton<SettingController>{
	ControllerSound controllerSound;

	PopupFactoryController popupFactoryController;
	PopupFieldController popupFieldController;
	PopupStableController popupStableController;


	/// <summary>
	/// True while the sound and exit buttons are slid out.
	/// </summary>
	bool checkSetting;

	bool checkSound;

	/// <summary>
	/// Set while a menu or exit-popup tween runs; cleared in the tweens' OnComplete callbacks.
	/// </summary>
	public bool checkClick = false;

	public GameObject shadowGame;

	public GameObject shadowFloor;

	public GameObject shadowSetting;

	public GameObject btnSetting;

	public GameObject btnSound;

	public GameObject btnExit;

	public GameObject popupExit;

	public GameObject[] listPopup;

	public Transform cam;

	public Transform posBtnSound;

	public Transform posBtnExit;

	public Sprite[] listSpriteSound;

	public Text txtExit;

	[SerializeField] GameObject ThankYou;

	// Use this for initialization
	void Start () {
		controllerSound = ControllerSound.Instance;
	}

	public void BtnSetting(){
		controllerSound.Sound1 (1);

		// The click sound still plays when this guard rejects the tap.
		if (!checkClick) {
			checkClick = true;

			if (!checkSetting) {

				checkSetting = true;

				shadowSetting.SetActive (true);

				btnSound.transform.DOMove (posBtnSound.position, 0.7f).SetEase (Ease.OutBounce);
				// Unlocking waits for the longer tween, the exit button's 0.8 s move.
				btnExit.transform.DOMove (posBtnExit.position, 0.8f).SetEase (Ease.OutBounce).OnComplete (() => {
					checkClick = false;
				});
			}else {
				checkSetting = false;

				shadowSetting.SetActive (false);

				btnSound.transform.DOMove (btnSetting.transform.position, 0.5f);
				// Folding back is quicker, 0.5 s and 0.6 s, and is again released by the exit
				// button's tween.
				btnExit.transform.DOMove (btnSetting.transform.position, 0.6f).OnComplete (() => {
					checkClick = false;
				});
			}

		}
	}

	public void BtnSound(){
		controllerSound.Sound1 (1);
		// checkSound only chooses the sprite, [1] after the first tap and [0] after the next; both
		// taps call Mute.
		if (!checkSound) {
			controllerSound.Mute ();
			checkSound = true;
			btnSound.GetComponent<Image> ().sprite = listSpriteSound [1];
		} else {
			controllerSound.Mute ();
			checkSound = false;
			btnSound.GetComponent<Image> ().sprite = listSpriteSound [0];
		}
	}

	public void BtnExit(){
		controllerSound.Sound1 (1);

		if (!checkClick) {
			if (Application.systemLanguage.ToString () == "Vietnamese") {
				txtExit.text = "Bạn có muốn thoát game?";
			} else {
				txtExit.text = "Do you want exit game?";
			}

		    for(int i = 0 ; i < listPopup.Length ; i++){
				listPopup [i].SetActive (false);
			}

			popupExit.SetActive (true);

			// Called while checkClick is still false so its guard lets it toggle the menu; setting
			// checkClick first would skip it.
			BtnSetting ();

			checkClick = true;
			shadowFloor.SetActive (true);
			shadowFloor.GetComponent<Animator> ().SetTrigger ("sunset");

			popupExit.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.6f);
			// The popup grows to full size and moves to the camera's x and y, so it lands where
			// the camera is looking.
			popupExit.transform.DOMove (new Vector2 (cam.position.x, cam.position.y), 0.7f).SetEase (Ease.OutBack).OnComplete (() => {
				checkClick = false;
			});
		}
	}
			
	public void BtnYesPopupExit(){
		controllerSound.Sound1 (1);
		// A failing ad call is swallowed so the quit sequence below still runs.
		try {
			MyAdvertisement.ShowFullNormal();
		} catch {
		}
		StartCoroutine (delayYesPopupExit ());
	}


	public void BtnNoPopupExit(){
		if (!checkClick) {
			controllerSound.Sound1 (1);

			checkClick = true;
			shadowFloor.GetComponent<Animator> ().SetTrigger ("dawn");
			shadowFloor.SetActive (false);

			// Shrinks the popup to 0 and moves it back onto the settings button almost at once,
			// the pose BtnExit animates from.
			popupExit.transform.DOScale (new Vector3 (0f, 0f, 0f), 0.01f);
			popupExit.transform.DOMove (btnSetting.transform.position, 0.01f).SetEase (Ease.InBack).OnComplete (() => {
				checkClick = false;
			});

			popupExit.SetActive (false);
		}
	}

	/// <summary>
	/// Fades the game shadow in, shows the thank-you object after 1 s and quits 1.5 s later;
	/// Application.Quit has no effect in the Unity editor.
	/// </summary>
	IEnumerator delayYesPopupExit(){
		shadowGame.SetActive (true);
		shadowGame.GetComponent<Animator> ().SetTrigger ("sunset");

		yield return new WaitForSeconds(1f);
		ThankYou.SetActive(true);
		yield return new WaitForSeconds(1.5f);

		Application.Quit ();
	}
}
