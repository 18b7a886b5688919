/*
 * Holds per-class combat numbers for four character types (Tank, Berzerker, Ranger, Healer) in
 * static fields shared with the rest of this partial class, and offers adders and getters over
 * them. The set-style methods never overwrite: each adds a signed delta to the field chosen by the
 * CharacterType, so buffs are applied by adding and removed by adding the negative. The getters
 * choose the matching field through a chain of checks, fall back to a fixed default for a type
 * outside the four, and in most cases raise negative values to zero or round to an int or two
 * decimals. buffHPfromLevel folds the player's level and essence level, read from
 * PlayerDataController.PDM, into the base HP fields. getSpiritFormEffect builds a buff whose begin
 * and end handlers lower and then restore currentHealPowerMulti.
 */
using System; //used for class Convert
using System.Collections.Generic;
using UnityEngine;

public partial class OtherGameDataController : MonoBehaviour {
    /// <summary>
    /// Adds HP growth to all four base max HP fields from the current player's level and essence
    /// level. It adds on top of whatever the fields already hold, so a second call adds the same
    /// growth again; the base fields have to be at their starting values when it runs.
    /// </summary>
    public static void buffHPfromLevel() {
        // Level 1 adds nothing because growth counts from the second level on: at level 5 with a
        // growth of 10, lvl_minus_1 is 4 and the base HP rises by 40.
        int lvl_minus_1 = PlayerDataController.PDM.currentPlayerData.currentLevel - 1;
        OtherGameDataController.baseMaxHPTank += lvl_minus_1 * OtherGameDataController.hpGrowthTank;
        OtherGameDataController.baseMaxHPBerzerker += lvl_minus_1 * OtherGameDataController.hpGrowthBezerker;
        OtherGameDataController.baseMaxHPRanger += lvl_minus_1 * OtherGameDataController.hpGrowthRanger;
        OtherGameDataController.baseMaxHPHealer += lvl_minus_1 * OtherGameDataController.hpGrowthHealer;
        // Essence levels add a reduced share of the same per-class growth, scaled down by
        // essenseLevelGrowthMod.
        int essense_level = PlayerDataController.PDM.currentPlayerData.currentEssenseLevel;
        // The multiplication runs before the division: essence level 3, growth 10 and a modifier
        // of 2 give 30 / 2 = 15 extra HP.
        OtherGameDataController.baseMaxHPTank += essense_level * OtherGameDataController.hpGrowthTank / OtherGameDataController.essenseLevelGrowthMod;
        OtherGameDataController.baseMaxHPBerzerker += essense_level * OtherGameDataController.hpGrowthBezerker / OtherGameDataController.essenseLevelGrowthMod;
        OtherGameDataController.baseMaxHPRanger += essense_level * OtherGameDataController.hpGrowthRanger / OtherGameDataController.essenseLevelGrowthMod;
        OtherGameDataController.baseMaxHPHealer += essense_level * OtherGameDataController.hpGrowthHealer / OtherGameDataController.essenseLevelGrowthMod;
    }

