using System;
using System.Collections.Generic;
using System.Reflection;
using EZCameraShake;
using Assets.FantasyInventory.Scripts.Interface;
using Assets.FantasyInventory.Scripts.Interface.Elements;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: what Unity's player and its scenes did. Each scene's builder makes the root objects that scene held,
/// named as the code finds them, with the project's components; the stand-in fills the rest of their Inspector
/// fields with placeholders, then wakes them. The first scene holds the lasting managers and the save slots.
/// </summary>
public static class Program
{
    public const string FIRST_SCENE = "0_0_welcome";
    public const int SAVE_SLOT_COUNT = 3;

    public static void Main(string[] args)
    {
        RegisterScenes();
        Engine.LoadScene(FIRST_SCENE);
        Commands.Run(Console.In);
    }

    /// <summary>
    /// Each scene with the managers it holds: a field of their type in another scene stays empty (or is the live
    /// one), as a scene could not point into another.
    /// </summary>
    public static void RegisterScenes()
    {
        Engine.RegisterScene(FIRST_SCENE, BuildWelcome, typeof(WelcomeUIManager), typeof(DialogManager));
        Engine.RegisterScene("0_menu", BuildMenu, typeof(ScreenManager), typeof(MenuUIManager), typeof(HomeHotKeyManager));
        Engine.RegisterScene("1_battle", BuildBattle, typeof(BattleManager), typeof(BattleScreenUIManager), typeof(BattleHotkeyManager));
        Engine.RegisterScene("2_battle_success", BuildBattleSuccess, typeof(BattleSuccessUIManager));
        Engine.RegisterScene("1_0_world", BuildWorld, typeof(WorldUIManager), typeof(WorldHotKeyManager));
    }

    /// <summary>
    /// The lasting managers, each on its own root as each keeps its own object with DontDestroyOnLoad, in the order
    /// their Awake needs the others: the config and stats first, the data controllers (whose loads read the player
    /// data, the localization and each other's tables), then the audio, sprite and UI managers. Then the save slots.
    /// </summary>
    static void BuildWelcome()
    {
        Root<GlobalConfigManager>();
        Root<InitalStatsDataController>();
        Root<UtilsManager>();
        Root<LocalizationManager>();
        // the scene's player data is a blank one, at level 0, which SavePlayerData never writes: no player is loaded
        // (nor saved on quit) until a slot is chosen
        Root<PlayerDataController>().currentPlayerData = new PlayerData { currentLevel = 0 };
        OtherGameDataController data = Root<OtherGameDataController>();
        // the colours the scene gave the elements and the heal power, read into <color=#...> tags
        data.PhysicalElementColor = "C8C8C8FF";
        data.FireElementColor = "FF6A3DFF";
        data.IceElementColor = "6AC8FFFF";
        data.LightningElementColor = "FFE14DFF";
        data.NemesisElementColor = "B36BFFFF";
        data.HealpowerAttributeColor = "6DFF74FF";
        Root<AttributesManager>();
        Root<MaterialDataController>();
        Root<ArtifactDataController>();
        Root<SocketDataController>();
        Root<TalentDataController>();
        Root<SpriteManager>();
        // the skills, with their parts that lie on the battle's ground: the Void Zone and Iqsior's two rings
        SkillPrefabs(Root<SkillDataController>());
        Root<BossDataController>();
        Root<LevelDataController>();
        Root<MonsterModManager>();
        LootTableManager loot = Root<LootTableManager>();
        // the pictures of each kind of artifact, which a masked artifact draws one of: a blank one a kind
        foreach (List<Sprite> sprites in new[] { loot.A_AMULET_SPRITES, loot.A_RING_SPRITES, loot.ARM_BODY_ARMOR_SPRITES,
            loot.ARM_HELM_SPRITES, loot.ARM_PANTS_SPRITES, loot.ARM_SHIELD_SPRITES, loot.W_AXE_SPRITES, loot.W_BOW_SPRITES,
            loot.W_STAFF_SPRITES, loot.W_SWORD_SPRITES })
            sprites.Add(Sprite.Create(new Texture2D(64, 64), new Rect(0f, 0f, 64f, 64f), new Vector2(0.5f, 0.5f)));
        Root<TaroCardDataController>();
        Root<AchievementDataController>();
        Root<QuestDataManager>();
        Root<BlessingManager>();
        Root<DepthDataManager>();
        Root<DepthBattleDataManager>();
        Root<DepthAltarDataManager>();
        Root<DepthAbadonwealthDataManager>();
        Root<DepthCursedPotionDataManager>();
        Root<MidnightZoneManager>();
        Root<LevelGeneration>();
        AudioManager audio = Root<AudioManager>();
        audio.gameObject.AddComponent<AudioSource>();   // the music
        audio.gameObject.AddComponent<AudioSource>();   // the effects
        Root<EmotesManager>();
        Root<CameraManager>();
        Root<LightManager>();
        Root<CursorUIManager>();
        // the first screen's messages and settings, which have no way home and no save's export or import
        SettingViewController settings = MessageModals().SETTING_MODAL.GetComponent<SettingViewController>();
        settings.showReturnToMenuBtn = false;
        settings.showExportImportBtn = false;

        Scene();
        WelcomeUIManager welcome = Root<WelcomeUIManager>();
        welcome.gameObject.AddComponent<Fading>();
        // loadFromSaveSlot ignores slot clicks while the delete confirmation shows: it starts hidden; its Yes deletes
        // (wired as it shows), its No cancels
        welcome.DeleteSaveSlotModel = Child(welcome.gameObject, "DeleteSaveSlotModel");
        Child(welcome.DeleteSaveSlotModel, "YesButton").AddComponent<Button>();
        Wired(welcome.DeleteSaveSlotModel, "NoButton", welcome.hideDeleteConfirmation);
        welcome.DeleteSaveSlotModel.SetActive(false);
        welcome.SaveSlotsModel = Child(welcome.gameObject, "SaveSlotsModel");
        welcome.SaveSlots = new PlayerSaveSlotUI[SAVE_SLOT_COUNT];
        for (int i = 0; i < SAVE_SLOT_COUNT; i++)
        {
            PlayerSaveSlotUI slot = Child(welcome.SaveSlotsModel, "SaveSlot" + i).AddComponent<PlayerSaveSlotUI>();
            slot.saveIndex = i;
            slot.WelcomeUIManager = welcome;
            slot.newContainer = Child(slot.gameObject, "newContainer");
            Child(slot.newContainer, "Text").AddComponent<Text>().text = "New Game";
            slot.existingContainer = Child(slot.gameObject, "existingContainer");
            slot.saveTitle = Child(slot.existingContainer, "saveTitle").AddComponent<Text>();
            slot.saveLevel = Child(slot.existingContainer, "saveLevel").AddComponent<Text>();
            welcome.SaveSlots[i] = slot;
        }
    }

