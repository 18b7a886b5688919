/*
 * Holds cast handlers for boss skills and one talent. Each OnCast_ method usually triggers an
 * Animator on the boss model, then deals damage, drains mana, lengthens cooldowns, or attaches
 * EffectData built by the get...Effect helpers. Those effects apply stat changes in OnBeginEffect
 * or OnStackChanged and undo them in OnEndEffect; OnDispelEffect and OnExpire react when the
 * effect is dispelled or runs out. Pyro Hammer and Holy Justice work in two phases: OnCastStart_
 * spawns objects and registers them in BattleManager.AllCurrentSkillPrefabs, and the matching
 * OnCast_ detonates and unregisters them. Stealth and Incapacitate coordinate through the boss's
 * first difficulty context list and the STEALTH effect key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class SkillDataController : MonoBehaviour
{
    /// <summary>
    /// Takes no arguments and finds the battle by scanning the active scene's root objects for one
    /// named "BattleManager". The work is repeated for every root object with that name.
    /// </summary>
    public static void OnParticleImpact_Cataclysm()
    {
        Scene scene = SceneManager.GetActiveScene();
        GameObject[] objs = scene.GetRootGameObjects();
        foreach (var obj in objs)
        {
            if (obj.name == "BattleManager")
            {
                // Base damage is current heal power times (talent scaling × Cataclysm talent level
                // + flat bonus), rounded. Example: heal power 100 with a combined factor of 0.5
                // gives 50.
                var PlayerTalentBonusHealPower = Mathf.RoundToInt(OtherGameDataController.getCurrentHealPower() * (TalentDataController.CataHealpowerDmg * PlayerDataController.PDM.getTalentCurrentLevel("CATACLYSM") + InitalStatsDataController.ISM.CATA_FIREBALL_BONUS_HEALPOWER));
                AudioManager.PlayOneShotAudio("ENEMY_IMPACT_FIRE_LONG", -1, false);
                // Scales by 1 + sacrificed talents × CataDmgPercent, then by the skill's
                // EffectNumberMulit and the global Cataclysm multiplier. Example: 50 with 2
                // sacrificed at 0.1, and both multipliers at 1, gives round(50 × 1.2) = 60.
                PlayerTalentBonusHealPower = Mathf.RoundToInt(PlayerTalentBonusHealPower * (1 + OtherGameDataController.getTotalSacrificedTalents() * TalentDataController.CataDmgPercent) * SkillDataController.SDM.getSkillByKey("CATACLYSM", false).EffectNumberMulit * OtherGameDataController.CATA_BONUS_DMG_MULTI);
                DamageData cataDmg = new DamageData();
                cataDmg.Type = DamageData.DamageType.Skill;
                cataDmg.element = OtherGameDataController.CATA_ELEMENT;
                // The healer is credited as the source, and blocking and dodging are disabled. The
                // hit lands on every target it reaches.
                cataDmg.DamageSource = obj.GetComponent<BattleManager>().Healer;
                cataDmg.isBlockable = false;
                cataDmg.isDodgeable = false;
                cataDmg.Amount = PlayerTalentBonusHealPower;

                // Each enemy container that holds a boss gets its own DamageData built from the
                // cataDmg template.
                foreach (var container in obj.GetComponent<BattleManager>().allEnemiesContainers)
                {
                    if (container.BossCharacterObj != null)
                    {
                        var cataDmgThis = new DamageData(cataDmg);
                        container.BossCharacterObj.damage(cataDmgThis);
                    }
                }

                // Living party members are also hit. Their Amount is scaled by CataSelfDmg on the
                // new object, not on cataDmg. Example: 60 with CataSelfDmg 0.25 gives 15.
                foreach (var character in obj.GetComponent<BattleManager>().currentCharacters)
                {
                    if (character.isDead == false)
                    {
                        var cataDmgThis = new DamageData(cataDmg);
                        cataDmgThis.Amount = Mathf.RoundToInt(cataDmgThis.Amount * TalentDataController.CataSelfDmg);
                        character.damage(cataDmgThis);
                    }
                }
            }
        }
    }


    public static void OnCast_NoxiousWind(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        // Starts the animation and sound right away. The damage is delayed in a coroutine, which
        // runs on the BattleManager instance because this method is static.
        bossContainer.ModelCreated.gameObject.GetComponent<Animator>().SetTrigger("skill_3");
        AudioManager.PlayOneShotAudio("ENEMY_CAST_WIND", -1, false);
        battleManager.StartCoroutine(NoxiousWindDamageAndEffects(caster, targets, skill, battleManager, bossContainer));
    }

    public static IEnumerator NoxiousWindDamageAndEffects(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        // The wind particle is parented to the boss model, with local values kept
        // (worldPositionStays false), so it follows the boss.
        GameObject windParticle = GameObject.Instantiate(skill.VFXPrefab);
        windParticle.transform.SetParent(bossContainer.BossCharacterObj.characterModel.transform,
            false);

        Transform wall = null;
        // Finds the first party member whose model has a petrify wall child. It then makes that
        // wall collision plane 0 of the wind particle, so the visual stops at the wall. Without a
        // wall, the particle keeps its default collision setup.
        foreach (var character in battleManager.currentCharacters)
        {
            wall = character.characterModel.gameObject.transform.Find("V3_SkillEffectsWall_Petrify(Clone)");
            if (wall != null)
            {
                windParticle.GetComponent<ParticleSystem>().collision.SetPlane(0, wall.gameObject.GetComponent<RectTransform>());
                break;
            }
        }

        yield return new WaitForSeconds(2f);

        // After the 2 second wind-up, this records the party position of the petrified living
        // character that comes last in list order. If no one is petrified it stays 0, and only
        // positions below 0 would qualify.
        var petrifiedPos = 0;
        foreach (var character in battleManager.currentCharacters)
        {
            if (!character.isDead)
            {
                if (character.effectExist("PETRIFY"))
                {
                    petrifiedPos = character.partyPosition;
                }
            }
        }

        foreach (var character in battleManager.currentCharacters)
        {
            // Only living characters positioned before the petrified one are hit. The petrified
            // character and everyone behind it are spared.
            if (!character.isDead && character.partyPosition < petrifiedPos)
            {
                DamageData windDmg = new DamageData();
                windDmg.isBlockable = false;
                windDmg.isDodgeable = false;
                windDmg.element = DamageData.DamageElement.Nemesis;
                windDmg.Type = DamageData.DamageType.Skill;
                // Damage is BaseEffectNumber + the boss spell power × BaseEffectMulti, truncated
                // by the int cast. Example: 40 + (int)(150 × 0.3) = 85.
                windDmg.Amount = skill.BaseEffectNumber + (int)(bossContainer.BossCharacterObj.getPlayerSpellPowerValue() * skill.BaseEffectMulti);
                windDmg.DamageSource = bossContainer.BossCharacterObj;
                character.damage(windDmg);
            }
        }

        // The particle stays 4 more seconds after the damage before it is destroyed.
        yield return new WaitForSeconds(4f);
        GameObject.Destroy(windParticle);
        yield return null;
    }

    public static void OnCast_BlessingOfTheFlameGod(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.gameObject.GetComponent<Animator>().SetTrigger("skill_1");
        // Strips the caster's BARRIER effects. It then swaps the difficulty context flag to the
        // _DONE form, so context-based logic sees this skill as already used.
        caster.removeAllEffectByKey("BARRIER", true);
        bossContainer.BossObj.Difficulties[0].context.Remove("BLESSING_OF_THE_FLAME_GOD");
        bossContainer.BossObj.Difficulties[0].context.Add("BLESSING_OF_THE_FLAME_GOD_DONE");
        caster.AddOngoingEffect(getBlessingOfTheFlameGodEffect(skill));
    }

    /// <summary>
    /// Builds a permanent, stackable, non-dispellable buff. OnEndEffect subtracts exactly what
    /// OnBeginEffect added, so the character's stats return to their prior values.
    /// </summary>
    public static EffectData getBlessingOfTheFlameGodEffect(Skill skill)
    {
        EffectData blessingEffect = UtilsManager.getGenericSkillEffect(
        skill,
        EffectData.EffectType.Buff,
        new Dictionary<string, object>() {
            { UtilsManager.OPT_EFF_ISPERMANENT, true },
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
            { UtilsManager.OPT_EFF_ISDISPELABLE, false },
            { UtilsManager.OPT_EFF_ISTACKABLE, true }});
        blessingEffect.OnBeginEffect += (Character character,
                    List<EnemyContainer> currentEnemies,
                    List<Character> currentCharacters,
                    BattleManager battleManager,
                    EffectData effect) =>
        {
            // BaseEffectNumber feeds two stats. Example: 20 adds 20 fire resist and 0.2 to the
            // fire damage multiplier, because of the division by 100f. SecondaryEffectNumber is
            // added to base fire damage.
            character.FireResist += skill.BaseEffectNumber;
            character.FireDmgMulti += skill.BaseEffectNumber / 100f;
            character.baseFireDamage += skill.SecondaryEffectNumber;
        };
        blessingEffect.OnEndEffect += (Character character,
                    List<EnemyContainer> currentEnemies,
                    List<Character> currentCharacters,
                    BattleManager battleManager,
                    EffectData effect) =>
        {
            character.FireResist -= skill.BaseEffectNumber;
            character.FireDmgMulti -= skill.BaseEffectNumber / 100f;
            character.baseFireDamage -= skill.SecondaryEffectNumber;
        };
        return blessingEffect;
    }

    public static void OnCast_InfernalCurse(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        // animate
        if (bossContainer != null)
        {
            // The boss animation is guarded because bossContainer may be null here. The curse is
            // applied to skill.targets, not to the targets parameter.
            bossContainer.ModelCreated.gameObject.GetComponent<Animator>().SetTrigger("skill_1");
        }
        // do stuffs
        foreach (var target in skill.targets)
        {
            target.AddOngoingEffect(getInfernalCurseEffect(skill, true));
        }
    }

    /// <summary>
    /// The isDispelable flag lets the dispel handler re-apply the curse in a non-dispellable form.
    /// </summary>
    public static EffectData getInfernalCurseEffect(Skill skill, bool isDispelable)
    {
        EffectData curseEffect = UtilsManager.getGenericSkillEffect(
        skill,
        EffectData.EffectType.Debuff,
        new Dictionary<string, object>() {
            { UtilsManager.OPT_EFF_ISPERMANENT, true },
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
            { UtilsManager.OPT_EFF_ISDISPELABLE, isDispelable },
            { UtilsManager.OPT_EFF_ISTACKABLE, true }});
        curseEffect.OnBeginEffect += (Character character,
                    List<EnemyContainer> currentEnemies,
                    List<Character> currentCharacters,
                    BattleManager battleManager,
                    EffectData effect) =>
        {
            // BaseEffectMulti is a fraction turned into resist points. Example: 0.25 lowers
            // FireResist by 25, and OnEndEffect adds the same 25 back.
            character.FireResist -= skill.BaseEffectMulti * 100;
        };
        curseEffect.OnEndEffect += (Character character,
                    List<EnemyContainer> currentEnemies,
                    List<Character> currentCharacters,
                    BattleManager battleManager,
                    EffectData effect) =>
        {
           character.FireResist += skill.BaseEffectMulti * 100; 
        };
        curseEffect.OnDispelEffect += (Character character,
                    List<EnemyContainer> currentEnemies,
                    List<Character> currentCharacters,
                    BattleManager battleManager,
                    EffectData effect) =>
        {
            // Dispelling the curse from one character does not clear the others. Every other party
            // member that still carries INFERNAL_CURSE has it removed and replaced by a copy
            // flagged non-dispellable.
            foreach (var target in battleManager.currentCharacters)
            {
                if (target != character)
                {
                    if (target.effectExist("INFERNAL_CURSE"))
                    {
                        target.removeAllEffectByKey("INFERNAL_CURSE", true);
                        target.AddOngoingEffect(getInfernalCurseEffect(skill, false));
                    }
                }
            }
        };
        return curseEffect;
    }

    public static void OnCastStart_PyroHammer(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        foreach (var target in targets)
        {
            // The hammer is created under the target model's parent. It takes the target's local x
            // and y and keeps its own prefab z, so depth ordering is preserved.
            var breakWeaponPos = target.characterModel.transform.localPosition;
            // spawn pyro hammer
            GameObject pyroHammer = GameObject.Instantiate(
                SDM.PyroHammerPrefab,
                target.characterModel.transform.parent.transform
            );
            pyroHammer.transform.localPosition = new Vector3(
                breakWeaponPos.x,
                breakWeaponPos.y,
                pyroHammer.transform.localPosition.z
            );
            // The object is turned off while caster and skill are set, then on again. Any OnEnable
            // logic on the hammer therefore runs after these fields are filled.
            pyroHammer.SetActive(false);
            // get component
            pyroHammer.GetComponent<PyroHammer>().caster = caster;
            pyroHammer.GetComponent<PyroHammer>().skill = parentSkill;
            pyroHammer.SetActive(true);

            // Registering the hammer here is what lets OnCast_PyroHammer find it later.
            battleManager.AllCurrentSkillPrefabs.Add(pyroHammer);
        }
    }
    public static void OnCast_PyroHammer(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.gameObject.GetComponent<Animator>().SetTrigger("skill_3");
        // Walks the list backwards, so removing an entry does not shift the entries still to
        // visit. Only objects with a PyroHammer component are detonated and removed; other
        // registered prefabs stay in the list.
        for (var i = battleManager.AllCurrentSkillPrefabs.Count - 1; i >= 0; i--)
        {
            var go = battleManager.AllCurrentSkillPrefabs[i];
            if (go.GetComponent<PyroHammer>() != null)
            {
                go.GetComponent<PyroHammer>().detonate();
                battleManager.AllCurrentSkillPrefabs.Remove(go);
            }
        }
    }

    public static void OnCast_FlameSmath(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        // animate
        if (bossContainer != null)
        {
            bossContainer.ModelCreated.gameObject.GetComponent<Animator>().SetTrigger("skill_2");
        }
        // do stuffs
        BEHAVIOUR_damageTargetBasedOnDamage(caster, targets, skill, battleManager, new Dictionary<string, object>());
    }

    public static void OnCast_DrainMagic(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        // animate
        if (bossContainer != null)
        {
            bossContainer.ModelCreated.gameObject.GetComponent<Animator>().SetTrigger("skill_3");
        }
        // do stuffs
        SpriteManager.SPM.SpawnVFXInterface(battleManager.Healer,
            SpriteManager.SPM.VFX_COMMON_WATER_BUBBLE);
        AudioManager.PlayOneShotAudio(
            "ENEMY_IMPACT_WATER", -1f, false);
        battleManager.ManaManager.removeMana(skill.BaseEffectNumber, false);
    }

    public static void OnCast_Atone(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        // animate
        bossContainer.ModelCreated.gameObject.GetComponent<Animator>().SetTrigger("skill_2");
        // do stuffs
        var realTargetId = UnityEngine.Random.Range(0, skill.targets.Count);
        var realTarget = skill.targets[realTargetId];
        // ATONE_YELLOW is listed twice, so it is drawn as the real sin half the time. RemoveAll
        // then drops every copy of realSin. Example: if yellow is drawn, green and red remain, so
        // fakeSin always differs from realSin.
        List<string> sins = new List<string> { "ATONE_YELLOW", "ATONE_GREEN", "ATONE_RED", "ATONE_YELLOW" };
        string realSin = sins[UnityEngine.Random.Range(0, sins.Count)];
        sins.RemoveAll(sin => sin == realSin);
        string fakeSin = sins[UnityEngine.Random.Range(0, sins.Count)];

        foreach (var target in skill.targets)
        {
            if (target == realTarget)
            {
                target.AddOngoingEffect(getAtoneRealEffect(caster, skill, realSin, fakeSin));
            }
            else
            {
                target.AddOngoingEffect(getAtoneFakeEffect(caster, skill, realSin, fakeSin));
            }
        }
    }

    /// <summary>
    /// The Skill copy gets the sin name as its Key. The removeAllEffectByKey calls using sin names
    /// look for that key.
    /// </summary>
    public static EffectData getAtoneRealEffect(Character caster, Skill parentSkill, string realSin, string fakeSin)
    {
        EffectData atoneEffect = UtilsManager.getGenericSkillEffect(
        new Skill(parentSkill) { Key = realSin },
        EffectData.EffectType.Debuff,
        new Dictionary<string, object>() {
            { UtilsManager.OPT_EFF_ISPERMANENT, false },
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
            { UtilsManager.OPT_EFF_ISDISPELABLE, true },
            { UtilsManager.OPT_EFF_ISTACKABLE, false }});
        atoneEffect.OnDispelEffect += (Character character,
                    List<EnemyContainer> currentEnemies,
                    List<Character> currentCharacters,
                    BattleManager battleManager,
                    EffectData effect) =>
        {
            // Dispelling the real sin clears the fake sin from every party member.
            foreach (var target in battleManager.currentCharacters)
            {
                target.removeAllEffectByKey(fakeSin, true);
            }
        };
        atoneEffect.OnExpire += (Character character,
                        EffectData effect,
                        BattleManager battleManager) =>
        {
            DamageData atoneDmg = new DamageData();
            atoneDmg.element = DamageData.DamageElement.Nemesis;
            atoneDmg.isBlockable = false;
            atoneDmg.isDodgeable = false;
            // On expiry, the holder takes BaseEffectNumber + round(spell power × BaseEffectMulti)
            // Nemesis damage that cannot be blocked or dodged. Example: 50 + round(200 × 0.4) =
            // 130.
            atoneDmg.Amount = parentSkill.BaseEffectNumber + Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
            character.damage(atoneDmg);
        };
        return atoneEffect;
    }

    public static EffectData getAtoneFakeEffect(Character caster, Skill parentSkill, string realSin, string fakeSin)
    {
        EffectData atoneEffect = UtilsManager.getGenericSkillEffect(
        new Skill(parentSkill) { Key = fakeSin },
        EffectData.EffectType.Debuff,
        new Dictionary<string, object>() {
            { UtilsManager.OPT_EFF_ISPERMANENT, false },
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
            { UtilsManager.OPT_EFF_ISDISPELABLE, true },
            { UtilsManager.OPT_EFF_ISTACKABLE, false }});
        atoneEffect.OnDispelEffect += (Character character,
                    List<EnemyContainer> currentEnemies,
                    List<Character> currentCharacters,
                    BattleManager battleManager,
                    EffectData effect) =>
        {
            // Dispelling a fake sin instead clears both sins from every party member. Each member
            // then takes the full Atone damage, with a small screen shake per member.
            foreach (var target in battleManager.currentCharacters)
            {
                target.removeAllEffectByKey(realSin, true);
                target.removeAllEffectByKey(fakeSin, true);

                DamageData atoneDmg = new DamageData();
                atoneDmg.element = DamageData.DamageElement.Nemesis;
                atoneDmg.isBlockable = false;
                atoneDmg.isDodgeable = false;
                atoneDmg.Amount = parentSkill.BaseEffectNumber + Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
                target.damage(atoneDmg);
                CameraManager.CamM.screenShakeVertiSmall(0.3f);
            }
        };
        // A fake sin that expires without being dispelled only damages its own holder, by the same
        // formula as the real sin.
        atoneEffect.OnExpire += (Character character,
                EffectData effect,
                BattleManager battleManager) =>
        {
            DamageData atoneDmg = new DamageData();
            atoneDmg.element = DamageData.DamageElement.Nemesis;
            atoneDmg.isBlockable = false;
            atoneDmg.isDodgeable = false;
            atoneDmg.Amount = parentSkill.BaseEffectNumber + Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
            character.damage(atoneDmg);
        };
        return atoneEffect;
    }
    public static void OnCastStart_HolyJustice(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        foreach (var target in targets)
        {
            // Holy Justice is placed inside the target's particle container instead of beside the
            // model. It is then registered in AllCurrentSkillPrefabs for OnCast_HolyJustice.
            GameObject holyJustice = GameObject.Instantiate(
            SDM.HolyJusticePrefab,
            target.characterModel.GetComponent<CharacterManager>().ParticleContainer.transform
            );

            holyJustice.transform.localPosition = new Vector3(
                holyJustice.transform.localPosition.x,
                holyJustice.transform.localPosition.y,
                holyJustice.transform.localPosition.z
            );
            // As with Pyro Hammer, the object is disabled while caster and skill are set, then
            // re-enabled.
            holyJustice.SetActive(false);

            // get component
            holyJustice.GetComponent<HolyJustice>().caster = caster;
            holyJustice.GetComponent<HolyJustice>().skill = parentSkill;
            holyJustice.SetActive(true);

            battleManager.AllCurrentSkillPrefabs.Add(holyJustice);
        }
    }
    public static void OnCast_HolyJustice(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.gameObject.GetComponent<Animator>().SetTrigger("skill_1");
        // A backward walk lets detonated entries be removed during the loop. Only HolyJustice
        // objects are touched.
        for (var i = battleManager.AllCurrentSkillPrefabs.Count - 1; i >= 0; i--)
        {
            var go = battleManager.AllCurrentSkillPrefabs[i];
            if (go.GetComponent<HolyJustice>() != null)
            {
                go.GetComponent<HolyJustice>().detonate();
                battleManager.AllCurrentSkillPrefabs.Remove(go);
            }
        }
    }

    public static void OnCast_BlessingOfLight(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        // animate
        bossContainer.ModelCreated.gameObject.GetComponent<Animator>().SetTrigger("skill_2");
        // do stuffs
        foreach (var container in battleManager.allEnemiesContainers)
        {
            if (container.BossCharacterObj != null)
            {
                container.BossCharacterObj.AddOngoingEffect(getBlessingOfLightEffect(caster, skill));
                break;
            }
        }
    }

    public static EffectData getBlessingOfLightEffect(Character caster, Skill parentSkill)
    {
        // A timed, dispellable buff that does nothing while active. It heals only through
        // OnExpire, so dispelling it before it expires prevents the heal.
        EffectData blessingEffect = UtilsManager.getGenericSkillEffect(
        parentSkill,
        EffectData.EffectType.Buff,
        new Dictionary<string, object>() {
            { UtilsManager.OPT_EFF_ISPERMANENT, false },
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
            { UtilsManager.OPT_EFF_ISDISPELABLE, true },
            { UtilsManager.OPT_EFF_ISTACKABLE, false }});
        blessingEffect.OnExpire += (Character character,
                    EffectData effect,
                    BattleManager battleManager) =>
        {
            // The heal multiplies all three factors. Example: 10 × spell power 100 × 0.05 gives
            // 50. The spell power is read from the caster captured at cast time.
            var heal = Mathf.RoundToInt(parentSkill.BaseEffectNumber * caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);
            character.heal(heal, false, true);
        };
        return blessingEffect;
    }

    public static void OnCast_Judgement(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        // animate
        if (bossContainer != null)
        {
            bossContainer.ModelCreated.gameObject.GetComponent<Animator>().SetTrigger("skill_2");
        }
        // do stuffs
        battleManager.SkillListUIManager.forceSpellincreaseCooldown(skill.BaseEffectNumber);

    }

    public static void OnCast_BreakWeapons(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        // animate
        bossContainer.ModelCreated.gameObject.GetComponent<Animator>().SetTrigger("skill_1");
        // do stuffs
        
        foreach (var target in skill.targets)
        {
            // Each target gets its own effect instance. These effects track stacks, so repeated
            // casts stack the damage penalty.
            target.AddOngoingEffect(getBreakWeakponsEffect(skill));
        }
    }

    public static EffectData getBreakWeakponsEffect(Skill parentSkill)
    {
        EffectData breakEffect = UtilsManager.getGenericSkillEffect(
                parentSkill,
                EffectData.EffectType.Debuff,
                new Dictionary<string, object>() {
            { UtilsManager.OPT_EFF_ISPERMANENT, true },
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, true },
            { UtilsManager.OPT_EFF_ISDISPELABLE, false },
            { UtilsManager.OPT_EFF_ISTACKABLE, true }});
        breakEffect.OnStackChanged += (EffectData effect,
                                    Character character,
                                    BattleManager battleManager,
                                    int oldStack) =>
                {
                    // Restores the penalty for the old stack count, then applies the one for the
                    // current count, so only the difference remains. Example: BaseEffectMulti 0.1
                    // going from 2 to 3 stacks adds 0.2 and subtracts 0.3, a net −0.1.
                    character.damageMulti += oldStack * parentSkill.BaseEffectMulti;
                    character.damageMulti -= effect.currentStack * parentSkill.BaseEffectMulti;
                };
        breakEffect.OnEndEffect += (Character character,
                                    List<EnemyContainer> currentEnemies,
                                    List<Character> currentCharacters,
                                    BattleManager battleManager,
                                    EffectData effect) =>
                {
                    // On end, the penalty for the final stack count is added back in full.
                    character.damageMulti += effect.currentStack * parentSkill.BaseEffectMulti;
                };
        return breakEffect;
    }

    

    public static void OnCast_Stealth(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.gameObject.GetComponent<Animator>().SetTrigger("skill_3");
        // Permanent and non-dispellable. The boss leaves stealth when effects keyed STEALTH are
        // removed, as OnCast_Incapacitate's follow-up does.
        EffectData stealthEffect = UtilsManager.getGenericSkillEffect(
                skill,
                EffectData.EffectType.Buff,
                new Dictionary<string, object>() {
            { UtilsManager.OPT_EFF_ISPERMANENT, true },
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
            { UtilsManager.OPT_EFF_ISDISPELABLE, false },
            { UtilsManager.OPT_EFF_ISTACKABLE, false }
                });
        stealthEffect.OnBeginEffect += (Character character,
                    List<EnemyContainer> currentEnemies,
                    List<Character> currentCharacters,
                    BattleManager battleManagerInput,
                    EffectData effect) =>
        {
            // The context swap uses the bossContainer captured at cast time, not the effect's
            // character. Setting INCAPACITATE's cooldown to 0 makes it ready at once.
            bossContainer.BossObj.Difficulties[0].context.Add("STEALTH");
            bossContainer.BossObj.Difficulties[0].context.Remove("UNSTEALTH");

            foreach (var bossSkill in bossContainer.BossObj.Difficulties[0].SkillListObj)
            {
                if (bossSkill.Key == "INCAPACITATE")
                {
                    bossSkill.cooldownRemaining = 0;
                }
            }

            // shadow vfx
            GameObject vfxStealth = GameObject.Instantiate(SDM.VFX_STEALTH_PREFAB);
            vfxStealth.transform.SetParent(character.characterModel.transform.parent, false);
            UtilsManager.setBossSprites(
            character.characterModel,
            character.BossObj,
            0,
            true);
            // The boss becomes untargetable. Selection is disabled, every container is deselected,
            // and the current enemy container is cleared, so no player action can stay aimed at
            // it.
            character.isSelectable = false;
            battleManagerInput.canSelect = false;
            foreach (var container in battleManagerInput.allEnemiesContainers)
            {
                container.selected = false;
            }
            battleManagerInput.currentEnemyContainer = null;
            character.CastBar.isVisible = false;
            character.canAttack = false;
        };
        stealthEffect.OnEndEffect += (Character character,
                    List<EnemyContainer> currentEnemies,
                    List<Character> currentCharacters,
                    BattleManager battleManagerInput,
                    EffectData effect) =>
        {
            bossContainer.BossObj.Difficulties[0].context.Add("UNSTEALTH");
            bossContainer.BossObj.Difficulties[0].context.Remove("STEALTH");

            // Sprite set 1 replaces the stealth sprites. The cast bar, attacks and selection come
            // back, and the Mid boss is selected again.
            UtilsManager.setBossSprites(
            character.characterModel,
            character.BossObj,
            1,
            true);
            character.CastBar.isVisible = true;
            character.canAttack = true;
            battleManagerInput.canSelect = true;
            battleManagerInput.selectBoss(
                        Boss.Position.Mid);
        };
        caster.AddOngoingEffect(stealthEffect);
    }

    public static void OnCast_Incapacitate(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.gameObject.GetComponent<Animator>().SetTrigger("skill_1");
        List<string> optionalSkills = new List<string>() { "BACK_STAB", "OPEN_VEIN", "DARK_SEAL" };
        // One follow-up skill is picked uniformly from three keys. Its own targeting rules choose
        // the targets, and the stun is applied to those targets.
        var chosenSkillKey = optionalSkills[UnityEngine.Random.Range(0, optionalSkills.Count)];

        var chosenSkill = SDM.getSkillByKey(chosenSkillKey, true);
        var selectedTargets = battleManager.BossSelectTargetsBySkill(chosenSkill, bossContainer);
        var followUpCast = false;
        foreach (var target in selectedTargets)
        {
            // Each stun lasts this skill's duration. It is renamed and re-keyed to INCAPACITATED,
            // so it shows and is found under that name instead of the generic stun.
            var stunnedEffect = OtherGameDataController.GDM.getStunnedEffect(skill.duration);
            stunnedEffect.EffectIcon = skill.Icon;
            stunnedEffect.ParentSkill.SkillName = "Incapacitated";
            stunnedEffect.ParentSkill.Key = "INCAPACITATED";
            // Every stunned target adds this handler. With several targets, the follow-up skill
            // and the removal of STEALTH run only for the first stun that ends.
            stunnedEffect.OnEndEffect += (Character character,
                                    List<EnemyContainer> currentEnemies,
                                    List<Character> currentCharacters,
                                    BattleManager battleManagerInput,
                                    EffectData effect) =>
            {
                // followUpCast is a local shared by all the handlers from this cast. It is set
                // before the follow-up runs, so the follow-up cannot run twice for one cast.
                if (followUpCast)
                {
                    return;
                }
                followUpCast = true;
                caster.removeAllEffectByKey("STEALTH", true);
                // The follow-up skill and target list are the ones chosen at cast time.
                chosenSkill.CastHandler(caster, selectedTargets, chosenSkill, battleManager, bossContainer, 0f);
                
            };
            target.AddOngoingEffect(stunnedEffect);
        }
    }

    public static void OnCast_BackStab(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.gameObject.GetComponent<Animator>().SetTrigger("skill_2");
        Debug.Log("OnCast_BackStab");
        Debug.Log(targets.Count);
        foreach (var target in targets)
        {
            DamageData backStabDmg = new DamageData();
            backStabDmg.isBlockable = false;
            backStabDmg.isDodgeable = false;
            backStabDmg.element = DamageData.DamageElement.Physical;
            // Back Stab has no flat base. Damage is round(spell power × BaseEffectMulti). Example:
            // 120 × 1.5 = 180, physical and unblockable.
            backStabDmg.Amount = Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * skill.BaseEffectMulti);
            target.damage(backStabDmg);
        }
    }
    public static void OnCast_OpenVein(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.gameObject.GetComponent<Animator>().SetTrigger("skill_3");
        Debug.Log("OnCast_OpenVein");
        Debug.Log(targets.Count);
        foreach (var target in targets)
        {
            // bleed dmg based on player spell power
            target.AddOngoingEffect(getBleedEffect(skill, 0, skill.BaseEffectMulti, skill.duration, caster, target, false, false));
            // silence
            target.AddOngoingEffect(getSilenceEffect(skill.duration / 2.0f, false));
        }
    }

    public static void OnCast_DarkSeal(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        
        bossContainer.ModelCreated.gameObject.GetComponent<Animator>().SetTrigger("skill_3");
        foreach (var target in targets)
        {
            // A new effect is built for each target, so each one captures and restores its own
            // change to healReceivePercent.
            EffectData sealEffect = UtilsManager.getGenericSkillEffect(
                    skill,
                    EffectData.EffectType.Debuff,
                    new Dictionary<string, object>() {
                { UtilsManager.OPT_EFF_ISPERMANENT, false },
                { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
                { UtilsManager.OPT_EFF_ISDISPELABLE, true },
                { UtilsManager.OPT_EFF_ISTACKABLE, false }
                    });
            sealEffect.OnBeginEffect += (Character character,
                        List<EnemyContainer> currentEnemies,
                        List<Character> currentCharacters,
                        BattleManager battleManagerInput,
                        EffectData effect) =>
            {
                // Lowers received healing by BaseEffectMulti while active. Example: 0.5 subtracts
                // 0.5, and OnEndEffect adds the same amount back.
                character.healReceivePercent -= skill.BaseEffectMulti;
            };
            sealEffect.OnEndEffect += (Character character,
                        List<EnemyContainer> currentEnemies,
                        List<Character> currentCharacters,
                        BattleManager battleManagerInput,
                        EffectData effect) =>
            {
                character.healReceivePercent += skill.BaseEffectMulti;
            };
            target.AddOngoingEffect(sealEffect);
        }
    }

    public static void OnCast_FlurryOfBlows(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer)
    {
        bossContainer.ModelCreated.gameObject.GetComponent<Animator>().SetTrigger("skill_1");
        foreach (var target in skill.targets)
        {
            DamageData dmgData = new DamageData();
            // Total damage is truncated by the int cast. Example: 50 + (int)(100 × 0.3) = 80.
            dmgData.Amount = skill.BaseEffectNumber + (int)(bossContainer.BossCharacterObj.getPlayerSpellPowerValue() * skill.BaseEffectMulti);
            dmgData.DamageSource = bossContainer.BossCharacterObj;
            dmgData.element = DamageData.DamageElement.Physical;
            // Integer division splits the total over four ticks, so any remainder is dropped.
            // Example: 83 gives 20 per tick, 80 in total.
            dmgData.Amount = dmgData.Amount / 4; // hit 4 times
            // Each target gets its own coroutine, which deals four ticks 0.09 seconds apart with
            // the punch sound and slash VFX.
            battleManager.StartCoroutine(target.animateMultiDamageTick(dmgData, 4, 0.09f, "ENEMY_IMPACT_PUNCH_TWO_SMALL", SpriteManager.SPM.VFX_COMMON_PHYSICAL_IMPACT_SLASH));
        }
    }


}
