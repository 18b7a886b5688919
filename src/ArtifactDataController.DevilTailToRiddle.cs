/*
 * Builds the battle effects and event handlers for a set of artifacts on the shared
 * ArtifactDataController. The static On... handlers receive battle context when something happens,
 * such as a cast, heal, heal crit, attack, block, damage taken, equip, engage, or an effect
 * starting or ending. They either change shared game state directly or attach an EffectData built
 * by one of the get...Effect instance methods, reached through ADM. Timed effects keep their
 * countdown in captured locals: OnUpdate reduces it, fills the status icon overlay and removes the
 * effect at zero. OnBeginEffect and OnEndEffect apply and undo stat changes, so each pair must
 * stay mirror images.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class ArtifactDataController : MonoBehaviour
{
    /// <summary>
    /// Builds a non-dispelable, non-stackable buff that makes the bearer's auto attacks crit while
    /// it lasts. The new Skill gives the effect the artifact's name and key, so it can be found by
    /// artifact.Key and shown with the artifact's icon.
    /// </summary>
    public EffectData getDevilTailEffect(Artifact artifact)
    {
        EffectData DevilTailEffect = new EffectData();
        Skill DevilTailAssociatedSkill = new Skill();
        DevilTailAssociatedSkill.SkillName = artifact.ArtifactName;
        DevilTailAssociatedSkill.Key = artifact.Key;
        DevilTailEffect.ParentSkill = DevilTailAssociatedSkill;
        DevilTailEffect.isDispelable = false;
        DevilTailEffect.isStackable = false;
        DevilTailEffect.type = EffectData.EffectType.Buff;
        DevilTailEffect.EffectIcon = artifact.Icon;

        // These locals are captured by the OnUpdate delegate, so each call to this method gets its
        // own countdown. Its length is read from DevilTailDuration at build time, not on each
        // update.
        float MaxDuration = DevilTailDuration;
        float duration = MaxDuration;
        DevilTailEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
            duration -= deltaTime;
            if (statusIcon)
            {
                Image timerOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                // The overlay fills as time runs out. With MaxDuration 10 and duration 3, |0.3 -
                // 1| gives 0.7, so the icon is 70% covered. It is 0 when the effect starts and 1
                // when it expires.
                timerOverlay.fillAmount = Mathf.Abs((duration / MaxDuration) - 1);
            }

            // Expiry is checked after the overlay is drawn, so the final frame shows a full
            // overlay before the effect is removed.
            if (duration <= 0)
            {
                character.RemoveOngoingEffect(DevilTailEffect, true, true);
            }
        };
        DevilTailEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // This is a plain boolean rather than a counter, so the end handler below sets it back
            // to false whatever else may have set it.
            character.autoAttackAlwaysCrit = true;
        };
        DevilTailEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.autoAttackAlwaysCrit = false;
        };
        return DevilTailEffect;
    }

    /// <summary>
    /// Reacts to any effect starting on a character. Only LAST_STAND on a living character adds the
    /// UnbreakableWill buff, which has no timer and stays until OnEffectEnd_UnbreakableWill removes
    /// it.
    /// </summary>
    public static void OnEffectStart_UnbreakableWill(Character character, EffectData effect, Artifact artifact, BattleManager battleManager)
    {
        if (effect.ParentSkill.Key == "LAST_STAND" && !character.isDead)
        {
            character.AddOngoingEffect(ADM.getUnbreakableWillEffect(artifact));
        }
    }

    /// <summary>
    /// When LAST_STAND ends, removes every effect keyed UNBREAKABLE_WILL. Unlike the start handler,
    /// this one does not check isDead.
    /// </summary>
    public static void OnEffectEnd_UnbreakableWill(Character characterInput, EffectData effect, Artifact artifact, BattleManager battleManagerInpu)
    {
        if (effect.ParentSkill.Key == "LAST_STAND")
        {
            characterInput.removeAllEffectByKey("UNBREAKABLE_WILL", true);
        }
    }

    /// <summary>
    /// Builds the buff tied to LAST_STAND. It adds block chance for the character's type,
    /// UnbreakableWillAllRes to all five current resists and UnbreakableWillMaxEleRes to all five
    /// resist caps. The end handler subtracts exactly the same amounts, so any resist added to one
    /// list must be added to the other.
    /// </summary>
    public EffectData getUnbreakableWillEffect(Artifact artifact)
    {
        EffectData unbreakableWillEffect = new EffectData();
        Skill skill = new Skill();
        skill.SkillName = "UnbreakableWill";
        skill.Key = artifact.Key;
        unbreakableWillEffect.ParentSkill = skill;
        unbreakableWillEffect.isDispelable = false;
        unbreakableWillEffect.isStackable = false;
        unbreakableWillEffect.type = EffectData.EffectType.Buff;
        unbreakableWillEffect.EffectIcon = artifact.Icon;

        // Left empty because there is no countdown; removal comes from
        // OnEffectEnd_UnbreakableWill.
        unbreakableWillEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
        };
        unbreakableWillEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Block chance is stored per character type in OtherGameDataController, not on the
            // character. The value is passed as a delta, and the end handler passes its negative.
            OtherGameDataController.setCurrentBlockChanceByChar(character.characterType, UnbreakableWillBlock);
            character.PhysicalResist += UnbreakableWillAllRes;
            character.FireResist += UnbreakableWillAllRes;
            character.IceResist += UnbreakableWillAllRes;
            character.LightningResist += UnbreakableWillAllRes;
            character.NemesisResist += UnbreakableWillAllRes;

            // Caps are raised as well as current values, so the added resist is not held back by
            // the old maximum.
            character.MaxPhysicalResist += UnbreakableWillMaxEleRes;
            character.MaxFireResist += UnbreakableWillMaxEleRes;
            character.MaxIceResist += UnbreakableWillMaxEleRes;
            character.MaxLightningResist += UnbreakableWillMaxEleRes;
            character.MaxNemesisResist += UnbreakableWillMaxEleRes;
        };
        unbreakableWillEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            OtherGameDataController.setCurrentBlockChanceByChar(character.characterType, -UnbreakableWillBlock);
            character.PhysicalResist -= UnbreakableWillAllRes;
            character.FireResist -= UnbreakableWillAllRes;
            character.IceResist -= UnbreakableWillAllRes;
            character.LightningResist -= UnbreakableWillAllRes;
            character.NemesisResist -= UnbreakableWillAllRes;

            character.MaxPhysicalResist -= UnbreakableWillMaxEleRes;
            character.MaxFireResist -= UnbreakableWillMaxEleRes;
            character.MaxIceResist -= UnbreakableWillMaxEleRes;
            character.MaxLightningResist -= UnbreakableWillMaxEleRes;
            character.MaxNemesisResist -= UnbreakableWillMaxEleRes;
        };

        return unbreakableWillEffect;
    }

    /// <summary>
    /// Lowers castTime by 100 on the RADIANT_HEAL skill object returned by SDM. Each call subtracts
    /// another 100.
    /// </summary>
    public static void OnEquip_ApprenticeComp(Artifact artifact, int quality, ArtifactSaveInfo saveInfo)
    {
        SkillDataController.SDM.getSkillByKey("RADIANT_HEAL").castTime -= 100;
    }

    /// <summary>
    /// Raises a friendly tank's ice base attack damage by a share of battleManager.DPS1's total
    /// lightning auto attack damage. For example, with WoefulSilverConversion 0.5 and a lightning
    /// total of 300, damage 100 becomes 100 + RoundToInt(150) = 250. Any other attacker or element
    /// returns damage unchanged.
    /// </summary>
    public static int OnGetBaseAttackDamage_WoefulSilver(Artifact artifact, Character attacker, int damage, DamageData.DamageElement element, BattleManager battleManager)
    {
        if (attacker.characterType == OtherGameDataController.CharacterType.Tank &&
            !attacker.isEnemy &&
            element == DamageData.DamageElement.Ice)
        {
            return damage + Mathf.RoundToInt(WoefulSilverConversion * battleManager.DPS1.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Lightning));
        }
        return damage;
    }

    /// <summary>
    /// On a LESSER_HEAL cast, gives each living target one GatheringShadow stack.
    /// OnHeal_UmbraLightning counts and consumes these stacks.
    /// </summary>
    public static void OnCast_UmbraLightning(List<Character> characters, Artifact artifact, Character characterInput, List<Character> targets, Skill skill, BattleManager battleManager)
    {
        if (skill.Key == "LESSER_HEAL")
        {
            battleManager.spawnArtifactVFX(artifact);
            foreach (Character character in targets)
            {
                if (!character.isDead)
                {
                    character.AddOngoingEffect(ADM.getGatheringShadowEffect(artifact));
                }
            }
        }
    }

    /// <summary>
    /// On an AMPLE_HEAL heal, turns the healed character's GatheringShadow stacks into lightning
    /// skill damage on every enemy container that has a boss object. The damage is heal amount
    /// times stack count: a heal of 400 with 3 stacks hits each boss for 1200, and with no stacks
    /// each hit is 0.
    /// </summary>
    public static void OnHeal_UmbraLightning(Character healedCharacter, Artifact artifact, int healAmount, string associatedSkillKey, BattleManager battleManager)
    {
        if (associatedSkillKey == "AMPLE_HEAL")
        {
            battleManager.spawnArtifactVFX(artifact);
            // Stacks must be counted before they are removed. Swapping these two lines would
            // always read 0.
            int numOfStacks = healedCharacter.getNumOfStacksByEffectKey(artifact.Key);
            healedCharacter.removeAllEffectByKey(artifact.Key, true);
            foreach (EnemyContainer enemyContainer in battleManager.allEnemiesContainers)
            {
                if (enemyContainer.BossCharacterObj != null)
                {
                    DamageData damageData = new DamageData();
                    damageData.DamageSource = battleManager.Healer;
                    damageData.element = DamageData.DamageElement.Lightning;
                    // The 1f makes the product a float before rounding, so heal amount times
                    // stacks is not computed in int arithmetic.
                    damageData.Amount = Mathf.RoundToInt(1f * healAmount * numOfStacks);
                    damageData.Type = DamageData.DamageType.Skill;
                    enemyContainer.BossCharacterObj.damage(damageData);
                }
            }
            CameraManager.CamM.shakeCameraOnceInterface();
        }
    }

    /// <summary>
    /// Builds a marker buff that stacks up to 10 and has empty handlers. It exists so
    /// OnHeal_UmbraLightning can count it by artifact key. Without a countdown it stays until it is
    /// removed by key.
    /// </summary>
    public EffectData getGatheringShadowEffect(Artifact artifact)
    {
        EffectData gatheringShadowEffect = new EffectData();
        Skill skill = new Skill()
        {
            SkillName = artifact.ArtifactName,
            Key = artifact.Key,
            Icon = artifact.Icon,
        };
        gatheringShadowEffect.ParentSkill = skill;
        gatheringShadowEffect.isDispelable = false;
        gatheringShadowEffect.isStackable = true;
        gatheringShadowEffect.maxStackSize = 10;
        gatheringShadowEffect.type = EffectData.EffectType.Buff;
        gatheringShadowEffect.EffectIcon = artifact.Icon;

        gatheringShadowEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
        };
        gatheringShadowEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
        };
        gatheringShadowEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
        };
        return gatheringShadowEffect;
    }

    /// <summary>
    /// When a friendly tank blocks, deals ice skill damage to the selected enemy's boss. Blocks by
    /// enemies or by other character types return before any VFX spawns.
    /// </summary>
    public static void OnBlock_Shroud(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageDataInput)
    {
        if (target.isEnemy || target.characterType != OtherGameDataController.CharacterType.Tank)
        {
            return;
        }
        battleManager.spawnArtifactVFX(artifact);
        // The damage scales with heal power and with the healer's current share of max mana. For
        // example, ShroudBlockDamageMulti 2 and heal power 100 give a base of 200; 300 of 600 mana
        // gives a ratio of 0.5, so the total is 200 * 1.5 = 300.
        float damageBase = ShroudBlockDamageMulti * OtherGameDataController.getCurrentHealPower();
        float currentManaRatio = (float)battleManager.ManaManager.healerCurrentMana / (float)OtherGameDataController.getCurrentHealerMaxMana();
        float totalDamage = damageBase * (1 + currentManaRatio);

        DamageData damageData = new DamageData();
        damageData.DamageSource = target;
        damageData.element = DamageData.DamageElement.Ice;
        damageData.Amount = Mathf.RoundToInt(totalDamage);
        // Negative totals are clamped to 0 before the damage is built.
        if (damageData.Amount <= 0)
        {
            damageData.Amount = 0;
        }

        damageData.Type = DamageData.DamageType.Skill;
        damageData.isCrit = false;
        // If no enemy is selected or the selection has no boss object, nothing is dealt, although
        // the VFX above has already spawned.
        if (battleManager.getSelectedEnemyContainer() != null && battleManager.getSelectedEnemyContainer().BossCharacterObj)
        {
            battleManager.getSelectedEnemyContainer().BossCharacterObj.damage(damageData);
        }
    }

    /// <summary>
    /// Builds a timed, non-stackable buff that adds one to the bearer's attackTimes on begin and
    /// takes it back on end. It uses the same captured countdown and overlay fill as the DevilTail
    /// effect.
    /// </summary>
    public EffectData getSilentShadowEffect(Artifact artifact)
    {
        EffectData SilentShadowEffect = new EffectData();
        Skill SilentShadowAssociatedSkill = new Skill() { 
            SkillName = artifact.ArtifactName, 
            Key = artifact.Key,
            Icon = artifact.Icon
        };
        SilentShadowEffect.ParentSkill = SilentShadowAssociatedSkill;
        SilentShadowEffect.isDispelable = false;
        SilentShadowEffect.isStackable = false;
        SilentShadowEffect.type = EffectData.EffectType.Buff;
        SilentShadowEffect.EffectIcon = artifact.Icon;

        float maxDuration = SilentShadowDuration;
        float duration = maxDuration;
        SilentShadowEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
            duration -= deltaTime;
            if (statusIcon)
            {
                Image timerOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                timerOverlay.fillAmount = Mathf.Abs((duration / maxDuration) - 1);
            }

            if (duration <= 0)
            {
                character.RemoveOngoingEffect(SilentShadowEffect, true, true);
            }
        };
        SilentShadowEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // The end handler below undoes this with a matching decrement, so the two must change
            // together.
            character.attackTimes += 1;
        };
        SilentShadowEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.attackTimes -= 1;
        };
        return SilentShadowEffect;
    }

    /// <summary>
    /// Every heal crit adds a new Insight effect to the healed character. Because the effect is
    /// non-stackable, what happens to a repeat is left to AddOngoingEffect.
    /// </summary>
    public static void OnHealCrit_Insight(Character healedCharacter, Artifact artifact, int healAmount, string associatedSkillKey, BattleManager battleManager)
    {
        healedCharacter.AddOngoingEffect(ADM.getInsightEffect(artifact));
    }

    /// <summary>
    /// Builds a timed buff that makes the bearer ignore enemy fire, ice and lightning resists.
    /// Physical and nemesis resists still apply.
    /// </summary>
    public EffectData getInsightEffect(Artifact artifact)
    {
        EffectData InsightEffect = new EffectData();
        Skill InsightAssociatedSkill = new Skill();
        InsightAssociatedSkill.SkillName = artifact.ArtifactName;
        InsightAssociatedSkill.Key = artifact.Key;
        InsightEffect.ParentSkill = InsightAssociatedSkill;
        InsightEffect.isDispelable = false;
        InsightEffect.isStackable = false;
        InsightEffect.type = EffectData.EffectType.Buff;
        InsightEffect.EffectIcon = artifact.Icon;

        float MaxDuration = InsightDuration;
        float duration = MaxDuration;
        InsightEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
            duration -= deltaTime;
            if (statusIcon)
            {
                Image timerOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                timerOverlay.fillAmount = Mathf.Abs((duration / MaxDuration) - 1);
            }

            if (duration <= 0)
            {
                character.RemoveOngoingEffect(InsightEffect, true, true);
            }
        };
        InsightEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // These are plain flags set to true, and the end handler sets them back to false
            // rather than restoring an earlier value.
            character.ignoresEnemiesFireResist = true;
            character.ignoresEnemiesIceResist = true;
            character.ignoresEnemiesLightningResist = true;
        };
        InsightEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.ignoresEnemiesFireResist = false;
            character.ignoresEnemiesIceResist = false;
            character.ignoresEnemiesLightningResist = false;
        };
        return InsightEffect;
    }

    /// <summary>
    /// On equip, sets the global CanCastInspire flag to false. With this artifact, Inspire is fired
    /// from OnAttack_Delegation.
    /// </summary>
    public static void OnEquip_Delegation(Artifact artifact, int quality, ArtifactSaveInfo saveInfo)
    {
        OtherGameDataController.CanCastInspire = false;
    }

    public static void OnAttack_Delegation(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
    {
        // Random.value lies in [0,1], so a DelegationChance of 0.25 triggers on about a quarter of
        // tank attacks.
        if (attacker.characterType == OtherGameDataController.CharacterType.Tank && Random.value <= DelegationChance)
        {
            battleManager.spawnArtifactVFX(artifact);
            // Casts Inspire with the attacking tank as caster on the current party, using the
            // shared INSPIRE skill object and null as the last argument.
            SkillDataController.OnCast_Inspire(attacker, battleManager.currentCharacters, SkillDataController.SDM.getSkillByKey("INSPIRE"), battleManager, null);
        }
    }

    /// <summary>
    /// On equip, assigns DeathBarginDamagemulit to the global BLOCK_DAMAGE_MULTI. Because it is an
    /// assignment, it replaces any earlier value instead of adding to it.
    /// </summary>
    public static void OnEquip_DeathBargin(Artifact artifact, int quality, ArtifactSaveInfo saveInfo)
    {
        OtherGameDataController.BLOCK_DAMAGE_MULTI = DeathBarginDamagemulit;
    }

    /// <summary>
    /// Counts the mana spent on every cast in a global counter. When the counter reaches
    /// SerpantClawMana, every current party member gets a SerpantClaw buff.
    /// </summary>
    public static void OnCast_SerpantClaw(List<Character> characters, Artifact artifact, Character characterInput, List<Character> targets, Skill skill, BattleManager battleManager)
    {
        // The counter lives in OtherGameDataController, so it carries across casts and is shared
        // by all callers.
        OtherGameDataController.SERPANT_CLAW_COUNTER += skill.getTotalManaCost();
        if (OtherGameDataController.SERPANT_CLAW_COUNTER >= SerpantClawMana)
        {
            battleManager.spawnArtifactVFX(artifact);
            // The counter resets to 0 and any overflow is dropped. For example, with a threshold
            // of 100, a counter of 90 plus a 30-mana cast reaches 120, triggers the buff, and the
            // extra 20 is lost.
            OtherGameDataController.SERPANT_CLAW_COUNTER = 0;
            // Only the first character gets alsoAddHealCrit true, so each trigger adds the global
            // heal crit bonus once rather than once per party member.
            bool firstCharacter = true;
            foreach (var chara in battleManager.currentCharacters)
            {
                chara.AddOngoingEffect(ADM.getSerpantClawEffect(artifact, firstCharacter));
                firstCharacter = false;
            }
        }
    }

    /// <summary>
    /// Builds a timed buff that adds SerpantClawPartyCritChance to the bearer's critChance. When
    /// alsoAddHealCrit is true, it also raises the global healSpellCritChance.
    /// </summary>
    public EffectData getSerpantClawEffect(Artifact artifact, bool alsoAddHealCrit = false)
    {
        EffectData SerpantClawEffect = new EffectData();
        Skill SerpantClawAssociatedSkill = new Skill()
        {
            SkillName = artifact.ArtifactName,
            Key = artifact.Key,
            Icon = artifact.Icon,
        };
        SerpantClawEffect.ParentSkill = SerpantClawAssociatedSkill;
        SerpantClawEffect.isDispelable = false;
        SerpantClawEffect.isStackable = false;
        SerpantClawEffect.type = EffectData.EffectType.Buff;
        SerpantClawEffect.EffectIcon = SerpantClawAssociatedSkill.Icon;

        float MaxDuration = SerpantClawDuration;
        float duration = MaxDuration;
        // Records whether the begin handler actually added the heal crit bonus, so the end handler
        // subtracts only what was added.
        bool addedHealcrit = false;
        SerpantClawEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
            duration -= deltaTime;
            if (statusIcon)
            {
                Image timerOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                timerOverlay.fillAmount = Mathf.Abs((duration / MaxDuration) - 1);
            }

            if (duration <= 0)
            {
                character.RemoveOngoingEffect(SerpantClawEffect, true, true);
            }
        };
        SerpantClawEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // alsoAddHealCrit is captured when the effect is built, so the choice made in
            // OnCast_SerpantClaw holds for the effect's whole life.
            if (alsoAddHealCrit)
            {
                OtherGameDataController.healSpellCritChance += SerpantClawHealCritChance;
                addedHealcrit = true;
            }
            character.critChance += SerpantClawPartyCritChance;
        };
        SerpantClawEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            if (addedHealcrit)
            {
                OtherGameDataController.healSpellCritChance -= SerpantClawHealCritChance;
            }
            character.critChance -= SerpantClawPartyCritChance;
        };
        return SerpantClawEffect;
    }


    /// <summary>
    /// Berzerker attacks, on a PurityChance roll, add a global ANGELIC_INFUSION effect.
    /// </summary>
    public static void OnAttack_Purity(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
    {
        if (attacker.characterType == OtherGameDataController.CharacterType.Berzerker && Random.value <= PurityChance)
        {
            battleManager.spawnArtifactVFX(artifact);
            // The effect is built from the ANGELIC_INFUSION skill object, with 2f as the second
            // argument.
            battleManager.addOngoingGlobalEffect(SkillDataController.SDM.getAngelicInfusionEffect(SkillDataController.SDM.getSkillByKey("ANGELIC_INFUSION"), 2f));
        }
    }

    /// <summary>
    /// When battle is engaged, adds ANGELIC_INFUSION to the skill list UI's disabledSkills.
    /// </summary>
    public static void OnEngage_Purity(List<Character> characters, Artifact artifact, BattleManager battleManager)
    {
        battleManager.SkillListUIManager.disabledSkills.Add("ANGELIC_INFUSION");
    }

    /// <summary>
    /// Turns the healer's max mana into bonus base damage. A friendly berzerker's fire attacks gain
    /// five times the amount, and a friendly ranger's ice attacks gain one times it.
    /// </summary>
    public static int OnGetBaseAttackDamage_FortuneOfTheWild(Artifact artifact, Character attacker, int damage, DamageData.DamageElement element, BattleManager battleManager)
    {
        // Although the local is named currentMana, it holds max mana minus 800. For example, max
        // mana 1000 gives 200, so berzerker fire gains 1000 and ranger ice gains 200.
        int currentMana = OtherGameDataController.getCurrentHealerMaxMana() - 800;
        // Divine artifacts skip the 800 deduction, so the same 1000 max mana would add 5000 to
        // berzerker fire.
        if (artifact.isDivine)
        {
            currentMana = OtherGameDataController.getCurrentHealerMaxMana();
        }
        if (currentMana <= 0)
        {
            return damage;
        }
        if (attacker.characterType == OtherGameDataController.CharacterType.Berzerker &&
            !attacker.isEnemy &&
            element == DamageData.DamageElement.Fire)
        {
            return damage + (currentMana * 5);
        }
        else if (attacker.characterType == OtherGameDataController.CharacterType.Ranger &&
            !attacker.isEnemy &&
            element == DamageData.DamageElement.Ice)
        {
            return damage + (currentMana);
        }

        return damage;
    }

    /// <summary>
    /// Adds heal power divided by a ratio to a friendly healer's physical base attack damage. Other
    /// attackers or elements pass damage through unchanged.
    /// </summary>
    public static int OnGetBaseAttackDamage_DreamShadow(Artifact artifact, Character attacker, int damage, DamageData.DamageElement element, BattleManager battleManager)
    {
        if (attacker.characterType == OtherGameDataController.CharacterType.Healer &&
            !attacker.isEnemy &&
            element == DamageData.DamageElement.Physical)
        {
            // Divine artifacts use DREAMSHADOW_DIVINE_RATIO. For example, heal power 300 with a
            // ratio of 4 adds RoundToInt(75) = 75.
            float tempDreamshadowRatio = artifact.isDivine ? DREAMSHADOW_DIVINE_RATIO : DREAMSHADOW_RATIO;
            int healdamageAdd = Mathf.RoundToInt((float)OtherGameDataController.getCurrentHealPower() / tempDreamshadowRatio);
            return damage + healdamageAdd;
        }

        return damage;
    }

    /// <summary>
    /// On equip, raises each class's base physical damage by that class's per-level constant times
    /// the player's current level. The level is read only at equip time. For example,
    /// GrowingThoughtsTankDmg 2 at level 15 adds 30 to the tank's base.
    /// </summary>
    public static void OnEquip_GrowingThoughts(Artifact artifact, int quality, ArtifactSaveInfo saveInfo)
    {
        OtherGameDataController.basePhysicalDamageTank += (GrowingThoughtsTankDmg * PlayerDataController.PDM.currentPlayerData.currentLevel);
        OtherGameDataController.basePhysicalDamageBerzerker += (GrowingThoughtsBerzerkerDmg * PlayerDataController.PDM.currentPlayerData.currentLevel);
        OtherGameDataController.basePhysicalDamageRanger += (GrowingThoughtsRangerDmg * PlayerDataController.PDM.currentPlayerData.currentLevel);
        OtherGameDataController.basePhysicalDamageHealer += (GrowingThoughtsHealerDmg * PlayerDataController.PDM.currentPlayerData.currentLevel);
    }

    /// <summary>
    /// After a living target takes damage, adds one Reactive Armor stack using the divine regen,
    /// duration and stack cap constants.
    /// </summary>
    public static void OnPostTakeDamage_ReactiveArmorDivine(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManagerInput, DamageData damageData)
    {
        if (!target.isDead)
        {
            target.AddOngoingEffect(ADM.getReactiveArmorEffect(artifact, ReactiveArmorDivineRegen, ReactiveArmorDivineDuration, ReactiveArmorDivineMaxStacks));
        }
    }

    /// <summary>
    /// Same as the divine handler above, but with the non-divine constants.
    /// </summary>
    public static void OnPostTakeDamage_ReactiveArmor(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManagerInput, DamageData damageData)
    {
        if (!target.isDead)
        {
            target.AddOngoingEffect(ADM.getReactiveArmorEffect(artifact, ReactiveArmorRegen, ReactiveArmorDuration, ReactiveArmorMaxStacks));
        }
    }

    /// <summary>
    /// Builds a stackable timed buff whose per-stack regen is stored in regenProvidedPS. The stack
    /// cap comes from maxStack. Both the begin and end handlers call setRegenHP rather than
    /// changing regen directly.
    /// </summary>
    public EffectData getReactiveArmorEffect(Artifact artifact, float regenPerStack, float totalDuration, int maxStack)
    {
        EffectData ReactiveArmorEffect = new EffectData();
        Skill ReactiveArmorAssociatedSkill = new Skill();
        ReactiveArmorAssociatedSkill.SkillName = "Reactive Armor";
        ReactiveArmorAssociatedSkill.Key = artifact.Key;
        ReactiveArmorEffect.ParentSkill = ReactiveArmorAssociatedSkill;
        ReactiveArmorEffect.isDispelable = false;
        ReactiveArmorEffect.isStackable = true;
        ReactiveArmorEffect.maxStackSize = maxStack;
        ReactiveArmorEffect.type = EffectData.EffectType.Buff;
        ReactiveArmorEffect.EffectIcon = artifact.getIcon();

        float MaxDuration = totalDuration;
        float duration = MaxDuration;

        // Regen is rounded to an int. Mathf.RoundToInt rounds halves to even, so 2.5 becomes 2 and
        // 2.6 becomes 3.
        var regenPerStageInt = Mathf.RoundToInt(regenPerStack);
        ReactiveArmorEffect.regenProvidedPS = regenPerStageInt;
        // Each effect has its own countdown. How adding a stack affects an existing stack's timer
        // is left to AddOngoingEffect.
        ReactiveArmorEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
            duration -= deltaTime;
            if (statusIcon != null)
            {
                Image timerOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                timerOverlay.fillAmount = Mathf.Abs((duration / MaxDuration) - 1);
            }

            if (duration <= 0)
            {
                character.RemoveOngoingEffect(ReactiveArmorEffect, true, true);
            }
        };
        ReactiveArmorEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.setRegenHP();
        };
        ReactiveArmorEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.setRegenHP();
        };
        return ReactiveArmorEffect;
    }

    /// <summary>
    /// LESSER_HEAL and FLASH_HEAL casts each give every target a Bolster buff. Any other skill does
    /// nothing, and the VFX spawns only for these two.
    /// </summary>
    public static void OnCast_Bolster(List<Character> characters, Artifact artifact, Character characterInput, List<Character> targets, Skill skill, BattleManager battleManager)
    {
        if (skill.Key == "LESSER_HEAL")
        {
            battleManager.spawnArtifactVFX(artifact);
            foreach (Character character in targets)
            {
                character.AddOngoingEffect(ADM.getBolsterEffect(artifact, skill));
            }
        }
        else if (skill.Key == "FLASH_HEAL")
        {
            battleManager.spawnArtifactVFX(artifact);
            foreach (Character character in targets)
            {
                character.AddOngoingEffect(ADM.getBolsterEffect(artifact, skill));
            }
        }
    }

    /// <summary>
    /// Builds a timed, non-stackable, non-dispelable Bolster buff through the generic effect
    /// helper, lasting BolsterDuration. Its key joins the artifact key and the skill key, so
    /// Bolster from LESSER_HEAL and Bolster from FLASH_HEAL are tracked under different keys.
    /// </summary>
    public EffectData getBolsterEffect(Artifact artifact, Skill skill)
    {
        Skill BolsterAssociatedSkill = new Skill()
        {
            SkillName = $"Bolster {skill.SkillName}",
            Key = $"{artifact.Key}_{skill.Key}",
            useImgResourcePath = true
        };
        // The options dictionary turns off permanence, stacking, dispelling and stack tracking,
        // and overrides the duration.
        var r = UtilsManager.getGenericSkillEffect(BolsterAssociatedSkill, EffectData.EffectType.Buff, new Dictionary<string, object>() {
            { UtilsManager.OPT_EFF_ISPERMANENT, false},
            {UtilsManager.OPT_EFF_TRACKSTACKSTGT, false},
            {UtilsManager.OPT_EFF_ISDISPELABLE, false},
            {UtilsManager.OPT_EFF_ISTACKABLE, false},
            {UtilsManager.OPT_EFF_DURATIONOVERRIDE, BolsterDuration }
        });
        // The description lines follow what the begin handler applies: the resist lines are added
        // only for divine artifacts.
        r.descriptionOverride = new List<string>() { "[s]Block chance increased" };
        if (artifact.isDivine)
        {
            r.descriptionOverride.Add("[s]Physical resists increased");
            r.descriptionOverride.Add("[s]Nemesis resists increased");
        }

        // Effect Settings
        float blockChanceIncrease = artifact.isDivine ? DivineBolsterBlockChance : BolsterBlockChance;
        r.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // The percent is turned into a fraction, so a blockChanceIncrease of 15 adds 0.15 to
            // the block chance of the character's type. The end handler passes the same value
            // negated.
            OtherGameDataController.setCurrentBlockChanceByChar(character.characterType, (blockChanceIncrease / 100));
            // blockChanceIncrease was fixed when the effect was built, but artifact.isDivine is
            // read again each time a handler runs. Begin and end must see the same value for the
            // resists to cancel out.
            if (artifact.isDivine)
            {
                character.PhysicalResist += DivineBolsterRes;
                character.NemesisResist += DivineBolsterRes;
            }
        };
        r.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            OtherGameDataController.setCurrentBlockChanceByChar(character.characterType, -(blockChanceIncrease / 100));
            if (artifact.isDivine)
            {
                character.PhysicalResist -= DivineBolsterRes;
                character.NemesisResist -= DivineBolsterRes;
            }
        };

        return r;
    }

    /// <summary>
    /// Any cast by a non-enemy caster adds a Riddle debuff stack to the boss object of every enemy
    /// container that has one.
    /// </summary>
    public static void OnCast_Riddle(List<Character> characters, Artifact artifact, Character characterInput, List<Character> targets, Skill skill, BattleManager battleManager)
    {
        if (!characterInput.isEnemy)
        {
            battleManager.spawnArtifactVFX(artifact);
            foreach (EnemyContainer enemyContainer in battleManager.allEnemiesContainers)
            {
                if (enemyContainer.BossCharacterObj != null)
                {
                    enemyContainer.BossCharacterObj.AddOngoingEffect(ADM.getRiddlehieldEffect(artifact));
                }
            }
        }
    }

    /// <summary>
    /// Builds a stackable debuff, capped at 3 stacks, that lowers all five element damage
    /// multipliers on the enemy it is added to. Each effect has its own timer taken from
    /// RiddleDuration.
    /// </summary>
    public EffectData getRiddlehieldEffect(Artifact artifact)
    {
        EffectData RiddlehieldEffect = new EffectData();
        Skill RiddlehieldAssociatedSkill = new Skill();
        RiddlehieldAssociatedSkill.SkillName = "Riddle";
        RiddlehieldAssociatedSkill.Key = artifact.Key;
        RiddlehieldEffect.ParentSkill = RiddlehieldAssociatedSkill;
        RiddlehieldEffect.isDispelable = false;
        RiddlehieldEffect.isStackable = true;
        RiddlehieldEffect.maxStackSize = 3;
        RiddlehieldEffect.type = EffectData.EffectType.Debuff;
        RiddlehieldEffect.EffectIcon = artifact.getIcon();

        float MaxDuration = RiddleDuration;
        float duration = MaxDuration;
        RiddlehieldEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
            duration -= deltaTime;
            if (statusIcon != null)
            {
                Image timerOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                timerOverlay.fillAmount = Mathf.Abs((duration / MaxDuration) - 1);
            }

            if (duration <= 0)
            {
                character.RemoveOngoingEffect(RiddlehieldEffect, true, true);
            }
        };
        RiddlehieldEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // All five multipliers change by the same RiddleDamagePercent / 100. The end handler
            // adds back exactly these amounts, so the two lists must stay in step.
            character.PhysicalDmgMulti -= (RiddleDamagePercent / 100);
            character.FireDmgMulti -= (RiddleDamagePercent / 100);
            character.IceDmgMulti -= (RiddleDamagePercent / 100);
            character.LightningDmgMulti -= (RiddleDamagePercent / 100);
            character.NemesisDmgMulti -= (RiddleDamagePercent / 100);
        };
        RiddlehieldEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.PhysicalDmgMulti += (RiddleDamagePercent / 100);
            character.FireDmgMulti += (RiddleDamagePercent / 100);
            character.IceDmgMulti += (RiddleDamagePercent / 100);
            character.LightningDmgMulti += (RiddleDamagePercent / 100);
            character.NemesisDmgMulti += (RiddleDamagePercent / 100);
        };
        return RiddlehieldEffect;
    }



}
