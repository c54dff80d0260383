/*
 * Runs the popup for stocking a stable with animals. BtnPet picks the animal type, loads that
 * stable's prices through StableServices and fills the localized name, price and info texts.
 * BtnNumberPet changes the head count within a cap set by the player's level and refreshes the
 * total price and icons. BtnGrow charges gold through StatsManager, writes the chosen animal and
 * count into the stable object in listStable, starts its timer and saves it. idStable must be set
 * before BtnPet or BtnGrow runs, since both read the stable record by that id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Core.Services;

public class PopupStableController : Singleton<PopupStableController>{
	ControllerSound controllerSound;

	/// <summary>
	/// Price and harvest-time record of the stable at idStable; replaced by BtnPet and BtnGrow, and
	/// read by BtnNumberPet for the total price.
	/// </summary>
	Stable stable;
	StableServices stableServices;

	StatsManager statsManager;

	bool checkClick;
	float mouseTimer = 0f;

	/// <summary>
	/// Index into listStable of the stable this popup acts on; also the id passed to
	/// StableServices.
	/// </summary>
	public int idStable;

	/// <summary>
	/// Head count chosen in the popup; set back to 0 on exit and after a purchase, and to 1 by each
	/// BtnPet.
	/// </summary>
	public int numberPet;

	public int idStatusStable;

	/// <summary>
	/// Animal type 0 to 4; indexes the per-animal sprite arrays, the price and harvest fields, and
	/// the stable's child objects.
	/// </summary>
	public int idPet;

	public Transform cam;

	public GameObject popupStable;

	public GameObject shadowFloor;

	/// <summary>
	/// Its Image shows listSpriteBtnBuy[0] when the single-animal price is affordable and [1] when
	/// not, and its Button is enabled to match.
	/// </summary>
	public GameObject btnBuy;

	public Image popupStable_ImgStable;

	public Text popupStable_txtName;

	public Text popupStable_txtPrice;

	public Text popupStable_txtNumberPrice;

	public Text popupStable_txtInfo;

	/// <summary>
	/// Stable objects indexed by idStable; each needs StableManager, SpriteRenderer and TimeStable
	/// components and the child layout BtnGrow switches on.
	/// </summary>
	public GameObject[] listStable;

	public Sprite[] listSpriteStable;

	public Sprite[] listSpriteFence;

	public Sprite[] listSpriteBtnBuy;

	/// <summary>
	/// Three icon slots in the popup; the first numberPet of them are shown.
	/// </summary>
	public GameObject[] listPet;

	public Sprite[] listSpritePet;

	// Use this for initialization
	void Start () {
		controllerSound = ControllerSound.Instance;

		stable = new Stable ();
		stableServices = new StableServices ();

		statsManager = StatsManager.Instance;

		// BtnPet(0) runs half a second later, so the popup starts on animal 0 with a count of 1;
		// until then stable is an empty new Stable.
		StartCoroutine (delayLoad ());
	}

	IEnumerator delayLoad(){
		yield return new WaitForSeconds (0.5f);
		BtnPet (0);
	}

	public void BtnExit(){
		numberPet = 0;
		controllerSound.Sound1 (1);
		StartCoroutine (delayOffPopup ());
	}

	/// <summary>
	/// Buys numberPet animals of type idPet for the stable at idStable. The cost is count times
	/// unit price, e.g. 3 animals at 50 cost 150; when gold is short or the count is 0 nothing
	/// happens and the popup stays open.
	/// </summary>
	public void BtnGrow(){
		int value = 0;
		int timeEnd = 0;

		controllerSound.Sound1 (1);

		// Reloads the record so prices follow the current idStable.
		stable = stableServices.getStableByID (idStable);

		// Plays a sound per animal type, offset by 4: type 0 plays 4, type 4 plays 8.
		controllerSound.Sound2 (idPet + 4);

		// Picks unit price and harvest time for the type; any other idPet leaves both at 0.
		switch (idPet) {
		case 0:
			value = stable.Pricepet0;
			timeEnd = stable.Timeharvest0;
			break;
		case 1:
			value = stable.Pricepet1;
			timeEnd = stable.Timeharvest1;
			break;
		case 2:
			value = stable.Pricepet2;
			timeEnd = stable.Timeharvest2;
			break;
		case 3:
			value = stable.Pricepet3;
			timeEnd = stable.Timeharvest3;
			break;
		case 4:
			value = stable.Pricepet4;
			timeEnd = stable.Timeharvest4;
			break;
		}

		if (statsManager.numberGold >= numberPet * value && numberPet > 0) {
			// Takes the cost from stat 1, the stat numberGold was compared against, and adds
			// numberPet to stat 0.
			statsManager.MinusStats (1, numberPet * value);
			statsManager.AddStats (0, numberPet);

			// Marks the stable as stocked: status 1 with this type and count, and the type's
			// stable sprite.
			listStable [idStable].GetComponent<StableManager> ().idPet = idPet;
			listStable [idStable].GetComponent<StableManager> ().idStatusStable = 1;
			listStable [idStable].GetComponent<StableManager> ().numberPet = numberPet;
			listStable [idStable].GetComponent<SpriteRenderer> ().sprite = listSpriteStable [idPet];

			// Child 0 is the fence, switched on and given the type's fence sprite.
			listStable [idStable].transform.GetChild (0).gameObject.SetActive (true);
			listStable [idStable].transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite = listSpriteFence [idPet];
			// Animal children come in three groups of five, one per type, starting at children 2,
			// 7 and 12; e.g. type 3 with 2 animals turns on children 5 and 10.
			switch (numberPet) {
			case 1:
				listStable [idStable].transform.GetChild (idPet+2).gameObject.SetActive (true);
				break;
			case 2:
				listStable [idStable].transform.GetChild (idPet+2).gameObject.SetActive (true);
				listStable [idStable].transform.GetChild (idPet + 7).gameObject.SetActive (true);
				break;
			case 3:
				listStable [idStable].transform.GetChild (idPet+2).gameObject.SetActive (true);
				listStable [idStable].transform.GetChild (idPet + 7).gameObject.SetActive (true);
				listStable [idStable].transform.GetChild (idPet + 12).gameObject.SetActive (true);
				break;
			}

			// Timer fields are set before SaveTime so the saved timer uses this type and harvest
			// time; LoadTime then reads it back.
			listStable [idStable].GetComponent<TimeStable> ().timeEnd = timeEnd;
			listStable [idStable].GetComponent<TimeStable> ().idPet = idPet;
			listStable [idStable].GetComponent<TimeStable> ().SaveTime ();
			listStable [idStable].GetComponent<TimeStable> ().LoadTime ();

			// Persists the stable as active with the same status, type and count just written to
			// its StableManager.
			stableServices.SaveStableActived (idStable, true, true, listStable [idStable].GetComponent<StableManager> ().idStatusStable, idPet, numberPet);

			// The count is cleared only on success, before the popup closes.
			numberPet = 0;
			StartCoroutine(delayOffPopup());
		}
	}

	/// <summary>
	/// Selects animal type id, resets the count to 1 and fills the popup texts and buy button for
	/// that type.
	/// </summary>
	public void BtnPet(int id){
		controllerSound.Sound1 (1);
		idPet = id;
		numberPet = 0;
		// Hides every icon first; BtnNumberPet below shows the one for the new count.
		listPet [0].SetActive (false);
		listPet [1].SetActive (false);
		listPet [2].SetActive (false);
		// stable has to be loaded here, before BtnNumberPet, which prices the count from it.
		stable = stableServices.getStableByID (idStable);
		popupStable_ImgStable.sprite = listSpriteStable [id];
		popupStable_ImgStable.GetComponent<Image> ().SetNativeSize ();
		// From 0 this always yields 1, since every level cap allows at least one animal.
		BtnNumberPet (1);
		switch (id) {
		case 0:
			popupStable_txtNumberPrice.text = "" + stable.Pricepet0;
			// The buy button reflects only the single-animal price; BtnGrow checks the full total
			// again.
			if (statsManager.numberGold >= stable.Pricepet0) {
				btnBuy.GetComponent<Image> ().sprite = listSpriteBtnBuy [0];
				btnBuy.GetComponent<Button> ().enabled = true;
			} else {
				btnBuy.GetComponent<Image> ().sprite = listSpriteBtnBuy [1];
				btnBuy.GetComponent<Button> ().enabled = false;
			}

			// Texts follow the device system language: Vietnamese when it reports so, English for
			// any other language.
			if(Application.systemLanguage.ToString() == "Vietnamese"){
				popupStable_txtName.text = "Gà Mái Mơ";
				popupStable_txtPrice.text = "Giá Tiền:";
				popupStable_txtInfo.text = "Thời gian: 60s"+"\n"+"Thu hoạch: Trứng"+"\n"+"Thưởng: +1 K"+"\n";
			}else{
				popupStable_txtName.text = "Chicken";
				popupStable_txtPrice.text = "Price:";
				popupStable_txtInfo.text = "Time: 60s"+"\n"+"Items: Egg"+"\n"+"Bonus: +1 Exp";
			}
			break;

		case 1:
			popupStable_txtNumberPrice.text = "" + stable.Pricepet1;
			if (statsManager.numberGold >= stable.Pricepet1) {
				btnBuy.GetComponent<Image> ().sprite = listSpriteBtnBuy [0];
				btnBuy.GetComponent<Button> ().enabled = true;
			} else {
				btnBuy.GetComponent<Image> ().sprite = listSpriteBtnBuy [1];
				btnBuy.GetComponent<Button> ().enabled = false;
			}

			if(Application.systemLanguage.ToString() == "Vietnamese"){
				popupStable_txtName.text = "Bò Kobe";
				popupStable_txtPrice.text = "Giá Tiền:";
				popupStable_txtInfo.text = "Thời gian: 90s"+"\n"+"Thu hoạch: Sữa"+"\n"+"Thưởng: +2 K"+"\n";
			}else{
				popupStable_txtName.text = "Cow Kobe";
				popupStable_txtPrice.text = "Price:";
				popupStable_txtInfo.text = "Time: 90s"+"\n"+"Items: Milk"+"\n"+"Bonus: +2 Exp";
			}
			break;

		case 2:
			popupStable_txtNumberPrice.text = "" + stable.Pricepet2;
			if (statsManager.numberGold >= stable.Pricepet2) {
				btnBuy.GetComponent<Image> ().sprite = listSpriteBtnBuy [0];
				btnBuy.GetComponent<Button> ().enabled = true;
			} else {
				btnBuy.GetComponent<Image> ().sprite = listSpriteBtnBuy [1];
				btnBuy.GetComponent<Button> ().enabled = false;
			}

			if(Application.systemLanguage.ToString() == "Vietnamese"){
				popupStable_txtName.text = "Thỏ Xám";
				popupStable_txtPrice.text = "Giá Tiền:";
				popupStable_txtInfo.text = "Thời gian: 120s"+"\n"+"Thu hoạch: Thịt thỏ"+"\n"+"Thưởng: +3 K"+"\n";
			}else{
				popupStable_txtName.text = "Rabbit";
				popupStable_txtPrice.text = "Price:";
				popupStable_txtInfo.text = "Time: 120s"+"\n"+"Items: Rabbit meat"+"\n"+"Bonus: +3 Exp";
			}
			break;

		case 3:
			popupStable_txtNumberPrice.text = "" + stable.Pricepet3;
			if (statsManager.numberGold >= stable.Pricepet3) {
				btnBuy.GetComponent<Image> ().sprite = listSpriteBtnBuy [0];
				btnBuy.GetComponent<Button> ().enabled = true;
			} else {
				btnBuy.GetComponent<Image> ().sprite = listSpriteBtnBuy [1];
				btnBuy.GetComponent<Button> ().enabled = false;
			}

			if(Application.systemLanguage.ToString() == "Vietnamese"){
				popupStable_txtName.text = "Cừu";
				popupStable_txtPrice.text = "Giá Tiền:";
				popupStable_txtInfo.text = "Thời gian: 150s"+"\n"+"Thu hoạch: Lông cừu"+"\n"+"Thưởng: +4 K"+"\n";
			}else{
				popupStable_txtName.text = "Sheep";
				popupStable_txtPrice.text = "Price:";
				popupStable_txtInfo.text = "Time: 150s"+"\n"+"Items: Wool"+"\n"+"Bonus: +4 Exp";
			}
			break;

		case 4:
			popupStable_txtNumberPrice.text = "" + stable.Pricepet4;
			if (statsManager.numberGold >= stable.Pricepet4) {
				btnBuy.GetComponent<Image> ().sprite = listSpriteBtnBuy [0];
				btnBuy.GetComponent<Button> ().enabled = true;
			} else {
				btnBuy.GetComponent<Image> ().sprite = listSpriteBtnBuy [1];
				btnBuy.GetComponent<Button> ().enabled = false;
			}

			if(Application.systemLanguage.ToString() == "Vietnamese"){
				popupStable_txtName.text = "Lợn";
				popupStable_txtPrice.text = "Giá Tiền:";
				popupStable_txtInfo.text = "Thời gian: 180s"+"\n"+"Thu hoạch: Thịt lợn"+"\n"+"Thưởng: +5 K"+"\n";
			}else{
				popupStable_txtName.text = "Pig";
				popupStable_txtPrice.text = "Price:";
				popupStable_txtInfo.text = "Time: 180s"+"\n"+"Items: Pork"+"\n"+"Bonus: +5 Exp";
			}
			break;
		}
	}

	/// <summary>
	/// Moves the count by value, normally +1 or -1, within 0 and a level cap: 1 below level 17, 2
	/// from 17 to 26, 3 from 27 on. E.g. at level 20 with 2 animals, +1 leaves 2; -1 at 0 leaves 0.
	/// Then refreshes total price and icons.
	/// </summary>
	public void BtnNumberPet(int value){
		if (LevelManager.Instance.numberLevel < 17) {
			if (value > 0) {
				if (numberPet < 1) {
					numberPet += value;
				}
			} else {
				if (numberPet > 0) {
					numberPet += value;
				}
			}
		} else if (LevelManager.Instance.numberLevel >= 17 && LevelManager.Instance.numberLevel < 27) {
			if (value > 0) {
				if (numberPet < 2) {
					numberPet += value;
				}
			} else {
				if (numberPet > 0) {
					numberPet += value;
				}
			}
		} else {
			if (value > 0) {
				if (numberPet < 3) {
					numberPet += value;
				}
			} else {
				if (numberPet > 0) {
					numberPet += value;
				}
			}
		}

		// Total shown is count times unit price of the current type, read from the stable loaded
		// by BtnPet.
		switch (idPet) {
			case 0:
				popupStable_txtNumberPrice.text = "" + numberPet * stable.Pricepet0;
				break;
			case 1:
				popupStable_txtNumberPrice.text = "" + numberPet * stable.Pricepet1;
				break;
			case 2:
				popupStable_txtNumberPrice.text = "" + numberPet * stable.Pricepet2;
				break;
			case 3:
				popupStable_txtNumberPrice.text = "" + numberPet * stable.Pricepet3;
				break;
			case 4:
				popupStable_txtNumberPrice.text = "" + numberPet * stable.Pricepet4;
				break;
		}

		// Shows as many icon slots as animals, each with the current type's sprite.
		switch (numberPet) {
			case 0:
				listPet [0].gameObject.SetActive (false);
				listPet [1].gameObject.SetActive (false);
				listPet [2].gameObject.SetActive (false);
				break;
			case 1:
				listPet [0].gameObject.SetActive (true);
				listPet [1].gameObject.SetActive (false);
				listPet [2].gameObject.SetActive (false);
				listPet [0].GetComponent<Image> ().sprite = listSpritePet [idPet];
				break;
			case 2:
				listPet [0].gameObject.SetActive (true);
				listPet [1].gameObject.SetActive (true);
				listPet [2].gameObject.SetActive (false);
				listPet [0].GetComponent<Image> ().sprite = listSpritePet [idPet];
				listPet [1].GetComponent<Image> ().sprite = listSpritePet [idPet];
				break;
			case 3:
				listPet [0].gameObject.SetActive (true);
				listPet [1].gameObject.SetActive (true);
				listPet [2].gameObject.SetActive (true);
				listPet [0].GetComponent<Image> ().sprite = listSpritePet [idPet];
				listPet [1].GetComponent<Image> ().sprite = listSpritePet [idPet];
				listPet [2].GetComponent<Image> ().sprite = listSpritePet [idPet];
				break;
		}
	}

	IEnumerator delayAnim(){
		gameObject.GetComponent<Animator> ().enabled = true;
		yield return new WaitForSeconds (0.6f);
		gameObject.GetComponent<Animator> ().enabled = false;
	}

	/// <summary>
	/// Closes the popup. Camera follow goes back to 8 only once the guide is past step 10. The
	/// shadow gets the "dawn" trigger and stays active 0.2 s before being turned off.
	/// </summary>
	IEnumerator delayOffPopup(){
		if (!checkClick) {
			if (Guide.Instance.idStep > 10) {
				BitBenderGames.MobileTouchCamera.camFollowFactor = 8f;
			}
			shadowFloor.GetComponent<Animator> ().SetTrigger ("dawn");
			popupStable.SetActive (false);
			yield return new WaitForSeconds (0.2f);
			shadowFloor.SetActive (false);
		}
	}
}
