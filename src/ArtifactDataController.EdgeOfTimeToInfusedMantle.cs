/*
 * Defines the battle hooks and status effects for a run of artifacts as part of
 * ArtifactDataController. Static hooks are called with battle state when something happens to a
 * character, such as a shield, engage, attack, block, cast, damage, enemy death, health change or
 * equip. Each hook filters by character type, skill key or a random roll. It then changes global
 * settings in OtherGameDataController or InitalStatsDataController, deals damage directly, or
 * builds an EffectData through an instance getter reached via ADM and attaches it to a character.
 * Most getters return a new EffectData whose begin and end callbacks apply and then undo the same
 * stat change, and whose update callback counts down a duration held in a local captured by the
 * closure, so every instance keeps its own timer. Effects are removed either by instance when that
 * timer runs out or by key string, so the keys set here must match the strings passed to the
 * removal calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Text;
using Object = System.Object;
using Random = UnityEngine.Random;
using TMPro;

//will be used to store all artifacts data

public partial class ArtifactDataController : MonoBehaviour
{

    //========================================================
    //all edge of time
    //========================================================

    public static void OnShield_EdgeOfTime(List<Character> characters, Artifact artifact, Character character, Character target, int shieldAmount, BattleManager battleManager)
    {

        //add the effect
        character.AddOngoingEffect(ADM.getEdgeOfTimeEffect(artifact));

    }


    /// <summary>
    /// Removes by key rather than by instance, so every Edge of Time effect on the character goes
    /// at once. This removal is what ends the effect, because its update loop restarts its own
    /// timer instead of removing itself.
    /// </summary>
    public static void OnUnShield_EdgeOfTime(List<Character> characters, Artifact artifact, Character character, Character target, int shieldAmount, BattleManager battleManager)
    {

        //remove the effect
        character.removeAllEffectByKey("EDGE_OF_TIME",true);

    
    }

    /// <summary>
    /// Each call makes a separate effect object with its own captured timer and damage value.
    /// Always fetch a fresh one per character rather than sharing one instance, or the characters
    /// would share one countdown.
    /// </summary>
    public EffectData getEdgeOfTimeEffect(Artifact artifact)
    {

        //the effect 
        EffectData EdgeOfTimeEffect = new EffectData();

        //sets up the effect state
        Skill tempSkill = new Skill();
        tempSkill.SkillName = "Edge Of Time";
        // Must match the "EDGE_OF_TIME" string in OnUnShield_EdgeOfTime; if the two differ, the
        // shield-loss hook no longer strips the effect.
        tempSkill.Key = "EDGE_OF_TIME";
        tempSkill.Icon = EdgeofTimeIcon;

        EdgeOfTimeEffect.ParentSkill = tempSkill;
        EdgeOfTimeEffect.isDispelable = false;
        EdgeOfTimeEffect.isStackable = false;
        // Hidden, not dispellable and not stackable, so the effect only ends through the key-based
        // removal above.
        EdgeOfTimeEffect.shouldShowIcon = false;

        EdgeOfTimeEffect.type = EffectData.EffectType.Debuff;

        EdgeOfTimeEffect.EffectIcon = tempSkill.Icon;

        

        float MaxDuration = 5f;
        float duration = MaxDuration;
        // Heal power is read once, when the effect is built. Later changes to heal power do not
        // alter an effect already attached. For example, heal power 120 with a multiplier of 0.5
        // gives 60 per tick for the whole life of this instance.
        int EdgeOfTimebaseDmg = Mathf.RoundToInt(OtherGameDataController.getCurrentHealPower() * EdgeOfTimeMulti);


        // Update function, happens on every frame
        EdgeOfTimeEffect.OnUpdate +=
            delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
            {
                // A tick fires whenever the whole-second floor of the remaining time drops during
                // a frame. Starting at 5, a frame of 0.02 leaves 4.98 and drops the floor from 5
                // to 4, so the first frame already ticks. Later ticks land at each crossing of 4,
                // 3, 2 and 1, and at the frame that goes below zero (FloorToInt(-0.01) is -1). One
                // very long frame that crosses two boundaries still deals only one tick.
                int timeRemainingBeforefFrame = Mathf.FloorToInt(duration);

                //update the duration based of what character status
                duration -= deltaTime;

                

                //check if a second passed
                if (Mathf.FloorToInt(duration) < timeRemainingBeforefFrame)
                {
                    //add damage
                    DamageData tempDamage = new DamageData();
                    // The amount is the value snapshotted at creation, not a fresh heal-power
                    // read.
                    tempDamage.Amount = Mathf.RoundToInt(EdgeOfTimebaseDmg);
                    tempDamage.DamageSource = null;
                    tempDamage.element = DamageData.DamageElement.Ice;
                    // Only divine copies of the artifact set ignoreResistances; other copies leave
                    // it false.
                    tempDamage.ignoreResistances = artifact.isDivine;
                    // The damage goes to the character holding the effect, the one passed into the
                    // update callback.
                    character.damage(tempDamage);
                }


                //restart the cycle once the duration runs out
                if (duration <= 0f)
                {
                    // The timer resets to exactly MaxDuration instead of removing the effect, so
                    // the cycle repeats while the effect is attached. Any overshoot below zero on
                    // the last frame is dropped rather than carried into the next cycle.
                    duration = MaxDuration;
                }


            };

        //buff/debuff dont update
        EdgeOfTimeEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {

        };


        // End function, happens when buff/debuff time is over
        EdgeOfTimeEffect.OnEndEffect +=
            delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
            {
                //do nothing for now
            };


        return EdgeOfTimeEffect;
    }




    //========================================================
    //OBSIDIAN_GLORY
    //========================================================

    public static void OnEngage_OBSIDIAN_GLORY(List<Character> characters, Artifact artifact, BattleManager battleManager)
    {

        //disable banish
        battleManager.SkillListUIManager.disabledSkills.Add("BANISH");


        // The Banish skill is disabled in the skill list first. The aura placed on the healer then
        // applies the banish itself through its begin callback.
        battleManager.Healer.AddOngoingEffect(ADM.getOBSIDIAN_GLORYSelfAura(artifact));

    }


    /// <summary>
    /// Builds an untimed aura: its update and end callbacks do nothing, so all of its work happens
    /// once in OnBeginEffect. It also carries no stat change that would need undoing.
    /// </summary>
    public EffectData getOBSIDIAN_GLORYSelfAura(Artifact artifact)
    {


        //the effect
        EffectData BanishBossState = new EffectData();

        //sets up the effect state
        Skill tempSkill = new Skill();
        tempSkill.SkillName = artifact.ArtifactName;
        // Uses its own key, separate from the "BANISH" skill key that OnEngage_OBSIDIAN_GLORY puts
        // into disabledSkills.
        tempSkill.Key = "BANISH_AURA";
        tempSkill.Icon = artifact.Icon;

        BanishBossState.ParentSkill = tempSkill;
        BanishBossState.isDispelable = false;
        BanishBossState.isStackable = false;
        BanishBossState.shouldShowIcon = false;

        BanishBossState.type = EffectData.EffectType.Debuff;
        // Marked with the Aura characteristic, unlike the other effects built in this class.
        BanishBossState.characterisic = EffectData.EffectCharacterisic.Aura;

        BanishBossState.EffectIcon = artifact.Icon;




        // Update function, happens on every frame
        BanishBossState.OnUpdate +=
            delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
            {

                //empty

            };

        //buff/debuff dont update
        BanishBossState.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {

            // The loop covers only the enemy containers present when the aura begins. A boss added
            // after that point is not reached by this callback.
            foreach (EnemyContainer enemyCont in battleManager.allEnemiesContainers)
            {

                // Both boss references are null-checked before isFriendly is read; the &&
                // short-circuit keeps that read from running on a missing BossObj. Friendly bosses
                // are skipped.
                if (enemyCont.BossCharacterObj != null && enemyCont.BossObj != null && enemyCont.BossObj.isFriendly == false)
                {

                    //apply banish to boss 
                    enemyCont.BossCharacterObj.AddOngoingEffect(SkillDataController.SDM.getBanishEffect(SkillDataController.SDM.getSkillByKey("BANISH")));

                }

            }
        
        };


        // End function, happens when buff/debuff time is over
        BanishBossState.OnEndEffect +=
            delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
            {
                //empty
            };


        return BanishBossState;
    }


    //========================================================
    //all ashwood effect
    //========================================================

    public static void OnAttack_Ashwood(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
    {

        // Only rangers and rogue rangers can proc; other attacker types return without rolling.
        // The proc fails when Random.value is above AshwoodPercent / 100. A ranger's proc lands on
        // the boss of the currently selected enemy container whatever the target was, while a
        // rogue ranger's proc lands on the attack's target.
        if(attacker.characterType == OtherGameDataController.CharacterType.Ranger)
        {

            //check for proc
            if (Random.value > (AshwoodPercent / 100))
            {
                //fail
                return;
            }

            //play vfx
            battleManager.spawnArtifactVFX(artifact, null);


            //add the effect to boss
            battleManager.getSelectedEnemyContainer().BossCharacterObj.AddOngoingEffect(ADM.getAshwoodEffect(attacker,AshwoodPercent, AshwoodDamagePercent, AshwoodbaseDuration));
        }
        else if (attacker.characterType == OtherGameDataController.CharacterType.ROGUE_RANGER)
        {
            //check for proc
            if (Random.value > (AshwoodPercent / 100))
            {
                //fail
                return;
            }

            //play vfx
            battleManager.spawnArtifactVFX(artifact, null);


            //add the effect to target
            target.AddOngoingEffect(ADM.getAshwoodEffect(attacker, AshwoodPercent, AshwoodDamagePercent, AshwoodbaseDuration));
        }



    }

    /// <summary>
    /// The divine variant handles only the Ranger type. It also passes a stack cap and a
    /// fire-resist reduction, which the non-divine hook leaves at their defaults of 1 and 0.
    /// </summary>
    public static void OnAttack_AshwoodDivine(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
    {

        // As in the non-divine hook, the effect goes to the selected enemy container's boss, not
        // to the attack target.
        if(attacker.characterType == OtherGameDataController.CharacterType.Ranger)
        {
            //check for proc
            if (Random.value > (AshwoodPercentDivine / 100))
            {
                //fail
                return;
            }

            //play vfx
            battleManager.spawnArtifactVFX(artifact, null);


            //add the effect to boss
            battleManager.getSelectedEnemyContainer().BossCharacterObj.AddOngoingEffect(ADM.getAshwoodEffect(attacker, AshwoodPercentDivine, AshwoodDamagePercentDivine, AshwoodbaseDurationDivine,AshwoodbaseStacksDivine,AshwoodResistDivine));

        }



    }


    //all ashwood effect
    public EffectData getAshwoodEffect(Character attacker, float percentageProc, float percentageDmg, float totalDuration, int maxStack = 1 , float fireRes = 0)
    {

        //the effect
        EffectData AshwoodEffect = new EffectData();

        //sets up the effect state
        Skill tempSkill = new Skill();
        tempSkill.SkillName = "Ashwood";
        tempSkill.Key = "ASHWOOD";
        // Built on each proc as a new instance, so every application has its own timer; stacking
        // is left to AddOngoingEffect.
        tempSkill.Icon = AshwoodIcon;

        AshwoodEffect.ParentSkill = tempSkill;
        AshwoodEffect.isDispelable = false;
        AshwoodEffect.isStackable = true;
        // Defaults to 1 when the caller does not pass maxStack, as in the non-divine hook.
        AshwoodEffect.maxStackSize = maxStack;

        AshwoodEffect.type = EffectData.EffectType.Debuff;

        AshwoodEffect.EffectIcon = tempSkill.Icon;


        // totalDuration sets both the countdown and the denominator for the icon fill below.
        float MaxDuration = totalDuration;
        float duration = MaxDuration;



        // Update function, happens on every frame
        AshwoodEffect.OnUpdate +=
            delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
            {
                // Uses the same whole-second crossing test as Edge of Time, so fire damage lands
                // on the first frame and at each whole-second boundary until the timer runs out.
                int timeRemainingBeforefFrame = Mathf.FloorToInt(duration);

                //update the duration based of what character status
                duration -= deltaTime;


                //update the dmg icon
                if (statusIcon)
                {
                    //update the overlay image
                    Image overlayImg = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();

                    // Fill grows from 0 to 1 as time runs out. For example, with MaxDuration 4 and
                    // 3 seconds left, |0.75 - 1| = 0.25.
                    overlayImg.fillAmount = Mathf.Abs((duration / MaxDuration) - 1f);
                }


                //check if a second passed
                if (Mathf.FloorToInt(duration) < timeRemainingBeforefFrame)
                {

                    //add damage
                    DamageData tempDamage = new DamageData();
                    // Damage is recomputed on every tick from the attacker's current total damage,
                    // so buffs on the attacker change later ticks. For example, 200 damage at 25
                    // percent gives RoundToInt(50) = 50 per tick.
                    tempDamage.Amount = Mathf.RoundToInt((attacker.getTotalCurrentDmg() * percentageDmg) / 100);
                    // The attacker is recorded as the source, unlike Edge of Time, which leaves
                    // the source null.
                    tempDamage.DamageSource = attacker;
                    tempDamage.element = DamageData.DamageElement.Fire;
                    character.damage(tempDamage);
                }


                //remove once the time is done
                if (duration <= 0f)
                {
                    // Removal comes after the damage step, so the tick on the frame that crosses
                    // zero still lands before the effect is taken off.
                    character.RemoveOngoingEffect(AshwoodEffect);
                }



            };

        //buff/debuff dont update
        AshwoodEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Lowers fire resist by fireRes. The non-divine hook passes the default of 0, so for
            // it this line changes nothing.
            character.FireResist -= fireRes;

        };


        // End function, happens when buff/debuff time is over
        AshwoodEffect.OnEndEffect +=
            delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
            {

                // Adds back the same captured fireRes. The resist only returns to its start if
                // this end callback runs once for each begin.
                character.FireResist += fireRes;


            };

        return AshwoodEffect;
    }




    //========================================================
    //all RuneForgedBlade effect
    //========================================================

    public static void OnBlock_RuneForgedBlade(List<Character> characters, Artifact artifact, Character attacker, Character target , int damage, BattleManager battleManager, DamageData damageDataInput)
    {

        //check if tank
        if (target.characterType != OtherGameDataController.CharacterType.Tank && target.characterType != OtherGameDataController.CharacterType.ROGUE_TANK)
        {
            // Only Tank and ROGUE_TANK targets get the buff. Any other blocker returns before the
            // VFX plays.
            return;
        }

        // The VFX is spawned at the blocking target, whereas the Ashwood and Queen's Tribute hooks
        // pass null.
        battleManager.spawnArtifactVFX(artifact, target);

        //add the effect
        target.AddOngoingEffect(ADM.getRuneForgedBladeEffect(RuneForgedBladefireDamage));
    }

    /// <summary>
    /// Same checks and flow as the non-divine block hook. Only the amount differs, taken from
    /// RuneForgedBladeDivinefireDamage.
    /// </summary>
    public static void OnBlock_RuneForgedBladeDivine(List<Character> characters, Artifact artifact, Character attacker, Character target , int damage, BattleManager battleManager, DamageData damageDataInput)
    {

        //check if tank
        if (target.characterType != OtherGameDataController.CharacterType.Tank && target.characterType != OtherGameDataController.CharacterType.ROGUE_TANK)
        {
            return;
        }


        battleManager.spawnArtifactVFX(artifact, target);

        //add the effect
        target.AddOngoingEffect(ADM.getRuneForgedBladeEffect(RuneForgedBladeDivinefireDamage));
    }


    /// <summary>
    /// Builds a 5-second buff that adds `damage` to baseFireDamage when it begins and subtracts the
    /// same captured value when it ends. The two versions of the artifact therefore share this one
    /// getter and differ only by the argument.
    /// </summary>
    public EffectData getRuneForgedBladeEffect(float damage)
    {

        //the effect
        EffectData RuneForgedBladeEffect = new EffectData();

        //sets up the effect state
        Skill tempSkill = new Skill();
        tempSkill.SkillName = "Rune Forged Blade";
        tempSkill.Key = "RUNE_FORGED_BLADE";
        tempSkill.Icon = RuneForgedBladeIcon;

        RuneForgedBladeEffect.ParentSkill = tempSkill;
        RuneForgedBladeEffect.isDispelable = false;
        RuneForgedBladeEffect.isStackable = false;

        RuneForgedBladeEffect.type = EffectData.EffectType.Buff;

        RuneForgedBladeEffect.EffectIcon = tempSkill.Icon;


        // Fixed 5-second lifetime for both versions; the duration here does not scale with the
        // damage amount.
        float MaxDuration = 5f;
        float duration = MaxDuration;



        // Update function, happens on every frame
        RuneForgedBladeEffect.OnUpdate +=
            delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
            {
                int timeRemainingBeforefFrame = Mathf.FloorToInt(duration);

                //update the duration based of what character status
                duration -= deltaTime;


                //update the dmg icon
                if (statusIcon)
                {
                    //update the overlay image
                    Image overlayImg = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();

                    // Uses the same icon fill formula as Ashwood, rising from 0 to 1 over the 5
                    // seconds.
                    overlayImg.fillAmount = Mathf.Abs((duration / MaxDuration) - 1f);
                }


                //remove once the time is done
                if (duration <= 0f)
                {
                    // Removes this exact instance. The begin and end callbacks are what change and
                    // restore baseFireDamage.
                    character.RemoveOngoingEffect(RuneForgedBladeEffect);
                }



            };

        //buff/debuff dont update
        RuneForgedBladeEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            //add the fire dmg

            character.baseFireDamage += damage;

        };


        // End function, happens when buff/debuff time is over
        RuneForgedBladeEffect.OnEndEffect +=
            delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
            {

                //reset the dmg
                character.baseFireDamage -= damage;

            };

        return RuneForgedBladeEffect;
    }


    //========================================================
    //all QueenTribute effect
    //========================================================

    public static void OnCast_QueenTribute(List<Character> characters, Artifact artifact, Character characterInput, List<Character> targets, Skill skill, BattleManager battleManager)
    {

        // Only Chaos Strike and its mirrored form trigger the buff. There is no random roll, so
        // every such cast applies it and every other cast is ignored.
        if(skill.Key == "CHAOS_STRIKE" || skill.Key == "MIRRORED_CHAOS_STRIKE")
        {
            //play vfx
            battleManager.spawnArtifactVFX(artifact, null);


            //add the effect
            characterInput.AddOngoingEffect(ADM.getQueenTributeEffect());
        }

    }

    /// <summary>
    /// Builds a 6-second buff. It raises baseLightningDmgMulti by QueenTributeDmg / 100 when it
    /// begins and lowers it by the same expression when it ends. QueenTributeDmg is read again at
    /// end time, so it must not change while the buff is active.
    /// </summary>
    public EffectData getQueenTributeEffect()
    {

        //the effect
        EffectData QueenTributeEffect = new EffectData();

        //sets up the effect state
        Skill tempSkill = new Skill();
        tempSkill.SkillName = "Queen's Tribute";
        tempSkill.Key = "QUEEN_TRIBUTE";
        tempSkill.Icon = TributeOfTheQueenIcon;

        QueenTributeEffect.ParentSkill = tempSkill;
        QueenTributeEffect.isDispelable = false;
        QueenTributeEffect.isStackable = false;

        QueenTributeEffect.type = EffectData.EffectType.Buff;

        QueenTributeEffect.EffectIcon = tempSkill.Icon;


        // Six seconds, one longer than the 5-second Rune Forged Blade and Twisted Bargain buffs.
        float MaxDuration = 6f;
        float duration = MaxDuration;



        // Update function, happens on every frame
        QueenTributeEffect.OnUpdate +=
            delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
            {
                int timeRemainingBeforefFrame = Mathf.FloorToInt(duration);

                //update the duration based of what character status
                duration -= deltaTime;


                //update the dmg icon
                if (statusIcon)
                {
                    //update the overlay image
                    Image overlayImg = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();

                    overlayImg.fillAmount = Mathf.Abs((duration / MaxDuration) - 1f);
                }


                //remove once the time is done
                if (duration <= 0f)
                {
                    // Removes this instance once its own 6-second countdown reaches zero.
                    character.RemoveOngoingEffect(QueenTributeEffect);
                }



            };

        //buff/debuff dont update
        QueenTributeEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            //add the lightning dmg percent

            character.baseLightningDmgMulti += (QueenTributeDmg / 100);

        };


        // End function, happens when buff/debuff time is over
        QueenTributeEffect.OnEndEffect +=
            delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
            {
                //reset
                character.baseLightningDmgMulti -= (QueenTributeDmg / 100);

            };

        return QueenTributeEffect;
    }



    //========================================================
    //all SunMoonSword effect
    //========================================================


    public static void OnAttack_SunMoonSword(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
    {

        // Tanks deal fire damage and healers deal ice damage. Other attacker types do nothing. One
        // roll per attack decides the proc; if it succeeds, every boss takes the hit, not just the
        // target.
        if (attacker.characterType == OtherGameDataController.CharacterType.Tank)
        {
            //check for proc
            if (Random.value > (SunMoonSwordPercent / 100))
            {
                //fail
                return;
            }



            // Every enemy container with a boss character is hit; the only filter is the null
            // check.
            foreach (EnemyContainer bossCont in battleManager.allEnemiesContainers)
            {

                if (bossCont.BossCharacterObj != null)
                {
                    //add the dmg
                    DamageData tempDamage = new DamageData();
                    tempDamage.element = DamageData.DamageElement.Fire;
                    // Both branches credit the damage to battleManager.DPS2 whatever the
                    // attacker's type.
                    tempDamage.DamageSource = battleManager.DPS2;
                    // The configured amount is rounded to an int, because DamageData.Amount is
                    // assigned an int here.
                    tempDamage.Amount = Mathf.RoundToInt(SunMoonSword_Tank_FireDmg);
                    bossCont.BossCharacterObj.damage(tempDamage);

                }


            }

        }
        else if (attacker.characterType == OtherGameDataController.CharacterType.Healer)
        {

            //check for proc
            if (Random.value > (SunMoonSwordPercent / 100))
            {
                //fail
                return;
            }

            // Same sweep as the tank branch: one successful roll damages every container that has
            // a boss character.
            foreach (EnemyContainer bossCont in battleManager.allEnemiesContainers)
            {

                if (bossCont.BossCharacterObj != null)
                {
                    //add the dmg
                    DamageData tempDamage = new DamageData();
                    tempDamage.element = DamageData.DamageElement.Ice;
                    tempDamage.DamageSource = battleManager.DPS2;
                    tempDamage.Amount = Mathf.RoundToInt(SunMoonSword_Healer_IceDmg);
                    bossCont.BossCharacterObj.damage(tempDamage);

                }


            }



        }

    }

    /// <summary>
    /// The divine hook keeps the same proc chance, SunMoonSwordPercent, and the same targeting.
    /// Only the two damage amounts switch to the Div values.
    /// </summary>
    public static void OnAttack_SunMoonSword_Divine(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
    {

        if (attacker.characterType == OtherGameDataController.CharacterType.Tank)
        {
            //check for proc
            if (Random.value > (SunMoonSwordPercent / 100))
            {
                //fail
                return;
            }


            // Every container with a boss is hit once per successful proc.
            foreach (EnemyContainer bossCont in battleManager.allEnemiesContainers)
            {

                if (bossCont.BossCharacterObj != null)
                {
                    //add the dmg
                    DamageData tempDamage = new DamageData();
                    tempDamage.element = DamageData.DamageElement.Fire;
                    tempDamage.DamageSource = battleManager.DPS2;
                    tempDamage.Amount = Mathf.RoundToInt(SunMoonSwordDiv_Tank_FireDmg);
                    bossCont.BossCharacterObj.damage(tempDamage);

                }


            }




        }
        else if (attacker.characterType == OtherGameDataController.CharacterType.Healer)
        {

            //check for proc
            if (Random.value > (SunMoonSwordPercent / 100))
            {
                //fail
                return;
            }


            // The healer branch repeats the sweep with ice damage taken from
            // SunMoonSwordDiv_Healer_IceDmg.
            foreach (EnemyContainer bossCont in battleManager.allEnemiesContainers)
            {

                if (bossCont.BossCharacterObj != null)
                {
                    //add the dmg
                    DamageData tempDamage = new DamageData();
                    tempDamage.element = DamageData.DamageElement.Ice;
                    tempDamage.DamageSource = battleManager.DPS2;
                    tempDamage.Amount = Mathf.RoundToInt(SunMoonSwordDiv_Healer_IceDmg);
                    bossCont.BossCharacterObj.damage(tempDamage);

                }


            }


        }

    }


    //========================================================
    //SuperNova
    //========================================================

    public static void OnEngage_SuperNova(List<Character> characters, Artifact artifact, BattleManager battleManager)
    {

        // With no points in the Cataclysm talent, engaging does nothing.
        if (PlayerDataController.PDM.getTalentCurrentLevel("CATACLYSM") == 0)
        {
            return;
        }

        //check if cata alr cast this battle
        if (OtherGameDataController.ALREADY_HAS_CATA)
        {
            // The shared flag guards against a second forced Cataclysm while it stays true.
            return;
        }

        //set cata has been cast this battle
        OtherGameDataController.ALREADY_HAS_CATA = true;

        // The flag is set before the call, so a nested engage during this cast sees it and
        // returns. skillCastFinished is handed the Cataclysm skill with the healer as caster,
        // running the finished-cast path directly.
        battleManager.skillCastFinished(SkillDataController.SDM.getSkillByKey("CATACLYSM"), battleManager.Healer);


    }

    /// <summary>
    /// Switches two global flags off: characters may not attack, and Cataclysm may not be cast
    /// normally, leaving OnEngage_SuperNova as the way it fires. Nothing in this method turns them
    /// back on.
    /// </summary>
    public static void OnEquip_SuperNova(Artifact artifact, Int32 quality, ArtifactSaveInfo saveInfo)
    {


        //set chars cant attack
        OtherGameDataController.CHARACTERS_CAN_ATTACK = false;

        //set chars cant cast cata
        OtherGameDataController.ABLE_TO_CAST_CATA = false;

    }


    //========================================================
    //PrimordialSteel
    //========================================================


    public static void OnEquip_PrimordialSteel(Artifact artifact, Int32 quality, ArtifactSaveInfo saveInfo)
    {
        //add conversion
        OtherGameDataController.ElementalToPhysicalConversion += PrimordialSteelPercent;

    }

    //=================
    //TempestFury
    //=================

    public static void OnCast_TempestFury(List<Character> characters, Artifact artifact, Character character, List<Character> targets, Skill skill, BattleManager battleManager)
    {

        if (skill.Key == "CHAOS_STRIKE")
        {

            //reduce cooldown of rapid shot
            battleManager.BattleTimeProcManager.reduceTalentCooldown("RAPID_SHOT", 1f);
        }
        else if (skill.Key == "RAPID_SHOT")
        {

            //reduce cooldown of chaos strike
            battleManager.BattleTimeProcManager.reduceTalentCooldown("CHAOS_STRIKE", 1f);

        }

    }


    //=================
    //ProlongedPain
    //=================

    public static void OnEquip_ProlongedPain(Artifact artifact, Int32 quality, ArtifactSaveInfo saveInfo)
    {
        // An assignment rather than an increment, so the poison duration becomes exactly 15
        // seconds whatever it was before.
        OtherGameDataController.POISON_DURATION = 15f;

    }

    //=================
    //TwistedBargain
    //=================

    public static void OnCastOrChannelTick_TwistedBargain(List<Character> characters, Artifact artifact, Character characterInput, List<Character> targets, Skill skill, BattleManager battleManager)
    {

        //add counter
        OtherGameDataController.TWISTED_BARGAIN_MANA_COUNTER += skill.getTotalManaCost();

        // Mana from every cast or channel tick accumulates in a global counter. When the total
        // reaches the threshold, it resets to 0 rather than subtracting the threshold. For
        // example, with a threshold of 100, a counter of 90 plus a 30-cost cast reaches 120,
        // procs, and the extra 20 is discarded.
        if (OtherGameDataController.TWISTED_BARGAIN_MANA_COUNTER >= TwistedBargainMana)
        {

            //proc 
            battleManager.spawnArtifactVFX(artifact, null);
            
            //reset the counter
            OtherGameDataController.TWISTED_BARGAIN_MANA_COUNTER = 0;

            //apply to all characters that are in battle
            foreach (Character charInBattle in battleManager.currentCharacters)
            {
                // Each character gets its own new effect, because the timer lives in that
                // instance's closure.
                charInBattle.AddOngoingEffect(ADM.getTwistedBargainEffect());
            }

        }



    }

    /// <summary>
    /// Builds a 5-second buff that raises three elemental damage multipliers and three elemental
    /// resists, then lowers them by the same fixed amounts when it ends.
    /// </summary>
    public EffectData getTwistedBargainEffect()
    {

        //the effect
        EffectData TwistedBargainEffect = new EffectData();

        //sets up the effect state
        Skill tempSkill = new Skill();
        tempSkill.SkillName = "Twisted Bargain";
        tempSkill.Key = "TWISTED_BARGAIN";
        tempSkill.Icon = TwistedBargainIcon;

        TwistedBargainEffect.ParentSkill = tempSkill;
        TwistedBargainEffect.isDispelable = false;
        TwistedBargainEffect.isStackable = false;

        TwistedBargainEffect.type = EffectData.EffectType.Buff;

        TwistedBargainEffect.EffectIcon = tempSkill.Icon;


        float MaxDuration = 5f;
        float duration = MaxDuration;



        // Update function, happens on every frame
        TwistedBargainEffect.OnUpdate +=
            delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
            {
                int timeRemainingBeforefFrame = Mathf.FloorToInt(duration);

                //update the duration based of what character status
                duration -= deltaTime;


                //update the dmg icon
                if (statusIcon)
                {
                    //update the overlay image
                    Image overlayImg = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();

                    overlayImg.fillAmount = Mathf.Abs((duration / MaxDuration) - 1f);
                }


                //remove once the time is done
                if (duration <= 0f)
                {
                    character.RemoveOngoingEffect(TwistedBargainEffect);
                }



            };

        //buff/debuff dont update
        TwistedBargainEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            
            // Adds 0.15 to each elemental damage multiplier; these are fixed literals, not read
            // from a setting.
            character.FireDmgMulti += 0.15f;
            character.IceDmgMulti += 0.15f;
            character.LightningDmgMulti += 0.15f;
            
            // Adds 15 points to each elemental resist, undone by the matching subtractions in the
            // end callback.
            character.FireResist += 15f;
            character.IceResist += 15f;
            character.LightningResist += 15f;
        
        };


        // End function, happens when buff/debuff time is over
        TwistedBargainEffect.OnEndEffect +=
            delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
            {

                // Subtracts the same literals added on begin, so changing one side without the
                // other leaves stats permanently shifted.
                character.FireDmgMulti -= 0.15f;
                character.IceDmgMulti -= 0.15f;
                character.LightningDmgMulti -= 0.15f;
                
                character.FireResist -= 15f;
                character.IceResist -= 15f;
                character.LightningResist -= 15f;

            };

        return TwistedBargainEffect;
    }

    //=================
    //Starlight
    //=================

    public static void OnEquip_Starlight(Artifact artifact, Int32 quality, ArtifactSaveInfo saveInfo)
    {
        // Sets a global flag to true; this method only ever sets it true and never clears it.
        OtherGameDataController.STAR_LIGHT_CAN_CRIT = true;

    }


    //=================
    //Revenge
    //=================


    public static void OnPreDamaged_Revenge(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData)
    {

        //check if healer
        if (target.characterType != OtherGameDataController.CharacterType.Healer)
        {
            // Only healers react. Every pre-damage event on a healer adds a Revenge effect, with
            // no roll or cooldown.
            return;
        }

        //add the effect
        target.AddOngoingEffect(ADM.getRevengeEffect());
    }

    /// <summary>
    /// Builds a 4-second damage buff that can stack up to three times. Each instance raises
    /// damageMulti by 0.15 on begin and lowers it by 0.15 on end.
    /// </summary>
    public EffectData getRevengeEffect()
    {

        //the effect
        EffectData RevengeEffect = new EffectData();

        //sets up the effect state
        Skill tempSkill = new Skill();
        tempSkill.SkillName = "Revenge";
        tempSkill.Key = "REVENGE";

        RevengeEffect.ParentSkill = tempSkill;
        RevengeEffect.isDispelable = false;
        RevengeEffect.isStackable = true;
        // Caps the number of Revenge stacks at 3; the stacking itself is left to AddOngoingEffect.
        RevengeEffect.maxStackSize = 3;

        RevengeEffect.type = EffectData.EffectType.Buff;

        RevengeEffect.EffectIcon = RevengeIcon;


        // Each instance lasts 4 seconds on its own timer.
        float MaxDuration = 4f;
        float duration = MaxDuration;



        // Update function, happens on every frame
        RevengeEffect.OnUpdate +=
            delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
            {
                int timeRemainingBeforefFrame = Mathf.FloorToInt(duration);

                //update the duration based of what character status
                duration -= deltaTime;


                //update the dmg icon
                if (statusIcon)
                {
                    //update the overlay image
                    Image overlayImg = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();

                    overlayImg.fillAmount = Mathf.Abs((duration / MaxDuration) - 1f);
                }


                //remove once the time is done
                if (duration <= 0f)
                {
                    character.RemoveOngoingEffect(RevengeEffect);
                }



            };

        //buff/debuff dont update
        RevengeEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // A fixed 0.15 increase, matched by the 0.15 removed in the end callback.
            character.damageMulti += 0.15f;

        };


        // End function, happens when buff/debuff time is over
        RevengeEffect.OnEndEffect +=
            delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
            {

                character.damageMulti -= 0.15f;

            };

        return RevengeEffect;
    }


    //=================
    //FrozenHell
    //=================

    public static void OnEquip_FrozenHell(Artifact artifact, Int32 quality, ArtifactSaveInfo saveInfo)
    {
        // Sets the global Cataclysm element to ice; as an assignment, it replaces whatever element
        // was set before.
        OtherGameDataController.CATA_ELEMENT = DamageData.DamageElement.Ice;

    }

    //=================
    //ScalesOfTheDeep
    //=================

    public static void OnEquip_ScalesOfTheDeep(Artifact artifact, Int32 quality, ArtifactSaveInfo saveInfo)
    {
        //modify multi
        OtherGameDataController.HEALTH_PERCENT_FROM_TALENT_MULTI += 0.7f;
        // Both talent multipliers grow by 0.7, and the additions accumulate if the equip hook runs
        // more than once.
        OtherGameDataController.DAMAGE_PERCENT_FROM_TALENT_MULTI += 0.7f;
    

    }

    //=================
    //Venom
    //=================


    public static void OnEquip_Venom(Artifact artifact, Int32 quality ,ArtifactSaveInfo saveInfo)
    {

    }

    //if enemeny dies with posion spread posion to other enemies
    public static void OnEnemyPreDeath_Venom(Artifact artifact, Character enemy,  BattleManager battleManager)
    {
        // Counts the POISON stacks on the dying enemy before it is removed, since this hook runs
        // before death.
        int Stack = enemy.getNumOfStacksByEffectKey("POISON");

        // An enemy without poison spreads nothing.
        if(Stack <= 0)
        {
            return;
        }

        foreach (EnemyContainer enemyCont in battleManager.allEnemiesContainers)
        {

            // Skips containers without a boss character and the dying enemy itself.
            if (enemyCont.BossCharacterObj != null && enemyCont.BossCharacterObj != enemy)
            {
                //apply poison to everyone else

                //get the talent
                Talent poiTalent = TalentDataController.TDM.FindTalentByKey("POISON");

                // Adds the stacks one call at a time, so the work grows with both counts. For
                // example, 3 stacks on the dying enemy and 2 other bosses give 6 gainPoisonStack
                // calls. The talent lookup above also repeats for each container.
                for(int i =0; i< Stack; i++)
                {
                    //add stack
                    TalentDataController.TDM.gainPoisonStack(poiTalent, enemyCont.BossCharacterObj, battleManager);

                }

            }


        }

    }

    //=================
    //Zombification
    //=================


    public static void OnEquip_Zombification(Artifact artifact, Int32 quality, ArtifactSaveInfo saveInfo)
    {
        // Turns off self-casting for characters through a global flag.
        OtherGameDataController.CHARACTERS_CAN_SELF_CAST = false;

        //add more auto attack dmg to all 
        InitalStatsDataController.ISM.TankAutoAttackMulti += ZOMBIFICATION_AUTOATTACK_DMG;
        // The same bonus is added to each of the four class auto-attack multipliers, and each
        // equip call adds it again.
        InitalStatsDataController.ISM.BerzerkerAutoAttackMulti += ZOMBIFICATION_AUTOATTACK_DMG;
        InitalStatsDataController.ISM.RangerAutoAttackMulti += ZOMBIFICATION_AUTOATTACK_DMG;
        InitalStatsDataController.ISM.HealerAutoAttackMulti += ZOMBIFICATION_AUTOATTACK_DMG;

    }

    //=================
    //StoneOfMadness
    //=================


    public static void OnEquip_StoneOfMadness(Artifact artifact, Int32 quality, ArtifactSaveInfo saveInfo)
    {

        // Raises the minimum drop-quality roll by a configured amount; this adds to the value
        // rather than replacing it.
        OtherGameDataController.MIN_DROP_QUALITY_ROLL += STONE_OF_MADNESS_MIN_QUALITY;

    }

    //=================
    //InfusedMantle
    //=================

    public static void OnEngage_InfusedMantle(List<Character> characters, Artifact artifact, BattleManager battleManager)
    {


        //apply the effect to all chars
        foreach (Character character in battleManager.currentCharacters)
        {


            // Every character starts the battle with the positive resist effect, whatever its
            // current health.
            character.AddOngoingEffect(ADM.getInfusedMantlePosResEffect());


        }




    }

    //when a allied character has their health change
    public static void OnHealthChange_InfusedMantle(Character changedCharacter, Artifact artifact, BattleManager battleManagerInput)
    {


        // Enemies are ignored; only allied characters switch between the two effects.
        if (changedCharacter.isEnemy == true)
        {
            return;
        }



        //check what condition they are in


        //check hp condition
        if (changedCharacter.getHPPercentage() >= InfusedMantelPercent)
        {
            //apply positive


            if (changedCharacter.effectExist("INFUSED_MANTLE_POS") == false)
            {
                //remove negative
                changedCharacter.removeAllEffectByKey("INFUSED_MANTLE_NEG", true);

                // The positive effect is added only when it is missing, so repeated health changes
                // above InfusedMantelPercent do nothing. The negative effect is removed first, so
                // a character crossing upward trades one for the other and never holds both.
                changedCharacter.AddOngoingEffect(ADM.getInfusedMantlePosResEffect());
            }




        }
        else
        {

            // The mirror case below the threshold: the negative effect is added once, and the
            // positive one is stripped by key first.
            if (changedCharacter.effectExist("INFUSED_MANTLE_NEG") == false)
            {
                //remove positive
                changedCharacter.removeAllEffectByKey("INFUSED_MANTLE_POS", true);

                //apply negative
                changedCharacter.AddOngoingEffect(ADM.getInfusedMantleNegResEffect());
            }

        }




    }



    /// <summary>
    /// Builds an untimed buff with an empty update callback, so it stays until removed by the key
    /// "INFUSED_MANTLE_POS" in OnHealthChange_InfusedMantle.
    /// </summary>
    public EffectData getInfusedMantlePosResEffect()
    {

        //the effect
        EffectData PosInfusedMantleEffect = new EffectData();

        //sets up the effect state
        Skill tempSkill = new Skill();
        tempSkill.SkillName = "Infused Mantle Pos Res";
        tempSkill.Key = "INFUSED_MANTLE_POS";
        tempSkill.Icon = InfusedMantleIcon;

        PosInfusedMantleEffect.ParentSkill = tempSkill;
        PosInfusedMantleEffect.isDispelable = false;
        PosInfusedMantleEffect.isStackable = false;

        PosInfusedMantleEffect.type = EffectData.EffectType.Buff;
                
        PosInfusedMantleEffect.EffectIcon = tempSkill.Icon;


        // Stored as a fraction and scaled by 100 below, so 0.2 becomes 20 resist points for each
        // element.
        float InfusedMantleRes = 0.2f;

        // Update function, happens on every frame
        PosInfusedMantleEffect.OnUpdate +=
            delegate (Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect)
            {


            };

        //buff/debuff dont update
        PosInfusedMantleEffect.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            
            // Adds 20 points to each of fire, ice and lightning resist.
            character.FireResist += InfusedMantleRes * 100;            
            character.IceResist += InfusedMantleRes * 100;
            character.LightningResist += InfusedMantleRes * 100;

        };


        // End function, happens when buff/debuff time is over
        PosInfusedMantleEffect.OnEndEffect +=
            delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
            {


                // Removes the same 20 points per element. It uses the captured local, so the begin
                // and end amounts always match.
                character.FireResist -= InfusedMantleRes * 100;
                character.IceResist -= InfusedMantleRes * 100;
                character.LightningResist -= InfusedMantleRes * 100;

            };


        return PosInfusedMantleEffect;
    }


}
