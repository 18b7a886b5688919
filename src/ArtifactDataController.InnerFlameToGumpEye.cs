/*
 * Builds the battle effects and event handlers for a set of artifacts, as one part of
 * ArtifactDataController. Factory methods return EffectData objects whose OnUpdate, OnTick,
 * OnStackChanged, OnBeginEffect and OnEndEffect delegates capture local variables such as a
 * duration counter or a list of affected characters, so every returned effect keeps its own state.
 * Handlers named OnEngage, OnBattleProc, OnCrit, OnAttack, OnCast, OnEffectEnd and OnEquip check
 * their conditions and then attach those effects to party members or bosses, or change global
 * values held on OtherGameDataController. Several effects hand off to one another: the Triune
 * Stone effects cycle fire, ice and lightning; Crave stacks into Blood Lust; and the end of Voodoo
 * Magic starts a cooldown that adds it back. Tuning numbers come from static fields of the class.
 */
using System.Collections.Generic;
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class ArtifactDataController : MonoBehaviour{

    #region ARTIFACT_VFUNC
    //PASSIVES
    public EffectData getInnerFlameEffect(Artifact artifact) {
        // Builds the Inner Flame passive, an unremovable, non-stackable buff whose timer restarts
        // instead of running out. Its tick handler reads the party from the BattleManager it is
        // given on each update, so it also reaches characters who join after the effect is
        // attached. Unlike the static factories below, this is an instance method.
        EffectData InnerFlameEffect = new EffectData();
        InnerFlameEffect.ParentSkill = new Skill { SkillName = "Inner Flame", Key = "INNER_FLAME", Icon = artifact.Icon };
        InnerFlameEffect.isDispelable = false;
        InnerFlameEffect.isStackable = false;
        InnerFlameEffect.type = EffectData.EffectType.Buff;
        InnerFlameEffect.EffectIcon = artifact.Icon;

        //TICK VARS
        var maxDuration = 9999f;
        // Because the countdown starts on a whole number, the first update already crosses an
        // integer boundary. With 9999 and a deltaTime of 0.016 the value drops to 9998.984, its
        // floor falls from 9999 to 9998, and the first tick happens at once.
        var duration = maxDuration;
        var buffedCharacters = new List<Character>();

        InnerFlameEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManagerInput, EffectData effect) {
            // A tick is counted when the floor of the remaining time drops during this update.
            // With 9997.2 and a deltaTime of 0.5 the value becomes 9996.7, the floor moves from
            // 9997 to 9996, and one tick runs. A single large deltaTime that crosses two
            // boundaries still gives only one tick.
            var preTickInt = Mathf.FloorToInt(duration);
            duration -= deltaTime;

            // Each tick lowers every party member's resistances and raises their heal-receive
            // percent again, so the shift grows each second; the end of this effect reverts the
            // whole shift.
            if (Mathf.FloorToInt(duration) < preTickInt) {
                foreach(Character c in battleManagerInput.currentCharacters) {
                    // A character is added once per tick, so the same character can appear many
                    // times. OnEndEffect walks this list entry by entry, so each tick's change is
                    // undone once. After three ticks a character appears three times, and its
                    // FireResist is lowered by three times InnerFlameRes and raised back three
                    // times.
                    buffedCharacters.Add(c);
                    c.FireResist -= InnerFlameRes;
                    c.IceResist -= InnerFlameRes;
                    c.LightningResist -= InnerFlameRes;
                    c.healReceivePercent += InnerFlameHealingReceive / 100;
                }
            }

            // This handler never removes the effect. Reaching zero only restarts the countdown, so
            // ticks continue for as long as the effect stays attached.
            if (duration <= 0f)
            {
                duration = maxDuration;
            }

        };


        InnerFlameEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect) {
        };

        // This undoes exactly what the tick loop recorded, including characters who are no longer
        // in currentCharacters. Clearing the list afterwards stops a second end call from
        // reverting the same shifts again.
        InnerFlameEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect) {
            foreach(Character c in buffedCharacters) {
                c.FireResist += InnerFlameRes;
                c.IceResist += InnerFlameRes;
                c.LightningResist += InnerFlameRes;
                c.healReceivePercent -= InnerFlameHealingReceive / 100;
            }
            buffedCharacters.Clear();
        };

        return InnerFlameEffect;
    }

    /// <summary>
    /// Builds a stackable, undispellable fire burn. Each tick deals a fixed share of the triggering
    /// hit's damage. The length of the countdown comes from HellsEdgeBurnDuration, not from
    /// baseDuration. The effect removes itself when the countdown runs out.
    /// </summary>
    public static EffectData getHellsEdgeEffect(DamageData baseDmgData, float baseDuration)
    {
        EffectData HellsEdgeEffect = new EffectData();
        HellsEdgeEffect.ParentSkill = new Skill { SkillName = "Hell's Edge", Key = "HELLS_EDGE", Icon = ADM.HellsEdgeIcon };
        HellsEdgeEffect.isDispelable = false;
        HellsEdgeEffect.isStackable = true;
        HellsEdgeEffect.type = EffectData.EffectType.Debuff;
        HellsEdgeEffect.EffectIcon = HellsEdgeEffect.ParentSkill.Icon;

        //TICK VARS
        var Maxduration = HellsEdgeBurnDuration;
        var duration = Maxduration;


        HellsEdgeEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) {

            var preTickInt = Mathf.FloorToInt(duration);
            duration -= deltaTime;

            if (statusIcon)
            {

                Image image = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                // The overlay fill is 1 minus the fraction of time left, so it rises from 0 toward
                // 1 as the effect runs out. With a maximum of 4 and 1 second left, |0.25 - 1|
                // gives 0.75.
                image.fillAmount = Mathf.Abs((duration / Maxduration) - 1);
            }

            if (Mathf.FloorToInt(duration) < preTickInt)
            {
                DamageData dmgData = new DamageData();
                dmgData.isBlockable = false;
                dmgData.isDodgeable = false;
                dmgData.element = DamageData.DamageElement.Fire;
                // HellsEdgeBurnAmount is treated as a percentage of the stored hit. A 250-damage
                // hit with a burn amount of 10 gives 25 per tick after rounding.
                dmgData.Amount = Mathf.RoundToInt((baseDmgData.Amount * HellsEdgeBurnAmount / 100f));

                List<DamageData> dList = new List<DamageData>();
                dList.Add(dmgData);

                // The burn is marked unblockable and undodgeable, and it goes through the shared
                // list-based damage routine rather than character.damage.
                OtherGameDataController.damageCharacterByListOfDamageData(character, dList, true);
            }

            // The tick check runs before the removal check, so the update that takes the timer to
            // zero or below still deals its final burn before the effect is detached.
            if (duration <= 0f)
            {
                character.RemoveOngoingEffect(HellsEdgeEffect);
            }

        };


        HellsEdgeEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
        };

        HellsEdgeEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
        };

        return HellsEdgeEffect;
    }

    //ON ENGAGE ARTIFACTS
    public static void OnEngage_FallenFlames(List<Character> characters, Artifact artifact, BattleManager battleManager)
    {
        // Divine copies of the artifact swap both percentages for their divine values. The choice
        // is made once, at engage time, and captured by the tick delegate.
        float dmgAll = artifact.isDivine ? fallendFlamesDmgAllDivine : fallendFlamesDmgAll;
        float dmgSelf = artifact.isDivine ? fallendFlamesDmgSelfDivine : fallendFlamesDmgSelf;

        Skill curSkill = new Skill { SkillName = "Fallen Flames", Key = "FALLEN_FLAMES", Icon = artifact.Icon };

        // The generic helper builds a permanent damage-over-time effect that cannot be dispelled
        // or stacked. It decides when OnTick fires, since this code adds no countdown of its own.
        EffectData fallenFlamesEffect = UtilsManager.getGenericSkillEffect(curSkill, EffectData.EffectType.DamageOverTime, new Dictionary<string, System.Object>
        {
            { UtilsManager.OPT_EFF_ISPERMANENT, true },
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, true },
            { UtilsManager.OPT_EFF_ISDISPELABLE, false },
            { UtilsManager.OPT_EFF_ISTACKABLE, false }
        });

        fallenFlamesEffect.OnTick += delegate (Character character, EffectData effect, BattleManager battleManagerInput)
        {
            DamageData dmgData = new DamageData();
            dmgData.element = DamageData.DamageElement.Fire;
            dmgData.isDodgeable = false;
            dmgData.isBlockable = false;
            dmgData.DamageSource = null;
            dmgData.associatedSkillKey = artifact.Key;

            //DAMAGE SELF
            dmgData.Amount = Mathf.RoundToInt(character.maxHealth * (dmgSelf / 100));
            // Self damage is a percentage of the carrier's maximum health. With 2000 maxHealth and
            // dmgSelf of 1.5, each tick costs 30. DamageSource is left null here.
            character.damage(dmgData);

            //DAMAGE ALL BOSSES
            foreach (var enemy in battleManager.allEnemiesContainers)
            {

                if (enemy.BossCharacterObj != null)
                {
                    DamageData dmgData2 = new DamageData();
                    dmgData2.element = DamageData.DamageElement.Fire;
                    dmgData2.isDodgeable = false;
                    dmgData2.isBlockable = false;
                    dmgData2.DamageSource = battleManager.Tank;
                    dmgData2.associatedSkillKey = artifact.Key;
                    // The boss damage scales with the ticking character's maxHealth, not the
                    // boss's, and it is credited to the Tank as source. With 2000 maxHealth and
                    // dmgAll of 5, each boss takes 100 per tick.
                    dmgData2.Amount = Mathf.RoundToInt(character.maxHealth * (dmgAll / 100));

                    enemy.BossCharacterObj.damage(dmgData2);
                }
            }

        };
        // Only the Tank carries the effect. The boss loop reads the battleManager captured at
        // engage time, not the battleManagerInput passed to each tick.
        battleManager.Tank.AddOngoingEffect(fallenFlamesEffect);
    }

    /// <summary>
    /// This is the enemy-side version of Fallen Flames. It is attached to the boss found by the key
    /// MIRROR_TANK, and each tick burns that boss and every current party member. It reads the
    /// non-divine values whatever artifact.isDivine holds.
    /// </summary>
    public static void OnEnemyEngage_FallenFlames(Artifact artifact, BattleManager battleManager)
    {
        float dmgAll = fallendFlamesDmgAll/100;
        float dmgSelf = fallendFlamesDmgSelf;

        Skill curSkill = new Skill { SkillName = "Fallen Flames", Key = "FALLEN_FLAMES", Icon = artifact.Icon };

        EffectData fallenFlamesEffect = UtilsManager.getGenericSkillEffect(curSkill, EffectData.EffectType.DamageOverTime, new Dictionary<string, System.Object>
        {
            { UtilsManager.OPT_EFF_ISPERMANENT, true },
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, true },
            { UtilsManager.OPT_EFF_ISDISPELABLE, false },
            { UtilsManager.OPT_EFF_ISTACKABLE, false }
        });

        fallenFlamesEffect.OnTick += delegate (Character character, EffectData effect, BattleManager battleManagerInput)
        {
            DamageData dmgData = new DamageData();
            dmgData.element = DamageData.DamageElement.Fire;
            dmgData.isDodgeable = false;
            dmgData.isBlockable = false;
            dmgData.DamageSource = null;
            dmgData.associatedSkillKey = artifact.Key;

            //DAMAGE SELF
            dmgData.Amount = Mathf.RoundToInt(character.maxHealth * (dmgSelf / 100));
            character.damage(dmgData);

            //DAMAGE ALLI CHARACTERs
            foreach (var currChar in battleManager.currentCharacters)
            {

                DamageData dmgData2 = new DamageData();
                dmgData2.element = DamageData.DamageElement.Fire;
                dmgData2.isDodgeable = false;
                dmgData2.isBlockable = false;
                dmgData2.DamageSource = character;
                dmgData2.associatedSkillKey = artifact.Key;
                // dmgAll was already divided by 100 above and is divided again here. With
                // fallendFlamesDmgAll of 5 and a boss maxHealth of 100000, each party member takes
                // RoundToInt(100000 * 0.0005) = 50.
                dmgData2.Amount = Mathf.RoundToInt(character.maxHealth * (dmgAll / 100));

                currChar.damage(dmgData2);
            }
        };
        // If no container matches MIRROR_TANK, nothing is attached and the effect object is
        // dropped. The lookup is made a second time for the call below.
        if (battleManager.getEnemyContaineByBossKey("MIRROR_TANK") != null)
        battleManager.getEnemyContaineByBossKey("MIRROR_TANK").BossCharacterObj.AddOngoingEffect(fallenFlamesEffect);
    }


    public static void OnBattleProc_Remorse(List<Character> characters, Character character, List<Character> targets, Artifact artifact, BattleManager battleManager)
    {
       // The cooldown restarts before the talent check, so the proc is used up even when the early
       // return below skips the rest.
       artifact.procCooldownRemaining = artifact.procCooldown;

            // Decay Aura is only spread if the player has at least one level in the DECAY_AURA
            // talent.
            if(PlayerDataController.PDM.getTalentCurrentLevel("DECAY_AURA") <= 0)
        {
            return;
        }
        battleManager.spawnArtifactVFX(artifact, null);
        foreach (var enemy in battleManager.allEnemiesContainers)
        {

            if (enemy.BossCharacterObj != null)
            {
                // A new Decay Aura effect is built for each boss, so no two bosses share one
                // effect instance and its captured state.
                enemy.BossCharacterObj.AddOngoingEffect(TalentDataController.getDecayAuraEffect(TalentDataController.TDM.FindTalentByKey("DECAY_AURA")));
            }
        }

    }

    public static void OnCrit_FireEmblem(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManagerInput, DamageData damageData)
    {
        // Only a fire-element crit by a non-enemy healer triggers the emblem. Any other attacker,
        // class or element returns before the visual effect is spawned.
        if (attacker.isEnemy) { return; }
        if (attacker.characterType != OtherGameDataController.CharacterType.Healer) { return; }
        if (damageData.element != DamageData.DamageElement.Fire) { return; }

        battleManagerInput.spawnArtifactVFX(artifact, null);

        EffectData FireEmblemEffect = new EffectData();
        FireEmblemEffect.ParentSkill = new Skill { SkillName = "Fire Emblem", Key = "FIRE_EMBLEM", Icon = ADM.FireEmblemIcon };
        FireEmblemEffect.isDispelable = false;
        FireEmblemEffect.isStackable = false;
        FireEmblemEffect.type = EffectData.EffectType.Debuff;
        FireEmblemEffect.EffectIcon = FireEmblemEffect.ParentSkill.Icon;
        var maxDuration = FireEmblemDuration;

        var duration = maxDuration;


        // This countdown has no tick logic. It only drives the overlay and removes the debuff once
        // the time is used up.
        FireEmblemEffect.OnUpdate += delegate (Character character, float deltaTime,GameObject statusIcon, BattleManager battleManager, EffectData effect)
        {
            if (statusIcon)
            {
                Image image = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                // The fill is computed before the time is subtracted, so the overlay trails the
                // real remaining time by one frame.
                image.fillAmount = Mathf.Abs((duration / maxDuration) - 1);
            }

            duration -= deltaTime;
            if (duration <= 0f)
            {
                character.RemoveOngoingEffect(FireEmblemEffect);
            }

        };
        FireEmblemEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // The resistance drop is applied once when the effect begins and added back when it
            // ends. Because the effect is not stackable, repeated crits do not lower it further.
            character.FireResist -= FireEmblemRes;
        };
        FireEmblemEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.FireResist += FireEmblemRes;
        };
        target.AddOngoingEffect(FireEmblemEffect);
    }

    /// <summary>
    /// Gives each boss the first stage of the Triune Stone cycle. The fire stage's end handler
    /// starts the ice stage, ice starts lightning, and lightning starts fire again, so a boss keeps
    /// one of the three debuffs after another.
    /// </summary>
    public static void OnEngage_TriuneStone(List<Character> characters, Artifact artifact, BattleManager battleManager)
    {
        foreach (EnemyContainer e in battleManager.allEnemiesContainers)
        {
            if (e.BossCharacterObj != null)
            {
                e.BossCharacterObj.AddOngoingEffect(getTriuneStoneFireEffect());
            }
        }
    }

    public static EffectData getTriuneStoneFireEffect()
    {
        EffectData TriuneStoneEffect = new EffectData();
        // The fire stage lowers FireResist for TriuneStoneDuration seconds. preTickInt in the
        // update below is computed but not used for ticks.
        TriuneStoneEffect.ParentSkill = new Skill { SkillName = "Triune Stone Fire", Key = "TRIUNE_STONE_FIRE", Icon = OtherGameDataController.GDM.fireElementTexture };
        TriuneStoneEffect.isDispelable = false;
        TriuneStoneEffect.isStackable = false;
        TriuneStoneEffect.type = EffectData.EffectType.Debuff; 
        TriuneStoneEffect.EffectIcon = TriuneStoneEffect.ParentSkill.Icon;

        //TICK VARS
        var Maxduration = TriuneStoneDuration;
        var duration = Maxduration;

        TriuneStoneEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) {

            var preTickInt = Mathf.FloorToInt(duration);
            duration -= deltaTime;

            if (statusIcon)
            {
                Image image = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                image.fillAmount = Mathf.Abs((duration / Maxduration) - 1);
            }

            if (duration <= 0f)
            {
                character.RemoveOngoingEffect(TriuneStoneEffect);
            }


        };


        TriuneStoneEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            // TriuneStoneDmg is scaled by 100 before it is taken off the resistance. A value of
            // 0.15 removes 15 FireResist.
            character.FireResist -= TriuneStoneDmg * 100;
        };

        TriuneStoneEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            character.FireResist += TriuneStoneDmg * 100;
            // The next stage is added from inside the end handler, so each removal starts the
            // following element's debuff straight away.
            character.AddOngoingEffect(getTriuneStoneIceEffect());
        };


        return TriuneStoneEffect;


    }

    public static EffectData getTriuneStoneIceEffect()
    {
        EffectData TriuneStoneEffect = new EffectData();
        // The ice stage mirrors the fire stage but acts on IceResist, and it hands off to the
        // lightning stage when it ends.
        TriuneStoneEffect.ParentSkill = new Skill { SkillName = "Triune Stone Ice", Key = "TRIUNE_STONE_ICE", Icon = OtherGameDataController.GDM.iceElementTexture };
        TriuneStoneEffect.isDispelable = false;
        TriuneStoneEffect.isStackable = false;
        TriuneStoneEffect.type = EffectData.EffectType.Debuff;
        TriuneStoneEffect.EffectIcon = TriuneStoneEffect.ParentSkill.Icon;

        //TICK VARS
        var Maxduration = TriuneStoneDuration;
        var duration = Maxduration;

        TriuneStoneEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) {

            var preTickInt = Mathf.FloorToInt(duration);
            duration -= deltaTime;

            if (statusIcon)
            {
                Image image = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                image.fillAmount = Mathf.Abs((duration / Maxduration) - 1);
            }

            if (duration <= 0f)
            {
                character.RemoveOngoingEffect(TriuneStoneEffect);
            }


        };


        TriuneStoneEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            character.IceResist -= TriuneStoneDmg * 100;
        };

        TriuneStoneEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            character.IceResist += TriuneStoneDmg * 100;
            // Hands the cycle on to the lightning stage.
            character.AddOngoingEffect(getTriuneStoneLightningEffect());
        };


        return TriuneStoneEffect;


    }

    public static EffectData getTriuneStoneLightningEffect()
    {
        EffectData TriuneStoneEffect = new EffectData();
        // The lightning stage acts on LightningResist and closes the loop by adding a new fire
        // stage when it ends.
        TriuneStoneEffect.ParentSkill = new Skill { SkillName = "Triune Stone Lightning", Key = "TRIUNE_STONE_LIGHTNING", Icon = OtherGameDataController.GDM.lightningElementTexture };
        TriuneStoneEffect.isDispelable = false;
        TriuneStoneEffect.isStackable = false;
        TriuneStoneEffect.type = EffectData.EffectType.Debuff;
        TriuneStoneEffect.EffectIcon = TriuneStoneEffect.ParentSkill.Icon;

        //TICK VARS
        var Maxduration = TriuneStoneDuration;
        var duration = Maxduration;

        TriuneStoneEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) {

            var preTickInt = Mathf.FloorToInt(duration);
            duration -= deltaTime;

            if (statusIcon)
            {
                Image image = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                image.fillAmount = Mathf.Abs((duration / Maxduration) - 1);
            }

            if (duration <= 0f)
            {
                character.RemoveOngoingEffect(TriuneStoneEffect);
            }


        };


        TriuneStoneEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            character.LightningResist -= TriuneStoneDmg * 100;
        };

        TriuneStoneEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            character.LightningResist += TriuneStoneDmg * 100;
            character.AddOngoingEffect(getTriuneStoneFireEffect());
        };


        return TriuneStoneEffect;


    }

    //ON HIT ARTIFACT
    public static void OnAttack_Leech (List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData) {
        if (attacker.isEnemy)
        {
            return;

        }
        // Every attack by a party member adds one Crave application. The stack tracking set in
        // getCraveEffect counts these applications toward Blood Lust.
        attacker.AddOngoingEffect(getCraveEffect(artifact));
    }

    /// <summary>
    /// Builds the permanent, stackable Crave status. Its duration is taken from LEECH_DURATION, and
    /// its stacks are watched by OnStackChanged.
    /// </summary>
    public static EffectData getCraveEffect(Artifact artifact)
    {
        Skill crave = new Skill { SkillName = "Crave", Key = "CRAVE", Icon = artifact.Icon, duration = LEECH_DURATION };

        Dictionary<string, System.Object> optionalValues = new Dictionary<string, System.Object>();
        optionalValues.Add(UtilsManager.OPT_EFF_ISPERMANENT, true);
        optionalValues.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
        optionalValues.Add(UtilsManager.OPT_EFF_ISTACKABLE, true);
        optionalValues.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, true);
        EffectData craveEffect = UtilsManager.getGenericSkillEffect(crave, EffectData.EffectType.StatusEffect, optionalValues);
      
        craveEffect.OnStackChanged += delegate (EffectData effect, Character character, BattleManager battleManager, int oldNumOfStacks)
        {
            // When the count reaches LEECH_TRIGGER_STACK, for example the 5th hit with a trigger
            // of 5, Blood Lust is added and every CRAVE effect is removed. Counting then starts
            // again from the next hit.
            if (effect.currentStack >= LEECH_TRIGGER_STACK)
            {
                character.AddOngoingEffect(getBloodLustEffect());
                // Crave is removed by key rather than by this instance, which clears every Crave
                // application on the character.
                character.removeAllEffectByKey("CRAVE");
            }
        };

        return craveEffect;
    }

    /// <summary>
    /// Builds Blood Lust, a non-permanent, non-stackable status whose Skill duration is
    /// LEECH_DURATION. Its only effect is the physical damage bonus applied in the begin and end
    /// handlers.
    /// </summary>
    public static EffectData getBloodLustEffect()
    {
        Skill crave = new Skill { SkillName = "Blood Lust", Key = "BLOOD_LUST", Icon = ADM.BloodLustIcon, duration = LEECH_DURATION };

        Dictionary<string, System.Object> optionalValues = new Dictionary<string, System.Object>();
        optionalValues.Add(UtilsManager.OPT_EFF_ISPERMANENT, false);
        optionalValues.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
        optionalValues.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
        optionalValues.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
        EffectData bloodLustEffect = UtilsManager.getGenericSkillEffect(crave, EffectData.EffectType.StatusEffect, optionalValues);

        bloodLustEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // LEECH_BASE_PHYS_DMG is a percentage. A value of 25 adds 0.25 to the multiplier, and
            // the end handler takes away the same amount.
            character.basePhsyicalDmgMulti += LEECH_BASE_PHYS_DMG / 100;
        };
        bloodLustEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            character.basePhsyicalDmgMulti -= LEECH_BASE_PHYS_DMG / 100;
        };

        return bloodLustEffect;
    }

    //ON EFFECT END TARGET
    public static void OnEffectEnd_VoodooTotem (Character characterInput, EffectData effectInput, Artifact artifact, BattleManager battleManagerInpu)
    {
        // Only the end of an effect keyed VOODOO_MAGIC starts the cooldown. The end of any other
        // effect returns without doing anything.
        if(effectInput.ParentSkill.Key == "VOODOO_MAGIC")
        {
            // The cooldown is only started while the battle is engaged, at least one boss is still
            // alive and the player has not lost. This stops the loop from re-arming Voodoo Magic
            // after the fight is over.
            if(!battleManagerInpu.allBossDefeated() && battleManagerInpu.engaged && !battleManagerInpu.playerDefeated)
            {
                battleManagerInpu.spawnArtifactVFX(artifact, characterInput);
                //effect
                EffectData VoodooEffect = new EffectData();
                VoodooEffect.ParentSkill = new Skill { SkillName = "Voodoo Magic Used", Key = "VOODOO_MAGIC_COOLDOWN", Icon = ADM.VoodooTotemIcon };
                VoodooEffect.isDispelable = false;
                VoodooEffect.isStackable = false;
                VoodooEffect.type = EffectData.EffectType.Buff;
                // The cooldown buff shows the icon of the Voodoo Magic effect that just ended, not
                // the totem icon set on its Skill.
                VoodooEffect.EffectIcon = effectInput.ParentSkill.Icon;
                float maxDuration = VoodooCooldown;
                float duration = VoodooCooldown;


                VoodooEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
                {

                    duration -= deltaTime;
                    if (statusIcon)
                    {
                        Image image = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                        image.fillAmount = Mathf.Abs((duration / maxDuration) - 1);
                    }
                    if (duration <= 0f)
                    {
                        character.RemoveOngoingEffect(VoodooEffect);
                        // When the VoodooCooldown countdown runs out, the cooldown buff removes
                        // itself and a new Voodoo Magic effect is added. That effect's end brings
                        // control back into this handler, so the cycle repeats while the battle
                        // continues.
                        character.AddOngoingEffect(TalentDataController.getVoodooEffect("Voodoo Magic", TalentDataController.TDM.VoodooMagicIcon));
                    }

                };
                VoodooEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
                {
                };

                VoodooEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
                };
                characterInput.AddOngoingEffect(VoodooEffect);
            }

        }
        return;
    }

    //ADD CURRENT BONUS ARTIFACT
    public static void OnAddCurrentBonus_ElementalGreatstaff(Artifact artifact, int quality, ArtifactSaveInfo saveInfo)
    {
        // Invested talent points per class decide each element's bonus: druid points go to ice,
        // occultist points to fire and priest points to lightning. Each bonus is added to both the
        // healer and the berzerker base values.
        int druidPoints = PlayerDataController.PDM.getTotalPointsInvested(Talent.ClassType.Druid);
        int priestPoints = PlayerDataController.PDM.getTotalPointsInvested(Talent.ClassType.Priest);
        int occultistPoints = PlayerDataController.PDM.getTotalPointsInvested(Talent.ClassType.Occultist);
        // The bonus adds to the global values on every call. With 12 druid points and an
        // ElementalGreatstaffInv of 0.5, each call adds 6 to the ice damage of both classes.
        OtherGameDataController.baseIceDamageHealer += (druidPoints * ElementalGreatstaffInv);
        OtherGameDataController.baseFireDamageHealer += (occultistPoints * ElementalGreatstaffInv);
        OtherGameDataController.baseLightningDamageHealer += (priestPoints * ElementalGreatstaffInv);
        OtherGameDataController.baseIceDamageBerzerker += (druidPoints * ElementalGreatstaffInv);
        OtherGameDataController.baseFireDamageBerzerker += (occultistPoints * ElementalGreatstaffInv);
        OtherGameDataController.baseLightningDamageBerzerker += (priestPoints * ElementalGreatstaffInv);
    }

    public static void OnEquip_Insanity(Artifact artifact, int quality, ArtifactSaveInfo saveInfo)
    {
        // Takes 100 off the healer's global mana-regeneration multiplier whenever this equip
        // handler runs.
        OtherGameDataController.healerManaRegenPSMulti -= 100;
        
    }

    public static void OnEquip_NightKiss(Artifact artifact, int quality, ArtifactSaveInfo saveInfo)
    {
        // Divine copies reduce RapidShotBonusDamage by their own amount. Either way, the value is
        // subtracted from the shared global on each call.
        float tgtDmg = artifact.isDivine ? NightKissDivineBaseDmgReduction : NightKissBaseDmgReduction;
        OtherGameDataController.RapidShotBonusDamage -= tgtDmg;
    }


    //ON CAST ARTIFACT
    public static void OnCast_ManaCrystal(List<Character> characters, Artifact artifact, Character character, List<Character> targets, Skill skill, BattleManager battleManager)
    {
        // Continues only when Random.value is at least 0.9, which gives roughly a one-in-ten
        // chance per cast to add 5 mana.
        if (UnityEngine.Random.value < .9) { return; }
        battleManager.ManaManager.addMana(5);
        return;
    }

    public static void OnAttack_SkeletonSword(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
    {
        // The bleed damage is chosen from the divine or base value before the class check, so the
        // check only decides whether it is used.
        int tgtDmg = artifact.isDivine ? SKSwordBleedBaseDmg_DIVINE : SKSwordBleedBaseDmg;
        if (attacker.characterType == OtherGameDataController.CharacterType.Berzerker || attacker.characterType == OtherGameDataController.CharacterType.ROGUE_BERZERKER)
        {
            // Only berzerker-type attackers can trigger this. A roll below 0.6 returns, so about
            // 40 percent of their attacks apply the bleed.
            if (UnityEngine.Random.value < .6) { return; }
            battleManager.spawnArtifactVFX(artifact, null);
            // The bleed lasts 5 seconds.
            target.AddOngoingEffect(getBleedEffect(tgtDmg, 5));
        }
    }


    /// <summary>
    /// Builds a non-stackable physical bleed. It deals baseDmg on each whole-second boundary the
    /// countdown crosses, then removes itself once the timer runs out.
    /// </summary>
    public static EffectData getBleedEffect(int baseDmg, float baseDuration)
    {
        EffectData bleedEffect = new EffectData();
        bleedEffect.ParentSkill = new Skill { SkillName = "Bleed", Key = "BLEED", Icon = ADM.BleedIcon };
        bleedEffect.isDispelable = false;
        bleedEffect.isStackable = false;
        bleedEffect.type = EffectData.EffectType.Debuff;
        bleedEffect.EffectIcon = bleedEffect.ParentSkill.Icon;

        //TICK VARS
        var Maxduration = baseDuration;
        var duration = Maxduration;


        bleedEffect.OnUpdate += delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) {

            var preTickInt = Mathf.FloorToInt(duration);
            duration -= deltaTime;

            if (statusIcon)
            {
                Image image = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                image.fillAmount = Mathf.Abs((duration / Maxduration) - 1);
            }

            // With a 5-second start and small frame steps, ticks happen when the floor drops to 4,
            // 3, 2, 1, 0 and -1. That gives six hits, the first on the very first update. Only
            // five hits land if the countdown stops exactly on 0.
            if (Mathf.FloorToInt(duration) < preTickInt)
            {
                DamageData tmpDmg = new DamageData();
                tmpDmg.isBlockable = false;
                tmpDmg.isDodgeable = false;
                tmpDmg.element = DamageData.DamageElement.Physical;
                tmpDmg.Amount = baseDmg;

                List < DamageData > dList = new List<DamageData>();
                dList.Add(tmpDmg);

                OtherGameDataController.damageCharacterByListOfDamageData(character, dList, true);
            }

            // Removal comes after the tick check, so the frame that takes the countdown to zero or
            // below can still deal a last tick.
            if (duration <= 0f)
            {
                character.RemoveOngoingEffect(bleedEffect);
            }

        };


        bleedEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
        };

        bleedEffect.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
        };

        return bleedEffect;
    }


    public static void OnAttack_StormBringer(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageDataInput)
    {
        int tgtDmg = artifact.isDivine ? stormBringerLightningDmg_DIVINE : stormBringerLightningDmg;
        if (attacker.characterType == OtherGameDataController.CharacterType.Berzerker)
        {
            // Only the Berzerker class qualifies, not ROGUE_BERZERKER. A roll below 0.8 returns,
            // so about one attack in five triggers the strike.
            if (UnityEngine.Random.value < .8) { return; }
            battleManager.spawnArtifactVFX(artifact, null);
            DamageData dmgD = new DamageData();
            dmgD.Amount = Mathf.RoundToInt(tgtDmg);
            dmgD.DamageSource = battleManager.Tank;
            dmgD.Type = DamageData.DamageType.Skill;
            dmgD.element = DamageData.DamageElement.Lightning;
            // The lightning strike hits the currently selected enemy container's boss, whichever
            // target the triggering attack had, and it is credited to the Tank. If no enemy is
            // selected, nothing is dealt.
            if (battleManager.getSelectedEnemyContainer() != null) { battleManager.getSelectedEnemyContainer().BossCharacterObj.damage(dmgD); }
        }
    }

    /// <summary>
    /// The proc cooldown is restarted first. Then every container that has a boss gets its own Gump
    /// Eye effect, built by OtherGameDataController.
    /// </summary>
    public static void OnBattleProc_GumpEye(List<Character> characters, Character character, List<Character> targets, Artifact artifact, BattleManager battleManager)
    {
        artifact.procCooldownRemaining = artifact.procCooldown;
        battleManager.spawnArtifactVFX(artifact, null);
        foreach (var enemy in battleManager.allEnemiesContainers)
        {

            if (enemy.BossCharacterObj != null)
            {
                enemy.BossCharacterObj.AddOngoingEffect(OtherGameDataController.GDM.getGumpEyeEffect());
            }
        }

    }

    #endregion

}
