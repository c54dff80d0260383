/*
 * Writes player stats, store counts and level into UI texts. Start sets the localized market label
 * and, after 0.1 s, loads saved stats through Save and refreshes the stat and level texts;
 * UpdateUITextStore fills store counts only when something calls it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : Singleton<UIManager> {
	StatsManager statsManager;
	StoreManager storeManager;
	LevelManager levelManager;

	public Text[] txtStats;
	public Text[] txtCrop;
	public Text[] txtCattle;
	public Text[] txtHouse;

	public Text txtNumberLevel;

	public Text txtMarket;

	// Use this for initialization
	void Start () {
		statsManager = StatsManager.Instance;
		storeManager = StoreManager.Instance;
		levelManager = LevelManager.Instance;
		StartCoroutine (delayLoad ());
		if (Application.systemLanguage.ToString () == "Vietnamese") {
			txtMarket.text = "Chợ Quê";
		} else {
			txtMarket.text = "Market";
		}
	}

	IEnumerator delayLoad(){
		// Save.LoadStats runs only after this wait, and the texts are written after it so they
		// show the loaded values.
		yield return new WaitForSeconds (0.1f);

		Save.Instance.LoadStats ();
		UpdateUITextStats ();
		UpdateUITextLevel ();
	}

	public void UpdateUITextStats(){
		// Star, wood, stone and water show as current/limit, e.g. 40/100; gold shows as a plain
		// number.
		txtStats [0].text = "" + statsManager.numberStar + "/" + statsManager.numberStarUp;
		txtStats [1].text = "" + statsManager.numberGold;
		txtStats [2].text = "" + statsManager.numberWood + "/" + statsManager.numberWoodMax;
		txtStats [3].text = "" + statsManager.numberStone + "/" + statsManager.numberStoneMax;
		txtStats [4].text = "" + statsManager.numberWater + "/" + statsManager.numberWaterMax;

		// The storage caps are repeated on the house labels with a localized prefix.
		if (Application.systemLanguage.ToString () == "Vietnamese") {
			txtHouse [0].text = "Chứa: " + statsManager.numberWoodMax;
			txtHouse [1].text = "Chứa: " + statsManager.numberStoneMax;
			txtHouse [2].text = "Chứa: " + statsManager.numberWaterMax;
		} else {
			txtHouse [0].text = "Max: " + statsManager.numberWoodMax;
			txtHouse [1].text = "Max: " + statsManager.numberStoneMax;
			txtHouse [2].text = "Max: " + statsManager.numberWaterMax;
		}
	}

	/// <summary>
	/// Fixed mapping: txtCrop needs at least 10 entries and txtCattle at least 5, in the order
	/// below.
	/// </summary>
	public void UpdateUITextStore(){
		txtCrop [0].text = "" + storeManager.numberRice;
		txtCrop [1].text = "" + storeManager.numberPotato;
		txtCrop [2].text = "" + storeManager.numberCorn;
		txtCrop [3].text = "" + storeManager.numberTomato;
		txtCrop [4].text = "" + storeManager.numberPea;
		txtCrop [5].text = "" + storeManager.numberEggplant;
		txtCrop [6].text = "" + storeManager.numberPumpskin;
		txtCrop [7].text = "" + storeManager.numberStrawberry;
		txtCrop [8].text = "" + storeManager.numberWatermelon;
		txtCrop [9].text = "" + storeManager.numberCane;
		txtCattle [0].text = "" + storeManager.numberEgg;
		txtCattle [1].text = "" + storeManager.numberBeef;
		txtCattle [2].text = "" + storeManager.numberRabbitMeat;
		txtCattle [3].text = "" + storeManager.numberSheepMilk;
		txtCattle [4].text = "" + storeManager.numberPork;
	}

	public void UpdateUITextLevel(){
		txtNumberLevel.text = "" + levelManager.numberLevel;
	}
}
