/*
 * Holds the player's currencies and resources, indexed 0 to 6 by AddStats and MinusStats. After
 * each change it refreshes the UI text and saves. Loading is deferred 0.1 s after Start, and a
 * star total reaching numberStarUp triggers a level up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StatsManager : Singleton<StatsManager> {

	private UIManager uIManager;
	private Save save;

	public int numberStar;
	public int numberGold;
	public int numberWood;
	public int numberStone;
	public int numberWater;
	public int numberOil;

	public int numberStarUp;
	public int numberWoodMax;
	public int numberStoneMax;
	public int numberWaterMax;

	public GameObject effectBtnLevel;
	
	void Start () {
		uIManager = UIManager.Instance;
		save = Save.Instance;
		StartCoroutine(delayLoad());
	}

	/// <summary>
	/// Waits 0.1 s before Save.LoadStats. The level button effect is shown or hidden according to
	/// HomeManager.checkUpdate.
	/// </summary>
	IEnumerator delayLoad() {
		yield return new WaitForSeconds(0.1f);
		save.LoadStats();
		if (HomeManager.Instance.checkUpdate) {
			effectBtnLevel.SetActive(true);
		}else {
			effectBtnLevel.SetActive(false);
		}
	}

	public void AddStats(int id, int value) {
		switch (id)
		{
			case 0:
				numberStar += value;
				// Checked after every star gain. While the total stays at or above numberStarUp,
				// each further star calls LevelUp again unless LevelUp changes those values.
				if (numberStar >= numberStarUp) {
					LevelManager.Instance.LevelUp();
				}
				break;
			case 1:
				numberGold += value;
				break;
			case 2:
				// Wood, stone and water clamp at their max, so 90 wood plus 20 with a max of 100
				// gives 100.
				if (numberWood + value < numberWoodMax) {
					numberWood += value;
				}else {
					numberWood = numberWoodMax;
				}
				break;
			case 3:
				if (numberStone + value < numberStoneMax) {
					numberStone += value;
				}else {
					numberStone = numberStoneMax;
				}
				break;
			case 4:
				if (numberWater + value < numberWaterMax) {
					numberWater += value;
				}else {
					numberWater = numberWaterMax;
				}
				break;
			case 5:
				numberGold += value;
				break;
			case 6:
				numberOil += value;
				break;
		}

		uIManager.UpdateUITextStats();
		save.SaveStats();
	}
	/// <summary>
	/// Ids match AddStats. No cap or floor is applied here.
	/// </summary>
	public void MinusStats(int id, int value) {
		switch (id)
		{
			case 0:
				numberStar -= value;
				break;
			case 1:
				numberGold -= value;
				break;
			case 2:
				numberWood -= value;
				break;
			case 3:						
				numberStone -= value;
				break;
			case 4:
				numberWater -= value;
				break;
			case 5:
				numberGold -= value;
				break;
			case 6:
				numberOil -= value;
				break;
		}

		uIManager.UpdateUITextStats();
		save.SaveStats();
	}

	/// <summary>
	/// Sets the guide to step 20, adds 1000 to stats 0 to 5 and adds 100 to store items 0 to 20.
	/// </summary>
	public void Test() {
		Guide.Instance.idStep = 20;
		for (int i = 0; i < 21; i++)
		{
			if (i < 6) {
				AddStats(i, 1000);
			}
			StoreManager.Instance.AddStore(i, 100);
		}	
	}

	public void Test1() {
		AddStats(6, 100);
	}
}
