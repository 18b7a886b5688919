/*
 * Builds the "abandoned wealth" depth room: its wealth attributes, the artifacts and materials it
 * holds, a negative effect and a gold cost. A single persistent instance, reachable through DAWM,
 * loads the attribute list from a JSON resource and wires each attribute's acquire event to one of
 * the static handlers here. RollDepthAbandonWealthRoom then draws attributes without repeats and
 * fills the room's artifacts and materials, letting each chosen attribute add its own loot through
 * those events. The cost is priced from the chosen attributes, and openWealthRoom hands the room's
 * loot to the current depth.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DepthAbadonwealthDataManager : MonoBehaviour
{
    /// <summary>
    /// Shared instance used by every static method here; LoadDepthAbandonWealthData and
    /// getWealthAttributeDropTable read it directly, so they need Awake to have run first.
    /// </summary>
    public static DepthAbadonwealthDataManager DAWM;
    /// <summary>
    /// Attribute definitions deserialized from JSON; replaced wholesale on every load.
    /// </summary>
    public WealthAttributes WealthAttributesData;

    public DepthAbadonwealthDataManager() : base() { }

    void Awake()
    {
        MakeThisTheOnlyGameManager();
    }

    /// <summary>
    /// The first instance to wake survives scene loads and becomes DAWM. A later instance still
    /// reloads the data, into DAWM and not into itself, before destroying its own GameObject. Each
    /// extra instance therefore refreshes the shared data and rewires handlers on new attribute
    /// objects.
    /// </summary>
    void MakeThisTheOnlyGameManager()
    {
        if (DAWM == null)
        {
            DontDestroyOnLoad(gameObject);
            DAWM = this;
            LoadDepthAbandonWealthData();
        }
        else
        {
            LoadDepthAbandonWealthData();

            if (DAWM != this)
            {
                Destroy(gameObject);
            }
        }
    }

    public static void LoadDepthAbandonWealthData()
    {
        // The loaded resource's ToString result is used as the JSON text. If nothing exists at
        // this Resources path, Load returns null and this line throws.
        string dawtJSONFile = Resources.Load("GameData/DepthAttribute/DepthAttributesData").ToString();

        DAWM.WealthAttributesData = JsonUtility.FromJson<WealthAttributes>(dawtJSONFile);

        // Handlers are bound after deserialization, because the JSON only fills data fields and
        // the events start out with no subscribers.
        foreach (WealthAttribute attribute in DAWM.WealthAttributesData.DepthWealthAttributes)
        {
            LoadAttribute(attribute);
        }

        refreshTables();
    }

    /// <summary>
    /// Each type subscribes to one of two events. Crystal, ore and tarot types go on
    /// OnAcquireMaterial, and the legendary and equipment types go on OnAcquireArtifact. A type
    /// that matches no branch gets no handler. Because += is used, calling this twice on the same
    /// object would register the handler twice.
    /// </summary>
    public static void LoadAttribute(WealthAttribute attribute)
    {
        if (attribute.attributeType == WealthAttribute.AttriubteType.CHAOS_CRYSTAL)
        {
            attribute.OnAcquireMaterial += (Depth depth) => { return onMatAcquired_CHAOS_CRYSTAL(depth); };
        }
        else if (attribute.attributeType == WealthAttribute.AttriubteType.MUTATION_CRYSTAL)
        {
            attribute.OnAcquireMaterial += (Depth depth) => { return onMatAcquired_MUT_CRYSTAL(depth); };
        }
        else if (attribute.attributeType == WealthAttribute.AttriubteType.ANGELIC_CRYSTAL)
        {
            attribute.OnAcquireMaterial += (Depth depth) => { return onMatAcquired_ANG_CRYSTAL(depth); };
        }
        else if (attribute.attributeType == WealthAttribute.AttriubteType.ORES)
        {
            attribute.OnAcquireMaterial += (Depth depth) => { return onMatAcquired_ORES(depth); };
        }
        else if (attribute.attributeType == WealthAttribute.AttriubteType.TAROT_CARDS)
        {
            attribute.OnAcquireMaterial += (Depth depth) => { return onMatAcquired_TARTO_CARDS(depth); };
        }
        else if (attribute.attributeType == WealthAttribute.AttriubteType.ONE_OR_MORE_LEGENDARIES)
        {
            attribute.OnAcquireArtifact += (Depth depth) => { return onArtifactAcquire_ONE_OR_MORE_LEG(depth); };
        }
        else if (attribute.attributeType == WealthAttribute.AttriubteType.WEAPONS)
        {
            attribute.OnAcquireArtifact += (Depth depth) => { return onArtifactAcquire_WEAPON(depth); };
        }
        else if (attribute.attributeType == WealthAttribute.AttriubteType.ARMORS)
        {
            attribute.OnAcquireArtifact += (Depth depth) => { return onArtifactAcquire_ARMOR(depth); };
        }
        else if (attribute.attributeType == WealthAttribute.AttriubteType.ACCESSSORIES)
        {
            attribute.OnAcquireArtifact += (Depth depth) => { return onArtifactAcquire_ACCESSORY(depth); };
        }
    }

    public static List<OtherGameDataController.MaterialAcquiredData> onMatAcquired_CHAOS_CRYSTAL(Depth depth)
    {
        // The dictionary maps candidate amounts to weights and is resolved by
        // UtilsManager.rollGenericAmountMap. The crystal handlers differ only in these numbers and
        // the material key they return.
        int numToAdd = UtilsManager.rollGenericAmountMap(new Dictionary<int, float>() { {2,10f}, {3,50f}, {5,10f}});

        OtherGameDataController.MaterialAcquiredData matData = new OtherGameDataController.MaterialAcquiredData();
        // The key is returned as a one-element list so it can be merged by key with the room's
        // other materials in RollWealthRoomMats.
        matData.key = "CHAOS_CRYSTAL";
        matData.num = numToAdd;

        List<OtherGameDataController.MaterialAcquiredData> resturnData = new List<OtherGameDataController.MaterialAcquiredData>();
        resturnData.Add(matData);

        return resturnData;
    }

    public static List<OtherGameDataController.MaterialAcquiredData> onMatAcquired_MUT_CRYSTAL(Depth depth)
    {
        int numToAdd = UtilsManager.rollGenericAmountMap(new Dictionary<int, float>() { {7,10f}, {9,50f}, {11,10f}});

        OtherGameDataController.MaterialAcquiredData matData = new OtherGameDataController.MaterialAcquiredData();
        matData.key = "MUTATION_CRYSTAL";
        matData.num = numToAdd;

        List<OtherGameDataController.MaterialAcquiredData> resturnData = new List<OtherGameDataController.MaterialAcquiredData>();
        resturnData.Add(matData);
        
        return resturnData;
    }

    public static List<OtherGameDataController.MaterialAcquiredData> onMatAcquired_ANG_CRYSTAL(Depth depth)
    {
        int numToAdd = UtilsManager.rollGenericAmountMap(new Dictionary<int, float>() { {3,10f}, {6,50f}, {9,10f}});

        OtherGameDataController.MaterialAcquiredData matData = new OtherGameDataController.MaterialAcquiredData();
        matData.key = "ANGELIC_CRYSTAL";
        matData.num = numToAdd;
        
        List<OtherGameDataController.MaterialAcquiredData> resturnData = new List<OtherGameDataController.MaterialAcquiredData>();
        resturnData.Add(matData);

        return resturnData;
    }

    public static List<OtherGameDataController.MaterialAcquiredData> onMatAcquired_ORES(Depth depth)
    {
        // A fresh three-entry table is built on every call. The weights are all 5, so none of the
        // three ores is favoured.
        LootTableManager.MaterialLootDropTable oreTable = new LootTableManager.MaterialLootDropTable();

        LootTableManager.MaterialLootDropItem hostileOreItem = new LootTableManager.MaterialLootDropItem();
        hostileOreItem.item = "O_HOSTI";
        hostileOreItem.probabilityWeight = 5;
        oreTable.lootDropItems.Add(hostileOreItem);
        
        LootTableManager.MaterialLootDropItem toughOreItem = new LootTableManager.MaterialLootDropItem();
        toughOreItem.item = "O_TOUGH";
        toughOreItem.probabilityWeight = 5;
        oreTable.lootDropItems.Add(toughOreItem);

        LootTableManager.MaterialLootDropItem sorOreItem = new LootTableManager.MaterialLootDropItem();
        sorOreItem.item = "O_SOURC";
        sorOreItem.probabilityWeight = 5;
        oreTable.lootDropItems.Add(sorOreItem);
        
        List<OtherGameDataController.MaterialAcquiredData> resturnData = new List<OtherGameDataController.MaterialAcquiredData>();

        // The rolled amount is a number of picks, not a quantity. Each pick becomes its own entry
        // with num 1, so the returned list can repeat a key. RollWealthRoomMats later folds
        // repeats together.
        int numToRoll = UtilsManager.rollGenericAmountMap(new Dictionary<int, float>() { {7,10f}, {10,50f}, {15,10f}});
        for (int i = 0; i < numToRoll; i++)
        {
            // Validation runs before every pick, so the table is in a checked state each time
            // PickLootDropItem is called.
            oreTable.ValidateTable();

            OtherGameDataController.MaterialAcquiredData matData = new OtherGameDataController.MaterialAcquiredData();
            matData.key = oreTable.PickLootDropItem().item;
            matData.num = 1;

            resturnData.Add(matData);
        }

        return resturnData;
    }

    public static List<OtherGameDataController.MaterialAcquiredData> onMatAcquired_TARTO_CARDS(Depth depth)
    {
        // Returns an empty list, so this attribute adds no materials to the room.
        List<OtherGameDataController.MaterialAcquiredData> resturnData = new List<OtherGameDataController.MaterialAcquiredData>();

        return resturnData;
    }

    public static List<Artifact> onArtifactAcquire_ONE_OR_MORE_LEG(Depth depth)
    {
        List<Artifact> resturnData = new List<Artifact>();

        // The table is built with an empty boss list and the depth's current tier, and exactly one
        // artifact is taken from it.
        LootTableManager.ArtifactLootDropTable aTable = LootTableManager.getDepthRoomDropTable(new List<Boss>(), depth.currentTier);
        aTable.ValidateTable();
        Artifact artifact = aTable.PickLootDropItem().item;
        resturnData.Add(artifact);

        return resturnData;
    }

    /// <summary>
    /// The three equipment handlers share onArtifactAcquireByType. Each sets exactly one flag,
    /// which limits rollArtifact to weapons, armor or accessories.
    /// </summary>
    public static List<Artifact> onArtifactAcquire_WEAPON(Depth depth)
    {
        return onArtifactAcquireByType(depth, true, false, false);
    }

    public static List<Artifact> onArtifactAcquire_ARMOR(Depth depth)
    {
        return onArtifactAcquireByType(depth, false, true, false);
    }

    public static List<Artifact> onArtifactAcquire_ACCESSORY(Depth depth)
    {
        return onArtifactAcquireByType(depth, false, false, true);
    }

    private static List<Artifact> onArtifactAcquireByType(Depth depth, bool hasWeapon, bool hasArmor, bool hasAccessory)
    {
        List<Artifact> returnValues = new List<Artifact>();

        // Rolls how many artifacts to make, from 1 to 3. Each one then takes one of the two
        // branches below on its own.
        int numToAdd = UtilsManager.rollGenericAmountMap(new Dictionary<int, float>() { {1,10f}, {2,50f}, {3,10f}});

        for (int i = 0; i < numToAdd; i++)
        {
            // When this roll succeeds, the artifact comes from the depth drop table used by the
            // legendary handler. Otherwise a new item of the flagged type is generated.
            bool shouldRollForLugndary = LootTableManager.rollDepthDropNoDropLegArtifact(0);
            if (shouldRollForLugndary)
            {
                LootTableManager.ArtifactLootDropTable aTable = LootTableManager.getDepthRoomDropTable(new List<Boss>(), depth.currentTier);
                aTable.ValidateTable();
                Artifact artifact = aTable.PickLootDropItem().item;
                returnValues.Add(artifact);
            }
            else
            {
                Artifact artifact = new Artifact(LootTableManager.LTM.rollArtifact(hasWeapon, hasArmor, hasAccessory));
                Artifact.RarityType dropRarity = LootTableManager.rollArtifactDropRarity();
                int spriteIndex = LootTableManager.LTM.rollSpriteIndex(artifact.Type);

                artifact.Rarity = dropRarity;
                artifact.spriteIndex = spriteIndex;

                // Unity's integer Random.Range excludes its upper bound. The + 1 lets
                // MAX_DROP_QUALITY_ROLL itself be rolled, making the quality range inclusive on
                // both ends.
                int qualityToRoll = UnityEngine.Random.Range(OtherGameDataController.MIN_DROP_QUALITY_ROLL, OtherGameDataController.MAX_DROP_QUALITY_ROLL + 1);

                // The attribute count depends on the rarity just assigned, so Rarity must be set
                // before this call.
                int numOfAttributes = LootTableManager.rollDepthRENumOfAttributes(artifact.Rarity);
                 LootTableManager.AttributeTierTable table = new LootTableManager.AttributeTierTable();
                table = LootTableManager.LTM.getDepthAttributeTierTableByLevel(depth.currentTier);

                // The rolled attributes are kept on tempRolledSavedAttributes and not applied
                // further here.
                List<ArtifactSaveAttribute> tempAttributes = LootTableManager.LTM.rollAttributesModular(artifact, table, 90, numOfAttributes, qualityToRoll, false, null);
                artifact.tempRolledSavedAttributes = tempAttributes;

                returnValues.Add(artifact);
            }
        }

        return returnValues;
    }
    ////////////////////////////////// Wealth Attribute Loot ///////////////////////////////////
    private static WealthAttributeTable WEALTH_DROP_TABLE = new WealthAttributeTable();
    public class WealthAttributeItem : GenericLootDropItem<WealthAttribute> { }
    public class WealthAttributeTable : GenericLootDropTable<WealthAttributeItem, WealthAttribute> { }

    /// <summary>
    /// Makes one table entry per loaded attribute, weighted by its spawnWeight. Each entry holds a
    /// copy made through the WealthAttribute constructor, so later removals from the table and the
    /// room's use of the chosen attributes work on those copies and not on DAWM's loaded list.
    /// </summary>
    public static WealthAttributeTable getWealthAttributeDropTable()
    {
        /*
            Generate a table
        */
        WealthAttributeTable table = new WealthAttributeTable();

        foreach (WealthAttribute attribute in DAWM.WealthAttributesData.DepthWealthAttributes)
        {
            WealthAttributeItem drop = new WealthAttributeItem();
            WealthAttribute attClone = new WealthAttribute(attribute);
            drop.item = attClone;
            drop.probabilityWeight = attClone.spawnWeight;
            table.lootDropItems.Add(drop);
        }

        return table;
    }

    private static void refreshTables()
    {

    }

    /// <summary>
    /// The order matters. Attributes are rolled first because the artifact, material and cost steps
    /// all read depthRoom.abandonedWealthAttributes; rolling them later would leave those steps
    /// with nothing to read. getRoomCost runs last for the same reason.
    /// </summary>
    public static DepthRoom RollDepthAbandonWealthRoom(Depth depth)
    {
        DepthRoom depthRoom = new DepthRoom();
        depthRoom.roomType = DepthRoom.RoomType.AbandonedWealth;
        depthRoom.defaultAttributes = new List<ArtifactAttribute>();
        depthRoom.abandonedWealthAttributes = RollWealthRoomAttributes(depthRoom);
        depthRoom.abandonedWealthArtifacts = RollWealthRoomArtifacts(depth, depthRoom);
        depthRoom.abandonedWealthMats = RollWealthRoomMats(depth, depthRoom);
        depthRoom.negativeEffect = DepthDataManager.getDepthLevelEffect();
        depthRoom.requriedMats = getRoomCost(depthRoom);

        return depthRoom;
    }
    ////////////////////////////////// Wealth Attribute Number Roll Table ///////////////////////////////////
    private class WealthNumOfAttributeItem : GenericLootDropItem<int> { }
    private class WealthNumOfAttributeTable : GenericLootDropTable<WealthNumOfAttributeItem, int> { }
    /// <summary>
    /// Weights 50, 30 and 10 add up to 90. If picks are proportional to weight, a room gets one
    /// attribute 50 times in 90, two 30 times in 90 and three 10 times in 90.
    /// </summary>
    private static int RollWealthNumOfAttributes()
    {
        /*
            Generate a table
        */
        WealthNumOfAttributeTable table = new WealthNumOfAttributeTable();

        WealthNumOfAttributeItem drop1 = new WealthNumOfAttributeItem();
        drop1.item = 1;
        drop1.probabilityWeight = 50;
        table.lootDropItems.Add(drop1);

        WealthNumOfAttributeItem drop2 = new WealthNumOfAttributeItem();
        drop2.item = 2;
        drop2.probabilityWeight = 30;
        table.lootDropItems.Add(drop2);

        WealthNumOfAttributeItem drop3 = new WealthNumOfAttributeItem();
        drop3.item = 3;
        drop3.probabilityWeight = 10;
        table.lootDropItems.Add(drop3);

        table.ValidateTable();

        return table.PickLootDropItem().item;
    }

    ////////////////////////// Wealth Room Atrribute ///////////////////////
    public static List<WealthAttribute> RollWealthRoomAttributes(DepthRoom depthRoom)
    {
        // Draws without replacement. Each picked entry is removed, so one room never holds the
        // same attribute twice.
        int numOfAttributes =  RollWealthNumOfAttributes();

        WealthAttributeTable table = getWealthAttributeDropTable();

        List<WealthAttribute> values = new List<WealthAttribute>();
        for (int i = 0; i < numOfAttributes; i++)
        {
            // Validation runs again after every removal, so the next pick sees the reduced table.
            table.ValidateTable();
            WealthAttributeItem drop = table.PickLootDropItem();
            table.lootDropItems.Remove(drop);

            values.Add(drop.item);
        }

        return values;
    }

    public static List<OtherGameDataController.MaterialAcquiredData> getRoomCost(DepthRoom depthRoom)
    {
        // Both arguments are ints, so this is the integer overload: the base is a whole number
        // from 35000 to 44999, then stored as a float.
        float baseGoldAmount = UnityEngine.Random.Range(35000, 45000);
        float multiplier = 1;

        // The multiplier starts at 1 and adds each attribute's goldCostMulti. For example, a base
        // of 40000 with attributes of 0.25 and 0.5 gives 40000 × 1.75 = 70000 gold.
        foreach (WealthAttribute attribute in depthRoom.abandonedWealthAttributes)
        {
            multiplier += attribute.goldCostMulti;
        }

        OtherGameDataController.MaterialAcquiredData matData = new OtherGameDataController.MaterialAcquiredData();
        matData.key = "GOLD";
        matData.num = Mathf.RoundToInt(baseGoldAmount * multiplier);

        List<OtherGameDataController.MaterialAcquiredData> values = new List<OtherGameDataController.MaterialAcquiredData> {matData};

        return values;
    }
    /// <summary>
    /// The list is filled in three stages, in this order: 2 to 5 generated artifacts of any type,
    /// then the unique artifacts from rollDepthUniqueArtifacts, then whatever each room attribute's
    /// artifact event returns.
    /// </summary>
    public static List<Artifact> RollWealthRoomArtifacts(Depth depth, DepthRoom depthRoom)
    {
        List<Artifact> values = new List<Artifact>();

        int numToAdd = UtilsManager.rollGenericAmountMap(new Dictionary<int, float>() { {2,20f}, {3,50f}, {4,20f}, {5, 5f}});

        for (int i = 0; i < numToAdd; i++)
        {
            // Passing true for all three flags lets the base item be a weapon, armor or accessory.
            // The rolling steps after it match the generated branch of onArtifactAcquireByType.
            Artifact artifact = new Artifact(LootTableManager.LTM.rollArtifact(true, true, true));
            Artifact.RarityType dropRarity = LootTableManager.rollArtifactDropRarity();
            int spriteIndex = LootTableManager.LTM.rollSpriteIndex(artifact.Type);

            artifact.Rarity = dropRarity;
            artifact.spriteIndex = spriteIndex;

            int qualityToRoll = UnityEngine.Random.Range(OtherGameDataController.MIN_DROP_QUALITY_ROLL, OtherGameDataController.MAX_DROP_QUALITY_ROLL + 1);

            int numOfAttributes = LootTableManager.rollDepthRENumOfAttributes(artifact.Rarity);
            LootTableManager.AttributeTierTable table = new LootTableManager.AttributeTierTable();
            table = LootTableManager.LTM.getDepthAttributeTierTableByLevel(depth.currentTier);

            List<ArtifactSaveAttribute> tempAttributes = LootTableManager.LTM.rollAttributesModular(artifact, table, 90, numOfAttributes, qualityToRoll, false, null);
            artifact.tempRolledSavedAttributes = tempAttributes;

            values.Add(artifact);
        }

        LootTableManager.ArtifactLootDropTable aTable = LootTableManager.getDepthRoomDropTable(new List<Boss>(), depth.currentTier);
        foreach (Artifact artifact in LootTableManager.rollDepthUniqueArtifacts(depthRoom, 1, aTable))
        {
            values.Add(artifact);
        }

        foreach (WealthAttribute attribute in depthRoom.abandonedWealthAttributes)
        {
            // Only attributes wired to OnAcquireArtifact are expected to add items here.
            // Material-only types are expected to yield nothing through this event.
            foreach (Artifact artifact in attribute.OnAcquireArtifactEvent(depth))
            {
                values.Add(artifact);
            }
        }

        return values;
    }

    public static List<OtherGameDataController.MaterialAcquiredData> RollWealthRoomMats(Depth depth, DepthRoom depthRoom)
    {
        List<OtherGameDataController.MaterialAcquiredData> values = new List<OtherGameDataController.MaterialAcquiredData>();

        // The material pool depends on the depth's monster level. The table is validated once, and
        // the same table is reused for every pick.
        LootTableManager.MaterialLootDropTable mTable = LootTableManager.LTM.buildTotalMaterialLootDropTableByMonsterLevel(depth.mosnterLevel);
        mTable.ValidateTable();

        // Picks 10 to 30 single units, with weights 10, 30, 50, 30 and 10 (130 in total) centred
        // on 20.
        int numToAdd = UtilsManager.rollGenericAmountMap(new Dictionary<int, float>() { {10,10f}, {15,30f}, {20,50f}, {25,30f}, {30, 10f}});

        for (int i = 0; i < numToAdd; i++)
        {
            OtherGameDataController.MaterialAcquiredData matData = new OtherGameDataController.MaterialAcquiredData();
            matData.key = mTable.PickLootDropItem().item;
            matData.num = 1;

            // A linear search merges the new unit into an existing entry with the same key, so the
            // list holds at most one entry per key. For example, picks A, B, A give [A:2, B:1].
            bool valueFound = false;
            foreach (OtherGameDataController.MaterialAcquiredData data in values)
            {
                if (matData.key == data.key)
                {
                    data.num += matData.num;
                    valueFound = true;
                    break;
                }
            }

            if (!valueFound)
            {
                values.Add(matData);
            }
        }

        foreach (WealthAttribute attribute in depthRoom.abandonedWealthAttributes)
        {
            // Attribute handler output is merged with the same key search. When a key is new, the
            // handler's own object is added, so any later merge of that key adds to that object's
            // num.
            foreach (OtherGameDataController.MaterialAcquiredData data in attribute.OnAcquireMaterialEvent(depth))
            {
                bool valueFound = false;
                foreach (OtherGameDataController.MaterialAcquiredData value in values)
                {
                    if (data.key == value.key)
                    {
                        value.num += data.num;
                        valueFound = true;
                        break;
                    }
                }

                if (!valueFound)
                {
                    values.Add(data);
                }
            }
        }

        return values;
    }

    /// <summary>
    /// Assigns the room's own lists instead of copies, so the depth and the room share the same
    /// list objects. Any lists the depth held before are replaced, not added to.
    /// </summary>
    public static void openWealthRoom(DepthRoom depthRoom)
    {
        DepthDataManager.currentDepth.acquiredArtifacts = depthRoom.abandonedWealthArtifacts;
        DepthDataManager.currentDepth.acquiredMaterials = depthRoom.abandonedWealthMats;
    }

    public static EffectData getWealthEffect(List<ArtifactAttribute> attributes, EffectData.EffectType effectType = EffectData.EffectType.Buff)
    {
        // A random number from 10000 to 20000, rounded to an int. The same value goes into both
        // the skill key and idOverride, so the two stay matched for one effect.
        int idOveride = Mathf.RoundToInt(UnityEngine.Random.Range(10000f, 20000f));
        Skill effectSkill = new Skill{ SkillName="Abandoned Wealth", Key = $"WEALTH_EFFECT_{idOveride}", Icon = DepthDataManager.DDM.abandonedWealthSprite };
        EffectData newEffect = UtilsManager.getGenericSkillEffect(effectSkill, effectType, true, true, false, false, true, 1, -1);

        newEffect.idOverride = idOveride;
        newEffect.attributes = attributes;
        // The effect's description text is built from the same attribute list stored on it.
        newEffect.descriptionOverride = DepthDataManager.getDescriptionTextByAttributes(attributes);
        return newEffect;
    }
}
