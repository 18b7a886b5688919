/*
 * Builds the tooltip text for one artifact as a list of strings and passes it to
 * UtilsManager.addHoverTooltip. Entries are gathered in a fixed order. First comes one entry per
 * base attribute from AttributesManager.ATRM, each given the tier and saved roll matched from
 * saveInfo. Next come any runeword entries found through SocketDataController, then at most one
 * block of effect text chosen by artifact type or key, then, for full descriptions only, entries
 * counting elemental damage and resist modifiers. Effect numbers are read from static members of
 * ArtifactDataController and AttributesManager and are never written here, so the method keeps no
 * state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class OtherGameDataController : MonoBehaviour
{
	/// <summary>
	/// Static, so callers need no instance or setup. fullDesc picks between range text ("min to
	/// max") and one value computed from quality for the quality-scaled keys further down, and it
	/// also controls the modifier-count entries at the end. fullDesc and quality are both forwarded
	/// to getTextByAttribute as well. saveInfo may be null: the attribute loop then matches no
	/// saved rolls and the map tier entry is skipped. showUpgradeInfo is only forwarded to
	/// getTextByAttribute, and addToolTipHover only to addHoverTooltip.
	/// </summary>
	public static List<string> getDescriptionByArtifact(Artifact artifact, int quality, bool fullDesc = true, ArtifactSaveInfo saveInfo = null, bool showUpgradeInfo = false, bool addToolTipHover = true)
	{
		// Entries are appended in display order. Every later step adds to the end, except the
		// runeword step, which swaps this list for a longer copy.
		List<string> result = new List<string>();
		// Each base attribute yields exactly one leading entry, so an artifact with three base
		// attributes gets three entries before any effect text. saveInfo is passed through so the
		// manager can take the saved item into account. The two boolean arguments are fixed values
		// at this call.
		List<ArtifactAttribute> artifactBaseAttributes = AttributesManager.ATRM.getArtifactBaseAttributes(artifact, saveInfo, false, true);
		foreach (ArtifactAttribute attribute in artifactBaseAttributes)
		{
			// Starts empty for every attribute so that, when saveInfo is null, both Count checks
			// in the call below fail and the defaults are used: tier 1 and no saved attribute.
			List<ArtifactSaveAttribute> list = new List<ArtifactSaveAttribute>();
			if (saveInfo != null)
			{
				// A saved attribute matches when its attributeType and addedType equal the base
				// attribute's. If the saved entry has a non-null, non-empty refId, that refId must
				// also equal the base attribute's refId. For example, a saved entry with refId
				// null matches any base attribute with the same type pair, while one carrying an
				// id only matches a base attribute carrying the same id. Several entries can
				// match, and ToList keeps them in save order, but only the first is read below.
				list = (from x in saveInfo.SaveAttributes
				where (!(x.refId != null) || !(x.refId != string.Empty)) ? (x.attributeType == attribute.attributeType && x.addedType == attribute.addedType) : (x.attributeType == attribute.attributeType && x.addedType == attribute.addedType && x.refId == attribute.refId)
				select x).ToList();
			}
			// True only for the two listed keys and passed as a positional argument to
			// getTextByAttribute. It does not depend on the attribute, so every entry of such an
			// artifact gets the same value.
			bool flag = artifact.Key == "RUBIK_CUBE" || artifact.Key == "RUBIK_SPHERE";
			// The tier argument is the first match's tier when addedType is ROLL_BASE or the
			// enum's default value and a match exists; otherwise it is 1. The saved attribute
			// itself is passed only for ROLL_BASE with a match. Example: a ROLL_BASE attribute
			// whose matches have tiers 4 then 2 is rendered at tier 4 with the tier-4 entry, but
			// with saveInfo null it is rendered at tier 1 with null. The elemental flag comes from
			// isAttributeWeaponElemental for the attribute type, and -9999f is a fixed argument.
			result.Add(AttributesManager.ATRM.getTextByAttribute(attribute, quality, fullDesc, ((attribute.addedType == ArtifactAttribute.AddedType.ROLL_BASE || attribute.addedType == default(ArtifactAttribute.AddedType)) && list.Count >= 1) ? list[0].tier : 1, true, AttributesManager.ATRM.isAttributeWeaponElemental(attribute.attributeType), (attribute.addedType == ArtifactAttribute.AddedType.ROLL_BASE && list.Count >= 1) ? list[0] : null, artifact, saveInfo, attribute.addedType, -9999f, true, flag, showUpgradeInfo));
		}
		// Called even when saveInfo is null. A non-null result makes runeword entries follow the
		// attribute entries.
		Runeword runewordByArtifactSaveInfo = SocketDataController.getRunewordByArtifactSaveInfo(saveInfo);
		if (runewordByArtifactSaveInfo != null)
		{
			// Concat followed by ToList creates a new list: the attribute entries first, then the
			// runeword's specialDesc entries in their own order. All later Add calls go to this
			// new list.
			result = result.Concat(runewordByArtifactSaveInfo.specialDesc).ToList();
		}
		// One long else-if chain, so at most one block of effect text is added. The type test
		// comes first, so a MAP artifact gets only map text whatever its key. A key with no branch
		// adds nothing here and falls straight through to the modifier-count step.
		if (artifact.Type == Artifact.ArtifactType.MAP)
		{
			if (saveInfo != null)
			{
				// The tier entry needs saveInfo, so a map described without save data shows only
				// the usage entry. Most entries in the chain start with "\n", which puts a line
				// break before that block of effect text.
				result.Add(string.Format("\nTier {0}", AttributesManager.ATRM.getTierTextBytier(saveInfo.tier)));
			}
			result.Add(string.Format("\nUse in the Dark Altar to teleport to the Dungeon"));
		}
		else if (artifact.Key == "IMMORTALITY")
		{
			// Ratios stored as fractions are multiplied by 100 for display; for instance, a stored
			// 0.15 prints as 15 before the % sign. Values used without the multiply appear exactly
			// as stored.
			result.Add(string.Format("\nAll Area of Effect skills will also increase {0}% block chance while staying inside", ArtifactDataController.IMMPORTALITY_BLOCK_CHANCE * 100f));
		}
		else if (artifact.Key == "WORSHIP")
		{
			// The shield ratio is scaled to a percent, while WORSHIP_CHANNEL_PROC_TIME goes into
			// the seconds slot exactly as stored.
			result.Add(string.Format("\nAll party members will gain a shield equal to {0}% of healpower for every {1} seconds channelled", ArtifactDataController.WORSHIP_HEALPOWER_RATIO * 100f, ArtifactDataController.WORSHIP_CHANNEL_PROC_TIME));
			// A separate entry reads WORSHIP_DURATION for the shield's lifetime.
			result.Add(string.Format("\nThe shield lasts {0} seconds", ArtifactDataController.WORSHIP_DURATION));
		}
		else if (artifact.Key == "ETERNAL_RING")
		{
			// The uppercase SKILL_, TALENT_ and OTHER_ tokens are left in the strings as written.
			// This method inserts only the numbers, and the tokens pass on untouched to
			// addHoverTooltip.
			result.Add(string.Format("\nSKILL_AMPLE_HEAL now will shield the target for {0} seconds instead", ArtifactDataController.ETERNAL_RING_DUATION));
		}
		else if (artifact.Key == "CROSSWIND")
		{
			// One entry per state, each reading its own duration constant: standing still builds
			// the wind effect, and moving swaps it for the gust.
			result.Add(string.Format("\nStanding still for {0} seconds will grant you OTHER_GATHERED_WIND effect", ArtifactDataController.CROSS_WIND_STILL_DURATION));
			result.Add(string.Format("\nMoving will remove the OTHER_GATHERED_WIND effect and grant OTHER_GUST effect for {0} seconds", ArtifactDataController.CROSS_WIND_GUST_DURATION));
		}
		else if (artifact.Key == "VOID_CHOPPER")
		{
			// Format with no arguments returns the text as written. Many fixed-text branches below
			// use this same form.
			result.Add(string.Format("\nSKILL_CHAOS_STRIKE will hit all enemies if the caster is affected by SKILL_VOID_ZONE"));
		}
		else if (artifact.Key == "SELFLESSNESS")
		{
			// Both ratios are scaled by 100, so the health cost and the healer's share of the
			// ray's healing both print as percents.
			result.Add(string.Format("\nSKILL_CLEANSING_RAY now costs {0}% of the Healer's maximum health to cast as health loss instead of mana", ArtifactDataController.SELFLESSNESS_HEALTH_RATIO * 100f));
			result.Add(string.Format("\nHealer only receives {0}% of healing from SKILL_CLEANSING_RAY", ArtifactDataController.SELFLESSNESS_CLEANSING_RAY_RATIO * 100f));
		}
		else if (artifact.Key == "STORM_WALKER")
		{
			// The channel time is printed as stored, as the interval between triggers.
			result.Add(string.Format("\nTrigger TALENT_TYPHOON of the current level for every {0} seconds channelled", ArtifactDataController.STORM_WALKER_CHANNEL_TIME));
		}
		else if (artifact.Key == "FLUX")
		{
			// The stack cap of 50 here and the 10% heal on the next entry are part of the literal
			// text, not read from any constant.
			result.Add(string.Format("\nYou now gain a OTHER_FLUX stack for every unit you move up to a maximum of 50 stacks"));
			result.Add(string.Format("\nOther party members auto attack will consume a OTHER_FLUX stack and heal for 10% of healpower"));
		}
		else if (artifact.Key == "DEVILISH_TRADE")
		{
			result.Add(string.Format("\nSKILL_VOID_ZONE reduces all other party members' skill cooldown to 1 second"));
			result.Add(string.Format("\nSKILL_VOID_ZONE now disables TALENT_BLOSSOM , TALENT_SALVATION ,  TALENT_CATACLYSM from being automatically casted by Healer"));
		}
		else if (artifact.Key == "VISAGE_OF_TRUTH" || artifact.Key == "VISAGE_OF_TRUTH_DIVINE")
		{
			// The divine key shares this branch. The bonus is chosen by artifact.isDivine, not by
			// which key matched, while the duration and stack cap come from shared constants.
			float visageLesserHealBonus = artifact.isDivine ? ArtifactDataController.VISAGE_OF_TRUTH_LESSER_HEAL_BONUS_DIVINE : ArtifactDataController.VISAGE_OF_TRUTH_LESSER_HEAL_BONUS;
			// This entry has no leading "\n", unlike most entries in the chain. Example: a bonus
			// of 0.1 fills the first slot as 10.
			result.Add(string.Format("SKILL_LESSER_HEAL also increases target's healing received from subsequent SKILL_LESSER_HEAL by {0}% for {1} seconds, stacking up to {2} time", visageLesserHealBonus * 100f, ArtifactDataController.VISAGE_OF_TRUTH_LESSER_HEAL_DURATION, ArtifactDataController.VISAGE_OF_TRUTH_LESSER_HEAL_STACK));
		}
		else if (artifact.Key == "HARBINGER")
		{
			// Three entries, one per bonus. Each shows how many Sacrificed Points buy one more
			// unit, printed as stored.
			result.Add(string.Format("\n +1 TALENT_RAPID_SHOT arrow per {0} Sacrificed Points", ArtifactDataController.HARBINGER_ARROW_PER_PTS));
			result.Add(string.Format("\n +1 maximum TALENT_POISON Stack per {0} Sacrificed Points", ArtifactDataController.HARBINGER_POISON_STACK_PER_PTS));
			result.Add(string.Format("\n +1 maximum SKILL_SPIRIT_ORB Stack per {0} Sacrificed Points", ArtifactDataController.HARBINGER_SPIRIT_ORB_STACK_PER_PTS));
		}
		else if (artifact.Key == "INTERROGATOR")
		{
			// All three values are printed as stored. The resistance figure is not multiplied by
			// 100 before the % sign.
			result.Add(string.Format("\nBerzerker's attacks also reduce the target's Physical Resistance by {0}% for {1} seconds, stacking up to {2} times", ArtifactDataController.INTERROGATOR_PHYS_RES, ArtifactDataController.INTERROGATOR_DURATION, ArtifactDataController.INTERROGATOR_STACK));
		}
		else if (artifact.Key == "TAINTED" || artifact.Key == "TAINTED_DIVINE")
		{
			// The ratio is picked by isDivine and scaled to a percent of the amount healed.
			float taintedDmgRatio = artifact.isDivine ? ArtifactDataController.TAINTED_DMG_RATIO_DIVINE : ArtifactDataController.TAINTED_DMG_RATIO;
			result.Add(string.Format("\nWhen a SKILL_SPIRIT_ORB explodes, Healer will deal {0}% of amount healed as Fire damage to all enemies", taintedDmgRatio * 100f));
		}
		else if (artifact.Key == "THE_SENTRY")
		{
			// The resist value is printed without scaling.
			result.Add(string.Format("\nSKILL_SPIRIT_ORB also increases Physical and Nemesis Resists by {0}%", ArtifactDataController.SETNRY_PHY_NEM_RES));
		}
		else if (artifact.Key == "BURNING_SOUL" || artifact.Key == "BURNING_SOUL_DIVINE")
		{
			// Only the damage increase differs between the normal and divine versions; the
			// duration and stack cap are shared.
			float burningSoulDmgIncrease = artifact.isDivine ? ArtifactDataController.BURNING_SOUL_DMG_INCREASE_DIVINE : ArtifactDataController.BURNING_SOUL_DMG_INCREASE;
			result.Add(string.Format("\nWhen a SKILL_SPIRIT_ORB explodes, increase all party members' base damage by {0}% for {1} seconds, stacks up to {2} times", burningSoulDmgIncrease * 100f, ArtifactDataController.BURNING_SOUL_DMG_INCREASE_DURATION, ArtifactDataController.BURNING_SOUL_DMG_INCREASE_STACK));
		}
		else if (artifact.Key == "ALLORA")
		{
		}
		else if (artifact.Key == "COMETFALL")
		{
			// The base percent and the cap are fractions scaled by 100, while the exponent
			// COMETFALL_DMG_SCALING is printed as stored after the ^.
			result.Add(string.Format("\nSKILL_STAR_CALL deals more damage for each second spent casting it, increasing its damage by {0}% * (time spent casting)^{1}, up to a maximum of {2}%", ArtifactDataController.COMETFALL_DMG * 100f, ArtifactDataController.COMETFALL_DMG_SCALING, ArtifactDataController.COMETFALL_DMG_MAX * 100f));
		}
		else if (artifact.Key == "THE_PURGER")
		{
			// Both the share of maximum life and the health threshold are stored as fractions and
			// shown as percents.
			result.Add(string.Format("\nTALENT_CHAOS_STRIKE now removes {0}% of target's maximum life when target's health is below {1}% instead", ArtifactDataController.THE_PURGER_DMG_PERCENT * 100f, ArtifactDataController.THE_PURGER_DMG_THRESHOLD * 100f));
		}
		else if (artifact.Key == "FESTER" || artifact.Key == "FESTER_DIVINE")
		{
			// The healing bonus (float) and the extra stack count (int) are each picked by
			// isDivine.
			float festerHealingDone = artifact.isDivine ? ArtifactDataController.FESTER_HEALING_DONE_DIVINE : ArtifactDataController.FESTER_HEALING_DONE;
			int festerAdditionalStack = artifact.isDivine ? ArtifactDataController.FESTER_ADDITIONAL_STACK_DIVINE : ArtifactDataController.FESTER_ADDITIONAL_STACK;
			// The {1} slot adds a plural "s" only when the count is above 1: a count of 1 reads "1
			// additional TALENT_POISON stack", and 2 reads "2 additional TALENT_POISON stacks".
			result.Add(string.Format("\nWhenever an enemy get a TALENT_POISON stack, they get {0} additional TALENT_POISON stack{1}", festerAdditionalStack, (festerAdditionalStack > 1) ? "s" : string.Empty));
			// The healing bonus is a fraction shown as a percent per poison stack.
			result.Add(string.Format("\nTALENT_POISON also increases {0}% of healing done per stack", festerHealingDone * 100f));
		}
		else if (artifact.Key == "ZUES_WRATH")
		{
			// The skill level is printed as stored.
			result.Add(string.Format("\nHealer will cast a level {0} SKILL_SMITE to all enemies when SKILL_HEAVEN_MELODY is cast", ArtifactDataController.ZUES_WRATH_SMITE_LEVEL));
		}
		else if (artifact.Key == "THE_SAINT" || artifact.Key == "THE_SAINT_DIVINE")
		{
			// An int skill level picked by isDivine and printed after a plus sign.
			int theSaintSkillLevel = artifact.isDivine ? ArtifactDataController.THE_SAINT_SKILL_LEVEL_DIVINE : ArtifactDataController.THE_SAINT_SKILL_LEVEL;
			result.Add(string.Format("\n+{0} to all skill level when wearing all Staffs or Wands as weapon", theSaintSkillLevel));
		}
		else if (artifact.Key == "SERPANT_HUNGER")
		{
			result.Add(string.Format("\nSKILL_LESSER_HEAL , SKILL_AMPLE_HEAL , SKILL_RADIANT_HEAL , SKILL_FLASH_HEAL now scales with maximum mana instead of healpower"));
		}
		else if (artifact.Key == "CLEMENCY" || artifact.Key == "CLEMENCY_DIVINE")
		{
			// The aura amount is picked by isDivine and printed as stored, with no percent sign.
			float clemencyBonus = artifact.isDivine ? ArtifactDataController.CLEMENCY_DIVINE_BONUS : ArtifactDataController.CLEMENCY_BONUS;
			result.Add(string.Format("\nGrants {0} OTHER_VOID_AURA", clemencyBonus));
		}
		else if (artifact.Key == "FLEETING_AID" || artifact.Key == "FLEETING_AID_DIVINE")
		{
			// The heal bonus is scaled by 100, but FLEETING_AID_THRESHOLD is printed as stored, so
			// the two percents in this entry are kept in different units.
			float fleetingAidBonus = artifact.isDivine ? ArtifactDataController.FLEETING_AID_DIVINE_BONUS : ArtifactDataController.FLEETING_AID_BONUS;
			result.Add(string.Format("\nSKILL_LESSER_HEAL and SKILL_FLASH_HEAL heals for {0}% more when the target is below {1}% health", fleetingAidBonus * 100f, ArtifactDataController.FLEETING_AID_THRESHOLD));
		}
		else if (artifact.Key == "RESONANCE")
		{
			result.Add(string.Format("\nTALENT_ENERGY_AURA now also grants OTHER_FLAME_AURA and OTHER_FROST_AURA , increasing Fire and Ice damage by the same amount"));
		}
		else if (artifact.Key == "LEECH")
		{
			result.Add(string.Format("\nTALENT_VAMPIRISM no longer heals"));
			result.Add(string.Format("\nEach party member's will gain a OTHER_CRAVE stack on every auto attack"));
			// The last of the three entries carries the trigger stack count and the buff duration,
			// both printed as stored.
			result.Add(string.Format("\nAt {0} OTHER_CRAVE stacks the party member will gain OTHER_BLOOD_LUST for {1} seconds, as well as losing all OTHER_CRAVE stacks", ArtifactDataController.LEECH_TRIGGER_STACK, ArtifactDataController.LEECH_DURATION));
		}
		else if (artifact.Key == "NETHERLIGHT" || artifact.Key == "NETHERLIGHT_DIVINE")
		{
			// This entry ends with a dash, and the next two entries list what each removed stack
			// does.
			result.Add(string.Format("\nCasting SKILL_NEGATE will also remove all TALENT_POISON stacks from the target, each TALENT_POISON stack removed will - "));
			// Both bonuses are picked by isDivine inside the Format call and scaled to percents.
			result.Add(string.Format("\nHeal all party members for {0}% of healpower", artifact.isDivine ? (ArtifactDataController.NETHERLIGHT_HEALPOWER_HEAL_BONUS_DIVINE * 100f) : (ArtifactDataController.NETHERLIGHT_HEALPOWER_HEAL_BONUS * 100f)));
			result.Add(string.Format("\nRanger will deal additional Nemesis damage to the target equal to {0}% of Ranger's damage", artifact.isDivine ? (ArtifactDataController.NETHERLIGHT_RANGER_DMG_BONUS_DIVINE * 100f) : (ArtifactDataController.NETHERLIGHT_RANGER_DMG_BONUS * 100f)));
		}
		else if (artifact.Key == "UNSHAKEN_STANCE")
		{
			result.Add(string.Format("\nIncrease or decrease in attack speed has no effect on all party members"));
		}
		else if (artifact.Key == "WILD_FIRE")
		{
			// The penetration value is printed as stored.
			result.Add(string.Format("\nAll party members' Fire damage now ignores {0}% of target's total Fire Resists", ArtifactDataController.WILD_FIRE_FIRE_PEN));
		}
		else if (artifact.Key == "DELAYED_REDEMPTION")
		{
			result.Add(string.Format("\nSKILL_SPIRIT_ORB now heals when expired instead"));
		}
		else if (artifact.Key == "THE_CHALLENGER")
		{
			// {0} appears twice, so the same reduction value is shown for both the target's loss
			// and the Tank's gain.
			result.Add(string.Format("\nTALENT_SHIELD_BASH also reduces target's Physical Resists by {0}% and increases Tank's Physical Resists by {0}% for {1} seconds", ArtifactDataController.THE_CHALLENGER_PHY_RESIST_REDUCTION, ArtifactDataController.THE_CHALLENGER_DRUATION));
		}
		else if (artifact.Key == "ELECTRIC_PURIFICATION" || artifact.Key == "ELECTRIC_PURIFICATION_NORMAL")
		{
			// Both keys share this entry.
			result.Add(string.Format("\nTALENT_THUNDER_ASSAULT now triggers on all party members' attacks"));
			// The extra stack entry depends on the isDivine flag, not on the key.
			if (!artifact.isDivine)
			{
				result.Add(string.Format("\n+1 TALENT_THUNDER_ASSAULT trigger stack"));
			}
		}
		else if (artifact.Key == "HALLOWED_CROWN")
		{
			// The chance is stored as a fraction and shown as a percent.
			result.Add(string.Format("\nAll shields has a {0}% chance of refreshing its duration instead of expiring", ArtifactDataController.HallowedCrownProcChance * 100f));
		}
		else if (artifact.Key == "OVERGROWTH")
		{
			result.Add(string.Format("\nHealth regeneration does not stop when health is full"));
			// The overflow share is scaled by 100. This entry ends with "\n" as well as starting
			// with one.
			result.Add(string.Format("\nAll enemies loses health equal to {0}% of the health regenerated over the maximum health\n", ArtifactDataController.OvergrowthPercent * 100f));
		}
		else if (artifact.Key == "ANGEL_TUNE")
		{
			// The scaled percent replaces the skill's normal amount in the text.
			result.Add(string.Format("\nSKILL_HEAVEN_MELODY healing and shielding received is now {0}% instead\n", ArtifactDataController.AngelTuneHealShieldPercent * 100f));
			result.Add(string.Format("\nSKILL_HEAVEN_MELODY no longer heals\n"));
		}
		else if (artifact.Key == "SCORPION")
		{
			result.Add(string.Format("\nTALENT_POISON now also reduces enemies' damage dealt by {0}% per poison stack", ArtifactDataController.ScorpionDmgReduction * 100f));
		}
		else if (artifact.Key == "THE_LOST_TREASURE")
		{
			// Two conversion values, printed as stored.
			result.Add(string.Format("\nTank's Fire/Ice/Lightning base damage is always equal to {0}% of Ranger + {1}% of Healer's Fire/Ice/Lightning base damage", ArtifactDataController.LostTreasureRangerConversion, ArtifactDataController.LostTreasureHealerConversion));
		}
		else if (artifact.Key == "HOPELESS_SPIRAL")
		{
			// The increase is printed as stored. The "can now kill you" entry also appears in
			// THE_LICH branch.
			result.Add(string.Format("\nSKILL_DEMONIC_CONTRACT also increases all party members' Nemesis damage by {0}, this effect stacks", ArtifactDataController.HopelessSpiralDmgIncrease));
			result.Add(string.Format("\nSKILL_DEMONIC_CONTRACT can now kill you"));
		}
		else if (artifact.Key == "GARGOYLE")
		{
			// The slow amount and the maximum stack are printed as stored. The next entry
			// describes the reset at the cap.
			result.Add(string.Format("\nRanger's attacks will slow Ranger's attack speed by {0}%, stacks up to {1} times", ArtifactDataController.GargoyleAttackSpeedSlow, ArtifactDataController.GargoyleMaxStack));
			result.Add(string.Format("\nResets all stacks when reached maximum stacks"));
		}
		else if (artifact.Key == "MINOTAUR_FACEGUARD")
		{
			result.Add(string.Format("\nDouble SKILL_TOUGHEN duration"));
			// Only the first of the three entries starts with "\n". The damage bonus here is
			// printed as stored.
			result.Add(string.Format("SKILL_TOUGHEN also increases Physical damage by {0}%", ArtifactDataController.MinotaurToughenPhysDmgIncrease));
			result.Add(string.Format("SKILL_TOUGHEN is now single target instead"));
		}
		else if (artifact.Key == "MERLIN_GIFT")
		{
			// The mana restored and the cooldown are separate entries, and the cooldown entry has
			// no leading "\n".
			result.Add(string.Format("\nWhenever Healer takes damage, recover {0} mana", ArtifactDataController.MerlinGiftManaRestore));
			result.Add(string.Format("({0} seconds cooldown)", ArtifactDataController.MerlinGiftCD));
		}
		else if (artifact.Key == "TORRENTS_OF_ELEMENTS")
		{
			result.Add(string.Format("\n100% of Berzerker's auto attacks Physical damage are converted into a random Elemental damage"));
		}
		else if (artifact.Key == "DISPERSION")
		{
			result.Add(string.Format("\nSKILL_MIND_RUSH now affects all party members"));
			// DispersionPenalty fills the extra cast time slot and MindRushStunPenalty fills the
			// stun length slot, both as stored.
			result.Add(string.Format("\nIncrease the cast time of SKILL_MIND_RUSH by {0} second", ArtifactDataController.DispersionPenalty));
			result.Add(string.Format("\nAll party members are stunned for {0} seconds after nSKILL_MIND_RUSH ends", ArtifactDataController.MindRushStunPenalty));
		}
		else if (artifact.Key == "ENCHANTED_FLAMESTONE")
		{
			result.Add(string.Format("\nSKILL_SPIRIT_ORB also gives {0}% Fire damage per stack", ArtifactDataController.EnchantedFlameStoneFireDmg));
		}
		else if (artifact.Key == "EARTH_BARRICADE")
		{
			// The health threshold is printed as stored and followed by a separate cooldown entry.
			result.Add(string.Format("\nWhenever a party member falls below {0}% health, he/she will instantly gain a level 1 SKILL_IRON_VINES effect", ArtifactDataController.EarthBarricadePercent));
			result.Add(string.Format("({0} seconds cooldown)", ArtifactDataController.EarthBarricadeCD));
		}
		else if (artifact.Key == "THUNDER_TORRENT")
		{
			// Two percents printed as stored: the damage penalty and the Lightning damage taken
			// increase.
			result.Add(string.Format("\nSKILL_SMITE does {0}% less damage", ArtifactDataController.ThunderTorrentSmitePenalty));
			result.Add(string.Format("\nSKILL_SMITE now also increases target's Lightning damage taken by {0}%", ArtifactDataController.ThunderTorrentSmiteLightningDmgPercent));
		}
		else if (artifact.Key == "THE_LICH")
		{
			result.Add(string.Format("\nMana gain from SKILL_DEMONIC_CONTRACT is now instant"));
			result.Add(string.Format("\nSKILL_DEMONIC_CONTRACT can now kill you"));
		}
		else if (artifact.Key == "ADAPTATION" || artifact.Key == "ADAPTATION_DIVINE")
		{
			// Both keys add the same text, and isDivine is not read.
			result.Add(string.Format("\nGain an additional TALENT_HEIGHTENED_SENSES stack per dodge"));
		}
		else if (artifact.Key == "PURIST_HEART")
		{
			result.Add(string.Format("\nTALENT_SALVATION damage reduction bonus is now doubled"));
			result.Add(string.Format("\nTALENT_SALVATION also increases healing received by 20%"));
		}
		else if (artifact.Key == "MAELSTROM")
		{
			// The normal and divine versions are separate branches, each reading its own pair of
			// constants. Both values are scaled by 100.
			result.Add(string.Format("\nEvery mana spent casting spells will cause Healer to shock all enemies for ({0}% Healpower * {1}% of amount of mana spent) as Lightning damage", ArtifactDataController.MaelStromHealpowerRatio * 100f, ArtifactDataController.MaelStromMulti * 100f));
		}
		else if (artifact.Key == "MAELSTROM_DIVINE")
		{
			result.Add(string.Format("\nEvery mana spent casting spells will cause Healer to shock all enemies for ({0}% Healpower * {1}% of amount of mana spent) as Lightning damage", ArtifactDataController.MaelStromHealpowerRatioDivine * 100f, ArtifactDataController.MaelStromMultiDivine * 100f));
		}
		else if (artifact.Key == "TOWER_OF_FEAR")
		{
			// The chance and reduction are fractions scaled to percents; the duration is printed
			// as stored. The divine branch below reads a parallel set of three constants.
			result.Add(string.Format("\n{0}% chance to reduce attacker's Physical and Nemesis damage by {1}% for {2} seconds whenever Tank is hit", ArtifactDataController.TowerOfFearChance * 100f, ArtifactDataController.TowerOfFearReduction * 100f, ArtifactDataController.TowerOfFearDuration));
		}
		else if (artifact.Key == "TOWER_OF_FEAR_DIVINE")
		{
			result.Add(string.Format("\n{0}% chance to reduce attacker's Physical and Nemesis damage by {1}% for {2} seconds whenever Tank is hit", ArtifactDataController.TowerOfFearChanceDivine * 100f, ArtifactDataController.TowerOfFearReductionDivine * 100f, ArtifactDataController.TowerOfFearDurationDivine));
		}
		else if (artifact.Key == "WICKED_WING")
		{
			result.Add(string.Format("\nAll characters' Physical auto attack restores 0.2% of maximum mana"));
			result.Add(string.Format("\nLose 2% of maximum mana every second"));
		}
		else if (artifact.Key == "DEMONIC_RING")
		{
			result.Add(string.Format("\nEvery 8 seconds, removes 5% of Healer's current health and heal all party members for 100% of the amount removed"));
		}
		else if (artifact.Key == "THE_HOLY_FLAME" || artifact.Key == "THE_HOLY_FLAME_DIVINE")
		{
			// Three values are picked by isDivine: the damage share (float fraction), the duration
			// (float) and the stack cap (int).
			float holyFlameHealAmountDmg = artifact.isDivine ? ArtifactDataController.HolyFlameHealAmountDmg_DIVINE : ArtifactDataController.HolyFlameHealAmountDmg;
			float holyFlameDuration = artifact.isDivine ? ArtifactDataController.HolyFlameDuration_DIVINE : ArtifactDataController.HolyFlameDuration;
			int holyFlameStackSize = artifact.isDivine ? ArtifactDataController.HolyFlameStacksize_DIVINE : ArtifactDataController.HolyFlameStacksize;
			result.Add(string.Format("\nSKILL_FLASH_HEAL also burns the target, Healer will deal {0}% of amount healed as Fire damage every second to the target for {1} seconds, stacks up to {2} times", holyFlameHealAmountDmg * 100f, holyFlameDuration, holyFlameStackSize));
			result.Add(string.Format("\nSKILL_FLASH_HEAL is now Offensive"));
			// Only divine versions get the critical strike entry.
			if (artifact.isDivine)
			{
				result.Add(string.Format("\nThis damage can critically strike"));
			}
		}
		else if (artifact.Key == "TRANQUIL_SPHERE")
		{
			// The regen multiplier is printed as stored. The divine key below reads its own
			// constant.
			result.Add(string.Format("\nShielded party member regenerates health equal to {0}% of the shielded amount per second", ArtifactDataController.TranquilSphereRegenMulti));
		}
		else if (artifact.Key == "TRANQUIL_SPHERE_DIVINE")
		{
			result.Add(string.Format("\nShielded party member regenerates health equal to {0}% of the shielded amount per second", ArtifactDataController.TranquilSphereRegenMultiDivine));
		}
		else if (artifact.Key == "CHAOS_SONG" || artifact.Key == "CHAOS_SONG_DIVINE")
		{
			// Each aura bonus is picked by isDivine, while ChaosSongDuration is shared by both
			// entries.
			float chaosSongRegenAuraEff = artifact.isDivine ? ArtifactDataController.ChaosSongRegenAuraEff_DIVINE : ArtifactDataController.ChaosSongRegenAuraEff;
			float chaosSongDecayAuraEff = artifact.isDivine ? ArtifactDataController.ChaosSongDecayAuraEff_DIVINE : ArtifactDataController.ChaosSongDecayAuraEff;
			result.Add(string.Format("\nSKILL_AMPLE_HEAL also increases TALENT_REGEN_AURA effect by {0}% for {1} seconds", chaosSongRegenAuraEff * 100f, ArtifactDataController.ChaosSongDuration));
			result.Add(string.Format("\nSKILL_AMPLE_HEAL also increases TALENT_DECAY_AURA effect by {0}% for {1} seconds", chaosSongDecayAuraEff * 100f, ArtifactDataController.ChaosSongDuration));
		}
		else if (artifact.Key == "FLAME_RUNNER")
		{
			// Both entries share FlameRunnerDuration, but resist and damage are separate
			// fractions, each shown as a percent.
			result.Add(string.Format("\nWhenever a party member takes Fire damage, their Fire resist is increased by {0}% for {1} seconds", ArtifactDataController.FlameRunnerRes * 100f, ArtifactDataController.FlameRunnerDuration));
			result.Add(string.Format("\nWhenever a party member takes Fire damage, their Fire damage is increased by {0}% for {1} seconds", ArtifactDataController.FlameRunnerDmg * 100f, ArtifactDataController.FlameRunnerDuration));
		}
		else if (artifact.Key == "LIGHTNING_APPRENTICE")
		{
			// The damage is scaled to a percent; the stack size and duration are printed as
			// stored.
			result.Add(string.Format("\nSKILL_SMITE also increases all subsequent SKILL_SMITE damage by {0}%, stacks up to {1} times, lasts {2} seconds", ArtifactDataController.LightningApprenticeDmg * 100f, ArtifactDataController.LightningApprenticeStacksize, ArtifactDataController.LightningApprenticeDuration));
		}
		else if (artifact.Key == "HONOR" || artifact.Key == "HONOR_DIVINE")
		{
			// All three values are picked by isDivine. The healpower gain is an int printed as a
			// flat amount.
			int honorBaseHealpower = artifact.isDivine ? ArtifactDataController.HonorBaseHealpowerDivine : ArtifactDataController.HonorBaseHealpower;
			int honorStackSize = artifact.isDivine ? ArtifactDataController.HonorStackSizeDivine : ArtifactDataController.HonorStackSize;
			float honorStackDuration = artifact.isDivine ? ArtifactDataController.HonorStackDurationDivine : ArtifactDataController.HonorStackDuration;
			result.Add(string.Format("\nGain {0} Healpower whenever Tank blocks, stacks up to {1} times, lasts {2} seconds", honorBaseHealpower, honorStackSize, honorStackDuration));
		}
		else if (artifact.Key == "THE_FAITHFUL" || artifact.Key == "THE_FAITHFUL_DIVINE")
		{
			// The interval comes from the artifact's own procCooldown field, not from a static
			// constant.
			result.Add(string.Format("\nEvery {0} seconds, all party members gain a stack of SKILL_SPIRIT_ORB of the current level", artifact.procCooldown));
		}
		else if (artifact.Key == "RECREATION")
		{
			result.Add(string.Format("\nSKILL_NATURE_GIFT , SKILL_RENEW , SKILL_SPIRIT_RITUAL , SKILL_RESTORATION_TOTEM heals 50% more if the target is below 40% health"));
		}
		else if (artifact.Key == "INFECTED_STRIKER")
		{
			// The "3" stacks per hit is literal text; only the maximum comes from a constant.
			result.Add(string.Format("\nWhenever TALENT_INFECTED_ARMOR deals damage, Ranger will gain 3 OTHER_INFECTED_STRIKER stack, upto a maximum of {0} stacks.", ArtifactDataController.InfectedStrikerMaxStack));
			// The damage multiplier is scaled to a percent of Ranger's damage.
			result.Add(string.Format("\nRanger's auto attacks will consume an OTHER_INFECTED_STRIKER stack, dealing extra Fire damage equal to {0}% of Ranger's damage to all enemies", ArtifactDataController.InfectedStrikerBaseDamageMulti * 100f));
		}
		else if (artifact.Key == "FAVOR_OF_LIGHT")
		{
			result.Add(string.Format("\nSKILL_RADIANT_HEAL also adds two SKILL_SPIRIT_ORB stacks of the current level"));
		}
		else if (artifact.Key == "EMPTY_VOID")
		{
			// Both EyeOfVoid values are fractions scaled by 100: the mana consumed, and the share
			// of it that becomes bonus damage.
			result.Add(string.Format("\nAll party members' Ice auto attacks will consume {0}% of maximum mana and increase its damage by X%, where X is {1}% of the mana consumed", ArtifactDataController.EyeOfVoidManaPercent * 100f, ArtifactDataController.EyeOfVoidManaPercentDamage * 100f));
		}
		else if (artifact.Key == "DEMONIC_CLOAK")
		{
			// One plus entry and one minus entry, from two separate skill-level constants.
			result.Add(string.Format("\n +{0} all Occultist skill levels", ArtifactDataController.DEMONIC_CLOAK_OCCULT_SKILL));
			result.Add(string.Format("-{0} all other class skills levels", ArtifactDataController.DEMONIC_CLOAK_OTHER_SKILL));
		}
		else if (artifact.Key == "FORESIGHT")
		{
			result.Add(string.Format("\nSKILL_LESSER_HEAL now places 4 stacks of SKILL_SPIRIT_ORB of the current level instead"));
		}
		else if (artifact.Key == "DANCING_FENCER")
		{
			// The swords condition comes first, followed by three fixed bonus entries, then the
			// block reflection entry and the shield entry.
			result.Add(string.Format("\nWhen equipped with only swords as weapons, all party members gain the following"));
			result.Add(string.Format("+40% Physical damage"));
			result.Add(string.Format("+40% block and dodge chance"));
			result.Add(string.Format("+40% critical strike multiplier"));
			// The reflection share is a fraction scaled to a percent.
			result.Add(string.Format("\nWhen equipped with only swords as weapons, Tank will deal {0}% of his damage back to the attacker as Physical damage on block, this attack can critically strike", ArtifactDataController.DancingFencerBlockDmg * 100f));
			result.Add(string.Format("\nWearing shields have no effect"));
		}
		else if (artifact.Key == "OMEN")
		{
			result.Add(string.Format("\n+% Healpower equal to 80% of all party members' average uncapped Fire resists"));
			result.Add(string.Format("+% critical heal chance equal to 20% of all party members' average uncapped Ice resists"));
			result.Add(string.Format("+% critical heal multiplier equal to 80% of all party members' average uncapped Lightning resists"));
		}
		else if (artifact.Key == "SYNERGY")
		{
			result.Add(string.Format("\nSKILL_SHADOW_RIPPLE also causes the next SKILL_FLASH_HEAL on the target to heal for 100% more"));
			result.Add(string.Format("\nSKILL_FLASH_HEAL also causes the next SKILL_SHADOW_RIPPLE on the target to heal for 50% more"));
		}
		else if (artifact.Key == "STORMGUARD_BATTLEPLATE")
		{
			result.Add(string.Format("\n30% of all damage taken is taken as Lightning damage instead"));
		}
		else if (artifact.Key == "INEVITABLE_FATE")
		{
			// The decay rate and the damage share of the decayed amount are both fractions shown
			// as percents.
			result.Add(string.Format("\nAll shields now decay, losing {0}% of their maximum shield values per second", ArtifactDataController.INEVITABLE_FATE_DECAY * 100f));
			result.Add(string.Format("\nWhenever shields decay, Healer will deal {0}% of the decayed amount to all enemies as Lightning damage", ArtifactDataController.INEVITABLE_FATE_DECAY_DMG * 100f));
		}
		else if (artifact.Key == "SURGE_OF_CLARITY")
		{
			result.Add(string.Format("\nSKILL_HOLY_SHIELD also restores 1% of maximum mana when applied"));
		}
		else if (artifact.Key == "DEATHRAZE" || artifact.Key == "DEATHRAZE_DIVINE")
		{
			// The multiplier is picked by isDivine and scaled.
			float deathRazeBaseMulti = artifact.isDivine ? ArtifactDataController.DeathRazeDivineBaseMulti : ArtifactDataController.DeathRazeBaseMulti;
			result.Add(string.Format("\nAll party member's auto attacks against enemies affected by SKILL_SIPHON_LIFE will explode, dealing {0}% of the Physical damage dealt as Nemesis damage", deathRazeBaseMulti * 100f));
		}
		else if (artifact.Key == "AURAMANCER_STONE" || artifact.Key == "AURAMANCER_STONE_DIVINE")
		{
			// Both bonuses are picked by isDivine. The healpower bonus is scaled by 100, but the
			// resist bonus is printed as stored, though both are followed by %.
			float auraMancerHPBonus = artifact.isDivine ? ArtifactDataController.AuraMancerHPBonusDivine : ArtifactDataController.AuraMancerHPBonus;
			float auraMancerResBonus = artifact.isDivine ? ArtifactDataController.AuraMancerRESBonusDivine : ArtifactDataController.AuraMancerRESBonus;
			result.Add(string.Format("\n+{0}% healpower per aura affecting the Healer", auraMancerHPBonus * 100f));
			result.Add(string.Format("+{0}% all Elemental resists per aura affecting the Healer", auraMancerResBonus));
			result.Add(string.Format("\nGrants OTHER_VIGOR_AURA"));
		}
		else if (artifact.Key == "ENIGMA")
		{
			result.Add(string.Format("\nEvery 7 seconds, 2 random targets of next SKILL_RADIANT_HEAL will be casted level 3 SKILL_AMPLE_HEAL instead"));
		}
		else if (artifact.Key == "THE_CORRUPTED" || artifact.Key == "THE_CORRUPTED_DIVINE")
		{
			// The bonus per aura is picked by isDivine and scaled. The aura grant entry is shared
			// by both keys.
			float theCorruptedDmgBonus = artifact.isDivine ? ArtifactDataController.TheCorruptedDivineDmgBonus : ArtifactDataController.TheCorruptedDmgBonus;
			result.Add(string.Format("\nTALENT_DECAY_AURA damage is increased by {0}% per aura affecting the Healer", theCorruptedDmgBonus * 100f));
			result.Add(string.Format("\nGrants OTHER_SANGUINE_AURA"));
		}
		else if (artifact.Key == "STARGAZER")
		{
			// The normal version halves the arrow count and rounds up. The divine version below
			// uses the full arrow count with the same StarGazerProcchance constant.
			result.Add(string.Format("\nHealer's attack has a {0}% chance to cast SKILL_STAR_CALL of the current level X times, where X is the number of TALENT_RAPID_SHOT arrows divided by 2 (rounded up)", ArtifactDataController.StarGazerProcchance));
			result.Add(string.Format("\nRanger does not cast Rapid Shot"));
		}
		else if (artifact.Key == "STARGAZER_DIVINE")
		{
			result.Add(string.Format("\nHealer's attack has a {0}% chance to cast SKILL_STAR_CALL X times, where X is the number of TALENT_RAPID_SHOT arrows", ArtifactDataController.StarGazerProcchance));
			result.Add(string.Format("\nRanger does not cast Rapid Shot"));
		}
		else if (artifact.Key == "VAMPRIC_CHEST" || artifact.Key == "VAMPRIC_CHEST_DIVINE")
		{
			// A flat health amount picked by isDivine, printed with no percent sign.
			float vampricChestGuardHeal = artifact.isDivine ? ArtifactDataController.VampricChestGuardHealDivine : ArtifactDataController.VampricChestGuardHeal;
			result.Add(string.Format("\nSKILL_SIPHON_LIFE also restores {0} health to the attacker whenever the affected target is attacked", vampricChestGuardHeal));
		}
		else if (artifact.Key == "ILLUMINA" || artifact.Key == "ILLUMINA_DIVINE")
		{
			// The base amount is flat, while the multiplier is a fraction and is scaled to a
			// percent in the Format call.
			float illumiaBase = artifact.isDivine ? ArtifactDataController.IllumiaBaseDivine : ArtifactDataController.IllumiaBase;
			float illumiaMulti = artifact.isDivine ? ArtifactDataController.IllumiaMultiDivine : ArtifactDataController.IllumiaMulti;
			float illumiaDuration = artifact.isDivine ? ArtifactDataController.IllumiaDuration : ArtifactDataController.IllumiaDuration;
			// Three slots: the flat base, the scaled healpower share, and the duration over which
			// the heal is applied.
			result.Add(string.Format("\nWhenever any other party member cast a spell, all party members are healed for {0} + ({1}% of healpower) health over {2} seconds", illumiaBase, illumiaMulti * 100f, illumiaDuration));
		}
		else if (artifact.Key == "WOEFUL_SILVER")
		{
			// The conversion fraction is scaled to a percent.
			result.Add(string.Format("\nTank gains extra Ice damage equal to {0}% of the total Berzerker Lightning damage", ArtifactDataController.WoefulSilverConversion * 100f));
		}
		else if (artifact.Key == "APPRENT_COMP")
		{
			result.Add(string.Format("\nSKILL_RADIANT_HEAL has no cast time"));
		}
		else if (artifact.Key == "GLUTTONY")
		{
			result.Add(string.Format("\nHealpower is now 0"));
			result.Add(string.Format("\nOther body armors have no effect"));
		}
		else if (artifact.Key == "DEVIL_TAIL")
		{
			result.Add(string.Format("\nWhenever SKILL_SHADOW_RIPPLE critically heals, all party members' auto attack will guarantee to critically strike for {0} seconds", ArtifactDataController.DevilTailDuration));
		}
		else if (artifact.Key == "UNBREAKABLE_WILL")
		{
			result.Add(string.Format("\nTALENT_LAST_STAND also increases block chance by 30%, all resists by 30%, and all maximum Elemental resists by 5%"));
		}
		else if (artifact.Key == "INNER_PEACE")
		{
			result.Add(string.Format("\nDouble the duration of SKILL_NATURE_GIFT"));
		}
		else if (artifact.Key == "OVERFLOWING_CHAOS")
		{
			// The bonus is scaled; the resist threshold is printed as stored.
			result.Add(string.Format("\nIncrease TALENT_CHAOS_STRIKE damage by {0}% per Elemental resistance over {1}% per party member", ArtifactDataController.Overflowing_ChaosBonus * 100f, ArtifactDataController.Overflowing_ChaosThreshold));
		}
		else if (artifact.Key == "SHROUD")
		{
			result.Add(string.Format("\nTank will consume 20 mana and deal 200% Healpower as Ice damage to the attacker on block, this damage is increased by 1% per 1% mana remaining"));
		}
		else if (artifact.Key == "UMBRA_LIGHTNING")
		{
			result.Add(string.Format("\nSKILL_LESSER_HEAL grants target an Umbra Lightning stack, up to a maximum of 10"));
			result.Add(string.Format("\nCasting SKILL_AMPLE_HEAL consumes up to 10 Umbra Lightning stacks on the healed target and causes Healer to deal (100% amount healed * number of stacks consumed) Lightning damage to all enemies"));
		}
		else if (artifact.Key == "DELEGATION")
		{
			result.Add(string.Format("\nTank does not cast TALENT_LEADERSHIP"));
			result.Add(string.Format("\nTank's attack have a 10% to trigger a level 10 TALENT_LEADERSHIP"));
		}
		else if (artifact.Key == "SILENT_SHADOW")
		{
			result.Add(string.Format("\nWhever a party member enters TALENT_SHADE , they will attack an additional time for 2 seconds"));
			result.Add(string.Format("\nTALENT_SHADE also increases critical strike chance by 5%"));
		}
		else if (artifact.Key == "PURITY")
		{
			result.Add(string.Format("\nYou can not cast SKILL_ANGELIC_INFUSION"));
			// The chance is a fraction scaled to a percent; the duration is printed as stored.
			result.Add(string.Format("\nBerzerker's attacks has a {0}% to cast a {1} seconds SKILL_ANGELIC_INFUSION of the current level", ArtifactDataController.PurityChance * 100f, ArtifactDataController.PurityDuration));
		}
		else if (artifact.Key == "LATE_SPRING")
		{
			result.Add(string.Format("\nTALENT_BLOSSOM does not heal"));
			result.Add(string.Format("\nTALENT_BLOSSOM adds a stack of a Spirit Ritual of the current level"));
		}
		else if (artifact.Key == "REDEMPTION")
		{
			result.Add(string.Format("\nCritical heal multiplier has no effect"));
		}
		else if (artifact.Key == "SERPANT_CLAW")
		{
			result.Add(string.Format("\n+15% critical heal chance and +15% party critical chance after spending 500 mana"));
			result.Add(string.Format("Lasts 8 seconds"));
		}
		else if (artifact.Key == "RIGHTEOUS_MIGHT" || artifact.Key == "RIGHTEOUS_MIGHT_DIVINE")
		{
			// The scaling factor is picked by isDivine and shown as a percent of the original
			// scaling.
			float righteousMightScalingIncrease = artifact.isDivine ? ArtifactDataController.RIGHTEOUS_MIGHT_SCALING_INCREASE_DIVINE : ArtifactDataController.RIGHTEOUS_MIGHT_SCALING_INCREASE;
			result.Add(string.Format("\nTALENT_CHAOS_STRIKE scales with healpower with {0}% of the original scaling instead", righteousMightScalingIncrease * 100f));
		}
		else if (artifact.Key == "LIFE_EDGE")
		{
			result.Add(string.Format("\nTALENT_LAST_STAND now affects all party members"));
		}
		else if (artifact.Key == "FORTUNE_WILD")
		{
			// The normal version counts only mana above 800. FORTUNE_WILD_DIVINE below counts all
			// maximum mana.
			result.Add(string.Format("\nIncrease Berzerker's Fire damage by 5 per 1 maximum mana above 800"));
			result.Add(string.Format("\nIncrease Ranger's Ice damage by 1 per 1 maximum mana above 800"));
		}
		else if (artifact.Key == "FORTUNE_WILD_DIVINE")
		{
			result.Add(string.Format("\nIncrease Berzerker's Fire damage by 5 per 1 maximum mana"));
			result.Add(string.Format("\nIncrease Ranger's Ice damage by 1 per 1 maximum mana"));
		}
		else if (artifact.Key == "ZEALOUS_CRUSADE")
		{
			result.Add(string.Format("\nTank's critical damage multiplier is always equal to critical heal multiplier"));
		}
		else if (artifact.Key == "DREAMSHADOW" || artifact.Key == "DREAMSHADOW_DIVINE")
		{
			// The healpower per point of Physical damage is picked by isDivine and printed as
			// stored.
			float dreamShadowRatio = artifact.isDivine ? ArtifactDataController.DREAMSHADOW_DIVINE_RATIO : ArtifactDataController.DREAMSHADOW_RATIO;
			result.Add(string.Format("\nIncreases Healer's Physical damage by 1 per {0} healpower", dreamShadowRatio));
		}
		else if (artifact.Key == "INSIGHT")
		{
			result.Add(string.Format("\nCritical heals make the healed target's elemental damage ignore enemies' resists for 2 seconds"));
		}
		else if (artifact.Key == "DEATH_BARGAIN" || artifact.Key == "DEATH_BARGAIN_DIVINE")
		{
			// Both keys share the same fixed entry.
			result.Add(string.Format("\nBlocking reduces damage taken by 70% instead"));
		}
		else if (artifact.Key == "VALYIRE")
		{
			result.Add(string.Format("\nRanger's critical chance is always equal to critical heal chance"));
		}
		else if (artifact.Key == "GROWING_THOUGHTS")
		{
			// Four per-class values, one entry each. Only the first starts with "\n".
			result.Add(string.Format("\n+{0} Tank Physical damage per character level ", ArtifactDataController.GrowingThoughtsTankDmg));
			result.Add(string.Format("+{0} Berzerker Physical damage per character level ", ArtifactDataController.GrowingThoughtsBerzerkerDmg));
			result.Add(string.Format("+{0} Ranger Physical damage per character level ", ArtifactDataController.GrowingThoughtsRangerDmg));
			result.Add(string.Format("+{0} Healer Physical damage per character level ", ArtifactDataController.GrowingThoughtsHealerDmg));
		}
		else if (artifact.Key == "SCULPTOR_OF_SUN")
		{
			// The normal and divine keys are separate branches reading separate damage and
			// duration constants.
			result.Add(string.Format("\nSKILL_LESSER_HEAL also increases target's Fire damage by {0} for {1} seconds", ArtifactDataController.SculpterOfTheSunDmg, ArtifactDataController.SculpterOfTheSunDuration));
		}
		else if (artifact.Key == "SCULPTOR_OF_SUN_DIVINE")
		{
			result.Add(string.Format("\nSKILL_LESSER_HEAL also increases target's Fire damage by {0} for {1} seconds", ArtifactDataController.SculpterOfTheSunDivineDmg, ArtifactDataController.SculpterOfTheSunDivineDuration));
		}
		else if (artifact.Key == "BOLSTER" || artifact.Key == "BOLSTER_DIVINE")
		{
			// The block chance is picked by isDivine inside the Format call, and BolsterDuration
			// is shared by every entry here.
			result.Add(string.Format("\nSKILL_LESSER_HEAL and SKILL_FLASH_HEAL also increases target's block chance by {0}% for {1} seconds", artifact.isDivine ? ArtifactDataController.DivineBolsterBlockChance : ArtifactDataController.BolsterBlockChance, ArtifactDataController.BolsterDuration));
			// Divine adds the resist entry. The closing stacking entry is added for both versions.
			if (artifact.isDivine)
			{
				result.Add(string.Format("\nSKILL_LESSER_HEAL and SKILL_FLASH_HEAL also increases target's Physical and Nemesis resists by {0}% for {1} seconds", ArtifactDataController.DivineBolsterRes, ArtifactDataController.BolsterDuration));
			}
			result.Add(string.Format("\nThe Bolster buffs are tracked separately and can be stacked together"));
		}
		else if (artifact.Key == "PEACESONG")
		{
			// Healpower, duration and maximum stack come from the non-divine constants;
			// PEACESONG_DIVINE reads its own set.
			result.Add(string.Format("\nRanger's attacks increases healpower by {0} for {1} seconds", ArtifactDataController.PeacesongHealpower, ArtifactDataController.PeacesongDuration));
			result.Add(string.Format("Stacks up to {0} times", ArtifactDataController.PeacesongMaxStack));
			result.Add(string.Format("\nLoses all stacks when you or any party member casts a spell"));
		}
		else if (artifact.Key == "PEACESONG_DIVINE")
		{
			result.Add(string.Format("\nRanger's attacks increases healpower by {0} for {1} seconds", ArtifactDataController.PeacesongDivineHealpower, ArtifactDataController.PeacesongDivineDuration));
			result.Add(string.Format("Stacks up to {0} times", ArtifactDataController.PeacesongDivineMaxStack));
			result.Add(string.Format("\nLoses all stacks when you or any party member casts a spell"));
		}
		else if (artifact.Key == "MALICE")
		{
			// The reflection is for Tank only here; the divine key extends it to all party members
			// with its own constant.
			result.Add(string.Format("\nWhenever Tank takes damage from the enemy, he will deal {0}% of the damage taken back to the attacker as Physical damage", ArtifactDataController.MaliceBlockDamage));
		}
		else if (artifact.Key == "MALICE_DIVINE")
		{
			result.Add(string.Format("\nWhenever party members take damage from the enemy, they will deal {0}% of the damage taken back to the attacker as Physical damage", ArtifactDataController.MaliceBlockDamageDivine));
		}
		else if (artifact.Key == "RIDDLE")
		{
			result.Add(string.Format("\nWhenever you cast a spell, there is a 15% chance to haunt the current enemy, making it deal 2% less damage for 10 seconds"));
			result.Add(string.Format("\nStacks up to 3 times"));
		}
		else if (artifact.Key == "CHILLED_MAUL" || artifact.Key == "CHILLED_MAUL_DIVINE")
		{
			// The chance and the flat Ice damage are both picked by isDivine and printed as
			// stored.
			result.Add(string.Format("\nWhenever Berzerker attacks, there is a {0}% chance to deal extra {1} Ice damage to all enemies", artifact.isDivine ? ArtifactDataController.ChilledMaulChanceDivine : ArtifactDataController.ChilledMaulChance, artifact.isDivine ? ArtifactDataController.ChilledMaulIceDmgDivine : ArtifactDataController.ChilledMaulIceDmg));
		}
		else if (artifact.Key == "REACTIVE_ARMOR")
		{
			// The regen amount and duration are printed as stored, with the stack cap in a
			// separate entry; the divine branch reads a parallel set.
			result.Add(string.Format("\nIncrease health regeneration by {0} every time a party member takes damage, lasts {1} seconds", ArtifactDataController.ReactiveArmorRegen, ArtifactDataController.ReactiveArmorDuration));
			result.Add(string.Format("\nStacks up to {0} times", ArtifactDataController.ReactiveArmorMaxStacks));
		}
		else if (artifact.Key == "REACTIVE_ARMOR_DIVINE")
		{
			result.Add(string.Format("\nIncrease health regeneration by {0} every time a party member takes damage, lasts {1} seconds", ArtifactDataController.ReactiveArmorDivineRegen, ArtifactDataController.ReactiveArmorDivineDuration));
			result.Add(string.Format("\nStacks up to {0} times", ArtifactDataController.ReactiveArmorDivineMaxStacks));
		}
		else if (artifact.Key == "SOULESS_BEACON")
		{
			result.Add(string.Format("\n% increase/decrease in SKILL_LESSER_HEAL Effect also affect % SKILL_STAR_CALL damage"));
		}
		else if (artifact.Key == "RECKONING_LANTERN")
		{
			result.Add(string.Format("\n -45 seconds SKILL_ANGELIC_INFUSION and SKILL_REJUVENATE cooldown"));
			result.Add(string.Format("Healer's attack also reduces the cooldown of SKILL_ANGELIC_INFUSION and SKILL_REJUVENATE by 1 second"));
		}
		else if (artifact.Key == "FLOURISH")
		{
			result.Add(string.Format("\nTALENT_BLOSSOM also places a seed on to healed party member"));
			result.Add(string.Format("The next SKILL_LESSER_HEAL or SKILL_FLASH_HEAL will consume all seeds and increase healing by 50% per seed"));
			result.Add(string.Format("Stacks up to 5 times"));
		}
		else if (artifact.Key == "KILT_SPRING")
		{
			// The damage percent and duration are printed as stored.
			result.Add(string.Format("\nTALENT_BLOSSOM also increases all party members' Elemental Damage by {0}% for {1} seconds", ArtifactDataController.KiltOfSpringBlossomDamage, ArtifactDataController.KiltOfSpringBlossomDamageDuration));
		}
		else if (artifact.Key == "BLACK_ICE" || artifact.Key == "BLACK_ICE_DIVINE")
		{
			// The Ice damage is picked by isDivine, while BlackIceDuration is shared.
			result.Add(string.Format("\nRanger's auto attack critical strikes increase Ranger's Ice damage by {0} for {1} seconds, this effect stacks", artifact.isDivine ? ArtifactDataController.BlackIceDivineDamage : ArtifactDataController.BlackIceDamage, ArtifactDataController.BlackIceDuration));
		}
		else if (artifact.Key == "RADIANT_PRIDE")
		{
			// The conversion fraction is scaled to a percent of Ranger's dodge chance.
			result.Add(string.Format("\nIncrease all Aura Effect by {0}% of Ranger's Dodge Chance", ArtifactDataController.RadiantPrideBlockConversion * 100f));
		}
		else if (artifact.Key == "QUEEN_TRIBUTE")
		{
			// The 6-second duration is literal in this version, while the divine version reads
			// QueenTributeDivineDuration.
			result.Add(string.Format("\nTALENT_CHAOS_STRIKE also increases caster's base Lightning damage by {0}% for 6 seconds", ArtifactDataController.QueenTributeDmg));
		}
		else if (artifact.Key == "QUEEN_TRIBUTE_DIVINE")
		{
			result.Add(string.Format("\nParty members' critical strikes also increase their base Lightning damage by {0}% for {1} seconds", ArtifactDataController.QueenTributeDivineDamage, ArtifactDataController.QueenTributeDivineDuration));
		}
		else if (artifact.Key == "DIVIDED_JUSTICE")
		{
			// The reduction is a fraction scaled to a percent.
			result.Add(string.Format("\n -{0}% all other party members' damage taken", ArtifactDataController.DividedJusticePercent * 100f));
		}
		else if (artifact.Key == "STAR_GRASPS")
		{
			result.Add(string.Format("\nTALENT_STAR_CALL also increases all party members' Ice damage by {0}% for {1} seconds, stacks up to 6 times", ArtifactDataController.StarGraspsIceDmgPercent, ArtifactDataController.StarGraspsDuration));
		}
		else if (artifact.Key == "LIFEMENDER")
		{
			result.Add(string.Format("\nHealer gains one Mend stack on every attack"));
			result.Add(string.Format("Healer will consume 8 Mend stacks to automatically cast SKILL_LESSER_HEAL twice"));
		}
		else if (artifact.Key == "THE_OMINOUS_ONE")
		{
			result.Add(string.Format("\nBerzerker can not cast TALENT_CHAOS_STRIKE"));
			result.Add(string.Format("Tank will cast a TALENT_CHAOS_STRIKE of the current level on every attack"));
		}
		else if (artifact.Key == "MIASMA")
		{
			result.Add(string.Format("\nTALENT_RAPID_SHOT also applies TALENT_POISON of the current level for every arrow hit"));
		}
		else if (artifact.Key == "LOYALTY")
		{
			// Three slots: the shield percent printed as stored, then the shield duration, then
			// the interval.
			result.Add(string.Format("\nAll party members gain a shield equal to {0}% of healpower for {1} seconds every {2} seconds", ArtifactDataController.LoyaltyMulti, ArtifactDataController.LoyaltyShieldDuration, ArtifactDataController.LoyaltyCooldown));
		}
		else if (artifact.Key == "SCOURGEBORNE")
		{
			result.Add(string.Format("\nBerzerker now trigger TALENT_CHAOS_STRIKE of the current level instead of attacking (Can still cast TALENT_CHAOS_STRIKE normally)"));
		}
		else if (artifact.Key == "PERSISTENCE")
		{
			result.Add(string.Format("\nIf a party member's attack was dodged or blocked. He/She gains 12% critical chance and 60% critical damage for 5 seconds"));
		}
		else if (artifact.Key == "SOLARFLARE")
		{
			result.Add(string.Format("\nTALENT_RAPID_SHOT now makes Ranger cast SKILL_SMITE of the current level for each arrow instead"));
			result.Add(string.Format("\nSKILL_SMITE now deals Fire damage instead"));
		}
		else if (artifact.Key == "EQUALITY")
		{
			result.Add(string.Format("\nWhenever Tank blocks, all party members gain 8% all Elemental Resists for 5 seconds"));
		}
		else if (artifact.Key == "EDGE_OF_TIME" || artifact.Key == "EDGE_OF_TIME_DIVINE")
		{
			result.Add(string.Format("\nWhenever a party member is shielded, he/she takes 15% of healpower as Ice damage per second"));
			// This branch picks its extra entry by comparing the key, not by reading isDivine.
			if (artifact.Key == "EDGE_OF_TIME_DIVINE")
			{
				result.Add(string.Format("\nThis damage ignores resistances"));
			}
		}
		else if (artifact.Key == "RUNE_FORGED_BLADE")
		{
			result.Add(string.Format("\nWhenever Tank Blocks, he gains {0} extra Fire damage for 5 seconds", ArtifactDataController.RuneForgedBladefireDamage));
		}
		else if (artifact.Key == "RUNE_FORGED_BLADE_DIVINE")
		{
			result.Add(string.Format("\nWhenever Tank Blocks, he gains {0} extra Fire damage for 5 seconds", ArtifactDataController.RuneForgedBladeDivinefireDamage));
		}
		else if (artifact.Key == "ASHWOOD")
		{
			// The normal version fills three slots. The divine version below adds a resist
			// reduction and a stack cap, for five slots.
			result.Add(string.Format("\nRanger's attacks have a {0}% chance to burn the target, dealing {1}% of Ranger's damage per second for {2} seconds", ArtifactDataController.AshwoodPercent, ArtifactDataController.AshwoodDamagePercent, ArtifactDataController.AshwoodbaseDuration));
		}
		else if (artifact.Key == "ASHWOOD_DIVINE")
		{
			result.Add(string.Format("\nRanger's attacks have a {0}% chance to burn the target, dealing {1}% of Ranger's damage per second as well as reducing Fire resists by {2}% for {3} seconds, stacks up to {4} times", ArtifactDataController.AshwoodPercentDivine, ArtifactDataController.AshwoodDamagePercentDivine, ArtifactDataController.AshwoodResistDivine, ArtifactDataController.AshwoodbaseDurationDivine, ArtifactDataController.AshwoodbaseStacksDivine));
		}
		else if (artifact.Key == "OBSIDIAN_GLORY")
		{
			result.Add(string.Format("\nSKILL_BANISH is now an Aura"));
			result.Add(string.Format("SKILL_BANISH has 60% less Effect"));
			result.Add(string.Format("You can not cast SKILL_BANISH"));
		}
		else if (artifact.Key == "SWORD_SUN_MOON")
		{
			// The 15% chance is literal, while the flat damage values come from separate Tank and
			// Healer constants.
			result.Add(string.Format("\nTank's attacks have a 15% chance to deal {0} Fire damage to all enemies", ArtifactDataController.SunMoonSword_Tank_FireDmg));
			result.Add(string.Format("\nHealer's attacks have a 15% chance to deal {0} Ice damage to all enemies", ArtifactDataController.SunMoonSword_Healer_IceDmg));
		}
		else if (artifact.Key == "SWORD_SUN_MOON_DIVINE")
		{
			result.Add(string.Format("\nTank's attacks have a 15% chance to deal {0} Fire damage to all enemies", ArtifactDataController.SunMoonSwordDiv_Tank_FireDmg));
			result.Add(string.Format("\nHealer's attacks have a 15% chance to deal {0} Ice damage to all enemies", ArtifactDataController.SunMoonSwordDiv_Healer_IceDmg));
		}
		else if (artifact.Key == "INFINITY")
		{
			result.Add(string.Format("\nThis item's attributes can be enhanced 100 times"));
			result.Add(string.Format("\nCosts to enhance this item is reduced"));
		}
		else if (artifact.Key == "PROLONGED_PAIN")
		{
			result.Add(string.Format("\nTALENT_POISON now lasts 15 seconds"));
		}
		else if (artifact.Key == "SPRINTER_OF_THE_FOREST")
		{
			// The dodge bonus is a fraction scaled to a percent.
			result.Add(string.Format("\nAll party members gain {0}% dodge chance during SKILL_REJUVENATE Effect", ArtifactDataController.SPRINTER_OF_THE_FOREST_DODGE * 100f));
		}
		else if (artifact.Key == "TEMPEST_FURY")
		{
			result.Add(string.Format("\nTALENT_RAPID_SHOT and TALENT_CHAOS_STRIKE reduces the cooldown of each other by 1 second"));
		}
		else if (artifact.Key == "PRIMORDIAL_STEEL")
		{
		}
		else if (artifact.Key == "ANGUISH_DIVINE")
		{
			// Shares AnguishMaxBerzerkerDamageProc with the ANGUISH branch further down, so both
			// print the same chance.
			result.Add(string.Format("\nBerzerker has a +{0}% chance to attack twice", ArtifactDataController.AnguishMaxBerzerkerDamageProc));
		}
		else if (artifact.Key == "FROZEN_HELL")
		{
			result.Add(string.Format("\nTALENT_CATACLYSM now deals Ice damage instead"));
		}
		else if (artifact.Key == "RAMPAGE_DIVINE")
		{
			// Uses the same RampageCritDamageStack as RAMPAGE further down; the two differ only in
			// which entries start with "\n".
			result.Add(string.Format("\n\nBerzerker gains one Rampage stack on every non-critical strike attack"));
			result.Add(string.Format("Rampage stack gives {0}% critical multiplier per stack", AttributesManager.RampageCritDamageStack));
			result.Add(string.Format("Lose all Rampage stacks after dealing a critical strike"));
		}
		else if (artifact.Key == "REVENGE")
		{
			result.Add(string.Format("\nHealer deals 15% more damage for 4 seconds every time she takes damage, stacks 3 times"));
		}
		else if (artifact.Key == "STARLIGHT")
		{
			result.Add(string.Format("\nSKILL_STAR_CALL can now critically strike"));
			result.Add(string.Format("\nSKILL_STAR_CALL critical strike chance/mulitplier is equal to the Healer's critical strike chance/mulitplier"));
		}
		else if (artifact.Key == "SUPERNOVA")
		{
			result.Add(string.Format("\nParty members can not attack"));
			result.Add(string.Format("\nHealer can not cast TALENT_CATACLYSM"));
			result.Add(string.Format("\nSpawn a TALENT_CATACLYSM fireball of the current level every 1 second"));
		}
		else if (artifact.Key == "THE_SUNWALKER")
		{
			// The Immolate level and duration are printed as stored.
			result.Add(string.Format("\nTALENT_LEADERSHIP also applies a level {0} Immolate for {1} seconds", ArtifactDataController.SunwalkerImmolateLevel, ArtifactDataController.SunwalkerImmolateDuration));
		}
		else if (artifact.Key == "TWISTED_BARGAIN")
		{
			result.Add(string.Format("\nAfter spending 150 mana: "));
			result.Add(string.Format("+15% party all Elemental Damage for 5 seconds"));
			result.Add(string.Format("+15% party all Elemental Resist for 5 seconds"));
		}
		else if (artifact.Key == "INFUSED_MANTLE")
		{
			result.Add(string.Format("\n+20% all Elemental Resists when health is above 50%"));
			result.Add(string.Format("-20% all Elemental Resists when health is below 50%"));
		}
		else if (artifact.Key == "THUNDERCLOUD" || artifact.Key == "THUNDERCLOUD_DIVINE")
		{
			// The healpower share is picked by isDivine and scaled. The next entry shows the
			// trigger cooldown as a min-max range from two constants.
			result.Add(string.Format("\nTALENT_TYPHOON now causes Healer to deal {0}% of healpower as Lightning damage to all enemies per second", artifact.isDivine ? (ArtifactDataController.DIVINE_THUNDERCLOUD_HEALPOWER_BONUS * 100f) : (ArtifactDataController.THUNDERCLOUD_HEALPOWER_BONUS * 100f)));
			result.Add(string.Format("TALENT_TYPHOON now has a {0}-{1} second trigger cooldown instead", ArtifactDataController.THUNDERCLOUD_MIN_CD, ArtifactDataController.THUNDERCLOUD_MAX_CD));
			// The divine version states stacking with no cap, while the non-divine version prints
			// THUNDERCLOUD_MAX_STACK.
			if (artifact.isDivine)
			{
				result.Add(string.Format("TALENT_TYPHOON can now stack"));
			}
			else
			{
				result.Add(string.Format("TALENT_TYPHOON can now stack up to a maximum of {0} times", ArtifactDataController.THUNDERCLOUD_MAX_STACK));
			}
			result.Add(string.Format("TALENT_TYPHOON no longer reduces enemies' attack speed or increases enemies' damage taken"));
		}
		else if (artifact.Key == "TWISTER")
		{
			// TWISTER and TWISTER_DIVINE both read TwisterTyphoonDmg. Their text differs in
			// whether Ice damage or all of Ranger's damage is the base.
			result.Add(string.Format("\nTALENT_TYPHOON now deals {0}% of Ranger's Ice damage as Ice damage to all enemies", ArtifactDataController.TwisterTyphoonDmg * 100f));
			result.Add(string.Format("Trigger current level of TALENT_TYPHOON on Ranger's non-skill critical strikes"));
		}
		else if (artifact.Key == "TWISTER_DIVINE")
		{
			result.Add(string.Format("\nTALENT_TYPHOON now deals {0}% of Ranger's all damage as Ice damage to all enemies", ArtifactDataController.TwisterTyphoonDmg * 100f));
			result.Add(string.Format("Trigger current level of TALENT_TYPHOON on Ranger's non-skill critical strikes"));
		}
		else if (artifact.Key == "BONE_CHILL")
		{
			result.Add(string.Format("\nParty members' Ice damage has a 10% chance to add a numb stack to the target"));
			result.Add(string.Format("Automatically consumes 7 numb stacks set target's Ice resist to 0% 5 seconds"));
		}
		else if (artifact.Key == "STORMBRINGER_DIVINE")
		{
			// The divine version reads a constant. The normal STORMBRINGER branch further down has
			// its damage number in the literal text.
			result.Add(string.Format("\nTank's attacks have a 20% chance to zap the target, dealing {0} Lightning damage", ArtifactDataController.stormBringerLightningDmg_DIVINE));
		}
		else if (artifact.Key == "SKELETON_SWORD_DIVINE")
		{
			result.Add(string.Format("\nBerzerker's attacks have a 40% chance to make the target bleed for 5 seconds, dealing {0} physical damage per second", ArtifactDataController.SKSwordBleedBaseDmg_DIVINE));
		}
		else if (artifact.Key == "STONE_OF_MADNESS")
		{
			// The quality bonus is printed as stored.
			result.Add(string.Format("\n+{0} minimum item drop quality (default drop quality is from 1-10)", ArtifactDataController.STONE_OF_MADNESS_MIN_QUALITY));
		}
		else if (artifact.Key == "ZOMBIFICATION")
		{
			// The bonus is a fraction scaled to a percent.
			result.Add(string.Format("\nParty members' auto attacks deals {0}% more damage", ArtifactDataController.ZOMBIFICATION_AUTOATTACK_DMG * 100f));
			result.Add(string.Format("\nParty members can not automatically cast skills"));
		}
		else if (artifact.Key == "VENOM")
		{
			result.Add(string.Format("\nWhenever an enemy dies, all other enemies gain TALENT_POISON stacks equal to the number of TALENT_POISON stack on the dead enemy"));
		}
		else if (artifact.Key == "SCALES_OF_THE_DEEP")
		{
			result.Add(string.Format("\n% health increase effect from class talents are increased by 70%"));
			result.Add(string.Format("% damage increase effect from class talents are increased by 70%"));
		}
		else if (artifact.Key == "ELEMENTALIST")
		{
			// Each color slot is filled with GDM.getDamageTextColorByElementType for the named
			// element and placed after the # of a Unity rich-text color tag, so each element name
			// is tinted with whatever that lookup returns.
			result.Add(string.Format("\nSKILL_STAR_CALL also scales with % increase in <color=#{0}>Fire</color>/<color=#{1}>Lightning</color> Damage", GDM.getDamageTextColorByElementType(DamageData.DamageElement.Fire), GDM.getDamageTextColorByElementType(DamageData.DamageElement.Lightning)));
			result.Add(string.Format("SKILL_SMITE also scales with % increase in <color=#{0}>Fire</color>/<color=#{1}>Ice</color> Damage", GDM.getDamageTextColorByElementType(DamageData.DamageElement.Fire), GDM.getDamageTextColorByElementType(DamageData.DamageElement.Ice)));
			result.Add(string.Format("TALENT_IMMOLATE also adds <color=#{0}>Ice</color> and <color=#{1}>Lightning</color> damage", GDM.getDamageTextColorByElementType(DamageData.DamageElement.Ice), GDM.getDamageTextColorByElementType(DamageData.DamageElement.Lightning)));
		}
		else if (artifact.Key == "SERPANT_BLOOD")
		{
			// The healpower gain and the missing-mana step are printed as stored.
			result.Add(string.Format("\nGains {0}% healpower per {1}% of missing mana", ArtifactDataController.SerpantBloodHealpowerGain, ArtifactDataController.SerpantBloodManaLoss));
		}
		else if (artifact.Key == "SOUL_FORGE")
		{
			// Two percents of the Healer's maximum HP, printed as stored: the self-damage and the
			// damage to enemies.
			result.Add(string.Format("\nRanger's auto attacks will deal Physical damage to the Healer equal to {0}% of the Healer's maximum HP and deal Fire damage to all enemies equal to {1}% of the Healer's maximum HP", ArtifactDataController.SoulForgePercent, ArtifactDataController.SoulForgePercentAmp));
		}
		else if (artifact.Key == "INTERVENTION")
		{
			result.Add(string.Format("\nIncrease and decrease in % Healpower also applies to shield effects"));
		}
		else if (artifact.Key == "EQUILIBRIUM")
		{
			result.Add(string.Format("\nDealing Elemental damage will increase Enemies' Resists by 15% to that element while decrease other Resists by 15% for 5 seconds"));
		}
		else if (artifact.Key == "SOUL_THUNDER")
		{
			result.Add(string.Format("\n50% of other damage element is converted to Lightning damage"));
		}
		else if (artifact.Key == "MANA_EATER")
		{
			result.Add(string.Format("\nHealer will cast TALENT_SALVATION and TALENT_BLOSSOM of current level per 200 mana spent"));
		}
		else if (artifact.Key == "PENANCE")
		{
			result.Add(string.Format("\nSKILL_LESSER_HEAL reduces TALENT_LEADERSHIP cooldown by 1 second"));
		}
		else if (artifact.Key == "DARK_INTENT")
		{
			result.Add(string.Format("\nSKILL_BANISH has a 25% chance to refresh its duration"));
		}
		else if (artifact.Key == "INNER_FLAME")
		{
			// The per-second resist loss and healing gain are printed as stored.
			result.Add(string.Format("\n-{0}% all party members' Elemental resists per second", ArtifactDataController.InnerFlameRes));
			result.Add(string.Format("+{0}% all party members' healing received per second", ArtifactDataController.InnerFlameHealingReceive));
		}
		else if (artifact.Key == "STARS_RECURVE")
		{
			// The normal and divine keys read separate percents, printed as stored.
			result.Add(string.Format("\nAll party members gain {0}% of Ranger's Physical damage as extra ice damage", ArtifactDataController.StarsRecurvePercent));
		}
		else if (artifact.Key == "STARS_RECURVE_DIVINE")
		{
			result.Add(string.Format("\nAll party members gain {0}% of Ranger's Physical damage as extra ice damage", ArtifactDataController.StarsRecurvePercentDivine));
		}
		else if (artifact.Key == "THE_BUTCHER")
		{
			// The axes-only bonus; the divine branch below reads ButcherPercentDivine.
			result.Add(string.Format("\nWhen equipped with only axes as weapons, +{0}% all party members' critical strike multiplier", ArtifactDataController.ButcherPercent));
		}
		else if (artifact.Key == "THE_BUTCHER_DIVINE")
		{
			result.Add(string.Format("\nWhen equipped with only axes as weapons, +{0}% all party members' critical strike multiplier", ArtifactDataController.ButcherPercentDivine));
		}
		else if (artifact.Key == "THE_PURIFIER")
		{
			// Fills the chance and the SKILL_SMITE level. The divine branch reads
			// PurifierPercentDivine and PurifierPercentDivineLevel.
			result.Add(string.Format("\nTank's attacks have a {0}% chance to trigger a Level {1} SKILL_SMITE", ArtifactDataController.PurifierPercent, ArtifactDataController.PurifierLevel));
		}
		else if (artifact.Key == "THE_PURIFIER_DIVINE")
		{
			result.Add(string.Format("\nTank's attacks have a {0}% chance to trigger a Level {1} SKILL_SMITE", ArtifactDataController.PurifierPercentDivine, ArtifactDataController.PurifierPercentDivineLevel));
		}
		else if (artifact.Key == "MEDITATION")
		{
			// The first entry here has no leading "\n", while the second does.
			result.Add(string.Format("Instantly casts SKILL_RADIANT_HEAL on the skill bar whenever a party member falls below 50% health"));
			result.Add(string.Format("\nYou can no longer cast SKILL_RADIANT_HEAL"));
			result.Add(string.Format("(10 seconds cooldown)"));
		}
		else if (artifact.Key == "ANARCHY" || artifact.Key == "ANARCHY_DIVINE")
		{
			// The per-cast bonus is picked by isDivine, while AnarchyCap is shared.
			result.Add(string.Format("\n+{0}% SKILL_SIPHON_LIFE damage for each time you have cast SKILL_SIPHON_LIFE during a fight, upto a maximum of {1}%", artifact.isDivine ? ArtifactDataController.AnarchyDivinePercent : ArtifactDataController.AnarchyPercent, ArtifactDataController.AnarchyCap));
		}
		else if (artifact.Key == "FIRE_EMBLEM")
		{
			result.Add(string.Format("\nHealer's Fire critical strikes will char the target, reducing their Fire resist by {0}% for {1} seconds", ArtifactDataController.FireEmblemRes, ArtifactDataController.FireEmblemDuration));
		}
		else if (artifact.Key == "TRIUNE_STONE")
		{
			result.Add(string.Format("\nEvery 15 seconds,"));
			// All three resist entries use the same TriuneStoneDmg fraction, scaled to a percent.
			result.Add(string.Format("reduce all enemies' Fire resistance by {0}% for 5 seconds, ", ArtifactDataController.TriuneStoneDmg * 100f));
			result.Add(string.Format("then Ice resistance by {0}% for 5 seconds, ", ArtifactDataController.TriuneStoneDmg * 100f));
			result.Add(string.Format("then Lightning resistance by {0}% for 5 seconds, ", ArtifactDataController.TriuneStoneDmg * 100f));
		}
		else if (artifact.Key == "VOODOO_TOTEM")
		{
			result.Add(string.Format("\nTALENT_VOODOO_MAGIC now has a 30 second cooldown"));
		}
		else if (artifact.Key == "ELEMENTAL_GREATSTAFF")
		{
			// Each entry is wrapped in a color tag for its element, and all three use the same
			// ElementalGreatstaffInv amount per point.
			result.Add(string.Format("\n<color=#{0}>+{1} Healer/Berzerker Ice damage per point invested in Druid tree</color>", GDM.getDamageTextColorByElementType(DamageData.DamageElement.Ice), ArtifactDataController.ElementalGreatstaffInv));
			result.Add(string.Format("\n<color=#{0}>+{1} Healer/Berzerker Lightning damage per point invested in Priest tree</color>", GDM.getDamageTextColorByElementType(DamageData.DamageElement.Lightning), ArtifactDataController.ElementalGreatstaffInv));
			result.Add(string.Format("\n<color=#{0}>+{1} Healer/Berzerker Fire damage per point invested in Occultist tree</color>", GDM.getDamageTextColorByElementType(DamageData.DamageElement.Fire), ArtifactDataController.ElementalGreatstaffInv));
		}
		else if (artifact.Key == "FALLEN_FLAMES" || artifact.Key == "FALLEN_FLAMES_DIVINE")
		{
			// Both values are picked by isDivine and printed as stored: damage to enemies and
			// damage the Tank takes, each as a percent of maximum life.
			float fallenFlamesDmgAll = artifact.isDivine ? ArtifactDataController.fallendFlamesDmgAllDivine : ArtifactDataController.fallendFlamesDmgAll;
			float fallenFlamesDmgSelf = artifact.isDivine ? ArtifactDataController.fallendFlamesDmgSelfDivine : ArtifactDataController.fallendFlamesDmgSelf;
			result.Add(string.Format("\nTank deals {0}% of his maximum life to all enemies as Fire damage every second", fallenFlamesDmgAll));
			result.Add(string.Format("\nTank takes {0}% of his maximum life as Fire damage every second", fallenFlamesDmgSelf));
		}
		else if (artifact.Key == "SPELLSONG")
		{
			// Flat mana per block. The divine branch below reads SpellSongBlockManaDivine.
			result.Add(string.Format("\nGain {0} mana whenever Tank blocks", ArtifactDataController.SpellSongBlockMana));
		}
		else if (artifact.Key == "SPELLSONG_DIVINE")
		{
			result.Add(string.Format("\nGain {0} mana whenever Tank blocks", ArtifactDataController.SpellSongBlockManaDivine));
		}
		else if (artifact.Key == "FROZEN_SPIRIT")
		{
			result.Add(string.Format("\nParty members' Ice damage has a 8% chance to chill the target, slowing their attack speed by 20% as well as reducing Ice resist by 20% for 4 seconds"));
		}
		else if (artifact.Key == "HELLSEDGE")
		{
			// Three entries; the burn amount and duration are printed as stored.
			result.Add(string.Format("\nTALENT_CHAOS_STRIKE can not be dodged or blocked"));
			result.Add(string.Format("\nTALENT_CHAOS_STRIKE also burns the target for {0}% of the damage dealt every second for {1} seconds", ArtifactDataController.HellsEdgeBurnAmount, ArtifactDataController.HellsEdgeBurnDuration));
			result.Add(string.Format("\nThis effect stacks"));
		}
		else if (artifact.Key == "HELLSEDGE_DIVINE")
		{
			result.Add(string.Format("\nTALENT_CHAOS_STRIKE can not be dodged or blocked"));
			result.Add(string.Format("\nTALENT_CHAOS_STRIKE also burns the target for {0}% of the damage dealt every second for {1} seconds", ArtifactDataController.HellsEdgeBurnAmount, ArtifactDataController.HellsEdgeBurnDuration));
			result.Add(string.Format("\nThis effect stacks"));
		}
		else if (artifact.Key == "REMORSE")
		{
			result.Add(string.Format("\nTALENT_DECAY_AURA now stacks, applying 1 stack every 9 seconds"));
			result.Add(string.Format("\nTALENT_DECAY_AURA no longer increases enemies' damage taken"));
			result.Add(string.Format("\nStacks up to 30 times"));
		}
		else if (artifact.Key == "NIGHTKISS" || artifact.Key == "NIGHTKISS_DIVINE")
		{
			// The reduction is picked by isDivine and scaled to a percent.
			float nightKissDmgReduction = artifact.isDivine ? ArtifactDataController.NightKissDivineBaseDmgReduction : ArtifactDataController.NightKissBaseDmgReduction;
			result.Add(string.Format("\nReduce the damage of TALENT_RAPID_SHOT by {0}%", nightKissDmgReduction * 100f));
			result.Add(string.Format("\nTALENT_RAPID_SHOT deals Nemesis damage instead"));
		}
		else if (artifact.Key == "INSANITY")
		{
			result.Add(string.Format("\nMana regeneration is 0"));
		}
		else if (artifact.Key == "MANA_CRYSTAL")
		{
			result.Add(string.Format("\n10% chance to gain 5 mana after casting a spell"));
		}
		else if (artifact.Key == "SKELETON_SWORD")
		{
			// All numbers in this entry are literal text.
			result.Add(string.Format("\nBerzerker's attacks have a 40% chance to make the target bleed for 5 seconds, dealing 30 physical damage per second"));
		}
		else if (artifact.Key == "TOXIC_MAKER")
		{
			result.Add(string.Format("\nTank's attacks can also apply TALENT_POISON of the current level"));
		}
		else if (artifact.Key == "TOXIC_MAKER_DIVINE")
		{
			result.Add(string.Format("\nTank's attacks can also apply TALENT_POISON of the current level"));
		}
		else if (artifact.Key == "STORMBRINGER")
		{
			result.Add(string.Format("\nTank's attacks have a 20% chance to zap the target, dealing 170 Lightning damage"));
		}
		else if (artifact.Key == "GUMP_EYE")
		{
			result.Add(string.Format("\nReduce 5% of boss's damage every 10 seconds for 5 seconds"));
		}
		else if (artifact.Key == "BOOK_OF_DREAD" || artifact.Key == "BOOK_OF_DREAD_DIVINE")
		{
			// Two damage shares, picked by isDivine and printed as stored, one for each heal
			// skill.
			float bookOfDreadLesserHealDamage = artifact.isDivine ? ArtifactDataController.BookofDreadLesserHealDamageDivine : ArtifactDataController.BookofDreadLesserHealDamage;
			float bookOfDreadAmpleHealDamage = artifact.isDivine ? ArtifactDataController.BookofDreadAmpleHealDamageDivine : ArtifactDataController.BookofDreadAmpleHealDamage;
			result.Add(string.Format("\nHealer also deals Nemesis damage to the current enemy for {0}% of amount healed on SKILL_LESSER_HEAL heals", bookOfDreadLesserHealDamage));
			result.Add(string.Format("\nHealer also deals Nemesis damage to the current enemy for {0}% of amount healed on SKILL_AMPLE_HEAL heals", bookOfDreadAmpleHealDamage));
		}
		else if (artifact.Key == "ANGUISH")
		{
			result.Add(string.Format("\nBerzerker has a +{0}% chance to attack twice", ArtifactDataController.AnguishMaxBerzerkerDamageProc));
		}
		else if (artifact.Key == "LUMINOUS_WORD" || artifact.Key == "LUMINOUS_WORD_DIVINE")
		{
			// The heal share is picked by isDivine and scaled to a percent of physical damage.
			float luminousWordHeal = artifact.isDivine ? ArtifactDataController.LuminousWordHealDivine : ArtifactDataController.LuminousWordHeal;
			result.Add(string.Format("\nHealer's attacks heal Tank for {0}% of physical damage dealt", luminousWordHeal * 100f));
		}
		else if (artifact.Key == "PARTNERSHIP")
		{
			// A header entry with a literal "x%", then one entry per class with that class's
			// percent, then the Tank entry.
			result.Add(string.Format("Party members gain x% of Tank's health as bonus physical damage"));
			result.Add(string.Format("\nBerzerker {0}%", ArtifactDataController.PartnershipBerzerker));
			result.Add(string.Format("Ranger {0}%", ArtifactDataController.PartnershipRanger));
			result.Add(string.Format("Healer {0}%", ArtifactDataController.PartnershipHealer));
			result.Add(string.Format("Tank deals no damage"));
		}
		else if (artifact.Key == "TOOTH_NAIL")
		{
			// The share of maximum life is printed as stored. The divine branch below reads its
			// own constant.
			result.Add(string.Format("Tank will deal {0}% of his maximum life as Physical damage on block", ArtifactDataController.ToothAndNailBlockDamage));
		}
		else if (artifact.Key == "TOOTH_NAIL_DIVINE")
		{
			result.Add(string.Format("Tank will deal {0}% of his maximum life as Physical damage on block", ArtifactDataController.ToothAndNailBlockDivineDamage));
		}
		else if (artifact.Key == "MOTIVATION_N")
		{
			// MOTIVATION_N, _B and _I each read their own AttributesManager constant. Only the
			// divine version reads ArtifactDataController and also adds a multiplier.
			result.Add(string.Format("TALENT_LEADERSHIP also increases party critical strike chance by {0}%", AttributesManager.MotivationCritChance_N));
		}
		else if (artifact.Key == "MOTIVATION_B")
		{
			result.Add(string.Format("TALENT_LEADERSHIP also increases party critical strike chance by {0}%", AttributesManager.MotivationCritChance_B));
		}
		else if (artifact.Key == "MOTIVATION_I")
		{
			result.Add(string.Format("TALENT_LEADERSHIP also increases party critical strike chance by {0}%", AttributesManager.MotivationCritChance_I));
		}
		else if (artifact.Key == "MOTIVATION_DIVINE")
		{
			result.Add(string.Format("TALENT_LEADERSHIP also increases party critical strike chance by {0}% and critical strike multiplier by {1}%", ArtifactDataController.MotivationCritChanceDivine, ArtifactDataController.MotivationCritDmgDivine));
		}
		else if (artifact.Key == "GENEROSITY_I")
		{
			result.Add(string.Format("Grants OTHER_BRUTALITY_AURA"));
		}
		else if (artifact.Key == "THOR_I")
		{
			// THOR_I reads AttributesManager values. THOR_DIVINE reads its own
			// ArtifactDataController values and adds a stack cap entry.
			result.Add(string.Format("\nTank's auto attack critical strikes will also increase target's damage taken by {0}% for {1} seconds", AttributesManager.ThorShockDamageTaken, AttributesManager.ThorShockDuration));
		}
		else if (artifact.Key == "THOR_DIVINE")
		{
			result.Add(string.Format("\nTank's auto attack critical strikes will also increase target's damage taken by {0}% for {1} seconds", ArtifactDataController.DivineThorShockDamageTaken, ArtifactDataController.DivineThorShockDuration));
			result.Add(string.Format("\nStacks up to {0} times", ArtifactDataController.DivineThorShockStack));
		}
		else if (artifact.Key == "ARCANE_KNOWLEDGE")
		{
			// With fullDesc the entry shows the whole possible range; without it, the entry shows
			// the single value for the given quality.
			if (fullDesc)
			{
				result.Add(string.Format("\n+{0} to {1}% Healpower per Arcane Knowledge equipped", AttributesManager.ArcaneKnowledgeMinHealpowerPercent, AttributesManager.ArcaneKnowledgeMaxHealpowerPercent));
			}
			else
			{
				// getQualityDelta turns the min/max pair and quality into the int shown. Where
				// that value falls within the range is left to that method.
				int arcaneKnowledgeHealpowerPercent = ArtifactDataController.getQualityDelta(AttributesManager.ArcaneKnowledgeMinHealpowerPercent, AttributesManager.ArcaneKnowledgeMaxHealpowerPercent, quality);
				result.Add(string.Format("\n+{0}% Healpower per Arcane Knowledge equipped", arcaneKnowledgeHealpowerPercent));
			}
		}
		else if (artifact.Key == "WISDOM")
		{
			// Same split as ARCANE_KNOWLEDGE, with three min/max pairs in the range form.
			if (fullDesc)
			{
				result.Add(string.Format("\n+{0} to {1}% party health per one point invested in Occultist tree", AttributesManager.WisdomMinHealthPercent, AttributesManager.WisdomMaxHealthPercent));
				result.Add(string.Format("\n+{0} to {1}% party damage per one point invested in Druid tree", AttributesManager.WisdomMinDamagePercent, AttributesManager.WisdomMaxDamagePercent));
				result.Add(string.Format("\n+{0} to {1}% healpower per one point invested in Priest tree", AttributesManager.WisdomMinHPPercent, AttributesManager.WisdomMaxHPPercent));
			}
			else
			{
				// Each of the three pairs is converted with getQualityDeltaFloat using the same
				// quality, so all three stats follow one quality value.
				float wisdomHealthPercent = ArtifactDataController.getQualityDeltaFloat(AttributesManager.WisdomMinHealthPercent, AttributesManager.WisdomMaxHealthPercent, quality);
				float wisdomDamagePercent = ArtifactDataController.getQualityDeltaFloat(AttributesManager.WisdomMinDamagePercent, AttributesManager.WisdomMaxDamagePercent, quality);
				float wisdomHPPercent = ArtifactDataController.getQualityDeltaFloat(AttributesManager.WisdomMinHPPercent, AttributesManager.WisdomMaxHPPercent, quality);
				result.Add(string.Format("\n+{0}% party health per one point invested in Occultist tree", wisdomHealthPercent));
				result.Add(string.Format("\n+{0}% party damage per one point invested in Druid tree", wisdomDamagePercent));
				result.Add(string.Format("\n+{0}% healpower per one point invested in Priest tree", wisdomHPPercent));
			}
		}
		else if (artifact.Key == "FURY_I")
		{
			result.Add(string.Format("\nReduce the cooldown of TALENT_CHAOS_STRIKE by {0} second", AttributesManager.FuryCSCD));
		}
		else if (artifact.Key == "TEMPEST_I")
		{
			result.Add(string.Format("\nReduce the cooldown of TALENT_RAPID_SHOT by {0} second", AttributesManager.TempestCSCD));
		}
		else if (artifact.Key == "SERENITY_N")
		{
			result.Add(string.Format("\nSKILL_RENEW also reduces damage taken by {0}%", AttributesManager.SerenityRenewDmgReduction_N));
		}
		else if (artifact.Key == "SERENITY_B")
		{
			result.Add(string.Format("\nSKILL_RENEW also reduces damage taken by {0}%", AttributesManager.SerenityRenewDmgReduction_B));
		}
		else if (artifact.Key == "SERENITY_I")
		{
			result.Add(string.Format("\nSKILL_RENEW also reduces damage taken by {0}%", AttributesManager.SerenityRenewDmgReduction_I));
			result.Add(string.Format("\nSKILL_RENEW also increases damage dealt by {0}%", AttributesManager.SerenityRenewDmgIncrease_I));
		}
		else if (artifact.Key == "MEEK_CUNNING")
		{
			// A header entry followed by six stat ranges when fullDesc is set.
			if (fullDesc)
			{
				result.Add(string.Format("\nFor every equipped Uncommon item -"));
				result.Add(string.Format("+{0} to {1}% party health", AttributesManager.MeekCunningHPMin, AttributesManager.MeekCunningHPMax));
				result.Add(string.Format("+{0} to {1}% party damage", AttributesManager.MeekCunningDamageMin, AttributesManager.MeekCunningDamageMax));
				result.Add(string.Format("+{0} to {1}% party Elemental Resists", AttributesManager.MeekCunningAllResistMin, AttributesManager.MeekCunningAllResistMax));
				result.Add(string.Format("+{0} to {1}% healpower", AttributesManager.MeekCunningHealpowerMin, AttributesManager.MeekCunningHealpowerMax));
				result.Add(string.Format("+{0} to {1}% EXP gain", AttributesManager.MeekCunningExpMin, AttributesManager.MeekCunningExpMax));
				result.Add(string.Format("+{0} to {1}% Gold gain", AttributesManager.MeekCunningGoldMin, AttributesManager.MeekCunningGoldMax));
			}
			else
			{
				// Six pairs, each converted to a float for the given quality, then printed under
				// the same header as the range form.
				float meekCunningHP = ArtifactDataController.getQualityDeltaFloat(AttributesManager.MeekCunningHPMin, AttributesManager.MeekCunningHPMax, quality);
				float meekCunningDamage = ArtifactDataController.getQualityDeltaFloat(AttributesManager.MeekCunningDamageMin, AttributesManager.MeekCunningDamageMax, quality);
				float meekCunningAllResist = ArtifactDataController.getQualityDeltaFloat(AttributesManager.MeekCunningAllResistMin, AttributesManager.MeekCunningAllResistMax, quality);
				float meekCunningHealpower = ArtifactDataController.getQualityDeltaFloat(AttributesManager.MeekCunningHealpowerMin, AttributesManager.MeekCunningHealpowerMax, quality);
				float meekCunningExp = ArtifactDataController.getQualityDeltaFloat(AttributesManager.MeekCunningExpMin, AttributesManager.MeekCunningExpMax, quality);
				float meekCunningGold = ArtifactDataController.getQualityDeltaFloat(AttributesManager.MeekCunningGoldMin, AttributesManager.MeekCunningGoldMax, quality);
				result.Add(string.Format("For every equipped Uncommon item -"));
				result.Add(string.Format("+{0}% party health", meekCunningHP));
				result.Add(string.Format("+{0}% party damage", meekCunningDamage));
				result.Add(string.Format("+{0}% party Elemental Resists", meekCunningAllResist));
				result.Add(string.Format("+{0}% healpower", meekCunningHealpower));
				result.Add(string.Format("+{0}% EXP gain", meekCunningExp));
				result.Add(string.Format("+{0}% Gold gain", meekCunningGold));
			}
		}
		else if (artifact.Key == "RAMPAGE")
		{
			result.Add(string.Format("\n\nBerzerker gains one Rampage stack on every non-critical strike attack"));
			// The per-stack value is RampageCritDamageStack, the same constant that RAMPAGE_DIVINE
			// prints.
			result.Add(string.Format("\nRampage stack gives {0}% critical strike multiplier per stack", AttributesManager.RampageCritDamageStack));
			result.Add(string.Format("\nLose all Rampage stacks after dealing a critical strike"));
		}
		else if (artifact.Key == "WINDFORCE" || artifact.Key == "WINDFORCE_DIVINE")
		{
			// The proc chance is picked by isDivine from AttributesManager values.
			result.Add(string.Format("Ranger does not cast TALENT_RAPID_SHOT"));
			result.Add(string.Format("Ranger's attacks has a {0}% chance to trigger TALENT_RAPID_SHOT of current level", artifact.isDivine ? AttributesManager.DivineWindforceRapidShotProcChance : AttributesManager.WindforceRapidShotProcChance));
		}
		else if (artifact.Key == "EDGE_OF_ETERNITY" || artifact.Key == "EDGE_OF_ETERNITY_DIVINE")
		{
			// All three values (chance, reduction, duration) are picked by isDivine inside the
			// Format call.
			result.Add(string.Format("\nHealer's attacks have a {0}% chance to reduce all enemies' damage by {1}% for {2} seconds", artifact.isDivine ? AttributesManager.EdgeOEternityProcChanceDivine : AttributesManager.EdgeOEternityProcChance, artifact.isDivine ? AttributesManager.EdgeOEternityDmgReductionDivine : AttributesManager.EdgeOEternityDmgReduction, artifact.isDivine ? AttributesManager.EdgeOEternityDurationDivine : AttributesManager.EdgeOEternityDuration));
		}
		else if (artifact.Key == "DOOM_GUARD")
		{
			// DOOM_GUARD and DOOM_GUARD_DIVINE read the same two constants and add the same text.
			result.Add(string.Format("SKILL_LESSER_HEAL deals {0}% of amount healed as Ice damage to the healed party member over {1} seconds. This damage can be dodged or blocked.", ArtifactDataController.DoomGuardDmgPercent, ArtifactDataController.DoomGuardDmgDuration));
		}
		else if (artifact.Key == "DOOM_GUARD_DIVINE")
		{
			result.Add(string.Format("SKILL_LESSER_HEAL deals {0}% of amount healed as Ice damage to the healed party member over {1} seconds. This damage can be dodged or blocked.", ArtifactDataController.DoomGuardDmgPercent, ArtifactDataController.DoomGuardDmgDuration));
		}
		else if (artifact.Key == "MERCY")
		{
			// The reduction step and healpower step are printed as stored; only the cap is a
			// fraction scaled by 100.
			result.Add(string.Format("\nAll party members take {0}% less damage per {1} Healpower, up to a maximum of {2}%", AttributesManager.MercyDamageReductionMulti, AttributesManager.MercyDamageReductionHP, AttributesManager.MercyDamageReductionMultiCap * 100f));
		}
		else if (artifact.Key == "SONG_OF_HOPE")
		{
			result.Add(string.Format("\nSKILL_RENEW now affects all party members"));
		}
		else if (artifact.Key == "SOLITUDE" || artifact.Key == "SOLITUDE_DIVINE")
		{
			result.Add(string.Format("\nHealing skills can not be interrupted"));
		}
		else if (artifact.Key == "RAINBOW_SOUL")
		{
			// Two entries that share the same rarity condition.
			result.Add(string.Format("\n+{0}% Healpower if you have at least one item of each rarity equipped", AttributesManager.RainbowSoulHealpowerPercent));
			result.Add(string.Format("\n+{0}% party damage if you have at least one item of each rarity equipped", AttributesManager.RainbowSoulDamagePercent));
		}
		else if (artifact.Key == "HAND_OF_MADNESS")
		{
			result.Add(string.Format("\n+{0}% party damage if you don't have any weapons equipped", AttributesManager.HoMDamagePercent));
		}
		else if (artifact.Key == "SUNLIGHT")
		{
			result.Add(string.Format("\nHealer's attacks have a {0}% chance to heal all party members for {1}% of Healpower", AttributesManager.SunLightHealChance, AttributesManager.SunLightHealPercent));
		}
		else if (artifact.Key == "FAITHKEEPER")
		{
			// The health conversion comes from AttributesManager and the block conversion from
			// ArtifactDataController.
			result.Add(string.Format("\nAll party members gain {0}% maximum health and {1}% block chance per 1% Tank's block chance", AttributesManager.FaithKeeperPercentConversion, ArtifactDataController.FaithKeeperBlockConversion));
			result.Add(string.Format("\nTank can not block"));
		}
		else if (artifact.Key == "DRAGONHEART")
		{
			result.Add(string.Format("\nEvery 20 seconds, Tank"));
			// Both phases reuse the same two multipliers, first as less and then as more.
			result.Add(string.Format("takes {0}% less damage, deals {1}% less damage for 6 seconds", AttributesManager.DragonHeart_DmgTaken_Multi, AttributesManager.DragonHeart_Dmg_Multi));
			result.Add(string.Format("then takes {0}% more damage, deals {1}% more damage for 6 seconds", AttributesManager.DragonHeart_DmgTaken_Multi, AttributesManager.DragonHeart_Dmg_Multi));
		}
		else if (artifact.Key == "GAUNTLETS_OF_HOLY_MIGHT")
		{
			result.Add(string.Format("\nBerzerker's critical strikes reduce the cooldown of SKILL_FLASH_HEAL by 1 second"));
		}
		else if (artifact.Key == "SHIVERSPINE")
		{
			// The damage multiplier comes from AttributesManager and the mana increase from
			// ArtifactDataController.
			result.Add(string.Format("\nSKILL_FLASH_HEAL also deals Ice damage to the target equal to {0}% of healpower", AttributesManager.SHIVERSPINE_Flash_Heal_Multi));
			result.Add(string.Format("Increase the mana cost of SKILL_FLASH_HEAL by {0}", ArtifactDataController.SHIVERSPINE_Flash_Heal_ManaIncrease));
			result.Add(string.Format("\nSKILL_FLASH_HEAL is now Offensive"));
		}
		else if (artifact.Key == "CELESTIA")
		{
			// The normal version reads AttributesManager values; the divine branch reads
			// ArtifactDataController values.
			result.Add(string.Format("\nSKILL_LESSER_HEAL also shields the target for {0}% of healpower for {1} second", AttributesManager.CELESTIA_Shield_Multi, AttributesManager.CELESTIA_Shield_Duration));
		}
		else if (artifact.Key == "CELESTIA_DIVINE")
		{
			result.Add(string.Format("\nSKILL_LESSER_HEAL also shields the target for {0}% of healpower for {1} second", ArtifactDataController.CelestiaDivineShieldMulti, ArtifactDataController.CelestiaDivineShieldDuration));
		}
		else if (artifact.Key == "ETERNAL_WARS" || artifact.Key == "ETERNAL_WARS_DIVINE")
		{
			// Slots {3} and {4} pick the subject and verb. A non-divine artifact reads "Everytime
			// Healer takes damage, she has a ...", and a divine one reads "Everytime any party
			// member takes damage, they have a ...". The chance, reduction and duration are also
			// picked by isDivine and printed as stored.
			result.Add(string.Format("\nEverytime {3} takes damage, {4} a {0}% chance of gaining {1}% damage reduction for {2} seconds", artifact.isDivine ? AttributesManager.ETERNAL_WARS_ChanceDivine : AttributesManager.ETERNAL_WARS_Chance, artifact.isDivine ? AttributesManager.ETERNAL_WARS_MultiDivine : AttributesManager.ETERNAL_WARS_Multi, artifact.isDivine ? AttributesManager.ETERNAL_WARS_DurationDivine : AttributesManager.ETERNAL_WARS_Duration, artifact.isDivine ? "any party member" : "Healer", artifact.isDivine ? "they have" : "she has"));
		}
		// Modifier-count entries are only added in full descriptions, after any effect text.
		if (fullDesc)
		{
			// A modifier kind is listed when either bound is positive. Equal bounds print one
			// number: 2 and 2 give "2 Elemental Damage Modifier(s)", while 1 and 3 give "1 to 3
			// Elemental Damage Modifier(s)". If neither bound is positive, nothing is added.
			if (artifact.minEleDmgMod > 0 || artifact.maxEleDmgMod > 0)
			{
				if (artifact.minEleDmgMod == artifact.maxEleDmgMod)
				{
					result.Add(string.Format("\n{0} Elemental Damage Modifier(s)", artifact.minEleDmgMod));
				}
				else
				{
					result.Add(string.Format("\n{0} to {1} Elemental Damage Modifier(s)", artifact.minEleDmgMod, artifact.maxEleDmgMod));
				}
			}
			// Resist modifiers follow the same rule, checked on their own bounds.
			if (artifact.minEleResistMod > 0 || artifact.maxEleResistMod > 0)
			{
				if (artifact.minEleResistMod == artifact.maxEleResistMod)
				{
					result.Add(string.Format("\n{0} Resists Modifier(s)", artifact.minEleResistMod));
				}
				else
				{
					result.Add(string.Format("\n{0} to {1} Resists Modifier(s)", artifact.minEleResistMod, artifact.maxEleResistMod));
				}
			}
		}
		// The finished list and the hover flag go to UtilsManager.addHoverTooltip, and its result
		// is what callers receive.
		return UtilsManager.addHoverTooltip(result, addToolTipHover);
	}
}
