/*
 * Serializable data model for a depth run: Depth holds the run's tier, monster level, floor index
 * and floor cap, its floors, and the effects, artifacts and materials gathered so far. Each
 * DepthFloor keeps a chosen template and its spawned objects, and each DepthRoom carries one
 * room's type, state flags, rewards and costs. DepthRoom's constructor fills every list and effect
 * so callers can loop over them without null checks. isValid decides whether a room can still be
 * used by checking its flags and the player's owned materials.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Depth
{
    /// <summary>
    /// Index of the floor the player is on, used to pick an entry from floors.
    /// </summary>
    public int currentDepthFloor;
    public DepthRoom currentRoom;
    public int currentTier = 1;

    public int mosnterLevel = 70;

    public int maximumChaosTier = 1;
    /// <summary>
    /// Starting value only; generateNewDepthBase overwrites it with the tier's default cap.
    /// </summary>
    public int currentMaxDepthFloor = 5;

    public List<DepthFloor> floors = new List<DepthFloor>();
    public List<EffectData> currentEffects = new List<EffectData>();
    public List<Artifact> acquiredArtifacts = new List<Artifact>();
    public List<OtherGameDataController.MaterialAcquiredData> acquiredMaterials = new List<OtherGameDataController.MaterialAcquiredData>();
}

[System.Serializable]
public class DepthFloor
{
    public GameObject chosenTemplate;
    public List<SpawnInfo> spawnedObject = new List<SpawnInfo>();
}

[System.Serializable]
public class DepthRoom
{
    public enum RoomType
    {
        Battle, AbandonedWealth, Altar, Entrance, Exit, CursedPotion, CursedRoom, AbandonedSack
    }

    public enum BattleRoomType
    {
        Normal, DepthBoss, Cursed
    }

    public RoomType roomType;
    public GameObject roomObj;
    public int depthTier;
    public bool isBoss;
    public bool useBossStats;
    public bool showDetail;
    public bool completed;
    public bool locked;

    // Battle properties
    public List<BattleRoomType> battleRoomType;

    // Generic artifact/effects
    public List<ArtifactAttribute> defaultAttributes;
    public List<ArtifactAttribute> rewardAttributes;
    public EffectData rewardEffect;
    public EffectData negativeEffect;

    // Monster modifications
    public List<List<MonsterModSaveAttribute>> monsterModsAttributes;
    public Level level;

    // Abandoned wealth
    public List<Artifact> abandonedWealthArtifacts;
    public List<OtherGameDataController.MaterialAcquiredData> abandonedWealthMats;
    public List<WealthAttribute> abandonedWealthAttributes;

    // Requried mats
    public List<OtherGameDataController.MaterialAcquiredData> requriedMats;

    public DepthRoom()
    {
        depthTier = 1;

        // Every room starts tagged Normal, so any tag added later, such as DepthBoss, is appended
        // after Normal.
        var init = new List<DepthRoom.BattleRoomType>();
        init.Add(DepthRoom.BattleRoomType.Normal);
        battleRoomType = init;

        defaultAttributes = new List<ArtifactAttribute>();
        rewardAttributes = new List<ArtifactAttribute>();
        rewardEffect = new EffectData();
        negativeEffect = new EffectData();
        monsterModsAttributes = new List<List<MonsterModSaveAttribute>>();

        abandonedWealthArtifacts = new List<Artifact>();
        abandonedWealthMats = new List<OtherGameDataController.MaterialAcquiredData>();
        abandonedWealthAttributes = new List<WealthAttribute>();

        requriedMats = new List<OtherGameDataController.MaterialAcquiredData>();
    }

    /// <summary>
    /// A room is usable only when it is neither completed nor locked and the player owns at least
    /// num of each required material. An empty requriedMats list adds no condition. Example:
    /// needing 3 of a key while owning 2 returns false.
    /// </summary>
    public bool isValid()
    {
        if(completed || locked)
        {
            return false;
        }

        foreach (var mat in requriedMats)
        {
            if (MaterialDataController.MATDM.getMaterialOwnedByKey(mat.key) < mat.num)
            {
                return false;
            }
        }

        return true;
    }
}
