/*
 * Loads the start scene, then reads one known entry from each data controller's file and checks
 * the structure of the boss, level, quest and zone data. Start is shared with the other parts of
 * DataTests; it only registers the scenes, loads the first one and steps once, so no session is
 * played. The level test compares guardian flags and difficulty counts with GlobalConfigManager's
 * guardian ids. The text tests require each referenced key to exist in the en_US table.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The game data in src/Resources, loaded by each controller as the start's first scene wakes it.</summary>
    public partial class DataTests : TestScene
    {
        [Fact]
        public void EveryControllerLoadsItsFileAtTheStart()
        {
            Start();

            // Each line reads one known entry, so a controller that loaded nothing fails here with
            // a null reference or a wrong value.
            Assert.Equal(10, SkillDataController.SDM.getSkillByKey("LESSER_HEAL").manaCost);
            Assert.Equal(Talent.ClassType.Priest, TalentDataController.TDM.FindTalentByKey("SMITE").Type);
            Assert.Equal(Artifact.ArtifactType.SWORD, ArtifactDataController.ADM.getArtifactByKey("SIMPLE_SWORD").Type);
            Assert.Equal(" level", AttributesManager.ATRM.getBaseAttributByType(ArtifactAttribute.AttriubteType.TALENT_LEVEL).text);
            Assert.Equal("Bone Knight", BossDataController.BDM.getBossByKey("SKELETON_KING").BossName);
            Assert.Equal("SKELETON_KING", LevelDataController.LDM.getLevelbyId(1).Difficulties[0].BossesObj[0].Key);
            Assert.Equal(5, MaterialDataController.MATDM.getMaterialByKey("ALCHEMY_SHARD").monsterLevelMIN);
            Assert.Equal("Cruel", MonsterModManager.MMC.getBaseAttributeByType(MonsterModAttribute.ModType.CRUEL).nameText);
            Assert.Equal("First Encounter", AchievementDataController.ACHIDM.getAchievementByKey("FIRST_ENCOUNTER").AchievementName);
            Assert.NotNull(QuestDataManager.getQuestByKey("QUEST_MAP_FRAG_SOUL_QUARTER"));
            Assert.Equal("Fortitude", BlessingManager.BLESSING_M.getBlessingByKey("FORTITUDE").Name);
            Assert.Equal("Weapons", DepthAbadonwealthDataManager.DAWM.WealthAttributesData.DepthWealthAttributes[1].label);
            Assert.Equal("T_CHARIOT", TaroCardDataController.TARO_DM.taroCardsData.TaroCards[0].Key);
            Assert.NotNull(AudioManager.getSFXByKey("UI_MENU_BTN_CLICK"));
            Assert.Equal("The vault opens. Your party steps inside.", LocalizationManager.LOCM.enUSText["DIALOG_ENTER_VAULT"]);

            // Adds the FAQ component to a new object; the check then searches every Text in the
            // scene for the question.
            new GameObject("FAQ").AddComponent<FAQUIManager>();
            Assert.Contains(Object.FindObjectsOfType<Text>().Select(t => t.text), text => text.Contains("How do I heal?"));
        }

        static void Start()
        {
            // Scenes are registered before the first load, since LoadScene looks them up by name.
            Program.RegisterScenes();
            Engine.LoadScene(Program.FIRST_SCENE);
            // A single step runs the first scene's first frame, which the tests in this class rely
            // on to have the data loaded.
            Engine.Step();
        }

        /// <summary>The bosses BossDataController.3.cs gives a fight, those the depth pools and the trio floors roll.</summary>
        [Fact]
        public void EveryBossTheCodeNamesLoadsWithItsThreeDifficulties()
        {
            Start();
            string[] keys = {
                "BRAGON", "KETO", "KETO_CRYSTAL", "IGNATIUS", "SEDOK", "SEDOK_SHADOW", "CLINT", "GLINT", "AURDON", "RUNSHERROX",
                "RUNSHERROX_FOLLOWER", "LOM", "REANIMATED_SK", "REANIMATED_CASS", "REANIMATED_GRUNZAR", "REANIMATED_GORL", "PIOUS",
                "SARGARIS", "ORRA_HAMMERSTONE", "HOPELESS_GOLEM", "HEARTLESS_GOLEM", "MINDLESS_GOLEM", "MEVOR_SHADOWGUARD",
                "EDWIN_LIGHTWARDEN", "TELFORD", "BEEZT", "ALBERT_AGELESS", "VOLKAN", "RALDON", "SID", "THOGG", "MHOGG", "STONE_GOLEM",
                "SOLARIA", "LUNARIA", "ARNEY", "BRNEY", "IQSIOR", "NORRIX", "NORRIX_PIPE", "TOLMON", "IZKI", "IZKI_MINION", "ATIEL",
                "MUMP", "ZIX", "CLARA", "SKELETON_KING", "GUMP", "LUMP", "SEPITUS", "SEPITUS_CRYSTAL", "DESPAIR", "CASSANDRA",
                "MIRROR_HEALER", "MIRROR_TANK", "MIRROR_BERZERKER", "MIRROR_RANGER", "GRUNZAR", "DROTO", "LOCKJAW", "GORL" };
            // An unknown boss gives null through ?., which is not 3, so absent bosses and bosses
            // with the wrong number of difficulties both land in missing.
            string[] missing = keys.Where(key => BossDataController.BDM.getBossByKey(key)?.Difficulties.Length != 3).ToArray();
            Assert.Empty(missing);
            // the trio floor with Cassandra in the middle and the ranger on the right keeps the healer where the data puts it
            Assert.Equal(Boss.Position.Left, BossDataController.BDM.getBossByKey("MIRROR_HEALER").enemyPosition);
        }

        /// <summary>
        /// Levels 1 to 33 in order (a door opens when the one before is cleared), each boss key found, the suggested levels
        /// rising, the guardians 29-33 with their one difficulty, Golem's training dummy 99, the dungeons' floors.
        /// </summary>
        [Fact]
        public void TheLevelsClimbInOrderToTheGuardians()
        {
            Start();
            LevelDataController ldm = LevelDataController.LDM;
            // Ids must run 1 to 33 in file order, followed by 99; a gap, a swap or an extra id
            // fails.
            Assert.Equal(Enumerable.Range(1, 33).Append(99), ldm.levelData.Levels.Select(level => level.Id));
            int suggested = 0;
            foreach (Level level in ldm.levelData.Levels.Where(level => level.Id <= 33))
            {
                // Guardian status comes from the config's id list and must agree with each level's
                // own flag.
                bool guardian = GlobalConfigManager.GUARDIANS_LEVEL_IDS.Contains(level.Id);
                Assert.Equal(guardian, level.isGuardian);
                // Guardians have one difficulty and every other level has three.
                Assert.Equal(guardian ? 1 : 3, level.Difficulties.Length);
                foreach (LevelDifficultyData difficulty in level.Difficulties)
                {
                    // Equal counts between the key lists and their resolved objects are how each
                    // boss and minion key is checked as found.
                    Assert.Equal(difficulty.Bosses.Count, difficulty.BossesObj.Count);
                    Assert.Equal(difficulty.Minions.Count, difficulty.MinionsObj.Count);
                }
                // Suggested levels may repeat but never fall: 5 after 5 passes, 5 after 6 fails,
                // and the message names the level.
                Assert.True(level.Difficulties[0].suggestedLevel >= suggested, "level " + level.Id);
                suggested = level.Difficulties[0].suggestedLevel;
                Assert.NotNull(ldm.getMainBossByLevelId(level.Id));
            }
            // Single fails if level 99 has no boss or more than one.
            Assert.Equal("STONE_GOLEM", ldm.getLevelbyId(99).Difficulties[0].BossesObj.Single().Key);
            // Dungeons must be exactly ids 1 to 5, in order.
            Assert.Equal(Enumerable.Range(1, 5), ldm.levelData.Dungeons.Select(dungeon => dungeon.Id));
            foreach (Dungeon dungeon in ldm.levelData.Dungeons)
            {
                // Every level a dungeon lists must exist, and its loot list must not be null.
                Assert.All(dungeon.containedLevels, id => Assert.NotNull(ldm.getLevelbyId(id)));
                Assert.NotNull(dungeon.getAllLoots());
            }
        }

        /// <summary>Every quest QuestDataManager.cs names, with its title, description and three dialogs in en_US.</summary>
        [Fact]
        public void EveryQuestTheCodeNamesLoadsWithItsTexts()
        {
            Start();
            // Ten named quests, then QUEST_ORRA_1, QUEST_MEVOR_1, QUEST_EDWIN_1, QUEST_ORRA_2 and
            // so on up to 5: 15 giver quests, 25 keys in all.
            var keys = new[] { "QUEST_MAP_FRAG_SOUL_QUARTER", "QUEST_MAP_FRAG_MIDNIGHT", "QUEST_MAP_FRAG_BIO_QUARTER", "QUEST_MAP_FRAG_DINING_HALL",
                "QUEST_MAP_FRAG_OUTER_COURTYARD", "QUEST_MAP_FRAG_DEPTH", "QUEST_FINISH_LOWMORE", "QUEST_MAP_FINISH_MIDNIGHT_INNER",
                "QUEST_MAP_FRAG_GUARDIANS", "QUEST_DEFEAT_ALL_GUARDIANS" }
                .Concat(Enumerable.Range(1, 5).SelectMany(i => new[] { "ORRA", "MEVOR", "EDWIN" }.Select(giver => "QUEST_" + giver + "_" + i)));
            foreach (string key in keys)
            {
                Quest quest = QuestDataManager.getQuestByKey(key);
                // Assert.True with the key as its message, so a failure names the quest.
                Assert.True(quest != null, key);
                // Title and description are checked as keys into the text table, the same as the
                // three dialog keys.
                foreach (string text in new[] { quest.title, quest.desc, quest.startDialogKey, quest.inProgressDialogKey, quest.completeDialogKey })
                    Assert.True(LocalizationManager.LOCM.enUSText.ContainsKey(text), key + ": " + text);
            }
        }

        /// <summary>The zone titles the item atlas's travel button names for each level's zone, and the trio modal's texts, in en_US.</summary>
        [Fact]
        public void EveryZoneTitleAndTrioModalTextIsInEnUs()
        {
            Start();
            // Each level's Zone number is cast to Zone.ZoneType to get its title key; levels that
            // share a zone only repeat the same check. Six giver tutorial keys and three trio keys
            // are added.
            var keys = LevelDataController.LDM.levelData.Levels.Select(level => UtilsManager.getZoneTitleByZoneType((Zone.ZoneType)level.Zone))
                .Concat(new[] { "ORRA", "MEVOR", "EDWIN" }.SelectMany(giver => new[] { "TUT_" + giver + "_INTRO", "TUT_" + giver + "_ATTRIBUTES" }))
                .Concat(new[] { "TUT_TRIO_CHAOS_COLLECT", "TUT_TRIO_CHAOS_MORE", "TUT_TRIO_CHAOS_DONE" });
            foreach (string key in keys)
                Assert.True(LocalizationManager.LOCM.enUSText.ContainsKey(key), key);
        }
    }
}
