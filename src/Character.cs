/*
 * Runs one combatant in battle, either a party member or an enemy. It holds the combatant's stats,
 * health and list of ongoing effects, and sends hits and heals through fixed pipelines. damage()
 * applies the caster's multipliers, the target's damage-taken and resist modifiers, block and
 * dodge rolls, shields and invulnerability, then subtracts health and may call confirmDeath;
 * heal() does the same for healing, adding crit rolls and overheal notices. At each step the Proc*
 * methods pass the event to leveled talents, equipped artifacts, runewords, boss difficulty data
 * and ongoing effects, and several of these may change the DamageData or the amount by ref.
 * Effects sit in a sorted list that changes only through AddOngoingEffect and the remove methods,
 * which rebuild status icons and tooltips; Update ticks effects every frame, and regeneration runs
 * on a repeating invoke that setRegenHP schedules.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Linq;
using Guirao.UltimateTextDamage;
using DG.Tweening;


/// <summary>
/// Most behaviour splits on isEnemy. Party members load their stats from the data controllers and
/// react to equipped artifacts and talents. Enemies keep their inspector values and answer to boss
/// difficulty data and level enemy artifacts.
/// </summary>
public class Character : MonoBehaviour
{
    public OtherGameDataController.CharacterType characterType;
    public string characterName;
    public GameObject DamageTextConainer;
    public GameObject HealTextConainer;
    public UltimateTextDamageManager TextManagerInstance;
    public UltimateTextDamageManager HealTextManagerInstance;
    public string description;
    public bool selected;
    public CastBar CastBar;
    public AudioSource AudioSource;

    public int partyPosition = 1;

    /// <summary>
    /// Skill and effect keys the talents look up; each is the Key its skill or effect is built with.
    /// </summary>
    public static class characterKeyConst
    {
        public const string REJUVENATE_KEY = "REJUVENATE";
        public const string RENEW_KEY = "RENEW";
        public const string RESTORATION_KEY = "RESTORATION";
        public const string RESTORATION_TOTEM_KEY = "RESTORATION_TOTEM";
        public const string BLOSSOM_KEY = "BLOSSOM";
        public const string NATURE_GIFT_KEY = "NATURE_GIFT";
        public const string SPIRIT_RITUAL_KEY = "SPIRIT_RITUAL";
        public const string IRON_VINES_KEY = "IRON_VINES";
        /// <summary>
        /// The code below compares effect keys against the literal "SPIRIT_ORB" rather than this
        /// constant, so both must be changed together.
        /// </summary>
        public const string SPIRIT_ORBS_EFF_KEY = "SPIRIT_ORB";
        public const string VITALIZED_EFF_KEY = "VITALIZED";
        public const string VITALIZED_DECAY = "VITALIZED_DECAY";
        public const string FROZEN_SPHERE = "FROZEN_SPHERE";
    }

    #region HEALTH

    public long baseHealth;
    public float healthMulti;
    public long maxHealth;

    private bool isHealthBarDeboucing;
    /// <summary>
    /// Backing store for currentHealth; writing it directly skips the emote and the health-change
    /// event.
    /// </summary>
    private long m_currentHealth;

    public event OnCurrentHealthChangeDelegate OnCurrentHealthChange;
    /// <summary>
    /// Every write that changes the value fires OnCurrentHealthChange, which Start wires to the
    /// health bar animation; writes of the same value do nothing.
    /// </summary>
    public long currentHealth
    {
        get
        {
            return m_currentHealth;
        }
        set
        {
            // Skipping equal values stops repeated writes, such as clamping to maxHealth each
            // regen tick while already full, from re-firing the event and re-animating the bar.
            if (m_currentHealth == value)
            {
                return;
            }

            m_currentHealth = value;
            
            // Re-shown on every change while below 30 percent, not only when crossing the line.
            // For example, going from 25 to 20 percent shows it again.
            if (getHPPercentage() < 30f && !isEnemy)
            {
                characterModel.GetComponent<CharacterManager>().showEmote(EmotesManager.Emote.NERVOUS);
            }

            if (OnCurrentHealthChange != null)
            {
                OnCurrentHealthChange(this, m_currentHealth);
            }
        }
    }

    // COROUTINES

    public IEnumerator healthAnimatedCoroutine;
    /// <summary>
    /// Kept so startAutoHealthBarAnimator can stop the previous loop before starting a new one;
    /// otherwise a reset would leave two loops driving the bar.
    /// </summary>
    public IEnumerator autoHealthBarAnimatiorCO;
    /// <summary>
    /// Handle to the random-walk coroutine started when the character becomes feared; the isFeared
    /// setter stops it when fear ends.
    /// </summary>
    public IEnumerator fearedCO;

    public Image healthBar;

    // UNCHANGING
    private float healthBarDebounceTime = 0.1f;
    private float healthBarDebounceThreshold = 0.05f;
    /// <summary>
    /// Seconds between the periodic health bar re-syncs done by autoChangeHealthBar.
    /// </summary>
    private float autoChangeHealthBarInterval = 2f;
    /// <summary>
    /// Fill differences below this, in 0 to 1 bar units, are ignored, so tiny health changes do not
    /// restart the bar animation.
    /// </summary>
    private float healthBarAnimateThreshHold = 0.001f;

    #endregion
    #region STATS

    // GENERAL
    public float damageMulti = 1;
    /// <summary>
    /// Only used by getPlayerSpellPowerValue for enemies; party members always report 1.
    /// </summary>
    public int baseSpellPower = 1;
    public float baseSpellPowerMulti = 1;
    /// <summary>
    /// Backing store for attackSpeedMulti; the getter never returns it when it is zero or negative.
    /// </summary>
    private float m_attackSpeedMulti = 1;

    public float baseAttackSpeed;
    public float attackSpeed;
    public float castSpeedMulti = 1;
    public float skillCooldownMulti = 1;
    public float initalAttackDelay = 0;


    // ATTACKS
    public int attackTimes = 1;
    public float flatLifeOnAttack = 0;

    public float chanceToHit = 1;
    public bool autoAttackAlwaysCrit = false;
    public float critChance = 0;
    /// <summary>
    /// Returned as-is by getTotalCritMulti unless the ZEALOUS_CRUSADE override applies.
    /// </summary>
    public float critMulti = 1.5f;
    /// <summary>
    /// When this character is an enemy, critical hits shown on it are scaled by this value. With
    /// 0.8, a 1000 crit lands as 800.
    /// </summary>
    public float critDmgReduction = 1;

    // DEFENSE
    public float enemyReflectMulti = 0;

    /// <summary>
    /// Read on this character when it is an enemy and is being hit: a block roll below this value
    /// cancels the hit. Party members instead use the block chance from the data controller.
    /// </summary>
    public float enemyBlockChance = 0;

    public float enemyDodgeChance = 0;
    /// <summary>
    /// setRegenHP starts an enemy's regen invoke only when regen per second times this value is
    /// non-zero, so an enemy with 0 here never regenerates.
    /// </summary>
    public float enemyRegenMulti = 0;

    // DAMAGE
    public float baseDamage;
    /// <summary>
    /// Flat base damage per element; getBaseDmgByElement multiplies each by the matching base
    /// multiplier below.
    /// </summary>
    public float baseFireDamage;
    public float baseIceDamage;
    public float baseLightningDamage;
    public float baseNemesisDamage;

    public float basePhsyicalDmgMulti = 1;
    public float baseFireDmgMulti = 1;
    public float baseIceDmgMulti = 1;
    public float baseLightningDmgMulti = 1;
    public float baseNemesisDmgMulti = 1;

    /// <summary>
    /// Resist ignored per element when this character deals damage; getTotalResistByElement on the
    /// target subtracts it from a positive resist.
    /// </summary>
    public float PhysicalPen;
    public float FirePen;
    public float IcePen;
    public float LightningPen;
    public float NemesisPen;

    // MOVEMENT
    private float m_movementSpd = 1;
    public float movementSpdMulti = 1;

    // PERCENT OUTPUT
    public float PhysicalDmgMulti = 1;
    /// <summary>
    /// Outgoing damage multipliers per element, applied to damage this character deals in
    /// modDamageBasedOnCasterElementalBonus and to auto-attack totals.
    /// </summary>
    public float FireDmgMulti = 1;
    public float IceDmgMulti = 1;
    public float LightningDmgMulti = 1;
    public float NemesisDmgMulti = 1;

    // PERCENT TAKEN
    public float PhysicalDmgTaken = 1;
    /// <summary>
    /// Incoming damage multipliers per element. modDamageBasedOnTargetElementalDmgTaken raises any
    /// value of 0 or below to 0.01, so at least 1 percent still passes.
    /// </summary>
    public float FireDmgTaken = 1;
    public float IceDmgTaken = 1;
    public float LightningDmgTaken = 1;
    public float NemesisDmgTaken = 1;

    // MISCELLANEOUS
    public float AutoAttackMulti = 1;

    /// <summary>
    /// Percent resist per element; the matching Max value caps it and the matching No flag turns it
    /// off.
    /// </summary>
    public float PhysicalResist;
    public float FireResist;
    public float IceResist;
    public float LightningResist;
    public float NemesisResist;
    /// <summary>
    /// When set, getTotalResistByElement returns 0 for that element whatever its resist value.
    /// </summary>
    public bool NoPhysicalRes;
    public bool NoIceRes;
    public bool NoFireRes;
    public bool NoLightningRes;
    public bool NoNemesisRes;



    public bool isFlowRunewordEquipped = false;
    /// <summary>
    /// Whole second of game time at which the next Flow mana grant is due; Update moves it to the
    /// next whole second after each grant.
    /// </summary>
    private int nextFlowTick = 1;

    /// <summary>
    /// Resist caps as percent values. Physical defaults to 75; the others default to 1 until
    /// resetCharacter loads them from the initial stats data.
    /// </summary>
    public float MaxPhysicalResist = 75f;
    public float MaxFireResist = 1;
    public float MaxIceResist = 1;
    public float MaxLightningResist = 1;
    public float MaxNemesisResist = 1;


    #endregion

    #region EFFECTS

    public GameObject StatusIconContainer;
    public GameObject StatusIconPrefab;

    /// <summary>
    /// Orbit radii for the aura and spirit orb visuals around the character model, in the model's
    /// local units.
    /// </summary>
    private float auraBallRadius = 70f;
    private float spiritBallRadius = 40f;
    private float auraBallSpeed = 50f;
    /// <summary>
    /// Visual orb objects this character owns. They are destroyed and rebuilt whenever the matching
    /// effects change, and Update rotates them every frame.
    /// </summary>
    private List<GameObject> currentAuraBalls = new List<GameObject>();
    private List<GameObject> currentSpiritBalls = new List<GameObject>();
    public GameObject AuraBallPrefab;

    public float HPregenPerSecond = 0;
    /// <summary>
    /// Seconds between regen ticks when regeneration is above minRegen per second, which gives 20
    /// ticks per second.
    /// </summary>
    private float baseRegenInterval = 0.05f;
    /// <summary>
    /// Regen per second at or below which the tick interval is stretched so each tick restores
    /// about one point instead of a fraction.
    /// </summary>
    private float minRegen = 20f;

    // EFFECT
    protected List<EffectData> OngoingEffects = new List<EffectData>();

    /// <summary>
    /// Public backing field of isStunned; writing it directly skips the cast interrupt and the
    /// position reset that the setter performs.
    /// </summary>
    public bool m_isStunned = false;

    private bool m_isFeared = false;

    public bool isDead = false;
    private bool m_isCasting = false;
    private bool m_isChanneling = false;


    /// <summary>
    /// Makes damage() zero every hit whose goesThroughInvuln flag is unset and show "Immune";
    /// removeHP honours it unless told to go through.
    /// </summary>
    public bool inVulnerable = false;

    /// <summary>
    /// Final multiplier on incoming damage after resists and immunities; negative values count as
    /// 0, and the result is truncated, not rounded.
    /// </summary>
    public float damageTakenPercent = 1;
    /// <summary>
    /// Multiplier on healing received; values of 0 or below make every heal 0.
    /// </summary>
    public float healReceivePercent = 1;
    public float shieldReceivePercent = 1;

    public bool isSelectable = true;
    public bool isVisible = true;

    /// <summary>
    /// Checked by AddOngoingEffect. Buff auras need canGainAura, other buffs need canGainBuff, and
    /// non-aura debuffs need canGainDeBuff.
    /// </summary>
    public bool canGainAura = true;
    public bool canGainBuff = true;
    public bool canGainDeBuff = true;
    public bool canBeHealed = true;
    public bool isShielded = false;
    public bool canAttack = true;
    public bool canCastSpells = true;


    /// <summary>
    /// When the attacker has the flag for an element, a target's positive resist to it is ignored
    /// entirely, but only when at least one side is an enemy.
    /// </summary>
    public bool ignoresEnemiesPhyResist = false;
    public bool ignoresEnemiesFireResist = false;
    public bool ignoresEnemiesIceResist = false;
    public bool ignoresEnemiesLightningResist = false;
    public bool ignoresEnemiesNemesisResist = false;

    /// <summary>
    /// A dummy skips all per-frame effect ticking and visuals in Update and never starts
    /// regeneration.
    /// </summary>
    public bool isDummy = false;
    public bool isEnemy = false;

    public bool isBoss = false;
    public Boss BossObj = null;
    public Boss.Position position;


    // ACTIONS
    public float maxExhausted = 4f;

    #endregion

    public long experience = 0;
    public float exHaustedTimeLeft = 0;

    // IMMUNITY
    public bool immunePhysical = false;
    public bool immuneFire = false;
    public bool immuneIce = false;
    public bool immuneLightning = false;
    public bool immuneNemesis = false;
    public bool immuneToInterrupt = false;

    // REFERENCES
    public BattleManager BattleManager;
    public GUIController ToolTipController;
    public Camera cam;
    public GameObject characterParticleContainer;
    public GameObject characterModel;
    /// <summary>
    /// Particle instance created by setInVulnerable(true) and destroyed by setInVulnerable(false).
    /// </summary>
    private GameObject bossInVulnerablePS;
    public GameObject NoneEnemyParticleContainer;
    private GameObject CharacterShieldedPS;

    // Start is called before the first frame update
    void Start()
    {
        // Subscribes after Awake has already reset health, so the health bar follows changes from
        // here on; the auto animator started during the reset covers the first value.
        OnCurrentHealthChange += HealthChangeHandler;

        // Resolved once at start; resetCharacter clears it again, so a reset after Start turns
        // Flow off until this runs again.
        isFlowRunewordEquipped = SocketDataController.isRuneWordEquipped(SocketDataController.Flow);
    }

    // Update is called once per frame
    void Update()
    {


        // Dummies skip effect ticking, visuals, the Flow grant and the shield sync.
        if (isDummy)
        {
            return;
        }

        // Ticks a copy because an UpdateHandler may add or remove effects, and changing the list
        // while iterating it would throw.
        List<EffectData> ongoingEffectCopy = new List<EffectData>(getOngoingEffects());
        foreach (EffectData effect in ongoingEffectCopy)
        {
            effect.UpdateHandler(this, Time.deltaTime, effect.StatusIcon, this.BattleManager, effect);
        }

        if(!isEnemy && characterModel)
        {
            // Shows or hides the stun particle under the party model every frame so it always
            // matches isStunned.
            characterModel.transform.Find("ParticleContainer").Find("V3_SkillEffect_Stun").gameObject.SetActive(isStunned);
        }

        foreach (GameObject auraBall in currentAuraBalls)
        {
            if (auraBall != null && auraBall.transform)
            {
                Quaternion originalRotation = auraBall.transform.rotation;

                // RotateAround turns both position and rotation around the model's z axis; the
                // next line restores the rotation so the ball orbits without spinning.
                auraBall.transform.RotateAround(characterModel.transform.position, new Vector3(0, 0, 1), Time.deltaTime * auraBallSpeed);
                auraBall.transform.rotation = originalRotation;
            }
        }

        foreach (GameObject auraBall in currentSpiritBalls)
        {
            if (auraBall.transform)
            {
                Quaternion originalRotation = auraBall.transform.rotation;

                var extraHeight = 1;
                var characterModelHeight = characterModel.transform.position.y;
                if (isEnemy)
                {
                    // Enemies orbit their spirit orbs one unit higher than the model's position;
                    // party orbs orbit the model's own height.
                    characterModelHeight += extraHeight;
                }
                auraBall.transform.RotateAround(new Vector3(characterModel.transform.position.x,characterModelHeight,characterModel.transform.position.z), new Vector3(0, 0, 1), Time.deltaTime * auraBallSpeed);
                auraBall.transform.rotation = originalRotation;

            }
        }


        // Flow grants a healer mana only while shielded, once per whole second of game time.
        if (isFlowRunewordEquipped && characterType == OtherGameDataController.CharacterType.Healer && isShielded && Time.time >= nextFlowTick)
        {
            // For example, at Time.time 5.3 the next grant is due at 6, so grants land at most
            // once per whole second however many frames pass.
            nextFlowTick = Mathf.FloorToInt(Time.time) + 1;
            this.BattleManager.ManaManager.addMana(2, true);
        }

        // Recomputed every frame from all effects; setShielded acts only when the shielded state
        // flips, so handlers fire on transitions, not each frame.
        var shieldValue =  getTotalShieldNumber();
        setShielded(shieldValue > 0, Mathf.RoundToInt(shieldValue));

        
    }
    void Awake()
    {
        // Unity calls Awake before Start, so stats, health and regen are set before Start
        // subscribes the health bar.
        resetCharacter();
    }

    public void OnDestroy()
    {
    }

    #region HEALTHBAR START

    /// <summary>
    /// Restarts the loop that re-syncs the bar every autoChangeHealthBarInterval seconds; it does
    /// nothing without a health bar.
    /// </summary>
    private void startAutoHealthBarAnimator()
    {
        if (healthBar == null)
        {
            return;
        }
        
        // Stopping the old loop first keeps only one re-sync loop per character when
        // resetCharacter runs again.
        if (autoHealthBarAnimatiorCO != null)
        {
            StopCoroutine(autoHealthBarAnimatiorCO);
        }
        autoHealthBarAnimatiorCO = autoChangeHealthBar(autoChangeHealthBarInterval);
        StartCoroutine(autoHealthBarAnimatiorCO);

        if (healthBar == null)
        {
            return;
        }

        

    }
    /// <summary>
    /// Subscribed to OnCurrentHealthChange in Start; ignores its arguments and animates from the
    /// current health.
    /// </summary>
    public void HealthChangeHandler(Character character, long newHealth)
    {
        AnimateHealthBar();
    }
    /// <summary>
    /// Starts a 0.4 second slide toward the current health fraction, replacing any slide already
    /// running; it skips the slide when the bar is already within the threshold.
    /// </summary>
    private void AnimateHealthBar()
    {
        if (healthBar == null)
        {
            return;
        }

        bool shouldAnimateHealthBar = true;
        // For example, with 500 of 1000 HP the target is 0.5, so a bar at 0.5004 is left alone
        // while a bar at 0.6 animates.
        if (Mathf.Abs(healthBar.fillAmount - getHPPercentage() / 100f) < healthBarAnimateThreshHold)
        {
            shouldAnimateHealthBar = false;
        }

        if (shouldAnimateHealthBar)
        {
            // A new slide replaces the running one, so rapid hits always head for the latest value
            // rather than racing each other.
            if (healthAnimatedCoroutine != null)
            {
                StopCoroutine(healthAnimatedCoroutine);
            }
            healthAnimatedCoroutine = changeHealthBar(getHPPercentage() / 100f, 0.4f);
            StartCoroutine(healthAnimatedCoroutine);
        }
    }
    /// <summary>
    /// Endless loop that calls AnimateHealthBar, catching any change made through the backing field
    /// or without the event, until it is stopped.
    /// </summary>
    private IEnumerator autoChangeHealthBar(float interval)
    {
        while (true)
        {
           AnimateHealthBar();
            yield return new WaitForSeconds(interval);
        }


    }
    /// <summary>
    /// Moves fillAmount toward the target for overTime seconds and then stops, even if the target
    /// is not quite reached.
    /// </summary>
    IEnumerator changeHealthBar(float newFillAmount, float overTime)
    {
        float startTime = Time.time;
        while (Time.time < startTime + overTime)
        {
            // The lerp starts from the current fill each frame and its factor grows toward 1, so
            // the bar eases in quickly and slows near the target.
            healthBar.fillAmount = Mathf.Lerp(healthBar.fillAmount, newFillAmount, (Time.time - startTime) / overTime);
            yield return null;
        }

    }
    /// <summary>
    /// Sets isHealthBarDeboucing for healthBarDebounceTime seconds and then clears it.
    /// </summary>
    IEnumerator acquireDebounceLock()
    {
        isHealthBarDeboucing = true;
        yield return new WaitForSeconds(healthBarDebounceTime);
        isHealthBarDeboucing = false;
    }
    #endregion
    #region Getters and Setters
    /// <summary>
    /// The getter floors a value of zero or below at 0.01 because getTotalAttackSpeed divides by
    /// it. The setter stores the raw value, so a later positive value takes effect again.
    /// </summary>
    public float attackSpeedMulti
    {
        get
        {
            if (m_attackSpeedMulti <= 0)
            {
                return 0.01f;
            }
            return m_attackSpeedMulti;
        }
        set
        {
            if (m_attackSpeedMulti == value)
            {
                return;
            }

            m_attackSpeedMulti = value;
        }
    }
    /// <summary>
    /// When the base speed is 0 or below, the getter returns 0.01 and ignores movementSpdMulti;
    /// otherwise it returns base times multiplier, so 2 with a 0.5 multiplier gives 1.
    /// </summary>
    public float movementSpd
    {
        get
        {
            if (m_movementSpd <= 0)
            {
                return 0.01f;
            }
            return m_movementSpd * movementSpdMulti;
        }
        set
        {
            if (m_movementSpd == value)
            {
                return;
            }

            m_movementSpd = value;
        }
    }

    /// <summary>
    /// Becoming stunned interrupts a party member's current cast. Every change resets a party
    /// member's movement through MoveCharacter with direction 0.
    /// </summary>
    public bool isStunned
    {
        get
        {
            return m_isStunned;
        }
        set
        {
            if (m_isStunned == value)
            {
                return;
            }
            if (m_isStunned == false && value == true)
            {
                // With SOLITUDE or SOLITUDE_DIVINE equipped, a healer's stun is recorded but its
                // cast is not interrupted.
                if (PlayerDataController.PDM.isArtifactEquipped("SOLITUDE") || PlayerDataController.PDM.isArtifactEquipped("SOLITUDE_DIVINE"))
                {
                    if (characterType == OtherGameDataController.CharacterType.Healer)
                    {
                        m_isStunned = value;
                        if (!isEnemy)
                            this.BattleManager.BattlePartyPositionManager.MoveCharacter(this, 0, true);
                        return;
                    }
                }
                if (!isEnemy)
                    this.CastBar.interruptCurrentCastInerface();
            }

            m_isStunned = value;
            if (!isEnemy)
                this.BattleManager.BattlePartyPositionManager.MoveCharacter(this, 0, true);
        }
    }
    /// <summary>
    /// Becoming feared interrupts a party member's cast and starts a random walk; losing fear stops
    /// the walk and zeroes movement. A SOLITUDE healer records the fear without the interrupt or
    /// the walk.
    /// </summary>
    public bool isFeared
    {
        get
        {
            return m_isFeared;
        }
        set
        {
            if (m_isFeared == value)
            {
                return;
            }
            if (m_isFeared == false && value == true) // became feared
            {
                if (PlayerDataController.PDM.isArtifactEquipped("SOLITUDE") || PlayerDataController.PDM.isArtifactEquipped("SOLITUDE_DIVINE"))
                {
                    if (characterType == OtherGameDataController.CharacterType.Healer)
                    {
                        m_isFeared = value;
                        return;
                    }
                }

                if (!isEnemy)
                    this.CastBar.interruptCurrentCastInerface();


                //Set new automove
                fearedCO = fearedEffectMovement();
                // The walk keeps moving the character left or right every half second until the
                // flag is cleared.
                StartCoroutine(fearedCO);
            }
            else if (m_isFeared == true && value == false) // removed feared
            {
                // MoveCharacter with direction 0 stops the last random step from carrying on after
                // fear ends.
                StopCoroutine(fearedCO);
                this.BattleManager.BattlePartyPositionManager.MoveCharacter(this, 0, true);
            }

            m_isFeared = value;
        }
    }
    /// <summary>
    /// For a healer whose model has an Animator, sets the casting animation and spawns the casting
    /// effect at the staff tip, or destroys everything under that tip when casting ends.
    /// </summary>
    public bool isCasting
    {
        get
        {
            return m_isCasting;
        }
        set
        {
            if (m_isCasting == value)
            {
                return;
            }

            if (characterType == OtherGameDataController.CharacterType.Healer && characterModel.GetComponent<Animator>() != null)
            {
                characterModel.GetComponent<Animator>().SetBool("isCasting", value);
                // The tip transform is only reached through this path, so the model must contain
                // SpriteContainer/TipOfStaff.
                var vfxContainerTransform = characterModel.transform.Find("SpriteContainer").Find("TipOfStaff");
                if (value)
                {
                    GameObject.Instantiate(SpriteManager.SPM.VFX_HEALER_CASTING, vfxContainerTransform);
                }
                else
                {
                    foreach (Transform child in vfxContainerTransform)
                    {
                        Destroy(child.gameObject);
                    }
                }
            }

            m_isCasting = value;
        }
    }
    /// <summary>
    /// Plain flag with change detection; nothing else reacts to it here.
    /// </summary>
    public bool isChanneling
    {
        get
        {
            return m_isChanneling;
        }
        set
        {
            if (m_isChanneling == value)
            {
                return;
            }

            m_isChanneling = value;
        }
    }


    #endregion
    #region GENERIC

    /// <summary>
    /// Returns every combat modifier and state flag to its default and then, for party members,
    /// reloads stats from the data controllers. Awake calls it, and calling it again fully rebuilds
    /// a character between fights.
    /// </summary>
    public void resetCharacter()
    {
        // A new list drops the effects without running end handlers, tooltips or icon cleanup.
        OngoingEffects = new List<EffectData>();
        damageMulti = 1;
        baseSpellPower = 1;
        baseSpellPowerMulti = 1;
        castSpeedMulti = 1;
        skillCooldownMulti = 1;
        initalAttackDelay = 0;
        attackTimes = 1;
        flatLifeOnAttack = 0;

        chanceToHit = 1;
        critChance = 0;
        critMulti = 1.5f;
        critDmgReduction = 1;

        enemyReflectMulti = 0;
        enemyBlockChance = 0;
        enemyDodgeChance = 0;
        enemyRegenMulti = 0;

        basePhsyicalDmgMulti = 1;
        baseFireDamage = 0;
        baseFireDmgMulti = 1;
        baseIceDamage = 0;
        baseIceDmgMulti = 1;
        baseLightningDamage = 0;
        baseLightningDmgMulti = 1;
        baseNemesisDamage = 0;
        baseNemesisDmgMulti = 1;


        // Goes through the setter; the value 1 is stored only when it differs from the current
        // base speed.
        movementSpd = 1;
        movementSpdMulti = 1;

        PhysicalPen = 0;
        FirePen = 0;
        IcePen = 0;
        LightningPen = 0;
        NemesisPen = 0;

        PhysicalDmgTaken = 1;
        FireDmgTaken = 1;
        IceDmgTaken = 1;
        LightningDmgTaken = 1;
        NemesisDmgTaken = 1;

        AutoAttackMulti = 1;

        PhysicalResist = 0;
        FireResist = 0;
        IceResist = 0;
        LightningResist = 0;
        NemesisResist = 0;

        NoPhysicalRes = false;
        NoIceRes = false;
        NoFireRes = false;
        NoLightningRes = false;
        NoNemesisRes = false;

        isFlowRunewordEquipped = false;
        nextFlowTick = 1;

        MaxPhysicalResist = 75f;
        MaxFireResist = 1;
        MaxIceResist = 1;
        MaxLightningResist = 1;
        MaxNemesisResist = 1;


        damageTakenPercent = 1;
        healReceivePercent = 1;
        shieldReceivePercent = 1;

        HPregenPerSecond = 0;

        // These use the setters, so a party member that was stunned or feared has its movement
        // reset and its fear walk stopped.
        isStunned = false;
        isFeared = false;
        isDead = false;
        isCasting = false;
        inVulnerable = false;

        isSelectable = true;
        isVisible = true;
        isShielded = false;

        canGainAura = true;
        canGainBuff = true;
        canGainDeBuff = true;
        canBeHealed = true;
        canAttack = true;

        autoAttackAlwaysCrit = false;

        ignoresEnemiesPhyResist = false;
        ignoresEnemiesFireResist = false;
        ignoresEnemiesIceResist = false;
        ignoresEnemiesLightningResist = false;
        ignoresEnemiesNemesisResist = false;

        immunePhysical = false;
        immuneFire = false;
        immuneIce = false;
        immuneLightning = false;
        immuneNemesis = false;
        immuneToInterrupt = false;

        // Party members derive all stats from the data controllers; enemies keep their inspector
        // values apart from the resist caps.
        if (!isEnemy)
        {

            baseDamage = OtherGameDataController.getBasePhysDmgByChar(characterType);
            baseFireDamage = OtherGameDataController.getBaseFireDmgByChar(characterType);
            baseIceDamage = OtherGameDataController.getBaseIceDmgByChar(characterType);
            baseLightningDamage = OtherGameDataController.getBaseLightningDmgByChar(characterType);
            baseNemesisDamage = OtherGameDataController.getBaseNemesisDmgByChar(characterType);


            basePhsyicalDmgMulti = OtherGameDataController.getBaseDmgMultiByCharAndElement(characterType, DamageData.DamageElement.Physical);
            baseFireDmgMulti = OtherGameDataController.getBaseDmgMultiByCharAndElement(characterType, DamageData.DamageElement.Fire);
            baseIceDmgMulti = OtherGameDataController.getBaseDmgMultiByCharAndElement(characterType, DamageData.DamageElement.Ice);
            baseLightningDmgMulti = OtherGameDataController.getBaseDmgMultiByCharAndElement(characterType, DamageData.DamageElement.Lightning);
            baseNemesisDmgMulti = OtherGameDataController.getBaseDmgMultiByCharAndElement(characterType, DamageData.DamageElement.Nemesis);

            flatLifeOnAttack = OtherGameDataController.getFlatLifeOnHitByChar(characterType);

            baseHealth = OtherGameDataController.getTotalBaseHealthByChar(characterType);
            healthMulti = OtherGameDataController.getTotalHealthMultiByChar(characterType);
            // For example, base 1000 with multiplier 1.25 gives 1250; it must come before
            // currentHealth is filled below.
            maxHealth = System.Convert.ToInt64(baseHealth * healthMulti);

            attackSpeed = OtherGameDataController.getTotalCurrentAttackSpdByChar(characterType);

            // Starts every party fight at full health.
            currentHealth = maxHealth;

            HPregenPerSecond = OtherGameDataController.getTotalCurrentRegenByChar(characterType);
            damageTakenPercent = OtherGameDataController.getTotalCurrentDamageTakenMultiByChar(characterType);
            healReceivePercent = OtherGameDataController.getTotalCurrentHealingReceivedMultiByChar(characterType);

            critChance = OtherGameDataController.getTotalCritChanceByChar(characterType);
            critMulti = OtherGameDataController.getTotalCritMultiByChar(characterType);
            damageMulti = OtherGameDataController.getTotalDmgMultiByChar(characterType);

            PhysicalDmgMulti = OtherGameDataController.getTotalPhysDmgMultiByChar(characterType);
            FireDmgMulti = OtherGameDataController.getTotalFireDmgMultiByChar(characterType);
            IceDmgMulti = OtherGameDataController.getTotalIceDmgMultiByChar(characterType);
            LightningDmgMulti = OtherGameDataController.getTotalLightningDmgMultiByChar(characterType);
            NemesisDmgMulti = OtherGameDataController.getTotalNemesisDmgMultiByChar(characterType);

            PhysicalPen = OtherGameDataController.getTotalPhysPenByChar(characterType);
            FirePen = OtherGameDataController.getTotalFirePenByChar(characterType);
            IcePen = OtherGameDataController.getTotalIcePenByChar(characterType);
            LightningPen = OtherGameDataController.getTotalLightningPenByChar(characterType);
            NemesisPen = OtherGameDataController.getTotalNemesisPenByChar(characterType);


            movementSpd = InitalStatsDataController.ISM.baseMovementSpd;
            movementSpdMulti = InitalStatsDataController.ISM.movementSpdMulti;

            PhysicalDmgTaken = OtherGameDataController.getTotalCurrentPhysDmgTakenByChar(characterType);
            FireDmgTaken = OtherGameDataController.getTotalCurrentFireDmgTakenByChar(characterType);
            IceDmgTaken = OtherGameDataController.getTotalCurrentIceDmgTakenByChar(characterType);
            LightningDmgTaken = OtherGameDataController.getTotalCurrentLightningDmgTakenByChar(characterType);
            NemesisDmgTaken = OtherGameDataController.getTotalCurrentNemesisDmgTakenByChar(characterType);

            AutoAttackMulti = InitalStatsDataController.ISM.getAutoAttackMultiByChar(characterType);

            MaxPhysicalResist = InitalStatsDataController.ISM.getInitalMaxResByElementAndCharType(characterType, DamageData.DamageElement.Physical, isEnemy);
            MaxFireResist = InitalStatsDataController.ISM.getInitalMaxResByElementAndCharType(characterType, DamageData.DamageElement.Fire, isEnemy);
            MaxIceResist = InitalStatsDataController.ISM.getInitalMaxResByElementAndCharType(characterType, DamageData.DamageElement.Ice, isEnemy); ;
            MaxLightningResist = InitalStatsDataController.ISM.getInitalMaxResByElementAndCharType(characterType, DamageData.DamageElement.Lightning, isEnemy); ;
            MaxNemesisResist = InitalStatsDataController.ISM.getInitalMaxResByElementAndCharType(characterType, DamageData.DamageElement.Nemesis, isEnemy); ;

            PhysicalResist = InitalStatsDataController.ISM.getInitalResByElementAndCharType(characterType, DamageData.DamageElement.Physical);
            FireResist = InitalStatsDataController.ISM.getInitalResByElementAndCharType(characterType, DamageData.DamageElement.Fire);
            IceResist = InitalStatsDataController.ISM.getInitalResByElementAndCharType(characterType, DamageData.DamageElement.Ice);
            LightningResist = InitalStatsDataController.ISM.getInitalResByElementAndCharType(characterType, DamageData.DamageElement.Lightning);
            NemesisResist = InitalStatsDataController.ISM.getInitalResByElementAndCharType(characterType, DamageData.DamageElement.Nemesis);
            // Only party members get the periodic bar re-sync.
            startAutoHealthBarAnimator();
        }
        else
        {
            // Enemies load only resist caps; their resists, damage and health stay as set in the
            // inspector.
            MaxPhysicalResist = InitalStatsDataController.ISM.getInitalMaxResByElementAndCharType(characterType, DamageData.DamageElement.Physical, isEnemy);
            MaxFireResist = InitalStatsDataController.ISM.getInitalMaxResByElementAndCharType(characterType, DamageData.DamageElement.Fire, isEnemy);
            MaxIceResist = InitalStatsDataController.ISM.getInitalMaxResByElementAndCharType(characterType, DamageData.DamageElement.Ice, isEnemy); ;
            MaxLightningResist = InitalStatsDataController.ISM.getInitalMaxResByElementAndCharType(characterType, DamageData.DamageElement.Lightning, isEnemy); ;
            MaxNemesisResist = InitalStatsDataController.ISM.getInitalMaxResByElementAndCharType(characterType, DamageData.DamageElement.Nemesis, isEnemy); ;
        }

        // Reschedules the regen invoke for the freshly loaded regen value.
        setRegenHP();
    }

    /// <summary>
    /// Sets the invulnerable flag and shows or removes the boss invulnerability particle with it.
    /// </summary>
    public void setInVulnerable(bool isInvulnerable)
    {
        inVulnerable = isInvulnerable;
        if (isInvulnerable)
        {
            bossInVulnerablePS = Instantiate(BossDataController.BDM.PS_bossInVulnerable, new Vector3(0, 25, 0), Quaternion.identity);
            // After SetParent with worldPositionStays false, the (0, 25, 0) becomes an offset
            // inside the particle container rather than a world position.
            bossInVulnerablePS.transform.position = new Vector3(0, 25, 0);
            bossInVulnerablePS.transform.SetParent(characterParticleContainer.transform, false);
        }
        else
        {
            Destroy(bossInVulnerablePS);
        }
    }

    /// <summary>
    /// Acts only when the shielded state actually changes, so the sound and the shield and unshield
    /// handlers fire once per transition.
    /// </summary>
    public void setShielded(bool isShieldedInput, int amount)
    {
        // Update calls this every frame, so this check is what stops the shield sound and handlers
        // from repeating.
        if (isShielded == isShieldedInput)
        {
            return;
        }

        isShielded = isShieldedInput;
        if (characterModel != null && characterModel.transform.Find("ParticleContainer") != null && characterModel.transform.Find("ParticleContainer").Find("V3_SkillEffect_Shield") != null)
        {
            characterModel.transform.Find("ParticleContainer").Find("V3_SkillEffect_Shield").gameObject.SetActive(isShielded);
        }

        if (isShielded)
        {
            AudioManager.PlayOneShotAudio("CHARACTER_SHIELD", -1f, false);
            // When called from Update, amount is the rounded total shield value from all effects.
            ProcOnShieldHandlers(amount);
        }
        else
        {
            ProcUnShieldHandlers(amount);
        }

    }

    /// <summary>
    /// Sums currentShieldValue over all ongoing effects; a character with no effects has 0 and is
    /// not shielded.
    /// </summary>
    public float getTotalShieldNumber()
    {
        var shieldValue = 0f;
        foreach (EffectData ongoingEffect in getOngoingEffects())
        {
            shieldValue += ongoingEffect.currentShieldValue;
        }
        return shieldValue;
    }

    /// <summary>
    /// Returns the live list. Callers that change effects while iterating must use
    /// getClonedOngoingEffects instead.
    /// </summary>
    public List<EffectData> getOngoingEffects()
    {
        return OngoingEffects;
    }
    /// <summary>
    /// A shallow copy, safe to iterate while handlers add or remove effects.
    /// </summary>
    public List<EffectData> getClonedOngoingEffects()
    {
        return new List<EffectData>(OngoingEffects);
    }

    /// <summary>
    /// Returns health as a percent from 0 to 100. For example, 250 of 1000 gives 25.
    /// </summary>
    public float getHPPercentage()
    {
        return  (currentHealth / (float)maxHealth) * 100;

    }

    /// <summary>
    /// The isDead guard makes a second call a no-op, so the death handling runs once even when
    /// several paths report the same death.
    /// </summary>
    public void PlayerDie()
    {
        // confirmDeath calls this for party members, and regenHP and updateMaxHP can also call it
        // directly.
        if (isDead)
        {
            return;
        }
        isDead = true;
        this.BattleManager.playerDied(this);

        this.hardRemoveAllEffects();
        CancelInvoke();
        if (characterType == OtherGameDataController.CharacterType.Healer)
        {
            // A healer's death adds the spirit form effect to the battle as a global effect.
            this.BattleManager.addOngoingGlobalEffect(OtherGameDataController.GDM.getSpiritFormEffect());
        }

        currentHealth = 0;
        characterModel.GetComponent<CharacterManager>().showEmote(EmotesManager.Emote.DEATH);
        characterModel.GetComponent<CharacterManager>().horizontalMove = 0f;
    }
    /// <summary>
    /// Marks the enemy dead and hands the rest of the defeat flow to BattleManager.enemyDefeated.
    /// </summary>
    public void EnemyDie()
    {
        isDead = true;
        StartCoroutine(this.BattleManager.enemyDefeated());
    }

    /// <summary>
    /// CancelInvoke with no name stops every invoke on this component, including the regenHP loop.
    /// </summary>
    public void stopAllActions()
    {
        CancelInvoke();
    }
    public void restoreMana(int amount)
    {
        this.BattleManager.ManaManager.addMana(amount, true);
    }

    /// <summary>
    /// Runs just before a death is finalised. A party member's death notifies every boss's
    /// difficulty data, then talents, own effects and global effects. An enemy's death notifies the
    /// equipped artifacts.
    /// </summary>
    public void ProcCharacterPreDeathHandlers()
    {
        if (!isEnemy)
        {
            foreach (EnemyContainer enemyContainer in this.BattleManager.allEnemiesContainers)
            {
                if (enemyContainer.BossObj != null)
                {
                    // Difficulties is indexed by the current difficulty as an int, so each boss
                    // must hold an entry for it.
                    enemyContainer.BossObj.Difficulties[(int)LevelDataController.LDM.getCurrentDifficulty()].CharacterPreDeathHandler(this, enemyContainer.BossCharacterObj, this.BattleManager);
                }
            }

            foreach (Talent talent in TalentDataController.TDM.talentData.Talents)
            {
                if (talent.currentLevel > 0)
                {
                    talent.DeathHandler(this.BattleManager.currentCharacters, talent, this, this);
                }
            }


            foreach (EffectData effect in getClonedOngoingEffects())
            {
                effect.CharacterPreDeathHandler(this, effect, this.BattleManager);
            }

            foreach (EffectData effect in this.BattleManager.getOngoingGlobalEffects(true))
            {
                effect.CharacterPreDeathHandler(this, effect, this.BattleManager);
            }
        }
        else
        {
            // getEquippedArtifacts(false) is the same call used by every handler loop in this
            // class.
            foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts(false))
            {
                artifact.EnemyPreDeathHandler(artifact, this, this.BattleManager);
            }
        }
    }

    /// <summary>
    /// Each equipped artifact may change the base attack damage of one element through the ref
    /// argument, in equip order.
    /// </summary>
    public void ProcGetBaseAttackDamageHandler(ref int baseDamage, DamageData.DamageElement element)
    {
        foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts(false))
        {
            artifact.GetBaseAttackDamageHandler(artifact, this, ref baseDamage, element, this.BattleManager);
        }
    }

    /// <summary>
    /// Fires before damage is applied, calling a general handler and then one for the hit's
    /// element; handlers read damageData and may change its fields.
    /// </summary>
    public void ProcPreTakeDamageHandlers(DamageData damageData)
    {
        // Hits on enemies go to the Enemy* handler variants plus runewords; hits on party members
        // go to the plain variants.
        if (isEnemy)
        {
            foreach (Talent talent in TalentDataController.TDM.talentData.Talents)
            {
                if (talent.currentLevel > 0)
                {
                    talent.EnemyPreTakeDamageHandler(BattleManager.currentCharacters, talent, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                    if (damageData.element == DamageData.DamageElement.Physical)
                    {
                        talent.EnemyPreTakePhysDamageHandler(BattleManager.currentCharacters, talent, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                    }
                    else if (damageData.element == DamageData.DamageElement.Fire)
                    {
                        talent.EnemyPreTakeFireDamageHandler(BattleManager.currentCharacters, talent, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                    }
                    else if (damageData.element == DamageData.DamageElement.Ice)
                    {
                        talent.EnemyPreTakeIceDamageHandler(BattleManager.currentCharacters, talent, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                    }
                    else if (damageData.element == DamageData.DamageElement.Lightning)
                    {
                        talent.EnemyPreTakeLightningDamageHandler(BattleManager.currentCharacters, talent, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                    }
                    else if (damageData.element == DamageData.DamageElement.Nemesis)
                    {
                        talent.EnemyPreTakeNemesisDamageHandler(BattleManager.currentCharacters, talent, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                    }
                }
            }
            foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts(false))
            {
                artifact.EnemyPreTakeDamageHandler(BattleManager.currentCharacters, artifact, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                if (damageData.element == DamageData.DamageElement.Physical)
                {
                    artifact.EnemyPreTakePhysDamageHandler(BattleManager.currentCharacters, artifact, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                }
                else if (damageData.element == DamageData.DamageElement.Fire)
                {
                    artifact.EnemyPreTakeFireDamageHandler(BattleManager.currentCharacters, artifact, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                }
                else if (damageData.element == DamageData.DamageElement.Ice)
                {
                    artifact.EnemyPreTakeIceDamageHandler(BattleManager.currentCharacters, artifact, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                }
                else if (damageData.element == DamageData.DamageElement.Lightning)
                {
                    artifact.EnemyPreTakeLightningDamageHandler(BattleManager.currentCharacters, artifact, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                }
                else if (damageData.element == DamageData.DamageElement.Nemesis)
                {
                    artifact.EnemyPreTakeNemesisDamageHandler(BattleManager.currentCharacters, artifact, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                }
            }
            // Only equipped artifacts that resolve to a runeword take part.
            foreach (ArtifactSaveInfo artifactInfo in PlayerDataController.PDM.getEquippedArtifactSaveInfo())
            {
                var runeword = SocketDataController.getRunewordByArtifactSaveInfo(artifactInfo);
                if (runeword != null)
                {
                    runeword.EnemyPreTakeDamageHandler(damageData.DamageSource, this, damageData, this.BattleManager);
                }
            }
        }
        else
        {

            foreach (Talent talent in TalentDataController.TDM.talentData.Talents)
            {
                if (talent.currentLevel > 0)
                {
                    talent.PreTakeDamageHandler(BattleManager.currentCharacters, talent, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                    if (damageData.element == DamageData.DamageElement.Physical)
                    {
                        talent.PreTakePhysDamageHandler(BattleManager.currentCharacters, talent, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                    }
                    else if (damageData.element == DamageData.DamageElement.Fire)
                    {
                        talent.PreTakeFireDamageHandler(BattleManager.currentCharacters, talent, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                    }
                    else if (damageData.element == DamageData.DamageElement.Ice)
                    {
                        talent.PreTakeIceDamageHandler(BattleManager.currentCharacters, talent, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                    }
                    else if (damageData.element == DamageData.DamageElement.Lightning)
                    {
                        talent.PreTakeLightningDamageHandler(BattleManager.currentCharacters, talent, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                    }
                    else if (damageData.element == DamageData.DamageElement.Nemesis)
                    {
                        talent.PreTakeNemesisDamageHandler(BattleManager.currentCharacters, talent, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                    }
                }
            }
            foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts(false))
            {
                artifact.PreTakeDamageHandler(BattleManager.currentCharacters, artifact, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                if (damageData.element == DamageData.DamageElement.Physical)
                {
                    artifact.PreTakePhysDamageHandler(BattleManager.currentCharacters, artifact, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                }
                else if (damageData.element == DamageData.DamageElement.Fire)
                {
                    artifact.PreTakeFireDamageHandler(BattleManager.currentCharacters, artifact, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                }
                else if (damageData.element == DamageData.DamageElement.Ice)
                {
                    artifact.PreTakeIceDamageHandler(BattleManager.currentCharacters, artifact, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                }
                else if (damageData.element == DamageData.DamageElement.Lightning)
                {
                    artifact.PreTakeLightningDamageHandler(BattleManager.currentCharacters, artifact, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                }
                else if (damageData.element == DamageData.DamageElement.Nemesis)
                {
                    artifact.PreTakeNemesisDamageHandler(BattleManager.currentCharacters, artifact, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                }
            }
        }
    }

    /// <summary>
    /// Fires after health has been reduced. Only a hostile boss uses the enemy branch, so friendly
    /// bosses and enemies without a BossObj take the party branch.
    /// </summary>
    public void ProcPostTakeDamageHandlers(DamageData damageData)
    {
        if (isEnemy && BossObj != null && !BossObj.isFriendly)
        {
            foreach (Talent talent in TalentDataController.TDM.talentData.Talents)
            {
                if (talent.currentLevel > 0)
                {
                    talent.EnemyPostTakeDamageHandler(BattleManager.currentCharacters, talent, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                    if (damageData.element == DamageData.DamageElement.Physical)
                    {
                        talent.EnemyPostTakePhysDamageHandler(BattleManager.currentCharacters, talent, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                    }
                    else if (damageData.element == DamageData.DamageElement.Fire)
                    {
                        talent.EnemyPostTakeFireDamageHandler(BattleManager.currentCharacters, talent, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                    }
                    else if (damageData.element == DamageData.DamageElement.Ice)
                    {
                        talent.EnemyPostTakeIceDamageHandler(BattleManager.currentCharacters, talent, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                    }
                    else if (damageData.element == DamageData.DamageElement.Lightning)
                    {
                        talent.EnemyPostTakeLightningDamageHandler(BattleManager.currentCharacters, talent, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                    }
                    else if (damageData.element == DamageData.DamageElement.Nemesis)
                    {
                        talent.EnemyPostTakeNemesisDamageHandler(BattleManager.currentCharacters, talent, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                    }
                }
            }

            foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts(false))
            {
                artifact.EnemyPostTakeDamageHandler(BattleManager.currentCharacters, artifact, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                if (damageData.element == DamageData.DamageElement.Physical)
                {
                    artifact.EnemyPostTakePhysDamageHandler(BattleManager.currentCharacters, artifact, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                }
                else if (damageData.element == DamageData.DamageElement.Fire)
                {
                    artifact.EnemyPostTakeFireDamageHandler(BattleManager.currentCharacters, artifact, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                }
                else if (damageData.element == DamageData.DamageElement.Ice)
                {
                    artifact.EnemyPostTakeIceDamageHandler(BattleManager.currentCharacters, artifact, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                }
                else if (damageData.element == DamageData.DamageElement.Lightning)
                {
                    artifact.EnemyPostTakeLightningDamageHandler(BattleManager.currentCharacters, artifact, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                }
                else if (damageData.element == DamageData.DamageElement.Nemesis)
                {
                    artifact.EnemyPostTakeNemesisDamageHandler(BattleManager.currentCharacters, artifact, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                }
            }

            // Artifacts that the current level gives its enemies also react to hits on hostile
            // bosses.
            if (LevelDataController.LDM.CurrentLevel != null)
            {
                foreach (ArtifactSaveInfo artifactInfo in LevelDataController.LDM.CurrentLevel.enemyArtifacts)
                {
                    var artifact = ArtifactDataController.ADM.getArtifactByKey(artifactInfo.ArtifactKey);
                    artifact.PostTakeDamageHandler(BattleManager.currentCharacters, artifact, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                }
            }
                

            // Difficulty data is indexed by currentSelectedDifficulty here, not
            // getCurrentDifficulty as elsewhere in the class.
            if (BossObj != null && BossObj.Difficulties[(int)LevelDataController.LDM.currentSelectedDifficulty] != null)
            {
                BossObj.Difficulties[(int)LevelDataController.LDM.currentSelectedDifficulty].PostTakeDamageHandler( this, damageData, this.BattleManager);
            }

            foreach (ArtifactSaveInfo artifactInfo in PlayerDataController.PDM.getEquippedArtifactSaveInfo())
            {
                var runeword = SocketDataController.getRunewordByArtifactSaveInfo(artifactInfo);
                if (runeword != null)
                {
                    runeword.EnemyPostTakeDamageHandler(damageData.DamageSource, this, damageData, this.BattleManager);
                }
            }
        }
        else
        {
            foreach (Talent talent in TalentDataController.TDM.talentData.Talents)
            {
                if (talent.currentLevel > 0)
                {
                    talent.PostTakeDamageHandler(BattleManager.currentCharacters, talent, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                    if (damageData.element == DamageData.DamageElement.Physical)
                    {
                        talent.PostTakePhysDamageHandler(BattleManager.currentCharacters, talent, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                    }
                    else if (damageData.element == DamageData.DamageElement.Fire)
                    {
                        talent.PostTakeFireDamageHandler(BattleManager.currentCharacters, talent, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                    }
                    else if (damageData.element == DamageData.DamageElement.Ice)
                    {
                        talent.PostTakeIceDamageHandler(BattleManager.currentCharacters, talent, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                    }
                    else if (damageData.element == DamageData.DamageElement.Lightning)
                    {
                        talent.PostTakeLightningDamageHandler(BattleManager.currentCharacters, talent, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                    }
                    else if (damageData.element == DamageData.DamageElement.Nemesis)
                    {
                        talent.PostTakeNemesisDamageHandler(BattleManager.currentCharacters, talent, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                    }
                }
            }
            foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts(false))
            {
                artifact.PostTakeDamageHandler(BattleManager.currentCharacters, artifact, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                if (damageData.element == DamageData.DamageElement.Physical)
                {
                    artifact.PostTakePhysDamageHandler(BattleManager.currentCharacters, artifact, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                }
                else if (damageData.element == DamageData.DamageElement.Fire)
                {
                    artifact.PostTakeFireDamageHandler(BattleManager.currentCharacters, artifact, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                }
                else if (damageData.element == DamageData.DamageElement.Ice)
                {
                    artifact.PostTakeIceDamageHandler(BattleManager.currentCharacters, artifact, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                }
                else if (damageData.element == DamageData.DamageElement.Lightning)
                {
                    artifact.PostTakeLightningDamageHandler(BattleManager.currentCharacters, artifact, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                }
                else if (damageData.element == DamageData.DamageElement.Nemesis)
                {
                    artifact.PostTakeNemesisDamageHandler(BattleManager.currentCharacters, artifact, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                }
            }

            // Only the first SPIRIT_ORB effect in list order reacts to a hit. For example, with
            // three separate orb instances one hit triggers one orb, not three.
            bool spiritOrbProced = false;
            foreach (EffectData effect in getClonedOngoingEffects())
            {
                if(effect.ParentSkill != null && effect.ParentSkill.Key == "SPIRIT_ORB" && spiritOrbProced)
                {
                    continue;
                }

                effect.CharacterPostTakeDamageHandler(this, damageData, this.BattleManager);
                
                if(effect.ParentSkill != null && effect.ParentSkill.Key == "SPIRIT_ORB")
                {
                    spiritOrbProced = true;
                }
            }
        }
    }

    /// <summary>
    /// Runs before any multiplier, so effects and global effects here change the raw damage and
    /// element that the later steps use.
    /// </summary>
    public void ProcPreDamageElementalCalculationRefHandlers(ref DamageData damageData)
    {
        foreach (EffectData effect in getClonedOngoingEffects())
        {
            effect.CharacterPreDamageElementalCalculationHandler(this, effect, ref damageData, this.BattleManager);
        }
        foreach (EffectData effect in this.BattleManager.getOngoingGlobalEffects(false))
        {
            effect.CharacterPreDamageElementalCalculationHandler(this, effect, ref damageData, this.BattleManager);
        }
    }
    /// <summary>
    /// Artifacts, then leveled talents, then non-shield effects may reduce or change the hit by
    /// ref; shields are left for the next step.
    /// </summary>
    public void ProcPreTakeDamageRefHandlers(ref DamageData damageData)
    {
        foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts(false))
        {
            artifact.PreTakeDamageRefHandler(this, artifact, ref damageData, this.BattleManager );
        }
        foreach (Talent talent in TalentDataController.TDM.talentData.Talents)
        {
            if (talent.currentLevel > 0)
            {
                talent.PreTakeDamageRefHandler(this, talent, ref damageData, this.BattleManager );
            }
        }

        foreach (EffectData effect in getClonedOngoingEffects())
        {
            if(effect.characterisic != EffectData.EffectCharacterisic.Shield)
            {
                effect.CharacterPreDamageHandler(this, effect, ref damageData, this.BattleManager);
            }
        }
    }

    /// <summary>
    /// Runs after ProcPreTakeDamageRefHandlers, so shields absorb only what other reductions leave.
    /// </summary>
    public void ProcPreTakeDamageShieldRefHandlers(ref DamageData damageData)
    {
        foreach (EffectData effect in getClonedOngoingEffects())
        {
            if (effect.characterisic == EffectData.EffectCharacterisic.Shield)
            {
                //dont treat shields like regular damage protections, just absorb as it is
                effect.CharacterPreDamageHandler(this, effect, ref damageData, this.BattleManager);
            }
        }
    }

    /// <summary>
    /// Plays the block sound for party members, then notifies talents and the side's artifacts: the
    /// level's enemy artifacts for an enemy, equipped artifacts for a party member.
    /// </summary>
    public void ProcBlockHandlers(DamageData damageData)
    {
        if (!isEnemy)
        {
            AudioManager.ADUM.playSFX("CHARACTER_BLOCK");
        }
        foreach (Talent talent in TalentDataController.TDM.talentData.Talents)
        {
            if (talent.currentLevel > 0)
            {
                talent.BlockHandler(BattleManager.currentCharacters, talent, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
            }
        }
        // The level's enemy artifacts are skipped when no level is loaded.
        if (isEnemy)
        {
            if (LevelDataController.LDM.CurrentLevel != null)
            {
                foreach (ArtifactSaveInfo artifactInfo in LevelDataController.LDM.CurrentLevel.enemyArtifacts)
                {
                    var artifact = ArtifactDataController.ADM.getArtifactByKey(artifactInfo.ArtifactKey);
                    artifact.BlockHandler(BattleManager.currentCharacters, artifact, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                }
            }
        }
        else
        {
            foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts(false))
            {
                artifact.BlockHandler(BattleManager.currentCharacters, artifact, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
            }
        }
    }
    /// <summary>
    /// Same fan-out as block handling, without a sound.
    /// </summary>
    public void ProcDodgeHandlers(DamageData damageData)
    {
        foreach (Talent talent in TalentDataController.TDM.talentData.Talents)
        {
            if (talent.currentLevel > 0)
            {
                talent.DodgeHandler(BattleManager.currentCharacters, talent, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
            }
        }
        if (isEnemy)
        {
            if (LevelDataController.LDM.CurrentLevel != null)
            {
                foreach (ArtifactSaveInfo artifactInfo in LevelDataController.LDM.CurrentLevel.enemyArtifacts)
                {
                    var artifact = ArtifactDataController.ADM.getArtifactByKey(artifactInfo.ArtifactKey);
                    artifact.DodgeHandler(BattleManager.currentCharacters, artifact, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
                }
            }
        }
        else
        {
            foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts(false))
            {
                artifact.DodgeHandler(BattleManager.currentCharacters, artifact, damageData.DamageSource, this, damageData.Amount, this.BattleManager, damageData);
            }
        }
    }
    /// <summary>
    /// Called after every health change made through damage, heal, removeHP and regen; an enemy
    /// must have a BossObj with difficulty data.
    /// </summary>
    public void ProcHealthChangeHandlers()
    {
        if (isEnemy)
        {
            BossObj.Difficulties[(int)LevelDataController.LDM.getCurrentDifficulty()].HealthChangeHandler(this, this.BattleManager);
        }

        // Shows the take-damage tutorial the first time the tank is hurt while the select tutorial
        // is still pending.
        if (!isEnemy && characterType == OtherGameDataController.CharacterType.Tank && BattleManager.BattleTutorialManager.shouldShowSelectTutorial)
        {
            BattleManager.BattleTutorialManager.showTakeDamageTutorial();
        }



        foreach (Talent talent in TalentDataController.TDM.talentData.Talents)
        {
            if (talent.currentLevel > 0)
            {
                talent.HealthChangeHandler(this, talent, BattleManager);
            }
        }

        foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts(false))
        {
            artifact.HealthChangeHandler(this, artifact, BattleManager);
        }

        foreach (EffectData effect in getClonedOngoingEffects())
        {
            effect.HealthChangeHandler(this, this.BattleManager );
        }
    }
    /// <summary>
    /// Lets equipped artifacts and effects change a party member's heal amount by ref before crits
    /// and clamping. Enemy heals are not changed here.
    /// </summary>
    public void ProcPreHealHandlers(ref int amount, string associatedSkillKey)
    {
        if (!isEnemy)
        {
            foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts(false))
            {
                artifact.CharacterPreHealHandler(this, artifact, ref amount, associatedSkillKey, this.BattleManager);
            }

            foreach (EffectData effect in getClonedOngoingEffects())
            {
                effect.CharacterPreHealHandler(this, ref amount, associatedSkillKey, this.BattleManager);
            }

        }
    }
    /// <summary>
    /// Notifies handlers after the heal has been applied. Party effects and artifacts, then global
    /// effects and, for party members, each boss's PostPartyCharacterHealHandler.
    /// </summary>
    public void ProcHealHandlers(int amount, string associatedSkillKey)
    {
        if (!isEnemy)
        {
            foreach (EffectData effect in getClonedOngoingEffects())
            {
                effect.CharacterHealHandler(this, amount, this.BattleManager);
            }

            foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts(false))
            {
                artifact.HealHandler(this, artifact, amount, associatedSkillKey, this.BattleManager);
            }
        }

        if(this.BattleManager != null)
        {
            foreach (EffectData effect in this.BattleManager.getOngoingGlobalEffects(false))
            {
                effect.CharacterHealHandler(this, amount, this.BattleManager);
            }
        }

        // Bosses see every heal a party member receives, including overheals, with the full
        // amount.
        if (!isEnemy)
        {
            foreach(EnemyContainer container in this.BattleManager.allEnemiesContainers)
            {
                if (container.BossObj != null && container.BossObj.Difficulties[(int)LevelDataController.LDM.currentSelectedDifficulty] != null)
                {
                    container.BossObj.Difficulties[(int)LevelDataController.LDM.currentSelectedDifficulty].PostPartyCharacterHealHandler(this, amount, this.BattleManager);
                }
            }
        }

    }
    /// <summary>
    /// Crit-heal handlers run for party members and also for friendly bosses.
    /// </summary>
    public void ProcHealCritHandlers(int amount, string associatedSkillKey)
    {
        if (!isEnemy || (BossObj != null && BossObj.isFriendly ))
        {
            foreach (Talent talent in TalentDataController.TDM.talentData.Talents)
            {
                if (talent.currentLevel > 0)
                {
                    talent.HealCritHandler(BattleManager.currentCharacters, talent, this, this, amount, this.BattleManager);
                }
            }

            foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts(false))
            {
                artifact.HealCritHandler(this, artifact, amount, associatedSkillKey, this.BattleManager);
            }
        }
    }
    /// <summary>
    /// Unlike crit heals, non-crit notifications never reach friendly bosses.
    /// </summary>
    public void ProcHealNonCritHandlers(int amount, string associatedSkillKey)
    {
        if (!isEnemy)
        {
            foreach (Talent talent in TalentDataController.TDM.talentData.Talents)
            {
                if (talent.currentLevel > 0)
                {
                    talent.HealNoneCritHandler(BattleManager.currentCharacters, talent, this, this, amount, this.BattleManager);
                }
            }

        }
    }

    /// <summary>
    /// Fires when a party member becomes shielded, notifying equipped artifacts and then leveled
    /// talents.
    /// </summary>
    public void ProcOnShieldHandlers(int amount)
    {
        if (!isEnemy)
        {
            foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts(false))
            {
                artifact.ShieldHandler(BattleManager.currentCharacters, artifact, this, this, amount, this.BattleManager);
            }
            foreach (Talent talent in TalentDataController.TDM.talentData.Talents)
            {
                if (talent.currentLevel > 0)
                {
                    talent.ShieldHandler(BattleManager.currentCharacters, talent, this, this, amount, this.BattleManager);
                }
            }
        }
    }

    /// <summary>
    /// Counterpart for losing the shield; from Update the amount is the rounded total at that
    /// moment, which is 0 or less.
    /// </summary>
    public void ProcUnShieldHandlers(int amount)
    {
        if (!isEnemy)
        {
            foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts(false))
            {
                artifact.UnShieldHandler(BattleManager.currentCharacters, artifact, this, this, amount, this.BattleManager);
            }
            foreach (Talent talent in TalentDataController.TDM.talentData.Talents)
            {
                if (talent.currentLevel > 0)
                {
                    talent.UnShieldHandler(BattleManager.currentCharacters, talent, this, this, amount, this.BattleManager);
                }
            }

        }
    }

    /// <summary>
    /// Notifies leveled talents that a party member's shield absorbed a hit completely; the effect
    /// argument is not passed on.
    /// </summary>
    public void ProcShieldFullyAbsorbHandlers(EffectData effect, int amount)
    {
        if (!isEnemy)
        {
            foreach (Talent talent in TalentDataController.TDM.talentData.Talents)
            {
                if (talent.currentLevel > 0)
                {
                    talent.FullShieldAbsorbHandler(BattleManager.currentCharacters, talent, this, this, amount, this.BattleManager);
                }
            }
        }
    }
    /// <summary>
    /// Order is talents, artifacts, the battle manager, then this character's own visuals in
    /// EffectStart.
    /// </summary>
    public void ProcEffectStartHandlers(EffectData effect)
    {
        foreach(Talent talent in TalentDataController.TDM.talentData.Talents)
        {
            if (talent.currentLevel > 0)
            {
                talent.OnEffectStartHandler(this, effect, talent, this.BattleManager);
            }
        }
        foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts(false))
        {
            artifact.OnEffectStartHandler(this, effect, artifact, this.BattleManager);
        }

        this.BattleManager.OnEffectStartHandler(this, effect);
        EffectStart(effect);
    }
    /// <summary>
    /// Lets the effect react to its new stack count, then redraws icons so the stack number
    /// updates.
    /// </summary>
    public void ProcEffectStackChangedHandlers(EffectData effect, int oldNumOfStacks)
    {
        effect.StackChangedHandler(effect, this, this.BattleManager, oldNumOfStacks);
        setUpTotalStatusIcon();
    }

    /// <summary>
    /// Rebuilds orb visuals. A new aura on a healer or rogue healer redraws one orb per master
    /// aura, and a spirit orb effect redraws the spirit orbs.
    /// </summary>
    public void EffectStart(EffectData effect)
    {
        if (effect.characterisic == EffectData.EffectCharacterisic.Aura)
        {
    

            if (characterType == OtherGameDataController.CharacterType.Healer || characterType == OtherGameDataController.CharacterType.ROGUE_HEALER)
            {
                foreach (GameObject auraBall in currentAuraBalls)
                {
                    Destroy(auraBall);
                }
                currentAuraBalls.Clear();

                // Only master auras get an orb; a copy is filtered so the live list can change
                // while the orbs are built.
                var allMasterAuras = getClonedOngoingEffects().Where(eff => eff.characterisic == EffectData.EffectCharacterisic.Aura && eff.isMasterAura).ToList();
                for (int i = 0; i < allMasterAuras.Count; i++)
                {

                    // 360 divided by the count is integer division. Three auras give angles 120,
                    // 240 and 360; seven give multiples of 51 up to 357.
                    var angelCircle = Mathf.RoundToInt(360 / allMasterAuras.Count * (i + 1));
                    var auraBallPos = getAuraBallPoints(characterModel.transform.position, auraBallRadius, angelCircle);
                    var auraBallObj = GameObject.Instantiate(AuraBallPrefab);
                    // The prefab must contain AuraBall/Icon with an Image, which shows the aura's
                    // skill icon.
                    auraBallObj.gameObject.transform.Find("AuraBall").transform.Find("Icon").GetComponent<Image>().sprite = allMasterAuras[i].ParentSkill.Icon;

                    auraBallObj.gameObject.transform.SetParent(characterModel.transform, false);
                    auraBallObj.transform.localPosition = auraBallPos;
                    currentAuraBalls.Add(auraBallObj);
                }
            }
        }

        // A new spirit orb instance changes the orb count, so the visuals are rebuilt from the
        // current stack count.
        if (effect.ParentSkill != null && effect.ParentSkill.Key == "SPIRIT_ORB")
        {
            updateSpiritOrb();

        }
    }

    /// <summary>
    /// Destroys all spirit orb objects and spawns one per SPIRIT_ORB stack, spaced evenly on the
    /// spirit orbit.
    /// </summary>
    public void updateSpiritOrb()
    {
        foreach (GameObject sOrb in currentSpiritBalls)
        {
            Destroy(sOrb);
        }
        currentSpiritBalls.Clear();

        var numOfSpirits = getNumOfStacksByEffectKey("SPIRIT_ORB");
        for (int i = 0; i < numOfSpirits; i++)
        {
            // Same integer spacing as aura orbs: four stacks give angles 90, 180, 270 and 360.
            var angelCircle = Mathf.RoundToInt(360 / numOfSpirits * (i + 1));
            var auraBallPos = getAuraBallPoints(characterModel.transform.position, spiritBallRadius, angelCircle);
            var auraBallObj = GameObject.Instantiate(SpriteManager.SPM.VFX_SPIRT_ORB);
            auraBallObj.gameObject.transform.SetParent(characterModel.transform, false);
            auraBallObj.transform.localPosition = auraBallPos;
            currentSpiritBalls.Add(auraBallObj);
        }
    }
    
    /// <summary>
    /// Point on a circle where 0 degrees is straight up and angles grow clockwise. With radius 70,
    /// 90 degrees is 70 units right of the centre.
    /// </summary>
    Vector3 getAuraBallPoints(Vector3 center, float radius, int a)
    {
        float ang = a;
        Vector3 pos;
        pos.x = center.x + radius * Mathf.Sin(ang * Mathf.Deg2Rad);
        pos.y = center.y + radius * Mathf.Cos(ang * Mathf.Deg2Rad);
        pos.z = center.z;
        return pos;
    }

    /// <summary>
    /// Same order as effect start: talents, artifacts, the battle manager, then the visuals in
    /// EffectEnd.
    /// </summary>
    public void ProcEffectEndHandlers(EffectData effect)
    {
        foreach (Talent talent in TalentDataController.TDM.talentData.Talents)
        {
            if (talent.currentLevel > 0)
            {
                talent.OnEffectEndHandler(this, effect, talent, this.BattleManager);
            }
        }
        foreach (Artifact artifact in PlayerDataController.PDM.getEquippedArtifacts(false))
        {
            artifact.OnEffectEndHandler(this, effect, artifact, this.BattleManager);
        }

        this.BattleManager.OnEffectEndHandler(this, effect);
        EffectEnd(effect);
    }
    /// <summary>
    /// When any aura ends on a living healer, all aura orbs are destroyed and none are rebuilt for
    /// the auras that remain; rogue healers are not handled here.
    /// </summary>
    public void EffectEnd(EffectData effect)
    {
        if (effect.characterisic == EffectData.EffectCharacterisic.Aura && characterType == OtherGameDataController.CharacterType.Healer && !isDead)
        {
            foreach (GameObject auraBall in currentAuraBalls)
            {
                Destroy(auraBall);
            }
            currentAuraBalls.Clear();

        }

    }
    /// <summary>
    /// Splits part of a hit into fire, ice and lightning and deals each part as its own damage()
    /// call, taking it from the original. Each later split uses the already reduced amount.
    /// </summary>
    public void dealExtraDamagebasedOnConversion(ref DamageData damageData)
    {
        if (damageData.DamageSource == null)
        {
            return;
        }

        // For example, 100 physical with a fire conversion of 0.2 deals a separate 20 fire and
        // leaves 80; a 0.1 ice conversion then takes 8 of the 80, leaving 72.
        DamageData fireConvertedDamage = new DamageData(damageData);
        fireConvertedDamage.element = DamageData.DamageElement.Fire;
        fireConvertedDamage.Amount = Mathf.RoundToInt(damageData.Amount * OtherGameDataController.FireConversion);
        fireConvertedDamage.converted = true;

        if (fireConvertedDamage.Amount > 0 && damageData.element != DamageData.DamageElement.Fire)
        {
            // No part is split off when the hit already has that element.
            damageData.Amount -= fireConvertedDamage.Amount;
            this.damage(fireConvertedDamage, true);
        }

        // Built from damageData after the fire split, so its base is the reduced amount.
        DamageData iceConvertedDamage = new DamageData(damageData);
        iceConvertedDamage.element = DamageData.DamageElement.Ice;
        iceConvertedDamage.Amount = Mathf.RoundToInt(damageData.Amount * OtherGameDataController.IceConversion);
        iceConvertedDamage.converted = true;
        if (iceConvertedDamage.Amount > 0 && damageData.element != DamageData.DamageElement.Ice)
        {
            damageData.Amount -= iceConvertedDamage.Amount;
            this.damage(iceConvertedDamage, true);
        }

        DamageData lightningConvertedDamage = new DamageData(damageData);
        lightningConvertedDamage.element = DamageData.DamageElement.Lightning;
        lightningConvertedDamage.Amount = Mathf.RoundToInt(damageData.Amount * OtherGameDataController.LightningConversion);
        lightningConvertedDamage.converted = true;
        if (lightningConvertedDamage.Amount > 0 && damageData.element != DamageData.DamageElement.Lightning)
        {
            damageData.Amount -= lightningConvertedDamage.Amount;
            this.damage(lightningConvertedDamage, true);
        }

    }
    /// <summary>
    /// Applies the attacker's outgoing multiplier for the hit's element. Hits by party members are
    /// first split by conversion, and global only-element overrides can zero enemy targets' damage
    /// here.
    /// </summary>
    private void modDamageBasedOnCasterElementalBonus(ref DamageData damageData)
    {
        if (damageData.DamageSource == null)
        {
            return;
        }

        // The converted flag on the split parts stops this from splitting them again when they
        // come back through damage().
        if (!damageData.DamageSource.isEnemy && !damageData.converted)
        {
            dealExtraDamagebasedOnConversion(ref damageData); ;
        }

        if (damageData.element == DamageData.DamageElement.Physical)
        {
            damageData.Amount = Mathf.RoundToInt(damageData.Amount * damageData.DamageSource.PhysicalDmgMulti);
            // With OVERRIDE_DEAL_NO_PHYS on, physical damage to enemies is zeroed and its number
            // hidden.
            if (isEnemy && OtherGameDataController.OVERRIDE_DEAL_NO_PHYS)
            {
                damageData.Amount = 0;
                damageData.showNumber = false;
            }
        }
        else if (damageData.element == DamageData.DamageElement.Fire)
        {
            damageData.Amount = Mathf.RoundToInt(damageData.Amount * damageData.DamageSource.FireDmgMulti);
            if (isEnemy && OtherGameDataController.OVERRIDE_DEAL_NO_FIRE)
            {
                damageData.Amount = 0;
                damageData.showNumber = false;
            }
        }
        else if (damageData.element == DamageData.DamageElement.Ice)
        {
            damageData.Amount = Mathf.RoundToInt(damageData.Amount * damageData.DamageSource.IceDmgMulti);
            // With ELEMENTALIST equipped, STAR_CALL ice damage is also scaled by the caster's
            // lightning and fire multipliers. With 1.2, 1.5 and 1.1, 100 becomes 120, then 180,
            // then 198.
            if(damageData.associatedSkillKey == "STAR_CALL" && PlayerDataController.PDM.isArtifactEquipped("ELEMENTALIST"))
            {
                damageData.Amount = Mathf.RoundToInt(damageData.Amount * damageData.DamageSource.LightningDmgMulti);
                damageData.Amount = Mathf.RoundToInt(damageData.Amount * damageData.DamageSource.FireDmgMulti);
            }

            if (isEnemy && OtherGameDataController.OVERRIDE_DEAL_NO_ICE)
            {
                damageData.Amount = 0;
                damageData.showNumber = false;
            }
        }
        else if (damageData.element == DamageData.DamageElement.Lightning)
        {
            damageData.Amount = Mathf.RoundToInt(damageData.Amount * damageData.DamageSource.LightningDmgMulti);
            // SMITE gets the same triple scaling for lightning damage with ELEMENTALIST equipped.
            if (damageData.associatedSkillKey == "SMITE" && PlayerDataController.PDM.isArtifactEquipped("ELEMENTALIST"))
            {
                damageData.Amount = Mathf.RoundToInt(damageData.Amount * damageData.DamageSource.IceDmgMulti);
                damageData.Amount = Mathf.RoundToInt(damageData.Amount * damageData.DamageSource.FireDmgMulti);
            }

            if (isEnemy && OtherGameDataController.OVERRIDE_DEAL_NO_LIGHTNING)
            {
                damageData.Amount = 0;
                damageData.showNumber = false;
            }
        }
        else if (damageData.element == DamageData.DamageElement.Nemesis)
        {
            damageData.Amount = Mathf.RoundToInt(damageData.Amount * damageData.DamageSource.NemesisDmgMulti);
            if (isEnemy && OtherGameDataController.OVERRIDE_DEAL_NO_NEMESIS)
            {
                damageData.Amount = 0;
                damageData.showNumber = false;
            }
        }


    }

    /// <summary>
    /// Scales the hit by the attacker's overall damageMulti, rounding to the nearest whole number.
    /// </summary>
    private void modDamageBasedOnCasterDmgMultiBonus(ref DamageData damageData)
    {
        if (damageData.DamageSource == null)
        {
            return;
        }

        var damageSourceMulti = damageData.DamageSource.damageMulti;
        // With PARTNERSHIP, a party tank's damage is zeroed, and minimumOne is cleared so damage()
        // does not raise it back to 1.
        if(PlayerDataController.PDM.isArtifactEquipped("PARTNERSHIP") && damageData.DamageSource.characterType == OtherGameDataController.CharacterType.Tank && !damageData.DamageSource.isEnemy)
        {
            damageSourceMulti = 0;
            damageData.minimumOne = false;
        }

        damageData.Amount = Mathf.RoundToInt(damageData.Amount * damageSourceMulti);
    }


    /// <summary>
    /// Zeroes any hit whose element differs from a global only-element setting; damage() applies it
    /// only to enemy targets. With both onlyFire and onlyIce set, every hit is zeroed.
    /// </summary>
    public void nullDamageBasedOnOnlyElement(ref DamageData damageData)
    {
        if (damageData.DamageSource == null)
        {
            return;
        }

        if (OtherGameDataController.onlyFire && damageData.element != DamageData.DamageElement.Fire)
        {
            damageData.Amount = 0;
        }

        if (OtherGameDataController.onlyIce && damageData.element != DamageData.DamageElement.Ice)
        {
            damageData.Amount = 0;
        }
        if (OtherGameDataController.onlyLightning && damageData.element != DamageData.DamageElement.Lightning)
        {
            damageData.Amount = 0;
        }
    }
    /// <summary>
    /// Zeroes the hit when this character is immune to its element; at most one branch can match.
    /// </summary>
    public void nullDamageBasedOnImmunity(ref DamageData damageData)
    {
        if(immunePhysical && damageData.element == DamageData.DamageElement.Physical)
        {
            damageData.Amount = 0;
        }
        else if (immuneFire && damageData.element == DamageData.DamageElement.Fire)
        {
            damageData.Amount = 0;
        }
        else if (immuneIce && damageData.element == DamageData.DamageElement.Ice)
        {
            damageData.Amount = 0;
        }
        else if (immuneLightning && damageData.element == DamageData.DamageElement.Lightning)
        {
            damageData.Amount = 0;
        }
        else if (immuneNemesis && damageData.element == DamageData.DamageElement.Nemesis)
        {
            damageData.Amount = 0;
        }

    }

    /// <summary>
    /// Scales the hit by this character's damage-taken value for its element. For example, 200 fire
    /// with FireDmgTaken 1.25 becomes 250.
    /// </summary>
    public void modDamageBasedOnTargetElementalDmgTaken(ref DamageData damageData)
    {
        float mod = PhysicalDmgTaken;


        if (damageData.element == DamageData.DamageElement.Physical)
        {
            mod = PhysicalDmgTaken;
        }
        else if (damageData.element == DamageData.DamageElement.Fire)
        {
            mod = FireDmgTaken;

        }
        else if (damageData.element == DamageData.DamageElement.Ice)
        {
            mod = IceDmgTaken;

        }
        else if (damageData.element == DamageData.DamageElement.Lightning)
        {
            mod = LightningDmgTaken;

        }
        else if (damageData.element == DamageData.DamageElement.Nemesis)
        {
            mod = NemesisDmgTaken;

        }


        // Keeps at least 1 percent of the hit, so a taken value of 0 or below turns 200 into 2
        // instead of 0.
        if (mod <= 0)
        {
            mod = 0.01f;
        }

        int finalValue = Mathf.RoundToInt(damageData.Amount * mod);
        damageData.Amount = finalValue;
    }

    /// <summary>
    /// Returns the resist that counts for an element after penetration and the cap, or 0 when the
    /// element's No flag is set.
    /// </summary>
    public float getTotalResistByElement(DamageData.DamageElement element, float ignoredResists = 0)
    {
        if(element == DamageData.DamageElement.Fire && !NoFireRes)
        {
            var resistedValue = FireResist;
            // Penetration only lowers a positive resist and never takes it below 0. A negative
            // resist stays as it is and still adds damage.
            if (ignoredResists > 0 && resistedValue > 0)
            {

                if (resistedValue - ignoredResists < 0)
                {
                    resistedValue = 0;
                }
                else
                {
                    resistedValue = resistedValue - ignoredResists;
                }
            }

            // For example, FireResist 90 with pen 10 gives 80, which a cap of 75 lowers to 75.
            return resistedValue > MaxFireResist ? MaxFireResist : resistedValue;
        } else if (element == DamageData.DamageElement.Ice && !NoIceRes)
        {
            var resistedValue = IceResist;
            if (ignoredResists > 0 && resistedValue > 0)
            {

                if (resistedValue - ignoredResists < 0)
                {
                    resistedValue = 0;
                }
                else
                {
                    resistedValue = resistedValue - ignoredResists;
                }
            }
            return resistedValue > MaxIceResist ? MaxIceResist : resistedValue;
        } else if (element == DamageData.DamageElement.Lightning && !NoLightningRes)
        {
            var resistedValue = LightningResist;
            if (ignoredResists > 0 && resistedValue > 0)
            {

                if (resistedValue - ignoredResists < 0)
                {
                    resistedValue = 0;
                }
                else
                {
                    resistedValue = resistedValue - ignoredResists;
                }
            }
            return resistedValue > MaxLightningResist ? MaxLightningResist : resistedValue;
        } else if (element == DamageData.DamageElement.Physical && !NoPhysicalRes)
        {
            var resistedValue = PhysicalResist;
            if (ignoredResists > 0 && resistedValue > 0)
            {

                if (resistedValue - ignoredResists < 0)
                {
                    resistedValue = 0;
                }
                else
                {
                    resistedValue = resistedValue - ignoredResists;
                }
            }
            return resistedValue > MaxPhysicalResist ? MaxPhysicalResist : resistedValue;
        } else if (element == DamageData.DamageElement.Nemesis && !NoNemesisRes)
        {
            var resistedValue = NemesisResist;
            if (ignoredResists > 0 && resistedValue > 0)
            {

                if (resistedValue - ignoredResists < 0)
                {
                    resistedValue = 0;
                }
                else
                {
                    resistedValue = resistedValue - ignoredResists;
                }
            }
            return resistedValue > MaxNemesisResist ? MaxNemesisResist : resistedValue;
        }
        // Also reached when the element's No flag is set, which treats the resist as 0.
        return 0;

    }

    /// <summary>
    /// Returns whether this character, as attacker, ignores the target's resist to the element.
    /// </summary>
    public bool getByPassByElement(DamageData.DamageElement element)
    {
        if(element == DamageData.DamageElement.Fire)
        {
            return ignoresEnemiesFireResist;
        } else if (element == DamageData.DamageElement.Ice)
        {
            return ignoresEnemiesIceResist;
        } else if (element == DamageData.DamageElement.Lightning)
        {
            return ignoresEnemiesLightningResist;
        } else if (element == DamageData.DamageElement.Physical)
        {
            return ignoresEnemiesPhyResist;
        } else if (element == DamageData.DamageElement.Nemesis)
        {
            return ignoresEnemiesNemesisResist;
        }
        return false;

    }
    /// <summary>
    /// Returns this character's penetration for the element, which the target subtracts from its
    /// resist.
    /// </summary>
    public float getIgnoreResistByElement(DamageData.DamageElement element)
    {
        if (element == DamageData.DamageElement.Fire)
        {
            return FirePen;
        }
        else if (element == DamageData.DamageElement.Ice)
        {
            return IcePen;
        }
        else if (element == DamageData.DamageElement.Lightning)
        {
            return LightningPen;
        }
        else if (element == DamageData.DamageElement.Physical)
        {
            return PhysicalPen;
        }
        else if (element == DamageData.DamageElement.Nemesis)
        {
            return NemesisPen;
        }
        return 0;

    }

    /// <summary>
    /// Scales the hit by the part of it that resist lets through, using the attacker's penetration
    /// and bypass. For example, 40 percent resist passes 60 percent, so 100 becomes 60.
    /// </summary>
    public void modDamageBasedOnTargetElementalResist(ref DamageData damageData)
    {
        float pen = 0;
        bool byPass = false;
        if (damageData.DamageSource != null)
        {
            pen = damageData.DamageSource.getIgnoreResistByElement(damageData.element);
            byPass = damageData.DamageSource.getByPassByElement(damageData.element);
            // Bypass is ignored when both sides are party members.
            if (!damageData.DamageSource.isEnemy && !isEnemy)
                byPass = false;
        }

        var totalResist = getTotalResistByElement(damageData.element, pen);
        // Negative resist makes the factor above 1, so -20 resist turns 100 damage into 120.
        float resistedPercentage = (100 - totalResist) / 100;

        // A bypassing attacker deals full damage when resist is positive.
        if (damageData.DamageSource && byPass && totalResist > 0)
        {
            resistedPercentage = 1;
        }

        // A resist above 100 would give a negative factor; it is treated as full damage instead.
        if (resistedPercentage < 0)
        {
            resistedPercentage = 1;
        }
        int resisedValue = Mathf.RoundToInt(damageData.Amount * resistedPercentage);

        damageData.Amount = resisedValue;
    }
    /// <summary>
    /// Runs a hit through the full pipeline and returns the amount taken, which is 0 for cancelled,
    /// blocked, dodged or reversed hits. The order of the steps decides every result, so they must
    /// stay in sequence.
    /// </summary>
    public int damage(DamageData damageData, bool showPopUpText = true)
    {
        // Dead targets and hits after the battle has ended take nothing and run no handlers.
        if (isDead || this.BattleManager.allBossAlreadyDefeated)
        {
            return 0;
        }
        if (this.isEnemy && this.BattleManager.playerDefeated)
        {
            return 0;
        }
        // Effect handlers change the raw hit first; the caster multipliers, target multipliers and
        // resist follow in that order.
        ProcPreDamageElementalCalculationRefHandlers(ref damageData);

        modDamageBasedOnCasterElementalBonus(ref damageData);

        modDamageBasedOnCasterDmgMultiBonus(ref damageData);

        modDamageBasedOnTargetElementalDmgTaken(ref damageData);
        // Hits flagged ignoreResistances skip only the resist step; damage taken and immunities
        // still apply.
        if (!damageData.ignoreResistances)
        {
            modDamageBasedOnTargetElementalResist(ref damageData);
        }


        // Only-element limits apply only when enemies are hit.
        if (isEnemy)
        {
            nullDamageBasedOnOnlyElement(ref damageData);
        }

        nullDamageBasedOnImmunity(ref damageData);


        // A negative percent is floored at 0 rather than turning the hit into healing.
        float damageTakenPercentAmount = damageTakenPercent;
        if (damageTakenPercentAmount < 0)
        {
            damageTakenPercentAmount = 0;
        }

        // The cast truncates, so 99 with 0.5 gives 49.
        int totalDmg = (int)(damageData.Amount * damageTakenPercentAmount);

        // One roll each, reused below: party members compare them with their block and dodge
        // chances, enemies with enemyBlockChance and enemyDodgeChance.
        float blockValue = UnityEngine.Random.value;
        float dodgeValue = UnityEngine.Random.value;
        bool proccedBlock = blockValue < OtherGameDataController.getTotalBlockChanceByChar(characterType, true);
        bool proccedDodge = dodgeValue < OtherGameDataController.getTotalDodgeChanceByChar(characterType, true);


        // Under THE_REVERSE, a hit on a party member without NULLIFY becomes a heal of the amount
        // before damageTakenPercent, unless this dodge roll succeeds. reverseAlreadyConverted
        // stops a heal that heal() turned into damage from turning back.
        if (!isEnemy && this.BattleManager.effectExist("THE_REVERSE") && !effectExist("NULLIFY") && !damageData.reverseAlreadyConverted && !proccedDodge)
        {
            this.heal(damageData.Amount, false, showPopUpText, damageData.associatedSkillKey, true);
            return 0;
        }


        // Writes the damageTakenPercent result back only after the reverse check, which used the
        // earlier amount.
        damageData.Amount = totalDmg;
        ProcPreTakeDamageHandlers(damageData);
        ProcPreTakeDamageRefHandlers(ref damageData);
        // Shields absorb after all other pre-damage reductions, and they may set fullyAbsorbed.
        ProcPreTakeDamageShieldRefHandlers(ref damageData);
        bool enemyIsInvuln = false;
        // An invulnerable target takes 0 and shows "Immune"; enemyIsInvuln stops the minimum-one
        // rule from turning it into 1.
        if (inVulnerable && !damageData.goesThroughInvuln)
        {
            damageData.Amount = 0;
            enemyIsInvuln = true;
            if (showPopUpText && damageData.showNumber)
            {
                var colorInt = string.Format("<color=#{0}>Immune</color>", OtherGameDataController.GDM.getDamageTextColorByElementType(damageData.element));
                if (isEnemy)
                {
                    TextManagerInstance.Add("Immune", DamageTextConainer.transform, "damage");
                } else
                {
                    TextManagerInstance.Add(colorInt, DamageTextConainer.transform, "damage_character");
                }

            }
        }

        // A hit fully absorbed by a shield shows "Absorbed" and deals nothing.
        if (damageData.fullyAbsorbed)
        {
            damageData.Amount = 0;
            if (showPopUpText && damageData.showNumber)
            {
                var colorInt = string.Format("<color=#{0}>Absorbed</color>", OtherGameDataController.GDM.getDamageTextColorByElementType(damageData.element));
                if (isEnemy)
                {
                    TextManagerInstance.Add("Absorbed", DamageTextConainer.transform, "damage");
                } else
                {
                    TextManagerInstance.Add(colorInt, DamageTextConainer.transform, "damage_character");

                }

            }
        }

        // Hits reduced to 0 still deal 1 unless the target is invulnerable or the hit cleared
        // minimumOne. A fully absorbed hit becomes 1 here too when minimumOne is set.
        if (damageData.Amount <= 0 && !enemyIsInvuln && damageData.minimumOne)
        {
            damageData.Amount = 1;
        }
        
        // The number display, enemy block and dodge, ERADICATION and enemy crit reduction all run
        // only in this branch, so a hit that hides its number or lacks popups skips them.
        if (showPopUpText && damageData.Amount > 0 && damageData.showNumber)
        {
            if (isEnemy)
            {
                // ERADICATION adds damage in proportion to the missing health. With 60 percent
                // missing, a threshold of 0.5 and a bonus of 0.3, the ratio is 60 / 50 = 1.2 and
                // the hit grows by 36 percent.
                if(PlayerDataController.PDM.getTalentCurrentLevel("ERADICATION")  > 0)
                {
                    var missingHealth = 100 - getHPPercentage();
                    var percentageBonus = TalentDataController.ERADICATION_DMG_INCREASE * PlayerDataController.PDM.getTalentCurrentLevel("ERADICATION");
                    percentageBonus += OtherGameDataController.getTotalSacrificedTalents() * TalentDataController.ERADICATION_DMG_INCREASE_SACRIFICE;
                    var increaseRatio = missingHealth / (InitalStatsDataController.ISM.ERADICATION_LIFE_MISSION_THRESHOLD * 100);
                    damageData.Amount = (int)(damageData.Amount * (1 + percentageBonus * increaseRatio));
                }
                // With the significant-numbers setting on, hits below this fraction of the enemy's
                // max health skip the display, block and dodge checks but still deal damage.
                var sigNum = maxHealth * OtherGameDataController.SIGNIFICANT_NUM_THRESHOLD;
                if (PlayerPrefs.GetInt(OtherGameDataController.ONLY_SIG_NUMBER_KEY) != 1 || (PlayerPrefs.GetInt(OtherGameDataController.ONLY_SIG_NUMBER_KEY) == 1 && damageData.Amount >= sigNum))
                {
                    // An enemy blocks or dodges outright, taking nothing; both use the rolls made
                    // above.
                    if (damageData.isBlockable && blockValue < enemyBlockChance)
                    {
                        StartCoroutine(SpriteManager.SpawnVFX(characterModel.transform.Find("ParticleContainer"), SpriteManager.SPM.V3_BLOCK_VFX_PREFAB, 0.8f, null, -999, -999, SpriteManager.SPM.BlockMaterial));
                        TextManagerInstance.Add("Blocked", DamageTextConainer.transform, "block_character");
                        ProcBlockHandlers(damageData);
                        return 0;
                    }
                    if (damageData.isDodgeable && dodgeValue < enemyDodgeChance)
                    {
                        TextManagerInstance.Add("Dodged", DamageTextConainer.transform, "dodge_character");
                        ProcDodgeHandlers(damageData);
                        return 0;

                    }

                    Vector3 textOffset = new Vector3(0, 0, 0);
                    float textOffsetDistance = 0.3f;
                    // Enemy crits are scaled by critDmgReduction before the number is built, so
                    // the text shows the final amount.
                    damageData.Amount = damageData.isCrit ? Mathf.RoundToInt(damageData.Amount * critDmgReduction) : damageData.Amount;
                    var colorInt = string.Format("<color=#{0}>{1}</color>",OtherGameDataController.GDM.getDamageTextColorByElementType(damageData.element), damageData.Amount);
                    // Each element's number is offset to its own corner, so simultaneous hits of
                    // different elements do not overlap; physical stays centred.
                    switch (damageData.element)
                    {
                        case DamageData.DamageElement.Fire:
                            textOffset = new Vector3(-textOffsetDistance, textOffsetDistance, 0);
                            break;
                        case DamageData.DamageElement.Ice:
                            textOffset = new Vector3(textOffsetDistance, textOffsetDistance, 0);
                            break;
                        case DamageData.DamageElement.Lightning:
                            textOffset = new Vector3(-textOffsetDistance, -textOffsetDistance, 0);
                            break;
                        case DamageData.DamageElement.Nemesis:
                            textOffset = new Vector3(textOffsetDistance, -textOffsetDistance, 0);
                            break;
                        default:
                            break;
                    }
                    // Players can switch normal hit numbers to a vertical animation; crits always
                    // use the crit animation.
                    var damageAnimation = PlayerPrefs.GetInt(OtherGameDataController.VERTICLE_DAMAGE_TEXT) == 1 ? "damage_vertical" : "damage";
                    TextManagerInstance.Add(colorInt, DamageTextConainer.transform, damageData.isCrit ? "damage_crit" : damageAnimation, textOffset);
                }
            } else
            {
                // The Reversal runeword swaps block and dodge: a successful block deals nothing
                // like a dodge, and a successful dodge only reduces the hit like a block.
                var proccedReverse = SocketDataController.isRuneWordEquipped(SocketDataController.Reversal);
                // For example, with BLOCK_DAMAGE_MULTI 0.5 a blocked 300 becomes 150 and goes on
                // to the dodge check and display; only a block reduced to 0 returns here.
                if (damageData.isBlockable && proccedBlock)
                {
                    StartCoroutine(SpriteManager.SpawnVFX(characterModel.transform.Find("ParticleContainer"), SpriteManager.SPM.V3_BLOCK_VFX_PREFAB, 0.8f, null, -999, -999, SpriteManager.SPM.BlockMaterial));
                    if (proccedReverse)
                    {
                        ProcDodgeHandlers(damageData);
                        damageData.Amount = 0;
                    }
                    else
                    {
                        ProcBlockHandlers(damageData);
                        damageData.Amount = Mathf.RoundToInt(damageData.Amount * OtherGameDataController.BLOCK_DAMAGE_MULTI);
                    }

                    // Returning early skips the health loss and every post-damage handler.
                    if (damageData.Amount == 0)
                    {
                        TextManagerInstance.Add("Blocked", DamageTextConainer.transform, "block_character");
                        return damageData.Amount;
                    }

                }
                // A hit that was already partly blocked can still be dodged by the same roll pair.
                if (damageData.isDodgeable && proccedDodge)
                {
                    if (proccedReverse)
                    {
                        ProcBlockHandlers(damageData);
                        damageData.Amount = Mathf.RoundToInt(damageData.Amount * OtherGameDataController.BLOCK_DAMAGE_MULTI);
                    }
                    else
                    {
                        ProcDodgeHandlers(damageData);
                        damageData.Amount = 0;
                    }

                    if (damageData.Amount == 0)
                    {
                        TextManagerInstance.Add("Dodged", DamageTextConainer.transform, "damage_character");
                        return damageData.Amount;
                    }

                }
                // Crits and noticeable hits on party members use the larger number animation.
                if (damageData.isCrit || damageData.isNoticeableType)
                {
                    var colorInt = string.Format("<color=#{0}>-{1}</color>", OtherGameDataController.GDM.getDamageTextColorByElementType(damageData.element), damageData.Amount);
                    TextManagerInstance.Add(colorInt, DamageTextConainer.transform, "damage_character_big");
                }
                else
                {
                    var colorInt = string.Format("<color=#{0}>-{1}</color>", OtherGameDataController.GDM.getDamageTextColorByElementType(damageData.element), damageData.Amount);

                    TextManagerInstance.Add(colorInt, DamageTextConainer.transform, "damage_character");
                }
            }

            
        }

        // Party members show an element-coloured hit effect even when the hit was reduced to 0.
        if(showPopUpText && !isEnemy)
        {
            SpriteManager.SPM.SpawnVFXInterface(this, SpriteManager.SPM.getHITVFXPrefabByDamageElement(damageData.element), 0.7f, null, 3f, 10f);
        }
         
        // Health can go below 0 here; confirmDeath later sets it to exactly 0.
        currentHealth -= damageData.Amount;
        if (!isEnemy)
        {
            // Auto attacks give a light shake; other hits shake harder only when they ask for it.
            if (damageData.Type == DamageData.DamageType.AutoPhysical)
            {
                characterModel.GetComponent<CharacterManager>().Shake(0.09f);
            }
            else if (damageData.causeShake)
            {
                characterModel.GetComponent<CharacterManager>().Shake(0.17f);
            }
        }

        if (isEnemy && damageData.Amount > 0)
        {
            // Roughly 2 percent of damaging hits on enemies play a hit reaction, split evenly
            // between two animations.
            var randomValue = UnityEngine.Random.value;
            if(randomValue < 0.02f)
            {
                randomValue = UnityEngine.Random.value;
                if(randomValue < 0.5f)
                {
                    characterModel.GetComponent<Animator>().SetTrigger("hit_1"); 
                }
                else
                {
                    characterModel.GetComponent<Animator>().SetTrigger("hit_2");
                }
            }
            
        }

        // Post-damage handlers see the final amount and run before the death check, so they may
        // still raise health.
        ProcPostTakeDamageHandlers(damageData);
        ProcHealthChangeHandlers();

        // Surviving EXTERMINATION_PUNCH without VOODOO_MAGIC unlocks an achievement.
        if(damageData.associatedSkillKey == "EXTERMINATION_PUNCH" && currentHealth > 0 && !effectExist("VOODOO_MAGIC"))
        {
            PlayerDataController.PDM.UnlockAchievement("HARDENED_SKIN");
        }
        // confirmDeath may still revive the character, so the death handling can end without a
        // death.
        if (currentHealth <= 0)
        {
            confirmDeath();
        }
        // MOON_MIRROR and reflect act only on auto attacks and send damage back to the attacker as
        // skill damage that cannot be blocked or dodged.
        if(damageData.Type == DamageData.DamageType.AutoPhysical)
        {
            if (effectExist("MOON_MIRROR"))
            {
                DamageData backFireDmgData = new DamageData();
                backFireDmgData.Type = DamageData.DamageType.Skill;
                backFireDmgData.element = DamageData.DamageElement.Nemesis;
                backFireDmgData.isBlockable = false;
                backFireDmgData.isDodgeable = false;
                // For example, a 500 auto attack sends 140 nemesis damage back.
                backFireDmgData.Amount = Mathf.RoundToInt(damageData.Amount * 0.28f);
                damageData.DamageSource.damage(backFireDmgData);

            }
            if (enemyReflectMulti > 0)
            {
                DamageData reflectDmgData = new DamageData();
                reflectDmgData.Type = DamageData.DamageType.Skill;
                reflectDmgData.isBlockable = false;
                reflectDmgData.isDodgeable = false;
                reflectDmgData.element = DamageData.DamageElement.Physical;
                reflectDmgData.Amount = Mathf.RoundToInt(damageData.Amount * enemyReflectMulti);
                // Reflected damage shows no popup on the attacker.
                damageData.DamageSource.damage(reflectDmgData, false);
            }
        }



        // After a successful partial block this is the reduced amount.
        return damageData.Amount;
    }
    /// <summary>
    /// Removes health directly without multipliers, resist, shields, popups or block and dodge.
    /// Unless canKill is set it cannot kill; goesThroughInvuln lets it hit an invulnerable target.
    /// </summary>
    public void removeHP(long amount, bool canKill = false, bool goesThroughInvuln = false)
    {

        if (isDead || this.BattleManager.allBossAlreadyDefeated)
        {
            return;
        }
        if (!goesThroughInvuln && inVulnerable)
        {
            return;
        }

        // Without canKill a fatal amount leaves 1 HP. For example, 80 removed from 50 HP leaves 1.
        if (currentHealth <= amount)
        {
            if (canKill)
            {
                currentHealth -= amount;
                confirmDeath();
            }
            else
            {
                currentHealth = 1;
            }
        }
        else
        {
            currentHealth -= amount;
        }

        // Health handlers still run, so bosses, talents and effects see the change.
        ProcHealthChangeHandlers();
    }

    /// <summary>
    /// Finalises a death unless something revives the character. A boss gets a last chance through
    /// its BeforeDeathHandler, party members can be saved by VOODOO_MAGIC, and enemies by
    /// RELENTLESS.
    /// </summary>
    public void confirmDeath()
    {
        if (isEnemy && BossObj != null && !isDead)
        {
            // The boss handler may restore health; if it does, the death is cancelled.
            BossObj.Difficulties[(int)LevelDataController.LDM.getCurrentDifficulty()].BeforeDeathHandler(this, this.BattleManager);
            if(currentHealth > 0)
            {
                return;
            }
        }

        if (currentHealth <= 0)
        {
            currentHealth = 0;
            // VOODOO_MAGIC removes dispellable debuffs, restores a fixed share of max health and
            // is used up.
            if (!isEnemy && effectExist("VOODOO_MAGIC"))
            {
                RemoveAllNegativeEffect();
                currentHealth = Mathf.RoundToInt(maxHealth * InitalStatsDataController.ISM.VOODOO_MAGIC_HP_RESTORED);
                removeEffectByKey("VOODOO_MAGIC");
                return;
            } else if(isEnemy && effectExist("RELENTLESS"))
            {
                RemoveAllNegativeEffect();
                float lifePercentage = 0.4f;
                // RELENTLESS heals 40 percent of max health, for example 4000 of 10000 before heal
                // modifiers. overRideDeath is required because health is already 0.
                heal(Mathf.RoundToInt(maxHealth * lifePercentage), true);
                removeEffectByKey("RELENTLESS");
                return;
            }
        }


        // Clears the status icons at once; an enemy's effects are removed next, and a party
        // member's by PlayerDie.
        if (StatusIconContainer != null)
        {
            foreach (Transform child in StatusIconContainer.transform)
            {
                Destroy(child.gameObject);
            }
        }

        currentHealth = 0;
        healthBar.fillAmount = 0f;
        ProcCharacterPreDeathHandlers();
        stopAllActions();
        // Enemies drop their effects before EnemyDie; party members have theirs removed inside
        // PlayerDie.
        if (isEnemy)
        {
            hardRemoveAllEffects();
            EnemyDie();
        }
        if (!isEnemy)
        {
            PlayerDie();
        }

    }

    /// <summary>
    /// Applies a heal and returns the amount added, which may include overheal, or 0 when blocked
    /// or converted. The amount is scaled by the received and done multipliers, then by pre-heal
    /// handlers and a possible crit.
    /// </summary>
    public int heal(long damage, bool overRideDeath = false, bool showTextPopUp = true, string associatedSkillKey = "", bool reverseAlreadyConverted = false, Character source = null)
    {
        if (!canBeHealed)
        {
            if (showTextPopUp)
            {
                HealTextManagerInstance.Add("Can not be healed", HealTextConainer.transform, "heal");
            }
            return 0;

        }

        // Dead characters cannot be healed unless overRideDeath is set, which is how RELENTLESS
        // revives.
        if ( currentHealth <= 0 && !overRideDeath)
        {
            return 0;
        }
        float healingRecievedAmount = healReceivePercent;
        if (healingRecievedAmount <= 0)
        {
            healingRecievedAmount = 0;
        }

        float healingDoneAmount = OtherGameDataController.currentHealingDoneMulti;
        if (healingDoneAmount <= 0)
        {
            healingDoneAmount = 0;
        }

        // For example, 1000 with healReceivePercent 1.2 and a done multiplier of 1.1 gives 1320.
        float totalHealing = (damage * healingRecievedAmount) * healingDoneAmount;
        if (totalHealing <= 0)
        {
            totalHealing = 0;
        }


        int totalHealAmount = Mathf.RoundToInt(totalHealing);


        // Under THE_REVERSE, a party member's heal becomes nemesis damage that cannot be blocked
        // or dodged. The damage carries reverseAlreadyConverted, so damage() does not turn it back
        // into a heal.
        if (!isEnemy && this.BattleManager.effectExist("THE_REVERSE") && !effectExist("NULLIFY") && !reverseAlreadyConverted)
        {
            var dmgData = new DamageData();
            dmgData.isBlockable = false;
            dmgData.isDodgeable = false;
            dmgData.reverseAlreadyConverted = true;
            dmgData.element = DamageData.DamageElement.Nemesis;
            dmgData.Amount = totalHealAmount;
            this.damage(dmgData, showTextPopUp);
            return 0;
        }

        // While the middle boss has DEVOUR, party heals go to that boss instead; the returned
        // amount is what the boss was asked to heal.
        if (!isEnemy && this.BattleManager.getEnemyContainerByBossPosition(Boss.Position.Mid) != null && this.BattleManager.getEnemyContainerByBossPosition(Boss.Position.Mid).BossCharacterObj != null && this.BattleManager.getEnemyContainerByBossPosition(Boss.Position.Mid).BossCharacterObj.effectExist("DEVOUR"))
        {
            this.BattleManager.getEnemyContainerByBossPosition(Boss.Position.Mid).BossCharacterObj.heal(totalHealAmount);
            return totalHealAmount;
        }

        // Pre-heal handlers run before the crit roll, so a crit multiplies their result.
        ProcPreHealHandlers(ref totalHealAmount, associatedSkillKey);

        bool proccedCritHeal = false;
        // Only heals tied to a known skill that can critically heal may crit; the skill's bonus
        // crit chance is added to the base heal crit chance.
        if (associatedSkillKey != string.Empty && SkillDataController.SDM.getSkillByKey(associatedSkillKey , false) != null && SkillDataController.SDM.getSkillByKey(associatedSkillKey, false).canCriticallyHeal)
        {
            var critChance = OtherGameDataController.getHealSpellCritChance();
            critChance += SkillDataController.SDM.getSkillByKey(associatedSkillKey, false).bonusCritChance;
            var critMulti = OtherGameDataController.getHealSpellCritMulti();
            float rng = UnityEngine.Random.value;
            // With a critMulti of 0.5, a 1320 heal crits to 1980; REDEMPTION swaps in the global
            // base crit multiplier.
            if (rng <= critChance)
            {
                if (PlayerDataController.PDM.isArtifactEquipped("REDEMPTION"))
                {
                    totalHealAmount = Mathf.RoundToInt(totalHealAmount * (1 + GlobalConfigManager.BASE_CRIT_MULTI));
                }
                else
                {
                    totalHealAmount = Mathf.RoundToInt(totalHealAmount * (1 + critMulti));
                }
                proccedCritHeal = true;
                ProcHealCritHandlers(totalHealAmount, associatedSkillKey);
            }
            else
            {
                ProcHealNonCritHandlers(totalHealAmount, associatedSkillKey);
            }
        }

        // The popup shows the full amount, including any overheal.
        if (showTextPopUp && totalHealAmount > 0)
        {
            HealTextManagerInstance.Add("+" + totalHealAmount.ToString(), HealTextConainer.transform, proccedCritHeal ? "heal_crit" : "heal");
        }


        currentHealth += totalHealAmount;
        // Overheal is the excess before clamping. For example, 900 of 1000 HP healed by 300 is
        // clamped to 1000 with 200 overheal reported.
        if (currentHealth >= maxHealth)
        {
            long overHealAmount = currentHealth - maxHealth;
            Skill source_skill = SkillDataController.SDM.getSkillByKey(associatedSkillKey, false);
            currentHealth = maxHealth;
            ProcHealthChangeHandlers();
            // Heal handlers receive the full heal amount, not just the part that restored health.
            ProcHealHandlers(totalHealAmount, associatedSkillKey);
            foreach (EffectData effect in this.BattleManager.getOngoingGlobalEffects(false))
            {
                effect.OverHealedHandler(effect, source, this, source_skill, this.BattleManager, totalHealAmount, Mathf.RoundToInt(overHealAmount) );
            }
            if (source_skill != null)
            {
                source_skill.OverHealedHandler(source, this, source_skill, this.BattleManager, totalHealAmount, Mathf.RoundToInt(overHealAmount));

                foreach (Talent talent in TalentDataController.TDM.talentData.Talents)
                {
                    if (talent.currentLevel > 0)
                    {
                        talent.OverHealedHandler(source, this, source_skill, talent, this.BattleManager, totalHealAmount, Mathf.RoundToInt(overHealAmount));
                    }
                }
            }
        }
        else
        {
            ProcHealthChangeHandlers();
            ProcHealHandlers(totalHealAmount, associatedSkillKey);
        }


        // Includes the overheal part.
        return totalHealAmount;

    }

    /// <summary>
    /// Recomputes a party member's max health and keeps the same health percentage; full health
    /// stays full. Enemies keep their max health and only get clamped.
    /// </summary>
    public void updateMaxHP()
    {

        var wasFull = currentHealth == maxHealth;
        // Taken before maxHealth changes. For example, 500 of 1000 is 0.5, so a new max of 1200
        // gives 600.
        var oldHpPercentage = (getHPPercentage() / 100f);

        if (!isEnemy)
        {
            maxHealth = System.Convert.ToInt64(baseHealth * healthMulti);
        }

        // A max health of 0 or below kills the character at once.
        if (maxHealth <= 0)
        {
            PlayerDie();
        }

        // Also clamps when health is above the new maximum.
        if (wasFull || (currentHealth > maxHealth))
        {
            currentHealth = maxHealth;
        }
        else
        {
            currentHealth = System.Convert.ToInt64(maxHealth * oldHpPercentage);
        }
    }
    /// <summary>
    /// Base regen plus the regen each ongoing effect provides; the result may be negative.
    /// </summary>
    public float getTotalRegenPS()
    {
        var totalRegen = HPregenPerSecond;
        foreach (EffectData ongoingEffect in getOngoingEffects())
        {
            totalRegen += ongoingEffect.regenProvidedPS;
        }
        return totalRegen;

    }
    /// <summary>
    /// Restarts the regenHP invoke at an interval that suits the current regen. Call it again
    /// whenever regen changes, since the interval is fixed when the invoke starts.
    /// </summary>
    public void setRegenHP()
    {
        if (isDead || isDummy || this.BattleManager.isDummy)
        {
            return;
        }

        // The invoke is referenced by its method name, so renaming regenHP stops regeneration
        // without an error.
        CancelInvoke("regenHP");
        var originalTotalRegenPerSecond = getTotalRegenPS();
        var regenInterval = baseRegenInterval;
        // Slow regen stretches the interval so each tick restores about one point. For example, 10
        // per second gives an interval of 0.05 × 20 / 10 = 0.1 seconds.
        if (originalTotalRegenPerSecond <= minRegen)
        {
            var intervalMultiplier = minRegen / Mathf.Abs(originalTotalRegenPerSecond);
            regenInterval *= intervalMultiplier;
        }

        if (isEnemy)
        {
            // Enemies start the invoke only when enemyRegenMulti makes their regen non-zero; party
            // members always run it.
            if (Mathf.Abs(originalTotalRegenPerSecond * enemyRegenMulti) != 0)
            {
                InvokeRepeating("regenHP", 0f, regenInterval);
            }
        }
        else
        {
            InvokeRepeating("regenHP", 0f, regenInterval);
        }

    }
    /// <summary>
    /// One regen tick. It heals when regen is positive and health is below max, drains when regen
    /// is negative, and hurts bosses through OVERGROWTH while full.
    /// </summary>
    private void regenHP()
    {


        float totalRegenPerSecond = getTotalRegenPS(); ;

        // Negative regen does nothing while invulnerable.
        if (totalRegenPerSecond < 0 && inVulnerable)
        {
            return;
        }

        if (totalRegenPerSecond > 0 && currentHealth < maxHealth)
        {
            currentHealth += getRegenPerInterval();
            ProcHealthChangeHandlers();
        }

        // With OVERGROWTH, positive regen at full health damages each hostile boss other than
        // GOLEM_OF_HOSTILITY by a share of the tick, and that damage can kill.
        if(totalRegenPerSecond > 0 && currentHealth >= maxHealth && PlayerDataController.PDM.isArtifactEquipped("OVERGROWTH"))
        {
            foreach(EnemyContainer container in this.BattleManager.allEnemiesContainers)
            {
                if (container.BossObj != null && container.BossCharacterObj != null && !container.BossObj.isFriendly && container.BossObj.Key != "GOLEM_OF_HOSTILITY")
                {
                    container.BossCharacterObj.removeHP(System.Convert.ToInt64(getRegenPerInterval() * ArtifactDataController.OvergrowthPercent), true);
                }
            }
        }

        // Draining ticks subtract the tick amount, which comes out positive; for example, -10 per
        // second removes 1 each 0.1 seconds.
        if (totalRegenPerSecond < 0 && currentHealth > 0)
        {
            currentHealth -= getRegenPerInterval();
            ProcHealthChangeHandlers();
            if (currentHealth <= 0)
            {
                currentHealth = 0;
                if (StatusIconContainer != null)
                {
                    foreach (Transform child in StatusIconContainer.transform)
                    {
                        Destroy(child.gameObject);
                    }
                }

                // A regen death clears effects without end handlers and skips confirmDeath, so
                // VOODOO_MAGIC, RELENTLESS and boss handlers are not consulted.
                getOngoingEffects().Clear();

                if (isEnemy)
                {
                    EnemyDie();
                }
                if (!isEnemy)
                {
                    PlayerDie();
                }

            }
        }
    }

    /// <summary>
    /// Regen per tick is regen per second times the interval. With 100 per second and 0.05 seconds
    /// the tick is 5; with 10 per second and 0.1 seconds it is 1.
    /// </summary>
    private int getRegenPerInterval()
    {
        float totalRegenPerSecond = getTotalRegenPS();
        var regenInterval = baseRegenInterval;
        if (totalRegenPerSecond <= minRegen)
        {
            var intervalMultiplier = minRegen / totalRegenPerSecond;
            regenInterval *= intervalMultiplier;
        }
        // For negative regen the interval above also comes out negative and the signs cancel. For
        // example, -10 gives -10 / (1 / -0.1) = 1.
        return Mathf.RoundToInt(totalRegenPerSecond / (1 / regenInterval));
    }
    #endregion
    #region BASIC ACTIONS

    /// <summary>
    /// Base damage summed over all elements without multipliers.
    /// </summary>
    public int getPlayerDamgeValue()
    {
        return getTotalCurrentDmg(false);
    }

    /// <summary>
    /// Sums every element's auto-attack damage; includeAllMulti adds each element's multiplier and
    /// damageMulti before the total is rounded.
    /// </summary>
    public int getTotalCurrentDmg(bool includeAllMulti = false)
    {
        var totalDmg = getTotalAutoAttackDmgByElements(DamageData.DamageElement.Physical, includeAllMulti) 
            + getTotalAutoAttackDmgByElements(DamageData.DamageElement.Fire, includeAllMulti)
            + getTotalAutoAttackDmgByElements(DamageData.DamageElement.Ice, includeAllMulti) 
            + getTotalAutoAttackDmgByElements(DamageData.DamageElement.Lightning, includeAllMulti)
            + getTotalAutoAttackDmgByElements(DamageData.DamageElement.Nemesis, includeAllMulti);


        return Mathf.RoundToInt(totalDmg);
    }

    /// <summary>
    /// Base damage for one element is the flat base times its base multiplier. A party tank with
    /// THE_LOST_TREASURE instead takes shares of the DPS2 and Healer base fire, ice and lightning.
    /// </summary>
    public int getBaseDmgByElement(DamageData.DamageElement element)
    {
        if (element == DamageData.DamageElement.Physical)
        {
            return Mathf.RoundToInt(baseDamage * basePhsyicalDmgMulti);
        } else if (element == DamageData.DamageElement.Fire)
        {
            // For example, DPS2 fire 200 with a 50 percent share plus Healer fire 100 with 20
            // percent gives 100 + 20 = 120.
            if (characterType == OtherGameDataController.CharacterType.Tank && !isEnemy && PlayerDataController.PDM.isArtifactEquipped("THE_LOST_TREASURE"))
            {
                return Mathf.RoundToInt(this.BattleManager.DPS2.getBaseDmgByElement(DamageData.DamageElement.Fire) * ArtifactDataController.LostTreasureRangerConversion / 100f + this.BattleManager.Healer.getBaseDmgByElement(DamageData.DamageElement.Fire) * ArtifactDataController.LostTreasureHealerConversion / 100f );
            }
            return Mathf.RoundToInt(baseFireDamage * baseFireDmgMulti);
        } else if (element == DamageData.DamageElement.Ice)
        {
            if (characterType == OtherGameDataController.CharacterType.Tank && !isEnemy && PlayerDataController.PDM.isArtifactEquipped("THE_LOST_TREASURE"))
            {
                return Mathf.RoundToInt(this.BattleManager.DPS2.getBaseDmgByElement(DamageData.DamageElement.Ice) * ArtifactDataController.LostTreasureRangerConversion / 100f + this.BattleManager.Healer.getBaseDmgByElement(DamageData.DamageElement.Ice) * ArtifactDataController.LostTreasureHealerConversion / 100f);
            }
            return Mathf.RoundToInt(baseIceDamage * baseIceDmgMulti);
        } else if (element == DamageData.DamageElement.Lightning)
        {
            if (characterType == OtherGameDataController.CharacterType.Tank && !isEnemy && PlayerDataController.PDM.isArtifactEquipped("THE_LOST_TREASURE"))
            {
                return Mathf.RoundToInt(this.BattleManager.DPS2.getBaseDmgByElement(DamageData.DamageElement.Lightning) * ArtifactDataController.LostTreasureRangerConversion / 100f + this.BattleManager.Healer.getBaseDmgByElement(DamageData.DamageElement.Lightning) * ArtifactDataController.LostTreasureHealerConversion / 100f);
            }
            return Mathf.RoundToInt(baseLightningDamage * baseLightningDmgMulti);
        } else if (element == DamageData.DamageElement.Nemesis)
        {
            return Mathf.RoundToInt(baseNemesisDamage * baseNemesisDmgMulti);
        }
        return 0;
    }
    /// <summary>
    /// Returns one element's auto-attack damage: its base after artifact handlers, times the
    /// element and overall multipliers when includeAllMulti is set. For example, 100 × 1.5 × 1.2
    /// gives 180.
    /// </summary>
    public int getTotalAutoAttackDmgByElements(DamageData.DamageElement element, bool includeAllMulti = false)
    {
        float elementMulti = PhysicalDmgMulti;
        int elementBase = getBaseDmgByElement(element);

        if (element == DamageData.DamageElement.Fire)
        {
            elementMulti = FireDmgMulti;
        }
        else if (element == DamageData.DamageElement.Ice)
        {
            elementMulti = IceDmgMulti;

        }
        else if (element == DamageData.DamageElement.Lightning)
        {
            elementMulti = LightningDmgMulti;


        }
        else if (element == DamageData.DamageElement.Nemesis)
        {
            elementMulti = NemesisDmgMulti;
        }

        // Artifacts adjust the base before any multiplier, so their changes are scaled too.
        ProcGetBaseAttackDamageHandler(ref elementBase, element);

        int autoAttackDmg = elementBase;

        // Without includeAllMulti the artifact-adjusted base is returned unscaled.
        if (!includeAllMulti)
        {
            return autoAttackDmg;
        }

        return Mathf.RoundToInt(autoAttackDmg * elementMulti * damageMulti);
    }
    /// <summary>
    /// Party members always report spell power 1.
    /// </summary>
    public int getPlayerSpellPowerValue()
    {
        if (isEnemy)
        {
            return Mathf.RoundToInt(baseSpellPower * baseSpellPowerMulti);
        }

        return 1;

    }
    /// <summary>
    /// An enemy's attack speed is divided by attackSpeedMulti and rounded to two decimals; 2 with a
    /// multiplier of 1.25 gives 1.6. Party members read theirs from the data controller.
    /// </summary>
    public float getTotalAttackSpeed()
    {
        if (isEnemy)
        {
            var attackSpeedValue = attackSpeed * (1 / attackSpeedMulti);
            return Mathf.Round(attackSpeedValue * 100.0f) / 100.0f;
        } else
        {
            return OtherGameDataController.getTotalCurrentAttackSpdByChar(characterType);
            
        }

    }

    /// <summary>
    /// With ZEALOUS_CRUSADE equipped, the party tank uses the heal spell crit multiplier.
    /// </summary>
    public float getTotalCritMulti()
    {
        if (PlayerDataController.PDM.isArtifactEquipped("ZEALOUS_CRUSADE") && characterType == OtherGameDataController.CharacterType.Tank && !isEnemy)
        {
            return OtherGameDataController.getHealSpellCritMulti();
        }
        else
        {
            return critMulti;
        }
    }

    /// <summary>
    /// Adds value to the current crit chance rather than replacing it, and returns the new total.
    /// </summary>
    public float setTotalCritChance(float value)
    {
        this.critChance = this.critChance + value;
        return this.critChance;
    }

    /// <summary>
    /// Returns crit chance clamped to 0..1; VALYIRE gives the party ranger the heal spell crit
    /// chance without clamping.
    /// </summary>
    public float getTotalCritChance()
    {
        if (PlayerDataController.PDM.isArtifactEquipped("VALYIRE") && characterType == OtherGameDataController.CharacterType.Ranger && !isEnemy)
        {
            return OtherGameDataController.getHealSpellCritChance();
        } else if (critChance > 1)
        {
            return 1;
        }
        else if (critChance < 0)
        {
            return 0;
        }
        else
        {
            return critChance;
        }


    }

    /// <summary>
    /// Attack speed divided by castSpeedMulti, rounded to two decimals; 1.5 with a multiplier of
    /// 1.2 gives 1.25.
    /// </summary>
    public float getTotalCastSpeed()
    {
        var attackSpeedValue = attackSpeed * (1 / castSpeedMulti);
        return Mathf.Round(attackSpeedValue * 100.0f) / 100.0f;
    }
    #endregion
    #region EFFECT

    /// <summary>
    /// Matches on the key of the effect's parent skill.
    /// </summary>
    public bool effectExist(string effectKey)
    {
        foreach (EffectData ongoingEffect in getOngoingEffects())
        {
            if (ongoingEffect.ParentSkill.Key == effectKey)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Counts effects of a type. When the first matching effect tracks stacks together, its stack
    /// count is returned at once and other matches are ignored.
    /// </summary>
    public int getNumOfStacksByEffectType(EffectData.EffectType type)
    {
        int numberOfStacks = 0;
        foreach (EffectData ongoingEffect in getOngoingEffects())
        {
            if (ongoingEffect.type == type)
            {
                // For example, with two untracked buffs before a tracked buff of 5 stacks, the
                // result is 5, not 7.
                if (ongoingEffect.trackStacksTogether)
                {
                    return ongoingEffect.currentStack;
                }
                else
                {
                    numberOfStacks++;
                }
            }
        }
        return numberOfStacks;
    }

    /// <summary>
    /// Same counting by key: a tracked effect returns its stack count, otherwise each separate
    /// instance counts as one stack.
    /// </summary>
    public int getNumOfStacksByEffectKey(string effectKey)
    {
        int numberOfStacks = 0;
        foreach (EffectData ongoingEffect in getOngoingEffects())
        {
            if (ongoingEffect.ParentSkill.Key == effectKey)
            {
                if (ongoingEffect.trackStacksTogether)
                {
                    return ongoingEffect.currentStack;
                }
                else
                {
                    numberOfStacks++;
                }

            }
        }
        return numberOfStacks;
    }
    /// <summary>
    /// Counts separate effect objects with the characteristic, ignoring stack counts.
    /// </summary>
    public int getNumOfEffectsByCharacteristic(EffectData.EffectCharacterisic characterisic)
    {
        int numberOfStacks = 0;
        foreach (EffectData ongoingEffect in getOngoingEffects())
        {
            if (ongoingEffect.characterisic == characterisic)
            {
                numberOfStacks++;

            }
        }
        return numberOfStacks;
    }

    /// <summary>
    /// Returns the first effect with the key in sorted order, or null.
    /// </summary>
    public EffectData getEffectByKey(string effectKey)
    {
        foreach (EffectData ongoingEffect in getOngoingEffects())
        {
            if (ongoingEffect.ParentSkill.Key == effectKey)
            {
                return ongoingEffect;
            }
        }
        return null;
    }

    /// <summary>
    /// Adds an effect, merging or replacing same-key effects as configured, keeps the list sorted,
    /// enforces the stack cap and then starts the effect. throughDead allows adding to a dead
    /// character.
    /// </summary>
    public void AddOngoingEffect(EffectData effect, bool throughDead = false)
    {

        // Debuff auras bypass canGainDeBuff; buffs are gated by canGainAura or canGainBuff
        // depending on whether they are auras.
        if ((isDead && !throughDead) || (effect.type == EffectData.EffectType.Buff && effect.characterisic != EffectData.EffectCharacterisic.Aura && !canGainBuff) || (effect.type == EffectData.EffectType.Buff && effect.characterisic == EffectData.EffectCharacterisic.Aura && !canGainAura) || (effect.type == EffectData.EffectType.Debuff && effect.characterisic != EffectData.EffectCharacterisic.Aura && !canGainDeBuff))
        {
            return;
        }

        // A non-stackable effect ends every existing instance of its key with end handlers, so
        // reapplying refreshes it.
        if (!effect.isStackable)
        {
            foreach (EffectData existingEffect in OngoingEffects.ToArray())
            {
                if (existingEffect.ParentSkill.Key == effect.ParentSkill.Key)
                {
                    RemoveOngoingEffect(existingEffect, true, false);
                }
            }
        }
        else if (effect.isStackable && effect.trackStacksTogether)
        {
            // Tracked stacks merge into the existing instance and the new effect object is dropped
            // without BeginHandler or start handlers.
            foreach (EffectData existingEffect in OngoingEffects.ToArray())
            {
                if (existingEffect.ParentSkill.Key == effect.ParentSkill.Key)
                {
                    var oldStacks = existingEffect.currentStack;
                    // Capped at the existing instance's max. For example, 4 stacks plus 3 with a
                    // max of 5 gives 5.
                    existingEffect.currentStack += effect.currentStack;

                    if (existingEffect.currentStack > existingEffect.maxStackSize)
                    {
                        existingEffect.currentStack = existingEffect.maxStackSize;
                    }
                    ProcEffectStackChangedHandlers(existingEffect, oldStacks);
                    return;
                }
            }
        }

        // Application time is a sort key and the way icon code tells separate instances apart.
        effect.AppliedTime = DateTime.Now;

        OngoingEffects.Add(effect);

        // OrderBy and ThenBy keep equal elements in their existing order. This replaces the list
        // object, so references taken earlier go stale.
        OngoingEffects = OngoingEffects
            .OrderBy(o => o.sortOrder)
            .ThenBy(o => o.type)
            .ThenBy(o => o.isDispelable)
            .ThenBy(o => o.AppliedTime).ToList();

        // One instance over the cap removes the last same-key entry in sorted order. When same-key
        // entries share their other sort keys, that is the newest, so the incoming effect is
        // dropped.
        if (getNumOfStacksByEffectKey(effect.ParentSkill.Key) > effect.maxStackSize)
        {
            foreach (EffectData existingEffect in OngoingEffects.ToArray().Reverse())
            {
                if (existingEffect.ParentSkill.Key == effect.ParentSkill.Key)
                {
                    // The incoming effect is removed without end handlers; an older one that is
                    // removed instead gets them.
                    RemoveOngoingEffect(existingEffect, existingEffect != effect, false);
                    break;
                }

            }

        }
        // Stops here when the cap removed the new effect, so it never begins.
        if (effect == null || !OngoingEffects.Contains(effect))
        {
            return;
        }
        // The effect begins first, then the start handlers and orb visuals run, then icons are
        // rebuilt.
        effect.BeginHandler(this, this.BattleManager.allEnemiesContainers, this.BattleManager.currentCharacters, this.BattleManager, effect);
        ProcEffectStartHandlers(effect);
        setUpTotalStatusIcon();
        
        return;

    }
    /// <summary>
    /// Removes one effect object and its tooltip. triggerOnEnd runs OnEndEffect and the end
    /// handlers; refreshIcons rebuilds the icons.
    /// </summary>
    public void RemoveOngoingEffect(EffectData effect, bool triggerOnEnd = true, bool refreshIcons = true)
    {
        if(effect == null)
        {
            return;
        }

        OngoingEffects.Remove(effect);

        if (ToolTipController != null)
        {
            ToolTipController.icons.Remove(effect.Tooltip);
        }

        
        // When triggerOnEnd is false the effect leaves without its end logic, which
        // AddOngoingEffect uses for a capped instance.
        if (triggerOnEnd)
        {
            effect.OnEndEffect(this, this.BattleManager.allEnemiesContainers, this.BattleManager.currentCharacters, this.BattleManager, effect);
            ProcEffectEndHandlers(effect);

        }

        if (refreshIcons)
        {
            setUpTotalStatusIcon();

        }
    }

    /// <summary>
    /// Removes effects by key and returns the stacks removed. With -1 it removes one whole
    /// instance; otherwise it removes up to maxNumberRemoved stacks or instances.
    /// </summary>
    public int removeEffectByKey(string effectKey, bool triggerOnEnd = true, int maxNumberRemoved = -1)
    {
        int numberOfEffectRemoved = 0;
        if (maxNumberRemoved == -1)
        {
            EffectData effectData = null;
            // The loop keeps the last match, so with -1 the last instance in sorted order goes,
            // counting all its stacks if tracked.
            foreach (EffectData effect in getOngoingEffects())
            {
                if (effect.ParentSkill.Key == effectKey)
                {
                    effectData = effect;
                }
            }
            if (effectData == null)
            {
                return 0;
            }
            RemoveOngoingEffect(effectData, triggerOnEnd);
            if (effectData.trackStacksTogether)
            {
                numberOfEffectRemoved += effectData.currentStack;

            }
            else
            {
                numberOfEffectRemoved += 1;
            }
        }
        else
        {
            EffectData effectData = getOngoingEffects().Find((EffectData eff) =>
            {
                return eff.ParentSkill.Key == effectKey;
            });

            if (effectData != null)
            {
                // For example, 5 tracked stacks minus 2 leave 3 and return 2; 1 stack minus 3
                // returns 1 and removes the effect.
                if (effectData.trackStacksTogether)
                {
                    var oldNumOfSacks = effectData.currentStack;
                    if (effectData.currentStack >= maxNumberRemoved)
                    {
                        numberOfEffectRemoved += maxNumberRemoved;
                    } else if (effectData.currentStack < maxNumberRemoved)
                    {
                        numberOfEffectRemoved += effectData.currentStack;
                    }
                    effectData.currentStack -= maxNumberRemoved;
                    if (effectData.currentStack < 0)
                    {
                        effectData.currentStack = 0;
                    }
                    ProcEffectStackChangedHandlers(effectData, oldNumOfSacks);
                    // The recursive call here removes the emptied instance; its return value is
                    // not added again.
                    if (effectData.currentStack <= 0)
                    {
                        removeEffectByKey(effectKey, triggerOnEnd);
                    }
                }
                else
                {

                    // Each pass removes one instance, so asking for 3 with 2 present returns 2.
                    for (int i = 0; i < maxNumberRemoved; i++)
                    {
                        numberOfEffectRemoved += removeEffectByKey(effectKey, triggerOnEnd);
                    }

                }

            }
        }
        return numberOfEffectRemoved;
    }
    /// <summary>
    /// Removes an effect only if this exact object is still in the list.
    /// </summary>
    public void removeEffect(EffectData effectData, bool triggerOnEnd = true)
    {
        EffectData effectToRemoved = null;
        foreach (EffectData effect in getOngoingEffects())
        {
            if (effect == effectData)
            {
                effectToRemoved = effect;
            }
        }
        if (effectToRemoved != null)
        {

            RemoveOngoingEffect(effectToRemoved, triggerOnEnd);

        }
    }

    /// <summary>
    /// Each matching entry in the copy triggers one removal of the last instance of the key, so all
    /// instances go.
    /// </summary>
    public void removeAllEffectByKey(string effectKey, bool triggerOnEnd = true)
    {
        var currentEffectsCopy = new List<EffectData>(getOngoingEffects());
        foreach (EffectData effect in currentEffectsCopy)
        {
            if (effect.ParentSkill.Key == effectKey)
            {
                removeEffectByKey(effect.ParentSkill.Key, triggerOnEnd);


            }
        }
    }

    
    /// <summary>
    /// Dispels the first dispellable effect of the type in sorted order; OnDispelEffect runs before
    /// removal, and end logic runs only if onDispelTriggerOnEnd is set.
    /// </summary>
    public void RemoveOneEffectByType(EffectData.EffectType effectType)
    {
        foreach (EffectData existingEffect in OngoingEffects.ToArray())
        {
            if (existingEffect.isDispelable && existingEffect.type == effectType)
            {
                if (existingEffect.OnDispelEffect != null)
                {
                    existingEffect.OnDispelEffect(this, this.BattleManager.allEnemiesContainers, this.BattleManager.currentCharacters, this.BattleManager, existingEffect);
                }

                OngoingEffects.Remove(existingEffect);
                ToolTipController.icons.Remove(existingEffect.Tooltip);

                // Without onDispelTriggerOnEnd, a dispelled effect never runs OnEndEffect or the
                // end handlers.
                if (existingEffect.onDispelTriggerOnEnd)
                {
                    existingEffect.OnEndEffect(this, this.BattleManager.allEnemiesContainers, this.BattleManager.currentCharacters, this.BattleManager, existingEffect);
                    ProcEffectEndHandlers(existingEffect);
                }

                break;
            }
        }
        setUpTotalStatusIcon();

    }

    /// <summary>
    /// Removes every dispellable debuff without calling OnDispelEffect; end logic follows
    /// onDispelTriggerOnEnd as in a single dispel.
    /// </summary>
    public void RemoveAllNegativeEffect()
    {
     
        foreach (EffectData existingEffect in OngoingEffects.ToArray())
        {
            if (existingEffect.isDispelable && existingEffect.type == EffectData.EffectType.Debuff)
            {
                OngoingEffects.Remove(existingEffect);
                ToolTipController.icons.Remove(existingEffect.Tooltip);
                if (existingEffect.onDispelTriggerOnEnd)
                {
                    existingEffect.OnEndEffect(this, this.BattleManager.allEnemiesContainers, this.BattleManager.currentCharacters, this.BattleManager, existingEffect);
                    ProcEffectEndHandlers(existingEffect);
                }
            }
        }
        setUpTotalStatusIcon();

    }


    /// <summary>
    /// Removes buffs with dispel callbacks. includeAuras removes every non-permanent buff;
    /// otherwise every non-aura buff goes, permanent ones included.
    /// </summary>
    public void RemoveAllBuffEffect(bool includeAuras = false)
    {
        foreach (EffectData existingEffect in OngoingEffects.ToArray())
        {
            // Overwritten below when includeAuras is false, so isPermanent only matters when auras
            // are included.
            bool shouldRemoved = existingEffect.type == EffectData.EffectType.Buff && !existingEffect.isPermanent;
            if (!includeAuras) {
                shouldRemoved = existingEffect.type == EffectData.EffectType.Buff && !(existingEffect.characterisic == EffectData.EffectCharacterisic.Aura);
            }

            if(shouldRemoved)
            {
                
                if (existingEffect.OnDispelEffect != null)
                {
                    existingEffect.OnDispelEffect(this, this.BattleManager.allEnemiesContainers, this.BattleManager.currentCharacters, this.BattleManager, existingEffect);
                }

                OngoingEffects.Remove(existingEffect);
                ToolTipController.icons.Remove(existingEffect.Tooltip);

                if (existingEffect.onDispelTriggerOnEnd)
                {
                    existingEffect.OnEndEffect(this, this.BattleManager.allEnemiesContainers, this.BattleManager.currentCharacters, this.BattleManager, existingEffect);
                    ProcEffectEndHandlers(existingEffect);
                }
            }
        }
        setUpTotalStatusIcon();

    }

    /// <summary>
    /// Removes effects without dispel rules: every effect, or only debuffs when onlyNegative is
    /// set, ending each except where keys need special handling. Kept buffs survive in a new list.
    /// </summary>
    public void hardRemoveAllEffects(bool onlyNegative = false)
    {
        var emptyList = new List<EffectData>();

        foreach (EffectData effect in getClonedOngoingEffects())
        {
            // Buffs kept by onlyNegative get no end handlers, but they lose their tooltips below
            // until icons are rebuilt.
            if (onlyNegative && effect.type == EffectData.EffectType.Buff)
            {
                emptyList.Add(effect);
                continue;
            }

            // HAUNT and PETRIFY skip OnEndEffect; PETRIFY is undone by hand below.
            if (effect.ParentSkill.Key != "HAUNT" && effect.ParentSkill.Key != "PETRIFY")
            {
                effect.OnEndEffect(this, this.BattleManager.allEnemiesContainers, this.BattleManager.currentCharacters, this.BattleManager, effect);
            }


            // Removing LIVING_BOMB records it in every difficulty of the IGNATIUS boss, which must
            // be present in the battle.
            if (effect.ParentSkill.Key == "LIVING_BOMB")
            {
                var ignatious = this.BattleManager.getEnemyContaineByBossKey("IGNATIUS");
                foreach (BossDifficultyData difficulty in ignatious.BossObj.Difficulties)
                {
                    if(!difficulty.context.Contains("LIVING_BOMB"))
                    {
                        difficulty.context.Add("LIVING_BOMB");
                    }
                }
            }

            // Reverses petrify by hand: clears the stun, allows healing, removes the stone
            // component and wall object, and restarts the animator.
            if(effect.ParentSkill.Key == "PETRIFY")
            {
                isStunned = false;
                canBeHealed = true;
                Destroy(characterModel.gameObject.transform.Find("SpriteContainer").gameObject.GetComponent<_2dxFX_StoneFX>());
                Destroy(characterModel.gameObject.transform.Find("V3_SkillEffectsWall_Petrify(Clone)").gameObject);
                characterModel.gameObject.GetComponent<Animator>().enabled = true;
            }

            ProcEffectEndHandlers(effect);
        }

        // Removes the tooltips of all current effects, including kept buffs; the icon rebuild
        // below adds them back.
        removeAllEffectTooltip();

        // The list is replaced instead of cleared, so copies being iterated elsewhere still hold
        // the old effects.
        OngoingEffects = emptyList;
        setUpTotalStatusIcon();
    }

    #endregion

    #region Effect ToolTip
    /// <summary>
    /// Removes the tooltips of the effects still in the list; a tooltip of an effect already
    /// removed must be taken out before then.
    /// </summary>
    public void removeAllEffectTooltip()
    {
        foreach (EffectData effectData in getOngoingEffects())
        {
            ToolTipController.icons.Remove(effectData.Tooltip);
        }
    }
    /// <summary>
    /// Builds a tooltip for each effect that has a status icon, placing it over the icon's screen
    /// position, and records it on the effect so it can be removed later.
    /// </summary>
    public void setUpToolTip()
    {
        foreach (EffectData effectData in getOngoingEffects())
        {

            if (!effectData.StatusIcon)
            {
                continue;
            }

            RectTransform rT = effectData.StatusIcon.GetComponent<RectTransform>();

            // The icon's world position goes through the camera to screen space and then to GUI
            // space, so cam must be set.
            Vector3 tempPos = UtilsManager.UTILM.ScreenToGUIPoint(cam.WorldToScreenPoint(effectData.StatusIcon.transform.position));
            Icon i = new Icon(IconType.Skill, null, null, new Rect(tempPos.x, tempPos.y, rT.rect.width, rT.rect.height), effectData.ParentSkill.SkillName + " Effect", null);
            i.icon_descOverride = effectData.descriptionOverride;

            // Undispellable enemy buffs and undispellable party debuffs get an extra line
            // explaining it.
            if (isEnemy && effectData.type == EffectData.EffectType.Buff && !effectData.isDispelable)
            {
                i.icon_addtionalDescription.Add("[s]Cannot be negated [6]");
            }

            if (!isEnemy && effectData.type == EffectData.EffectType.Debuff && !effectData.isDispelable)
            {
                i.icon_addtionalDescription.Add("[s]Cannot be dispelled [1]");
            }
            effectData.Tooltip = i;
            ToolTipController.icons.Add(i);
        }
    }
    /// <summary>
    /// Builds a boss's status icons. Icons show when the boss is selected and is not a minion, or
    /// when the selected enemy is a minion, in which case every boss draws them.
    /// </summary>
    public void setUpBossTotalStatusIcon()
    {
        bool shouldDisplay = false;
        if (!isEnemy)
        {
            shouldDisplay = true;
        } else 
        {
            if(isBoss && isEnemy)
            {
                // A non-boss enemy never shows icons through this method.
                if((selected && BossObj != null && BossObj.Type != Boss.BossType.Minion) || (this.BattleManager.getSelectedEnemyContainer() != null && this.BattleManager.getSelectedEnemyContainer().BossObj != null && this.BattleManager.getSelectedEnemyContainer().BossObj.Type == Boss.BossType.Minion))
                {
                    shouldDisplay = true;
                }
            }
        }
        if(!shouldDisplay || !StatusIconContainer)
        {
            return;
        }

   
            // Icons are destroyed and rebuilt from scratch each time; each effect key gets one
            // icon showing its stack count.
            foreach (Transform child in StatusIconContainer.transform)
            {
                Destroy(child.gameObject);
            }
            removeAllEffectTooltip();

            int numOfBuffsInCurRow = 0;
            int numOfDebuffsInCurRow = 0;

            const int iconWidth = 25;
            int tickerIconInterval = 20;



            int buffIconInterval = 0;
            int debuffIconInterval = 0;

            int rowMod = 25;


            List<EffectData> ongoingEffects = getOngoingEffects();

            List<string> processedEffect = new List<string>();
            

            foreach (EffectData effectData in ongoingEffects)
            {
                // Each key is drawn once, and effects with shouldShowIcon off are skipped.
                if (processedEffect.Contains(effectData.ParentSkill.Key) || !effectData.shouldShowIcon)
                {
                    continue;
                }
                int numberOfStacks = 1;
                if (effectData.trackStacksTogether)
                {
                    numberOfStacks = effectData.currentStack;
                }
                else
                {
                    foreach (EffectData effectDataSub in ongoingEffects)
                    {
                        // Untracked stacks count other instances of the key with different
                        // application times; instances applied at the same time count as one.
                        if (effectDataSub.ParentSkill.Key == effectData.ParentSkill.Key && effectDataSub.AppliedTime != effectData.AppliedTime)
                        {
                            numberOfStacks += 1;
                        }
                    }
                }

                Vector3 iconPos = Vector3.zero;


                // Enemies put every icon in the top row; party debuffs go on a second row 25 units
                // down.
                if (effectData.type == EffectData.EffectType.Buff || isEnemy)
                {

                    iconPos.x += iconWidth * numOfBuffsInCurRow + buffIconInterval;
                    numOfBuffsInCurRow++;
                }
                else
                {
                    iconPos.x += iconWidth * numOfDebuffsInCurRow + debuffIconInterval;
                    iconPos.y -= rowMod;


                    numOfDebuffsInCurRow++;

                }



                GameObject obj = Instantiate(StatusIconPrefab, iconPos, Quaternion.identity);
                if (effectData.StatusIcon != null)
                {
                    // An effect that already had an icon gets its replacement with the Animator
                    // disabled, so only effects shown for the first time play the icon animation.
                    obj.GetComponent<Animator>().enabled = false;
                }
                obj.transform.position = iconPos;
                var solidObj = obj.transform.Find("Solid").gameObject;
                var borderImg = obj.transform.Find("Border").gameObject.GetComponent<Image>();
                if (effectData.type == EffectData.EffectType.Buff)
                {
                    if (isEnemy)
                    {
                        borderImg.color = effectData.isDispelable ? OtherGameDataController.GDM.buffBorderColor : OtherGameDataController.GDM.buffBorderColorUnNegatable;
                    }
                    else
                    {
                        borderImg.color = OtherGameDataController.GDM.buffBorderColor;
                    }

                }
                else if (effectData.type == EffectData.EffectType.Debuff && effectData.isDispelable)
                {
                    borderImg.color = OtherGameDataController.GDM.debuffBorderColor;
                }
                else if (effectData.type == EffectData.EffectType.Debuff && !effectData.isDispelable)
                {
                    borderImg.color = OtherGameDataController.GDM.debuffBorderColor_CANNOTDISPEL;

                }
                solidObj.GetComponent<Image>().sprite = effectData.EffectIcon;

                obj.transform.SetParent(StatusIconContainer.transform, false);

                if (numberOfStacks > 1)
                {
                    obj.transform.Find("Text").gameObject.SetActive(true);
                    obj.transform.Find("Text").GetComponent<Text>().text = numberOfStacks.ToString();
                }

                effectData.StatusIcon = obj;
                // Icons with a stack number shift later icons in the same row 20 units right. For
                // example, the third buff after one stacked icon sits at 25 × 2 + 20 = 70.
                if ((effectData.type == EffectData.EffectType.Buff || isEnemy) && numberOfStacks > 1)
                {
                    buffIconInterval = buffIconInterval + tickerIconInterval;
                }
                else if (effectData.type == EffectData.EffectType.Debuff && numberOfStacks > 1)
                {
                    debuffIconInterval = debuffIconInterval + tickerIconInterval;
                }

                processedEffect.Add(effectData.ParentSkill.Key);

            }

            setUpToolTip();
        

    }

    /// <summary>
    /// Rebuilds a character's status icons and tooltips. Party members always show them; enemies
    /// show them only when selected and carrying a BossObj.
    /// </summary>
    public void setUpTotalStatusIcon()
    {
        bool shouldDisplay = false;
        if (!isEnemy)
        {
            shouldDisplay = true;
        }
        else if (selected && BossObj != null)
        {
            shouldDisplay = true;
        }
        if (!shouldDisplay || !StatusIconContainer)
        {
            return;
        }


        foreach (Transform child in StatusIconContainer.transform)
        {
            Destroy(child.gameObject);
        }
        removeAllEffectTooltip();


        int numOfBuffsInCurRow = 0;
        int numOfDebuffsInCurRow = 0;

        const int iconWidth = 25;
        // Debuffs drop to a second row only when a buff exists; otherwise they take the top row.
        int rowMod = getNumOfStacksByEffectType(EffectData.EffectType.Buff) > 0 ? 25 : 0;



        int buffIconInterval = 0;
        int debuffIconInterval = 0;


        List<EffectData> ongoingEffects = getOngoingEffects();

        List<string> processedEffect = new List<string>();

        foreach (EffectData effectData in ongoingEffects)
        {
            if(processedEffect.Contains(effectData.ParentSkill.Key) || !effectData.shouldShowIcon)
            {
                continue;
            }
            int numberOfStacks = 1;
            if (effectData.trackStacksTogether)
            {
                numberOfStacks = effectData.currentStack;
            }
            else
            {
                // Same untracked stack count as the boss layout: other instances of the key with
                // different application times.
                foreach (EffectData effectDataSub in ongoingEffects)
                {
                    if (effectDataSub.ParentSkill.Key == effectData.ParentSkill.Key && effectDataSub.AppliedTime != effectData.AppliedTime)
                    {
                        numberOfStacks += 1;
                    }
                }
            }

            Vector3 iconPos = Vector3.zero;


            if (effectData.type == EffectData.EffectType.Buff)
            {

                iconPos.x += iconWidth * numOfBuffsInCurRow + buffIconInterval;
                numOfBuffsInCurRow++;
            }
            else
            {
                iconPos.x += iconWidth * numOfDebuffsInCurRow + debuffIconInterval;
                iconPos.y -= rowMod;


                numOfDebuffsInCurRow++;

            }



            GameObject obj = Instantiate(StatusIconPrefab, iconPos, Quaternion.identity);
            if(effectData.StatusIcon != null)
            {
                obj.GetComponent<Animator>().enabled = false;
            }
            obj.transform.position = iconPos;
            var solidObj = obj.transform.Find("Solid").gameObject;
            var borderImg = obj.transform.Find("Border").gameObject.GetComponent<Image>();
            if (effectData.type == EffectData.EffectType.Buff)
            {
                if (isEnemy)
                {
                    borderImg.color = effectData.isDispelable ? OtherGameDataController.GDM.buffBorderColor : OtherGameDataController.GDM.buffBorderColorUnNegatable;
                }
                else
                {
                    borderImg.color = OtherGameDataController.GDM.buffBorderColor;
                }
            }
            else if(effectData.type == EffectData.EffectType.Debuff)
            {
                borderImg.color = effectData.isDispelable ? OtherGameDataController.GDM.debuffBorderColor : OtherGameDataController.GDM.debuffBorderColor_CANNOTDISPEL;

            }
            solidObj.GetComponent<Image>().sprite = effectData.EffectIcon;

            obj.transform.SetParent(StatusIconContainer.transform, false);

            if (numberOfStacks > 1)
            {
                obj.transform.Find("Text").gameObject.SetActive(true);
                obj.transform.Find("Text").GetComponent<Text>().text = numberOfStacks.ToString();
            }

            effectData.StatusIcon = obj;
            // Three-digit stack numbers need a wider gap. For example, 150 stacks shift later
            // icons 30 units and 5 stacks shift them 20.
            if (effectData.type == EffectData.EffectType.Buff)
            {
                if (numberOfStacks > 99)
                {
                    buffIconInterval = buffIconInterval + 30;
                } else if (numberOfStacks > 1)
                {
                    buffIconInterval = buffIconInterval + 20;
                }
                
            }
            else if (effectData.type == EffectData.EffectType.Debuff)
            {
                if (numberOfStacks > 99)
                {
                    debuffIconInterval = debuffIconInterval + 30;
                }
                else if (numberOfStacks > 1)
                {
                    debuffIconInterval = debuffIconInterval + 20;
                }
            }

            processedEffect.Add(effectData.ParentSkill.Key);

        }
        // Tooltips are rebuilt after the icons because they are placed from the new icon
        // positions.
        setUpToolTip();

    }

    #endregion
    #region COROUTINES

    /// <summary>
    /// Deals count copies of the hit interval seconds apart, playing a sound and an optional effect
    /// per tick. A count of 0 deals nothing, and the wait also follows the last tick.
    /// </summary>
    public IEnumerator animateMultiDamageTick(DamageData damage, int count, float interval = 0.2f, string SFXOverride ="", GameObject VFXOverride = null, bool playSFX = true)
    {
        int i = 1;
        while (i <= count)
        {
            var dmgInstance = new DamageData(damage);
            this.damage(dmgInstance);
            if (playSFX)
            {
                // Fire and ice choose their own sound before SFXOverride is checked, so the
                // override only affects other elements.
                if (damage.element == DamageData.DamageElement.Fire)
                {
                    playAudioClipByKey("ENEMY_DOT_FIRE");
                }
                else if (damage.element == DamageData.DamageElement.Ice)
                {
                    playAudioClipByKey("ENEMY_IMPACT_ICE");
                }
                else if (SFXOverride != String.Empty)
                {
                    playAudioClipByKey(SFXOverride);
                }
                else
                {
                    playAudioClipByKey("OTHER_GENERIC_DAMAGE_TICK");
                }
            }
            if(VFXOverride != null)
            {
                SpriteManager.SPM.SpawnVFXInterface(this, VFXOverride, 1.5f);

            }
            // Each tick is a fresh copy, so changes made by the pipeline to one tick do not carry
            // over.
            yield return new WaitForSeconds(interval);
            i += 1;
        }

    }

    /// <summary>
    /// Moves the character left or right at random every half second, forever, until the fear
    /// setter stops it.
    /// </summary>
    public IEnumerator fearedEffectMovement()
    {
        while(true)
        {
            float direction = InitalStatsDataController.ISM.MOVE_LEFT;
            if(UnityEngine.Random.value > 0.5f)
            {
                direction = InitalStatsDataController.ISM.MOVE_RIGHT;
            }
            this.BattleManager.BattlePartyPositionManager.MoveCharacter(this, direction , true);
            yield return new WaitForSeconds(0.5f);
        }
    }
    #endregion

    /// <summary>
    /// Plays a skill sound prefixed by side. It checks that the bare skillKey exists but plays
    /// "ENEMY_" or "CHARACTER_" plus the key, so both keys must exist.
    /// </summary>
    public void playSkillSFX(string skillKey)
    {
        if(AudioManager.getSFXByKey(skillKey) == null)
        {
            return;
        }

        // For example, key FIREBALL on an enemy plays ENEMY_FIREBALL.
        var audioKey = string.Format("{0}_{1}", isEnemy ? "ENEMY" : "CHARACTER", skillKey);
        AudioManager.PlayOneShotAudio(AudioSource, audioKey, -1f, false);
        
    }

    /// <summary>
    /// Plays on the first AudioSource on this object, so at least one must be attached.
    /// </summary>
    public void playAudioClipByKey(string key, float sfxVolumnOverride = -1f)
    {
        var skillSFXSource = GetComponents<AudioSource>()[0];
        AudioManager.PlayOneShotAudio(skillSFXSource, key, sfxVolumnOverride, false);
    }

    /// <summary>
    /// Signature of OnCurrentHealthChange: the changed character and its new health value.
    /// </summary>
    public delegate void OnCurrentHealthChangeDelegate(Character character, long currentHealth);
}
