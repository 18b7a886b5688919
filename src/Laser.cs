/*
 * Each frame, Update casts a rotated box along the beam, compares the characters found with
 * charactersInside, and fires exits before enters. It then advances the tick timer.
 * charactersInside is the state shared with subclasses, which react only through the three virtual
 * hooks. OnDestroy empties that list and reports every remaining character as leaving.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// A beam from rayStart to rayEnd, rayWidth wide. Each frame it finds the characters the beam
/// touches and calls OnCharacterEnter / OnCharacterExit as they come and go; every tickInterval
/// seconds it calls OnTick. Characters still in the beam when it is destroyed get OnCharacterExit.
/// </summary>
public class Laser : MonoBehaviour
{
    [Header("Laser variables")]
    public BattleManager battleManager;
    public Character caster;
    public Skill skill;
    public Transform rayStart;
    public Transform rayEnd;
    public float rayWidth = 0.5f;
    public float tickInterval = 1f;

    protected List<Character> charactersInside = new List<Character>();
    private float tickTimer;

    public virtual void Awake()
    {
        // Uses the root object named "BattleManager" that has a BattleManager; if several match,
        // the last one wins, and if none does, the Inspector value stays.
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
        List<Character> touched = getCharactersOnRay();

        // Loops over a copy because entries are removed from charactersInside inside the loop.
        foreach (Character character in new List<Character>(charactersInside))
        {
            if (!touched.Contains(character))
            {
                charactersInside.Remove(character);
                OnCharacterExit(character);
            }
        }
        foreach (Character character in touched)
        {
            if (!charactersInside.Contains(character))
            {
                charactersInside.Add(character);
                OnCharacterEnter(character);
            }
        }

        tickTimer += Time.deltaTime;
        if (tickTimer >= tickInterval)
        {
            // Subtracting keeps the overshoot: interval 1 and timer 1.3 leave 0.3, but a frame
            // spanning several intervals still ticks only once.
            tickTimer -= tickInterval;
            OnTick();
        }
    }

    public virtual void OnTick()
    {
    }

    public virtual void OnCharacterEnter(Character enteredCharacter)
    {
    }

    public virtual void OnCharacterExit(Character exitedCharacter)
    {
    }

    private List<Character> getCharactersOnRay()
    {
        List<Character> result = new List<Character>();
        Vector2 start = rayStart.position;
        Vector2 end = rayEnd.position;
        Vector2 along = end - start;
        // The box is centred at the midpoint, as long as the segment and turned to its angle:
        // start (0,0), end (0,4) gives centre (0,2), size (4, rayWidth), angle 90.
        float angle = Mathf.Atan2(along.y, along.x) * Mathf.Rad2Deg;

        // The beam is a box laid along the segment from start to end.
        foreach (Collider2D hit in Physics2D.OverlapBoxAll((start + end) / 2f, new Vector2(along.magnitude, rayWidth), angle))
        {
            CharacterManager charManager = hit.GetComponent<CharacterManager>();
            // A character with several colliders is added once.
            if (charManager != null && charManager.attachedCharacter != null && !result.Contains(charManager.attachedCharacter))
            {
                result.Add(charManager.attachedCharacter);
            }
        }
        return result;
    }

    private void OnDestroy()
    {
        // The list is copied and cleared before the exit calls, so the hooks see it empty; null
        // entries are skipped.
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
}
