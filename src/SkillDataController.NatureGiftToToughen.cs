/*
 * Healer and tank skill handlers that run when a skill is cast. Each OnCast_ method fires the
 * caster's "skill" animation and picks its targets. It then heals or damages them at once, or
 * attaches an EffectData built by one of the get...Effect factories here. Those effects keep their
 * timers and amounts in captured locals: OnUpdate counts the time down each frame, OnBeginEffect
 * applies stat changes and OnEndEffect subtracts the same captured values. Star Call has two
 * steps: the cast only queues a projectile on battleManager.playerProjectiles, and
 * OnParticleImpact_StarCall deals the damage later. Holy Shield and Smite hand targets to
 * skill.Consume; the OnConsume_ methods here build the matching shield or debuff.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;


public partial class SkillDataController : MonoBehaviour {


	/// <summary>
	/// Nature Gift (Healer)
	/// </summary>
	public static void OnCast_NatureGift(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer){



		// The animation fires before the enemy branch returns, so enemy and player casts both
		// animate.
		caster.characterModel.GetComponent<Animator>().SetTrigger ("skill");

		// Enemy cast: every enemy container holding a boss character gets its own tick heal from
		// getEnemyNatureGiftEffect, and the player-side heal below is skipped.
		if (caster.isEnemy) {
			foreach (EnemyContainer ec in battleManager.allEnemiesContainers) {

				// Unity's implicit bool on a component is false both for null and for a destroyed
				// object.
				if (ec.BossCharacterObj) {

					ec.BossCharacterObj.AddOngoingEffect (getEnemyNatureGiftEffect (caster, skill));
				}

			}

			return;
		
		} 

		// skill.targets is appended to, not cleared, so any entries already in it stay in the loop
		// below.
		skill.targets.Add (battleManager.Tank);
		skill.targets.Add (battleManager.DPS1);
		skill.targets.Add (battleManager.DPS2);
		skill.targets.Add (battleManager.Healer);


		// While either of these battle effects is active, the mid-position boss is healed and
		// buffed too, provided both its container and its character exist.
		if (battleManager.effectExist ("ORRA_CHALLENGE") || battleManager.effectExist ("SAVE_THE_SPIRIT")) {
			if(battleManager.getEnemyContainerByBossPosition(Boss.Position.Mid)!=null && battleManager.getEnemyContainerByBossPosition(Boss.Position.Mid).BossCharacterObj!=null){
				skill.targets.Add (battleManager.getEnemyContainerByBossPosition (Boss.Position.Mid).BossCharacterObj);
			}

		}
		// Dead targets are skipped entirely: they get neither the instant heal nor the buff.
		foreach (Character ch in skill.targets) {

			if (!ch.isDead) {

				// Instant heal is the skill's scaled number. Recreation multiplies it when the
				// target is under the threshold, which is compared as a fraction. Example: scaled
				// 200, HP 20%, threshold 0.3 and multiplier 1.5 give 300.
				float healamount = OtherGameDataController.getScaledSkillNumber(skill);

				if(ch.getHPPercentage()/100f<ArtifactDataController.RecreationBonusThreshhold && PlayerDataController.PDM.isArtifactEquipped("RECREATION")){


					healamount*=ArtifactDataController.RecreationBonusMulti;
				
				}

				// Rounding happens only here, after any Recreation multiplier.
				ch.heal (Mathf.RoundToInt(healamount), false, true, skill.Key);

				// Each living target gets a fresh effect instance, so each one has its own
				// duration counter.
				ch.AddOngoingEffect (getNatureGiftEffect (caster, skill));
			}
		}
			

	}

	/// <summary>
	/// Enemy heal over time: a generic buff whose ticks heal the holder by caster spell power times
	/// BaseEffectMulti. For example, power 500 and multiplier 0.2 heal 100 per tick. Tick timing
	/// comes from the generic effect, not from this method.
	/// </summary>
	public static EffectData getEnemyNatureGiftEffect(Character caster, Skill parentSkill){

		EffectData Effect = UtilsManager.getGenericSkillEffect (parentSkill, EffectData.EffectType.Buff, new Dictionary<string, object> () {
			{ UtilsManager.OPT_EFF_ISPERMANENT, false },
			{ UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
			{ UtilsManager.OPT_EFF_ISDISPELABLE,  false },
			{ UtilsManager.OPT_EFF_ISTACKABLE, false },
			{ UtilsManager.OPT_EFF_VFX_TICK, SDM.NatureGiftPrefab },
		});
		// Computed once when the effect is built, so later changes to the caster's spell power
		// don't change the tick amount.
		int healAmount = Mathf.RoundToInt(caster.getPlayerSpellPowerValue () * parentSkill.BaseEffectMulti);

		// Each tick heals the character carrying the effect, not the caster.
		Effect.OnTick += delegate(Character character, EffectData effect,BattleManager battleManager){
			character.heal(healAmount, false, true, parentSkill.Key);
		};
		return Effect;
	}



	/// <summary>
	/// Player heal over time. Its duration, countdown and per-second base are closure locals, so
	/// every call returns an independent timer.
	/// </summary>
	public static EffectData getNatureGiftEffect(Character caster, Skill parentSkill){

		EffectData NatureGiftEffect = new EffectData();
		//buffs


		NatureGiftEffect.ParentSkill = parentSkill;
		NatureGiftEffect.isDispelable = false;
		NatureGiftEffect.isStackable = false;
		NatureGiftEffect.type = EffectData.EffectType.Buff;
		NatureGiftEffect.EffectIcon = parentSkill.Icon;


		// Called with its name as spelled.
		float maxDuration = getNatureGiftDruation(parentSkill);
		float currentDuration = maxDuration;

		//getting the above stat effects
		float healPersec = OtherGameDataController.getScaledSkillNumber (parentSkill, false, 0, true);


		// Patience is checked once, when the effect is built; equipping it mid-effect has no
		// influence.
		bool isPatienceEquipped = SocketDataController.isRuneWordEquipped(SocketDataController.Patience);

		NatureGiftEffect.OnUpdate += delegate(Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) {

			// The whole-second value before subtracting. A tick fires whenever the floor drops.
			// With maxDuration 5, the first frame (5 to 4.98) ticks, then each drop below 4, 3, 2,
			// 1 and 0 ticks, six in all. A frame long enough to cross two boundaries still gives
			// only one tick.
			int oldSeconds = Mathf.FloorToInt (currentDuration);

			currentDuration -= deltaTime;

			// Exposes the remaining time on the effect object.
			NatureGiftEffect.leftOverDuration = currentDuration;

			if (statusIcon) {
				// The overlay fills from 0 to 1 as time runs out, because |t/max - 1| is 0 at full
				// duration and 1 at zero. For example, 3 of 12 seconds left gives 0.75.
				Image durationOverlay = statusIcon.transform.Find ("RemainingTimeOverlay").gameObject.GetComponent<Image> ();

				durationOverlay.fillAmount = Mathf.Abs (currentDuration / maxDuration - 1);

			}

			if(Mathf.FloorToInt(currentDuration)<oldSeconds){

				SpriteManager.SPM.SpawnVFXInterface (character, SDM.NatureGiftPrefab, 1);
			


				// Patience adds 1% per elapsed whole second, using maxDuration minus the pre-tick
				// floor. Example: max 10 and oldSeconds 7 give 3, so the multiplier is 1.03. The
				// first tick of an integer duration gets no bonus.
				float bonusMulti = 1;

				if (isPatienceEquipped) {

					int totalResist = Mathf.RoundToInt (maxDuration - oldSeconds);

					bonusMulti += (totalResist * 0.01f);
				}
				// The heal is rounded after scaling, again after Patience, and a third time after
				// Recreation.
				int healAmount = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(parentSkill, true, healPersec));
				healAmount = Mathf.RoundToInt (healAmount*( bonusMulti));
			
				if (character.getHPPercentage () / 100f < ArtifactDataController.RecreationBonusThreshhold && PlayerDataController.PDM.isArtifactEquipped ("RECREATION")) {
					healAmount = Mathf.RoundToInt(healAmount*ArtifactDataController.RecreationBonusMulti);
				}

				character.heal (healAmount, false, true, parentSkill.Key);
				// Every tick also calls removeEffectByKey for AGE, with 2 here against 5 in Ample
				// Heal.
				character.removeEffectByKey ("AGE", true, 2);
			}

	

		

			// Checked after the tick logic, so the final tick and the removal happen in the same
			// frame.
			if (currentDuration <= 0) {
				character.RemoveOngoingEffect	(NatureGiftEffect, true, true);
			}
		};


		// Begin and end are empty: this buff changes no stats and works only through its periodic
		// heal.
		NatureGiftEffect.OnBeginEffect += delegate(Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {

		};

		NatureGiftEffect.OnEndEffect += delegate(Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
		};
	

		return NatureGiftEffect;
	}



	/// <summary>
	/// Starcall (Healer)
	/// </summary>
	public static void OnCast_StarCall(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer, float castTimeSpent = 0f){

	
		// Animates even when the cast is then cancelled for lack of a selected enemy.
		caster.characterModel.GetComponent<Animator> ().SetTrigger ("skill");

		//cancel if no target
		if (battleManager.getSelectedEnemyContainer () == null)
			return;

		


		//get target
		Character target = battleManager.getSelectedEnemyContainer ().BossCharacterObj;

		// Stops if the selected container has no live boss character.
		if (!target)
			return;
		
		// Spawns above the healer: 15 units up and a random 1 to 2 units to the left. It is
		// parented to the healer model while keeping its world position, and its scale is reset to
		// 1.
		GameObject currentProjectile = Instantiate (SDM.StarCallPrefab, new Vector3 (battleManager.Healer.characterModel.transform.position.x - UnityEngine.Random.Range (1f, 2f), battleManager.Healer.characterModel.transform.position.y + 15f, battleManager.Healer.characterModel.transform.position.z), Quaternion.identity);
		// Hands the cast time to the impact child. OnParticleImpact_StarCall takes the same value
		// as its parameter for the Cometfall bonus.
		currentProjectile.transform.Find ("Impact").GetComponent<StarcallParticleManager> ().castTimeSpent = castTimeSpent;
		currentProjectile.transform.SetParent (battleManager.Healer.characterModel.transform, true);
		currentProjectile.transform.localScale = new Vector3 (1, 1, 1);
		Projectile projectile = new Projectile ();
		projectile.projectile = currentProjectile;
		projectile.speed = 25;
		// The aim point is fixed at cast time, 1.7 to the right of and 10 below the target, so a
		// target that moves afterwards is not followed.
		projectile.target = new Vector3 (target.transform.position.x + 1.7f, target.transform.position.y - 10f, target.transform.position.z);

		// Movement is left to whatever processes playerProjectiles; no damage is dealt at cast
		// time.
		battleManager.playerProjectiles.Add (projectile);

	}

	/// <summary>
	/// Static and given only the cast time, so it finds the BattleManager by searching the active
	/// scene's root objects for one named exactly "BattleManager". If none matches, nothing
	/// happens.
	/// </summary>
	public static void OnParticleImpact_StarCall(float castTimeSpent = 0){
		//get the active scene

		Scene scene = SceneManager.GetActiveScene ();

		//fetch its objects

		GameObject[] rootObjects = scene.GetRootGameObjects ();

		foreach (GameObject rootObj in rootObjects) {
		
			//find the battlemanager

			if (rootObj.name == "BattleManager") {
				//get its script
				BattleManager battleManager = rootObj.GetComponent<BattleManager> ();

				//play impact sound
				AudioManager.PlayOneShotAudio("CHARACTER_STAR_CALL_IMPACT");

				//get damage % talent upgrade level
				int currentLikeLevel = PlayerDataController.PDM.getTalentCurrentLevel ("STAR_CALL");

				// The skill is fetched again by key, because the impact receives no skill
				// reference.
				Skill skill = SDM.getSkillByKey ("STAR_CALL");


				// Only used for the crit roll below: the crit chance comes from the healer, while
				// damage goes to the selected enemy.
				Character target = battleManager.Healer;

				// The Cometfall bonus is COMETFALL_DMG times castTime raised to
				// COMETFALL_DMG_SCALING, capped at COMETFALL_DMG_MAX. For example, constants 0.5
				// and 1 with a 2-second cast give 1.0 before the cap.
				float artifactBonusMulti = 0;
			
				if (PlayerDataController.PDM.isArtifactEquipped ("COMETFALL")) {
					//calc the bonus
					artifactBonusMulti = ArtifactDataController.COMETFALL_DMG * Mathf.Pow (castTimeSpent, ArtifactDataController.COMETFALL_DMG_SCALING);

					if (artifactBonusMulti > ArtifactDataController.COMETFALL_DMG_MAX) {
						artifactBonusMulti = ArtifactDataController.COMETFALL_DMG_MAX;
					}

				}


				// The artifact bonus is added to the base multiplier, not multiplied with it.
				float totalDmgMulti = OtherGameDataController.STAR_CALL_DMG_MULTI + artifactBonusMulti;

				//calc the big damage
				int ogDamageAmount = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(skill) * skill.oneTimeMulti * totalDmgMulti);

	

				//check if chance to splash
				float splashChance = currentLikeLevel * TalentDataController.StarCallSplashChance / 100f;

				// The splash chance is talent level times StarCallSplashChance over 100; for
				// example, level 3 at 5 gives 0.15.
				float smallDmgAmount = 0;

				DamageData ogDamageData =new DamageData();
				ogDamageData.Type = DamageData.DamageType.Skill;

				ogDamageData.element = DamageData.DamageElement.Ice;

				ogDamageData.Amount = ogDamageAmount;
				ogDamageData.DamageSource = battleManager.Healer;
				ogDamageData.associatedSkillKey = skill.Key;

				// Kept so the splash record below can copy the crit result.
				bool canCrit = false;
				bool canSplash = false;

				// A crit happens only when STAR_LIGHT_CAN_CRIT is set; both the chance and the
				// multiplier come from the healer.
				if (OtherGameDataController.STAR_LIGHT_CAN_CRIT && UnityEngine.Random.value < target.getTotalCritChance())
				{
					canCrit = true;
					ogDamageData.Amount = Mathf.RoundToInt(ogDamageData.Amount*battleManager.Healer.getTotalCritMulti());
					ogDamageData.isCrit = canCrit;

				}

				
					


		


				// The splash roll is independent of the crit roll. Splash damage is a percent of
				// the already critted amount. Example: level 2 at 10 per level gives 20% of 1000,
				// which is 200.
				if (UnityEngine.Random.value < splashChance) {
			
					canSplash = true;
					smallDmgAmount = (currentLikeLevel * TalentDataController.StarCallSplashDamage / 100f * ogDamageData.Amount);
				} 

				// This record is always built, with Amount 0 unless splash succeeded, and it
				// copies the main hit's crit flag.
				DamageData smallDamageData =new DamageData();
				smallDamageData.Type = DamageData.DamageType.Skill;
				smallDamageData.isCrit = canCrit;
				smallDamageData.element = DamageData.DamageElement.Ice;
				smallDamageData.Amount = 0;
				smallDamageData.DamageSource = battleManager.Healer;
				smallDamageData.associatedSkillKey = skill.Key;

				if (canSplash) {
					smallDamageData.Amount = Mathf.RoundToInt(smallDmgAmount);
				}


				




				// Selection is read at impact time, so a change made while the star is in flight
				// redirects the main hit. With nothing selected, splash still hits every enemy.
				EnemyContainer selectedContainer = battleManager.getSelectedEnemyContainer ();

				//check if splash

				if (canSplash) {

					//apply small damage to all besides selected because they do already get damaged
					foreach (EnemyContainer currentEnemyContainer in battleManager.allEnemiesContainers) {
						// Compares characters, so the selected enemy never takes splash on top of
						// its main hit.
						if (currentEnemyContainer.BossCharacterObj && (selectedContainer == null || currentEnemyContainer.BossCharacterObj != selectedContainer.BossCharacterObj)) {
							currentEnemyContainer.BossCharacterObj.damage (smallDamageData, true);
						}
					}


				}  

				if (selectedContainer != null && selectedContainer.BossCharacterObj) {

				

					// The main hit is applied after the splash.
					selectedContainer.BossCharacterObj.damage(ogDamageData, true);

				}

			}
		}
			
	}

	/// <summary>
	/// Blessing Of Gaia (Healer)
	/// </summary>
	public static void OnCast_BlessingOfGaia(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer){


		// Each character in skill.targets and every friendly boss gets its own effect instance
		// from getBlessingOfGaiaEffect.
		caster.characterModel.GetComponent<Animator> ().SetTrigger ("skill");


		foreach (Character ch in skill.targets) {

			ch.AddOngoingEffect( SDM.getBlessingOfGaiaEffect(skill));
		}

		foreach (EnemyContainer enemyContainer in battleManager.allEnemiesContainers) {
			// Friendly bosses also receive the blessing; the check needs both the boss data and
			// the character to be present.
			if (enemyContainer.BossObj != null && enemyContainer.BossObj.isFriendly && enemyContainer.BossCharacterObj !=null) {
				enemyContainer.BossCharacterObj.AddOngoingEffect (SDM.getBlessingOfGaiaEffect (skill));
			}
		}

	}

	/// <summary>
	/// All amounts are computed once at build time. Begin adds them and end subtracts the identical
	/// captured values, so the stats return to their old values only if each begin is paired with
	/// one end.
	/// </summary>
	public EffectData getBlessingOfGaiaEffect(Skill parentSkill){
		EffectData Effect = UtilsManager.getGenericSkillEffect (parentSkill, EffectData.EffectType.Buff, new Dictionary<string, object> () {
			{ UtilsManager.OPT_EFF_ISPERMANENT, false },
			{ UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
			{ UtilsManager.OPT_EFF_ISDISPELABLE, false } ,
			{ UtilsManager.OPT_EFF_ISTACKABLE, false }
		});

	


		//fields
		float allEleResBonus = OtherGameDataController.getScaledSkillNumber (parentSkill);
		// Resist and damage use the same scaled number, raw and divided by 100. For example, 20
		// gives +20 to each resist and +0.2 to each damage multiplier.
		float percentFlatDmgAmount = OtherGameDataController.getScaledSkillNumber (parentSkill) / 100;
		// Crit and dodge share one call and are both turned into fractions.
		float critStrikeChanceAmount = OtherGameDataController.getScaledSkillNumber (parentSkill, false, -1, true) / 100;
		float dodgeChanceAmount = OtherGameDataController.getScaledSkillNumber (parentSkill, false, -1, true) / 100;
		// The extra arguments are passed as they stand.
		float healthRegenBonus = OtherGameDataController.getScaledSkillNumber (parentSkill, false, 0, true, false, 0, -1, false, true);


		//execute
		Effect.OnBeginEffect += delegate(Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect) {


			//add all three resists**
			character.FireResist += allEleResBonus;
			character.IceResist += allEleResBonus;
			character.LightningResist += allEleResBonus;

			//add all dmg** - confirmed
			character.basePhsyicalDmgMulti += percentFlatDmgAmount;
			character.baseFireDmgMulti += percentFlatDmgAmount;
			character.baseIceDmgMulti += percentFlatDmgAmount;
			character.baseLightningDmgMulti += percentFlatDmgAmount;
			character.baseNemesisDmgMulti += percentFlatDmgAmount;

			//increase crit chance** - confirmed
			character.critChance += (critStrikeChanceAmount);

			//increase dodge chance**
			OtherGameDataController.setCurrentDodgeChanceByChar (character.characterType, dodgeChanceAmount);


			//hpregen** - confirmed
			character.HPregenPerSecond += healthRegenBonus;
			// Called after each change to HPregenPerSecond, in both begin and end.
			character.setRegenHP ();

		



		};




		//reverse effect
		Effect.OnEndEffect += delegate(Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect) {

			//remove all three resists**
			character.FireResist -= allEleResBonus;
			character.IceResist -= allEleResBonus;
			character.LightningResist -= allEleResBonus;

			//remove all dmg**
			character.basePhsyicalDmgMulti -=  percentFlatDmgAmount;
			character.baseFireDmgMulti -= percentFlatDmgAmount;
			character.baseIceDmgMulti -= percentFlatDmgAmount;
			character.baseLightningDmgMulti -= percentFlatDmgAmount;
			character.baseNemesisDmgMulti -= percentFlatDmgAmount;

			//remove crit chance*
			character.critChance -= (critStrikeChanceAmount);

			//remove dodge chance*
			OtherGameDataController.setCurrentDodgeChanceByChar (character.characterType, dodgeChanceAmount* -1);


			//remove hpregen
			character.HPregenPerSecond -= healthRegenBonus;
			// Mirrors the call in begin after the regen is removed.
			character.setRegenHP ();



		};




		return Effect;
	}




	/// <summary>
	/// Iron Vines (Healer/ Lamia)
	/// </summary>
	public static void OnCast_IronVines(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer){

		// The enemy branch buffs only the first container that has a boss character, then returns.
		caster.characterModel.GetComponent<Animator> ().SetTrigger ("skill");
		if (caster.isEnemy) {
			foreach (EnemyContainer ec in battleManager.allEnemiesContainers) {

				if (ec.BossCharacterObj!=null) {
				
					ec.BossCharacterObj.AddOngoingEffect (SDM.getEnemyIronVinesEffect(skill));
					break;
				}

			}

			return;

		} 

		// Player branch: each target gets its own vines effect.
		foreach (Character ch in skill.targets) {

			//apply effect


			ch.AddOngoingEffect (SDM.getIronVinesEffect (skill));


			//talent mastery check

			if (PlayerDataController.PDM.getCurrentTalentMasteryLevel ("OSMOSIS") >= 3) {


				//aplying to another target that is not the target
				battleManager.currentCharacters.Shuffle ();

				// With OSMOSIS mastery 3 or higher, currentCharacters is shuffled in place and the
				// first living character of a different type gets an extra copy. This is done once
				// per target, so the battle's character order changes on each cast.
				foreach (Character ch2 in battleManager.currentCharacters) {
					if (ch2.characterType != ch.characterType && !ch2.isDead) {

						ch2.AddOngoingEffect (SDM.getIronVinesEffect (skill));
					



						break;
					}
				}

			}


		}
			
	}

	/// <summary>
	/// Enemy version: a dispelable buff that lowers damageTakenPercent by a fixed 0.4 and restores
	/// the same 0.4 on end.
	/// </summary>
	public EffectData getEnemyIronVinesEffect(Skill parentSkill){
		//-40% dmg taken boss
		EffectData Effect = UtilsManager.getGenericSkillEffect (parentSkill, EffectData.EffectType.Buff, new Dictionary<string, object> () {
			{ UtilsManager.OPT_EFF_ISPERMANENT, false },
			{ UtilsManager.OPT_EFF_ISDISPELABLE,  true },
			{ UtilsManager.OPT_EFF_VFX_BEGIN, IronVinesEffectPrefab },
		});


		float dmgReductionBonus = 0.4f;



		Effect.OnBeginEffect += delegate(Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect) {
			//apple reduction
			character.damageTakenPercent -= dmgReductionBonus;
		};

		Effect.OnEndEffect += delegate(Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect) {
			//remove reduction

			character.damageTakenPercent += dmgReductionBonus;
		};




		return Effect;



	}

	/// <summary>
	/// skillLevelOverride is forwarded to getScaledSkillNumber; the default -1 is passed on
	/// unchanged.
	/// </summary>
	public EffectData getIronVinesEffect(Skill parentSkill, int skillLevelOverride = -1){
		EffectData Effect = new EffectData();
		//buffs


		Effect.ParentSkill = parentSkill;
		Effect.isDispelable = false;
		Effect.isStackable = false;
		Effect.type = EffectData.EffectType.Buff;


		Effect.EffectIcon = parentSkill.Icon;


		// Uses skill.duration directly, unlike Nature Gift's dedicated duration lookup.
		float maxDuration = parentSkill.duration;
		float currentDuration = maxDuration;


		Effect.OnUpdate += delegate(Character character, float deltaTime, GameObject statusIcon, BattleManager battleManagerInput, EffectData effect) {

			currentDuration -= deltaTime;


			if (statusIcon) {

				Image durationOverlay = statusIcon.transform.Find ("RemainingTimeOverlay").gameObject.GetComponent<Image> ();

				durationOverlay.fillAmount = Mathf.Abs (currentDuration / maxDuration - 1);
			}


			//effect check
			if (currentDuration <= 0) {
				// Unlike the other timed effects here, this one removes itself through
				// removeEffect.
				character.removeEffect(Effect, true);

			}
		};



		//getting the above stat effects
		float dmgReductionBonus = OtherGameDataController.getScaledSkillNumber (parentSkill, false, 0, false, false, 0, skillLevelOverride) / 100;
		// The heal power bonus is OSMOSIS level times OsmosisHPBonus over 100, applied to the
		// global OtherGameDataController.currentHealPowerMulti. Every active vines instance adds
		// its own share.
		float healpowerBonus = PlayerDataController.PDM.getTalentCurrentLevel ("OSMOSIS") * TalentDataController.OsmosisHPBonus / 100f;



		Effect.OnBeginEffect += delegate(Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect) {
			//apple reduction
			character.damageTakenPercent -= dmgReductionBonus;
			OtherGameDataController.currentHealPowerMulti += healpowerBonus;

			// The visual effect runs for maxDuration on a coroutine owned by the battle manager.
			battleManagerInput.StartCoroutine (SpriteManager.SpawnVFX (character.characterModel.transform, IronVinesEffectPrefab, maxDuration, null, parentSkill.VFX_X_OFFSET, parentSkill.VFX_Y_OFFSET, null, false));



		};

		Effect.OnEndEffect += delegate(Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect) {
			//remove reduction

			character.damageTakenPercent += dmgReductionBonus;
			//remove healpower

			OtherGameDataController.currentHealPowerMulti -= healpowerBonus;

		};




		return Effect;
	}


	/// <summary>
	/// Healing Totem (Healer)
	/// </summary>
	public static void OnCast_HealingTotem(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer){

		caster.characterModel.GetComponent<Animator> ().SetTrigger ("skill");


		// Created under the healer model's parent and then moved onto the healer; this method only
		// places the totem and heals nothing itself.
		GameObject HealingTotem = Instantiate (SDM.HealingTotemPrefab, battleManager.Healer.characterModel.transform.parent.transform);

		HealingTotem.transform.position = battleManager.Healer.characterModel.transform.position;

	}


	/// <summary>
	/// Ampleheal (Healer)
	/// </summary>
	public static void OnCast_AmpleHeal(Character caster, List<Character> targets, Skill parentSkill, BattleManager battleManager, EnemyContainer bossContainer){
		// In the enemy branch, the first container with a boss character is healed by caster spell
		// power times BaseEffectMulti, then the loop stops.
		caster.characterModel.GetComponent<Animator> ().SetTrigger ("skill");

		//enemy

		if (caster.isEnemy) {
		
			//get player
			foreach (EnemyContainer ec in battleManager.allEnemiesContainers) {


				//if alive then get it no matter what, its slime
				if (ec.BossCharacterObj != null) {
				
					//calculate heal power


					int enemyHealAmount = Mathf.RoundToInt(caster.getPlayerSpellPowerValue () * parentSkill.BaseEffectMulti);

					SpriteManager.SPM.SpawnVFXInterface (ec.BossCharacterObj, SDM.AmpleHealPrefab, 0.6f);
					ec.BossCharacterObj.heal (enemyHealAmount, false, true, parentSkill.Key);
					break;
				
				}
			}


			return;
		
		}





		// The artifact key is used as spelled; the flag is passed into the heal scaling below.
		bool isSerpentsHungerEquipped = PlayerDataController.PDM.isArtifactEquipped ("SERPANT_HUNGER");


		//don't forget the serpentsHunger

		//heal team
		int healAmount = Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(parentSkill,false, 0, false, false, 0, -1,isSerpentsHungerEquipped));


		// Iterates over the targets parameter, not skill.targets like the other handlers here.
		foreach (Character ch in targets) {


			//spawn vfx first to point at the correct target
			SpriteManager.SPM.SpawnVFXInterface (ch, SDM.AmpleHealPrefab, 0.6f);

			// With Eternal Ring, the heal becomes a shield of the same amount that lasts
			// ETERNAL_RING_DUATION instead of instant healing.
			if (PlayerDataController.PDM.isArtifactEquipped ("ETERNAL_RING")) {
				EffectData timedBufferEffect = UtilsManager.UTILM.getGenericShieldEffect (caster, ch, parentSkill.SkillName, parentSkill.Key, parentSkill.Icon, ArtifactDataController.ETERNAL_RING_DUATION, healAmount, new List<float> (), false, false, caster.isEnemy);



				//add ongoing shield effect
				ch.AddOngoingEffect (timedBufferEffect);


			} else {

				// Without the ring, the target is healed directly.
				ch.heal (healAmount, false, true, parentSkill.Key);
			}


			//remove age stacks
			ch.removeEffectByKey("AGE", true, 5);



		}
	}

	public static void OnCast_HolyShield(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer){


		caster.characterModel.GetComponent<Animator> ().SetTrigger ("skill");


		// Player casts consume on each skill target; enemy casts consume only on the first
		// container with a boss character.
		if (!caster.isEnemy) {
			foreach (Character ch in skill.targets) {

				skill.Consume (ch,caster);
			}
		} else {
			foreach (EnemyContainer ec in battleManager.allEnemiesContainers) {
				//if alive then get it no matter what, its slime

				if (ec.BossCharacterObj != null) {
				
					skill.Consume (ec.BossCharacterObj,caster);
					break;
				}

			}

		}

	}

	public void OnConsume_HolyShield(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0){

		// Player shield size is the scaled skill number. Enemy casters override it with spell
		// power times BaseEffectMulti.
		int shieldAmount =Mathf.RoundToInt(OtherGameDataController.getScaledSkillNumber(parentSkill));
		//enemy calculation
		if (caster.isEnemy) {
		
			shieldAmount = Mathf.RoundToInt(caster.getPlayerSpellPowerValue () * parentSkill.BaseEffectMulti);


		}



		// The shield lasts parentSkill.duration and gets a list holding holyShieldMulti.
		EffectData timedBufferEffect = UtilsManager.UTILM.getGenericShieldEffect (caster, consumer, parentSkill.SkillName, parentSkill.Key, parentSkill.Icon, parentSkill.duration, shieldAmount, new List<float> () { OtherGameDataController.holyShieldMulti }, false, false, caster.isEnemy);


		//add ongoing shield effect
		if (consumer) {
			// The effect is built before the null check, so it is only attached when there is a
			// consumer.
			consumer.AddOngoingEffect (timedBufferEffect);
		}
	}




	public static void OnCast_Smite(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer){

		// The level is read here and passed down, so other callers of the override can supply a
		// different level.
		int skillLevel = PlayerDataController.PDM.getCurrentSkillLevel ("SMITE",true);


		//new update, apply only to current selected

		if (battleManager.getSelectedEnemyContainer () == null)
			return;
		// Holds zero or one target; when empty, the override computes damage but applies nothing.
		List<Character> smitedTargets = new List<Character>();

		if (battleManager.getSelectedEnemyContainer ().BossCharacterObj != null)
			smitedTargets.Add (battleManager.getSelectedEnemyContainer ().BossCharacterObj);

		OnCast_SmiteOverride (caster, smitedTargets, skill, battleManager, skillLevel,true);


	}

	public static void OnCast_SmiteOverride(Character caster, List<Character> targets, Skill skill, BattleManager battleManager,int skillLevel, bool spawnVFX = false, Character sourceOverride = null){





		// Damage scales from the caster's total current damage, then is multiplied by oneTimeMulti
		// and SMITE_DMG_MULTI.
		float genSmiteDmg = OtherGameDataController.getScaledSkillNumber(skill, false,0,false,true,caster.getTotalCurrentDmg(false),skillLevel);
		int ogAmount = Mathf.RoundToInt (genSmiteDmg*skill.oneTimeMulti*OtherGameDataController.SMITE_DMG_MULTI);

		DamageData diceDmgData = new DamageData ();
		diceDmgData.Type = DamageData.DamageType.Skill;
		// Every smite hit is flagged as a crit.
		diceDmgData.isCrit = true;
		// The damage source is the healer unless a source override is given.
		diceDmgData.DamageSource = sourceOverride != null? sourceOverride : battleManager.Healer;
		diceDmgData.element = OtherGameDataController.SMITE_ELEMENT;
		diceDmgData.Amount = ogAmount;
		diceDmgData.associatedSkillKey = skill.Key;

		if (PlayerDataController.PDM.isArtifactEquipped ("THUNDER_TORRENT")) {

			// Thunder Torrent cuts the hit by its penalty percent; for example, a penalty of 30
			// turns 1000 into 700.
			int penaltyDmg =  Mathf.RoundToInt( ogAmount * (100f - ArtifactDataController.ThunderTorrentSmitePenalty) / 100f);
			diceDmgData.Amount = penaltyDmg;
		}


		// The healer animates only when there is something to hit.
		if (targets.Count > 0) {


			battleManager.Healer.characterModel.GetComponent<Animator> ().SetTrigger ("skill");




			//apply to all the enemies
			foreach (Character ch in targets) {
		

				//damage it 
				ch.damage (diceDmgData, true);


				// Each target is damaged first and then consumed.
				skill.Consume (ch, caster);

				//enemy only particle effect

				if (ch.isEnemy && spawnVFX) {
				
					battleManager.StartCoroutine (SpriteManager.SpawnVFX (ch.characterModel.transform, SDM.SmiteEffectPrefab, skill.VFXTime));
				}
			}


			//lightning apprentice

			if (PlayerDataController.PDM.isArtifactEquipped ("LIGHTNING_APPRENTICE")) {
			
				// Added once per cast, not once per target.
				battleManager.addOngoingGlobalEffect (ArtifactDataController.ADM.getLightningApprenticeEffect ());
			}


		}



	}




	/// <summary>
	/// The smite debuff amplifies damage taken by the scaled number over 100 plus
	/// SmiteDamageAmpBonusMulti. For example, 15 with a bonus of 0.05 gives 0.2.
	/// </summary>
	public static void OnConsume_Smite(Character consumer, Character caster, Skill parentSkill, int currentHealPower = 0){

		EffectData SmiteEffect = new EffectData();
		//debuffs
		SmiteEffect.ParentSkill = parentSkill;
		SmiteEffect.isDispelable = true;
		SmiteEffect.isStackable = false;
		SmiteEffect.type = EffectData.EffectType.Debuff;
		SmiteEffect.EffectIcon = parentSkill.Icon;


		//getting the above stat effects
		float maxDuration = TalentDataController.SmiteDamageAmpDuration;
		// Its duration comes from TalentDataController.SmiteDamageAmpDuration, not from the skill.
		float totalAmp = OtherGameDataController.getScaledSkillNumber(parentSkill, false, 0, true) / 100;
		//bonus mulimti
		totalAmp += (OtherGameDataController.SmiteDamageAmpBonusMulti);

		float lightningDmgAmp = 0;

		// Thunder Torrent also raises lightning damage taken, by its percent over 100; without it
		// this stays 0.
		if (PlayerDataController.PDM.isArtifactEquipped  ("THUNDER_TORRENT")) {

			lightningDmgAmp += ArtifactDataController.ThunderTorrentSmiteLightningDmgPercent / 100f;
		}


		float currentDuration = maxDuration;
		// Counts down each frame, fills the icon overlay and removes the debuff at zero.
		SmiteEffect.OnUpdate += delegate(Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) {

			currentDuration -= deltaTime;

			if (statusIcon != null) {
				Image durationOverlay = statusIcon.transform.Find ("RemainingTimeOverlay").gameObject.GetComponent<Image> ();

				durationOverlay.fillAmount = Mathf.Abs (currentDuration / maxDuration - 1);

			}

			if (currentDuration <= 0) {
				character.RemoveOngoingEffect(SmiteEffect, true, true);
			}
		};










		// End subtracts exactly these captured amounts.
		SmiteEffect.OnBeginEffect += delegate(Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {

			//apply amplification
			character.damageTakenPercent += totalAmp;
			character.LightningDmgTaken += lightningDmgAmp;
		};

		SmiteEffect.OnEndEffect += delegate(Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) {
			//remove amplification

			character.damageTakenPercent -= totalAmp;
			character.LightningDmgTaken -= lightningDmgAmp;
		};



		//add ongoing effect
		if (consumer) {
			consumer.AddOngoingEffect (SmiteEffect);
		}


	}







	/// <summary>
	/// Toughen (DEF)
	/// </summary>
	public static void OnCast_Toughen(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer){


		// The healer's animation plays when the healer is alive, whoever cast the skill.
		if (!battleManager.Healer.isDead) {
			battleManager.Healer.characterModel.GetComponent<Animator> ().SetTrigger ("skill");
		}
		//apply buff to all characters


		List<Character> affected = PlayerDataController.PDM.isArtifactEquipped ("MINOTAUR_FACEGUARD") ? targets : battleManager.currentCharacters;


		//artifcat VFX
		if (PlayerDataController.PDM.isArtifactEquipped ("MINOTAUR_FACEGUARD")) {
			// With Minotaur Faceguard, only the passed targets are buffed and the artifact's
			// visual effect plays; otherwise every current character is buffed.
			battleManager.spawnArtifactVFX (ArtifactDataController.ADM.getArtifactByKey ("MINOTAUR_FACEGUARD"));


		}


		foreach (Character b in affected) {

			// Each character gets a separate effect built with level argument -1.
			EffectData ToughenEffect = SDM.getToughenEffect(skill,-1);

			b.AddOngoingEffect (ToughenEffect);

		}

	}




			
}
