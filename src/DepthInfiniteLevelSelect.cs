/*
 * Builds the scrollable list of Infinite Corridor tier buttons and drives the shared description
 * modal from the chosen tier. Each enable rebuilds the list from tier 3 up to the first tier not
 * yet completed. It then selects the remembered tier, or the newest tier if none is remembered,
 * and scrolls to it. Selecting a tier hands a freshly generated depth to
 * DepthLevelDescriptionModal and stores the tier in DepthDataManager.lastSelectedDepthTier, so the
 * choice survives a rebuild. It also flags the matching button and writes that tier's bonus
 * summary. refreshChaos lets the modal update the selected button after chaos changes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.SceneManagement;
using TMPro;
using DG.Tweening;

public class DepthInfiniteLevelSelect : MonoBehaviour
{
    public ScrollRect LevelSelectScrollRect;
    public GameObject LevelSelectContainer;
    public GameObject LevelSelectPrefab;
    public DepthLevelDescriptionModal DepthLevelDescriptionModal;
    public TextMeshProUGUI TierInfoText;
    /// <summary>
    /// Set by selectTier and used by refreshChaos; it stays null until some tier has been selected.
    /// </summary>
    DepthInfiniteLevelSelectBtn currentlySelectedBtn;
    private List<GameObject> LevelSelectBtns = new List<GameObject>();

    void OnEnable()
    {
        Refresh();
    }

    void Refresh()
    {
        // Destroy current level select buttons
        foreach (Transform child in LevelSelectContainer.transform)
        {
            // Destroy takes effect at the end of the frame, so the old buttons linger briefly.
            // LevelSelectBtns is cleared so that selectTier only sees the new buttons.
            Destroy(child.gameObject);
        }
        LevelSelectBtns.Clear();
        
        DepthSaveInfo lowMoreSaveInfo = DepthDataManager.getDepthSaveInfoByTier(3);
        int startTier = 3;
        // Default to lowmore defeated
        int endTier = 3;
        // Calculate end tier
        foreach (DepthSaveInfo saveInfo in PlayerDataController.PDM.currentPlayerData.DepthSaveInfo)
        {
            // endTier moves up one step for each completed tier found in list order, so the first
            // uncompleted tier is also offered. For example, completed saves for tiers 3 and 4
            // give endTier 5. A save listed before the save of the tier below it does not advance
            // endTier.
            if (saveInfo.tier == endTier && saveInfo.numOfCompletion > 0)
            {
                endTier++;
            }
        }

        int numOfLevels = 1;
        
        GameObject lastSelectedBossFightIcon = null;
        for (int i = startTier; i <= endTier; i++)
        {
            // Copied on each iteration so every click listener captures its own tier rather than
            // the shared loop variable.
            int tier = i;
            DepthSaveInfo saveInfo = DepthDataManager.getDepthSaveInfoByTier(tier);
            // Buttons stack downward 70 units apart with a 25 unit offset: tier 3 sits at y -25
            // and tier 5 at y -165.
            GameObject BossFightIconPrefab = Instantiate(
                LevelSelectPrefab,
                new Vector3(0f, ((i - 3) * -70) - 25, 0),
                Quaternion.identity
            );
            // Parent the card holder
            BossFightIconPrefab.transform.SetParent(LevelSelectContainer.transform, false);
            BossFightIconPrefab.GetComponent<DepthInfiniteLevelSelectBtn>().saveInfo = saveInfo;
            // Refresh is called explicitly because the button's own OnEnable already ran during
            // Instantiate, before saveInfo was assigned.
            BossFightIconPrefab.GetComponent<DepthInfiniteLevelSelectBtn>().Refresh();
            BossFightIconPrefab.GetComponent<Button>().onClick.RemoveAllListeners();
            BossFightIconPrefab.GetComponent<Button>().onClick.AddListener(() =>
            {
                selectTier(tier);
            });
            LevelSelectBtns.Add(BossFightIconPrefab);
            
            // A remembered tier of -1 means none, and then the last, highest tier is selected. A
            // remembered tier outside the built range selects nothing and leaves
            // lastSelectedBossFightIcon null, so no snap happens.
            if (DepthDataManager.lastSelectedDepthTier != -1)
            {
                if (DepthDataManager.lastSelectedDepthTier == tier)
                {
                    selectTier(tier);
                    lastSelectedBossFightIcon = BossFightIconPrefab;
                }
            }
            else if (i == endTier)
            {
                selectTier(tier);
                lastSelectedBossFightIcon = BossFightIconPrefab;
            }

            numOfLevels++;
        }
        
        // numOfLevels starts at 1, so the container is one row taller than the buttons: three
        // buttons give 4 * 70 = 280.
        float containerHeight = (numOfLevels * 70);
        var sizeDelta = ((RectTransform)LevelSelectContainer.GetComponent(typeof(RectTransform))).sizeDelta;
        sizeDelta = new Vector2(sizeDelta.x, containerHeight);
        ((RectTransform)LevelSelectContainer.GetComponent(typeof(RectTransform))).sizeDelta = sizeDelta;

        // Snap to current selection
        if (lastSelectedBossFightIcon != null)
        {
            // The snap runs as a coroutine on this component, so deactivating this object stops
            // it.
            StartCoroutine(
                UtilsManager.SnapTo(LevelSelectScrollRect,
                    LevelSelectContainer.GetComponent<RectTransform>(),
                    lastSelectedBossFightIcon.GetComponent<RectTransform>(),
                    25
                )
            );
        }
    }

    void selectTier(int tier)
    {
        DepthLevelDescriptionModal.depth = DepthDataManager.generateNewDepthBase(tier);
        DepthLevelDescriptionModal.refresh();
        DepthDataManager.lastSelectedDepthTier = tier;

        foreach (var boss in LevelSelectBtns)
        {
            // Only buttons created so far are updated here. During a rebuild, buttons added after
            // this call keep their default unselected state.
            boss.GetComponent<DepthInfiniteLevelSelectBtn>().isSelected = boss.GetComponent<DepthInfiniteLevelSelectBtn>().saveInfo.tier == tier;
            if (boss.GetComponent<DepthInfiniteLevelSelectBtn>().isSelected)
            {
                currentlySelectedBtn = boss.GetComponent<DepthInfiniteLevelSelectBtn>();
            }
            boss.GetComponent<DepthInfiniteLevelSelectBtn>().Refresh();
        }

        // Bonuses are measured from tier 3's monster level, so tier 3 itself shows +0.00% for
        // every stat.
        int lowMoreMl = DepthDataManager.getMonsterLevelByDepthTier(3);
        int currentMl = DepthDataManager.getMonsterLevelByDepthTier(tier);
        // Monster level difference from the first infinite tier
        int offset = currentMl - lowMoreMl;
        // Based points
        float health = offset * GlobalConfigManager.DEPTH_ML_HEALTH_GROWTH * 100f;
        // Each multiplier is scaled by 100 into a percentage: an offset of 10 with a multiplier of
        // 0.02 reads +20.00%.
        float bafDmg = offset * GlobalConfigManager.DEPTH_ML_DMG_MULTI * 100f;
        float sp = offset * GlobalConfigManager.DEPTH_ML_SP_MULTI * 100f;
        float dropRate = offset * GlobalConfigManager.DEPTH_ML_DROP_MULTI * 100f;
        float goldRate = offset * GlobalConfigManager.DEPTH_ML_GOLD_MULTI * 100f;
        float matGainRate = offset * GlobalConfigManager.DEPTH_ML_MAT_MULTI * 100f;
        
        TierInfoText.text = string.Empty;
        // Health
        TierInfoText.text += string.Format("+{0}% monster health\n\n+{1}% monster basic attack damage\n\n+{2}% monster spell power",
            health.ToString("F2"),
            bafDmg.ToString("F2"),
            sp.ToString("F2")
            );
        // Misc
        TierInfoText.text += string.Format("\n\n\n<color=#FF911F>+{0}% drop rate\n\n+{1}% gold gained\n\n+{2}% material quantity</color>", dropRate.ToString("F2"), goldRate.ToString("F2"), matGainRate.ToString("F2"));
        // tier - 2 is the displayed tier number; it is divided by the per-tier constant and
        // rounded to a whole soul count.
        TierInfoText.text += string.Format("\n\n<color=#FF911F>Boss rooms drop {0} Cursed Soul</color>",
            Mathf.RoundToInt((float)((tier - 2) / GlobalConfigManager.DEPTH_BOSS_ROOM_SOUL_BONUS_PER_TIER)));
        TierInfoText.text += string.Format("\n\n<color=#FF911F>Cursed rooms drop {0} additional Cursed Soul</color>",
            Mathf.RoundToInt((float)((tier - 2) / GlobalConfigManager.DEPTH_CURSED_ROOM_SOUL_BONUS_PER_TIER)));
    }

    public void refreshChaos()
    {
        // Before any tier has been selected there is no button to update.
        if (currentlySelectedBtn == null)
        {
            return;
        }

        currentlySelectedBtn.Refresh();
    }
}
