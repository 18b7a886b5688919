/*
 * Drives one world-map door that stands for a level or a dungeon. On enable it builds the door's
 * look from save data: the boss head, the completion stars, the open or closed animation and the
 * head sprite. Every frame it refreshes the chaos marker and turns the mouse collider on or off,
 * depending on whether an overlay blocks input. Mouse enter, exit and up then show a hover outline
 * and open the level or dungeon modal. Each of these steps first calls isUnLocked, which re-reads
 * progress for the required ids through PlayerDataController.
 */
using UnityEngine;

public class LevelDoorUI : MonoBehaviour
{
    /// <summary>
    /// Ids of levels, and on the next line of dungeons, whose completion at requiredLevelDifficulty
    /// unlocks this door. Completing any one of them is enough, and when both arrays are empty the
    /// door is always unlocked.
    /// </summary>
    public int[] requiredLevelIds = new int[] { };
    public int[] requiredDungeonIds = new int[] { };
    public Level.DifficultyData requiredLevelDifficulty = default(Level.DifficultyData);
    public GameObject modalContainer;

    public WorldUIManager WorldUIManager;

    public SpriteRenderer doorHeadSprite;
    public SpriteRenderer doorOutlineSprite;
    public Animator doorAnimator;

    public Sprite NORMAL_HEAD_SPRITE;
    public Sprite BRUTAL_HEAD_SPRITE;
    public Sprite INSANE_HEAD_SPRITE;
    public Sprite LevelCompletionIcon_COMPLETE;


    public GameObject BossHeadContainer;
    public GameObject StarContainer;
    public GameObject ChaosIndicator;

    /// <summary>
    /// Used as a dungeon id when isDungeon is true and as a level id otherwise, both for save
    /// lookups and for what a click opens.
    /// </summary>
    public int levelId = 1;
    public bool isDungeon = false;
    public Collider2D mouseCollider;
    /// <summary>
    /// A single-difficulty door always shows the insane head and only the middle star, and a click
    /// on it forces Normal difficulty.
    /// </summary>
    public bool onlyOneDifficulty;

    private void Update()
    {
        // Runs every frame, so the chaos marker follows tier changes made while the map is open.
        this.refreshIndicator();
        if (mouseCollider != null)
        {
            // Unity sends OnMouseEnter, OnMouseExit and OnMouseUp only through an enabled
            // collider, so turning it off while an overlay is up silences the door's hover and
            // click.
            mouseCollider.enabled = this.isClickable();
        }
    }

    private void OnEnable()
    {
        // The three setup steps share only this level object; each one reads save data and the
        // lock state on its own.
        Level level = LevelDataController.LDM.getLevelbyId(this.levelId);

        this.SetUpHeads(level);
        this.SetUpStars(level);
        this.SetUpDoors(level);
    }

    private void SetUpDoors(Level level)
    {
        // A locked door stays closed and hides its boss head, but its head sprite is still set.
        // Without a save record that sprite falls back to the normal head.
        bool unLocked = this.isUnLocked();

        if (!unLocked)
        {
            this.doorAnimator.SetBool("isClosed", true);
            this.BossHeadContainer.SetActive(false);
            this.setDoorSprite();
            return;
        }

        //if only one difficulty level they never get play the close animation
        if (this.onlyOneDifficulty && PlayerDataController.PDM.getLevelSaveInfoByid(this.levelId, this.isDungeon) == null)
        {
            // A missing save record means the door is shown unlocked with no progress yet, so it
            // plays the open animation with smoke and a sound. Once a record exists, neither
            // branch runs and only the head sprite is refreshed.
            this.doorAnimator.SetBool("isClosed", false);
            this.doorAnimator.SetBool("isOpen", true);
            SpriteManager.SPM.SpawnVFXInterface(this.transform, SpriteManager.SPM.UI_DOOR_OPEN_SMOKE, 6);
            AudioManager.PlayOneShotAudio("UI_LEVEL_DOOR_OPEN", -1f, true);
        }
            //if door has never been seen
        else if (PlayerDataController.PDM.getLevelSaveInfoByid(this.levelId, this.isDungeon) == null)
        {
            this.doorAnimator.SetBool("isClosed", false);
            this.doorAnimator.SetBool("isOpen", true);
            SpriteManager.SPM.SpawnVFXInterface(this.transform, SpriteManager.SPM.UI_DOOR_OPEN_SMOKE, 6);
            AudioManager.PlayOneShotAudio("UI_LEVEL_DOOR_OPEN", -1f, true);
        }
        this.setDoorSprite();
    }

