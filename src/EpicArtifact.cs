/*
 * Builds attribute pools per artifact type as new lists: a FREE, a LIMIT and a MAX pool of
 * ArtifactAttributeMapRef entries, and a STAPLE pool of bare AttriubteType values. Callers use the
 * four public dispatchers. Each switches on Artifact.ArtifactType and forwards to one private
 * builder for that type, and any unmatched type gets a new empty list. Builders share no state and
 * need no call order. FREE builders also add TALENT_LEVEL entries whose unlock level is read from
 * TalentDataController.TDM while the list is built.
 */
using System.Collections.Generic;


/// <summary>
/// The class has no fields, so nothing is cached between calls and two calls for the same type
/// return two separate, equal lists. The private builders are grouped by type in the order AMULET,
/// RING, BODYARMOR, HELM, PANTS, SHIELD, AXE, SWORD, BOW, STAFF. Each group gives FREE, LIMIT, MAX
/// and STAPLE in that order, so a change to one type's pools stays within one contiguous group.
/// </summary>
public static class EpicArtifact
{
    /// <summary>
    /// Maps an artifact type to its FREE pool by handing off to that type's builder and returning
    /// the builder's list unchanged. Because the builder allocates it, the caller owns the result
    /// and may sort, filter or remove from it freely. For example, SHIELD runs
    /// get_A_SHIELD_ATTRS_FREE_PICK_POOL and returns 26 entries: 17 plain attributes followed by 9
    /// TALENT_LEVEL entries. These FREE pools are the only ones in the class that call into
    /// TalentDataController.TDM.
    /// </summary>
    public static List<ArtifactAttributeMapRef> get_FREE_PICK_POOL_ByArifactType(Artifact.ArtifactType type)
    {
        // Every case returns, so there is no fall-through between cases. Supporting another
        // artifact type needs a new case here and in each of the other three dispatchers, each
        // paired with its own builder. A type left out of a dispatcher is not reported and simply
        // lands in that dispatcher's default branch.
        switch (type) {
        case Artifact.ArtifactType.AMULET:
            return get_A_AMULET_ATTRS_FREE_PICK_POOL ();
        case Artifact.ArtifactType.RING:
            return get_A_RING_ATTRS_FREE_PICK_POOL ();
        case Artifact.ArtifactType.BODYARMOR:
            return get_A_BODY_ARMOR_ATTRS_FREE_PICK_POOL ();
        case Artifact.ArtifactType.HELM:
            return get_A_HELM_ATTRS_FREE_PICK_POOL ();
        case Artifact.ArtifactType.PANTS:
            return get_A_PANTS_ATTRS_FREE_PICK_POOL ();
        case Artifact.ArtifactType.SHIELD:
            return get_A_SHIELD_ATTRS_FREE_PICK_POOL ();
        case Artifact.ArtifactType.AXE:
            return get_A_AXE_ATTRS_FREE_PICK_POOL ();
        case Artifact.ArtifactType.SWORD:
            return get_A_SWORD_ATTRS_FREE_PICK_POOL ();
        case Artifact.ArtifactType.BOW:
            return get_A_BOW_ATTRS_FREE_PICK_POOL ();
        case Artifact.ArtifactType.STAFF:
            return get_A_STAFF_ATTRS_FREE_PICK_POOL ();
        // Covers any type not named above, including an integer cast to Artifact.ArtifactType that
        // matches no member. It returns a new empty list rather than null, so callers can iterate
        // the result or check Count without a null test.
        default:
            return new List<ArtifactAttributeMapRef> ();
        }
    }

    /// <summary>
    /// Selects the LIMIT pool for a type. Only BODYARMOR, HELM, PANTS, SHIELD, AXE, SWORD, BOW and
    /// STAFF build non-empty LIMIT pools. AMULET and RING reach builders that return empty lists,
    /// which a caller cannot tell apart from the default branch. BODYARMOR, HELM, PANTS and SHIELD
    /// each give one entry, and the other four give five.
    /// </summary>
    public static List<ArtifactAttributeMapRef> get_LIMIT_PICK_POOL_ByArifactType(Artifact.ArtifactType type)
    {
        switch (type) {
        case Artifact.ArtifactType.AMULET:
            return get_A_AMULET_ATTRS_LIMIT_PICK_POOL ();
        case Artifact.ArtifactType.RING:
            return get_A_RING_ATTRS_LIMIT_PICK_POOL ();
        case Artifact.ArtifactType.BODYARMOR:
            return get_A_BODY_ARMOR_ATTRS_LIMIT_PICK_POOL ();
        case Artifact.ArtifactType.HELM:
            return get_A_HELM_ATTRS_LIMIT_PICK_POOL ();
        case Artifact.ArtifactType.PANTS:
            return get_A_PANTS_ATTRS_LIMIT_PICK_POOL ();
        case Artifact.ArtifactType.SHIELD:
            return get_A_SHIELD_ATTRS_LIMIT_PICK_POOL ();
        case Artifact.ArtifactType.AXE:
            return get_A_AXE_ATTRS_LIMIT_PICK_POOL ();
        case Artifact.ArtifactType.SWORD:
            return get_A_SWORD_ATTRS_LIMIT_PICK_POOL ();
        case Artifact.ArtifactType.BOW:
            return get_A_BOW_ATTRS_LIMIT_PICK_POOL ();
        case Artifact.ArtifactType.STAFF:
            return get_A_STAFF_ATTRS_LIMIT_PICK_POOL ();
        // Same fallback as the FREE dispatcher: a new empty list, never null. An empty result
        // therefore does not show whether the type had a case.
        default:
            return new List<ArtifactAttributeMapRef> ();
        }
    }

    /// <summary>
    /// Selects the MAX pool for a type. Only AXE, SWORD, BOW and STAFF build non-empty MAX pools,
    /// and each holds 15 entries in three five-entry damage blocks. The other six named types
    /// return empty lists from their builders, the same as the default branch.
    /// </summary>
    public static List<ArtifactAttributeMapRef> get_MAX_PICK_POOL_ByArifactType(Artifact.ArtifactType type)
    {
        switch (type) {
        case Artifact.ArtifactType.AMULET:
            return get_A_AMULET_ATTRS_MAX_PICK_POOL ();
        case Artifact.ArtifactType.RING:
            return get_A_RING_ATTRS_MAX_PICK_POOL ();
        case Artifact.ArtifactType.BODYARMOR:
            return get_A_BODY_ARMOR_ATTRS_MAX_PICK_POOL ();
        case Artifact.ArtifactType.HELM:
            return get_A_HELM_ATTRS_MAX_PICK_POOL ();
        case Artifact.ArtifactType.PANTS:
            return get_A_PANTS_ATTRS_MAX_PICK_POOL ();
        case Artifact.ArtifactType.SHIELD:
            return get_A_SHIELD_ATTRS_MAX_PICK_POOL ();
        case Artifact.ArtifactType.AXE:
            return get_A_AXE_ATTRS_MAX_PICK_POOL ();
        case Artifact.ArtifactType.SWORD:
            return get_A_SWORD_ATTRS_MAX_PICK_POOL ();
        case Artifact.ArtifactType.BOW:
            return get_A_BOW_ATTRS_MAX_PICK_POOL ();
        case Artifact.ArtifactType.STAFF:
            return get_A_STAFF_ATTRS_MAX_PICK_POOL ();
        // Unmatched types again receive a new empty list of ArtifactAttributeMapRef.
        default:
            return new List<ArtifactAttributeMapRef> ();
        }
    }

