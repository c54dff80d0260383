/*
 * Tracks the player's level, unlocking scene objects and raising stat limits for each level
 * reached. On start it waits briefly, loads the saved level, then replays LoadDataLevel for every
 * level from 1 up to numberLevel. This rebuilds the cumulative stat increases and reactivates the
 * unlocked objects. LevelUp spends stars, advances the level, applies only the new level's data,
 * refreshes the UI and saves. All stat changes are made additively on the shared StatsManager
 * instance.
 */
using UnityEngine;
using System.Collections;

public class LevelManager : Singleton<LevelManager> {
	public int numberLevel;
	public GameObject effectLevelUp;
	public Transform cam;
	public GameObject[] listPopupFieldSeed, listPopupFieldSeedShadow, listPopupFactory, listPopupFactoryShadow, listPopupStable, listPopupStableShadow;
	public GameObject[] listLandFactory, listStable, listFieldUpdate;
	ControllerSound controllerSound;
	StatsManager statsManager;
	HomeManager homeManager;
	Save save;
	void Start(){
		controllerSound = ControllerSound.Instance;
		statsManager = StatsManager.Instance;
		homeManager = HomeManager.Instance;
		save = Save.Instance;
		StartCoroutine(delayLoad());
	}
	/// <summary>
	/// Levels are applied in ascending order because each LoadDataLevel call adds to the stats;
	/// applying any level twice would double its increase.
	/// </summary>
	IEnumerator delayLoad(){
		yield return new WaitForSeconds(0.1f);
		save.LoadLevel();
		// When numberLevel is 0, the loop body never runs and nothing is unlocked.
		for (int i = 1; i <= numberLevel; i++) {
			LoadDataLevel(i);
		}
	}
	public void LevelUp(){
		// Below the star threshold the call does nothing at all.
		if (statsManager.numberStar >= statsManager.numberStarUp) {
			// Any exception from the ad call is swallowed so the level-up still completes.
			try{
				MyAdvertisement.ShowFullNormal ();
			}catch (System.Exception){}
			Instantiate(effectLevelUp.gameObject, new Vector3(cam.position.x, cam.position.y, 0f), Quaternion.identity);
			controllerSound.Sound3 (14);
			numberLevel++;
			// Stars are deducted using the current threshold before LoadDataLevel raises it for
			// the next level.
			statsManager.MinusStats (0, statsManager.numberStarUp);
			LoadDataLevel (numberLevel);
			UIManager.Instance.UpdateUITextLevel ();
			homeManager.OnPopupLevel ();
			save.SaveLevel ();
		}
	}
	public void LoadDataLevel(int value){
		// Each level adds value × 10 to the star threshold and to the wood, stone and water
		// maximums. Reaching level 3 therefore adds 10 + 20 + 30 = 60 in total over the starting
		// values.
		statsManager.numberStarUp += value * 10;
		statsManager.numberWoodMax += value * 10;
		statsManager.numberStoneMax += value * 10;
		statsManager.numberWaterMax += value * 10;
		// Levels with no case here (11, 12, 14, 16, and 18 and above) only raise the stats. Each
		// unlocked popup is shown and its shadow counterpart hidden. Level 4 uses
		// listLandFactory[9], and level 9 uses listLandFactory[10].
		switch (value) {
		case 1:
			listLandFactory [0].SetActive (true);listLandFactory [1].SetActive (true);listLandFactory [2].SetActive (true);
			listPopupFactory [0].SetActive (true);
			listPopupFactoryShadow [0].SetActive (false);
			listPopupFactory [1].SetActive (true);
			listPopupFactoryShadow [1].SetActive (false);
			listPopupFactory [2].SetActive (true);
			listPopupFactoryShadow [2].SetActive (false);
			listPopupStable [0].SetActive (true);
			listPopupStableShadow [0].SetActive (false);
			listPopupFieldSeed [0].SetActive (true);
			listPopupFieldSeedShadow [0].SetActive (false);
			listPopupFieldSeed [1].SetActive (true);
			listPopupFieldSeedShadow [1].SetActive (false);
			listStable [0].SetActive (true);
			break;
		case 2:
			listLandFactory [3].SetActive (true);
			listPopupStable [1].SetActive (true);
			listPopupStableShadow [1].SetActive (false);
			listPopupFieldSeed [2].SetActive (true);
			listPopupFieldSeedShadow [2].SetActive (false);
			listStable [1].SetActive (true);
			break;
		case 3:
			listLandFactory [4].SetActive (true);
			listPopupStable [2].SetActive (true);
			listPopupStableShadow [2].SetActive (false);
			listPopupFieldSeed [3].SetActive (true);
			listPopupFieldSeedShadow [3].SetActive (false);
			listStable [2].SetActive (true);
			break;
		case 4:
			listLandFactory [9].SetActive (true);
			listPopupStable [3].SetActive (true);
			listPopupStableShadow [3].SetActive (false);
			listPopupFieldSeed [4].SetActive (true);
			listPopupFieldSeedShadow [4].SetActive (false);
			listStable [3].SetActive (true);
			break;
		case 5:
			listLandFactory [5].SetActive (true);
			listPopupStable [4].SetActive (true);
			listPopupStableShadow [4].SetActive (false);
			listPopupFieldSeed [5].SetActive (true);
			listPopupFieldSeedShadow [5].SetActive (false);
			listStable [4].SetActive (true);
			break;
		case 6:
			listLandFactory [6].SetActive (true);
			listPopupFieldSeed [6].SetActive (true);
			listPopupFieldSeedShadow [6].SetActive (false);
			listPopupFactory [3].SetActive (true);
			listPopupFactoryShadow [3].SetActive (false);
			break;
		case 7:
			listLandFactory [7].SetActive (true);
			listPopupFieldSeed [7].SetActive (true);
			listPopupFieldSeedShadow [7].SetActive (false);
			break;
		case 8:
			listLandFactory [8].SetActive (true);
			listPopupFieldSeed [8].SetActive (true);
			listPopupFieldSeedShadow [8].SetActive (false);
			break;
		case 9:
			listLandFactory [10].SetActive (true);
			listPopupFieldSeed [9].SetActive (true);
			listPopupFieldSeedShadow [9].SetActive (false);
			break;
		case 10:
			listPopupFactory [4].SetActive (true);
			listPopupFactoryShadow [4].SetActive (false);
			break;
		case 13:
			listFieldUpdate [0].SetActive (true);
			listFieldUpdate [1].SetActive (true);
			listFieldUpdate [2].SetActive (true);
			break;
		case 15:
			listFieldUpdate [3].SetActive (true);
			listFieldUpdate [4].SetActive (true);
			listFieldUpdate [5].SetActive (true);
			break;
		case 17:
			listFieldUpdate [6].SetActive (true);
			listFieldUpdate [7].SetActive (true);
			listFieldUpdate [8].SetActive (true);
			break;
		}
	}
	public void BtnPopupLevel(){
		controllerSound.Sound1 (1);
		// The click sound always plays, but the popup opens only once the guide step is past 10.
		if (Guide.Instance.idStep > 10) {
			StartCoroutine (homeManager.delayOnPopup ());
		}
	}
	public void BtnExitPopup(){
		controllerSound.Sound1 (1);
		// Closing does not check the guide step.
		StartCoroutine (homeManager.delayOffPopup ());
	}
}
