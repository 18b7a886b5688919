/*
 * Called as an animation event once the boss health bar finishes its intro, so boss status icons
 * appear after it.
 */
using UnityEngine;

public class BossHealthBarAnimationEvent : MonoBehaviour
{
    public BattleManager battleManager;

    public void onHealthBarFinishInit(){
        if(battleManager == null){
            return;
        }
        // Containers without a boss character are skipped.
        foreach(EnemyContainer eContainer in battleManager.allEnemiesContainers){
            if(eContainer.BossCharacterObj != null){
                eContainer.BossCharacterObj.setUpBossTotalStatusIcon();
            }
        }
    }

}
