/*
 * Turns the rewards collected during a depth run into the player's saved materials and artifacts,
 * then lists them in a scrollable bag where artifacts and materials can be sold for gold. OnEnable
 * grants every material and artifact to player data, builds the shared currentInventory list, and
 * hands it to displayRewardRows, which fills the bag, picks a selection and clears the depth's
 * reward lists. SelectItem drives the item panel and the single-item sell button. Sell and SellAll
 * remove entries from both player data and currentInventory, add the gold, and then redraw the bag
 * through displayRewardRows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.FantasyInventory.Scripts.Data;
using Assets.FantasyInventory.Scripts.Interface.Elements;
using UnityEngine;
using UnityEngine.UI;

public class DepthAbandonWealthUIManager : MonoBehaviour
{
    public ScrollInventory Bag;
    public ItemInfo itemInfo;
    public GameObject SellButton;
    public Text SellAmountText;
    public GameObject SellAllButton;
    public Text SellAllAmountText;

    /// <summary>
    /// Items shown in the bag. Sell and SellAll replace it with filtered copies, so every change
    /// must be followed by displayRewardRows, which passes the new list to Bag.Initialize by
    /// reference.
    /// </summary>
    private List<Item> currentInventory = new List<Item>();
    private void OnEnable()
    {
        // With no active depth there are no rewards to grant, so the previous list and click
        // handlers stay as they were.
        if (DepthDataManager.currentDepth == null)
        {
            return;
        }
        currentInventory.Clear();
        // The static inventory callbacks are reassigned on each enable. Double-click and drag are
        // disabled, and right-click sells only while the cursor manager is in selling mode.
        InventoryItem.OnDoubleClick = null;
        InventoryItem.OnRightClick = (item) =>
        {
            if(CursorUIManager.CURSORUIM.isSelling){
                Sell(item);
            }
        };
        InventoryItem.OnDragStarted = null;
        InventoryItem.OnDragCompleted = null;
        InventoryItem.OnItemSelected = SelectItem;
        
        SellButton.SetActive(false);
        SellAllButton.SetActive(false);
        
        foreach(var materialData in DepthDataManager.currentDepth.acquiredMaterials){
            Item tempItem = new Item(Assets.FantasyInventory.Scripts.Enums.ItemId.Undefined, materialData.num, MaterialDataController.MATDM.getMaterialByKey(materialData.key));
            
            // The material is committed to player data here, before any display, so a later Sell
            // must undo it with a negative amount.
            MaterialDataController.MATDM.acquireMaterial(materialData.key, materialData.num, false);
            currentInventory.Add(tempItem);
        }
        
        // An index loop is used because each artifact is replaced by the returned socketed copy,
        // which a foreach could not assign back into the list.
        for(int i = 0; i < DepthDataManager.currentDepth.acquiredArtifacts.Count; i++){
            //Now handle socket separately since we are in depth
            DepthDataManager.currentDepth.acquiredArtifacts[i] = SocketDataController.addSocketToArtifact(DepthDataManager.currentDepth.acquiredArtifacts[i]);
        }
        
        foreach(var artData in DepthDataManager.currentDepth.acquiredArtifacts){
            //potentially add on the drop mods for the attributes
            List<ArtifactSaveAttribute> droppedAtts = new List<ArtifactSaveAttribute>();
            LootTableManager.LTM.modRolledAttributesBasedOnArtifact(ref droppedAtts, artData);

            // Unity's integer Random.Range excludes its upper bound, so the +1 makes
            // MAX_DROP_QUALITY_ROLL reachable. For example, a minimum of 1 and a maximum of 5
            // rolls 1 to 5.
            int rolledQuality = UnityEngine.Random.Range(OtherGameDataController.MIN_DROP_QUALITY_ROLL, OtherGameDataController.MAX_DROP_QUALITY_ROLL + 1);

            int tierRoll = 1;
            
            // When drop mods or pre-rolled attributes exist, they are merged with Union, which
            // drops duplicates by equality. Rarity and a hidden item level computed from that
            // merged set are also passed. Otherwise only key, quality, tier, sprite and sockets
            // are given.
            if(droppedAtts.Count > 0 || artData.tempRolledSavedAttributes.Count > 0){
                List<ArtifactSaveAttribute> combinedDropsAndRolled = droppedAtts.Union(artData.tempRolledSavedAttributes).ToList();
                
                ArtifactSaveInfo savedInfo = PlayerDataController.PDM.generateArtifactSaveInfoFromArtifact(new Dictionary<string, object>{
                    {PlayerDataController.OPT_ART_GEN_KEY , artData.Key},
                    {PlayerDataController.OPT_ART_GEN_QUALITY, rolledQuality},
                    {PlayerDataController.OPT_ART_GEN_SAVEATTRIBUTES, combinedDropsAndRolled},
                    {PlayerDataController.OPT_ART_GEN_TIER, tierRoll},
                    {PlayerDataController.OPT_ART_GEN_SPRITEINDEX, artData.spriteIndex},
                    {PlayerDataController.OPT_ART_GEN_RARITY, (int)artData.Rarity},
                    {PlayerDataController.OPT_ART_GEN_HIDDENITEMLEVEL, AttributesManager.ATRM.getREArtifactItemLevelByAttributes(combinedDropsAndRolled)},
                    {PlayerDataController.OPT_ART_GEN_SOCKETS, artData.tempRolledSockets}
                });
                
                PlayerDataController.PDM.acquireAritfact(savedInfo);

                Item tempArtifact = new Item(Assets.FantasyInventory.Scripts.Enums.ItemId.Undefined, 1, artData, savedInfo);
                
                // Each artifact is its own bag entry with count 1, tied to its saved id for later
                // selling.
                currentInventory.Add(tempArtifact);
            }
            else{
                ArtifactSaveInfo savedInfo = PlayerDataController.PDM.generateArtifactSaveInfoFromArtifact(new Dictionary<string, object>{
                    {PlayerDataController.OPT_ART_GEN_KEY , artData.Key},
                    {PlayerDataController.OPT_ART_GEN_QUALITY, rolledQuality},
                    //use tier for attrubute gen
                    {PlayerDataController.OPT_ART_GEN_TIER, tierRoll},
                    {PlayerDataController.OPT_ART_GEN_SPRITEINDEX, artData.spriteIndex},
                    {PlayerDataController.OPT_ART_GEN_SOCKETS, artData.tempRolledSockets}
                });
                
                PlayerDataController.PDM.acquireAritfact(savedInfo);

                Item tempArtifact = new Item(Assets.FantasyInventory.Scripts.Enums.ItemId.Undefined, 1, artData, savedInfo);
                
                currentInventory.Add(tempArtifact);
            }
        }

        StartCoroutine(displayRewardRows());
    }
    /// <summary>
    /// The listener is replaced rather than added, so repeated refreshes leave one SellAll handler.
    /// With "n0", a total of 12345 shows with group separators and no decimals, such as "12,345" in
    /// English cultures.
    /// </summary>
    private void updateSellAllBtn(){
        int totalSellValue = getTotalSellValue();
        if(totalSellValue > 0){
            SellAllButton.SetActive(true);
            SellAllAmountText.text = totalSellValue.ToString("n0");
            SellAllButton.GetComponent<Button>().onClick.RemoveAllListeners();
            SellAllButton.GetComponent<Button>().onClick.AddListener(()=>{
                SellAll();
            });
        }
        else{
            SellAllButton.SetActive(false);
        }
    }
    /// <summary>
    /// The total is taken before anything is removed. It counts the same non-favorited artifacts
    /// that the loop deletes, so the gold matches what is sold. Materials and favorited artifacts
    /// are kept in the list.
    /// </summary>
    public void SellAll(){
        int totalSellValue = getTotalSellValue();

        List<int> soldIds = new List<int>();
        foreach(Item sellingItem in currentInventory){
            if(sellingItem.isArtifact && sellingItem.ArtifactSaveInfo != null ){
                if(!PlayerDataController.PDM.isArtifactFavorited(sellingItem.ArtifactSaveInfo.savedArtifactId)){
                    soldIds.Add(sellingItem.ArtifactSaveInfo.savedArtifactId); 
                    PlayerDataController.PDM.removeArtifactSaveInfoById(sellingItem.ArtifactSaveInfo.savedArtifactId);
                }
            }
        }
        PlayerDataController.PDM.addGold(totalSellValue);

        currentInventory = currentInventory.Where(item=>item.StackableMaterial != null || (item.isArtifact && !soldIds.Contains(item.ArtifactSaveInfo.savedArtifactId))).ToList();
        StartCoroutine(displayRewardRows(true));
        updateSellAllBtn();
    }

    /// <summary>
    /// Prices one unit. A material shows its per-unit sellGold even though the stack may hold more,
    /// and the button hides when the price is zero.
    /// </summary>
    private void updateSellBtn(Item item){
        int totalSellValue = 0;
        if(item.isArtifact && item.ArtifactSaveInfo != null){
            totalSellValue += OtherGameDataController.getBaseSellGoldByArtifactSaveInfo(item.ArtifactSaveInfo);
        }
        else{
            int sellValue = item.StackableMaterial.sellGold;
            totalSellValue += sellValue;
        }
        
        if(totalSellValue > 0){
            SellButton.SetActive(true);
            SellAmountText.text = totalSellValue.ToString("n0");
            SellButton.GetComponent<Button>().onClick.RemoveAllListeners();
            SellButton.GetComponent<Button>().onClick.AddListener(()=>{
                Sell(item);
            });
        }
        else{
            SellButton.SetActive(false);
        }
    }
    /// <summary>
    /// Sells one unit. An artifact is removed from player data and from the list by saved id. A
    /// material is deducted from player storage by one, and its stack loses one. Once the stack
    /// count reaches zero, the entry is dropped. A material with zero sellGold changes nothing, and
    /// zero gold is added.
    /// </summary>
    public void Sell(Item item){
        int totalSellValue = 0;
        if(item.isArtifact && item.ArtifactSaveInfo != null ){
            totalSellValue += OtherGameDataController.getBaseSellGoldByArtifactSaveInfo(item.ArtifactSaveInfo);
            
            PlayerDataController.PDM.removeArtifactSaveInfoById(item.ArtifactSaveInfo.savedArtifactId);
            
            currentInventory = currentInventory.Where(invItem=>!invItem.isArtifact || invItem.ArtifactSaveInfo.savedArtifactId != item.ArtifactSaveInfo.savedArtifactId).ToList();
            item.Count -= 1;
        }
        else if(item.StackableMaterial.sellGold > 0){
            int sellValue = item.StackableMaterial.sellGold;
            totalSellValue += sellValue;
            MaterialDataController.MATDM.acquireMaterial(item.StackableMaterial.Key, -1, false);

            currentInventory.Find(invItem=>invItem.StackableMaterial != null && invItem.StackableMaterial.Key == item.StackableMaterial.Key).Count -= 1;
            
            if(item.Count <= 0){
                currentInventory = currentInventory.Where(invItem=>invItem.isArtifact || invItem.StackableMaterial.Key != item.StackableMaterial.Key).ToList();
            }
        }
        PlayerDataController.PDM.addGold(totalSellValue);
        // An emptied item can no longer be reselected, so the redraw falls back to the first
        // entry. Otherwise the same item stays selected.
        if(item.Count <= 0){
            SellButton.SetActive(false);
            updateSellAllBtn();
            StartCoroutine(displayRewardRows(true));
        }
        else{
            updateSellAllBtn();
            StartCoroutine(displayRewardRows(true, item));
        }
    }
    /// <summary>
    /// Only non-favorited artifacts count, so materials never enable the sell-all button.
    /// </summary>
    private int getTotalSellValue(){
        int totalSellValue = 0;
        foreach(Item sellingItem in currentInventory){
            if(sellingItem.isArtifact && sellingItem.ArtifactSaveInfo != null && !PlayerDataController.PDM.isArtifactFavorited(sellingItem.ArtifactSaveInfo.savedArtifactId)){
                totalSellValue += OtherGameDataController.getBaseSellGoldByArtifactSaveInfo(sellingItem.ArtifactSaveInfo);
            }
        }
        return totalSellValue;
    }
    /// <summary>
    /// StartCoroutine runs this body immediately up to the final yield, so the bag and selection
    /// are updated before the caller's next line.
    /// </summary>
    private IEnumerator displayRewardRows(bool disableAnimation = false, Item defaultSelectedItem = null)
    {
        Bag.Initialize(ref currentInventory);
        Bag.Refresh();
        if(defaultSelectedItem != null){
            SelectItem(defaultSelectedItem);
        }
        else if(currentInventory.Count == 0){
            itemInfo.gameObject.SetActive(false);
            SellButton.gameObject.SetActive(false);
        }
        else{
            SelectItem(currentInventory[0]);
        }
        
        // The depth's reward lists are cleared after display. A later OnEnable therefore grants
        // nothing twice and keeps the already granted items from being rebuilt.
        DepthDataManager.currentDepth.acquiredMaterials.Clear();
        DepthDataManager.currentDepth.acquiredArtifacts.Clear();
        
        updateSellAllBtn();
        yield return null;

    }
    /// <summary>
    /// Selection is also wired to InventoryItem.OnItemSelected, so clicks in the bag and
    /// programmatic reselection share this path that refreshes the panel and the sell button.
    /// </summary>
    public void SelectItem(Item item)
    {
        itemInfo.gameObject.SetActive(true);

        itemInfo.Initialize(item, item.Params, false, false, true, false);
        updateSellBtn(item);
        AudioManager.ADUM.playSFX("UI_MENU_BTN_CLICK");

    }

}
