/*
 * Defines boss skill cast handlers and the status effects they hand out. Each OnCast_ method plays
 * an animator trigger and a sound, edits the boss's first-difficulty context list, and attaches
 * effects either to characters or to the battle manager's global effect list. Being static, they
 * reach the effect builders through the shared SDM instance. Each builder returns an EffectData
 * whose begin handler adds a stat amount and whose end handler subtracts the same amount. The fire
 * environments chain: Flame On adds FLAME_MIST, Turn Up The Heat removes it and adds its own, and
 * Maximum Fire removes TURN_UP_THE_HEAT in turn.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class SkillDataController : MonoBehaviour
{

    /// <summary>
    /// Builds a non-stacking debuff that lowers healing received for its duration. For example,
    /// with SecondaryEffectMulti 0.2, healReceivePercent goes from 1.0 to 0.8 at begin and back to
    /// 1.0 at end.
    /// </summary>
    public EffectData getDissectEffect(Skill parentSkill, Character caster)
    {
        EffectData Effect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, false, false, true, false);

        Effect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
        {
            // Both handlers read parentSkill.SecondaryEffectMulti when they run. Keeping the
            // subtraction here and the addition in OnEndEffect matched is what restores the stat.
            character.healReceivePercent -= parentSkill.SecondaryEffectMulti;
        };
        Effect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
        {
            character.healReceivePercent += parentSkill.SecondaryEffectMulti;
        };

        return Effect;
    }

    //when the status Nightmare Howl is cast
    // Nightmare
    public static void OnCast_NightmareHowl(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_2");
        AudioManager.PlayOneShotAudio("ENEMY_DEBUFF_HOWL", -1);
        // Goes over the whole party in battleManager.currentCharacters, not the targets argument,
        // so every living slot is hit whatever the skill selected.
        foreach (Character c in battleManager.currentCharacters)
        {
            // Adds five separate Dread effects of value 1 to each character. How they combine is
            // decided by AddOngoingEffect and the Dread effect's own stacking settings.
            for (int i = 0; i < 5; i++)
            {
                c.AddOngoingEffect(BossDataController.BDM.getDreadEffect(1));
            }
            // The VFX is spawned on the caster inside the per-character loop, so with four
            // characters the burst plays four times on the boss.
            SpriteManager.SPM.SpawnVFXInterface(caster, SpriteManager.SPM.VFX_COMMON_DEBUFF_DISRUPTIVE_FORCE_BURST_PURPLE, 2f);
        }
    }


    //when the status Puppet String is cast
    // Puppet Master
    public static void OnCast_PuppetString(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
        // Unlike Nightmare Howl, only the chosen targets receive the debuff.
        foreach (Character c in targets)
        {
            c.AddOngoingEffect(SDM.getPuppetStringEffect(parentSkill, caster));
        }
    }

    //when the status Puppet String ends
    //when the status Puppet String ticks
    public EffectData getPuppetStringEffect(Skill parentSkill, Character caster)
    {
        // Dispelable, non-permanent and non-stacking, so a second cast on the same character does
        // not add a second damage bonus.
        EffectData Effect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, new Dictionary<string, object> {
            { UtilsManager.OPT_EFF_ISPERMANENT, false },
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
            { UtilsManager.OPT_EFF_ISDISPELABLE, true },
            { UtilsManager.OPT_EFF_ISTACKABLE, false },
            { UtilsManager.OPT_EFF_SFX_BEGIN, "ENEMY_DEBUFF_TEN" },
            { UtilsManager.OPT_EFF_VFX_BEGIN, SpriteManager.SPM.VFX_COMMON_DEBUFF_DOWNWARD_LINES_PURPLE },
        });

        Effect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
        {
            // Raises the afflicted character's damage multiplier, and OnEndEffect takes the same
            // amount back off. For example, with SecondaryEffectMulti 0.3, damageMulti goes from
            // 1.0 to 1.3 while the debuff lasts.
            character.damageMulti += parentSkill.SecondaryEffectMulti;
        };

        Effect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
        {
            character.damageMulti -= parentSkill.SecondaryEffectMulti;
        };

        Effect.OnTick += (Character character, EffectData effect, BattleManager battleManager) =>
        {
            // Each tick adds one more Dread(1) to the afflicted character, so the Dread count
            // grows with the number of ticks the debuff survives.
            character.AddOngoingEffect(BossDataController.BDM.getDreadEffect(1));
        };

        return Effect;

    }


    // Puppet Master Awaken status scripts

    public static void OnCast_PuppetMasterAwaken(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
        // Records in the boss's first-difficulty context list that this skill has been cast.
        bossContainer.BossObj.Difficulties[0].context.Add("PUPPET_MASTER_AWAKEN_CASTED");
        EnemyContainer master = battleManager.getEnemyContaineByBossKey("KETO_CRYSTAL");

        // The return value of removeEffectByKey is used as a count of Dread removed from the
        // crystal. The count must be taken here, before the crystal is cleared and killed further
        // down.
        int numberOfTicks = master.BossCharacterObj.removeEffectByKey("DREAD");
        // Heals 3% of the boss's max health per counted Dread. For example, 4 removed with
        // maxHealth 100000 gives 4 × 100000 × 0.03 = 12000.
        long healAmount = System.Convert.ToInt64(numberOfTicks * bossContainer.BossCharacterObj.maxHealth * 0.03f);
        bossContainer.BossCharacterObj.heal(healAmount, false, true);
        SpriteManager.SPM.SpawnVFXInterface(bossContainer.BossCharacterObj, SpriteManager.SPM.VFX_COMMON_BUFF_PURPLE, 2);
        AudioManager.PlayOneShotAudio("ENEMY_BUFF_SIX", -1);

        //Cleanse!
        bossContainer.BossCharacterObj.removeAllEffectByKey("BARRIER");

        caster.removeAllEffectByKey("SHARPENED_BLADE");

        // Dread is cleared both from the global effect list here and from each character in the
        // loop below. Together these remove it wherever it was placed.
        battleManager.removeAllGlobalEffectByKey("DREAD");
        // The crystal's barrier is stripped before EnemyDie is called on it in the next step.
        battleManager.getEnemyContaineByBossKey("KETO_CRYSTAL").BossCharacterObj.removeAllEffectByKey("BARRIER");

        battleManager.getEnemyContaineByBossKey("KETO_CRYSTAL").BossCharacterObj.EnemyDie();
        battleManager.removeAllGlobalEffectByKey("PUPPET_OF_FEAR");
        foreach (Character c in battleManager.currentCharacters)
        {
            c.removeAllEffectByKey("DREAD");
        }
        bossContainer.BossCharacterObj.removeAllEffectByKey("BARRIER");
    }

    //spawn an Archchetype doll based on Character class with puppetfy effect attached to it
    public static void OnCast_Puppetfy(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        // Summons a doll that copies one party member's defences while that member is stunned. The
        // doll must be killed before its timer runs out, or the stunned member dies.
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");
        AudioManager.PlayOneShotAudio("ENEMY_CAST_SUMMON", -1);
        // The barrier goes on the boss before the target check, so it is applied even when there
        // are no targets.
        bossContainer.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getBarrierEffect(SDM.getSkillByKey("BARRIER")));
        if (targets.Count < 1)
            return;

        // Only the first target's class is read. The reference character is then the battle slot
        // for that class, such as battleManager.DPS1 for Berzerker, which need not be targets[0]
        // itself.
        OtherGameDataController.CharacterType type = targets[0].characterType;
        // Any class that is not Berzerker, Ranger or Healer falls through to the tank defaults.
        string key = "MIRROR_TANK";
        Character selectedRefCharacter = battleManager.Tank;
        if (type == OtherGameDataController.CharacterType.Berzerker)
        {
            key = "MIRROR_BERZERKER";
            selectedRefCharacter = battleManager.DPS1;
        }
        else if (type == OtherGameDataController.CharacterType.Ranger)
        {
            key = "MIRROR_RANGER";
            selectedRefCharacter = battleManager.DPS2;

        }
        else if (type == OtherGameDataController.CharacterType.Healer)
        {
            key = "MIRROR_HEALER";
            selectedRefCharacter = battleManager.Healer;
        }
        selectedRefCharacter.AddOngoingEffect(SDM.getPuppetfyEffect(parentSkill));

        // Builds a new Boss from the mirror template. Every field set below overrides the
        // template's first difficulty entry.
        Boss minion = new Boss(BossDataController.BDM.getBossByKey(key), true);
        minion.doesAttack = false;
        minion.Difficulties[0].Difficulty = Level.DifficultyData.Normal;

        //The base health of the puppet doll is 8 times the max health of the character it is summoned from
        minion.Difficulties[0].BaseHealth = System.Convert.ToInt64(selectedRefCharacter.maxHealth * 8);
        // All five resistances are copied from the reference character's live values, not from the
        // template.
        minion.Difficulties[0].PhysicalResist = selectedRefCharacter.PhysicalResist;
        minion.Difficulties[0].FireResist = selectedRefCharacter.FireResist;
        minion.Difficulties[0].IceResist = selectedRefCharacter.IceResist;
        minion.Difficulties[0].LightningResist = selectedRefCharacter.LightningResist;
        minion.Difficulties[0].NemesisResist = selectedRefCharacter.NemesisResist;
        // Block and dodge come from class totals for the type, not from the reference character.
        minion.Difficulties[0].BaseBlockhance = OtherGameDataController.getTotalBlockChanceByChar(type);
        minion.Difficulties[0].BaseDodgeChance = OtherGameDataController.getTotalDodgeChanceByChar(type);
        minion.Difficulties[0].BaseSpellPower = 1;
        // Both skill lists are emptied, so the doll has none of the template's skills.
        minion.Difficulties[0].SkillList.Clear();
        minion.Difficulties[0].SkillListObj.Clear();
        // The handler captures the outer battleManager and selectedRefCharacter, not the
        // battleManagerInput it is passed, so the death cleanup targets the same character that
        // was stunned.
        minion.Difficulties[0].OnDeath += (Character character, BattleManager battleManagerInput, MonsterModSaveAttribute modSaveAttribute) =>
        {
            OnDeath_PuppetDoll(character, battleManager, selectedRefCharacter, modSaveAttribute);
        };

        //check whether left is taken by monster
        //since there is no boss in left or right in stage 1, we only need one condition to see if it is occupied
        Boss.Position bossPosition = Boss.Position.Left;
        // Only Left is tested. If it is occupied, the doll goes to Right without a further check.
        if (battleManager.getEnemyContainerByBossPosition(bossPosition).BossCharacterObj != null)
        {
            bossPosition = Boss.Position.Right;
        }


        Character minionCharacter = battleManager.putBossInContainer(minion, bossPosition, positionOverride: true);
        // Reduces the placed doll's max health to a tenth of whatever putBossInContainer gave it.
        // If that came out at the 8× base, a 5000-health character yields 40000 and then 4000.
        minionCharacter.maxHealth = System.Convert.ToInt64(minionCharacter.maxHealth * 0.1f);
        // Current health is set after the scaling so the doll starts at full health.
        minionCharacter.currentHealth = minionCharacter.maxHealth;
        if (minionCharacter != null)
        {
            // The doll carries an expiry effect bound to the same reference character it stunned.
            minionCharacter.AddOngoingEffect(SDM.getPuppetDollEffect(parentSkill, selectedRefCharacter));
        }
    }

    /// <summary>
    /// A debuff that sets isStunned while active. OnEndEffect sets the flag back to false when the
    /// effect ends.
    /// </summary>
    public EffectData getPuppetfyEffect(Skill skill)
    {
        EffectData Effect = UtilsManager.getGenericSkillEffect(skill, EffectData.EffectType.Debuff, false, true, false, false);

        Effect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect) =>
        {
            character.isStunned = true;
        };

        Effect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect) =>
        {
            character.isStunned = false;
        };

        return Effect;
    }

    public EffectData getPuppetDollEffect(Skill puppetfySkill, Character refCharacter)
    {
        // Uses a new Skill keyed PUPPET_DOLL but copies the Puppetfy icon and duration, so the
        // doll's timer matches the stun's length.
        EffectData Effect = UtilsManager.getGenericSkillEffect(new Skill()
        {
            SkillName = "Puppet Doll",
            Key = "PUPPET_DOLL",
            Icon = puppetfySkill.Icon,
            duration = puppetfySkill.duration,
        }, EffectData.EffectType.Debuff, false, true, false, false);

        Effect.OnExpire += (Character character, EffectData effect, BattleManager battleManagerInput) =>
        {
            // On expiry the reference character is killed unless already dead, with health forced
            // to 0 after PlayerDie. The doll then removes itself with EnemyDie.
            if (!refCharacter.isDead)
            {
                refCharacter.PlayerDie();
                refCharacter.currentHealth = 0;
            }
            character.EnemyDie();
        };

        return Effect;
    }

    //when the puppet doll dies, removes the barrier from the master
    //and the puppetfy effect from the character it was summoned from
    public static void OnDeath_PuppetDoll(Character character, BattleManager battlemanager, Character selectedRefCharacter, MonsterModSaveAttribute modSaveAttribute = null)
    {
        // Looks up the container whose boss key is KETO and strips all BARRIER effects from it.
        battlemanager.getEnemyContaineByBossKey("KETO").BossCharacterObj.removeAllEffectByKey("BARRIER");

        // Puppetfy is removed only from a living character. Removing it runs its end handler,
        // which clears isStunned.
        if (!selectedRefCharacter.isDead)
        {
            selectedRefCharacter.removeAllEffectByKey("PUPPETFY");
        }
    }

    //Ignatius lvl 7
    public static void OnCast_MaximumFire(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");
        caster.removeAllEffectByKey("BARRIER");
        // Swaps the pending MAXIMUM_FIRE marker for MAXIMUM_FIRE_DONE in the context list.
        bossContainer.BossObj.Difficulties[0].context.Remove("MAXIMUM_FIRE");
        bossContainer.BossObj.Difficulties[0].context.Add("MAXIMUM_FIRE_DONE");
        // The previous fire environment is removed before the stronger one is added, so the two
        // replace each other rather than deal damage side by side.
        battleManager.removeAllGlobalEffectByKey("TURN_UP_THE_HEAT");
        battleManager.addOngoingGlobalEffect(SDM.getMaximumFireEffect(parentSkill, caster));
        AudioManager.PlayOneShotAudio("ENEMY_DEBUFF_FIRE_THREE", -1);
    }

    //Ignatius lvl 7

    public static void OnCast_TurnUpTheHeat(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");
        // A bool parameter stays set after this call, unlike the one-shot trigger above, so the
        // animator stays on idle_2.
        bossContainer.ModelCreated.GetComponent<Animator>().SetBool("idle_2", true);
        caster.removeAllEffectByKey("BARRIER");
        // Swaps the pending TURN_UP_THE_HEAT marker for TURN_UP_THE_HEAT_DONE, the same way
        // Maximum Fire does.
        bossContainer.BossObj.Difficulties[0].context.Remove("TURN_UP_THE_HEAT");
        bossContainer.BossObj.Difficulties[0].context.Add("TURN_UP_THE_HEAT_DONE");
        // Replaces the Flame On environment with this one.
        battleManager.removeAllGlobalEffectByKey("FLAME_MIST");
        battleManager.addOngoingGlobalEffect(SDM.getTurnUpTheHeatEffect(parentSkill, caster));

        EnemyContainer MisterMelon = battleManager.getEnemyContaineByBossKey("IGNATIUS");
        // Also buffs the IGNATIUS boss. That buff is stackable, so each cast adds another layer.
        MisterMelon.BossCharacterObj.AddOngoingEffect(SDM.getTurnUpTheHeatBossEffect(parentSkill, caster));
        AudioManager.PlayOneShotAudio("ENEMY_DEBUFF_FIRE_THREE", -1);

    }
    //Ignatius lvl 7

    public EffectData getTurnUpTheHeatBossEffect(Skill parentSkill, Character caster)
    {
        // A hand-built, non-dispelable, stackable buff. Its dummy skill supplies the TURNED_UP key
        // and the "Turned up!" name, and it reuses the caster skill's icon.
        EffectData Effect = new EffectData();
        Skill DummySkill = new Skill();
        DummySkill.SkillName = "Turned up!";
        DummySkill.Key = "TURNED_UP";
        DummySkill.Icon = parentSkill.Icon;
        Effect.ParentSkill = DummySkill;
        Effect.isDispelable = false;
        Effect.isStackable = true;
        Effect.type = EffectData.EffectType.Buff;
        Effect.EffectIcon = parentSkill.Icon;
        float maxDuration = parentSkill.duration;
        float currentDuration = maxDuration;

        // Fixed amounts: damage +0.25, each of the five resistances +0.1, and blockChance 0.1 used
        // for both block and dodge. Two stacks give +0.5 damageMulti.
        float dmgMulti = 0.25f;
        float resMulti = 0.1f;
        float blockChance = 0.1f;

        // On Update function
        Effect.OnUpdate += (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) =>
        {
            // Empty 
        };

        Effect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
        {
            // Every addition here has a matching subtraction in OnEndEffect, so each stack removes
            // exactly what it added.
            character.damageMulti += dmgMulti;
            character.PhysicalResist += resMulti;
            character.FireResist += resMulti;
            character.IceResist += resMulti;
            character.LightningResist += resMulti;
            character.NemesisResist += resMulti;
            character.enemyBlockChance += blockChance;
            character.enemyDodgeChance += blockChance;
            // The visual is run as a coroutine on the battle manager, not on the buffed character.
            battleManager.StartCoroutine(SpriteManager.SpawnVFX(character.transform, BossDataController.BDM.GeneralEnpowerPrefab_RED, 2, null));
        };

        Effect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
        {
            character.damageMulti -= dmgMulti;
            character.PhysicalResist -= resMulti;
            character.FireResist -= resMulti;
            character.IceResist -= resMulti;
            character.LightningResist -= resMulti;
            character.NemesisResist -= resMulti;
            character.enemyBlockChance -= blockChance;
            character.enemyDodgeChance -= blockChance;
        };

        return Effect;
    }

    // This script applies to Ignatius (Tutorial Boss)
    public static void OnCast_FlameOn(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_3");
        // Unlike the later phases, this only removes the IGNITE_THE_ROOM marker and adds no _DONE
        // entry.
        caster.removeAllEffectByKey("BARRIER");
        bossContainer.BossObj.Difficulties[0].context.Remove("IGNITE_THE_ROOM");
        AudioManager.PlayOneShotAudio("ENEMY_DEBUFF_FIRE_THREE", -1);
        battleManager.addOngoingGlobalEffect(SDM.getFlameMistEffect(parentSkill, caster));

    }

    // This script applies to Ignatius (Tutorial Boss)
    public EffectData getFlameMistEffect(Skill parentSkill, Character caster)
    {
        // Environment debuff that deals fire damage to the whole party once per elapsed second
        // while the battle is engaged.
        EffectData Effect = new EffectData();
        //blank skill to hold the status name

        Skill DummySkill = new Skill();
        DummySkill.SkillName = "Flame On!";
        DummySkill.Key = "FLAME_MIST";
        // The icon comes from the controller's FlameOnIcon field, not from parentSkill.
        DummySkill.Icon = FlameOnIcon;
        Effect.ParentSkill = DummySkill;
        Effect.isDispelable = false;
        Effect.isStackable = false;
        Effect.characterisic = EffectData.EffectCharacterisic.Environment;
        Effect.type = EffectData.EffectType.Debuff;
        Effect.EffectIcon = DummySkill.Icon;
        // The countdown lives in locals captured by the OnUpdate closure, so each EffectData built
        // here keeps its own independent timer.
        float maxDuration = 9999;
        float currentDuration = maxDuration;


        // On Update function
        Effect.OnUpdate += (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) =>
        {
            // A tick fires when subtracting deltaTime moves the floor of the timer down. For
            // example, 9998.2 minus 0.3 is 9997.9, and the floor drops from 9998 to 9997. A single
            // frame that crosses two whole seconds still fires only one tick.
            int prevTick = Mathf.FloorToInt(currentDuration);

            currentDuration -= deltaTime;

            if (Mathf.FloorToInt(currentDuration) < prevTick)
            {
                // The countdown keeps running while not engaged, but no damage is dealt then.
                if (battleManager.engaged == true)
                {
                    foreach (Character charObj in battleManager.currentCharacters)
                    {
                        DamageData newData = new DamageData();
                        // Damage is the caster's spell power times BaseEffectMulti, converted to
                        // an int. For example, 200 × 0.5 = 100 fire damage to each character.
                        newData.Amount = System.Convert.ToInt32(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
                        newData.element = DamageData.DamageElement.Fire;
                        newData.associatedSkillKey = DummySkill.Key;
                        // The damage is marked unblockable and undodgeable, so block and dodge
                        // chances are bypassed.
                        newData.isBlockable = false;
                        newData.isDodgeable = false;

                        charObj.damage(newData);
                    }
                }
            }

            if (currentDuration == 0)
            {
                currentDuration = maxDuration;
            }
        };

        // Effect Application
        Effect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
        {
            // The mist object is parented to the battlefield spawn area and recorded in
            // Effect.VFXs so that OnEndEffect can destroy it.
            GameObject newEffect = Instantiate(FlameMistEffectPrefab);
            newEffect.transform.SetParent(battleManager.BattleFieldItemManager.SpawnArea.transform, false);
            Effect.VFXs.Add(newEffect);
        };
        // Effect Removal
        Effect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
        {
            // Destroys every VFX collected by OnBeginEffect. Anything not added to Effect.VFXs
            // would survive the effect's end.
            foreach (GameObject go in Effect.VFXs)
            {
                Object.Destroy(go);
            }
        };

        Effect.OnCastEffect += (Character character, Skill skill, EffectData effect, BattleManager battleManager) =>
        {
        };

        return Effect;
    }

    // This script applies to Ignatius (Tutorial Boss)
    public EffectData getTurnUpTheHeatEffect(Skill parentSkill, Character caster)
    {
        // Same per-second fire environment as Flame Mist. It uses parentSkill itself as the
        // parent, so its key and name are the skill's own, and its particle settings are faster
        // and denser.
        EffectData Effect = new EffectData();
        Effect.ParentSkill = parentSkill;
        Effect.isDispelable = false;
        Effect.isStackable = false;
        Effect.characterisic = EffectData.EffectCharacterisic.Environment;
        Effect.type = EffectData.EffectType.Debuff;
        Effect.EffectIcon = parentSkill.Icon;
        float maxDuration = 9999;
        float currentDuration = maxDuration;

        // On Update function
        Effect.OnUpdate += (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) =>
        {
            int prevTick = Mathf.FloorToInt(currentDuration);

            currentDuration -= deltaTime;

            if (Mathf.FloorToInt(currentDuration) < prevTick)
            {
                if (battleManager.engaged == true)
                {
                    foreach (Character charObj in battleManager.currentCharacters)
                    {
                        DamageData newData = new DamageData();
                        newData.Amount = System.Convert.ToInt32(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
                        newData.element = DamageData.DamageElement.Fire;
                        newData.associatedSkillKey = parentSkill.Key;
                        newData.isBlockable = false;
                        newData.isDodgeable = false;
                        charObj.damage(newData);
                    }
                }
            }

            if (currentDuration == 0)
            {
                currentDuration = maxDuration;
            }
        };

        Effect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
        {
            GameObject newEffect = Instantiate(FlameMistEffectPrefab);
            // The particle modules are Unity struct handles. Setting a field through the local
            // copy changes the live particle system.
            var main = newEffect.GetComponent<ParticleSystem>().main;
            main.simulationSpeed = 3f;

            var mainEmission = newEffect.GetComponent<ParticleSystem>().emission;
            mainEmission.rateOverTime = 7f;

            newEffect.transform.SetParent(battleManager.BattleFieldItemManager.SpawnArea.transform, false);
            Effect.VFXs.Add(newEffect);
        };

        Effect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
        {
            foreach (GameObject go in Effect.VFXs)
            {
                Object.Destroy(go);
            }
        };

        Effect.OnCastEffect += (Character character, Skill skill, EffectData effect, BattleManager battleManager) =>
        {
        };
        return Effect;
    }

    // This script applies to Ignatius (Tutorial Boss)
    public EffectData getMaximumFireEffect(Skill parentSkill, Character caster)
    {
        // The strongest fire environment. It adds mana drain to the per-second party damage, and
        // its particles run at speed 5.5 with emission 10.
        EffectData Effect = new EffectData();
        Effect.ParentSkill = parentSkill;
        Effect.isDispelable = false;
        Effect.isStackable = false;
        Effect.characterisic = EffectData.EffectCharacterisic.Environment;
        Effect.type = EffectData.EffectType.Debuff;
        Effect.EffectIcon = parentSkill.Icon;
        float maxDuration = 9999;
        float currentDuration = maxDuration;

        // On Update function
        Effect.OnUpdate += (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) =>
        {
            int prevTick = Mathf.FloorToInt(currentDuration);

            currentDuration -= deltaTime;

            if (Mathf.FloorToInt(currentDuration) < prevTick)
            {
                if (battleManager.engaged == true)
                {
                    foreach (Character charObj in battleManager.currentCharacters)
                    {
                        DamageData newData = new DamageData();
                        newData.Amount = System.Convert.ToInt32(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
                        newData.element = DamageData.DamageElement.Fire;
                        newData.associatedSkillKey = parentSkill.Key;
                        newData.isBlockable = false;
                        newData.isDodgeable = false;
                        charObj.damage(newData);
                    }
                    // Once per tick, after the whole party is damaged, mana is removed.
                    // Mathf.RoundToInt rounds halves to even, so a SecondaryEffectNumber of 2.5
                    // removes 2 and 3.5 removes 4.
                    battleManager.ManaManager.removeMana(Mathf.RoundToInt(parentSkill.SecondaryEffectNumber), false, false);

                }
            }

            if (currentDuration == 0)
            {
                currentDuration = maxDuration;
            }
        };

        Effect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
        {
            GameObject newEffect = Instantiate(FlameMistEffectPrefab);
            var main = newEffect.GetComponent<ParticleSystem>().main;
            main.simulationSpeed = 5.5f;

            var mainEmission = newEffect.GetComponent<ParticleSystem>().emission;
            mainEmission.rateOverTime = 10f;

            newEffect.transform.SetParent(battleManager.BattleFieldItemManager.SpawnArea.transform, false);
            Effect.VFXs.Add(newEffect);
        };

        Effect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
        {
            foreach (GameObject go in Effect.VFXs)
            {
                Object.Destroy(go);
            }
        };

        Effect.OnCastEffect += (Character character, Skill skill, EffectData effect, BattleManager battleManager) =>
        {
        };
        return Effect;
    }


    public static void OnCast_SealOfFlame(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("attack");
        // Removes the pending SEAL_OF_FLAME marker without adding a _DONE entry.
        bossContainer.BossObj.Difficulties[0].context.Remove("SEAL_OF_FLAME");
        AudioManager.PlayOneShotAudio("ENEMY_DEBUFF_FIRE_THREE", -1);
        battleManager.addOngoingGlobalEffect(SDM.getSealOfFlameEffect(parentSkill, caster));
    }

    /// <summary>
    /// Whenever a healer casts, every character gets the fire damage taken debuff.
    /// </summary>
    public EffectData getSealOfFlameEffect(Skill parentSkill, Character caster)
    {
        // A non-stacking global effect whose begin, end and update handlers are all empty. All its
        // behaviour is in OnCastEffect.
        EffectData Effect = new EffectData();
        Effect.ParentSkill = parentSkill;
        Effect.isDispelable = false;
        Effect.isStackable = false;
        Effect.type = EffectData.EffectType.Debuff;
        Effect.EffectIcon = parentSkill.Icon;

        // On Update function
        Effect.OnUpdate += (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) =>
        {
        };

        Effect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
        {
        };
        Effect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
        {
        };

        Effect.OnCastEffect += (Character character, Skill skill, EffectData effect, BattleManager battleManager) =>
        {
            // Checks the class of the character who cast. Only a Healer's cast triggers the
            // debuff.
            if (character.characterType == OtherGameDataController.CharacterType.Healer)
            {
                foreach (Character player in battleManager.currentCharacters)
                {
                    // Each qualifying cast adds a fresh debuff instance to every current
                    // character.
                    player.AddOngoingEffect(SDM.getSealOfFlameDmgTakenEffect(parentSkill, caster));
                }
            }
        };

        return Effect;
    }

    public EffectData getSealOfFlameDmgTakenEffect(Skill parentSkill, Character caster)
    {
        EffectData Effect = new EffectData();

        // The dummy skill gives this debuff its own key, SEAL_OF_FLAME_DMG, separate from the seal
        // itself. Only EffectIcon borrows the parent skill's icon.
        Skill DummySkill = new Skill();
        DummySkill.SkillName = "Seal of Flame Damage Taken";
        DummySkill.Key = "SEAL_OF_FLAME_DMG";

        Effect.ParentSkill = DummySkill;
        Effect.isDispelable = false;
        // Stackable, so repeated Healer casts add up. For example, with BaseEffectMulti 0.1, three
        // casts raise FireDmgTaken by 0.3.
        Effect.isStackable = true;
        Effect.type = EffectData.EffectType.Debuff;
        Effect.EffectIcon = parentSkill.Icon;


        // On Update function
        Effect.OnUpdate += (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) =>
        {
            // Empty 
        };

        Effect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
        {
            // OnEndEffect subtracts the same amount, so each stack undoes only its own share.
            character.FireDmgTaken += parentSkill.BaseEffectMulti;
        };

        Effect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
        {
            character.FireDmgTaken -= parentSkill.BaseEffectMulti;
        };

        Effect.OnCastEffect += (Character character, Skill skill, EffectData effect, BattleManager battleManager) =>
        {
        };

        return Effect;
    }

    //Crystal Boss CastMagma Rupture from stage 2
    // Magma Rupture
    public static void OnCast_MagmaRupture(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.GetComponent<Animator>().SetTrigger("skill_1");
        // Iterates parentSkill.targets, not the targets argument passed to this method.
        foreach (Character character in parentSkill.targets)
        {
            character.AddOngoingEffect(SDM.getMagmaRuptureEffect(parentSkill, caster));
        }

    }

    // Magma Rupture
    //Every tick, this character takes fire damage
    //this character receives reduced healing
    public EffectData getMagmaRuptureEffect(Skill parentSkill, Character caster)
    {
        // Dispelable and non-permanent. It plays a fire impact visual and a quieter sound at
        // volume 0.3 on each tick.
        EffectData Effect =UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, new Dictionary<string, object> {
            { UtilsManager.OPT_EFF_ISPERMANENT, false },
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
            { UtilsManager.OPT_EFF_ISDISPELABLE, true },
            { UtilsManager.OPT_EFF_SFX_TICK, "ENEMY_FIRE_SHORT" },
            { UtilsManager.OPT_EFF_SFX_VOLUME_OVERRIDE, 0.3f },
            { UtilsManager.OPT_EFF_VFX_TICK, SpriteManager.SPM.VFX_COMMON_FIRE_IMPACT },
        });

        // Effect Tick
        Effect.OnTick += (Character character, EffectData effect, BattleManager battleManager) =>
        {
            DamageData newData = new DamageData();
            // Per-tick damage is the caster's spell power times BaseEffectMulti. Block and dodge
            // are left at DamageData defaults, unlike the fire environments, which set them false.
            newData.Amount = System.Convert.ToInt32(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
            newData.element = DamageData.DamageElement.Fire;
            newData.associatedSkillKey = parentSkill.Key;

            character.damage(newData);
        };

        // Effect application
        Effect.OnBeginEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
        {
            // BaseEffectNumber is read as a percentage. A value of 40 lowers healReceivePercent by
            // 0.4, and OnEndEffect adds 0.4 back.
            character.healReceivePercent -= parentSkill.BaseEffectNumber / 100f;
        };

        // Effect removal
        Effect.OnEndEffect += (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
        {
            character.healReceivePercent += parentSkill.BaseEffectNumber / 100f;
        };

        Effect.OnCastEffect += (Character character, Skill skill, EffectData effect, BattleManager battleManager) =>
        {
        };

        return Effect;
    }
}
