/*
 * Defines artifact behaviours: static hook handlers that react to battle events such as attacks,
 * casts, blocks, heal crits, engagement and effect start or end, plus instance factory methods
 * that build EffectData buffs out of closures. Each handler tests a condition (skill key, damage
 * element, character type, an existing effect key or the divine flag). It then deals extra damage,
 * grants mana or orbs, or attaches an effect built through ADM to a character or, via
 * battleManager, as a global effect. Timed effects keep their own countdown in captured locals,
 * drive a RemainingTimeOverlay fill on the status icon, and remove themselves when the countdown
 * reaches zero. Several buffs add a value to a character field or a static OtherGameDataController
 * field in OnBeginEffect and subtract it in OnEndEffect, so begin and end must run in pairs for
 * those totals to return to their prior values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public partial class ArtifactDataController : MonoBehaviour {

	//BEGIN LightningApprenticeEffect___________________
	public EffectData getLightningApprenticeEffect()
	{
		// Builds a stackable global buff that raises the static smite damage multiplier by
		// LightningApprenticeDmg while it is active. Each call makes fresh MaxDuration and
		// duration locals that the lambdas capture, so every stack counts down on its own.
		EffectData Effect = new EffectData();
		Skill DummySkill = new Skill();

		DummySkill.SkillName = "Lightning Apprentice";
		DummySkill.Key = "LIGHTNING_APPRENTICE";
		DummySkill.Icon = LightningApprenticeIcon;

		Effect.ParentSkill = DummySkill;
		Effect.isDispelable = false;
		Effect.isStackable = true;
		Effect.maxStackSize = LightningApprenticeStacksize;//The maximum amount of times this effect can stack
		Effect.type = EffectData.EffectType.Buff;
		Effect.EffectIcon = DummySkill.Icon;

		float MaxDuration = LightningApprenticeDuration;
		float duration = MaxDuration;

		Effect.OnUpdate += ((Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) =>
			{
				int DurationInt = Mathf.FloorToInt(duration);

				duration -= deltaTime;

				// The overlay update is skipped when no status icon exists.
				if (statusIcon)
				{
					Image RemainingTimeOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();

					// The fill is |duration/MaxDuration - 1|, the elapsed fraction: with
					// MaxDuration 10 and 7.5 seconds left it is 0.25, rising toward 1 as time runs
					// out.
					RemainingTimeOverlay.fillAmount = Mathf.Abs(duration / MaxDuration - 1.0f);
				}

				// Because the effect is registered globally, expiry is requested through
				// battleManager by the LIGHTNING_APPRENTICE key rather than by removing this
				// instance from a character.
				if (duration <= 0)
				{
					battleManager.removeAllGlobalEffectByKey(DummySkill.Key);
				}
			}
			);


		Effect.OnBeginEffect += ((Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
			{

				// OnEndEffect subtracts the same LightningApprenticeDmg, so each stack's begin and
				// end must both run for SMITE_DMG_MULTI to return to its prior value. If the
				// constant changes while a stack is active, the two no longer cancel.
				OtherGameDataController.SMITE_DMG_MULTI = OtherGameDataController.SMITE_DMG_MULTI + LightningApprenticeDmg;

			}
			);

		Effect.OnEndEffect += ((Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
			{

				OtherGameDataController.SMITE_DMG_MULTI = OtherGameDataController.SMITE_DMG_MULTI - LightningApprenticeDmg;

			}
			);


		return Effect;
	}
	//END LightningApprenticeEffect................



	//BEGIN FlameRunner___________________

	public static void OnPostTakeDamage_FlameRunner(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManagerInput, DamageData damageData){
		// Only fire damage triggers the buff, and it goes on the target that took the hit, not on
		// the attacker.
		if(damageData.element == DamageData.DamageElement.Fire){
			target.AddOngoingEffect(ADM.getFlameRunnerEffect(artifact));
		}
	}

	/// <summary>
	/// Creates a non-stackable timed buff named and keyed after the artifact, raising the holder's
	/// fire damage multiplier and fire resistance until its own countdown ends.
	/// </summary>
	public EffectData getFlameRunnerEffect(Artifact artifact)
	{
		EffectData Effect = new EffectData();
		Skill DummySkill = new Skill();

		DummySkill.SkillName = artifact.ArtifactName;
		DummySkill.Key = artifact.Key;

		Effect.ParentSkill = DummySkill;
		Effect.isDispelable = false;
		Effect.isStackable = false;
		Effect.type = EffectData.EffectType.Buff;
		Effect.EffectIcon = artifact.getIcon();

		float MaxDuration = FlameRunnerDuration;
		float duration = MaxDuration;

		Effect.OnUpdate += ((Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) =>
			{
				int DurationInt = Mathf.FloorToInt(duration);

				duration -= deltaTime;

				if(statusIcon != null){
					Image RemainingTimeOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();

					RemainingTimeOverlay.fillAmount = Mathf.Abs(duration / MaxDuration - 1.0f);
				}

				if (duration <= 0)
				{
					// Unlike the global effects in this class, this one is attached to a
					// character, so it removes its own captured instance from that character.
					character.RemoveOngoingEffect(Effect, true, true);
				}
			}
			);


		Effect.OnBeginEffect += ((Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
			{
				character.FireDmgMulti = character.FireDmgMulti + FlameRunnerDmg;
				// FlameRunnerRes is multiplied by 100 before being added, so a value of 0.15 adds
				// 15 to FireResist. OnEndEffect subtracts the identical product.
				character.FireResist = character.FireResist + (FlameRunnerRes * 100.0f);

			}
			);

		Effect.OnEndEffect += ((Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
			{
				character.FireDmgMulti = character.FireDmgMulti - FlameRunnerDmg;
				character.FireResist = character.FireResist - (FlameRunnerRes * 100.0f);
			}
			);

		return Effect;
	}

	public static void OnCast_ChaosSong(List<Character> characters, Artifact artifact, Character characterInput, List<Character> targets, Skill skill, BattleManager battleManager){
		// Only an AMPLE_HEAL cast starts Chaossong, and the effect is added globally through
		// battleManager, not to the cast's targets.
		if(skill.Key == "AMPLE_HEAL"){
			battleManager.addOngoingGlobalEffect(ADM.getChaosSongEffect(artifact));
		}
	}

	public EffectData getChaosSongEffect(Artifact artifact)
	{
		EffectData Effect = new EffectData();
		Skill DummySkill = new Skill();

		DummySkill.SkillName = "Chaossong";
		DummySkill.Key = "CHAOSSONG";
		DummySkill.Icon = ChaosSongIcon;

		Effect.ParentSkill = DummySkill;
		Effect.isDispelable = false;
		Effect.isStackable = false;
		Effect.type = EffectData.EffectType.Buff;
		Effect.EffectIcon = DummySkill.Icon;

		float MaxDuration = ChaosSongDuration;
		float duration = MaxDuration;

		// The divine flag is read once and captured here, so begin and end use the same bonuses
		// even if the artifact changes in between, which keeps the static aura totals balanced.
		float regenAuraBonus = artifact.isDivine ? ChaosSongRegenAuraEff_DIVINE : ChaosSongRegenAuraEff;
		float decayAuraBonus = artifact.isDivine ? ChaosSongDecayAuraEff_DIVINE : ChaosSongDecayAuraEff;

		Effect.OnUpdate += ((Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) =>
			{
				int DurationInt = Mathf.FloorToInt(duration);

				duration -= deltaTime;

				if (statusIcon)
				{
					Image RemainingTimeOverlay = statusIcon.transform.Find("RemainingTimeOverlay").gameObject.GetComponent<Image>();

					RemainingTimeOverlay.fillAmount = Mathf.Abs(duration / MaxDuration - 1.0f);
				}

				if (duration <= 0)
				{
					// Expiry is requested by the CHAOSSONG key through battleManager, since this
					// effect lives in the global list.
					battleManager.removeAllGlobalEffectByKey(DummySkill.Key);
				}
			}
			);


		Effect.OnBeginEffect += ((Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
			{
				// Both static totals rise by the captured bonuses here and fall by the same values
				// in OnEndEffect.
				OtherGameDataController.REGEN_ARUA_EFFECT = OtherGameDataController.REGEN_ARUA_EFFECT + regenAuraBonus;
				OtherGameDataController.DecayAuraBonusDamage = OtherGameDataController.DecayAuraBonusDamage + decayAuraBonus;
			}
			);

		Effect.OnEndEffect += ((Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
			{
				OtherGameDataController.REGEN_ARUA_EFFECT = OtherGameDataController.REGEN_ARUA_EFFECT - regenAuraBonus;
				OtherGameDataController.DecayAuraBonusDamage = OtherGameDataController.DecayAuraBonusDamage - decayAuraBonus;
			}
			);

		return Effect;
	}






	public static void OnAttack_InfectedStriker(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData){
		// Only Ranger attackers with an active INFECTED_STRIKER effect proceed. The effect is
		// removed before any damage is dealt, so each proc consumes it and later attacks do
		// nothing until it is applied again.
		if(attacker.characterType == OtherGameDataController.CharacterType.Ranger){
			if(!attacker.effectExist("INFECTED_STRIKER")){
				return;
			}

			attacker.removeEffectByKey("INFECTED_STRIKER", true);

			float baseAttack = attacker.getPlayerDamgeValue();

			// Every enemy container with both a boss object and a boss character takes fire damage
			// of round(baseAttack * InfectedStrikerBaseDamageMulti); for example, a base of 200
			// and a multiplier of 0.5 give 100. The attacked target is not singled out.
			foreach(EnemyContainer container in battleManager.allEnemiesContainers)
			{
				if(container.BossObj != null && container.BossCharacterObj != null)
				{
					DamageData data = new DamageData();
					data.DamageSource = attacker;
					data.Amount = Mathf.RoundToInt(baseAttack * InfectedStrikerBaseDamageMulti);
					data.element = DamageData.DamageElement.Fire;

					container.BossCharacterObj.damage(data, true);
				}
			}
		}
	}
	//END InfectedStriker.............


	//BEGIN favor of light___________________

	public static void OnCast_FavorOfLight(List<Character> characters, Artifact artifact, Character characterInput, List<Character> targets, Skill skill, BattleManager battleManager){
		// On a RADIANT_HEAL cast each listed target receives two spirit orbs, each credited to
		// battleManager.Healer as its source. An empty target list grants nothing.
		if(skill.Key == "RADIANT_HEAL"){
			foreach(Character target in targets){
				for(int i = 0; i < 2; i++){
					SkillDataController.SDM.gainSpiritOrb(SkillDataController.SDM.getSkillByKey("SPIRIT_ORB"), battleManager.Healer, target);
				}
			}
		}
	}

	//END favor of light.............



	//BEGIN EyeOfTheVoid___________________

	public static void OnAttack_EyeOfVoid(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData){
		bool hasmana = true;

		// The cost is a fixed share of healerMaxMana. If the healer's current mana is below it,
		// the artifact does nothing and no mana is spent.
		float manaCost = OtherGameDataController.healerMaxMana * EyeOfVoidManaPercent;

		if(battleManager.ManaManager.healerCurrentMana < manaCost){
			hasmana = false;
		}
			

		if(hasmana){
			//Remove mana        
			float baseAttack = attacker.getTotalAutoAttackDmgByElements(DamageData.DamageElement.Ice);
			// Mana is removed before the damage is built, and the amount removed is the cost
			// rounded to a whole number.
			battleManager.ManaManager.removeMana(Mathf.RoundToInt(manaCost), false);

			float multiplier = 1.0f;

			// Damage grows with the mana spent: multiplier = 1 + manaCost *
			// EyeOfVoidManaPercentDamage / 100. With max mana 1000 and EyeOfVoidManaPercent 0.05
			// the cost is 50, and with EyeOfVoidManaPercentDamage 1 the multiplier is 1.5, so a
			// 200 ice auto-attack total deals 300 extra ice damage.
			multiplier += manaCost * EyeOfVoidManaPercentDamage / 100.0f;

			DamageData data = new DamageData();
			data.DamageSource = attacker;
			data.Amount = Mathf.RoundToInt(baseAttack * multiplier);
			data.element = DamageData.DamageElement.Ice;
			target.damage(data, true);
		}
	}

	//ENFD EyeOfTheVoid.............



	//BEGIN StormGuardBattlePlate___________________
	public static DamageData OnPretakeDamageRef_StormGuardBattlePlate(Character character, Artifact artifact, DamageData damageData, BattleManager battleManager)
	{
		// Enemies are unaffected, and lightning damage passes through unchanged. The lightning
		// check also means the lightning part split off below is not split again if it comes back
		// through this hook.
		if(character.isEnemy)
			return damageData;

		if(damageData.element == DamageData.DamageElement.Lightning)
			return damageData;

		// The copy keeps the incoming damage's other fields and swaps only the element and amount.
		// 30% is dealt at once as lightning and the original is cut to 70%, so 100 incoming
		// becomes 30 lightning now plus 70 of the original element.
		DamageData secondary_damage = new DamageData(damageData);
		secondary_damage.element = DamageData.DamageElement.Lightning;
		secondary_damage.Amount = Mathf.RoundToInt(damageData.Amount * 0.30f);

		character.damage(secondary_damage);
		// subtract the amount of original damage we would have taken
		damageData.Amount = Mathf.RoundToInt(damageData.Amount * 0.70f);
		// The same DamageData object is mutated and returned, so the caller sees the reduced
		// amount.
		return damageData;
	}
	//END StormGuardBattlePlate.............




	//BEGIN SynergySynergy__________________
	public static void OnCast_Synergy(List<Character> characters, Artifact artifact, Character characterInput, List<Character> targets, Skill skill, BattleManager battleManager){
		// The two checks pair up. Casting FLASH_HEAL marks targets for a bigger SHADOW_RIPPLE
		// heal, and casting SHADOW_RIPPLE marks them for a bigger FLASH_HEAL heal. Each target
		// gets a separate effect instance.
		if(skill.Key == "FLASH_HEAL")
		{
			foreach(Character target in targets)
			{
				target.AddOngoingEffect(ADM.getSynergyFlashHealEffect());
			}
		}

		if(skill.Key == "SHADOW_RIPPLE")
		{
			foreach(Character target in targets)
			{
				target.AddOngoingEffect(ADM.getSynergyShadowRippleEffect());
			}
		}
	}

	/// <summary>
	/// Builds a permanent marker with a hidden icon, keyed SYNERGY_FLASH_HEAL, whose only behaviour
	/// is the pre-heal hook; its update, begin and end handlers are empty.
	/// </summary>
	public EffectData getSynergyFlashHealEffect()
	{
		EffectData Effect = new EffectData();
		Skill DummySkill = new Skill();

		DummySkill.SkillName = "Synergy Shadow Ripple Bonus";
		DummySkill.Key = "SYNERGY_FLASH_HEAL";
		DummySkill.Icon = SynergyIcon;

		Effect.ParentSkill = DummySkill;
		Effect.isDispelable = false;
		Effect.isStackable = false;
		Effect.shouldShowIcon = false;
		Effect.isPermanent = true;
		Effect.type = EffectData.EffectType.Buff;
		Effect.EffectIcon = DummySkill.Icon;
			
		Effect.OnUpdate += ((Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) =>
			{
				
			}
			);


		Effect.OnBeginEffect += ((Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
			{
			}
			);

		Effect.OnEndEffect += ((Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
			{
			});

		// When a SHADOW_RIPPLE heal arrives, the marker removes itself and returns the amount
		// times 1.5, so 400 becomes 600. Any other heal passes through unchanged and leaves the
		// marker in place, so it waits indefinitely for a matching heal.
		Effect.OnCharacterPreHeal += ((Character character, int amount, string associatedSkillKey, BattleManager battleManager) =>
			{
				if(associatedSkillKey == "SHADOW_RIPPLE"){
					character.removeEffect(Effect, true);
					return Mathf.RoundToInt(amount * 1.5f);
				}
				return amount;
			});

		return Effect;
	}

	/// <summary>
	/// Builds the counterpart marker keyed SYNERGY_SHADOW_RIPPLE. It is also permanent, but its
	/// icon visibility is left at the EffectData default.
	/// </summary>
	public EffectData getSynergyShadowRippleEffect()
	{
		EffectData Effect = new EffectData();
		Skill DummySkill = new Skill();

		DummySkill.SkillName = "Synergy Flash Heal Bonus";
		DummySkill.Key = "SYNERGY_SHADOW_RIPPLE";
		DummySkill.Icon = SynergyIcon;

		Effect.ParentSkill = DummySkill;
		Effect.isDispelable = false;
		Effect.isStackable = false;
		Effect.isPermanent = true;
		Effect.type = EffectData.EffectType.Buff;
		Effect.EffectIcon = DummySkill.Icon;
			
		Effect.OnUpdate += ((Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) =>
			{
				
			}
			);


		Effect.OnBeginEffect += ((Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
			{}
			);

		Effect.OnEndEffect += ((Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
			{}
			);

		Effect.OnCastEffect += ((Character character, Skill skill, EffectData effect, BattleManager battleManager) =>
			{
				
			}
			);

		// A FLASH_HEAL heal consumes the marker and is doubled, so 300 becomes 600. Other heals
		// return their amount untouched.
		Effect.OnCharacterPreHeal += ((Character character, int amount, string associatedSkillKey, BattleManager battleManager) =>
			{
				if(associatedSkillKey == "FLASH_HEAL"){
					character.removeEffect(Effect, true);	
					return Mathf.RoundToInt(amount * 2.0f);
				}
				return amount;
			});

		return Effect;
	}
	//END Synergy.................


	//BEGIN DancingFencer___________________

	public static void OnEquip_DancingFencer(Artifact artifact, int quality, ArtifactSaveInfo saveInfo){
	}

	/// <summary>
	/// The bonus needs every WEAPON-slot equipped artifact to be a sword. If there are no WEAPON
	/// artifacts, the check still passes.
	/// </summary>
	public static void OnAddCurrentBonus_DancingFencer(Artifact artifact, int quality, ArtifactSaveInfo saveInfo){
		bool hasSetBonus = true;
		foreach (Artifact equipArtifact in PlayerDataController.PDM.getEquippedArtifacts())
		{
			if (equipArtifact.SlotType == Artifact.ArtifactSlotType.WEAPON && equipArtifact.Type != Artifact.ArtifactType.SWORD)
			{
				hasSetBonus = false;
			}
		}

		// When the check passes, the same three bonuses go to all four classes' static values.
		// This handler only adds, so calling it twice without those values being reset applies the
		// bonus twice.
		if(hasSetBonus){
			OtherGameDataController.TankPhysicalDmgMulti += DancingFencerPhysDmgPercent;
			OtherGameDataController.BerzerkerPhysicalDmgMulti += DancingFencerPhysDmgPercent;
			OtherGameDataController.RangerPhysicalDmgMulti += DancingFencerPhysDmgPercent;
			OtherGameDataController.HealerPhysicalDmgMulti += DancingFencerPhysDmgPercent;

			OtherGameDataController.baseBlockChanceTank += DancingFencerBlockDodgeChance;
			OtherGameDataController.baseBlockChanceBerzerker += DancingFencerBlockDodgeChance;
			OtherGameDataController.baseBlockChanceRanger += DancingFencerBlockDodgeChance;
			OtherGameDataController.baseBlockChanceHealer += DancingFencerBlockDodgeChance;

			OtherGameDataController.baseDodgeChanceTank += DancingFencerBlockDodgeChance;
			OtherGameDataController.baseDodgeChanceBerzerker += DancingFencerBlockDodgeChance;
			OtherGameDataController.baseDodgeChanceRanger += DancingFencerBlockDodgeChance;
			OtherGameDataController.baseDodgeChanceHealer += DancingFencerBlockDodgeChance;

			OtherGameDataController.baseCritDamangeMultiTank += DancingFencerCritDamage;
			OtherGameDataController.baseCritDamangeMultiBerzerker += DancingFencerCritDamage;
			OtherGameDataController.baseCritDamangeMultiRanger += DancingFencerCritDamage;
			OtherGameDataController.baseCritDamangeMultiHealer += DancingFencerCritDamage;
		}
	}

	public static void OnBlock_DancingFencer(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageDataInput){
		// The counterattack is only for a player Tank that blocked; enemies and other classes
		// return at once. The sword set check is repeated here because the bonus handler keeps its
		// result only in a local.
		if(target.isEnemy || target.characterType != OtherGameDataController.CharacterType.Tank){
			return;
		}

		bool hasSetBonus = true;
		foreach (Artifact equipArtifact in PlayerDataController.PDM.getEquippedArtifacts())
		{
			if (equipArtifact.SlotType == Artifact.ArtifactSlotType.WEAPON && equipArtifact.Type != Artifact.ArtifactType.SWORD)
			{
				hasSetBonus = false;
			}
		}

		if(!hasSetBonus){
			return;
		}


		battleManager.spawnArtifactVFX(artifact);

		// The base counter damage is DancingFencerBlockDmg times the tank's total current damage;
		// for example, 0.5 × 300 = 150. It is rounded into data.Amount and floored at zero.
		float damageProccedia = DancingFencerBlockDmg * target.getTotalCurrentDmg();

		DamageData data = new DamageData();
		data.DamageSource = target;
		data.element = DamageData.DamageElement.Physical;
		data.Amount = Mathf.RoundToInt(damageProccedia);

		if(data.Amount <= 0)
			data.Amount = 0;

		data.Type = DamageData.DamageType.Skill;
		data.isCrit = false;

		// Random.value is rolled against the tank's total crit chance. On a crit the amount
		// becomes the unrounded base times the crit multiplier, so 150 with a 2.0 multiplier
		// becomes 300.
		bool crits = UnityEngine.Random.value < target.getTotalCritChance();	
		if (crits)
		{
			// critical damage
			data.Amount = Mathf.RoundToInt(damageProccedia * target.getTotalCritMulti());
			data.isCrit = true;
		} 

		// The damage goes to the attacker, and only while it still exists as a Unity object and is
		// not dead.
		if(attacker && !attacker.isDead)
			attacker.damage(data);

	}
	//END DancingFencer.................



	//BEGIN sanguine aura
	public static void OnEngage_SanguineAura(List<Character> characters, Artifact artifact, BattleManager battleManager){

		// Each character without an effect keyed Sanguine_AURA gets its own aura instance, so
		// engaging again does not add a second copy. The key's casing must match exactly for this
		// check to find it.
		foreach (Character character in characters) {
			if (character.effectExist ("Sanguine_AURA")) {
				continue;
			}

			// AURA EFFECT CREATED HERE...
			EffectData SkillEffect = new EffectData ();
			Skill DummySkill = new Skill ();

			DummySkill.SkillName = "Sanguine Aura";
			DummySkill.Key = "Sanguine_AURA";
			DummySkill.Icon = artifact.Icon;

			SkillEffect.ParentSkill = DummySkill;
			SkillEffect.isDispelable = false;
			SkillEffect.isStackable = false;
			SkillEffect.type = EffectData.EffectType.Buff;
			SkillEffect.characterisic = EffectData.EffectCharacterisic.Aura;
			SkillEffect.EffectIcon = artifact.Icon;

			SkillEffect.OnUpdate += ((Character OnUpdatecharacter, float deltaTime, GameObject statusIcon, BattleManager battleManagerInput, EffectData effect) =>
				{

				}
				);


			SkillEffect.OnBeginEffect += ((Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect) =>
				{
					// Adds the AURA_MASTERY talent level × AuraMasteryRatio to damageMulti (level
					// 3 at 0.02 adds 0.06). It also adds the sanguine physical damage and
					// resistance bonuses, each scaled by AllAuraEffectiveness.
					character.damageMulti = character.damageMulti + (PlayerDataController.PDM.getTalentCurrentLevel ("AURA_MASTERY") * TalentDataController.AuraMasteryRatio);

					float InfectedStrikerMulti = TheCorruptedSanguineAuraBonus * OtherGameDataController.AllAuraEffectiveness;
					float InfectedStrikerPhys = TheCorruptedSanguineAuraPhysBonus * OtherGameDataController.AllAuraEffectiveness;

					character.PhysicalDmgMulti = character.PhysicalDmgMulti + InfectedStrikerMulti;
					character.PhysicalResist = character.PhysicalResist + InfectedStrikerPhys;
				}
				);

			SkillEffect.OnEndEffect += ((Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect) =>
				{

					// The end handler recomputes every value instead of reusing the begin values,
					// so stats return exactly to their earlier state only if the talent level and
					// AllAuraEffectiveness are unchanged while the aura is up.
					character.damageMulti = character.damageMulti - (PlayerDataController.PDM.getTalentCurrentLevel ("AURA_MASTERY") * TalentDataController.AuraMasteryRatio);
					float InfectedStrikerMulti = TheCorruptedSanguineAuraBonus * OtherGameDataController.AllAuraEffectiveness;
					float InfectedStrikerPhys = TheCorruptedSanguineAuraPhysBonus * OtherGameDataController.AllAuraEffectiveness;

					character.PhysicalDmgMulti = character.PhysicalDmgMulti - InfectedStrikerMulti;
					character.PhysicalResist = character.PhysicalResist - InfectedStrikerPhys;
				}
				);

			// Register the AURA in character!!
			character.AddOngoingEffect(SkillEffect);
		}
	}
	//END sanguine Aura

	//BEGIN enigma___________________

	public static void OnBattleProc_Enigma (List<Character> characters, Character character, List<Character> targets, Artifact artifact, BattleManager battleManager){
		// Each proc plays the artifact VFX and adds a new global Enigma effect.
		battleManager.spawnArtifactVFX (artifact);
		battleManager.addOngoingGlobalEffect (ADM.getEnigmaEffect (artifact));
	}


	/// <summary>
	/// The global Enigma effect has empty update and begin handlers. Its only action is at the end,
	/// where the artifact's proc cooldown is reset to full at the moment the effect ends, whatever
	/// had elapsed before.
	/// </summary>
	public EffectData getEnigmaEffect(Artifact artifact)
	{
		EffectData Effect = new EffectData();
		Skill DummySkill = new Skill();

		DummySkill.SkillName = "Enigma";
		DummySkill.Key = "ENIGMA";

		DummySkill.Icon = EnigmaIcon;

		Effect.ParentSkill = DummySkill;
		Effect.isDispelable = false;
		Effect.isStackable = false;
		Effect.type = EffectData.EffectType.Buff;
		Effect.EffectIcon = DummySkill.Icon;
			
		Effect.OnUpdate += ((Character character, float deltaTime, GameObject statusIcon, BattleManager battleManager, EffectData effect) =>
			{
			}
			);


		Effect.OnBeginEffect += ((Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
			{
			}
			);

		Effect.OnEndEffect += ((Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect) =>
			{
				artifact.procCooldownRemaining = artifact.procCooldown;
			}
			);
			
		return Effect;
	}
	//END enigma.............^^



	//BEGIN _aura mancer stone
	public static void OnEffectStart_AuraMancerStone(Character character, EffectData effect, Artifact artifact, BattleManager battleManager){
		// Fires for any aura effect starting on a Healer: heal power goes up globally and every
		// character currently in battle gains fire, ice and lightning resistance. Each such aura
		// applies the bonus once, so two auras on the healer stack it twice.
		if(effect.characterisic == EffectData.EffectCharacterisic.Aura && character.characterType == OtherGameDataController.CharacterType.Healer)
		{
			float HPBonus = artifact.isDivine ? AuraMancerHPBonusDivine : AuraMancerHPBonus;
			float RESBonus = artifact.isDivine ? AuraMancerRESBonusDivine : AuraMancerRESBonus;

			OtherGameDataController.currentHealPowerMulti = OtherGameDataController.currentHealPowerMulti + HPBonus;

			foreach (Character c in battleManager.currentCharacters)
			{
				c.FireResist = c.FireResist + RESBonus;
				c.IceResist = c.IceResist + RESBonus;
				c.LightningResist = c.LightningResist + RESBonus;
			}
		}
	}

	/// <summary>
	/// Mirrors the start handler with the same divine choice. Characters who joined or left
	/// battleManager.currentCharacters between start and end will not have their resistances
	/// balanced.
	/// </summary>
	public static void OnEffectEnd_AuraMancerStone(Character character, EffectData effect, Artifact artifact, BattleManager battleManager){
		if(effect.characterisic == EffectData.EffectCharacterisic.Aura && character.characterType == OtherGameDataController.CharacterType.Healer)
		{
			float HPBonus = artifact.isDivine ? AuraMancerHPBonusDivine : AuraMancerHPBonus;
			float RESBonus = artifact.isDivine ? AuraMancerRESBonusDivine : AuraMancerRESBonus;

			OtherGameDataController.currentHealPowerMulti = OtherGameDataController.currentHealPowerMulti - HPBonus;

			foreach (Character c in battleManager.currentCharacters)
			{
				c.FireResist = c.FireResist - RESBonus;
				c.IceResist = c.IceResist - RESBonus;
				c.LightningResist = c.LightningResist - RESBonus;
			}
		}
	}
	//END aura mancer stone.............^^




	//BEGIN vigor aura___________________

	public static void OnEngage_VigorAura(List<Character> characters, Artifact artifact, BattleManager battleManager){
		// Follows the same pattern as Sanguine Aura, keyed VIGOR_AURA: it skips characters already
		// carrying the aura and gives every other character its own instance.
		foreach (Character character in characters) {
			if (character.effectExist ("VIGOR_AURA")) {
				continue;
			}


			// AURA EFFECT CREATED HERE...
			EffectData SkillEffect = new EffectData ();
			Skill DummySkill = new Skill ();

			DummySkill.SkillName = "Vigor Aura";
			DummySkill.Key = "VIGOR_AURA";

			DummySkill.Icon = artifact.Icon;

			SkillEffect.ParentSkill = DummySkill;
			SkillEffect.isDispelable = false;
			SkillEffect.isStackable = false;
			SkillEffect.type = EffectData.EffectType.Buff;
			SkillEffect.characterisic = EffectData.EffectCharacterisic.Aura;
			SkillEffect.EffectIcon = artifact.Icon;

			SkillEffect.OnUpdate += ((Character OnUpdatecharacter, float deltaTime, GameObject statusIcon, BattleManager battleManagerInput, EffectData effect) =>
				{

				}
				);


			SkillEffect.OnBeginEffect += ((Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect) =>
				{
					character.damageMulti = character.damageMulti + (PlayerDataController.PDM.getTalentCurrentLevel ("AURA_MASTERY") * TalentDataController.AuraMasteryRatio);

					// The heal-received bonus is AuraMancerVigorAuraBonus scaled by
					// AllAuraEffectiveness. It is recomputed at the end like the talent part, so
					// both must be unchanged for the subtraction to cancel the addition.
					float VigorBonus = AuraMancerVigorAuraBonus * OtherGameDataController.AllAuraEffectiveness;

					character.healReceivePercent = character.healReceivePercent + VigorBonus;
				}
				);

			SkillEffect.OnEndEffect += ((Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect) =>
				{

					character.damageMulti = character.damageMulti - (PlayerDataController.PDM.getTalentCurrentLevel ("AURA_MASTERY") * TalentDataController.AuraMasteryRatio);
					float VigorBonus = AuraMancerVigorAuraBonus * OtherGameDataController.AllAuraEffectiveness;

					character.healReceivePercent = character.healReceivePercent - VigorBonus;
				}
				);

			// Register the AURA in character!!
			character.AddOngoingEffect(SkillEffect);
		}
	}
	//END vigor aura.............^^


	//BEGIN death raze___________________
	public static void OnAttack_DeathRaze(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData){
		// Needs a player attacker, a target carrying SIPHON_LIFE and physical damage. The extra
		// Nemesis damage is the hit's amount times the chosen multiplier, for example 120 × 0.25 =
		// 30.
		if(!attacker.isEnemy && target.effectExist("SIPHON_LIFE") && damageData.element == DamageData.DamageElement.Physical){
			float multi = artifact.isDivine ? DeathRazeDivineBaseMulti : DeathRazeBaseMulti;

			DamageData data = new DamageData();
			data.DamageSource = attacker;
			data.Amount = Mathf.RoundToInt(damageData.Amount * multi);
			data.element = DamageData.DamageElement.Nemesis;
			target.damage(data);
		}
	}
	//END death raze.............


	//BEGIN surge of clarity___________________
	public static void OnEffectStart_SurgeOfClarity(Character character, EffectData effect, Artifact artifact, BattleManager battleManager){
		// Any effect whose parent skill key is HOLY_SHIELD, starting on any character, restores a
		// share of the healer's current max mana, so each application grants mana again.
		if(effect.ParentSkill.Key == "HOLY_SHIELD"){
			battleManager.ManaManager.addMana(Mathf.RoundToInt(OtherGameDataController.getCurrentHealerMaxMana() * SurgeOfClarityMana), true);
		}
	}
	//END surge of clarity.............





	public static void OnEquip_StarGazers(Artifact artifact, int quality, ArtifactSaveInfo saveInfo){
		// Equipping this turns off Rapid Shot through a static flag; nothing in this handler turns
		// it back on.
		OtherGameDataController.CanCastRapidShot = false;
	}



	//BEGIN star gazers_____________
	public static void OnAttack_StarGazer(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData){
		// Only Healer attacks can proc. StarGazerProcchance is a percentage: with 20, the roll
		// proceeds when Random.value is at most 0.2.
		if(attacker.characterType == OtherGameDataController.CharacterType.Healer){
			float rand = UnityEngine.Random.value;

			if(rand > StarGazerProcchance / 100.0f){
				return;
			}


			// Divine artifacts cast the full RapidShotArrow count of free Star Calls; otherwise
			// the count is half, rounded up, so 5 becomes 3.
			int starCallCount = artifact.isDivine ? OtherGameDataController.RapidShotArrow : Mathf.CeilToInt(OtherGameDataController.RapidShotArrow/2.0f);

			battleManager.spawnArtifactVFX(artifact);

			// The coroutine runs on battleManager and receives an empty target list and the
			// currently selected enemy container.
			battleManager.StartCoroutine(ADM.animateStarGazerCO(attacker, new List<Character>(), SkillDataController.SDM.getSkillByKey("STAR_CALL"), battleManager, battleManager.getSelectedEnemyContainer(), starCallCount, 0.25f));
		}
	}

	/// <summary>
	/// Casts count copies of STAR_CALL with mana cost set to zero, one per interval. The first
	/// fires immediately and each later one after a scaled-time WaitForSeconds, so 3 casts at 0.25
	/// land at 0, 0.25 and 0.5 seconds.
	/// </summary>
	public IEnumerator animateStarGazerCO(Character caster, List<Character> targets, Skill skill, BattleManager battleManager, EnemyContainer bossContainer, int count, float interval = 0.25f){
		for(int i = 1; i <= count; i++){
			Skill freeStarCall = new Skill(SkillDataController.SDM.getSkillByKey("STAR_CALL"));
			freeStarCall.manaCost = 0;
			battleManager.skillCastFinished(freeStarCall, caster, 0, false, null);
			yield return new WaitForSeconds(interval);
		}
	}
	//END star gazers.....


	//BEGIN vampric chest guard___________________
	public static void OnAttack_VampricChestGuard(List<Character> characters, Artifact artifact, Character attacker, Character target, int damage, BattleManager battleManager, DamageData damageData){
		// A player attacker hitting a target with SIPHON_LIFE heals itself by the divine or normal
		// configured value rounded to an integer, independent of the damage dealt.
		float multi = artifact.isDivine ? VampricChestGuardHealDivine : VampricChestGuardHeal;
		if(!attacker.isEnemy && target.effectExist("SIPHON_LIFE")){
			int healAmount = Mathf.RoundToInt(multi);
			attacker.heal(healAmount, false, true, artifact.Key, false, null);
		}
	}
	//END vampric chest guard.............


	//BEGIN illumina___________________
	public static void OnCast_Illumia(List<Character> characters, Artifact artifact, Character characterInput, List<Character> targets, Skill skill, BattleManager battleManager){
		// Enemy and Healer casters are ignored. Any other player cast gives the effect to every
		// current character and every friendly boss character, each receiving its own instance.
		if(characterInput.isEnemy || characterInput.characterType == OtherGameDataController.CharacterType.Healer){
			return;
		}


		foreach (Character character in battleManager.currentCharacters) {
			character.AddOngoingEffect(ADM.getIllumiaEffect(artifact));
		}

		foreach (EnemyContainer container in battleManager.allEnemiesContainers)
		{
			if(container.BossObj != null && container.BossObj.isFriendly && container.BossCharacterObj != null)
			{
				container.BossCharacterObj.AddOngoingEffect(ADM.getIllumiaEffect(artifact));
			}
		}
	}


	/// <summary>
	/// Builds a non-permanent, non-stackable, non-dispelable heal-over-time through UtilsManager,
	/// with its duration overridden to IllumiaDuration.
	/// </summary>
	public EffectData getIllumiaEffect(Artifact artifact)
	{
		EffectData Effect;
		Skill DummySkill = new Skill();

		DummySkill.SkillName = "Illumina";
		DummySkill.Key = artifact.Key;

		DummySkill.Icon = artifact.Icon;

		Dictionary<string, object> options = new Dictionary<string, object>();
		options.Add(UtilsManager.OPT_EFF_ISPERMANENT, false);
		options.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
		options.Add(UtilsManager.OPT_EFF_ISDISPELABLE, false);
		options.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
		options.Add(UtilsManager.OPT_EFF_DURATIONOVERRIDE, IllumiaDuration);

		Effect = UtilsManager.getGenericSkillEffect(DummySkill, EffectData.EffectType.Buff, options);

		float multi = artifact.isDivine ? IllumiaBaseDivine : IllumiaBase;
		float multiplier = artifact.isDivine ? IllumiaMultiDivine : IllumiaMulti;

		// Total healing is the base plus current heal power times the multiplier, divided by
		// IllumiaDuration and rounded. A base of 100, heal power 200 and multiplier 0.5 give 200,
		// which over a duration of 4 heals 50 per tick. It is computed once here, so later heal
		// power changes do not affect a running effect.
		float totalAmount = multi + (OtherGameDataController.getCurrentHealPower() * multiplier);

		int amountPS = Mathf.RoundToInt(totalAmount / IllumiaDuration);

		Effect.OnTick += ((Character character, EffectData effect, BattleManager battleManager) =>
			{
				character.heal(amountPS, false, true, artifact.Key, false, null);
			}
			);

		return Effect;
	}
	//END illumina.............

	public static void OnEquip_Overflowing_Chaos(Artifact artifact, int quality, ArtifactSaveInfo saveInfo){
	}

	/// <summary>
	/// A critical SHADOW_RIPPLE heal gives every current character a Devil Tail effect from ADM;
	/// other crits do nothing.
	/// </summary>
	public static void OnHealCrit_DevilTail(Character healedCharacter, Artifact artifact, int healAmount, string associatedSkillKey, BattleManager battleManager){
		if(associatedSkillKey == "SHADOW_RIPPLE"){
			foreach (Character character in battleManager.currentCharacters) {
				character.AddOngoingEffect (ADM.getDevilTailEffect (artifact));
			}
		}
	}
}
