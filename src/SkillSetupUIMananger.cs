/*
 * Builds the skill setup screen: a row of equipped skill slots drawn from the player's skill
 * bindings, a pool of castable skills grouped under class headers, and a detail panel for one
 * selected skill. Refresh drives everything. It resets the dummy characters, redraws both lists,
 * selects a default skill and installs the static drag callback, which writes binding changes back
 * to the player data and redraws the slots. Clicking an item puts its skill into the detail panel,
 * which also builds the upgrade button. Upgrading and toggling the upgrade preview both redraw
 * that panel from the current player data.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SkillSetupUIMananger : MonoBehaviour
{
    public ScreenManager ScreenManager;

    /// <summary>
    /// These four dummies act as casters when skill description numbers are computed;
    /// refreshSelectedSkillInfo picks one by the skill's default caster.
    /// </summary>
    public Character Dummy_Character_Tank;
    public Character Dummy_Character_Berzerker;
    public Character Dummy_Character_Ranger;
    public Character Dummy_Character_Healer;

    /// <summary>
    /// One slot object per binding position; each needs Container/SkillItem, Container/Lock and
    /// Container/Hotkey children, since refreshCurrentSkillList finds them by those names.
    /// </summary>
    public GameObject[] skillButtons;

    public GameObject totalSkillListContainer;

    public GameObject skillClasstypeTextPrefab;

    public GameObject skillItemPrefab;

    /// <summary>
    /// Static drag state shared across items and receivers; the drag callback set in Refresh reads
    /// DragSlot, so it must hold the drop target by the time a drag completes.
    /// </summary>
    public static SkillSetUpItem DragTarget;
    public static SkillSetupReceiver DragSlot;

    public Image SpellInfoIcon;
    public Text SpellInfoName;

    public Text SpellInfoTags;

    public Text SpellInfoLevel;

    public Text SpellInfoDuration;
    public Text SpellInfoCastTime;
    public Text SpellInfoCooldown;
    public Text SpellInfoManaCost;
    public Text SpellInfoNumberDesc;
    public GameObject SpellInfoCanCritContainer;
    public Text SpellInfoDescription;
    public Text SpellPointsRequiredDesc;
    public Text SpellInfoUpgradeRequiredANGCrystal;
    public Button SpellInfoUpgradeSpellBtn;

    public GameObject LockedSpellInfoContainer;
    public GameObject UnLockedSpellInfoContainer;

    /// <summary>
    /// Pool layout in local units: skills start at x -125 and step 52 to the right, rows step 52
    /// down from y -33, and a row wraps after 6 columns.
    /// </summary>
    public static float POOL_OFFSET_X = -125;
    public static float POOL_OFFSET_Y = -33;
    public static float POOL_MAX_COLUMN = 6;
    public static float POOL_GAP_X = 52;
    public static float POOL_GAP_Y = 52;

    public Skill selectedSkill = null;

    /// <summary>
    /// When true, the detail text shows upgrade values for skills below their max upgrade level.
    /// </summary>
    private bool displayUpgrades = false;

    /// <summary>
    /// Each enable rebuilds the lists from player data, and the tutorial modal opens until the
    /// player data records that it was seen.
    /// </summary>
    void OnEnable()
    {

        Refresh();

        if (!PlayerDataController.PDM.currentPlayerData.hasSeenSkillSetUpTUT)
        {
            ScreenManager.showTutSkillSetupModal();
        }
    }
    public void Refresh()
    {


        resetCharacters();

        refreshCurrentSkillList();

        refreshSkillPoolList();

        // LESSER_HEAL is the skill shown in the detail panel after every refresh, until the player
        // clicks another item.
        selectedSkill = SkillDataController.SDM.getSkillByKey("LESSER_HEAL");
        refreshSelectedSkillInfo(SkillDataController.SDM.getSkillByKey("LESSER_HEAL"));
        // OnDragCompleted is static, so the handler from the most recent Refresh is the one that
        // runs. Dropping on the pool unequips the skill, except DISPEL and NEGATE, which this path
        // refuses to unequip; dropping on any other slot equips the skill at that slot's index.
        SkillSetUpItem.OnDragCompleted = (SkillSetUpItem item) =>
        {
            if(DragSlot.type == SkillSetupReceiver.Type.POOL)
            {
                if(item.skill.Key == "DISPEL" || item.skill.Key == "NEGATE")
                {
                    return;
                }
                AudioManager.PlayOneShotAudio("UI_WHOOSH");
                PlayerDataController.PDM.unSetupSkillByKey(item.skill.Key);
            }
            else
            {
                AudioManager.PlayOneShotAudio("UI_SKILL_EQUIP");

                equipSkillonIndex(item.skill.Key, DragSlot.index);
            }

            // Only the equipped row is redrawn after a drop; the pool is left as it is.
            refreshCurrentSkillList();
        };
    }

    /// <summary>
    /// Moves skillKey into targetIndex. If the skill already sits in another slot, that slot first
    /// receives the key that occupied the target, so the two trade places: with bindings [A, B, C],
    /// dragging C onto index 0 writes A into index 2, then unbinds C and writes it at index 0,
    /// giving [C, B, A].
    /// </summary>
    private void equipSkillonIndex(string skillKey, int targetIndex)
    {
        var destSkillKey = PlayerDataController.PDM.getSkillBindingByIndex(targetIndex);

        //If the source skill is not equipped then cannot overwrite negate or dispel
        if (!PlayerDataController.PDM.currentPlayerData.skillBindingInfo.Contains(skillKey))
        {
            if (destSkillKey == "DISPEL" || destSkillKey == "NEGATE")
            {
                return;
            }
        }

        //1. Check if destination is filled
        if (destSkillKey != null || destSkillKey != String.Empty)
        {
            //2. Check if original skill has index
            var originIndex = PlayerDataController.PDM.getSkillBindingIndexByKey(skillKey);
            // A result of -1 skips the swap, so the target's previous key is simply replaced by
            // the dragged one.
            if (originIndex != -1)
            {
                //Swap
                PlayerDataController.PDM.setSkillBindingKey(originIndex, destSkillKey);
            }
        }
        //1.B Else Just put it in empty slot
        //Remove from currently used slot if has
        PlayerDataController.PDM.unSetupSkillByKey(skillKey);
        //Set new intended slot
        PlayerDataController.PDM.setSkillBindingKey(targetIndex, skillKey);

       
    }   

    /// <summary>
    /// Resets player character stats and the four dummies, so description numbers computed against
    /// them start from a reset state.
    /// </summary>
    void resetCharacters()
    {
        PlayerDataController.PDM.ResetCharacterStats();
        Dummy_Character_Tank.resetCharacter();
        Dummy_Character_Berzerker.resetCharacter();
        Dummy_Character_Ranger.resetCharacter();
        Dummy_Character_Healer.resetCharacter();
    }

    /// <summary>
    /// Stores the preview flag and redraws the current selection, so the description switches
    /// between current and upgrade values.
    /// </summary>
    public void toggleDisplayUpgrades(bool displayUpgrade)
    {
        displayUpgrades = displayUpgrade;

        if(selectedSkill != null)
        {
            refreshSelectedSkillInfo(selectedSkill);
        }
    }

    /// <summary>
    /// Redraws the equipped row; validateCurrentSkillSetup runs before any binding is read.
    /// </summary>
    void refreshCurrentSkillList()
    {

        SkillDataController.SDM.validateCurrentSkillSetup();

        //Clear square and skill icon

        var index = 0;
        foreach (var sk in skillButtons)
        {
            // Hotkey keys are numbered from 1, so slot 0 reads SELECTKEYS1; when that PlayerPrefs
            // key is missing, the default binding for the slot index is shown.
            string key = string.Format("SELECTKEYS{0}", index + 1);
            foreach (Transform child in sk.transform.Find("Container").Find("SkillItem"))
            {
                GameObject.Destroy(child.gameObject);
            }
            sk.transform.Find("Container").Find("Lock").gameObject.SetActive(false);
            sk.transform.Find("Container").Find("Hotkey").GetComponent<Text>().text = UtilsManager.formatKeyCodeTxt(PlayerPrefs.HasKey(key) ? (KeyCode)PlayerPrefs.GetInt(key) : UtilsManager.getDefaultKeyCodeBindings(index));
            index++;
        }


        // The index advances for every binding, including keys with no matching skill, so slot i
        // mirrors binding i and an unmatched binding leaves its slot empty.
        index = 0;
        //Draw out current skill
        foreach (var skillKey in PlayerDataController.PDM.currentPlayerData.skillBindingInfo)
        {
            GameObject skillSlot = skillButtons[index];

            var skill = SkillDataController.SDM.getSkillByKey(skillKey);

            if(skill != null)
            {
                var item = createSkillSetupItem(skillSlot.transform.Find("Container").Find("SkillItem"), skill);
                // The lock overlay shows only on equipped slots whose skill reports isLocked; the
                // clearing pass above hid it on all slots.
                skillSlot.transform.Find("Container").Find("Lock").gameObject.SetActive(skill.isLocked);
                //Sorting for drag slot
                item.GetComponent<Canvas>().overrideSorting = true;
                item.GetComponent<Canvas>().sortingOrder = 2;
            }

            index++;
        }

    }

    /// <summary>
    /// Rebuilds the pool: for each class type, in a fixed order, a header row is placed and that
    /// type's castable skills then fill rows of up to 6. Example: a type with 7 skills puts its
    /// header on row 0 at y -33, skills 1–6 on row 1 at y -85 running from x -125 to 135, and skill
    /// 7 on row 2 at y -137; the next header lands on row 3.
    /// </summary>
    void refreshSkillPoolList()
    {
        foreach (Transform child in totalSkillListContainer.transform)
        {
            GameObject.Destroy(child.gameObject);
        }

        var currentRow = 0;
        var currentColumn = 0;

        Talent.ClassType[] SKILL_TYPES = new Talent.ClassType[] { Talent.ClassType.None, Talent.ClassType.Druid, Talent.ClassType.Priest, Talent.ClassType.Occultist };

        foreach (var type in SKILL_TYPES)
        {
            float posX = -10;
            float posY = POOL_OFFSET_Y - (currentRow * POOL_GAP_Y);

            // ClassType.None is labelled Basic; headers sit at a fixed x of -10 rather than at a
            // column position.
            createSkillClassTypeItem(totalSkillListContainer.transform, type == Talent.ClassType.None ? "Basic": type.ToString(), posX, posY); //stack horizontally

            currentRow++;

            foreach (var s in SkillDataController.SDM.skillData.Skills.Where(x => x.isCastable && x.classType == type))
            {

                posX = POOL_OFFSET_X + (currentColumn * POOL_GAP_X);
                posY = POOL_OFFSET_Y - (currentRow * POOL_GAP_Y);

                createSkillSetupItem(totalSkillListContainer.transform, s, posX, posY); //stack horizontally
                currentColumn++;

                if (currentColumn >= POOL_MAX_COLUMN)
                {
                    currentRow++;
                    currentColumn = 0;
                }
            }

            // A partly filled last row needs its own increment; a type whose skills filled exactly
            // 6 columns already advanced the row when it wrapped, so either way the next header
            // starts on a fresh row.
            if(currentColumn != 0)//for next class type create new column
            {
                currentRow++;
            }
            else
            {//container already switch to new column so dont do any index however need to reset currentColumn
                currentRow = currentRow;
            }
            currentColumn = 0;
        }

        //Auto resize container
        var newHeight = currentRow * 70; //Magic 70.
        // The container's height is set from the row count and its world y to the negative of that
        // height; for example, ending on row 12 gives a height of 840.
        RectTransform container = totalSkillListContainer.GetComponent(typeof(RectTransform)) as RectTransform;
        container.sizeDelta = new Vector2(container.sizeDelta.x, newHeight);
        container.position = new Vector3(container.position.x, -newHeight, container.position.z);
    }

    /// <summary>
    /// Passes the skill to the crystal material's SkillUse, then redraws the detail panel so level,
    /// cost and button state reflect the result.
    /// </summary>
    public void upgradeSkill(Skill skill)
    {
        //11. Upgrade skill
        StackableMaterial crystal = MaterialDataController.MATDM.getMaterialByKey("ANGELIC_CRYSTAL");
        crystal.SkillUse(crystal, skill);

        refreshSelectedSkillInfo(skill);
    }

    /// <summary>
    /// Fills the detail panel. A skill not yet unlocked shows only the locked panel with its unlock
    /// level; otherwise the unlocked panel is filled, with numbers computed against the dummy
    /// matching the skill's default caster.
    /// </summary>
    public void refreshSelectedSkillInfo(Skill skill)
    {
        var unlocked = SkillDataController.SDM.isSkillUnlocked(skill);
        var iSUseable = SkillDataController.SDM.isSkillUseable(skill);

        if (!unlocked)
        {
            LockedSpellInfoContainer.SetActive(true);
            UnLockedSpellInfoContainer.SetActive(false);

            LockedSpellInfoContainer.transform.Find("Description").GetComponent<Text>().text = String.Format("Reach level {0} to unlock", skill.unlockLevel);
        }
        else
        {
            LockedSpellInfoContainer.SetActive(false);
            UnLockedSpellInfoContainer.SetActive(true);

            // The healer dummy is the caster for any default caster other than Tank, Berzerker or
            // Ranger.
            Character caster = Dummy_Character_Healer;
            if (skill.defaultCaster == OtherGameDataController.CharacterType.Tank)
            {
                caster = Dummy_Character_Tank;
            }
            else if (skill.defaultCaster == OtherGameDataController.CharacterType.Berzerker)
            {
                caster = Dummy_Character_Berzerker;
            }
            else if (skill.defaultCaster == OtherGameDataController.CharacterType.Ranger)
            {
                caster = Dummy_Character_Ranger;
            }

            SpellInfoName.text = skill.SkillName;
            SpellInfoIcon.sprite = skill.Icon;

            refreshSelectedSkillUpgradeInfo(skill);

            //Tags
            //Spell Tag
            var firstTag = false;
            SpellInfoTags.text = string.Empty;
            foreach (var tag in skill.tags)
            {
                SpellInfoTags.gameObject.SetActive(true);
                if (firstTag)
                {
                    SpellInfoTags.text += ", ";
                }
                SpellInfoTags.text += string.Format("{0}", tag.ToString().Replace("_", " "));
                firstTag = true;
            }
            foreach (var element in skill.relatedElements)
            {
                SpellInfoTags.gameObject.SetActive(true);
                if (firstTag)
                {
                    SpellInfoTags.text += ", ";
                }
                SpellInfoTags.text += string.Format("{0}", OtherGameDataController.GDM.getElementTextByElementType(element));
                firstTag = true;
            }
            if (firstTag)
            {
                SpellInfoTags.text = string.Format("( {0} )", SpellInfoTags.text);
            }

            SpellInfoDescription.text = skill.Description;
            // Upgrade values appear only while the preview is on and the level returned with true
            // differs from MaxSkillUpgradeLevel, so a maxed skill keeps its plain numbers even
            // with the preview on.
            var currentLevel = PlayerDataController.PDM.getCurrentSkillLevel(skill.Key, true);
            SpellInfoNumberDesc.text = skill.GetDetailedDescHandler(skill, caster, skill.MaxSkillUpgradeLevel != currentLevel && displayUpgrades);

            SpellInfoCanCritContainer.SetActive(skill.canCriticallyHeal);

            if (skill.duration > 0)
            {
                SpellInfoDuration.text = String.Format("Duration: {0} seconds", skill.duration);
            }
            else
            {
                SpellInfoDuration.text = String.Empty;
            }

            // A cast time of zero or less reads as instant; infinitely channelled skills blank
            // both the cast time and cooldown lines, and their mana cost is shown per second.
            if (skill.castTime <= 0)
            {
                SpellInfoCastTime.text = String.Format("Cast time: Instant cast");
            }
            else
            {
                SpellInfoCastTime.text = String.Format("Cast time: {0} seconds", skill.getTotalCastTime(false).ToString("F2"));
            }

            if (skill.isInfintieChannel)
            {
                SpellInfoCastTime.text = String.Empty;
            }

            SpellInfoCooldown.text = String.Format("Cooldown: {0} seconds", skill.getTotalCooldownWhenUsed().ToString("F2"));

            if (skill.isInfintieChannel)
            {
                SpellInfoCooldown.text = String.Empty;
            }

            SpellInfoManaCost.text = String.Format("Mana Cost: {0}{1}", skill.getTotalManaCost(false), skill.isInfintieChannel ? " per second": string.Empty);

            // Class skills state their talent point requirement in grey when usable and in the
            // error colour when not; Basic skills show no requirement.
            if (skill.classType != Talent.ClassType.None)
            {
                SpellPointsRequiredDesc.text = String.Format("Require {0} points invested in {1} talents to use", skill.talentInvestmentPointsNeeded, skill.classType.ToString());
                SpellPointsRequiredDesc.color = iSUseable ? OtherGameDataController.GreyColor : OtherGameDataController.ErrorColor;
            }
            else
            {
                SpellPointsRequiredDesc.text = String.Empty;
            }
           
        }

    }

    /// <summary>
    /// Updates the level label and upgrade button. The label shows the level returned with true
    /// over the max level, in the bonus colour when that exceeds the level returned with false. The
    /// button hides once the false level reaches max; otherwise it shows the crystals needed and is
    /// clickable only if enough are owned, e.g. owning 3 when 5 are needed leaves it disabled.
    /// </summary>
    public void refreshSelectedSkillUpgradeInfo(Skill skill)
    {
        var crystal = MaterialDataController.MATDM.getMaterialByKey("ANGELIC_CRYSTAL");
        //Level Interaction
        float crystalOwned = MaterialDataController.MATDM.getMaterialOwnedByKey(crystal.Key);
        float numOfMatsNeeded = crystal.GetNumNeededSkillUpgrade(crystal, skill);
        float currentPlayerSkillSkillLevel = PlayerDataController.PDM.getCurrentSkillLevel(skill.Key, false);
        float nextPlayerSkillSkillLevel = PlayerDataController.PDM.getCurrentSkillLevel(skill.Key, true);
        SpellInfoLevel.text = String.Format("Level {0} / {1}", nextPlayerSkillSkillLevel, skill.MaxSkillUpgradeLevel);
        SpellInfoLevel.color = OtherGameDataController.WhiteColor;
        if (nextPlayerSkillSkillLevel > currentPlayerSkillSkillLevel)
        {
            SpellInfoLevel.color = OtherGameDataController.talentBorderFullWithBonusColor;
        }

        if (currentPlayerSkillSkillLevel >= skill.MaxSkillUpgradeLevel)
        {
            //Hide the upgrade button
            SpellInfoUpgradeSpellBtn.gameObject.SetActive(false);
        }
        else
        {
            SpellInfoUpgradeSpellBtn.gameObject.SetActive(true);

            SpellInfoUpgradeRequiredANGCrystal.text = String.Format("x {0}", numOfMatsNeeded);

            // Clearing before adding leaves one upgrade handler per refresh, bound to the skill
            // shown now.
            SpellInfoUpgradeSpellBtn.onClick.RemoveAllListeners();
            SpellInfoUpgradeSpellBtn.onClick.AddListener(() => {
                upgradeSkill(skill);
            });
            SpellInfoUpgradeSpellBtn.interactable = crystalOwned >= numOfMatsNeeded;
        }
    }

    /// <summary>
    /// Creates one skill item under parent. Locked skills show the locked face; unusable skills
    /// have their icon drawn at 15% opacity, and isDisabled is set when either case applies.
    /// Clicking the item makes its skill the selection in the detail panel. Equipped slots use the
    /// default position of 0, 0 inside their slot.
    /// </summary>
    GameObject createSkillSetupItem(Transform parent, Skill skill, float localX = 0, float localY = 0)
    {
        var unlocked = SkillDataController.SDM.isSkillUnlocked(skill);
        var iSUseable = SkillDataController.SDM.isSkillUseable(skill);

        GameObject newObj = Instantiate(skillItemPrefab, parent); //1. Instance new empty item
      
        newObj.transform.Find("LockedContainer").gameObject.SetActive(unlocked == false);
        newObj.transform.Find("Container").gameObject.SetActive(unlocked == true);

        var skillIcon = newObj.transform.Find("Container").Find("Icon").GetComponent<Image>();
        newObj.transform.Find("Container").Find("Icon").GetComponent<Image>().sprite = skill.Icon; //2. Set img accordingly
        if (!iSUseable)
        {
            var c = skillIcon.color;
            c.a = 0.15f;
            skillIcon.color = c;
        }
        newObj.GetComponent<SkillSetUpItem>().SkillSetupUIMananger = this; //3. Initialization
        newObj.GetComponent<SkillSetUpItem>().skill = skill;
        newObj.GetComponent<SkillSetUpItem>().isDisabled = !unlocked || !iSUseable;

        newObj.GetComponent<Button>().onClick.AddListener(() =>
        {
            selectedSkill = skill;
            refreshSelectedSkillInfo(skill);
        });

        newObj.transform.localPosition = new Vector3(localX, localY); //4. Set position
        return (newObj);
    }

    /// <summary>
    /// Places a class header label at the given local position in the pool.
    /// </summary>
    GameObject createSkillClassTypeItem(Transform parent, String title, float localX = 0, float localY = 0)
    {
        GameObject newObj = Instantiate(skillClasstypeTextPrefab, parent); //1. Instance new

        newObj.GetComponent<Text>().text = title;
        
        newObj.transform.localPosition = new Vector3(localX, localY); //4. Set position
        return (newObj);
    }
}