    /// <summary>
    /// Unlike the other three dispatchers, this returns bare AttriubteType values with no float,
    /// string or int data attached. Only SHIELD and STAFF produce a non-empty list, with one value
    /// each. Every other type, named or not, gives an empty list, so a caller must treat Count 0 as
    /// the normal case here.
    /// </summary>
    public static List<ArtifactAttribute.AttriubteType> get_STAPLE_PICK_POOL_ByArifactType(Artifact.ArtifactType type)
    {
        switch (type) {
        case Artifact.ArtifactType.AMULET:
            return get_A_AMULET_ATTRS_STAPLE_PICK_POOL ();
        case Artifact.ArtifactType.RING:
            return get_A_RING_ATTRS_STAPLE_PICK_POOL ();
        case Artifact.ArtifactType.BODYARMOR:
            return get_A_BODY_ARMOR_ATTRS_STAPLE_PICK_POOL ();
        case Artifact.ArtifactType.HELM:
            return get_A_HELM_ATTRS_STAPLE_PICK_POOL ();
        case Artifact.ArtifactType.PANTS:
            return get_A_PANTS_ATTRS_STAPLE_PICK_POOL ();
        case Artifact.ArtifactType.SHIELD:
            return get_A_SHIELD_ATTRS_STAPLE_PICK_POOL ();
        case Artifact.ArtifactType.AXE:
            return get_A_AXE_ATTRS_STAPLE_PICK_POOL ();
        case Artifact.ArtifactType.SWORD:
            return get_A_SWORD_ATTRS_STAPLE_PICK_POOL ();
        case Artifact.ArtifactType.BOW:
            return get_A_BOW_ATTRS_STAPLE_PICK_POOL ();
        case Artifact.ArtifactType.STAFF:
            return get_A_STAFF_ATTRS_STAPLE_PICK_POOL ();
        // This default builds a list of the enum type to match the return type, not a list of
        // ArtifactAttributeMapRef as in the three dispatchers above.
        default:
            return new List<ArtifactAttribute.AttriubteType> ();
        }
    }


