/*
 * Shows a selected tarot card's details and lets the player exchange a stack of copies for its
 * reward. Initialize fills the panel from material data and wires the exchange button. An exchange
 * spends the cards and applies the reward, then rebuilds the tarot list, reinitializes on the
 * still-selected key and refreshes the inventory, so each view shows the new counts.
 */
using Assets.FantasyInventory.Scripts.Data;
using Assets.FantasyInventory.Scripts.Enums;
using Assets.FantasyInventory.Scripts.Interface;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TarotCardItemInfo : MonoBehaviour{

    public Image Icon;
    public Sprite DefaultIcon;
    public Text Name;
    public Text UniqueText;
    public TextMeshProUGUI DescriptionTextMeshPro;
    public TextMeshProUGUI AcquireDescriptionPro;
    public GameObject ExchangeButton;

    public TarotInventory tarotInventory;

    public Assets.FantasyInventory.Scripts.Interface.Inventory Inventory;
    public MenuUIManager MenuUIManagerObj;
    public TarotInventory TarotInventory;

    /// <summary>
    /// Returns the panel to its placeholder texts and default icon, with the exchange button
    /// hidden.
    /// </summary>
    public void Reset()
    {
        Name.text = "Tarot Card";
        UniqueText.text = string.Empty;
        DescriptionTextMeshPro.text = $"Select a Tarotcard to view its reward";
        AcquireDescriptionPro.text = $"Select a Tarotcard to see how to acquire it";
        Icon.sprite = DefaultIcon;
        ExchangeButton.SetActive(false); 
    }

    public void Initialize(string selectedTaroCardKey)
    {
        StackableMaterial selectedTarotCard = MaterialDataController.MATDM.getMaterialByKey(selectedTaroCardKey);
        Name.color = OtherGameDataController.getArtifactTextColorbyRarity(Artifact.RarityType.Legendary);
        Name.text = selectedTarotCard.Name;
        UniqueText.text = $"(TarotCard)";
        Icon.sprite  = MaterialDataController.MATDM.getMaterialByKey(selectedTarotCard.Key).Icon;
        DescriptionTextMeshPro.text = getTaroCardDescriptionByCard(selectedTarotCard);
        AcquireDescriptionPro.text = selectedTarotCard.TarotCardAcquireDescription;
        // The button appears only when the owned count reaches the needed count; for example,
        // owning 2 of a card that needs 3 hides it.
        ExchangeButton.SetActive( MaterialDataController.MATDM.getMaterialOwnedByKey(selectedTarotCard.Key) >= selectedTarotCard.GetNumNeeded(selectedTarotCard, null, null, null, null));
        // Clearing listeners first keeps repeated Initialize calls from stacking several exchange
        // handlers on one click.
        ExchangeButton.GetComponent<Button>().onClick.RemoveAllListeners();
        ExchangeButton.GetComponent<Button>().onClick.AddListener(() => {
            exchangeTaroCardByCard(selectedTarotCard);
        });
    }

    public string getTaroCardDescriptionByCard(StackableMaterial TarotCard)
    {
        // The pentacles card's reward is a gold amount fetched at call time, so its text is built
        // from that amount instead of the stored Description.
        if (TarotCard.Key == "T_PENTACLES")

        {
            long goldReward = MaterialDataController.getPentaclesGoldReward();
            return $"Exchange {TarotCard.GetNumNeeded(TarotCard,null,null,null,null)} for\n{goldReward} Gold";
        }
        else
        {
            return $"Exchange {TarotCard.GetNumNeeded(TarotCard, null, null, null, null)} for\n{TarotCard.Description}";
        }
    }

	public void exchangeTaroCardByCard(StackableMaterial TarotCard)
	{
        int neededCardNum = TarotCard.GetNumNeeded(TarotCard, null, null, null, null);
        // Rechecks ownership, since the method is public and counts can change after Initialize
        // showed the button.
        if (MaterialDataController.MATDM.getMaterialOwnedByKey(TarotCard.Key) < neededCardNum)
        {
            return;
        }
        // A negative amount passed to acquireMaterial deducts the cards before the use is logged
        // and the reward applied.
        MaterialDataController.MATDM.acquireMaterial(TarotCard.Key, -neededCardNum, false);
        MaterialDataController.MATDM.globalLogUseMaterial(TarotCard.Key, neededCardNum);
        ArtifactSaveAttribute tempAttribute = new ArtifactSaveAttribute();
        TarotCard.ArtifactUse(TarotCard, null, null, null, ref tempAttribute);
        MaterialDataController.MATDM.checkMaterialUsedAchievement();
        TarotInventory.initTarotInventory();
        Initialize(TarotInventory.selectedTaroCardKey);
        Inventory.Refresh();
    }
}
