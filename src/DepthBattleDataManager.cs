/*
 * Builds the data for battle rooms in the depth mode and tunes the monsters placed in them. The
 * three public Roll methods each make a DepthRoom with one Level and three difficulty entries,
 * then fill those entries with monsters. Normal rooms get their monsters from a score-budgeted
 * random pool through RollBaseMonsters, while boss and cursed rooms get one boss from
 * RollBossMonsters. Chosen monsters pass through setMonsterSkills, and sometimes setMonsterMods,
 * before they are stored. Most random choices go through small weighted drop tables built on each
 * call, and setMonsterStats is a separate public step that scales a monster's health, damage and
 * spell power to the depth's monster level.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Linq;

public class DepthBattleDataManager : MonoBehaviour
{
	/// <summary>
	/// Shared instance set by the first manager to wake; the roll methods are static and do not
	/// read it.
	/// </summary>
	public static DepthBattleDataManager DBM;
	
	/// <summary>
	/// Empty subclasses that close the generic loot item and table types over bool, int and string,
	/// so each roll below can build a weighted table of the value type it needs.
	/// </summary>
	private class TrueFalseItem	: GenericLootDropItem<bool> {
	}
	
	private class TrueFalseDropTable : GenericLootDropTable <TrueFalseItem, bool> {
		
	}
	
	private class DepthFloorLootItem : GenericLootDropItem<int> {
	}
	
	private class DepthFloorDropTable : GenericLootDropTable <DepthFloorLootItem, int> {
		
	}
	
	private class BossKeyItem : GenericLootDropItem<string> {
	}
	
	private class BossKeyDropTable : GenericLootDropTable <BossKeyItem, string> {
		
	}
	
	private class NumOfMonsterItem : GenericLootDropItem<int> {
	}
	
	private class NumOfMonsterDroptable : GenericLootDropTable <NumOfMonsterItem, int> {
		
	}
	
    private void Awake ()
    {
        MakeThisTheOnlyGameManager ();
    }
    /// <summary>
    /// The first instance to wake becomes DBM and survives scene loads; any later instance destroys
    /// its own GameObject, so one copy stays alive for the session.
    /// </summary>
    private void MakeThisTheOnlyGameManager ()
    {
        if (DBM == null) {
            DontDestroyOnLoad (gameObject);
            DBM = this;
        } else {
            if (DBM != this) {
                Destroy (gameObject);
            }
        }
    }
	
	/// <summary>
	/// Builds a normal depth battle room and returns it with the level, mods and monsters filled
	/// in. Passing -1 for monderModsNumOverRide lets RollHasMods decide whether mods appear, and if
	/// so exactly one mod list is rolled. Any other value forces hasMods to true and rolls that
	/// many lists, so an override of 0 yields no mods at all.
	/// </summary>
	public static DepthRoom RollDepthNormalBattleRoom(Depth depth, bool isBossFloor, int monderModsNumOverRide = -1) {
		DepthRoom room = new DepthRoom();
		room.roomType = DepthRoom.RoomType.Battle;
		room.isBoss = isBossFloor;
		room.depthTier = depth.currentTier;
		room.defaultAttributes = new List<ArtifactAttribute>();
		
		//CREATE THE LEVELS
		Level level = new Level();
		level.Id = 0;
		level.isDepthRoom = true;
		level.maximumChaosLevel = 1;
		level.tracksTime = false;
		level.traksNumOfKills = false;
		level.displayEXPReward = false;
		level.displayGoldReward = false;
		level.canChaos = false;
		level.canRestart = false;
		level.depthRoom = room;
		LevelDifficultyData difficulty1 = new LevelDifficultyData();
		difficulty1.suggestedLevel = depth.mosnterLevel;
		LevelDifficultyData difficulty2 = new LevelDifficultyData();
		difficulty2.suggestedLevel = depth.mosnterLevel;
		LevelDifficultyData difficulty3 = new LevelDifficultyData();
		difficulty3.suggestedLevel = depth.mosnterLevel;
		level.Difficulties = new LevelDifficultyData[] {difficulty1, difficulty2, difficulty3};
		
		room.level = level;
		List<ArtifactAttribute> negativeAttributes = RollDepthBattleRoomNegativeAttributes();
		List<ArtifactAttribute> battleRoomRewards = RollDepthBattleRoomRewardAttributes();
		// Each entry added to monsterModsAttributes is a full list of mods, one list per monster
		// that will take mods in RollBaseMonsters.
		bool hasMods = monderModsNumOverRide != -1 ? true : RollHasMods();
		int modsNum = monderModsNumOverRide != -1 ? monderModsNumOverRide : 1;
		if (hasMods) {
			for (int i = 0; i < modsNum; i++) {
				room.monsterModsAttributes.Add(RollDepthBattleRoomMonsterModAttributes());
			}
		}
		
		// Only boss floors carry the attribute that completes the current depth tier.
		if (isBossFloor) {
			room.defaultAttributes.Add(AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.COMPLETE_DEPTH_TIER));
		}
		
		//ROLL THE MONSTER DATA
		DepthMonsterRoomPoolItem monsterData = RollBaseMonsters(depth, isBossFloor, room.monsterModsAttributes);
		// The same Boss instances are added to every difficulty, and EnvironmentalEffects and
		// EnvironmentalItems are assigned the same list objects, so a change made through one
		// difficulty shows in all three.
		foreach (LevelDifficultyData difficulty in room.level.Difficulties) {
			difficulty.Bosses = new List<string>();
			foreach (Boss boss in monsterData.filledBosses) {
				difficulty.Bosses.Add(boss.Key);
				difficulty.BossesObj.Add(boss);
			}
			foreach (Boss boss in monsterData.filledMinion) {
				difficulty.Minions.Add(boss.Key);
				difficulty.MinionsObj.Add(boss);
			}
			difficulty.EnvironmentalEffects = monsterData.EnvironmentalEffects;
			difficulty.EnvironmentalItems = monsterData.EnvironmentalItems;
			difficulty.Loot = new List<string>() {"SIMPLE_SWORD"};
		}
		return room;
	}
	
	/// <summary>
	/// Builds a depth boss room with a single boss, detail display and boss stats turned on.
	/// Rewards always include a guaranteed legendary drop, and higher tiers also add the
	/// cursed-items attribute to both the level and the rewards. The room always completes the
	/// depth tier.
	/// </summary>
	public static DepthRoom RollDepthBossBattleRoom(Depth depth) {
		DepthRoom room = new DepthRoom();
		room.roomType = DepthRoom.RoomType.Battle;
		room.isBoss = true;
		room.depthTier = depth.currentTier;
		room.showDetail = true;
		room.useBossStats = true;
		room.defaultAttributes = new List<ArtifactAttribute>();
		
		//CREATE THE LEVELS
		Level level = new Level();
		level.Id = 0;
		level.isDepthRoom = true;
		level.canChaos = false;
		level.canRestart = false;
		level.depthRoom = room;
		int suggestedLevel = depth.mosnterLevel;
		LevelDifficultyData difficulty1 = new LevelDifficultyData();
		difficulty1.Difficulty = Level.DifficultyData.Normal;
		difficulty1.suggestedLevel = suggestedLevel;
		LevelDifficultyData difficulty2 = new LevelDifficultyData();
		difficulty2.Difficulty = Level.DifficultyData.Brutal;
		difficulty2.suggestedLevel = suggestedLevel;
		LevelDifficultyData difficulty3 = new LevelDifficultyData();
		difficulty3.Difficulty = Level.DifficultyData.Insane;
		difficulty3.suggestedLevel = suggestedLevel;
		level.Difficulties = new LevelDifficultyData[] {difficulty1, difficulty2, difficulty3};
		
		List<ArtifactAttribute> negativeAttributes = RollDepthBattleRoomNegativeAttributes();
		List<ArtifactAttribute> battleRoomRewards = RollDepthBattleRoomRewardAttributes();
		// add the guarenteed legendary item
		battleRoomRewards.Add(AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.GUARENTEED_LEGENDARY_DROP));
		// The cursed-items attribute goes on both the level and the reward list, so it appears in
		// both places.
		if (Mathf.RoundToInt ((depth.currentTier - 2) / GlobalConfigManager.DEPTH_BOSS_ROOM_SOUL_BONUS_PER_TIER) > 0) { //if hightier, it's soul room
			level.levelAttributes.Add(AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.CONTAINS_CURSED_ITEMS));
			battleRoomRewards.Add(AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.CONTAINS_CURSED_ITEMS));
		}
		room.rewardAttributes = battleRoomRewards;
		
		room.defaultAttributes.Add(AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.COMPLETE_DEPTH_TIER));
		
		//ROLL THE MONSTER DATA
		string title = string.Empty;
		List<Boss> bossList = RollBossMonsters(depth, room.battleRoomType, room.monsterModsAttributes);
		foreach (LevelDifficultyData difficulty in level.Difficulties) {
			difficulty.Bosses = new List<string>();
			foreach (Boss boss in bossList) {
				if (title == string.Empty) {
					title = boss.BossName;
				}
				// KETO fights bring a DREAD description and a KETO_CRYSTAL minion, added once per
				// difficulty; BRAGON adds two environmental effects.
				if (boss.Key == "KETO") {
					difficulty.EnvironmentalEffectsDesc.Add("DREAD");
					difficulty.Minions.Add("KETO_CRYSTAL");
					difficulty.MinionsObj.Add(BossDataController.BDM.getBossByKey("KETO_CRYSTAL", false));
				}
				if (boss.Key == "BRAGON") {
					difficulty.EnvironmentalEffects.Add("TOGETHER_WE_STAND");
					difficulty.EnvironmentalEffects.Add("STONE_FEET");
				}
				difficulty.Bosses.Add(boss.Key);
				difficulty.BossesObj.Add(boss);
			}
			// Boss rooms get an empty loot list, unlike the fixed single entry used in normal
			// rooms.
			difficulty.Loot = new List<string>();
		}
		level.Title = title;
		room.level = level;
		return room;
	}
	
	/// <summary>
	/// Builds a cursed boss room. Its battle room types include Cursed, which widens and reweights
	/// the boss pool in RollBossMonsters. One environmental effect is rolled for the whole room and
	/// shared by all three difficulties. The level and the rewards both carry the cursed-items
	/// attribute.
	/// </summary>
	public static DepthRoom RollDepthCursedBattleRoom(Depth depth) {
		var room = new DepthRoom();
		room.roomType = DepthRoom.RoomType.Battle;
		room.battleRoomType = new List<DepthRoom.BattleRoomType> { DepthRoom.BattleRoomType.Cursed, DepthRoom.BattleRoomType.DepthBoss};
		room.isBoss = true;
		room.showDetail = true;
		room.useBossStats = true;
		room.defaultAttributes = new List<ArtifactAttribute>();
		
		//CREATE THE LEVELS
		Level level = new Level();
		level.Id = 0;
		level.isDepthRoom = true;
		level.canChaos = false;
		level.canRestart = false;
		level.depthRoom = room;
		int suggestedLevel = depth.mosnterLevel;
		level.levelAttributes.Add(AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.CONTAINS_CURSED_ITEMS));
		LevelDifficultyData difficulty1 = new LevelDifficultyData();
		difficulty1.Difficulty = Level.DifficultyData.Normal;
		difficulty1.suggestedLevel = suggestedLevel;
		LevelDifficultyData difficulty2 = new LevelDifficultyData();
		difficulty2.Difficulty = Level.DifficultyData.Brutal;
		difficulty2.suggestedLevel = suggestedLevel;
		LevelDifficultyData difficulty3 = new LevelDifficultyData();
		difficulty3.Difficulty = Level.DifficultyData.Insane;
		difficulty3.suggestedLevel = suggestedLevel;
		level.Difficulties = new LevelDifficultyData[] {difficulty1, difficulty2, difficulty3};
		List<ArtifactAttribute> negativeAttributes = RollDepthBattleRoomNegativeAttributes();
		List<ArtifactAttribute> battleRoomRewards = RollDepthBattleRoomRewardAttributes();
		battleRoomRewards.Add(AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.CONTAINS_CURSED_ITEMS));
		room.rewardAttributes = battleRoomRewards;

		//ENVIRONMENTAL EFFECTS
		var envEffects = new Dictionary<string, float>
		{
			{"MERCILESS_PRESENCE", 10.0f},
			{"CORRUPTION", 10.0f},
			{"SOUL_LINK", 10.0f},
			{"FRENZY", 10.0f},
			{"MANA_VOID", 10.0f}
		};

		var environmentalEffect = UtilsManager.rollGenericStringMap(envEffects);
		string title = string.Empty;
		
		//ROLL THE MONSTER DATA
		List<Boss> bossList = RollBossMonsters(depth, room.battleRoomType, room.monsterModsAttributes);
		foreach (LevelDifficultyData difficulty in level.Difficulties) {
			// The single rolled effect is added to each difficulty's own EnvironmentalEffects
			// list, along with TOGETHER_WE_STAND for BRAGON. Unlike the boss room, STONE_FEET is
			// not added.
			difficulty.EnvironmentalEffects.Add(environmentalEffect);
			difficulty.Bosses = new List<string>();
			foreach (Boss boss in bossList) {
				if (title == string.Empty) {
					title = boss.BossName;
				}
				if (boss.Key == "KETO") {
					difficulty.EnvironmentalEffectsDesc.Add("DREAD");
					difficulty.Minions.Add("KETO_CRYSTAL");
					difficulty.MinionsObj.Add(BossDataController.BDM.getBossByKey("KETO_CRYSTAL", false));
				}
				if (boss.Key == "BRAGON") {
					difficulty.EnvironmentalEffects.Add("TOGETHER_WE_STAND");
				}
				difficulty.Bosses.Add(boss.Key);
				difficulty.BossesObj.Add(boss);
			}
			// A MANA_VOID room adds a SEPITUS_CRYSTAL as a second boss at the Right position in
			// every difficulty, after the rolled boss.
			if (environmentalEffect == "MANA_VOID") {
				difficulty.Bosses.Add("SEPITUS_CRYSTAL");
				var boss = new Boss(BossDataController.BDM.getBossByKey("SEPITUS_CRYSTAL", false), true) {enemyPosition = Boss.Position.Right};
				difficulty.BossesObj.Add(boss);
			}
			difficulty.Loot = new List<string>();
		}
		
		level.Title = title;
		room.level = level;
		return room;
	}
	
	/// <summary>
	/// Picks one boss key from a tier-based pool with equal weights and returns it as a one-element
	/// list of a skill-prepared Boss. Tier 3 offers only BRAGON, and tiers above 3 offer KETO,
	/// BRAGON and the four bosses in bossListOne. For tiers below 3 the pool is empty unless the
	/// room is cursed.
	/// </summary>
	private static List<Boss> RollBossMonsters(Depth currentDepth, List<DepthRoom.BattleRoomType> battleRoomTypes, List<List<MonsterModSaveAttribute>> monsterMods) {
		var droptbl = new BossKeyDropTable();
		var bossList = new List<string>();
		List<string> bossListOne = new List<string>{"LOM", "SEDOK", "IGNATIUS", "RUNSHERROX"};
		if (currentDepth.currentTier == 3) {
			bossList = new List<string>{ "BRAGON"};
		}
		else if (currentDepth.currentTier > 3) {
			bossList = new List<string>{ "KETO", "BRAGON"}.Concat(bossListOne).ToList();
		}
		// Cursed rooms append bossListOne again, which doubles its weight. At tier 4 this gives 10
		// entries of weight 10, so each of the four listed bosses has 20 out of 100 and KETO or
		// BRAGON 10 out of 100. A cursed room below tier 3 draws only from bossListOne.
		if (battleRoomTypes.Contains(DepthRoom.BattleRoomType.Cursed)) {
			bossList = bossList.Concat(bossListOne).ToList();
		}
		foreach (var boss in bossList) {
			var item = new BossKeyItem();
			item.item = boss;
			item.probabilityWeight = 10f;
			droptbl.lootDropItems.Add(item);
		}

		List<Boss> retEncounters = new List<Boss>();
		droptbl.ValidateTable();
		var bossKey = droptbl.PickLootDropItem().item;
		var newBoss = new Boss(BossDataController.BDM.getBossByKey(bossKey),true);
		newBoss = setMonsterSkills(newBoss);
		retEncounters.Add(newBoss);

		return retEncounters;
	}

	/// <summary>
	/// Fills a room by spending a score budget of 4 on random pool entries. Each entry holds boss
	/// keys, optional minions, environmental effects, and a score that counts against the budget.
	/// The chosen bosses get positions, skills, optional mods and a rolled EXP value, and the
	/// minions get skills. The returned pool item carries all of these, and the caller copies them
	/// into each difficulty.
	/// </summary>
	private static DepthMonsterRoomPoolItem RollBaseMonsters(Depth currentDepth, bool isBossFloor, List<List<MonsterModSaveAttribute>> monsterMods) {
		// The room budget. Each pick must fit in what remains, so a score-4 entry fills the room
		// alone.
		int REMAINING_ROOM_SCORE = 4;
		// create pool
		var basePool = new List<DepthMonsterRoomPoolItem>{
			new DepthMonsterRoomPoolItem(
				new List<string> {"SOLARIA", "LUNARIA"}, 
				new List<string> {"DAYNIGHT"}, 
				new List<string>(),
				4
			),
			new DepthMonsterRoomPoolItem(
				new List<string> {"ARNEY", "BRNEY"}, 
				new List<string>(), 
				new List<string>(),
				4
			),
			new DepthMonsterRoomPoolItem(
				new List<string> {"IQSIOR"}, 
				new List<string> {"TWIN_ELEMENT_RING"}, 
				new List<string>(), 
				4
			),
			new DepthMonsterRoomPoolItem(
				new List<string> {"NORRIX"}, 
				new List<string> {"NORRIX_PIPE"}, 
				new List<string> {"SOUL_REVENGE"}, 
				new List<string> {"SOUL"}, 
				4
			),
			new DepthMonsterRoomPoolItem(
				new List<string> {"TOLMON"}, 
				new List<string>(), 
				new List<string>(),
				4
			),
			new DepthMonsterRoomPoolItem(
				new List<string> {"IZKI"}, 
				new List<string> {"IZKI_MINION"}, 
				new List<string> {"STONE_FEET"}, 
				new List<string>(),
				4
			),
			new DepthMonsterRoomPoolItem(
				new List<string> {"ATIEL"}, 
				new List<string> {"SWAP"}, 
				new List<string>(),
				3
			),
			new DepthMonsterRoomPoolItem(
				new List<string> {"MUMP"}, 
				new List<string>(), 
				new List<string>(),
				4
			),
			new DepthMonsterRoomPoolItem(
				new List<string> {"ZIX"}, 
				new List<string> {"MANA_DEFICIENCY"}, 
				new List<string>(),
				4
			),
			new DepthMonsterRoomPoolItem(
				new List<string> {"CLARA"}, 
				new List<string> {"THE_REVERSE"}, 
				new List<string>(),
				4
			),
			new DepthMonsterRoomPoolItem(
				new List<string> {"SKELETON_KING"}, 
				new List<string>(), 
				new List<string>(),
				1
			),
			new DepthMonsterRoomPoolItem(
				new List<string> {"GUMP"},
				new List<string> {"LUMP"},
				new List<string>(), 
				new List<string>(),
				1
			),
			new DepthMonsterRoomPoolItem(
				new List<string> {"SEPITUS"}, 
				new List<string>(), 
				new List<string>(),
				1
			),
			new DepthMonsterRoomPoolItem(
				new List<string> {"DESPAIR"}, 
				new List<string>(), 
				new List<string>(),
				3
			),
			new DepthMonsterRoomPoolItem(
				new List<string> {"CASSANDRA"}, 
				new List<string>(), 
				new List<string>(),
				1
			),
			new DepthMonsterRoomPoolItem(
				new List<string> {"MIRROR_HEALER"}, 
				new List<string>(), 
				new List<string>(),
				1
			),
			new DepthMonsterRoomPoolItem(
				new List<string> {"MIRROR_TANK"}, 
				new List<string>(), 
				new List<string>(),
				1
			),
			new DepthMonsterRoomPoolItem(
				new List<string> {"MIRROR_BERZERKER"}, 
				new List<string>(), 
				new List<string>(),
				1
			),
			new DepthMonsterRoomPoolItem(
				new List<string> {"MIRROR_RANGER"}, 
				new List<string>(), 
				new List<string>(),
				1
			),
			new DepthMonsterRoomPoolItem(
				new List<string> {"GRUNZAR"}, 
				new List<string>(), 
				new List<string>(),
				2
			),
			new DepthMonsterRoomPoolItem(
				new List<string> {"DROTO"},
				new List<string>(),
				new List<string>(),
				2
			),
			new DepthMonsterRoomPoolItem(
				new List<string> {"LOCKJAW"},
				new List<string>(),
				new List<string>(),
				1
			),
			new DepthMonsterRoomPoolItem(
				new List<string> {"GORL"},
				new List<string>(),
				new List<string>(),
				3
			)
		};
		// Tiers above 1 add four more entries to the pool.
		if (currentDepth.currentTier > 1) {
			var higherPool = new List<DepthMonsterRoomPoolItem> {
				new DepthMonsterRoomPoolItem(
					new List<string> {"RALDON"}, 
					new List<string>(), 
					new List<string> {"ELEMENTAL_TOTEMS"}, 
					4
				),
				new DepthMonsterRoomPoolItem(
					new List<string> {"SID"}, 
					new List<string> {"SWAP"}, 
					new List<string>(), 
					4
				),
				new DepthMonsterRoomPoolItem(
					new List<string> {"THOGG"}, 
					new List<string>(), 
					new List<string>(), 
					1
				),
				new DepthMonsterRoomPoolItem(
					new List<string> {"MHOGG"}, 
					new List<string>(), 
					new List<string>(), 
					1
				)
			};
			basePool = basePool.Concat(higherPool).ToList();
		}
		// An empty pool item used as the accumulator; its lists grow with each pick and its filled
		// lists receive the built monsters.
		var roomScoreRemainingTbl = new DepthMonsterRoomPoolItem(); // initialize it so we can add a list to it -populate room during while loop
		while (REMAINING_ROOM_SCORE > 0) {
			// Only entries whose score fits the remaining budget can be picked, and several
			// entries score 1, so the list is never empty while budget remains. For example,
			// GRUNZAR (2) leaves 2, then DROTO (2) leaves 0, giving two bosses.
			var availableMonsters = basePool.Where(item => REMAINING_ROOM_SCORE >= item.score).ToList();
			var monsterIndex = Random.Range(0, availableMonsters.Count);
			var item = availableMonsters[monsterIndex];
			roomScoreRemainingTbl.bossKeys = roomScoreRemainingTbl.bossKeys.Concat(item.bossKeys).ToList();
			roomScoreRemainingTbl.minionKeys = roomScoreRemainingTbl.minionKeys.Concat(item.minionKeys).ToList();
			roomScoreRemainingTbl.EnvironmentalEffects = roomScoreRemainingTbl.EnvironmentalEffects.Concat(item.EnvironmentalEffects).ToList();
			roomScoreRemainingTbl.EnvironmentalItems = roomScoreRemainingTbl.EnvironmentalItems.Concat(item.EnvironmentalItems).ToList();
			REMAINING_ROOM_SCORE = REMAINING_ROOM_SCORE - item.score;
			// Stops once three boss keys are collected even if budget is left. Three score-1 picks
			// end here with 1 point unspent, and SOLARIA/LUNARIA alone gives two keys for its full
			// 4.
			if (roomScoreRemainingTbl.bossKeys.Count >= 3) { // don't want 4 
				break;
			}
		}
		// go through the bosskeys created and make the actual monster encounters
		for (int i=0; i < roomScoreRemainingTbl.bossKeys.Count; i++) {
			Boss newBoss = new Boss(BossDataController.BDM.getBossByKey(roomScoreRemainingTbl.bossKeys[i]),true);
			// A table of indexes 0 to count-1 with equal weights, rolled once per monster. That
			// monster takes the first mod list only when its own roll matches its index.
			var NewMonsterMod = new NumOfMonsterDroptable();
			
			for (int i2=0; i2 < roomScoreRemainingTbl.bossKeys.Count; i2++) {
				var item = new NumOfMonsterItem();
				item.item = i2;
				item.probabilityWeight = 10f;
				NewMonsterMod.lootDropItems.Add(item);
			}
			NewMonsterMod.ValidateTable();
			var targetNum = NewMonsterMod.PickLootDropItem().item;
			
			// The index is cast directly to Boss.Position, so the first boss takes the enum's 0
			// value, the second its 1 value, and so on.
			newBoss.enemyPosition = (Boss.Position)i;
			newBoss = setMonsterSkills(newBoss);
			
			// On a boss floor, when there is one mod list per boss, each boss gets its own list by
			// index. Otherwise only the first list is used, and only for a boss whose roll matched
			// its index.
			if (isBossFloor && monsterMods.Count == roomScoreRemainingTbl.bossKeys.Count) {
				newBoss = setMonsterMods(newBoss, monsterMods[i]);
			}
			else if (i == targetNum && monsterMods.Count > 0) {
				newBoss = setMonsterMods(newBoss, monsterMods[0]);
			}

			// Individual Monster EXP
			var monsterLevelAdjust = currentDepth.mosnterLevel - GlobalConfigManager.DEPTH_BASE_MONSTER_LEVEL;
			float minXP = isBossFloor ? 360910 : 260910;
			float maxXP = isBossFloor ? 400910 : 290910;
			float depthMultiplier = 1;
			float mlMulti = monsterLevelAdjust * GlobalConfigManager.DEPTH_ML_XP_MULTI;

			// monster level
			depthMultiplier += mlMulti;
			var rndXP = Random.Range(minXP * depthMultiplier, maxXP * depthMultiplier);
			float r1_end = rndXP;

			// per minion XP
			foreach(var difficultyData in newBoss.Difficulties) {
				difficultyData.BaseExperience = System.Convert.ToInt64(r1_end);
			}
			roomScoreRemainingTbl.filledBosses.Add(newBoss);
		}
		// Minions get skill setup only; they receive no position, mods or EXP here.
		for (int i=0; i < roomScoreRemainingTbl.minionKeys.Count; i++) {
			var newMinion = new Boss(BossDataController.BDM.getBossByKey(roomScoreRemainingTbl.minionKeys[i]),true);
			newMinion = setMonsterSkills(newMinion);

			roomScoreRemainingTbl.filledMinion.Add(newMinion);
		}

		return roomScoreRemainingTbl;
	}
	
/////////////////////////////////////////////////////////////////// MONSTER EFFECTS AND REWARDS ///////////////////////////////////////////////////////
	private static List<ArtifactAttribute> RollDepthBattleRoomRewardAttributes() {
		List<ArtifactAttribute> retList = new List<ArtifactAttribute>();
		return retList;
	}
	
	private static List<ArtifactAttribute> RollDepthBattleRoomNegativeAttributes() {
		List<ArtifactAttribute> retList = new List<ArtifactAttribute>();
		return retList;
	}
	
	/// <summary>
	/// Rolls a list of 3 to 5 distinct mods from the depth mod table, each with tier 1 and a random
	/// quality from 1 to 10, since the integer Random.Range excludes its upper bound. Once two mods
	/// of the STRONGER, ENCHANTED or ENHANCED category are chosen, the rest of that category is
	/// filtered out, so no category appears more than twice.
	/// </summary>
	private static List<MonsterModSaveAttribute> RollDepthBattleRoomMonsterModAttributes() {
		int DEPTH_ENCOUNTER_MONSTER_MOD_NUMBER_UPGRADES = 2;
		int _numOfModsToRoll = RollNumberOfMonsterMods();
		List<MonsterModSaveAttribute> retModList = new List<MonsterModSaveAttribute>();
		MonsterModManager.MonsterModTable depthModTable = MonsterModManager.MMC.getDepthModsTable();
		// for each monster mod required, pick one from the table
		for (int i=0; i < _numOfModsToRoll; i++) {
			// Validation runs before every pick because the item list shrinks between picks.
			depthModTable.ValidateTable();
			var pickedMod = depthModTable.PickLootDropItem();
			// The picked mod is taken out of the table, so the same mod cannot appear twice in one
			// list.
			depthModTable.lootDropItems.Remove(pickedMod);
			var rndQuality = Random.Range(1, 11);
			var attribute = new MonsterModSaveAttribute();
			attribute.modType = pickedMod.item.modType;
			attribute.tier = 1f;
			attribute.quality = rndQuality;

			retModList.Add(attribute);

			// getNumOfAttributesByCategory takes a list of lists, so the single list is wrapped
			// before the count.
			if(MonsterModManager.MMC.getNumOfAttributesByCategory(new List<List<MonsterModSaveAttribute>> { retModList }, MonsterModAttribute.DepthModCategory.STRONGER) >= DEPTH_ENCOUNTER_MONSTER_MOD_NUMBER_UPGRADES) {
				depthModTable.lootDropItems = depthModTable.lootDropItems.Where(lootDropItem => lootDropItem.item.depthModCategory != MonsterModAttribute.DepthModCategory.STRONGER).ToList();
			}
			if(MonsterModManager.MMC.getNumOfAttributesByCategory(new List<List<MonsterModSaveAttribute>> { retModList }, MonsterModAttribute.DepthModCategory.ENCHANTED) >= DEPTH_ENCOUNTER_MONSTER_MOD_NUMBER_UPGRADES) {
				depthModTable.lootDropItems = depthModTable.lootDropItems.Where(lootDropItem => lootDropItem.item.depthModCategory != MonsterModAttribute.DepthModCategory.ENCHANTED).ToList();
			}
			if(MonsterModManager.MMC.getNumOfAttributesByCategory(new List<List<MonsterModSaveAttribute>> { retModList }, MonsterModAttribute.DepthModCategory.ENHANCED) >= DEPTH_ENCOUNTER_MONSTER_MOD_NUMBER_UPGRADES) {
				depthModTable.lootDropItems = depthModTable.lootDropItems.Where(lootDropItem => lootDropItem.item.depthModCategory != MonsterModAttribute.DepthModCategory.ENHANCED).ToList();
			}
		}

		return retModList;
	}
	
	/// <summary>
	/// Weighted yes/no roll with weights 35 for true and 60 for false, out of a total of 95.
	/// </summary>
	private static bool RollHasMods() {
		var mythBattleDropTbl = new TrueFalseDropTable();
		var shouldHaveYes = new DepthBattleDataManager.TrueFalseItem();
		shouldHaveYes.item = true;
		shouldHaveYes.probabilityWeight = 35f;
		mythBattleDropTbl.lootDropItems.Add(shouldHaveYes);
		
		var shouldHaveNo = new DepthBattleDataManager.TrueFalseItem();
		shouldHaveNo.item = false;
		shouldHaveNo.probabilityWeight = 60f;
		mythBattleDropTbl.lootDropItems.Add(shouldHaveNo);
		
		mythBattleDropTbl.ValidateTable();
		var monsterMod = mythBattleDropTbl.PickLootDropItem();
		return monsterMod.item;	
	}
	
	/// <summary>
	/// Returns 3, 4 or 5 mods with weights 50, 40 and 30, which sum to 120.
	/// </summary>
	private static int RollNumberOfMonsterMods() {
		var droptbl = new DepthFloorDropTable();
		
		var two_item = new DepthFloorLootItem();
		two_item.item = 3;
		two_item.probabilityWeight = 50f;
		droptbl.lootDropItems.Add(two_item);
		
		var three_item = new DepthFloorLootItem();
		three_item.item = 4;
		three_item.probabilityWeight = 40f;
		droptbl.lootDropItems.Add(three_item);
		
		var four_item = new DepthFloorLootItem();
		four_item.item = 5;
		four_item.probabilityWeight = 30f;
		droptbl.lootDropItems.Add(four_item);
		
		
		droptbl.ValidateTable();
		var dropItem = droptbl.PickLootDropItem();
		return dropItem.item;
	}
	
/////////////////////////////////////////////////////////////////// MONSTER STATS, SKILLS, AND MODS ///////////////////////////////////////////////////////
	/// <summary>
	/// Sets the monster stats.
	/// </summary>
	/// <returns>The monster stats.</returns>
	/// <param name="currentDepth">Current depth.</param>
	/// <param name="boss">Boss.</param>
	/// <param name="bossCharacter">Boss character.</param>
	/// <param name="isBoss">If set to <c>true</c> is boss.</param>
	/// <param name="numOfMonsterInRoom">Number of monster in room.</param>
	public static Boss setMonsterStats(Depth currentDepth, Boss boss, Character bossCharacter, bool isBoss = false, int numOfMonsterInRoom = 1) {
		// Base ranges for health, damage and spell power; bosses use the larger value of each
		// pair.
		float i1_start = isBoss ? 11025000 : 1425000;
		float i1_end = isBoss ? 12025000 : 1525000;

		float i2_start = isBoss ? 3680 : 1360;
		float i2_end = isBoss ? 3700 : 1460;
	
		float i3_start = isBoss ? 6200 : 3700;
		float i3_end = isBoss ? 6550 : 4300;

		float itemDepthMultiplier = 1;
		float itemDepthMultiplier2 = 1;
		float itemDepthMultiplier3 = 1;

		// Each stat has its own growth rate per monster level above the depth base. The multiplier
		// is 1 plus that level difference times the rate, so at the base level every multiplier is
		// 1.
		var monsterLevelAdjust = currentDepth.mosnterLevel - GlobalConfigManager.DEPTH_BASE_MONSTER_LEVEL;
		var mlHealthMulti = monsterLevelAdjust * GlobalConfigManager.DEPTH_ML_HEALTH_GROWTH;
		float mlDmgMulti = monsterLevelAdjust * GlobalConfigManager.DEPTH_ML_DMG_MULTI;
		float mlSPMulti = monsterLevelAdjust * GlobalConfigManager.DEPTH_ML_SP_MULTI;

		itemDepthMultiplier += mlHealthMulti;
		itemDepthMultiplier2 += mlDmgMulti;
		itemDepthMultiplier3 += mlSPMulti;

		var rndHealth = Random.Range(i1_start * itemDepthMultiplier, i1_end * itemDepthMultiplier);
		var rndDps = Random.Range(i2_start * itemDepthMultiplier2, i2_end * itemDepthMultiplier2);
		var rndSp = Random.Range(i3_start * itemDepthMultiplier3, i3_end * itemDepthMultiplier3);

		// The per-monster depth bonuses scale the rolled values, and the total damage is then
		// split into physical, fire, ice, lightning and nemesis parts by the monster's damage
		// shares.
		var bossHealth = rndHealth * boss.depthBonusHealth;
		var bossSP = rndSp * boss.depthBonusSpellpower;

		var bossDPS = rndDps * boss.depthBonusAttackDamage;
		var bossPhysical = bossDPS * boss.PhysicalDmgCompo;
		var bossFire = bossDPS * boss.FireDmgCompo;
		var bossIce = bossDPS * boss.IceDmgCompo;
		var bossLightning = bossDPS * boss.LightningDmgCompo;
		var bossNemesis = bossDPS * boss.NemesisDmgCompo;

		// Rooms with two monsters, or three or more, apply a configured strength reduction. A lone
		// monster keeps modifier 1.0, so a normal one at base level gets 1425000 to 1525000 health
		// times its depth health bonus.
		foreach(var BossDataDifficulty in boss.Difficulties) {
			var modifier = 1.0f;
			if (numOfMonsterInRoom == 2)
				modifier = GlobalConfigManager.DEPTH_MULTIPLE_MONSTER_STRENGTH_REDUCTION_TWO;
			else if (numOfMonsterInRoom >= 3)
				modifier = GlobalConfigManager.DEPTH_MULTIPLE_MONSTER_STRENGTH_REDUCTION_THREE;

			// Health is converted to a 64-bit value, while the other stats are rounded to int.
			BossDataDifficulty.BaseHealth = System.Convert.ToInt64(bossHealth * modifier);
			BossDataDifficulty.BaseSpellPower = Mathf.RoundToInt(bossSP * modifier);
			BossDataDifficulty.PhysicalDmg = Mathf.RoundToInt(bossPhysical * modifier);
			BossDataDifficulty.FireDmg = Mathf.RoundToInt(bossFire * modifier);
			BossDataDifficulty.IceDmg = Mathf.RoundToInt(bossIce * modifier);
			BossDataDifficulty.LightningDmg = Mathf.RoundToInt(bossLightning * modifier);
			BossDataDifficulty.NemesisDmg = Mathf.RoundToInt(bossNemesis * modifier);
		}

		// Stats are written to the difficulty data first so the game-mode update can adjust them
		// before they reach the character.
		BossDataController.updateBossBaseStatsByGameMode(boss);

		// Each pass overwrites the character's stats, so the values from the last difficulty entry
		// are the ones that stay.
		foreach(var BossDataDifficulty in boss.Difficulties) {
			// apply the adjust stats to the character object
			bossCharacter.maxHealth = BossDataDifficulty.BaseHealth;
			bossCharacter.baseSpellPower = BossDataDifficulty.BaseSpellPower;
			bossCharacter.baseDamage = BossDataDifficulty.PhysicalDmg;
			bossCharacter.baseFireDamage = BossDataDifficulty.FireDmg;
			bossCharacter.baseIceDamage = BossDataDifficulty.IceDmg;
			bossCharacter.baseLightningDamage = BossDataDifficulty.LightningDmg;
			bossCharacter.baseNemesisDamage = BossDataDifficulty.NemesisDmg;
		}
		return boss;
	}
	
	/// <summary>
	/// Trims a monster to its last difficulty entry, then rebuilds that entry's skills from cloned
	/// depth-compatible skills only. Each clone gets 0 to 1.5 added to its initial and used
	/// cooldowns, so identical monsters do not act in lockstep. A monster with no difficulties is
	/// returned unchanged.
	/// </summary>
	private static Boss setMonsterSkills(Boss boss) {
		if (boss.Difficulties.Length == 0) {
			return boss;
		}
		//last difficulty has all the skills
		var skillObj = boss.Difficulties[boss.Difficulties.Length - 1];
		boss.Difficulties = new BossDifficultyData[] {skillObj};
		foreach (BossDifficultyData difficulty in boss.Difficulties) {
			// set up the new skills list
			List<Skill> depthSkillObjList =  new List<Skill>();
			List<string> depthSkillKeyList = new List<string>();
			foreach (Skill skill in difficulty.SkillListObj) { //for all skills that are on the list
				if (skill.depthCompatable == true) { // if the skill is suppose to be on the list
					// The clone is changed instead of the original, so the jitter does not carry
					// into the shared skill data.
					Skill newSkill = new Skill(skill); //make a clone
					newSkill.initalCooldown = newSkill.initalCooldown + Random.Range(0f, 1.5f); //add some randomness to each skill
					newSkill.baseCooldownWhenUsed = newSkill.baseCooldownWhenUsed + Random.Range(0f, 1.5f);
					depthSkillObjList.Add(newSkill);
					depthSkillKeyList.Add(newSkill.Key); //and add it to the list
				}
			}
			difficulty.SkillList = depthSkillKeyList;
			difficulty.SkillListObj = depthSkillObjList;
			// Depth SEPITUS fights drop the pre-engage crystal summon; in cursed MANA_VOID rooms
			// the crystal is added as a separate boss instead.
			if (boss.Key == "SEPITUS") {
				difficulty.OnPreEngage -= BossDataController.summonCrystalHandler; //get rid of summon crystal
			}
				
		}
		return boss;
	}
	
	/// <summary>
	/// Stores the mod list on the boss and turns on a random hue shift between 100 and 360, so
	/// modded monsters look different.
	/// </summary>
	private static Boss setMonsterMods(Boss boss, List<MonsterModSaveAttribute> monsterMods) {
		boss.monsterModAttributes = monsterMods;
		boss.hasColorShift = true;
		boss._HueShift = Random.Range(100f, 360f);
		return boss;
	}
}
