using Xunit;

namespace Game.Tests
{
    /// <summary>Idle exploring at home: the chaos crystal countdown ticks once the Sanguine Province (level 10) is won on Insane.</summary>
    public class IdleTests : TestScene
    {
        [Fact]
        public void TheIdleTicksAtHomeOnlyAfterLevelTenInsane()
        {
            Play(FirstVictoryHome);
            PlayerData player = PlayerDataController.PDM.currentPlayerData;
            int countdown = player.chaosCrystalTimeLeft;
            Continue(null, "wait 3");
            Assert.True(string.IsNullOrEmpty(player.lastTickDateTimeInt));
            Assert.Equal(countdown, player.chaosCrystalTimeLeft);

            Continue(null,
                "call PlayerDataController.updateLevelSaveData 10 0 Normal 60",
                "call PlayerDataController.updateLevelSaveData 10 0 Insane 60",
                "wait 3");
            Assert.False(string.IsNullOrEmpty(player.lastTickDateTimeInt));
            // a countdown at zero gives a crystal and starts again from the full time
            Assert.Equal(countdown > 3 ? countdown - 3 : IdleManager.MAX_CHAOS_CRYSTAL_SECONDS - 2, player.chaosCrystalTimeLeft);
        }
    }
}