    /// <summary>
    /// Shows the head of the next difficulty to beat, capped at insane. No progress gives the
    /// normal head, NormalDone gives brutal, and BrutalDone or InsaneDone gives insane. The checks
    /// run from highest to lowest, so a save with both NormalDone and BrutalDone set stops at the
    /// brutal check and shows insane.
    /// </summary>
    private void setDoorSprite()
    {
        if (this.onlyOneDifficulty)
        {
            this.RefreshDifficulty(Level.DifficultyData.Insane);
        }

        //if in insaneMode
        else if (PlayerDataController.PDM.getLevelSaveInfoByid(this.levelId, this.isDungeon) != null
            && PlayerDataController.PDM.getLevelSaveInfoByid(this.levelId, this.isDungeon).InsaneDone)
        {
            this.RefreshDifficulty(Level.DifficultyData.Insane);
        }

        //if in brutal mode
        else if (PlayerDataController.PDM.getLevelSaveInfoByid(this.levelId, this.isDungeon) != null
            && PlayerDataController.PDM.getLevelSaveInfoByid(this.levelId, this.isDungeon).BrutalDone)
        {
            this.RefreshDifficulty(Level.DifficultyData.Insane);
        }
        //if in normal mode
        else if (PlayerDataController.PDM.getLevelSaveInfoByid(this.levelId, this.isDungeon) != null
            && PlayerDataController.PDM.getLevelSaveInfoByid(this.levelId, this.isDungeon).NormalDone)
        {
            this.RefreshDifficulty(Level.DifficultyData.Brutal);
        }
        else
        {
            this.doorHeadSprite.sprite = this.NORMAL_HEAD_SPRITE;
        }
    }

    /// <summary>
    /// A chaos tier of 1 or more shows the marker; 0 or a negative value hides it.
    /// </summary>
    public void refreshIndicator()
    {
        int tier = MonsterModManager.MMC.getChaosTierByLevelId(this.levelId, this.isDungeon);
        this.ChaosIndicator.SetActive(tier > 0);
    }

    private void SetUpHeads(Level level)
    {
        //first remove all the previous records from container
        foreach (Transform t in this.BossHeadContainer.transform)
        {
            // Destroy takes effect only at the end of the frame, so the old heads are still
            // children when the new one is added below.
            Destroy(t.gameObject);
        }

        // Dungeon doors never get a boss head; the container is just emptied.
        if (this.isDungeon)
        {
            return;
        }

        Boss boss = LevelDataController.LDM.getMainBossByLevelId(level.Id);
        // A head is added only for a main boss that has a head prefab. It is parented with
        // worldPositionStays false, so it takes the container's local layout, and it is tinted
        // when the boss has a colour shift.
        if (boss != null && boss.BossHeadPrefab_Sprite != null)
        {
            GameObject p = GameObject.Instantiate(boss.BossHeadPrefab_Sprite);
            p.transform.SetParent(this.BossHeadContainer.transform, false);
            if (boss.hasColorShift == true)
            {
                UtilsManager.setBossColor(p, boss);
            }

        }
    }

