using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the battle timer, the danger badge, the tutorial and defeat modals, and the fade-out scene
/// changes.
/// </summary>
public class BattleScreenUIManager : MonoBehaviour {
	//loader
	public ProgressSceneLoader ProgressSceneLoader;

	//overlay
	public GameObject ModalDisabledOverlay;

	//defeat
	public GameObject LevelFailCanvas;

	//error modal
	public GameObject BattleErrorNotification;

	//battlemanager
	public GameObject BattleManager;
	public BattleManager BattleManagerObj;

	//canvas
	public GameObject ModalCanvas;
	public GameObject LevelTutSelect;
	public GameObject LevelTutHeal;
	public GameObject LevelTutCongraz;
	public GameObject LevelTutRenew;
	public GameObject LevelTutNegate;
	public GameObject LevelTutSwitch;
	public GameObject LevelTutElement;
	public GameObject LevelTutMovement;
	public GameObject LevelTutDebuff;
	public GameObject LevelTutEnvEffect;
	public GameObject DefeatBacktoWorldBtn;
	public GameObject DefeatBacktoHomeBtn;
	public GameObject DefeatRetryBtn;
	public GameObject DefeatBacktoMenuBtn;

	public GameObject TankCharacterContainer;
	public GameObject TankCharacter;
	public GameObject SkillListContainer;

	//level timers
	public Text
		LevelTimerText;
	public bool displayMilisecond = false;
	public float currentTime;
	public float startTime;

	public ChaosLevelIndicator ChaosLevelIndicator;

	void OnEnable(){
		displayMilisecond = PlayerPrefs.GetInt(OtherGameDataController.MILISECOND_KEY) == 1;
		updateChaosIndicator();
	}

	/// <summary>
	/// This shows the chaos badge only when the tier is above 0.
	/// </summary>
	private void updateChaosIndicator()
	{

		int levelId = -1;
		// A dungeon whose Id is 0 is treated as no dungeon, so the current level's Id is used
		// instead.
		bool dungeon = LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0;

		if(dungeon){
			levelId = LevelDataController.LDM.CurrentDungeon.Id;
		} else {
			levelId = LevelDataController.LDM.CurrentLevel.Id;
		}

		int tier = 0;
		List<MonsterModSaveAttribute> attributes = new List<MonsterModSaveAttribute>();

		// Depth rooms take their tier and attributes from the current depth save, not from the
		// per-level monster mods.
		if (LevelDataController.LDM.CurrentLevel != null &&
			LevelDataController.LDM.CurrentLevel.isDepthRoom)
		{
			DepthSaveInfo dsi = DepthDataManager.getDepthSaveInfoByTier(DepthDataManager.currentDepth.currentTier);
			tier = dsi.currentChaosTier;
			attributes = dsi.chaosAttributes;
		} else
		{
			tier = MonsterModManager.MMC.getChaosTierByLevelId(levelId, dungeon);
			attributes = MonsterModManager.MMC.getChaosAttributesByLevelId(levelId, dungeon);
		}

		if(tier > 0){
			this.ChaosLevelIndicator.ToolTipController = BattleManagerObj.ToolTipController;
			this.ChaosLevelIndicator.attributes = attributes;
			this.ChaosLevelIndicator.gameObject.SetActive(true);
		} else {
			this.ChaosLevelIndicator.gameObject.SetActive(false);
		}

	}

	void Update(){

		// The timer freezes once the player is defeated.
		if(!BattleManagerObj.playerDefeated){
			//for none dungeon stop when all boss defeated
			if(!BattleManagerObj.isDungeon){
				if (BattleManagerObj.engaged && !BattleManagerObj.allBossDefeated())
				{
					updateTime();
				}

			}

			//dungeon
			if (BattleManagerObj.isDungeon)
			{
				/**
				 * if -1 is boss room, don't put timer
				 */
				if (BattleManagerObj.currentFloor < BattleManagerObj.maxFloor - 1)
				{
					//normal level, don't stop at boss
					updateTime();
				}
				else
				{
					//bos level, stop at boss (and wait until all boss is defeated)
					if (BattleManagerObj.engaged && !BattleManagerObj.allBossDefeated())
					{
						updateTime();
					}
				}
			}


		}




    }

