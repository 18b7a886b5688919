/*
 * Applies the stat gains of two talents by adding to static totals held in OtherGameDataController
 * and InitalStatsDataController.ISM. Both methods only add and never reset, so each call stacks on
 * the totals already present, and calling one again for the same talent adds its gain a second
 * time. Both scale their gains by the talent's total level and apply them equally to the tank,
 * berzerker, ranger and healer roles.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class TalentDataController : MonoBehaviour
{
    //ChaoticInfustion
    public static void OnLearn_ChaoticInfustion(List<Character>characters , Talent parentTalent , int totallevel , int totalMasteryLevel)
    {


        OtherGameDataController.currentFlatHealPower += totallevel * ChaoticInfustionHealpower;
        
        OtherGameDataController.currentTankHPMulti += totallevel * ChaoticInfustionHPMulti;
        OtherGameDataController.currentBerzerkerHPMulti += totallevel * ChaoticInfustionHPMulti;
        OtherGameDataController.currentRangerHPMulti += totallevel * ChaoticInfustionHPMulti;
        OtherGameDataController.currentHealerHPMulti += totallevel * ChaoticInfustionHPMulti;

        // The resist constant is multiplied by 100, which turns a fraction into percentage points:
        // with a level of 2 and a resist of 0.05, each fire, ice and lightning resistance gains
        // 10.
        InitalStatsDataController.ISM.TankFireResistance += totallevel * ChaoticInfustionResist * 100f;
        InitalStatsDataController.ISM.BerzerkerFireResistance += totallevel * ChaoticInfustionResist * 100f;
        InitalStatsDataController.ISM.RangerFireResistance += totallevel * ChaoticInfustionResist * 100f;
        InitalStatsDataController.ISM.HealerFireResistance += totallevel * ChaoticInfustionResist * 100f;

        InitalStatsDataController.ISM.TankIceResistance += totallevel * ChaoticInfustionResist * 100f;
        InitalStatsDataController.ISM.BerzerkerIceResistance += totallevel * ChaoticInfustionResist * 100f;
        InitalStatsDataController.ISM.RangerIceResistance += totallevel * ChaoticInfustionResist * 100f;
        InitalStatsDataController.ISM.HealerIceResistance += totallevel * ChaoticInfustionResist * 100f;

        InitalStatsDataController.ISM.TankLightningResistance += totallevel * ChaoticInfustionResist * 100f;
        InitalStatsDataController.ISM.BerzerkerLightningResistance += totallevel * ChaoticInfustionResist * 100f;
        InitalStatsDataController.ISM.RangerLightningResistance += totallevel * ChaoticInfustionResist * 100f;
        InitalStatsDataController.ISM.HealerLightningResistance += totallevel * ChaoticInfustionResist * 100f;
    }

    //NemesisInfusion
    public static void OnLearn_NemesisInfusion(List<Character> characters, Talent parentTalent, int totallevel, int totalMasteryLevel)
    {


        // Each per-level damage is rounded to a whole number before it is multiplied by the level,
        // so 2.5 rounds to 2 and level 3 adds 6 rather than 7.5.
        OtherGameDataController.baseNemesisDamageTank += totallevel * Mathf.RoundToInt(NemesisInfusion_T_ATTKDMG);
        OtherGameDataController.baseNemesisDamageBerzerker += totallevel * Mathf.RoundToInt(NemesisInfusion_B_ATTKDMG);
        OtherGameDataController.baseNemesisDamageRanger += totallevel * Mathf.RoundToInt(NemesisInfusion_R_ATTKDMG);
        OtherGameDataController.baseNemesisDamageHealer += totallevel * Mathf.RoundToInt(NemesisInfusion_H_ATTKDMG);
        // The chance is added once, whatever the level.
        InitalStatsDataController.ISM.NEMESIS_INFUSION_CHANCE += NemesisInfuChance;
        
        
        // The extra chance needs both the level and the mastery level to be at least 3.
        if (totallevel >= 3 && totalMasteryLevel >= 3)
        {
            InitalStatsDataController.ISM.NEMESIS_INFUSION_CHANCE += 0.025f;
        }
    }
}
