/*
 * Shows one save slot on the welcome screen and wires its play, delete and rename buttons. refresh
 * loads the slot's file each time the slot is enabled and falls back to a _BKP copy when the first
 * load throws. loadSaveSlot picks the new or existing layout by whether data came back. It then
 * binds button handlers that all capture that same PlayerData object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerSaveSlotUI : MonoBehaviour
{
    /// <summary>
    /// Slot number used for the save file path, the PlayerPrefs game-mode key and data.saveSlot.
    /// </summary>
    public int saveIndex = 0;
    public WelcomeUIManager WelcomeUIManager;
    public GameObject newContainer;
    public GameObject existingContainer;
    public Text saveTitle;
    public Text saveLevel;
    public Image saveIcon;
    public Button saveSlotButton;
    public Button editButton;
    public Button deleteButton;
    public Sprite NormalModeIcon;
    public Sprite HardcoreModeIcon;
    public Sprite ExplorerModeIcon;

    void OnEnable() {
        this.refresh();
    }

    public void refresh() {
        // An exception from the main file is logged, and the same path with _BKP appended is
        // tried. If that also throws, the existing layout stays shown with whatever text it
        // already had.
        try {
            PlayerData data = new PlayerData();
            string dataPath = PlayerDataController.PDM.getSaveFilePath(this.saveIndex);
            loadSaveSlot(dataPath);
        }
        catch (System.Exception e) {
            Debug.LogException(e);

            newContainer.SetActive(false);
            existingContainer.SetActive(true);

            try {
                // Try load Backup file
                PlayerData data = new PlayerData();
                string dataPath = string.Format("{0}_BKP"
                    , PlayerDataController.PDM.getSaveFilePath(this.saveIndex));
                loadSaveSlot(dataPath);
            }
            catch (System.Exception ex) {
                Debug.LogException(ex);

                newContainer.SetActive(false);
                existingContainer.SetActive(true);
            }
        }
    }

    public void loadSaveSlot(string dataPath) {
        // Get Player data
        PlayerData data = new PlayerData();
        // Game mode is read from PlayerPrefs, not from the save. Slot 2 uses GAMEMODE_2, or
        // BETA_GAMEMODE_2 on the beta branch. A missing key reads as 0, and only 1 makes loadData
        // treat the file as hardcore.
        string GAMEMODE_KEY = "GAMEMODE_{0}";
        if (GlobalConfigManager.GCM.IS_BETA_BRANCH) {
            GAMEMODE_KEY = "BETA_GAMEMODE_{0}";
        }
        int gameMode = PlayerPrefs.GetInt(string.Format(GAMEMODE_KEY, saveIndex));
        bool isHardcore = gameMode == 1;
        data = DataSaver.loadData<PlayerData>(dataPath, false,
            isHardcore);

        bool isNew = false;
        // A null result, not an exception, marks an empty slot, which then gets a fresh PlayerData
        // for a new game.
        if (data != null) {
            // New Game
            this.newContainer.SetActive(false);

            // Saved Game
            this.existingContainer.SetActive(true);
            this.saveTitle.text = string.Format("{0}", data.saveSlotName);
            this.saveLevel.text = string.Format("Level {0}", data.currentLevel);
            Sprite icon = NormalModeIcon;
            if (data.gameMode == PlayerData.GameMode.Hardcore) {
                icon = HardcoreModeIcon;
            }
            else if (data.gameMode == PlayerData.GameMode.Explorer) {
                icon = ExplorerModeIcon;
            }
            saveIcon.sprite = icon;
        }
        else {
            isNew = true;
            data = new PlayerData();
            // New Game
            this.newContainer.SetActive(true);

            // Saved Game
            this.existingContainer.SetActive(false);
        }

        // Play Button
        data.saveSlot = this.saveIndex;
        // refresh runs on each enable, so old listeners are removed first; otherwise one click
        // would fire a handler for every past refresh.
        this.saveSlotButton.onClick.RemoveAllListeners();
        if(isNew){
            this.saveSlotButton.onClick.AddListener(
                  delegate {
                      this.WelcomeUIManager.selectNewSaveSlot(data);
                  }
              );
        }else{
            this.saveSlotButton.onClick.AddListener(
                  delegate {
                      this.WelcomeUIManager.loadFromSaveSlot(data);
                  }
              );

        }

        // Button Deletion
        this.deleteButton.onClick.RemoveAllListeners();
        this.deleteButton.onClick.AddListener(
            delegate {
                this.WelcomeUIManager.showDeleteConfirmation(this.saveIndex);
            }
        );

        // Button Edit
        this.editButton.onClick.RemoveAllListeners();
        this.editButton.onClick.AddListener(
            delegate {
                // The confirm button belongs to the shared modal singleton, so each edit click
                // rebinds it to this slot's data before opening the input modal. Confirming
                // renames the slot, closes the modals, makes this data current and saves it.
                MessageModalUIManager.MMUIM.INPUT_MODAL_CONFIRM_BTN.onClick.RemoveAllListeners();
                MessageModalUIManager.MMUIM.INPUT_MODAL_CONFIRM_BTN.onClick.AddListener(() => {
                    data.saveSlotName = MessageModalUIManager.MMUIM.INPUT_MODAL_INPUT_FIELD.text;
                    saveTitle.text = string.Format("{0}", data.saveSlotName);
                    MessageModalUIManager.MMUIM.clearAllMessageModals();
                    PlayerDataController.PDM.currentPlayerData = data;
                    PlayerDataController.PDM.SavePlayerData(false);
                });
                MessageModalUIManager.MMUIM.showModal("INPUT_MODAL", "Enter Saveslot Name");
            });
    }

}