	/// <summary>
	/// Time.time is scaled, so the timer does not advance while a modal has set timeScale to 0. The
	/// elapsed value is also stored in timeTook for later screens.
	/// </summary>
	public void updateTime(){
		currentTime = Time.time - startTime;
		OtherGameDataController.timeTook = currentTime;
		LevelTimerText.text = OtherGameDataController.convertFloatToTime(currentTime, (displayMilisecond ? "0:00.00" : "#00:00"));
    }

	public void showLevelFailModal()
	{

		// In hardcore mode outside the editor, the menu button is the only way out. The else
		// branch never changes Retry or Menu, so they keep their scene state.
		if(PlayerDataController.PDM.currentPlayerData.gameMode == PlayerData.GameMode.Hardcore && !Application.isEditor){
			this.DefeatBacktoHomeBtn.SetActive(false);
			this.DefeatBacktoWorldBtn.SetActive(false);
			this.DefeatRetryBtn.SetActive(false);
			this.DefeatBacktoMenuBtn.SetActive(true);
        } else
        {
			// Home and World appear only once a save entry for level id 1 exists.
			this.DefeatBacktoHomeBtn.SetActive(!(PlayerDataController.PDM.getLevelSaveInfoByid(1) == null));
			this.DefeatBacktoWorldBtn.SetActive(!(PlayerDataController.PDM.getLevelSaveInfoByid(1) == null));
		}

		LevelFailCanvas.SetActive(true);
		ModalDisabledOverlay.SetActive(true);

		//pause the battle if encouter defeat modal
		Time.timeScale = 0;
	}

	public void hideLeveFailModal()
	{
		LevelFailCanvas.SetActive(false);
		ModalDisabledOverlay.SetActive(false);
	}

	public void showError(string text){
		GameObject errorText = BattleErrorNotification.transform.Find("ErrorText").gameObject;
		errorText.GetComponent<Text>().text = text;
		BattleErrorNotification.GetComponent<Animator>().SetTrigger("showError");
	}

	public void endLevel(string destination){

        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");

        // Any gold, crystal or artifact gained sends the player to the success scene, and the
        // requested destination is ignored.
        if (checkIfHasSomething()){
			
			/**
			 * if the player just finish the level for the first time and save reward
			 * don't bring them back to the level selection 
			 * give them to congratulation screen with reward information in it
			 */
			StartCoroutine(transitionToBattleSuccessScene());

		} else
        {
			StartCoroutine(transitionToScene(destination));
		}
    }

	public void endHardcoreRun(){

		AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
		// Restore time before leaving. Otherwise the pause set by the defeat modal would carry
		// into the welcome scene.
		Time.timeScale = 1;
		StartCoroutine(transitionToScene("0_0_welcome"));
	}

	/// <summary>
	/// The wait uses real time, so the fade still completes while the game is paused at timeScale
	/// 0.
	/// </summary>
	IEnumerator transitionToScene(string sceneName)
	{
		//update for battle menu UI to get notification of hide
		BattleManagerObj.engaged = false; //battle manager update engage variale to false
		if (BattleManagerObj.engaged)
		{
			//battle is not over, remove all effects then goes back to the world
			//there is no point to save effects to database because itself is deleted when battle scene restart
			//(Except for DP and Cursed, but I dont want to create a way to save these effect, since the player can intentionally
			//abuse this anyway, so please dont saveEffects, otherwise implement a way to save these
			BattleManagerObj.Tank.hardRemoveAllEffects(false);
			BattleManagerObj.Healer.hardRemoveAllEffects(false);
			BattleManagerObj.DPS1.hardRemoveAllEffects(false);
			BattleManagerObj.DPS2.hardRemoveAllEffects(false);
		}

		float fadeTime = this.BattleManager.GetComponent<Fading>().BeginFade(1);
		yield return new WaitForSecondsRealtime(fadeTime);
		// Fading is disabled before the load starts, once its fade time has passed.
		this.BattleManager.GetComponent<Fading>().enabled = false;
		// the pause of the defeat modal must not carry into the scene left for (its fades wait in game time)
		Time.timeScale = 1;
		this.ProgressSceneLoader.LoadScene(sceneName);
	}

	public void restartLevel(){
		AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
		//restart battle 

		if (checkIfHasSomething())
		{
			StartCoroutine(transitionToBattleSuccessScene());
		}
		else
		{
			StartCoroutine(transitionToBattleScene());
		}

	}

