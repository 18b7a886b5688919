using System;
using System.Linq;
using Xunit;

namespace Game.Tests
{
    /// <summary>Idle exploring at home: the chaos crystal countdown ticks once the Sanguine Province (level 10) is won on Insane.</summary>
    public class IdleTests : TestScene
    {
        static readonly string[] SanguineInsane =
        {
            "call PlayerDataController.updateLevelSaveData 10 0 Normal 60",
            "call PlayerDataController.updateLevelSaveData 10 0 Insane 60",
        };

        [Fact]
        public void TheIdleTicksAtHomeOnlyAfterLevelTenInsane()
        {
            Play(FirstVictoryHome);
            PlayerData player = PlayerDataController.PDM.currentPlayerData;
            int countdown = player.chaosCrystalTimeLeft;
            Continue(null, "wait 3");
            Assert.True(string.IsNullOrEmpty(player.lastTickDateTimeInt));
            Assert.Equal(countdown, player.chaosCrystalTimeLeft);

            Continue(null, SanguineInsane.Append("wait 3").ToArray());
            Assert.False(string.IsNullOrEmpty(player.lastTickDateTimeInt));
            // a countdown at zero gives a crystal and starts again from the full time
            Assert.Equal(countdown > 3 ? countdown - 3 : IdleManager.MAX_CHAOS_CRYSTAL_SECONDS - 2, player.chaosCrystalTimeLeft);
        }

        /// <summary>Saved with its last tick an hour ago, the game loaded in a new run pops the offline reward at home: three crystals.</summary>
        [Fact]
        public void AnHourAwayPopsTheOfflineRewardAtTheNextHome()
        {
            Play(FirstVictoryHome.Concat(SanguineInsane).Append("wait 2").ToArray());
            PlayerDataController.PDM.currentPlayerData.lastTickDateTimeInt = "{\"value\":" + DateTime.UtcNow.AddHours(-1).ToFileTimeUtc() + "}";
            PlayerDataController.PDM.SavePlayerData();
            UnityEngine.Engine.Reset();
            RestoreStatics();

            string home = Play("click SaveSlot0/saveSlotButton", "wait 5", "screen");
            Assert.Contains("ModalCanvas/IdleExploreModal/ChaosCrystalContainer/Text: 3", home);
        }
    }
}