    private void SetUpStars(Level level)
    {
        bool unLocked = this.isUnLocked();

        // The star row shows only on unlocked doors that are not training dummies. A locked door
        // returns right after this, leaving the star sprites as they are.
        StarContainer.SetActive(!level.isTrainingDummy && unLocked);

        if (!unLocked)
        {
            return;
        }

        if (this.onlyOneDifficulty)
        {
            // A single-difficulty door uses only the middle star, which lights once Normal is
            // done.
            this.StarContainer.transform.Find("Star1").gameObject.SetActive(false);
            this.StarContainer.transform.Find("Star3").gameObject.SetActive(false);

            if (PlayerDataController.PDM.getLevelSaveInfoByid(level.Id, this.isDungeon) != null
            && PlayerDataController.PDM.getLevelSaveInfoByid(level.Id, this.isDungeon).NormalDone)            
            {
                this.StarContainer.transform.Find("Star2").GetComponent<SpriteRenderer>().sprite = this.LevelCompletionIcon_COMPLETE;
            }
        }
        else
        {
            // Otherwise Star1, Star2 and Star3 track Normal, Brutal and Insane separately. For
            // example, a save with only BrutalDone lights just the middle star. This code only
            // ever switches stars to the complete icon, never back.
            if (PlayerDataController.PDM.getLevelSaveInfoByid(level.Id, this.isDungeon) != null
            && PlayerDataController.PDM.getLevelSaveInfoByid(level.Id, this.isDungeon).NormalDone)
            {
                this.StarContainer.transform.Find("Star1").GetComponent<SpriteRenderer>().sprite = this.LevelCompletionIcon_COMPLETE;
            }

            if (PlayerDataController.PDM.getLevelSaveInfoByid(level.Id, this.isDungeon) != null
                && PlayerDataController.PDM.getLevelSaveInfoByid(level.Id, this.isDungeon).BrutalDone)
            {
                this.StarContainer.transform.Find("Star2").GetComponent<SpriteRenderer>().sprite = this.LevelCompletionIcon_COMPLETE;
            }

            if (PlayerDataController.PDM.getLevelSaveInfoByid(level.Id, this.isDungeon) != null
                && PlayerDataController.PDM.getLevelSaveInfoByid(level.Id, this.isDungeon).InsaneDone)
            {
                this.StarContainer.transform.Find("Star3").GetComponent<SpriteRenderer>().sprite = this.LevelCompletionIcon_COMPLETE;
            }
        }
    }

    private void RefreshDifficulty(Level.DifficultyData difficulty)
    {
        // Any other difficulty value leaves the head sprite unchanged.
        switch (difficulty)
        {
            case Level.DifficultyData.Normal:
                doorHeadSprite.sprite = this.NORMAL_HEAD_SPRITE;
                break;
            case Level.DifficultyData.Brutal:
                doorHeadSprite.sprite = this.BRUTAL_HEAD_SPRITE;
                break;
            case Level.DifficultyData.Insane:
                doorHeadSprite.sprite = this.INSANE_HEAD_SPRITE;
                break;
        }
    }

    private bool isUnLocked()
    {
        // Starts false and stays false for non-empty lists until a listed id has a save record
        // with the flag for requiredLevelDifficulty. The unlocked == false guards stop later ids
        // from overwriting a true result. For example, ids {3, 5} at Brutal, where only 5 has
        // BrutalDone: id 3 leaves it false and id 5 sets it true.
        bool unlocked = false;

        if (this.requiredLevelIds.Length == 0 && this.requiredDungeonIds.Length == 0)
        {
            unlocked = true;
        }

        // Level ids are looked up with the dungeon flag false, and the dungeon ids below with it
        // true.
        foreach (int rl in requiredLevelIds)
        {
            if (this.requiredLevelDifficulty == Level.DifficultyData.Normal && unlocked == false)
            {
                unlocked = PlayerDataController.PDM.getLevelSaveInfoByid(rl, false) != null && PlayerDataController.PDM.getLevelSaveInfoByid(rl, false).NormalDone;
            }
            else if (this.requiredLevelDifficulty == Level.DifficultyData.Brutal && unlocked == false)
            {
                unlocked = PlayerDataController.PDM.getLevelSaveInfoByid(rl, false) != null && PlayerDataController.PDM.getLevelSaveInfoByid(rl, false).BrutalDone;
            }
            else if (this.requiredLevelDifficulty == Level.DifficultyData.Insane && unlocked == false)
            {
                unlocked = PlayerDataController.PDM.getLevelSaveInfoByid(rl, false) != null && PlayerDataController.PDM.getLevelSaveInfoByid(rl, false).InsaneDone;
            }
        }

        foreach (int rl in requiredDungeonIds)
        {
            if (this.requiredLevelDifficulty == Level.DifficultyData.Normal && unlocked == false)
            {
                unlocked = PlayerDataController.PDM.getLevelSaveInfoByid(rl, true) != null && PlayerDataController.PDM.getLevelSaveInfoByid(rl, true).NormalDone;
            }
            else if (this.requiredLevelDifficulty == Level.DifficultyData.Brutal && unlocked == false)
            {
                unlocked = PlayerDataController.PDM.getLevelSaveInfoByid(rl, true) != null && PlayerDataController.PDM.getLevelSaveInfoByid(rl, true).BrutalDone;
            }
            else if (this.requiredLevelDifficulty == Level.DifficultyData.Insane && unlocked == false)
            {
                unlocked = PlayerDataController.PDM.getLevelSaveInfoByid(rl, true) != null && PlayerDataController.PDM.getLevelSaveInfoByid(rl, true).InsaneDone;
            }
        }

        return unlocked;
    }

