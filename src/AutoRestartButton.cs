/*
 * Counts down a timer on the battle success screen and then returns to battle automatically.
 * Clicking the button or disabling it cancels the countdown. When the chaos preference is on, it
 * also spends crystals to re-apply chaos to the current level before restarting.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoRestartButton : MonoBehaviour
{
    public Button MainButton;
    public Image Fill;
    public Text ButtonText;
    public BattleSuccessUIManager BattleSuccessUIManager;
    public float restartDelay = 5;
    public float maxRestartDelay = 5;
    public int prevTier;
    bool isHovered = false;
    bool isCanceled = false;
    bool isDone = false;

    /// <summary>
    /// Enabling always restarts the countdown from maxRestartDelay. The object turns itself off
    /// unless the AUTO_RESTART achievement is unlocked and the preference equals 1.
    /// </summary>
    void OnEnable()
    {
        isCanceled = false;
        isDone = false;
        restartDelay = maxRestartDelay;
        if(!PlayerDataController.PDM.AchievementUnlocked("AUTO_RESTART") || PlayerPrefs.GetInt(OtherGameDataController.AUTO_RESTART_KEY) != 1){
            isCanceled = true;
            gameObject.SetActive(false);
            return;
        }
        // Clearing the runtime listeners first keeps repeated enables from stacking cancel
        // handlers.
        MainButton.onClick.RemoveAllListeners();
        MainButton.onClick.AddListener(() => cancel());
    }

    void OnMouseEnter(){
        isHovered = true;
    }

    void OnMouseExit(){
        isHovered = false;
    }

    void Update()
    {
        if(isCanceled || isDone){
            return;
        }
        restartDelay -= Time.deltaTime;
        // The bar drains in proportion to the time left, e.g. 2.5 of 5 seconds gives 0.5.
        Fill.fillAmount = restartDelay / maxRestartDelay;
        ButtonText.text = isHovered ? "Cancel" : "Restarting in " + string.Format("{0:F0}", restartDelay);
        if (restartDelay <= 0){
            finished();
        }
    }

    void cancel(){
        isCanceled = true;
        gameObject.SetActive(false);
    }

    void finished(){
        if(PlayerPrefs.GetInt(OtherGameDataController.AUTO_RESTART_WITH_CHAOS_KEY) == 1){
            // The level is a dungeon only when CurrentDungeon exists and has a nonzero Id;
            // otherwise CurrentLevel is used.
            bool isDungeon = LevelDataController.LDM.CurrentDungeon != null && LevelDataController.LDM.CurrentDungeon.Id != 0;
            int levelId = -1;
            if(isDungeon){
                levelId = LevelDataController.LDM.CurrentDungeon.Id;
            } else {
                levelId = LevelDataController.LDM.CurrentLevel.Id;
            }

            // Each pass spends one crystal and adds one chaos, but only while more than one is
            // owned. Example: prevTier 3 with 3 crystals owned adds chaos twice and leaves 1
            // crystal.
            for (int k = 0; k < prevTier; k++)
            {
                long chaosCrystalOwned = MaterialDataController.MATDM.getMaterialOwnedByKey("CHAOS_CRYSTAL");
                if(chaosCrystalOwned > 1){ // need to acc for the one just used the the battle success screen reroll
                    MaterialDataController.MATDM.acquireMaterial("CHAOS_CRYSTAL", -1, false);
                    MonsterModManager.MMC.addChaosToLevel(levelId, isDungeon);
                }
            }
        }
        
        // isDone stops Update from calling finished again on later frames.
        gameObject.SetActive(false);
        isDone = true;
        BattleSuccessUIManager.returntoBattle();
    }
}
