using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The level modal's difficulty steps (Normal, Brutal, Insane). Each step marks itself as the
/// selected one and makes its difficulty the current one; when that changes the difficulty, the
/// level modal is redrawn for it, so its step buttons can call these same methods.
/// </summary>
public class StepControl : MonoBehaviour
{
    /// <summary>
    /// The selected marks of the steps, in difficulty order: Normal, Brutal, Insane.
    /// </summary>
    public List<GameObject> SelectedSteps = new List<GameObject>();
    public LevelDescriptionModalController LevelDescriptionModalController;

    public void Normal()
    {
        selectStep(Level.DifficultyData.Normal);
    }

    public void Brutal()
    {
        selectStep(Level.DifficultyData.Brutal);
    }

    public void Insane()
    {
        selectStep(Level.DifficultyData.Insane);
    }

    private void selectStep(Level.DifficultyData difficulty)
    {
        for (int i = 0; i < SelectedSteps.Count; i++)
        {
            SelectedSteps[i].SetActive(i == (int)difficulty);
        }

        if (LevelDataController.LDM.getCurrentDifficulty() == difficulty)
        {
            return;
        }

        LevelDataController.LDM.setDifficultyOnCurrentLevel(difficulty);
        if (LevelDescriptionModalController != null && LevelDataController.LDM.CurrentLevel != null)
        {
            LevelDescriptionModalController.showLevelModal();
            LevelDescriptionModalController.UpdateDifficultyBar();
            LevelDescriptionModalController.updateEXPView();
            LevelDescriptionModalController.LevelDescriptionBossInfoViewController.refreshCurrentView();
            // an open loot view shows the loot of the difficulty now chosen
            if (LevelDescriptionModalController.LootView.activeSelf)
            {
                LevelDescriptionModalController.updateLootView();
            }
        }
    }
}
