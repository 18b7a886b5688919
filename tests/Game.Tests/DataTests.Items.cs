/*
 * Checks that every key the game's source looks up by literal string exists in the loaded data,
 * that chaos tier 5 rolls its mods, and plays several item flows. KeysNamed scans the text of
 * src/, so the key checks follow the code rather than a fixed list. The flows cover feeding and
 * cleansing a chaos crystal, crafting on a prepared sword, socketing runes, an equipped artifact's
 * battle effect and an achievement's stats reward. CraftOn saves its setup and reloads it through
 * save slot 0, so the armory opens on saved data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Assets.FantasyInventory.Scripts.Interface.Elements;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The materials, monster mods, achievements and artifacts the code names, and the jobs that use them.</summary>
    public partial class DataTests
    {
        /// <summary>The keys the given lookups name with a literal string in the files of src/ that match the pattern.</summary>
        static IEnumerable<string> KeysNamed(string lookups, string files = "*.cs")
        {
            // Starts from the test binaries' folder and walks up one directory at a time until one
            // holds src/Program.cs.
            string folder = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(folder, "src", "Program.cs"))) folder = Path.GetDirectoryName(folder);
            // Joins every matching file into one string, so a single regex pass covers them all.
            string code = string.Join("\n", Directory.GetFiles(Path.Combine(folder, "src"), files, SearchOption.AllDirectories).Select(File.ReadAllText));
            // lookups is a regex fragment with alternatives split by |. The pattern takes one
            // alternative, an optional "(", whitespace and a quoted run of capitals, digits and
            // underscores. So acquireMaterial("GOLD", 5) yields GOLD and item.Key == "X" yields X;
            // keys built at run time or containing lowercase letters are not seen. Distinct drops
            // repeats.
            return Regex.Matches(code, "(?:" + lookups + @")\(?\s*""([A-Z0-9_]+)""").Select(m => m.Groups[1].Value).Distinct();
        }

        [Fact]
        public void EveryMaterialAchievementAndRuneTheCodeNamesIsInTheData()
        {
            // The data must be loaded before any lookup below.
            Start();
            // missing gathers five sources: material keys named in the code, item.Key comparisons
            // in MaterialDataController.2.cs, achievement keys, rune-word runes, and the upgrade
            // targets of upgradeable materials. A rune whose key is unknown gives null through ?.
            // and so also counts as not a RUNE.
            var missing = KeysNamed("getMaterialByKey|acquireMaterial|getMaterialOwnedByKey|MaterialAcquiredData|TrioCraftRequirement")
                .Concat(KeysNamed("item.Key ==", "MaterialDataController.2.cs"))
                .Where(key => MaterialDataController.MATDM.getMaterialByKey(key) == null)
                .Concat(KeysNamed("UnlockAchievement|getAchievementByKey|AchievementUnlocked").Where(key => AchievementDataController.ACHIDM.getAchievementByKey(key) == null))
                .Concat(SocketDataController.runeWords.SelectMany(word => word.runeKey).Where(key => MaterialDataController.MATDM.getMaterialByKey(key)?.materialType != StackableMaterial.MaterialType.RUNE))
                .Concat(MaterialDataController.MATDM.materialData.Materials.Where(m => m.isUpgradeable).Select(m => m.upgradedMatKey).Where(key => MaterialDataController.MATDM.getMaterialByKey(key) == null));
            // Assert.Empty lists the offending keys when it fails.
            Assert.Empty(missing);

            // getMaterialByType is called with true; at least one of the cards it returns must
            // have a positive drop weight.
            Assert.Contains(MaterialDataController.MATDM.getMaterialByType(StackableMaterial.MaterialType.TAROTCARD, true), card => card.dropWeight > 0);
            // For attributes whose postText is "%", the sign must not also appear in their text.
            Assert.All(AttributesManager.ATRM.AttributeData.ArtifactAttributes.Where(a => a.postText == "%"), a => Assert.DoesNotContain("%", a.text));
        }

        /// <summary>Tier 5 always rolls Formidable, Cruel and Wicked, then 2 attack, 3 defense and 4 or 5 special mods from pools without Cruel, Wicked and Thorn.</summary>
        [Fact]
        public void TheHighestChaosTierRollsEveryModItAsksForFromTheData()
        {
            Start();
            // The rolls are random, so 20 draws are taken to make a skipped or repeated mod likely
            // to show.
            for (int i = 0; i < 20; i++)
            {
                var rolled = MonsterModManager.MMC.getRolledAttributes(5).Select(mod => mod.modType).ToList();
                // 3 fixed mods plus 2 attack and 3 defense give 8; with 4 or 5 special mods that
                // is 12 or 13.
                Assert.InRange(rolled.Count, 12, 13);
                // Every rolled type must have its base attribute in the data.
                Assert.All(rolled, type => Assert.NotNull(MonsterModManager.MMC.getBaseAttributeByType(type)));
                // Exactly one Cruel and one Wicked means the pools never add a second copy to the
                // fixed one.
                Assert.Single(rolled, MonsterModAttribute.ModType.CRUEL);
                Assert.Single(rolled, MonsterModAttribute.ModType.WICKED);
                Assert.DoesNotContain(MonsterModAttribute.ModType.THORN, rolled);
            }
        }

        [Fact]
        public void AFedChaosCrystalAddsModsToTheLevelAndCleansingRemovesThem()
        {
            // The crystal is granted directly, then fed from level 1's description modal.
            Play(FirstVictoryHome.Concat(new[] { "call IdleManager.giveChaosCrystal 1", "call ScreenManager.goToWorldView", "wait 5", "click LevelDoor1",
                "call LevelDescriptionModalController.feedCrystal", "wait 2" }).ToArray());
            // The same reference is checked again after cleansing, with no fresh lookup.
            LevelCompleteionSaveInfo level = PlayerDataController.PDM.getLevelSaveInfoByid(1);
            Assert.Equal(1, level.numOfChaosCrystalFed);
            Assert.Contains(level.chaosMods, mod => mod.modType == MonsterModAttribute.ModType.FORMIDABLE);
            // Feeding used up the only crystal owned.
            Assert.Equal(0, MaterialDataController.MATDM.getMaterialOwnedByKey("CHAOS_CRYSTAL"));

            Continue(null, "call LevelDescriptionModalController.cleanseChaosAttributesForLevel");
            Assert.Equal(0, level.numOfChaosCrystalFed);
            Assert.Empty(level.chaosMods);
        }

        /// <summary>A sword with two augmentations at tier 1 and one stone of the maker, in the armory's crafting panel.</summary>
        static int CraftOn(params string[] lines)
        {
            // This first play only builds the save the crafting run will load.
            Play(FirstVictoryHome);
            var sword = new ArtifactSaveInfo { ArtifactKey = "ROLLED_SWORD" };
            // The loop adds three flat-HP augmentations at tier 1, quality 5.
            for (int i = 0; i < 3; i++)
                sword.SaveAttributes.Add(new ArtifactSaveAttribute { attributeType = ArtifactAttribute.AttriubteType.INCREASE_ALL_HP_FLAT, addedType = ArtifactAttribute.AddedType.AUGMENTATION, tier = 1, quality = 5 });
            // savedArtifactId is the id the armory selects later and the value CraftOn returns.
            int id = PlayerDataController.PDM.acquireAritfact(sword).savedArtifactId;
            MaterialDataController.MATDM.acquireMaterial("THE_MAKER", 1);
            MaterialDataController.MATDM.acquireMaterial("CURSED_SOUL", 1);
            // Saving, resetting the engine and loading slot 0 makes the menu start from the sword
            // and the two materials; the caller's lines run after the craft view opens.
            PlayerDataController.PDM.SavePlayerData();
            Engine.Reset();
            Play(new[] { "click SaveSlot0/saveSlotButton", "wait 5", "call MenuUIManager.showArmoryView", "wait 1", "call Inventory.SelectItemBySaveId " + id, "call Inventory.showCraftView" }.Concat(lines).ToArray());
            return id;
        }

        [Fact]
        public void TheCursedViewOffersItsRowsForACursedSoul()
        {
            CraftOn("call CraftingManager.showCursedView", "wait 1");
            // Finds the row by the start of its title; First throws if no row is shown.
            CraftingUpgradeRow addSocket = UnityEngine.Object.FindObjectsOfType<CraftingUpgradeRow>().First(row => row.titleText.StartsWith("Add a Jewel socket"));
            Assert.True(addSocket.GetComponent<UnityEngine.UI.Button>().interactable);
        }

        [Fact]
        public void AStoneOfTheMakerUpgradesAnAugmentation()
        {
            // The upgrade takes the first augmentation from tier 1 to 2 and spends the one stone.
            int id = CraftOn("call CraftingManager.showAugmentView", "call ScreenManager.showUpgradeAugmentationModal", "click UpgraddeAugmentOneButton");
            Assert.Equal(2, PlayerDataController.PDM.getArtifactSaveInfoById(id).SaveAttributes[0].tier);
            Assert.Equal(0, MaterialDataController.MATDM.getMaterialOwnedByKey("THE_MAKER"));
        }

        [Fact]
        public void TwoGreedRunesInTheRuneSocketsOfASwordFormGreed()
        {
            Start();
            // A new PlayerData is loaded, so the player data is reset without playing a session.
            PlayerDataController.PDM.LoadPlayerData(new PlayerData(), false);
            var sword = new ArtifactSaveInfo { ArtifactKey = "ROLLED_SWORD" };
            sword.sockets.Add(new Socket(StackableMaterial.MaterialType.RUNE));
            sword.sockets.Add(new Socket(StackableMaterial.MaterialType.RUNE));
            // sword now refers to the entry that acquireAritfact returns, and the socket calls
            // below use that entry.
            sword = PlayerDataController.PDM.acquireAritfact(sword);
            MaterialDataController.MATDM.acquireMaterial("GREED_RUNE", 2);

            // One rune in socket 0 forms no runeword yet.
            SocketDataController.SocketArtifact(sword, "GREED_RUNE", 0);
            Assert.Null(SocketDataController.getRunewordByArtifactSaveInfo(sword));
            SocketDataController.SocketArtifact(sword, "GREED_RUNE", 1);

            // The second rune completes the word, and the sword's displayed name becomes the
            // runeword's.
            Assert.Equal("Greed", ArtifactDataController.ADM.getArtifactByKey("ROLLED_SWORD").getArtifactName(sword));
            // Both runes were taken from the stock.
            Assert.Equal(0, MaterialDataController.MATDM.getMaterialOwnedByKey("GREED_RUNE"));
        }

        /// <summary>Leech on a weapon gives each party member that attacks a stack of Crave.</summary>
        [Fact]
        public void AnEquippedArtifactsEffectShowsInTheBattle()
        {
            Play(FirstVictoryHome);
            int leech = PlayerDataController.PDM.acquireAritfact(new ArtifactSaveInfo { ArtifactKey = "LEECH" }).savedArtifactId;
            // Equips Leech in the first weapon slot of the save's selected equipment set before
            // the battle starts.
            PlayerDataController.PDM.equipArtifactSaveInfoById(leech, (int)ItemSlot.Position.WEA1, PlayerDataController.PDM.currentPlayerData.selectedEquipmentSaveSlot);
            Continue(null, "call ScreenManager.goToWorldView", "wait 5", "click LevelDoor1", "call LevelDescriptionModalController.startLevel", "wait 3", "key Space", "wait 5");
            // Within 5 seconds of play, at least one party member carries Crave.
            Assert.Contains(UnityEngine.Object.FindObjectOfType<BattleManager>().currentCharacters, character => character.effectExist("CRAVE"));
        }

        /// <summary>The first victory unlocks First Encounter, whose reward adds to each party member's health in the stats.</summary>
        [Fact]
        public void AnUnlockedAchievementsRewardShowsInTheStats()
        {
            Play(FirstVictoryHome);
            // The unlocked health is read first; the view is then closed so it can be reopened
            // after the lock.
            string unlocked = Continue(null, "call MenuUIManager.showStatsView", "call StatsViewUIManager.SelectInfoType 1", "wait 1", "screen", "key Escape", "wait 1");
            // Locking the achievement removes its reward, so the next read shows the health
            // without it.
            PlayerDataController.PDM.LockAchievement("FIRST_ENCOUNTER");
            string locked = Continue(null, "call MenuUIManager.showStatsView", "call StatsViewUIManager.SelectInfoType 1", "wait 1", "screen");
            // The reward's worth is the 10 health between the two reads.
            Assert.Equal(Health(locked) + 10, Health(unlocked));
        }

        /// <summary>
        /// Reads the digits after the first HPText line's Health label; for "HPText:
        /// &lt;color=x&gt;Health: &lt;/color&gt;250" it returns 250. With no match the group is
        /// empty and int.Parse throws.
        /// </summary>
        static int Health(string screen) => int.Parse(Regex.Match(screen, @"HPText: .*Health: </color>(\d+)").Groups[1].Value);
    }
}
