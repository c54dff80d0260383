/*
 * Keeps the counts of stored crops (ids 0-9), products (10-14), fruits (15-17) and tools (18-21).
 * Every change is saved and shown. On start, after a short delay, the saved store is loaded. The
 * market popup sells all of one crop, product or fruit for gold and buys one tool for gold; it
 * opens after the tutorial and at its step 7, whose first sale moves the tutorial on to step 9.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Holds one count field per item id 0-21, reached by id through AddStore and GetStore. Each change
/// to a count saves the store and refreshes both the store UI and the market texts. Selling turns a
/// whole stack into gold at listPriceSell, and buying adds one tool for gold at listPriceBuy, so
/// the market popup's buttons move value between these counts and the gold in StatsManager.
/// </summary>
public class StoreManager : Singleton<StoreManager> {

	private UIManager uIManager;
	private Save save;
	private StatsManager statsManager;
	private ControllerSound controllerSound;

	bool checkClick;

	public int numberRice;
	public int numberPotato;
	public int numberCorn;
	public int numberTomato;
	public int numberPea;
	public int numberEggplant;
	public int numberPumpskin;
	public int numberStrawberry;
	public int numberWatermelon;
	public int numberCane;

	public int numberEgg;
	public int numberBeef;
	public int numberRabbitMeat;
	public int numberSheepMilk;
	public int numberPork;

	public int numberFruit0;
	public int numberFruit1;
	public int numberFruit2;

	public int numberAxe;
	public int numberExplosives;
	public int numberBasket;
	public int numberSaw;

	// Gold for one item: listPriceSell by ids 0-17, listPriceBuy by ids 18-21.
	public int[] listPriceSell = {10, 15, 20, 25, 30, 35, 40, 45, 50, 55, 30, 60, 90, 120, 150, 20, 25, 30};
	/// <summary>
	/// Indexed by id - 18, so 21, the saw, costs 50.
	/// </summary>
	public int[] listPriceBuy = {20, 30, 20, 50};

	public GameObject shadowFloor;
	public GameObject popupMarket;
	public GameObject[] listPopup;

	// The market's counts, one per item id 0-21.
	public Text[] txtNumberItem;

	void Start () {
		uIManager = UIManager.Instance;
		save = Save.Instance;
		statsManager = StatsManager.Instance;
		controllerSound = ControllerSound.Instance;
		// The counts stay at zero until delayLoad loads them after 0.1 s.
		StartCoroutine(delayLoad());
	}

	IEnumerator delayLoad() {
		yield return new WaitForSeconds(0.1f);
		save.LoadStore();
		uIManager.UpdateUITextStore();
		UpdateTextMarket();
	}

	/// <summary>
	/// A negative value subtracts, and nothing keeps counts at or above zero. An unknown id changes
	/// no count but still saves and refreshes.
	/// </summary>
	public void AddStore(int id, int value) {
		switch (id)
		{
			case 0: numberRice += value; break;
			case 1: numberPotato += value; break;
			case 2: numberCorn += value; break;
			case 3: numberTomato += value; break;
			case 4: numberPea += value; break;
			case 5: numberEggplant += value; break;
			case 6: numberPumpskin += value; break;
			case 7: numberStrawberry += value; break;
			case 8: numberWatermelon += value; break;
			case 9: numberCane += value; break;
			case 10: numberEgg += value; break;
			case 11: numberBeef += value; break;
			case 12: numberRabbitMeat += value; break;
			case 13: numberSheepMilk += value; break;
			case 14: numberPork += value; break;
			case 15: numberFruit0 += value; break;
			case 16: numberFruit1 += value; break;
			case 17: numberFruit2 += value; break;
			case 18: numberAxe += value; break;
			case 19: numberExplosives += value; break;
			case 20: numberBasket += value; break;
			case 21: numberSaw += value; break;
		}

		save.SaveStore();
		uIManager.UpdateUITextStore();
		UpdateTextMarket();
	}

	public void MinusStore(int id, int value) {
		AddStore(id, -value);
	}

	/// <summary>
	/// Returns 0 for an id outside 0-21.
	/// </summary>
	int GetStore(int id) {
		switch (id)
		{
			case 0: return numberRice;
			case 1: return numberPotato;
			case 2: return numberCorn;
			case 3: return numberTomato;
			case 4: return numberPea;
			case 5: return numberEggplant;
			case 6: return numberPumpskin;
			case 7: return numberStrawberry;
			case 8: return numberWatermelon;
			case 9: return numberCane;
			case 10: return numberEgg;
			case 11: return numberBeef;
			case 12: return numberRabbitMeat;
			case 13: return numberSheepMilk;
			case 14: return numberPork;
			case 15: return numberFruit0;
			case 16: return numberFruit1;
			case 17: return numberFruit2;
			case 18: return numberAxe;
			case 19: return numberExplosives;
			case 20: return numberBasket;
			case 21: return numberSaw;
		}
		return 0;
	}

	void UpdateTextMarket() {
		// Text index i shows item id i; any text past index 21 shows 0.
		for (int i = 0; i < txtNumberItem.Length; i++) {
			txtNumberItem [i].text = "" + GetStore(i);
		}
	}

	public void BtnShowMarket() {
		// Opens only when not already shown, either after the tutorial or at its step 7. Other
		// popups in listPopup are hidden first.
		if (!popupMarket.activeSelf && (Guide.Instance.idStep > 10 || Guide.Instance.idStep == 7)) {
			for (int i = 0; i < listPopup.Length; i++) {
				listPopup [i].SetActive (false);
			}
			controllerSound.Sound1 (1);
			StartCoroutine(delayOnPopup(popupMarket));
		}
	}

	public void BtnExitMarket() {
		controllerSound.Sound1 (1);
		StartCoroutine(delayOffPopup(popupMarket));
	}

	public void BtnSell(int id) {
		// A sale always sells the whole stack.
		int count = GetStore(id);
		if (count > 0) {
			controllerSound.Sound1 (2);
			// Gold is added before the stack is removed, which saves the store and refreshes the
			// texts.
			statsManager.AddStats(1, count * listPriceSell [id]);
			MinusStore(id, count);
			if (Guide.Instance.idStep == 7) {
				// The first sale at tutorial step 7 moves the tutorial to step 9, skipping step 8.
				Guide.Instance.idStep = 9;
				Guide.Instance.StepGuide();
			}
		} else {
			controllerSound.Sound1 (3);
		}
	}

	public void BtnBuy(int id) {
		// id must be 18-21, or the price lookup throws. The saw (21) also needs level 12.
		if (statsManager.numberGold >= listPriceBuy [id - 18] && (id != 21 || LevelManager.Instance.numberLevel >= 12)) {
			controllerSound.Sound1 (2);
			statsManager.MinusStats(1, listPriceBuy [id - 18]);
			AddStore(id, 1);
		} else {
			controllerSound.Sound1 (3);
		}
	}

	IEnumerator delayOnPopup(GameObject popup){
		if (!checkClick) {
			checkClick = true;
			// Camera follow is turned off while the popup is open; delayOffPopup turns it back on
			// only after tutorial step 10.
			BitBenderGames.MobileTouchCamera.camFollowFactor = 0f;
			popup.transform.DOScale (new Vector3 (0f, 0f, 0f), 0f);
			shadowFloor.SetActive (true);
			shadowFloor.GetComponent<Animator> ().SetTrigger ("sunset");
			popup.SetActive (true);
			popup.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.6f).SetEase (Ease.OutBack);
			// checkClick blocks a second open for 0.5 s, just before the 0.6 s tween ends.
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
		// The shadow stays active for 0.2 s so the "dawn" animation can play before it is hidden.
		yield return new WaitForSeconds (0.2f);
		shadowFloor.SetActive (false);
	}
}
