/*
 * Runs the title screen. On enable it applies the stored resolution index, a 60 fps cap, the
 * stored window mode and the beta label; each frame it routes Escape between the dialog, the
 * settings modal and opening settings. Save slots either load existing data or, for a new slot,
 * pick a game mode, store it in PlayerPrefs and play an intro dialog whose end loads the slot.
 * Loading plays the vault door, emotes and walking characters, then fades out and loads the menu
 * scene through ProgressSceneLoader. On WebGL, links and save-code export call browser functions;
 * elsewhere links open with Application.OpenURL.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WelcomeUIManager : MonoBehaviour
{
    public GameObject ModalDisabledOverlay;
    public ProgressSceneLoader ProgressSceneLoader;
    public GameObject LoadModal;
    public GameObject SaveSlotsModel;
    public GameObject Logo;
    public GameObject DeleteSaveSlotModel;
    public GameObject SettingModal;
    public GameObject DoorObject;
    public Text ErrorText;
    public InputField SaveCodeInput;
    /// <summary>
    /// DeleteSaveSlot indexes this by save slot number, so slot i must sit at index i.
    /// </summary>
    public PlayerSaveSlotUI[] SaveSlots;
    public GameObject[] ControlBtns;
    /// <summary>
    /// These characters emote and walk during EnterGame; each needs a CharacterManager.
    /// </summary>
    public List<GameObject> currentCharacters;
    public PlayerData selectedPlayerData;

    public GameObject SaveSlotsModelGameModeSection;
    /// <summary>
    /// Set by SelectGameMode and read by StartNewGame; selectNewSaveSlot resets it to Normal each
    /// time a slot is chosen.
    /// </summary>
    PlayerData.GameMode selectedGameMode;
    public LocalizedText SaveSlotsModelGameModeTitle;
    public LocalizedText SaveSlotsModelGameModeDesc;
    public GameObject StartButton;
    public GameObject NormalModeButton;
    public GameObject HardcoreModeButton;
    public GameObject ExplorerModeButton;
    public Sprite NormalModeIcon;
    public Sprite HardcoreModeIcon;
    public Sprite ExplorerModeIcon;
    public Text BetaText;

    public GameObject TankCharacter;
    public GameObject BerzerkerCharacter;
    public GameObject RangerCharacter;
    public GameObject HealerCharacter;

    public GUIController ToolTipController;
    public List<GameObject> TooltipButtons;
    public Camera cam;

    /// <summary>
    /// "__Internal" binds these to functions in the WebGL build's JavaScript plugin; the link and
    /// save-code callers check for the WebGL player before using them.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void ImageUploaderCaptureClick();

    [DllImport("__Internal")]
    private static extern void SaveFileCaptureClick(string code);

    [DllImport("__Internal")]
    private static extern void OpenSteam();

    [DllImport("__Internal")]
    private static extern void OpenReddit();

    [DllImport("__Internal")]
    private static extern void OpenGithub();

    [DllImport("__Internal")]
    private static extern void openWindow(string url);

    /// <summary>
    /// Writes the code into the input on its first step, which StartCoroutine runs at once, then
    /// yields a frame.
    /// </summary>
    private IEnumerator LoadTexture(string savecode)
    {
        this.SaveCodeInput.text = savecode;
        yield return null;
    }

    /// <summary>
    /// Puts a received save code into the input box through LoadTexture.
    /// </summary>
    private void Loaded(string savecode)
    {
        Debug.Log("Loaded");
        StartCoroutine(this.LoadTexture(savecode));
    }

    public void OnButtonPointerDown()
    {
        ImageUploaderCaptureClick();
    }

    /// <summary>
    /// Maps the stored resolution index to a size: 0 X_LARGE, 1 LARGE, 2 MEDIUM, 3 SMALL, 4
    /// X_SMALL, 5 XX_LARGE, 6 XXX_LARGE, and any other value MEDIUM.
    /// </summary>
    private void OnEnable()
    {
        if (PlayerPrefs.HasKey(OtherGameDataController.RESOLUTION_INDEX_KEY))
        {
            // GetInt is reached only after HasKey, so a stored 0 really means index 0.
            int resolutionIndex = PlayerPrefs.GetInt(OtherGameDataController.RESOLUTION_INDEX_KEY);
            if (resolutionIndex == 0)
            {
                setResolution(UtilsManager.X_LARGE_RESOLUTION_X, UtilsManager.X_LARGE_RESOLUTION_Y);
            }
            else if (resolutionIndex == 1)
            {
                setResolution(UtilsManager.LARGE_RESOLUTION_X, UtilsManager.LARGE_RESOLUTION_Y);
            }
            else if (resolutionIndex == 2)
            {
                setResolution(UtilsManager.MEDIUM_RESOLUTION_X, UtilsManager.MEDIUM_RESOLUTION_Y);
            }
            else if (resolutionIndex == 3)
            {
                setResolution(UtilsManager.SMALL_RESOLUTION_X, UtilsManager.SMALL_RESOLUTION_Y);
            }
            else if (resolutionIndex == 4)
            {
                setResolution(UtilsManager.X_SMALL_RESOLUTION_X, UtilsManager.X_SMALL_RESOLUTION_Y);
            }
            else if (resolutionIndex == 5)
            {
                setResolution(UtilsManager.XX_LARGE_RESOLUTION_X, UtilsManager.XX_LARGE_RESOLUTION_Y);
            }
            else if (resolutionIndex == 6)
            {
                setResolution(UtilsManager.XXX_LARGE_RESOLUTION_X, UtilsManager.XXX_LARGE_RESOLUTION_Y);
            }
            else
            {
                setResolution(UtilsManager.MEDIUM_RESOLUTION_X, UtilsManager.MEDIUM_RESOLUTION_Y);
            }
        }
        else
        {
            // With no stored index, medium is applied and index 2 is saved so later reads match
            // it.
            setResolution(UtilsManager.MEDIUM_RESOLUTION_X, UtilsManager.MEDIUM_RESOLUTION_Y);
            PlayerPrefs.SetInt(OtherGameDataController.RESOLUTION_INDEX_KEY, 2);
        }

        setTargetFrameRate();
        // GetInt returns 0 for a missing key, so windowed mode applies only when the key holds
        // exactly 1; any other value means full screen.
        Screen.fullScreen = PlayerPrefs.GetInt(OtherGameDataController.WINDOWED_KEY) == 1 ? false : true;
        BetaText.gameObject.SetActive(GlobalConfigManager.GCM.IS_BETA_BRANCH);
    }

    private void Update()
    {
        hotKeyPressed();
    }

    /// <summary>
    /// Each Escape press has one effect, by priority: an open dialog ends first, else an open
    /// settings modal clears all message modals, else settings open.
    /// </summary>
    public void hotKeyPressed()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (DialogManager.DDM.isInDialog)
            {
                DialogManager.DDM.endDialog();
            }
            else if (MessageModalUIManager.MMUIM.SETTING_MODAL.activeInHierarchy)
            {
                MessageModalUIManager.MMUIM.clearAllMessageModals();
            }
            else
            {
                showSettingModal();
            }
        }
    }
    /// <summary>
    /// Caps the frame rate at 60; OnEnable applies it on every enable.
    /// </summary>
    public void setTargetFrameRate()
    {
        Application.targetFrameRate = 60;
    }
    /// <summary>
    /// Only the Windows player applies the passed width and height; on platforms other than Windows
    /// and macOS nothing changes.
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

    IEnumerator WaitForScreenChange()
    {
        Screen.fullScreen = true;
        yield return new WaitForEndOfFrame();
        Screen.fullScreen = false;
        yield return new WaitForEndOfFrame();
        Screen.SetResolution(1024, 768, false);
    }

    public void showSettingModal()
    {
        // Settings go through the shared message modal manager, whose SETTING_MODAL hotKeyPressed
        // also checks.
        MessageModalUIManager.MMUIM.showModal("SETTING_MODAL", string.Empty, null);
    }

    public void hideSettingModal()
    {
        SettingModal.SetActive(false);
        ModalDisabledOverlay.SetActive(false);
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
    }



    public void hideSaveSlotsModal()
    {
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        SaveSlotsModel.SetActive(false);
        ModalDisabledOverlay.SetActive(false);
    }

    public void showSaveSlotsModal()
    {
        SaveSlotsModel.SetActive(true);
    }

    /// <summary>
    /// Listeners are cleared first so the Yes button deletes only the latest slot;
    /// RemoveAllListeners leaves inspector-assigned listeners in place.
    /// </summary>
    public void showDeleteConfirmation(int saveSlot)
    {
        DeleteSaveSlotModel.SetActive(true);

        DeleteSaveSlotModel.transform.Find("YesButton").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
        DeleteSaveSlotModel.transform.Find("YesButton").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
        {
            AudioManager.ADUM.playSFX("UI_WHOOSH");
            DeleteSaveSlot(saveSlot);
        });
    }

    public void hideDeleteConfirmation()
    {
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        DeleteSaveSlotModel.SetActive(false);
    }

    /// <summary>
    /// A failure in path lookup, deletion or slot refresh is logged, and the modal still closes and
    /// the slot list reopens either way; saveIndex must index SaveSlots.
    /// </summary>
    public void DeleteSaveSlot(int saveIndex)
    {
        try
        {
            string path = PlayerDataController.PDM.getSaveFilePath(saveIndex);
            DataSaver.deleteData(path);
            SaveSlots[saveIndex].refresh();
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
        }
        this.DeleteSaveSlotModel.SetActive(false);
        showSaveSlotsModal();
    }

    /// <summary>
    /// Ignored while the delete confirmation is open, so a slot click then cannot start the game.
    /// The data becomes current before LoadPlayerData, then the entry animation runs.
    /// </summary>
    public void loadFromSaveSlot(PlayerData selectedPlayerData)
    {
        if (DeleteSaveSlotModel.activeInHierarchy)
        {
            return;
        }
        PlayerDataController.PDM.currentPlayerData = selectedPlayerData;
        PlayerDataController.PDM.LoadPlayerData(selectedPlayerData, false);
        StartCoroutine(EnterGame());
    }

    /// <summary>
    /// Each call resets the mode to Normal and rebinds Start and the three mode buttons, so Start
    /// uses the slot picked last.
    /// </summary>
    public void selectNewSaveSlot(PlayerData selectedPlayerData)
    {
        SaveSlotsModelGameModeSection.SetActive(true);

        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        SelectGameMode(PlayerData.GameMode.Normal);

        StartButton.GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
        StartButton.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
        {

            StartNewGame(selectedPlayerData);
        });

        // Find("Btn") expects each mode button to have a child named Btn carrying the Button.
        NormalModeButton.transform.Find("Btn").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
        NormalModeButton.transform.Find("Btn").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
        {
            SelectGameMode(PlayerData.GameMode.Normal);
        });
        HardcoreModeButton.transform.Find("Btn").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
        HardcoreModeButton.transform.Find("Btn").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
        {
            SelectGameMode(PlayerData.GameMode.Hardcore);
        });
        ExplorerModeButton.transform.Find("Btn").GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
        ExplorerModeButton.transform.Find("Btn").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() =>
        {
            SelectGameMode(PlayerData.GameMode.Explorer);
        });
    }

    /// <summary>
    /// Stores the mode under a per-slot key: slot 2 with Hardcore writes (int)Hardcore to
    /// GAMEMODE_2, or BETA_GAMEMODE_2 on the beta branch.
    /// </summary>
    public void StartNewGame(PlayerData selectedPlayerData)
    {
        selectedPlayerData.gameMode = selectedGameMode;
        string prefKeyAppend = GlobalConfigManager.GCM.IS_BETA_BRANCH ? "BETA_GAMEMODE_{0}" : "GAMEMODE_{0}";

        PlayerPrefs.SetInt(
            string.Format(prefKeyAppend, selectedPlayerData.saveSlot),
            (int)selectedGameMode
        );

        foreach (GameObject obj in ControlBtns)
        {
            obj.SetActive(false);
        }
        SaveSlotsModel.SetActive(false);
        Logo.SetActive(false);
        // Loading waits for the intro dialog to end; this handler replaces any earlier one.
        DialogManager.DDM.OnDialogEnd = null;
        DialogManager.DDM.OnDialogEnd = () =>
        {
            loadFromSaveSlot(selectedPlayerData);
        };
        DialogManager.DDM.showDialog("DIALOG_ENTER_VAULT");
    }

    /// <summary>
    /// Highlights only the chosen mode's button and rebuilds the title and description key lists;
    /// Normal keeps the defaults.
    /// </summary>
    public void SelectGameMode(PlayerData.GameMode gameMode)
    {
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");

        selectedGameMode = gameMode;

        NormalModeButton.GetComponent<Image>().sprite = gameMode == PlayerData.GameMode.Normal ? OtherGameDataController.GDM.BtnSelectedBkg : OtherGameDataController.GDM.BtnUnSelectedBkg;
        HardcoreModeButton.GetComponent<Image>().sprite = gameMode == PlayerData.GameMode.Hardcore ? OtherGameDataController.GDM.BtnSelectedBkg : OtherGameDataController.GDM.BtnUnSelectedBkg;
        ExplorerModeButton.GetComponent<Image>().sprite = gameMode == PlayerData.GameMode.Explorer ? OtherGameDataController.GDM.BtnSelectedBkg : OtherGameDataController.GDM.BtnUnSelectedBkg;

        List<string> _titleKeys = new List<string>() { "MENU_GAME_MODE_NORMAL_TITLE" };
        List<string> _descKeys = new List<string>() { "MENU_GAME_MODE_NORMAL_DESC" };
        if (gameMode == PlayerData.GameMode.Hardcore)
        {
            _titleKeys = new List<string>() { "MENU_GAME_MODE_HARDCORE_TITLE" };
            // Percentages come from the multipliers: a health multiplier of 1.5 gives (1.5 - 1) *
            // 100 = "50%", placed between the ENEMY_HAS key and the matching stat key.
            _descKeys = new List<string>() {
                "MENU_GAME_MODE_HARDCORE_DESC_0",
                "MENU_GAME_MODE_HARDCORE_DESC_1",
               "MENU_GAME_MODE_HARDCORE_DESC_ENEMY_HAS",
                $"{(GlobalConfigManager.HARDCORE_HEALTH_MULTI - 1) * 100f}%", "MENU_GAME_MODE_HARDCORE_DESC_ENEMY_MORE_HEALTH",
               "MENU_GAME_MODE_HARDCORE_DESC_ENEMY_HAS",
                $"{(GlobalConfigManager.HARDCORE_DMG_MULTI - 1) * 100f}%", "MENU_GAME_MODE_HARDCORE_DESC_ENEMY_MORE_ATTACK",
               "MENU_GAME_MODE_HARDCORE_DESC_ENEMY_HAS",
                $"{(GlobalConfigManager.HARDCORE_SPELLPOWER_MULTI - 1) * 100f}%", "MENU_GAME_MODE_HARDCORE_DESC_ENEMY_MORE_SPELLPOWER",
                "MENU_GAME_MODE_HARDCORE_DESC_2",
                "MENU_GAME_MODE_HARDCORE_DESC_3",
                "MENU_GAME_MODE_HARDCORE_DESC_4"
            };
        }
        else if (gameMode == PlayerData.GameMode.Explorer)
        {
            _titleKeys = new List<string>() { "MENU_GAME_MODE_EXPLORER_TITLE" };
            // Explorer reverses the sign: a multiplier of 0.75 gives (1 - 0.75) * 100 = "25%"; the
            // ENEMY_HAS key used is the hardcore one.
            _descKeys = new List<string>() {
                "MENU_GAME_MODE_EXPLORER_DESC_0",
                 "MENU_GAME_MODE_EXPLORER_DESC_1",
                "MENU_GAME_MODE_HARDCORE_DESC_ENEMY_HAS",
                $"{(1 - GlobalConfigManager.EXPLORER_HEALTH_MULTI) * 100f}%", "MENU_GAME_MODE_EXPLORER_DESC_ENEMY_LESS_HEALTH",
                "MENU_GAME_MODE_HARDCORE_DESC_ENEMY_HAS",
                $"{(1 - GlobalConfigManager.EXPLORER_DMG_MULTI) * 100f}%", "MENU_GAME_MODE_EXPLORER_DESC_ENEMY_LESS_ATTACK",
                "MENU_GAME_MODE_HARDCORE_DESC_ENEMY_HAS",
                $"{(1 - GlobalConfigManager.EXPLORER_SPELLPOWER_MULTI) * 100f}%", "MENU_GAME_MODE_EXPLORER_DESC_ENEMY_LESS_SPELLPOWER",
            };
        }

        // Assigning new lists replaces the whole set of keys shown for title and description.
        SaveSlotsModelGameModeTitle.localizedKeys = _titleKeys;
        SaveSlotsModelGameModeDesc.localizedKeys = _descKeys;
    }

    /// <summary>
    /// Timeline from the start: the door opens and emotes begin at 0 s, walks of +3 on x lasting 2
    /// s start at 0.1 s, and the fade starts at 1.4 s while characters are still walking.
    /// </summary>
    public IEnumerator EnterGame()
    {
        foreach (GameObject obj in ControlBtns)
        {
            obj.SetActive(false);
        }
        SaveSlotsModel.SetActive(false);
        AudioManager.PlayOneShotAudio("UI_VAULT_OPEN", -1, false);
        DoorObject.GetComponent<Animator>().SetBool("on", true);
        StartCoroutine(firedUpEmoteAllCharacter());
        yield return new WaitForSeconds(0.1f);
        foreach (GameObject obj in currentCharacters)
        {
            // The target is computed from the position when the walk starts, three units to the
            // right.
            StartCoroutine(SpriteManager.MoveSpirteTo(obj, new Vector3(obj.transform.position.x + 3, obj.transform.position.y, obj.transform.position.z), 2f, "isWalking", false));
        }
        yield return new WaitForSeconds(1.3f);
        StartCoroutine(fadeAndChangeScene());
    }

    /// <summary>
    /// Staggers the emotes 0.1 s apart, one character at a time.
    /// </summary>
    IEnumerator firedUpEmoteAllCharacter()
    {
        foreach (GameObject character in currentCharacters)
        {
            character.GetComponent<CharacterManager>().showEmote(EmotesManager.Emote.FIRED_UP);
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// BeginFade returns the fade length, so the scene loads only after that time passes; Fading is
    /// disabled before the load.
    /// </summary>
    IEnumerator fadeAndChangeScene()
    {
        float fadeTime = GetComponent<Fading>().BeginFade(1, false);
        yield return new WaitForSeconds(fadeTime);
        this.GetComponent<Fading>().enabled = false;
        this.ProgressSceneLoader.LoadScene("0_menu");
        yield return null;
    }

    /// <summary>
    /// WebGL opens links through the page's JavaScript; other players use Application.OpenURL.
    /// </summary>
    public void SteamLink()
    {
        if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            openWindow("https://store.steampowered.com/app/955740/Mini_Healer/");
        }
        else
        {
            Application.OpenURL("https://store.steampowered.com/app/955740/Mini_Healer/");
        }
    }

    /// <summary>
    /// Reddit on WebGL calls its own page function, passing no URL.
    /// </summary>
    public void RedditLink()
    {
        if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            OpenReddit();
        }
        else
        {
            Application.OpenURL("https://www.reddit.com/r/MiniHealer/");
        }
    }

    /// <summary>
    /// The current player data is serialised, encrypted and handed to the page only on WebGL;
    /// currentPlayerData must be set.
    /// </summary>
    public void showCurrentSaveCodeModal()
    {
        string savecode = PlayerDataController.PDM.Encrypt(PlayerDataController.PDM.currentPlayerData.SaveToString());
        if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            SaveFileCaptureClick(savecode);
        }
    }

    public void GithubLink()
    {
        if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            OpenGithub();
        }
        else
        {
            Application.OpenURL("https://game-website.example/");
        }
    }

    void Start()
    {
    }

    public void testAnimation()
    {

    }

    public IEnumerator RapidShotAnimation()
    {

        yield return null;
    }

    /// <summary>
    /// Plays the given audio key once with the same arguments EnterGame uses.
    /// </summary>
    public void testFunc(string testAudioKey)
    {
        AudioManager.PlayOneShotAudio(testAudioKey, -1, false);
    }

    /// <summary>
    /// Converts a Screen position to GUI space.
    /// Useful for inverting mouse position, The new GUI system
    /// has the y axis going from top to bottom instead of going
    /// from bottom to top.
    /// </summary>
    /// <param name="input">Screen position to convert.</param>
    public Vector2 ScreenToGUIPoint(Vector2 input)
    {
        //create a new vector2 to manipulate
        Vector2 invertedInput = new Vector2();

        //assign the x value to the x from the input
        invertedInput.x = input.x;

        //flip the y to the opposite side of the screen
        invertedInput.y = Interpolate(input.y, Screen.height, 0, 0, Screen.height);

        return invertedInput;
    }

    /// <summary>
    /// Linear map from [xMin, xMax] to [yMin, yMax]; ScreenToGUIPoint's call reduces to height - y,
    /// so y = 100 on a 768 px screen gives 668. Equal xMin and xMax divide by zero.
    /// </summary>
    public float Interpolate(float xVar, float xMin, float xMax, float yMin, float yMax)
    {
        return (((xVar - xMin) / (xMax - xMin)) * (yMax - yMin)) + yMin;
    }

    public void exitGame()
    {
        Application.Quit();
    }
}
