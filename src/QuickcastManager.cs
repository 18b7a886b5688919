/*
 * When quick cast is on in PlayerPrefs and the battle is not paused, hovering over a player
 * character selects it in the battle manager.
 */
using UnityEngine;

public class QuickcastManager : MonoBehaviour {
	public BattleManager battleManager; 

	public OtherGameDataController.CharacterType characterType;
	public bool isEnemy;
	public Boss.Position position;
	void OnMouseEnter(){
		bool quickCastMode = PlayerPrefs.GetInt(OtherGameDataController.QUICK_CAST_KEY) == 1;
        if (quickCastMode && battleManager != null  && !battleManager.BattleTimeManager.isPaused) {
			if (isEnemy) {
            } else {
				// Returns early if this character is already selected, so it is not selected
				// again.
				if (battleManager.currentSelectedCharacter != null && battleManager.currentSelectedCharacter.characterType == characterType) return;
                battleManager.selectPlayer((int) characterType);
            }
        }
	}
}
