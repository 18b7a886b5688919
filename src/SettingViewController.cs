/*
 * Runs a settings panel with three tabs (general, control and gameplay) that stores player options
 * in PlayerPrefs, rebinds hotkeys, changes screen resolution, and imports or exports save codes.
 * Each toggle flips a cached bool, writes it as 1 or 0, saves, and then calls a refresh method
 * that re-reads the stored values and tweens each checkbox's scale to show on or off. The stored
 * prefs therefore decide what is displayed, and the cached fields mostly mirror them. Rebinding
 * takes two steps: selectKey records the pending binding and sets isSelecting, Update polls
 * captureHotkey every frame, and confirmSelect strips the pressed key from every other binding
 * before storing it. Save import decrypts and parses a code into the current player data, and
 * export encrypts that data into a clipboard string, both through PlayerDataController.PDM.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Nearly every public field is an Inspector reference that the methods dereference without null
/// checks. Only ImportSaveBtn/ExportSaveBtn in updateGeneralSettingView and the two managers in
/// returnToMenu/returnToWelcome are tested first, so every other reference must be assigned in the
/// scene.
/// </summary>
public class SettingViewController : MonoBehaviour
{
    public Button ReturnToMenuBtn;
    public Button ExitGameBtn;
    /// <summary>
    /// Kept as a GameObject rather than a Button, so updateGeneralSettingView fetches the Button
    /// component at run time and also needs a child named "Text" holding a Text component for its
    /// label.
    /// </summary>
    public GameObject ImportSaveBtn;
    public GameObject ExportSaveBtn;
    public GameObject GeneralSettingContentView;
    public GameObject AutoRestartContainer;
    /// <summary>
    /// Shown by showSaveCodeModal; its success message stays hidden until copyToClipBoardCode has
    /// put an export code on the clipboard.
    /// </summary>
    public GameObject ShowSaveCodeModal;
    public Text ShowSaveCodeModalSuccessMsg;
    public GameObject LoadSaveCodeModal;
    /// <summary>
    /// Read only in Start. When false, Start hides both save buttons and also shifts the general
    /// tab's content up to close the gap, so changing it after Start has no effect.
    /// </summary>
    public bool showExportImportBtn = true;
    public bool showReturnToMenuBtn = true;
    public bool showExitGameBtn = true;
    public GameObject AutoEngageCheckBox;
    public GameObject TalentHoverSelectCheckbox;
    public GameObject ItemHoverTooltipCheckBox;
    public GameObject ShowMoreInfoCheckBox;
    /// <summary>
    /// returnToMenu and returnToWelcome use this when it is set and fall back to WorldUIManager
    /// only when it is null, so at most one navigation path runs per call.
    /// </summary>
    public ScreenManager ScreenManager;
    public WorldUIManager WorldUIManager;
    public GameObject ShowTotalQualityCheckBox;
    public GameObject ShowOnlySignificantNumberCheckBox;
    public GameObject MilisecondCheckBox;
    public GameObject DisableScreenShakeCheckBox;
    public GameObject DetailedRestartCheckBox;
    public GameObject DisplayMaximumHealthCheckBox;
    public GameObject FasterAnimationCheckbox;
    public GameObject MinimalParticleCheckbox;
    public GameObject VerticleDamageTextCheckbox;
    public GameObject AlwaysShowSkillCDCheckbox;
    public GameObject QuickcastCheckbox;
    public GameObject WindowedCheckbox;
    /// <summary>
    /// Cached flags that mirror the PlayerPrefs entries of the same meaning. The toggle methods
    /// flip them, and the update methods overwrite them from the stored values, where a missing key
    /// reads as 0 and so as false.
    /// </summary>
    private bool _isTalentHoverSelect;
    private bool _isItemHoverTooltip;
    private bool _isShowMoreInfo;
    private bool _isAutoEngageOn;
    private bool _isMiliSecOn;
    private bool _disableScreenShake;
    private bool _detailedRestart;
    private bool _displayMaximumHealth;
    private bool _showOnlySignificantNumber;
    private bool _showTotalQuality;
    private int _currentResolutionIndex;
    private bool _isFasterAnimation;
    private bool _isMinimalParticles;
    private bool _isVerticleDmgText;
    private bool _isAlwaysShowSkillCD;
    private bool _quickcastEnabled;
    private bool _isWindowed;

    public Button GeneralBtn;
    public Button ControlBtn;
    public Button GameplayBtn;
    /// <summary>
    /// Its value is restored from RESOLUTION_INDEX_KEY in updateGeneralSettingView, and
    /// DropdownValueChanged maps that index to a width and height.
    /// </summary>
    public Dropdown resolutionDropdown;
    public GameObject GeneralSettingView;
    public GameObject ControlSettingView;
    public GameObject GameplaySettingView;
    /// <summary>
    /// Swapped onto the tab buttons: hideAllViews gives all three the unselected sprite, then the
    /// show method marks the one active tab.
    /// </summary>
    public Sprite seletedBtnBkg;
    public Sprite unSeletedBtnBkg;
    
    public Text messageText;
    /// <summary>
    /// The move and character containers keep their Animator on a child named "Button", with a
    /// "Text" child under that for the label. The skill and hotkey objects below carry the Animator
    /// themselves and have "Text" as a direct child. selectKey, stopAllAnimation and
    /// updateControlSettingView depend on this layout.
    /// </summary>
    public GameObject MoveRightContainer;
    public GameObject MoveLeftContainer;
    public GameObject SkillSelectContainer_1;
    public GameObject SkillSelectContainer_2;
    public GameObject SkillSelectContainer_3;
    public GameObject SkillSelectContainer_4;
    public GameObject SkillSelectContainer_5;
    public GameObject SkillSelectContainer_6;
    public GameObject SkillSelectContainer_7;
    public GameObject SkillSelectContainer_8;
    public GameObject CharacterSelectContainer_T;
    public GameObject CharacterSelectContainer_B;
    public GameObject CharacterSelectContainer_R;
    public GameObject CharacterSelectContainer_H;
    public GameObject HotKeyBtn_Engage;
    public GameObject HotKeyBtn_Cancel_Cast;
    public GameObject HotKeyBtn_SwitchTarget;
    

    /// <summary>
    /// True while a binding is waiting for a key press. Update polls captureHotkey only while this
    /// is set, and confirmSelect clears it.
    /// </summary>
    public bool isSelecting;
    public InputField SaveCodeInput;
    public Text ErrorText;

    /// <summary>
    /// Holds the code string given to selectKey, such as "S1" or "HOTKEY_MOVE_LEFT". confirmSelect
    /// switches on it to choose which PlayerPrefs key receives the new binding.
    /// </summary>
    private String selectedCode = String.Empty;
    
    private void Start()
    {
        // Visibility is applied once here from the Inspector flags; nothing else in the class
        // changes these four buttons' active state.
        ReturnToMenuBtn.gameObject.SetActive(showReturnToMenuBtn);
        ExitGameBtn.gameObject.SetActive(showExitGameBtn);
        ExportSaveBtn.gameObject.SetActive(showExportImportBtn);
        ImportSaveBtn.gameObject.SetActive(showExportImportBtn);
        // With the save buttons hidden, every direct child of the general content view is raised
        // 210 local units. For example, a child at y = -300 moves to y = -90. This runs only in
        // Start, so it happens once per component lifetime.
        if (!showExportImportBtn) {
            foreach (Transform t in GeneralSettingContentView.transform) {
                t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y + 210, t.localPosition.z);
            }
        }

        // The auto-restart option is shown only once LevelDataController reports that all
        // guardians are defeated. It is checked once in Start, so defeating them while the panel
        // exists does not reveal it until the component starts again.
        AutoRestartContainer.SetActive(LevelDataController.LDM.hasDefeatedAllGuardians());
    }

    /// <summary>
    /// Unity calls this each time the panel becomes active, including before Start on the first
    /// activation. Every opening therefore lands on the general tab with freshly loaded flags and
    /// makes sure every hotkey has a stored value.
    /// </summary>
    private void OnEnable()
    {
        // Opening the general tab first also loads every cached flag, which
        // updateGameplaySettingView later relies on for the flags it does not re-read itself.
        showGeneralSettingView();
        initialIzeDefaultKeys();
    }

    private void Update()
    {
        // Polling comes before the message update, so a key confirmed this frame clears
        // isSelecting and the prompt switches back in the same frame.
        captureHotkey();

        if (isSelecting)
        {
            messageText.text = "Please enter a key...";
        }
        else
        {
            messageText.text = "Choose a hotkey to change...";
        }
    }

    /// <summary>
    /// Every toggle in this class follows the same order: flip the field, play the click sound,
    /// store 1 or 0, stop running tweens, save, and refresh the view. The refresh re-reads the
    /// prefs, so the field and the stored value must agree before it runs.
    /// </summary>
    public void toggleAutoEngage()
    {
        _isAutoEngageOn = !_isAutoEngageOn;
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        PlayerPrefs.SetInt(OtherGameDataController.AUTO_ENEGAGE_KEY, _isAutoEngageOn ? 1 : 0);
        // Stops any scale tween still running on the checkbox, so the tween the refresh is about
        // to start does not compete with an unfinished one.
        AutoEngageCheckBox.transform.DOKill();
        // Flushes PlayerPrefs to storage right away instead of waiting for a later save.
        PlayerPrefs.Save();
        updateGameplaySettingView();
    }

    public void toggleDisableScreenShake()
    {
        _disableScreenShake = !_disableScreenShake;
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        PlayerPrefs.SetInt(OtherGameDataController.DISABLE_SCREENSHAKE, _disableScreenShake ? 1 : 0);
        DisableScreenShakeCheckBox.transform.DOKill();
        PlayerPrefs.Save();
        updateGameplaySettingView();
    }
    
    public void toggleDetailedRestart()
    {
        _detailedRestart = !_detailedRestart;
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        PlayerPrefs.SetInt(OtherGameDataController.DETAILED_RESTART, _detailedRestart ? 1 : 0);
        DetailedRestartCheckBox.transform.DOKill();
        PlayerPrefs.Save();
        updateGameplaySettingView();
    }
    
    public void toggleFasterAnimation()
    {
        _isFasterAnimation = !_isFasterAnimation;
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        PlayerPrefs.SetInt(OtherGameDataController.FASTER_ANIMATION, _isFasterAnimation ? 1 : 0);
        FasterAnimationCheckbox.transform.DOKill();
        PlayerPrefs.Save();
        updateGameplaySettingView();
    }
    
    public void toggleMinimalParticles()
    {
        _isMinimalParticles = !_isMinimalParticles;
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        PlayerPrefs.SetInt(OtherGameDataController.MINIMAL_PARTICLES, _isMinimalParticles ? 1 : 0);
        MinimalParticleCheckbox.transform.DOKill();
        PlayerPrefs.Save();
        updateGameplaySettingView();
    }
    
    public void toggleVeritcalDmgText()
    {
        _isVerticleDmgText = !_isVerticleDmgText;
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        PlayerPrefs.SetInt(OtherGameDataController.VERTICLE_DAMAGE_TEXT, _isVerticleDmgText ? 1 : 0);
        VerticleDamageTextCheckbox.transform.DOKill();
        PlayerPrefs.Save();
        updateGameplaySettingView();
    }
    
    public void toggleAlwaysShowSkillCD()
    {
        _isAlwaysShowSkillCD = !_isAlwaysShowSkillCD;
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        PlayerPrefs.SetInt(OtherGameDataController.ALWAYS_SHOW_SKILL_CD, _isAlwaysShowSkillCD ? 1 : 0);
        AlwaysShowSkillCDCheckbox.transform.DOKill();
        PlayerPrefs.Save();
        updateGameplaySettingView();
    }
    
    public void toggleQuickcast()
    {
        _quickcastEnabled = !_quickcastEnabled;
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        PlayerPrefs.SetInt(OtherGameDataController.QUICK_CAST_KEY, _quickcastEnabled ? 1 : 0);
        QuickcastCheckbox.transform.DOKill();
        PlayerPrefs.Save();
        updateGameplaySettingView();
    }
    
    public void toggleWindowed()
    {
        // Unlike the other toggles, this one acts at once: windowed on means fullscreen off, and
        // the stored flag is reapplied later by DropdownValueChanged after a resolution change.
        _isWindowed = !_isWindowed;
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        Screen.fullScreen = !_isWindowed;
        PlayerPrefs.SetInt(OtherGameDataController.WINDOWED_KEY, _isWindowed ? 1 : 0);
        WindowedCheckbox.transform.DOKill();
        PlayerPrefs.Save();
        updateGameplaySettingView();
    }
    
    public void toggleDisplayMaximumHealthNumber()
    {
        _displayMaximumHealth = !_displayMaximumHealth;
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        PlayerPrefs.SetInt(OtherGameDataController.DISPLAY_MAX_HEALTH, _displayMaximumHealth ? 1 : 0);
        DisplayMaximumHealthCheckBox.transform.DOKill();
        PlayerPrefs.Save();
        updateGameplaySettingView();
    }

    /// <summary>
    /// The general-tab toggles refresh with updateGeneralSettingView, which re-reads all fifteen
    /// stored flags rather than only the one that changed.
    /// </summary>
    public void toggleBetaInfo()
    {
        _isShowMoreInfo = !_isShowMoreInfo;
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        PlayerPrefs.SetInt(OtherGameDataController.SHOW_MORE_INFO_KEY, _isShowMoreInfo ? 1 : 0);
        ShowMoreInfoCheckBox.transform.DOKill();
        PlayerPrefs.Save();

        updateGeneralSettingView();
    }

    public void toggleItemHoverTooltip()
    {
        _isItemHoverTooltip = !_isItemHoverTooltip;
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        // Stores 1 when the tooltip flag is on, and updateGeneralSettingView turns that 1 back
        // into a checked box. What the stored value changes in play is decided wherever else this
        // key is read.
        PlayerPrefs.SetInt(OtherGameDataController.DISABLE_ARTIFACT_HOVER_TOOLTIP, _isItemHoverTooltip ? 1 : 0);
        ItemHoverTooltipCheckBox.transform.DOKill();
        PlayerPrefs.Save();

        updateGeneralSettingView();
    }
    
    public void toggleTalentHoverOnSelect()
    {
        _isTalentHoverSelect = !_isTalentHoverSelect;
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        PlayerPrefs.SetInt(OtherGameDataController.TALENT_SKILL_HOVER_SELECT, _isTalentHoverSelect ? 1 : 0);
        TalentHoverSelectCheckbox.transform.DOKill();
        PlayerPrefs.Save();
        updateGeneralSettingView();
    }

    public void toggleTotalQuality()
    {
        _showTotalQuality = !_showTotalQuality;
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        PlayerPrefs.SetInt(OtherGameDataController.TOTAL_QUALITY_KEY, _showTotalQuality ? 1 : 0);
        AutoEngageCheckBox.transform.DOKill();
        PlayerPrefs.Save();
        updateGeneralSettingView();
    }
    
    public void toggleSignificantNum()
    {
        _showOnlySignificantNumber = !_showOnlySignificantNumber;
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        PlayerPrefs.SetInt(OtherGameDataController.ONLY_SIG_NUMBER_KEY, _showOnlySignificantNumber ? 1 : 0);
        AutoEngageCheckBox.transform.DOKill();
        PlayerPrefs.Save();
        updateGeneralSettingView();
    }

    public void toggleShowMiliseconds()
    {
        _isMiliSecOn = !_isMiliSecOn;
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        PlayerPrefs.SetInt(OtherGameDataController.MILISECOND_KEY, _isMiliSecOn ? 1 : 0);
        AutoEngageCheckBox.transform.DOKill();
        PlayerPrefs.Save();
        updateGeneralSettingView();
    }

    /// <summary>
    /// Triggered with the dropdown whose value selects a resolution preset. It records the current
    /// screen size, switches tagged canvases to camera space, applies the preset, reloads the
    /// active scene if the size changed, then stores the index and reapplies the windowed setting.
    /// </summary>
    public void DropdownValueChanged(Dropdown change)
    {
        var prevResolutionX = Screen.width;
        var prevResolutionY = Screen.height;
        
        // Only objects tagged "ScalingCanvas" are touched. Tagged objects without a Canvas
        // component are skipped by the null check below.
        foreach (GameObject gameObject in GameObject.FindGameObjectsWithTag("ScalingCanvas"))
        {
            if (gameObject.GetComponent<Canvas>() != null)
            {
                gameObject.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
            }
        }

        // Indices 0 to 4 run from X_LARGE down to X_SMALL, and 5 and 6 add XX_LARGE and XXX_LARGE
        // after them, so the index order does not follow size. For example, index 5 applies the
        // XX_LARGE pair, and any index outside 0 to 6 falls back to MEDIUM.
        if (change.value == 0)
        {
            setResolution(UtilsManager.X_LARGE_RESOLUTION_X, UtilsManager.X_LARGE_RESOLUTION_Y);
        }
        else if (change.value == 1)
        {
            setResolution(UtilsManager.LARGE_RESOLUTION_X, UtilsManager.LARGE_RESOLUTION_Y);
        }
        else if (change.value == 2)
        {
            setResolution(UtilsManager.MEDIUM_RESOLUTION_X, UtilsManager.MEDIUM_RESOLUTION_Y);
        }
        else if (change.value == 3)
        {
            setResolution(UtilsManager.SMALL_RESOLUTION_X, UtilsManager.SMALL_RESOLUTION_Y);
        }
        else if (change.value == 4)
        {
            setResolution(UtilsManager.X_SMALL_RESOLUTION_X, UtilsManager.X_SMALL_RESOLUTION_Y);
        }
        else if (change.value == 5)
        {
            setResolution(UtilsManager.XX_LARGE_RESOLUTION_X, UtilsManager.XX_LARGE_RESOLUTION_Y);
        }
        else if (change.value == 6)
        {
            setResolution(UtilsManager.XXX_LARGE_RESOLUTION_X, UtilsManager.XXX_LARGE_RESOLUTION_Y);
        }
        else
        {
            setResolution(UtilsManager.MEDIUM_RESOLUTION_X, UtilsManager.MEDIUM_RESOLUTION_Y);
        }
        var newResolutionX = Screen.width;
        var newResolutionY = Screen.height;

        // A reload happens only when the reported screen size actually changed. On platforms where
        // setResolution does nothing, the size stays the same and the scene is left alone.
        if (newResolutionX != prevResolutionX || prevResolutionY != newResolutionY)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        
        // The index is stored even after LoadScene is requested, because that call does not end
        // this method. No Save call follows here, so it stays in memory until a later
        // PlayerPrefs.Save.
        PlayerPrefs.SetInt(OtherGameDataController.RESOLUTION_INDEX_KEY, change.value);
        // A missing windowed key reads as 0, which makes the game fullscreen. Only a stored 1
        // keeps it windowed after the resolution change.
        Screen.fullScreen = !(PlayerPrefs.GetInt(OtherGameDataController.WINDOWED_KEY) == 1);
    }
    
    /// <summary>
    /// Only two platforms are handled. On Windows the requested size is applied in windowed mode.
    /// On macOS a coroutine runs instead and does not use width or height. Any other platform
    /// changes nothing.
    /// </summary>
    public void setResolution(int width, int height)
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            Screen.SetResolution(width, height, false);
        }
        else if (Application.platform == RuntimePlatform.OSXPlayer)
        {
            StartCoroutine(WaitForScreenChange());
        }
    }
    
    /// <summary>
    /// Each yield waits until the end of the frame, so the switch to fullscreen, the switch back,
    /// and the final fixed 1024 by 768 windowed size each happen after the previous change has been
    /// applied.
    /// </summary>
    IEnumerator WaitForScreenChange()
    {
        Screen.fullScreen = true;
        yield return new WaitForEndOfFrame();

        Screen.fullScreen = false;
        yield return new WaitForEndOfFrame();

        Screen.SetResolution(1024, 768, false);
    }

    /// <summary>
    /// Runs every frame from Update but returns at once unless a binding is pending. While one is
    /// pending it scans every KeyCode value each frame and checks which are held down.
    /// </summary>
    public void captureHotkey()
    {
        if (!isSelecting)
        {
            return;
        }
        // The loop does not stop after a match, so if several keys are held in one frame each goes
        // through confirmSelect in enum order, and the last one is the binding left stored.
        foreach (KeyCode vKey in Enum.GetValues(typeof(KeyCode)))
        {
            if (Input.GetKey(vKey))
            {
                // Keys with these two integer values are never taken as a binding. Pressing them
                // keeps isSelecting true and the binding still waiting.
                if ((int) vKey != 323 && (int) vKey != 324)
                {
                    confirmSelect(selectedCode, vKey);
                }
            }
        }
    }

    /// <summary>
    /// Resets all three tabs and their button sprites, so each show method can call it first and
    /// then turn on exactly one tab.
    /// </summary>
    public void hideAllViews()
    {
        GeneralSettingView.SetActive(false);
        ControlSettingView.SetActive(false);
        GameplaySettingView.SetActive(false);

        GeneralBtn.image.sprite = unSeletedBtnBkg;
        ControlBtn.image.sprite = unSeletedBtnBkg;
        GameplayBtn.image.sprite = unSeletedBtnBkg;
    }

    /// <summary>
    /// Selects the general tab and runs the full refresh, which loads every cached flag and the
    /// resolution dropdown as well as the checkboxes.
    /// </summary>
    public void showGeneralSettingView()
    {
        hideAllViews();
        GeneralSettingView.SetActive(true);
        GeneralBtn.image.sprite = seletedBtnBkg;
        updateGeneralSettingView();

    }

    /// <summary>
    /// Loads all fifteen stored flags, sets the save buttons for the current game mode, then tweens
    /// every checkbox in both the general and gameplay tabs to match. Checkboxes on a hidden tab
    /// still get their scale set, so they are already correct when that tab opens.
    /// </summary>
    public void updateGeneralSettingView()
    {
        // GetInt returns 0 for a key that was never stored, so an option that was never set shows
        // as off.
        _isTalentHoverSelect = PlayerPrefs.GetInt(OtherGameDataController.TALENT_SKILL_HOVER_SELECT) == 1;
        _isItemHoverTooltip = PlayerPrefs.GetInt(OtherGameDataController.DISABLE_ARTIFACT_HOVER_TOOLTIP) == 1;
        _isShowMoreInfo = PlayerPrefs.GetInt(OtherGameDataController.SHOW_MORE_INFO_KEY) == 1;
        _showTotalQuality = PlayerPrefs.GetInt(OtherGameDataController.TOTAL_QUALITY_KEY) == 1;
        _isMiliSecOn = PlayerPrefs.GetInt(OtherGameDataController.MILISECOND_KEY) == 1;
        _disableScreenShake = PlayerPrefs.GetInt(OtherGameDataController.DISABLE_SCREENSHAKE) == 1;
        _displayMaximumHealth = PlayerPrefs.GetInt(OtherGameDataController.DISPLAY_MAX_HEALTH) == 1;
        _showOnlySignificantNumber = PlayerPrefs.GetInt(OtherGameDataController.ONLY_SIG_NUMBER_KEY) == 1;
        _detailedRestart = PlayerPrefs.GetInt(OtherGameDataController.DETAILED_RESTART) == 1;
        _isFasterAnimation = PlayerPrefs.GetInt(OtherGameDataController.FASTER_ANIMATION) == 1;
        _isMinimalParticles = PlayerPrefs.GetInt(OtherGameDataController.MINIMAL_PARTICLES) == 1;
        _isVerticleDmgText = PlayerPrefs.GetInt(OtherGameDataController.VERTICLE_DAMAGE_TEXT) == 1;
        _isAlwaysShowSkillCD = PlayerPrefs.GetInt(OtherGameDataController.ALWAYS_SHOW_SKILL_CD) == 1;
        _quickcastEnabled = PlayerPrefs.GetInt(OtherGameDataController.QUICK_CAST_KEY) == 1;
        _isWindowed = PlayerPrefs.GetInt(OtherGameDataController.WINDOWED_KEY) == 1;

        // Unity's object truth test is false when either reference is unassigned or destroyed, so
        // the save-button updates are skipped rather than throwing.
        if (ImportSaveBtn && ExportSaveBtn)
        {
            // In Hardcore mode both buttons become non-interactive and their labels switch to
            // explanatory text. In any other mode they stay usable with their normal labels.
            ImportSaveBtn.GetComponent<Button>().interactable = PlayerDataController.PDM.currentPlayerData.gameMode != PlayerData.GameMode.Hardcore;
            ExportSaveBtn.GetComponent<Button>().interactable = PlayerDataController.PDM.currentPlayerData.gameMode != PlayerData.GameMode.Hardcore;
            ImportSaveBtn.transform.Find("Text").GetComponent<Text>().text = PlayerDataController.PDM.currentPlayerData.gameMode != PlayerData.GameMode.Hardcore ? "Import Save" : "Can not import save in hardcore";
            ExportSaveBtn.transform.Find("Text").GetComponent<Text>().text = PlayerDataController.PDM.currentPlayerData.gameMode != PlayerData.GameMode.Hardcore ? "Export Save" : "Can not export save in hardcore";

        }

        if (_isTalentHoverSelect)
        {
            // The on state scales the checkbox mark up to full size over 0.15 seconds with an
            // overshooting ease. The off state shrinks it to zero over 0.1 seconds. Every checkbox
            // in both update methods uses this same pair.
            TalentHoverSelectCheckbox.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
        }
        else
        {
            TalentHoverSelectCheckbox.transform.DOScale(Vector3.zero, 0.1f).SetEase(Ease.InBack);
        }
        
        if (_isItemHoverTooltip)
        {
            ItemHoverTooltipCheckBox.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
        }
        else
        {
            ItemHoverTooltipCheckBox.transform.DOScale(Vector3.zero, 0.1f).SetEase(Ease.InBack);
        }

        if (_isShowMoreInfo)
        {
            ShowMoreInfoCheckBox.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
        }
        else
        {
            ShowMoreInfoCheckBox.transform.DOScale(Vector3.zero, 0.1f).SetEase(Ease.InBack);
        }

        if (_isMiliSecOn)
        {
            MilisecondCheckBox.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
        }
        else
        {
            MilisecondCheckBox.transform.DOScale(Vector3.zero, 0.1f).SetEase(Ease.InBack);
        }
        
        if (_disableScreenShake)
        {
            DisableScreenShakeCheckBox.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
        }
        else
        {
            DisableScreenShakeCheckBox.transform.DOScale(Vector3.zero, 0.1f).SetEase(Ease.InBack);
        }
        
        if (_detailedRestart)
        {
            DetailedRestartCheckBox.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
        }
        else
        {
            DetailedRestartCheckBox.transform.DOScale(Vector3.zero, 0.1f).SetEase(Ease.InBack);
        }
        
        if (_isFasterAnimation)
        {
            FasterAnimationCheckbox.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
        }
        else
        {
            FasterAnimationCheckbox.transform.DOScale(Vector3.zero, 0.1f).SetEase(Ease.InBack);
        }
        
        if (_isMinimalParticles)
        {
            MinimalParticleCheckbox.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
        }
        else
        {
            MinimalParticleCheckbox.transform.DOScale(Vector3.zero, 0.1f).SetEase(Ease.InBack);
        }
        
        if (_isVerticleDmgText)
        {
            VerticleDamageTextCheckbox.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
        }
        else
        {
            VerticleDamageTextCheckbox.transform.DOScale(Vector3.zero, 0.1f).SetEase(Ease.InBack);
        }
        
        if (_isAlwaysShowSkillCD)
        {
            AlwaysShowSkillCDCheckbox.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
        }
        else
        {
            AlwaysShowSkillCDCheckbox.transform.DOScale(Vector3.zero, 0.1f).SetEase(Ease.InBack);
        }
        
        if (_quickcastEnabled)
        {
            QuickcastCheckbox.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
        }
        else
        {
            QuickcastCheckbox.transform.DOScale(Vector3.zero, 0.1f).SetEase(Ease.InBack);
        }
        
        if (_isWindowed)
        {
            WindowedCheckbox.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
        }
        else
        {
            WindowedCheckbox.transform.DOScale(Vector3.zero, 0.1f).SetEase(Ease.InBack);
        }
        
        if (_displayMaximumHealth)
        {
            DisplayMaximumHealthCheckBox.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
        }
        else
        {
            DisplayMaximumHealthCheckBox.transform.DOScale(Vector3.zero, 0.1f).SetEase(Ease.InBack);
        }

        if (_showTotalQuality)
        {
            ShowTotalQualityCheckBox.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
        }
        else
        {
            ShowTotalQualityCheckBox.transform.DOScale(Vector3.zero, 0.1f).SetEase(Ease.InBack);
        }

        if (_showOnlySignificantNumber)
        {
            ShowOnlySignificantNumberCheckBox.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
        }
        else
        {
            ShowOnlySignificantNumberCheckBox.transform.DOScale(Vector3.zero, 0.1f).SetEase(Ease.InBack);
        }

        // The dropdown is changed only when an index has been stored. Otherwise it keeps whatever
        // value the scene gave it. Assigning value through the property notifies the dropdown's
        // onValueChanged listeners when the new value differs from the current one.
        if (PlayerPrefs.HasKey(OtherGameDataController.RESOLUTION_INDEX_KEY))
        {
            int currentResolutionIndex = PlayerPrefs.GetInt(OtherGameDataController.RESOLUTION_INDEX_KEY);
            resolutionDropdown.value = currentResolutionIndex;
        }
    }

    /// <summary>
    /// Switches to the control tab and rewrites every key label from the stored bindings, which
    /// also clears any selection highlight.
    /// </summary>
    public void showControlSettingView()
    {
        hideAllViews();
        ControlSettingView.SetActive(true);
        ControlBtn.image.sprite = seletedBtnBkg;
        updateControlSettingView();
    }

    public void showGameplaySettingView()
    {
        hideAllViews();
        GameplaySettingView.SetActive(true);
        GameplayBtn.image.sprite = seletedBtnBkg;
        updateGameplaySettingView();
    }

    /// <summary>
    /// Re-reads only three stored flags. The other checkboxes use the cached fields as last set by
    /// updateGeneralSettingView or by a toggle. OnEnable runs the general refresh first, and each
    /// toggle flips its field before calling here, so those fields are current by the time this
    /// runs.
    /// </summary>
    public void updateGameplaySettingView()
    {
        _isAutoEngageOn = PlayerPrefs.GetInt(OtherGameDataController.AUTO_ENEGAGE_KEY) == 1;
        _disableScreenShake = PlayerPrefs.GetInt(OtherGameDataController.DISABLE_SCREENSHAKE) == 1;
        _displayMaximumHealth = PlayerPrefs.GetInt(OtherGameDataController.DISPLAY_MAX_HEALTH) == 1;
        
        if (_isAutoEngageOn)
        {
            AutoEngageCheckBox.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
        }
        else
        {
            AutoEngageCheckBox.transform.DOScale(Vector3.zero, 0.1f).SetEase(Ease.InBack);
        }
        
        if (_disableScreenShake)
        {
            DisableScreenShakeCheckBox.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
        }
        else
        {
            DisableScreenShakeCheckBox.transform.DOScale(Vector3.zero, 0.1f).SetEase(Ease.InBack);
        }
        
        if (_detailedRestart)
        {
            DetailedRestartCheckBox.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
        }
        else
        {
            DetailedRestartCheckBox.transform.DOScale(Vector3.zero, 0.1f).SetEase(Ease.InBack);
        }
        
        if (_isFasterAnimation)
        {
            FasterAnimationCheckbox.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
        }
        else
        {
            FasterAnimationCheckbox.transform.DOScale(Vector3.zero, 0.1f).SetEase(Ease.InBack);
        }
        
        if (_isMinimalParticles)
        {
            MinimalParticleCheckbox.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
        }
        else
        {
            MinimalParticleCheckbox.transform.DOScale(Vector3.zero, 0.1f).SetEase(Ease.InBack);
        }
        
        if (_isVerticleDmgText)
        {
            VerticleDamageTextCheckbox.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
        }
        else
        {
            VerticleDamageTextCheckbox.transform.DOScale(Vector3.zero, 0.1f).SetEase(Ease.InBack);
        }
        
        if (_isAlwaysShowSkillCD)
        {
            AlwaysShowSkillCDCheckbox.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
        }
        else
        {
            AlwaysShowSkillCDCheckbox.transform.DOScale(Vector3.zero, 0.1f).SetEase(Ease.InBack);
        }
        
        if (_quickcastEnabled)
        {
            QuickcastCheckbox.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
        }
        else
        {
            QuickcastCheckbox.transform.DOScale(Vector3.zero, 0.1f).SetEase(Ease.InBack);
        }
        
        if (_isWindowed)
        {
            WindowedCheckbox.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
        }
        else
        {
            WindowedCheckbox.transform.DOScale(Vector3.zero, 0.1f).SetEase(Ease.InBack);
        }
        
        if (_displayMaximumHealth)
        {
            DisplayMaximumHealthCheckBox.transform.DOScale(Vector3.one, 0.15f).SetEase(Ease.OutBack);
        }
        else
        {
            DisplayMaximumHealthCheckBox.transform.DOScale(Vector3.zero, 0.1f).SetEase(Ease.InBack);
        }
    }

    /// <summary>
    /// For each of the seventeen bindings it reads the stored integer, or the listed default when
    /// the key is missing, casts it to KeyCode and shows the text from
    /// UtilsManager.formatKeyCodeTxt. These fallbacks equal the values in initialIzeDefaultKeys,
    /// and the two lists must be changed together.
    /// </summary>
    public void updateControlSettingView()
    {
        
        // A binding that deDupeKey cleared is stored as 0, so its label is whatever
        // formatKeyCodeTxt returns for (KeyCode)0.
        MoveRightContainer.transform.Find("Button").Find("Text").GetComponent<Text>().text =
            UtilsManager.formatKeyCodeTxt((KeyCode) (PlayerPrefs.HasKey(OtherGameDataController.HOTKEY_MOVE_RIGHT)
                ? PlayerPrefs.GetInt(OtherGameDataController.HOTKEY_MOVE_RIGHT)
                : 100));
        
        MoveLeftContainer.transform.Find("Button").Find("Text").GetComponent<Text>().text =
            UtilsManager.formatKeyCodeTxt((KeyCode) (PlayerPrefs.HasKey(OtherGameDataController.HOTKEY_MOVE_LEFT)
                ? PlayerPrefs.GetInt(OtherGameDataController.HOTKEY_MOVE_LEFT)
                : 97));
        
        CharacterSelectContainer_T.transform.Find("Button").Find("Text").GetComponent<Text>().text =
            UtilsManager.formatKeyCodeTxt((KeyCode) (PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYT_KEY)
                ? PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYT_KEY)
                : 113));
        
        CharacterSelectContainer_B.transform.Find("Button").Find("Text").GetComponent<Text>().text =
            UtilsManager.formatKeyCodeTxt((KeyCode) (PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYB_KEY)
                ? PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYB_KEY)
                : 119));
        
        CharacterSelectContainer_H.transform.Find("Button").Find("Text").GetComponent<Text>().text =
            UtilsManager.formatKeyCodeTxt((KeyCode) (PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYH_KEY)
                ? PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYH_KEY)
                : 101));
        
        CharacterSelectContainer_R.transform.Find("Button").Find("Text").GetComponent<Text>().text =
            UtilsManager.formatKeyCodeTxt((KeyCode) (PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYR_KEY)
                ? PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYR_KEY)
                : 114));

        SkillSelectContainer_1.transform.Find("Text").GetComponent<Text>().text =
            UtilsManager.formatKeyCodeTxt((KeyCode) (PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYS1_KEY)
                ? PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYS1_KEY)
                : 49));

        SkillSelectContainer_2.transform.Find("Text").GetComponent<Text>().text =
            UtilsManager.formatKeyCodeTxt((KeyCode) (PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYS2_KEY)
                ? PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYS2_KEY)
                : 50));

        SkillSelectContainer_3.transform.Find("Text").GetComponent<Text>().text =
            UtilsManager.formatKeyCodeTxt((KeyCode) (PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYS3_KEY)
                ? PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYS3_KEY)
                : 51));

        SkillSelectContainer_4.transform.Find("Text").GetComponent<Text>().text =
            UtilsManager.formatKeyCodeTxt((KeyCode) (PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYS4_KEY)
                ? PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYS4_KEY)
                : 52));

        SkillSelectContainer_5.transform.Find("Text").GetComponent<Text>().text =
            UtilsManager.formatKeyCodeTxt((KeyCode) (PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYS5_KEY)
                ? PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYS5_KEY)
                : 53));

        SkillSelectContainer_6.transform.Find("Text").GetComponent<Text>().text =
            UtilsManager.formatKeyCodeTxt((KeyCode) (PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYS6_KEY)
                ? PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYS6_KEY)
                : 54));

        SkillSelectContainer_7.transform.Find("Text").GetComponent<Text>().text =
            UtilsManager.formatKeyCodeTxt((KeyCode) (PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYS7_KEY)
                ? PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYS7_KEY)
                : 55));

        SkillSelectContainer_8.transform.Find("Text").GetComponent<Text>().text =
            UtilsManager.formatKeyCodeTxt((KeyCode) (PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYS8_KEY)
                ? PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYS8_KEY)
                : 56));

        HotKeyBtn_Engage.transform.Find("Text").GetComponent<Text>().text =
            UtilsManager.formatKeyCodeTxt((KeyCode) (PlayerPrefs.HasKey(OtherGameDataController.HOTKEY_ENGAGE)
                ? PlayerPrefs.GetInt(OtherGameDataController.HOTKEY_ENGAGE)
                : 32));

        HotKeyBtn_Cancel_Cast.transform.Find("Text").GetComponent<Text>().text =
            UtilsManager.formatKeyCodeTxt((KeyCode) (PlayerPrefs.HasKey(OtherGameDataController.HOTKEY_CANCEL_CAST)
                ? PlayerPrefs.GetInt(OtherGameDataController.HOTKEY_CANCEL_CAST)
                : 27));

        HotKeyBtn_SwitchTarget.transform.Find("Text").GetComponent<Text>().text =
            UtilsManager.formatKeyCodeTxt((KeyCode) (PlayerPrefs.HasKey(OtherGameDataController.HOTKEY_SWITCH_TARGET)
                ? PlayerPrefs.GetInt(OtherGameDataController.HOTKEY_SWITCH_TARGET)
                : 9));

        // Clears every selection highlight once the labels are rewritten, so a just-confirmed
        // binding stops animating.
        stopAllAnimation();
    }

    /// <summary>
    /// Sets the "selected" Animator flag to false on all seventeen binding controls. The Animator
    /// is looked up on the "Button" child for move and character controls and on the object itself
    /// for skill and hotkey controls.
    /// </summary>
    public void stopAllAnimation()
    {
        MoveRightContainer.transform.Find("Button").GetComponent<Animator>().SetBool("selected", false);
        MoveLeftContainer.transform.Find("Button").GetComponent<Animator>().SetBool("selected", false);
        CharacterSelectContainer_T.transform.Find("Button").GetComponent<Animator>().SetBool("selected", false);
        CharacterSelectContainer_B.transform.Find("Button").GetComponent<Animator>().SetBool("selected", false);
        CharacterSelectContainer_R.transform.Find("Button").GetComponent<Animator>().SetBool("selected", false);
        CharacterSelectContainer_H.transform.Find("Button").GetComponent<Animator>().SetBool("selected", false);
        SkillSelectContainer_1.transform.GetComponent<Animator>().SetBool("selected", false);
        SkillSelectContainer_2.transform.GetComponent<Animator>().SetBool("selected", false);
        SkillSelectContainer_3.transform.GetComponent<Animator>().SetBool("selected", false);
        SkillSelectContainer_4.transform.GetComponent<Animator>().SetBool("selected", false);
        SkillSelectContainer_5.transform.GetComponent<Animator>().SetBool("selected", false);
        SkillSelectContainer_6.transform.GetComponent<Animator>().SetBool("selected", false);
        SkillSelectContainer_7.transform.GetComponent<Animator>().SetBool("selected", false);
        SkillSelectContainer_8.transform.GetComponent<Animator>().SetBool("selected", false);
        HotKeyBtn_Engage.transform.GetComponent<Animator>().SetBool("selected", false);
        HotKeyBtn_SwitchTarget.transform.GetComponent<Animator>().SetBool("selected", false);
        HotKeyBtn_Cancel_Cast.transform.GetComponent<Animator>().SetBool("selected", false);
    }

    /// <summary>
    /// Writes a default binding only for keys that have never been stored, so it never overwrites a
    /// custom or cleared binding, including one cleared to 0. It does not call Save, so new
    /// defaults stay in memory until some later PlayerPrefs.Save.
    /// </summary>
    public void initialIzeDefaultKeys()
    {
        if (!PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYS1_KEY))
        {
            PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYS1_KEY, 49);
        }

        if (!PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYS2_KEY))
        {
            PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYS2_KEY, 50);
        }

        if (!PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYS3_KEY))
        {
            PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYS3_KEY, 51);
        }

        if (!PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYS4_KEY))
        {
            PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYS4_KEY, 52);
        }

        if (!PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYS5_KEY))
        {
            PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYS5_KEY, 53);
        }

        if (!PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYS6_KEY))
        {
            PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYS6_KEY, 54);
        }

        if (!PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYS7_KEY))
        {
            PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYS7_KEY, 55);
        }

        if (!PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYS8_KEY))
        {
            PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYS8_KEY, 56);
        }

        if (!PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYT_KEY))
        {
            PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYT_KEY, 113);
        }

        if (!PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYB_KEY))
        {
            PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYB_KEY, 119);
        }

        if (!PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYH_KEY))
        {
            PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYH_KEY, 101);
        }

        if (!PlayerPrefs.HasKey(OtherGameDataController.SELECTKEYR_KEY))
        {
            PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYR_KEY, 114);
        }

        if (!PlayerPrefs.HasKey(OtherGameDataController.HOTKEY_ENGAGE))
        {
            PlayerPrefs.SetInt(OtherGameDataController.HOTKEY_ENGAGE, 32);
        }

        if (!PlayerPrefs.HasKey(OtherGameDataController.HOTKEY_CANCEL_CAST))
        {
            PlayerPrefs.SetInt(OtherGameDataController.HOTKEY_CANCEL_CAST, 27);
        }

        if (!PlayerPrefs.HasKey(OtherGameDataController.HOTKEY_SWITCH_TARGET))
        {
            PlayerPrefs.SetInt(OtherGameDataController.HOTKEY_SWITCH_TARGET, 9);
        }

        if (!PlayerPrefs.HasKey(OtherGameDataController.HOTKEY_MOVE_RIGHT))
        {
            PlayerPrefs.SetInt(OtherGameDataController.HOTKEY_MOVE_RIGHT, 100);
        }

        if (!PlayerPrefs.HasKey(OtherGameDataController.HOTKEY_MOVE_LEFT))
        {
            PlayerPrefs.SetInt(OtherGameDataController.HOTKEY_MOVE_LEFT, 97);
        }

        // Refreshing the labels right after the defaults are written lets a first-time player see
        // the defaults instead of the fallback path.
        updateControlSettingView();
    }

    /// <summary>
    /// Starts a rebind: marks the binding as pending, clears other highlights, and highlights only
    /// the control matching Code. For example, selectKey("S3") highlights the third skill
    /// container, and the next accepted key press is stored under SELECTKEYS3_KEY.
    /// </summary>
    public void selectKey(string Code)
    {
        isSelecting = true;
        selectedCode = Code;

        stopAllAnimation();
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");

        // These code strings must match the cases in confirmSelect exactly. An unknown code still
        // sets isSelecting, but nothing gets highlighted.
        switch (Code)
        {
            case "HOTKEY_MOVE_RIGHT":
                MoveRightContainer.transform.Find("Button").GetComponent<Animator>().SetBool("selected", true);
                break;
            case "HOTKEY_MOVE_LEFT":
                MoveLeftContainer.transform.Find("Button").GetComponent<Animator>().SetBool("selected", true);
                break;
            case "T":
                CharacterSelectContainer_T.transform.Find("Button").GetComponent<Animator>().SetBool("selected", true);
                break;
            case "B":
                CharacterSelectContainer_B.transform.Find("Button").GetComponent<Animator>().SetBool("selected", true);
                break;
            case "R":
                CharacterSelectContainer_R.transform.Find("Button").GetComponent<Animator>().SetBool("selected", true);
                break;
            case "H":
                CharacterSelectContainer_H.transform.Find("Button").GetComponent<Animator>().SetBool("selected", true);
                break;
            case "S1":
                SkillSelectContainer_1.transform.GetComponent<Animator>().SetBool("selected", true);
                break;
            case "S2":
                SkillSelectContainer_2.transform.GetComponent<Animator>().SetBool("selected", true);
                break;
            case "S3":
                SkillSelectContainer_3.transform.GetComponent<Animator>().SetBool("selected", true);
                break;
            case "S4":
                SkillSelectContainer_4.transform.GetComponent<Animator>().SetBool("selected", true);
                break;
            case "S5":
                SkillSelectContainer_5.transform.GetComponent<Animator>().SetBool("selected", true);
                break;
            case "S6":
                SkillSelectContainer_6.transform.GetComponent<Animator>().SetBool("selected", true);
                break;
            case "S7":
                SkillSelectContainer_7.transform.GetComponent<Animator>().SetBool("selected", true);
                break;
            case "S8":
                SkillSelectContainer_8.transform.GetComponent<Animator>().SetBool("selected", true);
                break;
            case "ENGAGE":
                HotKeyBtn_Engage.transform.GetComponent<Animator>().SetBool("selected", true);
                break;
            case "CANCEL_CAST":
                HotKeyBtn_Cancel_Cast.transform.GetComponent<Animator>().SetBool("selected", true);
                break;
            case "HOTKEY_SWITCH_TARGET":
                HotKeyBtn_SwitchTarget.transform.GetComponent<Animator>().SetBool("selected", true);
                break;
        }
    }

    /// <summary>
    /// Deduping runs before the store, so the pressed key ends up bound to the chosen slot only.
    /// For example, with S1 on 49 and S2 on 50, choosing S2 and pressing key 49 sets S1 to 0 and
    /// then S2 to 49.
    /// </summary>
    public void confirmSelect(string Code, KeyCode vKey)
    {
        // If the key is already bound to this same slot, deDupeKey clears it to 0 and the switch
        // below writes it back. With an unknown Code, the key is removed from every binding and
        // stored nowhere.
        deDupeKey((int) vKey);

        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        switch (Code)
        {
            case "HOTKEY_MOVE_RIGHT":
                PlayerPrefs.SetInt(OtherGameDataController.HOTKEY_MOVE_RIGHT, (int) vKey);
                break;
            case "HOTKEY_MOVE_LEFT":
                PlayerPrefs.SetInt(OtherGameDataController.HOTKEY_MOVE_LEFT, (int) vKey);
                break;
            case "T":
                PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYT_KEY, (int) vKey);
                break;
            case "B":
                PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYB_KEY, (int) vKey);
                break;
            case "R":
                PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYR_KEY, (int) vKey);
                break;
            case "H":
                PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYH_KEY, (int) vKey);
                break;
            case "S1":
                PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYS1_KEY, (int) vKey);
                break;
            case "S2":
                PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYS2_KEY, (int) vKey);
                break;
            case "S3":
                PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYS3_KEY, (int) vKey);
                break;
            case "S4":
                PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYS4_KEY, (int) vKey);
                break;
            case "S5":
                PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYS5_KEY, (int) vKey);
                break;
            case "S6":
                PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYS6_KEY, (int) vKey);
                break;
            case "S7":
                PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYS7_KEY, (int) vKey);
                break;
            case "S8":
                PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYS8_KEY, (int) vKey);
                break;
            case "ENGAGE":
                PlayerPrefs.SetInt(OtherGameDataController.HOTKEY_ENGAGE, (int) vKey);
                break;
            case "CANCEL_CAST":
                PlayerPrefs.SetInt(OtherGameDataController.HOTKEY_CANCEL_CAST, (int) vKey);
                break;
            case "HOTKEY_SWITCH_TARGET":
                PlayerPrefs.SetInt(OtherGameDataController.HOTKEY_SWITCH_TARGET, (int) vKey);
                break;
        }

        // Saving, clearing isSelecting and refreshing the labels happen after the switch, so they
        // run whether or not Code matched a case.
        PlayerPrefs.Save();
        isSelecting = false;
        updateControlSettingView();
    }

    /// <summary>
    /// Checks all seventeen binding keys and resets to 0 any that hold keyCode, then saves once at
    /// the end. More than one binding can be cleared in a single call if they shared the key.
    /// </summary>
    public void deDupeKey(int keyCode)
    {
        if (PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYT_KEY) == keyCode)
        {
            PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYT_KEY, 0);
        }

        if (PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYB_KEY) == keyCode)
        {
            PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYB_KEY, 0);
        }

        if (PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYR_KEY) == keyCode)
        {
            PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYR_KEY, 0);
        }

        if (PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYH_KEY) == keyCode)
        {
            PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYH_KEY, 0);
        }

        if (PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYS1_KEY) == keyCode)
        {
            PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYS1_KEY, 0);
        }

        if (PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYS2_KEY) == keyCode)
        {
            PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYS2_KEY, 0);
        }

        if (PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYS3_KEY) == keyCode)
        {
            PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYS3_KEY, 0);
        }

        if (PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYS4_KEY) == keyCode)
        {
            PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYS4_KEY, 0);
        }

        if (PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYS5_KEY) == keyCode)
        {
            PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYS5_KEY, 0);
        }

        if (PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYS6_KEY) == keyCode)
        {
            PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYS6_KEY, 0);
        }

        if (PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYS7_KEY) == keyCode)
        {
            PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYS7_KEY, 0);
        }

        if (PlayerPrefs.GetInt(OtherGameDataController.SELECTKEYS8_KEY) == keyCode)
        {
            PlayerPrefs.SetInt(OtherGameDataController.SELECTKEYS8_KEY, 0);
        }

        if (PlayerPrefs.GetInt(OtherGameDataController.HOTKEY_ENGAGE) == keyCode)
        {
            PlayerPrefs.SetInt(OtherGameDataController.HOTKEY_ENGAGE, 0);
        }

        if (PlayerPrefs.GetInt(OtherGameDataController.HOTKEY_CANCEL_CAST) == keyCode)
        {
            PlayerPrefs.SetInt(OtherGameDataController.HOTKEY_CANCEL_CAST, 0);
        }

        if (PlayerPrefs.GetInt(OtherGameDataController.HOTKEY_SWITCH_TARGET) == keyCode)
        {
            PlayerPrefs.SetInt(OtherGameDataController.HOTKEY_SWITCH_TARGET, 0);
        }

        if (PlayerPrefs.GetInt(OtherGameDataController.HOTKEY_MOVE_RIGHT) == keyCode)
        {
            PlayerPrefs.SetInt(OtherGameDataController.HOTKEY_MOVE_RIGHT, 0);
        }

        if (PlayerPrefs.GetInt(OtherGameDataController.HOTKEY_MOVE_LEFT) == keyCode)
        {
            PlayerPrefs.SetInt(OtherGameDataController.HOTKEY_MOVE_LEFT, 0);
        }

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Imports a save code typed into SaveCodeInput. One fixed input string skips decoding and only
    /// saves the current player data. Any other text must decrypt to JSON containing the marker,
    /// parse as PlayerData, and is then loaded into the current slot. Success shows a green message
    /// and returns to the menu.
    /// </summary>
    public void LoadSave()
    {
        if (SaveCodeInput.text == "gibmecrystals")
        {
            PlayerDataController.PDM.SavePlayerData(false);
        }
        else
        {
            // Any exception from decrypting, the marker check or the JSON parse is caught below,
            // and its message is shown. Nothing after the failing step runs, so the current data
            // is left as it was up to that point.
            try
            {
                var json = PlayerDataController.PDM.Decrypt(SaveCodeInput.text);
                // The marker test looks for the text anywhere in the decrypted string; it does not
                // check a parsed field.
                if (!json.Contains("isNewVersion"))
                {
                    throw new InvalidOperationException("Old Version");
                }
                var decodedPlayerData = JsonUtility.FromJson<PlayerData>(json);
                // The imported data takes the save slot currently in use rather than the one
                // stored in the code, so the import replaces the active slot.
                decodedPlayerData.saveSlot = PlayerDataController.PDM.currentPlayerData.saveSlot;
                PlayerDataController.PDM.currentPlayerData = decodedPlayerData;
                PlayerDataController.PDM.LoadPlayerData(decodedPlayerData, false);
            }
            catch (Exception ex)
            {
                // On failure the method returns here, so it never reaches the success message or
                // returnToMenu.
                ErrorText.gameObject.SetActive(true);
                ErrorText.text = "Load Failed: " + ex.Message;
                return;
            }
        }

        ErrorText.gameObject.SetActive(true);
        ErrorText.color = Color.green;
        ErrorText.text = "Load Successful!";
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        // Leaves the panel only after a successful import or the fixed-string branch, using the
        // same navigation path as the menu button.
        returnToMenu();
    }
    
    /// <summary>
    /// Uses a scene fade to "0_menu" when a ScreenManager is assigned. Otherwise it asks
    /// WorldUIManager to go home and clears open message modals. With neither assigned it does
    /// nothing.
    /// </summary>
    public void returnToMenu()
    {
        if (ScreenManager != null)
        {
            StartCoroutine(this.ScreenManager.fadeAndChangeScene("0_menu"));
        }else if (WorldUIManager != null)
        {
            WorldUIManager.backToHome();
            MessageModalUIManager.MMUIM.clearAllMessageModals();
        }
    }
    
    /// <summary>
    /// Same selection as returnToMenu, but it fades to "0_0_welcome" or calls
    /// WorldUIManager.backToMenu, then clears open message modals.
    /// </summary>
    public void returnToWelcome()
    {
        if (ScreenManager != null)
        {
            StartCoroutine(this.ScreenManager.fadeAndChangeScene("0_0_welcome"));
        }else if (WorldUIManager != null)
        {
            WorldUIManager.backToMenu();
            MessageModalUIManager.MMUIM.clearAllMessageModals();
        }
    }

    /// <summary>
    /// Both modals are closed before either is opened, so only one is ever shown at a time.
    /// </summary>
    public void hideAllModal()
    {
        ShowSaveCodeModal.SetActive(false);
        LoadSaveCodeModal.SetActive(false);
    }
    
    /// <summary>
    /// Hides the success message on every opening, so it appears only after copyToClipBoardCode
    /// runs during this showing.
    /// </summary>
    public void showSaveCodeModal()
    {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1f, false);
        ShowSaveCodeModal.SetActive(true);
        ShowSaveCodeModalSuccessMsg.gameObject.SetActive(false);
    }
    
    public void showImportSaveCodeModal()
    {
        hideAllModal();
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1f, false);
        LoadSaveCodeModal.SetActive(true);
    }
    
    /// <summary>
    /// Serializes the current player data, encrypts it and puts the result on the clipboard.
    /// LoadSave reverses this with Decrypt and a JSON parse, and it rejects any decrypted text
    /// without the "isNewVersion" marker, so an exported code imports back only if SaveToString's
    /// output contains it.
    /// </summary>
    public void copyToClipBoardCode()
    {
        var json = PlayerDataController.PDM.currentPlayerData.SaveToString();
        var exportSaveString = PlayerDataController.PDM.Encrypt(json);
        OtherGameDataController.Clipboard = exportSaveString;
        ShowSaveCodeModalSuccessMsg.gameObject.SetActive(true);
    }

    /// <summary>
    /// Replaces the input text with the clipboard contents. Nothing is checked until LoadSave runs.
    /// </summary>
    public void pastefromClipBoardCode()
    {
        SaveCodeInput.text = OtherGameDataController.Clipboard;
    }
    
    /// <summary>
    /// Only deactivates the panel. Its state is rebuilt by OnEnable the next time it is shown,
    /// which reopens the general tab.
    /// </summary>
    public void close()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Application.Quit has no effect inside the Unity editor, only in a built player.
    /// </summary>
    public void exitGame()
    {
        Application.Quit();
    }
}
