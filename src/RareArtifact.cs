/*
 * Supplies the candidate attribute lists for rare artifacts, keyed by Artifact.ArtifactType. Five
 * public dispatchers (cursed, free pick, limit pick, max pick and staple) each switch on the type
 * and pass control to a private builder. Each builder creates and fills a new list on every call,
 * so the caller owns the result and can change it without affecting later lookups. Most entries
 * are fixed attribute/value pairs. The free-pick builders also add TALENT_LEVEL entries whose
 * unlock level is read from TalentDataController.TDM while the list is built, so that controller
 * must be reachable before those pools are requested. The class keeps no state between calls.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A static class with no fields, made up only of static methods, so nothing is cached: two calls
/// for the same type return two separate lists with equal contents. The
/// get_A_&lt;TYPE&gt;_ATTRS_&lt;POOL&gt;_PICK_POOL builders take no arguments, and within this
/// class each one is called only from the matching public dispatcher.
/// </summary>
public static class RareArtifact
{
	//RareArtifact attribute map
    public static List<ArtifactAttributeMapRef> get_CURSED_POOL_ByArifactType(Artifact.ArtifactType type)
    {
		// The ten handled types fall into three groups (accessories, armor and shield, weapons),
		// but all three groups make the same call, get_A_WEAPONS_CURSED_POOL(type). The grouping
		// therefore does not change the result: every listed type receives the same one-entry
		// list.
		switch (type) 
		{
		// RING and AMULET share one return by stacking case labels. C# allows this only when the
		// earlier labels have no statements of their own.
		case Artifact.ArtifactType.RING:
		case Artifact.ArtifactType.AMULET:
			return get_A_WEAPONS_CURSED_POOL(type);
		// SHIELD, BODYARMOR, HELM and PANTS share this return. It passes the type to the weapons
		// builder, the same as the other two groups.
		case Artifact.ArtifactType.SHIELD:
		case Artifact.ArtifactType.BODYARMOR:
		case Artifact.ArtifactType.HELM:
		case Artifact.ArtifactType.PANTS:
			return get_A_WEAPONS_CURSED_POOL(type);
		// AXE, SWORD, BOW and STAFF reach the same builder as the other groups, so all ten types
		// get identical cursed lists.
		case Artifact.ArtifactType.AXE:
		case Artifact.ArtifactType.SWORD:
		case Artifact.ArtifactType.BOW:
		case Artifact.ArtifactType.STAFF:
			return get_A_WEAPONS_CURSED_POOL(type);
		}
		// Reached for any ArtifactType value not listed above, including an integer cast to the
		// enum that matches no member. The caller gets an empty list rather than null, so a
		// foreach over the result simply runs zero times.
		return new List<ArtifactAttributeMapRef>();
    }
	/// <summary>
	/// Builds a one-entry cursed list with the same SACRIFICE entry as the weapons and armors
	/// builders. The type argument is never read, so the result does not vary with the type.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_ACCESSORY_CURSED_POOL(Artifact.ArtifactType type)
	{
		// A new list on each call, so a caller that adds to or removes from it cannot affect any
		// other caller's list.
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();
		
		//2 Level
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 10f, "SACRIFICE", 1, 2, 2, false));
		
		return attributsMapRef;
	}
	/// <summary>
	/// The builder that get_CURSED_POOL_ByArifactType calls for every type it handles. The type
	/// parameter is accepted but not read, so all ten types get the same single SACRIFICE entry.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_WEAPONS_CURSED_POOL(Artifact.ArtifactType type)
	{
		List<ArtifactAttributeMapRef> attributsMapRef;
		//2 Level

		attributsMapRef = new List<ArtifactAttributeMapRef>();
		// Uses the seven-argument ArtifactAttributeMapRef constructor with the literal 1 in the
		// position where the free-pick talent entries pass an unlock level from
		// TalentDataController, so this pool builds without any talent lookup. The next two
		// integers are 2 and 2, the same pair the free-pick loops produce on their second pass (i
		// = 2). The value argument is 10f, against the 3 that most free-pick talent entries use.
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 10f, "SACRIFICE", 1, 2, 2, false));
		return attributsMapRef;
	}
	/// <summary>
	/// Builds the same single SACRIFICE entry as the other two cursed builders, in a fresh list.
	/// The type argument is not read.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_ARMORS_CURSED_POOL(Artifact.ArtifactType type)
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();

		//2 Level
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 10f, "SACRIFICE", 1, 2, 2, false));
		return attributsMapRef;
	}
    
	#region or Free Pick Pool

	//Free Pick Pool attribute map
	public static List<ArtifactAttributeMapRef> get_FREE_PICK_POOL_ByArifactType(Artifact.ArtifactType type)
	{
		// One case and one builder per type, ten in all. Unlike the cursed dispatcher, every type
		// here has its own builder, so editing one builder changes the free pool of that type
		// only.
		switch (type) 
		{
		case Artifact.ArtifactType.AMULET:
			// The amulet and ring builders hold the widest mix of the free pools: HP, crit,
			// healing, mana, damage, resistance, speed and economy stats, plus talent entries.
			return get_A_AMULET_ATTRS_FREE_PICK_POOL();
		case Artifact.ArtifactType.RING:
			return get_A_RING_ATTRS_FREE_PICK_POOL();
		// Body armor, helm and pants go to three builders that use the same attribute types with
		// different values. Their talent loops name the same eight talents in the same order.
		case Artifact.ArtifactType.BODYARMOR:
			return get_A_BODY_ARMOR_ATTRS_FREE_PICK_POOL();
		case Artifact.ArtifactType.HELM:
			return get_A_HELM_ATTRS_FREE_PICK_POOL();
		case Artifact.ArtifactType.PANTS:
			return get_A_PANTS_ATTRS_FREE_PICK_POOL();
		case Artifact.ArtifactType.SHIELD:
			return get_A_SHIELD_ATTRS_FREE_PICK_POOL();
		// Each weapon builder looks up every talent in its loop on both passes. For AXE that means
		// 14 FindTalentByKey calls each time this pool is requested.
		case Artifact.ArtifactType.AXE:
			return get_A_AXE_ATTRS_FREE_PICK_POOL();
		case Artifact.ArtifactType.SWORD:
			return get_A_SWORD_ATTRS_FREE_PICK_POOL();
		case Artifact.ArtifactType.BOW:
			return get_A_BOW_ATTRS_FREE_PICK_POOL();
		case Artifact.ArtifactType.STAFF:
			return get_A_STAFF_ATTRS_FREE_PICK_POOL();
		}
		// Fallback for a type without a free-pick builder. It returns an empty list rather than
		// null, matching the other dispatchers.
		return new List<ArtifactAttributeMapRef>();
	}
	#endregion

	#region or Limit Pick Pool

	//Limit Pick Pool attribute map
	public static List<ArtifactAttributeMapRef> get_LIMIT_PICK_POOL_ByArifactType(Artifact.ArtifactType type)
	{
		// Limit pools are short lists. Body armor, helm, pants and shield each get one
		// INCREASE_ALL_HP_FLAT entry at 20.0f, each weapon gets five flat damage entries for its
		// main class group, and amulet and ring get empty lists.
		switch (type) 
		{
		case Artifact.ArtifactType.AMULET:
			return get_A_AMULET_ATTRS_LIMIT_PICK_POOL();
		case Artifact.ArtifactType.RING:
			return get_A_RING_ATTRS_LIMIT_PICK_POOL();
		case Artifact.ArtifactType.BODYARMOR:
			return get_A_BODY_ARMOR_ATTRS_LIMIT_PICK_POOL();
		case Artifact.ArtifactType.HELM:
			return get_A_HELM_ATTRS_LIMIT_PICK_POOL();
		case Artifact.ArtifactType.PANTS:
			return get_A_PANTS_ATTRS_LIMIT_PICK_POOL();
		case Artifact.ArtifactType.SHIELD:
			return get_A_SHIELD_ATTRS_LIMIT_PICK_POOL();
		case Artifact.ArtifactType.AXE:
			return get_A_AXE_ATTRS_LIMIT_PICK_POOL();
		case Artifact.ArtifactType.SWORD:
			return get_A_SWORD_ATTRS_LIMIT_PICK_POOL();
		case Artifact.ArtifactType.BOW:
			return get_A_BOW_ATTRS_LIMIT_PICK_POOL();
		case Artifact.ArtifactType.STAFF:
			return get_A_STAFF_ATTRS_LIMIT_PICK_POOL();
		}
		// Empty fallback for types outside the switch, so callers always receive a list.
		return new List<ArtifactAttributeMapRef>();
	}
	#endregion

	#region or Max Pick Pool

	//MAX Pick Pool attribute map
	public static List<ArtifactAttributeMapRef> get_MAX_PICK_POOL_ByArifactType(Artifact.ArtifactType type)
	{
		// Only the four weapon types have filled max pools, 15 entries each. Accessory and armor
		// types, shield included, get empty lists from their builders.
		switch (type) 
		{
		case Artifact.ArtifactType.AMULET:
			return get_A_AMULET_ATTRS_MAX_PICK_POOL();
		case Artifact.ArtifactType.RING:
			return get_A_RING_ATTRS_MAX_PICK_POOL();
		case Artifact.ArtifactType.BODYARMOR:
			return get_A_BODY_ARMOR_ATTRS_MAX_PICK_POOL();
		case Artifact.ArtifactType.HELM:
			return get_A_HELM_ATTRS_MAX_PICK_POOL();
		case Artifact.ArtifactType.PANTS:
			return get_A_PANTS_ATTRS_MAX_PICK_POOL();
		case Artifact.ArtifactType.SHIELD:
			return get_A_SHIELD_ATTRS_MAX_PICK_POOL();
		case Artifact.ArtifactType.AXE:
			return get_A_AXE_ATTRS_MAX_PICK_POOL();
		case Artifact.ArtifactType.SWORD:
			return get_A_SWORD_ATTRS_MAX_PICK_POOL();
		case Artifact.ArtifactType.BOW:
			return get_A_BOW_ATTRS_MAX_PICK_POOL();
		case Artifact.ArtifactType.STAFF:
			return get_A_STAFF_ATTRS_MAX_PICK_POOL();
		}
		// Empty fallback, the same as in the other list-returning dispatchers.
		return new List<ArtifactAttributeMapRef>();
	}
	#endregion
	#region or Staple Pick Pool

	//Staple Pick Pool attribute map
	public static List<ArtifactAttribute.AttriubteType> get_STAPLE_PICK_POOL_ByArifactType(Artifact.ArtifactType type)
	{
		// Unlike the other dispatchers, this one returns bare attribute types with no value or
		// talent data attached. Only SHIELD (INCREASE_TANK_BLOCKCHANCE) and STAFF
		// (INCREASE_HEALPOWER_FLAT) produce a non-empty list; the other eight builders return
		// empty lists.
		switch (type) 
		{
		case Artifact.ArtifactType.AMULET:
			return get_A_AMULET_ATTRS_STAPLE_PICK_POOL();
		case Artifact.ArtifactType.RING:
			return get_A_RING_ATTRS_STAPLE_PICK_POOL();
		case Artifact.ArtifactType.BODYARMOR:
			return get_A_BODY_ARMOR_ATTRS_STAPLE_PICK_POOL();
		case Artifact.ArtifactType.HELM:
			return get_A_HELM_ATTRS_STAPLE_PICK_POOL();
		case Artifact.ArtifactType.PANTS:
			return get_A_PANTS_ATTRS_STAPLE_PICK_POOL();
		case Artifact.ArtifactType.SHIELD:
			return get_A_SHIELD_ATTRS_STAPLE_PICK_POOL();
		case Artifact.ArtifactType.AXE:
			return get_A_AXE_ATTRS_STAPLE_PICK_POOL();
		case Artifact.ArtifactType.SWORD:
			return get_A_SWORD_ATTRS_STAPLE_PICK_POOL();
		case Artifact.ArtifactType.BOW:
			return get_A_BOW_ATTRS_STAPLE_PICK_POOL();
		case Artifact.ArtifactType.STAFF:
			return get_A_STAFF_ATTRS_STAPLE_PICK_POOL();
		}
		// This fallback is a List<ArtifactAttribute.AttriubteType> to match the method's return
		// type, which is why it differs from the other dispatchers' fallbacks.
		return new List<ArtifactAttribute.AttriubteType>();
	}
	#endregion
	#region Amulet Attributs
	/// <summary>
	/// Produces 47 entries: 30 fixed stat entries, 16 TALENT_LEVEL entries from two loop passes
	/// over eight talents, and one FROST_BITE entry. The two-argument constructor pairs an
	/// attribute type with a float, such as INCREASE_ALL_HP_PERCENT with 15.0f.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_AMULET_ATTRS_FREE_PICK_POOL()
	{
		// The list starts empty and entries are appended in source order, so the order of the Add
		// calls is the order callers see.
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();

		//Common Attribute
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_PERCENT, 15.0f));
		// In this block the crit, block, dodge, nemesis damage, physical and nemesis resistance
		// and critical heal chance entries carry 5.0f, the lowest value. The flat HP, heal power,
		// mana and HP regen entries carry 15.0f.
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_CRIT_CHANCE, 5.0f));
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_CRIT_DAMANGE, 5.0f));
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT, 15.0f));
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_PERCENT, 10.0f));
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_FLAT, 15.0f));
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_PERCENT, 15.0f));
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_BLOCKCHANCE, 5.0f));
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_DODGECHANCE, 5.0f));
		// Among all the builders here, INCREASE_RAPID_SHOT_ARROW appears only in the amulet and
		// ring free pools, both at 10f.
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RAPID_SHOT_ARROW, 10f));
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ATTKSPD_PERCENT, 10.0f));
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_CASTSPD_PERCENT, 10.0f));
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_FLAT, 15.0f));
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HPREGEN_FLAT, 15.0f));
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_DAMAGE_FLAT, 10.0f));
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_DAMAGE_FLAT, 10.0f));
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_DAMAGE_FLAT, 10.0f));
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_DAMAGE_FLAT, 10.0f));
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_DAMAGE_FLAT, 5.0f));
		// Resistances follow a 5/10/10/10/5 pattern for physical, fire, ice, lightning and
		// nemesis. The body armor and helm pools use the same values; pants and shield use double.
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_RESIST, 5.0f));
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_RESIST, 10.0f));
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_RESIST, 10.0f));
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_RESIST, 10.0f));
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_RESIST, 5.0f));
		// Critical heal chance and multiplier are 5.0f and 10.0f here, against 20f and 20f in the
		// body armor pool and 10f and 10f in the weapon pools.
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_CHANCE, 5.0f));
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_MULTI, 10.0f));


		// MANA_REGEN_FLAT and INCREASE_DROP_RATE appear only in the amulet and ring free pools.
		// GOLD_MULTI and EXP_MULTI at 5f appear in every free-pick builder.
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.MANA_REGEN_FLAT, 5.0f));
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_DROP_RATE, 5.0f));
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.GOLD_MULTI, 5f));
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.EXP_MULTI, 5f));


		//Daliy random
		int talentBonus = 3;
		// Runs twice, with i = 1 and then i = 2. Each Add in the body therefore appears twice in
		// the result: once with 1, 1 and once with 2, 2 as the two integer arguments after the
		// unlock level. A bound of i < 4 would add a third copy of each with 3, 3.
		for(int i=1;i <3 ;i++)
		{
			// talentBonus * i gives 3 on the first pass and 6 on the second, for this entry and
			// the six after it. The unlock level is read from TalentDataController.TDM on every
			// pass, so each build queries the talent data afresh.
			attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, talentBonus * i, "SPIRIT_RITUAL", TalentDataController.TDM.FindTalentByKey("SPIRIT_RITUAL").unLockLevel, i, i, false));
			attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, talentBonus * i, "NATURE_GIFT", TalentDataController.TDM.FindTalentByKey("NATURE_GIFT").unLockLevel, i, i, false));
			attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, talentBonus * i, "STAR_CALL", TalentDataController.TDM.FindTalentByKey("STAR_CALL").unLockLevel, i, i, false));
			attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, talentBonus * i, "BODY_AND_MIND", TalentDataController.TDM.FindTalentByKey("BODY_AND_MIND").unLockLevel, i, i, false));
			attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, talentBonus * i, "HOLY_HALO", TalentDataController.TDM.FindTalentByKey("HOLY_HALO").unLockLevel, i, i, false));
			attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, talentBonus * i, "CATACLYSM", TalentDataController.TDM.FindTalentByKey("CATACLYSM").unLockLevel, i, i, false));
			attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, talentBonus * i, "BLOSSOM", TalentDataController.TDM.FindTalentByKey("BLOSSOM").unLockLevel, i, i, false));
			// POISON and STAR_CALL also appear in weapon talent loops: POISON in the axe, bow and
			// staff pools, and STAR_CALL in the bow and staff pools.
			attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3, "POISON", TalentDataController.TDM.FindTalentByKey("POISON").unLockLevel, i, i, false));
		}

		//Special random
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3, "FROST_BITE", TalentDataController.TDM.FindTalentByKey("FROST_BITE").unLockLevel, 1, 1, false));
        // The FROST_BITE entry just above is added once, outside the loop, so only its 1, 1 copy
        // exists here; the bow loop adds FROST_BITE on both passes. The total is 26 + 4 + 16 + 1 =
        // 47.
        return attributsMapRef;
	}
	/// <summary>
	/// A fresh empty list, so the limit dispatcher returns an empty list for AMULET rather than
	/// null.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_AMULET_ATTRS_LIMIT_PICK_POOL()
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();

		//do not need anything,all this is already existed in Free_pick list
		return attributsMapRef;
	}
	/// <summary>
	/// Empty for the same reason as the limit pool, so AMULET has no max-pick entries.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_AMULET_ATTRS_MAX_PICK_POOL()
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();

		//do not need anything,all this is already existed in Free_pick list
		return attributsMapRef;
	}
    /// <summary>
    /// Returns an empty type list, so the staple dispatcher yields no staple attributes for AMULET.
    /// </summary>
    private static List<ArtifactAttribute.AttriubteType> get_A_AMULET_ATTRS_STAPLE_PICK_POOL()
    {
        List<ArtifactAttribute.AttriubteType> attributsMapRef = new List<ArtifactAttribute.AttriubteType>();
        //do not need anything,all this is already existed in Free_pick list
        return attributsMapRef;
    }
	#endregion

	#region Ring Attributs
	/// <summary>
	/// The 30 stat entries match the amulet free pool in type, value and order. The talent part
	/// differs: every talent entry here passes a constant 3, so a 2, 2 entry carries 3 where the
	/// amulet's scaled entries carry 6.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_RING_ATTRS_FREE_PICK_POOL()
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();

        //Common Attribute
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_PERCENT, 15.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_CRIT_CHANCE, 5.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_CRIT_DAMANGE, 5.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT, 15.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_PERCENT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_FLAT, 15.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_PERCENT, 15.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_BLOCKCHANCE, 5.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_DODGECHANCE, 5.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RAPID_SHOT_ARROW, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ATTKSPD_PERCENT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_CASTSPD_PERCENT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_FLAT, 15.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HPREGEN_FLAT, 15.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_DAMAGE_FLAT, 5.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_RESIST, 5.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_RESIST, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_RESIST, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_RESIST, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_RESIST, 5.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_CHANCE, 5.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_MULTI, 10.0f));

        // The same four trailing entries as the amulet: mana regen, drop rate, gold and
        // experience, all at 5.
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.MANA_REGEN_FLAT, 5.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_DROP_RATE, 5.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.GOLD_MULTI, 5f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.EXP_MULTI, 5f));
        
        //Daliy random
        for (int i = 1; i < 3; i++)
		{
            // Uses the same eight talents in the same order as the amulet loop, so both
            // accessories offer identical talent keys, and both lists end with one FROST_BITE
            // entry.
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3, "SPIRIT_RITUAL", TalentDataController.TDM.FindTalentByKey("SPIRIT_RITUAL").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3, "NATURE_GIFT", TalentDataController.TDM.FindTalentByKey("NATURE_GIFT").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3, "STAR_CALL", TalentDataController.TDM.FindTalentByKey("STAR_CALL").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3, "BODY_AND_MIND", TalentDataController.TDM.FindTalentByKey("BODY_AND_MIND").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3, "HOLY_HALO", TalentDataController.TDM.FindTalentByKey("HOLY_HALO").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3, "CATACLYSM", TalentDataController.TDM.FindTalentByKey("CATACLYSM").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3, "BLOSSOM", TalentDataController.TDM.FindTalentByKey("BLOSSOM").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3, "POISON", TalentDataController.TDM.FindTalentByKey("POISON").unLockLevel, i, i, false));
        }

        //Special random
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, 3, "FROST_BITE", TalentDataController.TDM.FindTalentByKey("FROST_BITE").unLockLevel, 1, 1, false));

		// Returns 47 entries, the same count as the amulet pool: 26 + 4 + 16 + 1.
		return attributsMapRef;
	}
	/// <summary>
	/// Empty, like the amulet limit pool, so neither accessory has limit-pick entries.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_RING_ATTRS_LIMIT_PICK_POOL()
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();
		
		return attributsMapRef;
	}
	/// <summary>
	/// Empty, so RING has no max-pick entries.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_RING_ATTRS_MAX_PICK_POOL()
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();

		return attributsMapRef;
	}
    /// <summary>
    /// Empty type list, so RING contributes nothing to the staple pool.
    /// </summary>
    private static List<ArtifactAttribute.AttriubteType> get_A_RING_ATTRS_STAPLE_PICK_POOL()
    {
        List<ArtifactAttribute.AttriubteType> attributsMapRef = new List<ArtifactAttribute.AttriubteType>();

        return attributsMapRef;
    }
	#endregion
	#region Armor1 Attributs
	/// <summary>
	/// An armor pool of 36 entries: 20 stat entries built around HP, healing, mana, resistance and
	/// tank stats, then 16 talent entries. It has none of the crit, attack speed or damage entries
	/// the accessory pools carry.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_BODY_ARMOR_ATTRS_FREE_PICK_POOL()
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();

        //Common Attribute
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_FLAT, 20.0f));
        // Heal power flat is 10.0f here, against 15.0f in the accessory pools.
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_PERCENT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_PERCENT, 10.0f));
        // Resistances use the accessories' 5/10/10/10/5 pattern. The pants and shield pools double
        // it to 10/20/20/20/10.
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_RESIST, 5.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_RESIST, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_RESIST, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_RESIST, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_RESIST, 5.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HPREGEN_FLAT, 5.0f));
        // INCREASE_ALL_SHIELD_EFFECT, INCREASE_TANK_HP_FLAT and INCREASE_TANK_HP_PERCENT appear in
        // the body armor, helm, pants and shield pools only. TANK_HP_FLAT is 20f here and 10f in
        // the other three.
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_SHIELD_EFFECT, 5f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_HP_FLAT, 20f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_HP_PERCENT, 5f));
        // Body armor carries the highest values among the armor pieces for ALL_HP_PERCENT and
        // critical heal: 20 each here, against 10 each in the helm, pants and shield pools.
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_PERCENT, 20.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_CHANCE, 20f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_MULTI, 20f));

        // ALL_DODGE_CHANCE is a different attribute type from the INCREASE_TANK_DODGECHANCE in the
        // accessory pools. It appears in the body armor, helm, pants and shield pools, always at
        // 10.
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.ALL_DODGE_CHANCE, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.GOLD_MULTI, 5f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.EXP_MULTI, 5f));

        //level1
        int defaultTalentBouns = 3;
        // Two passes that use the constant 3 on both, unlike the amulet, so the second-pass
        // entries also carry 3. Eight talents times two passes add 16 entries and make 16 talent
        // lookups per call.
        for (int i = 1; i < 3; i++)
		{
            // The same eight talent keys, in the same order, appear in the helm, pants and shield
            // loops. The shield loop adds SHIELD_BASH.
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "SPIRIT_RITUAL", TalentDataController.TDM.FindTalentByKey("SPIRIT_RITUAL").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "NATURE_GIFT", TalentDataController.TDM.FindTalentByKey("NATURE_GIFT").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "HEIGHTENED_SENSES", TalentDataController.TDM.FindTalentByKey("HEIGHTENED_SENSES").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "STONE_FORM", TalentDataController.TDM.FindTalentByKey("STONE_FORM").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "DEVOTION", TalentDataController.TDM.FindTalentByKey("DEVOTION").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "LEADERSHIP", TalentDataController.TDM.FindTalentByKey("LEADERSHIP").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "HOLY_SHIELD", TalentDataController.TDM.FindTalentByKey("HOLY_SHIELD").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "BLOOD_RITUAL", TalentDataController.TDM.FindTalentByKey("BLOOD_RITUAL").unLockLevel, i, i, false));
        }

		// Returns 36 entries: 17 + 3 stat entries and 16 talent entries.
		return attributsMapRef;
	}
	/// <summary>
	/// One entry that repeats the first free-pick entry, INCREASE_ALL_HP_FLAT at 20.0f. The helm,
	/// pants and shield limit pools are identical.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_BODY_ARMOR_ATTRS_LIMIT_PICK_POOL()
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_FLAT, 20.0f));
		
		return attributsMapRef;
	}
	/// <summary>
	/// Empty, so BODYARMOR yields no max-pick entries.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_BODY_ARMOR_ATTRS_MAX_PICK_POOL()
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();

		return attributsMapRef;
	}
    /// <summary>
    /// Empty type list, so BODYARMOR has no staple attribute.
    /// </summary>
    private static List<ArtifactAttribute.AttriubteType> get_A_BODY_ARMOR_ATTRS_STAPLE_PICK_POOL()
    {
        List<ArtifactAttribute.AttriubteType> attributsMapRef = new List<ArtifactAttribute.AttriubteType>();

        return attributsMapRef;
    }
	#endregion
	#region Armor2 Attributs
	/// <summary>
	/// Same layout as the body armor pool, with lower values for TANK_HP_FLAT, ALL_HP_PERCENT and
	/// critical heal (10 instead of 20). It adds one entry body armor lacks,
	/// INCREASE_CASTSPD_PERCENT, which brings the count to 37.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_HELM_ATTRS_FREE_PICK_POOL()
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();

		//Common Attribute
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_FLAT, 20.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_PERCENT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_PERCENT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_RESIST, 5.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_RESIST, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_RESIST, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_RESIST, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_RESIST, 5.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HPREGEN_FLAT, 5.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_SHIELD_EFFECT, 5f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_HP_FLAT, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_HP_PERCENT, 5f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_PERCENT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_CHANCE, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_MULTI, 10f));

        // Cast speed at 10f. Among the armor pieces only the helm has it; the amulet and ring
        // pools also carry it at 10.0f.
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_CASTSPD_PERCENT, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.ALL_DODGE_CHANCE, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.GOLD_MULTI, 5f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.EXP_MULTI, 5f));

        // The loop below is the same two-pass, eight-talent loop as in body armor, also with a
        // constant 3 on both passes.
        int defaultTalentBouns = 3;
        for (int i = 1; i < 3; i++)
        {
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "SPIRIT_RITUAL", TalentDataController.TDM.FindTalentByKey("SPIRIT_RITUAL").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "NATURE_GIFT", TalentDataController.TDM.FindTalentByKey("NATURE_GIFT").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "HEIGHTENED_SENSES", TalentDataController.TDM.FindTalentByKey("HEIGHTENED_SENSES").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "STONE_FORM", TalentDataController.TDM.FindTalentByKey("STONE_FORM").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "DEVOTION", TalentDataController.TDM.FindTalentByKey("DEVOTION").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "LEADERSHIP", TalentDataController.TDM.FindTalentByKey("LEADERSHIP").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "HOLY_SHIELD", TalentDataController.TDM.FindTalentByKey("HOLY_SHIELD").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "BLOOD_RITUAL", TalentDataController.TDM.FindTalentByKey("BLOOD_RITUAL").unLockLevel, i, i, false));
        }
		// Returns 37 entries: 17 + 4 stat entries and 16 talent entries.
		return attributsMapRef;
	}
	/// <summary>
	/// The same single INCREASE_ALL_HP_FLAT 20.0f entry as the other armor limit pools.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_HELM_ATTRS_LIMIT_PICK_POOL()
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_FLAT, 20.0f));

		return attributsMapRef;
	}
	/// <summary>
	/// Empty, so HELM has no max-pick entries.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_HELM_ATTRS_MAX_PICK_POOL()
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();

		return attributsMapRef;
	}
    /// <summary>
    /// Empty type list, so HELM has no staple attribute.
    /// </summary>
    private static List<ArtifactAttribute.AttriubteType> get_A_HELM_ATTRS_STAPLE_PICK_POOL()
    {
        List<ArtifactAttribute.AttriubteType> attributsMapRef = new List<ArtifactAttribute.AttriubteType>();

        return attributsMapRef;
    }
	#endregion
	#region Armor3 Attributs
	/// <summary>
	/// Uses the same 20 attribute types as body armor. Resistances are doubled (physical 10,
	/// fire/ice/lightning 20, nemesis 10), while TANK_HP_FLAT, ALL_HP_PERCENT and critical heal
	/// drop to 10. With 16 talent entries the total is 36.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_PANTS_ATTRS_FREE_PICK_POOL()
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();

        //Common Attribute
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_FLAT, 20.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_PERCENT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_PERCENT, 10.0f));
        // Worked comparison: the fire resistance here is 20.0f, against 10.0f in body armor and
        // helm; the shield pool also uses 20.0f.
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_RESIST, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_RESIST, 20.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_RESIST, 20.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_RESIST, 20.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_RESIST, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HPREGEN_FLAT, 5.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_SHIELD_EFFECT, 5f));
        // Tank HP flat at 10f, the same as helm and shield and half of body armor's 20f.
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_HP_FLAT, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_HP_PERCENT, 5f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_PERCENT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_CHANCE, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_MULTI, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.ALL_DODGE_CHANCE, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.GOLD_MULTI, 5f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.EXP_MULTI, 5f));

        //level1
        int defaultTalentBouns = 3;
        // Same eight talents and two passes as body armor and helm, each entry with the constant
        // 3.
        for (int i = 1; i < 3; i++)
        {
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "SPIRIT_RITUAL", TalentDataController.TDM.FindTalentByKey("SPIRIT_RITUAL").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "NATURE_GIFT", TalentDataController.TDM.FindTalentByKey("NATURE_GIFT").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "HEIGHTENED_SENSES", TalentDataController.TDM.FindTalentByKey("HEIGHTENED_SENSES").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "STONE_FORM", TalentDataController.TDM.FindTalentByKey("STONE_FORM").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "DEVOTION", TalentDataController.TDM.FindTalentByKey("DEVOTION").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "LEADERSHIP", TalentDataController.TDM.FindTalentByKey("LEADERSHIP").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "HOLY_SHIELD", TalentDataController.TDM.FindTalentByKey("HOLY_SHIELD").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "BLOOD_RITUAL", TalentDataController.TDM.FindTalentByKey("BLOOD_RITUAL").unLockLevel, i, i, false));
        }
		// Returns 36 entries: 20 stat entries and 16 talent entries.
		return attributsMapRef;
	}
	/// <summary>
	/// The same single HP flat 20.0f entry as the other armor limit pools.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_PANTS_ATTRS_LIMIT_PICK_POOL()
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_FLAT, 20.0f));

		return attributsMapRef;
	}
	/// <summary>
	/// Empty, so PANTS has no max-pick entries.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_PANTS_ATTRS_MAX_PICK_POOL()
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();

		return attributsMapRef;
	}
    /// <summary>
    /// Empty type list, so PANTS has no staple attribute.
    /// </summary>
    private static List<ArtifactAttribute.AttriubteType> get_A_PANTS_ATTRS_STAPLE_PICK_POOL()
    {
        List<ArtifactAttribute.AttriubteType> attributsMapRef = new List<ArtifactAttribute.AttriubteType>();

        return attributsMapRef;
    }
	#endregion

	#region Shield Attributs
	/// <summary>
	/// Shares the pants pool's doubled resistances and its 10-level tank HP and critical heal
	/// values. It has no INCREASE_ALL_HP_FLAT entry, which the shield limit pool does hold, and no
	/// block chance entry, which its staple pool lists. 19 stat entries plus 18 talent entries make
	/// 37.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_SHIELD_ATTRS_FREE_PICK_POOL()
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();

        //Common Attribute
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_PERCENT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_PERCENT, 10.0f));
        // Resistances of 10/20/20/20/10, the same as the pants pool.
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_RESIST, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_RESIST, 20.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_RESIST, 20.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_RESIST, 20.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_RESIST, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HPREGEN_FLAT, 5.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_SHIELD_EFFECT, 5f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_HP_FLAT, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_HP_PERCENT, 5f));
		// ALL_HP_PERCENT at 10.0f, equal to helm and pants and half of body armor's 20.0f.
		attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_PERCENT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_CHANCE, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_MULTI, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.ALL_DODGE_CHANCE, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.GOLD_MULTI, 5f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.EXP_MULTI, 5f));

        int defaultTalentBouns = 3;
        // Nine talents over two passes give 18 entries and 18 talent lookups, the armor loop plus
        // SHIELD_BASH.
        for (int i = 1; i < 3; i++)
        {
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "SPIRIT_RITUAL", TalentDataController.TDM.FindTalentByKey("SPIRIT_RITUAL").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "NATURE_GIFT", TalentDataController.TDM.FindTalentByKey("NATURE_GIFT").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "HEIGHTENED_SENSES", TalentDataController.TDM.FindTalentByKey("HEIGHTENED_SENSES").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "STONE_FORM", TalentDataController.TDM.FindTalentByKey("STONE_FORM").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "DEVOTION", TalentDataController.TDM.FindTalentByKey("DEVOTION").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "LEADERSHIP", TalentDataController.TDM.FindTalentByKey("LEADERSHIP").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "HOLY_SHIELD", TalentDataController.TDM.FindTalentByKey("HOLY_SHIELD").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "BLOOD_RITUAL", TalentDataController.TDM.FindTalentByKey("BLOOD_RITUAL").unLockLevel, i, i, false));
            // SHIELD_BASH appears in no other pool here, so only SHIELD artifacts can draw it.
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "SHIELD_BASH", TalentDataController.TDM.FindTalentByKey("SHIELD_BASH").unLockLevel, i, i, false));
        }

        // Returns 37 entries: 19 stat entries and 18 talent entries.
        return attributsMapRef;
	}
	/// <summary>
	/// One INCREASE_ALL_HP_FLAT 20.0f entry, an attribute that the shield's own free pool does not
	/// contain.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_SHIELD_ATTRS_LIMIT_PICK_POOL()
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_FLAT, 20.0f));
		
		return attributsMapRef;
	}
	/// <summary>
	/// Empty, so SHIELD has no max-pick entries.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_SHIELD_ATTRS_MAX_PICK_POOL()
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();
		return attributsMapRef;
	}
    /// <summary>
    /// One of only two non-empty staple builders.
    /// </summary>
    private static List<ArtifactAttribute.AttriubteType> get_A_SHIELD_ATTRS_STAPLE_PICK_POOL()
    {
        List<ArtifactAttribute.AttriubteType> attributsMapRef = new List<ArtifactAttribute.AttriubteType>();
        // Only the attribute type is stored, with no value, because the staple list carries types
        // alone. INCREASE_TANK_BLOCKCHANCE appears in the amulet and ring free pools at 5.0f, not
        // in the shield's free pool.
        attributsMapRef.Add(ArtifactAttribute.AttriubteType.INCREASE_TANK_BLOCKCHANCE);
        return attributsMapRef;
    }
	#endregion
	#region Axe Attributs
	/// <summary>
	/// The AXE pool has 44 entries. It puts BERZERKER flat damage first (physical 20, other
	/// elements 10, nemesis 5), then BERZERKER multipliers, tank flat damage, healing and mana, the
	/// shared ALL_* damage block, BERZERKER crit and speed, economy entries, and finally 14 talent
	/// entries.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_AXE_ATTRS_FREE_PICK_POOL()
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_PHYSICAL_DAMAGE_FLAT, 20.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_FIRE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_ICE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_LIGHTNING_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_NEMESIS_DAMAGE_FLAT, 5.0f));
        // Multipliers run 15/10/10/10/5 for physical, fire, ice, lightning and nemesis. The sword,
        // bow and staff pools use the same pattern for their own main class group.
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_PHYSICAL_DAMAGE_MULTI, 15f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_FIRE_DAMAGE_MULTI, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_ICE_DAMAGE_MULTI, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_LIGHTNING_DAMAGE_MULTI, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_NEMESIS_DAMAGE_MULTI, 5f));
        // The second class group's physical flat value is 15 here. The AXE max pool raises it to
        // 20.0f, and the sword, bow and staff free pools likewise use 15 for their second group.
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_PHYSICAL_DAMAGE_FLAT, 15.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_FIRE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_ICE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_LIGHTNING_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_NEMESIS_DAMAGE_FLAT, 5.0f));
        // Heal power flat and percent and mana flat at 10 each. The sword and bow pools repeat
        // these; the staff pool keeps only heal power percent and mana.
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_PERCENT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_FLAT, 10.0f));

        //level1
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_DAMAGE_FLAT, 9.0f));
        // The ALL_* flat damage block (physical 9, fire/ice/lightning 8, nemesis 3) is identical
        // in the axe, sword, bow and staff pools.
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_DAMAGE_FLAT, 8.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_DAMAGE_FLAT, 8.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_DAMAGE_FLAT, 8.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_DAMAGE_FLAT, 3.0f));
        // Critical heal chance and multiplier at 10 each, the same in all four weapon pools.
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_CHANCE, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_MULTI, 10));

        // BERZERKER crit chance, crit damage and attack speed at 10f each. Sword, bow and staff
        // use the TANK, RANGER and HEALER versions at the same values.
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_CRIT_CHANCE, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_CRIT_DAMAGE, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_ATT_SPD_PERCENT, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.GOLD_MULTI, 5f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.EXP_MULTI, 5f));

        // A constant 3 for every talent entry on both passes, as in the armor pools.
        int defaultTalentBouns = 3;
        //level2
        for (int i = 1; i < 3; i++)
        {
            // Seven talents over two passes give 14 entries. The sword loop keeps five of these,
            // drops POISON and CHAOS_STRIKE, and adds LEADERSHIP.
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "POISON", TalentDataController.TDM.FindTalentByKey("POISON").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "SMITE", TalentDataController.TDM.FindTalentByKey("SMITE").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "THUNDER_ASSAULT", TalentDataController.TDM.FindTalentByKey("THUNDER_ASSAULT").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "CHAOS_STRIKE", TalentDataController.TDM.FindTalentByKey("CHAOS_STRIKE").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "REAPER_OF_SOULS", TalentDataController.TDM.FindTalentByKey("REAPER_OF_SOULS").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "MARK_OF_DEATH", TalentDataController.TDM.FindTalentByKey("MARK_OF_DEATH").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "OBLITERATE", TalentDataController.TDM.FindTalentByKey("OBLITERATE").unLockLevel, i, i, false));
        }

		// Returns 44 entries: 18 + 7 + 5 stat entries and 14 talent entries.
		return attributsMapRef;
	}
	/// <summary>
	/// Repeats the first five free-pick entries with the same values: BERZERKER flat damage
	/// 20/10/10/10/5.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_AXE_ATTRS_LIMIT_PICK_POOL()
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_PHYSICAL_DAMAGE_FLAT, 20.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_FIRE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_ICE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_LIGHTNING_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_NEMESIS_DAMAGE_FLAT, 5.0f));
		return attributsMapRef;
	}
	/// <summary>
	/// Holds 15 entries: BERZERKER flat damage, BERZERKER multipliers and TANK flat damage. There
	/// are no talent entries, so building it makes no TalentDataController lookup.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_AXE_ATTRS_MAX_PICK_POOL()
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_PHYSICAL_DAMAGE_FLAT, 20.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_FIRE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_ICE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_LIGHTNING_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_NEMESIS_DAMAGE_FLAT, 5.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_PHYSICAL_DAMAGE_MULTI, 15f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_FIRE_DAMAGE_MULTI, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_ICE_DAMAGE_MULTI, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_LIGHTNING_DAMAGE_MULTI, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_NEMESIS_DAMAGE_MULTI, 5f));
        // TANK physical flat is 20.0f here, against 15.0f in the AXE free pool. That is the only
        // value in this list that differs from its free-pool counterpart.
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_PHYSICAL_DAMAGE_FLAT, 20.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_FIRE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_ICE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_LIGHTNING_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_NEMESIS_DAMAGE_FLAT, 5.0f));

		return attributsMapRef;
	}
    /// <summary>
    /// Empty type list, so AXE has no staple attribute.
    /// </summary>
    private static List<ArtifactAttribute.AttriubteType> get_A_AXE_ATTRS_STAPLE_PICK_POOL()
    {
        List<ArtifactAttribute.AttriubteType> attributsMapRef = new List<ArtifactAttribute.AttriubteType>();

        return attributsMapRef;
    }
	#endregion
	#region Sword Attributs
	/// <summary>
	/// The mirror of the axe pool: TANK is the main group (flat 20/10/10/10/5 and multipliers
	/// 15/10/10/10/5) and BERZERKER the second (physical flat 15). With the shared blocks and 12
	/// talent entries the total is 42.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_SWORD_ATTRS_FREE_PICK_POOL()
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_PHYSICAL_DAMAGE_FLAT, 20.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_FIRE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_ICE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_LIGHTNING_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_NEMESIS_DAMAGE_FLAT, 5.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_PHYSICAL_DAMAGE_MULTI, 15f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_FIRE_DAMAGE_MULTI, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_ICE_DAMAGE_MULTI, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_LIGHTNING_DAMAGE_MULTI, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_NEMESIS_DAMAGE_MULTI, 5f));
        // BERZERKER physical flat at 15.0f, raised to 20.0f in the SWORD max pool.
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_PHYSICAL_DAMAGE_FLAT, 15.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_FIRE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_ICE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_LIGHTNING_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_NEMESIS_DAMAGE_FLAT, 5.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_PERCENT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_FLAT, 10.0f));

        //level1
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_DAMAGE_FLAT, 9.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_DAMAGE_FLAT, 8.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_DAMAGE_FLAT, 8.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_DAMAGE_FLAT, 8.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_DAMAGE_FLAT, 3.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_CHANCE, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_MULTI, 10f));

        // TANK crit chance, crit damage and attack speed at 10f, where the axe has the BERZERKER
        // versions.
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_CRIT_CHANCE, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_CRIT_DAMAGE, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_ATT_SPD_PERCENT, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.GOLD_MULTI, 5f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.EXP_MULTI, 5f));

        //level2
        int defaultTalentBouns = 3;
        // Six talents over two passes give 12 entries. LEADERSHIP also appears in the armor and
        // shield loops.
        for (int i = 1; i < 3; i++)
        {
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "SMITE", TalentDataController.TDM.FindTalentByKey("SMITE").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "THUNDER_ASSAULT", TalentDataController.TDM.FindTalentByKey("THUNDER_ASSAULT").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "LEADERSHIP", TalentDataController.TDM.FindTalentByKey("LEADERSHIP").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "REAPER_OF_SOULS", TalentDataController.TDM.FindTalentByKey("REAPER_OF_SOULS").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "MARK_OF_DEATH", TalentDataController.TDM.FindTalentByKey("MARK_OF_DEATH").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "OBLITERATE", TalentDataController.TDM.FindTalentByKey("OBLITERATE").unLockLevel, i, i, false));
        }

		// Returns 42 entries: 18 + 7 + 5 stat entries and 12 talent entries.
		return attributsMapRef;
	}
	/// <summary>
	/// The five TANK flat damage entries, identical in type and value to the first five free-pick
	/// entries.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_SWORD_ATTRS_LIMIT_PICK_POOL()
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_PHYSICAL_DAMAGE_FLAT, 20.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_FIRE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_ICE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_LIGHTNING_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_NEMESIS_DAMAGE_FLAT, 5.0f));

		return attributsMapRef;
	}
	/// <summary>
	/// Holds 15 entries: TANK flat damage, TANK multipliers and BERZERKER flat damage. There are no
	/// talent entries and so no talent lookups.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_SWORD_ATTRS_MAX_PICK_POOL()
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_PHYSICAL_DAMAGE_FLAT, 20.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_FIRE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_ICE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_LIGHTNING_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_NEMESIS_DAMAGE_FLAT, 5.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_PHYSICAL_DAMAGE_MULTI, 15f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_FIRE_DAMAGE_MULTI, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_ICE_DAMAGE_MULTI, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_LIGHTNING_DAMAGE_MULTI, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_TANK_NEMESIS_DAMAGE_MULTI, 5f));
        // BERZERKER physical flat is 20.0f here, against 15.0f in the SWORD free pool; the
        // remaining values match.
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_PHYSICAL_DAMAGE_FLAT, 20.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_FIRE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_ICE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_LIGHTNING_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_BERZERKER_NEMESIS_DAMAGE_FLAT, 5.0f));

		return attributsMapRef;
	}
    /// <summary>
    /// Empty type list, so SWORD has no staple attribute.
    /// </summary>
    private static List<ArtifactAttribute.AttriubteType> get_A_SWORD_ATTRS_STAPLE_PICK_POOL()
    {
        List<ArtifactAttribute.AttriubteType> attributsMapRef = new List<ArtifactAttribute.AttriubteType>();

        return attributsMapRef;
    }
	#endregion

	#region Bow Attributs
	/// <summary>
	/// RANGER is the main group (flat 20/10/10/10/5, multipliers 15/10/10/10/5) and HEALER the
	/// second (physical flat 15), followed by heal and mana, the shared ALL_* block, RANGER crit
	/// and speed, economy entries and the talent loop. The total is 46.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_BOW_ATTRS_FREE_PICK_POOL()
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_PHYSICAL_DAMAGE_FLAT, 20.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_FIRE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_ICE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_LIGHTNING_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_NEMESIS_DAMAGE_FLAT, 5.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_PHYSICAL_DAMAGE_MULTI, 15f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_FIRE_DAMAGE_MULTI, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_ICE_DAMAGE_MULTI, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_LIGHTNING_DAMAGE_MULTI, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_NEMESIS_DAMAGE_MULTI, 5f));
        // HEALER physical flat at 15.0f, raised to 20.0f in the BOW max pool.
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_PHYSICAL_DAMAGE_FLAT, 15.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_FIRE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_ICE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_LIGHTNING_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_NEMESIS_DAMAGE_FLAT, 5.0f));
        // Heal power flat and percent and mana flat at 10, the same as in the axe and sword pools.
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_PERCENT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_FLAT, 10.0f));

        //level1
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_DAMAGE_FLAT, 9f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_DAMAGE_FLAT, 8f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_DAMAGE_FLAT, 8f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_DAMAGE_FLAT, 8f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_DAMAGE_FLAT, 3f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_CHANCE, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_MULTI, 10f));
        // RANGER crit chance, crit damage and attack speed at 10f each.
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_CRIT_CHANCE, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_CRIT_DAMAGE, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_ATT_SPD_PERCENT, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.GOLD_MULTI, 5f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.EXP_MULTI, 5f));

        //level2
        int defaultTalentBouns = 3;
        // Eight Add calls per pass over two passes give 16 entries and 16 talent lookups.
        // FROST_BITE gets both a 1, 1 and a 2, 2 copy here, while the accessory pools add it only
        // once.
        for (int i = 1; i < 3; i++)
		{
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "POISON", TalentDataController.TDM.FindTalentByKey("POISON").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "RAPID_SHOT", TalentDataController.TDM.FindTalentByKey("RAPID_SHOT").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "FROST_BITE", TalentDataController.TDM.FindTalentByKey("FROST_BITE").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "STAR_CALL", TalentDataController.TDM.FindTalentByKey("STAR_CALL").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "SMITE", TalentDataController.TDM.FindTalentByKey("SMITE").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "REAPER_OF_SOULS", TalentDataController.TDM.FindTalentByKey("REAPER_OF_SOULS").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "THUNDER_ASSAULT", TalentDataController.TDM.FindTalentByKey("THUNDER_ASSAULT").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "POISON", TalentDataController.TDM.FindTalentByKey("POISON").unLockLevel, i, i, false));
        }

		// Returns 46 entries: 18 + 12 stat entries and 16 talent entries.
		return attributsMapRef;
	}
	/// <summary>
	/// The five RANGER flat damage entries, matching the first five free-pick entries.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_BOW_ATTRS_LIMIT_PICK_POOL()
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_PHYSICAL_DAMAGE_FLAT, 20.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_FIRE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_ICE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_LIGHTNING_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_NEMESIS_DAMAGE_FLAT, 5.0f));

		return attributsMapRef;
	}
	/// <summary>
	/// Holds 15 entries: RANGER flat damage, RANGER multipliers and HEALER flat damage. There are
	/// no talent lookups.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_BOW_ATTRS_MAX_PICK_POOL()
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_PHYSICAL_DAMAGE_FLAT, 20.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_FIRE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_ICE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_LIGHTNING_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_NEMESIS_DAMAGE_FLAT, 5.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_PHYSICAL_DAMAGE_MULTI, 15f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_FIRE_DAMAGE_MULTI, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_ICE_DAMAGE_MULTI, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_LIGHTNING_DAMAGE_MULTI, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_NEMESIS_DAMAGE_MULTI, 5f));
        // HEALER physical flat is 20.0f here, against 15.0f in the BOW free pool.
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_PHYSICAL_DAMAGE_FLAT, 20.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_FIRE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_ICE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_LIGHTNING_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_NEMESIS_DAMAGE_FLAT, 5.0f));
		return attributsMapRef;
    }
    /// <summary>
    /// Empty type list, so BOW has no staple attribute.
    /// </summary>
    private static List<ArtifactAttribute.AttriubteType> get_A_BOW_ATTRS_STAPLE_PICK_POOL()
    {
        List<ArtifactAttribute.AttriubteType> attributsMapRef = new List<ArtifactAttribute.AttriubteType>();

        return attributsMapRef;
    }
	#endregion

	#region Staff Attributs
	/// <summary>
	/// HEALER is the main group and RANGER the second (physical flat 15). INCREASE_HEALPOWER_FLAT
	/// is absent from this list and is the one type the staff staple pool lists. 17 + 12 stat
	/// entries and 18 talent entries make 47.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_STAFF_ATTRS_FREE_PICK_POOL()
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_PHYSICAL_DAMAGE_FLAT, 20.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_FIRE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_ICE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_LIGHTNING_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_NEMESIS_DAMAGE_FLAT, 5.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_PHYSICAL_DAMAGE_MULTI, 15f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_FIRE_DAMAGE_MULTI, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_ICE_DAMAGE_MULTI, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_LIGHTNING_DAMAGE_MULTI, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_NEMESIS_DAMAGE_MULTI, 5f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_PHYSICAL_DAMAGE_FLAT, 15.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_FIRE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_ICE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_LIGHTNING_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_NEMESIS_DAMAGE_FLAT, 5.0f));
        // Heal power percent and mana flat only. The other weapon pools also add heal power flat
        // at this point.
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_PERCENT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_MANA_FLAT, 10.0f));
        //level1
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_DAMAGE_FLAT, 9f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_DAMAGE_FLAT, 8f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_DAMAGE_FLAT, 8f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_DAMAGE_FLAT, 8f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_DAMAGE_FLAT, 3f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_CHANCE, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.CRITICAL_HEAL_MULTI, 10f));
        // HEALER crit chance, crit damage and attack speed at 10f each.
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_CRIT_CHANCE, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_CRIT_DAMAGE, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_ATT_SPD_PERCENT, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.GOLD_MULTI, 5f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.EXP_MULTI, 5f));

        //level2
        int defaultTalentBouns = 3;
        // Nine talents over two passes give 18 entries. RAPTURE, BURNING_JUSTICE, DECAY_AURA and
        // HOLY_FURY appear in no other pool here.
        for (int i = 1; i < 3; i++)
        {
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "STAR_CALL", TalentDataController.TDM.FindTalentByKey("STAR_CALL").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "SMITE", TalentDataController.TDM.FindTalentByKey("SMITE").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "RAPTURE", TalentDataController.TDM.FindTalentByKey("RAPTURE").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "THUNDER_ASSAULT", TalentDataController.TDM.FindTalentByKey("THUNDER_ASSAULT").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "BURNING_JUSTICE", TalentDataController.TDM.FindTalentByKey("BURNING_JUSTICE").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "DECAY_AURA", TalentDataController.TDM.FindTalentByKey("DECAY_AURA").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "REAPER_OF_SOULS", TalentDataController.TDM.FindTalentByKey("REAPER_OF_SOULS").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "POISON", TalentDataController.TDM.FindTalentByKey("POISON").unLockLevel, i, i, false));
            attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.TALENT_LEVEL, defaultTalentBouns, "HOLY_FURY", TalentDataController.TDM.FindTalentByKey("HOLY_FURY").unLockLevel, i, i, false));
        }

		// Returns 47 entries: 17 + 12 stat entries and 18 talent entries.
		return attributsMapRef;
	}
	/// <summary>
	/// The five HEALER flat damage entries, matching the first five free-pick entries.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_STAFF_ATTRS_LIMIT_PICK_POOL()
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_PHYSICAL_DAMAGE_FLAT, 20.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_FIRE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_ICE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_LIGHTNING_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_NEMESIS_DAMAGE_FLAT, 5.0f));

		return attributsMapRef;
	}
	/// <summary>
	/// Holds 15 entries: HEALER flat damage, HEALER multipliers and RANGER flat damage. It makes no
	/// talent lookups.
	/// </summary>
	private static List<ArtifactAttributeMapRef> get_A_STAFF_ATTRS_MAX_PICK_POOL()
	{
		List<ArtifactAttributeMapRef> attributsMapRef = new List<ArtifactAttributeMapRef>();
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_PHYSICAL_DAMAGE_FLAT, 20.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_FIRE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_ICE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_LIGHTNING_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_NEMESIS_DAMAGE_FLAT, 5.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_PHYSICAL_DAMAGE_MULTI, 15f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_FIRE_DAMAGE_MULTI, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_ICE_DAMAGE_MULTI, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_LIGHTNING_DAMAGE_MULTI, 10f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_HEALER_NEMESIS_DAMAGE_MULTI, 5f));
        // RANGER physical flat is 20.0f here, against 15.0f in the STAFF free pool.
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_PHYSICAL_DAMAGE_FLAT, 20.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_FIRE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_ICE_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_LIGHTNING_DAMAGE_FLAT, 10.0f));
        attributsMapRef.Add(new ArtifactAttributeMapRef(ArtifactAttribute.AttriubteType.INCREASE_RANGER_NEMESIS_DAMAGE_FLAT, 5.0f));
		return attributsMapRef;
    }
    /// <summary>
    /// The second of the two non-empty staple builders.
    /// </summary>
    private static List<ArtifactAttribute.AttriubteType> get_A_STAFF_ATTRS_STAPLE_PICK_POOL()
    {
        List<ArtifactAttribute.AttriubteType> attributsMapRef = new List<ArtifactAttribute.AttriubteType>();
        // Heal power flat is stored as a bare type. It is the heal attribute the staff free pool
        // leaves out, while its percent counterpart stays there at 10.0f.
        attributsMapRef.Add(ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT);
        return attributsMapRef;
    }
	#endregion
}
