/*
 * Drives one talent node in the skill tree view. RefreshTalentNodeUI loads the talent by key and
 * rebuilds the node from player data: icon, lock shading, mastery stars, level skin, quality
 * marker, and click handlers that report to the tree manager. Talents above the player's level get
 * a lock display instead. Fading is deferred, because setting isBlured and isDirty lets the next
 * Update apply the alpha to the listed graphics once. Hovering can also select the node when the
 * player's hover select setting is on.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TalentUINode : MonoBehaviour
{
    /// <summary>
    /// Blurred nodes are drawn at alpha 30 of 255, others fully opaque; the change shows only after
    /// isDirty is set.
    /// </summary>
    public bool isBlured = false;
    public GameObject masteryStarContainer;
    public SkillTreeViewUIManager SkillTreeViewUIManager;
    public Material lockedMaterial;

    public Talent talent;

    public GameObject MasteryStarPrefab;

    public Sprite MasteryStarActivated;

    /// <summary>
    /// Starts true so the first Update applies the alpha; set it again after changing isBlured or
    /// adding graphics.
    /// </summary>
    public bool isDirty = true;
    /// <summary>
    /// In Update, only graphics listed here and Image children of masteryStarContainer receive the
    /// alpha.
    /// </summary>
    public List<Image> images = new List<Image>();
    public List<TextMeshProUGUI> texts = new List<TextMeshProUGUI>();

    void Update()
    {
        if (isDirty)
        {
            var finalTargetAlpha = isBlured ? 30 : 255;
            foreach (var img in images)
            {
                // Colour channels are floats from 0 to 1, so each is scaled to a byte to rebuild a
                // Color32 that keeps the RGB and replaces only the alpha; a red of 0.5 becomes
                // 127.
                img.color = new Color32((byte)(img.color.r * 255), (byte)(img.color.g * 255), (byte)(img.color.b * 255), (byte)(finalTargetAlpha));
                
            }
            foreach (var text in texts)
            {
                text.color = new Color32((byte)(text.color.r * 255), (byte)(text.color.g * 255), (byte)(text.color.b * 255), (byte)(finalTargetAlpha));

            }

            foreach (Transform child in masteryStarContainer.transform)
            {
                var img = child.GetComponent<Image>();
                if (img != null)
                { 
                    img.color = new Color32((byte)(img.color.r * 255), (byte)(img.color.g * 255), (byte)(img.color.b * 255), (byte)(finalTargetAlpha));
                }
            }

            isDirty = false;
        }

    }

    /// <summary>
    /// Rebinds the node to newTalentKey and redraws it; the key has to resolve to a talent, since
    /// its fields are read right away.
    /// </summary>
    public void RefreshTalentNodeUI(string newTalentKey)
    {
        talent = TalentDataController.TDM.FindTalentByKey(newTalentKey);

        transform.Find("Icon").GetComponent<Image>().sprite = talent.Icon;
        transform.Find("AscensionImg").GetComponent<Image>().sprite = talent.Icon;

        GetComponent<Image>().enabled = true;
        transform.Find("AscensionImg").gameObject.SetActive(false);

        // Needs talent assigned above; it shades the icon by the talent points invested.
        RefreshLockedState();

        //Mastry Stars =====================

        foreach (Transform child in transform.Find("DONOT_RENAME_MasteryStarsContainer"))
        {
            GameObject.Destroy(child.gameObject);
        }

        var currentTalentLevel = PlayerDataController.PDM.getTalentCurrentLevel(talent.Key);

        // One star per mastery level; stars up to the current talent level use the activated
        // sprite. Example: mastery 3 at talent level 2 gives stars at y 0, -15 and -30, with the
        // first two activated.
        var masteryLv = PlayerDataController.PDM.getCurrentTalentMasteryLevel(talent.Key);
        for (var i = 0; i < masteryLv; i++)
        {
            GameObject newObj = Instantiate(MasteryStarPrefab, new Vector3(0, i * -15), Quaternion.identity);

            // Passing false keeps the instantiated position as the local offset inside the
            // container instead of converting it from world space.
            newObj.transform.SetParent(transform.Find("DONOT_RENAME_MasteryStarsContainer").transform, false);
            if(currentTalentLevel >= i+1)
            {
                newObj.GetComponent<Image>().sprite = MasteryStarActivated;
            }
        }

        //Reset

        transform.Find("CurrentLevel").gameObject.transform.Find("Text").GetComponent<TextMeshProUGUI>().color = OtherGameDataController.WhiteColor;
        // Skin goes in order: default colours, then the max-level skin, then the bonus skin. A
        // later block overrides an earlier one, so a talent at max with bonus levels shows the
        // bonus skin.
        transform.Find("CurrentLevel").gameObject.GetComponent<Image>().color = new Color32(165, 113, 81, 255);
        transform.Find("Border").gameObject.GetComponent<Image>().color = OtherGameDataController.WhiteColor;

        if (talent.currentBaseLevel == talent.maxLevel)
        {
            //switch skin from current level to max level
            transform.Find("CurrentLevel").gameObject.transform.Find("Text").GetComponent<TextMeshProUGUI>().color = OtherGameDataController.talentTextFullColor;
            transform.Find("CurrentLevel").gameObject.GetComponent<Image>().color = OtherGameDataController.talentbkgFullColor;
            transform.Find("Border").gameObject.GetComponent<Image>().color = OtherGameDataController.talentBorderFullColor;

        }

        if (talent.currentBaseLevel > 0 && talent.bonusLevel > 0)
        {
            //switch skin from current level to max level WITH BONUS
            transform.Find("CurrentLevel").gameObject.transform.Find("Text").GetComponent<TextMeshProUGUI>().color = OtherGameDataController.talentTextFullWithBonusColor;
            transform.Find("CurrentLevel").gameObject.GetComponent<Image>().color = OtherGameDataController.talentbkgFullWithbonusColor;
            transform.Find("Border").gameObject.GetComponent<Image>().color = OtherGameDataController.talentBorderFullWithBonusColor;
        }

        // The label shows currentLevel, while the skin checks read currentBaseLevel and
        // bonusLevel.
        transform.Find("CurrentLevel").gameObject.transform.Find("Text").GetComponent<TextMeshProUGUI>().text = talent.currentLevel.ToString();
        if (talent.quality > 0)
        {
            transform.Find("CurrentQualityLevel").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("CurrentQualityLevel").gameObject.SetActive(false);
        }
        // Button clicks are cleared on every node, and only locked nodes add one back; unlocked
        // nodes take input through LeftAndRightClick. A node counts as locked while its unlock
        // level exceeds the player's level, unless the game runs as a test server.
        GetComponent<Button>().onClick.RemoveAllListeners();
        //if locked
        if (talent.unLockLevel > PlayerDataController.PDM.currentPlayerData.currentLevel && !GlobalConfigManager.GCM.IS_TEST_SERVER)
        {
            GetComponent<Image>().enabled = false;
            transform.Find("AscensionImg").gameObject.SetActive(false);
            transform.Find("Icon").gameObject.SetActive(false);
            transform.Find("CurrentLevel").gameObject.SetActive(false);
            transform.Find("LockIcon").gameObject.SetActive(true);
            // On locked nodes the click listener is added after the earlier ones were cleared, so
            // each refresh leaves only one.
            GetComponent<Button>().onClick.AddListener(() => {
                SkillTreeViewUIManager.SelectLockedTalent(talent.Key, talent.unLockLevel);
            });

        }
        else
        {
            GetComponent<Image>().enabled = true;
            if(transform.Find("AscensionImg").gameObject.activeInHierarchy)
            {
                transform.Find("AscensionImg").gameObject.SetActive(true);
            }
            transform.Find("CurrentLevel").gameObject.SetActive(true);
            transform.Find("LockIcon").gameObject.SetActive(false);
            transform.Find("Icon").gameObject.SetActive(true);
            // Unlocked nodes register their talent in the manager's search map on each refresh.
            SkillTreeViewUIManager.generateSearchStringMap(talent);

            // Right click selects with false and left click with true; clearing each event first
            // keeps one handler per refresh.
            GetComponent<LeftAndRightClick>().rightClick.RemoveAllListeners();
            GetComponent<LeftAndRightClick>().rightClick.AddListener(() => {
                SkillTreeViewUIManager.SelectTalent(talent.Key, false);
            });

            GetComponent<LeftAndRightClick>().leftClick.RemoveAllListeners();
            GetComponent<LeftAndRightClick>().leftClick.AddListener(() => {
                SkillTreeViewUIManager.SelectTalent(talent.Key, true);
            });
        }
    }

    /// <summary>
    /// Uses the locked material while points invested in the talent's type are below its
    /// requirement and clears it otherwise; does nothing before a talent is assigned.
    /// </summary>
    public void RefreshLockedState()
    {
        if (talent == null)
        {
            return;
        }

        if (PlayerDataController.PDM.getTotalPointsInvested(talent.Type) < talent.getRequiredPoints())
        {
            transform.Find("Icon").GetComponent<Image>().material = lockedMaterial;
        }
        else
        {
            transform.Find("Icon").GetComponent<Image>().material = null;
        }
    }

    //When the talent node is hovered
    void OnMouseEnter()
    {
        //Only select on hover when the hover select setting is on
        if (PlayerPrefs.GetInt(OtherGameDataController.TALENT_SKILL_HOVER_SELECT) != 1 || talent == null)
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so hover select stays off until the
            // setting is saved as 1.
            return; 
        }
       
        // Hovering the talent that is already selected does nothing, so the same selection is not
        // repeated while the pointer stays on it.
        if (SkillTreeViewUIManager == null
            || (SkillTreeViewUIManager.currentlySelectedTalent != null && SkillTreeViewUIManager.currentlySelectedTalent.Key == talent.Key))
        {
            return;
        }
        // Locked and unlocked talents are selected the same way a left click on the node selects
        // them.
        if (talent.unLockLevel > PlayerDataController.PDM.currentPlayerData.currentLevel && !GlobalConfigManager.GCM.IS_TEST_SERVER)
        {
            SkillTreeViewUIManager.SelectLockedTalent(talent.Key, talent.unLockLevel);
        }
        else
        {
            SkillTreeViewUIManager.SelectTalent(talent.Key, true);
        }
    }

}
