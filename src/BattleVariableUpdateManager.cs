/*
 * Polls the current heal power every frame. When it differs from the last value seen, it notifies
 * every ongoing effect on every current character through HealpowerChangeHandler.
 */
using UnityEngine;

public class BattleVariableUpdateManager : MonoBehaviour
{
    public BattleManager battleManager;

    /// <summary>
    /// Starts at 0, so the first frame with a nonzero heal power triggers a notification.
    /// </summary>
    private int old_Healpower;
    public int new_Healpower;


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        this.new_Healpower = OtherGameDataController.getCurrentHealPower();

        if (this.old_Healpower != PlayerDataController.DeepClone(this.new_Healpower))
        {
            this.old_Healpower = PlayerDataController.DeepClone(this.new_Healpower);
            foreach (Character character in this.battleManager.currentCharacters)
            {
                foreach (EffectData effectItem in character.getOngoingEffects())
                {
                    effectItem.HealpowerChangeHandler(character, this.battleManager);
                }
            }

        }
    }
}
