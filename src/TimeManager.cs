/*
 * Pauses and resumes a battle through a pause panel: each call is ignored while battleManager
 * reports an animation, pausing freezes scaled time and sound effects, and continuing restores
 * both.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeManager : MonoBehaviour
{
    public BattleManager battleManager;
    public GameObject RestartBtn, HomeBtn, WorldBtn;
    public GameObject pausePanel;
    public bool isPaused = false;

    private void Update()
    {
    }
    public void PauseGame()
    {
        if (battleManager.isInAnimation)
            return;
        bool inDungeon = (LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0);
        bool isBoss = (LevelDataController.LDM.CurrentLevel != null && LevelDataController.LDM.CurrentLevel.isDepthRoom);
        // World and Home buttons are shown only when the save lookup for id 1 returns a record.
        if (PlayerDataController.PDM.getLevelSaveInfoByid(1, false) != null)
        {
            WorldBtn.SetActive(true);
            HomeBtn.SetActive(true);
        }
        else
        {
            WorldBtn.SetActive(false);
            HomeBtn.SetActive(false);

        }
        AudioManager.pauseSFX();
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        // A time scale of zero stops scaled time, so time-driven gameplay and physics halt until
        // ContinueGame sets it back to 1.
        Time.timeScale = 0;
        isPaused = true;
        pausePanel.SetActive(true);

    }

    public void ContinueGame()
    {
        if (battleManager.isInAnimation)
            return;
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");
        Time.timeScale = 1;
        isPaused = false;
        AudioManager.resumeSFX();
        pausePanel.SetActive(false);

    }

    public void OnDisable()
    {
        AudioManager.resumeSFX();
    }
}