    /// <summary>
    /// The home menu. Its views start hidden (each show*View does nothing while its view shows), each with the
    /// manager of that view.
    /// </summary>
    static void BuildMenu()
    {
        ScreenManager screen = Root<ScreenManager>();
        screen.gameObject.AddComponent<Fading>();
        Scene();
        DataCopies();
        Root<DataManager>();   // the artifacts' search texts, which the item atlas's search reads
        // the idle rewards: it reads the loaded player in its Awake, and stays from the first menu on
        Root<IdleManager>();
        MenuUIManager menu = Root<MenuUIManager>();
        menu.MAIN_VIEW_CONTAINER = Child(menu.gameObject, "MAIN_VIEW_CONTAINER");
        menu.expView = Child(menu.gameObject, "expView");   // not a view: the menu shows it as the views close
        menu.mapView = View<ExploreViewUIManager>(menu, "mapView");
        menu.armoryView = View<Inventory>(menu, "armoryView");
        Armory(menu.armoryView.GetComponent<Inventory>());
        menu.statsView = View<StatsViewUIManager>(menu, "statsView");
        StatsViewUIManager stats = menu.statsView.GetComponent<StatsViewUIManager>();
        stats.Dummy_Character_Tank = Dummy(menu.statsView, OtherGameDataController.CharacterType.Tank);
        stats.Dummy_Character_Berzerker = Dummy(menu.statsView, OtherGameDataController.CharacterType.Berzerker);
        stats.Dummy_Character_Ranger = Dummy(menu.statsView, OtherGameDataController.CharacterType.Ranger);
        stats.Dummy_Character_Healer = Dummy(menu.statsView, OtherGameDataController.CharacterType.Healer);
        // its two tabs, the stats (offensive or defensive) and the FAQ, each with its own texts
        Parts(stats, menu.statsView, "StatsView", "FAQView");
        stats.FAQView.AddComponent<FAQUIManager>();
        stats.FAQView.SetActive(false);
        Parts(stats, stats.StatsView, "OffensiveStatsContainer", "DefensiveStatsContainer", "TotalHealpower", "TotalHealingDone",
            "TotalMaxMana", "TotalManaRegen", "TotalAuraEffect", "TotalCastSpeed", "TotalShieldDone", "TotalDropRate", "TotalEXPRate",
            "TotalGoldRate", "TotalHealCritChance", "TotalHealCritMulti");
        Parts(stats, stats.OffensiveStatsContainer, "DamageText", "AttackSpeedText", "CritChanceText", "CritDamageText", "PhysDmgText",
            "FireDmgText", "IceDmgText", "LightningDmgText", "NemesisDmgText");
        Parts(stats, stats.DefensiveStatsContainer, "HPText", "HPRegenText", "BlockChanceText", "DodgeChanceText", "PhysResistText",
            "FireResistText", "IceResistText", "LightningResistText", "NemesisResistText");
        StatsTabs(stats);
        menu.atlasView = View<AtlasViewUIManager>(menu, "atlasView");
        // its two tabs: the item atlas (with the material its purchase costs and the cursed souls) and the rune atlas
        AtlasViewUIManager atlas = menu.atlasView.GetComponent<AtlasViewUIManager>();
        Parts(atlas, menu.atlasView, "ItemAtlasView", "RuneAtlasView");
        atlas.ItemAtlasBtn = Wired(menu.atlasView, "ItemAtlasBtn", atlas.showItemAtlasView).gameObject;
        atlas.RuneAtlasBtn = Wired(menu.atlasView, "RuneAtlasBtn", atlas.showRuneAtlasView).gameObject;
        ItemAtlasUIManager items = atlas.ItemAtlasView.AddComponent<ItemAtlasUIManager>();
        items.purchaseMaterialDisplay = Child(atlas.ItemAtlasView, "purchaseMaterialDisplay").AddComponent<GlobalMaterialDisplay>();
        items.CursedSoulDisplay = MaterialDisplay(atlas.ItemAtlasView, "CursedSoulDisplay", "CURSED_SOUL");
        ItemAtlas(items);
        // the rune atlas's panel: a slot for each of the three runes a runeword has at most, with its icon and its name
        RuneAtlasUIManager runes = atlas.RuneAtlasView.AddComponent<RuneAtlasUIManager>();
        GameObject[] runeFilters = SlotFilters(runes.gameObject, runes.filterArtifactBySlotType);
        runes.filterBtnSlotTypeWeapon = runeFilters[0];
        runes.filterBtnSlotTypeArmor = runeFilters[1];
        runes.filterBtnSlotTypeAccessory = runeFilters[2];
        runes.itemInfoRunesIcon = new GameObject[3];
        runes.itemInfoRunes = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            (runes.itemInfoRunesIcon[i] = Child(atlas.RuneAtlasView, "RuneIcon" + i)).AddComponent<Image>();
            (runes.itemInfoRunes[i] = Child(atlas.RuneAtlasView, "Rune" + i)).AddComponent<Image>();
            Child(runes.itemInfoRunes[i], "Desc").AddComponent<Text>();
        }
        atlas.RuneAtlasView.SetActive(false);
        menu.skillSetupView = View<SkillSetupUIMananger>(menu, "skillSetupView");
        SkillSetupUIMananger skills = menu.skillSetupView.GetComponent<SkillSetupUIMananger>();
        skills.Dummy_Character_Tank = Dummy(menu.skillSetupView, OtherGameDataController.CharacterType.Tank);
        skills.Dummy_Character_Berzerker = Dummy(menu.skillSetupView, OtherGameDataController.CharacterType.Berzerker);
        skills.Dummy_Character_Ranger = Dummy(menu.skillSetupView, OtherGameDataController.CharacterType.Ranger);
        skills.Dummy_Character_Healer = Dummy(menu.skillSetupView, OtherGameDataController.CharacterType.Healer);
        // a slot a skill binding: its hotkey, its lock and where its skill is drawn
        skills.skillButtons = new GameObject[new PlayerData().skillBindingInfo.Count];
        for (int i = 0; i < skills.skillButtons.Length; i++)
        {
            GameObject slot = skills.skillButtons[i] = Child(menu.skillSetupView, "SkillSlot" + i);
            slot.AddComponent<SkillSetupReceiver>().index = i;
            GameObject container = Child(slot, "Container");
            Child(container, "SkillItem");
            Child(container, "Lock");
            Child(container, "Hotkey").AddComponent<Text>();
        }
        // the pool of skills, where a bound skill dropped is unbound
        skills.totalSkillListContainer = Child(menu.skillSetupView, "totalSkillListContainer");
        skills.totalSkillListContainer.AddComponent<RectTransform>();
        skills.totalSkillListContainer.AddComponent<SkillSetupReceiver>().type = SkillSetupReceiver.Type.POOL;
        // the upgrades toggle, pressed through its button: while on, the selected skill's numbers show its next level's
        bool displayUpgrades = false;
        Wired(menu.skillSetupView, "DisplayUpgradesToggle", () => skills.toggleDisplayUpgrades(displayUpgrades = !displayUpgrades));
        menu.diceOfGreedView = View<DiceOfGreedUIManager>(menu, "diceOfGreedView");
        // the dice's own bag, set by the scene: one left unset would not be its own (the menu has several)
        menu.diceOfGreedView.GetComponent<DiceOfGreedUIManager>().Bag = Child(menu.diceOfGreedView, "Bag").AddComponent<ScrollInventory>();
        MaterialDisplay(menu.diceOfGreedView, "GoldDisplay", "GOLD");
        DiceOfGreed(menu.diceOfGreedView.GetComponent<DiceOfGreedUIManager>());
        menu.skillTreeView = View<SkillTreeViewUIManager>(menu, "skillTreeView");
        TalentTree(menu.skillTreeView.GetComponent<SkillTreeViewUIManager>());
        menu.settingView = View<SettingViewController>(menu, "settingView");
        Settings(menu.settingView.GetComponent<SettingViewController>());
        SaveCodes(menu.settingView.GetComponent<SettingViewController>());
        menu.achievementView = View<V3AchievementUIManager>(menu, "achievementView");
        menu.chaosView = View<ChaosCrystalIdleUIManager>(menu, "chaosView");
        menu.waypointView = View<WaypointUIManager>(menu, "waypointView");
        // the view's way out: its button to the world map, the one way there from home
        Wired(menu.waypointView, "WorldMapBtn", screen.goToWorldView);
        // the overlay a view raises behind it starts hidden, as home objects are not clicked through it
        menu.ModalDisabledOverlay = Child(menu.gameObject, "ModalDisabledOverlay");
        menu.ModalDisabledOverlay.SetActive(false);
        MaterialDisplay(menu.gameObject, "GoldDisplay", "GOLD");
        QuestLog();
        GameObject modals = ModalCanvas(screen);
        // the altars of Orra, Mevor and Edwin, each showing its hero's request
        Wired(menu.gameObject, "OrraAltar", screen.showOrraModal);
        Wired(menu.gameObject, "MevorAltar", screen.showMevorModal);
        Wired(menu.gameObject, "EdwinAltar", screen.showEdwinModal);
        // the talent reset's confirmation (showTalentResetModal opens it) resets the tree's talents
        Wired(screen.TalentsResetModal, "BtnYes", menu.skillTreeView.GetComponent<SkillTreeViewUIManager>().ResetTalents);
        HomeHotKeyManager hotkeys = Root<HomeHotKeyManager>();
        hotkeys.mainViewContainer = menu.MAIN_VIEW_CONTAINER;   // the views the escape key closes
        hotkeys.menuModalContainer = modals;   // and the modals
        hotkeys.SettingViewController = menu.settingView.GetComponent<SettingViewController>();   // the home's, not the first screen's
        // the home's clickable objects in their room (the hover tooltip scales with it), each named after the view it
        // opens (or MUTZ, the quest giver), side by side so a pointer on one takes no other's tooltip; the waypoints'
        // door is the Haven's, which the quest opens
        GameObject home = new GameObject("Home");
        string[] views = { "MUTZ", "SETTINGS", "ATLAS", "ACHIEVEMENTS", "STATS", "ARMORY", "SKILLS", "TALENTS", "WORLD", "CHAOS", "DICE_OF_GREED" };
        for (int i = 0; i < views.Length; i++)
        {
            string view = views[i];
            MenuButtonHoverOutline button = Child(home, view).AddComponent<MenuButtonHoverOutline>();
            button.transform.position = new Vector3(1.5f * i - 7.5f, 0f, 0f);
            button.view = view;
            button.mainViewContainer = menu.MAIN_VIEW_CONTAINER;
            button.menuModalContainer = modals;
            if (view == "WORLD") menu.MonsterHavenDoor = button;
        }
        HoverTooltips();
        Root<ImageCollection>();   // the item panel's default icon
    }

    /// <summary>
    /// The modal canvas, a root the idle manager finds by name: the screen manager's modals, its overlay and the
    /// offline reward popup, each hidden (hideAllModal hides the children), with the parts the code finds in them.
    /// </summary>
    static GameObject ModalCanvas(ScreenManager screen)
    {
        GameObject modals = screen.ParentModalCanvas = new GameObject("ModalCanvas");
        Parts(screen, modals, "ModalDisabledOverlay", "LevelModalCanvas", "LockedModalCanvas", "MessageModalCanvas",
            "ItemDestoryConfirmModal", "TalentLoadoutDestoryConfirmModal", "LockAugmentModal", "UpgradeAugmentModal",
            "TrioReAugModal", "TUT_LEVEL_MODAL", "TUT_TALENT_MODAL", "TUT_SKILLSETUP_MODAL", "TUT_MASTERY_MODAL",
            "INFO_MASTERY_MODAL", "TUT_STATSINFO_MODAL", "TUT_SKILLINFO_MODAL", "TUT_ARMORY_MODAL", "TUT_ATLAS_MODAL",
            "TUT_EssenceModal", "TUT_MutationModal", "TUT_AugmentationModal", "TUT_ExploreModal", "TUT_FavoriteItemModal",
            "TUT_FavoriteTalentModal", "AtlasPossibleAugmentationsModal", "AtlasPossibleMutationsModal",
            "IdleChaosCrystalModal", "TrioModalCanvas", "BlessingModal", "TalentsLoadoutModal", "TalentsResetModal", "InputModal");
        foreach (GameObject confirm in new[] { screen.ItemDestoryConfirmModal, screen.TalentLoadoutDestoryConfirmModal })
        {
            Child(confirm, "Description").AddComponent<Text>();
            Child(confirm, "BtnYes").AddComponent<Button>();
        }
        // an item sale's No closes its confirmation, keeping the item; the loadout delete's, leaving the loadouts open
        Wired(screen.ItemDestoryConfirmModal, "BtnNo", screen.hideAllModal);
        Wired(screen.TalentLoadoutDestoryConfirmModal, "BtnNo", screen.hideTalentLoadoutDestroyConfirmationModal);
        // Orra's, Mevor's or Edwin's request (the one the level controller's altar type names), which fills itself as it shows
        screen.TrioModalCanvas.AddComponent<TrioDescriptionController>();
        Child(screen.TalentsLoadoutModal, "LoadBtn").AddComponent<Button>();
        Child(screen.TalentsLoadoutModal, "SaveBtn").AddComponent<Button>();
        TalentLoadouts(screen);
        Child(screen.InputModal, "Title").AddComponent<Text>();
        Parts(screen, screen.LockedModalCanvas, "LevelLockModalText");
        Parts(screen, screen.MessageModalCanvas, "MessageModalText");
        Parts(screen, screen.BlessingModal, "BlessingModalTitle", "BlessingModalDescription", "BlessingModalIcon");
        // the augmentations' lock modal (its reroll, each augmentation's text and its lock button, showing the lock's
        // image while it is locked) and upgrade modal (each augmentation's text, its cost, its error and its button)
        Parts(screen, screen.LockAugmentModal, "RerollAugmentButton", "RerollAugmentCost", "LockAugmentTextProOne", "LockAugmentTextProTwo",
            "LockAugmentTextProThree", "LockAugmentBtnOne", "LockAugmentBtnTwo", "LockAugmentBtnThree");
        screen.LockFirstBtn = screen.LockAugmentBtnOne.gameObject;
        screen.LockSecondBtn = screen.LockAugmentBtnTwo.gameObject;
        screen.LockThirdBtn = screen.LockAugmentBtnThree.gameObject;
        foreach (GameObject lockBtn in new[] { screen.LockFirstBtn, screen.LockSecondBtn, screen.LockThirdBtn }) Child(lockBtn, "Image");
        Parts(screen, screen.UpgradeAugmentModal, "UpgradeAugmentTextProOne", "UpgradeAugmentTextProTwo", "UpgradeAugmentTextProThree",
            "UpgraddeAugmentOneCost", "UpgraddeAugmentOneError", "UpgraddeAugmentOneButton", "UpgraddeAugmentTwoCost", "UpgraddeAugmentTwoError",
            "UpgraddeAugmentTwoButton", "UpgradeAugmentThreeCost", "UpgraddeAugmentThreeError", "UpgraddeAugmentThreeButton");
        // the trio's re-augment modal: the item's augmentations and the new ones, each a row made from the row prefab
        // (kept under a holder that is never active, its text, checkmark and button), and the button that swaps the two picked
        TrioCraftReAugController reAug = screen.TrioReAugModal;
        Parts(reAug, reAug.gameObject, "oldAttributesContainer", "newAttributesContainer", "AugmentNewAttributesContent", "ReplaceBtn");
        reAug.AugmentNewAttributesContent.AddComponent<RectTransform>();
        reAug.ReplaceBtn.AddComponent<Button>();
        GameObject rowPrefabs = Child(reAug.gameObject, "Prefabs");
        rowPrefabs.SetActive(false);
        reAug.augRowPrefab = Child(rowPrefabs, "AugReplaceRow");
        Child(reAug.augRowPrefab, "Text").AddComponent<TMPro.TextMeshProUGUI>();
        Child(Child(reAug.augRowPrefab, "Selected"), "Checked");
        Child(reAug.augRowPrefab, "Button").AddComponent<Button>();
        foreach (GameObject list in new[] { screen.AtlasPossibleAugmentationsModal, screen.AtlasPossibleMutationsModal })
        {
            GameObject desc = Child(Child(Child(list, "Scroll View"), "Viewport"), "Desc");
            desc.AddComponent<RectTransform>();
            desc.AddComponent<TMPro.TextMeshProUGUI>();
        }
        Child(Child(Child(modals, "IdleExploreModal"), "ChaosCrystalContainer"), "Text").AddComponent<Text>();
        foreach (Transform modal in modals.transform) modal.gameObject.SetActive(false);
        return modals;
    }

    /// <summary>
    /// The settings' volume sliders (each VolumnControl on its slider, the effects' first as slideSFX reads its own),
    /// the two auto restart toggles, each pressed through its button, the three tabs with their checkboxes and hotkeys,
    /// and at home the buttons back to the first screen and out of the game.
    /// </summary>
    static void Settings(SettingViewController settings)
    {
        foreach (VolumnControl.VolumnControlType type in new[] { VolumnControl.VolumnControlType.SFX, VolumnControl.VolumnControlType.BGM })
        {
            VolumnControl volume = Child(settings.gameObject, type + "Volumn").AddComponent<VolumnControl>();
            volume.type = type;
            volume.slider = volume.gameObject.AddComponent<Slider>();
            // moved, it sets its level: the effects' reads the slider, the music's takes the value
            if (type == VolumnControl.VolumnControlType.SFX) volume.slider.onValueChanged.AddListener(value => volume.slideSFX());
            else volume.slider.onValueChanged.AddListener(volume.slideBGM);
        }
        settings.AutoRestartContainer = Child(settings.gameObject, "AutoRestartContainer");
        foreach (string key in new[] { OtherGameDataController.AUTO_RESTART_KEY, OtherGameDataController.AUTO_RESTART_WITH_CHAOS_KEY })
        {
            SettingToggle toggle = Child(settings.AutoRestartContainer, key).AddComponent<SettingToggle>();
            toggle.key = key;
            toggle.gameObject.AddComponent<Button>().onClick.AddListener(toggle.toggle);
        }
        // the tabs, each button showing its view (the view opens on the general one)
        Parts(settings, settings.gameObject, "GeneralSettingView", "ControlSettingView", "GameplaySettingView");
        settings.GeneralBtn = Wired(settings.gameObject, "GeneralBtn", settings.showGeneralSettingView);
        settings.ControlBtn = Wired(settings.gameObject, "ControlBtn", settings.showControlSettingView);
        settings.GameplayBtn = Wired(settings.gameObject, "GameplayBtn", settings.showGameplaySettingView);
        // the control tab holds the line asking for a key and the hotkeys, hidden with it as another tab shows: each,
        // clicked, waits for its new key (selectKey with the code it goes by) and shows its key on its text (the movement
        // and member ones on their button), whose animator marks the one waiting
        Parts(settings, settings.ControlSettingView, "messageText");
        var codes = new Dictionary<string, string> { ["MoveRightContainer"] = "HOTKEY_MOVE_RIGHT", ["MoveLeftContainer"] = "HOTKEY_MOVE_LEFT",
            ["HotKeyBtn_Engage"] = "ENGAGE", ["HotKeyBtn_Cancel_Cast"] = "CANCEL_CAST", ["HotKeyBtn_SwitchTarget"] = "HOTKEY_SWITCH_TARGET" };
        foreach (string member in new[] { "T", "B", "R", "H" }) codes["CharacterSelectContainer_" + member] = member;
        for (int i = 1; i <= 8; i++) codes["SkillSelectContainer_" + i] = "S" + i;
        foreach (FieldInfo field in typeof(SettingViewController).GetFields())
        {
            if (!codes.TryGetValue(field.Name, out string code)) continue;
            bool onButton = field.Name.StartsWith("Move") || field.Name.StartsWith("CharacterSelect");
            GameObject hotkey = onButton ? Child(settings.ControlSettingView, field.Name)
                : Wired(settings.ControlSettingView, field.Name, () => settings.selectKey(code)).gameObject;
            field.SetValue(settings, hotkey);
            if (onButton) hotkey = Wired(hotkey, "Button", () => settings.selectKey(code)).gameObject;
            hotkey.AddComponent<Animator>();
            Child(hotkey, "Text").AddComponent<Text>();
        }
        SettingCheckboxes(settings);
        // at home the way back is to the first screen, and the way out of the game as the scenes' have it (a scene's
        // messages wire their own: MessageModals)
        if (settings.GetComponentInParent<MessageModalUIManager>() == null)
        {
            settings.ReturnToMenuBtn = Wired(settings.gameObject, "ReturnToMenuBtn", settings.returnToWelcome);
            settings.ExitGameBtn = Wired(settings.gameObject, "ExitGameBtn", settings.exitGame);
        }
    }

    /// <summary>
    /// The settings' checkboxes: each a box, the button that calls its toggle, holding its mark (the field), which the
    /// view scales up while the setting is on. Those the general redraw draws lie in the general tab, the rest in the
    /// gameplay tab.
    /// </summary>
    static void SettingCheckboxes(SettingViewController settings)
    {
        void Box(GameObject tab, string mark, UnityEngine.Events.UnityAction toggle)
        {
            GameObject box = Wired(tab, mark.Substring(0, mark.Length - "CheckBox".Length), toggle).gameObject;
            typeof(SettingViewController).GetField(mark).SetValue(settings, Child(box, mark));
        }
        Box(settings.GeneralSettingView, "TalentHoverSelectCheckbox", settings.toggleTalentHoverOnSelect);
        Box(settings.GeneralSettingView, "ItemHoverTooltipCheckBox", settings.toggleItemHoverTooltip);
        Box(settings.GeneralSettingView, "ShowMoreInfoCheckBox", settings.toggleBetaInfo);
        Box(settings.GeneralSettingView, "ShowTotalQualityCheckBox", settings.toggleTotalQuality);
        Box(settings.GeneralSettingView, "ShowOnlySignificantNumberCheckBox", settings.toggleSignificantNum);
        Box(settings.GeneralSettingView, "MilisecondCheckBox", settings.toggleShowMiliseconds);
        Box(settings.GameplaySettingView, "AutoEngageCheckBox", settings.toggleAutoEngage);
        Box(settings.GameplaySettingView, "DisableScreenShakeCheckBox", settings.toggleDisableScreenShake);
        Box(settings.GameplaySettingView, "DetailedRestartCheckBox", settings.toggleDetailedRestart);
        Box(settings.GameplaySettingView, "DisplayMaximumHealthCheckBox", settings.toggleDisplayMaximumHealthNumber);
        Box(settings.GameplaySettingView, "FasterAnimationCheckbox", settings.toggleFasterAnimation);
        Box(settings.GameplaySettingView, "MinimalParticleCheckbox", settings.toggleMinimalParticles);
        Box(settings.GameplaySettingView, "VerticleDamageTextCheckbox", settings.toggleVeritcalDmgText);
        Box(settings.GameplaySettingView, "AlwaysShowSkillCDCheckbox", settings.toggleAlwaysShowSkillCD);
        Box(settings.GameplaySettingView, "QuickcastCheckbox", settings.toggleQuickcast);
        Box(settings.GameplaySettingView, "WindowedCheckbox", settings.toggleWindowed);
    }

    /// <summary>Where the scene shows how much the player owns of a material.</summary>
    static GlobalMaterialDisplay MaterialDisplay(GameObject parent, string name, string key)
    {
        GlobalMaterialDisplay display = Child(parent, name).AddComponent<GlobalMaterialDisplay>();
        display.key = key;
        return display;
    }

    /// <summary>
    /// The armory as the scene lays it out: showing every kind of item (no filter), its bag (a drop target), the equipment's seven
    /// slots, the crafting panel with its own bag, a material's buttons, the tarot panel and the gold. Each is set
    /// here: a bag or part left unset would not be its own.
    /// </summary>
    static void Armory(Inventory armory)
    {
        armory.inventoryType = Inventory.InventoryType.Armory;
        armory.currentFilter = -1;
        // the bag lies in the inventory view and the crafting panel in the craft view, each hiding its own as the other shows
        Parts(armory, armory.gameObject, "InventoryView", "CraftView");
        armory.Bag = Child(armory.InventoryView, "Bag").AddComponent<ScrollInventory>();
        armory.CraftingManager = Child(armory.CraftView, "CraftingManager").AddComponent<CraftingManager>();
        armory.CraftingManager.Bag = Child(armory.CraftingManager.gameObject, "Bag").AddComponent<ScrollInventory>();
        CraftTabs(armory.CraftingManager);
        // each bag takes drops: an equipped artifact dropped on it is unequipped, a socketed material unsocketed
        armory.Bag.gameObject.AddComponent<DragReceiver>();
        armory.CraftingManager.Bag.gameObject.AddComponent<DragReceiver>();
        armory.Equipment = Child(armory.gameObject, "Equipment").AddComponent<Equipment>();
        Artifact.ArtifactSlotType[] slotTypes =
        {
            Artifact.ArtifactSlotType.WEAPON, Artifact.ArtifactSlotType.WEAPON, Artifact.ArtifactSlotType.ARMOR,
            Artifact.ArtifactSlotType.ARMOR, Artifact.ArtifactSlotType.ACCESSORY, Artifact.ArtifactSlotType.ACCESSORY,
            Artifact.ArtifactSlotType.CHAOS
        };
        ItemSlot.Position position = ItemSlot.Position.WEA1;
        foreach (Artifact.ArtifactSlotType slotType in slotTypes)
        {
            ItemSlot slot = Child(armory.Equipment.gameObject, position.ToString()).AddComponent<ItemSlot>();
            slot.SlotPosiion = position++;
            slot.slotType = slotType;
            armory.Equipment.Slots.Add(slot);
        }
        // the buttons a material's selection shows lie in its container, which hides them once nothing is selected
        Parts(armory, armory.gameObject, "craftNSellContainer_MATERIAL");
        // each selection's container holds its craft button, which opens the craft view, and its back button to the bag
        armory.craftNSellContainer_MATERIAL_CRAFT_BTN = Wired(armory.craftNSellContainer_MATERIAL, "craftNSellContainer_MATERIAL_CRAFT_BTN", armory.showCraftView);
        armory.craftNSellContainer_MATERIAL_BACK_BTN = Wired(armory.craftNSellContainer_MATERIAL, "craftNSellContainer_MATERIAL_BACK_BTN", () => armory.showInventoryView());
        Parts(armory, armory.craftNSellContainer_MATERIAL, "craftNSellContainer_MATERIAL_SELL_ALL_BTN", "craftNSellContainer_MATERIAL_UPGRADE_BTN", "craftNSellContainer_MATERIAL_SELL_BTN");
        armory.craftNSellContainer_MATERIAL_SELL_ALL_BTN.onClick.AddListener(() => armory.SellCurrentMats(true));
        armory.craftNSellContainer_MATERIAL_UPGRADE_BTN.onClick.AddListener(armory.UpgradeCurrentMats);
        armory.craftNSellContainer_MATERIAL_SELL_BTN.onClick.AddListener(() => armory.SellCurrentMats());
        // an artifact's sell button, in the container its selection shows (the view shows the button only for one that
        // sells for gold), asks before selling
        Parts(armory, armory.gameObject, "craftNSellContainer_ARTIFACT");
        armory.craftNSellContainer_ARTIFACT_CRAFT_BTN = Wired(armory.craftNSellContainer_ARTIFACT, "craftNSellContainer_ARTIFACT_CRAFT_BTN", armory.showCraftView);
        armory.craftNSellContainer_ARTIFACT_BACK_BTN = Wired(armory.craftNSellContainer_ARTIFACT, "craftNSellContainer_ARTIFACT_BACK_BTN", () => armory.showInventoryView());
        Parts(armory, armory.craftNSellContainer_ARTIFACT, "craftNSellContainer_ARTIFACT_SELL_BTN");
        armory.craftNSellContainer_ARTIFACT_SELL_BTN.onClick.AddListener(() => armory.ScreenManager.showItemDestroyConfirmModal());
        foreach (Button button in new[] { armory.craftNSellContainer_MATERIAL_SELL_ALL_BTN, armory.craftNSellContainer_MATERIAL_UPGRADE_BTN,
            armory.craftNSellContainer_MATERIAL_SELL_BTN, armory.craftNSellContainer_ARTIFACT_SELL_BTN })
        {
            GameObject coins = Child(button.gameObject, "CoinContainer");
            Child(coins, "Text").AddComponent<Text>();
            Child(coins, "Icon").AddComponent<Image>();
        }
        // a tarot card's panel, shown as one is selected, and the tarot filter's view in the bag's place: each the cards
        // owned, the one chosen and its exchange
        Parts(armory, armory.gameObject, "TarotCardInfoView", "TarotCardsView");
        foreach (GameObject view in new[] { armory.TarotCardInfoView, armory.TarotCardsView })
        {
            TarotCardItemInfo tarot = view.AddComponent<TarotCardItemInfo>();
            tarot.TarotInventory = view.AddComponent<TarotInventory>();
            tarot.TarotInventory.tarotCardItemInfo = tarot;
            view.SetActive(false);
        }
        MaterialDisplay(armory.gameObject, "GoldDisplay", "GOLD");
        // the sorts (each with the image the view colours as it is chosen), the filters by kind (a second click on one
        // shows all again) and by trait (each narrows the list until clicked again), the seven equipment loadouts
        armory.Sort_ItemLevel = Wired(armory.gameObject, "Sort_ItemLevel", () => armory.sort((int)Inventory.SortType.ItemLevel));
        armory.Sort_RarityBtn = Wired(armory.gameObject, "Sort_RarityBtn", () => armory.sort((int)Inventory.SortType.Rarity));
        armory.Sort_Latest = Wired(armory.gameObject, "Sort_Latest", () => armory.sort((int)Inventory.SortType.Time));
        armory.Filter_WeaponBtn = Wired(armory.gameObject, "Filter_WeaponBtn", () => armory.filterBy((int)Artifact.ArtifactSlotType.WEAPON));
        armory.Filter_ArmorBtn = Wired(armory.gameObject, "Filter_ArmorBtn", () => armory.filterBy((int)Artifact.ArtifactSlotType.ARMOR));
        armory.Filter_AccessoryBtn = Wired(armory.gameObject, "Filter_AccessoryBtn", () => armory.filterBy((int)Artifact.ArtifactSlotType.ACCESSORY));
        armory.Filter_MapBtn = Wired(armory.gameObject, "Filter_MapBtn", () => armory.filterBy((int)Artifact.ArtifactSlotType.MAP));
        armory.Filter_TarotCardBtn = Wired(armory.gameObject, "Filter_TarotCardBtn", () => armory.filterBy((int)Artifact.ArtifactSlotType.TAROT));
        armory.Filter_GemBtn = Wired(armory.gameObject, "Filter_GemBtn", () => armory.filterBy((int)Artifact.ArtifactSlotType.GEM));
        armory.Filter_OtherBtn = Wired(armory.gameObject, "Filter_OtherBtn", () => armory.filterBy((int)Artifact.ArtifactSlotType.OTHER));
        armory.Filter_CurrencyBtn = Wired(armory.gameObject, "Filter_CurrencyBtn", () => armory.filterBy(-99));
        armory.Filter_AugmentedBtn = Wired(armory.gameObject, "Filter_AugmentedBtn", armory.filterAllAugmented);
        armory.Filter_HasSocketBtn = Wired(armory.gameObject, "Filter_HasSocketBtn", armory.filterHasSocket);
        armory.Filter_UpgradedBtn = Wired(armory.gameObject, "Filter_UpgradedBtn", armory.filterAllUpgraded);
        armory.Filter_MutatedBtn = Wired(armory.gameObject, "Filter_MutatedBtn", armory.filterAllMutated);
        armory.Filter_CorruptedBtn = Wired(armory.gameObject, "Filter_CorruptedBtn", armory.filterAllCorrupted);
        for (int i = 0; i < 7; i++)
        {
            int index = i;
            typeof(Inventory).GetField("Equipmentslot" + (i + 1) + "Btn").SetValue(armory,
                Wired(armory.gameObject, "Equipmentslot" + (i + 1) + "Btn", () => armory.SelectEquipmentSlot(index)).gameObject);
        }
        // the sell-alls of the uncommon artifacts, those not favourited, not perfect, corrupted: each asks first
        Wired(armory.gameObject, "SellAllCommonBtn", () => armory.ScreenManager.showSellAllCommonModal());
        Wired(armory.gameObject, "SellAllNoneFavoritedBtn", () => armory.ScreenManager.showSellAllNoneFavorited());
        Wired(armory.gameObject, "SellAllNonePerfectBtn", () => armory.ScreenManager.showSellAllNonePerfectModal());
        Wired(armory.gameObject, "SellAllCorruptedBtn", () => armory.ScreenManager.showSellAllCorrupted());
        // the search field over the artifacts' texts: its changes go to filterArtifactBySearchString
        Child(armory.gameObject, "SearchInputField").AddComponent<InputField>().onValueChanged.AddListener(armory.filterArtifactBySearchString);
    }

    /// <summary>
    /// The craft view's tabs, each showing its view (all but the overview only while an artifact is selected, the
    /// cursed one once its tutorial is seen), and the lists of the augmentations and mutations the artifact may roll.
    /// The trio's button, with its lock, gets its listener from the view, for the selected artifact's hero.
    /// </summary>
    static void CraftTabs(CraftingManager crafting)
    {
        crafting.OverviewBtn = Wired(crafting.gameObject, "OverviewBtn", crafting.showOverView).gameObject;
        crafting.UpgradeBtn = Wired(crafting.gameObject, "UpgradeBtn", crafting.showUpgradeView).gameObject;
        crafting.AugmentBtn = Wired(crafting.gameObject, "AugmentBtn", crafting.showAugmentView).gameObject;
        crafting.MutateBtn = Wired(crafting.gameObject, "MutateBtn", crafting.showMutateView).gameObject;
        crafting.CursedBtn = Wired(crafting.gameObject, "CursedBtn", crafting.showCursedView).gameObject;
        crafting.PossibleAugBtn = Wired(crafting.gameObject, "PossibleAugBtn", crafting.showAllPossibleAugmentionModal).gameObject;
        crafting.PossibleMutationBtn = Wired(crafting.gameObject, "PossibleMutationBtn", crafting.showAllPossibleMutationModal).gameObject;
        // the overview lists what was spent on the artifact: a row (with its text) for each material key the code records
        crafting.Overview = Child(crafting.gameObject, "Overview");
        crafting.MatsUsedContainer = Child(crafting.Overview, "MatsUsedContainer");
        foreach (string key in new[] { "GOLD", "O_HOSTI", "O_TOUGH", "O_SOURC", "MUTATION_CRYSTAL", "FEATHER", "THE_MAKER", "ANGELIC_CRYSTAL", "CHAOS_CRYSTAL" })
            Child(Child(crafting.MatsUsedContainer, key), "text").AddComponent<Text>();
        // the cursed view's rows lie in it, hidden with it as another tab shows
        crafting.CursedView = Child(crafting.gameObject, "CursedView");
        crafting.CursedContentView = Child(crafting.CursedView, "CursedContentView");
        crafting.CursedContentView.AddComponent<RectTransform>();
        // the trio view holds its hero's name and description, the text shown for an artifact of another slot, and the
        // rows in their scroll view, all hidden with it
        crafting.TrioView = Child(crafting.gameObject, "TrioView");
        crafting.TrioCraftingContentViewContainer = Child(crafting.TrioView, "TrioCraftingContentViewContainer");
        Child(crafting.TrioCraftingContentViewContainer, "Name").AddComponent<Text>();
        Child(crafting.TrioCraftingContentViewContainer, "Description").AddComponent<Text>();
        (crafting.TrioCraftingInValidTypeText = Child(crafting.TrioView, "TrioCraftingInValidTypeText")).AddComponent<Text>();
        crafting.TrioCraftingAttributeScrollView = Child(crafting.TrioView, "TrioCraftingAttributeScrollView");
        (crafting.TrioCraftingAttributeScrollViewContent = Child(crafting.TrioCraftingAttributeScrollView, "TrioCraftingAttributeScrollViewContent")).AddComponent<RectTransform>();
        crafting.TrioBtn = Child(crafting.gameObject, "TrioBtn");
        crafting.TrioBtn.AddComponent<Image>();
        crafting.TrioBtn.AddComponent<Button>();
        Child(crafting.TrioBtn, "Unlocked");
        Child(crafting.TrioBtn, "Locked");
    }

    /// <summary>
    /// The stats view's buttons: its tabs (the stats, the FAQ and the spellbook), each member's button showing that
    /// member's stats, and the offensive and defensive stats, each button the image the view colours as it is chosen.
    /// </summary>
    static void StatsTabs(StatsViewUIManager stats)
    {
        stats.StatsBtn = Wired(stats.gameObject, "StatsBtn", stats.showStatsView).gameObject;
        stats.FAQBtn = Wired(stats.gameObject, "FAQBtn", stats.showFAQView).gameObject;
        Wired(stats.gameObject, "SpellbookBtn", stats.showSpellbookView);
        CharacterStatsUIBtn Member(string name, OtherGameDataController.CharacterType type) =>
            Wired(stats.StatsView, name, () => stats.SelectCharacterType((int)type)).gameObject.AddComponent<CharacterStatsUIBtn>();
        stats.TankCharacterBtn = Member("TankCharacterBtn", OtherGameDataController.CharacterType.Tank);
        stats.BerzerkerCharacterBtn = Member("BerzerkerCharacterBtn", OtherGameDataController.CharacterType.Berzerker);
        stats.RangerCharacterBtn = Member("RangerCharacterBtn", OtherGameDataController.CharacterType.Ranger);
        stats.HealerCharacterBtn = Member("HealerCharacterBtn", OtherGameDataController.CharacterType.Healer);
        stats.OffensiveStatsBtn = Wired(stats.StatsView, "OffensiveStatsBtn", () => stats.SelectInfoType(0));
        stats.DefensiveStatsBtn = Wired(stats.StatsView, "DefensiveStatsBtn", () => stats.SelectInfoType(1));
    }

    /// <summary>An atlas's filters by slot, the weapons, armor and accessories (0, 1, 2), each with the image it marks as chosen.</summary>
    static GameObject[] SlotFilters(GameObject atlas, UnityEngine.Events.UnityAction<int> filter)
    {
        string[] names = { "filterBtnSlotTypeWeapon", "filterBtnSlotTypeArmor", "filterBtnSlotTypeAccessory" };
        GameObject[] buttons = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            int slotType = i;
            buttons[i] = Wired(atlas, names[i], () => filter(slotType)).gameObject;
        }
        return buttons;
    }

    /// <summary>One of the four characters a view reads its stats from, standing in no battle.</summary>
    static Character Dummy(GameObject view, OtherGameDataController.CharacterType type)
    {
        Character dummy = Child(view, "Dummy_Character_" + type).AddComponent<Character>();
        dummy.characterType = type;
        dummy.isDummy = true;
        return dummy;
    }

    /// <summary>
    /// A battle: the data managers' copies, the manager (which fades out on its own object), the party of four, one
    /// of each class, the battle screen and the ground. The manager wakes before the party: its Awake works out the
    /// party's stats for the player now loaded, which each member reads in its own Awake.
    /// </summary>
    static void BuildBattle()
    {
        Scene();
        DataCopies();
        // the five spots of the ground the party moves between (Bragon's geysers rise on them)
        BattlePartyPositionManager positions = Root<BattlePartyPositionManager>();
        positions.MovementSpots = new GameObject[5];
        for (int i = 0; i < positions.MovementSpots.Length; i++)
        {
            positions.MovementSpots[i] = Child(positions.gameObject, "MovementSpot" + i);
            positions.MovementSpots[i].transform.position = new Vector3(2f * i - 4f, 0f, 0f);
        }
        PartyGround(positions);
        BattleManager battle = Root<BattleManager>();
        battle.gameObject.AddComponent<Fading>();
        battle.Tank = Party("Tank", OtherGameDataController.CharacterType.Tank);
        battle.DPS1 = Party("DPS1", OtherGameDataController.CharacterType.Berzerker);
        battle.DPS2 = Party("DPS2", OtherGameDataController.CharacterType.Ranger);
        battle.Healer = Party("Healer", OtherGameDataController.CharacterType.Healer);
        // the effect icons lie in rows of their own at the screen's left, one a member, and the battle's own above them,
        // not over the members or each other, so a pointer on a member or on one row takes no other's tooltip
        Character[] members = { battle.Tank, battle.DPS1, battle.DPS2, battle.Healer };
        for (int i = 0; i < members.Length; i++)
            (members[i].StatusIconContainer = Child(members[i].gameObject, "StatusIconContainer")).transform.position = new Vector3(-7f, -1f - i, 0f);
        (battle.StatusIconContainer = Child(battle.gameObject, "StatusIconContainer")).transform.position = new Vector3(-7f, 4f, 0f);
        BattleScreenUIManager screen = Root<BattleScreenUIManager>();
        screen.BattleManager = battle.gameObject;
        // the tutorial modals lie on the modal canvas (hideAllModal hides its children); they, the overlay and the
        // defeat canvas start hidden, each shown by its own show* method
        screen.ModalCanvas = Child(screen.gameObject, "ModalCanvas");
        GameObject Modal(string name) { GameObject modal = Child(screen.ModalCanvas, name); modal.SetActive(false); return modal; }
        screen.LevelTutSelect = Modal("LevelTutSelect");
        screen.LevelTutHeal = Modal("LevelTutHeal");
        screen.LevelTutCongraz = Modal("LevelTutCongraz");
        screen.LevelTutRenew = Modal("LevelTutRenew");
        screen.LevelTutNegate = Modal("LevelTutNegate");
        screen.LevelTutSwitch = Modal("LevelTutSwitch");
        screen.LevelTutElement = Modal("LevelTutElement");
        screen.LevelTutMovement = Modal("LevelTutMovement");
        screen.LevelTutDebuff = Modal("LevelTutDebuff");
        screen.LevelTutEnvEffect = Modal("LevelTutEnvEffect");
        screen.ModalDisabledOverlay = Child(screen.gameObject, "ModalDisabledOverlay");
        screen.ModalDisabledOverlay.SetActive(false);
        screen.LevelFailCanvas = Child(screen.gameObject, "LevelFailCanvas");
        screen.LevelFailCanvas.SetActive(false);
        Defeat(screen);
        Pause(battle, screen);
        TankSwap(positions, battle);
        StressBar(battle);
        Root<BattleHotkeyManager>();
        // the floor the party stands on: the engage waits until each character is grounded
        new GameObject("Ground").AddComponent<BoxCollider2D>().size = new Vector2(1000f, 1f);
    }

    /// <summary>
    /// The defeat canvas's buttons: retry restarts the level, home and world leave for those scenes (shown once level
    /// 1 is saved), and the menu button, hidden but in Hardcore (where it is the only one), ends the run.
    /// </summary>
    static void Defeat(BattleScreenUIManager screen)
    {
        screen.DefeatRetryBtn = Wired(screen.LevelFailCanvas, "DefeatRetryBtn", screen.restartLevel).gameObject;
        screen.DefeatBacktoHomeBtn = Wired(screen.LevelFailCanvas, "DefeatBacktoHomeBtn", () => screen.endLevel("0_menu")).gameObject;
        screen.DefeatBacktoWorldBtn = Wired(screen.LevelFailCanvas, "DefeatBacktoWorldBtn", () => screen.endLevel("1_0_world")).gameObject;
        screen.DefeatBacktoMenuBtn = Wired(screen.LevelFailCanvas, "DefeatBacktoMenuBtn", screen.endHardcoreRun).gameObject;
        screen.DefeatBacktoMenuBtn.SetActive(false);
    }

    /// <summary>
    /// The pause: the settings button (shown once the party engages, hidden as the last boss falls) pauses the battle
    /// and opens the pause panel (hidden until then), whose buttons continue, restart the level, and go home or to the
    /// world map (the pause shows those two once level 1 is saved).
    /// </summary>
    static void Pause(BattleManager battle, BattleScreenUIManager screen)
    {
        TimeManager time = battle.BattleTimeManager = Root<TimeManager>();
        time.battleManager = battle;
        battle.SettingBtn = Wired(battle.gameObject, "SettingBtn", time.PauseGame).gameObject;
        battle.SettingBtn.SetActive(false);
        time.pausePanel = Child(time.gameObject, "pausePanel");
        Wired(time.pausePanel, "ContinueBtn", time.ContinueGame);
        time.RestartBtn = Wired(time.pausePanel, "RestartBtn", screen.restartLevel).gameObject;
        time.HomeBtn = Wired(time.pausePanel, "HomeBtn", () => screen.endLevel("0_menu")).gameObject;
        time.WorldBtn = Wired(time.pausePanel, "WorldBtn", () => screen.endLevel("1_0_world")).gameObject;
        time.pausePanel.SetActive(false);
    }

    /// <summary>
    /// The tank swap button, hidden until swapping is enabled (Atiel's Swap): it trades the tank's and the berserker's
    /// places, and the Tank Effect with them. The swap moves the members and their models, which the stand-in gives
    /// each member as the scene loads: the swap points at them on the scene's first frame.
    /// </summary>
    static void TankSwap(BattlePartyPositionManager positions, BattleManager battle)
    {
        positions.tankSwapBtn = Wired(positions.gameObject, "tankSwapBtn", positions.startTankSwap).gameObject;
        positions.tankSwapBtn.SetActive(false);
        positions.tankCharacterUI = battle.Tank;
        positions.berzerkerCharacterUI = battle.DPS1;
        void Models()
        {
            Engine.FrameTick -= Models;
            positions.tankCharacterSprite = battle.Tank.characterModel;
            positions.berzerkerCharacterSprite = battle.DPS1.characterModel;
        }
        Engine.FrameTick += Models;
    }

    /// <summary>
    /// The stress bar (Tolmon's, level 9), hidden until the battle shows it, at the screen's top right, a spot of its
    /// own as the effect icons' rows have, so its tooltip takes no pointer on a member: its icon, slider and count.
    /// </summary>
    static void StressBar(BattleManager battle)
    {
        BattleFieldItemManager field = battle.BattleFieldItemManager = Child(battle.gameObject, "BattleFieldItemManager").AddComponent<BattleFieldItemManager>();
        field.Stressbar = Child(field.gameObject, "Stressbar");
        field.Stressbar.transform.position = new Vector3(7f, 4f, 0f);
        Child(Child(field.Stressbar, "IconBkg"), "Icon").AddComponent<RectTransform>();
        Child(field.Stressbar, "Slider").AddComponent<Slider>();
        Child(field.Stressbar, "Text").AddComponent<Text>();
        field.Stressbar.SetActive(false);
    }

    static void BuildBattleSuccess()
    {
        Scene();
        DataCopies();
        BattleSuccessUIManager success = Root<BattleSuccessUIManager>();
        success.gameObject.AddComponent<Fading>();
        // the level window a restart opens (showRestartModal) starts hidden, with all it holds
        success.LevelDescriptionModal = Child(success.gameObject, "LevelDescriptionModal").AddComponent<LevelDescriptionModalController>();
        LevelWindow(success.LevelDescriptionModal);
        success.LevelStartBtn = success.LevelDescriptionModal.LevelStartBtn;   // its start, which returntoBattle hides
        success.LevelDescriptionModal.gameObject.SetActive(false);
        // the ways on, which the code shows once the rewards are in: the world map (the haven after level 1's first
        // win) and home
        success.ContinueButton = Wired(success.gameObject, "ContinueButton", success.returntoWorld).gameObject;
        success.BackToHomeButton = Wired(success.gameObject, "BackToHomeButton", success.returntoHome).gameObject;
        // the chaos panel beside the restart, hidden until the code shows it for a level whose chaos view is unlocked:
        // its mark, one crystal a tier (grey until fed), feed and cleanse (set in the scene: its Update clears the
        // code's own listeners each frame) and the message when no crystal is owned
        ChaosRestartUI chaos = success.ChaosRestartUI = Child(success.gameObject, "ChaosRestartUI").AddComponent<ChaosRestartUI>();
        chaos.ChaosIndicator = Child(chaos.gameObject, "ChaosIndicator");
        chaos.ChaosIndicator.AddComponent<RectTransform>();
        chaos.ChaosCrystals = new GameObject[OtherGameDataController.MAX_CHAOS_TIER];
        for (int i = 0; i < chaos.ChaosCrystals.Length; i++)
            Child(chaos.ChaosCrystals[i] = Child(chaos.gameObject, "ChaosCrystal" + (i + 1)), "Gray");
        chaos.AddChaosBtn = Wired(chaos.gameObject, "AddChaosBtn", chaos.feedCrystal);
        chaos.CleanseBtn = Wired(chaos.gameObject, "CleanseBtn", chaos.cleanseChaosAttributesForLevel);
        chaos.ErrorText = Child(chaos.gameObject, "ErrorText").AddComponent<Text>();
        chaos.gameObject.SetActive(false);
    }

    /// <summary>
    /// The world map: its modals (hidden, as a shown one or the overlay blocks the door clicks) under the manager,
    /// which fades out on its own object, the escape key, its own messages and settings, one door per level but the
    /// training dummy's, each opened by clearing the level before it, one per dungeon likewise, and Orra, Mevor and
    /// Edwin with their portals.
    /// </summary>
    static void BuildWorld()
    {
        Scene();
        DataCopies();
        // the depth screen (the Lowmore's keys, floors and rooms), made first so the world and its modal point at it;
        // it fades out on its own object as it changes floors, and its exit button leaves the depth
        DepthUIManager depth = Root<DepthUIManager>();
        depth.gameObject.AddComponent<Fading>();
        WorldUIManager world = Root<WorldUIManager>();
        depth.WorldUIManager = world;
        if (depthPrefabs == null) DepthPrefabs();
        depth.DepthFloorTemplates.Add(depthPrefabs.transform.Find("DepthFloorTemplate").gameObject);
        // the floor counter shows only in a run
        depth.InDepthContainer = Child(depth.gameObject, "InDepthContainer");
        depth.monsterSoulFillAmountText = Child(depth.InDepthContainer, "monsterSoulFillAmountText").AddComponent<Text>();
        depth.ExitDepthBtn = Child(depth.gameObject, "ExitDepthBtn").AddComponent<Button>();
        depth.ExitDepthBtn.onClick.AddListener(depth.ExitDepth);
        // the chaos mark (with its tooltip) starts hidden: a run shows it while its tier is chaotic
        depth.ChaosLevelIndicator = Child(depth.gameObject, "ChaosLevelIndicator").AddComponent<ChaosLevelIndicator>();
        depth.ChaosLevelIndicator.gameObject.SetActive(false);
        // the run's effect icons (an altar's buff and debuff, the wealth's darkness) at a spot of their own at the screen's
        // left, as the battle's, not over the exit button
        (depth.StatusIconContainer = Child(depth.gameObject, "StatusIconContainer")).transform.position = new Vector3(-7f, 4f, 0f);
        // the banner of the highest Infinite Corridor tier finished, with its tooltip, at its own spot (it hides itself
        // before any)
        DepthInfiniteBanner banner = Child(depth.gameObject, "DepthInfiniteBanner").AddComponent<DepthInfiniteBanner>();
        banner.transform.position = new Vector3(7f, 4f, 0f);
        banner.gameObject.AddComponent<HoverTooltip>();
        GameObject tier = Child(banner.gameObject, "TierText");
        tier.AddComponent<RectTransform>();
        banner.TierText = tier.AddComponent<TMPro.TextMeshProUGUI>();
        HoverTooltips();   // the banner's, the windows' tabs'
        world.gameObject.AddComponent<Fading>();
        world.ModalCanvas = Child(world.gameObject, "ModalCanvas");
        world.LevelModal = Child(world.ModalCanvas, "LevelModal").AddComponent<LevelDescriptionModalController>();
        LevelWindow(world.LevelModal);
        world.DepthModal = Child(world.ModalCanvas, "DepthModal").AddComponent<DepthLevelDescriptionModal>();
        // its views, one shown at a time (hideAllViews hides each child of the parent view), each opened by its tab: the
        // loot view (the depth's items, a seen one's overview, else its lock with the cursed souls' unlock) and its chaos
        // view, a depth's (no drop rate or crystal rows)
        DepthLevelDescriptionModal depthModal = world.DepthModal;
        depthModal.ParentView = Child(depthModal.gameObject, "ParentView");
        depthModal.LootView = Child(depthModal.ParentView, "LootView");
        Parts(depthModal, depthModal.LootView, "LootViewExtra", "LootViewLocked", "LootViewUnlocked");
        Parts(depthModal, depthModal.LootViewUnlocked, "LootItemContainer", "LootViewItemLocked", "LootViewItemUnLocked");
        Parts(depthModal, depthModal.LootViewItemLocked, "LootViewItemLockedCursedUnlockSection");
        Parts(depthModal, depthModal.LootViewItemLockedCursedUnlockSection, "LootViewItemLockedCursedUnlockBtn", "LootViewItemLockedCursedUnlockCost");
        Parts(depthModal, depthModal.LootViewItemUnLocked, "LootItemIcon", "LootItemTypeIcon", "LootItemName", "LootUltraRareDescritpion",
            "DivineIconContainer", "LootDropChanceText");
        GameObject depthLootDescription = Child(depthModal.LootViewItemUnLocked, "LootDescriptionTextMeshPro");
        depthLootDescription.AddComponent<RectTransform>();
        depthModal.LootDescriptionTextMeshPro = depthLootDescription.AddComponent<TMPro.TextMeshProUGUI>();
        depthModal.ChaosView = Child(depthModal.ParentView, "ChaosView").AddComponent<LevelDescriptionChaosView>();
        depthModal.ChaosView.isDepth = true;
        // the count of crystals owned, as the level window's, lies in its chaos view
        depthModal.ChaosView.ChaosViewCurrentCrystal.Add(Child(depthModal.ChaosView.gameObject, "ChaosViewCurrentCrystal").AddComponent<Text>());
        depthModal.ChaosBtn = Tab(depthModal.gameObject, "ChaosBtn", "CHAOS_VIEW", null, depthModal);
        depthModal.LootBtn = Tab(depthModal.gameObject, "LootBtn", "LOOT_VIEW", null, depthModal);
        // the Infinite Corridor's tiers, which the modal shows from tier 3 on
        world.DepthModal.InfiniteLevelSelect = Child(world.DepthModal.gameObject, "InfiniteLevelSelect");
        world.DepthModal.InfiniteLevelSelect.AddComponent<DepthInfiniteLevelSelect>();
        world.DepthModal.InfiniteLevelSelect.SetActive(false);
        world.DepthAbandonWealthModal = Child(world.ModalCanvas, "DepthAbandonWealthModal").AddComponent<DepthAbandonWealthUIManager>();
        world.ModalDisabledOverlay = Child(world.gameObject, "ModalDisabledOverlay");
        world.hideAllModal();
        Root<WorldHotKeyManager>().modalCanvas = world.ModalCanvas;
        // the world's messages, which replace those carried here, and its settings, whose way home is the world's, with
        // the save code's export and import as at home
        MessageModalUIManager messages = MessageModals();
        messages.SETTING_MODAL.GetComponent<SettingViewController>().WorldUIManager = world;
        SaveCodes(messages.SETTING_MODAL.GetComponent<SettingViewController>());
        void Door(string name, int id, int[] required, bool isDungeon)
        {
            LevelDoorUI door = new GameObject(name + id).AddComponent<LevelDoorUI>();
            door.levelId = id;
            door.isDungeon = isDungeon;
            if (isDungeon) door.requiredDungeonIds = required; else door.requiredLevelIds = required;
            door.modalContainer = world.ModalCanvas;
        }
        // the training dummy's level has no door: the Stone Golem starts it (Golem.cs)
        foreach (Level level in LevelDataController.LDM.levelData.Levels)
            if (!level.isTrainingDummy) Door("LevelDoor", level.Id, level.Id > 1 ? new int[] { level.Id - 1 } : new int[] { }, false);
        foreach (Dungeon dungeon in LevelDataController.LDM.levelData.Dungeons)
            Door("DungeonDoor", dungeon.Id, dungeon.Id > 1 ? new int[] { dungeon.Id - 1 } : new int[] { }, true);
        // the trio, each giving the quests whose fights their portal holds, and the Stone Golem by the depth, giving its
        // quests and the training dummy's fight (its dialog's action button); with no quest to give, each says a line
        TrioPortal Portal(TrioPortal.Type type)
        {
            TrioPortal portal = new GameObject(type + "Portal").AddComponent<TrioPortal>();
            portal.portalType = type;
            return portal;
        }
        Orra orra = Root<Orra>();
        orra.questGiver = Quest.Giver.ORRA;
        orra.heartlessPortal = Portal(TrioPortal.Type.Heartlessness);
        Mevor mevor = Root<Mevor>();
        mevor.questGiver = Quest.Giver.MEVOR;
        mevor.hopelessPortal = Portal(TrioPortal.Type.Hopelessness);
        Edwin edwin = Root<Edwin>();
        edwin.questGiver = Quest.Giver.EDWIN;
        edwin.mindlessPortal = Portal(TrioPortal.Type.Mindlessness);
        Golem golem = Root<Golem>();
        golem.questGiver = Quest.Giver.STONE_GOLEM;
        depth.NPCs.Add(golem);
        // Aurdon, the guardian whose body the guardians' quest asks for, gives that quest
        NPC aurdon = new GameObject("Aurdon").AddComponent<NPC>();
        aurdon.questGiver = Quest.Giver.AURDON;
        foreach (NPC npc in new NPC[] { orra, mevor, edwin, golem, aurdon })
        {
            npc.idleDialogs.Add("DIALOG_" + npc.questGiver + "_IDLE");
            npc.MessageModalUIManager = messages;   // a message shown blocks its clicks
        }
    }

    /// <summary>
    /// A level's window (the world map's, and the success screen's that a restart opens), with the same parts: its views,
    /// one shown at a time, each opened by its tab; the difficulty steps; the start button; the boss's journal.
    /// </summary>
    static void LevelWindow(LevelDescriptionModalController window)
    {
        window.gameObject.AddComponent<Fading>();   // its fade as a start changes scenes
        // the modal's views, one shown at a time: hideAllViews hides each child of the parent view
        window.ParentView = Child(window.gameObject, "ParentView");
        window.EmptyView = Child(window.ParentView, "EmptyView");
        window.LootView = Child(window.ParentView, "LootView");
        // the loot view's panels: the level's loot once won at that difficulty (its items' buttons, the chaotic ones in
        // their own column, and the selected item's overview), else the lock with its text, or the empty panel
        Parts(window, window.LootView, "LootViewUnlocked", "LootViewLocked", "LootViewEmpty");
        Parts(window, window.LootViewLocked, "LootViewLockedText");
        window.LootViewLockedText.text = "Defeat the boss at this difficulty to unlock";
        Parts(window, window.LootViewUnlocked, "LootItemContainer", "ChaosLootItemContainer", "LootItemIcon",
            "LootItemTypeIcon", "LootItemName", "LootUltraRareDescritpion", "DivineIconContainer", "LootDropChanceText");
        GameObject lootDescription = Child(window.LootViewUnlocked, "DescriptionTextMeshPro");
        lootDescription.AddComponent<RectTransform>();
        window.DescriptionTextMeshPro = lootDescription.AddComponent<TMPro.TextMeshProUGUI>();
        window.ChaosView = Child(window.ParentView, "ChaosView");
        // the level's chaos mods listed in the chaos view's corrupted panel, hidden with it once cleansed
        window.ChaosCorruptedView = Child(window.ChaosView, "ChaosCorruptedView");
        (window.ChaosCorruptedViewScrollViewContent = Child(window.ChaosCorruptedView, "ChaosCorruptedViewScrollViewContent")).AddComponent<RectTransform>();
        // with its button feeding one more crystal, shown while the level's chaos is below its top tier
        window.ChaosViewContinueFeedCrystalBtn = Wired(window.ChaosCorruptedView, "ChaosViewContinueFeedCrystalBtn", window.feedCrystal).gameObject;
        // and its button cleansing the level's chaos (as the depth's chaos view has its own)
        Wired(window.ChaosCorruptedView, "ChaosViewCleanseBtn", window.cleanseChaosAttributesForLevel);
        // the chaos view's lock, with its text, and the count of crystals owned lie in the chaos view, hidden with it
        window.ChaosViewLocked = Child(window.ChaosView, "ChaosViewLocked");
        Child(window.ChaosViewLocked, "Description").AddComponent<Text>();
        // the panel of a level with no chaos yet, with its feed button, hidden while the view is locked
        window.ChaosNoCorruptionView = Child(window.ChaosView, "ChaosNoCorruptionView");
        window.ChaosViewFeedCrystalBtn = Wired(window.ChaosNoCorruptionView, "ChaosViewFeedCrystalBtn", window.feedCrystal).gameObject;
        window.ChaosViewCurrentCrystal.Add(Child(window.ChaosView, "ChaosViewCurrentCrystal").AddComponent<Text>());
        window.BossSkillView = Child(window.ParentView, "BossSkillView");
        // the views' tabs, each opening its view (the window hides the chaos tab where the level can't take chaos)
        window.BossInfoBtn = Tab(window.gameObject, "BossInfoBtn", "BOSS_INFO_VIEW", window, null);
        window.ChaosBtn = Tab(window.gameObject, "ChaosBtn", "CHAOS_VIEW", window, null);
        window.LootBtn = Tab(window.gameObject, "LootBtn", "LOOT_VIEW", window, null);
        // the difficulty steps, hidden where the level has one difficulty: each button selects its step, which marks
        // itself and redraws the window for that difficulty
        window.LevelDifficultyStepControl = Child(window.gameObject, "LevelDifficultyStepControl");
        StepControl steps = window.StepControl = window.LevelDifficultyStepControl.AddComponent<StepControl>();
        steps.LevelDescriptionModalController = window;
        foreach ((string name, UnityEngine.Events.UnityAction select) in new (string, UnityEngine.Events.UnityAction)[] {
            ("NormalBtn", steps.Normal), ("BrutalBtn", steps.Brutal), ("InsaneBtn", steps.Insane) })
            steps.SelectedSteps.Add(Child(Wired(window.LevelDifficultyStepControl, name, select).gameObject, "Selected"));
        // the start button, hidden while the difficulty is locked, where its lock shows instead; each lock's text is on
        // its lock, hidden with it
        window.LevelStartBtn = Wired(window.gameObject, "LevelStartBtn", window.startLevel).gameObject;
        window.LevelLockBtn = Child(window.gameObject, "LevelLockBtn");
        window.LevelLockBtnText = Child(window.LevelLockBtn, "LevelLockBtnText").AddComponent<Text>();
        // the boss's journal lies in the boss info view, shown by its tab only
        LevelDescriptionBossInfoViewController bossInfo = window.LevelDescriptionBossInfoViewController = Child(window.BossSkillView, "LevelDescriptionBossInfoViewController").AddComponent<LevelDescriptionBossInfoViewController>();
        bossInfo.BossInfoViewlockedContainer = Child(bossInfo.gameObject, "BossInfoViewlockedContainer");
        bossInfo.BossInfoLockedText = Child(bossInfo.BossInfoViewlockedContainer, "BossInfoLockedText").AddComponent<Text>();
        // the journal's tabs (the chosen one marked) and their views, hidden with it while the difficulty is locked: the
        // offensive and defensive stats each with its texts (the offensive ones' tooltips), the skills, the effects
        bossInfo.BossInfoViewUnlockedContainer = Child(bossInfo.gameObject, "BossInfoViewUnlockedContainer");
        GameObject journal = bossInfo.BossInfoViewUnlockedContainer;
        bossInfo.OffensiveStatsBtn = Wired(journal, "OffensiveStatsBtn", bossInfo.showOffsensiveView).gameObject;
        bossInfo.DefensiveStatsBtn = Wired(journal, "DefensiveStatsBtn", bossInfo.showDefensiveView).gameObject;
        bossInfo.SkillStatsBtn = Wired(journal, "SkillStatsBtn", bossInfo.showSkillsView).gameObject;
        bossInfo.EnvironmentalEffectBtn = Wired(journal, "EnvironmentalEffectBtn", bossInfo.showEnvEffectsView).gameObject;
        Parts(bossInfo, journal, "OffensiveStatsView", "DefensiveStatsView", "SkillStatsView", "EnvEffectView");
        Parts(bossInfo, bossInfo.OffensiveStatsView, "AtlasBossDamage", "BossAutoAttackElements", "AtlasBossSpellpower", "AtlasBossAttackSpeed",
            "AtlasBossPhysicalDmg", "AtlasBossFireDmg", "AtlasBossIceDmg", "AtlasBossLightningDmg", "AtlasBossNemesisDmg");
        foreach (Component stat in new Component[] { bossInfo.AtlasBossDamage, bossInfo.AtlasBossSpellpower, bossInfo.AtlasBossAttackSpeed })
            stat.gameObject.AddComponent<HoverTooltip>();
        bossInfo.BossAutoAttackElements.AddComponent<HoverTooltip>();
        Parts(bossInfo, bossInfo.DefensiveStatsView, "AtlasBossHealth", "AtlasBossHealthRegen", "AtlasBossPhysicalDmgTaken", "AtlasBossFireDmgTaken",
            "AtlasBossIceDmgTaken", "AtlasBossLightningDmgTaken", "AtlasBossNemesisDmgTaken", "AtlasBossBaseDodgeChance", "AtlasBossBaseBlockhance");
        // the skills' and the level effects' views, each an empty panel or its content (the selected one's texts)
        Parts(bossInfo, bossInfo.SkillStatsView, "SkillStatsEmptyView", "SkillStatsContentView");
        Parts(bossInfo, bossInfo.SkillStatsContentView, "SkillName", "SkillDescription", "SkillCastTimeText", "SkillCooldownText", "SkillNumOfTargetText");
        Parts(bossInfo, bossInfo.EnvEffectView, "EnvEffectEmptyView", "EnvEffectContentView");
        Parts(bossInfo, bossInfo.EnvEffectContentView, "EnvEffectName", "EnvEffectDescription");
    }

    /// <summary>A window's tab (with its tooltip), which opens its view of the window it belongs to as it is clicked.</summary>
    static LevelDescriptionModalBtn Tab(GameObject parent, string name, string view, LevelDescriptionModalController level, DepthLevelDescriptionModal depth)
    {
        LevelDescriptionModalBtn tab = Child(parent, name).AddComponent<LevelDescriptionModalBtn>();
        tab.view = view;
        tab.LevelDescriptionModalController = level;
        tab.DepthLevelDescriptionModal = depth;
        tab.HoverTooltip = tab.gameObject.AddComponent<HoverTooltip>();
        // a tab points at its own window only (a depth window set on a level's tab would take its clicks): the other is
        // left empty
        Engine.LeaveEmpty(tab, level == null ? "LevelDescriptionModalController" : "DepthLevelDescriptionModal");
        return tab;
    }

    static GameObject depthPrefabs;

    /// <summary>
    /// The depth's prefabs, which outlive the scenes in Unity: made once, under a lasting holder that is never active
    /// (no frame reaches them, a clone placed in a scene is active). The floor template lays its room cards in its
    /// ground floor's area, the entrance and the exit in their own; each room card holds the part that draws its kind.
    /// </summary>
    static void DepthPrefabs()
    {
        depthPrefabs = new GameObject("DepthPrefabs");
        depthPrefabs.SetActive(false);
        DepthFloorUIManager floor = Child(depthPrefabs, "DepthFloorTemplate").AddComponent<DepthFloorUIManager>();
        GameObject groundFloor = Child(floor.gameObject, "DONOT_RENAME_GroundFloor");
        RectTransform Area(string name, float width, float x) { RectTransform area = Child(groundFloor, name).AddComponent<RectTransform>(); area.sizeDelta = new Vector2(width, 200f); area.anchoredPosition = new Vector2(x, 0f); return area; }
        // a room's spot each, for the most rooms a floor rolls (seven), one card wide, side by side between the entrance
        // and the exit, so no card lies over another: RoomArea<n>/<card> names a room
        for (int i = 1; i <= 7; i++) floor.spawnAreaRTs.Add(Area("RoomArea" + i, 300f, (i - 4) * 300f));
        floor.entranceSpawnRTs.Add(Area("EntranceArea", 300f, -1200f));
        floor.exitSpawnRTs.Add(Area("ExitArea", 300f, 1200f));
        GameObject Card(string name)
        {
            RectTransform card = Child(depthPrefabs, name).AddComponent<RectTransform>();
            card.sizeDelta = new Vector2(200f, 200f);
            card.gameObject.AddComponent<DepthRoomCardUI>();
            return card.gameObject;
        }
        // the part that draws a card's kind lies in the card, and so points at it
        GameObject Drawn<T>(string name) where T : Component { GameObject card = Card(name); Child(card, typeof(T).Name).AddComponent<T>(); return card; }
        DepthDataManager data = DepthDataManager.DDM;
        data.depthRoomPrefab = Drawn<DepthMonsterRoomUI>("depthRoomPrefab");
        data.depthAltarPrefab = Drawn<DepthAltarUI>("depthAltarPrefab");
        data.depthAbandonedWealthPrefab = Drawn<AbandonedWealthUI>("depthAbandonedWealthPrefab");
        data.depthCursedPoitionPrefab = Drawn<DepthCursedPotion>("depthCursedPoitionPrefab");
        data.depthExitPrefab = Drawn<DepthExitUI>("depthExitPrefab");
        data.depthEntrancePrefab = Card("depthEntrancePrefab");
        UnityEngine.Object.DontDestroyOnLoad(depthPrefabs);
    }

    static GameObject skillPrefabs;

    /// <summary>
    /// The skills' prefabs that carry their own part, kept as the depth's are: under a lasting holder that is never
    /// active (no frame reaches them, a clone placed in a scene is active). The Void Zone's trigger circle takes its
    /// radius from the skill as it wakes; each ring's trigger circle is a ring of the party's ground (in its units).
    /// </summary>
    static void SkillPrefabs(SkillDataController skills)
    {
        skillPrefabs = new GameObject("SkillPrefabs");
        skillPrefabs.SetActive(false);
        VoidZone zone = Child(skillPrefabs, "VoidZoneEffectPrefab").AddComponent<VoidZone>();
        zone.collider = zone.gameObject.AddComponent<CircleCollider2D>();
        zone.collider.isTrigger = true;
        skills.VoidZoneEffectPrefab = zone.gameObject;
        GameObject Ring(string name, DamageData.DamageElement element)
        {
            GameObject ring = Child(skillPrefabs, name);
            CircleCollider2D area = ring.AddComponent<CircleCollider2D>();
            area.isTrigger = true;
            area.radius = 100f;
            ring.AddComponent<RingOfElement>().element = element;
            return ring;
        }
        skills.RingOfFlamePrefab = Ring("RingOfFlamePrefab", DamageData.DamageElement.Fire);
        skills.RingOfFrostPrefab = Ring("RingOfFrostPrefab", DamageData.DamageElement.Ice);
        UnityEngine.Object.DontDestroyOnLoad(skillPrefabs);
    }

    /// <summary>
    /// The party's ground, where the skills lay their zones and traps: as wide as the members walk (the movement spots'
    /// span, -4 to 4), in a canvas' units (800 wide, a hundredth of a unit each), so a trap's radius of 100 is one unit.
    /// </summary>
    static void PartyGround(BattlePartyPositionManager positions)
    {
        RectTransform ground = Child(positions.gameObject, "PartyGroundSpawnArea").AddComponent<RectTransform>();
        ground.sizeDelta = new Vector2(800f, 200f);
        ground.localScale = new Vector3(0.01f, 0.01f, 1f);
        positions.PartyGroundSpawnArea = ground;
    }

    // ---- helpers ----

    /// <summary>
    /// What every scene holds: its camera (Camera.main), its dialog box, the text inside the box, and its tooltip
    /// controller, whose title and description lie in its panel, hidden with it while nothing is hovered.
    /// </summary>
    static void Scene()
    {
        Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
        camera.tag = "MainCamera";
        camera.gameObject.AddComponent<CameraShaker>();   // the shakes CameraManager asks for
        DialogManager dialog = Root<DialogManager>();
        dialog.DialogCanvas = Child(dialog.gameObject, "DialogCanvas");
        dialog.DialogText = Child(dialog.DialogCanvas, "DialogText").AddComponent<Text>();
        GUIController tooltips = new GameObject("ToolTipController").AddComponent<GUIController>();
        Parts(tooltips, tooltips.gameObject, "TooltipPanel");
        Parts(tooltips, tooltips.TooltipPanel, "TooltipTitle", "TooltipDescription");
        tooltips.TooltipPanel.SetActive(false);
    }

    /// <summary>
    /// The copies of the data managers each later scene held: waking, a copy has the lasting one reload its data for
    /// the player now loaded (the bosses scaled by the player's game mode), then goes. In the order the loads read each
    /// other: the skills, the bosses (their skills), the levels (their bosses), the quests.
    /// </summary>
    static void DataCopies()
    {
        Root<OtherGameDataController>();
        Root<SkillDataController>();
        Root<BossDataController>();
        Root<LevelDataController>();
        Root<QuestDataManager>();
    }

    /// <summary>
    /// A party member, with the audio source and the quick cast its prefab held: hovered, it selects that member. Its
    /// model walks upright as the prefab's did: its ceiling check above its head (at its feet it met the ground and the
    /// member crouched), clear of the rings and zones laid on the ground (a unit in radius), and no collider but its body
    /// (the stand-in's crouch collider, a second body once upright, met the rings on its own). The stand-in gives the
    /// model as the scene loads: both are set on the scene's first frame.
    /// </summary>
    static Character Party(string name, OtherGameDataController.CharacterType type)
    {
        Character character = new GameObject(name).AddComponent<Character>();
        character.characterType = type;
        character.AudioSource = character.gameObject.AddComponent<AudioSource>();   // its skills' sounds, on its own object
        character.gameObject.AddComponent<QuickcastManager>().characterType = type;
        void Upright()
        {
            Engine.FrameTick -= Upright;
            Transform model = character.characterModel.GetComponent<CharacterManager>().transform;
            model.Find("m_CeilingCheck").localPosition = new Vector3(0f, 2f, 0f);
            UnityEngine.Object.Destroy(model.Find("m_CrouchDisableCollider").gameObject);
        }
        Engine.FrameTick += Upright;
        return character;
    }

    /// <summary>The hover tooltips: the text one with its text inside it.</summary>
    static void HoverTooltips()
    {
        TooltipUIManager tooltips = Root<TooltipUIManager>();
        Parts(tooltips, tooltips.gameObject, "TextTooltip");
        Parts(tooltips, tooltips.TextTooltip, "TextTooltipText");
    }

    static GameObject View<T>(MenuUIManager menu, string name) where T : Component
    {
        GameObject view = Child(menu.MAIN_VIEW_CONTAINER, name);
        view.AddComponent<T>();
        view.SetActive(false);
        return view;
    }

    /// <summary>The component's fields of those names still empty, each a new child of the parent (or a component on one).</summary>
    static void Parts(Component owner, GameObject parent, params string[] names)
    {
        foreach (string name in names)
        {
            FieldInfo field = owner.GetType().GetField(name);
            if (field.GetValue(owner) != null) continue;
            GameObject part = Child(parent, name);
            field.SetValue(owner, field.FieldType == typeof(GameObject) ? part : part.AddComponent(field.FieldType));
        }
    }

    static T Root<T>() where T : Component
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    /// <summary>
    /// A scene's messages (the first screen and the world map each held its own: a newer copy replaces the older).
    /// The overlay that blocks the clicks behind a message and the modals, each with the parts it fills and the button
    /// that closes it, are the Canvas's children, which clearAllMessageModals hides: they start hidden. The settings
    /// modal holds the scene's settings, with the buttons back home and out of the game.
    /// </summary>
    static MessageModalUIManager MessageModals()
    {
        MessageModalUIManager messages = Root<MessageModalUIManager>();
        messages.Canvas = Child(messages.gameObject, "Canvas");
        messages.ModalDisabledCanvas = Child(messages.Canvas, "ModalDisabledCanvas");
        Parts(messages, messages.Canvas, "SETTING_MODAL", "DONOT_RENAME_TUT_LEVEL_MODAL", "DONOT_RENAME_TUT_ARMORYINTRO_MODAL",
            "DONOT_RENAME_TUT_SKILLINTRO_MODAL", "DONOT_RENAME_TUT_MASTERYNTRO_MODAL", "DONOT_RENAME_TUT_CHAOSCRYSTALINTRO_MODAL",
            "DONOT_RENAME_TUT_MIDNIGHT_MODAL", "DONOT_RENAME_TUT_DICE_OF_GREED", "INFINITE_CORRIDOR_MODAL", "CURSED_SOUL_MODAL",
            "ATLAS_UNLOCK_TUT_MODAL", "TUT_TRIO_UNLOCK_MODAL", "TUT_TRIO_UPGRADE_MODAL", "TUT_TRIO_ASTRAL_FRAGMENT_MODAL",
            "MESSAGE_MODAL", "MESSAGE_WITH_ICON_MODAL", "INPUT_MODAL");
        Parts(messages, messages.MESSAGE_MODAL, "MESSAGE_MODAL_MSG");
        Parts(messages, messages.INPUT_MODAL, "INPUT_MODAL_MSG", "INPUT_MODAL_CONFIRM_BTN", "INPUT_MODAL_INPUT_FIELD");
        // the trio's notices hold their texts, hidden with them: the stand-in's blanks for those go into them on the
        // scene's first frame
        void TextsInTheirNotices()
        {
            Engine.FrameTick -= TextsInTheirNotices;
            messages.TUT_TRIO_UNLOCK_MODAL_DESC.transform.SetParent(messages.TUT_TRIO_UNLOCK_MODAL.transform, false);
            messages.TUT_TRIO_UPGRADE_MODAL_DESC.transform.SetParent(messages.TUT_TRIO_UPGRADE_MODAL.transform, false);
            messages.TUT_TRIO_ASTRAL_MODAL_DESC.transform.SetParent(messages.TUT_TRIO_ASTRAL_FRAGMENT_MODAL.transform, false);
        }
        Engine.FrameTick += TextsInTheirNotices;
        foreach (Transform modal in messages.Canvas.transform)
            if (modal.gameObject != messages.ModalDisabledCanvas)
                Wired(modal.gameObject, "CloseBtn", messages.clearAllMessageModals);
        SettingViewController settings = messages.SETTING_MODAL.AddComponent<SettingViewController>();
        Settings(settings);
        settings.ReturnToMenuBtn = Wired(settings.gameObject, "ReturnToMenuBtn", settings.returnToMenu);
        settings.ExitGameBtn = Wired(settings.gameObject, "ExitGameBtn", settings.exitGame);
        foreach (Transform modal in messages.Canvas.transform) modal.gameObject.SetActive(false);
        // the scene selected no modal, as no message shows
        Engine.LeaveEmpty(messages, "selectedModal");
        return messages;
    }

    /// <summary>
    /// The home's quest log: its title, shown while a quest is taken, and the list its rows fill, each made from the
    /// row prefab (kept under a holder that is never active) with the quest's title and description.
    /// </summary>
    static void QuestLog()
    {
        QuestUIManager log = Root<QuestUIManager>();
        log.Title = Child(log.gameObject, "Title");
        (log.QuestUIScrollViewContent = Child(log.gameObject, "QuestUIScrollViewContent")).AddComponent<RectTransform>();
        GameObject prefabs = Child(log.gameObject, "Prefabs");
        prefabs.SetActive(false);
        log.QuestUIRowPrefab = Child(prefabs, "QuestUIRowPrefab");
        foreach (string part in new[] { "Title", "Description" })
        {
            GameObject text = Child(log.QuestUIRowPrefab, part);
            text.AddComponent<Text>();
            text.AddComponent<LocalizedText>();
        }
    }

    /// <summary>
    /// A button (with the image it shows) that calls the listener the scene gave it: a persistent call, which the
    /// code's RemoveAllListeners keeps.
    /// </summary>
    static Button Wired(GameObject parent, string name, UnityEngine.Events.UnityAction onClick)
    {
        GameObject button = Child(parent, name);
        button.AddComponent<Image>();
        Button pressed = button.AddComponent<Button>();
        pressed.onClick.AddPersistentListener(onClick);
        return pressed;
    }

    /// <summary>
    /// The settings' save code export and import, each button opening its modal (hidden until then, each text on its
    /// button): the export's copy button puts the code on the clipboard, the import's paste and load buttons read it
    /// and load it. In Hardcore the view makes the two buttons non-interactable, so neither modal opens.
    /// </summary>
    static void SaveCodes(SettingViewController settings)
    {
        Parts(settings, settings.gameObject, "GeneralSettingView", "ShowSaveCodeModal", "LoadSaveCodeModal");
        settings.ExportSaveBtn = Wired(settings.GeneralSettingView, "ExportSaveBtn", settings.showSaveCodeModal).gameObject;
        settings.ImportSaveBtn = Wired(settings.GeneralSettingView, "ImportSaveBtn", settings.showImportSaveCodeModal).gameObject;
        Child(settings.ExportSaveBtn, "Text").AddComponent<Text>();
        Child(settings.ImportSaveBtn, "Text").AddComponent<Text>();
        Parts(settings, settings.ShowSaveCodeModal, "ShowSaveCodeModalSuccessMsg");
        Wired(settings.ShowSaveCodeModal, "CopyBtn", settings.copyToClipBoardCode);
        Wired(settings.LoadSaveCodeModal, "PasteBtn", settings.pastefromClipBoardCode);
        Wired(settings.LoadSaveCodeModal, "LoadSaveBtn", settings.LoadSave);
        settings.hideAllModal();
    }

    /// <summary>
    /// The Dice of Greed's buttons, each with its own text: refresh rolls a new offer, purchase all buys every masked
    /// item (the view makes it non-interactable while the gold owned is short of their total), sell all sells the
    /// bought ones not favourited. The single purchase and sell buttons get their listeners from the view.
    /// </summary>
    static void DiceOfGreed(DiceOfGreedUIManager dice)
    {
        dice.refreshButton = Wired(dice.gameObject, "refreshButton", dice.Refresh);
        dice.purchaseAllButton = Wired(dice.gameObject, "purchaseAllButton", dice.purchaseAll);
        dice.sellAllButton = Wired(dice.gameObject, "sellAllButton", dice.sellAll);
        Parts(dice, dice.gameObject, "purchaseButton", "sellButton");
        Parts(dice, dice.purchaseButton.gameObject, "purchaseText");
        Parts(dice, dice.sellButton.gameObject, "sellText");
        Parts(dice, dice.purchaseAllButton.gameObject, "purchaseAllText");
        Parts(dice, dice.sellAllButton.gameObject, "sellAllText");
    }

    /// <summary>
    /// The talent tree's upgrade and refund buttons, which the view shows only while the selected talent's tier gate is
    /// met (the upgrade below the talent's top level, the refund while a point can be taken back); the class buttons,
    /// each showing its class's tree; the mastery reset, shown once mastery is unlocked, with its gold cost on it (the
    /// view makes it non-interactable while the gold owned is short); the search field, which blurs the talents whose
    /// texts don't hold its text.
    /// </summary>
    static void TalentTree(SkillTreeViewUIManager tree)
    {
        tree.UpgradeBtn = Wired(tree.gameObject, "UpgradeBtn", tree.UpgradeTalent).gameObject;
        tree.DownGradeBtn = Wired(tree.gameObject, "DownGradeBtn", tree.DownGradeTalent).gameObject;
        tree.DruidClassBtn = Wired(tree.gameObject, "DruidClassBtn", () => tree.SelectClass((int)Talent.ClassType.Druid)).gameObject;
        tree.PriestClassBtn = Wired(tree.gameObject, "PriestClassBtn", () => tree.SelectClass((int)Talent.ClassType.Priest)).gameObject;
        tree.OccultistClassBtn = Wired(tree.gameObject, "OccultistClassBtn", () => tree.SelectClass((int)Talent.ClassType.Occultist)).gameObject;
        tree.ResetMasteryButton = Wired(tree.gameObject, "ResetMasteryButton", tree.ResetMastery).gameObject;
        tree.ResetMasteryCostText = Child(tree.ResetMasteryButton, "ResetMasteryCostText").AddComponent<Text>();
        Child(tree.gameObject, "SearchInputField").AddComponent<InputField>().onValueChanged.AddListener(tree.filterTalentsBySearchString);
    }

    /// <summary>
    /// The talent loadouts modal's slots, LoadoutContainer_1 ... _7 (as many as the equipment's loadouts): a click
    /// selects one, for the modal's save button (and load button, once it holds one); a saved one shows its name, its
    /// points in each class and its skills, with its edit and remove buttons.
    /// </summary>
    static void TalentLoadouts(ScreenManager screen)
    {
        screen.TalentsLoadoutContainer = Child(screen.TalentsLoadoutModal, "TalentsLoadoutContainer");
        for (int i = 1; i <= 7; i++)
        {
            int index = i;
            GameObject slot = Wired(screen.TalentsLoadoutContainer, "LoadoutContainer_" + i, () => screen.selectLoadOutContainer(index)).gameObject;
            Child(slot, "NewContainer");
            GameObject existing = Child(slot, "ExistingContainer");
            Child(existing, "Name").AddComponent<InputField>();
            foreach (string icon in new[] { "DruidSkillIcon", "PriestSkillIcon", "OcctSkillIcon" })
                Child(Child(existing, icon), "Level").AddComponent<Text>();
            Child(existing, "SkillSetupListContainer");
            Child(existing, "RemoveBtn").AddComponent<Button>();
            Child(existing, "EditBtn").AddComponent<Button>();
        }
    }

    /// <summary>
    /// The item atlas's grid in its scroll view (which hides it when nothing matches), each cell a button with its icon
    /// and its rarity's shadow, made from a cell kept under a holder never active; and the selected artifact's panel:
    /// its texts, and the buttons shown with a selection, the purchase button carrying its price and its lock, the
    /// cursed soul purchase and the divine version.
    /// </summary>
    static void ItemAtlas(ItemAtlasUIManager items)
    {
        GameObject[] filters = SlotFilters(items.gameObject, items.filterArtifactBySlotType);
        items.filterBtnSlotTypeWeapon = filters[0];
        items.filterBtnSlotTypeArmor = filters[1];
        items.filterBtnSlotTypeAccessory = filters[2];
        items.ScrollRect = Child(items.gameObject, "ScrollRect").AddComponent<ScrollRect>();
        items.Grid = Child(items.ScrollRect.gameObject, "Grid").AddComponent<GridLayoutGroup>();
        GameObject prefabs = Child(items.gameObject, "AtlasPrefabs");
        prefabs.SetActive(false);
        items.ItemAtlasItemPreab = Child(prefabs, "ItemAtlasItemPreab");
        items.ItemAtlasItemPreab.AddComponent<Image>();
        items.ItemAtlasItemPreab.AddComponent<Button>();
        Child(items.ItemAtlasItemPreab, "Icon").AddComponent<Image>();
        Child(items.ItemAtlasItemPreab, "Shadow").AddComponent<Image>();
        Parts(items, items.gameObject, "itemInfoEmptyContainer", "itemInfoContainer", "itemInfoControlButtonsContainer");
        items.itemInfoEmptyContainer.AddComponent<Text>();
        Parts(items, items.itemInfoContainer, "Name", "UniqueText", "ExtraInfoText");
        GameObject description = Child(items.itemInfoContainer, "DescriptionTextMeshPro");
        description.AddComponent<RectTransform>();
        items.DescriptionTextMeshPro = description.AddComponent<TMPro.TextMeshProUGUI>();
        // the lists of what the artifact may roll, which the view makes interactable only for a discovered one
        items.PossibleAugmentationBtn = Wired(items.itemInfoControlButtonsContainer, "PossibleAugmentationBtn", items.showAllPossibleAugmentionModal);
        items.PossibleMutationBtn = Wired(items.itemInfoControlButtonsContainer, "PossibleMutationBtn", items.showAllPossibleMutationModal);
        Parts(items, items.itemInfoControlButtonsContainer, "DivineBtn", "CursedPurchaseBtn", "SoulPurchaseContainer", "QuickTravelBtn");
        Parts(items, items.DivineBtn.gameObject, "DivineBtnText");
        Parts(items, items.CursedPurchaseBtn.gameObject, "CursedPurchaseBtnCostText", "PurchaseBtnUnlocked", "PurchaseBtnLocked", "PurchaseBtnImg");
        Parts(items, items.SoulPurchaseContainer, "SoulPurchaseBtn");
        Parts(items, items.SoulPurchaseBtn.gameObject, "SoulPurchaseBtnText");
        // the quick travel button's text, naming the artifact's zone
        GameObject quickTravelText = Child(items.QuickTravelBtn.gameObject, "QuickTravelBtnText");
        quickTravelText.AddComponent<Text>();
        items.QuickTravelBtnText = quickTravelText.AddComponent<LocalizedText>();
    }
}