    /// <summary>
    /// Despite the "set" name this adds value to the class's damage-taken field, so a negative
    /// value lowers it and no clamp is applied here. Any type other than Tank, Berzerker or Ranger
    /// falls to the final else and changes the Healer field.
    /// </summary>
    public static void setCurrentDamageTakenMultiByChar(CharacterType characterType, float value) {
        if (characterType == CharacterType.Tank) {
            OtherGameDataController.TankDamageTakenPercent += value;
        }
        else if (characterType == CharacterType.Berzerker) {
            OtherGameDataController.BerzerkerDamageTakenPercent += value;
        }
        else if (characterType == CharacterType.Ranger) {
            OtherGameDataController.RangerDamageTakenPercent += value;
        }
        else {
            OtherGameDataController.HealerDamageTakenPercent += value;
        }
    }     public static void setCurrentHealingReceivedMultiByChar(CharacterType characterType, float value) {
        if (characterType == CharacterType.Tank) {
            OtherGameDataController.TankHealReceivePercent += value;
        }
        else if (characterType == CharacterType.Berzerker) {
            OtherGameDataController.BerzerkerHealReceivePercent += value;
        }
        else if (characterType == CharacterType.Ranger) {
            OtherGameDataController.RangerHealReceivePercent += value;
        }
        else {
            OtherGameDataController.HealerHealReceivePercent += value;
        }
    }     public static void setCurrentBaseDamageByChar(CharacterType characterType, float value) {
        if (characterType == CharacterType.Tank) {
            OtherGameDataController.basePhysicalDamageTank += value;
            // The clamp means removing a buff larger than the current damage loses the excess:
            // base 5, adding -8 stores 0, and adding +8 afterwards stores 8, not 5.
            if (OtherGameDataController.basePhysicalDamageTank < 0) {
                OtherGameDataController.basePhysicalDamageTank = 0f;
            }
        }
        else if (characterType == CharacterType.Berzerker) {
            OtherGameDataController.basePhysicalDamageBerzerker += value;
            if (OtherGameDataController.basePhysicalDamageBerzerker < 0) {
                OtherGameDataController.basePhysicalDamageBerzerker = 0f;
            }
        }
        else if (characterType == CharacterType.Ranger) {
            OtherGameDataController.basePhysicalDamageRanger += value;
            if (OtherGameDataController.basePhysicalDamageRanger < 0) {
                OtherGameDataController.basePhysicalDamageRanger = 0f;
            }
        }
        else if (characterType == CharacterType.Healer) {
            OtherGameDataController.basePhysicalDamageHealer += value;
            if (OtherGameDataController.basePhysicalDamageHealer < 0) {
                OtherGameDataController.basePhysicalDamageHealer = 0f;
            }
        }
    }     public static void setCurrentBaseDamageMultiByChar(CharacterType characterType, float value) {
        if (characterType == CharacterType.Tank) {
            OtherGameDataController.currentTankDamageMulti += value;
        }
        else if (characterType == CharacterType.Berzerker) {
            OtherGameDataController.currentBerzerkerDamageMulti += value;
        }
        else if (characterType == CharacterType.Ranger) {
            OtherGameDataController.currentRangerDamageMulti += value;
        }
        else if (characterType == CharacterType.Healer) {
            OtherGameDataController.currentHealerDamageMulti += value;
        }     }     public static void setCurrentAttackSpdMultiByChar(CharacterType characterType, float value) {
        if (characterType == CharacterType.Tank) {
            OtherGameDataController.currentTankAttackSpdMulti += value;
        }
        else if (characterType == CharacterType.Berzerker) {
            OtherGameDataController.currentBerzerkerAttackSpdMulti += value;
        }
        else if (characterType == CharacterType.Ranger) {
            OtherGameDataController.currentRangerAttackSpdMulti += value;
        }
        else if (characterType == CharacterType.Healer) {
            OtherGameDataController.currentHealerAttackSpdMulti += value;
        }     }     public static void setCurrentDodgeChanceByChar(CharacterType characterType, float value) {
        if (characterType == CharacterType.Tank) {
            OtherGameDataController.baseDodgeChanceTank += value;
        }
        else if (characterType == CharacterType.Berzerker) {
            OtherGameDataController.baseDodgeChanceBerzerker += value;
        }
        else if (characterType == CharacterType.Ranger) {
            OtherGameDataController.baseDodgeChanceRanger += value;
        }
        else if (characterType == CharacterType.Healer) {
            OtherGameDataController.baseDodgeChanceHealer += value;
        }     }     public static void setCurrentBlockChanceByChar(CharacterType characterType, float value) {
        if (characterType == CharacterType.Tank) {
            OtherGameDataController.baseBlockChanceTank += value;
        }
        else if (characterType == CharacterType.Berzerker) {
            OtherGameDataController.baseBlockChanceBerzerker += value;
        }
        else if (characterType == CharacterType.Ranger) {
            OtherGameDataController.baseBlockChanceRanger += value;
        }
        else if (characterType == CharacterType.Healer) {
            OtherGameDataController.baseBlockChanceHealer += value;
        }     }     public static int getTotalCurrentHPByChar(CharacterType characterType) {
        float baseHP = 0.0f;
        float currentHealthMulti = 1.0f;
        if (characterType == CharacterType.Tank) {
            baseHP = OtherGameDataController.baseMaxHPTank;
            currentHealthMulti = OtherGameDataController.currentTankHPMulti;
        }
        if (characterType == CharacterType.Berzerker) {
            baseHP = OtherGameDataController.baseMaxHPBerzerker;
            currentHealthMulti = OtherGameDataController.currentBerzerkerHPMulti;
        }
        if (characterType == CharacterType.Ranger) {
            baseHP = OtherGameDataController.baseMaxHPRanger;
            currentHealthMulti = OtherGameDataController.currentRangerHPMulti;
        }
        if (characterType == CharacterType.Healer) {
            baseHP = OtherGameDataController.baseMaxHPHealer;
            currentHealthMulti = OtherGameDataController.currentHealerHPMulti;
        }

        // Mathf.RoundToInt rounds to the nearest int and sends exact halves to the even neighbour:
        // base 250 with multiplier 1.1 gives 275, and 2.5 would give 2.
        return Mathf.RoundToInt(baseHP * currentHealthMulti);
    }     public static long getTotalBaseHealthByChar(CharacterType characterType) {
        float baseHP = 0.0f;
        if (characterType == CharacterType.Tank) {
            baseHP = OtherGameDataController.baseMaxHPTank;
        }
        if (characterType == CharacterType.Berzerker) {
            baseHP = OtherGameDataController.baseMaxHPBerzerker;
        }
        if (characterType == CharacterType.Ranger) {
            baseHP = OtherGameDataController.baseMaxHPRanger;
        }
        if (characterType == CharacterType.Healer) {
            baseHP = OtherGameDataController.baseMaxHPHealer;
        }

        // Convert.ToInt64 on a float rounds to the nearest whole number rather than truncating, so
        // 99.6 becomes 100; this is the reason System is imported.
        return Convert.ToInt64(baseHP);
    }     public static float getTotalHealthMultiByChar(CharacterType characterType) {
        float currentHealthMulti = 1.0f;
        if (characterType == CharacterType.Tank) {
            currentHealthMulti = OtherGameDataController.currentTankHPMulti;
        }
        if (characterType == CharacterType.Berzerker) {
            currentHealthMulti = OtherGameDataController.currentBerzerkerHPMulti;
        }
        if (characterType == CharacterType.Ranger) {
            currentHealthMulti = OtherGameDataController.currentRangerHPMulti;
        }
        if (characterType == CharacterType.Healer) {
            currentHealthMulti = OtherGameDataController.currentHealerHPMulti;
        }

        return currentHealthMulti;
    }     public static int getBasePhysDmgByChar(CharacterType characterType) {
        // The default for an unmatched type is 0 here, while the fire, ice, lightning and nemesis
        // getters below default to 1.0.
        float basePhysDmg = 0.0f;
        if (characterType == CharacterType.Tank) {
            basePhysDmg = OtherGameDataController.basePhysicalDamageTank;
        }
        if (characterType == CharacterType.Berzerker) {
            basePhysDmg = OtherGameDataController.basePhysicalDamageBerzerker;
        }
        if (characterType == CharacterType.Ranger) {
            basePhysDmg = OtherGameDataController.basePhysicalDamageRanger;
        }
        if (characterType == CharacterType.Healer) {
            basePhysDmg = OtherGameDataController.basePhysicalDamageHealer;
        }
        return Mathf.RoundToInt(basePhysDmg);
    }     public static int getBaseFireDmgByChar(CharacterType characterType) {
        float baseFireDmg = 1.0f;
        if (characterType == CharacterType.Tank) {
            baseFireDmg = OtherGameDataController.baseFireDamageTank;
        }
        if (characterType == CharacterType.Berzerker) {
            baseFireDmg = OtherGameDataController.baseFireDamageBerzerker;
        }
        if (characterType == CharacterType.Ranger) {
            baseFireDmg = OtherGameDataController.baseFireDamageRanger;
        }
        if (characterType == CharacterType.Healer) {
            baseFireDmg = OtherGameDataController.baseFireDamageHealer;
        }
        return Mathf.RoundToInt(baseFireDmg);
    }     public static int getBaseIceDmgByChar(CharacterType characterType) {
        float baseIceDmg = 1.0f;
        if (characterType == CharacterType.Tank) {
            baseIceDmg = OtherGameDataController.baseIceDamageTank;
        }
        if (characterType == CharacterType.Berzerker) {
            baseIceDmg = OtherGameDataController.baseIceDamageBerzerker;
        }
        if (characterType == CharacterType.Ranger) {
            baseIceDmg = OtherGameDataController.baseIceDamageRanger;
        }
        if (characterType == CharacterType.Healer) {
            baseIceDmg = OtherGameDataController.baseIceDamageHealer;
        }
        return Mathf.RoundToInt(baseIceDmg);
    }     public static int getBaseLightningDmgByChar(CharacterType characterType) {
        float baseLightningDmg = 1.0f;
        if (characterType == CharacterType.Tank) {
            baseLightningDmg = OtherGameDataController.baseLightningDamageTank;
        }
        if (characterType == CharacterType.Berzerker) {
            baseLightningDmg = OtherGameDataController.baseLightningDamageBerzerker;
        }
        if (characterType == CharacterType.Ranger) {
            baseLightningDmg = OtherGameDataController.baseLightningDamageRanger;
        }
        if (characterType == CharacterType.Healer) {
            baseLightningDmg = OtherGameDataController.baseLightningDamageHealer;
        }
        return Mathf.RoundToInt(baseLightningDmg);
    }     public static int getBaseNemesisDmgByChar(CharacterType characterType) {
        float baseNemesisDmg = 1.0f;
        if (characterType == CharacterType.Tank) {
            baseNemesisDmg = OtherGameDataController.baseNemesisDamageTank;
        }
        if (characterType == CharacterType.Berzerker) {
            baseNemesisDmg = OtherGameDataController.baseNemesisDamageBerzerker;
        }
        if (characterType == CharacterType.Ranger) {
            baseNemesisDmg = OtherGameDataController.baseNemesisDamageRanger;
        }
        if (characterType == CharacterType.Healer) {
            baseNemesisDmg = OtherGameDataController.baseNemesisDamageHealer;
        }
        return Mathf.RoundToInt(baseNemesisDmg);
    }     public static float getBaseDmgMultiByCharAndElement(CharacterType characterType, DamageData.DamageElement element) {
        if (characterType == CharacterType.Tank) {
            if (element == DamageData.DamageElement.Physical) {
                return OtherGameDataController.TankBasePhysicalDmgMulti;
            }
            if (element == DamageData.DamageElement.Fire) {
                return OtherGameDataController.TankBaseFireDmgMulti;
            }
            if (element == DamageData.DamageElement.Ice) {
                return OtherGameDataController.TankBaseIceDmgMulti;
            }
            if (element == DamageData.DamageElement.Lightning) {
                return OtherGameDataController.TankBaseLightningDmgMulti;
            }
            if (element == DamageData.DamageElement.Nemesis) {
                return OtherGameDataController.TankBaseNemesisDmgMulti;
            }
        }
        else if (characterType == CharacterType.Berzerker) {
            if (element == DamageData.DamageElement.Physical) {
                return OtherGameDataController.BerzerkerBasePhysicalDmgMulti;
            }
            if (element == DamageData.DamageElement.Fire) {
                return OtherGameDataController.BerzerkerBaseFireDmgMulti;
            }
            if (element == DamageData.DamageElement.Ice) {
                return OtherGameDataController.BerzerkerBaseIceDmgMulti;
            }
            if (element == DamageData.DamageElement.Lightning) {
                return OtherGameDataController.BerzerkerBaseLightningDmgMulti;
            }
            if (element == DamageData.DamageElement.Nemesis) {
                return OtherGameDataController.BerzerkerBaseNemesisDmgMulti;
            }
        }
        else if (characterType == CharacterType.Ranger) {
            if (element == DamageData.DamageElement.Physical) {
                return OtherGameDataController.RangerBasePhysicalDmgMulti;
            }
            if (element == DamageData.DamageElement.Fire) {
                return OtherGameDataController.RangerBaseFireDmgMulti;
            }
            if (element == DamageData.DamageElement.Ice) {
                return OtherGameDataController.RangerBaseIceDmgMulti;
            }
            if (element == DamageData.DamageElement.Lightning) {
                return OtherGameDataController.RangerBaseLightningDmgMulti;
            }
            if (element == DamageData.DamageElement.Nemesis) {
                return OtherGameDataController.RangerBaseNemesisDmgMulti;
            }
        }
        else if (characterType == CharacterType.Healer) {
            if (element == DamageData.DamageElement.Physical) {
                return OtherGameDataController.HealerBasePhysicalDmgMulti;
            }
            if (element == DamageData.DamageElement.Fire) {
                return OtherGameDataController.HealerBaseFireDmgMulti;
            }
            if (element == DamageData.DamageElement.Ice) {
                return OtherGameDataController.HealerBaseIceDmgMulti;
            }
            if (element == DamageData.DamageElement.Lightning) {
                return OtherGameDataController.HealerBaseLightningDmgMulti;
            }
            if (element == DamageData.DamageElement.Nemesis) {
                return OtherGameDataController.HealerBaseNemesisDmgMulti;
            }
        }

        // 1.0 is the neutral factor, so an unmatched pair leaves damage unscaled rather than
        // zeroing it.
        return 1.0f;
    }     public static float getFlatLifeOnHitByChar(CharacterType characterType) {
        float lifeOnHit = 1.0f;
        if (characterType == CharacterType.Tank) {
            lifeOnHit = OtherGameDataController.TankFlatLifeOnAttack;
        }
        if (characterType == CharacterType.Berzerker) {
            lifeOnHit = OtherGameDataController.BerzerkerFlatLifeOnAttack;
        }
        if (characterType == CharacterType.Ranger) {
            lifeOnHit = OtherGameDataController.RangerFlatLifeOnAttack;
        }
        if (characterType == CharacterType.Healer) {
            lifeOnHit = OtherGameDataController.HealerFlatLifeOnAttack;
        }
        return lifeOnHit;
    }     public static float getTotalCritChanceByChar(CharacterType characterType) {
        float critChance = 1.0f;
        if (characterType == CharacterType.Tank) {
            critChance = OtherGameDataController.baseCritChanceTank;
        }
        if (characterType == CharacterType.Berzerker) {
            critChance = OtherGameDataController.baseCritChanceBerzerker;
        }
        if (characterType == CharacterType.Ranger) {
            critChance = OtherGameDataController.baseCritChanceRanger;
        }
        if (characterType == CharacterType.Healer) {
            critChance = OtherGameDataController.baseCritChanceHealer;
        }
        if (critChance < 0.0f) {
            critChance = 0.0f;
        }
        return critChance;
    }     public static float getTotalCritMultiByChar(CharacterType characterType) {
        float critMulti = 1.0f;
        if (characterType == CharacterType.Tank) {
            critMulti = OtherGameDataController.baseCritDamangeMultiTank;
        }
        if (characterType == CharacterType.Berzerker) {
            critMulti = OtherGameDataController.baseCritDamangeMultiBerzerker;
        }
        if (characterType == CharacterType.Ranger) {
            critMulti = OtherGameDataController.baseCritDamangeMultiRanger;
        }
        if (characterType == CharacterType.Healer) {
            critMulti = OtherGameDataController.baseCritDamangeMultiHealer;
        }
        // Because the bonus is floored at zero before adding one, a crit never deals less than
        // normal damage: bonus 0.5 gives 1.5, and bonus -0.3 gives 1.0.
        if (critMulti < 0.0f) {
            critMulti = 0.0f;
        }
        // With an unmatched type the default 1.0 passes through and the result is 2.0.
        return 1.0f + critMulti;
    }     public static float getTotalDmgMultiByChar(CharacterType characterType) {
        float currentDmgMulti = 1.0f;
        if (characterType == CharacterType.Tank) {
            currentDmgMulti = OtherGameDataController.currentTankDamageMulti;
        }
        if (characterType == CharacterType.Berzerker) {
            currentDmgMulti = OtherGameDataController.currentBerzerkerDamageMulti;
        }
        if (characterType == CharacterType.Ranger) {
            currentDmgMulti = OtherGameDataController.currentRangerDamageMulti;
        }
        if (characterType == CharacterType.Healer) {
            currentDmgMulti = OtherGameDataController.currentHealerDamageMulti;
        }
        if (currentDmgMulti < 0.0f) {
            currentDmgMulti = 0.0f;
        }
        return currentDmgMulti;
    }     public static float getTotalPhysDmgMultiByChar(CharacterType characterType) {
        float currentDmgMulti = 1.0f;
        if (characterType == CharacterType.Tank) {
            currentDmgMulti = OtherGameDataController.TankPhysicalDmgMulti;
        }
        if (characterType == CharacterType.Berzerker) {
            currentDmgMulti = OtherGameDataController.BerzerkerPhysicalDmgMulti;
        }
        if (characterType == CharacterType.Ranger) {
            currentDmgMulti = OtherGameDataController.RangerPhysicalDmgMulti;
        }
        if (characterType == CharacterType.Healer) {
            currentDmgMulti = OtherGameDataController.HealerPhysicalDmgMulti;
        }
        if (currentDmgMulti < 0.0f) {
            currentDmgMulti = 0.0f;
        }
        return currentDmgMulti;
    }     public static float getTotalFireDmgMultiByChar(CharacterType characterType) {
        float currentDmgMulti = 1.0f;
        if (characterType == CharacterType.Tank) {
            currentDmgMulti = OtherGameDataController.TankFireDmgMulti;
        }
        if (characterType == CharacterType.Berzerker) {
            currentDmgMulti = OtherGameDataController.BerzerkerFireDmgMulti;
        }
        if (characterType == CharacterType.Ranger) {
            currentDmgMulti = OtherGameDataController.RangerFireDmgMulti;
        }
        if (characterType == CharacterType.Healer) {
            currentDmgMulti = OtherGameDataController.HealerFireDmgMulti;
        }
        if (currentDmgMulti < 0.0f) {
            currentDmgMulti = 0.0f;
        }
        return currentDmgMulti;
    }     public static float getTotalIceDmgMultiByChar(CharacterType characterType) {
        float currentDmgMulti = 1.0f;
        if (characterType == CharacterType.Tank) {
            currentDmgMulti = OtherGameDataController.TankIceDmgMulti;
        }
        if (characterType == CharacterType.Berzerker) {
            currentDmgMulti = OtherGameDataController.BerzerkerIceDmgMulti;
        }
        if (characterType == CharacterType.Ranger) {
            currentDmgMulti = OtherGameDataController.RangerIceDmgMulti;
        }
        if (characterType == CharacterType.Healer) {
            currentDmgMulti = OtherGameDataController.HealerIceDmgMulti;
        }
        if (currentDmgMulti < 0.0f) {
            currentDmgMulti = 0.0f;
        }
        return currentDmgMulti;
    }     public static float getTotalLightningDmgMultiByChar(CharacterType characterType) {
        float currentDmgMulti = 1.0f;
        if (characterType == CharacterType.Tank) {
            currentDmgMulti = OtherGameDataController.TankLightningDmgMulti;
        }
        if (characterType == CharacterType.Berzerker) {
            currentDmgMulti = OtherGameDataController.BerzerkerLightningDmgMulti;
        }
        if (characterType == CharacterType.Ranger) {
            currentDmgMulti = OtherGameDataController.RangerLightningDmgMulti;
        }
        if (characterType == CharacterType.Healer) {
            currentDmgMulti = OtherGameDataController.HealerLightningDmgMulti;
        }
        if (currentDmgMulti < 0.0f) {
            currentDmgMulti = 0.0f;
        }
        return currentDmgMulti;
    }     public static float getTotalNemesisDmgMultiByChar(CharacterType characterType) {
        float currentDmgMulti = 1.0f;
        if (characterType == CharacterType.Tank) {
            currentDmgMulti = OtherGameDataController.TankNemesisDmgMulti;
        }
        if (characterType == CharacterType.Berzerker) {
            currentDmgMulti = OtherGameDataController.BerzerkerNemesisDmgMulti;
        }
        if (characterType == CharacterType.Ranger) {
            currentDmgMulti = OtherGameDataController.RangerNemesisDmgMulti;
        }
        if (characterType == CharacterType.Healer) {
            currentDmgMulti = OtherGameDataController.HealerNemesisDmgMulti;
        }
        if (currentDmgMulti < 0.0f) {
            currentDmgMulti = 0.0f;
        }
        return currentDmgMulti;
    }     public static float getTotalPhysPenByChar(CharacterType characterType) {
        float currentPen = 1.0f;
        if (characterType == CharacterType.Tank) {
            currentPen = OtherGameDataController.TankPhysicalPen;
        }
        if (characterType == CharacterType.Berzerker) {
            currentPen = OtherGameDataController.BerzerkerPhysicalPen;
        }
        if (characterType == CharacterType.Ranger) {
            currentPen = OtherGameDataController.RangerPhysicalPen;
        }
        if (characterType == CharacterType.Healer) {
            currentPen = OtherGameDataController.HealerPhysicalPen;
        }
        if (currentPen < 0.0f) {
            currentPen = 0.0f;
        }
        return currentPen;
    }     public static float getTotalFirePenByChar(CharacterType characterType) {
        float currentPen = 1.0f;
        if (characterType == CharacterType.Tank) {
            currentPen = OtherGameDataController.TankFirePen;
        }
        if (characterType == CharacterType.Berzerker) {
            currentPen = OtherGameDataController.BerzerkerFirePen;
        }
        if (characterType == CharacterType.Ranger) {
            currentPen = OtherGameDataController.RangerFirePen;
        }
        if (characterType == CharacterType.Healer) {
            currentPen = OtherGameDataController.HealerFirePen;
        }
        if (currentPen < 0.0f) {
            currentPen = 0.0f;
        }
        return currentPen;
    }     public static float getTotalIcePenByChar(CharacterType characterType) {
        float currentPen = 1.0f;
        if (characterType == CharacterType.Tank) {
            currentPen = OtherGameDataController.TankIcePen;
        }
        if (characterType == CharacterType.Berzerker) {
            currentPen = OtherGameDataController.BerzerkerIcePen;
        }
        if (characterType == CharacterType.Ranger) {
            currentPen = OtherGameDataController.RangerIcePen;
        }
        if (characterType == CharacterType.Healer) {
            currentPen = OtherGameDataController.HealerIcePen;
        }
        if (currentPen < 0.0f) {
            currentPen = 0.0f;
        }
        return currentPen;
    }     public static float getTotalLightningPenByChar(CharacterType characterType) {
        float currentPen = 1.0f;
        if (characterType == CharacterType.Tank) {
            currentPen = OtherGameDataController.TankLightningPen;
        }
        if (characterType == CharacterType.Berzerker) {
            currentPen = OtherGameDataController.BerzerkerLightningPen;
        }
        if (characterType == CharacterType.Ranger) {
            currentPen = OtherGameDataController.RangerLightningPen;
        }
        if (characterType == CharacterType.Healer) {
            currentPen = OtherGameDataController.HealerLightningPen;
        }
        if (currentPen < 0.0f) {
            currentPen = 0.0f;
        }
        return currentPen;
    }     public static float getTotalNemesisPenByChar(CharacterType characterType) {
        float currentPen = 1.0f;
        if (characterType == CharacterType.Tank) {
            currentPen = OtherGameDataController.TankNemesisPen;
        }
        if (characterType == CharacterType.Berzerker) {
            currentPen = OtherGameDataController.BerzerkerNemesisPen;
        }
        if (characterType == CharacterType.Ranger) {
            currentPen = OtherGameDataController.RangerNemesisPen;
        }
        if (characterType == CharacterType.Healer) {
            currentPen = OtherGameDataController.HealerNemesisPen;
        }
        if (currentPen < 0.0f) {
            currentPen = 0.0f;
        }
        return currentPen;
    }     public static float getTotalCurrentPhysDmgTakenByChar(CharacterType characterType) {
        float currentDmgTakenMulti = 1.0f;
        if (characterType == CharacterType.Tank) {
            currentDmgTakenMulti = OtherGameDataController.TankPhysicalDmgTaken;
        }
        if (characterType == CharacterType.Berzerker) {
            currentDmgTakenMulti = OtherGameDataController.BerzerkerPhysicalDmgTaken;
        }
        if (characterType == CharacterType.Ranger) {
            currentDmgTakenMulti = OtherGameDataController.RangerPhysicalDmgTaken;
        }
        if (characterType == CharacterType.Healer) {
            currentDmgTakenMulti = OtherGameDataController.HealerPhysicalDmgTaken;
        }
        if (currentDmgTakenMulti < 0.0f) {
            currentDmgTakenMulti = 0.0f;
        }
        return currentDmgTakenMulti;
    }     public static float getTotalCurrentFireDmgTakenByChar(CharacterType characterType) {
        float currentDmgTakenMulti = 1.0f;
        if (characterType == CharacterType.Tank) {
            currentDmgTakenMulti = OtherGameDataController.TankFireDmgTaken;
        }
        if (characterType == CharacterType.Berzerker) {
            currentDmgTakenMulti = OtherGameDataController.BerzerkerFireDmgTaken;
        }
        if (characterType == CharacterType.Ranger) {
            currentDmgTakenMulti = OtherGameDataController.RangerFireDmgTaken;
        }
        if (characterType == CharacterType.Healer) {
            currentDmgTakenMulti = OtherGameDataController.HealerFireDmgTaken;
        }
        if (currentDmgTakenMulti < 0.0f) {
            currentDmgTakenMulti = 0.0f;
        }
        return currentDmgTakenMulti;
    }     public static float getTotalCurrentIceDmgTakenByChar(CharacterType characterType) {
        float currentDmgTakenMulti = 1.0f;
        if (characterType == CharacterType.Tank) {
            currentDmgTakenMulti = OtherGameDataController.TankIceDmgTaken;
        }
        if (characterType == CharacterType.Berzerker) {
            currentDmgTakenMulti = OtherGameDataController.BerzerkerIceDmgTaken;
        }
        if (characterType == CharacterType.Ranger) {
            currentDmgTakenMulti = OtherGameDataController.RangerIceDmgTaken;
        }
        if (characterType == CharacterType.Healer) {
            currentDmgTakenMulti = OtherGameDataController.HealerIceDmgTaken;
        }
        if (currentDmgTakenMulti < 0.0f) {
            currentDmgTakenMulti = 0.0f;
        }
        return currentDmgTakenMulti;
    }     public static float getTotalCurrentLightningDmgTakenByChar(CharacterType characterType) {
        float currentDmgTakenMulti = 1.0f;
        if (characterType == CharacterType.Tank) {
            currentDmgTakenMulti = OtherGameDataController.TankLightningDmgTaken;
        }
        if (characterType == CharacterType.Berzerker) {
            currentDmgTakenMulti = OtherGameDataController.BerzerkerLightningDmgTaken;
        }
        if (characterType == CharacterType.Ranger) {
            currentDmgTakenMulti = OtherGameDataController.RangerLightningDmgTaken;
        }
        if (characterType == CharacterType.Healer) {
            currentDmgTakenMulti = OtherGameDataController.HealerLightningDmgTaken;
        }
        if (currentDmgTakenMulti < 0.0f) {
            currentDmgTakenMulti = 0.0f;
        }
        return currentDmgTakenMulti;
    }     public static float getTotalCurrentNemesisDmgTakenByChar(CharacterType characterType) {
        float currentDmgTakenMulti = 1.0f;
        if (characterType == CharacterType.Tank) {
            currentDmgTakenMulti = OtherGameDataController.TankNemesisDmgTaken;
        }
        if (characterType == CharacterType.Berzerker) {
            currentDmgTakenMulti = OtherGameDataController.BerzerkerNemesisDmgTaken;
        }
        if (characterType == CharacterType.Ranger) {
            currentDmgTakenMulti = OtherGameDataController.RangerNemesisDmgTaken;
        }
        if (characterType == CharacterType.Healer) {
            currentDmgTakenMulti = OtherGameDataController.HealerNemesisDmgTaken;
        }
        if (currentDmgTakenMulti < 0.0f) {
            currentDmgTakenMulti = 0.0f;
        }
        return currentDmgTakenMulti;
    }     public static float getTotalCurrentRegenByChar(CharacterType characterType) {
        float baseRegen = 0.0f;
        float currentHealthRegenMulti = 1.0f;
        if (characterType == CharacterType.Tank) {
            baseRegen = OtherGameDataController.baseRegenTank;
            currentHealthRegenMulti = OtherGameDataController.currentTankRegenMulit;
        }
        if (characterType == CharacterType.Berzerker) {
            baseRegen = OtherGameDataController.baseRegenBerzerker;
            currentHealthRegenMulti = OtherGameDataController.currentBerzerkerRegenMulit;
        }
        if (characterType == CharacterType.Ranger) {
            baseRegen = OtherGameDataController.baseRegenRanger;
            currentHealthRegenMulti = OtherGameDataController.currentRangerRegenMulit;
        }
        if (characterType == CharacterType.Healer) {
            baseRegen = OtherGameDataController.baseRegenHealer;
            currentHealthRegenMulti = OtherGameDataController.currentHealerRegenMulit;
        }
        // An unmatched type keeps baseRegen 0, so the result is 0 whatever the multiplier.
        if (currentHealthRegenMulti < 0.0f) {
            currentHealthRegenMulti = 0.0f;
        }
        return baseRegen * currentHealthRegenMulti;
    }     public static float getTotalBlockChanceByChar(CharacterType characterType, bool limitWithMax = true) {
        float split = 0f;
        if (characterType == CharacterType.Tank) {
            // Dividing by 100 turns a percentage into a fraction: 35 becomes 0.35, which is the
            // scale MAX_BLOCK_CHANCE is compared against.
            split = getTotalTankBlockChance() / 100f;
        }
        if (characterType == CharacterType.Berzerker) {
            split = getTotalBerzerkerBlockChance() / 100f;
        }
        if (characterType == CharacterType.Ranger) {
            split = getTotalRangerBlockChance() / 100f;
        }
        if (characterType == CharacterType.Healer) {
            split = getTotalHealerBlockChance() / 100f;
        }
        // Passing limitWithMax as false returns the uncapped value, for example when the full
        // total must be shown; there is no lower clamp in either case.
        if (limitWithMax && split > MAX_BLOCK_CHANCE) {
            split = MAX_BLOCK_CHANCE;
        }
        return split;
    }     public static float getTotalDodgeChanceByChar(CharacterType characterType, bool limitWithMax=true) {
        float dodgeChance = 0f;
        if (characterType == CharacterType.Tank) {
            dodgeChance = baseDodgeChanceTank;
        }
        if (characterType == CharacterType.Berzerker) {
            dodgeChance = baseDodgeChanceBerzerker;
        }
        if (characterType == CharacterType.Ranger) {
            dodgeChance = baseDodgeChanceRanger;
        }
        if (characterType == CharacterType.Healer) {
            dodgeChance = baseDodgeChanceHealer;
        }
        if (limitWithMax && dodgeChance > MAX_DODGE_CHANCE) {
            dodgeChance = MAX_DODGE_CHANCE;
        }
        return dodgeChance;
    }     public static void  addFlatRegenByChar(CharacterType characterType, int regen) {
        if (characterType == CharacterType.Tank) {
            baseRegenTank += regen;
        }
        if (characterType == CharacterType.Berzerker) {
            baseRegenBerzerker += regen;
        }
        if (characterType == CharacterType.Ranger) {
            baseRegenRanger += regen;
        }
        if (characterType == CharacterType.Healer) {
            baseRegenHealer += regen;
        }
    }     public static float getBaseAttackSpdByChar(CharacterType characterType) {
        float baseAttackSpd = 0f;
        if  (characterType == CharacterType.Tank) {
            baseAttackSpd = baseAttackSpdTank;
        }
        if (characterType == CharacterType.Berzerker) {
            baseAttackSpd = baseAttackSpdBerzerker;
        }
        if (characterType == CharacterType.Ranger) {
            baseAttackSpd = baseAttackSpdRanger;
        }
        if (characterType == CharacterType.Healer) {
            baseAttackSpd = baseAttackSpdHealer;
        }
        // Scaling by 100, rounding, and dividing back keeps two decimals: 1.2345 becomes 123.45,
        // rounds to 123, and returns 1.23.
        return Mathf.Round(baseAttackSpd * 100f) / 100f;
    }     public static float getTotalCurrentAttackSpdByChar(CharacterType characterType) {
        float baseAttackSpd = 0f;
        float currentAttackSpdMulti = 1.0f;
        if (characterType == CharacterType.Tank) {
            baseAttackSpd = baseAttackSpdTank;
            currentAttackSpdMulti = currentTankAttackSpdMulti;
        }
        if (characterType == CharacterType.Berzerker) {
            baseAttackSpd = baseAttackSpdBerzerker;
            currentAttackSpdMulti = currentBerzerkerAttackSpdMulti;
        }
        if (characterType == CharacterType.Ranger) {
            baseAttackSpd = baseAttackSpdRanger;
            currentAttackSpdMulti = currentRangerAttackSpdMulti;
        }
        if (characterType == CharacterType.Healer) {
            baseAttackSpd = baseAttackSpdHealer;
            currentAttackSpdMulti = currentHealerAttackSpdMulti;
        }
        // The floor at 0.01 keeps the divisor positive, so the division below can neither divide
        // by zero nor flip sign; at the floor the result is base times 100.
        if (currentAttackSpdMulti <= 0.01f) {
            currentAttackSpdMulti = 0.01f;
        }
        // This artifact check runs after the floor and replaces the multiplier with 1.0, so while
        // the artifact is equipped every attack speed buff and debuff is ignored and the base
        // value is returned.
        if (PlayerDataController.PDM.isArtifactEquipped("UNSHAKEN_STANCE")) {
            currentAttackSpdMulti = 1.0f;
        }
        // The expression 1f + (multi - 1f) equals multi: base 2.0 with multiplier 1.25 gives 1.6,
        // and with multiplier 0.8 gives 2.5, rounded to two decimals next.
        float resultSpd = baseAttackSpd / (1f + (currentAttackSpdMulti - 1f));
        return Mathf.Round(resultSpd * 100f) / 100f;
    }     public static float getTotalCurrentDamageTakenMultiByChar(CharacterType characterType) {
        if (characterType == CharacterType.Tank) {
            return TankDamageTakenPercent;
        }
        if (characterType == CharacterType.Berzerker) {
            return BerzerkerDamageTakenPercent;
        }
        if (characterType == CharacterType.Ranger) {
            return RangerDamageTakenPercent;
        }
        return HealerDamageTakenPercent;
    }     public static float getTotalCurrentHealingReceivedMultiByChar(CharacterType characterType) {
        float healPowerMulti = 1.0f;
        if (characterType == CharacterType.Tank) {
            healPowerMulti = TankHealReceivePercent;
        }
        if (characterType == CharacterType.Berzerker) {
            healPowerMulti = BerzerkerHealReceivePercent;
        }
        if (characterType == CharacterType.Ranger) {
            healPowerMulti = RangerHealReceivePercent;
        }
        if (characterType == CharacterType.Healer) {
            healPowerMulti = HealerHealReceivePercent;
        }
        // Raising anything at or below zero to zero keeps a debuffed total from turning incoming
        // healing into damage.
        if (healPowerMulti <= 0) {
            healPowerMulti = 0;
        }
        return healPowerMulti;
    }     public EffectData getSpiritFormEffect() {
        EffectData spiritFormEffect = new EffectData();
        Skill spiritFormSkill = new Skill();
        // The effect is described by a new Skill object whose name, key and icon identify it; the
        // effect icon is copied from that skill icon.
        spiritFormSkill.SkillName = "Spirit Form";
        spiritFormSkill.Key = "SPIRIT_FORM";
        spiritFormSkill.Icon = SpiritFormIcon;
        spiritFormEffect.ParentSkill = spiritFormSkill;
        spiritFormEffect.isDispelable = false;
        spiritFormEffect.isStackable = false;
        spiritFormEffect.type = EffectData.EffectType.Buff;
        spiritFormEffect.EffectIcon = spiritFormSkill.Icon;

        // An empty handler is attached, so every update call on this effect has no effect.
        spiritFormEffect.OnUpdate += (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) => {
        };
        spiritFormEffect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {
            // Subtracting rather than setting keeps other changes to currentHealPowerMulti intact:
            // from 1.2 the value drops to 0.5 and returns to 1.2 when the effect ends.
            currentHealPowerMulti -= 0.70f;
        };
        spiritFormEffect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) => {
            // Adding back exactly the amount taken at the start undoes the change even if other
            // modifiers moved the value in between.
            currentHealPowerMulti += 0.70f;
        };

        // The caller receives a new EffectData with its handlers attached; nothing here applies it
        // to a character.
        return spiritFormEffect;
    } }
