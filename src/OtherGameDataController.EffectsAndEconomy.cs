/*
 * Builds the EffectData objects for a set of battle status effects and computes ascend-tier
 * bonuses and gold and essence costs. Each effect factory fills in an EffectData, either directly
 * or through UtilsManager.getGenericSkillEffect, and attaches delegates to its OnUpdate, OnTick,
 * OnBeginEffect, OnEndEffect or OnDispelEffect hooks; the begin and end handlers apply and undo
 * the same stat change, so they only cancel out when both run. Timed effects keep their remaining
 * time in a local captured by the OnUpdate closure, so each factory call gets its own timer.
 * Torture and Petrify pass a fresh copy on by calling their own factory again from a dispel or end
 * handler. The static methods map player level to ascend tiers and tiers to bonus fields, and turn
 * artifact item level, rarity, tier, upgrades and locked augmentations into prices.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class OtherGameDataController : MonoBehaviour {

    /// <summary>
    /// Builds a non-dispelable, non-stackable environment debuff that carries only the skill name,
    /// key, description and icon; all four of its handlers are empty, so applying or removing it
    /// changes no stats on the character.
    /// </summary>
    public EffectData getSoulRevengeEffect(){
        EffectData soulRevengeEffect = new EffectData();
        Skill skill = new Skill();
        skill.SkillName = "Soul's Revenge";
        skill.Key = "SOUL_REVENGE";
        skill.Description = "Souls will periodically spawn and can be killed by clicking on them. \n\nKilling a soul will deal Ice damage to all party members. \n\nNorrix is more powerful when there are souls on the field. \n\nNorrix deals and take more damage the more souls he absorbs";
        skill.Icon = SoulRevengeIcon;
        soulRevengeEffect.ParentSkill = skill;
        soulRevengeEffect.isDispelable = false;
        soulRevengeEffect.isStackable = false;
        soulRevengeEffect.characterisic =  EffectData.EffectCharacterisic.Environment;
        soulRevengeEffect.type = EffectData.EffectType.Debuff;
        soulRevengeEffect.EffectIcon = skill.Icon;


        soulRevengeEffect.OnUpdate += delegate(Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect){

        };

        soulRevengeEffect.OnBeginEffect += delegate(Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters,BattleManager battleManager, EffectData effect) {
                

            };

        soulRevengeEffect.OnEndEffect += delegate(Character character,List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager,EffectData effect) { 
                
            };

        soulRevengeEffect.OnDispelEffect += delegate (Character character,List<EnemyContainer> currentEnemies,List<Character> currentCharacters, BattleManager battleManager,EffectData effect) { 
                
            };


        return soulRevengeEffect;
    }

    /// <summary>
    /// Builds a five-second debuff that lowers the target's damageMulti by 0.05 while it is present
    /// and removes itself when its captured timer runs out.
    /// </summary>
    public EffectData getGumpEyeEffect(){
        EffectData fearfulHowlEffect = new EffectData();
        Skill skill = new Skill();
        skill.SkillName = "Gump's Eye";
        skill.Key = "GUMP_EYE";
        fearfulHowlEffect.ParentSkill = skill;
        fearfulHowlEffect.isDispelable = false;
        fearfulHowlEffect.isStackable = false;
        fearfulHowlEffect.type = EffectData.EffectType.Debuff;


        fearfulHowlEffect.EffectIcon = this.GumpEyeItemIcon;


        // This local is captured by the OnUpdate closure and counts down once per update; the
        // literal 5 in the fill formula below must match it.
        float duration = 5;
        fearfulHowlEffect.OnUpdate += delegate(Character character, float deltaTime, GameObject statusIcon,BattleManager battleManager, EffectData effect) {

            int prevSeconds = Mathf.FloorToInt(duration);
            duration -= deltaTime;


            Image overlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
            // The fill is |duration/5 - 1|: with 5 s left it is 0, with 2.5 s left 0.5, and at 0 s
            // it is 1, so the overlay fills as time runs out.
            overlay.fillAmount = Mathf.Abs((duration / 5 )  -1);

            if (duration <= 0 )
            {
                // The handler removes the same instance this factory returned, since the closure
                // refers to it by its local variable.
                character.RemoveOngoingEffect(fearfulHowlEffect);

            }
                

        };

        fearfulHowlEffect.OnBeginEffect += delegate(Character character,List<EnemyContainer> currentEnemies,List<Character> currentCharacters,BattleManager battleManager,EffectData effect) { 
                // OnEndEffect adds back exactly this 0.05, so the two amounts must stay equal or
                // the multiplier drifts each time the debuff is applied.
                character.damageMulti -= .05f;

            };

        fearfulHowlEffect.OnEndEffect += delegate(Character character,List<EnemyContainer> currentEnemies,List<Character> currentCharacters, BattleManager battleManager, EffectData effect) { 
                character.damageMulti += .05f;
            };



        return fearfulHowlEffect;
    }


    /// <summary>
    /// Builds a dispelable damage-over-time debuff. It hits once each time its timer crosses a
    /// whole second, and each later hit is 10% stronger. When dispelled, a new copy with a full
    /// timer jumps to another living character.
    /// </summary>
    public EffectData getTortureEffect(Skill parentSkill,Character caster){
        EffectData TortureEffect = new EffectData();

        TortureEffect.ParentSkill = parentSkill;
        TortureEffect.isDispelable = true;
        TortureEffect.isStackable = false;
        TortureEffect.onDispelTriggerOnEnd = false;
        TortureEffect.type = EffectData.EffectType.Debuff;

        TortureEffect.EffectIcon = parentSkill.Icon;

        // Both values are read from parentSkill when the effect is built; maxTicks drops the
        // fraction, so a 5.5 s duration gives 5.
        float duration = parentSkill.duration;
        int maxTicks = Mathf.FloorToInt(parentSkill.duration);
        TortureEffect.OnUpdate += delegate(Character character, float deltaTime, GameObject statusIcon,BattleManager battleManager, EffectData effect) {

            int prevSeconds = Mathf.FloorToInt(duration);
            duration -= deltaTime;


            Image overlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
            // The fill uses the same |remaining/total - 1| curve as the other timed effects, here
            // with the skill's own duration as the total.
            overlay.fillAmount = Mathf.Abs((duration / parentSkill.duration )  -1);

            // prevSeconds holds the floor of the timer from before this frame's decrement, so a
            // tick fires only when the floor drops. For example, going from 4.02 to 3.98 drops it
            // from 4 to 3 and deals one hit.
            if (Mathf.FloorToInt(duration) < prevSeconds)
            {
                // Only the spell-power part is truncated to an int. For example, BaseEffectNumber
                // 10, spell power 55 and BaseEffectMulti 0.5 give 10 + 27 = 37.
                float baseTorturePow =  parentSkill.BaseEffectNumber + (int)(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);

                // With a 5 s duration the first tick has prevSeconds 5, so 0% is added; the next
                // has prevSeconds 4, so 10%. With a base of 37 that gives hits of 37 and then
                // (int)40.7 = 40.
                float percentToAdd = ((float)(maxTicks- prevSeconds) * .1f);
                int tickDamage = (int)(baseTorturePow + (baseTorturePow * percentToAdd));

                DamageData data = new DamageData();
                data.Amount = tickDamage;


                // These hits ignore block and dodge, so the full tickDamage is sent to
                // character.damage.
                data.isBlockable = false;
                data.isDodgeable = false;

                character.damage(data, true);

            }


            // This check runs after the tick check, so a tick on the same frame is still dealt
            // before the effect removes itself.
            if (duration <= 0 )
            {
                character.RemoveOngoingEffect(TortureEffect);

            }
                

        };

        TortureEffect.OnBeginEffect += delegate(Character character,List<EnemyContainer> currentEnemies,List<Character> currentCharacters,BattleManager battleManager,EffectData effect) { 

            };

        TortureEffect.OnEndEffect += delegate(Character character,List<EnemyContainer> currentEnemies,List<Character> currentCharacters, BattleManager battleManager, EffectData effect) { 

            };

        // A new factory call gives the copy its own timer that starts at the full duration, and
        // its own dispel handler, so the jump can repeat on every later dispel.
        TortureEffect.OnDispelEffect += delegate (Character character,List<EnemyContainer> currentEnemies,List<Character> currentCharacters, BattleManager battleManager,EffectData effect) { 
            EffectData dupeEffect = getTortureEffect(parentSkill,caster);

            // The list is shuffled first, then scanned; the first living character with a
            // different characterType gets the copy, and break stops after that one.
            currentCharacters.Shuffle();
            bool hasToApply = false;
            foreach(Character c in currentCharacters){
                if (c.characterType != character.characterType && !c.isDead){
                    c.AddOngoingEffect(dupeEffect,false);
                    hasToApply = true;
                    break;
                }
            }

            //applies again to the same character if no other target was found
            if(hasToApply == false){
                character.AddOngoingEffect(dupeEffect,false);
            }


            };



        return TortureEffect;

    }

    /// <summary>
    /// Builds a permanent, stackable, dispelable petrify debuff through the generic helper. A
    /// dispel of this effect runs OnEndEffect. While active, the effect stuns the target, blocks
    /// healing, deals damage on each OnTick, and swaps the sprite to a stone look. When it ends, it
    /// passes a fresh copy to a neighbour by party position.
    /// </summary>
    public EffectData getPetrifyEffect(Skill parentSkill,Character caster){
        EffectData.EffectType type = EffectData.EffectType.Debuff;
        Dictionary<string, object> optionalArgs = new Dictionary<string, object>();

        optionalArgs.Add(UtilsManager.OPT_EFF_ISPERMANENT,true);
        optionalArgs.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT,false);

        optionalArgs.Add(UtilsManager.OPT_EFF_ISDISPELABLE,true);
        optionalArgs.Add(UtilsManager.OPT_EFF_ISTACKABLE,true);
        optionalArgs.Add(UtilsManager.OPT_EFF_ONDISPEL_TRIGGER_ONEND,true);
        optionalArgs.Add(UtilsManager.OPT_EFF_SFX_BEGIN,"ENEMY_DEBUFF_PETRIFY");

        EffectData PetrifyEffect = UtilsManager.getGenericSkillEffect(parentSkill,type,optionalArgs);

        PetrifyEffect.OnTick += delegate(Character character, EffectData effect, BattleManager battleManager) {
            // Uses the same base formula as Torture, but the result is rounded with RoundToInt
            // instead of truncated, and the damage type is set to Skill.
            float dmgTocharacter = parentSkill.BaseEffectNumber + (int)(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti);


            DamageData data = new DamageData();
            data.Type = DamageData.DamageType.Skill;
            data.Amount = Mathf.RoundToInt(dmgTocharacter);
            character.damage(data, true);
        };

        PetrifyEffect.OnBeginEffect += delegate(Character character,List<EnemyContainer> currentEnemies,List<Character> currentCharacters,BattleManager battleManager,EffectData effect) { 

            character.isStunned = true;
            character.canBeHealed = false;
           
            // The end and dispel handlers find this component by type under "SpriteContainer", so
            // the component and that child name must stay as they are for cleanup to work.
            var _2dxFX_Stone = character.characterModel.gameObject.transform.Find("SpriteContainer").gameObject.AddComponent<_2dxFX_StoneFX>();
            // Unity names the instance after the prefab plus "(Clone)", which is how the end
            // handler finds and destroys this wall again.
            GameObject petrifiedEffect = GameObject.Instantiate(SkillDataController.SDM.PetrifiedWallEffectPrefab);
            // Passing false to SetParent keeps the prefab's local position, rotation and scale
            // relative to the character model.
            petrifiedEffect.transform.SetParent(character.characterModel.transform,false);
            // The animator is switched off so the sprite stays frozen in its current pose; the end
            // handler turns it back on.
            character.characterModel.gameObject.GetComponent<Animator>().enabled = false;


            };

        PetrifyEffect.OnEndEffect += delegate(Character character,List<EnemyContainer> currentEnemies,List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
                character.isStunned = false;

            character.canBeHealed = true;
            MonoBehaviour.Destroy(character.characterModel.gameObject.transform.Find("SpriteContainer").gameObject.GetComponent<_2dxFX_StoneFX>());
            MonoBehaviour.Destroy(character.characterModel.gameObject.transform.Find("V3_SkillEffectsWall_Petrify(Clone)").gameObject);
            character.characterModel.gameObject.GetComponent<Animator>().enabled = true;

            // The copy is built before the scans so the same new instance goes to whichever
            // character is chosen.
            EffectData dupeEffect = getPetrifyEffect(parentSkill,caster);

       

            int currCharacterDistanceFromCenter = character.partyPosition; 
          

            // SortByPartyPos sorts in descending order. So the first scan reaches the nearest
            // lower position first: with positions 4, 3, 2, 1 and the target at 3, it picks 2 if
            // alive, else 1. The petrified character itself is skipped, since its position is
            // neither lower nor higher than its own.
            currentCharacters.Sort(SortByPartyPos);

            bool hasToApply = false;
            //check left (lower value) e.g compare 4 with 3, if 3 is not dead, give it to 3

            foreach (Character c in currentCharacters){

                if(c.partyPosition < currCharacterDistanceFromCenter && !c.isDead){
                    c.AddOngoingEffect(dupeEffect,false);
                    hasToApply = true;
                    break;
                }
            }

             //check right (higher value) e.g compare 2 with 3, if 3 is not dead, give it to 3 (skip duplicates)
            if(hasToApply == false){
                // In the same descending order this scan reaches the highest position above the
                // target first: with positions 5, 4 and the target at 3, it tries 5 before 4.
                foreach(Character c in currentCharacters){

                    if(c.partyPosition > currCharacterDistanceFromCenter && !c.isDead){
                        c.AddOngoingEffect(dupeEffect,false);
                        hasToApply = true;
                        break;
                    }
                }
            }
               

            //applies again to the same character if all party is dead
            if(hasToApply == false){
                // This is set before re-applying to the same character so that a dispel of the
                // new copy no longer triggers the end, which would hand it on again.
                dupeEffect.onDispelTriggerOnEnd = false;
                character.AddOngoingEffect(dupeEffect,false);
            }

            };

          // These five cleanup steps repeat the first five steps of the end handler, so a change
          // to one set must be made to the other. When onDispelTriggerOnEnd is still true, this
          // handler does nothing and OnEndEffect does the cleanup and the hand-on.
          PetrifyEffect.OnDispelEffect += delegate(Character character,List<EnemyContainer> currentEnemies,List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
            // A copy kept on the same character skips OnEndEffect when dispelled, so its stone is
            // taken off here without handing it on.
            if (!effect.onDispelTriggerOnEnd) {
                character.isStunned = false;
                character.canBeHealed = true;
                MonoBehaviour.Destroy(character.characterModel.gameObject.transform.Find("SpriteContainer").gameObject.GetComponent<_2dxFX_StoneFX>());
                MonoBehaviour.Destroy(character.characterModel.gameObject.transform.Find("V3_SkillEffectsWall_Petrify(Clone)").gameObject);
                character.characterModel.gameObject.GetComponent<Animator>().enabled = true;
            }
            };

		return PetrifyEffect;



    }

    /// <summary>
    /// The arguments are compared in reverse order, so higher partyPosition sorts first. For p1 at
    /// 1 and p2 at 3, 3.CompareTo(1) is 1, which places p1 after p2.
    /// </summary>
    public static int SortByPartyPos(Character p1, Character p2)
    {
     
        return p2.partyPosition.CompareTo(p1.partyPosition);
    }

    /// <summary>
    /// Builds a buff that makes the holder invulnerable from begin to end. Its OnUpdate only counts
    /// down a captured timer; nothing in this effect removes it or updates an icon.
    /// </summary>
    public EffectData getBarrierEffect(Skill parentSkill,Character caster = null){

        EffectData BarrierEffect = new EffectData();
        BarrierEffect.ParentSkill = parentSkill;
        BarrierEffect.isDispelable = false;
        BarrierEffect.isStackable = false;
        BarrierEffect.type = EffectData.EffectType.Buff;


        BarrierEffect.EffectIcon = parentSkill.Icon;


        float duration = parentSkill.duration;

        BarrierEffect.OnUpdate += delegate(Character character, float deltaTime, GameObject statusIcon,BattleManager battleManager, EffectData effect) {

            int prevSeconds = Mathf.FloorToInt(duration);
            duration -= deltaTime;

        };

        BarrierEffect.OnBeginEffect += delegate(Character character,List<EnemyContainer> currentEnemies,List<Character> currentCharacters,BattleManager battleManager,EffectData effect) { 
                character.setInVulnerable(true);
                
            };

        BarrierEffect.OnEndEffect += delegate(Character character,List<EnemyContainer> currentEnemies,List<Character> currentCharacters, BattleManager battleManager, EffectData effect) { 
                character.setInVulnerable(false);
            };



        return BarrierEffect;
    }


    /// <summary>
    /// Builds a debuff through the generic helper, with the given duration and stacking settings.
    /// It raises damageTakenPercent by damgeTakenIncrease on begin and lowers it by the same amount
    /// on end.
    /// </summary>
    public EffectData getShockEffect(float damgeTakenIncrease,float duration,bool isStackable = false, int maxStack = 1){

        // A new Skill is made on each call just to carry the name, key and icon; the caller
        // supplies no parent skill.
        Skill skill = new Skill(){SkillName = "Shock", Key = "SHOCK",Icon = ShockEffectIcon};

        EffectData.EffectType type = EffectData.EffectType.Debuff;

        Dictionary<string, object> optionalArgs = new Dictionary<string, object>();
        optionalArgs.Add(UtilsManager.OPT_EFF_ISPERMANENT,false);
        optionalArgs.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT,false);
        optionalArgs.Add(UtilsManager.OPT_EFF_ISDISPELABLE,false);
        optionalArgs.Add(UtilsManager.OPT_EFF_DURATIONOVERRIDE,duration);
        optionalArgs.Add(UtilsManager.OPT_EFF_ISTACKABLE,isStackable);
        optionalArgs.Add(UtilsManager.OPT_EFF_MAXSTACK,maxStack);

        EffectData thorElectrifyEffect = UtilsManager.getGenericSkillEffect(skill,type,optionalArgs);

        thorElectrifyEffect.OnBeginEffect += delegate(Character character,List<EnemyContainer> currentEnemies,List<Character> currentCharacters,BattleManager battleManager,EffectData effect) { 
            character.damageTakenPercent+= damgeTakenIncrease;

            };

        thorElectrifyEffect.OnEndEffect += delegate(Character character,List<EnemyContainer> currentEnemies,List<Character> currentCharacters, BattleManager battleManager, EffectData effect) { 
                character.damageTakenPercent-= damgeTakenIncrease;
            };

        return thorElectrifyEffect;



    }

    /// <summary>
    /// Builds a timed attack-speed buff. Its duration is read from
    /// AttributesManager.ThorElectrifyDuration at creation, but the fill divides by the value read
    /// on each update, so both should stay the same during a fight.
    /// </summary>
    public EffectData getElectrifyEffict(){


        EffectData ElectrifyEffect = new EffectData();
        Skill skill = new Skill();
        skill.SkillName = "Electrify";
        skill.Key = "ELECTRIFY";
        ElectrifyEffect.ParentSkill = skill;
        ElectrifyEffect.isDispelable = false;
        ElectrifyEffect.isStackable = false;
        ElectrifyEffect.type = EffectData.EffectType.Buff;



        ElectrifyEffect.EffectIcon = ElectrifyEffectIcon;


        float duration = AttributesManager.ThorElectrifyDuration;
        ElectrifyEffect.OnUpdate += delegate(Character character, float deltaTime, GameObject statusIcon,BattleManager battleManager, EffectData effect) {

            int prevSeconds = Mathf.FloorToInt(duration);
            duration -= deltaTime;


            Image overlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
            overlay.fillAmount = Mathf.Abs((duration / AttributesManager.ThorElectrifyDuration )  -1);

            if (duration <= 0 )
            {
                character.RemoveOngoingEffect(ElectrifyEffect);

            }
                

        };

        ElectrifyEffect.OnBeginEffect += delegate(Character character,List<EnemyContainer> currentEnemies,List<Character> currentCharacters,BattleManager battleManager,EffectData effect) { 
                // The change is applied through the character's characterType rather than the
                // instance. For example, a setting of 25 adds 0.25 on begin and the end handler
                // adds -0.25.
                setCurrentAttackSpdMultiByChar(character.characterType, (AttributesManager.ThorElectrifyAttSpd / 100f) );
            };
        ElectrifyEffect.OnEndEffect += delegate(Character character,List<EnemyContainer> currentEnemies,List<Character> currentCharacters, BattleManager battleManager, EffectData effect) { 
                setCurrentAttackSpdMultiByChar(character.characterType, -(AttributesManager.ThorElectrifyAttSpd / 100f));
            };



        return ElectrifyEffect;



    }


    /// <summary>
    /// Builds a stackable buff that raises critMulti by RampageCritDamageStack/100 on each begin;
    /// for example, a value of 10 adds 0.1 per application.
    /// </summary>
    public EffectData getRampageEffict(){


        EffectData RampageEffect = new EffectData();
        Skill skill = new Skill();
        skill.SkillName = "Rampage";
        skill.Key = "RAMPAGE";
        RampageEffect.ParentSkill = skill;
        RampageEffect.isDispelable = false;
        RampageEffect.isStackable = true;
        RampageEffect.type = EffectData.EffectType.Buff;


        RampageEffect.EffectIcon = RampageEffectIcon;


        // 999999 seconds is about 11.6 days, so in practice the timer never ends and the effect
        // lasts until something removes it.
        float duration = 999999;
        RampageEffect.OnUpdate += delegate(Character character, float deltaTime, GameObject statusIcon,BattleManager battleManager, EffectData effect) {

            int prevSeconds = Mathf.FloorToInt(duration);
            duration -= deltaTime;
         

            if (duration <= 0 )
            {
                character.RemoveOngoingEffect(RampageEffect);

            }
                

        };

        RampageEffect.OnBeginEffect += delegate(Character character,List<EnemyContainer> currentEnemies,List<Character> currentCharacters,BattleManager battleManager,EffectData effect) { 
            character.critMulti += ((AttributesManager.RampageCritDamageStack/100f));
            };

        RampageEffect.OnEndEffect += delegate(Character character,List<EnemyContainer> currentEnemies,List<Character> currentCharacters, BattleManager battleManager, EffectData effect) { 
            character.critMulti -= ((AttributesManager.RampageCritDamageStack/100f));
            };



        return RampageEffect;



    }

    /// <summary>
    /// Builds an open-ended buff that adds the parent skill's BaseEffectNumber to HPregenPerSecond.
    /// ParentSkill is a new Skill that copies only the name and key, while the icon comes from the
    /// parent skill directly.
    /// </summary>
    public EffectData getCRRegenEffect(Skill parentSkill){


        EffectData CRRegenEffect = new EffectData();
        Skill skill = new Skill();
        skill.SkillName = parentSkill.SkillName;
        skill.Key = parentSkill.Key;
        CRRegenEffect.ParentSkill = skill;
        CRRegenEffect.isDispelable = false;
        CRRegenEffect.isStackable = false;
        CRRegenEffect.type = EffectData.EffectType.Buff;

        CRRegenEffect.EffectIcon = parentSkill.Icon;

        float duration = 999999;
        CRRegenEffect.OnUpdate += delegate(Character character, float deltaTime, GameObject statusIcon,BattleManager battleManager, EffectData effect) {

            int prevSeconds = Mathf.FloorToInt(duration);
            duration -= deltaTime;
         

            if (duration <= 0 )
            {
                character.RemoveOngoingEffect(CRRegenEffect);

            }
                

        };

        CRRegenEffect.OnBeginEffect += delegate(Character character,List<EnemyContainer> currentEnemies,List<Character> currentCharacters,BattleManager battleManager,EffectData effect) { 
            character.HPregenPerSecond += ((parentSkill.BaseEffectNumber));
            };
        CRRegenEffect.OnEndEffect += delegate(Character character,List<EnemyContainer> currentEnemies,List<Character> currentCharacters, BattleManager battleManager, EffectData effect) { 
            character.HPregenPerSecond -= ((parentSkill.BaseEffectNumber));
            };



        return CRRegenEffect;

    }


    /// <summary>
    /// Builds an open-ended buff that takes the parent skill's BaseEffectMulti off HPregenPerSecond
    /// on begin and gives it back on end, so regen is lowered by that amount while the buff is
    /// active.
    /// </summary>
    public EffectData getCRFortificationEffect(Skill parentSkill){


        EffectData CRFortificationEffect = new EffectData();
        Skill skill = new Skill();
        skill.SkillName = parentSkill.SkillName;
        skill.Key = parentSkill.Key;
        CRFortificationEffect.ParentSkill = skill;
        CRFortificationEffect.isDispelable = false;
        CRFortificationEffect.isStackable = false;
        CRFortificationEffect.type = EffectData.EffectType.Buff;


        CRFortificationEffect.EffectIcon = parentSkill.Icon;


        float duration = 999999;
        CRFortificationEffect.OnUpdate += delegate(Character character, float deltaTime, GameObject statusIcon,BattleManager battleManager, EffectData effect) {

            int prevSeconds = Mathf.FloorToInt(duration);
            duration -= deltaTime;
         

            if (duration <= 0 )
            {
                character.RemoveOngoingEffect(CRFortificationEffect);

            }
                

        };

        CRFortificationEffect.OnBeginEffect += delegate(Character character,List<EnemyContainer> currentEnemies,List<Character> currentCharacters,BattleManager battleManager,EffectData effect) { 
            character.HPregenPerSecond -= ((parentSkill.BaseEffectMulti));
            };
        CRFortificationEffect.OnEndEffect += delegate(Character character,List<EnemyContainer> currentEnemies,List<Character> currentCharacters, BattleManager battleManager, EffectData effect) { 
            character.HPregenPerSecond += ((parentSkill.BaseEffectMulti));
            };



        return CRFortificationEffect;


    }


    /// <summary>
    /// Builds a timed global buff that lowers five damage multipliers on every boss by a percentage
    /// that depends on whether the artifact is divine. When its timer runs out, it removes itself
    /// through battleManager.RemoveGlobalOngoingEffect instead of from a character.
    /// </summary>
    public EffectData getEdgeOfEternityEffect(Artifact artifact, float durationInput){
        
        EffectData EdgeOfEternityEffect1 = new EffectData();
        Skill skill = new Skill();
        skill.SkillName = "Edge Of Eternity";
        skill.Key = "EDGE_OF_ETERNITY";
        EdgeOfEternityEffect1.ParentSkill = skill;
        EdgeOfEternityEffect1.isDispelable = false;
        EdgeOfEternityEffect1.isStackable = false;
        EdgeOfEternityEffect1.type = EffectData.EffectType.Buff;


        EdgeOfEternityEffect1.EffectIcon = EdgeOfEternityIcon;


        float duration = durationInput;
        // The attribute is a percentage, so a value of 20 becomes 0.2 here, and a boss multiplier
        // of 1 becomes 0.8 for the duration.
        float reduction = artifact.isDivine ? AttributesManager.EdgeOEternityDmgReductionDivine : AttributesManager.EdgeOEternityDmgReduction;
        reduction /= 100;
        EdgeOfEternityEffect1.OnUpdate += delegate(Character character, float deltaTime, GameObject statusIcon,BattleManager battleManager, EffectData effect) {

            int prevSeconds = Mathf.FloorToInt(duration);
            duration -= deltaTime;

            // The icon is tested before use, so an update without a status icon still counts the
            // timer down.
            if(statusIcon){
                Image overlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();
                overlay.fillAmount = Mathf.Abs((duration / durationInput )  -1);
            }


            if (duration <= 0 )
            {
                battleManager.RemoveGlobalOngoingEffect(EdgeOfEternityEffect1);

            }
                

        };

        EdgeOfEternityEffect1.OnBeginEffect += delegate(Character character,List<EnemyContainer> currentEnemies,List<Character> currentCharacters,BattleManager battleManager,EffectData effect) { 
                // Containers without a BossCharacterObj are skipped. The end handler walks
                // allEnemiesContainers again when it runs, so the subtractions and additions only
                // cancel if that list holds the same bosses at both times.
                foreach(EnemyContainer eC in battleManager.allEnemiesContainers){
                    if(eC.BossCharacterObj){
                        eC.BossCharacterObj.PhysicalDmgMulti -= reduction;
                        eC.BossCharacterObj.FireDmgMulti -= reduction;
                        eC.BossCharacterObj.IceDmgMulti -= reduction;
                        eC.BossCharacterObj.LightningDmgMulti -= reduction;
                        eC.BossCharacterObj.NemesisDmgMulti -= reduction;
                    }
                }
                
            };

        EdgeOfEternityEffect1.OnEndEffect += delegate(Character character,List<EnemyContainer> currentEnemies,List<Character> currentCharacters, BattleManager battleManager, EffectData effect) { 
                foreach(EnemyContainer eC in battleManager.allEnemiesContainers){
                    if(eC.BossCharacterObj){
                        eC.BossCharacterObj.PhysicalDmgMulti += reduction;
                        eC.BossCharacterObj.FireDmgMulti += reduction;
                        eC.BossCharacterObj.IceDmgMulti += reduction;
                        eC.BossCharacterObj.LightningDmgMulti += reduction;
                        eC.BossCharacterObj.NemesisDmgMulti += reduction;
                    }
                }
            };



        return EdgeOfEternityEffect1;
    }

    /// <summary>
    /// Builds an environment buff that turns on tank swapping for the fight. Begin sets the flag
    /// only when battleManager.isDungeon is true, but end always clears it.
    /// </summary>
    public EffectData getSwapEffect() {
        EffectData swapEffect = new EffectData();
        Skill skill = new Skill();
        skill.SkillName = "Swap";
        skill.Key = "SWAP";
        skill.Description = String.Format("You can perform a tank swap in this fight by clicking on a new action button added between the Tank and Berzerker's portrait when engaged");
        skill.Icon = SwapIcon;
        swapEffect.ParentSkill = skill;
        swapEffect.isDispelable = false;
        swapEffect.isStackable = false;
        swapEffect.characterisic = EffectData.EffectCharacterisic.Environment;
        swapEffect.type = EffectData.EffectType.Buff;
        swapEffect.EffectIcon = skill.Icon;


        swapEffect.OnUpdate += delegate(Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect){

        };

        swapEffect.OnBeginEffect += delegate(Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters,BattleManager battleManager, EffectData effect) {
                if (battleManager.isDungeon) {
                    battleManager.BattlePartyPositionManager.swappingEnabled = true;

                }

            };

        swapEffect.OnEndEffect += delegate(Character character,List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager,EffectData effect) {
                battleManager.BattlePartyPositionManager.swappingEnabled = false;

                
            };

        swapEffect.OnDispelEffect += delegate (Character character,List<EnemyContainer> currentEnemies,List<Character> currentCharacters, BattleManager battleManager,EffectData effect) {
                
            };


        return swapEffect;

    }


    #region Ascend
    /// <summary>
    /// The player's current level is used unless an override other than -1 is given. The thresholds
    /// are checked from tier three down, and a level below tierOneLevel still returns 1, so the
    /// result is always 1, 2 or 3.
    /// </summary>
    public static int getAscendTierFromLevel(int levelOveride = -1) {
        int playerLevel = PlayerDataController.PDM.currentPlayerData.currentLevel;

        if (levelOveride != -1) {
            playerLevel = levelOveride;
        }

        if (playerLevel >= tierThreeLevel) {
            return 3;
        }
        else if (playerLevel >= tierTwoLevel) {
            return 2;
        }
        else if (playerLevel >= tierOneLevel) {
            return 1;
        }

        return 1;
    }

    /// <summary>
    /// This reverses the tier lookup; any tier other than 2 or 3 falls back to tierOneLevel.
    /// </summary>
    public static int getAscendLevelFromTier(int tier) {
        if (tier == 1) {
            return tierOneLevel;
        }
        else if (tier == 2) {
            return tierTwoLevel;
        }
        else if (tier == 3) {
            return tierThreeLevel;
        }

        return tierOneLevel;
    }

    /// <summary>
    /// Only tiers 1 and 2 have their own value, so tier 3 and any other input return the tier-one
    /// bonus. The damage, EXP, gold and healpower lookups below follow the same pattern.
    /// </summary>
    public static float getAscendTierHPBonus(int tier) {
        if (tier == 1) {
            return tierOneHPBonus;

        }
        else if (tier == 2) {
            return tierTwoHPBonus;
        }

        return tierOneHPBonus;

    }

    public static float getAscendTierDamageBonus(int tier) {
        if (tier == 1) {
            return tierOneDmgBonus;

        }
        else if (tier == 2) {
            return tierTwoDmgBonus;
        }

        return tierOneDmgBonus;


    }


    public static float getAscendEXPBonus(int tier) {
        if (tier == 1) {
            return tierOneEXPBonus;

        }
        else if (tier == 2) {
            return tierTwoEXPBonus;
        }


        return tierOneEXPBonus;
    }

    public static float getAscendGoldBonus(int tier) {
        if (tier == 1) {
            return tierOneGoldBonus;

        }
        else if (tier == 2) {
            return tierTwoGoldBonus;
        }
        return tierOneGoldBonus;

    }

    public static float getAscendHealpowerBonus(int tier) {
        if (tier == 1) {
            return tierOneHealpowerBonus;

        }
        else if (tier == 2) {
            return tierTwoHealpowerBonus;
        }
        return tierOneHealpowerBonus;

    }

    #endregion


    #region Economy


    /// <summary>
    /// The reward is 2·level^1.45 + level·baseGold·0.415, rounded. For level 1 that is 2 +
    /// 0.415·baseGold; the power term grows faster than the linear one at higher levels.
    /// </summary>
    public static int getBaseGoldRewardBySuggestedLevel(int level) {


        float powC = 2;

        float gldReward = powC * Mathf.Pow(level, 1.45f) + (level * baseGold * .415f);

        return Mathf.RoundToInt(gldReward);
    }

    /// <summary>
    /// Returns 0 when the save info is null or its key matches no artifact; otherwise the result is
    /// the upgrade price. The price starts at hiddenItemLevel/1.25·baseUpgradeGold, which is scaled
    /// by rarity, then by the share of quality still available, and finally by 1.6 for each upgrade
    /// already made.
    /// </summary>
    public static int getBaseGoldUpgradeByArtifactSaveInfo(ArtifactSaveInfo artifactSaveInfo) {

        if (artifactSaveInfo == null) {
            return 0;
        }

        Artifact artifact = ArtifactDataController.ADM.getArtifactByKey(artifactSaveInfo.ArtifactKey);


        if (artifact == null) {
            return 0;
        }


        float baseGolden = (artifact.getHiddenItemLevel(artifactSaveInfo) / 1.25f) * baseUpgradeGold;
        // 1.15 applies to every rarity not listed below. For example, an item level of 50 gives
        // 40·baseUpgradeGold, and Epic turns that into 84·baseUpgradeGold.
        float raritySpike = 1.15f;

        if (artifact.Rarity == Artifact.RarityType.Rare) {
            raritySpike = 1.7f;

        }
        else if (artifact.Rarity == Artifact.RarityType.Epic) {
            raritySpike = 2.1f;
        }
        else if (artifact.Rarity == Artifact.RarityType.Legendary) {
            raritySpike = 2.8f;
        }


        float totalCost = baseGolden * raritySpike;


        int potentialTotalQuality = (artifactSaveInfo.hiddenQuality - artifactSaveInfo.numOfUpgrade);//As you upgrade, your quality is increased but the quality of the upgradable potential starts reducing. 
        float percentRemaining = (float)potentialTotalQuality / (float)OtherGameDataController.MaxQuality;
        float remainingCostMade = totalCost * percentRemaining;


        // Each past upgrade multiplies the cost by 1.6, so two upgrades give 1.6² = 2.56 and three
        // give 4.096.
        float upgradeCostCloneCalc = remainingCostMade * (Mathf.Pow(1.6f, artifactSaveInfo.numOfUpgrade));


        return Mathf.RoundToInt(upgradeCostCloneCalc);



    }

    /// <summary>
    /// The sell price is 30% of the current upgrade cost, rounded, so it also drops to 0 when the
    /// artifact cannot be found.
    /// </summary>
    public static int getBaseSellGoldByArtifactSaveInfo(ArtifactSaveInfo artifactSaveInfo) {
        return Mathf.RoundToInt(getBaseGoldUpgradeByArtifactSaveInfo(artifactSaveInfo) * 0.3f);
    }


    /// <summary>
    /// The base is hiddenItemLevel·108, multiplied by tier·6 only when the tier is above 1. For
    /// example, item level 50, tier 2 and Epic give 5400, then ×12 = 64800, then ×1.4 = 90720.
    /// </summary>
    public static int getInitAugmentCostByArtifact(Artifact artifact, ArtifactSaveInfo artifactSaveInfo) {
        //Generic augmentation cost:
        #region Generic augmentation cost
        float baseGolden = 108;
        float raritySpike = 1.15f;

        float totalCost = (artifact.getHiddenItemLevel(artifactSaveInfo) * baseGolden);
        if (artifactSaveInfo.tier > 1) {
            totalCost *= (artifactSaveInfo.tier * 6);
        }

        if (artifact.Rarity == Artifact.RarityType.Rare) {
            raritySpike = 1.25f;

        }
        else if (artifact.Rarity == Artifact.RarityType.Epic) {
            raritySpike = 1.4f;
        }
        else if (artifact.Rarity == Artifact.RarityType.Legendary) {
            raritySpike = 1.6f;
        }


        float augmentCost = totalCost * raritySpike;
        #endregion
        return Mathf.RoundToInt(augmentCost);



    }

    /// <summary>
    /// The base is hiddenItemLevel·2, with the same tier·6 step, then scaled by rarity, by 0.56 per
    /// locked augmentation and by 1.32 per tier above 1 of the highest augmentation. For example,
    /// item level 50, tier 1 and Legendary give 210; two locks give ×2.12 = 445.2; a max tier of 3
    /// gives ×3.64 = 1620.5, which rounds to 1621.
    /// </summary>
    public static int getREAugmentCostByArtifact(Artifact artifact, ArtifactSaveInfo saveInfo) {
        //Stat Reroll Cost:
        #region Stat Reroll Cost
        float baseGoldReRolled = 2;
        float raritySpikeReRoll = 1.2f;

        float totalCostReRoll = (artifact.getHiddenItemLevel(saveInfo) * baseGoldReRolled);
        if (saveInfo.tier > 1) {
            totalCostReRoll *= (saveInfo.tier * 6);
        }

        if (artifact.Rarity == Artifact.RarityType.Rare) {
            raritySpikeReRoll = 1.4f;

        }
        else if (artifact.Rarity == Artifact.RarityType.Epic) {
            raritySpikeReRoll = 1.8f;
        }
        else if (artifact.Rarity == Artifact.RarityType.Legendary) {
            raritySpikeReRoll = 2.1f;
        }
        //take into account number of augmentations locked. 

        float augmentCostReRoll = totalCostReRoll * raritySpikeReRoll;

        float costModAugments = augmentCostReRoll * (1 + (AttributesManager.ATRM.getNumberofLockedAugmentationBySaveInfo(saveInfo) * .56f));




        #region Stat Tier Reroll
        // Starting at 1 means that when no augmentation attribute exists, or none is above tier 1,
        // the tier factor is 1 and leaves the cost unchanged.
        int maxTierAugm = 1;
        for (int i = 0; i < saveInfo.SaveAttributes.Count; i++) {
            ArtifactSaveAttribute aSA = saveInfo.SaveAttributes[i];
            if (aSA.addedType == ArtifactAttribute.AddedType.AUGMENTATION && aSA.tier > maxTierAugm) {
                maxTierAugm = aSA.tier;
            }
        }

        float costModTier = costModAugments * (1 + ((maxTierAugm - 1) * 1.32f));


        #endregion





        return Mathf.RoundToInt(costModTier);

        #endregion

    }


    /// <summary>
    /// The cost is a flat 10000 raised by half for each locked augmentation; for example, two locks
    /// give 10000·2 = 20000.
    /// </summary>
    public static int getBaseEssenceRerollCostBySaveInfo(ArtifactSaveInfo artifactSaveInfo) {

        float baseGolden = 10000;

        float costMod = (baseGolden * (1 + (AttributesManager.ATRM.getNumberofLockedAugmentationBySaveInfo(artifactSaveInfo) * .5f)));


        return Mathf.RoundToInt(costMod);


    }


    #endregion
}
