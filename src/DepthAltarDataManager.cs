/*
 * Builds the contents of an altar room in a depth run. Three fixed pools of attribute references
 * are turned into weighted loot tables, and RollDepthAltarRoom picks 3 or 4 attributes from them:
 * positive ones become a buff and negative ones become a debuff. The component keeps one instance
 * across scene loads, and every Awake reloads the static pools. Pools must be filled before
 * refreshTables copies them into tables. Each roll also calls refreshTables again, because rolling
 * filters and removes entries from the shared static tables.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class DepthAltarDataManager : MonoBehaviour
{
    /// <summary>
    /// Static instance, assigned by the first component whose Awake runs while it is still null.
    /// </summary>
    public static DepthAltarDataManager DAM;

    private void Awake()
    {
        MakeThisTheOnlyGameManager();
    }

    void MakeThisTheOnlyGameManager()
    {
        if (DAM == null)
        {
            // Only the first instance is kept across scene loads.
            DontDestroyOnLoad(gameObject);
            DAM = this;

            // Call game data load once the game manager is created
            LoadDepthAltarData();
        }
        else
        {
            // Call game data load
            LoadDepthAltarData();

            // A later copy destroys itself, but it has already reloaded the static pools. That
            // reload is harmless because each pool is cleared before it is filled.
            if (DAM != this)
            {
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Source definitions for each pool. The tables below are rebuilt from these and are what the
    /// rolls actually pick from.
    /// </summary>
    private static List<ArtifactAttributeMapRef> ALTAR_POS_ATTRIBUTES_POOL = new List<ArtifactAttributeMapRef>();

    private static List<ArtifactAttributeMapRef> WEALTH_POS_ATTRIBUTES_POOL = new List<ArtifactAttributeMapRef>();
    

    private static List<ArtifactAttributeMapRef> NEG_ATTRIBUTES_POOL = new List<ArtifactAttributeMapRef>();

    /// <summary>
    /// Shared table objects that the rolls mutate. Each call to refreshTables clears and refills
    /// the same objects and assigns them back.
    /// </summary>
    private static LootTableManager.ArtifactAttributeTable ALTAR_POS_ATTRIBUTES_TABLE = new LootTableManager.ArtifactAttributeTable();

    private static LootTableManager.ArtifactAttributeTable WEALTH_POS_ATTRIBUTES_TABLE = new LootTableManager.ArtifactAttributeTable();

    private static LootTableManager.ArtifactAttributeTable NEG_ATTRIBUTES_TABLE = new LootTableManager.ArtifactAttributeTable();

    public static void LoadDepthAltarData()
    {
        // The pools are loaded first because refreshTables reads them to build the tables.
        load_Altar_Positive_Pool();
        load_Wealth_Positive_Pool();
        load_Altar_Negative_Pool();

        refreshTables();
    }

    static void refreshTables()
    {
        ALTAR_POS_ATTRIBUTES_TABLE = loadArtifactAttributeTable(ALTAR_POS_ATTRIBUTES_TABLE, ALTAR_POS_ATTRIBUTES_POOL);

        WEALTH_POS_ATTRIBUTES_TABLE = loadArtifactAttributeTable(WEALTH_POS_ATTRIBUTES_TABLE, WEALTH_POS_ATTRIBUTES_POOL);

        NEG_ATTRIBUTES_TABLE = loadArtifactAttributeTable(NEG_ATTRIBUTES_TABLE, NEG_ATTRIBUTES_POOL);
    }

    static void load_Altar_Positive_Pool()
    {
        // Clearing first stops repeated loads from adding duplicate entries.
        ALTAR_POS_ATTRIBUTES_POOL.Clear();
        ALTAR_POS_ATTRIBUTES_POOL.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.EXP_MULTI, 15f, 15, 20));
        ALTAR_POS_ATTRIBUTES_POOL.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_DROP_RATE, 15f, 8, 15));
        ALTAR_POS_ATTRIBUTES_POOL.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.GOLD_MULTI, 15f, 25, 30));

    }

    static void load_Wealth_Positive_Pool()
    {
        WEALTH_POS_ATTRIBUTES_POOL.Clear();
        // Uses a different constructor overload from the other pools.
        WEALTH_POS_ATTRIBUTES_POOL.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_PERCENT, 10f, string.Empty, 1, -1, -1));
    }


    static void load_Altar_Negative_Pool()
    {
        // Every entry here has negative trailing numbers. These become the T1_MIN and T1_MAX range
        // of a debuff attribute when it is rolled.
        NEG_ATTRIBUTES_POOL.Clear();

        NEG_ATTRIBUTES_POOL.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_PERCENT, 15f, -30, -40));
        NEG_ATTRIBUTES_POOL.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_DAMAGE_PERCENT, 15f, -15, -20));

        NEG_ATTRIBUTES_POOL.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.ALL_BLOCK_CHANCE, 15f, -10, -15));
        NEG_ATTRIBUTES_POOL.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.ALL_DODGE_CHANCE, 15f, -10, -15));

        NEG_ATTRIBUTES_POOL.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_CRIT_CHANCE, 15f, -4, -8));
        NEG_ATTRIBUTES_POOL.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_CRIT_DAMANGE, 15f, -20, -25));

        NEG_ATTRIBUTES_POOL.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HEALING_RECEIVED, 15f, -20, -25));

        NEG_ATTRIBUTES_POOL.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.DECREASE_ALL_DAMAGE_TAKEN, 15f, -20, -25));

        NEG_ATTRIBUTES_POOL.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.ALL_REGEN_PERCENT, 15f, -20, -25));

        NEG_ATTRIBUTES_POOL.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_PERCENT, 15f, -30, -35));

        NEG_ATTRIBUTES_POOL.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_REGEN_PERCENT, 15f, -10, -13));

        NEG_ATTRIBUTES_POOL.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_CASTSPD_PERCENT, 15f, -10, -13));

        NEG_ATTRIBUTES_POOL.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_DAMAGE_MULTI, 15f, -20, -25));
        NEG_ATTRIBUTES_POOL.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_RESIST, 15f, -10, -15));

        NEG_ATTRIBUTES_POOL.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_DAMAGE_MULTI, 15f, -20, -25));
        NEG_ATTRIBUTES_POOL.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_RESIST, 15f, -10, -15));

        NEG_ATTRIBUTES_POOL.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_DAMAGE_MULTI, 15f, -20, -25));
        NEG_ATTRIBUTES_POOL.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_RESIST, 15f, -10, -15));

        NEG_ATTRIBUTES_POOL.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_DAMAGE_MULTI, 15f, -20, -25));
        NEG_ATTRIBUTES_POOL.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_RESIST, 15f, -3, -4));

        NEG_ATTRIBUTES_POOL.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_DAMAGE_MULTI, 15f, -20, -25));
        NEG_ATTRIBUTES_POOL.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_RESIST, 15f, -8, -9));
    }

    /// <summary>
    /// Clears the table's current list and adds one weighted item per pool entry. Each item wraps a
    /// new ArtifactAttributeMapRef built from that entry, and its probabilityWeight comes from the
    /// entry's weight. The same table object that was passed in is returned.
    /// </summary>
    static LootTableManager.ArtifactAttributeTable loadArtifactAttributeTable(LootTableManager.ArtifactAttributeTable targetTable, List<ArtifactAttributeMapRef> attributes)
    {
        targetTable.lootDropItems.Clear();

        foreach (ArtifactAttributeMapRef aa in attributes)
        {
            LootTableManager.ArtifactAttributeItem newItem = new LootTableManager.ArtifactAttributeItem();
            newItem.item = new ArtifactAttributeMapRef(aa);
            newItem.probabilityWeight = aa.weight;
            targetTable.lootDropItems.Add(newItem);
        }

        return targetTable;
    }

    /// <summary>
    /// The positive and negative sides use the same attribute count. The negative roll receives the
    /// positive results as exclusions, so it can never pick an attribute type that was already
    /// rolled as positive. None of the positive types appear in the negative pool as it is defined
    /// here.
    /// </summary>
    public static DepthRoom RollDepthAltarRoom()
    {
        DepthRoom depthRoom = new DepthRoom();
        depthRoom.roomType = DepthRoom.RoomType.Altar;
        depthRoom.defaultAttributes = new List<ArtifactAttribute>();

        

        int numOfAttributes = RollAltarNumOfAttributes();

        // Rebuilds the tables, because a previous roll may have filtered or removed entries from
        // them.
        refreshTables();

        // With repeat set, picked entries stay in the table, so the same positive type can come up
        // more than once. For example, a count of 4 drawn from only 3 entries must repeat at least
        // one type.
        List<ArtifactAttribute> posAttributes = RollDepthAltarAttributes(numOfAttributes, ALTAR_POS_ATTRIBUTES_TABLE, new List<ArtifactAttribute>(), true);

        // Without repeat, each pick is removed from the table. Four picks therefore give four
        // different types out of the 22 negative entries.
        List<ArtifactAttribute> negAttributes = RollDepthAltarAttributes(numOfAttributes, NEG_ATTRIBUTES_TABLE, posAttributes);

        depthRoom.rewardEffect = DepthAltarDataManager.getAltarEffect(posAttributes);
        depthRoom.negativeEffect = DepthAltarDataManager.getAltarEffect(negAttributes, EffectData.EffectType.Debuff);

        return depthRoom;

    }

    static int RollAltarNumOfAttributes()
    {
        // A fresh table is built on every call. Weights of 30 and 20 make 3 the more likely count,
        // ahead of 4.
        DepthFloorDropTable table = new DepthFloorDropTable();

        DepthFloorLootItem di1 = new DepthFloorLootItem();
        di1.item = 3;
        di1.probabilityWeight = 30;
        table.lootDropItems.Add(di1);

        DepthFloorLootItem di2 = new DepthFloorLootItem();
        di2.item = 4;
        di2.probabilityWeight = 20;
        table.lootDropItems.Add(di2);

        table.ValidateTable();

        return table.PickLootDropItem().item;
    }


    static List<ArtifactAttribute> RollDepthAltarAttributes(int numOfAttributes, LootTableManager.ArtifactAttributeTable table, List<ArtifactAttribute> excludedAttributes, bool repeat = false)
    {
        List<ArtifactAttribute> result = new List<ArtifactAttribute>();

        //Exclusion for same attribute;
        table.lootDropItems = table.lootDropItems.Where(lootDropItem => excludedAttributes.FindIndex(attribute => attribute.attributeType == lootDropItem.item.attributeType) == -1).ToList();

        for (int i = 0; i < numOfAttributes; i++)
        {
            // Validation runs before every pick because the previous pick may have removed an
            // entry.
            table.ValidateTable();
            LootTableManager.ArtifactAttributeItem attributeRef = table.PickLootDropItem();

            if (!repeat)
                table.lootDropItems.Remove(attributeRef);

            ArtifactAttribute attribute = new ArtifactAttribute();
            attribute.attributeType = attributeRef.item.attributeType;
            attribute.refId = attributeRef.item.refId;
            attribute.addedType = ArtifactAttribute.AddedType.DEPTH;

            // Unity's integer Random.Range excludes its upper bound, so quality falls between 1
            // and 10.
            int quality = Random.Range(1, 11);
            attribute.quality = quality;

            // Tier is always 1, so only the T1 range is filled, and it is copied from the picked
            // reference.
            attribute.tier = 1;

            attribute.T1_MIN = attributeRef.item.MIN;
            attribute.T1_MAX = attributeRef.item.MAX;

            //Locup new values of attribute
            AttributesManager.ATRM.LoadAttribute(attribute);

            result.Add(attribute);
        }

        return result;
    }

    /// <summary>
    /// The id is a float drawn between 10000 and 20000 and rounded to an int. For example, 12345.6
    /// gives 12346, which produces the key ALTAR_EFFECT_12346. Nothing here checks that the id is
    /// unique.
    /// </summary>
    public static EffectData getAltarEffect(List<ArtifactAttribute> attributes, EffectData.EffectType effectType = EffectData.EffectType.Buff)
    {
        //Create Effect Instance ID;
        int uuid = Mathf.RoundToInt(Random.Range(10000.0f, 20000.0f));

        Skill altarSkill = new Skill();

        altarSkill.SkillName = "Altar";
        altarSkill.Key = "ALTAR_EFFECT_" + uuid;
        altarSkill.Icon = DepthDataManager.DDM.altarSprite;

        EffectData result = UtilsManager.getGenericSkillEffect(altarSkill, effectType);

        // The same id used in the skill key is written to the effect, which ties the two together.
        result.idOverride = uuid;
        result.attributes = attributes;

        // The description text is generated from the rolled attributes.
        result.descriptionOverride = DepthDataManager.getDescriptionTextByAttributes(attributes);

        return result;
    }

    /// <summary>
    /// Private int-valued loot types, used only by RollAltarNumOfAttributes to pick the attribute
    /// count.
    /// </summary>
    private class DepthFloorLootItem : GenericLootDropItem<int>
    {

    }
    
    private class DepthFloorDropTable : GenericLootDropTable<DepthFloorLootItem, int>
    {
    }
}
