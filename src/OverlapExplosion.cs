using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A blast placed on the field. detonate() plays onExplodeVFX and onExplodeSFX, finds the
/// characters within the skill's area-of-effect radius of the blast once, hands them to
/// OnCharactersHit (by default OnCharacterHit for each), and destroys the blast.
/// </summary>
public class OverlapExplosion : MonoBehaviour
{
    [Header("OverlapExplosion variables")]
    public BattleManager battleManager;
    public Character caster;
    public Skill skill;
    public GameObject onExplodeVFX;
    public string onExplodeSFX = string.Empty;

    public virtual void Awake()
    {
        foreach (GameObject rootObject in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            if (rootObject.name == "BattleManager" && rootObject.GetComponent<BattleManager>() != null)
            {
                battleManager = rootObject.GetComponent<BattleManager>();
            }
        }
    }

    public virtual void detonate()
    {
        if (onExplodeVFX != null)
        {
            GameObject vfx = Instantiate(onExplodeVFX, transform.parent);
            vfx.transform.position = transform.position;
        }
        if (!string.IsNullOrEmpty(onExplodeSFX))
        {
            AudioManager.PlayOneShotAudio(onExplodeSFX);
        }

        // The radius is local to the blast, so it is scaled to world units like the collider
        // radii of the other battle objects.
        float radius = getRadius() * transform.lossyScale.y;
        List<Character> hitCharacters = new List<Character>();
        foreach (Collider2D hit in Physics2D.OverlapCircleAll(transform.position, radius))
        {
            CharacterManager charManager = hit.GetComponent<CharacterManager>();
            if (charManager != null && charManager.attachedCharacter != null && !hitCharacters.Contains(charManager.attachedCharacter))
            {
                hitCharacters.Add(charManager.attachedCharacter);
            }
        }

        OnCharactersHit(hitCharacters);

        Destroy(gameObject);
    }

    protected virtual float getRadius()
    {
        return skill.getAoeRadius();
    }

    public virtual void OnCharactersHit(List<Character> hitCharacters)
    {
        foreach (Character hitCharacter in hitCharacters)
        {
            OnCharacterHit(hitCharacter);
        }
    }

    public virtual void OnCharacterHit(Character hitCharacter)
    {
    }
}
