using System.Linq;
using Assets.FantasyInventory.Scripts.Data;
using Assets.FantasyInventory.Scripts.Interface;
using Assets.FantasyInventory.Scripts.Interface.Elements;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The home menu's views as the start builds them, opened by a returning player.</summary>
    public class MenuTests : TestScene
    {
        static int Acquire(string key)
        {
            return PlayerDataController.PDM.acquireAritfact(new ArtifactSaveInfo { ArtifactKey = key }).savedArtifactId;
        }

        /// <summary>
        /// After the first victory the player gains three artifacts, equips the sword in the first weapon slot and
        /// quits; back in the game from the save slot, each view opens from the menu and the escape key closes it, and
        /// the armory shows the sword in its slot and the other two in its bag.
        /// </summary>
        [Fact]
        public void AReturningPlayerOpensEachViewAndSeesTheAcquiredItemsInTheArmory()
        {
            Play(FirstVictoryHome);
            int sword = Acquire("SIMPLE_SWORD");
            int[] bag = { Acquire("SIMPLE_BOW"), Acquire("SIMPLE_HAT") };
            PlayerDataController.PDM.equipArtifactSaveInfoById(sword, (int)ItemSlot.Position.WEA1, PlayerDataController.PDM.currentPlayerData.selectedEquipmentSaveSlot);
            Engine.Reset();

            string[] views = { "Stats", "Atlas", "SkillTree", "SkillSetup", "DiceOfGreed", "Setting", "Achievement", "ChaosCrystal", "Waypoint", "Armory" };
            string output = Play(new[] { "click SaveSlot0/saveSlotButton", "wait 5" }
                .Concat(views.SelectMany(view => new[] { "call MenuUIManager.show" + view + "View", "wait 1", "screen", "key Escape", "wait 1" }))
                .Concat(new[] { "call MenuUIManager.showArmoryView", "wait 1" })
                .ToArray());

            Assert.Contains("scene: 0_menu", output);
            Assert.Contains("statsView/StatsView/OffensiveStatsContainer/FireDmgText: <color=#707070FF>Fire Damage:</color> / <color=#FF6A3DFF>0 (0)</color>", output);
            Assert.Contains("skillSetupView/SpellInfoName: Lesser Heal", output);
            Assert.False(Object.FindObjectOfType<StatsViewUIManager>(true).gameObject.activeSelf);
            Inventory armory = Object.FindObjectOfType<Inventory>();
            Assert.Equal(bag, armory.Bag.Items.Select(item => item.ArtifactSaveInfo.savedArtifactId).OrderBy(id => id));
            Assert.Equal(bag.Length, armory.Bag.Grid.childCount);
            Item equipped = armory.Equipment.FindItem(armory.Equipment.getItemSlotByPosition(ItemSlot.Position.WEA1));
            Assert.Equal(sword, equipped.ArtifactSaveInfo.savedArtifactId);
        }

        /// <summary>
        /// The first scene opens with no message: escape shows the settings. A slot's rename asks for the name in the
        /// input modal, which closes once confirmed.
        /// </summary>
        [Fact]
        public void TheFirstSceneOpensTheSettingsAndRenamesASlot()
        {
            Play(FirstVictoryHome);
            Engine.Reset();
            Play("key Escape");
            Assert.True(MessageModalUIManager.MMUIM.SETTING_MODAL.activeSelf);

            Continue(null, "click SaveSlot0/editButton", "type INPUT_MODAL_INPUT_FIELD Hero", "click INPUT_MODAL_CONFIRM_BTN");
            Assert.False(MessageModalUIManager.MMUIM.INPUT_MODAL.activeSelf);
            Assert.Equal("Hero", PlayerDataController.PDM.currentPlayerData.saveSlotName);
        }

        /// <summary>
        /// Back after an hour away, with the Sanguine Province beaten on Insane, the player is shown the three chaos
        /// crystals gained meanwhile.
        /// </summary>
        [Fact]
        public void AnHourAwayShowsTheChaosCrystalsGained()
        {
            Play(FirstVictoryHome);
            PlayerData player = PlayerDataController.PDM.currentPlayerData;
            player.LevelSaveData.Add(new LevelCompleteionSaveInfo { LevelId = (int)Constants.LevelIds.SANGUINE_PROVINCE, InsaneDone = true });
            player.lastTickDateTimeInt = "{\"value\":" + System.DateTime.UtcNow.AddHours(-1).ToFileTimeUtc() + "}";
            PlayerDataController.PDM.SavePlayerData();
            Engine.Reset();

            string output = Play("click SaveSlot0/saveSlotButton", "wait 5", "screen");
            Assert.Contains("ModalCanvas/IdleExploreModal/ChaosCrystalContainer/Text: 3", output);
        }

        /// <summary>The music slider keeps its level, which the audio manager plays the music at.</summary>
        [Fact]
        public void TheMusicSliderSetsTheMusicLevel()
        {
            Play(FirstVictoryHome);
            Continue(null, "click SETTINGS", "call VolumnControl.slideBGM 0.5");
            Assert.Equal(0.5f, PlayerPrefs.GetFloat(OtherGameDataController.BGM_LEVEL));
        }

        /// <summary>
        /// The Trio asks for floor 7 at all three altars: floors 9, 9 and 4 leave it locked when the achievements view
        /// backfills, and give no bonus weapon slot.
        /// </summary>
        [Fact]
        public void TheTrioStaysLockedUntilEveryAltarReachesFloorSeven()
        {
            Play(FirstVictoryHome);
            PlayerData player = PlayerDataController.PDM.currentPlayerData;
            player.highestOrraFloor = 9;
            player.highestMevorFloor = 9;
            player.highestEdwinFloor = 4;
            Continue(null, "call MenuUIManager.showAchievementView", "wait 1");
            Assert.False(PlayerDataController.PDM.AchievementUnlocked("TRIO_FULL_7"));
            Assert.Equal(0, player.bonusWeaponSlot);
        }
    }
}
