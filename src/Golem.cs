/*
 * Adds a battle shortcut to the shared dialog: action button 1 loads level 99 at Normal difficulty
 * with no dungeon, then the base click logic runs.
 */
using UnityEngine;

public class Golem : NPC
{
    public ProgressSceneLoader ProgressSceneLoader;
    public override void OnMouseUp()
    {
        DialogManager.DDM.OnActionButton1Pressed = null;
        // Assigned before base.OnMouseUp runs, even when clicks are blocked.
        DialogManager.DDM.OnActionButton1Pressed = () =>
        {
            Level levelData = LevelDataController.LDM.getLevelbyId(99);
            LevelDataController.LDM.currentSelectedDifficulty = Level.DifficultyData.Normal;
            LevelDataController.LDM.CurrentLevel = levelData;
            LevelDataController.LDM.CurrentDungeon = null;
            StartCoroutine(this.ProgressSceneLoader.fadeAndChangeScene("1_battle"));
            DialogManager.DDM.endDialog();
        };
        base.OnMouseUp();
    }
}