	public IEnumerator transitionToBattleScene()
	{
		//update for battle menu UI to get notification of hide
		BattleManagerObj.engaged = false; //battle manager update engage variale to false
		if (BattleManagerObj.engaged)
		{
			//battle is not over, remove all effects then goes back to the world
			//there is no point to save effects to database because itself is deleted when battle scene restart
			//(Except for DP and Cursed, but I dont want to create a way to save these effect, since the player can intentionally
			//abuse this anyway, so please dont saveEffects, otherwise implement a way to save these
			BattleManagerObj.Tank.hardRemoveAllEffects(false);
			BattleManagerObj.Healer.hardRemoveAllEffects(false);
			BattleManagerObj.DPS1.hardRemoveAllEffects(false);
			BattleManagerObj.DPS2.hardRemoveAllEffects(false);
		}
		float fadeTime = this.BattleManager.GetComponent<Fading>().BeginFade(1);
		yield return new WaitForSecondsRealtime(fadeTime);
		this.BattleManager.GetComponent<Fading>().enabled = false;
		this.ProgressSceneLoader.LoadScene("1_battle");
	}

	public bool checkIfHasSomething(){
		if (OtherGameDataController.artifactsAcquired.Count > 0 || OtherGameDataController.crystalAcquired > 0 || OtherGameDataController.goldAcquired > 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// This skips the effect cleanup that the other two transitions contain.
	/// </summary>
	public IEnumerator transitionToBattleSuccessScene()
	{
		float fadeTime = this.BattleManager.GetComponent<Fading>().BeginFade(1);
		yield return new WaitForSecondsRealtime(fadeTime);
		this.BattleManager.GetComponent<Fading>().enabled = false;
		this.ProgressSceneLoader.LoadScene("2_battle_success");
	}
		
	/**
	 * Tutorial section
	 */
	public void showLevelTutSelectModal()
	{
		AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
		hideAllModal();
		LevelTutSelect.SetActive(true);
		ModalDisabledOverlay.SetActive(true);

		//move the canvas sorting layer
		this.TankCharacterContainer.transform.GetComponent<Canvas>().sortingLayerName = "ModalChar";
		this.TankCharacterContainer.transform.Find("AttackBar").gameObject.GetComponent<Canvas>().sortingLayerName = "ModalChar";
		this.TankCharacterContainer.transform.Find("HPBar").gameObject.GetComponent<Canvas>().sortingLayerName = "ModalChar";
		this.TankCharacterContainer.transform.Find("ClassIcon").gameObject.GetComponent<Canvas>().sortingLayerName = "ModalChar";

		//and sprite renderer
		this.TankCharacter.GetComponent<SpriteRenderer>().sortingLayerName = "ModalChar";
	}

	/// <summary>
	/// Closing the select tutorial moves the tank back to the Default layer. It then opens the heal
	/// tutorial and lifts the skill list above the overlay.
	/// </summary>
	public void hideLevelTutSelectModal()
	{
		hideAllModal();

		//move the canvas sorting layer back
		this.TankCharacterContainer.transform.GetComponent<Canvas>().sortingLayerName = "Default";
		this.TankCharacterContainer.transform.Find("AttackBar").gameObject.GetComponent<Canvas>().sortingLayerName = "Default";
		this.TankCharacterContainer.transform.Find("HPBar").gameObject.GetComponent<Canvas>().sortingLayerName = "Default";
		this.TankCharacterContainer.transform.Find("ClassIcon").gameObject.GetComponent<Canvas>().sortingLayerName = "Default";

		//and sprite renderer
		this.TankCharacter.GetComponent<SpriteRenderer>().sortingLayerName = "Default";


		LevelTutHeal.SetActive(true);
		ModalDisabledOverlay.SetActive(true);

		//move the canvas sorting layer
		this.SkillListContainer.transform.GetComponent<Canvas>().sortingLayerName = "ModalChar";
		this.SkillListContainer.transform.Find("ManaGlobe").gameObject.GetComponent<Canvas>().sortingLayerName = "ModalChar";
		// Order 10 keeps the mana globe on top within ModalChar while the heal tutorial is open.
		this.SkillListContainer.transform.Find("ManaGlobe").gameObject.GetComponent<Canvas>().sortingOrder = 10;
	}

	public void hideLevelTutHealModal()
	{
		hideAllModal();
		Time.timeScale = 1;
		//move the canvas sorting layer
		this.SkillListContainer.transform.GetComponent<Canvas>().sortingLayerName = "Default";
		// The globe returns to the Character layer, not Default, at order -1.
		this.SkillListContainer.transform.Find("ManaGlobe").gameObject.GetComponent<Canvas>().sortingLayerName = "Character";
		this.SkillListContainer.transform.Find("ManaGlobe").gameObject.GetComponent<Canvas>().sortingOrder = -1;

		ModalDisabledOverlay.SetActive(false);
	}

	public IEnumerator showLevelTutCongrazModal()
	{
		hideAllModal();
		LevelTutCongraz.SetActive(true);
		ModalDisabledOverlay.SetActive(true);
		Time.timeScale = 0;

		yield return null;
	}

	public void hideLevelTutCongrazModal()
	{
		hideAllModal();
		Time.timeScale = 1;
		ModalDisabledOverlay.SetActive(false);
	}

	public IEnumerator showLevelTutSwitchModal()
	{
		hideAllModal();
		// This is scaled time, so the 4-second delay stalls if the game is already paused.
		yield return new WaitForSeconds(4f);
		LevelTutSwitch.SetActive(true);
		ModalDisabledOverlay.SetActive(true);
		Time.timeScale = 0;
	}

	public void showLevelNegateUnlockModal()
	{
		hideAllModal();
		LevelTutNegate.SetActive(true);
		ModalDisabledOverlay.SetActive(true);
		Time.timeScale = 0;
	}

	public void hideLevelNegateUnlockModal()
	{
		Time.timeScale = 1;
		LevelTutNegate.SetActive(false);
		ModalDisabledOverlay.SetActive(false);
	}

	public void showLevelRenewUnlockModal()
	{
		hideAllModal();
		LevelTutRenew.SetActive(true);
		ModalDisabledOverlay.SetActive(true);
		Time.timeScale = 0;
	}

	public void hideLevelTutRenewModal()
	{
		Time.timeScale = 1;
		LevelTutRenew.SetActive(false);
		ModalDisabledOverlay.SetActive(false);
	}

	public void showLevelTutMovmentModal()
	{
		hideAllModal();
		LevelTutMovement.SetActive(true);
		ModalDisabledOverlay.SetActive(true);
		Time.timeScale = 0;
	}

	public void hideLevelTutMovmentModal()
	{
		Time.timeScale = 1;
		LevelTutMovement.SetActive(false);
		ModalDisabledOverlay.SetActive(false);
	}

	/// <summary>
	/// This modal does not pause the game, and no hide method for it is defined here.
	/// </summary>
	public void showLevelTutElementModal()
	{
		hideAllModal();
		LevelTutElement.SetActive(true);
		ModalDisabledOverlay.SetActive(true);
	}

	public void showLevelTutEnvEffectModal()
	{
		hideAllModal();
		LevelTutEnvEffect.SetActive(true);
		ModalDisabledOverlay.SetActive(true);
		Time.timeScale = 0;
	}

	public void hideLevelTutEnvEffectModal()
	{
		Time.timeScale = 1;
		LevelTutEnvEffect.SetActive(false);
		ModalDisabledOverlay.SetActive(false);
	}

	public void hideLevelTutSwitchModal()
	{
		Time.timeScale = 1;
		LevelTutSwitch.SetActive(false);
		ModalDisabledOverlay.SetActive(false);
	}

	public void showLevelTutDebuffModal()
	{
		AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
		hideAllModal();
		LevelTutDebuff.SetActive(true);
		ModalDisabledOverlay.SetActive(true);
		Time.timeScale = 0;
	}

	public void hideLevelTutDebuffModal()
	{
		hideAllModal();
		Time.timeScale = 1;
		LevelTutDebuff.SetActive(false);
		ModalDisabledOverlay.SetActive(false);
	}

	public GameObject DungeonMapModal;

	public void showMapModal(){
		AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
		hideAllModal();
		DungeonMapModal.SetActive(true);
		ModalDisabledOverlay.SetActive(true);

		LevelGeneration.PROCGENM.DrawMap();
		//not stoping game flow on map modal
	}


	/// <summary>
	/// This deactivates every direct child of ModalCanvas, including any modal not listed as a
	/// field. It leaves timeScale and the overlay unchanged.
	/// </summary>
	public void hideAllModal(){
		foreach (Transform a in ModalCanvas.transform)
		{
			a.gameObject.SetActive(false);
		}
	}

	public void startTimer(){
		startTime = Time.time;
	}

	public const string DEFAULT_LAYER_NAME = "Default";
	public const string MODAL_LAYER_NAME = "ModalChar";
}
