/*
 * Runs the home menu. On wake it resets the per-run totals, then takes one of two paths: if level
 * 1 has no save it sets up level 1 on Normal and loads the battle scene, otherwise it starts idle
 * ticking. Every frame it refreshes the level and experience readout and rebuilds the menu bar
 * buttons. Each button is locked or unlocked from the player's level or from whether a given
 * level's Normal difficulty is done. The show methods each open one panel, clear tooltip icons and
 * raise a shared overlay. hideAllMainViews closes every child of the main view container and
 * restores the party and experience displays.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;

public class MenuUIManager : MonoBehaviour
{
	/// <summary>
	/// In hideAllViews, children of this container that have a Canvas get sorting order 0, while
	/// the floor container's children get -1. The floor canvases therefore sort beneath the ceiling
	/// ones.
	/// </summary>
	public GameObject LevelCeilingContainer;
    public GameObject LevelFloorContainer;

    public UnityEngine.UI.Text currentLvlText;
    public UnityEngine.UI.Text currentExpText;
    public GameObject expSlider;
	public ScreenManager ScreenManager;

    public GameObject expView;
    public GameObject mapView;
	public GameObject armoryView;
	public GameObject statsView;
	public GameObject atlasView;
	public GameObject skillSetupView;
    public GameObject diceOfGreedView;
    public GameObject skillTreeView;
	public GameObject settingView;
	public GameObject achievementView;
	public GameObject waypointView;
	public GameObject chaosView;
	public GameObject settingViewExportButton;

	/// <summary>
	/// Every show method turns this overlay on. Within this class, only hideAllMainViews turns it
	/// off again.
	/// </summary>
	public GameObject ModalDisabledOverlay;
	public GameObject partyContainer;
	public GUIController ToolTipController;

    public GameObject exploreButton;
    public GameObject skillTreeButton;
    public GameObject SkillSetupViewButton;
    public GameObject ArmoryButton;

	/// <summary>
	/// hideAllMainViews deactivates every direct child of this object, whatever it is, rather than
	/// a fixed list of views.
	/// </summary>
	public GameObject MAIN_VIEW_CONTAINER;
	public MenuButtonHoverOutline MonsterHavenDoor;
	void Awake () {
		// Resets the run totals so the menu starts with no artifacts and zero crystal, gold and
		// experience acquired.
		OtherGameDataController.currentZone = Zone.ZoneType.HOME;
		OtherGameDataController.artifactsAcquired.Clear();
		OtherGameDataController.crystalAcquired = 0;
		OtherGameDataController.goldAcquired = 0;
		OtherGameDataController.expAcquired = 0;

		AudioManager.ADUM.playBGMByKey ("BGM_NORMAL");
       
		//if there's no save at level 1, start game
		if(PlayerDataController.PDM.getLevelSaveInfoByid (1, false) == null) {
            // No save for level 1 means nothing has been played yet. The player is sent straight
            // into level 1 on Normal with no dungeon, and the idle tick and dark altar reset in
            // the else branch are skipped.
            LevelDataController.LDM.CurrentLevel = LevelDataController.LDM.getLevelbyId(1);
            LevelDataController.LDM.currentSelectedDifficulty = Level.DifficultyData.Normal;
            LevelDataController.LDM.CurrentDungeon = null;
            SceneManager.LoadScene("1_battle");
 
		} else {
            if(UtilsManager.DisplayTUT()) {
                ScreenManager.isModalOpen = true;
            }

            IdleManager.IDM.startTick();
            // The dark altar floor goes back to 1 each time the menu loads with an existing save.
            OtherGameDataController.GDM.currentDarkAltarFloor = 1;
        }
    }

    // Use this for initialization
    void Start()
	{
        StartCoroutine(UtilsManager.LoadCurrentInventorySearchString(false));
	}

    void Update() {
        // These run every frame, so unlocks and experience text follow data changes without any
        // explicit refresh call.
        this.DisplayMenuBarUI();
        this.DisplayExpUI();

        Animator animator = skillTreeButton.GetComponent<Animator>();
        Text notification = skillTreeButton.transform
            .Find("notification")
            .transform.Find("text").GetComponent<Text>();

        // The badge shows the number of unspent talent points and is hidden at zero. For example,
        // 3 unspent points shows "3".
        if(PlayerDataController.PDM.currentPlayerData.unspentSkillTreePoint > 0) {
            skillTreeButton.transform.Find("notification").gameObject.SetActive(true);
            notification.text = PlayerDataController.PDM.currentPlayerData.unspentSkillTreePoint.ToString();
        }
        else {
            skillTreeButton.transform.Find("notification").gameObject.SetActive(false);
        }
    }

    void DisplayExpUI() {
        currentLvlText.text = PlayerDataController.PDM.currentPlayerData.currentLevel.ToString();
        // With 1234 of 5000 experience at 24 percent, the text reads "1,234/5,000   24%". The "n0"
        // format adds group separators by the current culture and drops decimals.
        currentExpText.text = 
            PlayerDataController.PDM.currentPlayerData.currentExperience.ToString("n0") 
            + "/" 
            + PlayerDataController.PDM.getExpNeededForLvlUp().ToString("n0") 
            + "   " 
            + PlayerDataController.PDM.getCurrentExpPercentage().ToString() + "%";
        // The slider takes a 0 to 1 value, so 24 percent becomes 0.24.
        expSlider.GetComponent<UnityEngine.UI.Slider>().value = PlayerDataController.PDM.getCurrentExpPercentage() / 100f;
    }

    void DisplayMenuBarUI() {
        // This method runs every frame, so each button's listeners are cleared before a branch
        // adds one. Without the clear, a single click would fire one handler for every frame that
        // had passed.
        skillTreeButton.GetComponent<Button>().onClick.RemoveAllListeners();
        ArmoryButton.GetComponent<Button>().onClick.RemoveAllListeners();
        SkillSetupViewButton.GetComponent<Button>().onClick.RemoveAllListeners();
        exploreButton.GetComponent<Button>().onClick.RemoveAllListeners();

        // At level 2 and above the talent button opens the skill tree. At level 1 a click shows a
        // locked modal instead.
        if (PlayerDataController.PDM.currentPlayerData.currentLevel > 1) {
            skillTreeButton.transform.Find("locked_icon").gameObject.SetActive(false);
            skillTreeButton.transform.Find("icon").gameObject.SetActive(true);
            skillTreeButton.transform.Find("text").GetComponent<Text>().text = "TALENT";
            skillTreeButton.transform.GetComponent<Button>().enabled = true;
            skillTreeButton.GetComponent<Button>().onClick.AddListener(delegate { this.showSkillTreeView();});
        }
        else {
            skillTreeButton.transform.Find("locked_icon").gameObject.SetActive(true);
            skillTreeButton.transform.Find("icon").gameObject.SetActive(false);
            skillTreeButton.transform.Find("text").GetComponent<Text>().text = string.Empty;
            skillTreeButton.GetComponent<Button>().onClick.AddListener(delegate {
                this.ScreenManager.showLockedModal("Reach Level 2 to Unlock");
            });
        }

        // The armory stays locked unless level 2 has a save with NormalDone set. The short-circuit
        // || skips the second lookup when the save is null, so a missing save never reaches the
        // NormalDone read.
        if(PlayerDataController.PDM.getLevelSaveInfoByid(2, false) == null
            || !PlayerDataController.PDM.getLevelSaveInfoByid(2, false).NormalDone
            ) {
            ArmoryButton.transform.Find("locked_icon").gameObject.SetActive(true);
            ArmoryButton.transform.Find("icon").gameObject.SetActive(false);
            ArmoryButton.transform.Find("text").gameObject.SetActive(false);
            ArmoryButton.GetComponent<Button>().onClick.AddListener(delegate {
                this.ScreenManager.showLockedModal("Defeat Normal Gump to unlock");
            });
        }
        else {
            ArmoryButton.transform.Find("locked_icon").gameObject.SetActive(false);
            ArmoryButton.transform.Find("icon").gameObject.SetActive(true);
            ArmoryButton.transform.Find("text").gameObject.SetActive(true);
            ArmoryButton.transform.Find("text").GetComponent<Text>().text = "ARMORY";
            ArmoryButton.GetComponent<Button>().onClick.AddListener(delegate { this.showArmoryView(); });
        }

        // This is the same check for level 3, and it gates the skills button.
        if (PlayerDataController.PDM.getLevelSaveInfoByid(3, false) == null
            || !PlayerDataController.PDM.getLevelSaveInfoByid(3, false).NormalDone
            ) {
            SkillSetupViewButton.transform.Find("locked_icon").gameObject.SetActive(true);
            SkillSetupViewButton.transform.Find("icon").gameObject.SetActive(false);
            SkillSetupViewButton.transform.Find("text").gameObject.SetActive(false);
            SkillSetupViewButton.GetComponent<Button>().onClick.AddListener(delegate {
                this.ScreenManager.showLockedModal("Defeat Normal Iquisor to unlock");
            });
        }
        else { 
            SkillSetupViewButton.transform.Find("locked_icon").gameObject.SetActive(false);
            SkillSetupViewButton.transform.Find("icon").gameObject.SetActive(true);
            SkillSetupViewButton.transform.Find("text").gameObject.SetActive(true);
            SkillSetupViewButton.transform.Find("text").GetComponent<Text>().text = "SKILLS";
            SkillSetupViewButton.GetComponent<Button>().onClick.AddListener(delegate { this.showSkillSetupView(); });
        }

        // This is the same null-then-flag check for level 5, and it gates the explore button.
        if (PlayerDataController.PDM.getLevelSaveInfoByid(5, false) == null
            || !PlayerDataController.PDM.getLevelSaveInfoByid(5, false).NormalDone
            ) {
            exploreButton.transform.Find("locked_icon").gameObject.SetActive(true);
            exploreButton.transform.Find("icon").gameObject.SetActive(false);
            exploreButton.transform.Find("text").GetComponent<Text>().text = string.Empty;
            exploreButton.GetComponent<Button>().onClick.AddListener(delegate {
                this.ScreenManager.showLockedModal(string.Format("Defeat Normal Sepitus to unlock"));
            });
        }
    }

    /// <summary>
    /// Deactivates the listed panels and resets the canvas sort orders of both level containers. It
    /// ends with ceiling canvases at 0 and floor canvases at -1.
    /// </summary>
    public void hideAllViews(){
	    ToolTipController.icons.Clear ();
		this.expView.SetActive (false);

		mapView.SetActive (false);

		statsView.SetActive(false);
		atlasView.SetActive (false);
		skillSetupView.SetActive (false);
        diceOfGreedView.SetActive(false);
        skillTreeView.SetActive(false);
		settingView.SetActive (false);
		achievementView.SetActive (false);
		waypointView.SetActive (false);
		armoryView.SetActive (false);

		foreach (Transform child in LevelCeilingContainer.transform) {
			if (child.GetComponent<Canvas>() != null) {
				child.GetComponent<Canvas>().sortingOrder = 0;
			}
		}

		foreach (Transform child in LevelFloorContainer.transform)
		{
			if (child.GetComponent<Canvas>() != null)
			{
				child.GetComponent<Canvas>().sortingOrder = -1;
			}
		}
	}

	/// <summary>
	/// This is the close path paired with the show methods. It hides all main view children and the
	/// overlay, and turns back on the party container and experience view that the show methods may
	/// have hidden.
	/// </summary>
	public void hideAllMainViews() {
		this.ToolTipController.icons.Clear ();
		foreach (Transform child in MAIN_VIEW_CONTAINER.transform) {
			child.gameObject.SetActive(false);
		}
		ModalDisabledOverlay.SetActive (false);
		partyContainer.SetActive (true);
		this.expView.SetActive (true);
	}

	public void showStatsView(){
		// If the panel is already open, the method returns early, so a repeated click replays no
		// sound and changes nothing. Every show method below follows this pattern.
		if (statsView.activeInHierarchy)
			return;

		AudioManager.ADUM.playSFX ("UI_MENU_BTN_CLICK");
        // The tooltip controller's icon collection is emptied before the panel opens, so it starts
        // with no entries from the previous screen.
        ToolTipController.icons.Clear();
        statsView.SetActive(true);
		partyContainer.SetActive (false);
		ModalDisabledOverlay.SetActive (true);
	}

	public void showAtlasView(){
		if (atlasView.activeInHierarchy)
			return;

		AudioManager.ADUM.playSFX ("UI_MENU_BTN_CLICK");
        ToolTipController.icons.Clear();

        atlasView.SetActive(true);
		partyContainer.SetActive(false);
		ModalDisabledOverlay.SetActive (true);
	}

    public void showSkillTreeView() {
        if (skillTreeView.activeInHierarchy)
            return;

        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        ToolTipController.icons.Clear();

        skillTreeView.SetActive(true);
        partyContainer.SetActive(false);
        ModalDisabledOverlay.SetActive(true);
    }

	public void showSkillSetupView(){
        if (skillSetupView.activeInHierarchy)
			return;

        AudioManager.ADUM.playSFX ("UI_MENU_BTN_CLICK");
        ToolTipController.icons.Clear();

        skillSetupView.SetActive(true);
		partyContainer.SetActive (false);
		ModalDisabledOverlay.SetActive (true);
	}

    public void showDiceOfGreedView() {
        if (diceOfGreedView.activeInHierarchy)
            return;

        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        ToolTipController.icons.Clear();

        diceOfGreedView.SetActive(true);
        partyContainer.SetActive(false);
        ModalDisabledOverlay.SetActive(true);
    }

    public void showSettingView() {
		if (settingView.activeInHierarchy)
			return;

		AudioManager.ADUM.playSFX ("UI_MENU_BTN_CLICK");
        ToolTipController.icons.Clear();

        settingView.SetActive (true);
		partyContainer.SetActive (false);
		ModalDisabledOverlay.SetActive (true);

		// On the beta branch the export button is made non-interactive, and its description is
		// replaced with a notice in the error color. Otherwise this method leaves the button
		// untouched.
		if (GlobalConfigManager.GCM.IS_BETA_BRANCH) {
			settingViewExportButton.GetComponent<Button>().interactable = false;
			settingViewExportButton.transform.Find("Desc").GetComponent<Text>().text = "Exporting is disabled on the beta branch";
			settingViewExportButton.transform.Find("Desc").GetComponent<Text>().color = OtherGameDataController.ErrorColor;
		}
	}

	public void showArmoryView(){
		if (armoryView.activeInHierarchy)
			return;

		AudioManager.ADUM.playSFX ("UI_MENU_BTN_CLICK");
        ToolTipController.icons.Clear();

        armoryView.SetActive(true);
		// The armory and waypoint views also hide the experience bar, unlike the other panels.
		// hideAllMainViews turns it back on.
		expView.SetActive (false);
		partyContainer.SetActive (false);
		ModalDisabledOverlay.SetActive (true);
	}

	public void showWaypointView() {
		if (waypointView.activeInHierarchy)
			return;

		AudioManager.ADUM.playSFX ("UI_MENU_BTN_CLICK");
        ToolTipController.icons.Clear();

        waypointView.SetActive (true);
		expView.SetActive (false);
		partyContainer.SetActive (false);
		ModalDisabledOverlay.SetActive (true);
	}

	public void showChaosCrystalView() {
		if (chaosView.activeInHierarchy)
			return;

		AudioManager.ADUM.playSFX ("UI_MENU_BTN_CLICK");
		ToolTipController.icons.Clear ();

		// Unlike the other panels, the chaos view leaves the party container visible.
		chaosView.SetActive (true);
		ModalDisabledOverlay.SetActive (true);
	}

	public void showAchievementView() {
		if (achievementView.activeInHierarchy)
			return;

		AudioManager.ADUM.playSFX ("UI_MENU_BTN_CLICK");
        ToolTipController.icons.Clear();

        achievementView.SetActive (true);
		partyContainer.SetActive (false);
		ModalDisabledOverlay.SetActive (true);
	}

	public void openDiscordLink() {
        // Opens an external invite link through Application.OpenURL.
        Application.OpenURL("https://discord.gg/INVITE_CODE");
	}

	public void showHavenMonsterDoor() {
		//open the door
		GameObject tempDoor = Instantiate(SpriteManager.SPM.VFX_UI_HAVEN_DOOR_SHOWN, MonsterHavenDoor.transform);
		CameraManager.CamM.screenShakeHoriSmall (0.2f);

		AudioManager.PlayOneShotAudio ("UI_HAVEN_DOOR_OPEN", -1f, false);
		MonsterHavenDoor.refresh ();
	}
}
