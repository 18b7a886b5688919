/*
 * Drives a tabbed stats screen that shows, for one of four character types, damage, crit, health,
 * block, dodge and resist figures, plus healer and reward-rate totals, all written as rich-text
 * strings into UI Text fields. Enabling the object resets player and dummy character stats, then
 * opens the stats tab. Opening the tab restores the remembered character selection and forces the
 * offensive page. Button handlers change the selected character type or the offensive/defensive
 * page, then call initializeStatsUI, which rebuilds every text field at once from the four dummy
 * Character instances and from static OtherGameDataController values. The selected type and
 * StatsType are the shared state that every getter and the rebuild read, so they must be set
 * before initializeStatsUI runs.
 */
using UnityEngine;
using UnityEngine.UI;


public class StatsViewUIManager : MonoBehaviour
{
    /// <summary>
    /// Used only to open the stats and skill tutorial modals.
    /// </summary>
    public ScreenManager ScreenManager;
    /// <summary>
    /// Selected character type read by every getter below. It starts at Tank and OnEnable does not
    /// reset it, so the last choice is shown again when the screen reopens.
    /// </summary>
    OtherGameDataController.CharacterType currentlySelectedCharacterType = OtherGameDataController.CharacterType.Tank;
    /// <summary>
    /// Character buttons whose isSelected flag ChangeBtnDisplay sets, so that at most one of the
    /// four is true.
    /// </summary>
    public CharacterStatsUIBtn TankCharacterBtn;
    public CharacterStatsUIBtn BerzerkerCharacterBtn;
    public CharacterStatsUIBtn RangerCharacterBtn;
    public CharacterStatsUIBtn HealerCharacterBtn;

    /// <summary>
    /// Character instances that supply the damage, crit and resist figures. The getters pick one by
    /// currentlySelectedCharacterType, and the damage and crit getters fall back to the Tank dummy
    /// when no type matches.
    /// </summary>
    public Character Dummy_Character_Tank;
    public Character Dummy_Character_Berzerker;
    public Character Dummy_Character_Ranger;
    public Character Dummy_Character_Healer;

    /// <summary>
    /// Texts filled by initializeStatsUI; each gets a grey label followed by the value, using Unity
    /// rich-text color tags.
    /// </summary>
    public Text HPText;
    public Text DamageText;
    public Text AttackSpeedText;
    public Text CritChanceText;
    public Text CritDamageText;
    public Text HPRegenText;
    public Text BlockChanceText;
    public Text DodgeChanceText;

    public Text PhysDmgText;
    public Text FireDmgText;
    public Text IceDmgText;
    public Text LightningDmgText;
    public Text NemesisDmgText;

    public Text PhysResistText;
    public Text FireResistText;
    public Text IceResistText;
    public Text LightningResistText;
    public Text NemesisResistText;

    /// <summary>
    /// Which stats page is shown. initializeStatsUI activates the offensive container for 0 and the
    /// defensive one for 1; any other value hides both.
    /// </summary>
    public int StatsType;
    public GameObject IndividualViewContainer;
    public GameObject GlobalViewContainer;

    public Button OffensiveStatsBtn;
    public Button DefensiveStatsBtn;

    public GameObject OffensiveStatsContainer;
    public GameObject DefensiveStatsContainer;

    /// <summary>
    /// Healer and reward-rate texts, filled at the end of initializeStatsUI from controller values
    /// that take no character type.
    /// </summary>
    public Text TotalHealpower;
    public Text TotalHealingDone;
    public Text TotalMaxMana;
    public Text TotalManaRegen;
    public Text TotalAuraEffect;
    public Text TotalCastSpeed;
    public Text TotalShieldDone;
    public Text TotalDropRate;
    public Text TotalEXPRate;
    public Text TotalGoldRate;
    public Text TotalHealCritChance;
    public Text TotalHealCritMulti;

    /// <summary>
    /// Tab buttons and their views; the Image color of each button marks which tab is active.
    /// </summary>
    public GameObject StatsBtn;
    public GameObject StatsView;
    public GameObject FAQBtn;
    public GameObject FAQView;

    /// <summary>
    /// Image tints for the tab buttons: white marks the active tab, dark grey marks the rest.
    /// </summary>
    Color32 BtnSelectedColor = new Color32(255, 255, 255, 255);
    Color32 BtnUnSelectedColor = new Color32(81, 81, 81, 255);

