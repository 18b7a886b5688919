/*
 * A trigger area that, while the healer stands in it, puts an elemental stat buff on every
 * character in the battle. Awake looks up the scene's BattleManager once, and the 2D trigger
 * callbacks use it to reach the current party. Entering starts the ring's spin and edge sparks,
 * plays a sound and adds the effect built by getRingOfElementEffect. Leaving stops the visuals and
 * removes that effect by its skill key. The element field decides whether the buff favours fire or
 * ice.
 */
using System.Collections.Generic;
using UnityEngine;
using static DamageData;
using UnityEngine.SceneManagement;
public class RingOfElement : MonoBehaviour
{
    public ParticleSystem ringParticle;
    public ParticleSystem edgeParticle;

    /// <summary>
    /// Stays null when no root object named BattleManager carries that component, and then both
    /// trigger handlers do nothing.
    /// </summary>
    BattleManager battleManager;
    public GameObject ringOfFlameRing;
    public GameObject ringOfFrostRing;

    public DamageElement element = DamageElement.Fire;

    void Awake()
    {
        Scene activeScene = SceneManager.GetActiveScene();
        GameObject[] sceneObjects = activeScene.GetRootGameObjects();
        foreach (GameObject sceneObject in sceneObjects)
        {
            // Only root objects are scanned and the loop does not stop at a match, so if several
            // qualify the last one wins.
            if (sceneObject.name == nameof(BattleManager) && sceneObject.GetComponent<BattleManager>() != null)
            {
                battleManager = sceneObject.GetComponent<BattleManager>();
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D hitItem)
    {
        CharacterManager hitCharacter = hitItem.GetComponent<CharacterManager>();

        if (hitCharacter != null && battleManager != null)
        {
            // Only the healer switches the ring on; other characters crossing it are ignored here.
            if (hitCharacter.attachedCharacter.characterType.Equals(OtherGameDataController.CharacterType.Healer))
            {
                // Unity particle modules are handles onto the live system, so setting enabled on
                // this local copy changes the ring itself.
                ParticleSystem.RotationOverLifetimeModule rotation = ringParticle.rotationOverLifetime;
                rotation.enabled = true;

                var startEdgeParticle = edgeParticle.emission;
                startEdgeParticle.enabled = true;

                AudioManager.PlayOneShotAudio((element == DamageElement.Ice) ? "SKILL_SMALL_WHOOSH_0" : "SKILL_SMALL_WHOOSH_1", -1f, false);

                foreach (Character character in battleManager.currentCharacters)
                {
                    character.AddOngoingEffect(getRingOfElementEffect(), false);
                }
            }
        }
    }

    private void OnTriggerExit2D(Collider2D hitItem)
    {
        CharacterManager hitCharacter = hitItem.GetComponent<CharacterManager>();

        if (hitCharacter != null && battleManager != null)
        {
            // The visuals stop for any character that leaves, while the buff below is removed only
            // when the leaving character is the healer.
            ParticleSystem.RotationOverLifetimeModule rotation = ringParticle.rotationOverLifetime;
            rotation.enabled = false;

            var startEdgeParticle = edgeParticle.emission;
            startEdgeParticle.enabled = false;

            if (hitCharacter.attachedCharacter.characterType.Equals(OtherGameDataController.CharacterType.Healer))
            {
                foreach (Character character in battleManager.currentCharacters)
                {
                    // A whole effect is built just to read its key, RING_OF_FLAME or RING_OF_FROST
                    // depending on element, which is the same key that was added on enter.
                    character.removeAllEffectByKey(getRingOfElementEffect().ParentSkill.Key, true);
                }
            }
        }
    }

    public EffectData getRingOfElementEffect()
    {
        string name = "Ring of Flame";
        string key = "RING_OF_FLAME";
        string resourcePath = "Image/Skills/RING_OF_FLAME";
        List<string> descriptionOverride;
        descriptionOverride = new List<string>{
           string.Format("[s]{0}", $"Fire damage taken massively increased"),
           string.Format("[s]{0}", $"Ice damage taken massively reduced")
       };
        GameObject effectVFX = this.ringOfFlameRing;
        // Fractions added to the damage-taken multipliers: a fire ring raises fire by 0.5 and
        // lowers ice by 0.75, and the ice branch swaps the two.
        float fireDmgIncrease = 0.5f;
        float iceDmgIncrease = -0.75f;
        if(element == DamageElement.Ice)
        {
            name = "Ring of Frost";
            key = "RING_OF_FROST";
            resourcePath = "Image/Skills/RING_OF_FROST";
            descriptionOverride = new List<string>{
               string.Format("[s]{0}", $"Ice damage taken massively increased"),
               string.Format("[s]{0}", $"Fire damage taken massively reduced")
           };
            fireDmgIncrease = -0.75f;
            iceDmgIncrease = 0.5f;
            effectVFX = this.ringOfFrostRing;
        }
        Skill newSkill = new Skill { 
            SkillName = name,
            Key = key,
            Icon = SpriteManager.loadSpriteFromResource(resourcePath)
        };
        EffectData result = UtilsManager.getGenericSkillEffect(newSkill, EffectData.EffectType.StatBuff, new Dictionary<string, System.Object> {
            { UtilsManager.OPT_EFF_ISPERMANENT, true},
            { UtilsManager.OPT_EFF_ISDISPELABLE, false},
            { UtilsManager.OPT_EFF_ISTACKABLE, false},
            {  UtilsManager.OPT_EFF_VFX_BEGIN, effectVFX}
        });
        result.descriptionOverride = descriptionOverride;

        // Both delegates capture the same two locals, so the end undoes the begin exactly: for
        // example FireDmgTaken 1.0 becomes 1.5 while active and returns to 1.0 afterwards.
        result.OnBeginEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
            character.FireDmgTaken += fireDmgIncrease;
            character.IceDmgTaken += iceDmgIncrease;
        };

        result.OnEndEffect += delegate (Character character, List<EnemyContainer> currentEnemies, List<Character> currentCharacters, BattleManager battleManagerInput, EffectData effect)
        {
            character.FireDmgTaken -= fireDmgIncrease;
            character.IceDmgTaken -= iceDmgIncrease;
        };

        return result;
    }
}
