/*
 * Acquires a sword into the save after the first victory, selects it in the armory by its save id,
 * and augments it and locks its augmentations through scripted lines. The tests then read the
 * result straight from the save data, and the screen dump tells whether the reroll button's coin
 * text is shown.
 */
using System.Linq;
using Assets.FantasyInventory.Scripts.Data;
using Xunit;

namespace Game.Tests
{
    /// <summary>Augmenting an item in the armory.</summary>
    public class AugmentationTests : TestScene
    {
        /// <summary>A sword augmented, its first augmentation locked, then rerolled twice: three augmentations, the locked one kept.</summary>
        [Fact]
        public void ARerollReplacesTheUnlockedAugmentations()
        {
            Play(FirstVictoryHome);
            // The returned save id is what SelectItemBySaveId takes, so the armory selects this
            // very sword.
            int sword = PlayerDataController.PDM.acquireAritfact(new ArtifactSaveInfo { ArtifactKey = "SIMPLE_SWORD" }).savedArtifactId;
            Continue(null, "call MenuUIManager.showArmoryView", "wait 1", "call Inventory.SelectItemBySaveId " + sword,
                "call Inventory.Augment true", "call Inventory.LockAugment 1");
            // Held as an object so the later Assert.Same demands the same attribute instance, not
            // an equal one, after both rerolls.
            ArtifactSaveAttribute locked = Augments(sword).First();

            Continue(null, "call Inventory.Augment false", "call Inventory.Augment false");

            Assert.Equal(3, Augments(sword).Count);
            Assert.Same(locked, Augments(sword).Single(attribute => attribute.isLocked));
        }

        /// <summary>A sword's reroll button shows while an augmentation is unlocked, and hides once all three are locked.</summary>
        [Fact]
        public void TheRerollButtonHidesOnceAllThreeAugmentationsAreLocked()
        {
            Play(FirstVictoryHome);
            int sword = PlayerDataController.PDM.acquireAritfact(new ArtifactSaveInfo { ArtifactKey = "SIMPLE_SWORD" }).savedArtifactId;
            string twoLocked = Continue(null, "call MenuUIManager.showArmoryView", "wait 1", "call Inventory.SelectItemBySaveId " + sword,
                "call Inventory.Augment true", "call Inventory.LockAugment 1", "call Inventory.LockAugment 2", "screen");
            string allLocked = Continue(null, "call Inventory.LockAugment 3", "screen");

            // The coin text's path appearing in the dump stands for the reroll button being shown.
            Assert.Contains("armoryView/AugmentButton/CoinContainer/Text:", twoLocked);
            Assert.DoesNotContain("armoryView/AugmentButton/CoinContainer/Text:", allLocked);
        }

        static System.Collections.Generic.List<ArtifactSaveAttribute> Augments(int saveId)
        {
            // Filters on addedType so only augmentations count, not the sword's other attributes.
            return PlayerDataController.PDM.getArtifactSaveInfoById(saveId).SaveAttributes.Where(attribute => attribute.addedType == ArtifactAttribute.AddedType.AUGMENTATION).ToList();
        }
    }
}