    /// <summary>
    /// Runs each time the object becomes active. Stats are reset first so that showStatsView, which
    /// ends by rebuilding all texts, reads the freshly reset values.
    /// </summary>
    void OnEnable()
    {
        resetCharacters();
        showStatsView();
    }

    /// <summary>
    /// Resets the player's character stats through PlayerDataController, passing false, then resets
    /// each of the four dummies, whose values the damage, crit and resist getters later read.
    /// </summary>
    void resetCharacters()
    {
        PlayerDataController.PDM.ResetCharacterStats(false);
        Dummy_Character_Tank.resetCharacter();
        Dummy_Character_Berzerker.resetCharacter();
        Dummy_Character_Ranger.resetCharacter();
        Dummy_Character_Healer.resetCharacter();
    }

    void Update()
    {

    }

    /// <summary>
    /// Hides both views in this class and greys both tab buttons. Each show method calls this
    /// first, so only the tab it then activates ends up visible and highlighted.
    /// </summary>
    public void StatsViewhideAllViews()
    {
        StatsView.SetActive(false);
        FAQView.SetActive(false);

        StatsBtn.GetComponent<Image>().color = BtnUnSelectedColor;
        FAQBtn.GetComponent<Image>().color = BtnUnSelectedColor;
        
    }

    /// <summary>
    /// Opens the stats tab and re-marks the remembered character button.
    /// </summary>
    public void showStatsView()
    {
        StatsViewhideAllViews();


        StatsView.SetActive(true);

        StatsBtn.GetComponent<Image>().color = BtnSelectedColor;
        // This class never sets hasSeenStatsTUT, so the modal opens again on each visit while the
        // flag stays false.
        if (PlayerDataController.PDM.currentPlayerData.hasSeenStatsTUT == false)
        {
            ScreenManager.showTutStatsInfoModal();
        }

        ChangeBtnDisplay(currentlySelectedCharacterType);
        // Always lands on the offensive page. SelectInfoType also calls initializeStatsUI, so this
        // call is what fills the texts when the tab opens.
        SelectInfoType(0);
    }

    /// <summary>
    /// Hides both views and greys both buttons without activating anything in this class, then
    /// shows the skill tutorial modal while hasSeenSkillTUT is false.
    /// </summary>
    public void showSpellbookView()
    {
        StatsViewhideAllViews();

        if (PlayerDataController.PDM.currentPlayerData.hasSeenSkillTUT == false)
        {
            ScreenManager.showTutSkillInfoModal();
        }
    }

    /// <summary>
    /// Shows the FAQ view with its button highlighted; the stats texts keep whatever they held
    /// before.
    /// </summary>
    public void showFAQView()
    {
        StatsViewhideAllViews();
        FAQView.SetActive(true);
        FAQBtn.GetComponent<Image>().color = BtnSelectedColor;
    }

    /// <summary>
    /// Plays the click sound and stores the new type, then refreshes the buttons and rebuilds all
    /// texts. The field must be set before both calls because they read it.
    /// </summary>
    public void SelectCharacterType(int charType)
    {
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        // The int is cast without a range check. A value matching no type leaves all four buttons
        // unselected, makes the damage and crit getters use the Tank dummy, and makes every resist
        // read 0.
        currentlySelectedCharacterType = (OtherGameDataController.CharacterType)charType;
        ChangeBtnDisplay(currentlySelectedCharacterType);
        initializeStatsUI();
    }

    /// <summary>
    /// Switches between the offensive (0) and defensive (1) page. Both buttons are greyed first and
    /// at most one is then highlighted, so a value other than 0 or 1 leaves both grey.
    /// </summary>
    public void SelectInfoType(int type)
    {
        OffensiveStatsBtn.GetComponent<Image>().color = BtnUnSelectedColor;
        DefensiveStatsBtn.GetComponent<Image>().color = BtnUnSelectedColor;

        if (type == 0)
        {
            OffensiveStatsBtn.GetComponent<Image>().color = BtnSelectedColor;
        }

        if (type == 1)
        {
            DefensiveStatsBtn.GetComponent<Image>().color = BtnSelectedColor;
        }

        // Stored before initializeStatsUI, because that method reads StatsType to pick which
        // container to show.
        StatsType = type;
        initializeStatsUI();
    }

