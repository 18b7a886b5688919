/*
 * Keeps one scene-persistent instance holding inspector-assigned VFX prefabs and materials, and
 * provides coroutines that spawn, place, parent and time-destroy those effects or move animated
 * sprites. Awake keeps the first instance across scene loads and destroys later copies, so static
 * code can reach prefabs through SPM. Each spawn coroutine first reads the minimal-particles
 * player preference and spawns nothing unless told to bypass it. A value of -999 marks a position
 * or scale argument as "keep the prefab's own value". The SpawnVFXInterface methods find a parent
 * transform and start SpawnVFX on this component, so callers need not be MonoBehaviours
 * themselves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SpriteManager : MonoBehaviour
{
	public delegate void MoveSpriteDoneCallback();
	/// <summary>
	/// Set in Awake by the first SpriteManager to wake; SpawnArtifactVFX reads prefabs through it,
	/// so it must be assigned before that coroutine runs.
	/// </summary>
	public static SpriteManager SPM;
	/// <summary>
	/// Instantiated by SpawnArtifactVFX, which writes the icon into its SpriteRenderer, so the
	/// prefab needs that component on its root.
	/// </summary>
	public GameObject artifactVFXPrefab;
	public Material SpirteDiffuse;

	/// <summary>
	/// Header attributes only group the prefab fields in the Unity inspector; the fields are filled
	/// in the editor and read by callers or by getHITVFXPrefabByDamageElement.
	/// </summary>
	[Header("UI VFX")]
	public GameObject VFX_UI_HAVEN_DOOR_SHOWN;
	public GameObject VFX_HEALER_CASTING;
	public GameObject VFX_HEALER_CAST_FINISH;
	[Header("Buff VFX")]
	[Header("Debuff VFX")]
	public GameObject VFX_TAUNT;
	public GameObject VFX_TAUNTED;
	public GameObject VFX_FEARED;
	public GameObject VFX_FEAR_BLAST;
	public GameObject VFX_BLACK_SPHERE;
	public GameObject VFX_BLACK_SPHERE_EXPLOSION;
	[Header("Heal VFX")]
	public GameObject VFX_COMMON_GAS_IMPACT_HEAL;
	[Header("Physical VFX")]
	[Header("Fire VFX")]
	public GameObject HIT_FIRE_VFX_PREFAB;
	public GameObject VFX_COMMON_CHARACTER_TORCHFIRE_RED;
	public GameObject VFX_COMMON_CHARACTER_FIRE_MAGMA_IMPACT;
	public GameObject VFX_COMMON_HEAVY_IMPACT_FIRE;
	public GameObject VFX_COMMON_HEAVY_IMPACT_POISON;
	public GameObject VFX_COMMON_FIRE_IMPACT_SPARK;
	public GameObject VFX_COMMON_FIRE_IMPACT_SPIKE;
	public GameObject VFX_COMMON_FIRE_IMPACT_SPIKE_MULTI;
	public GameObject VFX_COMMON_IMPACT_HIT_EXPLOSION_FIRE;
	public GameObject VFX_COMMON_FIRE_IMPACT;
	public GameObject VFX_COMMON_DEBUFF_FIRE;
	public GameObject VFX_COMMON_IMPACT_SLASH_FIRE;
	public GameObject VFX_COMMON_IMPACT_FIRE_CIRCLE;
	[Header("Ice VFX")]
	public GameObject HIT_ICE_VFX_PREFAB;
	public GameObject VFX_COMMON_BUFF_CHARGE_ICE;
	public GameObject VFX_COMMON_IMPACT_HIT_EXPLOSION_ICE;
	public GameObject VFX_COMMON_IMPACT_SLASH_ICE;
	public GameObject VFX_COMMON_SMALL_IMPACT_ICE;
	public GameObject VFX_COMMON_HEAVY_IMPACT_ICE;
	public GameObject VFX_COMMON_ICE_IMPACT;
	public GameObject VFX_COMMON_IMPACT_ICE_CIRCLE;
	[Header("Lightning VFX")]
	public GameObject HIT_LIGHTNING_VFX_PREFAB;
	public GameObject VFX_COMMON_SMALL_IMPACT_LIGHTNING;
	public GameObject VFX_COMMON_CHARACTER_IMPACT_LIGHTNING_PURPLE;
	public GameObject VFX_COMMON_CHARACTER_IMPACT_LIGHTNING;
	public GameObject VFX_COMMON_IMPACT_HIT_EXPLOSION_LIGHTNING;
	public GameObject VFX_COMMON_ENEMY_IMPACT_LIGHTNING_YELLOW;
	public GameObject VFX_COMMON_IMPACT_SLASH_LIGHTNING;
	public GameObject VFX_CHARACTER_LIGHTNING_CHARGE_ICE;
	public GameObject VFX_COMMON_IMPACT_LIGHTNING_CIRCLE;
	[Header("Nemesis VFX")]
	public GameObject VFX_COMMON_HEAVY_IMPACT_NEMESIS;
	public GameObject VFX_COMMON_GAS_IMPACT_NEMESIS;
	public GameObject VFX_COMMON_DEBUFF_DARK_MIST;
	public GameObject VFX_COMMON_CHARACTER_POISON_PURPLE_CIRCLE;
	[Header("Enemy Shield VFX")]
	public GameObject VFX_COMMON_ENEMY_SHIELD_FLAKE_RED;
	public GameObject VFX_COMMON_ENEMY_SHIELD_BLUE;
	public GameObject VFX_COMMON_ENEMY_SHIELD_RED;
	[Header("Skill VFX")]
	public GameObject VFX_SPIRIT_RITUAL_ONGOING;
	public GameObject VFX_SPIRIT_RITUAL_END;
	public Material BlockMaterial;
	public GameObject V3_BLOCK_VFX_PREFAB;
	public GameObject V3_HEALER_ATTACK_VFX_PREFAB;
	public GameObject V3_RANGER_ATTACK_VFX_PREFAB;

	public GameObject VFX_SPIRT_ORB;
	public GameObject HIT_PHYSICAL_VFX_PREFAB;
	public GameObject HIT_NEMESIS_VFX_PREFAB;
	public GameObject UI_LEVELUP_VFX_PREFAB;
	public GameObject UI_DOOR_OPEN_SMOKE;
	public GameObject VFX_UPGRADE_ITEM_ICON;
	public GameObject VFX_UPGRADE;
    public GameObject VFX_CURSED_UPGRADE;
    public GameObject VFX_MUTATE;
    public GameObject VFX_AUGMENT;

    public GameObject VFX_DICE_PURCHASE_GREEN;
    public GameObject VFX_DICE_PURCHASE_BLUE;
    public GameObject VFX_DICE_PURCHASE_PURPLE;
    public GameObject VFX_DICE_PURCHASE_ORGANGE;

    public GameObject VFX_CHARACTER_VOODOO_MAGIC;
    public GameObject VFX_CHARACTER_MIST_RED;
    public GameObject VFX_CHARACTER_MIST_PURPLE;
    public GameObject VFX_CHARACTER_MIST_GREEN;
    public GameObject VFX_CHARACTER_MIST_YELLOW;
    public GameObject VFX_CHARACTER_MIST_BLUE;
    public GameObject VFX_CHARACTER_POISON_PURPLE;
    public GameObject VFX_CHARACTER_POISON_GREEN;

    public GameObject VFX_COMMON_LEAF_EXPLOSION;
    public GameObject VFX_COMMON_CHARACTER_CLOUD_GREEN;
    public GameObject VFX_CHARACTER_SKULL_PURPLE;
	public GameObject VFX_COMMON_DEBUFF_VIRUS_BLUE;
    public GameObject VFX_COMMON_DEBUFF_VIRUS_GREEN;
    public GameObject VFX_COMMON_DEBUFF_SILENCE;
    public GameObject VFX_COMMON_DEBUFF_DANGER_HEAL_RED;
    public GameObject VFX_COMMON_DEBUFF_DANGER;
    public GameObject VFX_COMMON_DEBUFF_DANGER_GREEN;
    public GameObject VFX_COMMON_DEBUFF_DANGER_BROWN;
    public GameObject VFX_COMMON_DEBUFF_CLAW_YELLOW;
    public GameObject VFX_COMMON_DEBUFF_SLEEP;
    public GameObject VFX_COMMON_DEBUFF_SOUL_FLOATY;
    public GameObject VFX_COMMON_CHARACTER_DEBUFF_SOUL_FLOATY_GREY;
    public GameObject VFX_COMMON_DEBUFF_SPIN_PURPLE;
    public GameObject VFX_COMMON_CHARACTER_POISON_MAGMA_HINT;
    public GameObject VFX_COMMON_CHARACTER_POISON_MAGMA_IMPACT;
    public GameObject VFX_COMMON_CHARACTER_ACID_IMPACT;
    public GameObject VFX_COMMON_DEBUFF_DOWNWARD_CIRCLE;
    public GameObject VFX_COMMON_DEBUFF_DOWNWARD_CIRCLE_GREY;
    public GameObject VFX_COMMON_DEBUFF_DOWNWARD_CIRCLE_PURPLE;
    public GameObject VFX_COMMON_DEBUFF_DOWNWARD_CIRCLE_BLUE;
    public GameObject VFX_COMMON_DEBUFF_DOWNWARD_SPIKE_BLUE;
    public GameObject VFX_COMMON_DEBUFF_DOWNWARD_SPIKE_PURPLE;
    public GameObject VFX_COMMON_DEBUFF_DOWNWARD_SPIKE_RED;
    public GameObject VFX_COMMON_DEBUFF_DOWNWARD_SPIKE_GREEN;
    public GameObject VFX_COMMON_DEBUFF_DOWNWARD_STAR_GREEN;
    public GameObject VFX_COMMON_DEBUFF_DOWNWARD_STAR_PURPLE;
    public GameObject VFX_COMMON_DEBUFF_DOWNWARD_LINES_PURPLE;
    public GameObject VFX_COMMON_DEBUFF_SPINNING_CIRCLE_PURPLE;
    public GameObject VFX_COMMON_DEBUFF_SPINNING_CIRCLE_BLUE;
    public GameObject VFX_COMMON_DEBUFF_SPINNING_CIRCLE_YELLOW;
    public GameObject VFX_COMMON_DEBUFF_UPWARD_STAR_GREEN;
    public GameObject VFX_COMMON_DEBUFF_DISRUPTIVE_FORCE;
    public GameObject VFX_COMMON_DEBUFF_DISRUPTIVE_FORCE_BURST_RED;
    public GameObject VFX_COMMON_DEBUFF_DISRUPTIVE_FORCE_BURST_PURPLE;
    public GameObject VFX_COMMON_BUFF_SHIELD;
    public GameObject VFX_COMMON_BUFF_SHIELD_BLUE;
    public GameObject VFX_COMMON_BUFF_SHIELD_RED;
    public GameObject VFX_COMMON_BUFF_HAND_RED;
    public GameObject VFX_COMMON_BUFF_HAND_BLUE;
    public GameObject VFX_COMMON_BUFF_HAND_YELLOW;
    public GameObject VFX_COMMON_BUFF_LIFE_GREEN;
    public GameObject VFX_COMMON_BUFF_LIFE_RED;
    public GameObject VFX_COMMON_CHARACTER_BUFF_SHIELD_SPINNING;
    public GameObject VFX_COMMON_CHARACTER_IMPACT_PUNCH_RED;
    public GameObject VFX_COMMON_CHARACTER_IMPACT_EARTH_SPIKE;
    public GameObject VFX_COMMON_CHARACTER_IMPACT_EARTH_SPIKE_PURPLE;
    public GameObject VFX_COMMON_CHARACTER_DEBUFF_BUBBLE_DOT_BLUE;
    public GameObject VFX_COMMON_CHARACTER_DEBUFF_SWIRL_PURPLE;
    public GameObject VFX_COMMON_CHARACTER_DEBUFF_SWIRL_BLUE;
    public GameObject VFX_COMMON_CHARACTER_DEBUFF_SWIRL_RED;
    public GameObject VFX_COMMON_CHARACTER_POISIONCLOUD_BLUE;
    public GameObject VFX_COMMON_CHARACTER_SKULLCLOUD_PURPLE;
    public GameObject VFX_COMMON_CHARACTER_HEAL_PURPLE_BURST;
    public GameObject VFX_COMMON_CHARACTER_SPORE_GREEN;
    public GameObject VFX_COMMON_DEFENSE_YELLOW;
    public GameObject VFX_COMMON_BUFF_SWORD_RED;
    public GameObject VFX_COMMON_BUFF_SWORD_PURPLE;
    public GameObject VFX_COMMON_BUFF_PURPLE;
    public GameObject VFX_COMMON_BUFF_RED;
    public GameObject VFX_COMMON_BUFF_RED_SMALL;
    public GameObject VFX_COMMON_BUFF_BLUE;
    public GameObject VFX_COMMON_BUFF_BLUE_SMALL;
    public GameObject VFX_COMMON_EMPOWER_BROWN;
    public GameObject VFX_COMMON_EMPOWER_GREEN;
    public GameObject VFX_COMMON_EMPOWER_GREEN_SMALL;
    public GameObject VFX_COMMON_EMPOWER_YELLOW;
    public GameObject VFX_COMMON_EMPOWER_YELLOW_SMALL;
    public GameObject VFX_COMMON_EMPOWER_TEAL;

    public GameObject VFX_BOSS_HEAL;
    public GameObject VFX_COMMON_BOSS_BUFF_GREEN_CIRCLE;
    public GameObject VFX_COMMON_BOSS_HEAL_GREEN_SMALL;
    public GameObject VFX_COMMON_BOSS_HEAL_PURPLE_STAR;
    public GameObject VFX_COMMON_BOSS_HEAL_BLUE_STAR;
    public GameObject VFX_COMMON_BOSS_HEAL_GREEN_STAR;

    public GameObject VFX_COMMON_BLEED;
    public GameObject VFX_COMMON_BLEED_TICK;
    public GameObject VFX_COMMON_LEECH_IMPACT;
    public GameObject VFX_COMMON_PHYSICAL_IMPACT;
    public GameObject VFX_COMMON_PHYSICAL_IMPACT_SLASH;
    public GameObject VFX_COMMON_YELLOW_IMPACT;
    public GameObject VFX_COMMON_SLASH_YELLOW_TWO;
    public GameObject VFX_COMMON_IMPACT_HIT_EXPLOSION_NEMESIS;
    public GameObject VFX_COMMON_ENEMY_IMPACT_CIRCLE_GREEN;
    public GameObject VFX_COMMON_ENEMY_IMPACT_PUNCH_BLUE;

    public GameObject VFX_COMMON_ENEMY_HEAL_GREEN_BURST;
    public GameObject VFX_COMMON_ENEMY_HEAL_RED_BURST;
    public GameObject VFX_COMMON_ENEMY_HEAL_PURPLE_BURST;
    public GameObject VFX_COMMON_ENEMY_MIST_GREEN;
    public GameObject VFX_COMMON_ENEMY_MIST_PURPLE;
    public GameObject VFX_COMMON_ENEMY_MIST_RED;
    public GameObject VFX_COMMON_ENEMY_TYPHOON;
    public GameObject VFX_COMMON_RED_SKULL_IMPACT;
    public GameObject VFX_COMMON_NEM_IMPACT;
    public GameObject VFX_COMMON_LIFE_IMPACT;
    public GameObject VFX_COMMON_NEM_IMPACT_SMALL;
    public GameObject VFX_COMMON_FROZEN;
    public GameObject VFX_COMMON_SOUL_BLUE;
    public GameObject VFX_COMMON_WATER_BUBBLE;
    public GameObject VFX_COMMON_HEAVY_IMPACT_RED;
    public GameObject VFX_COMMON_HEAVY_IMPACT_TEAL;
    public GameObject VFX_COMMON_IMPACT_SLASH_NEMESIS;
    public GameObject VFX_COMMON_IMPACT_SLASH_POISON;

    public GameObject VFX_COMMON_SCRATCH;
    public GameObject VFX_COMMON_VOLKAN_CHAMPION_VFX_WHITE;
    public GameObject VFX_COMMON_VOLKAN_CHAMPION_VFX_PURPLE;
    public GameObject VFX_COMMON_ROOM_MIST_GREEN;
    public GameObject VFX_COMMON_ROOM_MIST_PURPLE;

    public GameObject VFX_OTHER_DREAM_CIRCLE_ENTER;
    public GameObject VFX_OTHER_REALITY_CIRCLE_ENTER;

    // Potion Open
    public GameObject VFX_CURSED_POTION_OPEN;
    public GameObject VFX_CURSED_POTION_OPEN_DOOR;

    /// <summary>
    /// Awake runs before any Start, so the singleton is settled before other scripts' Start methods
    /// can read SPM.
    /// </summary>
    private void Awake()
	{
		MakeThisTheOnlyGameManager();
	}

	/// <summary>
	/// The first instance is marked DontDestroyOnLoad and becomes SPM; any later instance, for
	/// example one in a reloaded scene, destroys its whole GameObject so one set of prefabs is
	/// kept. The SPM != this check leaves the persistent instance untouched if it is the one being
	/// checked.
	/// </summary>
	private void MakeThisTheOnlyGameManager()
	{
		if (SPM == null)
		{
			DontDestroyOnLoad(gameObject);
			SPM = this;
		}
		else
		{
			if (SPM != this)
			{
				Destroy(gameObject);
			}
		}
	}

	private void Update()
    {
    }

	/// <summary>
	/// Picks the hit prefab for an element: Fire, Ice, Lightning and Nemesis each have their own
	/// prefab, and every other element falls through to HIT_PHYSICAL_VFX_PREFAB. The result is null
	/// if the matching field was not assigned in the inspector.
	/// </summary>
	public GameObject getHITVFXPrefabByDamageElement(DamageData.DamageElement element)
	{
		if(element == DamageData.DamageElement.Fire)
		{
			return HIT_FIRE_VFX_PREFAB;
		}
		else if(element == DamageData.DamageElement.Ice)
		{
			return HIT_ICE_VFX_PREFAB;
		}
		else if(element == DamageData.DamageElement.Lightning)
		{
			return HIT_LIGHTNING_VFX_PREFAB;
		}
		else if(element == DamageData.DamageElement.Nemesis)
		{
			return HIT_NEMESIS_VFX_PREFAB;
		}
		return HIT_PHYSICAL_VFX_PREFAB;
	}

    /// <summary>
    /// Fires a trigger and sets a bool of the same name on the sprite's Animator, so the sprite
    /// needs an Animator whose parameters use that name. The bool is cleared when the move ends and
    /// "idle_1" is triggered. With islocalPos, both the captured start and toPosition are in local
    /// space. A duration of zero or less skips the loop, so the sprite does not move.
    /// </summary>
    public static IEnumerator MoveSpirteTo(GameObject sprite, Vector3 toPosition, float duration, string animationString, bool islocalPos = false)
    {
        sprite.GetComponent<Animator>().SetTrigger(animationString);
        sprite.GetComponent<Animator>().SetBool(animationString, true);

        float counter = 0f;

        Vector3 startPos = sprite.transform.position;
        if(islocalPos)
        {
            startPos = sprite.transform.localPosition;
        }

        while (counter < duration)
        {
            // Lerp clamps t to 1, so overshooting on the last frame still lands exactly on the
            // target: with duration 0.5 and 0.2-second frames, t goes 0.4, 0.8, then 1.2, which is
            // clamped to 1.
            counter += Time.deltaTime;
            if(islocalPos)
            {
                sprite.transform.localPosition = Vector3.Lerp(startPos, toPosition, counter / duration);

            }
            else
            {
                sprite.transform.position = Vector3.Lerp(startPos, toPosition, counter / duration);
            }
            yield return null;
        }
        sprite.GetComponent<Animator>().SetBool(animationString, false);
        sprite.GetComponent<Animator>().SetTrigger("idle_1");
    }

    /// <summary>
    /// Runs an animation for the duration and moves only along x. y and z are re-read every frame,
    /// so other code may change them during the move. An x of 0 means "do not move", so world x = 0
    /// cannot be a target. The end animation is triggered once the bool is cleared.
    /// </summary>
    public static IEnumerator MoveSprite(GameObject sprite, float duration, string animationString, string endAnimationString, float x = 0f)
    {

        sprite.GetComponent<Animator>().SetTrigger(animationString);
        sprite.GetComponent<Animator>().SetBool(animationString, true);

        float counter = 0f;

        Vector3 startPos = sprite.transform.position;
        
        while (counter < duration)
        {
            counter += Time.deltaTime;
            if (x != 0f)
            {
                sprite.transform.position = new Vector3(
                    Mathf.Lerp(startPos.x, x, counter / duration), 
                    sprite.transform.position.y,
                    sprite.transform.position.z);
            }
            yield return null;
        }
        sprite.GetComponent<Animator>().SetBool(animationString, false);
        sprite.GetComponent<Animator>().SetTrigger(endAnimationString);
    }

    /// <summary>
    /// Spawns a prefab under parent and optionally destroys it after duration seconds. It must be
    /// started with StartCoroutine. The steps run in this order: instantiate, override the
    /// material, register with the effect, override position and scale, parent, then reparent.
    /// Overrides are applied while the object is still unparented. With worldPosstays false, those
    /// values then become its local position and scale under parent.
    /// </summary>
    public static IEnumerator SpawnVFX(Transform parent, GameObject VFXPrefab, float duration = -1, 
		EffectData effect = null,
		float positionOverrideX = -999, float positionOverrideY = -999, Material materialOverride = null,
		bool byPassMINIMAL_PARTICLEOption = false,
		float scaleOverrideX = -999, float scaleOverrideY = -999, float scaleOverrideZ = -999,
		bool worldPosstays = false,
		Transform finalParent = null)
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so particles stay enabled until the
        // option is saved as 1.
        bool isDisabled = PlayerPrefs.GetInt(OtherGameDataController.MINIMAL_PARTICLES) == 1;

        // A null parent or the minimal-particles option ends the coroutine before anything is
        // instantiated, so the effect's VFXs list gets nothing in that case.
        if (parent == null || (isDisabled && byPassMINIMAL_PARTICLEOption == false)) { yield break; }

        GameObject VFX = Instantiate(VFXPrefab);

        if(materialOverride != null)
        {
            // Needs a ParticleSystemRenderer on the prefab's root object; child renderers keep
            // their own materials.
            VFX.gameObject.GetComponent<ParticleSystemRenderer>().material = materialOverride;
        }

		if(effect != null)
        {
			// Registering the instance lets the effect's owner reach it later, which matters when
			// no duration is given and nothing here destroys it.
			effect.VFXs.Add(VFX);
		}

        if (positionOverrideX != -999)
        {
            // Overriding x keeps the prefab's y but forces z to 0; overriding y likewise keeps x
            // and forces z to 0. Example: a prefab at (0, 2, 3) with positionOverrideX 1.5 becomes
            // (1.5, 2, 0). After parenting with worldPosstays false, that becomes its local
            // offset.
            VFX.transform.position = new Vector3(positionOverrideX, VFX.transform.position.y, 0);
        }

        if (positionOverrideY != -999)
        {
            VFX.transform.position = new Vector3(VFX.transform.position.x, positionOverrideY, 0);
        }
        // Each axis is overridden on its own, so passing only scaleOverrideX = 2 on a prefab
        // scaled (1, 1, 1) gives (2, 1, 1).
        Vector3 scale = new Vector3(scaleOverrideX != -999? scaleOverrideX : VFX.transform.localScale.x,
			scaleOverrideY != -999? scaleOverrideY : VFX.transform.localScale.y,
			scaleOverrideZ != -999? scaleOverrideZ : VFX.transform.localScale.z);
        VFX.transform.localScale = scale;
        VFX.transform.SetParent(parent, worldPosstays);
        if (finalParent != null)
        {
            // Reparenting with worldPositionStays true keeps the placement computed under parent
            // while moving the object into finalParent's hierarchy.
            VFX.transform.SetParent(finalParent, true);
        }

        // Only a positive duration schedules destruction; the default -1 or a value of 0 leaves
        // the instance alive for the effect or caller to remove. Because a coroutine stops when
        // the object running it is destroyed, the timed Destroy depends on that object surviving.
        if (duration > 0 && duration != -1)
        {
            yield return new WaitForSeconds(duration);
            Destroy(VFX);
        }
    }

    /// <summary>
    /// Like SpawnVFX, but it always uses SPM's artifact prefab and shows the given icon. Setting
    /// either override writes both coordinates with z 0 before parenting with false, so they act as
    /// a local position under parent.
    /// </summary>
    public static IEnumerator SpawnArtifactVFX(Transform parent, Sprite icon, float duration, EffectData effect = null, float positionOverrideX = -999, float positionOverrideY = -999, bool byPassMINIMAL_PARTICLEOption = false)
    {
        bool isDisabled = PlayerPrefs.GetInt(OtherGameDataController.MINIMAL_PARTICLES) == 1;

        if (parent == null || (isDisabled && byPassMINIMAL_PARTICLEOption == false)) { yield break; }

        GameObject VFX = Instantiate(SPM.artifactVFXPrefab);
        VFX.GetComponent<SpriteRenderer>().sprite = icon;

        if (effect != null)
        {
            effect.VFXs.Add(VFX);
        }

        if (positionOverrideX != -999 || positionOverrideY != -999)
        {
            VFX.transform.position = new Vector3(positionOverrideX, positionOverrideY, 0);
        }
        VFX.transform.SetParent(parent, false);

        if (duration > 0)
        {
            yield return new WaitForSeconds(duration);
            Destroy(VFX);
        }
    }

    /// <summary>
    /// Resolves a parent for a character and starts SpawnVFX on this persistent component, so the
    /// timed destroy is not cut short when the caller goes away. Material override and particle
    /// bypass are always off here.
    /// </summary>
    public void SpawnVFXInterface(Character character, GameObject VFXPrefab, float duration = -1, 
		EffectData effect = null,
		float positionOverrideX = -999, float positionOverrideY = -999,
		float scaleOverrideX = -999, float scaleOverrideY = -999, float scaleOverrideZ = -999)
    {
        Transform parent = null;
        if (character == null)
        {
            // With no character, scans the active scene's root objects for one named
            // "BattleManager" and uses its Healer's model. If none is found, parent stays null and
            // nothing spawns.
            Scene scene = SceneManager.GetActiveScene();
            GameObject[] rootObjects = scene.GetRootGameObjects();

            foreach (GameObject gameObject in rootObjects)
            {
                if (gameObject.name == "BattleManager")
                {
                    // Every root named "BattleManager" is visited without breaking, so the last
                    // matching root wins.
                    parent = gameObject.GetComponent<BattleManager>().Healer.characterModel.transform;
                }
            }
        }
        else
        {
            parent = character.characterModel.transform;
            if (!character.isEnemy)
            {
                // Non-enemy characters attach effects to a child named "ParticleContainer".
                // Transform.Find returns null if it is missing, which makes the method return
                // below without spawning.
                parent = character.characterModel.transform.Find("ParticleContainer");
            }

        }
        if (parent == null) { return; }

        StartCoroutine(SpriteManager.SpawnVFX(parent, VFXPrefab, duration, effect, positionOverrideX, positionOverrideY, null, false,
			scaleOverrideX, scaleOverrideY, scaleOverrideZ));
    }

    /// <summary>
    /// Passes an explicit transform straight to SpawnVFX. This overload allows bypassing the
    /// minimal-particles option but never sets a material, world-position parenting or finalParent.
    /// </summary>
    public void SpawnVFXInterface(Transform transform, GameObject VFXPrefab, float duration = -1, 
		EffectData effect = null,
		float positionOverrideX = -999, float positionOverrideY = -999,
		float scaleOverrideX = -999, float scaleOverrideY = -999, float scaleOverrideZ = -999,
		bool byPassMINIMAL_PARTICLEOption = false)
    {
        StartCoroutine(SpriteManager.SpawnVFX(transform, VFXPrefab, duration, effect, positionOverrideX, positionOverrideY, null, byPassMINIMAL_PARTICLEOption, 
			scaleOverrideX, scaleOverrideY, scaleOverrideZ));
    }

    /// <summary>
    /// Unlike SpawnVFX, this parents first and sets position afterwards. Assigning
    /// transform.position after parenting is in world space, so the overrides are world coordinates
    /// with z 0 rather than local offsets. A negative duration keeps the instance, while 0 still
    /// destroys it after a zero-second wait.
    /// </summary>
    public static IEnumerator SpawnVFXPosFirst(Transform parent, GameObject VFXPrefab, float duration = -1, EffectData effect = null, float positionOverrideX = -999, float positionOverrideY = -999,
		 bool byPassMINIMAL_PARTICLEOption = false)
    {
        bool isDisabled = PlayerPrefs.GetInt(OtherGameDataController.MINIMAL_PARTICLES) == 1;

        if (parent == null || (isDisabled && byPassMINIMAL_PARTICLEOption == false)) { yield break; }
        GameObject VFX = Instantiate(VFXPrefab);
		if(effect != null)
        {
			effect.VFXs.Add(VFX);
		}
        VFX.transform.SetParent(parent, false);

        if (positionOverrideX != -999 || positionOverrideY != -999)
        {
            VFX.transform.position = new Vector3(positionOverrideX, positionOverrideY, 0);
        }

        if (duration < 0) { yield break; }
        yield return new WaitForSeconds(duration);
        Destroy(VFX);
    }

    /// <summary>
    /// Spawns a UI object whose Image shows the given icon; the prefab needs an Image component. It
    /// is not registered with any effect and never destroyed here, so its owner or the prefab
    /// itself must remove it.
    /// </summary>
    public static IEnumerator SpawnItemupgradeIconPosFirst(Transform parent, GameObject VFXPrefab, Sprite Icon, float positionOverrideX = -999, float positionOverrideY = -999,
        bool byPassMINIMAL_PARTICLEOption = false)
    {
        bool isDisabled = PlayerPrefs.GetInt(OtherGameDataController.MINIMAL_PARTICLES) == 1;

        if (parent == null || (isDisabled && byPassMINIMAL_PARTICLEOption == false)) { yield break; }
        var VFX = Instantiate(VFXPrefab);
        VFX.GetComponent<Image>().sprite = Icon;
        VFX.transform.SetParent(parent, false);
        // Runs after parenting, so any override places the icon at world coordinates with z 0, as
        // in SpawnVFXPosFirst.
        if (positionOverrideX != -999 || positionOverrideY != -999)
        {
            VFX.transform.position = new Vector3(positionOverrideX, positionOverrideY, 0);
        }
    }

	/// <summary>
	/// Adds 100 to the sortingOrder of every SpriteRenderer in the model, the root included. The
	/// true argument also includes inactive children, so sprites enabled later keep the raised
	/// order. The change stacks, so calling it twice on one model raises orders by 200.
	/// </summary>
	public static void increaseAllBossSpriteSortOrder(GameObject bossModel, Boss boss)
	{
		GameObject adutanBossModel = bossModel;
		Transform[] ts = adutanBossModel.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < ts.Length; i++)
		{
			if(ts[i].GetComponent<SpriteRenderer>() != null)
			{
				SpriteRenderer sp = ts[i].GetComponent<SpriteRenderer>();
				sp.sortingOrder += 100;
			}
		}
	}

	/// <summary>
	/// Makes every SpriteRenderer in the model, inactive ones included, draw only where a
	/// SpriteMask covers it; sprites outside any mask disappear.
	/// </summary>
	public static void setOnlyVisibleInSpriteMask(GameObject bossModel)
	{
		Transform[] ts = bossModel.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < ts.Length; i++)
		{
			if(ts[i].GetComponent<SpriteRenderer>() != null)
			{
				ts[i].GetComponent<SpriteRenderer>().maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
			}
		}
	}

    /// <summary>
    /// Resources.Load takes a path relative to a Resources folder with no file extension, and
    /// returns null when no Sprite is found there.
    /// </summary>
    static public Sprite loadSpriteFromResource(string path)
    {
        return Resources.Load<Sprite>(path);
    }
}
