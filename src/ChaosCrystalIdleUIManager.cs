/*
 * Shows how far the idle chaos crystal timer has progressed, as a slider and as a countdown text,
 * every frame.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ChaosCrystalIdleUIManager : MonoBehaviour
{
    public Text ChaosCrystalRewardTimeLeft;
    public Slider ChaosCrystalPercentageSlider;

    void OnEnable()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Progress is elapsed time over the maximum: a timer at half the maximum gives 0.5, and a
        // full timer gives 0.
        ChaosCrystalPercentageSlider.value = (float)(IdleManager.MAX_CHAOS_CRYSTAL_SECONDS - PlayerDataController.PDM.currentPlayerData.chaosCrystalTimeLeft) / (float)IdleManager.MAX_CHAOS_CRYSTAL_SECONDS;
        ChaosCrystalRewardTimeLeft.text = OtherGameDataController.convertFloatToTime(PlayerDataController.PDM.currentPlayerData.chaosCrystalTimeLeft, "#00:00");
    }
}