    /// <summary>
    /// Each button gets true only when its type equals the argument, so exactly one is selected for
    /// a known type and none otherwise.
    /// </summary>
    public void ChangeBtnDisplay(OtherGameDataController.CharacterType currentlySelectedChar)
    {
        TankCharacterBtn.isSelected = currentlySelectedChar == OtherGameDataController.CharacterType.Tank;
        BerzerkerCharacterBtn.isSelected = currentlySelectedChar == OtherGameDataController.CharacterType.Berzerker;
        RangerCharacterBtn.isSelected = currentlySelectedChar == OtherGameDataController.CharacterType.Ranger;
        HealerCharacterBtn.isSelected = currentlySelectedChar == OtherGameDataController.CharacterType.Healer;
    }

    /// <summary>
    /// Returns the selected dummy's current resist for the element, or its max resist when
    /// selectMax is true. initializeStatsUI calls it twice per element to get both.
    /// </summary>
    float getCurrentResBySelectedCharacterTypeAndElement(DamageData.DamageElement element, bool selectMax = false)
    {
        if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Tank)
        {
            if (element == DamageData.DamageElement.Physical)
            {
                return selectMax ? Dummy_Character_Tank.MaxPhysicalResist : Dummy_Character_Tank.PhysicalResist;
            }
            else if (element == DamageData.DamageElement.Fire)
            {
                return selectMax ? Dummy_Character_Tank.MaxFireResist : Dummy_Character_Tank.FireResist;
            }
            else if (element == DamageData.DamageElement.Ice)
            {
                return selectMax ? Dummy_Character_Tank.MaxIceResist : Dummy_Character_Tank.IceResist;
            }
            else if (element == DamageData.DamageElement.Lightning)
            {
                return selectMax ? Dummy_Character_Tank.MaxLightningResist : Dummy_Character_Tank.LightningResist;
            }
            else if (element == DamageData.DamageElement.Nemesis)
            {
                return selectMax ? Dummy_Character_Tank.MaxNemesisResist : Dummy_Character_Tank.NemesisResist;
            }
        }
        else if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Berzerker)
        {
            if (element == DamageData.DamageElement.Physical)
            {
                return selectMax ? Dummy_Character_Berzerker.MaxPhysicalResist : Dummy_Character_Berzerker.PhysicalResist;
            }
            else if (element == DamageData.DamageElement.Fire)
            {
                return selectMax ? Dummy_Character_Berzerker.MaxFireResist : Dummy_Character_Berzerker.FireResist;
            }
            else if (element == DamageData.DamageElement.Ice)
            {
                return selectMax ? Dummy_Character_Berzerker.MaxIceResist : Dummy_Character_Berzerker.IceResist;
            }
            else if (element == DamageData.DamageElement.Lightning)
            {
                return selectMax ? Dummy_Character_Berzerker.MaxLightningResist : Dummy_Character_Berzerker.LightningResist;
            }
            else if (element == DamageData.DamageElement.Nemesis)
            {
                return selectMax ? Dummy_Character_Berzerker.MaxNemesisResist : Dummy_Character_Berzerker.NemesisResist;
            }
        }
        else if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Ranger)
        {
            if (element == DamageData.DamageElement.Physical)
            {
                return selectMax ? Dummy_Character_Ranger.MaxPhysicalResist : Dummy_Character_Ranger.PhysicalResist;
            }
            else if (element == DamageData.DamageElement.Fire)
            {
                return selectMax ? Dummy_Character_Ranger.MaxFireResist : Dummy_Character_Ranger.FireResist;
            }
            else if (element == DamageData.DamageElement.Ice)
            {
                return selectMax ? Dummy_Character_Ranger.MaxIceResist : Dummy_Character_Ranger.IceResist;
            }
            else if (element == DamageData.DamageElement.Lightning)
            {
                return selectMax ? Dummy_Character_Ranger.MaxLightningResist : Dummy_Character_Ranger.LightningResist;
            }
            else if (element == DamageData.DamageElement.Nemesis)
            {
                return selectMax ? Dummy_Character_Ranger.MaxNemesisResist : Dummy_Character_Ranger.NemesisResist;
            }
        }
        else if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Healer)
        {
            if (element == DamageData.DamageElement.Physical)
            {
                return selectMax ? Dummy_Character_Healer.MaxPhysicalResist : Dummy_Character_Healer.PhysicalResist;
            }
            else if (element == DamageData.DamageElement.Fire)
            {
                return selectMax ? Dummy_Character_Healer.MaxFireResist : Dummy_Character_Healer.FireResist;
            }
            else if (element == DamageData.DamageElement.Ice)
            {
                return selectMax ? Dummy_Character_Healer.MaxIceResist : Dummy_Character_Healer.IceResist;
            }
            else if (element == DamageData.DamageElement.Lightning)
            {
                return selectMax ? Dummy_Character_Healer.MaxLightningResist : Dummy_Character_Healer.LightningResist;
            }
            else if (element == DamageData.DamageElement.Nemesis)
            {
                return selectMax ? Dummy_Character_Healer.MaxNemesisResist : Dummy_Character_Healer.NemesisResist;
            }
        }
        // Reached only when the type or the element matched no branch. Unlike the damage getters,
        // this returns 0 rather than reading the Tank dummy.
        return 0;
    }

    /// <summary>
    /// Total damage of the selected dummy, with includeAllMulti passed straight through.
    /// initializeStatsUI calls this with false and with true to show both figures.
    /// </summary>
    public int getTotalDamageBySelectedCharacterType(bool includeAllMulti = false)
    {
        if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Tank)
        {
            return (Dummy_Character_Tank.getTotalCurrentDmg(includeAllMulti));
        }
        else if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Berzerker)
        {
            return (Dummy_Character_Berzerker.getTotalCurrentDmg(includeAllMulti));
        }
        else if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Ranger)
        {
            return (Dummy_Character_Ranger.getTotalCurrentDmg(includeAllMulti));
        }
        else if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Healer)
        {
            return (Dummy_Character_Healer.getTotalCurrentDmg(includeAllMulti));
        }
        // Fallback for a type matching no branch: the Tank dummy is used, the same type the field
        // starts with.
        return (Dummy_Character_Tank.getTotalCurrentDmg(includeAllMulti));
    }

    /// <summary>
    /// Physical auto-attack damage of the selected dummy. The fire, ice, lightning and nemesis
    /// getters below repeat this dispatch with their own element and the same Tank fallback.
    /// </summary>
    public int getTotalCurrentPhysDmgByChar(bool includeAllMulti = false)
    {
        if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Tank)
        {
            return (Dummy_Character_Tank.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Physical, includeAllMulti));
        }
        else if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Berzerker)
        {
            return (Dummy_Character_Berzerker.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Physical, includeAllMulti));
        }
        else if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Ranger)
        {
            return (Dummy_Character_Ranger.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Physical, includeAllMulti));
        }
        else if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Healer)
        {
            return (Dummy_Character_Healer.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Physical, includeAllMulti));
        }
        return (Dummy_Character_Tank.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Physical, includeAllMulti));
    }

    /// <summary>
    /// Same dispatch as the physical getter, for the Fire element.
    /// </summary>
    public int getTotalCurrentFireDmgByChar(bool includeAllMulti = false)
    {
        if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Tank)
        {
            return (Dummy_Character_Tank.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Fire, includeAllMulti));
        }
        else if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Berzerker)
        {
            return (Dummy_Character_Berzerker.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Fire, includeAllMulti));
        }
        else if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Ranger)
        {
            return (Dummy_Character_Ranger.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Fire, includeAllMulti));
        }
        else if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Healer)
        {
            return (Dummy_Character_Healer.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Fire, includeAllMulti));
        }
        return (Dummy_Character_Tank.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Fire, includeAllMulti));
    }

    public int getTotalCurrentIceDmgByChar(bool includeAllMulti = false)
    {
        if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Tank)
        {
            return (Dummy_Character_Tank.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Ice, includeAllMulti));
        }
        else if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Berzerker)
        {
            return (Dummy_Character_Berzerker.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Ice, includeAllMulti));
        }
        else if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Ranger)
        {
            return (Dummy_Character_Ranger.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Ice, includeAllMulti));
        }
        else if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Healer)
        {
            return (Dummy_Character_Healer.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Ice, includeAllMulti));
        }
        return (Dummy_Character_Tank.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Ice, includeAllMulti));
    }

    public int getTotalCurrentLightningDmgByChar(bool includeAllMulti = false)
    {
        if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Tank)
        {
            return (Dummy_Character_Tank.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Lightning, includeAllMulti));
        }
        else if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Berzerker)
        {
            return (Dummy_Character_Berzerker.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Lightning, includeAllMulti));
        }
        else if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Ranger)
        {
            return (Dummy_Character_Ranger.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Lightning, includeAllMulti));
        }
        else if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Healer)
        {
            return (Dummy_Character_Healer.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Lightning, includeAllMulti));
        }
        return (Dummy_Character_Tank.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Lightning, includeAllMulti));
    }

    public int getTotalCurrentNemesisDmgByChar(bool includeAllMulti = false)
    {
        if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Tank)
        {
            return (Dummy_Character_Tank.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Nemesis, includeAllMulti));
        }
        else if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Berzerker)
        {
            return (Dummy_Character_Berzerker.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Nemesis, includeAllMulti));
        }
        else if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Ranger)
        {
            return (Dummy_Character_Ranger.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Nemesis, includeAllMulti));
        }
        else if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Healer)
        {
            return (Dummy_Character_Healer.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Nemesis, includeAllMulti));
        }
        return (Dummy_Character_Tank.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Nemesis, includeAllMulti));
    }

    /// <summary>
    /// Crit chance of the selected dummy. initializeStatsUI multiplies it by 100 for display, so a
    /// returned 0.125 shows as 12.5%.
    /// </summary>
    public float getTotalCritChanceByChar()
    {
        if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Tank)
        {
            return (Dummy_Character_Tank.getTotalCritChance());
        }
        else if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Berzerker)
        {
            return (Dummy_Character_Berzerker.getTotalCritChance());
        }
        else if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Ranger)
        {
            return (Dummy_Character_Ranger.getTotalCritChance());
        }
        else if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Healer)
        {
            return (Dummy_Character_Healer.getTotalCritChance());
        }
        return (Dummy_Character_Tank.getTotalCritChance());
    }

    /// <summary>
    /// Crit multiplier of the selected dummy, shown as the value times 100 with nothing added, so
    /// 1.5 displays as 150.0%.
    /// </summary>
    public float getTotalCritMultiByChar()
    {
        if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Tank)
        {
            return (Dummy_Character_Tank.getTotalCritMulti());
        }
        else if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Berzerker)
        {
            return (Dummy_Character_Berzerker.getTotalCritMulti());
        }
        else if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Ranger)
        {
            return (Dummy_Character_Ranger.getTotalCritMulti());
        }
        else if (currentlySelectedCharacterType == OtherGameDataController.CharacterType.Healer)
        {
            return (Dummy_Character_Healer.getTotalCritMulti());
        }
        return (Dummy_Character_Tank.getTotalCritMulti());
    }

    /// <summary>
    /// Rebuilds every text on the screen from the current selection. Offensive and defensive texts
    /// are all filled whichever page is active; only container visibility depends on StatsType.
    /// Damage, crit and resists come from the selected dummy. Attack speed, health, regen, block
    /// and dodge come from OtherGameDataController keyed by the selected type.
    /// </summary>
    public void initializeStatsUI()
    {
        // Both containers are set from StatsType, so a value other than 0 or 1 hides both.
        OffensiveStatsContainer.SetActive(StatsType == 0);
        DefensiveStatsContainer.SetActive(StatsType == 1);

        int currentLevel = PlayerDataController.PDM.currentPlayerData.currentLevel;
        // Opening tag that greys each label; endColorText closes it before the value, so values
        // keep the Text's own color.
        string colorGray = "<color=#707070FF>";
        string endColorText = "</color>";

        int totalCurrentDmg = getTotalDamageBySelectedCharacterType(false);
        // Each damage figure is read twice, without and with includeAllMulti; the second goes in
        // parentheses, e.g. 120 and 180 show as "120 (180)".
        int totalCurrentDmgWithAllMulti = getTotalDamageBySelectedCharacterType(true);
        // Attack speed comes from the controller by character type, not from a dummy.
        float totalCurrentAttackSpdByChar = OtherGameDataController.getTotalCurrentAttackSpdByChar(this.currentlySelectedCharacterType);
        float totalCurrentCritChanceByChar = getTotalCritChanceByChar();
        float totalCurrentCritMultiByChar = getTotalCritMultiByChar();
        DamageText.text = string.Format("{0}Total Damage:\n{1}{2} ({3})", colorGray, endColorText, totalCurrentDmg, totalCurrentDmgWithAllMulti);
        // The attack speed value is inverted and rounded to two decimals with n2, so 0.8 shows as
        // 1.25. Being a float division, a value of 0 gives infinity rather than an exception.
        AttackSpeedText.text = string.Format("{0}Attack Speed: {1}{2}", colorGray, endColorText, (1 / totalCurrentAttackSpdByChar).ToString("n2"));
        // Crit chance and crit damage are scaled by 100 and shown with one decimal.
        CritChanceText.text = string.Format("{0}Critical Chance: {1}{2}%", colorGray, endColorText, (totalCurrentCritChanceByChar * 100).ToString("F1"));
        CritDamageText.text = string.Format("{0}Critical Damage: {1}{2}%", colorGray, endColorText, (totalCurrentCritMultiByChar * 100).ToString("F1"));

        int totalCurrentPhysDmgByChar = getTotalCurrentPhysDmgByChar(false);
        int totalCurrentPhysDmgByCharWithAllMulti = getTotalCurrentPhysDmgByChar(true);
        // Physical damage gets no element color, unlike the four elemental lines below.
        PhysDmgText.text = string.Format("{0}Physical Damage:{1}\n{2} ({3})", colorGray, endColorText, totalCurrentPhysDmgByChar, totalCurrentPhysDmgByCharWithAllMulti);

        int totalCurrentFireDmgByChar = getTotalCurrentFireDmgByChar(false);
        int totalCurrentFireDmgByCharWithAllMulti = getTotalCurrentFireDmgByChar(true);
        // The number pair is wrapped in a color tag built by putting '#' before the string
        // returned by getDamageTextColorByElementType; {5} closes that tag.
        FireDmgText.text = string.Format("{0}Fire Damage:{1}\n{2}{3} ({4}){5}", colorGray, endColorText, "<color=#" + OtherGameDataController.GDM.getDamageTextColorByElementType(DamageData.DamageElement.Fire) + ">", totalCurrentFireDmgByChar, totalCurrentFireDmgByCharWithAllMulti, "</color>");

        int totalCurrentIceDmgByChar = getTotalCurrentIceDmgByChar(false);
        int totalCurrentIceDmgByCharWithAllMulti = getTotalCurrentIceDmgByChar(true);
        IceDmgText.text = string.Format("{0}Ice Damage:{1}\n{2}{3} ({4}){5}", colorGray, endColorText, "<color=#" + OtherGameDataController.GDM.getDamageTextColorByElementType(DamageData.DamageElement.Ice) + ">", totalCurrentIceDmgByChar, totalCurrentIceDmgByCharWithAllMulti, "</color>");

        int totalCurrentLightningDmgByChar = getTotalCurrentLightningDmgByChar(false);
        int totalCurrentLightningDmgByCharWithAllMulti = getTotalCurrentLightningDmgByChar(true);
        LightningDmgText.text = string.Format("{0}Lightning Damage:{1}\n{2}{3} ({4}){5}", colorGray, endColorText, "<color=#" + OtherGameDataController.GDM.getDamageTextColorByElementType(DamageData.DamageElement.Lightning) + ">", totalCurrentLightningDmgByChar, totalCurrentLightningDmgByCharWithAllMulti, "</color>");

        int totalCurrentNemesisDmgByChar = getTotalCurrentNemesisDmgByChar(false);
        int totalCurrentNemesisDmgByCharWithAllMulti = getTotalCurrentNemesisDmgByChar(true);
        NemesisDmgText.text = string.Format("{0}Nemesis Damage:{1}\n{2}{3} ({4}){5}", colorGray, endColorText, "<color=#" + OtherGameDataController.GDM.getDamageTextColorByElementType(DamageData.DamageElement.Nemesis) + ">", totalCurrentNemesisDmgByChar, totalCurrentNemesisDmgByCharWithAllMulti, "</color>");

        // Defensive values come from OtherGameDataController by character type rather than from
        // the dummies.
        int totalCurrentHPByChar = OtherGameDataController.getTotalCurrentHPByChar(this.currentlySelectedCharacterType);
        float totalCurrentRegenByChar = OtherGameDataController.getTotalCurrentRegenByChar(this.currentlySelectedCharacterType);
        // Block and dodge are each read once with true and once with false, both scaled by 100.
        float totalCurrentBlockChanceByChar = OtherGameDataController.getTotalBlockChanceByChar(this.currentlySelectedCharacterType, true) * 100;
        float totalCurrentDodgeChanceByChar = OtherGameDataController.getTotalDodgeChanceByChar(this.currentlySelectedCharacterType, true) * 100;
        float totalCurrentBlockChanceByCharUncapped = OtherGameDataController.getTotalBlockChanceByChar(this.currentlySelectedCharacterType, false) * 100;
        float totalCurrentDodgeChanceByCharUncapped = OtherGameDataController.getTotalDodgeChanceByChar(this.currentlySelectedCharacterType, false) * 100;
        HPText.text = string.Format("{0}Health: {1}{2}", colorGray, endColorText, totalCurrentHPByChar);
        // Regen has no format specifier, so it prints with default float formatting.
        HPRegenText.text = string.Format("{0}Health Regen/s: {1}{2}", colorGray, endColorText, totalCurrentRegenByChar);
        // Argument {3}, from the false call, is printed first and {2}, from the true call, in
        // parentheses, e.g. 90 and 75 give "90.00% (75.00)%". The dodge line uses the same order.
        BlockChanceText.text = string.Format("{0}Block Chance:\n{1}{3}% ({2})%", colorGray, endColorText, totalCurrentBlockChanceByChar.ToString("F2"), totalCurrentBlockChanceByCharUncapped.ToString("F2"));
        DodgeChanceText.text = string.Format("{0}Dodge Chance:\n{1}{3}% ({2})%", colorGray, endColorText, totalCurrentDodgeChanceByChar.ToString("F2"), totalCurrentDodgeChanceByCharUncapped.ToString("F2"));

        // The dummy's current resist is printed first, and the same value lowered to the max goes
        // in parentheses: current 80 with max 75 gives "80.0% (75.0)%", while 60 gives "60.0%
        // (60.0)%". Resists are not multiplied by 100, unlike crit and block.
        float totalCurrentPhysicalResist = getCurrentResBySelectedCharacterTypeAndElement(DamageData.DamageElement.Physical);
        float totalMaxPhysicalResist = getCurrentResBySelectedCharacterTypeAndElement(DamageData.DamageElement.Physical, true);
        float totalPhysicalResist = totalCurrentPhysicalResist;
        // The clamp only lowers; a current value at or below the max passes through unchanged.
        if (totalPhysicalResist > totalMaxPhysicalResist)
        {
            totalPhysicalResist = totalMaxPhysicalResist;
        }
        PhysResistText.text = string.Format("{0}Physical Resist:{1}\n{2}% ({3})%", colorGray, endColorText, totalCurrentPhysicalResist.ToString("F1"), totalPhysicalResist.ToString("F1"));

        float totalCurrentFireResist = getCurrentResBySelectedCharacterTypeAndElement(DamageData.DamageElement.Fire);
        float totalMaxFireResist = getCurrentResBySelectedCharacterTypeAndElement(DamageData.DamageElement.Fire, true);
        float totalFireResist = totalCurrentFireResist;
        if (totalFireResist > totalMaxFireResist)
        {
            totalFireResist = totalMaxFireResist;
        }
        // Elemental resists wrap both numbers in the element's color through arguments {4} and
        // {5}; physical resist stays uncolored.
        FireResistText.text = string.Format("{0}Fire Resist:{1}\n{4}{2}% ({3})%{5}", colorGray, endColorText, totalCurrentFireResist.ToString("F1"), totalFireResist.ToString("F1"), "<color=#"+ OtherGameDataController.GDM.getDamageTextColorByElementType(DamageData.DamageElement.Fire) + ">", "</color>"); 

        float totalCurrentIceResist = getCurrentResBySelectedCharacterTypeAndElement(DamageData.DamageElement.Ice);
        float totalMaxIceResist = getCurrentResBySelectedCharacterTypeAndElement(DamageData.DamageElement.Ice, true);
        float totalIceResist = totalCurrentIceResist;
        if (totalIceResist > totalMaxIceResist)
        {
            totalIceResist = totalMaxIceResist;
        }
        IceResistText.text = string.Format("{0}Ice Resist:{1}\n{4}{2}% ({3})%{5}", colorGray, endColorText, totalCurrentIceResist.ToString("F1"), totalIceResist.ToString("F1"), "<color=#" + OtherGameDataController.GDM.getDamageTextColorByElementType(DamageData.DamageElement.Ice) + ">", "</color>");
       
        float totalCurrentLightningResist = getCurrentResBySelectedCharacterTypeAndElement(DamageData.DamageElement.Lightning);
        float totalMaxLightningResist = getCurrentResBySelectedCharacterTypeAndElement(DamageData.DamageElement.Lightning, true);
        float totalLightningResist = totalCurrentLightningResist;
        if (totalLightningResist > totalMaxLightningResist)
        {
            totalLightningResist = totalMaxLightningResist;
        }
        LightningResistText.text = string.Format("{0}Lightning Resist:{1}\n{4}{2}% ({3})%{5}", colorGray, endColorText, totalCurrentLightningResist.ToString("F1"), totalLightningResist.ToString("F1"), "<color=#" + OtherGameDataController.GDM.getDamageTextColorByElementType(DamageData.DamageElement.Lightning) + ">", "</color>");
       
        float totalCurrentNemesisResist = getCurrentResBySelectedCharacterTypeAndElement(DamageData.DamageElement.Nemesis);
        float totalMaxNemesisResist = getCurrentResBySelectedCharacterTypeAndElement(DamageData.DamageElement.Nemesis, true);
        float totalNemesisResist = totalCurrentNemesisResist;
        if (totalNemesisResist > totalMaxNemesisResist)
        {
            totalNemesisResist = totalMaxNemesisResist;
        }
        NemesisResistText.text = string.Format("{0}Nemesis Resist:{1}\n{4}{2}% ({3})%{5}", colorGray, endColorText, totalCurrentNemesisResist.ToString("F1"), totalNemesisResist.ToString("F1"), "<color=#" + OtherGameDataController.GDM.getDamageTextColorByElementType(DamageData.DamageElement.Nemesis) + ">", "</color>");
       
        // The healer and reward totals below take no character type, so they read the same
        // whichever character is selected.
        int TotalHealPower = OtherGameDataController.getCurrentHealPower();
        TotalHealpower.text = "<color=#707070FF>Heal Power: </color>" + TotalHealPower.ToString();
        // The multiplier becomes a percentage rounded to two decimals: 1.23456 times 10000 is
        // 12345.6, which rounds to 12346, and dividing by 100 gives 123.46%.
        TotalHealingDone.text = string.Format("<color=#707070FF>Healing Done:</color> {0}%", (Mathf.Round(OtherGameDataController.currentHealingDoneMulti * 100 * 100) / 100));
        TotalMaxMana.text = "<color=#707070FF>Max Mana: </color>" + OtherGameDataController.getCurrentHealerMaxMana(false);
        // Mana regen is rounded to two decimals the same way but is not scaled to a percentage.
        TotalManaRegen.text = "<color=#707070FF>Mana Regen: </color>" + Mathf.Round(OtherGameDataController.healerManaRegenPS * 100) / 100;
        // The aura, drop, EXP and gold lines insert whatever the controller's text methods return
        // and append a percent sign.
        TotalAuraEffect.text = string.Format("<color=#707070FF>Aura Effect: </color>{0}%", OtherGameDataController.getAuraEffectiveiText());
        // Cast speed uses the same two-decimal percentage rounding as healing done, appended by
        // concatenation.
        TotalCastSpeed.text = "<color=#707070FF>Cast Speed: </color>" + Mathf.Round(OtherGameDataController.healerCastSpeedMulti * 100 * 100) / 100 + "%";
        TotalShieldDone.text = string.Format("<color=#707070FF>Shield Effect: </color>{0}%", (Mathf.Round(OtherGameDataController.currentShieldDoneMulti * 100 * 100) / 100));
        TotalDropRate.text = string.Format("<color=#707070FF>Droprate: </color>{0}%", OtherGameDataController.getdropRateMultiText());
        TotalEXPRate.text = string.Format("<color=#707070FF>EXP Rate: </color>{0}%", OtherGameDataController.getexpMultiText());
        TotalGoldRate.text = string.Format("<color=#707070FF>Gold Rate: </color>{0}%", OtherGameDataController.getgoldMultiText());

        float healCritChance = OtherGameDataController.getHealSpellCritChance();
        float healCritMulti = OtherGameDataController.getHealSpellCritMulti();
        TotalHealCritChance.text = string.Format("{0}Heal Critical Chance: {1}{2}%", colorGray, endColorText, (healCritChance * 100).ToString("F1"));
        // The heal crit bonus adds 1 before scaling, so a multi of 0.5 shows as 150.0%, whereas
        // the character crit damage line scales its value directly.
        TotalHealCritMulti.text = string.Format("{0}Heal Critical Bonus: {1}{2}%", colorGray, endColorText, ((1 + healCritMulti) * 100).ToString("F1"));
    }
}
