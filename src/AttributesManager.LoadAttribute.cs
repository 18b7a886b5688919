/*
 * Hooks each artifact attribute up to the code that prices, checks and performs its crafting, and
 * to the depth and loot code that reacts to game events. It also charges the crafting cost.
 * LoadAttribute adds lambdas to the attribute's events. Later, the attribute's OnTrioCraftGetReq
 * handler returns a list of material requirements. checkAndDeductTrioCraftReqByAttrType tests that
 * list against stock, then takes it from the gold, crystal or material stores and logs the use.
 * The requirement builders at the end multiply fixed per-tier costs by the tier. Call
 * LoadAttribute once per attribute object, because every call adds another copy of each handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public partial class AttributesManager : MonoBehaviour {

    /// <summary>
    /// Loads a Artifact's base attribute into the system by subscribing to the right events.
    /// </summary>
    public void LoadAttribute (ArtifactAttribute attribute) 
    {
		// The five TRIO_CRAFT types are left out here because the second block gives them their
		// own use handlers. Every other attribute with a crafting flag gets a crafter-specific use
		// handler. Without this exclusion, a TRIO_CRAFT attribute would get two use handlers, and
		// both would run on each use.
		if (attribute.attributeType != ArtifactAttribute.AttriubteType.TRIO_CRAFT_INCREASE_AUG_QUALITY &&
			attribute.attributeType != ArtifactAttribute.AttriubteType.TRIO_CRAFT_INCREASE_MUT_QUALITY &&
			attribute.attributeType != ArtifactAttribute.AttriubteType.TRIO_CRAFT_RE_AUG &&
		    attribute.attributeType != ArtifactAttribute.AttriubteType.TRIO_CRAFT_SOCKET_JEWEL_TO_RUNE &&
			attribute.attributeType != ArtifactAttribute.AttriubteType.TRIO_CRAFT_SOCKET_RUNE_TO_JEWEL)
		{
			// The flags are tested in a fixed order: Orra, then Mevor, then Edwin. An attribute
			// with more than one flag set gets only the first matching handler. For example, Orra
			// and Edwin both set gives only OnTrioCraft_ORRA.
			if (attribute.OrraCrafting)
			{
				attribute.OnTrioCraftUse += (baseAttribute, artifact, artifactSaveInfo, tier) => OnTrioCraft_ORRA (baseAttribute, artifact, artifactSaveInfo, tier);
			}
			else if (attribute.MevorCrafting)
			{
				attribute.OnTrioCraftUse += (baseAttribute, artifact, artifactSaveInfo, tier) => OnTrioCraft_Mevor (baseAttribute, artifact, artifactSaveInfo, tier);
			}
			else if (attribute.EdwinCrafting)
			{
				attribute.OnTrioCraftUse += (baseAttribute, artifact, artifactSaveInfo, tier) => OnTrioCraft_Edwin (baseAttribute, artifact, artifactSaveInfo, tier);
			}
		}

		// This block runs only when a crafting flag is set. The requirement handler is chosen by
		// attribute type alone, not by which crafter's flag is set. An attribute with no crafting
		// flag gets no requirement handler and no use handler here, and that includes the five
		// TRIO_CRAFT types.
		if (attribute.OrraCrafting || attribute.MevorCrafting || attribute.EdwinCrafting)
		{
		    // The chain is exclusive: the first type that matches wins. A crafting attribute whose
		    // type matches no branch gets no requirement handler at all.
		    if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_FLAT)
		    {

				attribute.OnTrioCraftGetReq  += (baseAttribute, tier) => OnGetTrioCraftReq_ORRA_ALL_HP_FLAT (baseAttribute, tier);
		    }
		    else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_HPREGEN_FLAT)
		    {

				attribute.OnTrioCraftGetReq  += (baseAttribute, tier) => OnGetTrioCraftReq_ORRA_ALL_HP_REGEN_FLAT (baseAttribute, tier);
		    }

		    else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_RESIST)
		    {

				attribute.OnTrioCraftGetReq  += (baseAttribute, tier) => OnGetTrioCraftReq_ORRA_ALL_FIRE_RES (baseAttribute, tier);
		    }
		    else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_RESIST)
            {
 
				attribute.OnTrioCraftGetReq  += (baseAttribute, tier) => OnGetTrioCraftReq_ORRA_ALL_FIRE_RES(baseAttribute, tier);
            }
		    else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_RESIST)
            {
 
				attribute.OnTrioCraftGetReq  += (baseAttribute, tier) => OnGetTrioCraftReq_ORRA_ALL_FIRE_RES(baseAttribute, tier);
            }


		    else if (attribute.attributeType == ArtifactAttribute.AttriubteType.ALL_BLOCK_CHANCE)
		    {

				attribute.OnTrioCraftGetReq  += (baseAttribute, tier) => OnGetTrioCraftReq_ORRA_P_BLOCK_CHANCE (baseAttribute, tier);
		    }
		    else if (attribute.attributeType == ArtifactAttribute.AttriubteType.MAXIMUM_ALL_BLOCK_CHANCE)
		    {

				attribute.OnTrioCraftGetReq  += (baseAttribute, tier) => OnGetTrioCraftReq_ORRA_P_MAX_BLOCK (baseAttribute, tier);
		    }
		    else if (attribute.attributeType == ArtifactAttribute.AttriubteType.MAXIMUM_ALL_ELE_RES)
            {
 
				attribute.OnTrioCraftGetReq  += (baseAttribute, tier) => OnGetTrioCraftReq_ORRA_P_MAX_RES(baseAttribute, tier);
            }
		    else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_RESIST)
            {
 
				attribute.OnTrioCraftGetReq  += (baseAttribute, tier) => OnGetTrioCraftReq_ORRA_P_PHYS_RES(baseAttribute, tier);
            }
		    else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_CHAOS_STRIKE_DAMAGE)
            {
 
				attribute.OnTrioCraftGetReq  += (baseAttribute, tier) => OnGetTrioCraftReq_ORRA_CHAOS_STRKE_DAMAGE(baseAttribute, tier);
            }
		    else if (attribute.attributeType == ArtifactAttribute.AttriubteType.SHIELD_BASH_DAMAGE)
            {
 
				attribute.OnTrioCraftGetReq  += (baseAttribute, tier) => OnGetTrioCraftReq_ORRA_SHIELD_BASH_DAMAGE(baseAttribute, tier);
            }
		    else if (attribute.attributeType == ArtifactAttribute.AttriubteType.LEADERSHIP_EFFECT)
            {
 
				attribute.OnTrioCraftGetReq  += (baseAttribute, tier) => OnGetTrioCraftReq_ORRA_LEADERSHIP_EFFECT(baseAttribute, tier);
            }
		    else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INFECTED_ARMOR_DAMAGE)
            {
 
				attribute.OnTrioCraftGetReq  += (baseAttribute, tier) => OnGetTrioCraftReq_ORRA_INFECTED_ARMOR_DAMAGE(baseAttribute, tier);
            }

		    else if (attribute.attributeType == ArtifactAttribute.AttriubteType.TRIO_CRAFT_INCREASE_AUG_QUALITY)
		    {

				// Here the TRIO_CRAFT types subscribe both the requirement builder and the use
				// handler, because the first block skipped them. A type missing from this chain
				// would therefore have no use handler.
				attribute.OnTrioCraftGetReq += (baseAttribute, tier) =>OnGetTrioCraftReq_AUG_QUALITY (baseAttribute, tier);
				attribute.OnTrioCraftUse += (baseAttribute, artifact, artifactSaveInfo, tier) => OnTrioCraft_AUG_QUALITY (baseAttribute, artifact, artifactSaveInfo, tier);
		    }
		    else if (attribute.attributeType == ArtifactAttribute.AttriubteType.TRIO_CRAFT_INCREASE_MUT_QUALITY)
		    {
				
				attribute.OnTrioCraftGetReq += (baseAttribute, tier) => OnGetTrioCraftReq_MUT_QUALITY (baseAttribute, tier);
				attribute.OnTrioCraftUse += (baseAttribute, artifact, artifactSaveInfo, tier) => OnTrioCraft_MUT_QUALITY (baseAttribute, artifact, artifactSaveInfo, tier);
		    }
		    else if (attribute.attributeType == ArtifactAttribute.AttriubteType.TRIO_CRAFT_RE_AUG)
		    {

				attribute.OnTrioCraftGetReq += (baseAttribute, tier) =>OnGetTrioCraftReq_RE_AUG (baseAttribute, tier);
				attribute.OnTrioCraftUse += (baseAttribute, artifact, artifactSaveInfo, tier) => OnTrioCraft_RE_AUG (baseAttribute, artifact, artifactSaveInfo, tier);
		    }
		    else if (attribute.attributeType == ArtifactAttribute.AttriubteType.TRIO_CRAFT_SOCKET_JEWEL_TO_RUNE)
		    {

				attribute.OnTrioCraftGetReq += (baseAttribute, tier) =>OnGetTrioCraftReq_JewelSocketToRune (baseAttribute, tier);
				attribute.OnTrioCraftUse += (baseAttribute, artifact, artifactSaveInfo, tier) => OnTrioCraft_JEWEL_TO_RUNE (baseAttribute, artifact, artifactSaveInfo, tier);
				// Only the two socket conversions also get a validity check. It receives the
				// artifact and its save info but no tier, so the check is the same whatever the
				// cost tier.
				attribute.OnTrioCraftGetIsValid += (baseAttribute, artifact, artifactSaveInfo) =>OnTrioCraftGetIsValid_JEWEL_TO_RUNE (baseAttribute, artifact, artifactSaveInfo);
		    }
		    else if (attribute.attributeType == ArtifactAttribute.AttriubteType.TRIO_CRAFT_SOCKET_RUNE_TO_JEWEL)
		    {

				attribute.OnTrioCraftGetReq += (baseAttribute, tier) =>OnGetTrioCraftReq_RuneSocketToJewel (baseAttribute, tier);
				attribute.OnTrioCraftUse += (baseAttribute, artifact, artifactSaveInfo, tier) => OnTrioCraft_RUNE_TO_JEWEL (baseAttribute, artifact, artifactSaveInfo, tier);
				attribute.OnTrioCraftGetIsValid += (baseAttribute, artifact, artifactSaveInfo) =>OnTrioCraftGetIsValid_RUNE_TO_JEWEL (baseAttribute, artifact, artifactSaveInfo);
		    }
		    else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_DAMAGE_FLAT)
            {
			
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_M_PARTY_PHY_DMG(baseAttribute, tier);
            }
            else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_FIRE_DAMAGE_FLAT)
            {

				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_M_PARTY_FIRE_DMG(baseAttribute, tier);
            }
            else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_ICE_DAMAGE_FLAT)
            {
			
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_M_PARTY_ICE_DMG(baseAttribute, tier);
            }
            else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_LIGHTNING_DAMAGE_FLAT)
            {
			
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_M_PARTY_LIGHTNING_DMG(baseAttribute, tier);
            }
            else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_ATTKSPD_PERCENT)
            {
			
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_M_PARTY_ATTK_SPD(baseAttribute, tier);
            }
            else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_CRIT_CHANCE)
            {
			
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_M_PARTY_CRIT_CHANCE(baseAttribute, tier);
            }
            else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_CRIT_DAMANGE)
            {
			
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_M_PARTY_CRIT_DAMAGE(baseAttribute, tier);
            }
            else if (attribute.attributeType == ArtifactAttribute.AttriubteType.CRITICAL_HEAL_CHANCE)
            {

				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_M_PARTY_CRIT_HEAL_CHANCE(baseAttribute, tier);
            }
            else if (attribute.attributeType == ArtifactAttribute.AttriubteType.CRITICAL_HEAL_MULTI)
            {
			
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_M_PARTY_CRIT_HEAL_DAMAGE(baseAttribute, tier);
            }
            else if (attribute.attributeType == ArtifactAttribute.AttriubteType.ALL_DODGE_CHANCE)
            {
			
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_M_PARTY_DODGE_CHANCE(baseAttribute, tier);
            }
            else if (attribute.attributeType == ArtifactAttribute.AttriubteType.SIPHON_LIFE_DAMAGE)
            {
			
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_M_SIPHON_LIFE_DMG(baseAttribute, tier);
            }
            else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_NEMESIS_DAMAGE_FLAT)
            {
			
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_M_PARTY_NEM_DAMAGE(baseAttribute, tier);
            }
            else if (attribute.attributeType == ArtifactAttribute.AttriubteType.VAMPRISM_MULTI)
            {
			
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_M_VAMP_EFFECT(baseAttribute, tier);
            }
            else if (attribute.attributeType == ArtifactAttribute.AttriubteType.DECAY_AURA_DMG)
            {
			
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_M_DECAY_AURA_DMG(baseAttribute, tier);
            }
            else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RAPID_SHOT_DAMAGE)
            {
			
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_M_RAPID_SHOT_DMG(baseAttribute, tier);
            }
            else if (attribute.attributeType == ArtifactAttribute.AttriubteType.POISON_DAMAGE)
            {
			
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_M_POISON_DMG(baseAttribute, tier);
            }

			else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_HEALPOWER_FLAT)
			{
			
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_E_HEALPOWER_FLAT(baseAttribute, tier);
			}
			else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_ALL_SHIELD_EFFECT)
			{
			
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_E_SHIELDPOWER(baseAttribute, tier);
			}
			else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_MANA_FLAT)
			{
			
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_E_MANA_FLAT(baseAttribute, tier);
			}
			else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_LESS_HEAL_EFFECT)
			{
			
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_E_LESSER_HEAL(baseAttribute, tier);
			}
			else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RADIANT_HEAL_EFFECT)
			{
			
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_E_RADIANT_HEAL(baseAttribute, tier);
			}
			else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_RENEW_EFFECT)
			{
			
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_E_RENEW(baseAttribute, tier);
			}
			else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_SHADOW_RIPPLE_EFFECT)
			{
			
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_E_SHADOW_RIPPLE(baseAttribute, tier);
			}
			else if (attribute.attributeType == ArtifactAttribute.AttriubteType.STAR_CALL_DMG_MULTI)
			{
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_E_STAR_CALL_DMG(baseAttribute, tier);
			}
			else if (attribute.attributeType == ArtifactAttribute.AttriubteType.RAPTURE_DMG_MULTI)
			{
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_E_RAPTURE_DMG(baseAttribute, tier);
			}
			else if (attribute.attributeType == ArtifactAttribute.AttriubteType.SMITE_DAMAGE)
			{
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_SMITE_DMG(baseAttribute, tier);
			}
			else if (attribute.attributeType == ArtifactAttribute.AttriubteType.JUDGEMENT_DAMAGE)
			{
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_JUDGEMENT_DMG(baseAttribute, tier);
			}
			else if (attribute.attributeType == ArtifactAttribute.AttriubteType.CATA_BONUS_DAMAGE)
			{
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_E_CATA_DMG(baseAttribute, tier);
			}
			else if (attribute.attributeType == ArtifactAttribute.AttriubteType.BLOSSOM_HEAL_MULTI)
			{
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_E_BLOSSOM_EFFECT(baseAttribute, tier);
			}
			else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_AURA_EFFECT)
			{
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_E_AURA_EFFECT(baseAttribute, tier);
			}
			else if (attribute.attributeType == ArtifactAttribute.AttriubteType.SPIRIT_ORB_STACK)
			{
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_E_SPIRIT_ORB_STACK(baseAttribute, tier);
			}
			else if (attribute.attributeType == ArtifactAttribute.AttriubteType.SPIRIT_RITUAL_STACK)
			{
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_E_SPIRIT_RITUAL_STACK(baseAttribute, tier);
			}
			else if (attribute.attributeType == ArtifactAttribute.AttriubteType.INCREASE_CASTSPD_PERCENT)
			{
				attribute.OnTrioCraftGetReq +=  (baseAttribute, tier) => OnGetTrioCraftReq_E_CAST_SPEED(baseAttribute, tier);
			}
		}

	    // This chain does not depend on the crafting flags or the blocks above. It runs for every
	    // attribute, and at most one of its branches subscribes. The handlers are static methods
	    // on the depth and loot managers, so no instance state of this component is captured.
	    if (attribute.attributeType == ArtifactAttribute.AttriubteType.DEPTH_LEVEL)
        {
		
			// DEPTH_LEVEL, MAXIMUM_DEPTH_LEVEL and COMPLETE_DEPTH_TIER each subscribe to the same
			// OnDepthComplete event but get different static handlers.
			attribute.OnDepthComplete += (baseAttribute) => DepthDataManager.OnDepthComplete_DEPTH_LEVEL(baseAttribute);
        }

	    else if (attribute.attributeType == ArtifactAttribute.AttriubteType.MAXIMUM_DEPTH_LEVEL)
        {
		
			attribute.OnDepthComplete += (baseAttribute) => DepthDataManager.OnDepthComplete_MAX_DEPTH_LEVEL(baseAttribute);
        }

	    else if (attribute.attributeType == ArtifactAttribute.AttriubteType.COMPLETE_DEPTH_TIER)
        {
		
			attribute.OnDepthComplete += (baseAttribute) => DepthDataManager.OnDepthComplete_COMPLETE_DEPTH_TIER(baseAttribute);
        }

	    else if (attribute.attributeType == ArtifactAttribute.AttriubteType.GUARENTEED_LEGENDARY_DROP)
        {
		
		    // The roll count supplied by the event is passed straight through with the attribute,
		    // so the loot manager decides when the guaranteed drop applies.
		    attribute.OnRollDropNoDrop += (currentRollCount, baseAttribute) =>LootTableManager.OnRollDropNoDrop_GUARENTEED_LEGENDARY_DROP(currentRollCount, baseAttribute);
        }

	    else if (attribute.attributeType == ArtifactAttribute.AttriubteType.CONTAINS_CURSED_ITEMS)
        {

		    // An attribute holding cursed items reacts to two separate events, one for gaining an
		    // artifact and one for gaining a material. Each goes to its own cursed-items handler.
		    attribute.OnAcquireArtifactEvent += () =>LootTableManager.OnAcquireArtifact_CURSED_ITEMS ();
		    attribute.OnAcquireMaterialEvent += () =>LootTableManager.OnAcquireMaterial_CURSED_ITEMS ();
        }

    }

    /// <summary>
    /// Charges a crafting cost all-or-nothing and returns whether it was paid. Every requirement is
    /// checked before anything is deducted. For example, with 5000 gold owned and a tier 2
    /// E_LESSER_HEAL cost of 13400 gold, it returns false and no stock changes. The
    /// artifactSaveInfoId is used only to log material use on that artifact's save record.
    /// </summary>
    public static bool checkAndDeductTrioCraftReqByAttrType(ArtifactAttribute baseAttribute, int tier, int artifactSaveInfoId)
    {

        // The list comes from whatever requirement builder LoadAttribute subscribed for this
        // attribute's type. A different tier gives different amounts from the same builder.
        List<TrioCraftRequirement> trioCraftRequirements = baseAttribute.GetTrioCraftReq(baseAttribute, tier);

        //Check if requirement is met
        foreach (TrioCraftRequirement trioCraftRequirement in trioCraftRequirements)
        {

            // Gold and crystal are checked here through the material controller, but they are
            // deducted below through the player data controller. An empty requirement list passes
            // this loop, and the method then returns true without charging anything.
            if (MaterialDataController.MATDM.getMaterialOwnedByKey(trioCraftRequirement.matKey) < trioCraftRequirement.amount)
            {
                // Returning on the first shortfall is what keeps the charge atomic: no deduction
                // loop has started yet.
                return false;
            }
        }

        //Deduct requirement
        foreach (TrioCraftRequirement trioCraftRequirement in baseAttribute.GetTrioCraftReq(baseAttribute, tier))
        {

            // The requirement list is built a second time for deduction rather than reusing the
            // one checked above. Each material key is sent to the store that owns it: crystals and
            // gold go to player data, and every other key goes to the material controller.
            if (trioCraftRequirement.matKey == "MUTATION_CRYSTAL")
            {
                // Amounts are rounded to whole units and negated, so a positive requirement of 2
                // becomes addCrystal(-2).
                PlayerDataController.PDM.addCrystal(-Mathf.RoundToInt(trioCraftRequirement.amount));
            }
            else if (trioCraftRequirement.matKey == "GOLD")
            {
                PlayerDataController.PDM.addGold(-Mathf.RoundToInt(trioCraftRequirement.amount));
            }
            else
            {
                // A negative amount passed to acquireMaterial removes stock. The false argument is
                // passed through unchanged.
                MaterialDataController.MATDM.acquireMaterial(trioCraftRequirement.matKey, -Mathf.RoundToInt(trioCraftRequirement.amount), false);
            }

            // The logs record the unrounded amount, both on the artifact's save record and
            // globally. They stay in step with the deduction only while amounts are whole numbers,
            // which the builders below produce.
            PlayerDataController.PDM.getArtifactSaveInfoById(artifactSaveInfoId).logUseMaterial(trioCraftRequirement.matKey, trioCraftRequirement.amount, false);
            MaterialDataController.MATDM.globalLogUseMaterial(trioCraftRequirement.matKey, trioCraftRequirement.amount);
        }


        // Reached only after every requirement has been deducted and logged.
        return true;
    }


	/// <summary>
	/// Builds the cost as gold plus O_SOURC, each scaled linearly by tier. Tier 3 costs 9300 gold
	/// and 6 O_SOURC, and tier 0 costs nothing.
	/// </summary>
	public static List<TrioCraftRequirement> OnGetTrioCraftReq_E_HEALPOWER_FLAT(ArtifactAttribute baseAttribute, int tier)
	{

		float goldRequirement = (float)3100.0;
		// Convert.ToInt64 on the float product rounds to the nearest whole number. The per-tier
		// constants here are whole, so the product is exact for ordinary tiers.
		TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", Convert.ToInt64(goldRequirement * tier));

		float O_SOURCRequirement = 2;
		// The list order is gold first, then materials. checkAndDeductTrioCraftReqByAttrType walks
		// it in that order, so gold is checked first.
		TrioCraftRequirement O_SOURCTrioCraftReq = new TrioCraftRequirement("O_SOURC", Convert.ToInt64(O_SOURCRequirement * tier));

		List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();

		list.Add(goldTrioCraftReq);
		list.Add(O_SOURCTrioCraftReq);

		return list;
	}

	/// <summary>
	/// Costs three items per tier: 3000 gold, 1 O_TOUGH and 2 O_SOURC. At tier 2 that becomes 6000
	/// gold, 2 O_TOUGH and 4 O_SOURC.
	/// </summary>
	public static List<TrioCraftRequirement> OnGetTrioCraftReq_E_MANA_FLAT(ArtifactAttribute baseAttribute, int tier)
	{

		float goldRequirement = 3000;
		TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", Convert.ToInt64(goldRequirement * tier));

		float O_TOUGHRequirement = 1;
		TrioCraftRequirement O_TOUGHTrioCraftReq = new TrioCraftRequirement("O_TOUGH", Convert.ToInt64(O_TOUGHRequirement * tier));

		float O_SOURCRequirement = 2;
		TrioCraftRequirement O_SOURCTrioCraftReq = new TrioCraftRequirement("O_SOURC", Convert.ToInt64(O_SOURCRequirement * tier));

		List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();

		list.Add(goldTrioCraftReq);
		list.Add(O_TOUGHTrioCraftReq);
		list.Add(O_SOURCTrioCraftReq);

		return list;
	}

	/// <summary>
	/// Includes MUTATION_CRYSTAL, which the deduction routes to player crystals instead of the
	/// material store. Tier 2 costs 9800 gold, 2 crystals and 4 O_SOURC.
	/// </summary>
	public static List<TrioCraftRequirement> OnGetTrioCraftReq_E_SHIELDPOWER(ArtifactAttribute baseAttribute, int tier)
	{

		float goldRequirement = 4900;
		TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", Convert.ToInt64(goldRequirement * tier));

		float MUTATION_CRYSTALRequirement = 1;
		TrioCraftRequirement MUTATION_CRYSTALTrioCraftReq = new TrioCraftRequirement("MUTATION_CRYSTAL", Convert.ToInt64(MUTATION_CRYSTALRequirement * tier));

		float O_SOURCRequirement = 2;
		TrioCraftRequirement O_SOURCTrioCraftReq = new TrioCraftRequirement("O_SOURC", Convert.ToInt64(O_SOURCRequirement * tier));

		List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();

		list.Add(goldTrioCraftReq);
		list.Add(MUTATION_CRYSTALTrioCraftReq);
		list.Add(O_SOURCTrioCraftReq);

		return list;
	}

	/// <summary>
	/// Has the highest gold rate of the builders shown, at 6700 per tier, plus 2 O_SOURC per tier.
	/// Tier 2 costs 13400 gold and 4 O_SOURC.
	/// </summary>
	public static List<TrioCraftRequirement> OnGetTrioCraftReq_E_LESSER_HEAL(ArtifactAttribute baseAttribute, int tier)
	{

		float goldRequirement = 6700;
		TrioCraftRequirement goldTrioCraftReq = new TrioCraftRequirement("GOLD", Convert.ToInt64(goldRequirement * tier));

		float O_SOURCRequirement = 2;
		TrioCraftRequirement O_SOURCTrioCraftReq = new TrioCraftRequirement("O_SOURC", Convert.ToInt64(O_SOURCRequirement * tier));

		List<TrioCraftRequirement> list = new List<TrioCraftRequirement>();

		list.Add(goldTrioCraftReq);
		list.Add(O_SOURCTrioCraftReq);

		return list;
	}
}
