using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the emote art: the quest bubbles shown over quest givers (prefabs) and the icons a
/// character shows over its head. Kept across scenes; the first instance stays.
/// </summary>
public class EmotesManager : MonoBehaviour
{
    public static EmotesManager EMOM;

    public enum Emote
    {
        QUEST_START,
        QUEST_PENDING,
        QUEST_COMPLETE,
        BATTLE,
        NERVOUS,
        DEATH,
        FIRED_UP
    }

    [Header("Quest bubbles")]
    public GameObject QUEST_START_PREFAB;
    public GameObject QUEST_PENDING_PREFAB;
    public GameObject QUEST_COMPLETE_PREFAB;

    [Header("Character emotes")]
    public Sprite BATTLE_ICON;
    public Sprite NERVOUS_ICON;
    public Sprite DEATH_ICON;
    public Sprite FIRED_UP_ICON;
    public List<Sprite> IDLE_EMOTES = new List<Sprite>();
    public List<Sprite> SUCCESS_EMOTES = new List<Sprite>();

    void Awake()
    {
        MakeThisTheOnlyGameManager();
    }

    void MakeThisTheOnlyGameManager()
    {
        if (EMOM == null)
        {
            DontDestroyOnLoad(gameObject);
            EMOM = this;
        }
        else if (EMOM != this)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// The bubble prefab of a quest emote; other emotes have no prefab and give null.
    /// </summary>
    public static GameObject getEmotePrefabByKey(Emote emote)
    {
        switch (emote)
        {
            case Emote.QUEST_START:
                return EMOM.QUEST_START_PREFAB;
            case Emote.QUEST_PENDING:
                return EMOM.QUEST_PENDING_PREFAB;
            case Emote.QUEST_COMPLETE:
                return EMOM.QUEST_COMPLETE_PREFAB;
        }
        return null;
    }

    /// <summary>
    /// The icon of a character emote; quest emotes have no icon and give null.
    /// </summary>
    public static Sprite getEmoteIconbyKey(Emote emote)
    {
        switch (emote)
        {
            case Emote.BATTLE:
                return EMOM.BATTLE_ICON;
            case Emote.NERVOUS:
                return EMOM.NERVOUS_ICON;
            case Emote.DEATH:
                return EMOM.DEATH_ICON;
            case Emote.FIRED_UP:
                return EMOM.FIRED_UP_ICON;
        }
        return null;
    }
}