    /// <summary>
    /// Builds the amulet FREE pool: 27 plain entries, then a talent loop, then one more talent
    /// entry, 37 entries in all. Every plain entry passes string.Empty, 1, -1, -1, false after its
    /// type and float, and only the type and float vary. Floats in the plain part range from 5f to
    /// 15f. Entries are appended in source order, so list positions follow the Add calls exactly.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_AMULET_ATTRS_FREE_PICK_POOL()
    {
        // A new list on each call means two artifacts never share a pool object. Removing an entry
        // from one returned list cannot shrink what the next caller receives.
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();

        // Resource and healing group: HP percent, crit chance, crit damage, heal power flat and
        // percent, then mana flat and percent. The floats are 15f, 5f, 5f, 15f, 10f, 15f and 15f
        // in that order, and the ring builder repeats them exactly.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_PERCENT, 15f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_CRIT_CHANCE, 5f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_CRIT_DAMANGE, 5f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT, 15f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_PERCENT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_FLAT, 15f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_PERCENT, 15f, string.Empty, 1, -1, -1, false));

        // The two TANK chance attributes, block and dodge, both use 5f, the low end of this pool's
        // floats. These are the only FREE pools in the class that offer INCREASE_TANK_BLOCKCHANCE,
        // the value the shield's staple list holds.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_BLOCKCHANCE, 5f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_DODGECHANCE, 5f, string.Empty, 1, -1, -1, false));

        // The remaining 18 plain entries mix speed, flat HP, HP regen, flat elemental damage,
        // resists, critical heal and mana regen. NEMESIS damage, NEMESIS resist and PHYSICAL
        // resist take 5f, while the fire, ice and lightning counterparts take 10f. Physical flat
        // damage is 10f here, not 5f.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RAPID_SHOT_ARROW, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ATTKSPD_PERCENT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_CASTSPD_PERCENT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_FLAT, 15f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HPREGEN_FLAT, 15f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_DAMAGE_FLAT, 5f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_RESIST, 5f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_RESIST, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_RESIST, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_RESIST, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_RESIST, 5f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_CHANCE, 5f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_MULTI, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.MANA_REGEN_FLAT, 5f, string.Empty, 1, -1, -1, false));

        // With i starting at 1 and the bound i < 2, the body runs once. The check 1 < 2 passes,
        // the body adds its entries, i becomes 2, and 2 < 2 ends the loop. Each talent entry
        // therefore gets 1 in both int slots that plain entries fill with -1. Raising the bound to
        // 3 would append a second copy of every talent below, carrying 2, 2.
        for(int i = 1; i < 2; i++)
        {
			// Talent entries use TALENT_LEVEL with 3f and the talent key as the string. Where
			// plain entries put 1, they put that talent's unLockLevel as returned by
			// TalentDataController.TDM.FindTalentByKey. The lookup runs each time the pool is
			// built, so the value reflects the talent data at call time, and the talent data has
			// to be in place before this builder is called.
			newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "SPIRIT_RITUAL", TalentDataController.TDM.FindTalentByKey("SPIRIT_RITUAL").unLockLevel, i, i, false));
			newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "NATURE_GIFT", TalentDataController.TDM.FindTalentByKey("NATURE_GIFT").unLockLevel, i, i, false));
			newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "STAR_CALL", TalentDataController.TDM.FindTalentByKey("STAR_CALL").unLockLevel, i, i, false));
			newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "BODY_AND_MIND", TalentDataController.TDM.FindTalentByKey("BODY_AND_MIND").unLockLevel, i, i, false));
			newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "HOLY_HALO", TalentDataController.TDM.FindTalentByKey("HOLY_HALO").unLockLevel, i, i, false));
			newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "CATACLYSM", TalentDataController.TDM.FindTalentByKey("CATACLYSM").unLockLevel, i, i, false));
			newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "BLOSSOM", TalentDataController.TDM.FindTalentByKey("BLOSSOM").unLockLevel, i, i, false));
			// FROST_BITE is added here inside the loop and again after it. With i = 1 both copies
			// carry the same arguments, so the amulet pool holds two FROST_BITE entries.
			newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "FROST_BITE", TalentDataController.TDM.FindTalentByKey("FROST_BITE").unLockLevel, i, i, false));
			newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "POISON", TalentDataController.TDM.FindTalentByKey("POISON").unLockLevel, i, i, false));
        }

        // This entry sits outside the loop with literal 1, 1 rather than i, i. It keeps those
        // values even if the loop bound changes, and it is added exactly once per call.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "FROST_BITE", TalentDataController.TDM.FindTalentByKey("FROST_BITE").unLockLevel, 1, 1, false));

        // The returned count is 27 plain + 9 looped talents + 1 trailing talent = 37.
        return newPool;
    }

    /// <summary>
    /// Built empty, so get_LIMIT_PICK_POOL_ByArifactType returns zero entries for AMULET.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_AMULET_ATTRS_LIMIT_PICK_POOL()
    {
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();

        return newPool;
    }

    /// <summary>
    /// Empty amulet MAX pool. Iterating it does nothing, and no TDM lookup happens here.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_AMULET_ATTRS_MAX_PICK_POOL()
    {
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();

        return newPool;
    }

    /// <summary>
    /// No staple values are defined for amulets, so the returned list has Count 0.
    /// </summary>
    private static List<ArtifactAttribute.AttriubteType> get_A_AMULET_ATTRS_STAPLE_PICK_POOL()
    {
        List<ArtifactAttribute.AttriubteType> newPool = new List<ArtifactAttribute.AttriubteType> ();


        return newPool;
    }

    /// <summary>
    /// Builds the ring FREE pool. Its 27 plain entries match the amulet FREE pool entry for entry,
    /// with the same types, floats and order. The talent part differs: the loop leaves out
    /// FROST_BITE, and a single FROST_BITE entry follows it, giving 27 + 8 + 1 = 36 entries.
    /// Nothing ties this builder to the amulet one, so a change meant for both must be made in
    /// both.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_RING_ATTRS_FREE_PICK_POOL()
    {
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();

        // Same opening seven attributes and floats as the amulet pool: 15f, 5f, 5f, 15f, 10f, 15f,
        // 15f.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_PERCENT, 15f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_CRIT_CHANCE, 5f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_CRIT_DAMANGE, 5f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT, 15f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_PERCENT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_FLAT, 15f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_PERCENT, 15f, string.Empty, 1, -1, -1, false));

        // Block and dodge chance again at 5f. Ring and amulet are the only types whose FREE pools
        // carry these TANK chances.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_BLOCKCHANCE, 5f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_DODGECHANCE, 5f, string.Empty, 1, -1, -1, false));

        // The speed, HP, damage, resist, critical heal and mana regen run repeats the amulet's 18
        // floats unchanged.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RAPID_SHOT_ARROW, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ATTKSPD_PERCENT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_CASTSPD_PERCENT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_FLAT, 15f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HPREGEN_FLAT, 15f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_DAMAGE_FLAT, 5f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_RESIST, 5f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_RESIST, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_RESIST, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_RESIST, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_RESIST, 5f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_CHANCE, 5f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_MULTI, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.MANA_REGEN_FLAT, 5f, string.Empty, 1, -1, -1, false));

        // Runs once with i = 1, as in the amulet builder. It adds eight talent entries, each with
        // 1, 1 in the last two int slots.
        for(int i = 1; i < 2; i++)
        {
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "SPIRIT_RITUAL", TalentDataController.TDM.FindTalentByKey("SPIRIT_RITUAL").unLockLevel, i, i, false));
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "NATURE_GIFT", TalentDataController.TDM.FindTalentByKey("NATURE_GIFT").unLockLevel, i, i, false));
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "STAR_CALL", TalentDataController.TDM.FindTalentByKey("STAR_CALL").unLockLevel, i, i, false));
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "BODY_AND_MIND", TalentDataController.TDM.FindTalentByKey("BODY_AND_MIND").unLockLevel, i, i, false));
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "HOLY_HALO", TalentDataController.TDM.FindTalentByKey("HOLY_HALO").unLockLevel, i, i, false));
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "CATACLYSM", TalentDataController.TDM.FindTalentByKey("CATACLYSM").unLockLevel, i, i, false));
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "BLOSSOM", TalentDataController.TDM.FindTalentByKey("BLOSSOM").unLockLevel, i, i, false));
            // POISON closes the loop. In the amulet loop FROST_BITE sits between BLOSSOM and
            // POISON, but here it appears only below the loop.
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "POISON", TalentDataController.TDM.FindTalentByKey("POISON").unLockLevel, i, i, false));
        }

        // The ring pool's only FROST_BITE entry, with fixed 1, 1, so FROST_BITE occurs once here
        // against twice in the amulet pool.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "FROST_BITE", TalentDataController.TDM.FindTalentByKey("FROST_BITE").unLockLevel, 1, 1, false));

        return newPool;
    }

    /// <summary>
    /// Empty ring LIMIT pool, as for the amulet.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_RING_ATTRS_LIMIT_PICK_POOL()
    {
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();

        return newPool;
    }

    /// <summary>
    /// Empty ring MAX pool.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_RING_ATTRS_MAX_PICK_POOL()
    {
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();

        return newPool;
    }

    /// <summary>
    /// Empty ring staple list.
    /// </summary>
    private static List<ArtifactAttribute.AttriubteType> get_A_RING_ATTRS_STAPLE_PICK_POOL()
    {
        List<ArtifactAttribute.AttriubteType> newPool = new List<ArtifactAttribute.AttriubteType> ();

        return newPool;
    }







    /// <summary>
    /// Builds the body armor FREE pool from 18 plain entries and 8 talent entries, 26 in all.
    /// Against the helm builder, four floats are doubled: TANK_HP_FLAT, ALL_HP_PERCENT and both
    /// critical heal entries use 20f where the helm uses 10f. There is also no cast speed entry.
    /// Unlike the amulet and ring pools, it has no crit, attack speed or damage attributes.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_BODY_ARMOR_ATTRS_FREE_PICK_POOL()
    {
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();

        // ALL_HP_FLAT at 20f is the same type and float as the single entry in the body armor
        // LIMIT pool, so this attribute is offered by both pools.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_FLAT, 20f, string.Empty, 1, -1, -1, false));
        // Heal power and mana, flat and percent, all at 10f, five points below the amulet's 15f
        // for the flat values.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_PERCENT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_PERCENT, 10f, string.Empty, 1, -1, -1, false));

        // Resist block: physical and NEMESIS at 5f, and fire, ice and lightning at 10f. The helm
        // uses the same five floats, and the pants and shield builders use exactly double them.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_RESIST, 5f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_RESIST, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_RESIST, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_RESIST, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_RESIST, 5f, string.Empty, 1, -1, -1, false));

        // HP regen and shield effect share 5f. The block then covers tank HP flat and percent,
        // overall HP percent, both critical heal entries and dodge, with 20f, 5f, 20f, 20f, 20f
        // and 10f.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HPREGEN_FLAT, 5f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_SHIELD_EFFECT, 5f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_HP_FLAT, 20f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_HP_PERCENT, 5f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_PERCENT, 20f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_CHANCE, 20f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_MULTI, 20f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.ALL_DODGE_CHANCE, 10f, string.Empty, 1, -1, -1, false));

        // A single pass with i = 1 adds four pairs of talents. The helm, pants and shield loops
        // use the same eight keys in the same order.
        for(int i = 1; i < 2; i++)
        {
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "SPIRIT_RITUAL", TalentDataController.TDM.FindTalentByKey("SPIRIT_RITUAL").unLockLevel, i, i, false));
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "NATURE_GIFT", TalentDataController.TDM.FindTalentByKey("NATURE_GIFT").unLockLevel, i, i, false));

            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "HEIGHTENED_SENSES", TalentDataController.TDM.FindTalentByKey("HEIGHTENED_SENSES").unLockLevel, i, i, false));
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "STONE_FORM", TalentDataController.TDM.FindTalentByKey("STONE_FORM").unLockLevel, i, i, false));

            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "DEVOTION", TalentDataController.TDM.FindTalentByKey("DEVOTION").unLockLevel, i, i, false));
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "LEADERSHIP", TalentDataController.TDM.FindTalentByKey("LEADERSHIP").unLockLevel, i, i, false));

            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "HOLY_SHIELD", TalentDataController.TDM.FindTalentByKey("HOLY_SHIELD").unLockLevel, i, i, false));
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "BLOOD_RITUAL", TalentDataController.TDM.FindTalentByKey("BLOOD_RITUAL").unLockLevel, i, i, false));
        }

        return newPool;
    }

    /// <summary>
    /// Holds one entry, ALL_HP_FLAT at 20f with the plain-entry arguments, so this LIMIT pool
    /// offers only that attribute.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_BODY_ARMOR_ATTRS_LIMIT_PICK_POOL()
    {
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();

        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_FLAT, 20f, string.Empty, 1, -1, -1, false));
        return newPool;
    }

    /// <summary>
    /// Empty body armor MAX pool.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_BODY_ARMOR_ATTRS_MAX_PICK_POOL()
    {
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();

        return newPool;
    }

    /// <summary>
    /// Empty body armor staple list.
    /// </summary>
    private static List<ArtifactAttribute.AttriubteType> get_A_BODY_ARMOR_ATTRS_STAPLE_PICK_POOL()
    {
        List<ArtifactAttribute.AttriubteType> newPool = new List<ArtifactAttribute.AttriubteType> ();
        return newPool;
    }





    /// <summary>
    /// Builds the helm FREE pool: 19 plain entries plus 8 talent entries, 27 in total. Of the
    /// BODYARMOR, HELM, PANTS and SHIELD FREE pools, it alone includes INCREASE_CASTSPD_PERCENT,
    /// which makes it one entry longer than body armor and pants.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_HELM_ATTRS_FREE_PICK_POOL()
    {
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();
        // Opens with the same five HP, heal power and mana entries and floats as body armor: 20f,
        // then four at 10f.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_FLAT, 20f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_PERCENT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_PERCENT, 10f, string.Empty, 1, -1, -1, false));

        // Helm resists match body armor: 5f, 10f, 10f, 10f, 5f.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_RESIST, 5f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_RESIST, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_RESIST, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_RESIST, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_RESIST, 5f, string.Empty, 1, -1, -1, false));

        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HPREGEN_FLAT, 5f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_SHIELD_EFFECT, 5f, string.Empty, 1, -1, -1, false));
        // From here the helm's floats drop to 10f where body armor uses 20f: TANK_HP_FLAT,
        // ALL_HP_PERCENT, CRITICAL_HEAL_CHANCE and CRITICAL_HEAL_MULTI.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_HP_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_HP_PERCENT, 5f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_PERCENT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_CHANCE, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_MULTI, 10f, string.Empty, 1, -1, -1, false));
        // Cast speed at 10f is the helm's extra entry. It comes before dodge, so dodge is the 19th
        // entry here rather than the 18th.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_CASTSPD_PERCENT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.ALL_DODGE_CHANCE, 10f, string.Empty, 1, -1, -1, false));

        // Runs once with i = 1 and adds the same eight talents as body armor, each with 1, 1.
        for(int i = 1; i < 2; i++)
        {
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "SPIRIT_RITUAL", TalentDataController.TDM.FindTalentByKey("SPIRIT_RITUAL").unLockLevel, i, i, false));
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "NATURE_GIFT", TalentDataController.TDM.FindTalentByKey("NATURE_GIFT").unLockLevel, i, i, false));

            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "HEIGHTENED_SENSES", TalentDataController.TDM.FindTalentByKey("HEIGHTENED_SENSES").unLockLevel, i, i, false));
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "STONE_FORM", TalentDataController.TDM.FindTalentByKey("STONE_FORM").unLockLevel, i, i, false));

            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "DEVOTION", TalentDataController.TDM.FindTalentByKey("DEVOTION").unLockLevel, i, i, false));
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "LEADERSHIP", TalentDataController.TDM.FindTalentByKey("LEADERSHIP").unLockLevel, i, i, false));

            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "HOLY_SHIELD", TalentDataController.TDM.FindTalentByKey("HOLY_SHIELD").unLockLevel, i, i, false));
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "BLOOD_RITUAL", TalentDataController.TDM.FindTalentByKey("BLOOD_RITUAL").unLockLevel, i, i, false));
        }

        return newPool;
    }

    /// <summary>
    /// A single ALL_HP_FLAT entry at 20f, the same as the body armor, pants and shield LIMIT pools.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_HELM_ATTRS_LIMIT_PICK_POOL()
    {
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();

        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_FLAT, 20f, string.Empty, 1, -1, -1, false));
        return newPool;
    }

    /// <summary>
    /// Empty helm MAX pool.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_HELM_ATTRS_MAX_PICK_POOL()
    {
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();

        return newPool;
    }

    /// <summary>
    /// Empty helm staple list.
    /// </summary>
    private static List<ArtifactAttribute.AttriubteType> get_A_HELM_ATTRS_STAPLE_PICK_POOL()
    {
        List<ArtifactAttribute.AttriubteType> newPool = new List<ArtifactAttribute.AttriubteType> ();

        return newPool;
    }





    /// <summary>
    /// Builds the pants FREE pool, 18 plain plus 8 talent entries for 26. It matches the helm pool
    /// except that the five resists are doubled to 10f, 20f, 20f, 20f, 10f, and there is no cast
    /// speed entry.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_PANTS_ATTRS_FREE_PICK_POOL()
    {
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();
        // Same leading HP, heal power and mana entries as helm and body armor.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_FLAT, 20f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_PERCENT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_PERCENT, 10f, string.Empty, 1, -1, -1, false));

        // Pants resists are twice the helm values, and the shield builder reuses these same five
        // floats.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_RESIST, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_RESIST, 20f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_RESIST, 20f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_RESIST, 20f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_RESIST, 10f, string.Empty, 1, -1, -1, false));

        // These eight entries match the helm's corresponding ones without cast speed: 5f, 5f, 10f,
        // 5f, 10f, 10f, 10f, 10f.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HPREGEN_FLAT, 5f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_SHIELD_EFFECT, 5f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_HP_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_HP_PERCENT, 5f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_PERCENT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_CHANCE, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_MULTI, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.ALL_DODGE_CHANCE, 10f, string.Empty, 1, -1, -1, false));

        // One pass with i = 1, using the same eight talent keys as helm and body armor.
        for(int i = 1; i < 2; i++)
        {
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "SPIRIT_RITUAL", TalentDataController.TDM.FindTalentByKey("SPIRIT_RITUAL").unLockLevel, i, i, false));
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "NATURE_GIFT", TalentDataController.TDM.FindTalentByKey("NATURE_GIFT").unLockLevel, i, i, false));

            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "HEIGHTENED_SENSES", TalentDataController.TDM.FindTalentByKey("HEIGHTENED_SENSES").unLockLevel, i, i, false));
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "STONE_FORM", TalentDataController.TDM.FindTalentByKey("STONE_FORM").unLockLevel, i, i, false));

            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "DEVOTION", TalentDataController.TDM.FindTalentByKey("DEVOTION").unLockLevel, i, i, false));
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "LEADERSHIP", TalentDataController.TDM.FindTalentByKey("LEADERSHIP").unLockLevel, i, i, false));

            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "HOLY_SHIELD", TalentDataController.TDM.FindTalentByKey("HOLY_SHIELD").unLockLevel, i, i, false));
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "BLOOD_RITUAL", TalentDataController.TDM.FindTalentByKey("BLOOD_RITUAL").unLockLevel, i, i, false));
        }

        return newPool;
    }


    /// <summary>
    /// The single ALL_HP_FLAT 20f entry shared with the body armor, helm and shield LIMIT builders.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_PANTS_ATTRS_LIMIT_PICK_POOL()
    {
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();

        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_FLAT, 20f, string.Empty, 1, -1, -1, false));
        return newPool;
    }

    /// <summary>
    /// Empty pants MAX pool.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_PANTS_ATTRS_MAX_PICK_POOL()
    {
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();

        return newPool;
    }

    /// <summary>
    /// Empty pants staple list.
    /// </summary>
    private static List<ArtifactAttribute.AttriubteType> get_A_PANTS_ATTRS_STAPLE_PICK_POOL()
    {
        List<ArtifactAttribute.AttriubteType> newPool = new List<ArtifactAttribute.AttriubteType> ();

        return newPool;
    }





    /// <summary>
    /// Builds the shield FREE pool: 17 plain entries plus 9 talents, 26 in total. Of the BODYARMOR,
    /// HELM, PANTS and SHIELD FREE pools, only this one leaves out INCREASE_ALL_HP_FLAT, while the
    /// shield's LIMIT pool consists of exactly that attribute.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_SHIELD_ATTRS_FREE_PICK_POOL()
    {
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();
        // Starts directly with heal power and mana at 10f each. No ALL_HP_FLAT line comes before
        // them as it does in the helm and pants builders.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_PERCENT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_PERCENT, 10f, string.Empty, 1, -1, -1, false));

        // Resists use the pants floats: 10f, 20f, 20f, 20f, 10f.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_RESIST, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_RESIST, 20f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_RESIST, 20f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_RESIST, 20f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_RESIST, 10f, string.Empty, 1, -1, -1, false));

        // The next eight entries copy the pants values in the same order: 5f, 5f, 10f, 5f, 10f,
        // 10f, 10f, 10f.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HPREGEN_FLAT, 5f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_SHIELD_EFFECT, 5f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_HP_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_HP_PERCENT, 5f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_PERCENT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_CHANCE, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_MULTI, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.ALL_DODGE_CHANCE, 10f, string.Empty, 1, -1, -1, false));

        // A single pass with i = 1 adds the eight talents shared with body armor, helm and pants,
        // then SHIELD_BASH.
        for(int i = 1; i < 2; i++)
        {
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "SPIRIT_RITUAL", TalentDataController.TDM.FindTalentByKey("SPIRIT_RITUAL").unLockLevel, i, i, false));
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "NATURE_GIFT", TalentDataController.TDM.FindTalentByKey("NATURE_GIFT").unLockLevel, i, i, false));

            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "HEIGHTENED_SENSES", TalentDataController.TDM.FindTalentByKey("HEIGHTENED_SENSES").unLockLevel, i, i, false));
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "STONE_FORM", TalentDataController.TDM.FindTalentByKey("STONE_FORM").unLockLevel, i, i, false));

            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "DEVOTION", TalentDataController.TDM.FindTalentByKey("DEVOTION").unLockLevel, i, i, false));
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "LEADERSHIP", TalentDataController.TDM.FindTalentByKey("LEADERSHIP").unLockLevel, i, i, false));

            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "HOLY_SHIELD", TalentDataController.TDM.FindTalentByKey("HOLY_SHIELD").unLockLevel, i, i, false));
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "BLOOD_RITUAL", TalentDataController.TDM.FindTalentByKey("BLOOD_RITUAL").unLockLevel, i, i, false));

            // Only this builder adds SHIELD_BASH, which makes this loop one entry longer than the
            // body armor, helm and pants loops.
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "SHIELD_BASH", TalentDataController.TDM.FindTalentByKey("SHIELD_BASH").unLockLevel, i, i, false));
        }

        return newPool;
    }

    /// <summary>
    /// A single ALL_HP_FLAT entry at 20f, an attribute missing from the shield's own FREE pool.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_SHIELD_ATTRS_LIMIT_PICK_POOL()
    {
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();

        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_FLAT, 20f, string.Empty, 1, -1, -1, false));

        return newPool;
    }

    /// <summary>
    /// Empty shield MAX pool.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_SHIELD_ATTRS_MAX_PICK_POOL()
    {
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();

        return newPool;
    }

    /// <summary>
    /// Shield is one of two types with a non-empty staple list. It holds only
    /// INCREASE_TANK_BLOCKCHANCE, which the shield FREE pool does not contain, so the attribute is
    /// reachable for shields only through this list.
    /// </summary>
    private static List<ArtifactAttribute.AttriubteType> get_A_SHIELD_ATTRS_STAPLE_PICK_POOL()
    {
        List<ArtifactAttribute.AttriubteType> newPool = new List<ArtifactAttribute.AttriubteType> ();
        newPool.Add(ArtifactAttribute.AttriubteType.INCREASE_TANK_BLOCKCHANCE);

        return newPool;
    }





    /// <summary>
    /// Builds the axe FREE pool: 28 plain entries in six blocks and 7 talent entries, 35 in total.
    /// The blocks are BERZERKER flat damage, BERZERKER damage multipliers, TANK flat damage, heal
    /// power and mana, ALL flat damage with critical heal, and BERZERKER crit and speed. The sword
    /// builder has the same shape with TANK and BERZERKER swapped in the first three blocks.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_AXE_ATTRS_FREE_PICK_POOL()
    {
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();

        // Each damage block uses the element order physical, fire, ice, lightning, NEMESIS. Here
        // the floats are 20f, 10f, 10f, 10f, 5f, matching the axe LIMIT pool exactly.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_PHYSICAL_DAMAGE_FLAT, 20f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_FIRE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_ICE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_LIGHTNING_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_NEMESIS_DAMAGE_FLAT, 5f, string.Empty, 1, -1, -1, false));

        // The multiplier floats are 15f, 10f, 10f, 10f, 5f, so only the physical entry differs
        // from the flat block.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_PHYSICAL_DAMAGE_MULTI, 15f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_FIRE_DAMAGE_MULTI, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_ICE_DAMAGE_MULTI, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_LIGHTNING_DAMAGE_MULTI, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_NEMESIS_DAMAGE_MULTI, 5f, string.Empty, 1, -1, -1, false));

        // TANK flat damage starts at 15f for physical here. The axe MAX pool lists the same five
        // types but uses 20f for physical.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_PHYSICAL_DAMAGE_FLAT, 15f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_FIRE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_ICE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_LIGHTNING_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_NEMESIS_DAMAGE_FLAT, 5f, string.Empty, 1, -1, -1, false));



        // Only three resource entries appear, heal power flat and percent and mana flat, all at
        // 10f. The axe pool has no mana percent entry.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_PERCENT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_FLAT, 10f, string.Empty, 1, -1, -1, false));

        // ALL flat damage uses lower floats than the BERZERKER and TANK blocks: 9f, 8f, 8f, 8f,
        // 3f. Both critical heal entries follow at 10f.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_DAMAGE_FLAT, 9f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_DAMAGE_FLAT, 8f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_DAMAGE_FLAT, 8f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_DAMAGE_FLAT, 8f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_DAMAGE_FLAT, 3f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_CHANCE, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_MULTI, 10f, string.Empty, 1, -1, -1, false));

        // BERZERKER crit chance, crit damage and attack speed, each at 10f, close the plain
        // entries.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_CRIT_CHANCE, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_CRIT_DAMAGE, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_ATT_SPD_PERCENT, 10f, string.Empty, 1, -1, -1, false));

        // One pass with i = 1 adds seven talents, each with 1, 1. CHAOS_STRIKE is added by no
        // other builder in this class, while the other six keys also appear in at least one other
        // loop.
        for(int i = 1; i < 2; i++)
        {
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "POISON", TalentDataController.TDM.FindTalentByKey("POISON").unLockLevel, i, i, false));
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "SMITE", TalentDataController.TDM.FindTalentByKey("SMITE").unLockLevel, i, i, false));
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "THUNDER_ASSAULT", TalentDataController.TDM.FindTalentByKey("THUNDER_ASSAULT").unLockLevel, i, i, false));

            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "CHAOS_STRIKE", TalentDataController.TDM.FindTalentByKey("CHAOS_STRIKE").unLockLevel, i, i, false));
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "REAPER_OF_SOULS", TalentDataController.TDM.FindTalentByKey("REAPER_OF_SOULS").unLockLevel, i, i, false));

            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "MARK_OF_DEATH", TalentDataController.TDM.FindTalentByKey("MARK_OF_DEATH").unLockLevel, i, i, false));
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "OBLITERATE", TalentDataController.TDM.FindTalentByKey("OBLITERATE").unLockLevel, i, i, false));
        }

        return newPool;
    }

    /// <summary>
    /// Copies the first block of the axe FREE pool exactly: BERZERKER flat damage at 20f, 10f, 10f,
    /// 10f, 5f. The two lists are built separately, so a float changed in one builder stays
    /// unchanged in the other.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_AXE_ATTRS_LIMIT_PICK_POOL()
    {
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();

        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_PHYSICAL_DAMAGE_FLAT, 20f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_FIRE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_ICE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_LIGHTNING_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_NEMESIS_DAMAGE_FLAT, 5f, string.Empty, 1, -1, -1, false));
        return newPool;
    }

    /// <summary>
    /// The FREE pool's three damage blocks, 15 entries, with no resource, ALL damage, crit or
    /// talent entries, so building it needs no talent data.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_AXE_ATTRS_MAX_PICK_POOL()
    {
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();

        // BERZERKER flat and multiplier blocks repeat the FREE pool floats unchanged.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_PHYSICAL_DAMAGE_FLAT, 20f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_FIRE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_ICE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_LIGHTNING_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_NEMESIS_DAMAGE_FLAT, 5f, string.Empty, 1, -1, -1, false));

        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_PHYSICAL_DAMAGE_MULTI, 15f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_FIRE_DAMAGE_MULTI, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_ICE_DAMAGE_MULTI, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_LIGHTNING_DAMAGE_MULTI, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_NEMESIS_DAMAGE_MULTI, 5f, string.Empty, 1, -1, -1, false));

        // TANK physical flat uses 20f here against 15f in the axe FREE pool. The other four TANK
        // floats are the same in both.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_PHYSICAL_DAMAGE_FLAT, 20f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_FIRE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_ICE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_LIGHTNING_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_NEMESIS_DAMAGE_FLAT, 5f, string.Empty, 1, -1, -1, false));

        return newPool;
    }

    /// <summary>
    /// Axe has no staple values.
    /// </summary>
    private static List<ArtifactAttribute.AttriubteType> get_A_AXE_ATTRS_STAPLE_PICK_POOL()
    {
        List<ArtifactAttribute.AttriubteType> newPool = new List<ArtifactAttribute.AttriubteType> ();

        return newPool;
    }






    /// <summary>
    /// Builds the sword FREE pool: 28 plain entries and 6 talents, 34 total. It leads with TANK
    /// flat damage and TANK multipliers, then BERZERKER flat damage with a 15f physical value. The
    /// same resource and ALL damage blocks as the axe follow, and TANK crit and speed entries come
    /// last.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_SWORD_ATTRS_FREE_PICK_POOL()
    {
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();
        // TANK flat damage leads at 20f physical, the same five entries as the sword LIMIT pool.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_PHYSICAL_DAMAGE_FLAT, 20f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_FIRE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_ICE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_LIGHTNING_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_NEMESIS_DAMAGE_FLAT, 5f, string.Empty, 1, -1, -1, false));

        // TANK multipliers at 15f, 10f, 10f, 10f, 5f, matching the axe's BERZERKER multiplier
        // floats.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_PHYSICAL_DAMAGE_MULTI, 15f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_FIRE_DAMAGE_MULTI, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_ICE_DAMAGE_MULTI, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_LIGHTNING_DAMAGE_MULTI, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_NEMESIS_DAMAGE_MULTI, 5f, string.Empty, 1, -1, -1, false));

        // BERZERKER flat physical is 15f here and 20f in the sword MAX pool.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_PHYSICAL_DAMAGE_FLAT, 15f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_FIRE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_ICE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_LIGHTNING_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_NEMESIS_DAMAGE_FLAT, 5f, string.Empty, 1, -1, -1, false));


        // Heal power flat and percent and mana flat at 10f, the same three resource entries as the
        // axe.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_PERCENT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_FLAT, 10f, string.Empty, 1, -1, -1, false));

        // Identical to the axe's ALL damage and critical heal entries: 9f, 8f, 8f, 8f, 3f, 10f,
        // 10f.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_DAMAGE_FLAT, 9f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_DAMAGE_FLAT, 8f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_DAMAGE_FLAT, 8f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_DAMAGE_FLAT, 8f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_DAMAGE_FLAT, 3f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_CHANCE, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_MULTI, 10f, string.Empty, 1, -1, -1, false));

        // TANK crit chance, crit damage and attack speed at 10f take the place of the axe's
        // BERZERKER trio.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_CRIT_CHANCE, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_CRIT_DAMAGE, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_ATT_SPD_PERCENT, 10f, string.Empty, 1, -1, -1, false));

        // A single pass with i = 1 adds six talents. LEADERSHIP is the only key this loop shares
        // with the BODYARMOR, HELM, PANTS and SHIELD loops.
        for(int i = 1; i < 2; i++)
        {
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "SMITE", TalentDataController.TDM.FindTalentByKey("SMITE").unLockLevel, i, i, false));
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "THUNDER_ASSAULT", TalentDataController.TDM.FindTalentByKey("THUNDER_ASSAULT").unLockLevel, i, i, false));

            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "LEADERSHIP",TalentDataController.TDM.FindTalentByKey("LEADERSHIP").unLockLevel, i, i, false));

            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "MARK_OF_DEATH", TalentDataController.TDM.FindTalentByKey("MARK_OF_DEATH").unLockLevel, i, i, false));
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "REAPER_OF_SOULS", TalentDataController.TDM.FindTalentByKey("REAPER_OF_SOULS").unLockLevel, i, i, false));
            newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "OBLITERATE", TalentDataController.TDM.FindTalentByKey("OBLITERATE").unLockLevel, i, i, false));
        }
        return newPool;
    }

    /// <summary>
    /// Copies the FREE pool's leading TANK flat block exactly: 20f, 10f, 10f, 10f, 5f.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_SWORD_ATTRS_LIMIT_PICK_POOL()
    {
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();

        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_PHYSICAL_DAMAGE_FLAT, 20f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_FIRE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_ICE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_LIGHTNING_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_NEMESIS_DAMAGE_FLAT, 5f, string.Empty, 1, -1, -1, false));
        return newPool;
    }

    /// <summary>
    /// TANK flat, TANK multiplier and BERZERKER flat blocks, 15 entries, without talents.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_SWORD_ATTRS_MAX_PICK_POOL()
    {
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();

        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_PHYSICAL_DAMAGE_FLAT, 20f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_FIRE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_ICE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_LIGHTNING_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_NEMESIS_DAMAGE_FLAT, 5f, string.Empty, 1, -1, -1, false));

        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_PHYSICAL_DAMAGE_MULTI, 15f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_FIRE_DAMAGE_MULTI, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_ICE_DAMAGE_MULTI, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_LIGHTNING_DAMAGE_MULTI, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_NEMESIS_DAMAGE_MULTI, 5f, string.Empty, 1, -1, -1, false));

        // BERZERKER physical flat rises to 20f from the FREE pool's 15f, and the other floats in
        // the block are unchanged.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_PHYSICAL_DAMAGE_FLAT, 20f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_FIRE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_ICE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_LIGHTNING_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_NEMESIS_DAMAGE_FLAT, 5f, string.Empty, 1, -1, -1, false));

        return newPool;
    }

    /// <summary>
    /// Empty sword staple list.
    /// </summary>
    private static List<ArtifactAttribute.AttriubteType> get_A_SWORD_ATTRS_STAPLE_PICK_POOL()
    {
        List<ArtifactAttribute.AttriubteType> newPool = new List<ArtifactAttribute.AttriubteType> ();
        return newPool;
    }








    /// <summary>
    /// Builds the bow FREE pool: 28 plain entries in the same six-block shape as axe and sword,
    /// with RANGER in the first two blocks and HEALER in the third. Eight talent entries follow,
    /// for 36 in total.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_BOW_ATTRS_FREE_PICK_POOL()
    {
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();
        // RANGER flat damage leads at 20f physical, and the bow LIMIT pool repeats exactly these
        // five entries.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_PHYSICAL_DAMAGE_FLAT, 20f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_FIRE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_ICE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_LIGHTNING_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_NEMESIS_DAMAGE_FLAT, 5f, string.Empty, 1, -1, -1, false));

        // RANGER multipliers at 15f, 10f, 10f, 10f, 5f.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_PHYSICAL_DAMAGE_MULTI, 15f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_FIRE_DAMAGE_MULTI, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_ICE_DAMAGE_MULTI, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_LIGHTNING_DAMAGE_MULTI, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_NEMESIS_DAMAGE_MULTI, 5f, string.Empty, 1, -1, -1, false));

        // HEALER flat damage at 15f physical, a value the bow MAX pool raises to 20f.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_PHYSICAL_DAMAGE_FLAT, 15f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_FIRE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_ICE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_LIGHTNING_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_NEMESIS_DAMAGE_FLAT, 5f, string.Empty, 1, -1, -1, false));


        // The same three resource entries at 10f as the axe and sword pools.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_PERCENT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_FLAT, 10f, string.Empty, 1, -1, -1, false));

        // The same ALL damage and critical heal floats as the axe and sword pools.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_DAMAGE_FLAT, 9f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_DAMAGE_FLAT, 8f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_DAMAGE_FLAT, 8f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_DAMAGE_FLAT, 8f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_DAMAGE_FLAT, 3f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_CHANCE, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_MULTI, 10f, string.Empty, 1, -1, -1, false));

        // RANGER crit chance, crit damage and attack speed at 10f each.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_CRIT_CHANCE, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_CRIT_DAMAGE, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_ATT_SPD_PERCENT, 10f, string.Empty, 1, -1, -1, false));

        // Runs once with i = 1 and adds eight entries but only seven distinct keys, because POISON
        // is added both first and last.
        for(int i = 1; i < 2; i++)
        {
			newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "POISON", TalentDataController.TDM.FindTalentByKey("POISON").unLockLevel, i, i, false));
			newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "RAPID_SHOT", TalentDataController.TDM.FindTalentByKey("RAPID_SHOT").unLockLevel, i, i, false));
			newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "FROST_BITE", TalentDataController.TDM.FindTalentByKey("FROST_BITE").unLockLevel, i, i, false));
			newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "STAR_CALL", TalentDataController.TDM.FindTalentByKey("STAR_CALL").unLockLevel, i, i, false));


			newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "SMITE", TalentDataController.TDM.FindTalentByKey("SMITE").unLockLevel, i, i, false));
			newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "REAPER_OF_SOULS", TalentDataController.TDM.FindTalentByKey("REAPER_OF_SOULS").unLockLevel, i, i, false));
			newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "THUNDER_ASSAULT", TalentDataController.TDM.FindTalentByKey("THUNDER_ASSAULT").unLockLevel, i, i, false));

			// The second POISON entry. With i = 1 both POISON entries carry identical arguments,
			// so the returned list holds POISON twice.
			newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "POISON", TalentDataController.TDM.FindTalentByKey("POISON").unLockLevel, i, i, false));

        }

        return newPool;
    }

    /// <summary>
    /// RANGER flat damage at 20f, 10f, 10f, 10f, 5f, the first block of the bow FREE pool.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_BOW_ATTRS_LIMIT_PICK_POOL()
    {
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();

        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_PHYSICAL_DAMAGE_FLAT, 20f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_FIRE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_ICE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_LIGHTNING_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_NEMESIS_DAMAGE_FLAT, 5f, string.Empty, 1, -1, -1, false));
        return newPool;
    }

    /// <summary>
    /// RANGER flat, RANGER multiplier and HEALER flat blocks, 15 entries.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_BOW_ATTRS_MAX_PICK_POOL()
    {
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();

        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_PHYSICAL_DAMAGE_FLAT, 20f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_FIRE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_ICE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_LIGHTNING_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_NEMESIS_DAMAGE_FLAT, 5f, string.Empty, 1, -1, -1, false));

        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_PHYSICAL_DAMAGE_MULTI, 15f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_FIRE_DAMAGE_MULTI, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_ICE_DAMAGE_MULTI, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_LIGHTNING_DAMAGE_MULTI, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_NEMESIS_DAMAGE_MULTI, 5f, string.Empty, 1, -1, -1, false));

        // HEALER physical flat is 20f here against 15f in the bow FREE pool.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_PHYSICAL_DAMAGE_FLAT, 20f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_FIRE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_ICE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_LIGHTNING_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_NEMESIS_DAMAGE_FLAT, 5f, string.Empty, 1, -1, -1, false));
        return newPool;
    }

    /// <summary>
    /// Empty bow staple list.
    /// </summary>
    private static List<ArtifactAttribute.AttriubteType> get_A_BOW_ATTRS_STAPLE_PICK_POOL()
    {
        List<ArtifactAttribute.AttriubteType> newPool = new List<ArtifactAttribute.AttriubteType> ();
        return newPool;
    }








    /// <summary>
    /// Builds the staff FREE pool: 27 plain entries and 9 talent entries, 36 in total. It follows
    /// the bow layout with HEALER and RANGER swapped. Its resource block has only heal power
    /// percent and mana flat. INCREASE_HEALPOWER_FLAT is absent here and is the one value in the
    /// staff staple list.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_STAFF_ATTRS_FREE_PICK_POOL()
    {
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();
        // HEALER flat damage at 20f physical, the same five entries the staff LIMIT pool contains.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_PHYSICAL_DAMAGE_FLAT, 20f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_FIRE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_ICE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_LIGHTNING_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_NEMESIS_DAMAGE_FLAT, 5f, string.Empty, 1, -1, -1, false));

        // HEALER multipliers at 15f, 10f, 10f, 10f, 5f.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_PHYSICAL_DAMAGE_MULTI, 15f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_FIRE_DAMAGE_MULTI, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_ICE_DAMAGE_MULTI, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_LIGHTNING_DAMAGE_MULTI, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_NEMESIS_DAMAGE_MULTI, 5f, string.Empty, 1, -1, -1, false));

        // RANGER flat physical is 15f here, while the staff MAX pool uses 20f.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_PHYSICAL_DAMAGE_FLAT, 15f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_FIRE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_ICE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_LIGHTNING_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_NEMESIS_DAMAGE_FLAT, 5f, string.Empty, 1, -1, -1, false));


        // Only two resource entries, both at 10f, which makes this pool one plain entry shorter
        // than the bow, axe and sword pools.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_PERCENT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_FLAT, 10f, string.Empty, 1, -1, -1, false));

        // The same ALL damage and critical heal floats as the other three pools built this way.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_DAMAGE_FLAT, 9f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_DAMAGE_FLAT, 8f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_DAMAGE_FLAT, 8f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_DAMAGE_FLAT, 8f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_DAMAGE_FLAT, 3f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_CHANCE, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_MULTI, 10f, string.Empty, 1, -1, -1, false));

        // HEALER crit chance, crit damage and attack speed at 10f.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_CRIT_CHANCE, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_CRIT_DAMAGE, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_ATT_SPD_PERCENT, 10f, string.Empty, 1, -1, -1, false));

        // A single pass with i = 1 adds nine talents, each with 1, 1 in the last two int slots.
        // RAPTURE, BURNING_JUSTICE, DECAY_AURA and HOLY_FURY are added by no other builder in this
        // class.
        for(int i = 1; i < 2; i++)
        {
			newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "STAR_CALL", TalentDataController.TDM.FindTalentByKey("STAR_CALL").unLockLevel, i, i, false));
			newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "SMITE", TalentDataController.TDM.FindTalentByKey("SMITE").unLockLevel, i, i, false));
			newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "RAPTURE", TalentDataController.TDM.FindTalentByKey("RAPTURE").unLockLevel, i, i, false));
			newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "THUNDER_ASSAULT", TalentDataController.TDM.FindTalentByKey("THUNDER_ASSAULT").unLockLevel, i, i, false));

			newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "BURNING_JUSTICE", TalentDataController.TDM.FindTalentByKey("BURNING_JUSTICE").unLockLevel, i, i, false));
			newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "REAPER_OF_SOULS", TalentDataController.TDM.FindTalentByKey("REAPER_OF_SOULS").unLockLevel, i, i, false));

			newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "DECAY_AURA", TalentDataController.TDM.FindTalentByKey("DECAY_AURA").unLockLevel, i, i, false));
			newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "POISON", TalentDataController.TDM.FindTalentByKey("POISON").unLockLevel, i, i, false));
			newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3f, "HOLY_FURY", TalentDataController.TDM.FindTalentByKey("HOLY_FURY").unLockLevel, i, i, false));
        }
        return newPool;
    }
    /// <summary>
    /// HEALER flat damage at 20f, 10f, 10f, 10f, 5f, copied from the staff FREE pool's first block.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_STAFF_ATTRS_LIMIT_PICK_POOL()
    {
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();

        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_PHYSICAL_DAMAGE_FLAT, 20f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_FIRE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_ICE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_LIGHTNING_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_NEMESIS_DAMAGE_FLAT, 5f, string.Empty, 1, -1, -1, false));
        return newPool;
    }

    /// <summary>
    /// HEALER flat, HEALER multiplier and RANGER flat blocks, 15 entries.
    /// </summary>
    private static List<ArtifactAttributeMapRef> get_A_STAFF_ATTRS_MAX_PICK_POOL()
    {
        List<ArtifactAttributeMapRef> newPool = new List<ArtifactAttributeMapRef> ();

        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_PHYSICAL_DAMAGE_FLAT, 20f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_FIRE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_ICE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_LIGHTNING_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_NEMESIS_DAMAGE_FLAT, 5f, string.Empty, 1, -1, -1, false));

        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_PHYSICAL_DAMAGE_MULTI, 15f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_FIRE_DAMAGE_MULTI, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_ICE_DAMAGE_MULTI, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_LIGHTNING_DAMAGE_MULTI, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_NEMESIS_DAMAGE_MULTI, 5f, string.Empty, 1, -1, -1, false));

        // RANGER physical flat is 20f here against 15f in the staff FREE pool.
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_PHYSICAL_DAMAGE_FLAT, 20f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_FIRE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_ICE_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_LIGHTNING_DAMAGE_FLAT, 10f, string.Empty, 1, -1, -1, false));
        newPool.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_NEMESIS_DAMAGE_FLAT, 5f, string.Empty, 1, -1, -1, false));
        return newPool;
    }

    /// <summary>
    /// Holds the single value INCREASE_HEALPOWER_FLAT. Together with the shield's, it is one of the
    /// two non-empty staple lists, and it covers the heal power flat attribute that the staff FREE
    /// pool lacks.
    /// </summary>
    private static List<ArtifactAttribute.AttriubteType> get_A_STAFF_ATTRS_STAPLE_PICK_POOL()
    {
        List<ArtifactAttribute.AttriubteType> newPool = new List<ArtifactAttribute.AttriubteType> ();
        newPool.Add(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT);

        return newPool;
    }

}
