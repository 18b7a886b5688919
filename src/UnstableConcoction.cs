/*
 * A battle potion with its own status-effect display that a Healer can pick up and carry, and that
 * bursts in an area when it expires. Awake adds a timed ground effect to the potion's viewer and
 * hides the warning box. OnEnable then picks the sprite and particles for potionType and shows the
 * box. Pickup disables physics, parents the potion to the carrier's model and gives the carrier a
 * permanent dispellable debuff. Dispelling that debuff drops the potion and starts a 2-second
 * pickup cooldown, which Update counts down. On expiry a damaging potion hurts non-enemy
 * characters and a healing potion heals enemies within the radius.
 */
using System.Collections.Generic;
using UnityEngine;

public class UnstableConcoction : TriggerZone
{
    /// <summary>
    /// Selects the sprite, particles, effect key, impact VFX and sound, and whether the burst
    /// damages or heals.
    /// </summary>
    public PotionType potionType = PotionType.Damaging;

    public Rigidbody2D rigidbody;
    public StatusEffectsViewer statusEffectsViewer;

    public GameObject damagePotionParticle;
    public GameObject healingPotionParticle;

    public SpriteRenderer spriteRenderer;

    public WarningBox warningBox;

    public float aoeRadius;

    /// <summary>
    /// Non-null only while a character is carrying the potion.
    /// </summary>
    private Character attachedCharaceter;
    private bool canAttach = true;

    /// <summary>
    /// Set to 2 by the dispel callback; canAttach stays false until Update brings this back to
    /// zero.
    /// </summary>
    private float internalPickupCD = 0f;

    public enum PotionType
    {
        Healing,
        Damaging
    }

    public override void Update()
    {
        base.Update();

        // The durations of effects on the potion's own viewer are reduced here each frame by frame
        // time.
        foreach (EffectData effect in statusEffectsViewer.currentEffects) {
            effect.currentDuration -= Time.deltaTime;
        }

        // The cooldown only runs while the potion is not carried. From 2, it clamps to 0 after
        // about 2 seconds of frames and then allows pickup again.
        if (this.internalPickupCD > 0f && !attachedCharaceter) {
            internalPickupCD -= Time.deltaTime;
            if (this.internalPickupCD <= 0f) {
                this.internalPickupCD = 0f;
                this.canAttach = true;
            }
        }

    }

    public override void Awake()
    {
        base.Awake();

        // The ground effect uses the inherited duration, so the viewer shows the potion's
        // remaining lifetime.
        statusEffectsViewer.addStatusEffect(getUnstableConcoctionGroundEffect());

        warningBox.radius = this.aoeRadius;

        // Unity calls OnEnable after Awake when the object is activated, and OnEnable turns the
        // warning box back on each time the potion is enabled.
        warningBox.gameObject.SetActive(false);
    }

    void OnEnable()
    {

        // Builds "Image/Objects/POTION_DMG" or "Image/Objects/POTION_HEAL".
        spriteRenderer.sprite = SpriteManager.loadSpriteFromResource(string.Format("{0}{1}", "Image/Objects/", potionType == PotionType.Damaging ? "POTION_DMG" : "POTION_HEAL"));

        damagePotionParticle.SetActive(potionType == PotionType.Damaging);
        healingPotionParticle.SetActive(potionType == PotionType.Healing);

        warningBox.gameObject.SetActive(true);
    }

    public override void OnPreExpireDestroy()
    {
        this.battleManager.BattleFieldItemManager.CurrentEnvItems.Remove(gameObject);

        // spawn hit effect
        GameObject vfxHit = Instantiate(potionType == PotionType.Damaging ? SpriteManager.SPM.VFX_COMMON_GAS_IMPACT_NEMESIS : SpriteManager.SPM.VFX_COMMON_GAS_IMPACT_HEAL, battleManager.BattlePartyPositionManager.PartyGroundSpawnArea);
        vfxHit.transform.position = gameObject.transform.position;

        CameraManager.CamM.screenShakeVertiSmall(0.2f);
        // A carrier has both holding keys removed, so a carrier whose potion has burst no longer
        // counts as holding one.
        if (attachedCharaceter)
        {
            attachedCharaceter.removeAllEffectByKey("HOLDING_POTION_DMG", true);
            attachedCharaceter.removeAllEffectByKey("HOLDING_POTION_HEAL", true);
        }

        statusEffectsViewer.removeAllStatusEffect();

        AudioManager.PlayOneShotAudio(this.potionType == PotionType.Damaging ? "ENEMY_IMPACT_EARTH" : "ENEMY_IMPACT_NEGATIVE_SHORT_TWO", -1f, false);

        // get all hit target in area
        Collider2D[] hits = Physics2D.OverlapCircleAll(transform.position, this.aoeRadius * transform.lossyScale.y);
        // The search radius is aoeRadius times the world Y scale. For example, aoeRadius 1.5 at
        // scale 2 reaches 3 units.
        foreach (Collider2D h in hits)
        {
            Character hitCharacter = null;
            // Colliders on layer 14 count as the caster. Others are resolved through their
            // CharacterManager.
            if (h.gameObject.layer == 14)
            {
                hitCharacter = caster;
            } else {
                CharacterManager charManager = h.GetComponent<CharacterManager>();
                if (charManager != null && charManager.attachedCharacter != null)
                {
                    hitCharacter = charManager.attachedCharacter;
                }
            }

            // Colliders that resolve to no character are skipped.
            if (hitCharacter)
            {

                if (this.potionType == PotionType.Damaging && !hitCharacter.isEnemy)
                {

                    // create damage data (scale with spell power)
                    DamageData damageData = new DamageData();
                    damageData.element = DamageData.DamageElement.Nemesis;
                    damageData.isBlockable = false;
                    damageData.isDodgeable = false;

                    // Damage scales with the caster's spell power. For example, spell power 200
                    // with BaseEffectMulti 0.5 gives 100.
                    damageData.Amount = Mathf.RoundToInt(this.caster.getPlayerSpellPowerValue() * this.skill.BaseEffectMulti);

                    hitCharacter.damage(damageData, true);
                }
                else if (this.potionType == PotionType.Healing && hitCharacter.isEnemy)
                {
                    // Healing is a fraction of the target's own max health. For example, maxHealth
                    // 1000 with SecondaryEffectMulti 0.1 heals 100.
                    int healAmount = Mathf.RoundToInt(hitCharacter.maxHealth * this.skill.SecondaryEffectMulti);
                    hitCharacter.heal(healAmount, false, true, string.Empty, false, null);
                }
            }
        }

    }


