/*
 * Rolls loot for the game: whether a material drops and how many, which material keys can drop,
 * randomly generated artifacts with their type, rarity, sprite, quality and attributes, and unique
 * artifact drops for depth rooms. Every roll follows one pattern: build a weighted table of item
 * and weight pairs from the nested table types, call ValidateTable, then PickLootDropItem. One
 * persistent instance is published in LTM at Awake and holds the sprite lists and the
 * type-to-sprite maps that the sprite lookups use. Level, dungeon, player and depth state are read
 * from other controllers at call time, so those must already be set up. An artifact roll runs in a
 * fixed order: type, rarity, sprite index, the new Artifact, quality, attribute count, then
 * attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LootTableManager : MonoBehaviour
{

    /// <summary>
    /// Weight out of 100 for the DROP entry in didMaterialDropByType; the NO_DROP entry gets the
    /// rest, so 77 gives a 77 to 23 split before any level penalty.
    /// </summary>
    public static float MAT_BASE_DROPNODROP_CHANCE = 77;
    /// <summary>
    /// Used in place of MAT_BASE_DROPNODROP_CHANCE when the material type is TAROTCARD.
    /// </summary>
    public static float TAROTCARD_BASE_DROPNODROP_CHANCE = 38;

    /// <summary>
    /// Weights for a CURRENCY drop of 1 to 5 units plus the level bonus in
    /// getMaterialDropAmountByType; together they sum to 99.
    /// </summary>
    public static float MAT_BASE_DROP_AMOUNT_WEIGHT_ONE = 40;
    public static float MAT_BASE_DROP_AMOUNT_WEIGHT_TWO = 28;
    public static float MAT_BASE_DROP_AMOUNT_WEIGHT_THREE = 17;
    public static float MAT_BASE_DROP_AMOUNT_WEIGHT_FOUR = 10;
    public static float MAT_BASE_DROP_AMOUNT_WEIGHT_FIVE = 4;

    public static float MAT_CARD_BASE_DROP_AMOUNT_WEIGHT_ONE = 45;
    public static float MAT_CARD_BASE_DROP_AMOUNT_WEIGHT_TWO = 28;
    public static float MAT_CARD_BASE_DROP_AMOUNT_WEIGHT_THREE = 17;
    public static float MAT_CARD_BASE_DROP_AMOUNT_WEIGHT_FOUR = 4;


    /// <summary>
    /// Weights for dropping 1, 2, 3 or 4 artifacts in rollREArtifactDropAmount; together they sum
    /// to 85.
    /// </summary>
    public static float ARTIFACT_BASE_DROP_AMOUNT_WEIGHT_ONE = 40;
    public static float ARTIFACT_BASE_DROP_AMOUNT_WEIGHT_TWO = 30;
    public static float ARTIFACT_BASE_DROP_AMOUNT_WEIGHT_THREE = 10;
    public static float ARTIFACT_BASE_DROP_AMOUNT_WEIGHT_FOUR = 5;

    /// <summary>
    /// Rarity weights read by rollArtifactDropRarity; that method enters only the uncommon, rare
    /// and epic weights into its table.
    /// </summary>
    public static float ARTIFACT_BASE_DROP_RARITY_WEIGHT_UNCOMMON = 50;
    public static float ARTIFACT_BASE_DROP_RARITY_WEIGHT_RARE = 30;
    public static float ARTIFACT_BASE_DROP_RARITY_WEIGHT_EPIC = 20;
    public static float ARTIFACT_BASE_DROP_RARITY_WEIGHT_LEGENDARY = 4;

    /// <summary>
    /// The single persistent instance, set in MakeThisTheOnlyGameManager; loadMap and both sprite
    /// lookups go through it rather than through this.
    /// </summary>
    public static LootTableManager LTM;

    /// <summary>
    /// Maps each of the ten rollable artifact types to its own sprite list; rollSpriteIndex and
    /// getSpriteFromSpriteIndex index into these lists, and a type missing from the map throws
    /// KeyNotFoundException.
    /// </summary>
    public Dictionary<Artifact.ArtifactType, List<Sprite>> artifactSpriteMap = new Dictionary<Artifact.ArtifactType, List<Sprite>>();
    /// <summary>
    /// Covers more types than artifactSpriteMap by letting several types share one list, for
    /// example HELM, PANTS, BOOT and GLOVE all use the body armor sprites here.
    /// </summary>
    public Dictionary<Artifact.ArtifactType, List<Sprite>> artifactSpriteMaskMap = new Dictionary<Artifact.ArtifactType, List<Sprite>>();

    /// <summary>
    /// These public lists are serialized by Unity, so their contents come from the scene or prefab;
    /// loadMap puts the same list objects into both maps, so the maps see any later change to them.
    /// </summary>
    public List<Sprite> A_AMULET_SPRITES = new List<Sprite>();
    public List<Sprite> A_RING_SPRITES = new List<Sprite>();
    public List<Sprite> ARM_BODY_ARMOR_SPRITES = new List<Sprite>();
    public List<Sprite> ARM_HELM_SPRITES = new List<Sprite>();
    public List<Sprite> ARM_PANTS_SPRITES = new List<Sprite>();
    public List<Sprite> ARM_SHIELD_SPRITES = new List<Sprite>();
    public List<Sprite> W_AXE_SPRITES = new List<Sprite>();
    public List<Sprite> W_BOW_SPRITES = new List<Sprite>();
    public List<Sprite> W_STAFF_SPRITES = new List<Sprite>();
    public List<Sprite> W_SWORD_SPRITES = new List<Sprite>();

    /// <summary>
    /// Inputs for TEST_rollArtifactByLevelId only.
    /// </summary>
    public Level.DifficultyData testDifficulty;
    public int testLevelId = 1;



    /// <summary>
    /// Runs the singleton setup and map building as soon as the component wakes, before any roll
    /// can use LTM.
    /// </summary>
    private void Awake()
    {
        MakeThisTheOnlyGameManager();
    }

    /// <summary>
    /// The first instance marks its GameObject to survive scene loads and becomes LTM; any later
    /// instance destroys its own GameObject.
    /// </summary>
    private void MakeThisTheOnlyGameManager()
    {
        if (LTM == null)
        {
            DontDestroyOnLoad(gameObject);
            LTM = this;
        }
        else if (LTM != this)
        {
            Destroy(gameObject);
        }

        // Runs in both branches; Unity carries out Destroy after the current update, so loadMap
        // still runs and rebuilds the maps of the surviving LTM instance from that instance's
        // lists.
        loadMap();

    }

    /// <summary>
    /// Builds fresh dictionaries each call and replaces both maps on LTM. Each type is added once
    /// per dictionary, so Add never meets a duplicate key.
    /// </summary>
    private void loadMap()
    {
        Dictionary<Artifact.ArtifactType, List<Sprite>> map = new Dictionary<Artifact.ArtifactType, List<Sprite>>();
        map.Add(Artifact.ArtifactType.AMULET, LTM.A_AMULET_SPRITES);
        map.Add(Artifact.ArtifactType.RING, LTM.A_RING_SPRITES);
        map.Add(Artifact.ArtifactType.BODYARMOR, LTM.ARM_BODY_ARMOR_SPRITES);
        map.Add(Artifact.ArtifactType.HELM, LTM.ARM_HELM_SPRITES);
        map.Add(Artifact.ArtifactType.PANTS, LTM.ARM_PANTS_SPRITES);
        map.Add(Artifact.ArtifactType.SHIELD, LTM.ARM_SHIELD_SPRITES);
        map.Add(Artifact.ArtifactType.AXE, LTM.W_AXE_SPRITES);
        map.Add(Artifact.ArtifactType.BOW, LTM.W_BOW_SPRITES);
        map.Add(Artifact.ArtifactType.STAFF, LTM.W_STAFF_SPRITES);
        map.Add(Artifact.ArtifactType.SWORD, LTM.W_SWORD_SPRITES);
        LTM.artifactSpriteMap = map;

        // The mask map reuses the same ten lists, so an index rolled for one type is only known to
        // fit another type when both point at the same list.
        map = new Dictionary<Artifact.ArtifactType, List<Sprite>>();
        map.Add(Artifact.ArtifactType.AMULET, LTM.A_AMULET_SPRITES);
        map.Add(Artifact.ArtifactType.RELIC, LTM.A_AMULET_SPRITES);
        map.Add(Artifact.ArtifactType.ARROW, LTM.A_AMULET_SPRITES);
        map.Add(Artifact.ArtifactType.RING, LTM.A_RING_SPRITES);
        map.Add(Artifact.ArtifactType.TRINKET, LTM.A_RING_SPRITES);
        map.Add(Artifact.ArtifactType.BOW, LTM.W_BOW_SPRITES);
        map.Add(Artifact.ArtifactType.AXE, LTM.W_AXE_SPRITES);
        map.Add(Artifact.ArtifactType.HAMMER, LTM.W_AXE_SPRITES);
        map.Add(Artifact.ArtifactType.BELT, LTM.ARM_BODY_ARMOR_SPRITES);
        map.Add(Artifact.ArtifactType.BODYARMOR, LTM.ARM_BODY_ARMOR_SPRITES);
        map.Add(Artifact.ArtifactType.BOOT, LTM.ARM_BODY_ARMOR_SPRITES);
        map.Add(Artifact.ArtifactType.GLOVE, LTM.ARM_BODY_ARMOR_SPRITES);
        map.Add(Artifact.ArtifactType.HELM, LTM.ARM_BODY_ARMOR_SPRITES);
        map.Add(Artifact.ArtifactType.PANTS, LTM.ARM_BODY_ARMOR_SPRITES);
        map.Add(Artifact.ArtifactType.CLAW, LTM.W_SWORD_SPRITES);
        map.Add(Artifact.ArtifactType.SWORD, LTM.W_SWORD_SPRITES);
        map.Add(Artifact.ArtifactType.SHIELD, LTM.ARM_SHIELD_SPRITES);
        map.Add(Artifact.ArtifactType.STAFF, LTM.W_STAFF_SPRITES);
        map.Add(Artifact.ArtifactType.DAGGER, LTM.W_STAFF_SPRITES);
        map.Add(Artifact.ArtifactType.WAND, LTM.W_STAFF_SPRITES);
        LTM.artifactSpriteMaskMap = map;
    }

    /// <summary>
    /// Returns the base drop weight out of 100: 38 for TAROTCARD and 77 for every other type.
    /// </summary>
    public float getMaterialDropNoDropChanceByType(StackableMaterial.MaterialType materialType)
    {
        if (materialType == StackableMaterial.MaterialType.TAROTCARD)
        {
            return TAROTCARD_BASE_DROPNODROP_CHANCE;
        }
        return MAT_BASE_DROPNODROP_CHANCE;
    }

    /// <summary>
    /// Rolls a single DROP or NO_DROP from a two-entry table whose weights sum to 100, lowering the
    /// drop weight when the player outlevels the content. With isDungeon the dungeon's suggested
    /// level is compared, otherwise the current level at the selected difficulty. A non-dungeon HoK
    /// level skips the penalty and keeps the multiplier at 1.
    /// </summary>
    public bool didMaterialDropByType(StackableMaterial.MaterialType materialType, bool isDungeon = false)
    {
        var levelMultiplier = 1f;

        if (!LevelDataController.LDM.CurrentLevel.isHoK || isDungeon)
        {
            var pLevel = PlayerDataController.PDM.currentPlayerData.currentLevel;

            var clevel = 0;
            if (isDungeon)
            {
                clevel = LevelDataController.LDM.CurrentDungeon.suggestedLevel;
            }
            else
            {
                clevel = LevelDataController.LDM.CurrentLevel.Difficulties[
                    (int)LevelDataController.LDM.currentSelectedDifficulty
                ].suggestedLevel;
            }

            // Player level is capped at 68 before the gap is taken, so levels above 68 are
            // penalized the same as 68.
            if (pLevel > 68) pLevel = 68;

            // Worked example: player 50, content 40, gap 10, multiplier 1 - 10/20 = 0.5, so the
            // weights become 38.5 DROP and 61.5 NO_DROP. A gap of 5 or less keeps 1, a gap of 6
            // gives 0.7, a gap of 19 gives 0.05, and from 20 up the multiplier drops to 0.001.
            var factor = pLevel - clevel;
            if (factor >= 20)
            {
                levelMultiplier = 0.001f;
            }
            else if (factor > 5)
            {
                levelMultiplier = 1 - (factor / 20f);
            }
        }

        // The NO_DROP weight is taken as 100 minus this value, so the two weights always sum to
        // 100 whatever the multiplier.
        var dropNoDropChance = getMaterialDropNoDropChanceByType(materialType) * levelMultiplier;
        LootTableManager.MaterialLootDropItem dropItem = new LootTableManager.MaterialLootDropItem();
        dropItem.item = "DROP";
        dropItem.probabilityWeight = dropNoDropChance;

        LootTableManager.MaterialLootDropItem noDropItem = new LootTableManager.MaterialLootDropItem();
        noDropItem.item = "NO_DROP";
        noDropItem.probabilityWeight = 100 - dropNoDropChance;

        LootTableManager.MaterialLootDropTable dropTable = new LootTableManager.MaterialLootDropTable();
        dropTable.lootDropItems.Add(dropItem);
        dropTable.lootDropItems.Add(noDropItem);

        dropTable.ValidateTable();
        LootTableManager.MaterialLootDropItem pickedItem = dropTable.PickLootDropItem();

        return (pickedItem.item == "DROP");
    }

    /// <summary>
    /// Returns the rolled amount scaled by the global quantity multiplier and rounded. At a dark
    /// altar the bonus is floor + 1, otherwise it is monsterlevel / 4 rounded. For example, monster
    /// level 13 gives 3.25, which rounds to 3, so the five entries are 4 to 8 with weights 40, 28,
    /// 17, 10 and 4.
    /// </summary>
    public int getMaterialDropAmountByType(StackableMaterial.MaterialType materialType, bool isDarkAltar = false, int darkAlterFloor = 1, int monsterlevel = 1)
    {
        var dropTable = new LootTableManager.MaterialLootDropAmountTable();

        // Mathf.RoundToInt rounds halves to the even number, so monster level 10 gives 2.5 and a
        // bonus of 2, not 3.
        var levelBonusMat = isDarkAltar ? (darkAlterFloor + 1) : Mathf.RoundToInt(monsterlevel / 4f);

        // Only the CURRENCY type fills the table. Any other type reaches PickLootDropItem with an empty
        // table.
        if (materialType == StackableMaterial.MaterialType.CURRENCY)
        {
            LootTableManager.MaterialLootDropAmountItem dropAmountItemOne = new LootTableManager.MaterialLootDropAmountItem();
            dropAmountItemOne.item = Mathf.RoundToInt(1 + levelBonusMat);
            dropAmountItemOne.probabilityWeight = MAT_BASE_DROP_AMOUNT_WEIGHT_ONE;

            LootTableManager.MaterialLootDropAmountItem dropAmountItemTwo = new LootTableManager.MaterialLootDropAmountItem();
            dropAmountItemTwo.item = Mathf.RoundToInt(2 + levelBonusMat);
            dropAmountItemTwo.probabilityWeight = MAT_BASE_DROP_AMOUNT_WEIGHT_TWO;

            LootTableManager.MaterialLootDropAmountItem dropAmountItemThree = new LootTableManager.MaterialLootDropAmountItem();
            dropAmountItemThree.item = Mathf.RoundToInt(3 + levelBonusMat);
            dropAmountItemThree.probabilityWeight = MAT_BASE_DROP_AMOUNT_WEIGHT_THREE;

            LootTableManager.MaterialLootDropAmountItem dropAmountItemFour = new LootTableManager.MaterialLootDropAmountItem();
            dropAmountItemFour.item = Mathf.RoundToInt(4 + levelBonusMat);
            dropAmountItemFour.probabilityWeight = MAT_BASE_DROP_AMOUNT_WEIGHT_FOUR;

            LootTableManager.MaterialLootDropAmountItem dropAmountItemFive = new LootTableManager.MaterialLootDropAmountItem();
            dropAmountItemFive.item = Mathf.RoundToInt(5 + levelBonusMat);
            dropAmountItemFive.probabilityWeight = MAT_BASE_DROP_AMOUNT_WEIGHT_FIVE;

            dropTable.lootDropItems.Add(dropAmountItemOne);
            dropTable.lootDropItems.Add(dropAmountItemTwo);
            dropTable.lootDropItems.Add(dropAmountItemThree);
            dropTable.lootDropItems.Add(dropAmountItemFour);
            dropTable.lootDropItems.Add(dropAmountItemFive);
        }


        dropTable.ValidateTable();

        // The picked amount is multiplied before rounding, so with a multiplier of 1.5 a roll of 5
        // becomes 7.5 and rounds to 8.
        var chosenAmount = Mathf.RoundToInt(dropTable.PickLootDropItem().item * OtherGameDataController.matDropQuantityMulti);

        return chosenAmount;
    }

    /// <summary>
    /// Returns an unvalidated table of droppable material keys weighted by each material's
    /// dropWeight. A material qualifies when its inclusive monster level range contains the
    /// reference level: the player's level at a dark altar, the dungeon's suggested level in a
    /// dungeon, otherwise the current level's suggested level at the selected difficulty.
    /// </summary>
    public LootTableManager.MaterialLootDropTable buildMaterialLootDropTableByLevel(bool isDungeon, bool isDarkAltar = false)
    {
        var allMaterialConatiners = MaterialDataController.MATDM.materialData.Materials.Where(mat => mat.isDroppable).ToList();

        // Eligible materials are first gathered here and only then turned into table entries in
        // the second loop.
        List<StackableMaterial> validEncounterContainers = new List<StackableMaterial>();

        LootTableManager.MaterialLootDropTable dropTable = new LootTableManager.MaterialLootDropTable();

        foreach (var container in allMaterialConatiners)
        {
            var eligible = true;
            if (isDarkAltar)
            {
                eligible = container.monsterLevelMIN <= PlayerDataController.PDM.currentPlayerData.currentLevel && container.monsterLevelMAX >= PlayerDataController.PDM.currentPlayerData.currentLevel;
            }
            else if (isDungeon)
            {
                eligible = container.monsterLevelMIN <= LevelDataController.LDM.CurrentDungeon.suggestedLevel &&
                            container.monsterLevelMAX >= LevelDataController.LDM.CurrentDungeon.suggestedLevel;
            }
            else
            {
                eligible = container.monsterLevelMIN <= LevelDataController.LDM.CurrentLevel.Difficulties[
                            (int)LevelDataController.LDM.currentSelectedDifficulty
                            ].suggestedLevel &&
                            container.monsterLevelMAX >= LevelDataController.LDM.CurrentLevel.Difficulties[
                            (int)LevelDataController.LDM.currentSelectedDifficulty
                            ].suggestedLevel;
            }


            // This check replaces the level-range result entirely: a HoK-only material is eligible
            // exactly when this is not a dungeon and the current level is HoK, whatever its level
            // range is.
            if (container.onlyDropsInHoK)
            {
                eligible = !isDungeon && LevelDataController.LDM.CurrentLevel.isHoK;
            }

            if (eligible)
            {
                validEncounterContainers.Add(container);
            }

        }

        foreach (var validMatContaienr in validEncounterContainers)
        {
            LootTableManager.MaterialLootDropItem matDropItem = new LootTableManager.MaterialLootDropItem();
            matDropItem.item = validMatContaienr.Key;
            matDropItem.probabilityWeight = validMatContaienr.dropWeight;
            dropTable.lootDropItems.Add(matDropItem);
        }

        return dropTable;
    }

    /// <summary>
    /// Like buildMaterialLootDropTableByLevel but uses the given monster level as the reference and
    /// does not apply the HoK-only rule. Both range ends are inclusive: a material with range 10 to
    /// 20 matches monster levels 10 through 20.
    /// </summary>
    public LootTableManager.MaterialLootDropTable buildTotalMaterialLootDropTableByMonsterLevel(int monsterLevel)
    {
        var allMaterialConatiners = MaterialDataController.MATDM.materialData.Materials.Where(mat => mat.isDroppable && monsterLevel >= mat.monsterLevelMIN && monsterLevel <= mat.monsterLevelMAX).ToList();

        LootTableManager.MaterialLootDropTable dropTable = new LootTableManager.MaterialLootDropTable();

        foreach (var validMatContaienr in allMaterialConatiners)
        {
            LootTableManager.MaterialLootDropItem matDropItem = new LootTableManager.MaterialLootDropItem();
            matDropItem.item = validMatContaienr.Key;
            matDropItem.probabilityWeight = validMatContaienr.dropWeight;
            dropTable.lootDropItems.Add(matDropItem);
        }

        return dropTable;
    }

    /// <summary>
    /// Rolls a count of 1 to 4 and then builds that many artifacts. Each one gets a base type from
    /// rollArtifact, a rarity, a sprite index, a quality from minQuality to maxQuality inclusive,
    /// and attributes from rollAttributesByLevel using a tier table chosen for the level, dungeon
    /// or depth room.
    /// </summary>
    public List<Artifact> rollArtifactByLevelId(int levelId, Level.DifficultyData difficulty, int minQuality = 1, int maxQuality = 10, bool isDungeon = false)
    {

        // roll of amount
        var dropNumOfArtifact = rollREArtifactDropAmount();
        Debug.Log("ROLLED "+dropNumOfArtifact);


        // Outside dungeons, levels 1 and 2 on Normal difficulty give no artifacts at all; the
        // amount is still rolled and logged first.
        if (!isDungeon)
        {
            if (difficulty == Level.DifficultyData.Normal)
            {
                if(levelId == 1 || levelId == 2)
                {
                    dropNumOfArtifact = 0;
                }
            }
        }

        List<Artifact> droppedArtifacts = new List<Artifact>();

        for (var i = 0; i < dropNumOfArtifact; i++)
        {

            var dropType = rollArtifact();
            Debug.Log("TYPE " + dropType.Type);

            // roll rarity
            var dropRarity = rollArtifactDropRarity();
            Debug.Log("RARITY " + dropRarity);

            // roll sprite
            var spriteIndex = rollSpriteIndex(dropType.Type);

            // A new Artifact is built from the picked type artifact, and rarity, sprite and
            // attributes are set on the new object, not on the picked one.
            var artifactClone = new Artifact(dropType);

            artifactClone.Rarity = dropRarity;
            artifactClone.spriteIndex = spriteIndex;

            // build attributes
            var quality = UnityEngine.Random.Range(minQuality, maxQuality + 1);
            // The count depends on rarity, difficulty, zone, dungeon and depth state; see
            // getNumOfAttrByLevelAndRarity.
            var numOfRollAttributes = getNumOfAttrByLevelAndRarity(levelId, difficulty, artifactClone.Rarity);

            var rolledAttrs = rollAttributesByLevel(artifactClone, levelId, difficulty, numOfRollAttributes, quality, isDungeon);

            // Rolled attributes are held on the artifact in tempRolledSavedAttributes rather than
            // returned separately.
            artifactClone.tempRolledSavedAttributes = rolledAttrs;
            droppedArtifacts.Add(artifactClone);



        }

        return droppedArtifacts;
    }

    /// <summary>
    /// Builds exactly amount artifacts from caller-supplied settings instead of level data. The
    /// type pool can be limited to weapons, armor or accessories, and the attribute count is rolled
    /// between the given bounds plus a rarity bonus. The given tier table, monster level and cursed
    /// flag go on to rollAttributesModular.
    /// </summary>
    public List<Artifact> rollArtifactModular(int amount, AttributeTierTable tierTable, int monsterLevel = 1, int numOfAttributesMin = 1, int numOfAttributesMax = 1, int minQuality = 1, int maxQuality = 10, bool isDungeon = false, bool hasWeapon = true, bool hasArmor = true, bool hasAccessory = true, bool isCursed = false)
    {
        List<Artifact> droppedArtifacts = new List<Artifact>();

        for (var i = 0; i < amount; i++)
        {
            // roll type
            var dropType = rollArtifact(hasWeapon, hasArmor, hasAccessory);

            // roll rarity
            var dropRarity = rollArtifactDropRarity();

            // roll sprite
            var spriteIndex = rollSpriteIndex(dropType.Type);

            var artifactClone = new Artifact(dropType);

            artifactClone.Rarity = dropRarity;
            artifactClone.spriteIndex = spriteIndex;

            // build attributes
            var quality = UnityEngine.Random.Range(minQuality, maxQuality + 1);
            var numOfRollAttributes = getNumOfAttrByRarity(dropRarity, numOfAttributesMin, numOfAttributesMax);

            var rolledAttrs = rollAttributesModular(artifactClone, tierTable, monsterLevel, numOfRollAttributes, quality, isCursed);



            artifactClone.tempRolledSavedAttributes = rolledAttrs;

            droppedArtifacts.Add(artifactClone);

        }
        return droppedArtifacts;
    }

    /// <summary>
    /// Looks up the list through LTM's artifactSpriteMap, so the index should come from
    /// rollSpriteIndex for the same type; an out-of-range index throws ArgumentOutOfRangeException.
    /// </summary>
    public Sprite getSpriteFromSpriteIndex(Artifact.ArtifactType type, int index)
    {
        var list = LootTableManager.LTM.artifactSpriteMap[type];
        return list[index];
    }

    /// <summary>
    /// Uses artifactSpriteMaskMap, which also has entries for types such as RELIC, WAND and BELT
    /// that artifactSpriteMap lacks.
    /// </summary>
    public Sprite getMaskedSpriteFromSpriteIndex(Artifact.ArtifactType type, int index)
    {
        var list = LootTableManager.LTM.artifactSpriteMaskMap[type];
        return list[index];
    }

    /// <summary>
    /// Maps attribute tiers 4 to 10 onto item levels 3, 4, 4, 5, 6, 7 and 8; any other value, such
    /// as tiers 1 to 3 or the depth tiers 11 to 13, is returned unchanged.
    /// </summary>
    public int getItemLevelByAttribteTier(int attributeTier)
    {
        if (attributeTier == 4)
        {
            return 3;
        }
        else if (attributeTier == 5)
        {
            return 4;
        }
        else if (attributeTier == 6)
        {
            return 4;
        }
        else if (attributeTier == 7)
        {
            return 5;
        }
        else if (attributeTier == 8)
        {
            return 6;
        }
        else if (attributeTier == 9)
        {
            return 7;
        }
        else if (attributeTier == 10)
        {
            return 8;
        }

        return attributeTier;
    }

    /// <summary>
    /// Rolls with testLevelId and testDifficulty and discards the result; only the debug log output
    /// of rollArtifactByLevelId shows what was rolled.
    /// </summary>
    public void TEST_rollArtifactByLevelId()
    {
        rollArtifactByLevelId(testLevelId, testDifficulty);
    }




    // HOK LOOT ROLL

    public int rollREArtifactDropAmount()
    {
        // Four fixed entries, 1 to 4 artifacts, weighted 40, 30, 10 and 5; with a total of 85, a
        // single artifact is the most heavily weighted result.
        LootTableManager.ArtifactLootDropAmountTable dropTable = new LootTableManager.ArtifactLootDropAmountTable();

        LootTableManager.ArtifactLootDropAmountItem dropAmountItemOne = new LootTableManager.ArtifactLootDropAmountItem();
        dropAmountItemOne.item = 1;
        dropAmountItemOne.probabilityWeight = ARTIFACT_BASE_DROP_AMOUNT_WEIGHT_ONE;

        LootTableManager.ArtifactLootDropAmountItem dropAmountItemTwo = new LootTableManager.ArtifactLootDropAmountItem();
        dropAmountItemTwo.item = 2;
        dropAmountItemTwo.probabilityWeight = ARTIFACT_BASE_DROP_AMOUNT_WEIGHT_TWO;

        LootTableManager.ArtifactLootDropAmountItem dropAmountItemThree = new LootTableManager.ArtifactLootDropAmountItem();
        dropAmountItemThree.item = 3;
        dropAmountItemThree.probabilityWeight = ARTIFACT_BASE_DROP_AMOUNT_WEIGHT_THREE;

        LootTableManager.ArtifactLootDropAmountItem dropAmountItemFour = new LootTableManager.ArtifactLootDropAmountItem();
        dropAmountItemFour.item = 4;
        dropAmountItemFour.probabilityWeight = ARTIFACT_BASE_DROP_AMOUNT_WEIGHT_FOUR;

        dropTable.lootDropItems.Add(dropAmountItemOne);
        dropTable.lootDropItems.Add(dropAmountItemTwo);
        dropTable.lootDropItems.Add(dropAmountItemThree);
        dropTable.lootDropItems.Add(dropAmountItemFour);

        dropTable.ValidateTable();

        var chosenAmount = dropTable.PickLootDropItem().item;

        return chosenAmount;
    }

    /// <summary>
    /// Static, so it can be called without the instance. Only Uncommon, Rare and Epic go into the
    /// table, with weights 50, 30 and 20, so this roll returns one of those three.
    /// </summary>
    public static Artifact.RarityType rollArtifactDropRarity()
    {

        LootTableManager.ArtifactLootDropRarityTable dropTable = new LootTableManager.ArtifactLootDropRarityTable();

        LootTableManager.ArtifactLootDropRarityItem dropRarityItemOne = new LootTableManager.ArtifactLootDropRarityItem();
        dropRarityItemOne.item = Artifact.RarityType.Uncommon;
        dropRarityItemOne.probabilityWeight = ARTIFACT_BASE_DROP_RARITY_WEIGHT_UNCOMMON;

        LootTableManager.ArtifactLootDropRarityItem dropRarityItemTwo = new LootTableManager.ArtifactLootDropRarityItem();
        dropRarityItemTwo.item = Artifact.RarityType.Rare;
        dropRarityItemTwo.probabilityWeight = ARTIFACT_BASE_DROP_RARITY_WEIGHT_RARE;

        LootTableManager.ArtifactLootDropRarityItem dropRarityItemThree = new LootTableManager.ArtifactLootDropRarityItem();
        dropRarityItemThree.item = Artifact.RarityType.Epic;
        dropRarityItemThree.probabilityWeight = ARTIFACT_BASE_DROP_RARITY_WEIGHT_EPIC;

        dropTable.lootDropItems.Add(dropRarityItemOne);
        dropTable.lootDropItems.Add(dropRarityItemTwo);
        dropTable.lootDropItems.Add(dropRarityItemThree);

        dropTable.ValidateTable();

        var chosenAmount = dropTable.PickLootDropItem().item;

        return chosenAmount;
    }

    /// <summary>
    /// Builds an equal-weight table of base artifacts, one entry per enum value that resolves to a
    /// non-null artifact, and returns the picked base artifact itself; callers construct a new
    /// Artifact from it. hasAccessory gates AMULET and RING, hasArmor gates BODYARMOR, HELM, PANTS
    /// and SHIELD, and hasWeapon gates AXE, BOW, STAFF and SWORD.
    /// </summary>
    public Artifact rollArtifact(bool hasWeapon = true, bool hasArmor = true, bool hasAccessory = true)
    {

        LootTableManager.ArtifactTypeTable dropTable = new LootTableManager.ArtifactTypeTable();

        foreach (Artifact.ArtifactType type in Enum.GetValues(typeof(Artifact.ArtifactType)))
        {
            // Every enum value starts with this empty-key lookup; only the ten rollable types with
            // their category enabled switch to a ROLLED_ key below, and every other value keeps
            // this result.
            var targetArtifact = ArtifactDataController.ADM.getArtifactByKey(string.Empty);
            if (type == Artifact.ArtifactType.AMULET && hasAccessory)
            {
                targetArtifact = ArtifactDataController.ADM.getArtifactByKey("ROLLED_AMULET");
            }
            else if (type == Artifact.ArtifactType.RING && hasAccessory)
            {
                targetArtifact = ArtifactDataController.ADM.getArtifactByKey("ROLLED_RING");
            }
            else if (type == Artifact.ArtifactType.BODYARMOR && hasArmor)
            {
                targetArtifact = ArtifactDataController.ADM.getArtifactByKey("ROLLED_BODY_ARMOR");
            }
            else if (type == Artifact.ArtifactType.HELM && hasArmor)
            {
                targetArtifact = ArtifactDataController.ADM.getArtifactByKey("ROLLED_HELM");
            }
            else if (type == Artifact.ArtifactType.PANTS && hasArmor)
            {
                targetArtifact = ArtifactDataController.ADM.getArtifactByKey("ROLLED_PANTS");
            }
            else if (type == Artifact.ArtifactType.SHIELD && hasArmor)
            {
                targetArtifact = ArtifactDataController.ADM.getArtifactByKey("ROLLED_SHIELD");
            }
            else if (type == Artifact.ArtifactType.AXE && hasWeapon)
            {
                targetArtifact = ArtifactDataController.ADM.getArtifactByKey("ROLLED_AXE");
            }
            else if (type == Artifact.ArtifactType.BOW && hasWeapon)
            {
                targetArtifact = ArtifactDataController.ADM.getArtifactByKey("ROLLED_BOW");
            }
            else if (type == Artifact.ArtifactType.STAFF && hasWeapon)
            {
                targetArtifact = ArtifactDataController.ADM.getArtifactByKey("ROLLED_STAFF");
            }
            else if (type == Artifact.ArtifactType.SWORD && hasWeapon)
            {
                targetArtifact = ArtifactDataController.ADM.getArtifactByKey("ROLLED_SWORD");
            }

            // Only non-null results become entries, each with the same weight of 10, so every
            // entry has an equal share.
            if (targetArtifact != null)
            {
                LootTableManager.ArtifactTypeItem item = new LootTableManager.ArtifactTypeItem();
                item.item = targetArtifact;
                item.probabilityWeight = 10;
                dropTable.lootDropItems.Add(item);
            }

        }


        dropTable.ValidateTable();

        var chosenAmount = dropTable.PickLootDropItem().item;

        return chosenAmount;
    }

    /// <summary>
    /// Returns a random index from 0 to Count - 1 of the type's list in artifactSpriteMap, since
    /// System.Random.Next excludes its upper bound. An empty list gives 0. A new Random is made on
    /// each call, seeded by the default constructor.
    /// </summary>
    public int rollSpriteIndex(Artifact.ArtifactType type)
    {
        var list = artifactSpriteMap[type];
        System.Random random = new System.Random();
        int random_index = random.Next(0, list.Count);
        return random_index;

    }

    /// <summary>
    /// Same as rollSpriteIndex but sized against the list in artifactSpriteMaskMap.
    /// </summary>
    public int rollSpriteMaskIndex(Artifact.ArtifactType type)
    {
        var list = artifactSpriteMaskMap[type];
        System.Random random = new System.Random();
        int random_index = random.Next(0, list.Count);
        return random_index;
    }

    /// <summary>
    /// Chooses the tier table and the monster level used to filter the pools by where the drop
    /// happens, picks the attribute pools by rarity, then delegates to rollAttributesByPools. A
    /// dungeon uses the dungeon found by levelId. Otherwise the current level is used: a depth room
    /// takes its table from the current depth tier and boss flag, and any other level takes the
    /// main boss's weights for the given difficulty.
    /// </summary>
    public List<ArtifactSaveAttribute> rollAttributesByLevel(Artifact artifact, int levelId, Level.DifficultyData difficulty, int numOfRoll = 3, int quality = 10, bool isDungeon = false)
    {

        // check rarity
        // get tier table
        // pool list & weight
        // -> free pick pool {pick, block, unblock}
        // limited pick pool {pick, block, unblock}
        // max pick pool {pick, block, unblock}
        //    - maxpick based on numOfRoll
        List<ArtifactSaveAttribute> rollAttributes = new List<ArtifactSaveAttribute>();

        var tierTable = new AttributeTierTable();

        int levelTargetSubtitution = 1;
        if(isDungeon == true)
        {
            var dungeon = LevelDataController.LDM.getDungeonbyId(levelId);
            levelTargetSubtitution = dungeon.suggestedLevel;
            tierTable = getAttributeTierTableByDungeonLevel(levelId);
            
        }
        else
        {
            var level = LevelDataController.LDM.CurrentLevel;


            levelTargetSubtitution = level.Difficulties[
                        (int)difficulty
                        ].suggestedLevel;

            if (level.isDepthRoom)
            {
                tierTable = getDepthAttributeTierTableByLevel(
                    DepthDataManager.currentDepth.currentTier,
                    DepthDataManager.currentDepth.currentRoom.isBoss
                    );
            }
            else
            {
                tierTable = getAttributeTierTableByLevel(level, difficulty);
            }
        }
        



        // Rare artifacts use the RareArtifact pools; every other rarity, including Uncommon, uses
        // the EpicArtifact pools.
        var freeAttrPool = artifact.getRarity() == Artifact.RarityType.Rare ? RareArtifact.get_FREE_PICK_POOL_ByArifactType(artifact.Type) : EpicArtifact.get_FREE_PICK_POOL_ByArifactType(artifact.Type);

        var guarenteedLimitAttrPool = artifact.getRarity() == Artifact.RarityType.Rare ? RareArtifact.get_LIMIT_PICK_POOL_ByArifactType(artifact.Type) : EpicArtifact.get_LIMIT_PICK_POOL_ByArifactType(artifact.Type);
        var maxAttrPool = artifact.getRarity() == Artifact.RarityType.Rare ? RareArtifact.get_MAX_PICK_POOL_ByArifactType(artifact.Type) : EpicArtifact.get_MAX_PICK_POOL_ByArifactType(artifact.Type);
        var stapleAttributeTypePools = artifact.getRarity() == Artifact.RarityType.Rare ? RareArtifact.get_STAPLE_PICK_POOL_ByArifactType(artifact.Type) : EpicArtifact.get_STAPLE_PICK_POOL_ByArifactType(artifact.Type);

        // Number of picks guaranteed from the limited pool: one for most types, none for AMULET
        // and RING.
        int numOfTalentStat = 1;
        if (artifact.Type == Artifact.ArtifactType.AMULET || artifact.Type == Artifact.ArtifactType.RING)
        {
            numOfTalentStat = 0;
        }

        // numOfRoll / 2 is integer division before rounding, so 5 rolls allow 2 max-pool picks, 4
        // allow 2 and 3 allow 1. No cursed flag is passed here, so this path never adds a cursed
        // attribute.
        rollAttributes = rollAttributesByPools(numOfRoll, artifact, tierTable, freeAttrPool, guarenteedLimitAttrPool, numOfTalentStat, maxAttrPool, Mathf.RoundToInt(numOfRoll / 2), stapleAttributeTypePools, levelTargetSubtitution, quality);


        return rollAttributes;
    }

    /// <summary>
    /// Same pool selection as rollAttributesByLevel, but the tier table and monster level come from
    /// the caller, rarity is read through saveInfo when given, and isCursed is passed on so a
    /// cursed attribute can be added.
    /// </summary>
    public List<ArtifactSaveAttribute> rollAttributesModular(Artifact artifact, AttributeTierTable tierTable, int monsterLevel = 1, int numOfRoll = 3, int quality = 10, bool isCursed = false, ArtifactSaveInfo saveInfo = null)
    {

        // modular - input min/max numOfRoll based on rarity
        List<ArtifactSaveAttribute> rollAttributes = new List<ArtifactSaveAttribute>();

        // input pool list & weight
        // -> free pick pool {pick, block, unblock}
        // limited pick pool {pick, block, unblock}
        // max pick pool {pick, block, unblock}
        //    - maxpick based on numOfRoll

        var freeAttrPool = artifact.getRarity(saveInfo) == Artifact.RarityType.Rare ? RareArtifact.get_FREE_PICK_POOL_ByArifactType(artifact.Type) : EpicArtifact.get_FREE_PICK_POOL_ByArifactType(artifact.Type);

        var guarenteedLimitAttrPool = artifact.getRarity(saveInfo) == Artifact.RarityType.Rare ? RareArtifact.get_LIMIT_PICK_POOL_ByArifactType(artifact.Type) : EpicArtifact.get_LIMIT_PICK_POOL_ByArifactType(artifact.Type);
        var maxAttrPool = artifact.getRarity(saveInfo) == Artifact.RarityType.Rare ? RareArtifact.get_MAX_PICK_POOL_ByArifactType(artifact.Type) : EpicArtifact.get_MAX_PICK_POOL_ByArifactType(artifact.Type);
        var stapleAttributeTypePools = artifact.getRarity(saveInfo) == Artifact.RarityType.Rare ? RareArtifact.get_STAPLE_PICK_POOL_ByArifactType(artifact.Type) : EpicArtifact.get_STAPLE_PICK_POOL_ByArifactType(artifact.Type);

        int numOfTalentStat = 1;
        if (artifact.Type == Artifact.ArtifactType.AMULET || artifact.Type == Artifact.ArtifactType.RING)
        {
            numOfTalentStat = 0;
        }

        rollAttributes = rollAttributesByPools(numOfRoll, artifact, tierTable, freeAttrPool, guarenteedLimitAttrPool, numOfTalentStat, maxAttrPool, Mathf.RoundToInt(numOfRoll / 2), stapleAttributeTypePools, monsterLevel, quality, isCursed);

        return rollAttributes;
    }



    // Number of Attributes



    private int getNumOfAttrByLevelAndRarity(int currentLevelId, Level.DifficultyData difficulty, Artifact.RarityType rarity)
    {

        var totalNumOfAttr = 2;
        if (rarity == Artifact.RarityType.Rare)
        {
            totalNumOfAttr = 3;
        }
        else if (rarity == Artifact.RarityType.Epic)
        {
            totalNumOfAttr = 4;
        }

        if (difficulty == Level.DifficultyData.Insane)
        {
            totalNumOfAttr++;

        }

        var level = LevelDataController.LDM.CurrentLevel;

        if (level.Zone == 2)
        {
            totalNumOfAttr++;
        }
        else if (level.Zone == 3)
        {
            totalNumOfAttr++;
            totalNumOfAttr++;
        }
        else if (level.Zone >= 4)
        {
            totalNumOfAttr++;
            totalNumOfAttr++;
            totalNumOfAttr++;
        }

        // A dungeon counts only when one is set and its Id is not 0; ids 1 to 5 add 1, 2, 3, 3 and
        // 4, and any other id adds nothing.
        var isInDungeon = LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0;
        if (isInDungeon)
        {
            if (LevelDataController.LDM.CurrentDungeon.Id == 1)
            {
                totalNumOfAttr += 1;
            }
            else if (LevelDataController.LDM.CurrentDungeon.Id == 2)
            {
                totalNumOfAttr += 2;
            }
            else if (LevelDataController.LDM.CurrentDungeon.Id == 3)
            {
                totalNumOfAttr += 3;
            }
            else if (LevelDataController.LDM.CurrentDungeon.Id == 4)
            {
                totalNumOfAttr += 3;
            }
            else if (LevelDataController.LDM.CurrentDungeon.Id == 5)
            {
                totalNumOfAttr += 4;
            }
        }

        // In a depth room everything above is replaced by the depth roll, which gives 5 to 8
        // depending on rarity.
        if (level.isDepthRoom)
        {
            totalNumOfAttr = rollDepthRENumOfAttributes(rarity);
        }


        return totalNumOfAttr;
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound and returns min when min equals
    /// max, so the defaults of 1 and 1 always give 1. With 2 and 4 the base is 2 or 3, and an Epic
    /// adds 2 to make 4 or 5.
    /// </summary>
    private int getNumOfAttrByRarity(Artifact.RarityType rarity, int numOfAttributesMin, int numOfAttributesMax)
    {

        var totalNumOfAttr = UnityEngine.Random.Range(numOfAttributesMin, numOfAttributesMax);
        if (rarity == Artifact.RarityType.Rare)
        {
            totalNumOfAttr += 1;
        }
        else if (rarity == Artifact.RarityType.Epic)
        {
            totalNumOfAttr += 2;
        }

        return totalNumOfAttr;
    }





    // Level to Tier Table

    private AttributeTierTable getAttributeTierTableByLevel(Level currentLevel, Level.DifficultyData difficulty)
    {
        var tierTable = new AttributeTierTable();

        var currentBoss = LevelDataController.LDM.getMainBossByLevelId(currentLevel.Id, false, currentLevel);
        var tierWeight = currentBoss.Difficulties[(int)difficulty].attributeTierWeight;

        var attributeTier = 1;

        foreach (var weight in tierWeight)
        {
            AttributeTierItem levelItem = new AttributeTierItem();
            levelItem.item = attributeTier;
            levelItem.probabilityWeight = weight;

            tierTable.lootDropItems.Add(levelItem);

            attributeTier += 1;
        }


        return tierTable;
    }

    /// <summary>
    /// Returns a table of tiers 11 to 13 only. depthTier 2 uses the second pair of tables, 3 and
    /// above the third, and any other value, including 1, 0 or a negative, uses the first.
    /// isBossRoom picks the boss table of the pair, otherwise the battle room table. Example: tier
    /// 2 battle room gives tier 12 weighted 60 and tier 13 weighted 20.
    /// </summary>
    public AttributeTierTable getDepthAttributeTierTableByLevel(int depthTier, bool isBossRoom = false)
    {

        // battle room
        Dictionary<int, float> tierWeight_one_bR = new Dictionary<int, float>{
               { 11, 70 },
               { 12, 40 },
               { 13, 10 }
        };

        // boss room
        Dictionary<int, float> tierWeight_one = new Dictionary<int, float>{
               { 12, 90 },
               { 13, 10 }
        };

        Dictionary<int, float> tierWeight_two_bR = new Dictionary<int, float>{
               { 12, 60 },
               { 13, 20 }
        };

        Dictionary<int, float> tierWeight_two = new Dictionary<int, float>{
               { 12, 50 },
               { 13, 50 }
        };

        Dictionary<int, float> tierWeight_three_bR = new Dictionary<int, float>{
               { 12, 30 },
               { 13, 70 }
        };

        Dictionary<int, float> tierWeight_three = new Dictionary<int, float>{
               { 12, 10 },
               { 13, 90 }
        };



        var tierTable = new AttributeTierTable();


        Dictionary<int, float> battleRoomWeightHolder = tierWeight_one_bR;
        Dictionary<int, float> bossRoomWeightHolder = tierWeight_one;
        if (depthTier == 2)
        {
            battleRoomWeightHolder = tierWeight_two_bR;
            bossRoomWeightHolder = tierWeight_two;
        }
        else if (depthTier >= 3)
        {
            battleRoomWeightHolder = tierWeight_three_bR;
            bossRoomWeightHolder = tierWeight_three;
        }

        var tierWeightMap = battleRoomWeightHolder;
        if (isBossRoom)
        {
            tierWeightMap = bossRoomWeightHolder;
        }


        // Entries are added in the dictionary's enumeration order; only the weights matter for the
        // pick.
        foreach (KeyValuePair<int, float> entry in tierWeightMap)
        {
            AttributeTierItem levelItem = new AttributeTierItem();
            levelItem.item = entry.Key;
            levelItem.probabilityWeight = entry.Value;

            tierTable.lootDropItems.Add(levelItem);
        }


        return tierTable;
    }

    /// <summary>
    /// Same numbering as getAttributeTierTableByLevel, but the weights come from the dungeon found
    /// by id.
    /// </summary>
    private AttributeTierTable getAttributeTierTableByDungeonLevel(int dungeonId)
    {
        var tierTable = new AttributeTierTable();

        var dungeon = LevelDataController.LDM.getDungeonbyId(dungeonId);
        var tierWeight = dungeon.attributeTierWeight;

        var attributeTier = 1;

        foreach (var weight in tierWeight)
        {
            AttributeTierItem levelItem = new AttributeTierItem();
            levelItem.item = attributeTier;
            levelItem.probabilityWeight = weight;

            tierTable.lootDropItems.Add(levelItem);

            attributeTier += 1;
        }

        return tierTable;
    }










    /// <summary>
    /// Builds the attribute list in four stages that each use up numOfRoll: one attribute per
    /// staple type, then the guaranteed limited picks, then one cursed attribute when isCursed,
    /// then free picks for what is left. Each attribute gets its own tier roll and the shared
    /// quality. Worked example: numOfRoll 5, one staple, one guaranteed pick and numOfMaxPoolPick 2
    /// leave 3 free picks; the first free pick of a max-pool type brings the counter to 2 and
    /// removes every max-pool type from the free pool.
    /// </summary>
    private List<ArtifactSaveAttribute> rollAttributesByPools(
        int numOfRoll,
        Artifact artifact,
        AttributeTierTable tierTable,
        List<ArtifactAttributeMapRef> freePickPool,
        List<ArtifactAttributeMapRef> gurarenteedLimitPool, int numOfGuarenteedLimitedPick,
        List<ArtifactAttributeMapRef> maxPickPool, int numOfMaxPoolPick,
        List<ArtifactAttribute.AttriubteType> staplePool,
        int monsterLevel,
        int quality = 10,
        bool isCursed = false)
    {
        List<ArtifactSaveAttribute> rolledAttributes = new List<ArtifactSaveAttribute>();

        // for staple attribute types
        foreach (var type in staplePool)
        {
            tierTable.ValidateTable();
            var tierRef = tierTable.PickLootDropItem().item;

            ArtifactSaveAttribute attribute = PlayerDataController.DeepClone(new ArtifactSaveAttribute());

            attribute.attributeType = type;
            attribute.addedType = ArtifactAttribute.AddedType.ROLL_BASE;
            attribute.quality = quality;
            attribute.tier = tierRef;

            rolledAttributes.Add(attribute);

            numOfRoll--;
        }

        // prep the pools
        var guarenteedLimitPoolTable = new ArtifactAttributeTable();

        foreach (var gurarenteedPoolItem in gurarenteedLimitPool)
        {
            if(monsterLevel < gurarenteedPoolItem.minMonsterLevel)
            {
                continue;
            }

            ArtifactAttributeItem item = new ArtifactAttributeItem();
            item.item = new ArtifactAttributeMapRef(gurarenteedPoolItem);
            item.probabilityWeight = gurarenteedPoolItem.weight;
            guarenteedLimitPoolTable.lootDropItems.Add(item);
        }

        var maxPoolTable = new ArtifactAttributeTable();
        foreach (var maxPoolItem in maxPickPool)
        {
            if (monsterLevel < maxPoolItem.minMonsterLevel)
            {
                continue;
            }

            ArtifactAttributeItem item = new ArtifactAttributeItem();
            item.item = new ArtifactAttributeMapRef(maxPoolItem);
            item.probabilityWeight = maxPoolItem.weight;
            maxPoolTable.lootDropItems.Add(item);
        }

        var freePickPoolTable = new ArtifactAttributeTable();
        foreach (var freeAttrPoolItem in freePickPool)
        {
            if (monsterLevel < freeAttrPoolItem.minMonsterLevel)
            {
                continue;
            }

            ArtifactAttributeItem item = new ArtifactAttributeItem();
            item.item = new ArtifactAttributeMapRef(freeAttrPoolItem);
            item.probabilityWeight = freeAttrPoolItem.weight;
            freePickPoolTable.lootDropItems.Add(item);
        }

        // This counter starts with the guaranteed picks, which count toward the max-pool limit
        // whether or not their type is in the max pool.
        int numOfMaxPickRolled = 0;
        for (var n = 0; n < numOfGuarenteedLimitedPick; n++)
        {
            guarenteedLimitPoolTable.ValidateTable();
            tierTable.ValidateTable();
            var tierRef = tierTable.PickLootDropItem().item;

            ArtifactSaveAttribute attribute = PlayerDataController.DeepClone(new ArtifactSaveAttribute());

            // 지정된 풀이 남아있는 경우
            // 뽑히는 순간 모두 삭제

            LootTableManager.ArtifactAttributeItem pickedAttr = guarenteedLimitPoolTable.PickLootDropItem();
            // The picked entry leaves the limited table so it cannot be picked twice, and the
            // filter below removes every free-pool entry with the same type and refId, so one
            // attribute never appears in both stages.
            guarenteedLimitPoolTable.lootDropItems.Remove(pickedAttr);

            freePickPoolTable.lootDropItems = freePickPoolTable.lootDropItems.Where(lootDropItem => lootDropItem.item.attributeType != pickedAttr.item.attributeType || lootDropItem.item.refId != pickedAttr.item.refId).ToList();


            attribute.attributeType = pickedAttr.item.attributeType;
            attribute.refId = pickedAttr.item.refId;
            attribute.addedType = ArtifactAttribute.AddedType.ROLL_BASE;
            attribute.quality = quality;
            attribute.tier = tierRef;

            attribute.minOverride = pickedAttr.item.MIN;
            attribute.maxOverride = pickedAttr.item.MAX;

            rolledAttributes.Add(attribute);

            // Once three or more TALENT_LEVEL attributes are on the list, all TALENT_LEVEL entries
            // leave the free pool; the limited pool is not filtered this way.
            int talentInstance = rolledAttributes.FindAll(attriubte => attriubte.attributeType == ArtifactAttribute.AttriubteType.TALENT_LEVEL).Count;
            if(talentInstance > 2)
            {
                freePickPoolTable.lootDropItems = freePickPoolTable.lootDropItems.Where(lootDropItem => lootDropItem.item.attributeType != ArtifactAttribute.AttriubteType.TALENT_LEVEL).ToList();
            }


            numOfMaxPickRolled++;
        }

        // Subtracted after the loop, so the free-pick stage gets numOfRoll minus the staples and
        // the guaranteed picks; if the result is zero or negative, no free picks happen.
        numOfRoll -= numOfGuarenteedLimitedPick;

        // The cursed pool always comes from RareArtifact whatever the rarity, is not filtered by
        // monster level, and keeps the isNegative flag of the picked entry; it takes one roll from
        // the free-pick count.
        if (isCursed == true)
        {
            var cursedPoolList = RareArtifact.get_CURSED_POOL_ByArifactType(artifact.Type);
            var cursedPoolTable = new ArtifactAttributeTable();

            foreach (var gurarenteedPoolItem in cursedPoolList)
            {

                ArtifactAttributeItem item = new ArtifactAttributeItem();
                item.item = new ArtifactAttributeMapRef(gurarenteedPoolItem);
                item.probabilityWeight = gurarenteedPoolItem.weight;
                cursedPoolTable.lootDropItems.Add(item);
            }

            cursedPoolTable.ValidateTable();

            var pickedCursedAttr = cursedPoolTable.PickLootDropItem();

            ArtifactSaveAttribute attribute = PlayerDataController.DeepClone(new ArtifactSaveAttribute());

            tierTable.ValidateTable();
            var tierRef = tierTable.PickLootDropItem().item;

            attribute.attributeType = pickedCursedAttr.item.attributeType;
            attribute.refId = pickedCursedAttr.item.refId;
            attribute.addedType = ArtifactAttribute.AddedType.ROLL_BASE;
            attribute.quality = quality;
            attribute.tier = tierRef;

            attribute.minOverride = pickedCursedAttr.item.MIN;
            attribute.maxOverride = pickedCursedAttr.item.MAX;
            attribute.isNegative = pickedCursedAttr.item.isNegative;

            rolledAttributes.Add(attribute);
            numOfRoll--;
        }


        // Each free pick removes its own type and refId pair from the pool, so free picks never
        // repeat an exact attribute, but the same type can still appear again with a different
        // refId.
        for (var n = 0; n < numOfRoll; n++)
        {
            freePickPoolTable.ValidateTable();
            tierTable.ValidateTable();
            var tierRef = tierTable.PickLootDropItem().item;

            ArtifactSaveAttribute attribute = PlayerDataController.DeepClone(new ArtifactSaveAttribute());

            // 지정된 풀이 남아있는 경우
            // 뽑히는 순간 모두 삭제

            LootTableManager.ArtifactAttributeItem pickedAttr = freePickPoolTable.PickLootDropItem();
            freePickPoolTable.lootDropItems = freePickPoolTable.lootDropItems.Where(lootDropItem => lootDropItem.item.attributeType != pickedAttr.item.attributeType || lootDropItem.item.refId != pickedAttr.item.refId).ToList();

            // Membership is checked against the unfiltered maxPickPool list by attribute type
            // only, so a pick counts toward the max-pool limit whenever its type appears there,
            // whatever its refId or level gate.
            if (maxPickPool.Exists(item => item.attributeType == pickedAttr.item.attributeType))
            {
                numOfMaxPickRolled++;

                if (numOfMaxPickRolled >= numOfMaxPoolPick)
                {
                    // 풀 제거 //
                    freePickPoolTable.lootDropItems = freePickPoolTable.lootDropItems.Where(lootDropItem => !maxPickPool.Exists(maxPoolItem => lootDropItem.item.attributeType == maxPoolItem.attributeType)).ToList();
                    // The table is validated again after its items change, and it is validated
                    // once more at the top of the next loop before the next pick.
                    freePickPoolTable.ValidateTable();
                }
            }


            attribute.attributeType = pickedAttr.item.attributeType;
            attribute.refId = pickedAttr.item.refId;
            attribute.addedType = ArtifactAttribute.AddedType.ROLL_BASE;
            attribute.quality = quality;
            attribute.tier = tierRef;

            attribute.minOverride = pickedAttr.item.MIN;
            attribute.maxOverride = pickedAttr.item.MAX;
            attribute.isNegative = pickedAttr.item.isNegative;

            rolledAttributes.Add(attribute);

            int talentInstance = rolledAttributes.FindAll(attriubte => attriubte.attributeType == ArtifactAttribute.AttriubteType.TALENT_LEVEL).Count;
            if (talentInstance > 2)
            {
                freePickPoolTable.lootDropItems = freePickPoolTable.lootDropItems.Where(lootDropItem => lootDropItem.item.attributeType != ArtifactAttribute.AttriubteType.TALENT_LEVEL).ToList();
            }


        }


        return rolledAttributes;
    }

    /// <summary>
    /// Extends the given list in place with rolled elemental damage attributes when either damage
    /// mod is above 0, then with elemental resist attributes when either resist mod is above 0;
    /// both can be added to the same list.
    /// </summary>
    public void modRolledAttributesBasedOnArtifact(ref List<ArtifactSaveAttribute> rolledAttributes, Artifact artifact)
    {
        if (artifact.minEleDmgMod > 0 || artifact.maxEleDmgMod > 0){

            rolledAttributes.AddRange(AttributesManager.ATRM.rollAndGetElementalDamageByArtifact(artifact));
        }

        if (artifact.minEleResistMod > 0 || artifact.maxEleResistMod > 0){

            rolledAttributes.AddRange(AttributesManager.ATRM.rollAndGetElementalResistByArtifact(artifact));
        }
    }




    // REGION DEPTH  ==================================================================================================
    // REGION DEPTH  ==================================================================================================
    // REGION DEPTH  ==================================================================================================

    public static int rollDepthRENumOfAttributes(Artifact.RarityType rarity)
    {
        // Base count is 5 with weight 65 or 6 with weight 35, then Rare adds 1 and Epic adds 2, so
        // the result is 5 to 8.
        LootTableManager.ArtifactLootDropAmountTable dropTable = new LootTableManager.ArtifactLootDropAmountTable();
        LootTableManager.ArtifactLootDropAmountItem dropAmountItemOne = new LootTableManager.ArtifactLootDropAmountItem();
        dropAmountItemOne.item = 5;
        dropAmountItemOne.probabilityWeight = 65;

        LootTableManager.ArtifactLootDropAmountItem dropAmountItemTwo = new LootTableManager.ArtifactLootDropAmountItem();
        dropAmountItemTwo.item = 6;
        dropAmountItemTwo.probabilityWeight = 35;

        dropTable.lootDropItems.Add(dropAmountItemOne);
        dropTable.lootDropItems.Add(dropAmountItemTwo);

        dropTable.ValidateTable();

        var amount = dropTable.PickLootDropItem().item;

        if (rarity == Artifact.RarityType.Rare)
        {
            amount += 1;
        }
        else if (rarity == Artifact.RarityType.Epic)
        {
            amount += 2;
        }

        return amount;
    }

    /// <summary>
    /// Weights for 1 to 5 rolls start at 10, 50, 30, 20 and 5. More than two monsters adds 15 to
    /// each of the 3, 4 and 5 entries, giving 10, 50, 45, 35 and 20.
    /// </summary>
    public static int rollDepthNumOfRollsArtifact(int numOfMonsters)
    {

        // roll of amount
        LootTableManager.ArtifactLootDropAmountTable dropTable = new LootTableManager.ArtifactLootDropAmountTable();

        float bonusWeight = numOfMonsters > 2 ? 15f : 0f;

        LootTableManager.ArtifactLootDropAmountItem dropAmountItemOne = new LootTableManager.ArtifactLootDropAmountItem();
        dropAmountItemOne.item = 1;
        dropAmountItemOne.probabilityWeight = 10;

        LootTableManager.ArtifactLootDropAmountItem dropAmountItemTwo = new LootTableManager.ArtifactLootDropAmountItem();
        dropAmountItemTwo.item = 2;
        dropAmountItemTwo.probabilityWeight = 50;

        LootTableManager.ArtifactLootDropAmountItem dropAmountItemThree = new LootTableManager.ArtifactLootDropAmountItem();
        dropAmountItemThree.item = 3;
        dropAmountItemThree.probabilityWeight = 30 + bonusWeight;

        LootTableManager.ArtifactLootDropAmountItem dropAmountItemFour = new LootTableManager.ArtifactLootDropAmountItem();
        dropAmountItemFour.item = 4;
        dropAmountItemFour.probabilityWeight = 20 + bonusWeight;

        LootTableManager.ArtifactLootDropAmountItem dropAmountItemFive = new LootTableManager.ArtifactLootDropAmountItem();
        dropAmountItemFive.item = 5;
        dropAmountItemFive.probabilityWeight = 5 + bonusWeight;

        dropTable.lootDropItems.Add(dropAmountItemOne);
        dropTable.lootDropItems.Add(dropAmountItemTwo);
        dropTable.lootDropItems.Add(dropAmountItemThree);
        dropTable.lootDropItems.Add(dropAmountItemFour);
        dropTable.lootDropItems.Add(dropAmountItemFive);

        dropTable.ValidateTable();

        var chosenAmount = dropTable.PickLootDropItem().item;

        return chosenAmount;
    }

    /// <summary>
    /// The DROP weight is 24 times the global drop rate multiplier plus bonusDropRate, against a
    /// fixed NO_DROP weight of 65, so the two do not sum to 100. Example: a multiplier of 1 with a
    /// bonus of 0.5 gives 36 against 65. A multiplier sum of 0 gives a DROP weight of 0.
    /// </summary>
    public static bool rollDepthDropNoDropLegArtifact(float bonusDropRate)
    {

        var dropNoDropChance = 24f;
        var globalDropRateMulti = OtherGameDataController.dropRateMulti;
        globalDropRateMulti += bonusDropRate;


        dropNoDropChance *= globalDropRateMulti;

        LootTableManager.MaterialLootDropItem dropItem = new LootTableManager.MaterialLootDropItem();
        dropItem.item = "DROP";
        dropItem.probabilityWeight = dropNoDropChance;

        LootTableManager.MaterialLootDropItem noDropItem = new LootTableManager.MaterialLootDropItem();
        noDropItem.item = "NO_DROP";
        noDropItem.probabilityWeight = 65;

        LootTableManager.MaterialLootDropTable dropTable = new LootTableManager.MaterialLootDropTable();
        dropTable.lootDropItems.Add(dropItem);
        dropTable.lootDropItems.Add(noDropItem);

        dropTable.ValidateTable();
        LootTableManager.MaterialLootDropItem pickedItem = dropTable.PickLootDropItem();

        return (pickedItem.item == "DROP");
    }

    /// <summary>
    /// Returns an unvalidated table of depth artifacts from two sources: the common artifacts for
    /// the tier, filtered by discoverability, tier rule and slot type, and each listed monster's
    /// depthLoot keys. With smart drop on, artifacts the player has not seen yet get an extra
    /// weight from player data.
    /// </summary>
    public static LootTableManager.ArtifactLootDropTable getDepthRoomDropTable(List<Boss> monsters, int tier, List<Artifact.ArtifactSlotType> slotTypes = null, bool enableSmartDrop = true, bool includeLowerTiers = true, bool isInfiniteCorrdidor = false)
    {
        var dropTable = new LootTableManager.ArtifactLootDropTable();

        var allArtifactsByDepth = ArtifactDataController.ADM.getDepthCommonArtifacts(tier);

        // Outside the infinite corridor, includeLowerTiers keeps every tier the lookup returns,
        // otherwise only artifacts whose minimum tier equals tier. In the infinite corridor only
        // minimum tier 3 and above is kept, and includeLowerTiers is ignored. A null slotTypes
        // list allows every slot.
        foreach (var artifact in allArtifactsByDepth.Where(artifact => artifact.isDiscoverable).Where(artifact => isInfiniteCorrdidor == false ? (includeLowerTiers ? true : artifact.depthAppearMinTier == tier) : (artifact.depthAppearMinTier >= 3)).Where(artifact => slotTypes == null ? true : slotTypes.Contains(artifact.SlotType)).ToList())
        {
            LootTableManager.ArtifactLootDropItem artifactLootDropItem = new LootTableManager.ArtifactLootDropItem();

            artifactLootDropItem.item = artifact;

            float baseProbability = artifact.weight;
            // Weight is divided by how many tiers the artifact has been available: weight 30 with
            // minimum tier 1 at tier 3 gives 30 / 3 = 10, and at its own minimum tier it keeps the
            // full 30.
            baseProbability = baseProbability / (tier - artifact.depthAppearMinTier + 1f);
            // A result at or below zero becomes 0; that happens when the weight is not positive or
            // the minimum tier is two or more above tier, making the divisor negative.
            if (baseProbability <= 0) baseProbability = 0;

            var bonusProbability = 0f;

            if (enableSmartDrop && !PlayerDataController.PDM.currentPlayerData.seenDepthArtifact.Contains(artifact.Key))
            {
                bonusProbability += PlayerDataController.PDM.currentPlayerData.depthUnseenArtifactDropRateBonus;
            }
            artifactLootDropItem.probabilityWeight = baseProbability + bonusProbability;

            dropTable.lootDropItems.Add(artifactLootDropItem);
        }


        foreach (var monster in monsters)
        {
            // Monster loot keys get their full weight with no tier division, and the same key
            // listed more than once, on one monster or across several, adds one separate entry
            // each time.
            foreach (var monsterLoot in monster.depthLoot)
            {
                LootTableManager.ArtifactLootDropItem artifactLootDropItem = new LootTableManager.ArtifactLootDropItem();
                var artifact = ArtifactDataController.ADM.getArtifactByKey(monsterLoot);
                artifactLootDropItem.item = artifact;

                float baseProbability = artifact.weight;
                var bonusProbability = 0f;

                if (enableSmartDrop && !PlayerDataController.PDM.currentPlayerData.seenDepthArtifact.Contains(artifact.Key))
                {
                    bonusProbability += PlayerDataController.PDM.currentPlayerData.depthUnseenArtifactDropRateBonus;
                }
                artifactLootDropItem.probabilityWeight = baseProbability + bonusProbability;

                dropTable.lootDropItems.Add(artifactLootDropItem);
            }
        }

        return dropTable;
    }


    /// <summary>
    /// Makes numOfRolls independent attempts; each one drops a single artifact from the shared
    /// table when the base legendary roll or any room reward attribute says so. Picked artifacts
    /// stay in the table, so the same artifact can drop more than once, and the list holds the
    /// table's artifact objects themselves.
    /// </summary>
    public static List<Artifact> rollDepthUniqueArtifacts(DepthRoom currentRoom, int numOfRolls, LootTableManager.ArtifactLootDropTable dropTable, float bonusDropRate = 0f)
    {
        List<Artifact> drops = new List<Artifact>();
        for (int i = 0; i < numOfRolls; i++)
        {
            var guarentedDrop = rollDepthDropNoDropLegArtifact(bonusDropRate);

            // Check how many drop NoDrop received
            foreach (var attr in currentRoom.rewardAttributes)
            {
                // With ||, once guarentedDrop is true the remaining attributes' RollDropNoDrop is
                // not called for this roll.
                guarentedDrop = guarentedDrop || attr.RollDropNoDrop(i, attr);
            }

            if (guarentedDrop)
            {
                // The table is validated before every pick because getDepthRoomDropTable returns
                // it without validation.
                dropTable.ValidateTable();
                var pickedArtifact = dropTable.PickLootDropItem().item;
                drops.Add(pickedArtifact);

            }
        }

        return drops;
    }




    /// <summary>
    /// Reward hook that forces a drop on the first roll only: with numOfRolls 3, roll 0 returns
    /// true and rolls 1 and 2 return false.
    /// </summary>
    public static bool OnRollDropNoDrop_GUARENTEED_LEGENDARY_DROP(int currentRollCount, ArtifactAttribute baseAttribute)
    {
        return currentRollCount == 0 ? true : false;
    }


    /// <summary>
    /// Artifact hook for cursed items; it always returns an empty list.
    /// </summary>
    public static List<Artifact> OnAcquireArtifact_CURSED_ITEMS()
    {
       return new List<Artifact>{};
    }

    /// <summary>
    /// Returns one CURSED_SOUL entry whose amount is a roll over amounts 1, 2 and 3 (weights 20, 40
    /// and 5) plus a tier bonus. The bonus is taken in a cursed battle room first, otherwise in a
    /// boss room, and is 0 in any other room.
    /// </summary>
    public static List<OtherGameDataController.MaterialAcquiredData> OnAcquireMaterial_CURSED_ITEMS()
    {
        var cursedSoulChance = new Dictionary<int, float>{
            { 1, 20},
            { 2, 40},
            { 3, 05}
        };
        var cursedSoulDropAmount = UtilsManager.rollGenericAmountMap(cursedSoulChance);


      OtherGameDataController.MaterialAcquiredData cursedSoulAds = new OtherGameDataController.MaterialAcquiredData();
      cursedSoulAds.key = "CURSED_SOUL";

       var extraBonus = 0;
       if(DepthDataManager.currentDepth.currentRoom.battleRoomType.Contains(DepthRoom.BattleRoomType.Cursed)) {
          // The bonus grows with (currentTier - 2) divided by the per-tier setting and rounded, so
          // it is 0 at tier 2 and its numerator is negative below tier 2.
          extraBonus = Mathf.RoundToInt((DepthDataManager.currentDepth.currentTier - 2) / GlobalConfigManager.DEPTH_CURSED_ROOM_SOUL_BONUS_PER_TIER);
        } else if (DepthDataManager.currentDepth.currentRoom.isBoss) {
          extraBonus = Mathf.RoundToInt((DepthDataManager.currentDepth.currentTier - 2) / GlobalConfigManager.DEPTH_BOSS_ROOM_SOUL_BONUS_PER_TIER);
        }

      cursedSoulAds.num = cursedSoulDropAmount + extraBonus;

      return new List<OtherGameDataController.MaterialAcquiredData>(){cursedSoulAds};
    }


    // GENERIC DROP TABLE STUFF:

    public class ArtifactLootDropAmountItem : GenericLootDropItem<int>
    {
    }

    /// <summary>
    /// Integer amount table used for artifact drop counts, depth roll counts and depth attribute
    /// counts.
    /// </summary>
    public class ArtifactLootDropAmountTable : GenericLootDropTable<ArtifactLootDropAmountItem, int>
    {
    }

    /// <summary>
    /// Entry holding a specific Artifact; used by the depth drop table, whose weights come from
    /// artifact weight plus the unseen bonus.
    /// </summary>
    public class ArtifactLootDropItem : GenericLootDropItem<Artifact>
    {
    }

    /// <summary>
    /// Built by getDepthRoomDropTable and picked from in rollDepthUniqueArtifacts.
    /// </summary>
    public class ArtifactLootDropTable : GenericLootDropTable<ArtifactLootDropItem, Artifact>
    {
    }

    /// <summary>
    /// Entry holding a string: either DROP or NO_DROP in the drop/no-drop rolls, or a material Key
    /// in the material tables.
    /// </summary>
    public class MaterialLootDropItem : GenericLootDropItem<string>
    {
    }

    /// <summary>
    /// Used both for the two-entry drop/no-drop tables and for the material key tables built by
    /// level or monster level.
    /// </summary>
    public class MaterialLootDropTable : GenericLootDropTable<MaterialLootDropItem, string>
    {
    }

    /// <summary>
    /// Entry holding a material amount, already including the level bonus.
    /// </summary>
    public class MaterialLootDropAmountItem : GenericLootDropItem<int>
    {
    }

    /// <summary>
    /// Filled only for CURRENCY in getMaterialDropAmountByType.
    /// </summary>
    public class MaterialLootDropAmountTable : GenericLootDropTable<MaterialLootDropAmountItem, int>
    {
    }

    /// <summary>
    /// Entry holding an artifact rarity.
    /// </summary>
    public class ArtifactLootDropRarityItem : GenericLootDropItem<Artifact.RarityType>
    {
    }

    /// <summary>
    /// Filled with three rarities in rollArtifactDropRarity.
    /// </summary>
    public class ArtifactLootDropRarityTable : GenericLootDropTable<ArtifactLootDropRarityItem, Artifact.RarityType>
    {
    }

    /// <summary>
    /// Entry holding a base artifact used as a type; rollArtifact gives every entry weight 10.
    /// </summary>
    public class ArtifactTypeItem : GenericLootDropItem<Artifact>
    {
    }

    /// <summary>
    /// Built fresh on each rollArtifact call from the enum values that resolve to an artifact.
    /// </summary>
    public class ArtifactTypeTable : GenericLootDropTable<ArtifactTypeItem, Artifact>
    {
    }

    /// <summary>
    /// Entry holding a copy of an attribute pool reference, made with the copy constructor so pool
    /// lists are not changed.
    /// </summary>
    public class ArtifactAttributeItem : GenericLootDropItem<ArtifactAttributeMapRef>
    {
    }

    /// <summary>
    /// Used for the limited, max, free and cursed pools; the limited and free tables have entries
    /// removed as picks are made.
    /// </summary>
    public class ArtifactAttributeTable : GenericLootDropTable<ArtifactAttributeItem, ArtifactAttributeMapRef>
    {
    }

    /// <summary>
    /// Entry holding an attribute tier number: 1 upward from level or dungeon weights, 11 to 13 for
    /// depth rooms.
    /// </summary>
    public class AttributeTierItem : GenericLootDropItem<int>
    {
    }

    /// <summary>
    /// Picked once for every attribute rolled in rollAttributesByPools, so each attribute on an
    /// artifact can get a different tier.
    /// </summary>
    public class AttributeTierTable : GenericLootDropTable<AttributeTierItem, int>
    {
    }
}
