/*
 * Drives a lightning ball that stays in place for a skill's duration and then detonates in an
 * area. In Awake it finds the scene's BattleManager and attaches a timed status effect to its own
 * StatusEffectsViewer. Update counts that effect's remaining time down each frame. The effect's
 * end handler starts detonateCO, which damages every non-healer character inside the area, plays
 * the impact feedback and destroys the ball a second later. OnEnable sizes and re-shows the
 * warning box, so that area is marked while the ball waits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BallLightning : MonoBehaviour
{
    /// <summary>
    /// Resolved once in Awake and handed to the damage call on detonation.
    /// </summary>
    BattleManager battleManager;
    public LayerMask characterLayer;
    public CircleCollider2D hitbox;
    public Character caster;
    public Skill skill;
    public WarningBox warningBox;
    public StatusEffectsViewer statusEffectsViewer;

    /// <summary>
    /// Ticks down the remaining time of every effect on this object's own viewer. That countdown,
    /// not a coroutine timer, is what eventually brings the ball to detonation.
    /// </summary>
    void Update()
    {
        foreach (EffectData ed in statusEffectsViewer.currentEffects)
        {
            ed.currentDuration -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Awake runs before OnEnable and before any script can set fields on a fresh instance. So
    /// skill and statusEffectsViewer must already be assigned on the object, because
    /// getBallLightningEffect reads skill.duration here.
    /// </summary>
    private void Awake()
    {
        // get battle manager just once and don't make it dynamic (keep this as is)
        UnityEngine.SceneManagement.Scene scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
        GameObject[] objectArray = scene.GetRootGameObjects();

        // The loop does not break, so if several root objects qualify, the last one found wins. If
        // none qualifies, battleManager stays null.
        for (int i = 0; i < objectArray.Length; i++)
        {
            if (objectArray[i].name == "BattleManager" && objectArray[i].GetComponent<BattleManager>() != null)
            {
                battleManager = objectArray[i].GetComponent<BattleManager>();
            }
        }

        statusEffectsViewer.addStatusEffect(getBallLightningEffect());
        AudioManager.PlayOneShotAudio("ENEMY_IMPACT_LIGHTNING_FOUR");
    }

    private void OnEnable()
    {
        // Turning the box off before turning it on makes its components go through their enable
        // path again, so they pick up the new radius.
        warningBox.gameObject.SetActive(false);

        // get the scale from the hitbox
        warningBox.radius = skill.getAoeRadius();
        warningBox.gameObject.SetActive(true);
    }

    /// <summary>
    /// The area check uses the same radius as the warning box, scaled by the object's world Y
    /// scale. For example, an AoE radius of 2 at a lossy scale of 1.5 checks a circle of radius 3.
    /// </summary>
    IEnumerator detonateCO()
    {
        warningBox.gameObject.SetActive(false);
        // Any collider in the circle is returned whatever its layer. Only entries with a
        // CharacterManager and an attached character are damaged below.
        Collider2D[] hitCharacters = Physics2D.OverlapCircleAll(transform.position, skill.getAoeRadius() * this.transform.lossyScale.y);

        // The impact effect is a child of this object, so destroying the ball also removes the
        // effect.
        GameObject iceVFX = Object.Instantiate(SpriteManager.SPM.VFX_COMMON_SMALL_IMPACT_LIGHTNING, this.transform);
        CameraManager.CamM.screenShakeVertiSmall(0.2f);
        AudioManager.PlayOneShotAudio("ENEMY_IMPACT_LIGHTNING_TWO", 0.8f);

        foreach (Collider2D col in hitCharacters)
        {
            CharacterManager charManager = col.GetComponent<CharacterManager>();
            // Healer-type characters are skipped entirely.
            if (charManager != null && charManager.attachedCharacter != null && charManager.attachedCharacter.characterType != OtherGameDataController.CharacterType.Healer)
            {
                // Each target is damaged separately with blocking and dodging switched off, so the
                // hit always lands.
                SkillDataController.BEHAVIOUR_damageTargetBasedOnDamage(this.caster, new List<Character>() { charManager.attachedCharacter }, this.skill, this.battleManager, new Dictionary<string, object>()
                {
                    { SkillDataController.OPT_DMG_ISBLOCKABLE, false },
                    { SkillDataController.OPT_DMG_ISDOGEABLE, false }

                });
            }
        }

        // The one-second wait lets the impact effect and sound play before the object is removed.
        yield return new WaitForSeconds(1f);

        Destroy(this.gameObject);
    }

    /// <summary>
    /// Builds a non-permanent, non-stacking effect whose duration copies the skill's duration. Its
    /// OnEndEffect handler is what triggers the detonation, so the timing of the blast depends
    /// entirely on when this effect ends.
    /// </summary>
    public EffectData getBallLightningEffect()
    {
        Skill baseSkill = new Skill
        {
            SkillName = "Ball Lightning",
            Key = "BALL_LIGHTNING",
            useImgResourcePath = true,
            duration = this.skill.duration
        };

        EffectData ed = UtilsManager.getGenericSkillEffect(baseSkill, EffectData.EffectType.None, new Dictionary<string, object>()
        {
            { UtilsManager.OPT_EFF_ISPERMANENT, false },
            { UtilsManager.OPT_EFF_TRACKSTACKSTGT, false },
            { UtilsManager.OPT_EFF_ISTACKABLE, false }
        });

        ed.OnEndEffect += (character, currentEnemies, currentCharacters, battleManager, effect) => {
            StartCoroutine(detonateCO());
        };

        return ed;
    }
}