    private void OnMouseEnter()
    {
        bool unLocked = this.isUnLocked();
        if (!unLocked)
        {
            return;
        }

        // Hover is ignored while an overlay blocks input, matching the collider gating in Update.
        if (!this.isClickable())
        {
            return;
        }

        // Any active child of modalContainer means a modal is already open, so no outline is drawn
        // over it.
        foreach (Transform child in this.modalContainer.transform)
        {
            if (child.gameObject.activeInHierarchy)
            {
                return;
            }
        }

        this.doorOutlineSprite.gameObject.SetActive(true);

        AudioManager.PlayOneShotAudio("UI_OUTLINE_HOVER", -1f, false);
    }

    private void OnMouseExit()
    {
        // Locked doors never show the outline, so there is nothing to hide for them.
        bool unLocked = this.isUnLocked();
        if (!unLocked)
        {
            return;
        }

        this.doorOutlineSprite.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns false while either the world overlay or the message-modal blocking canvas is active
    /// in the hierarchy.
    /// </summary>
    private bool isClickable()
    {
        if (this.WorldUIManager.ModalDisabledOverlay.activeInHierarchy)
        {
            return false;
        }

        if (MessageModalUIManager.MMUIM.ModalDisabledCanvas.activeInHierarchy)
        {
            return false;
        }

        return true;
    }

    private void OnMouseUp()
    {
        bool unLocked = this.isUnLocked();
        if (!unLocked || !this.isClickable())
        {
            return;
        }

        // The click sound plays before the open-modal check, so a click behind an open modal still
        // sounds but does nothing else.
        AudioManager.PlayOneShotAudio("UI_MENU_BTN_CLICK", -1f, false);

        foreach (Transform child in this.modalContainer.transform)
        {
            if (child.gameObject.activeInHierarchy)
            {
                return;
            }
        }

        // Entry is refused once acquired artifacts reach the armory limit, which keeps at least
        // one slot free. The test-server flag skips this check.
        if (PlayerDataController.PDM.getNumberofAcquiredArtifacts() >=
            OtherGameDataController.maxInventorySpace && !GlobalConfigManager.GCM.IS_TEST_SERVER)
        {
            this.WorldUIManager.showMessageModal(string.Format("Your Armory is full, please make sure to have " +
                "at least 1 empty slot in the Armory"));
            return;
        }

        if (this.isDungeon)
        {
            // A dungeon always starts at floor 1 and is made the current dungeon before its modal
            // opens.
            OtherGameDataController.GDM.currentDarkAltarFloor = 1;
            LevelDataController.LDM.CurrentDungeon = LevelDataController.LDM.getDungeonbyId(this.levelId);

            //[1-3] is the demo level don't allow this change
            if (this.levelId >= 1 && this.levelId <= 3)
            {
                LevelDataController.LDM.currentSelectedDifficulty = Level.DifficultyData.Insane;
            }
            else
            {
                LevelDataController.LDM.currentSelectedDifficulty = Level.DifficultyData.Normal;
            }

            this.WorldUIManager.showDungeonModal(LevelDataController.LDM.getDungeonbyId(this.levelId));
        }
        else
        {
            Level level = LevelDataController.LDM.getLevelbyId(this.levelId);
            // Single-difficulty levels always open at Normal; other levels keep whatever
            // difficulty is currently selected.
            if (this.onlyOneDifficulty)
            {
                LevelDataController.LDM.currentSelectedDifficulty = Level.DifficultyData.Normal;
            }

            this.WorldUIManager.showLevelModal(level, true);
        }
    }
}
