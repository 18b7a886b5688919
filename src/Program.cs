using System;
using System.Collections.Generic;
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
        Root<OtherGameDataController>();
        Root<AttributesManager>();
        Root<MaterialDataController>();
        Root<ArtifactDataController>();
        Root<SocketDataController>();
        Root<TalentDataController>();
        Root<SkillDataController>();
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
        Root<SpriteManager>();
        Root<EmotesManager>();
        Root<CameraManager>();
        Root<LightManager>();
        Root<CursorUIManager>();
        MessageModalUIManager messages = Root<MessageModalUIManager>();
        // the overlay that blocks the clicks behind a message is one of the Canvas's children, which
        // clearAllMessageModals hides: it starts hidden
        messages.Canvas = Child(messages.gameObject, "Canvas");
        messages.ModalDisabledCanvas = Child(messages.Canvas, "ModalDisabledCanvas");
        messages.ModalDisabledCanvas.SetActive(false);

        Scene();
        WelcomeUIManager welcome = Root<WelcomeUIManager>();
        welcome.gameObject.AddComponent<Fading>();
        // loadFromSaveSlot ignores slot clicks while the delete confirmation shows: it starts hidden
        welcome.DeleteSaveSlotModel = Child(welcome.gameObject, "DeleteSaveSlotModel");
        Child(welcome.DeleteSaveSlotModel, "YesButton").AddComponent<Button>();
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
        Root<ScreenManager>().gameObject.AddComponent<Fading>();
        Scene();
        // the idle rewards: it reads the loaded player in its Awake, and stays from the first menu on
        Root<IdleManager>();
        MenuUIManager menu = Root<MenuUIManager>();
        menu.MAIN_VIEW_CONTAINER = Child(menu.gameObject, "MAIN_VIEW_CONTAINER");
        menu.expView = Child(menu.MAIN_VIEW_CONTAINER, "expView");
        menu.mapView = View<ExploreViewUIManager>(menu, "mapView");
        menu.armoryView = View<Inventory>(menu, "armoryView");
        Armory(menu.armoryView.GetComponent<Inventory>());
        menu.statsView = View<StatsViewUIManager>(menu, "statsView");
        StatsViewUIManager stats = menu.statsView.GetComponent<StatsViewUIManager>();
        stats.Dummy_Character_Tank = Dummy(menu.statsView, OtherGameDataController.CharacterType.Tank);
        stats.Dummy_Character_Berzerker = Dummy(menu.statsView, OtherGameDataController.CharacterType.Berzerker);
        stats.Dummy_Character_Ranger = Dummy(menu.statsView, OtherGameDataController.CharacterType.Ranger);
        stats.Dummy_Character_Healer = Dummy(menu.statsView, OtherGameDataController.CharacterType.Healer);
        menu.atlasView = View<AtlasViewUIManager>(menu, "atlasView");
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
        menu.diceOfGreedView = View<DiceOfGreedUIManager>(menu, "diceOfGreedView");
        // the dice's own bag, set by the scene: one left unset would not be its own (the menu has several)
        menu.diceOfGreedView.GetComponent<DiceOfGreedUIManager>().Bag = Child(menu.diceOfGreedView, "Bag").AddComponent<ScrollInventory>();
        menu.skillTreeView = View<SkillTreeViewUIManager>(menu, "skillTreeView");
        menu.settingView = View<SettingViewController>(menu, "settingView");
        menu.achievementView = View<V3AchievementUIManager>(menu, "achievementView");
        menu.chaosView = View<ChaosCrystalIdleUIManager>(menu, "chaosView");
        menu.waypointView = Child(menu.MAIN_VIEW_CONTAINER, "waypointView");
        menu.waypointView.SetActive(false);
        Root<HomeHotKeyManager>().mainViewContainer = menu.MAIN_VIEW_CONTAINER;   // the views the escape key closes
        Root<ImageCollection>();   // the item panel's default icon
        TrioModal(UnityEngine.Object.FindObjectOfType<ScreenManager>());
    }

    /// <summary>
    /// The modal of Orra's, Mevor's or Edwin's request (the one the level controller's altar type names), which fills
    /// itself as it shows: it starts hidden, one of the modals that hideAllModal hides (each show* hides them first).
    /// </summary>
    static void TrioModal(ScreenManager screen)
    {
        if (screen.ParentModalCanvas == null) screen.ParentModalCanvas = Child(screen.gameObject, "ParentModalCanvas");
        screen.TrioModalCanvas = Child(screen.ParentModalCanvas, "TrioModalCanvas");
        screen.TrioModalCanvas.AddComponent<TrioDescriptionController>();
        screen.TrioModalCanvas.SetActive(false);
    }

    /// <summary>
    /// The armory as the scene lays it out: showing every kind of item (no filter), its bag, the equipment's seven
    /// slots and the crafting panel with its own bag. Each is set here: a bag or part left unset would not be its own.
    /// </summary>
    static void Armory(Inventory armory)
    {
        armory.inventoryType = Inventory.InventoryType.Armory;
        armory.currentFilter = -1;
        armory.Bag = Child(armory.gameObject, "Bag").AddComponent<ScrollInventory>();
        armory.CraftingManager = Child(armory.gameObject, "CraftingManager").AddComponent<CraftingManager>();
        armory.CraftingManager.Bag = Child(armory.CraftingManager.gameObject, "Bag").AddComponent<ScrollInventory>();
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
    /// A battle: the manager (which fades out on its own object), the battle screen, the party of four, one of each
    /// class, made before the manager as its Awake starts setting up the board with them, and the ground.
    /// </summary>
    static void BuildBattle()
    {
        Character tank = Party("Tank", OtherGameDataController.CharacterType.Tank);
        Character dps1 = Party("DPS1", OtherGameDataController.CharacterType.Berzerker);
        Character dps2 = Party("DPS2", OtherGameDataController.CharacterType.Ranger);
        Character healer = Party("Healer", OtherGameDataController.CharacterType.Healer);
        Scene();
        BattleManager battle = Root<BattleManager>();
        battle.gameObject.AddComponent<Fading>();
        battle.Tank = tank;
        battle.DPS1 = dps1;
        battle.DPS2 = dps2;
        battle.Healer = healer;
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
        Root<BattleHotkeyManager>();
        // the floor the party stands on: the engage waits until each character is grounded
        new GameObject("Ground").AddComponent<BoxCollider2D>().size = new Vector2(1000f, 1f);
    }

    static void BuildBattleSuccess()
    {
        Scene();
        Root<BattleSuccessUIManager>().gameObject.AddComponent<Fading>();
    }

    /// <summary>
    /// The world map: its modals (hidden, as a shown one or the overlay blocks the door clicks) under the manager,
    /// which fades out on its own object, the escape key, one door per level, each opened by clearing the level
    /// before it, one per dungeon likewise, and Orra, Mevor and Edwin with their portals.
    /// </summary>
    static void BuildWorld()
    {
        Scene();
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
        world.gameObject.AddComponent<Fading>();
        world.ModalCanvas = Child(world.gameObject, "ModalCanvas");
        world.LevelModal = Child(world.ModalCanvas, "LevelModal").AddComponent<LevelDescriptionModalController>();
        world.LevelModal.gameObject.AddComponent<Fading>();
        // the modal's views, one shown at a time: hideAllViews hides each child of the parent view
        world.LevelModal.ParentView = Child(world.LevelModal.gameObject, "ParentView");
        world.LevelModal.EmptyView = Child(world.LevelModal.ParentView, "EmptyView");
        world.LevelModal.LootView = Child(world.LevelModal.ParentView, "LootView");
        world.LevelModal.ChaosView = Child(world.LevelModal.ParentView, "ChaosView");
        world.LevelModal.BossSkillView = Child(world.LevelModal.ParentView, "BossSkillView");
        world.DepthModal = Child(world.ModalCanvas, "DepthModal").AddComponent<DepthLevelDescriptionModal>();
        // the Infinite Corridor's tiers, which the modal shows from tier 3 on
        world.DepthModal.InfiniteLevelSelect = Child(world.DepthModal.gameObject, "InfiniteLevelSelect");
        world.DepthModal.InfiniteLevelSelect.AddComponent<DepthInfiniteLevelSelect>();
        world.DepthModal.InfiniteLevelSelect.SetActive(false);
        world.DepthAbandonWealthModal = Child(world.ModalCanvas, "DepthAbandonWealthModal").AddComponent<DepthAbandonWealthUIManager>();
        world.ModalDisabledOverlay = Child(world.gameObject, "ModalDisabledOverlay");
        world.hideAllModal();
        Root<WorldHotKeyManager>().modalCanvas = world.ModalCanvas;
        MessageModalUIManager.MMUIM.selectedModal = null;   // no message shows as the world opens
        void Door(string name, int id, int[] required, bool isDungeon)
        {
            LevelDoorUI door = new GameObject(name + id).AddComponent<LevelDoorUI>();
            door.levelId = id;
            door.isDungeon = isDungeon;
            if (isDungeon) door.requiredDungeonIds = required; else door.requiredLevelIds = required;
            door.modalContainer = world.ModalCanvas;
        }
        foreach (Level level in LevelDataController.LDM.levelData.Levels)
            Door("LevelDoor", level.Id, level.Id > 1 ? new int[] { level.Id - 1 } : new int[] { }, false);
        foreach (Dungeon dungeon in LevelDataController.LDM.levelData.Dungeons)
            Door("DungeonDoor", dungeon.Id, dungeon.Id > 1 ? new int[] { dungeon.Id - 1 } : new int[] { }, true);
        // the trio, each giving the quests whose fights their portal holds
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
        RectTransform Area(string name, float width) { RectTransform area = Child(groundFloor, name).AddComponent<RectTransform>(); area.sizeDelta = new Vector2(width, 200f); return area; }
        // a room's spot each, for the most rooms a floor rolls (seven), one card wide: RoomArea<n>/<card> names a room
        for (int i = 1; i <= 7; i++) floor.spawnAreaRTs.Add(Area("RoomArea" + i, 300f));
        floor.entranceSpawnRTs.Add(Area("EntranceArea", 300f));
        floor.exitSpawnRTs.Add(Area("ExitArea", 300f));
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

    // ---- helpers ----

    /// <summary>What every scene holds: its camera (Camera.main) and its dialog box, the text inside the box.</summary>
    static void Scene()
    {
        Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
        camera.tag = "MainCamera";
        camera.gameObject.AddComponent<CameraShaker>();   // the shakes CameraManager asks for
        DialogManager dialog = Root<DialogManager>();
        dialog.DialogCanvas = Child(dialog.gameObject, "DialogCanvas");
        dialog.DialogText = Child(dialog.DialogCanvas, "DialogText").AddComponent<Text>();
    }

    static Character Party(string name, OtherGameDataController.CharacterType type)
    {
        Character character = new GameObject(name).AddComponent<Character>();
        character.characterType = type;
        return character;
    }

    static GameObject View<T>(MenuUIManager menu, string name) where T : Component
    {
        GameObject view = Child(menu.MAIN_VIEW_CONTAINER, name);
        view.AddComponent<T>();
        view.SetActive(false);
        return view;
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
}
