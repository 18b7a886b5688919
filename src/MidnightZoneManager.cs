/*
 * Looks up per-floor encounter data for a zone. The zone's dungeon lists its floors as level ids,
 * and each method maps a zero-based floor index to a level and reads that level's difficulty data.
 * Bosses and minions come from the current difficulty, while environmental effects and items come
 * from difficulty entry 0. One instance persists across scene loads through the static MZM field.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MidnightZoneManager : MonoBehaviour
{
    public static MidnightZoneManager MZM;
    
    void Awake()
    {
        MakeThisTheOnlyGameManager();
    }

    private void MakeThisTheOnlyGameManager()
    {
        // The first instance claims MZM and survives scene loads. Any later instance destroys its
        // own object, so the original is kept.
        if (MZM == null)
        {
            DontDestroyOnLoad(gameObject);
            MZM = this;
        }
        else
        {
            if (MZM != this)
            {
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// A list is built for every floor in the zone, but only the one at floorNum is returned.
    /// floorNum is an index into containedLevels, not a level id, and values outside that list's
    /// range throw. For example, containedLevels [4, 7, 9] with floorNum 1 returns level 7's bosses
    /// at the current difficulty. Concat followed by ToList makes a new list, so editing the result
    /// leaves BossesObj as it was.
    /// </summary>
    public List<Boss> getZoneBossesById (int zoneId, int floorNum){	
		List<List<Boss>> ran = new List<List<Boss>> ();
		List<int> floorsInZone = LevelDataController.LDM.getDungeonbyId(zoneId).containedLevels;

		foreach (int floorId in floorsInZone) {
			List<Boss> bossesOnFloor = new List<Boss> ();
			LevelDifficultyData dif = LevelDataController.LDM.getLevelbyId (floorId).Difficulties [(int)LevelDataController.LDM.getCurrentDifficulty ()];
			List<Boss> additionBoss = LevelDataController.LDM.getLevelbyId (floorId).Difficulties [(int)LevelDataController.LDM.getCurrentDifficulty ()].BossesObj;
			bossesOnFloor = bossesOnFloor.Concat(additionBoss).ToList();
			ran.Add (bossesOnFloor);		
		}
		
		return ran [floorNum];
	}
	
	/// <summary>
	/// Uses the same floor-index lookup and copying as getZoneBossesById, but reads MinionsObj.
	/// </summary>
	public List<Boss> getZoneMinionsById (int zoneId, int floorNum){
		List<List<Boss>> ran = new List<List<Boss>> ();
		List<int> floorsInZone = LevelDataController.LDM.getDungeonbyId(zoneId).containedLevels;
		
		foreach (int floorId in floorsInZone) {
			List<Boss> bossesOnFloor = new List<Boss> ();
			bossesOnFloor = bossesOnFloor.Concat(LevelDataController.LDM.getLevelbyId (floorId).Difficulties [(int)LevelDataController.LDM.getCurrentDifficulty ()].MinionsObj).ToList();
			ran.Add (bossesOnFloor);
		}
		
		return ran [floorNum];
	}

    public List<string> getZoneFloorEnvEffect (int zoneId, int floorNum){
		// Here floorNum picks the level id directly, so any index out of containedLevels' range
		// throws.
		int floorId = LevelDataController.LDM.getDungeonbyId(zoneId).containedLevels [floorNum];

        //for now environmental effects are shared regardless of campaign mode used
		return LevelDataController.LDM.getLevelbyId(floorId).Difficulties[0].EnvironmentalEffects;
	}

	/// <summary>
	/// Reads the items from difficulty entry 0, just as the effects above are read, whatever the
	/// current difficulty.
	/// </summary>
	public List<string> getZoneFloorEnvItems (int zoneId, int floorNum){
		int floorId = LevelDataController.LDM.getDungeonbyId(zoneId).containedLevels [floorNum];
		
		return LevelDataController.LDM.getLevelbyId(floorId).Difficulties[0].EnvironmentalItems;
	}
}
