/*
 * Explore screen view holder: when enabled it shows the explore tutorial if the player has no
 * recorded last tick time, then starts IdleManager ticking.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExploreViewUIManager : MonoBehaviour
{
    public ScreenManager ScreenManager;

    public Text CurrentKeyText;
    public GameObject EXPPercentageSlider;
    public Text EXPTimeLeftText;
    public Text EXPRewardText;
    public GameObject GoldPercentageSlider;
    public Text GoldTimeLeftText;
    public Text GoldRewardText;
    public GameObject KeyPercentageSlider;
    public Text KeyTimeLeftText;
    public Button openEXPChest;
    public GameObject currencyChestPrefab;
    public Button openCurrencyChest;

    public Sprite ExpBook;
    public Sprite ChaosCrystal;
    public Sprite MutationCrytstal;
    public Sprite Coin;

    private void OnEnable()
    {
        // A null or empty lastTickDateTimeInt triggers the tutorial; the tick starts whether or
        // not the tutorial was shown.
        if (PlayerDataController.PDM.currentPlayerData.lastTickDateTimeInt == null || PlayerDataController.PDM.currentPlayerData.lastTickDateTimeInt == string.Empty)
        {
            ScreenManager.showTUT_ExploreModal();
        }

        IdleManager.IDM.startTick();
    }

    private void Update()
    {
    }
    
}