    /// <summary>
    /// Attaches only to a Healer, only when the potion is uncarried and off cooldown, and only if
    /// that Healer holds neither potion kind.
    /// </summary>
    public override void OnCharacterEnter(Character enteredCharacter)
    {
        // when successfully attach
        if (enteredCharacter.characterType == OtherGameDataController.CharacterType.Healer
                                    && !this.attachedCharaceter && this.canAttach
                                    && !enteredCharacter.effectExist("HOLDING_POTION_DMG")
                                    && !enteredCharacter.effectExist("HOLDING_POTION_HEAL")
                                    )
        {
            // Physics is turned off so the carried potion follows the model instead of simulating
            // on its own.
            this.rigidbody.simulated = false;

            this.transform.SetParent(enteredCharacter.characterModel.transform, false);
            this.transform.localPosition = Vector3.zero;
            // This debuff is the only way the potion leaves its carrier, because its dispel
            // callback drops it.
            enteredCharacter.AddOngoingEffect(this.getUnstableConcoctionEffect(), false);

            this.attachedCharaceter = enteredCharacter;

            this.canAttach = false;
        }
    }

    /// <summary>
    /// Leaving the zone does nothing; a carried potion stays attached until the holding effect is
    /// dispelled.
    /// </summary>
    public override void OnCharacterExit(Character exitedCharacter)
    {

    }

    /// <summary>
    /// Builds the carrier's permanent, dispellable, non-stackable debuff, keyed by potion kind so
    /// OnCharacterEnter can detect an existing holder.
    /// </summary>
    public EffectData getUnstableConcoctionEffect()
    {
        Skill parentSkill = new Skill();
        parentSkill.SkillName = "Holding Potion";
        parentSkill.Key = this.potionType == PotionType.Damaging ? "HOLDING_POTION_DMG" : "HOLDING_POTION_HEAL";
        parentSkill.useImgResourcePath = true;

        EffectData returnEffect;

        Dictionary<string, object> options = new Dictionary<string, object>();
        options.Add(UtilsManager.OPT_EFF_ISPERMANENT, true);
        options.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
        options.Add(UtilsManager.OPT_EFF_ISDISPELABLE, true);
        options.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);
        options.Add(UtilsManager.OPT_EFF_SFX_BEGIN, "CHARACTER_PICKUP");

        returnEffect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, options);
        returnEffect.sortOrder = 1;

        // Reparenting with worldPositionStays true drops the potion where the carrier stood, and
        // zeroing both velocities stops it drifting afterwards.
        returnEffect.OnDispelEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManager, EffectData effect)
        {
            // Reparent back
            this.transform.SetParent(battleManager.BattlePartyPositionManager.PartyGroundSpawnArea.transform, true);

            // reenable everything
            this.rigidbody.simulated = true;

            // remove attach character (so that it can be attach again)
            this.attachedCharaceter = null;

            // disable it from attaching for 2 seconds
            this.internalPickupCD = 2f;

            // clear movement
            this.rigidbody.velocity = Vector3.zero;
            this.rigidbody.angularVelocity = 0f;
        };

        return returnEffect;
    }

    /// <summary>
    /// The non-permanent effect on the potion itself shares the holding key and lasts the potion's
    /// duration, which gives the viewer a countdown.
    /// </summary>
    public EffectData getUnstableConcoctionGroundEffect()
    {
        Skill parentSkill = new Skill();
        parentSkill.SkillName = "Holding Potion";
        parentSkill.Key = this.potionType == PotionType.Damaging ? "HOLDING_POTION_DMG" : "HOLDING_POTION_HEAL";
        parentSkill.useImgResourcePath = true;
        parentSkill.duration = this.duration;

        EffectData returnEffect;

        Dictionary<string, object> options = new Dictionary<string, object>();
        options.Add(UtilsManager.OPT_EFF_ISPERMANENT, false);
        options.Add(UtilsManager.OPT_EFF_TRACKSTACKSTGT, false);
        options.Add(UtilsManager.OPT_EFF_ISTACKABLE, false);

        returnEffect = UtilsManager.getGenericSkillEffect(parentSkill, EffectData.EffectType.Debuff, options);
        return returnEffect;
    }
}
