/*
 * Two area hazards tied to a skill. PoisonCloud's detonate hides the warning box, shows particles
 * and enables a trigger hitbox. It then gives the target a dispelable status. Characters entering
 * the trigger get a separate status that deals Nemesis damage each tick, and it is removed when
 * they leave. ProbingStrike's detonate damages every character in its circle once, then destroys
 * itself a second later. Each class finds the BattleManager in Awake and sizes both its hitbox and
 * warning box from the skill's AoE radius.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PoisonCloud : MonoBehaviour
{

	private BattleManager battleManager;

	public LayerMask characterLayer;
	public GameObject particles;
	public CircleCollider2D hitbox;
	public Character target;
	public Character caster;
	public Skill skill;
	public WarningBox warningBox;

	void Awake()
	{
		Scene currScene = SceneManager.GetActiveScene();
		GameObject[] roots = currScene.GetRootGameObjects();

		foreach (GameObject go in roots)
		{
			// Only a root object named BattleManager that carries that component counts; if
			// several match, the last one found is kept.
			if (go.name == "BattleManager" && go.GetComponent<BattleManager>() != null)
			{
				battleManager = go.GetComponent<BattleManager>();
			}
		}

		// The skill and hitbox must already be assigned when Awake runs; the warning box copies
		// the radius so the telegraphed area matches the hit area.
		hitbox.radius = skill.getAoeRadius();
		warningBox.radius = hitbox.radius;
	}

	void OnTriggerEnter2D(Collider2D hitItem)
	{
        CharacterManager cm = hitItem.GetComponent<CharacterManager>();
		// Entering characters are affected only if a BattleManager was found in Awake.
		if (cm != null && battleManager != null)
		{
			cm.attachedCharacter.AddOngoingEffect(getZoneEffect(skill, caster));
		}
    }

    void OnTriggerExit2D(Collider2D hitItem)
	{
        CharacterManager cm = hitItem.GetComponent<CharacterManager>();
		if (cm != null && battleManager != null)
		{
			// Removal uses the plain skill key, so the target's detonation effect, keyed with
			// _DISPEL, is not touched here.
			cm.attachedCharacter.removeEffectByKey(skill.Key);
		}
    }

	public void detonate()
	{
		warningBox.gameObject.SetActive(false);
		particles.SetActive(true);
		hitbox.enabled = true;
		// The target gets the dispelable variant, whose distinct key keeps it apart from the zone
		// effect given on trigger entry.
		target.AddOngoingEffect(getZoneEffect(skill, caster, true));
	}

	public EffectData getZoneEffect(Skill parentSkill, Character caster, bool dispelAble = false){
		Skill statusSkill = new Skill() {
			SkillName = parentSkill.SkillName,
			Key = parentSkill.Key,
			useImgResourcePath = true
		};

		if(dispelAble){
			statusSkill.Key = parentSkill.Key + "_DISPEL";
		}
		
		EffectData returnEffect = UtilsManager.getGenericSkillEffect(statusSkill, EffectData.EffectType.STATUS, new Dictionary<string, System.Object>(){
			{UtilsManager.OPT_EFF_ISPERMANENT, true},
			{UtilsManager.OPT_EFF_ISDISPELABLE, dispelAble},
			{UtilsManager.OPT_EFF_ISTACKABLE, true}
		});

		// Damage is recomputed on each tick from the caster's current spell power, e.g. base 10,
		// multiplier 0.5 and spell power 30 give 10 + 15 = 25.
		returnEffect.OnTick += (character, effect, battleManager) => {
			DamageData damage = new DamageData() {element = DamageData.DamageElement.Nemesis, Amount = parentSkill.BaseEffectNumber + Mathf.RoundToInt(caster.getPlayerSpellPowerValue() * parentSkill.BaseEffectMulti)};
			character.damage(damage);
		};
		returnEffect.descriptionOverride = new List<string>(){
			"[s]Taking heavy Nemesis damage every second",
		};

		if(dispelAble){
			returnEffect.descriptionOverride.Add("[s]Dispeling this will leave the cloud on the floor");
			returnEffect.OnDispelEffect += (character, currentEnemies, currentCharacters, battleManagerInput, effect) => {
				// When dispelled, the cloud is reparented under the party ground spawn area, which
				// leaves it on the floor.
				this.transform.SetParent(battleManagerInput.BattlePartyPositionManager.PartyGroundSpawnArea.transform); 		
			};
		}

		return returnEffect;
	}
}


public class ProbingStrike : MonoBehaviour
{

	private BattleManager battleManager;

	public LayerMask characterLayer;

	public CircleCollider2D hitbox;
	public Character caster;
	public Skill skill;
	public WarningBox warningBox;
	public GameObject particles;

	void Awake()
	{
		Scene currScene = SceneManager.GetActiveScene();
		GameObject[] roots = currScene.GetRootGameObjects();

		foreach (GameObject go in roots)
		{
			if (go.name == "BattleManager" && go.GetComponent<BattleManager>() != null)
			{
				battleManager = go.GetComponent<BattleManager>();
			}
		}

		hitbox.radius = skill.getAoeRadius();
		warningBox.radius = hitbox.radius;
	}

	public void detonate()
	{
		StartCoroutine(detonateCO());
	}

	IEnumerator detonateCO(){
		warningBox.gameObject.SetActive(false);
		particles.gameObject.SetActive(true);
		// The collider radius is in local units, so it is scaled by the world y scale, e.g. radius
		// 2 at scale 1.5 checks 3 units.
		Collider2D[] hitCharacters = Physics2D.OverlapCircleAll(this.transform.position, hitbox.radius * this.transform.lossyScale.y, characterLayer);
		foreach (Collider2D hit in hitCharacters)
		{
			CharacterManager cm = hit.GetComponent<CharacterManager>();
			if(cm != null && cm.attachedCharacter != null){
				SkillDataController.BEHAVIOUR_damageTargetBasedOnDamage(caster, new List<Character>(){cm.attachedCharacter}, skill, battleManager, new Dictionary<string, System.Object>());
			}
		}

		// Damage has already been dealt once; the wait only lets the particles play before the
		// object is removed.
		yield return new WaitForSeconds(1f);
		Destroy(this.gameObject);
	}
}
