/*
 * Drives the talent tree screen. It picks a class, builds one prefab node per talent of that class
 * inside a scroll content, and shows the selected talent's description, mastery bonuses and
 * upgrade or downgrade buttons. State is split between the fields currentlySelectedClass and
 * currentlySelectedTalent and the player save held by PlayerDataController.PDM. Every upgrade,
 * downgrade, mastery purchase or reset writes to that save before the view is redrawn. Selection
 * goes through SelectTalent, which fills the info panel; a repeated click on the same node
 * performs whichever upgrade or downgrade Update has left enabled. Descriptions are built as rich
 * text by getTalentDescriptionByTalent, which also feeds a search cache used to blur nodes that do
 * not match a filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A MonoBehaviour on the talent screen. Unity calls OnEnable each time the screen is shown, and
/// then calls Update and LateUpdate every frame while it stays active. The public fields are scene
/// references assigned in the inspector. Most methods use them without null checks, so each one
/// must be wired before the screen is enabled.
/// </summary>
public class SkillTreeViewUIManager : MonoBehaviour
{
    /// <summary>
    /// The class whose tree is drawn, set by initTalentTree and SelectClass. It decides which
    /// talents DisplayTalentTree instantiates and whose invested points gate the buttons in Update.
    /// It also selects the mastery pool that the mastery upgrade button charges and the class named
    /// in requirement texts.
    /// </summary>
    private Talent.ClassType currentlySelectedClass;
    /// <summary>
    /// The talent shown in the info panel, or null when nothing is selected. Update hides the
    /// upgrade, downgrade and mastery controls while it is null. Upgrade, downgrade and mastery
    /// purchases set it to null just before calling SelectTalent again with the same key. Without
    /// that step, SelectTalent would take the repeated selection as another upgrade click and skip
    /// the redraw.
    /// </summary>
    public Talent currentlySelectedTalent;
    public ScreenManager ScreenManager;

    public GameObject DruidClassBtn;
    public GameObject PriestClassBtn;
    public GameObject OccultistClassBtn;

    public GameObject UpgradeBtn;
    public GameObject DownGradeBtn;
    public Sprite BtnSelectedBkg;
    public Sprite BtnUnSelectedBkg;
    public GameObject TalentTreeScrollContent;

    public GameObject TalentPrefab;
    private GameObject TalentObject;

    public GameObject ResetMasteryButton;
    public Text ResetMasteryCostText;

    public GameObject MasteryLockedContainer;
    public GameObject MasteryUnLockedContainer;

    public GameObject TalentMasteryContainer;

    public Text ClassMasteryText;
    public Text ClassMasteryDesc;
    public Text ClassMasteryBonusText;

    public Text TalentMasteryText;
    public Image TalentMasteryIcon;
    public TextMeshProUGUI TalentMasteryBonusText;
    public GameObject TalentMasteryUpgradeBtn;
    public Text TalentMasteryUpgradeText;
    public TextMeshProUGUI AvailiblePointText;
    public TextMeshProUGUI InvestedTalentPointText;
    public TextMeshProUGUI AvailibleMasteryPointText;
    public TextMeshProUGUI InvestedMasteryPointText;
    /// <summary>
    /// Extra mastery panels. OnEnable toggles them together with the locked and unlocked
    /// containers, so they are visible only when mastery is unlocked.
    /// </summary>
    public List<GameObject> MasteryContainers;
    /// <summary>
    /// Images that ChangeTextDisplay sets to the icon of the class currently on screen.
    /// </summary>
    public List<Image> masteryIcons;


    public GUIController ToolTipController;


    /// <summary>
    /// Applied to talent icons whose class has fewer invested points than the talent requires.
    /// Setting the material back to null restores the normal look.
    /// </summary>
    public Material lockedMaterial;

    /// <summary>
    /// Node layout in the scroll content. A node's x is startingX plus Position times XIncrement,
    /// and its y is startingY plus (tier - 1) times YIncrement; getPosition traces an example.
    /// </summary>
    private int startingX = 40;
    private int XIncrement = 80;
    private int startingY = -20;

    /// <summary>
    /// Negative, so each higher tier sits further down the content. DisplayTalentTree also adds it
    /// once more to pad the content height below the first node it places.
    /// </summary>
    private int YIncrement = -85;

    /// <summary>
    /// Index of the tooltip entry hovered in the description text, with -1 meaning none. LateUpdate
    /// passes it by reference, and UtilsManager updates it there, so the value carries over between
    /// frames.
    /// </summary>
    public int selectedTooltipIndex = -1;

    public GameObject TalentInfoContainer;
    public GameObject LockedTalentInfoContainer;
    public Text LockedTalentInfoText;

    public GameObject TalentInfoIcon;
    public Text TalentInfoName;
    public Text TalentInfoType;
    public TextMeshProUGUI TalentInfoDescription;
    public Text TalentInfoQualityDescription;
    public Image FavoriteIcon;

    public GameObject ControlBlock;
    public GameObject TalentBlock;

    public GameObject upgradeSkillEffectPrefab;
    public GameObject HealerModal;
    public GameObject TalentUpgradeHealerEffectPrefab_PRIEST;
    public GameObject TalentUpgradeHealerEffectPrefab_DRUID;
    public GameObject TalentUpgradeHealerEffectPrefab_OCCULT;
    public EXPBarManager MasteryExpBar;

    public GameObject MasteryEXPIndexBtn_DRUID;
    public GameObject MasteryEXPIndexBtn_PRIEST;
    public GameObject MasteryEXPIndexBtn_OCCULTIST;

    /// <summary>
    /// The current filter text; an empty string means no filter, and every node is shown unblurred.
    /// It is kept in a field so that nodes created later by DisplayTalentTree are filtered with the
    /// same text.
    /// </summary>
    private string searchString = string.Empty;


    /// <summary>
    /// Runs each time the screen is shown. initTalentTree picks the class again, so the screen
    /// reopens on the class with the most invested points rather than on the last class viewed.
    /// </summary>
    private void OnEnable()
    {
        initTalentTree();
        // The control and talent blocks are switched on here rather than in the inspector, so they
        // are visible every time the screen opens.
        ControlBlock.SetActive(true);
        TalentBlock.SetActive(true);

        // Called after the tree is built, so the tutorial modal opens over a populated screen.
        DisplayTUT();

        // Read once per enable. The locked and unlocked containers are shown exclusively, and the
        // extra mastery panels follow the unlocked state.
        var isMasteryUnlocked = PlayerDataController.PDM.isMasteryUnlocked();
        MasteryLockedContainer.SetActive(!isMasteryUnlocked);
        MasteryUnLockedContainer.SetActive(isMasteryUnlocked);

        foreach(var container in MasteryContainers)
        {
            container.SetActive(isMasteryUnlocked);
        }

        // Removes particle effects that UpgradeTalent left under the healer preview's
        // ParticleContainer child. Transform.Find returns null when no child has that name, so the
        // child must exist in the HealerModal hierarchy for this loop to run.
        Transform cpParticleContainter;
        cpParticleContainter = HealerModal.transform.Find("ParticleContainer");
        foreach (Transform child in cpParticleContainter.transform)
        {
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Chooses the class with the most invested talent points, then resets the selection, texts,
    /// buttons and info panel before building the tree. Ties go to Druid first, then Priest, then
    /// Occultist. For example, 5, 5 and 3 points pick Druid, and 2, 5 and 5 pick Priest. One total
    /// is always the maximum, so one branch always assigns; the Druid default set first also covers
    /// the case where none would.
    /// </summary>
    public void initTalentTree()
    {
        currentlySelectedClass = Talent.ClassType.Druid;
        var druidTotalPoint = PlayerDataController.PDM.getTotalPointsInvested(Talent.ClassType.Druid);
        var priestTotalPoit = PlayerDataController.PDM.getTotalPointsInvested(Talent.ClassType.Priest);
        var occultTotalPoint = PlayerDataController.PDM.getTotalPointsInvested(Talent.ClassType.Occultist);
        if (druidTotalPoint >= priestTotalPoit && druidTotalPoint >= occultTotalPoint)
        {
            currentlySelectedClass = Talent.ClassType.Druid;
        }
        else if (priestTotalPoit >= druidTotalPoint && priestTotalPoit >= occultTotalPoint)
        {
            currentlySelectedClass = Talent.ClassType.Priest;
        }
        else if (occultTotalPoint >= druidTotalPoint && occultTotalPoint >= priestTotalPoit)
        {
            currentlySelectedClass = Talent.ClassType.Occultist;
        }

        // The selection is cleared before the tree is rebuilt. The old node it points to is
        // destroyed by DisplayTalentTree, and Update must not read it afterwards.
        currentlySelectedTalent = null;
        ChangeTextDisplay(currentlySelectedClass);
        ChangeBtnDisplay(currentlySelectedClass);
        // Tooltip icons belong to nodes that are about to be destroyed, so the list is emptied
        // before the tree is rebuilt.
        ToolTipController.icons.Clear();
        ResetTalentInfo();



        // The per-class level labels on the mastery buttons are written only here, not in
        // SelectClass, so they refresh whenever the screen is enabled. Each button's label is read
        // from its "current_level_text" child. The experience bar is pointed at the chosen class
        // before DisplayExpUI draws it.
        if (PlayerDataController.PDM.isMasteryUnlocked())
        {
            MasteryEXPIndexBtn_DRUID.transform.Find("current_level_text").GetComponent<Text>().text = PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Druid).ToString();
            MasteryEXPIndexBtn_PRIEST.transform.Find("current_level_text").GetComponent<Text>().text = PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Priest).ToString();
            MasteryEXPIndexBtn_OCCULTIST.transform.Find("current_level_text").GetComponent<Text>().text = PlayerDataController.PDM.getCurrentMasteryLevelByClassType(Talent.ClassType.Occultist).ToString();

            MasteryEXPIndexBtn_DRUID.SetActive(true);
            MasteryEXPIndexBtn_PRIEST.SetActive(true);
            MasteryEXPIndexBtn_OCCULTIST.SetActive(true);
            MasteryExpBar.classType = currentlySelectedClass;
            MasteryExpBar.DisplayExpUI();
        }
        else
        {
            MasteryEXPIndexBtn_DRUID.SetActive(false);
            MasteryEXPIndexBtn_PRIEST.SetActive(false);
            MasteryEXPIndexBtn_OCCULTIST.SetActive(false);
        }

        // Drawn last, so the nodes are created after the selection and text state have been reset.
        DisplayTalentTree(currentlySelectedClass);
    }

    /// <summary>
    /// Stores the filter and reapplies it to every talent in the data set, not only those of the
    /// current class. Talents without a node are skipped inside filterTalentBySearchString.
    /// </summary>
    public void filterTalentsBySearchString(string searchStringInput)
    {
        searchString = searchStringInput;
        foreach (var talent in TalentDataController.TDM.talentData.Talents)
        {
            filterTalentBySearchString(talent);
        }
    }

    /// <summary>
    /// Sets the blur flag on a talent's node. An empty filter unblurs the node. Otherwise the node
    /// stays sharp only when its cached search text contains the filter, with both sides
    /// lower-cased. A talent with no cache entry is blurred whenever any filter is set. Example:
    /// the filter "heal" matches cached text containing "Healpower".
    /// </summary>
    public void filterTalentBySearchString(Talent talent)
    {
        // Talents of other classes, or ones whose node lacks a TalentUINode, have nothing to blur
        // and are left unchanged.
        if(talent.TalentObject != null && talent.TalentObject.GetComponent<TalentUINode>() != null)
        {
            if(searchString == string.Empty)
            {
                talent.TalentObject.GetComponent<TalentUINode>().isBlured = false;
            }
            else
            {
                if (!UtilsManager.talentSearchStringMap.ContainsKey(talent.Key))
                {
                    talent.TalentObject.GetComponent<TalentUINode>().isBlured = true;
                }
                else
                {
                    talent.TalentObject.GetComponent<TalentUINode>().isBlured = !UtilsManager.talentSearchStringMap[talent.Key].ToLower().Contains(searchString.ToLower());
                }
            }
            // isDirty is raised in every branch, so the node redraws even when its blur flag did
            // not change.
            talent.TalentObject.GetComponent<TalentUINode>().isDirty = true;

        }
    }

    /// <summary>
    /// Builds the searchable text for a talent once and caches it under the talent's key in
    /// UtilsManager.talentSearchStringMap. A key that is already cached returns at once, so the
    /// text keeps the talent level from the first call. The text joins the rendered description,
    /// the talent name and one line per mastery attribute. A filter can therefore match any of
    /// these, including the rich-text tags in the description.
    /// </summary>
    public void generateSearchStringMap(Talent talent)
    {
        if (UtilsManager.talentSearchStringMap.ContainsKey(talent.Key))
        {
            return;
        }
        var description = getTalentDescriptionByTalent(talent, PlayerDataController.PDM.getTalentCurrentLevel(talent.Key));
        List<string> attriString = new List<string>();

        var attributes = talent.masteryAttributes.ToList();
        foreach (var attribute in attributes)
        {
            // Each attribute's preText, postText and refId are written onto a DeepClone of the
            // base attribute before it is rendered. UpdateTalentMasteryView runs the same sequence
            // with the same arguments, so the search text and the displayed mastery lines come
            // from identical calls.
            ArtifactAttribute baseAttr = PlayerDataController.DeepClone(AttributesManager.ATRM.getBaseAttributByType(attribute.attriubteType));
            baseAttr.preText = attribute.preText;
            baseAttr.postText = attribute.postText;
            baseAttr.refId = attribute.refId;
            var str = AttributesManager.ATRM.getTextByAttribute(baseAttr, 10, false, 1, false, AttributesManager.ATRM.isAttributeWeaponElemental(baseAttr.attributeType), null, null, null, ArtifactAttribute.AddedType.STAND_ALONE, attribute.number);
            attriString.Add(str);
        }

        // Description, name and attribute lines are separated by spaces, with newlines between the
        // attribute lines. The result overwrites the cache entry for the key.
        var resultStr = string.Format("{0} {1} {2}", description, talent.TalentName, string.Join(System.Environment.NewLine, attriString.ToArray()));
        UtilsManager.talentSearchStringMap[talent.Key] = resultStr;
    }

    /// <summary>
    /// Recomputes the talent buttons and the point and gold labels every frame, so they follow the
    /// save without explicit refresh calls. Upgrade and downgrade appear only when a talent is
    /// selected and the class has at least the talent's required points. For example, with 7 points
    /// invested and a requirement of 8, both stay hidden.
    /// </summary>
    void Update()
    {
        if (currentlySelectedTalent != null && PlayerDataController.PDM.getTotalPointsInvested(currentlySelectedClass) >= currentlySelectedTalent.getRequiredPoints())
        {
            UpgradeBtn.SetActive(true);
            DownGradeBtn.SetActive(true);
            // Upgrade is hidden once the talent's base level reaches maxLevel, even though the
            // requirement is met.
            if (currentlySelectedTalent.currentBaseLevel >= currentlySelectedTalent.maxLevel)
            {
                UpgradeBtn.SetActive(false);
            }
            // Downgrade is hidden at level 0. Above that, it follows validateDownGradeTalent.
            // SelectTalent reads activeInHierarchy of both buttons to decide what a repeated click
            // does, so the state set here also gates that path.
            if (currentlySelectedTalent.currentLevel == 0)
            {

                DownGradeBtn.SetActive(false);
            }
            else
            {
                DownGradeBtn.SetActive(validateDownGradeTalent(currentlySelectedClass, currentlySelectedTalent.Key));
            }
        }
        else
        {
            UpgradeBtn.SetActive(false);
            DownGradeBtn.SetActive(false);
        }
        // The available-points label always shows the non-Ascension pool, unspentSkillTreePoint.
        AvailiblePointText.text = string.Format("Available talent points: <color=#FF911F>{0}</color>", PlayerDataController.PDM.currentPlayerData.unspentSkillTreePoint);

        // The mastery container appears exactly when a talent is selected, including talents
        // selected through SelectLockedTalent.
        TalentMasteryContainer.SetActive(currentlySelectedTalent != null);

        // The reset button is shown only when mastery is unlocked, and it is clickable only while
        // owned gold covers the cost. The cost label uses "n0" grouping and switches to the error
        // color when gold is short. resetMastery repeats the same gold comparison before spending.
        ResetMasteryButton.SetActive(PlayerDataController.PDM.isMasteryUnlocked());
        var totalGoldQuantity = MaterialDataController.MATDM.getMaterialOwnedByKey("GOLD");
        var GoldAmountNeeded = PlayerDataController.PDM.getCurrentMasteryResetGoldNeeded();
        ResetMasteryButton.GetComponent<Button>().interactable = totalGoldQuantity >= GoldAmountNeeded;
        ResetMasteryCostText.text = GoldAmountNeeded.ToString("n0");
        ResetMasteryCostText.color = totalGoldQuantity >= GoldAmountNeeded ? OtherGameDataController.WhiteColor : OtherGameDataController.ErrorColor;
    }

    /// <summary>
    /// Runs after every Update. Hover detection over the description text is delegated to
    /// UtilsManager, which receives the text's RectTransform and the main camera together with
    /// selectedTooltipIndex.
    /// </summary>
    private void LateUpdate()
    {
        UtilsManager.checkTalentLevelItemInfoHover(TalentInfoDescription, ref selectedTooltipIndex, Camera.main, TalentInfoDescription.GetComponent<RectTransform>());
    }

    /// <summary>
    /// Opens the talent tutorial modal while the save does not mark it as seen. Nothing in this
    /// class sets hasSeenTalentTUT, so the modal opens on every enable until that flag is set.
    /// </summary>
    private void DisplayTUT()
    {
        if (!PlayerDataController.PDM.currentPlayerData.hasSeenTalentTUT)
        {
            ScreenManager.showTutTalentModal();
        }
    }

    /// <summary>
    /// Decides whether removing one point from talentKey keeps the tree valid, checking two rules
    /// against the saved skill tree. First, when some saved talent names talentKey as its
    /// prerequisite and talentKey would fall to 0, the downgrade is refused. Second, outside
    /// Ascension, every learned talent of the class above tier 1 must still have (tier - 1) * 4
    /// points in lower tiers after the point is removed.
    /// </summary>
    public bool validateDownGradeTalent(Talent.ClassType classType, string talentKey)
    {
        foreach (SkillTreeSaveInfo skillTreeSaveInfo in PlayerDataController.PDM.currentPlayerData.SkillTreeSaveData)
        {
            Talent tal = TalentDataController.TDM.FindTalentByKey(skillTreeSaveInfo.skillTreeNodekey);
            // Example: a saved talent requires talentKey, and talentKey is at level 1. Then 1 - 1
            // = 0 <= 0, so the point is refused. At level 2 the result is 1 and the loop
            // continues. Each saved key must resolve through FindTalentByKey, because the result
            // is dereferenced directly.
            if (tal.requiredTalentKey != null
                && tal.requiredTalentKey != string.Empty
                && tal.requiredTalentKey == talentKey
                && (PlayerDataController.PDM.getTalentCurrentLevel(talentKey) - 1) <= 0)
            {
                return false;
            }
        }

        // Ascension talents skip the tier rule and pass once the prerequisite check has passed.
        if (currentlySelectedClass == Talent.ClassType.Ascension)
        {
            return true;
        }


        foreach (SkillTreeSaveInfo skillTreeSaveInfo in PlayerDataController.PDM.currentPlayerData.SkillTreeSaveData)
        {
            Talent tal = TalentDataController.TDM.FindTalentByKey(skillTreeSaveInfo.skillTreeNodekey);
            // Only learned talents of the given class impose a requirement, and tier-1 talents
            // need nothing below them.
            if (tal.Type == classType && tal.currentLevel != 0)
            {
                if(tal.tier != 1)
                {
                    var requiredTier = tal.tier - 1;
                    var totalPoints = 0;
                    // Adds up the saved levels of the class in tiers up to tier - 1. One is
                    // subtracted when an entry is the talent being downgraded, so the total
                    // reflects the state after the downgrade.
                    foreach (SkillTreeSaveInfo _skillTreeSaveInfo in PlayerDataController.PDM.currentPlayerData.SkillTreeSaveData)
                    {
                        Talent _tal = TalentDataController.TDM.FindTalentByKey(_skillTreeSaveInfo.skillTreeNodekey);
                        if (_tal.Type == classType && _tal.tier <= requiredTier)
                        {
                            totalPoints += _skillTreeSaveInfo.currentLevel;
                            if(_tal.Key == talentKey)
                            {
                                totalPoints -= 1;
                            }
                        }
                    }

                    // Uses the same threshold as the footer in getTalentDescriptionByTalent: 4
                    // points per tier below. Example: a learned tier-3 talent needs 8 points in
                    // tiers 1 and 2. With exactly 8 there and the downgraded talent among them,
                    // the total becomes 7 and the downgrade is refused. Downgrading the tier-3
                    // talent itself leaves this total unchanged, because its own tier is excluded.
                    if (totalPoints < (tal.tier - 1) * 4)
                    {
                        return false;
                    }
                }
            }
        }


        return true;
    }





    /// <summary>
    /// Entry point for the class buttons, which pass the enum value as an int. It clears the
    /// selection, then redraws the texts, buttons, info panel and tree for the new class.
    /// </summary>
    public void SelectClass(int classType)
    {
        currentlySelectedClass = (Talent.ClassType)classType;
        currentlySelectedTalent = null;
        ChangeTextDisplay(currentlySelectedClass);
        ChangeBtnDisplay(currentlySelectedClass);
        ToolTipController.icons.Clear();
        ResetTalentInfo();
        DisplayTalentTree(currentlySelectedClass);

        // Unlike initTalentTree, this rewrites neither the per-class level labels nor hides the
        // mastery buttons when mastery is locked. It only re-targets and redraws the experience
        // bar when mastery is unlocked.
        if (PlayerDataController.PDM.isMasteryUnlocked())
        {
            MasteryEXPIndexBtn_DRUID.SetActive(true);
            MasteryEXPIndexBtn_PRIEST.SetActive(true);
            MasteryEXPIndexBtn_OCCULTIST.SetActive(true);
            MasteryExpBar.classType = currentlySelectedClass;
            MasteryExpBar.DisplayExpUI();
        }

        // The click sound plays after the redraw; SelectTalent and SelectLockedTalent play the
        // same sound for node clicks.
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
    }

    /// <summary>
    /// Blanks the info panel and hides its icon and favorite marker, so no text from the previous
    /// talent remains after the selection is cleared.
    /// </summary>
    public void ResetTalentInfo()
    {
        TalentInfoIcon.SetActive(false);
        TalentInfoName.text = string.Empty;
        TalentInfoType.text = string.Empty;
        TalentInfoDescription.text = string.Empty;
        TalentInfoQualityDescription.text = string.Empty;
        FavoriteIcon.gameObject.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the visible tree for the selected class. Character stats are recalculated and the
    /// invested-points label is refreshed before the nodes are replaced. One TalentPrefab is
    /// instantiated per talent whose type equals currentlySelectedClass, excluding Ascension
    /// talents. Each node is linked back to this manager, refreshed and filtered against the
    /// current search text.
    /// </summary>
    public void DisplayTalentTree(Talent.ClassType classType)
    {
        PlayerDataController.PDM.ResetCharacterStats(true);
        ToolTipController.icons.Clear();
        refreshPointsInvested();
        // Unity's Destroy takes effect at the end of the frame, so the old nodes still exist as
        // children while the new ones are added.
        foreach (Transform transform in TalentTreeScrollContent.transform)
        {
            Destroy(transform.gameObject);
        }

        // -9999 marks that no node has been placed yet. The y of the first node placed while
        // walking the data in reverse is kept to size the content.
        float firstPositionY = -9999f;

        foreach (var talent in TalentDataController.TDM.talentData.Talents.Reverse())
        {
            if (talent.Type != Talent.ClassType.Ascension && talent.Type == currentlySelectedClass)
            {
                Vector3 position = getPosition(talent);
                if (firstPositionY == -9999f)
                {
                    firstPositionY = position.y;
                }

                // The position is passed to Instantiate and also set explicitly. SetParent with
                // worldPositionStays false then keeps those values as local coordinates inside the
                // scroll content, which is what getPosition computes.
                GameObject TalentObj = Instantiate(TalentPrefab, position, Quaternion.identity) as GameObject;
                TalentObj.transform.position = position;
                TalentObj.transform.SetParent(TalentTreeScrollContent.transform, false);
                // Storing the node on the Talent lets selection, upgrade and filtering code reach
                // it later through talent.TalentObject. Every rebuild replaces the reference.
                talent.TalentObject = TalentObj;
                TalentObj.GetComponent<TalentUINode>().SkillTreeViewUIManager = this;
                // The node receives this manager before RefreshTalentNodeUI runs, so it can call
                // back into SelectTalent and the other selection methods.
                TalentObj.GetComponent<TalentUINode>().RefreshTalentNodeUI(talent.Key);
                filterTalentBySearchString(talent);
            }
        }


        // The content height is the absolute value of firstPositionY + YIncrement - 30. Example: a
        // first node at y = -190 gives |-190 - 85 - 30| = 305. When no talent matched, the marker
        // stays at -9999 and the height becomes 10114. Only the height changes; the width keeps
        // its current value.
        var fixedYSize = Mathf.Abs(Mathf.RoundToInt((firstPositionY + YIncrement - 30)));
        RectTransform rt = (RectTransform)TalentTreeScrollContent.GetComponent(typeof(RectTransform));
        rt.sizeDelta = new Vector2(rt.sizeDelta.x, fixedYSize);
    }

    /// <summary>
    /// Asks every existing node of the current class to re-evaluate its locked state. One talent's
    /// points can satisfy other talents' tier or prerequisite requirements, so this runs after
    /// every point change. Talents without a node are skipped.
    /// </summary>
    public void refreshAllTalents()
    {
        foreach (var talent in TalentDataController.TDM.talentData.Talents.Reverse())
        {
            if (talent.Type != Talent.ClassType.Ascension && talent.Type == currentlySelectedClass && talent.TalentObject != null)
            {
                talent.TalentObject.GetComponent<TalentUINode>().RefreshLockedState();
            }
        }
    }

    /// <summary>
    /// Writes the invested-points label for the selected class. It is called after each rebuild,
    /// upgrade and downgrade.
    /// </summary>
    public void refreshPointsInvested()
    {
        InvestedTalentPointText.text = string.Format("Talent points Invested: {0}", PlayerDataController.PDM.getTotalPointsInvested(currentlySelectedClass));
    }

    /// <summary>
    /// Handles a click on a node. A click on the talent already selected counts as an action: it
    /// upgrades when isUpgrade is true and the upgrade button is active, and downgrades when
    /// isUpgrade is false and the downgrade button is active. It then returns without redrawing,
    /// even when neither button is active. Any other key becomes the new selection and fills the
    /// info panel, mastery view, type line and description.
    /// </summary>
    public void SelectTalent(string key, bool isUpgrade = true)
    {
        if(currentlySelectedTalent != null && currentlySelectedTalent.Key == key)
        {
            if (isUpgrade && UpgradeBtn.activeInHierarchy)
            {
                UpgradeTalent();
            }
            else if (!isUpgrade && DownGradeBtn.activeInHierarchy)
            {
                DownGradeTalent();
            }
            return;
        }

        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        // Switching to the normal info panel here undoes the locked panel that SelectLockedTalent
        // may have shown.
        LockedTalentInfoContainer.SetActive(false);
        TalentInfoContainer.SetActive(true);

        // The previous node's Selected animator flag is cleared first, so only one node is
        // animated as selected.
        if (currentlySelectedTalent != null)
        {
            currentlySelectedTalent.TalentObject.GetComponent<Animator>().SetBool("Selected", false);
        }

        // The result of FindTalentByKey and its TalentObject are used directly, so the key must
        // belong to a talent with a live node in the current tree.
        currentlySelectedTalent = TalentDataController.TDM.FindTalentByKey(key);
        currentlySelectedTalent.TalentObject.GetComponent<Animator>().SetBool("Selected", true);
        TalentInfoIcon.SetActive(true);
        // Both icon images receive the talent's sprite, but only one is active: "AscensionIcon"
        // for Ascension talents and "Icon" for all others.
        TalentInfoIcon.transform.Find("Icon").GetComponent<Image>().sprite = currentlySelectedTalent.Icon;
        TalentInfoIcon.transform.Find("AscensionIcon").GetComponent<Image>().sprite = currentlySelectedTalent.Icon;

        TalentInfoIcon.transform.Find("Icon").gameObject.SetActive(currentlySelectedTalent.Type != Talent.ClassType.Ascension);
        TalentInfoIcon.transform.Find("AscensionIcon").gameObject.SetActive(currentlySelectedTalent.Type == Talent.ClassType.Ascension);

        // Called after currentlySelectedTalent is assigned, because the mastery view reads it.
        UpdateTalentMasteryView();

        // Non-Ascension icons use lockedMaterial while the class's invested points are below the
        // talent's requirement. This is the same comparison Update uses to show the buttons.
        if (currentlySelectedTalent.Type != Talent.ClassType.Ascension)
        {
            if (PlayerDataController.PDM.getTotalPointsInvested(currentlySelectedClass) < currentlySelectedTalent.getRequiredPoints())
            {
                TalentInfoIcon.transform.Find("Icon").GetComponent<Image>().material = lockedMaterial;
            }
            else
            {
                TalentInfoIcon.transform.Find("Icon").GetComponent<Image>().material = null;
            }
        }
        else if(currentlySelectedTalent.EssenceEhanceType != Talent.ClassType.Ascension)
        {
            bool NotLocked = false;

            if(PlayerDataController.PDM.getTotalPointsInvested(currentlySelectedTalent.EssenceEhanceType) < currentlySelectedTalent.EssenceEhanceRequiredNumInvested)
            {
                NotLocked = true;
            }

            if (currentlySelectedTalent.requiredTalentKey != null && currentlySelectedTalent.requiredTalentKey != string.Empty && PlayerDataController.PDM.getTalentCurrentLevel(currentlySelectedTalent.requiredTalentKey) == 0)
            {
                NotLocked = true;
            }

            if (NotLocked)
            {
                TalentObject.transform.Find("AscensionImg").GetComponent<Image>().material = lockedMaterial;
            }
            else
            {
                TalentObject.transform.Find("AscensionImg").GetComponent<Image>().material = null;
            }

        }


        TalentInfoName.text = currentlySelectedTalent.TalentName;
        TalentInfoType.text = string.Empty;

        // Builds the type line as a comma-separated list of element names, followed by "Aura" when
        // the talent's characteristic is Aura, then wraps it in parentheses. Example: two elements
        // and an aura give "( A, B, Aura )". With neither, the text stays empty and the object's
        // active state is left as it was.
        var hasElement = false;
        foreach (DamageData.DamageElement element in currentlySelectedTalent.relatedElements)
        {
            TalentInfoType.gameObject.SetActive(true);
            if (hasElement)
            {
                TalentInfoType.text += ", ";
            }
            TalentInfoType.text += string.Format("{0}", OtherGameDataController.GDM.getElementTextByElementType(element));
            hasElement = true;
        }

        if (currentlySelectedTalent.characteristic == Talent.Characteristic.Aura)
        {
            TalentInfoType.gameObject.SetActive(true);
            if (hasElement)
            {
                TalentInfoType.text += ", ";
            }
            TalentInfoType.text += string.Format("{0}", "Aura");
            hasElement = true;
        }

        if (hasElement)
        {
            TalentInfoType.text = string.Format("( {0} )", TalentInfoType.text);
        }

        // The description uses the player's current level. At level 0 it becomes the level-1
        // preview described in getTalentDescriptionByTalent.
        TalentInfoDescription.text = getTalentDescriptionByTalent(currentlySelectedTalent, PlayerDataController.PDM.getTalentCurrentLevel(currentlySelectedTalent.Key));
    }

    /// <summary>
    /// Refreshes the mastery panel for currentlySelectedTalent and does nothing when no talent is
    /// selected. The next mastery level costs the current mastery level + 1 points from the class
    /// pool, so going from 2 to 3 costs 3. The tier also requires (tier - 1) * 6 mastery points
    /// already spent in the class: 0 for tier 1 and 12 for tier 3.
    /// </summary>
    public void UpdateTalentMasteryView()
    {
        if(currentlySelectedTalent == null)
        {
            return;
        }

        TalentMasteryText.text = string.Format("{0} Mastery Bonus", currentlySelectedTalent.TalentName);
        TalentMasteryIcon.sprite = currentlySelectedTalent.Icon;

        int currentTalentmasteryLevel = PlayerDataController.PDM.getCurrentTalentMasteryLevel(currentlySelectedTalent.Key);
        int currentLevel = PlayerDataController.PDM.getTalentCurrentLevel(currentlySelectedTalent.Key);
        int requiredPointsForNextLevel = currentTalentmasteryLevel + 1;

        // Max level counts as reached only when the mastery level equals the talent's maxLevel
        // exactly.
        bool maxLevelReached = currentTalentmasteryLevel == currentlySelectedTalent.maxLevel;
        bool notEnoughClassPoints = PlayerDataController.PDM.getCurrentMasteryAvailiablePointByClassType(currentlySelectedClass) < requiredPointsForNextLevel;

        int requiredSpentPointsInClassType = (currentlySelectedTalent.tier - 1) * 6;
        bool notEnoughSpentPoints = PlayerDataController.PDM.getCurrentMasterySpentPointsByClassType(currentlySelectedClass) < requiredSpentPointsInClassType;

        // The mastery icon uses the same invested-points lock test as the talent icon in
        // SelectTalent.
        if(PlayerDataController.PDM.getTotalPointsInvested(currentlySelectedClass) < currentlySelectedTalent.getRequiredPoints())
        {
            TalentMasteryIcon.GetComponent<Image>().material = lockedMaterial;
        }
        else
        {
            TalentMasteryIcon.GetComponent<Image>().material = null;
        }

        // Talents with no mastery attributes show a fixed message, hide the upgrade button and
        // clear the cost text. The return skips the listener wiring below.
        var attributes = currentlySelectedTalent.masteryAttributes.ToList();
        if (attributes.Count == 0)
        {
            TalentMasteryBonusText.text = "<color=#717171>No Mastery Availiable</color>";
            TalentMasteryUpgradeBtn.SetActive(false);
            TalentMasteryUpgradeText.text = string.Empty;
            return;
        }

        List<string> masteryStrings = new List<string>();
        // tempLevel is each attribute's 1-based position, so the n-th attribute belongs to mastery
        // level n. A line gets the locked tag plus TextMeshPro sprite 0 while mastery is below n.
        // It gets the muted tag when mastery has reached n but the talent's own level is below n,
        // and the highlight tag otherwise. Example: mastery 2, talent level 1 and three attributes
        // give highlight, muted, locked.
        var tempLevel = 1;
        foreach(var attribute in attributes)
        {
            ArtifactAttribute baseAttr = PlayerDataController.DeepClone(AttributesManager.ATRM.getBaseAttributByType(attribute.attriubteType));
            baseAttr.preText = attribute.preText;
            baseAttr.postText = attribute.postText;
            baseAttr.refId = attribute.refId;
            var str = AttributesManager.ATRM.getTextByAttribute(baseAttr, 10, false, 1, false, AttributesManager.ATRM.isAttributeWeaponElemental(baseAttr.attributeType), null, null, null, ArtifactAttribute.AddedType.STAND_ALONE, attribute.number);
            if (currentTalentmasteryLevel < tempLevel)
            {
                str = string.Format("<color=#717171><sprite=0>  {0}</color>\n", str);
            }
            else if (currentLevel < tempLevel)
            {
                str = string.Format("<color=#717171>{0}</color>\n", str);
            }
            else
            {
                str = string.Format("<color=#FF911F>{0}</color>\n", str);
            }
            masteryStrings.Add(str);
            tempLevel += 1;
        }

        // Each entry already ends in a newline and the join adds another, so entries are separated
        // by a blank line.
        TalentMasteryBonusText.text = string.Join(System.Environment.NewLine, masteryStrings.ToArray());


        TalentMasteryUpgradeBtn.SetActive(!maxLevelReached);
        // Listeners are removed first because this method runs on every selection and mastery
        // change. Otherwise each call would stack another handler, and one click would buy several
        // levels. The handler reads currentlySelectedTalent when clicked, while
        // requiredPointsForNextLevel is captured from this call.
        TalentMasteryUpgradeBtn.GetComponent<Button>().onClick.RemoveAllListeners();
        TalentMasteryUpgradeBtn.GetComponent<Button>().onClick.AddListener(() =>
        {
            upgradeTalentMastery(currentlySelectedClass, currentlySelectedTalent.Key, requiredPointsForNextLevel);
            var key = currentlySelectedTalent.Key;
            currentlySelectedTalent.TalentObject.GetComponent<Animator>().Play("Upgrade");
            currentlySelectedTalent.TalentObject.GetComponent<TalentUINode>().RefreshTalentNodeUI(currentlySelectedTalent.Key);
            refreshAllTalents();
            // After a level is bought, the selection is cleared and the same key is selected
            // again. SelectTalent then takes the full redraw path instead of treating the key as
            // an upgrade click.
            currentlySelectedTalent = null;
            SelectTalent(key);
        });
        // Below max level the button stays visible, but it is disabled when class points or spent
        // points fall short. The cost text below marks each shortfall with a separate color tag.
        TalentMasteryUpgradeBtn.GetComponent<Button>().interactable = !(maxLevelReached || notEnoughClassPoints || notEnoughSpentPoints);
        TalentMasteryUpgradeText.text = string.Empty;

        if (maxLevelReached)
        {
            TalentMasteryUpgradeText.text = string.Empty;
        }
        else
        {
            if (notEnoughClassPoints)
            {
                TalentMasteryUpgradeText.text = string.Format("Costs <color=#D4252C>{0}</color> Mastery point", requiredPointsForNextLevel);
            }
            else
            {
                TalentMasteryUpgradeText.text = string.Format("Costs {0} Mastery point", requiredPointsForNextLevel);
            }

            // The spent-points line is added whenever the requirement is above zero and is
            // color-tagged only when unmet. For tier 1 the requirement is 0 and no line is added.
            if (notEnoughSpentPoints)
            {
                TalentMasteryUpgradeText.text += string.Format("\nRequires <color=#D4252C>{0}</color> Mastery points invested in {1}", requiredSpentPointsInClassType, getClassTextbyClass(currentlySelectedClass));
            }
            else if (requiredSpentPointsInClassType > 0)
            {
                TalentMasteryUpgradeText.text += string.Format("\nRequires {0} Mastery points invested in {1}", requiredSpentPointsInClassType, getClassTextbyClass(currentlySelectedClass));
            }
        }
    }



    /// <summary>
    /// Spends amount mastery points of classType and raises the talent's mastery level by exactly
    /// one, whatever amount is. Example: at mastery level 2 the button passes 3, so unspent drops
    /// by 3, spent rises by 3, and the level becomes 3. masteryInfo must already hold an entry for
    /// the class, because Find's result is dereferenced directly.
    /// </summary>
    public void upgradeTalentMastery(Talent.ClassType classType, string talentKey, int amount = 1)
    {
        PlayerDataController.PDM.currentPlayerData.masteryInfo.Find(info => info.classType == classType).unSpentMasteryPoint -= amount;
        PlayerDataController.PDM.currentPlayerData.masteryInfo.Find(info => info.classType == classType).spentMasteryPoint += amount;

        // A talent with no mastery save entry gets one at level 1; otherwise its stored level is
        // incremented.
        if (PlayerDataController.PDM.getTalentMasterySaveInfoByKey(talentKey) == null)
        {
            TalentMasterySaveInfo talentMasterySaveInfo = new TalentMasterySaveInfo();
            talentMasterySaveInfo.talentKey = talentKey;
            talentMasterySaveInfo.currentLevel = 1;
            PlayerDataController.PDM.currentPlayerData.TalentMasterySaveInfo.Add(talentMasterySaveInfo);
        }
        else
        {
            PlayerDataController.PDM.getTalentMasterySaveInfoByKey(talentKey).currentLevel++;
        }

        // The panel and class texts are redrawn before the save is written.
        UpdateTalentMasteryView();
        ChangeTextDisplay(currentlySelectedClass);
        PlayerDataController.PDM.SavePlayerData(false);
    }

    /// <summary>
    /// Pays the gold cost, then returns every spent mastery point of Druid, Priest and Occultist to
    /// unspent. It also clears all per-talent mastery levels and adds one to masteryResetTotal.
    /// When gold is short it returns without changing anything. It does not save; ResetMastery
    /// saves afterwards.
    /// </summary>
    private void resetMastery()
    {
        var totalGoldQuantity = MaterialDataController.MATDM.getMaterialOwnedByKey("GOLD");
        var GoldAmountNeeded = PlayerDataController.PDM.getCurrentMasteryResetGoldNeeded();
        if (totalGoldQuantity < GoldAmountNeeded)
        {
            return;
        }

        // Gold is removed by acquiring a negative amount, with the cost cast to int for that call.
        MaterialDataController.MATDM.acquireMaterial("GOLD", -(int)GoldAmountNeeded);

        // Within each pair, unspent grows by spent before spent is set to zero. Example: 4 unspent
        // and 9 spent become 13 and 0.
        PlayerDataController.PDM.currentPlayerData.masteryInfo.Find(info => info.classType == Talent.ClassType.Druid).unSpentMasteryPoint += PlayerDataController.PDM.currentPlayerData.masteryInfo.Find(info => info.classType == Talent.ClassType.Druid).spentMasteryPoint;
        PlayerDataController.PDM.currentPlayerData.masteryInfo.Find(info => info.classType == Talent.ClassType.Druid).spentMasteryPoint = 0;
        PlayerDataController.PDM.currentPlayerData.masteryInfo.Find(info => info.classType == Talent.ClassType.Priest).unSpentMasteryPoint += PlayerDataController.PDM.currentPlayerData.masteryInfo.Find(info => info.classType == Talent.ClassType.Priest).spentMasteryPoint;
        PlayerDataController.PDM.currentPlayerData.masteryInfo.Find(info => info.classType == Talent.ClassType.Priest).spentMasteryPoint = 0;
        PlayerDataController.PDM.currentPlayerData.masteryInfo.Find(info => info.classType == Talent.ClassType.Occultist).unSpentMasteryPoint += PlayerDataController.PDM.currentPlayerData.masteryInfo.Find(info => info.classType == Talent.ClassType.Occultist).spentMasteryPoint;
        PlayerDataController.PDM.currentPlayerData.masteryInfo.Find(info => info.classType == Talent.ClassType.Occultist).spentMasteryPoint = 0;
        // Clearing the list resets every talent's mastery level at once, so the next purchase for
        // any talent creates a fresh entry at level 1.
        PlayerDataController.PDM.currentPlayerData.TalentMasterySaveInfo.Clear();
        PlayerDataController.PDM.currentPlayerData.masteryResetTotal += 1;


        UpdateTalentMasteryView();
        ChangeTextDisplay(currentlySelectedClass);
    }



    /// <summary>
    /// Selects a talent that is locked by player level. The node is marked as selected, but the
    /// normal info panel is replaced by the locked panel showing lockedLevel.
    /// currentlySelectedTalent is still set, so Update shows the mastery container. There is no
    /// same-key check here, so repeated clicks never upgrade.
    /// </summary>
    public void SelectLockedTalent(string key, int lockedLevel)
    {
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");

        if (currentlySelectedTalent != null)
        {
            currentlySelectedTalent.TalentObject.GetComponent<Animator>().SetBool("Selected", false);
        }

        currentlySelectedTalent = TalentDataController.TDM.FindTalentByKey(key);
        currentlySelectedTalent.TalentObject.GetComponent<Animator>().SetBool("Selected", true);

        LockedTalentInfoContainer.SetActive(true);
        TalentInfoContainer.SetActive(false);
        LockedTalentInfoText.text = string.Format("Unlock at level {0}", lockedLevel);
    }

    /// <summary>
    /// Spends one point on the selected talent, which must not be null. It stops when the relevant
    /// pool is exactly 0: unspentAscensionPoint for the Ascension class and unspentSkillTreePoint
    /// otherwise. It also stops when the talent's base level has reached maxLevel. Effects are
    /// started before the save is changed.
    /// </summary>
    public void UpgradeTalent()
    {
        if (currentlySelectedClass == Talent.ClassType.Ascension && PlayerDataController.PDM.currentPlayerData.unspentAscensionPoint == 0)
        {
            return;
        }
        else if (currentlySelectedClass != Talent.ClassType.Ascension && PlayerDataController.PDM.currentPlayerData.unspentSkillTreePoint == 0)
        {
            return;
        }

        if (currentlySelectedTalent.currentBaseLevel >= currentlySelectedTalent.maxLevel)
        {
            return;
        }

        // A coroutine spawns the upgrade effect under this object at the node's position, 0.3
        // lower on y.
        StartCoroutine(SpriteManager.SpawnVFXPosFirst(
        gameObject.transform, upgradeSkillEffectPrefab, 2f, null, currentlySelectedTalent.TalentObject.transform.position.x, currentlySelectedTalent.TalentObject.transform.position.y - 0.3f));

        AudioManager.PlayOneShotAudio("UI_TALENT_UPGRADE");

        // The healer effect follows the talent's class. Occultist and Druid have their own
        // prefabs, and every other type, Ascension included, uses the Priest prefab. It is spawned
        // in the ParticleContainer that OnEnable clears, 35 higher on y, and the healer animator
        // is triggered with "skill".
        var healerClassEffectprefab = (currentlySelectedTalent.Type == Talent.ClassType.Occultist ? TalentUpgradeHealerEffectPrefab_OCCULT : currentlySelectedTalent.Type == Talent.ClassType.Druid ? TalentUpgradeHealerEffectPrefab_DRUID : TalentUpgradeHealerEffectPrefab_PRIEST);
        StartCoroutine(SpriteManager.SpawnVFX(
            HealerModal.transform.Find("ParticleContainer").transform,
            healerClassEffectprefab, 3f, null,
            HealerModal.transform.Find("ParticleContainer").transform.position.x, HealerModal.transform.Find("ParticleContainer").transform.position.y + 35f));

        HealerModal.GetComponent<Animator>().SetTrigger("skill");


        // The save changes only after all guards have passed. The call is also told whether the
        // Ascension class is selected.
        PlayerDataController.PDM.currentPlayerData.UpgradeTalent(currentlySelectedTalent.Key, currentlySelectedClass == Talent.ClassType.Ascension);
        // The key is copied before the selection is cleared. The node is refreshed, the other
        // nodes are rechecked, the label is updated, and SelectTalent is re-entered with a null
        // selection so it redraws instead of upgrading again.
        var key = currentlySelectedTalent.Key;


        currentlySelectedTalent.TalentObject.GetComponent<Animator>().Play("Upgrade");
        currentlySelectedTalent.TalentObject.GetComponent<TalentUINode>().RefreshTalentNodeUI(currentlySelectedTalent.Key);
        refreshAllTalents();
        refreshPointsInvested();
        currentlySelectedTalent = null;
        SelectTalent(key);
    }

    /// <summary>
    /// Removes one point from the selected talent; the only guard here is level 0. The prerequisite
    /// and tier rules live in validateDownGradeTalent. Update uses it to decide whether the
    /// downgrade button is active, and that also gates the click path through SelectTalent. The
    /// node plays the same "Upgrade" animation as an upgrade.
    /// </summary>
    public void DownGradeTalent()
    {
        if (currentlySelectedTalent.currentLevel == 0)
        {
            return;
        }

        PlayerDataController.PDM.currentPlayerData.DowngradeTalent(currentlySelectedTalent.Key, currentlySelectedClass == Talent.ClassType.Ascension);

        AudioManager.PlayOneShotAudio("UI_TALENT_DOWNGRADE");
        var key = currentlySelectedTalent.Key;
        currentlySelectedTalent.TalentObject.GetComponent<Animator>().Play("Upgrade");
        currentlySelectedTalent.TalentObject.GetComponent<TalentUINode>().RefreshTalentNodeUI(currentlySelectedTalent.Key);
        refreshAllTalents();
        refreshPointsInvested();
        currentlySelectedTalent = null;
        SelectTalent(key);
    }

    /// <summary>
    /// Resets all talent points in the save, writes the save, reloads talent data, redraws the
    /// current class and closes modals. The selection is cleared after the redraw, and the info
    /// panel is not blanked here.
    /// </summary>
    public void ResetTalents()
    {
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        PlayerDataController.PDM.currentPlayerData.ResetTalents();
        PlayerDataController.PDM.SavePlayerData(false);
        TalentDataController.TDM.LoadTalentData();
        DisplayTalentTree(currentlySelectedClass);
        ScreenManager.hideAllModal();
        currentlySelectedTalent = null;
    }

    /// <summary>
    /// Handler behind the reset button. resetMastery may return early when gold is short, but the
    /// save, reload and redraw below run either way.
    /// </summary>
    public void ResetMastery()
    {
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        resetMastery();
        PlayerDataController.PDM.SavePlayerData(false);
        TalentDataController.TDM.LoadTalentData();
        DisplayTalentTree(currentlySelectedClass);
        ScreenManager.hideAllModal();
        currentlySelectedTalent = null;
    }

    /// <summary>
    /// Turns a talent's Position, cast to int, and its tier into local coordinates. Example:
    /// Position 2 and tier 3 give x = 40 + 2 * 80 = 200 and y = -20 + (3 - 1) * -85 = -190. Every
    /// tier-1 node sits at y = -20.
    /// </summary>
    private Vector3 getPosition(Talent talent)
    {
        var x = startingX + (int)talent.Position * XIncrement;
        var y = startingY + (talent.tier - 1) * YIncrement;
        Vector3 position = new Vector3(x, y, 0);
        return position;
    }

    /// <summary>
    /// Fills the class mastery panel. The heading and bonus lines follow currentlySelectedClass,
    /// and each bonus is a per-mastery-level constant from TalentDataController. The available and
    /// invested mastery point labels use the classType argument; every call in this class passes
    /// currentlySelectedClass. No branch matches Ascension, so the previous class text remains.
    /// </summary>
    public void ChangeTextDisplay(Talent.ClassType classType)
    {
        if (currentlySelectedClass == Talent.ClassType.Druid)
        {
            ClassMasteryText.text = string.Format("Druid Mastery Bonus");
            ClassMasteryDesc.text = string.Format("Every mastery level in Druid will grant ");
            ClassMasteryBonusText.text = string.Format("+{0} Healpower", TalentDataController.MASTERY_DRUID_HP_FLAT);
            ClassMasteryBonusText.text += string.Format("\n\n+{0} Party maximum health", TalentDataController.MASTERY_DRUID_ALL_HEALTH_FLAT);
        }
        else if (currentlySelectedClass == Talent.ClassType.Priest)
        {
            ClassMasteryText.text = string.Format("Priest Mastery Bonus");
            ClassMasteryDesc.text = string.Format("Every mastery level in Priest will grant ");
            ClassMasteryBonusText.text = string.Format("+{0} Healpower", TalentDataController.MASTERY_PRIEST_HP_FLAT);
            ClassMasteryBonusText.text += string.Format("\n\n+{0} Tank maximum health", TalentDataController.MASTERY_PRIEST_T_HEALTH_FLAT);
            ClassMasteryBonusText.text += string.Format("\n\n+{0} Party maximum health", TalentDataController.MASTERY_PRIEST_ALL_HEALTH_FLAT);
        }
        else if (currentlySelectedClass == Talent.ClassType.Occultist)
        {
            ClassMasteryText.text = string.Format("Occultist Mastery Bonus");
            ClassMasteryDesc.text = string.Format("Every mastery level in Occultist will grant ");
            ClassMasteryBonusText.text = string.Format("+{0} Healpower", TalentDataController.MASTERY_OCCULT_HP_FLAT);
            ClassMasteryBonusText.text += string.Format("\n\n+{0} Party maximum health", TalentDataController.MASTERY_OCCULT_ALL_HEALTH_FLAT);
            ClassMasteryBonusText.text += string.Format("\n\n+{0} Party Physical damage", TalentDataController.MASTERY_OCCULT_ALL_PHYS_DMG_FLAT);
        }

        AvailibleMasteryPointText.text = string.Format("Available mastery points: <color=#FF911F>{0}</color>", PlayerDataController.PDM.getCurrentMasteryAvailiablePointByClassType(classType));
        InvestedMasteryPointText.text = string.Format("Mastery points invested: {0}", PlayerDataController.PDM.getCurrentMasterySpentPointsByClassType(classType));

        // Every mastery icon shows the class icon. Any class other than Druid or Priest, Ascension
        // included, gets the Occultist icon.
        foreach(var icon in masteryIcons)
        {
            icon.sprite = currentlySelectedClass == Talent.ClassType.Druid ? OtherGameDataController.GDM.DruidClassIcon : currentlySelectedClass == Talent.ClassType.Priest ? OtherGameDataController.GDM.PriestClassIcon : OtherGameDataController.GDM.OccultistClassIcon;
        }
    }

    /// <summary>
    /// All three class buttons get the unselected background, and then the one matching classType
    /// gets the selected background. For Ascension none is highlighted.
    /// </summary>
    public void ChangeBtnDisplay(Talent.ClassType classType)
    {
        DruidClassBtn.GetComponent<Image>().sprite = BtnUnSelectedBkg;
        PriestClassBtn.GetComponent<Image>().sprite = BtnUnSelectedBkg;
        OccultistClassBtn.GetComponent<Image>().sprite = BtnUnSelectedBkg;

        if (classType == Talent.ClassType.Druid)
        {
            DruidClassBtn.gameObject.GetComponent<Image>().sprite = BtnSelectedBkg;
        }
        else if (classType == Talent.ClassType.Priest)
        {
            PriestClassBtn.gameObject.GetComponent<Image>().sprite = BtnSelectedBkg;
        }
        else if (classType == Talent.ClassType.Occultist)
        {
            OccultistClassBtn.gameObject.GetComponent<Image>().sprite = BtnSelectedBkg;
        }
    }

    /// <summary>
    /// Display name for a class. Ascension maps to "Essence" and any other unlisted value to an
    /// empty string. Only the essence requirement footer uses it.
    /// </summary>
    public string getClassNameByClassType(Talent.ClassType classType)
    {
        if (classType == Talent.ClassType.Druid)
        {
            return "Druid";
        }
        else if (classType == Talent.ClassType.Priest)
        {
            return "Priest";
        }
        else if (classType == Talent.ClassType.Occultist)
        {
            return "Occultist";
        }
        else if (classType == Talent.ClassType.Ascension)
        {
            return "Essence";
        }
        return string.Empty;
    }

    /// <summary>
    /// Highlights a number in a description. At total level 0 the value is returned plain, so it
    /// takes the body's level-0 tag. Otherwise it is wrapped in its own color tag, nested inside
    /// the body's tag.
    /// </summary>
    private string getImportantText(string inputStr, int totalLevel)
    {
        if (totalLevel == 0)
        {
            return inputStr;
        }
        var openTag = "<color=#FB890BFF>";
        var closeTag = "</color>";
        return string.Format("{0}{1}{2}", openTag, inputStr, closeTag);
    }

    /// <summary>
    /// Builds a talent's rich-text description at currentLevel by matching the talent key against a
    /// fixed list. An unknown key gives an empty body with only the footer. Most values scale
    /// linearly with level. At level 0 the text previews level 1, uses a different opening tag and
    /// leaves numbers unhighlighted. Example: a line showing level * C with C = 5 reads 15 at level
    /// 3 and 5 at level 0.
    /// </summary>
    public string getTalentDescriptionByTalent(Talent talent, int currentLevel)
    {
        var key = talent.Key;
        List<string> lines = new List<string>();
        var openTag = "<color=#42E24AFF>";
        var level = currentLevel;
        if (level == 0)
        {
            level = 1;
            openTag = "<color=#707070FF>";
        }
        // The body is closed with two newlines. The footer collects cooldowns and requirements and
        // is wrapped in its own tag, opened here and closed at the end.
        var closeTag = "</color>\n\n";
        var footer = "\n<color=#707070FF>";
        var footerClose = "</color>";

        if (key == "NATURES_BLESSING")
        {
            // Every scaled number goes through getImportantText with currentLevel, not level.
            // Highlighting therefore follows the real level, while the number follows the preview
            // level.
            lines.Add(string.Format("Increase the effect of SKILL_RENEW by {0}\n\n", getImportantText((level * TalentDataController.NatureBlessingRenewMulti).ToString() + "%", currentLevel)));
            lines.Add(string.Format("Increase the duration of SKILL_RENEW by {0} second", getImportantText((level * TalentDataController.NatureBlessingRenewDuration).ToString(), currentLevel)));
        }
        else if (key == "ABUNDANT_GROWTH")
        {
            lines.Add(string.Format("Increase maximum mana by {0}", getImportantText((level * TalentDataController.AbundantGrowthMana).ToString(), currentLevel)));
            // Only the chance scales with level and is highlighted. The mana restored is the plain
            // constant.
            lines.Add(string.Format("\n\nEverytime SKILL_RENEW heals a target, there's a {0}% chance to restore {1} mana", getImportantText((level * TalentDataController.AbundantGrowthManaProcChance * 100f).ToString(), currentLevel), TalentDataController.AbundantGrowthManaRestore));
        }
        else if (key == "CONJURATION")
        {
            // Conjuration mixes exponential and linear growth: round(base * growth^level + level *
            // flat). Example: base 10, growth 2 and flat 5 give 10 * 8 + 15 = 95 at level 3.
            var healpower = Mathf.RoundToInt(TalentDataController.ConjurationHealpowerGrowthBase * Mathf.Pow(TalentDataController.ConjurationHealpowerGrowth, level) + level * TalentDataController.ConjurationHealpower);
            lines.Add(string.Format("Increase Healpower by {0}", getImportantText(healpower.ToString(), currentLevel)));
        }
        else if (key == "ECLIPSE")
        {
            lines.Add(string.Format("Increase all party members' maximum health by {0}%\n\n", getImportantText((level * TalentDataController.ECLIPSE_HP_INCREASE_P * 100f).ToString(), currentLevel)));
            lines.Add("Adds Ice damage to all party members' attacks\n");
            // The per-role lines have no trailing newline. Their separation comes from the
            // blank-line join applied after addHoverTooltip.
            lines.Add(string.Format("Tank by {0}", getImportantText((level * TalentDataController.EclipseColdDmgIncreaseT).ToString(), currentLevel)));
            lines.Add(string.Format("Berzerker by {0}", getImportantText((level * TalentDataController.EclipseColdDmgIncreaseB).ToString(), currentLevel)));
            lines.Add(string.Format("Ranger by {0}", getImportantText((level * TalentDataController.EclipseColdDmgIncreaseR).ToString(), currentLevel)));
            lines.Add(string.Format("Healer by {0}", getImportantText((level * TalentDataController.EclipseColdDmgIncreaseH).ToString(), currentLevel)));
        }
        else if (key == "HARMONY")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n", getImportantText((level * TalentDataController.HarmonyHealpower).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the effect of SKILL_RENEW by {0}%\n", getImportantText((level * TalentDataController.HarmonyRenewEffectMulti * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the effect of SKILL_SPIRIT_RITUAL by {0}%\n", getImportantText((level * TalentDataController.HarmonySpiritRitualEffectMulti * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the effect of SKILL_NATURE_GIFT effect by {0}%\n", getImportantText((level * TalentDataController.HarmonyNatureGiftEffectMulti * 100f).ToString(), currentLevel)));
        }
        else if (key == "POISON")
        {
            lines.Add(string.Format("Increase Ranger's Physical damage by {0}%\n", getImportantText((level * TalentDataController.POISON_RANGER_PHYS_DMG_P * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase Ranger's Nemesis damage by {0}%\n\n", getImportantText((level * TalentDataController.POISON_RANGER_NEM_DMG_P * 100f).ToString(), currentLevel)));
            // An inner format is nested inside one highlighted value: a flat base plus a
            // percentage of Ranger damage, both scaled by level. The maximum stack count shown is
            // the level itself.
            lines.Add(string.Format("Ranger's attack have a 12% chance to poison enemy, dealing {0} as Nemesis damage over 7 seconds\n\n", getImportantText(string.Format("{0} + ({1}% Ranger's damage)", level * TalentDataController.POISON_BASE_DMG, level * TalentDataController.POISON_RANGER_DMG_MULTI * 100f), currentLevel)));
            lines.Add(string.Format("Stacks up to a maximum of {0} stacks\n", getImportantText(level.ToString(), currentLevel)));
        }
        else if (key == "SPIRIT_RITUAL")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n\n", getImportantText((level * TalentDataController.SpiritConnectionHealpower).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the effect of SKILL_SPIRIT_RITUAL by {0}%\n\n", getImportantText((level * TalentDataController.SpiritConnectionSpiritRitualEffect).ToString(), currentLevel)));
            lines.Add(string.Format("SKILL_SPIRIT_RITUAL also increases healing received by {0}%\n", getImportantText((level * TalentDataController.SpiritConnectionSpiritRitualHealingTakenIncrease).ToString(), currentLevel)));
        }
        else if (key == "NATURE_GIFT")
        {
            lines.Add(string.Format("Increase all party members' Elemental resists by {0}%\n\n", getImportantText((level * TalentDataController.NatureGiftAllEleRes).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the effect of SKILL_NATURE_GIFT by {0}%\n\n", getImportantText((level * TalentDataController.NatureGiftEffect).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' health regeneration by {0}\n", getImportantText((level * TalentDataController.NatureGiftHealthRegen).ToString(), currentLevel)));
        }
        else if (key == "STAR_CALL")
        {
            lines.Add(string.Format("Increase the damage of SKILL_STAR_CALL by {0}%\n\n", getImportantText((level * TalentDataController.StarCallDmgMulti).ToString(), currentLevel)));
            lines.Add(string.Format("SKILL_STAR_CALL has a {0}% chance to hit all enemies, dealing {1}% of the damage to all secondary targets\n", getImportantText((level * TalentDataController.StarCallSplashChance).ToString(), currentLevel), getImportantText((level * TalentDataController.StarCallSplashDamage).ToString(), currentLevel)));
        }
        else if (key == "OSMOSIS")
        {
            lines.Add(string.Format("Increase the duration of SKILL_IRON_VINES by {0} seconds\n\n", getImportantText((level * TalentDataController.OsmosisDurationBons).ToString(), currentLevel)));
            lines.Add(string.Format("SKILL_IRON_VINES also increases healpower by {0}%\n\n", getImportantText((level * TalentDataController.OsmosisHPBonus).ToString(), currentLevel)));
        }
        else if (key == "TROLL_BLOOD")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n\n", getImportantText((level * TalentDataController.MotherGiftHealpower).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the effect of SKILL_RESTORATION by {0}%\n\n", getImportantText((level * TalentDataController.MotherGiftEffect).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the duration of SKILL_RESTORATION by {0} seconds\n\n", getImportantText((level * TalentDataController.MotherGiftDuration).ToString(), currentLevel)));
        }
        else if (key == "TREEFOLK_ASPECT")
        {
            lines.Add(string.Format("Increase Ranger's Physical Damage by {0}\n", getImportantText((level * TalentDataController.TREEFOLK_ASPECT_RANGER_DMG).ToString(), currentLevel)));
            lines.Add(string.Format("Increase Tank's maximum health by {0}%\n", getImportantText((level * TalentDataController.TREEFOLK_ASPECT_TANK_HEALTH_P * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase Tank's Physical Resist by {0}%\n", getImportantText((level * TalentDataController.TREEFOLK_ASPECT_TANK_PHY_RES * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase Tank's Nemesis Resist by {0}%\n", getImportantText((level * TalentDataController.TREEFOLK_ASPECT_TANK_NEM_RES * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase Tank's Elemental Resist by {0}%\n", getImportantText((level * TalentDataController.TREEFOLK_ASPECT_TANK_ELEM_RES * 100f).ToString(), currentLevel)));
        }
        else if (key == "HYMN")
        {
            lines.Add(string.Format("Increase Mana Regen by {0} per second\n", getImportantText((level * TalentDataController.HymnManaIncrease).ToString(), currentLevel)));
            lines.Add(string.Format("Reduce mana cost of all skills by {0}\n", getImportantText((level * TalentDataController.HymnManaFlatReduction).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' Ice Resist by {0}%\n", getImportantText((level * TalentDataController.HymnIceFireRes * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' Fire Resist by {0}%\n", getImportantText((level * TalentDataController.HymnIceFireRes * 100f).ToString(), currentLevel)));
        }
        else if (key == "NIMBLE_AURA")
        {
            lines.Add("Gain an aura that\n\n");
            lines.Add(string.Format("Increase party attack speed by {0}%\n", getImportantText((level * TalentDataController.NIMBLE_AURA_ATK_SPD_MULIT * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase party dodge chance by {0}%\n", getImportantText((level * TalentDataController.NIMBLE_AURA_DODGE_CHANCE * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase movement speed by {0}%\n", getImportantText((level * TalentDataController.NIMBLE_AURA_MOVE_SPD * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase Healer's cast speed by {0}%\n", getImportantText((level * TalentDataController.NIMBLE_AURA_CAST_SPD * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("\nReduce maximum mana by {0}%\n", getImportantText((level * TalentDataController.NIMBLE_AURA_MANA_REDUCTION * 100f).ToString(), currentLevel)));
        }
        else if (key == "REGEN_AURA")
        {
            lines.Add("Gain an aura that\n\n");
            lines.Add(string.Format("All party members regenerate {0} + {1} health per second\n", getImportantText((level * TalentDataController.REGEN_AURA_BASE).ToString(), currentLevel), getImportantText(string.Format("({0}% of Healpower)", level * TalentDataController.REGEN_AURA_MULTI * 100f), currentLevel)));
            lines.Add(string.Format("\nReduce maximum mana by {0}%\n", getImportantText((level * TalentDataController.REGEN_AURA_MANA_REDUCTION * 100f).ToString(), currentLevel)));
        }
        else if (key == "TYPHOON")
        {
            lines.Add(string.Format("A storm will occasionally spawn, slowing all enemies' attack speed by {0}% and increasing all Physical and Ice damage taken by {1}%\n", getImportantText((level * TalentDataController.TYPHOON_ATK_SPD_MUTLI * 100f).ToString(), currentLevel), getImportantText((level * TalentDataController.TYPHOON_PHYS_ICE_DMG_TAKEN_MUTLI * 100f).ToString(), currentLevel)));
            // Typhoon adds its cooldown range to the footer from two constants. Its duration goes
            // into the body without level scaling.
            footer += string.Format("Typhoon has {0}-{1} seconds cooldown\n", TalentDataController.TYPHOON_MIN_CD, TalentDataController.TYPHOON_MAX_CD);
            lines.Add(string.Format("Lasts {0} seconds\n", TalentDataController.TYPHOON_DURATION));
        }
        else if (key == "FOREST_BLESSING")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n\n", getImportantText((level * TalentDataController.FOREST_BLESSING_HP).ToString(), currentLevel)));
            lines.Add(string.Format("Every 6 seconds, all party members are healed for {0}% of their missing health", getImportantText((level * TalentDataController.FOREST_BLESSING_HEAL_P * 100f).ToString(), currentLevel)));
        }
        else if (key == "BOTANIST")
        {
            lines.Add(string.Format("Increase radius of all Area of Effect skills by {0}%\n\n", getImportantText((level * TalentDataController.BOTANIST_AOE_RADIUS * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the effect of SKILL_RESTORATION_TOTEM by {0}%\n\n", getImportantText((level * TalentDataController.BOTANIST_TOTEM_EFFECT * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("SKILL_RESTORATION_TOTEM also increases healing received by {0}%", getImportantText((level * TalentDataController.BOTANIST_TOTEM_HEAL_RECEIVED * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("SKILL_RESTORATION_TOTEM also reduces the damage taken by {0}%", getImportantText((level * TalentDataController.BOTANIST_TOTEM_DMG_TAKEN * 100f).ToString(), currentLevel)));
        }
        else if (key == "EVERGREEN")
        {
            lines.Add(string.Format("Increase mana regen by {0} per second \n", getImportantText((level * TalentDataController.EVERYGREEN_MANA_REGEN).ToString(), currentLevel)));
            lines.Add(string.Format("Reduce the cooldown of SKILL_RENEW by {0}%\n", getImportantText((level * TalentDataController.EVERYGREEN_RENEW_CD * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Reduce the cooldown of SKILL_DISPEL by {0}%\n", getImportantText((level * TalentDataController.EVERYGREEN_DISPEL_CD * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Reduce the cooldown of SKILL_RESTORATION_TOTEM by {0}%\n", getImportantText((level * TalentDataController.EVERYGREEN_HEALING_TOTEM_CD * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Reduce the cooldown of SKILL_NATURE_GIFT by {0}%\n", getImportantText((level * TalentDataController.EVERYGREEN_NATURE_GIFT_CD * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Reduce the cooldown of SKILL_REJUVENATE by {0}%\n", getImportantText((level * TalentDataController.EVERYGREEN_REJUVENATE_CD * 100f).ToString(), currentLevel)));
        }
        else if (key == "SHADE")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n\n", getImportantText((level * TalentDataController.SHADE_HP).ToString(), currentLevel)));
            lines.Add("If a party member has not taken damage for 5 second, they will gain the Shade Effect\n");
            lines.Add(string.Format("Shade Effect regenerates {0}% of maximum health per second", getImportantText((level * TalentDataController.SHADE_HP_REGEN * 100f).ToString(), currentLevel)));
        }
        else if (key == "RAPID_SHOT")
        {
            lines.Add(string.Format("Increase Ranger's Physical damage by {0}%\n\n", getImportantText((level * TalentDataController.RAPID_SHOT_PHYS_DMG * 100f).ToString(), currentLevel)));
            lines.Add("Ranger will occasionally cast Rapid Shot\n");
            // The per-arrow percentage is (level * growth + growth) * 100, which equals (level +
            // 1) * growth * 100. Example: growth 0.1 at level 2 gives 30. The fixed cooldown text
            // goes to the footer.
            lines.Add(string.Format("Rapid Shot fires 6 arrows and has a 80% critical chance, each arrow will deal {0}% of Ranger's total damage as Physical damage", getImportantText(((level * TalentDataController.RAPID_SHOT_MUTLI_GROWTH + TalentDataController.RAPID_SHOT_MUTLI_GROWTH) * 100f).ToString(), currentLevel)));
            footer += "Rapid Shot has 6-9 seconds cooldown\n";
        }
        else if (key == "NEW_SPRING")
        {
            lines.Add(string.Format("Increase the mana gained from SKILL_REJUVENATE by {0} per tick\n", getImportantText((level * TalentDataController.NEW_SPRING_MANA_GAIN).ToString(), currentLevel)));
            lines.Add(string.Format("SKILL_REJUVENATE now heals for ({0}% of healpower) to party members per tick\n\n", getImportantText((level * TalentDataController.NEW_SPRING_HEAL_TICK * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Healer's critical strikes reduce the cooldown of SKILL_REJUVENATE by {0} seconds\n", getImportantText((level * TalentDataController.NEW_SPRING_CD_ON_CRIT).ToString(), currentLevel)));
            lines.Add(string.Format("SKILL_SPIRIT_RITUAL also reduces the cooldown of SKILL_REJUVENATE by {0} second per tick", getImportantText((level * TalentDataController.NEW_SPRING_SPIRIT_RITUAL_CD).ToString(), currentLevel)));
        }
        else if (key == "POISON_MASTERY")
        {
            lines.Add(string.Format("Increase party members' Nemesis damage by {0}%\n\n", getImportantText((level * TalentDataController.PoisonMasteryNemesisDmgMulti * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase TALENT_POISON damage by {0}%\n\n", getImportantText((level * TalentDataController.PoisonMasteryMulti * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase Ranger's critical strike chance by {0}%\n\n", getImportantText((level * TalentDataController.PoisonMasteryRangerCrit * 100f).ToString(), currentLevel)));
            // The crit share combines level * growth with a separate base constant, so level 1
            // shows base + growth.
            lines.Add(string.Format("TALENT_POISON damage can now critically strikes with {0}% of Ranger's critical strike chance and critical strike damage", getImportantText(((level * TalentDataController.PoisonMasteryRangerCritPercent_growth + TalentDataController.PoisonMasteryRangerCritPercent_base) * 100f).ToString(), currentLevel)));
        }
        else if (key == "JUNGLE_SURVIVAL")
        {
            lines.Add(string.Format("Increase Tank's health by {0}\n\n", getImportantText((level * TalentDataController.SURVIVIAL_INSTICNT_T_HP).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party member's maximum health by {0}\n\n", getImportantText((level * TalentDataController.SURVIVIAL_INSTICNT_ALL_HP).ToString(), currentLevel)));
            lines.Add(string.Format("All party members gain {0}% dodge chance if below 40% health", getImportantText((level * TalentDataController.SURVIVIAL_INSTICNT_ALL_DODGE_BELOW * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("All party members receive {0}% more healing if below 40% health", getImportantText((level * TalentDataController.SURVIVIAL_INSTICNT_ALL_HEALING_RECEIVED_BELOW * 100f).ToString(), currentLevel)));
        }
        else if (key == "HEIGHTENED_SENSES")
        {
            lines.Add(string.Format("Whenever a party member dodges an attack, all party members gain a Heightened Sense stack for {0} seconds.\n", TalentDataController.HeightenedSenseDuration));
            // Only the healpower and damage per stack scale with level. The duration and maximum
            // stack count are constants.
            lines.Add(string.Format("Each Heightened Sense stack grants {0} Healpower and {1} Ice damage for {2} seconds.\n\n", getImportantText((level * TalentDataController.HeightenedSenseHealpower).ToString(), currentLevel), getImportantText((level * TalentDataController.HeightenedSenseDmg).ToString(), currentLevel), TalentDataController.HeightenedSenseDuration));
            lines.Add(string.Format("Stacks up to a maximum of {0} stacks\n", TalentDataController.HeightenedSenseMaxStack));
        }
        else if (key == "FROST_BITE")
        {
            lines.Add(string.Format("Increase all party members' Ice Damage by {0}%\n", getImportantText((level * TalentDataController.FrostBiteDmgIncrease * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' Ice Resist by {0}%\n\n", getImportantText((level * TalentDataController.FrostBiteIceRes * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("SKILL_REJUVENATE also adds {0} Ice damage to all party member during the duration", getImportantText((level * TalentDataController.FrostBiteRejuvenateDmg).ToString(), currentLevel)));
            lines.Add(string.Format("SKILL_REJUVENATE also increases {0}% base Ice damage to all party member during the duration", getImportantText((level * TalentDataController.FrostBitePercentageBaseDmg * 100f).ToString(), currentLevel)));
        }
        else if (key == "TRANQUILITY")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n", getImportantText((level * TalentDataController.TranquilityHealpower).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' Elemental Resist by {0}%\n", getImportantText((level * TalentDataController.TranquilityEleResist * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' Nemesis Resist by {0}%\n\n", getImportantText((level * TalentDataController.TranquilityNemesisResist * 100f).ToString(), currentLevel)));
            // The three critical-heal lines are fixed text that names the levels at which each
            // skill gains the effect.
            lines.Add("At level 1, your SKILL_RENEW can also now critically heal");
            lines.Add("\nAt level 2, your SKILL_SPIRIT_RITUAL can also now critically heal");
            lines.Add("\nAt level 3, your SKILL_NATURE_GIFT can also now critically heal");
        }
        else if (key == "REACTIVE_INSTINCT")
        {
            lines.Add(string.Format("Increase all party members' maximum health by {0}%\n", getImportantText((level * TalentDataController.ReactiveHealth * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' dodge chance by {0}%\n\n", getImportantText((level * TalentDataController.ReactiveDodge * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("All party members gain {0}% dodge chance for 3 seconds whenever an enemy casts a spell", getImportantText((level * TalentDataController.ReactiveInstinctDodge * 100f).ToString(), currentLevel)));
        }
        else if (key == "ASTRAL_SHIFT")
        {
            lines.Add(string.Format("Every {0} seconds\n", TalentDataController.AstralShiftDuration));
            lines.Add(string.Format("Gains {0}% Healpower for 5 seconds, then\n", getImportantText((level * TalentDataController.AstralShiftHealpower * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("the Healer gains {0}% cast speed for 5 seconds", getImportantText((level * TalentDataController.AstralShiftCastSpeed * 100f).ToString(), currentLevel)));
        }
        else if (key == "INFECTED_ARMOR")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n", getImportantText((level * TalentDataController.InfectedArmorHealpower).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party member's maximum health by {0}%\n\n", getImportantText((level * TalentDataController.InfectedArmorHPMulti * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Tank and Berzerker's attacks have a {0}% chance to immediately dispel all SKILL_SPIRIT_RITUAL effect on them and deal {1}% * Healpower as Fire damage to all enemies", getImportantText((level * TalentDataController.InfectedArmorProcChance * 100f).ToString(), currentLevel), getImportantText((level * TalentDataController.InfectedArmorBaseDmgMulti * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("\n\nDamage is increased by {0}% per SKILL_SPIRIT_RITUAL consumed", getImportantText((level * TalentDataController.InfectedArmorStackDmgMulti * 100f).ToString(), currentLevel)));
        }
        else if (key == "STONE_FORM")
        {
            lines.Add(string.Format("Increase all Tank's damage by {0}%\n", getImportantText((level * TalentDataController.StoneFormDmgMulti * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase Tank's maximum health by {0}%\n", getImportantText((level * TalentDataController.StoneFormTankHealthMulti * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' maximum health by {0}%\n", getImportantText((level * TalentDataController.StoneFormHealthMulti * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' Physical resist by {0}%\n", getImportantText((level * TalentDataController.StoneFormPhyRes * 100f).ToString(), currentLevel)));
        }
        else if (key == "RENEWING_MIST")
        {
            lines.Add(string.Format("Increase Healpower by {0}%\n\n", getImportantText((level * TalentDataController.RenewingMistHealpowerMulti * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("SKILL_SPIRIT_RITUAL has a {0}% chance of applying another stack at the end of its duration\n", getImportantText((level * TalentDataController.RenewingMistChance * 100f).ToString(), currentLevel)));
        }
        else if (key == "CAREFUL_AIM")
        {
            lines.Add(string.Format("Increase the cast time of TALENT_RAPID_SHOT by {0} seconds\n\n", getImportantText((level * TalentDataController.CarefulAimCastSpeed).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the cooldown of TALENT_RAPID_SHOT by {0} seconds\n\n", getImportantText((level * TalentDataController.CarefulAimCD).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the damage of TALENT_RAPID_SHOT by {0}%\n\n", getImportantText((level * TalentDataController.CarefulAimRSDamage * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("+{0} TALENT_RAPID_SHOT arrow\n\n", getImportantText((level * TalentDataController.CarefulAimArrow).ToString(), currentLevel)));
        }
        else if (key == "FROZEN_TOUCH")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n\n", getImportantText((level * TalentDataController.SHADE_HP).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' Ice Damage by {0}%\n\n", getImportantText((level * TalentDataController.FrozenTouchIceDmg * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Each SKILL_SPIRIT_ORB also grants the affected target to heal for {0}% of Ice damage they dealt\n\n", getImportantText((level * TalentDataController.FrozenTouchIceLifeSteal * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("When a SKILL_SPIRIT_ORB explodes, it will also reduce all enemies' Ice resistances for {0}% for {1} seconds\n\n", getImportantText((level * TalentDataController.FrozenSphereResistsShred).ToString(), currentLevel), TalentDataController.FrzonSphereDuration));
        }
        else if (key == "DEEP_MIND")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n\n", getImportantText((level * TalentDataController.DeepMindHealpowerIncrease).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' maximum health by {0}%\n\n", getImportantText((level * TalentDataController.DeepMindHealthIncrease * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("{0}% chance to refund mana when casting a spell\n\n", getImportantText((level * TalentDataController.DeepMindRefundChance * 100f).ToString(), currentLevel)));
        }
        else if (key == "VITALIZED_FLOW")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n\n", getImportantText((level * TalentDataController.VitalizedFlowHealpower).ToString(), currentLevel)));
            lines.Add(string.Format("Reduce the mana cost of all channelling skills by {0}\n\n", getImportantText((level * TalentDataController.VitalizedFlowManaReduction).ToString(), currentLevel)));
            lines.Add("Gain a Vitalized stack every second while channelling and alive\n\n");
            lines.Add(string.Format("Each Vitalized increases healpower by {0}\n\n", getImportantText((level * TalentDataController.VitalizedFlowHealpowerPerStack).ToString(), currentLevel)));
            lines.Add("Lose 1 stack of Vitalized every 2 seconds not channelling");
        }
        else if (key == "CONVOCATION")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n\n", getImportantText((level * TalentDataController.ConvocationHealpowerIncrease).ToString(), currentLevel)));
            // The scaled term is subtracted from a base, so the shown reduction shrinks as level
            // rises. Example: base 10 and 2 per level show 8 at level 1 and 4 at level 3.
            lines.Add(string.Format("Reduce the mana gained from SKILL_REJUVENATE by {0}\n\n", getImportantText((TalentDataController.ConvocationRejuvManaGainedReduction - level * TalentDataController.ConvocationRejuvManaGainedReductionPerLevel).ToString(), currentLevel)));
            lines.Add("Cooldown of SKILL_REJUVENATE is reduced to 1 second (Unaffected by other cooldown reduction effect)\n\n");
            lines.Add("SKILL_REJUVENATE is now a channelling ability\n\n");
        }
        else if (key == "INVIGORATE")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n\n", getImportantText((level * TalentDataController.InvigorateHealpower).ToString(), currentLevel)));
            lines.Add(string.Format("Increase Healpower by {0}%\n\n", getImportantText((level * TalentDataController.InvigorateHealpowerPercent * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' Elemental Damage by {0}%\n\n", getImportantText((level * TalentDataController.InvigorateEleDmg * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' Physical Resist by {0}%\n\n", getImportantText((level * TalentDataController.InvigoratePhySicalResist * 100f).ToString(), currentLevel)));
        }
        else if (key == "ELEMENTAL_INFUSION")
        {
            lines.Add(string.Format("SKILL_RESTORATION_TOTEM also increases base Fire damage by {0}%\n\n", getImportantText((level * TalentDataController.OneWithNatureBaseDmgMulti * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("SKILL_RESTORATION_TOTEM also increases base Ice damage by {0}%\n\n", getImportantText((level * TalentDataController.OneWithNatureBaseDmgMulti * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("SKILL_RESTORATION_TOTEM also increases base Lightning damage by {0}%\n\n", getImportantText((level * TalentDataController.OneWithNatureBaseDmgMulti * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase SKILL_RESTORATION_TOTEM effect by {0}%\n\n", getImportantText((level * TalentDataController.OneWithNatureTotemMulti * 100f).ToString(), currentLevel)));
            lines.Add("SKILL_RESTORATION_TOTEM now has 2 charges\n\n");
        }
        else if (key == "BLOSSOM")
        {
            lines.Add(string.Format("Healer will occasionally cast Blossom, healing all party members for {0}% of Healpower\n\n", getImportantText((level * TalentDataController.BlossomRatio * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Blossom also increases all Resists by {0}% for a short duration\n", getImportantText((level * TalentDataController.BlossomResist * 100f).ToString(), currentLevel)));
            footer += "Blossom has 6-7 seconds cooldown\n";
            footer += "Lasts 3 seconds\n";
        }
        else if (key == "PATHS_END")
        {
            lines.Add(string.Format("When a party member dies, increase Healpower by {0}%\n\n", getImportantText((level * TalentDataController.PathEndDeathMulti * 100f).ToString(), currentLevel)));
        }
        else if (key == "RESILIENCE")
        {
            lines.Add("Increase all party members' maximum health\n");
            lines.Add(string.Format("Tank by {0}", getImportantText((level * TalentDataController.RESILIENCE_HEALTH_T).ToString(), currentLevel)));
            lines.Add(string.Format("Berzerker by {0}", getImportantText((level * TalentDataController.RESILIENCE_HEALTH_B).ToString(), currentLevel)));
            lines.Add(string.Format("Ranger by {0}", getImportantText((level * TalentDataController.RESILIENCE_HEALTH_R).ToString(), currentLevel)));
            lines.Add(string.Format("Healer by {0}", getImportantText((level * TalentDataController.RESILIENCE_HEALTH_H).ToString(), currentLevel)));
        }
        else if (key == "PATH_OF_LIGHT")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n\n", getImportantText((level * TalentDataController.PATH_OF_LIGHT_HP).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the effect of SKILL_LESSER_HEAL by {0}%\n", getImportantText((level * TalentDataController.PATH_OF_LIGHT_LS_EFFECT * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the effect of SKILL_AMPLE_HEAL effect by {0}%\n", getImportantText((level * TalentDataController.PATH_OF_LIGHT_AMPLE_HEAL_EFF * 100f).ToString(), currentLevel)));
        }
        else if (key == "HOLY_SHIELD")
        {
            lines.Add(string.Format("Increase Shield Effect by {0}%\n\n", getImportantText((level * TalentDataController.AbsolutionShieldEffect).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the duration of SKILL_HOLY_SHIELD by {0} second\n\n", getImportantText((level * TalentDataController.AbsolutionShieldDuration).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the effect of SKILL_HOLY_SHIELD by {0}%\n\n", getImportantText((level * TalentDataController.AbsolutionShieldBonus).ToString(), currentLevel)));
        }
        else if (key == "VIRTUOUS_SPIRIT")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n\n", getImportantText((level * TalentDataController.VIRTUOUS_SPIRIT_HEALPOWER).ToString(), currentLevel)));
            lines.Add(string.Format("Decrease the cooldown of SKILL_HEAVEN_MELODY by {0} second\n\n", getImportantText((level * TalentDataController.VIRTUOUS_SPIRIT_HEAVENS_MELODY_COOLDOWN).ToString(), currentLevel)));
            lines.Add(string.Format("Decrease the cooldown of SKILL_RADIANT_HEAL by {0} second\n\n", getImportantText((level * TalentDataController.VIRTUOUS_SPIRIT_RADIANT_HEAL_COOLDOWN).ToString(), currentLevel)));
            lines.Add(string.Format("Casting SKILL_RADIANT_HEAL will decrease the cooldown of SKILL_HEAVEN_MELODY by {0} second\n\n", getImportantText((level * TalentDataController.VIRTUOUS_SPIRIT_CAST_COOLDOWN).ToString(), currentLevel)));
        }
        else if (key == "RAMPART")
        {
            lines.Add(string.Format("Increase the effect of SKILL_TOUGHEN by {0}%\n\n", getImportantText((level * TalentDataController.RAMPART_HEALTH).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the duration of SKILL_TOUGHEN by {0} seconds\n\n", getImportantText((level * TalentDataController.RAMPART_DURATION).ToString(), currentLevel)));
            lines.Add(string.Format("SKILL_TOUGHEN also reduces all damage taken by {0}%\n\n", getImportantText((level * TalentDataController.RAMPART_DAMAGE_REUDCTION_BONUS).ToString(), currentLevel)));
        }
        else if (key == "STRENGTHEN")
        {
            lines.Add(string.Format("Increase all party members' health by {0}%\n\n", getImportantText((level * TalentDataController.STRENGTHEN_HEALTH_MULTI * 100f).ToString(), currentLevel)));
            lines.Add("Adds Lightning damage to all party members' attacks\n");
            lines.Add(string.Format("Tank by {0}", getImportantText((level * TalentDataController.STRENGTHEN_L_DmgIncreaseT).ToString(), currentLevel)));
            lines.Add(string.Format("Berzerker by {0}", getImportantText((level * TalentDataController.STRENGTHEN_L_DmgIncreaseB).ToString(), currentLevel)));
            lines.Add(string.Format("Ranger by {0}", getImportantText((level * TalentDataController.STRENGTHEN_L_DmgIncreaseR).ToString(), currentLevel)));
            lines.Add(string.Format("Healer by {0}", getImportantText((level * TalentDataController.STRENGTHEN_L_DmgIncreaseH).ToString(), currentLevel)));
        }
        else if (key == "HELPING_HANDS")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n\n", getImportantText((level * TalentDataController.HelpingHandsHealpower).ToString(), currentLevel)));
            lines.Add(string.Format("SKILL_LESSER_HEAL also heals 1 extra random target for {0}% healing done to the main target", getImportantText((level * TalentDataController.HELPING_HANDS_RATIO * 100f).ToString(), currentLevel)));
        }
        else if (key == "UNDEFILED")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n", getImportantText((level * TalentDataController.UndefiledHealpower).ToString(), currentLevel)));
            lines.Add(string.Format("Increase critical heal chance by {0}%\n", getImportantText((level * TalentDataController.UndefiledHealcritchance * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase critical heal multiplier by {0}%\n", getImportantText((level * TalentDataController.UndefiledHealcritbonus * 100f).ToString(), currentLevel)));
        }
        else if (key == "LIGHTS_GUIDANCE")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n", getImportantText((level * TalentDataController.LightsGuidanceHealpower).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the effect of SKILL_LESSER_HEAL by {0}%\n", getImportantText((level * TalentDataController.LightsGuidance_LS_EFF * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase SKILL_RADIANT_HEAL , SKILL_FLASH_HEAL , and SKILL_AMPLE_HEAL effect by {0}%\n\n", getImportantText((level * TalentDataController.LightsGuidance_RL_EFF * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("SKILL_LESSER_HEAL , SKILL_RADIANT_HEAL, SKILL_AMPLE_HEAL , SKILL_FLASH_HEAL also reduces target's damage taken by {0}% for 7 seconds", getImportantText((level * TalentDataController.LightsGuidancePercent * 100f).ToString(), currentLevel)));
        }
        else if (key == "FORTIFICATION_AURA")
        {
            lines.Add("Gain an aura that\n\n");
            lines.Add(string.Format("Reduces all damage taken by {0}%\n", getImportantText((level * TalentDataController.FORTIFICATION_AURA_DMG_REDUCTION * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increases all party members' Elemental Resists by {0}%\n", getImportantText((level * TalentDataController.FORTIFICATION_AURA_ALL_ELE_RES * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increases all party members' Nemesis Resist by {0}%\n", getImportantText((level * TalentDataController.FORTIFICATION_AURA_ALL_NEM_RES * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("\nReduce maximum mana by {0}%\n", getImportantText((level * TalentDataController.FORTIFICATION_AURA_MANA_PERCENT * 100f).ToString(), currentLevel)));
        }
        else if (key == "ENERGY_AURA")
        {
            lines.Add("Gain an aura that\n\n");
            lines.Add("Adds Lightning damage to attacks\n");
            lines.Add(string.Format("Tank by {0} * current level\n", getImportantText((level * TalentDataController.ENERGY_AURA_L_DMG_T).ToString(), currentLevel)));
            lines.Add(string.Format("Berzerker by {0} * current level\n", getImportantText((level * TalentDataController.ENERGY_AURA_L_DMG_B).ToString(), currentLevel)));
            lines.Add(string.Format("Ranger by {0} * current level\n", getImportantText((level * TalentDataController.ENERGY_AURA_L_DMG_R).ToString(), currentLevel)));
            lines.Add(string.Format("Healer by {0} * current level\n", getImportantText((level * TalentDataController.ENERGY_AURA_L_DMG_H).ToString(), currentLevel)));
            lines.Add(string.Format("Increases all party members' Physical Damage by {0}%\n", getImportantText((level * TalentDataController.ENERGY_AURA_P_DMG_A * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increases all party members' Lightning Damage by {0}%\n", getImportantText((level * TalentDataController.ENERGY_AURA_L_DMG_A * 100f).ToString(), currentLevel)));
        }
        else if (key == "PROTECTION_AURA")
        {
            lines.Add("Gain an aura that\n\n");
            lines.Add(string.Format("Increases all party members' health by {0}%\n", getImportantText((level * TalentDataController.PROTECTION_AURA_HEALTH_MULTI * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increases all healing received by {0}%\n", getImportantText((level * TalentDataController.PROTECTION_AURA_HEAL_RECEIVED_MULTI * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("\nReduce maximum mana by {0}%\n", getImportantText((level * TalentDataController.PROTECTION_AURA_MANA_REDUC * 100f).ToString(), currentLevel)));
        }
        else if (key == "SHIELD_BASH")
        {
            // Block chance is formatted with "n0", which rounds to a whole number with group
            // separators; other numbers use default float formatting.
            lines.Add(string.Format("Increase Tank's block chance by {0}%\n\n", getImportantText((level * TalentDataController.SHIELD_BASH_BLOCK_CHANCE * 100f).ToString("n0"), currentLevel)));
            lines.Add(string.Format("Tank's attacks have a 15% chance to deal {0}% of Tank's damage as Physical damage to the attacker\n\n", getImportantText((level * TalentDataController.SHIELD_BASH_BLOCK_MULTI * 100f).ToString(), currentLevel)));
            lines.Add("Trigger a Shield Bash on Block\n\n");
            lines.Add("Shield Bash only works when equipped with at least one shield");
        }
        else if (key == "HEROISM")
        {
            lines.Add(string.Format("Increase Tank's health by {0}\n", getImportantText((level * TalentDataController.HEROISM_HEALTH_T).ToString(), currentLevel)));
            lines.Add(string.Format("Redirect {0}% damage taken by all other party members to Tank as unblockable damage", getImportantText((level * TalentDataController.HEROISM_REDIRECT_DMG * 100f).ToString(), currentLevel)));
        }
        else if (key == "AURA_MASTERY")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n", getImportantText((level * TalentDataController.AURA_MASTERY_HP).ToString(), currentLevel)));
            lines.Add(string.Format("Decrease mana reduction for auras by {0}%\n\n", getImportantText((level * TalentDataController.AURA_MASTERY_MANA_RESERVCE_REDUCTION * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("All party members deal {0}% more damage per aura on them", getImportantText((level * TalentDataController.AURA_MASTERY_DMG * 100f).ToString(), currentLevel)));
        }
        else if (key == "FORTUNATE_FAITH")
        {
            lines.Add(string.Format("Increase SKILL_LESSER_HEAL effect by {0}%\n", getImportantText((level * TalentDataController.FORTUNATE_FAITH_LESSER_HEAL_EFF).ToString(), currentLevel)));
            lines.Add(string.Format("Increase SKILL_AMPLE_HEAL effect by {0}%\n", getImportantText((level * TalentDataController.FORTUNATE_FAITH_AMPLE_HEAL_EFF).ToString(), currentLevel)));
            lines.Add(string.Format("SKILL_LESSER_HEAL has a {0}% chance to make the next SKILL_AMPLE_HEAL to have no cast time\n", getImportantText((level * TalentDataController.FORTUNATE_FAITH_AMPLE_HEAL_CHANCE).ToString(), currentLevel)));
        }
        else if (key == "TIME_IN_NEED")
        {
            lines.Add(string.Format("Increase Tank's Physical Resist by {0}%\n", getImportantText((level * TalentDataController.TimeInNeedTankPhysResist * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase Healer's Physical Resist by {0}%\n", getImportantText((level * TalentDataController.TimeInNeedHealerPhysResist * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Tank is healed for {0}% of his maximum health every 7 seconds\n", getImportantText((level * TalentDataController.TIME_IN_NEED_HP_HEAL * 100f).ToString(), currentLevel)));
        }
        else if (key == "LEADERSHIP")
        {
            lines.Add("Tank will occasionally cast Inspire\n");
            // The same BASE_MULTI_INSPIRE value fills both the healpower ratio and the damage
            // increase.
            lines.Add(string.Format("Inspire regenerates {0} + ({1}% * Healpower) hp per second and increase damage dealt by {2}% for all party members\n", getImportantText((level * TalentDataController.BASE_REGEN_INSPIRE).ToString(), currentLevel), getImportantText((level * TalentDataController.BASE_MULTI_INSPIRE * 100f).ToString(), currentLevel), getImportantText((level * TalentDataController.BASE_MULTI_INSPIRE * 100f).ToString(), currentLevel)));
            footer += "Inspire has 7-8 seconds cooldown\n";
            footer += "Lasts 3 seconds\n";
        }
        else if (key == "DIVINE_AEGIS")
        {
            lines.Add(string.Format("Increase Tank's block chance by {0}%\n", getImportantText((level * TalentDataController.DIVINE_AEGIS_BLOCK * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Tank is healed for {0}% of his maximum health on block", getImportantText((level * TalentDataController.DIVINE_AEGIS_HEAL * 100f).ToString(), currentLevel)));
        }
        else if (key == "LAST_STAND")
        {
            lines.Add(string.Format("Increase Tank's health by {0}%\n", getImportantText((level * TalentDataController.LAST_STAND_BASE_HEALTH * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Tank deals {0}% more damage while under 20% health\n", getImportantText((level * TalentDataController.LAST_STAND_DMG * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Tank takes {0}% less damage while under 20% health\n", getImportantText((level * TalentDataController.LAST_STAND_DMG_TAKEN * 100f).ToString(), currentLevel)));
        }
        else if (key == "SMITE")
        {
            lines.Add(string.Format("Increase Healpower by {0}%\n\n", getImportantText((level * TalentDataController.SHOCK_HEALPOWER).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' Lightning Damage by {0}%\n\n", getImportantText((level * TalentDataController.SHOCK_LIGHTNING_DMG).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the damage of SKILL_SMITE by {0}%\n\n", getImportantText((level * TalentDataController.SHOCK_SMITE_DMG).ToString(), currentLevel)));
        }
        else if (key == "ORACLE")
        {
            lines.Add(string.Format("Increases all shield effects by {0}%\n\n", getImportantText((level * TalentDataController.OracleShieldDmgMulit * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Reduces all healing done by {0}%\n", getImportantText((level * TalentDataController.OracleShieldHealMulit * 100f).ToString(), currentLevel)));
        }
        else if (key == "ANGELIC_INFUSION")
        {
            lines.Add(string.Format("Increase the duration of SKILL_ANGELIC_INFUSION by {0} second(s)\n\n", getImportantText((level * TalentDataController.BELSSED_WINDS_DURATION).ToString(), currentLevel)));
            lines.Add(string.Format("Skills have {0}% less cooldown during SKILL_ANGELIC_INFUSION\n\n", getImportantText((level * TalentDataController.BELSSED_WINDS_CDR).ToString(), currentLevel)));
            // The mana cost increase is a base minus level * reduction, so it falls as level
            // rises.
            lines.Add(string.Format("SKILL_ANGELIC_INFUSION increases mana cost of skills by {0}% instead\n", getImportantText((TalentDataController.BELSSED_WINDS_MANA_COST_BASE - level * TalentDataController.BELSSED_WINDS_MANA_COST_REDUCTION).ToString(), currentLevel)));
        }
        else if (key == "PIETY")
        {
            lines.Add(string.Format("Increase all party members' health by {0}%\n\n", getImportantText((level * TalentDataController.PietyHealthMulti * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase Healpower by {0}%\n\n", getImportantText((level * TalentDataController.PietyHealpowerMulti * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Reduce the cooldown of SKILL_RENEW and SKILL_HOLY_SHIELD by {0} seconds\n\n", getImportantText((level * TalentDataController.PietyCDReduction).ToString(), currentLevel)));
            lines.Add(string.Format("Reduce the cooldown of SKILL_FLASH_HEAL and SKILL_SMITE by {0} seconds\n\n", getImportantText((level * TalentDataController.PietyCDReduction).ToString(), currentLevel)));
        }
        else if (key == "BODY_AND_MIND")
        {
            lines.Add(string.Format("Increase Shield Effect by {0}%\n\n", getImportantText((level * TalentDataController.BodyNMindShieldMulit * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Party members deal {0}% more damage when shielded\n\n", getImportantText((level * TalentDataController.BodyNMindShieldDmgMulit * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Party members takes {0}% less damage when shielded\n\n", getImportantText((level * TalentDataController.BodyNMindShieldDmgTakenMulit * 100f).ToString(), currentLevel)));
        }
        else if (key == "TWIST_OF_FATE")
        {
            lines.Add(string.Format("Increase Healer's critical strike chance by {0}%\n\n", getImportantText((level * TalentDataController.TwistOfFateCrit * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the damage of SKILL_SMITE by {0}%\n\n", getImportantText((level * TalentDataController.TwistOfFateDamage * 100f).ToString(), currentLevel)));
            lines.Add("Healer's critical strikes reduce the cooldown of SKILL_SMITE by 2 seconds\n\n");
            lines.Add(string.Format("Healer's critical strikes will make the next SKILL_SMITE deal {0}% more damage\n", getImportantText((level * TalentDataController.TwistOfFateSmiteDmg * 100f).ToString(), currentLevel)));
        }
        else if (key == "RAPTURE")
        {
            lines.Add(string.Format("Increase Shield Effect by {0}%\n\n", getImportantText((level * TalentDataController.RaptureShieldMulit * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("When a shield is removed or expired, Healer will deal {0}% of damage absorbed as Lightning damage to all enemies\n\n", getImportantText((level * TalentDataController.RaptureShieldExplodeMulit * 100f).ToString(), currentLevel)));
        }
        else if (key == "FEATHERED_FOOTWORK")
        {
            lines.Add(string.Format("Increase Healpower by {0}%\n", getImportantText((level * TalentDataController.FEATHERED_FOOTWORK_HEALPOWER * 100f).ToString(), currentLevel)));
            lines.Add("You can now move while channelling");
            // These two penalties subtract currentLevel * reduction from a base rather than using
            // level, so level 0 shows the base values without reduction.
            lines.Add(string.Format("Reduce movement speed by {0}% while channelling", getImportantText(((TalentDataController.FEATHERED_FOOTWORK_AMPLE_HEAL_MOVE_SPD_MULTI - currentLevel * TalentDataController.FEATHERED_FOOTWORK_AMPLE_HEAL_MOVE_SPD_MULTI_REDUCTION) * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase mana cost by {0}% while channelling and moving", getImportantText(((TalentDataController.FEATHERED_FOOTWORK_AMPLE_HEAL_MOVE_CHANNEL_COST - currentLevel * TalentDataController.FEATHERED_FOOTWORK_AMPLE_HEAL_MOVE_CHANNEL_COST_REDUCTION) * 100f).ToString(), currentLevel)));
        }
        else if (key == "FINAL_VERDICT")
        {
            lines.Add(string.Format("Increase the effect of SKILL_FLASH_HEAL by {0}%\n", getImportantText((level * TalentDataController.FinalVerdictFlashHealIncreaseMulti * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Reduce the cooldown of SKILL_FLASH_HEAL by {0} seconds\n", getImportantText((level * TalentDataController.FinalVerdictFlashHealCD).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the mana cost of SKILL_FLASH_HEAL by {0}%\n", getImportantText((level * TalentDataController.FinalVerdictFlashHealMana * 100f).ToString(), currentLevel)));
        }
        else if (key == "HOLY_HALO")
        {
            lines.Add(string.Format("Increase Healpower by {0}%\n", getImportantText((level * TalentDataController.HolyHaloHealpowerMulti * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the effect of SKILL_RADIANT_HEAL by {0}%\n", getImportantText((level * TalentDataController.HolyHaloRadiantHealMulti * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the cast time of SKILL_RADIANT_HEAL by {0} seconds\n", getImportantText((level * TalentDataController.HolyHaloRHealCastTime).ToString(), currentLevel)));
            lines.Add(string.Format("SKILL_RADIANT_HEAL now also shields all party members for {0}% of Healpower for 3 seconds\n", getImportantText((level * TalentDataController.HolyHaloRHealShieldMulti * 100f).ToString(), currentLevel)));
        }
        else if (key == "HOLY_FURY")
        {
            lines.Add(string.Format("Increase Healpower by {0}%\n", getImportantText((level * TalentDataController.HOLY_FURY_HEALPOWER_MULTI * 100f).ToString(), currentLevel)));
            // The mana cost increase is a fixed constant, printed without highlighting or level
            // scaling.
            lines.Add(string.Format("Increase the mana cost of SKILL_CLEANSING_RAY by {0}%\n\n", TalentDataController.HOLY_FURY_MANA_MULTI * 100f));
            lines.Add(string.Format("SKILL_CLEANSING_RAY now also deals ({0}% of healpower) as unblockable/undodgeable Fire damage to the targeted enemy every second\n\n", getImportantText((level * TalentDataController.HOLY_FURY_HEALPOWER_RATIO_MULTI * 100f).ToString(), currentLevel)));
        }
        else if (key == "DEVOTION")
        {
            lines.Add(string.Format("Increase all party members' health by {0}%\n\n", getImportantText((level * TalentDataController.DevotionHealthIncreaseMulti * 100f).ToString(), currentLevel)));
            lines.Add("All other party members will gain the Devotion effect while you are channelling\n\n");
            lines.Add(string.Format("Devotion effect increases Physical and Nemesis resistances by {0}%, block chance by {1}%, and all damage dealt by {2}%\n\n", getImportantText((level * TalentDataController.DevotionRes * 100f).ToString(), currentLevel), getImportantText((level * TalentDataController.DevotionBlock * 100f).ToString(), currentLevel), getImportantText((level * TalentDataController.DevotionAllDmg * 100f).ToString(), currentLevel)));
        }
        else if (key == "RETRIBUTION")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n", getImportantText((level * TalentDataController.RetributionHealpower).ToString(), currentLevel)));
            lines.Add(string.Format("Increase critical heal chance by {0}%\n\n", getImportantText((level * TalentDataController.RetributionHealCritChance * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase critical heal multiplier by {0}%\n\n", getImportantText((level * TalentDataController.RetributionHealCritMulti * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Your critical heal will also shield the target for {0}% of the heal amount for {1} seconds", getImportantText((level * TalentDataController.RetributionShieldMulti * 100f).ToString(), currentLevel), TalentDataController.RetributionShieldDuration));
        }
        else if (key == "DIVINE_PURPOSE")
        {
            lines.Add(string.Format("Increase all party members' health by {0}%\n\n", getImportantText((level * TalentDataController.DivinePurposeHealth * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase Healpower by {0}% when Tank and Healer are above 70% health\n\n", getImportantText((level * TalentDataController.DivinePurposeHealPower * 100f).ToString(), currentLevel)));
        }
        else if (key == "BURNING_JUSTICE")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n", getImportantText((level * TalentDataController.BurningJusticeHealpower).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' Fire Damage by {0}%\n\n", getImportantText((level * TalentDataController.BurningJusticeDmgIncrease * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' base Fire Damage by {0}%\n\n", getImportantText((level * TalentDataController.BurningJusticeBaseDmgIncrease * 100f).ToString(), currentLevel)));
            lines.Add("Increase all party members' Fire damage\n\n");
            lines.Add(string.Format("Tank by {0}", getImportantText((level * TalentDataController.BURNING_JUSTICE_T_F_DMG).ToString(), currentLevel)));
            lines.Add(string.Format("Berzerker by {0}", getImportantText((level * TalentDataController.BURNING_JUSTICE_B_F_DMG).ToString(), currentLevel)));
            lines.Add(string.Format("Ranger by {0}", getImportantText((level * TalentDataController.BURNING_JUSTICE_R_F_DMG).ToString(), currentLevel)));
            lines.Add(string.Format("Healer by {0}", getImportantText((level * TalentDataController.BURNING_JUSTICE_H_F_DMG).ToString(), currentLevel)));
        }
        else if (key == "THUNDER_ASSAULT")
        {
            lines.Add(string.Format("Increase all party members' Lightning Damage by {0}%\n\n", getImportantText((level * TalentDataController.ThunderAssultDmgIncrease * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase Healer's attack speed by {0}% \n\n", getImportantText((level * TalentDataController.ThunderAssultAttkSpdIncrease * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Every Healer's 3rd attack will deal {0} + ({1}% * Healpower) Lightning damage to all enemies.\n", getImportantText((level * TalentDataController.ThunderAssultHealpowerFlat).ToString(), currentLevel), getImportantText((level * TalentDataController.ThunderAssultHealpowerRatio * 100f).ToString(), currentLevel)));
        }
        else if (key == "FOCUSED_PRAYER")
        {
            lines.Add(string.Format("Increase all party members' maximum health by {0}%\n\n", getImportantText((level * TalentDataController.FocusedPrayerHealthIncrease * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' Elemental Resists by {0}%\n\n", getImportantText((level * TalentDataController.FocusedPrayerResistIncrease * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' Physical Resists by {0}%\n\n", getImportantText((level * TalentDataController.FocusedPrayerPhysResistIncrease * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' Nemesis Resists by {0}%\n\n", getImportantText((level * TalentDataController.FocusedPrayerPhysResistIncrease * 100f).ToString(), currentLevel)));
        }
        else if (key == "UNITY")
        {
            lines.Add(string.Format("Increase Healpower by {0}%\n", getImportantText((level * TalentDataController.UnityHealpower * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all aura effects by {0}%\n\n", getImportantText((level * TalentDataController.UnityAuraEffect * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase critical heal chance by {0}% per aura affecting the Healer\n", getImportantText((level * TalentDataController.UnityHealCritPerAura * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase critical heal multiplier by {0}% per aura affecting the Healer\n", getImportantText((level * TalentDataController.UnityHealCritMulitPerAura * 100f).ToString(), currentLevel)));
        }
        else if (key == "SALVATION")
        {
            lines.Add(string.Format("Healer will occasionally cast Salvation, reducing all damage taken by {0}% and increasing all Lighting and Fire damage dealt by {1}%", getImportantText((level * TalentDataController.SalvationRatio * 100f).ToString(), currentLevel), getImportantText((level * TalentDataController.SalvationFireLightningMulti * 100f).ToString(), currentLevel)));
            footer += "Salvation has 7-8 seconds cooldown\n";
            footer += "Lasts 3 seconds\n";
        }
        else if (key == "DARK_MAGIC")
        {
            lines.Add("Increase all party members' Physical damage\n\n");
            lines.Add(string.Format("Tank by {0}", getImportantText((level * TalentDataController.DARK_MAGIC_T_PHS_DMG).ToString(), currentLevel)));
            lines.Add(string.Format("Berzerker by {0}", getImportantText((level * TalentDataController.DARK_MAGIC_B_PHS_DMG).ToString(), currentLevel)));
            lines.Add(string.Format("Ranger by {0}", getImportantText((level * TalentDataController.DARK_MAGIC_R_PHS_DMG).ToString(), currentLevel)));
            lines.Add(string.Format("Healer by {0}", getImportantText((level * TalentDataController.DARK_MAGIC_H_PHS_DMG).ToString(), currentLevel)));
        }
        else if (key == "SURGE")
        {
            lines.Add(string.Format("Increase all party members' attack speed by {0}%", getImportantText((level * TalentDataController.SurgeAtkSpdMulti * 100f).ToString(), currentLevel)));
        }
        else if (key == "ERADICATION")
        {
            lines.Add(string.Format("All enemies take {0}% more damage for each 20% life missing\n\n", getImportantText((level * TalentDataController.ERADICATION_DMG_INCREASE * 100f).ToString(), currentLevel)));
            // Per-sacrificed-point amounts, here and in the other talents that have them, are
            // printed from constants only, with no level scaling or highlighting.
            lines.Add(string.Format("Further increases enemies's damage taken by {0}% for each 20% life missing per sacrificed talent point", (TalentDataController.ERADICATION_DMG_INCREASE_SACRIFICE * 100f).ToString()));
        }
        else if (key == "DEMON_KNOWLEDGE")
        {
            lines.Add(string.Format("Increase all party members' Physical damage by {0}%\n", getImportantText((level * TalentDataController.DEMON_KNOWLEDGE_DMG * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' Nemesis damage by {0}%\n", getImportantText((level * TalentDataController.DEMON_KNOWLEDGE_DMG * 100f).ToString(), currentLevel)));
        }
        else if (key == "DEMONIFY")
        {
            lines.Add(string.Format("Decrease the cast time of SKILL_MIND_RUSH by {0} second\n\n", getImportantText((level * TalentDataController.VORTEX_CAST_TIME).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the duration of SKILL_MIND_RUSH by {0} second\n\n", getImportantText((level * TalentDataController.VORTEX_DURATION).ToString(), currentLevel)));
            lines.Add(string.Format("SKILL_MIND_RUSH also increases attack speed by {0}%\n\n", getImportantText((level * TalentDataController.VORTEX_ATTACK_SPEED).ToString(), currentLevel)));
            lines.Add(string.Format("SKILL_MIND_RUSH also increases Nemesis Resist by {0}%\n\n", getImportantText((level * TalentDataController.VORTEX_NEM_RES).ToString(), currentLevel)));
        }
        else if (key == "SOUL_BOOST")
        {
            lines.Add(string.Format("SKILL_LESSER_HEAL , SKILL_RADIANT_HEAL , SKILL_FLASH_HEAL also increases target's Physical damage by {0}% for 3 seconds\n\n", getImportantText((level * TalentDataController.SOUL_BOOST_PHY_INCREASE * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("SKILL_LESSER_HEAL , SKILL_RADIANT_HEAL , SKILL_FLASH_HEAL also increases target's Fire damage by {0}% for 3 seconds\n\n", getImportantText((level * TalentDataController.SOUL_BOOST_FIRE_INCREASE * 100f).ToString(), currentLevel)));
        }
        else if (key == "VAMPIRISM")
        {
            lines.Add(string.Format("Increase all party members' maximum health by {0}% \n", getImportantText((level * TalentDataController.VAMPIRISM_HP_MULIT * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("All party members' auto attacks restore health equal to {0}% of the Physical damage dealt\n\n", getImportantText((level * TalentDataController.VAMPIRISM_HEAL_MULTI * 100f).ToString(), currentLevel)));
            lines.Add("All party members' auto attacks restores health to self on every attack\n");
            lines.Add(string.Format("Tank {0}\n", getImportantText((level * TalentDataController.VAMPIRISM_T_FLAT_HEAL).ToString(), currentLevel)));
            lines.Add(string.Format("Berzerker {0}\n", getImportantText((level * TalentDataController.VAMPIRISM_B_FLAT_HEAL).ToString(), currentLevel)));
            lines.Add(string.Format("Ranger {0}\n", getImportantText((level * TalentDataController.VAMPIRISM_R_FLAT_HEAL).ToString(), currentLevel)));
            lines.Add(string.Format("Healer {0}\n\n", getImportantText((level * TalentDataController.VAMPIRISM_H_FLAT_HEAL).ToString(), currentLevel)));
            lines.Add(string.Format("Further increases health restored by {0}% per sacrificed talent point", (TalentDataController.VAMPIRISM_HEAL_MULTI_SACRIFICED * 100f).ToString()));
        }
        else if (key == "SIPHON_LIFE")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n\n", getImportantText((level * TalentDataController.HYPOCRISY_HEALPOWER).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the duration of SKILL_SIPHON_LIFE by {0} second\n\n", getImportantText((level * TalentDataController.HYPOCRISY_DURATION).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the damage of SKILL_SIPHON_LIFE by {0}%\n\n", getImportantText((level * TalentDataController.HYPOCRISY_EFECT).ToString(), currentLevel)));
        }
        else if (key == "DECAY_AURA")
        {
            lines.Add("Gain an aura that\n\n");
            lines.Add(string.Format("Healer deals ({0}% of Healpower) Nemesis damage to all enemies per second\n", getImportantText((level * TalentDataController.DECAY_AURA_HP_MULTI * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Also increases enemies damage taken by {0}%\n", getImportantText((level * TalentDataController.DECAY_AURA_DMG_TAKEN_MULTI * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("\nReduce maximum mana by {0}%\n", getImportantText((level * TalentDataController.DECAY_AURA_MANA_REDUCTION * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("\nFurther increases Healer's damage by {0}% per sacrificed talent point", (TalentDataController.DECAY_AURA_HEALER_DMG_MULTI_SAC * 100f).ToString()));
        }
        else if (key == "HAVOC_AURA")
        {
            lines.Add("Gain an aura that\n\n");
            lines.Add(string.Format("Increase all party members' critical strike chance by {0}%\n", getImportantText((level * TalentDataController.HAVOC_AURA_CRIT_CHANCE * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase critical heal chance by {0}%\n", getImportantText((level * TalentDataController.HAVOC_AURA_HEAL_CRIT_CHANCE * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("\nReduce maximum mana by {0}%\n", getImportantText((level * TalentDataController.HAVOC_AURA_MANA_REDUCTION * 100f).ToString(), currentLevel)));
        }
        else if (key == "UNSTABLE_MAGIC")
        {
            lines.Add(string.Format("Increase Healpower by {0}%\n\n", getImportantText((level * TalentDataController.UNSTABLE_MAGIC_HP * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Reduce all party members' healing received by {0}%", getImportantText((level * TalentDataController.UNSTABLE_HEALING_DONE * 100f).ToString(), currentLevel)));
        }
        else if (key == "SHADOW_ENTROPY")
        {
            lines.Add(string.Format("Increase all party members' Fire damage by {0}%\n\n", getImportantText((level * TalentDataController.SHADOW_ENTROPY_FIRE_DMG * 100f).ToString(), currentLevel)));
            lines.Add("SKILL_VOID_ZONE now stores 100% of all amount healed within the zone throughout its duration\n\n");
            lines.Add(string.Format("When SKILL_VOID_ZONE expires, Healer will deal Fire damage to all enemies equal to {0}% of all healing stored\n\n", getImportantText((level * TalentDataController.SHADOW_ENTROPY_DMG_RATIO * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Further increases the damage ratio by {0}% per sacrificed talent point", (TalentDataController.SHADOW_ENTROPY_DMG_RATIO_PER_SAC * 100f).ToString()));
        }
        else if (key == "MARK_OF_DEATH")
        {
            lines.Add(string.Format("Increase Tank's block chance by {0}%\n", getImportantText((level * TalentDataController.MARK_OF_DEATH_BLOCK * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Tank's attacks has a {0}% chance to mark the target, dealing ({1}% * Healpower) Nemesis damage and increasing its Nemesis damage taken by {2}% for 5 seconds", getImportantText((level * TalentDataController.MARK_OF_DEATH_CHANCE * 100f).ToString(), currentLevel), getImportantText((level * TalentDataController.MARK_OF_DEATH_HP_DMG * 100f).ToString(), currentLevel), getImportantText((level * TalentDataController.MARK_OF_DEATH_DMG_INCREASE * 100f).ToString(), currentLevel)));
        }
        else if (key == "ANTICIPATION")
        {
            lines.Add(string.Format("Increase Ranger's Physical damage by {0}%\n", getImportantText((level * TalentDataController.ANTICIPATION_RANGER_PHY_DMG * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase Ranger's Nemesis damage by {0}%\n", getImportantText((level * TalentDataController.ANTICIPATION_RANGER_NEM_DMG * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase Ranger's dodge chance by {0}%", getImportantText((level * TalentDataController.ANTICIPATION_RANGER_DODGE * 100f).ToString(), currentLevel)));
        }
        else if (key == "OBLITERATE")
        {
            lines.Add(string.Format("Increase all party members' Physical damage by {0}%\n", getImportantText((level * TalentDataController.OBLITERATE_ALL_PHYS_DMG_MULTI * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' attack speed by {0}%\n", getImportantText((level * TalentDataController.OBLITERATE_ALL_ATK_SPD_MULTI * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' critical chance by {0}%\n", getImportantText((level * TalentDataController.OBLITERATE_ALL_CRIT_CHANCE * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' critical damage by {0}%\n", getImportantText((level * TalentDataController.OBLITERATE_ALL_CRIT_DMG * 100f).ToString(), currentLevel)));
        }
        else if (key == "CHAOS_STRIKE")
        {
            lines.Add(string.Format("Increase Berzerker's critical damage by {0}%\n", getImportantText((level * TalentDataController.CHAOS_STRIKE_B_CRIT_MULTI * 100f).ToString(), currentLevel)));
            lines.Add("Berzerker will occasionally cast Chaos Strike\n");
            // Chaos Strike's share is (base + level * growth) * 100, so a level adds growth on top
            // of a fixed base.
            lines.Add(string.Format("Chaos Strike deals {0}% of caster's damage as Nemesis damage\n", getImportantText(((TalentDataController.CHAOS_STRIKE_DMG_BASE + level * TalentDataController.CHAOS_STRIKE_DMG_GROWTH) * 100f).ToString(), currentLevel)));
            lines.Add("Chaos Strike is guaranteed to critical strike\n");
            footer += "Chaos Strike has 7-10 seconds cooldown\n";
        }
        else if (key == "VOODOO_MAGIC")
        {
            lines.Add(string.Format("Increase all party members' maximum health by {0}%\n\n", getImportantText((level * TalentDataController.VOODOO_MAGIC_HEALTH_MULTI * 100f).ToString(), currentLevel)));
            lines.Add("Whenever a party member receives fatal damage for the first time in a fight\n");
            lines.Add(string.Format("their health is set to {0}% of his/her maximum health instead\n", getImportantText((level * TalentDataController.VOODOO_MAGIC_HEALTH_SET * 100f).ToString(), currentLevel)));
        }
        else if (key == "AGONY")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n\n", getImportantText((level * TalentDataController.AgonyHealpower).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the effect of SKILL_SHADOW_RIPPLE by {0}%\n\n", getImportantText((level * TalentDataController.REPOSE_OF_THE_ARCANE_EFFECT).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the critical heal chance of SKILL_SHADOW_RIPPLE by {0}%\n\n", getImportantText((level * TalentDataController.REPOSE_OF_THE_ARCANE_CRIT).ToString(), currentLevel)));
            lines.Add(string.Format("Whenever SKILL_SHADOW_RIPPLE overheals, heal the Healer for {0}% of the amount overhealed\n\n", getImportantText((level * TalentDataController.REPOSE_OF_THE_ARCANE_OVERFLOW_RATIO * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Further increases the ratio of the overhealing heal by {0}% per sacrificed talent point", (TalentDataController.REPOSE_OF_THE_ARCANE_OVERFLOW_RATIO_PER_SAC * 100f).ToString()));
        }
        else if (key == "SACRIFICE")
        {
            lines.Add("Sacrifice a talent point (what?)");
        }
        else if (key == "BANISH")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n\n", getImportantText((level * TalentDataController.RUNES_OF_DESPAIR_HEALPOWER).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' health by {0}%\n\n", getImportantText((level * TalentDataController.RUNES_OF_DESPAIR_HEALTH).ToString(), currentLevel)));
            lines.Add(string.Format("SKILL_BANISH also reduces target's all elemental resists by {0}%\n\n", getImportantText((level * TalentDataController.RUNES_OF_DESPAIR_ELE_RES).ToString(), currentLevel)));
        }
        else if (key == "HEXING")
        {
            lines.Add(string.Format("SKILL_BANISH also reduces attack speed by {0}%\n", getImportantText((level * TalentDataController.HexingAttkSpdReduction * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Reduce the cooldown of SKILL_BANISH by {0} seconds\n\n", getImportantText((level * TalentDataController.HexingCDReduction).ToString(), currentLevel)));
            lines.Add("SKILL_BANISH further reduces attack speed by 0.5% per sacrificed talent point");
        }
        else if (key == "DECEPTION")
        {
            lines.Add("All party members\n");
            lines.Add(string.Format("Gain {0}% all Resists when above 60% health\n\n", getImportantText((level * TalentDataController.DECEPTION_INCREASE * 100f).ToString(), currentLevel)));
            // The resist loss below 60% health is (base + level * growth) * 100, while the gain
            // above it scales with level alone.
            lines.Add(string.Format("Lose {0}% all Resists when below 60% health\n\n", getImportantText(((TalentDataController.DECEPTION_DECREASE_BASE + level * TalentDataController.DECEPTION_DECREASE_GROWTH) * 100f).ToString(), currentLevel)));
            lines.Add("Increase all party members' health by 0.8% per sacrificed talent point");
        }
        else if (key == "MISERY")
        {
            lines.Add(string.Format("Increase mana regen by {0} per second\n\n", getImportantText((level * TalentDataController.MiseryManaRegen).ToString(), currentLevel)));
            lines.Add(string.Format("Increase maximum mana by {0}\n\n", getImportantText((level * TalentDataController.MiseryMaxMana).ToString(), currentLevel)));
            lines.Add(string.Format("Increase Healpower by {0}%\n", getImportantText((level * TalentDataController.MiseryHealpowerMulti * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Reduce cooldown of Flash Heal by {0} seconds\n\n", getImportantText((level * TalentDataController.MiseryCD_FH_B).ToString(), currentLevel)));
            lines.Add(string.Format("Further increases maximum mana by {0} per sacrificed talent point", TalentDataController.MISERY_MAX_MANA_SAC.ToString()));
        }
        else if (key == "SOUL_CONDUIT")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n\n", getImportantText((level * TalentDataController.SOUL_CONDUIT_HEALPOWER).ToString(), currentLevel)));
            lines.Add(string.Format("SKILL_CLEANSING_RAY also increases the target's attack speed by {0}% and all base damage by {1}%\n\n", getImportantText((level * TalentDataController.SOUL_CONDUIT_ATK_SPD * 100f).ToString(), currentLevel), getImportantText((level * TalentDataController.SOUL_CONDUIT_BASE_DMG * 100f).ToString(), currentLevel)));
            // The Ice damage percentage is a fixed constant, while the attack speed and base
            // damage bonuses scale with level.
            lines.Add(string.Format("SKILL_CLEANSING_RAY now deals Ice damage to the party member equal to {0}% of the party member's maximum health instead\n\n", (TalentDataController.SOUL_CONDUIT_HP_DMG * 100f).ToString()));
            lines.Add(string.Format("Further increases the base damage by {0}% per sacrificed talent point", (TalentDataController.SOUL_CONDUIT_BASE_DMG_PER_SAC * 100f).ToString()));
        }
        else if (key == "UNHOLY_MIGHT")
        {
            lines.Add(string.Format("Increase Berzerker's all damage by {0}%\n", getImportantText((level * TalentDataController.UnholyMightZerkerDmg * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase SKILL_CHAOS_STRIKE damage by {0}%\n", getImportantText((level * TalentDataController.UnholyMightCSDmg * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Berzerker's critical strikes reduce the cooldown of Chaos Strike by {0} seconds\n\n", getImportantText((level * TalentDataController.UnholyMightCD_CS).ToString(), currentLevel)));
            lines.Add("Increase Berzerker's attack speed by 1% per sacrificed talent point");
        }
        else if (key == "REAPER_OF_SOULS")
        {
            lines.Add(string.Format("Increase the damage of SKILL_SIPHON_LIFE by {0}%\n", getImportantText((level * TalentDataController.ReaperOfSoulSL_Damage * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the healing of SKILL_SIPHON_LIFE by {0}%\n", getImportantText((level * TalentDataController.ReaperOfSoulSL_Healing * 100f).ToString(), currentLevel)));
            lines.Add("SKILL_SIPHON_LIFE now heals 1 additional random party member\n\n");
            lines.Add("Increase the damage of SKILL_SIPHON_LIFE by 1% per sacrificed talent point");
        }
        else if (key == "DEMONIC_RING")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n\n", getImportantText((level * TalentDataController.DEMONIC_RING_HEALPOWER).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the effect of all Area of Effect skills by {0}%\n\n", getImportantText((level * TalentDataController.DEMONIC_RING_AOE_SKILL_EFFECT * 100f).ToString(), currentLevel)));
            lines.Add("SKILL_VOID_ZONE now has 2 charges\n\n");
        }
        else if (key == "VOID_CHAINS")
        {
            lines.Add(string.Format("Increase Healpower by {0}%\n", getImportantText((level * TalentDataController.VoidChainsHealpower * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' maximum health by {0}%\n", getImportantText((level * TalentDataController.VoidChainsHealth * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Reduce all enemies' healing and regeneration effect by {0}%\n\n", getImportantText((level * TalentDataController.VoidChainsRegenReduction * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Further reduces all enemies' healing and regeneration effect by {0}% per sacrificed talent point", (TalentDataController.VoidChainsSacRegenReduction * 100f).ToString()));
        }
        else if (key == "BLOOD_RITUAL")
        {
            lines.Add(string.Format("Increase Healpower by {0}%\n", getImportantText((level * TalentDataController.BloodRitualHealpower * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' health by {0}%\n\n", getImportantText((level * TalentDataController.BloodRitualHealth * 100f).ToString(), currentLevel)));
            lines.Add("Increase Healpower by 1.5% per sacrificed talent point\n\n");
            lines.Add("Further increase all party members' health by 1.5% per sacrificed talent point");
        }
        else if (key == "SHADOW_FURY")
        {
            lines.Add(string.Format("Increase all party members' Nemesis damage by {0}%\n", getImportantText((level * TalentDataController.ShadowFuryNemesisDmg * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' Nemesis damage by {0}\n", getImportantText((level * TalentDataController.ShadowFuryPartyNemFlatDmg).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' base Nemesis damage by {0}%\n", getImportantText((level * TalentDataController.ShadowFuryPartyBaseNemFlatDmgMulti * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Reduce all party members' Elemental damage by {0}%\n\n", getImportantText((level * TalentDataController.ShadowFuryOtherEleDmg * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Reduce all party members' base Elemental damage by {0}%\n\n", getImportantText((level * TalentDataController.ShadowFuryPartyBaseEleFlatDmgMulti * 100f).ToString(), currentLevel)));
        }
        else if (key == "IMMOLATE")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n\n", getImportantText((level * TalentDataController.ImmolateHealpower).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' Fire resist by {0}%\n\n", getImportantText((level * TalentDataController.ImmolatFireRes * 100f).ToString(), currentLevel)));
            lines.Add("Every 8 seconds\n");
            lines.Add(string.Format("all party members gain {0}% of their Physical damage as extra Fire Damage\n\n", getImportantText((level * TalentDataController.ImmolateConversion * 100f).ToString(), currentLevel)));
            footer += "Lasts 5 seconds\n";
        }
        else if (key == "WICKED_BLOOM")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n\n", getImportantText((level * TalentDataController.WickedBloomHealpower).ToString(), currentLevel)));
            lines.Add(string.Format("Healer's attacks have a {0}% chance of refreshing all existing SKILL_RENEW effects\n\n", getImportantText((level * TalentDataController.WICKED_BLOOM_HEALER_CHANCE * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Berzerker's attacks have a {0}% chance of making your next SKILL_SHADOW_RIPPLE to have no overhealing penalty\n\n", getImportantText((level * TalentDataController.WICKED_BLOOM_ZERKER_CHANCE * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Further increases Wicked Bloom's proc chance by {0}% for both Healer and Berzerker per sacrificed talent point", (TalentDataController.WICKED_BLOOM_SAC_CHANCE * 100f).ToString()));
        }
        else if (key == "FORBIDDEN_CHAPTER")
        {
            lines.Add(string.Format("Increase all party members' maximum health by {0}%\n\n", getImportantText((level * TalentDataController.ForbiddenChapterHealth * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the effect of SKILL_LESSER_HEAL by {0}%\n\n", getImportantText((level * TalentDataController.ForbiddenChapterEffectMulti * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the effect of SKILL_RADIANT_HEAL by {0}%\n\n", getImportantText((level * TalentDataController.ForbiddenChapterEffectMulti * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase the effect of SKILL_FLASH_HEAL by {0}%\n\n", getImportantText((level * TalentDataController.ForbiddenChapterEffectMulti * 100f).ToString(), currentLevel)));
        }
        else if (key == "VOID_INFLUENCE")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n\n", getImportantText((level * TalentDataController.VoidInfuenceHealpower).ToString(), currentLevel)));
            lines.Add(string.Format("Increase enemies' spell cast time by {0}%\n\n", getImportantText((level * TalentDataController.VoidInfuenceCastTime * 100f).ToString(), currentLevel)));
        }
        else if (key == "DEAD_WHISPER")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n\n", getImportantText((level * TalentDataController.WisperOfTheTankHealpower).ToString(), currentLevel)));
            lines.Add(string.Format("Increase Tank's block chance by {0}%\n\n", getImportantText((level * TalentDataController.WisperOfTheTankBlockChance * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Reduce all enemies block chance by {0}%\n\n", getImportantText((level * TalentDataController.WisperOfTheDeadBlockChance * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Reduce all enemies dodge chance by {0}%\n\n", getImportantText((level * TalentDataController.WisperOfTheDeadDodgeChance * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' dodge and block chance by {0}% per sacrificed talent point", (TalentDataController.WisperOfTheDeadSAC_DODGE_BLOCK_CHANCE * 100f).ToString()));
        }
        else if (key == "DEMON_SKIN")
        {
            lines.Add(string.Format("Increase all party members' dodge chance by {0}%\n\n", getImportantText((level * TalentDataController.DemonSkinDodge * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' Physical resist by {0}%\n\n", getImportantText((level * TalentDataController.DemonSkinPhysResist * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' Elemental resist by {0}%\n\n", getImportantText((level * TalentDataController.DemonSkinPhysResist * 100f).ToString(), currentLevel)));
            lines.Add("Further increases all party members' dodge chance by 0.1% per sacrificed talent point");
        }
        else if (key == "CHAOTIC_INFUSION")
        {
            lines.Add(string.Format("Increase Healpower by {0}\n\n", getImportantText((level * TalentDataController.ChaoticInfustionHealpower).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' maximum health by {0}%\n\n", getImportantText((level * TalentDataController.ChaoticInfustionHPMulti * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Increase all party members' Elemental resist by {0}%\n\n", getImportantText((level * TalentDataController.ChaoticInfustionResist * 100f).ToString(), currentLevel)));
        }
        else if (key == "CATACLYSM")
        {
            lines.Add(string.Format("Increase all party members' Fire resist by {0}%\n\n", getImportantText((level * TalentDataController.CataDmgResist * 100f).ToString(), currentLevel)));
            lines.Add("Healer will occasionally cast Cataclysm, summoning 8 fireballs that deal damage to all characters\n");
            lines.Add(string.Format("Each fireball deals ({0}% * Healpower) Fire damage to all enemies and 2% of its damage to all party members\n", getImportantText((level * TalentDataController.CataHealpowerDmg * 100f).ToString(), currentLevel)));
            lines.Add("Each fireball deals 1% more damage per sacrificed talent point");
            footer += "Cataclysm has 8-11 seconds cooldown\n";
        }
        else if (key == "NEMESIS_INFUSION")
        {
            lines.Add("Adds Nemesis damage to all party members' attack\n");
            lines.Add(string.Format("Tank by {0}\n", getImportantText((level * TalentDataController.NemesisInfusion_T_ATTKDMG).ToString(), currentLevel)));
            lines.Add(string.Format("Berzerker by {0}\n", getImportantText((level * TalentDataController.NemesisInfusion_B_ATTKDMG).ToString(), currentLevel)));
            lines.Add(string.Format("Ranger by {0}\n", getImportantText((level * TalentDataController.NemesisInfusion_R_ATTKDMG).ToString(), currentLevel)));
            lines.Add(string.Format("Healer by {0}\n\n", getImportantText((level * TalentDataController.NemesisInfusion_H_ATTKDMG).ToString(), currentLevel)));
            lines.Add(string.Format("Party member's basic attacks have a {0}% chance to deal Nemesis instead\n\n", getImportantText((level * TalentDataController.NemesisInfuChance * 100f).ToString(), currentLevel)));
            lines.Add(string.Format("Further increases the chance to deal Nemesis damage by {0}% per sacrificed talent point", (TalentDataController.NEM_INFU_CHANCE_SAC * 100f).ToString()));
        }

        // Non-Ascension talents above tier 1 list (tier - 1) * 4 points, the threshold
        // validateDownGradeTalent enforces; tier 3 shows 8. The class name comes from
        // getClassTextbyClass, so it names the class on screen.
        if (talent.Type != Talent.ClassType.Ascension)
        {
            if (talent.tier != 1)
            {
                footer += string.Format("Requires {0} points in {1}\n", (talent.tier - 1) * 4, getClassTextbyClass(currentlySelectedClass));
            }
        }
        else
        {
            // Ascension talents list their essence cost from TalentDataController. When they
            // enhance a class, they also list the points that class needs, named through
            // getClassNameByClassType.
            footer += string.Format("Requires {0} Essence Point\n", TalentDataController.TDM.getTalentUpgrateReq(key));
            if (talent.EssenceEhanceType != Talent.ClassType.Ascension)
            {
                footer += string.Format("Requires {0} points invested in {1}\n", talent.EssenceEhanceRequiredNumInvested, getClassNameByClassType(talent.EssenceEhanceType));
            }
        }

        // A prerequisite adds its talent's display name. The required key must resolve through
        // FindTalentByKey, because its name is read directly.
        if (talent.requiredTalentKey != null && talent.requiredTalentKey != string.Empty)
        {
            footer += string.Format("Requires at least 1 point invested in {0}\n", TalentDataController.TDM.FindTalentByKey(talent.requiredTalentKey).TalentName);
        }

        // Every talent's footer ends with its maximum level, after any cooldown and requirement
        // lines.
        footer += string.Format("Maximum of {0} levels\n", talent.maxLevel);

        // addHoverTooltip receives the lines before they are joined. The lines it returns are
        // joined with blank lines, so lines that already end in newlines leave larger gaps.
        var tooltipLines = UtilsManager.addHoverTooltip(lines, true);
        var body = string.Join("\n\n", tooltipLines.ToArray());
        // The final order is the level tag, the body, the body close with two newlines, the footer
        // with its own tag, and then the footer close.
        return string.Format("{0}{1}{2}{3}{4}", openTag, body, closeTag, footer, footerClose);
    }

    /// <summary>
    /// Returns the display name of currentlySelectedClass, with Ascension shown as "Essence" and
    /// any other value as an empty string. The requirement texts in the mastery view and the
    /// description footer use it.
    /// </summary>
    public string getClassTextbyClass(Talent.ClassType classType)
    {
        var classText = string.Empty;
        if (currentlySelectedClass == Talent.ClassType.Druid)
        {
            classText = "Druid";
        }
        else if (currentlySelectedClass == Talent.ClassType.Priest)
        {
            classText = "Priest";
        }
        else if (currentlySelectedClass == Talent.ClassType.Occultist)
        {
            classText = "Occultist";
        }
        else if (currentlySelectedClass == Talent.ClassType.Ascension)
        {
            classText = "Essence";
        }
        return classText;
    }


}
