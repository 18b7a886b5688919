using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A ground zone. The trigger collider on the zone's object tells it which characters walk in and
/// out (OnCharacterEnter / OnCharacterExit). Unless isPernament, the zone lasts duration seconds,
/// then calls OnPreExpireDestroy and is destroyed. Characters still inside when the zone goes away
/// (expiry, remove() or destruction) get OnCharacterExit first.
/// </summary>
public class TriggerZone : MonoBehaviour
{
    [Header("TriggerZone variables")]
    public BattleManager battleManager;
    public Character caster;
    public Skill skill;
    public float duration = 10f;
    public bool isPernament;

    protected List<Character> charactersInside = new List<Character>();
    protected float currentDuration;
    private bool isExpired;

    public virtual void Awake()
    {
        // The battle manager is the scene root named BattleManager, as the other battle objects
        // find it.
        foreach (GameObject rootObject in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            if (rootObject.name == "BattleManager" && rootObject.GetComponent<BattleManager>() != null)
            {
                battleManager = rootObject.GetComponent<BattleManager>();
            }
        }
    }

    public virtual void Update()
    {
        if (isPernament || isExpired)
        {
            return;
        }

        currentDuration += Time.deltaTime;
        if (currentDuration >= duration)
        {
            isExpired = true;
            OnPreExpireDestroy();
            remove();
        }
    }

    /// <summary>
    /// Takes the zone away now: every character inside leaves it, then the object is destroyed.
    /// </summary>
    public void remove()
    {
        exitAllCharacters();
        Destroy(gameObject);
    }

    public virtual void OnCharacterEnter(Character enteredCharacter)
    {
    }

    public virtual void OnCharacterExit(Character exitedCharacter)
    {
    }

    public virtual void OnPreExpireDestroy()
    {
    }

    private void OnTriggerEnter2D(Collider2D hitItem)
    {
        Character character = getCharacter(hitItem);
        if (character != null && !charactersInside.Contains(character))
        {
            charactersInside.Add(character);
            OnCharacterEnter(character);
        }
    }

    private void OnTriggerExit2D(Collider2D hitItem)
    {
        Character character = getCharacter(hitItem);
        if (character != null && charactersInside.Remove(character))
        {
            OnCharacterExit(character);
        }
    }

    private void OnDestroy()
    {
        exitAllCharacters();
    }

    private void exitAllCharacters()
    {
        List<Character> leaving = new List<Character>(charactersInside);
        charactersInside.Clear();
        foreach (Character character in leaving)
        {
            if (character != null)
            {
                OnCharacterExit(character);
            }
        }
    }

    private static Character getCharacter(Collider2D hitItem)
    {
        CharacterManager charManager = hitItem.GetComponent<CharacterManager>();
        if (charManager != null && charManager.attachedCharacter != null)
        {
            return charManager.attachedCharacter;
        }
        return null;
    }
}
