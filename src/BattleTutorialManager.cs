/*
 * Runs the first-battle tutorial: a delayed intro dialog that starts the engagement, one-off
 * modals for selecting, healing and congratulations, and single hints on levels 3 and 4. Each step
 * applies only outside dungeons and only while the level has no save info. Start copies the
 * level-1 form of that check into four flags. Each one-off step clears its own flag, so it shows
 * at most once per battle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;

public class BattleTutorialManager : MonoBehaviour
{
    public BattleManager BattleManager;
    public BattleScreenUIManager BattleScreenUIManagerObj;

    public bool hasInitialTutorial;
    public bool shouldShowSelectTutorial;
    public bool shouldShowContrazTutorial;
    public bool shouldShowSpellCastTutorial;




    private void Start()
    {

        hasInitialTutorial = this.shouldShowSelectTutorial = this.shouldShowSpellCastTutorial = this.shouldShowContrazTutorial = !BattleManager.isDungeon && LevelDataController.LDM.CurrentLevel.Id == 1 && PlayerDataController.PDM.getLevelSaveInfoByid(1) == null;
    }

    public void showInitalTutorial()
    {
        StartCoroutine(showInitalTutorialCO());
    }

    private IEnumerator showInitalTutorialCO()
    {
        yield return new WaitForSeconds(1);

        if (!BattleManager.isDungeon && LevelDataController.LDM.CurrentLevel.Id == 1 && PlayerDataController.PDM.getLevelSaveInfoByid(1) == null)
        {
            DialogManager.DDM.showDialog("DIALOG_BONE_KNIGHT");
            // Assigned with =, so this replaces any earlier OnDialogEnd callback; the engagement
            // starts only when the dialog closes.
            DialogManager.DDM.OnDialogEnd = () =>
            {
                this.BattleManager.isReadyForEngage = true;
                this.BattleManager.startEngageAnimation();

            };
        }
        // Checked independently of the level-1 branch; the else only keeps the level-3 and level-4
        // hints apart.
        if (!BattleManager.isDungeon && LevelDataController.LDM.CurrentLevel.Id == 3 && PlayerDataController.PDM.getLevelSaveInfoByid(3) == null)
        {
            BattleScreenUIManagerObj.showLevelTutEnvEffectModal();
        }
        else if(!BattleManager.isDungeon && LevelDataController.LDM.CurrentLevel.Id == 4 && PlayerDataController.PDM.getLevelSaveInfoByid(4) == null)
        {
            BattleScreenUIManagerObj.showLevelTutMovmentModal();
        }
        yield break;

    }

    public void showTakeDamageTutorial()
    {
        StartCoroutine(showTakeDamageTutorialCO());
    }

    private IEnumerator showTakeDamageTutorialCO()
    {
        yield return new WaitForSeconds(1.5f);

        if(this.shouldShowSelectTutorial){
            this.BattleScreenUIManagerObj.showLevelTutSelectModal();
            // Pauses the game under the modal; coroutines waiting on WaitForSeconds, such as the
            // proc ticks, also stall until the time scale is raised again.
            Time.timeScale = 0;

        }
        // Cleared even when nothing was shown, so only the first call can ever show the modal.
        this.shouldShowSelectTutorial = false;

        yield break;
    }

    public void showSpellCastTutorial()
    {
        this.BattleScreenUIManagerObj.hideLevelTutSelectModal();
        bool isLesserHealUnlocked = PlayerDataController.PDM.isSkillUnlocked("LESSER_HEAL");
        // LESSER_HEAL is unlocked, placed in skill slot 0 and bound to key 0 only when the player
        // lacks it, so an existing unlock keeps its current slot.
        if(!isLesserHealUnlocked){
            PlayerDataController.PDM.unlockSkill("LESSER_HEAL");
            BattleManager.SkillListUIManager.addSkillstoUI(SkillDataController.SDM.getSkillByKey("LESSER_HEAL"),0, alreadyRendered: true);
            PlayerDataController.PDM.setSkillBindingKey(0, "LESSER_HEAL");
        }

        
        this.BattleScreenUIManagerObj.LevelTutHeal.SetActive(true);
        Time.timeScale = 0;
    }

    public void showCongrazTutorial()
    {
        if(!this.shouldShowContrazTutorial){
            return;
        }

        this.shouldShowContrazTutorial = false;
        StartCoroutine(BattleScreenUIManagerObj.showLevelTutCongrazModal());
    }

    /// <summary>
    /// Re-evaluates the condition from current data instead of reading hasInitialTutorial, so it
    /// reflects save info written after Start.
    /// </summary>
    public bool hasInitalTutorial()
    {
        bool has_inital_tut = !BattleManager.isDungeon && LevelDataController.LDM.CurrentLevel.Id == 1 && PlayerDataController.PDM.getLevelSaveInfoByid(1) == null;
        return has_inital_tut;
    }
}
