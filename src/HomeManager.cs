/*
 * Drives the main house on the map: it shows the house sprite for its level, opens an animated
 * popup when the house is tapped, fills that popup with localized text for the player's level, and
 * performs the two house upgrades. Start caches the shared singletons and, after a short delay,
 * restores the house sprite. A tap runs OnMouseUp, then OnPopupLevel, then UpdateDataPopup and
 * delayOnPopup, and delayOnPopup calls CheckUpdate to set the requirement ticks and the
 * checkUpdate flag. BtnLevelUp reads that flag, spends resources, raises numberLevelHome, reruns
 * CheckUpdate and saves. delayOffPopup closes the popup and sets the camera follow factor back to
 * 8.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using BitBenderGames;

public class HomeManager : Singleton<HomeManager> {
	private ControllerSound controllerSound;
	private StatsManager statsManager;
	private LevelManager levelManager;
	private Save save;
	/// <summary>
	/// Screen position recorded in OnMouseDown, so OnMouseUp can tell a tap from a drag.
	/// </summary>
	private Vector3 mousePos;
	/// <summary>
	/// True only while the next house upgrade's level, gold and oil requirements are all met.
	/// CheckUpdate sets it and BtnLevelUp reads it and clears it after an upgrade.
	/// </summary>
	public bool checkUpdate;
	/// <summary>
	/// Re-entry guard: delayOnPopup holds it true for 0.5 s while the popup opens, and
	/// delayOffPopup does nothing while it is set.
	/// </summary>
	public bool checkClick;
	/// <summary>
	/// House level, used as 1, 2 or 3 in the switches below. Level n uses listSpriteHome[n - 1].
	/// </summary>
	public int numberLevelHome;
	public Transform cam;
	public Text popupLevel_TxtName;
	public Text popupLevel_TxtNewUpdate;
	public Text popupLevel_TxtNumberLevelUpdate;
	public Text popupLevel_TxtNewUpdate0;
	public Text popupLevel_TxtNewUpdate1;
	public Text popupLevel_TxtNewUpdate2;
	public Text popupLevel_TxtWood;
	public Text popupLevel_TxtStone;
	public Text popupLevel_TxtWater;
	public Text txtTitle;
	public Text txtLevel;
	public Text txtNumberLevel;
	public Text txtNumberGold;
	public Text txtNumberOil;
	/// <summary>
	/// Requirement ticks for player level, gold and oil. Each one gets listSpriteTick[0] when its
	/// requirement is met and listSpriteTick[1] when it is not.
	/// </summary>
	public Image tick0, tick1, tick2;
	public Sprite[] listSpriteTick;
	/// <summary>
	/// One sprite per house level, indexed 0 to 2. Both the world SpriteRenderer and the popup icon
	/// use it.
	/// </summary>
	public Sprite[] listSpriteHome;
	public GameObject inforLevel, inforUpHome;
	public GameObject popupLevel_iconHome, popupLevel;
	public GameObject popupLevel_effectUpdate1, popupLevel_effectUpdate2;
	public GameObject shadowFloor;
	public GameObject effectUpdate;
	/// <summary>
	/// Index 0 is the button for the upgrade to house level 2, and index 1 is the button for level
	/// 3. The matching entries of popupLevel_btnUpdateHomeLock are the locked versions.
	/// </summary>
	public GameObject[] popupLevel_btnUpdateHome;
	public GameObject[] popupLevel_btnUpdateHomeLock;
	/// <summary>
	/// Other popups that are hidden whenever this one is opened.
	/// </summary>
	public GameObject[] listPopup;
	void Start(){
		controllerSound = ControllerSound.Instance;
		statsManager = StatsManager.Instance;
		levelManager = LevelManager.Instance;
		save = Save.Instance;
		StartCoroutine (loadStart ());
	}
	/// <summary>
	/// The sprite is chosen from numberLevelHome as it stands after save.LoadLevel returns,
	/// following a 0.1 s wait. A value outside 1 to 3 leaves the sprite unchanged.
	/// </summary>
	IEnumerator loadStart(){
		yield return new WaitForSeconds (0.1f);
		save.LoadLevel ();
		switch (numberLevelHome) {
		case 1:
			gameObject.GetComponent<SpriteRenderer> ().sprite = listSpriteHome [0];
			break;
		case 2:
			gameObject.GetComponent<SpriteRenderer> ().sprite = listSpriteHome [1];
			break;
		case 3:
			gameObject.GetComponent<SpriteRenderer> ().sprite = listSpriteHome [2];
			// At house level 3 the second child is also shown. BtnLevelUp does the same when it
			// upgrades to 3.
			gameObject.transform.GetChild (1).gameObject.SetActive (true);
			break;
		}
	}
	void OnMouseDown(){
		mousePos = Input.mousePosition;
	}
	/// <summary>
	/// Counts as a tap only if the release is not over a UI element for pointer 0 and the pointer
	/// moved less than 15 px on each axis. For example, a 20 px horizontal drag is treated as a
	/// camera pan and ignored.
	/// </summary>
	void OnMouseUp(){
		if (!EventSystem.current.IsPointerOverGameObject (0)) {
			if (Mathf.Abs (Input.mousePosition.x - mousePos.x) < 15f) {
				if (Mathf.Abs (Input.mousePosition.y - mousePos.y) < 15f) {
					controllerSound.Sound1 (3);
					// The press animation and sound play on every tap. The popup opens only once
					// the guide has passed step 10.
					StartCoroutine (delayAnim ());
					if (Guide.Instance.idStep > 10) {
						OnPopupLevel ();
						for (int i = 0; i < listPopup.Length; i++) {
							listPopup [i].SetActive (false);
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Opens only if the popup is not already active and the guide step is above 10. The camera
	/// follow factor is set to 0 before the popup's data is filled and its open animation starts.
	/// </summary>
	public void OnPopupLevel(){
		if (!popupLevel.activeSelf && Guide.Instance.idStep > 10) {
			MobileTouchCamera.camFollowFactor = 0f;
			if (Guide.Instance.idStep > 10) {
				for (int i = 0; i < listPopup.Length; i++) {
					listPopup [i].SetActive (false);
				}
				UpdateDataPopup ();
				StartCoroutine (delayOnPopup ());
			}
		}
	}
	/// <summary>
	/// Chooses Vietnamese text when the system language is Vietnamese and English text for every
	/// other language. It writes the title, the current player level, and the wood, stone and water
	/// capacities from StatsManager. It then writes three lines listing what the current player
	/// level unlocks. A level without a case, such as 0 or 32, leaves all three lines as they were.
	/// </summary>
	public void UpdateDataPopup(){
		if (Application.systemLanguage.ToString () == "Vietnamese") {
			popupLevel_TxtName.text = "Nhà Chính";
			popupLevel_TxtNewUpdate.text = "Cập Nhật Cấp Độ:";
			popupLevel_TxtNumberLevelUpdate.text = string.Empty + levelManager.numberLevel;
			popupLevel_TxtWood.text = "Chứa: " + statsManager.numberWoodMax;
			popupLevel_TxtStone.text = "Chứa: " + statsManager.numberStoneMax;
			popupLevel_TxtWater.text = "Chứa: " + statsManager.numberWaterMax;
			// Levels 1 to 31 each have their own unlock text. An unused line is set to an empty
			// string so text from an earlier level does not remain.
			switch (LevelManager.Instance.numberLevel) {
			case 1:
				popupLevel_TxtNewUpdate0.text = "+ Lúa, Khoai tây";
				popupLevel_TxtNewUpdate1.text = "+ Chuồng gà";
				popupLevel_TxtNewUpdate2.text = "+ Nhà máy";
				break;
			case 2:
				popupLevel_TxtNewUpdate0.text = "+ Ngô";
				popupLevel_TxtNewUpdate1.text = "+ Chuồng bò";
				popupLevel_TxtNewUpdate2.text = "+ Khu đất trống";
				break;
			case 3:
				popupLevel_TxtNewUpdate0.text = "+ Cà chua";
				popupLevel_TxtNewUpdate1.text = "+ Chuồng thỏ ";
				popupLevel_TxtNewUpdate2.text = "+ Khu đất trống";
				break;
			case 4:
				popupLevel_TxtNewUpdate0.text = "+ Hạt đậu";
				popupLevel_TxtNewUpdate1.text = "+ Chuồng cừu";
				popupLevel_TxtNewUpdate2.text = "+ Khu đất trống";
				break;
			case 5:
				popupLevel_TxtNewUpdate0.text = "+ Cà tím";
				popupLevel_TxtNewUpdate1.text = "+ Chuồng heo";
				popupLevel_TxtNewUpdate2.text = "+ Khu đất trống";
				break;
			case 6:
				popupLevel_TxtNewUpdate0.text = "+ Bí ngô";
				popupLevel_TxtNewUpdate1.text = "+ Khu đất trống";
				popupLevel_TxtNewUpdate2.text = "+ Mỏ vàng";
				break;
			case 7:
				popupLevel_TxtNewUpdate0.text = "+ Dâu tây";
				popupLevel_TxtNewUpdate1.text = "+ Khu đất trống";
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 8:
				popupLevel_TxtNewUpdate0.text = "+ Dưa hấu";
				popupLevel_TxtNewUpdate1.text = "+ Khu đất trống";
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 9:
				popupLevel_TxtNewUpdate0.text = "+ Mía tím";
				popupLevel_TxtNewUpdate1.text = "+ Khu đất trống";
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 10:
				popupLevel_TxtNewUpdate0.text = "+ Chuồng mới ";
				popupLevel_TxtNewUpdate1.text = "+ Nhà máy dầu";
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 11:
				popupLevel_TxtNewUpdate0.text = "+ Nhà chính cấp 2";
				popupLevel_TxtNewUpdate1.text = "+ Thu hoạch cây ăn quả";
				popupLevel_TxtNewUpdate2.text = "+ Nâng cấp nhà máy";
				break;
			case 12:
				popupLevel_TxtNewUpdate0.text = "+ Nhà máy gỗ cấp 2";
				popupLevel_TxtNewUpdate1.text = "+ Cửa hàng: Cưa";
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 13:
				popupLevel_TxtNewUpdate0.text = "+ Nhà máy đá cấp 2";
				popupLevel_TxtNewUpdate1.text = "+ Mở 3 ô đất";
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 14:
				popupLevel_TxtNewUpdate0.text = "+ Nhà máy nước cấp 2";
				popupLevel_TxtNewUpdate1.text = string.Empty;
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 15:
				popupLevel_TxtNewUpdate0.text = "+ Nhà máy vàng cấp 2";
				popupLevel_TxtNewUpdate1.text = "+ Mở 3 ô đất";
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 16:
				popupLevel_TxtNewUpdate0.text = "+ Nhà máy dầu cấp 2";
				popupLevel_TxtNewUpdate1.text = string.Empty;
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 17:
				popupLevel_TxtNewUpdate0.text = "+ Số lượng gà: 2";
				popupLevel_TxtNewUpdate1.text = "+ Mở 3 ô đất";
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 18:
				popupLevel_TxtNewUpdate0.text = "+ Số lượng bò: 2";
				popupLevel_TxtNewUpdate1.text = string.Empty;
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 19:
				popupLevel_TxtNewUpdate0.text = "+ Số lượng thỏ: 2";
				popupLevel_TxtNewUpdate1.text = string.Empty;
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 20:
				popupLevel_TxtNewUpdate0.text = "+ Số lượng cừu: 2";
				popupLevel_TxtNewUpdate1.text = string.Empty;
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 21:
				popupLevel_TxtNewUpdate0.text = "+ Số lượng lợn: 2";
				popupLevel_TxtNewUpdate1.text = "+ Nhà chính cấp 3";
				popupLevel_TxtNewUpdate2.text = "+ Nâng cấp nhà máy";
				break;
			case 22:
				popupLevel_TxtNewUpdate0.text = "+ Nhà máy gỗ cấp 3";
				popupLevel_TxtNewUpdate1.text = string.Empty;
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 23:
				popupLevel_TxtNewUpdate0.text = "+ Nhà máy đá cấp 3";
				popupLevel_TxtNewUpdate1.text = string.Empty;
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 24:
				popupLevel_TxtNewUpdate0.text = "+ Nhà máy nước cấp 3";
				popupLevel_TxtNewUpdate1.text = string.Empty;
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 25:
				popupLevel_TxtNewUpdate0.text = "+ Nhà máy vàng cấp 3";
				popupLevel_TxtNewUpdate1.text = string.Empty;
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 26:
				popupLevel_TxtNewUpdate0.text = "+ Nhà máy dầu cấp 3";
				popupLevel_TxtNewUpdate1.text = string.Empty;
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 27:
				popupLevel_TxtNewUpdate0.text = "+ Số lượng gà: 3";
				popupLevel_TxtNewUpdate1.text = string.Empty;
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 28:
				popupLevel_TxtNewUpdate0.text = "+ Số lượng bò: 3";
				popupLevel_TxtNewUpdate1.text = string.Empty;
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 29:
				popupLevel_TxtNewUpdate0.text = "+ Số lượng thỏ: 3";
				popupLevel_TxtNewUpdate1.text = string.Empty;
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 30:
				popupLevel_TxtNewUpdate0.text = "+ Số lượng cừu: 3";
				popupLevel_TxtNewUpdate1.text = string.Empty;
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 31:
				popupLevel_TxtNewUpdate0.text = "+ Số lượng lợn: 3";
				break;
			}
		} else {
			popupLevel_TxtName.text = "Main House";
			popupLevel_TxtNewUpdate.text = "New Update Level:";
			popupLevel_TxtNumberLevelUpdate.text = string.Empty + levelManager.numberLevel;
			popupLevel_TxtWood.text = "Max: " + statsManager.numberWoodMax;
			popupLevel_TxtStone.text = "Max: " + statsManager.numberStoneMax;
			popupLevel_TxtWater.text = "Max: " + statsManager.numberWaterMax;
			// Same level table as the Vietnamese branch above, with English text. Both branches
			// must be edited together to keep them matching.
			switch (LevelManager.Instance.numberLevel) {
			case 1:
				popupLevel_TxtNewUpdate0.text = "+ Rice, Potato";
				popupLevel_TxtNewUpdate1.text = "+ Hencoop";
				popupLevel_TxtNewUpdate2.text = "+ Factory";
				break;
			case 2:
				popupLevel_TxtNewUpdate0.text = "+ Corn";
				popupLevel_TxtNewUpdate1.text = "+ Cowshed";
				popupLevel_TxtNewUpdate2.text = "+ New land";
				break;
			case 3:
				popupLevel_TxtNewUpdate0.text = "+ Tomato";
				popupLevel_TxtNewUpdate1.text = "+ Rabbit cage";
				popupLevel_TxtNewUpdate2.text = "+ New land";
				break;
			case 4:
				popupLevel_TxtNewUpdate0.text = "+ Pea";
				popupLevel_TxtNewUpdate1.text = "+ Sheepcage";
				popupLevel_TxtNewUpdate2.text = "+ New land";
				break;
			case 5:
				popupLevel_TxtNewUpdate0.text = "+ Eggplant";
				popupLevel_TxtNewUpdate1.text = "+ Pigsty";
				popupLevel_TxtNewUpdate2.text = "+ New land";
				break;
			case 6:
				popupLevel_TxtNewUpdate0.text = "+ Pumpkin";
				popupLevel_TxtNewUpdate1.text = "+ New land";
				popupLevel_TxtNewUpdate2.text = "+ Gold factory";
				break;
			case 7:
				popupLevel_TxtNewUpdate0.text = "+ Strawberry";
				popupLevel_TxtNewUpdate1.text = "+ New land";
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 8:
				popupLevel_TxtNewUpdate0.text = "+ Watermelon";
				popupLevel_TxtNewUpdate1.text = "+ New land";
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 9:
				popupLevel_TxtNewUpdate0.text = "+ Cane";
				popupLevel_TxtNewUpdate1.text = "+ New land";
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 10:
				popupLevel_TxtNewUpdate0.text = "+ New stable";
				popupLevel_TxtNewUpdate1.text = "+ Oil Factory";
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 11:
				popupLevel_TxtNewUpdate0.text = "+ Main Home 2";
				popupLevel_TxtNewUpdate1.text = "+ Harvest fruit tree";
				popupLevel_TxtNewUpdate2.text = "+ Upgrade Factory";
				break;
			case 12:
				popupLevel_TxtNewUpdate0.text = "+ Wood Factory 2";
				popupLevel_TxtNewUpdate1.text = "+ Shop: Open Saw";
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 13:
				popupLevel_TxtNewUpdate0.text = "+ Stone Factory 2";
				popupLevel_TxtNewUpdate1.text = "+ Open new field";
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 14:
				popupLevel_TxtNewUpdate0.text = "+ Water Factory 2";
				popupLevel_TxtNewUpdate1.text = string.Empty;
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 15:
				popupLevel_TxtNewUpdate0.text = "+ Gold Factory 2";
				popupLevel_TxtNewUpdate1.text = "+ Open new field";
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 16:
				popupLevel_TxtNewUpdate0.text = "+ Oil Factory 2";
				popupLevel_TxtNewUpdate1.text = string.Empty;
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 17:
				popupLevel_TxtNewUpdate0.text = "+ Number Chicken: 2";
				popupLevel_TxtNewUpdate1.text = "+ Open new field";
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 18:
				popupLevel_TxtNewUpdate0.text = "+ Number Cow: 2";
				popupLevel_TxtNewUpdate1.text = string.Empty;
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 19:
				popupLevel_TxtNewUpdate0.text = "+ Number Rabbit: 2";
				popupLevel_TxtNewUpdate1.text = string.Empty;
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 20:
				popupLevel_TxtNewUpdate0.text = "+ Number Sheep: 2";
				popupLevel_TxtNewUpdate1.text = string.Empty;
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 21:
				popupLevel_TxtNewUpdate0.text = "+ Number Pig: 2";
				popupLevel_TxtNewUpdate1.text = "+ Main Home 3";
				popupLevel_TxtNewUpdate2.text = "+ Upgrade Factory";
				break;
			case 22:
				popupLevel_TxtNewUpdate0.text = "+ Wood Factory 3";
				popupLevel_TxtNewUpdate1.text = string.Empty;
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 23:
				popupLevel_TxtNewUpdate0.text = "+ Stone Factory 3";
				popupLevel_TxtNewUpdate1.text = string.Empty;
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 24:
				popupLevel_TxtNewUpdate0.text = "+ Water Factory 3";
				popupLevel_TxtNewUpdate1.text = string.Empty;
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 25:
				popupLevel_TxtNewUpdate0.text = "+ Gold Factory 3";
				popupLevel_TxtNewUpdate1.text = string.Empty;
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 26:
				popupLevel_TxtNewUpdate0.text = "+ Oil Factory 3";
				popupLevel_TxtNewUpdate1.text = string.Empty;
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 27:
				popupLevel_TxtNewUpdate0.text = "+ Number Chicken: 3";
				popupLevel_TxtNewUpdate1.text = string.Empty;
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 28:
				popupLevel_TxtNewUpdate0.text = "+ Number Cow: 3";
				popupLevel_TxtNewUpdate1.text = string.Empty;
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 29:
				popupLevel_TxtNewUpdate0.text = "+ Number Rabbit: 3";
				popupLevel_TxtNewUpdate1.text = string.Empty;
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 30:
				popupLevel_TxtNewUpdate0.text = "+ Number Sheep: 3";
				popupLevel_TxtNewUpdate1.text = string.Empty;
				popupLevel_TxtNewUpdate2.text = string.Empty;
				break;
			case 31:
				popupLevel_TxtNewUpdate0.text = "+ Number Pig: 3";
				break;
			}
		}
	}
	/// <summary>
	/// idLevel is the house level shown on the pressed button (0, 1 or 2), and it indexes
	/// listSpriteHome for the icon. A level below the current house level only shows information.
	/// Any other level shows the upgrade panel and, if checkUpdate is set, performs the upgrade.
	/// For example, with numberLevelHome 2, button 1 gives 1 &lt; 2 and shows information, while
	/// button 2 goes to the upgrade branch.
	/// </summary>
	public void BtnLevelUp(int idLevel){
		controllerSound.Sound1 (1);
		popupLevel_iconHome.GetComponent<Image> ().sprite = listSpriteHome [idLevel];
		if (idLevel < numberLevelHome) {
			inforLevel.SetActive (true);
			inforUpHome.SetActive (false);
		} else {
			inforLevel.SetActive (false);
			inforUpHome.SetActive (true);
			if (checkUpdate) {
				// Case 1 does not need to check numberLevelHome, because reaching it means
				// numberLevelHome is at most 1. Case 2 requires numberLevelHome == 2, so the level
				// 3 upgrade cannot skip level 2.
				switch (idLevel) {
				case 1:
					if (checkUpdate) {
						GameObject effect1 = Instantiate (effectUpdate.gameObject, popupLevel_iconHome.transform.position, Quaternion.identity); 
						effect1.transform.SetParent (popupLevel.transform);
						gameObject.GetComponent<SpriteRenderer> ().sprite = listSpriteHome [1];
						controllerSound.Sound3 (14);
						// These amounts equal the gold 5000 and oil 500 thresholds that
						// CheckUpdate tests for house level 1.
						statsManager.MinusStats (1, 5000);
						statsManager.MinusStats (6, 500);
						// Order matters: the level is raised before CheckUpdate so the panel moves
						// on to the next level's requirements. The level is also raised before
						// SaveLevel.
						numberLevelHome++;
						popupLevel_effectUpdate1.SetActive (false);
						checkUpdate = false;
						CheckUpdate ();
						save.SaveLevel ();
					}
					break;
				case 2:
					if (checkUpdate && numberLevelHome == 2) {
						GameObject effect2 = Instantiate (effectUpdate.gameObject, popupLevel_iconHome.transform.position, Quaternion.identity); 
						effect2.transform.SetParent (popupLevel.transform);
						controllerSound.Sound3 (14);
						statsManager.MinusStats (1, 10000);
						// These amounts equal the gold 10000 and oil 1000 thresholds that
						// CheckUpdate tests for house level 2.
						statsManager.MinusStats (6, 1000);
						numberLevelHome++;
						gameObject.GetComponent<SpriteRenderer> ().sprite = listSpriteHome [2];
						gameObject.transform.GetChild (1).gameObject.SetActive (true);
						popupLevel_effectUpdate2.SetActive (false);
						checkUpdate = false;
						CheckUpdate ();
						save.SaveLevel ();
					}
					break;
				}
			}
		}
	}
	/// <summary>
	/// Sets which upgrade buttons are visible or locked, then the requirement panel for the next
	/// upgrade. Below player level 10 neither visibility branch runs and the buttons stay as they
	/// were. At level 10 to 19, or at any level while the house is still level 1, only the first
	/// button is usable. For example, player level 25 with house level 1 keeps the second button
	/// locked until the first upgrade is done.
	/// </summary>
	public void CheckUpdate(){
		if (levelManager.numberLevel >= 10 && (levelManager.numberLevel < 20 || numberLevelHome == 1)) {
			popupLevel_btnUpdateHome [0].SetActive (true);
			popupLevel_btnUpdateHome [1].SetActive (false);
			popupLevel_btnUpdateHomeLock [0].SetActive (false);
			popupLevel_btnUpdateHomeLock [1].SetActive (true);
			popupLevel_btnUpdateHome [0].transform.GetChild (1).GetComponent<Image> ().sprite = listSpriteHome [1];
		} else if (levelManager.numberLevel >= 20 && numberLevelHome >= 2) {
			popupLevel_btnUpdateHome [0].SetActive (true);
			popupLevel_btnUpdateHome [1].SetActive (true);
			popupLevel_btnUpdateHomeLock [0].SetActive (false);
			popupLevel_btnUpdateHomeLock [1].SetActive (false);
			popupLevel_btnUpdateHome [0].transform.GetChild (1).GetComponent<Image> ().sprite = listSpriteHome [1];
			popupLevel_btnUpdateHome [1].transform.GetChild (1).GetComponent<Image> ().sprite = listSpriteHome [2];
		}
		if (Application.systemLanguage.ToString () == "Vietnamese") {
			txtTitle.text = "Nâng Cấp Nhà:";
			txtLevel.text = "+ Cấp độ: ";
		} else {
			txtTitle.text = "Update Home:";
			txtLevel.text = "+ Level: ";
		}
		// For house levels 1 and 2, checkUpdate becomes true only when the player level, gold and
		// oil all meet the thresholds. For example, level 12 with 6000 gold and 400 oil gives
		// ticks met, met, unmet, and checkUpdate is false. Level 3 only sets the icon, so
		// checkUpdate keeps its current value.
		switch (numberLevelHome) {
		case 1:
			txtNumberLevel.text = "10";
			// Shows the current oil against the 500 needed, for example "+ 320/500".
			txtNumberOil.text = "+ " + statsManager.numberOil + "/500";
			popupLevel_iconHome.GetComponent<Image> ().sprite = listSpriteHome [0];
			if (levelManager.numberLevel >= 10) {
				tick0.GetComponent<Image> ().sprite = listSpriteTick [0];
			} else {
				tick0.GetComponent<Image> ().sprite = listSpriteTick [1];
			}
			if (statsManager.numberGold >= 5000) {
				tick1.GetComponent<Image> ().sprite = listSpriteTick [0];
			} else {
				tick1.GetComponent<Image> ().sprite = listSpriteTick [1];
			}
			if (statsManager.numberOil >= 500) {
				tick2.GetComponent<Image> ().sprite = listSpriteTick [0];
			} else {
				tick2.GetComponent<Image> ().sprite = listSpriteTick [1];
			}
			if (levelManager.numberLevel >= 10 && statsManager.numberGold >= 5000 && statsManager.numberOil >= 500) {
				checkUpdate = true;
				popupLevel_effectUpdate1.SetActive (true);
			} else {
				checkUpdate = false;
				popupLevel_effectUpdate1.SetActive (false);
			}
			break;
		case 2:
			txtNumberLevel.text = "20";
			txtNumberOil.text = "+ " + statsManager.numberOil + "/1000";
			popupLevel_iconHome.GetComponent<Image> ().sprite = listSpriteHome [1];
			if (levelManager.numberLevel >= 20) {
				tick0.GetComponent<Image> ().sprite = listSpriteTick [0];
			} else {
				tick0.GetComponent<Image> ().sprite = listSpriteTick [1];
			}
			if (statsManager.numberGold >= 10000) {
				tick1.GetComponent<Image> ().sprite = listSpriteTick [0];
			} else {
				tick1.GetComponent<Image> ().sprite = listSpriteTick [1];
			}
			if (statsManager.numberOil >= 1000) {
				tick2.GetComponent<Image> ().sprite = listSpriteTick [0];
			} else {
				tick2.GetComponent<Image> ().sprite = listSpriteTick [1];
			}
			if (levelManager.numberLevel >= 20 && statsManager.numberGold >= 10000 && statsManager.numberOil >= 1000) {
				checkUpdate = true;
				popupLevel_effectUpdate2.SetActive (true);
			} else {
				checkUpdate = false;
				popupLevel_effectUpdate2.SetActive (false);
			}
			break;
		case 3:
			popupLevel_iconHome.GetComponent<Image> ().sprite = listSpriteHome [2];
			break;
		}
	}
	/// <summary>
	/// Enables the Animator for 0.6 s, which lets the press animation play once, then disables it
	/// so it does not keep running.
	/// </summary>
	IEnumerator delayAnim(){
		gameObject.GetComponent<Animator> ().enabled = true;
		yield return new WaitForSeconds (0.6f);
		gameObject.GetComponent<Animator> ().enabled = false;
	}
	/// <summary>
	/// The popup's text and ticks are refreshed before it is shown, so it never opens with stale
	/// values. The info tab is selected by default.
	/// </summary>
	public IEnumerator delayOnPopup(){
		if (!checkClick) {
			checkClick = true;
			inforLevel.SetActive (true);
			inforUpHome.SetActive (false);
			CheckUpdate ();
			UpdateDataPopup ();
			MobileTouchCamera.camFollowFactor = 0f;
			// Puts the popup at zero scale before it is activated, so it grows from nothing
			// instead of flashing at full size.
			popupLevel.transform.DOScale (new Vector3 (0f, 0f, 0f), 0f).SetEase (Ease.OutBack);
			shadowFloor.SetActive (true);
			shadowFloor.GetComponent<Animator> ().SetTrigger ("sunset");
			popupLevel.SetActive (true);
			popupLevel.transform.DOScale (new Vector3 (1f, 1f, 1f), 0.8f).SetEase (Ease.OutBack);
			// The popup grows to full size and moves to the camera's x and y over 0.8 s. It keeps
			// its own z.
			popupLevel.transform.DOMove (new Vector2 (cam.position.x, cam.position.y), 0.8f).SetEase (Ease.OutBack);
			// checkClick is released after 0.5 s, before the 0.8 s tweens finish, so the popup can
			// be closed while it is still settling.
			yield return new WaitForSeconds (0.5f);
			checkClick = false;
		}
	}
	/// <summary>
	/// Hides the popup at once, gives the shadow 0.2 s to start its "dawn" animation, then hides
	/// the shadow as well. The camera follow factor is set back to 8 at the start.
	/// </summary>
	public IEnumerator delayOffPopup(){
		if (!checkClick) {
			MobileTouchCamera.camFollowFactor = 8f;
			shadowFloor.GetComponent<Animator> ().SetTrigger ("dawn");
			popupLevel.SetActive (false);
			yield return new WaitForSeconds (0.2f);
			shadowFloor.SetActive (false);
		}
	}
}
